/*
 * Handles a dirt tile that can be turned into a sawmill for 8 gold from the owning player.
 * Building one sets the village's BuildSawmill flag. It also grants 2 population for every forest
 * or bear-hunt tile the village owns at that moment. Later forest chops and replants read the same
 * flag.
 */
using UnityEngine;

public class Dirt : MapBlocksInfo
{
    [SerializeField] Sprite dirtBlock;
    [SerializeField] Sprite sawmillBlock;
    public override void OnStart()
    {
        BuffDEF = 0;
        BuffATK = 0;
        TypeBlock = "dirt_block";

        GetComponent<SpriteRenderer>().sprite = dirtBlock;
    }
    /// <summary>
    /// A sawmill tile runs this too, because TypeBlock isn't checked here. The check covers only
    /// gold.
    /// </summary>
    public override void ActionSkillOnBlock()
    {
        PlayerBase cp = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        if (cp.Gold >= 8)
        {
            cp.ChangeGold(-8);
            ChangeToSawmill();
        }
        else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 8 golds to build this sawmill");
    }
    /// <summary>
    /// Reports the village's existing sawmill flag and does not look at the owner's gold.
    /// </summary>
    public bool CanBeSawmill()
    {
        if (OfVillage.GetComponent<Camp>().BuildSawmill) return true;
        return false;
    }
    /// <summary>
    /// The bonus counts the village's land list when the sawmill is built. With 3 forest tiles and
    /// 1 bear tile, GainPop runs 8 times, and each call can trigger an upgrade of its own.
    /// </summary>
    void ChangeToSawmill()
    {
        TypeBlock = "sawmill_block";
        GetComponent<SpriteRenderer>().sprite = sawmillBlock;

        OfVillage.GetComponent<Camp>().BuildSawmill = true;
        
        foreach (Transform map in OfVillage.GetComponent<Camp>().LandsOfVillage)
        {
            if (map.GetComponent<MapBlocksInfo>().TypeBlock == "forest_block"
                ||
                map.GetComponent<MapBlocksInfo>().TypeBlock == "fmeat_block")
            {
                OfVillage.GetComponent<Camp>().GainPop();
                OfVillage.GetComponent<Camp>().GainPop();
            }
        }
    }
    /// <summary>
    /// Sets only the sprite; TypeBlock is left unchanged.
    /// </summary>
    public override void SetSprite(string type)
    {
        switch (type)
        {
            case "dirt_block":
                GetComponent<SpriteRenderer>().sprite = dirtBlock;
                break;
            case "sawmill_block":
                GetComponent<SpriteRenderer>().sprite = sawmillBlock;
                break;
        }
    }
}
