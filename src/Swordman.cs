/*
 * Swordman unit with the highest HP, attack, defense and price of the soldier types: Activate
 * resets the base state, loads its stats, places it and adds Dash and Control.
 */
using UnityEngine;

public class Swordman : SoldierInfo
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
        HP1 = 15;
        MaxHP1 = 15;
        ATK1 = 3.5f;
        DEF1 = 3f;
        COU1 = 4.5f;
        MOV1 = 1;
        EYE1 = 1;
        RAN1 = 1;
        TYPE1 = 1;
        PRICE1 = 10;
        //new
        B_ATK1 = 0;
        B_DEF1 = 0;
        IsElite = false;
        CanAttack = false;
    }
    #endregion
}
