/*
 * Rider unit: after the base reset it loads stats with two-cell movement, places itself from its
 * board coordinates and gains Dash, Escape and Control.
 */
using UnityEngine;

public class Rider : SoldierInfo
{
    #region methods
    public override void Activate()
    {
        base.Activate();
        SetStart();
        SetMapCoordinates();
        skillSoldiers.Add("Dash");
        skillSoldiers.Add("Escape");
        skillSoldiers.Add("Control");
    }

    protected override void SetStart()
    {
        HP1 = 10;
        MaxHP1 = 10;
        ATK1 = 2.5f;
        DEF1 = 2f;
        COU1 = 3f;
        // MOV 2 makes SetMovePlates scan a 5x5 square around the rider.
        MOV1 = 2;
        EYE1 = 2;
        RAN1 = 1;
        TYPE1 = 3;
        PRICE1 = 3;
        //new var
        B_ATK1= 0;
        B_DEF1=0;
        IsElite = false;
        CanAttack = false;
    }
    #endregion
}
