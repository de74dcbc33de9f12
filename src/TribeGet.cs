/*
 * Static pool of tribe names not yet taken by a player slot: lstTribe holds all four, and
 * lstAvailable holds the free ones in hand-out order. GetNextTribe hands out the head of the pool
 * and appends the caller's previous tribe at the tail, so repeated clicks on one slot cycle
 * through the free tribes. Random is never added to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

    public class TribeGet:MonoBehaviour
    {
    public static List<string> lstTribe=new List<string>() { "White_Wolf", "Golden_Goat", "Ecru_Eagle", "Black_Bear" };
    public static List<string> lstAvailable= new List<string>() { "White_Wolf", "Golden_Goat", "Ecru_Eagle", "Black_Bear" };
    public static void OnStart()
    {
        lstAvailable.Clear();
        ResetList();
    }
    /// <summary>
    /// Pool White_Wolf, Golden_Goat, Ecru_Eagle, Black_Bear with current Random gives White_Wolf;
    /// the next click gives Golden_Goat and leaves Ecru_Eagle, Black_Bear, White_Wolf.
    /// </summary>
    public static string GetNextTribe(string name)
    {
        if (lstAvailable.Count == 0)
        {
            TakeBackTribe(name);
            return "Random";
        }
        string nxtTribe = lstAvailable[0];
        lstAvailable.Remove(nxtTribe);
        TakeBackTribe(name);
        return nxtTribe;
    }
    public static void TakeBackTribe(string name)
    {
        if (name != "Random" && !lstAvailable.Contains(name))
        {
            lstAvailable.Add(name);
        }
    }
    public static void ResetList()
    {
        foreach (var tribe_New in lstTribe)
        {
            if (!lstAvailable.Contains(tribe_New))
            {
                lstAvailable.Add(tribe_New);
            }
        }
    }
    /// <summary>
    /// Needs a nonempty pool; indexing an empty list throws.
    /// </summary>
    public static string GetRandom()
    {
        string nxtTribe = lstAvailable[0];
        lstAvailable.Remove(nxtTribe);
        return nxtTribe;
    }

}
