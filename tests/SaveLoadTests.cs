/*
 * Checks that saving writes the match to SaveGame.txt and loading rebuilds it. The file opens with
 * a header line and one line per player. These are followed by one line per tile and then one line
 * per soldier. PlayAWhile builds a varied mid-game match, and Snapshot renders the visible state
 * in a fixed, sorted order. The snapshots taken before saving and after loading must match
 * exactly. Other tests keep playing after a load, rewrite the saved turn to a bot's, or load when
 * no file exists, which the Play constructor ensures by deleting the save first.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using StandIn;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class SaveLoadTests : Play
{
    /// <summary>
    /// This is the same path the Play constructor deletes, so every test starts without a save.
    /// </summary>
    static readonly string SavePath = Path.Combine(Application.dataPath, "Resources", "SaveGame.txt");

    /// <summary>A mid-game match: a name with a space, skills, a conquered camp, a stump, a wounded soldier, a new rider and a bot turn.</summary>
    void PlayAWhile()
    {
        // The name with a space tests field splitting in the save format. The setup list replaces
        // NewMatch's default, so player 2's type click is repeated here.
        NewMatch(1, "type CanvasPlayer1 Ann Lee", "click CanvasPlayer2/btnTypePlayer");
        Skills skills = Players[0].GetComponent<Skills>();
        foreach (string skill in new[] { "Stable", "Road", "Chopping" }) skills.AddSkill(skill);
        // Skills are granted without payment, and 30 gold covers the actions clicked below.
        Players[0].Gold = 30;
        Spawn("Warrior", 0, 4, 6);
        // Taking 4 damage leaves HP below maximum, so a wounded value is saved.
        Spawn("Warrior", 0, 2, 2).GetDamage(4);
        // Conquers the camp at 4,6, chops 1,5 into a stump, trains a Rider at the capital, and
        // ends the turn so the bot plays.
        Do("tap 4 6", "click Conquer them", "tap 1 5", "click Chopping", "tap 1 6", "click Rider", "click Next Turn");
    }

    static string Snapshot()
    {
        // The first line names the player whose turn it is.
        StringBuilder s = new StringBuilder("turn " + TurnManager.GetTurn().GetComponent<PlayerBase>().NamePlayer + "\n");
        foreach (PlayerBase p in Players)
            s.AppendLine(string.Join(" ", p.NamePlayer, p.IsPlayer, p.NameTribe, p.Alive, p.Gold, p.GoldProduct, p.BuffRoad,
                string.Join(",", p.GetComponent<Skills>().LstSkill.Where(n => n != "").OrderBy(n => n)),
                string.Join(",", p.GetComponent<SoldierCanTrain>().GetSoldierCanTrain().OrderBy(n => n))));
        // The outer loop is x, so rows follow the same x-major order as the save file's tile
        // lines.
        for (int x = 0; x < Board.SizeMap; x++)
            s.AppendLine(string.Join(" ", Enumerable.Range(0, Board.SizeMap).Select(y => Board.GetBlockOnBoard(x, y).GetComponent<MapBlocksInfo>().TypeBlock)));
        // Plain camps are left out; the remaining villages all have an owner, so OfPlayer.name is
        // safe to read.
        foreach (Camp c in Object.FindObjectsOfType<Camp>().Where(c => c.TypeBlock != "camp_block").OrderBy(c => (c.XBoard, c.YBoard)))
            s.AppendLine(string.Join(" ", c.XBoard, c.YBoard, c.NameVillage, c.OfPlayer.name, c.Level, c.GoldProduct, c.Population, c.MaxPop, c.Army));
        s.AppendLine("villages on the board: " + string.Join(" ", Board.LstVills.Select(c => (c.XBoard, c.YBoard)).OrderBy(c => c)));
        // The null-conditional reads print an empty field when a soldier has no village, sprite or
        // badge text.
        foreach (SoldierInfo v in Object.FindObjectsOfType<SoldierInfo>().OrderBy(v => (v.XBoard, v.YBoard)))
            s.AppendLine(string.Join(" ", v.XBoard, v.YBoard, v.TypeSoldier, v.HP1, v.MOV1, v.OfPlayer.name, v.OfVillage?.GetComponent<Camp>().NameVillage, v.IsActive, v.CanMove, v.CanAttack,
                v.GetComponent<SpriteRenderer>().sprite?.name, v.GetComponentInChildren<TMPro.TMP_Text>()?.text));
        return s.ToString();
    }

    [Fact]
    public void SavingWritesTheWholeMatch()
    {
        NewMatch(1);
        Spawn("Warrior", 0, 2, 2);

        Do("click Options", "click Save");

        string[] lines = File.ReadAllLines(SavePath);
        // The header reads as 2 players, a map size of 9, and White_Wolf to move.
        Assert.Equal("2 9 White_Wolf", lines[0]);
        Assert.StartsWith("White_Wolf True White_Wolf True 5 3 ", lines[1]);
        Assert.StartsWith("Golden_Goat False Golden_Goat True 5 3 ", lines[2]);
        // Tile lines start at index 3 in x-major order, so tile 1,6 sits at 3 + 1*9 + 6 = 12.
        Assert.Matches("^1 6 capital_block [A-Za-z]+ White_Wolf 1 3 0$", lines[3 + 1 * 9 + 6]);
        // Soldier lines follow the 81 tile lines of a 9x9 board, so the first soldier is at index
        // 84.
        Assert.Equal("2 2 Warrior 10 True True True White_Wolf " + Players[0].VillOfPlayer[0].GetComponent<Camp>().NameVillage, lines[3 + 81]);
    }

    [Fact]
    public void LoadingRestoresWhatWasSaved()
    {
        PlayAWhile();
        string saved = Snapshot();
        Do("click Options", "click Save", "click Menu");

        Do("click Load Game");

        Assert.Equal("GamePlayScene", Engine.SceneName);
        Assert.Equal(saved, Snapshot());
        Assert.True(GameObject.Find("CanvasTop").GetComponent<Canvas>().enabled);
        // Loading must show the top bar and leave the option menu closed, even though the save was
        // made with it open.
        Assert.False(GameObject.Find("CanvasOptionMenu").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void ALoadedMatchPlaysOnThroughTheBotsTurns()
    {
        PlayAWhile();
        Do("click Options", "click Save", "click Menu", "click Load Game");
        StringWriter log = new StringWriter();
        TextWriter stderr = Console.Error;
        // Standard error is captured so that any logged exception fails the test, even when
        // nothing is thrown into it.
        Console.SetError(log);

        for (int turn = 0; turn < 6; turn++)
        {
            Do("click Next Turn");
            // The bot plays its whole turn inside the Next Turn command, so control returns to A
            // after every click.
            Assert.Equal(Players[0].transform, TurnManager.GetTurn());
        }

        Console.SetError(stderr);
        Assert.DoesNotContain("Exception", log.ToString());
    }

    [Fact]
    public void ABotWhoseTurnWasSavedPlaysItOnLoad()
    {
        NewMatch(1);
        Do("click Options", "click Save", "click Menu");
        string[] lines = File.ReadAllLines(SavePath);
        // Rewriting only the header hands the saved turn to Golden_Goat while keeping the player
        // count and map size.
        lines[0] = "2 9 Golden_Goat";
        File.WriteAllLines(SavePath, lines);

        Do("click Load Game");

        Assert.Equal(Players[0].transform, TurnManager.GetTurn());
        // The bot's turn runs during the load, and then A's turn begins with income paid: 5 + 3 =
        // 8.
        Assert.Equal("8 (+3)", Text("CanvasTop/imgGold/txtPlayerGold"));
        Assert.True(GameObject.Find("CanvasTopRight").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void LoadGameDoesNothingWithoutASave()
    {
        Do("click Load Game");

        // No save exists, because the constructor deleted it, so the menu scene stays.
        Assert.Equal("MenuScene", Engine.SceneName);
    }
}
