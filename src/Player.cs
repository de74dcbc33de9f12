/*
 * Sets up a human player: it applies the PlayerBase defaults first, then marks the player as human
 * and raises starting gold from 5 to 6.
 */
using UnityEngine;

public class Player : PlayerBase
{
    public override void OnStart()
    {
        base.OnStart();
        IsPlayer = true;
        Gold = 6;
    }
}
