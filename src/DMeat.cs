/*
 * Turns a deer tile into plain dirt for 2 gold. This adds 1 population to the owning village. The
 * hunt replaces this block with a new dirt block at the same board position and moves the
 * village's ownership from the old tile to the new one. The old block is then destroyed.
 */
using UnityEngine;

public class DMeat : MapBlocksInfo
{
    [SerializeField] Sprite dmeatBlock;
    public override void OnStart()
    {
        BuffATK = 0;
        BuffDEF = 0;
        TypeBlock = "dmeat_block";
    }
    /// <summary>
    /// If the owner has less than 2 gold, only a notification is shown.
    /// </summary>
    public override void ActionSkillOnBlock()
    {
        PlayerBase cp = OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>();
        if (cp.Gold >= 2)
        {
            cp.ChangeGold(-2);
            ChangeToDirt();
        }
        else GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need 2 golds to hunt the deers");
    }
    /// <summary>
    /// The order matters. Population is granted while OfVillage can still be read. The board cell
    /// is emptied before the new dirt block is spawned into it. The new block is read back from the
    /// board at the same XBoard/YBoard so it can be added to the village. Only after that is this
    /// tile removed from the village and destroyed.
    /// </summary>
    void ChangeToDirt()
    {
        OfVillage.GetComponent<Camp>().GainPop();
        BoardManager bm = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();

        bm.SetBlockEmptyOnBoard(this.transform);
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>().SpawnBlock("dirt_block", OfVillage, OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>().NameTribe,XBoard, YBoard);
        
        OfVillage.GetComponent<Camp>().AddALand(bm.GetBlockOnBoard(XBoard, YBoard));
        OfVillage.GetComponent<Camp>().RemoveALand(this.transform);

        DestroyController.Destroyer(this.gameObject);
    }
}
