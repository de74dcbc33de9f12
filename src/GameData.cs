/*
 * Static match settings: map size and per-player string triples, both zeroed or emptied by
 * ResetData.
 */
using System.Collections.Generic;
public static class GameData
{
    public static int sizeMap;
    public static List<(string, string, string)> lstPlayer= new List<(string, string, string)>();
    public static void ResetData()
    {
        sizeMap = 0;
        lstPlayer.Clear();
    }

}
