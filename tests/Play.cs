using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game through the host's scenes and commands, as a player would.</summary>
public abstract class Play
{
    protected readonly Host Host = new Host();

    protected Play() => File.Delete(Path.Combine(Application.dataPath, "Resources", "SaveGame.txt"));

    /// <summary>Runs the commands in turn and returns all they printed.</summary>
    protected string Do(params string[] commands) => string.Concat(commands.Select(Host.Do));

    /// <summary>From the menu to a 9x9 match of a human against an Easy bot, unless setup clicks say otherwise.</summary>
    protected void NewMatch(int seed, params string[] setup)
    {
        Do("seed " + seed, "click BtnStart");
        Do(setup.Length > 0 ? setup : new[] { "click CanvasPlayer2/btnTypePlayer" });
        Do("click btnCreate");
    }

    /// <summary>Puts a soldier of a player's first village on the board as the game's spawner does, ready to act.</summary>
    protected SoldierInfo Spawn(string type, int player, int x, int y)
    {
        One<SpawnController>().SpawnSoldier(type, Players[player].VillOfPlayer[0], Players[player].transform, x, y);
        Do("wait 0");
        SoldierInfo soldier = Board.GetSoldierOnBoard(x, y).GetComponent<SoldierInfo>();
        soldier.SetActive();
        return soldier;
    }

    protected static T One<T>() => Object.FindObjectsOfType<T>().Single();
    protected static BoardManager Board => One<BoardManager>();
    protected static PlayerBase[] Players => GameObject.Find("Players").GetComponentsInChildren<PlayerBase>();
    protected static string Text(string path) => GameObject.Find("Canvas").transform.Find(path).GetComponent<TMPro.TMP_Text>().text;
}
