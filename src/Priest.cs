/*
 * Priest unit with no attack or courage: Activate resets the base state, loads its stats, places
 * it by its board cell and grants Healer and Convert.
 */
using UnityEngine;

public class Priest : SoldierInfo
{
    #region methods
    public override void Activate()
    {
        base.Activate();
        SetStart();
        SetMapCoordinates();
        // SetAttackPlates looks for this exact name, and with it allies also get attack plates.
        skillSoldiers.Add("Healer");
        skillSoldiers.Add("Convert");
    }
    protected override void OnMouseUp()
    {
        base.OnMouseUp();
    }

    protected override void SetStart()
    {
        HP1 = 10;
        MaxHP1 = 10;
        ATK1 = 0;
        DEF1 = 2f;
        COU1 = 0f;
        MOV1 = 1;
        EYE1 = 1;
        RAN1 = 1;
        TYPE1 = 4;
        PRICE1 = 8;
        //new
        B_ATK1 = 0;
        B_DEF1 = 0;
        IsElite = false;
        CanAttack = false;
    }
    #endregion
}
