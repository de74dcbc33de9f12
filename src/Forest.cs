/*
 * Handles a forest tile that can be chopped into a stump and replanted. Chopping costs nothing and
 * gives the owning player 2 gold. Replanting costs 4 gold. When the owning village has a sawmill,
 * a chop costs the village 1 population and a replant gives it 2. Without a sawmill, population
 * doesn't change.
 */
using UnityEngine;

public class Forest : MapBlocksInfo
{

    [SerializeField] Sprite forestBlock;
    [SerializeField] Sprite stumpBlock;

    /// <summary>
    /// Sets the forest state without any population change, so placing a forest on the board
    /// doesn't count toward a village.
    /// </summary>
    public override void OnStart()
    {
        BuffDEF = 0;
        BuffATK = 0;

        ChangeToForest();
    }
    public override void ActionSkillOnBlock()
    {
        PlayerBase cp = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        // A chop always works, because there is no gold check on this branch.
        if (TypeBlock == "forest_block")
        {
            cp.ChangeGold(2);
            ChangeToStump();
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We collected 2 golds by chopping forest");
        }
        else if (TypeBlock == "stump_block")
        {
            if (cp.Gold >= 4)
            {
                cp.ChangeGold(-4);
                ReplantingForest();
            }
            else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 4 golds to replant the forest");
        }
    }
    /// <summary>
    /// Loses 1 population only when the village has a sawmill. A forest that was standing before
    /// the sawmill was built still costs population when chopped.
    /// </summary>
    void ChangeToStump()
    {
        TypeBlock = "stump_block";
        GetComponent<SpriteRenderer>().sprite = stumpBlock;

        if (OfVillage.GetComponent<Camp>().BuildSawmill)
        {
            OfVillage.GetComponent<Camp>().LossPop();
        }  
    }
    void ChangeToForest()
    {
        TypeBlock = "forest_block";
        GetComponent<SpriteRenderer>().sprite = forestBlock;
    }
    /// <summary>
    /// The same state change as ChangeToForest, plus the sawmill bonus: 2 GainPop calls when
    /// BuildSawmill is set.
    /// </summary>
    void ReplantingForest()
    {
        TypeBlock = "forest_block";
        GetComponent<SpriteRenderer>().sprite = forestBlock;

        if (OfVillage.GetComponent<Camp>().BuildSawmill)
        {
            OfVillage.GetComponent<Camp>().GainPop();
            OfVillage.GetComponent<Camp>().GainPop();
        }
    }
    /// <summary>
    /// Sets only the sprite; TypeBlock is left unchanged.
    /// </summary>
    public override void SetSprite(string type)
    {
        switch (type)
        {
            case "forest_block":
                GetComponent<SpriteRenderer>().sprite = forestBlock;
                break;
            case "stump_block":
                GetComponent<SpriteRenderer>().sprite = stumpBlock;
                break;
        }
    }
    
}
