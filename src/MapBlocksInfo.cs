/*
 * Base component for every board tile. It stores the tile's grid position, its block type string,
 * the village that owns it and its attack and defence bonuses. A click on the tile opens or
 * switches the bottom info panel. It shows the soldier standing there if there is one, then a
 * village view, then a plain block view; clicking the same tile again closes the panel. Subclasses
 * override OnStart, ActionSkillOnBlock and SetSprite. SetMapCoordinates turns the grid position
 * into an isometric world position.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MapBlocksInfo : MonoBehaviour
{
    /// <summary>
    /// -1 marks a tile that hasn't been placed; SetMapCoordinates and the board lookups expect real
    /// values.
    /// </summary>
    int xBoard = -1;
    int yBoard = -1;

    string typeBlock;
    Transform ofVillage;
    
    float buffDEF;
    float buffATK;
    
    public virtual void OnStart()
    {
       
    }
    protected virtual void OnMouseUp()
    {
        // Clicks that land on a UI element are ignored, so they don't also select the tile under
        // it.
        if (EventSystem.current.IsPointerOverGameObject()) return;

        ShowInfo();
    }
    /// <summary>
    /// Works as a small state machine on the panel's ModeShow. The
    /// GetComponent&lt;MapBlocksInfo&gt;() branches always succeed, because this component is
    /// itself a MapBlocksInfo.
    /// </summary>
    public void ShowInfo()
    {
        Bottom cv = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasBottom").GetComponent<Bottom>();
        Transform soldier = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().GetSoldierOnBoard(XBoard, YBoard);
        cv.Show();
        if ( cv.ModeShow == "")
        {
            if(soldier!= null)
            {
                cv.ModeShow = "SoldierMode";
                cv.SoldierShow(soldier.transform);
            }
            else if (GetComponent<Camp>())
            {
                cv.ModeShow = "BlockMode";
                cv.VillageShow(transform);
            }
            else if (GetComponent<MapBlocksInfo>())
            {
                cv.ModeShow = "BlockMode";
                cv.BlocksShow(transform);
            }
        }
        else if (cv.ModeShow == "SoldierMode")
        {
            if (GetComponent<Camp>())
            {
                cv.ModeShow = "BlockMode";
                cv.VillageShow(transform);
            }
            else if (GetComponent<MapBlocksInfo>())
            {
                cv.ModeShow = "BlockMode";
                cv.BlocksShow(transform);
            }
        }
        else if (cv.ModeShow == "BlockMode")
        {
            // A different tile is shown fresh, with the soldier checked first. Clicking the tile
            // that is already displayed resets the mode and hides the panel.
            if (cv.GetBlock() != transform)
            {
                cv.Show();
                if (soldier != null)
                {
                    cv.ModeShow = "SoldierMode";
                    cv.SoldierShow(soldier.transform);
                }
                else if (GetComponent<Camp>())
                {
                    cv.ModeShow = "BlockMode";
                    cv.VillageShow(transform);
                }
                else if (GetComponent<MapBlocksInfo>())
                {
                    cv.ModeShow = "BlockMode";
                    cv.BlocksShow(transform);
                }
            }
            else
            {
                cv.ModeShow = "";
                cv.Hide();
            }
        }
    }
    public virtual void ActionSkillOnBlock()
    {

    }
    /// <summary>
    /// An isometric layout with a step of 0.6. For xBoard=2 and yBoard=1: x = 4 + 1·0.6 = 4.6, y =
    /// 4 − 3·0.3 = 3.1, z = 120 − (3 − 2) = 119. Tiles further down the board get a smaller z.
    /// </summary>
    public  void SetMapCoordinates()
    {
        float startX = 4, startY = 4;
        float x, y, z = 0;
        x = startX + (xBoard - yBoard) * 0.6f;
        y = startY - (xBoard + yBoard) * 0.5f * 0.6f;

        z = 120 - (xBoard + yBoard - 2);
        transform.position = new Vector3(x, y, z);
    }
    public int XBoard { get => xBoard; set => xBoard = value; }
    public int YBoard { get => yBoard; set => yBoard = value; }
    public string TypeBlock { get => typeBlock; set => typeBlock = value; }
    public Transform OfVillage { get => ofVillage; set => ofVillage = value; }
    public float BuffDEF { get => buffDEF; set => buffDEF = value; }
    public float BuffATK { get => buffATK; set => buffATK = value; }

    public virtual void SetSprite(string type)
    {

    }
}
