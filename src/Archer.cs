/*
 * Archer unit: Activate resets the base state, loads fixed starting stats through SetStart, places
 * the sprite from its board cell and grants the Dash skill.
 */
using UnityEngine;

public class Archer : SoldierInfo
{
    #region methods
    public override void Activate()
    {
        base.Activate();
        SetStart();
        SetMapCoordinates();
        // Must come after base.Activate, which replaces skillSoldiers with a fresh list.
        skillSoldiers.Add("Dash");
    }
    protected override void OnMouseUp()
    {
        base.OnMouseUp();
    }

    protected override void SetStart()
    {
        HP1 = 10;
        MaxHP1 = 10;
        ATK1 = 2.5f;
        DEF1 = 1.5f;
        COU1 = 3f;
        MOV1 = 1;
        EYE1 = 2;
        RAN1 = 2;
        TYPE1 = 2;
        PRICE1 = 5;
        //new var
        B_ATK1 = 0;
        B_DEF1 = 0;
        IsElite = false;
        CanAttack = false;
    }
    #endregion
}
