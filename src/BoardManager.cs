/*
 * Keeps the square board as two sizeMap-by-sizeMap grids, one of block transforms and one of
 * soldier transforms, along with the camp list and a grid-to-world mapping. Place and clear calls
 * index the grid by the XBoard/YBoard stored on the object's own component. The grids stay null
 * until something assigns them, as GameManager.StartNewGame does.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardManager : GalradorBehavior
{
    private int sizeMap;
    private int numVillages;
    private int numSoldiers;


    private Transform[,] blockOnBoard;
    private Transform[,] soldierOnBoard; 
    private List<Camp> lstVills;

    public int SizeMap { get => sizeMap; set => sizeMap = value; }
    public Transform[,] BlockOnBoard { get => blockOnBoard; set => blockOnBoard = value; }
    public Transform[,] SoldierOnBoard { get => soldierOnBoard; set => soldierOnBoard = value; }
    public int NumVillages { get => numVillages; set => numVillages = value; }
    public int NumSoldiers { get => numSoldiers; set => numSoldiers = value; }
    public List<Camp> LstVills { get => lstVills; set => lstVills = value; }

    protected override void Start()
    {
        numSoldiers = 0;
    }

    public bool PositionIsOnBoard(int x, int y)
    {
        // Valid cells run from 0 to sizeMap-1 on both axes; with sizeMap 5, (4,4) is on the board
        // and (5,0) or (-1,2) is not.
        if (x < 0 || y < 0 || x >= sizeMap || y >= sizeMap)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void SetSoldierOnBoard(Transform obj)
    {
        SoldierInfo sold = obj.GetComponent<SoldierInfo>();
        // The cell comes from the soldier's current XBoard/YBoard, so set those before placing it,
        // and call SetSoldierEmptyOnBoard before changing them, or the old cell keeps a stale
        // reference.
        soldierOnBoard[sold.XBoard, sold.YBoard] = obj;
    }

    public void SetSoldierEmptyOnBoard(Transform obj)
    {
        SoldierInfo sold = obj.GetComponent<SoldierInfo>();
        soldierOnBoard[sold.XBoard, sold.YBoard] = null;
    }

    public Transform GetSoldierOnBoard(int x, int y)
    {
        return soldierOnBoard[x, y];
    }

    public void SetBlockOnBoard(Transform obj)
    {
        MapBlocksInfo block = obj.GetComponent<MapBlocksInfo>();
        blockOnBoard[block.XBoard, block.YBoard] = obj;
    }

    public Transform GetBlockOnBoard(int x, int y)
    {
        return blockOnBoard[x, y];
    }

    public void SetBlockEmptyOnBoard(Transform block)
    {
        MapBlocksInfo b = block.GetComponent<MapBlocksInfo>();
        blockOnBoard[b.XBoard, b.YBoard] = null;
    }

    public void AddAVill(Transform vill)
    {
        // The list is created lazily, and a camp already present is not added twice.
        if (lstVills == null)
        {
            lstVills = new List<Camp>();
        }
        if(!lstVills.Contains(vill.GetComponent<Camp>()))
        {
            lstVills.Add(vill.GetComponent<Camp>());
        }
    }

    public Vector3 GetCoordinate(int xBoard, int yBoard)
    {
        float startXPosition = 4.0f;

        float xPX, yPX;
        float zPX = 0;
        // This is an isometric mapping: x shifts 0.6 per step of xBoard-yBoard, y drops 0.3 per
        // step of xBoard+yBoard, and z falls by one per step of that sum. For cell (2,1): x =
        // 4+0.6 = 4.6, y = 4-0.9+0.7 = 3.8, z = 40-1 = 39.
        xPX = startXPosition + (xBoard - yBoard) * 0.6f;
        yPX = startXPosition - (xBoard + yBoard) * 0.5f * 0.6f + 0.7f;
        zPX = 40 - (xBoard + yBoard - 2);
        return new Vector3(xPX, yPX, zPX);
    }
}
