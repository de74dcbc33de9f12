/*
 * Warrior unit, the cheapest type at price 2: Activate resets the base state, loads melee stats
 * with range and movement 1, places it and adds Dash and Control.
 */
using UnityEngine;

public class Warrior : SoldierInfo
{
    #region methods
    public override void Activate()
    {
        base.Activate();
        SetStart();
        SetMapCoordinates();
        skillSoldiers.Add("Dash");
        skillSoldiers.Add("Control");
    }

    protected override void SetStart()
    {
        HP1 = 10;
        MaxHP1 = 10;
        ATK1 = 2.5f;
        DEF1 = 2f;
        COU1 = 4f;
        MOV1 = 1;
        EYE1 = 1;
        RAN1 = 1;
        TYPE1 = 0;
        PRICE1 = 2;
        //new
        B_ATK1 = 0;
        B_DEF1 = 0;
        IsElite = false;
        CanAttack = false;
    }
    #endregion
}
