/*
 * Moves the soldier in OfSoldier to this plate's board cell when the plate is clicked. MoveTo
 * takes the soldier off the board, slides it to the cell over timeT seconds, records the new cell,
 * marks the soldier as moved and registers it on the board again. With the Dash skill and an
 * attack still available, it then places attack plates on nearby enemies; otherwise the soldier's
 * turn ends. OfSoldier, MatrixX and MatrixY are set on the plate before the click, and
 * SetMapCoordinates turns the matrix cell into a world position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Handle move behavior
public class Movement : GalradorBehavior {
    private Transform ofSoldier;
    private int matrixX;
    private int matrixY;
    private bool attack;
    protected float timeT = 0.2f;
    public virtual void OnMouseUp()
    {
        StartCoroutine("MoveTo");
    }

    protected IEnumerator MoveTo()
    {

        SoldierInfo soldier = ofSoldier.GetComponent<SoldierInfo>();
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SpawnController spawnController = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();

        //khi soldier di chuyen, xoa du lieu cua no trong ban co
        board.SetSoldierEmptyOnBoard(ofSoldier);

        float startTime = Time.time;
        Vector3 oldPos = ofSoldier.position;
        Vector3 newPos = board.GetCoordinate(matrixX, matrixY);



        // The Lerp factor s/timeT runs from 0 toward 1 over timeT, which is 0.2 s by default.
        while (Time.time - startTime < timeT)
        {
            float s = Time.time - startTime;
            ofSoldier.position = Vector3.Lerp(oldPos, newPos, s / timeT);
            Debug.Log("a");
            yield return null;
        }
        soldier.XBoard = MatrixX;
        soldier.YBoard = MatrixY;
        soldier.SetMapCoordinates();
        soldier.CanMove = false;
        AudioContainer.TurnAudio("mMove");


        DestroyController.DestroyMovePlates();
        //Set soldier tren ban co
        board.SetSoldierOnBoard(OfSoldier);

        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();

        // Dash searches a square of side 2*RAN1+1 around the new cell for soldiers of another
        // player. If it finds none, the soldier is set inactive just as it would be without Dash.
        if (soldier.CheckSkillSoldier("Dash") && soldier.CanAttack)
        {
            int count = 0;
            for (int i = soldier.XBoard - soldier.RAN1; i <= soldier.XBoard + soldier.RAN1; i++)
                for (int j = soldier.YBoard - soldier.RAN1; j <= soldier.YBoard + soldier.RAN1; j++)
                    if (board.PositionIsOnBoard(i, j) && board.GetSoldierOnBoard(i, j) != null && board.GetSoldierOnBoard(i, j).GetComponent<SoldierInfo>().OfPlayer != soldier.OfPlayer)
                    {
                        spawnController.SpawnAttackPlates(OfSoldier, i, j, board.GetSoldierOnBoard(i, j));
                        count++;
                    }

            if (count == 0)
            {
                soldier.SetUnActive();
            }
        }
        else {
            soldier.SetUnActive();
        }

        yield return null;
    }


    /// <summary>
    /// Places a cell in an isometric view. x shifts 0.6 per step of matrixX-matrixY, y drops 0.3
    /// per step of matrixX+matrixY, and z drops 1 per step of matrixX+matrixY. Example: cell (2,1)
    /// gives (4.6, 3.8, 38.9).
    /// </summary>
    public void SetMapCoordinates()
    {
        float x = matrixX, y = matrixY;

        float mid = 4.0f;

        x = mid + (matrixX - matrixY) * 0.6f;
        y = mid - (matrixX + matrixY) * 0.5f * 0.6f + 0.7f;

        float z = 40 - (matrixX + matrixY - 2) - 0.1f;

        transform.position = new Vector3(x, y, z);
    }

    public Transform OfSoldier
    {
        get
        {
            return ofSoldier;
        }

        set
        {
            ofSoldier = value;
        }
    }

    public int MatrixX
    {
        get
        {
            return matrixX;
        }

        set
        {
            matrixX = value;
        }
    }

    public int MatrixY
    {
        get
        {
            return matrixY;
        }

        set
        {
            matrixY = value;
        }
    }
    public bool Attack
    {
        get
        {
            return attack;
        }

        set
        {
            attack = value;
        }
    }
}
