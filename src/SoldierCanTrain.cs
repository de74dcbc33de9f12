/*
 * Keeps the names of the unit types this player may train, starting with Warrior added at Start.
 * Adding a name already present does nothing, so skill unlocks that arrive before Start still
 * leave one entry each. GetSoldierCanTrain hands out the live list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoldierCanTrain : GalradorBehavior
{
    private List<string> soldierCanTrain = new List<string>();
    protected override void Start()
    {
        AddSoldierCanTrain("Warrior");
    }

    public bool CheckSoldierCanTrain(string name)
    {
        if (soldierCanTrain.Contains(name))
        {
            return true;
        }
        else
            return false;
    }

    public void AddSoldierCanTrain(string name)
    {
        if (!soldierCanTrain.Contains(name))
        {
            soldierCanTrain.Add(name);
        }
    }

    public List<string> GetSoldierCanTrain()
    {
        return soldierCanTrain;
    }
}
