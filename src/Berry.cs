/*
 * Handles a food tile that moves through three stages: berry, then soil, then farm. Each step is
 * paid for from the owning player's gold and raises the owning village's population. The owner is
 * found through OfVillage, then that Camp's OfPlayer. If the player can't pay, a message is
 * written to the centre notification text and nothing changes. A tile that is already a farm does
 * nothing when the action is used.
 */
using UnityEngine;

public class Berry : MapBlocksInfo
{
    [SerializeField] Sprite berryBlock;
    [SerializeField] Sprite soilBlock;
    [SerializeField] Sprite farmBlock;
    public override void OnStart()
    {
        BuffATK = 0;
        BuffDEF = 0;
        TypeBlock = "berry_block";
        GetComponent<SpriteRenderer>().sprite = berryBlock;
    }
    /// <summary>
    /// Needs OfVillage to be set, with an owner on that village; the player is looked up through
    /// both.
    /// </summary>
    public override void ActionSkillOnBlock()
    {
        PlayerBase cp = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        if (TypeBlock == "berry_block")
        {
            // The gold check comes before any change, so a failed attempt leaves both the tile and
            // the gold as they were.
            if (cp.Gold >= 2)
            {
                cp.ChangeGold(-2);
                ChangeToSoil();
            }
            else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 2 golds to collect this berry");
        }        
        else if (TypeBlock == "soil_block")
        {
            if (cp.Gold >= 5)
            {
                cp.ChangeGold(-5);
                ChangeToFarm();
            }
            else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 5 golds to build a farm");
        }
    }
    /// <summary>
    /// Adds 2 population, or 3 when the owner has BuffFertilizer. Each GainPop checks the village
    /// for an upgrade on its own, so a farm can set off an upgrade part way through.
    /// </summary>
    void ChangeToFarm()
    {
        TypeBlock = "farm_block";
        GetComponent<SpriteRenderer>().sprite = farmBlock;

        OfVillage.GetComponent<Camp>().GainPop();
        OfVillage.GetComponent<Camp>().GainPop();

        if (OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>().BuffFertilizer)
            OfVillage.GetComponent<Camp>().GainPop();
    }
    /// <summary>
    /// Collecting berries gives 1 population.
    /// </summary>
    void ChangeToSoil()
    {
        TypeBlock = "soil_block";
        GetComponent<SpriteRenderer>().sprite = soilBlock;
        OfVillage.GetComponent<Camp>().GainPop();
    }
    /// <summary>
    /// Sets only the sprite and leaves TypeBlock as it is. A type not listed here leaves the sprite
    /// unchanged.
    /// </summary>
    public override void SetSprite(string type)
    {
        switch (type)
        {
            case "farm_block":
                GetComponent<SpriteRenderer>().sprite = farmBlock;
                break;
            case "soil_block":
                GetComponent<SpriteRenderer>().sprite = soilBlock;
                break;
            case "berry_block":
                GetComponent<SpriteRenderer>().sprite = berryBlock;
                break;
        }
    }
}
