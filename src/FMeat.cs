/*
 * Turns a bear-hunt tile into a forest tile for 2 gold and adds 1 population to the owning
 * village. It follows the same replacement steps as the deer tile. The board cell is emptied, a
 * forest block is spawned at the same coordinates for the same village and tribe, and land
 * ownership is moved to the new block. This object is then destroyed.
 */
using UnityEngine;

public class FMeat : MapBlocksInfo
{
    [SerializeField] Sprite fmeatBlock;
    
    public override void OnStart()
    {
        BuffATK = 0;
        BuffDEF = 0;
        TypeBlock = "fmeat_block";
    }
    public override void ActionSkillOnBlock()
    {
        PlayerBase cp = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        if (cp.Gold >= 2)
        {
            cp.ChangeGold(-2);
            ChangeToForest();
        }
        else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 2 golds to hunt the bears");
    }
    /// <summary>
    /// The forest block is spawned before ownership is moved because AddALand reads it back from
    /// the board. RemoveALand runs before this object is destroyed.
    /// </summary>
    void ChangeToForest()
    {
        OfVillage.GetComponent<Camp>().GainPop();
        BoardManager bm = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();

        bm.SetBlockEmptyOnBoard(this.transform);
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>().SpawnBlock("forest_block", OfVillage, OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>().NameTribe, XBoard, YBoard);

        OfVillage.GetComponent<Camp>().AddALand(bm.GetBlockOnBoard(XBoard, YBoard));
        OfVillage.GetComponent<Camp>().RemoveALand(this.transform);

        DestroyController.Destroyer(this.gameObject);
    }
}
