/*
 * An ore tile whose skill action charges the player who owns its village 7 gold and turns it into
 * a mine. The mine raises that village's population three times and, with BuffJewelry, its gold
 * production by 1. SetSprite restores the ore or mine sprite from a block type string.
 */
using UnityEngine;

public class OreMountain : MapBlocksInfo
{
    [SerializeField]
    private Sprite oreBlock;
    [SerializeField]
    private Sprite mineBLock;

    public override void OnStart()
    {
        BuffATK = 0.0f;
        BuffDEF = 0.5f;
        TypeBlock = "ore_block";
        GetComponent<SpriteRenderer>().sprite = oreBlock;
    }

    public override void ActionSkillOnBlock()
    {
        var player = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        // A player with exactly 7 gold can build the mine; with less, only a notice is shown.
        if(player.Gold >= 7)
        {
            player.ChangeGold(-7);
            ChangeToMine();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 7 golds to build this ore mine");
        }
    }

    private void ChangeToMine()
    {
        // The new TypeBlock matches the "mine_block" case in SetSprite, so that case shows the
        // mine sprite again.
        TypeBlock = "mine_block";
        GetComponent<SpriteRenderer>().sprite = mineBLock;
        OfVillage.GetComponent<Camp>().GainPop();
        OfVillage.GetComponent<Camp>().GainPop();
        OfVillage.GetComponent<Camp>().GainPop();
        if(OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>().BuffJewelry == true)
        {
            OfVillage.GetComponent<Camp>().GainGoldProduct(1);
        }
    }
    private void LoadComponent()
    {
        LoadComponent();
    }

    /// <summary>
    /// An unknown type leaves the current sprite unchanged.
    /// </summary>
    public override void SetSprite(string type)
    {
        switch (type)
        {
            case "ore_block":
                GetComponent<SpriteRenderer>().sprite = oreBlock;
                break;
            case "mine_block":
                GetComponent<SpriteRenderer>().sprite = mineBLock;
                break;
            default:
                break;
        }
    }
}
