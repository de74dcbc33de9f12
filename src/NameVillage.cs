/*
 * Gives out village names for each tribe from the text resource "NameVillage". OnStart must run
 * ReadList before SetNameList, because SetNameList splits the lines ReadList stored. Each of the
 * first four lines becomes the name list for one tribe, split on spaces. GetNameVillage picks a
 * random name from the caller's tribe list and removes it, so a name is not given out twice to the
 * same tribe. When a list is empty, it returns "City".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NameVillage : GalradorBehavior
{
    string[] line;
    List<string>[] lstName;
    /// <summary>
    /// Set to the same array as lstName, so names removed through either field are gone from both.
    /// </summary>
    List<string>[] lstNameToUse;

    public void OnStart()
    {
        ReadList();
        SetNameList();
    }
    void ReadList()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("NameVillage");
        if(textAsset!= null){
            // Splits only on '\n'; a '\r' left at the end of a line stays part of the last name on
            // that line.
            line = textAsset.text.Split('\n');
            return;
        }
        Debug.LogError("File name villages not found ");
    }
    void SetNameList()
    {
        PlayerManager playerManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>();
        lstName = new List<string>[4];
        lstNameToUse = lstName;
        if(line.Length < playerManager.NumPlayer)
        {
            Debug.LogWarning("Too many player");
            return;
        }
        // Line order sets the tribe index: 0 Golden_Goat, 1 Black_Bear, 2 Ecru_Eagle, 3
        // White_Wolf, matching GetNameVillage.
        for (int i = 0; i < 4; i++)
        {
             string[] temp = line[i].Split(' ');
            lstName[i] = new List<string>();
            for (int j = 0; j < temp.Length; j++)
            {
                lstName[i].Add(temp[j]);
            }
        }       
    }
    /// <summary>
    /// A tribe not listed here gets an empty name and consumes nothing. Removing "City" from an
    /// empty list leaves it unchanged.
    /// </summary>
    public string GetNameVillage(string tribe)
    {
        string name;
        switch (tribe)
        {
            case "Golden_Goat":
                name = RandomName(0);
                lstName[0].Remove(name);
                break;
            case "Black_Bear":
                name = RandomName(1);
                lstName[1].Remove(name);
                break;
            case "Ecru_Eagle":
                name = RandomName(2);
                lstName[2].Remove(name);
                break;
            case "White_Wolf":
                name = RandomName(3);
                lstName[3].Remove(name);
                break;
            default:
                name = "";
                break;
        }
        return name;
    }
    string RandomName(int tribe)
    {
        if (lstNameToUse[tribe].Count == 0)
        {
            Debug.Log("No names left for tribe " + tribe);
            return "City";
        }
        // The integer Random.Range excludes the upper bound, so with 5 names left, i runs from 0
        // to 4.
        int i = UnityEngine.Random.Range(0, lstName[tribe].Count);
        return lstName[tribe][i];
    }
}
