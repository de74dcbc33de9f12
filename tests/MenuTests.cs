/*
 * Checks the main menu and match setup by driving clicks through the shared Play helpers. The
 * tests cover creating a match, starting the setup screen, stepping map size and player count,
 * rotating tribes and player types, naming players, and returning to the menu. Each test starts
 * from a new Play instance, which deletes the save file. The tests then read scene names, UI text,
 * sprite names and canvas flags to check the outcome. Commands act on whatever scene the previous
 * command left, so their order matters.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void CreatingAMatchBuildsTheBoardWithACapitalForEachPlayer()
    {
        // With no setup clicks, NewMatch clicks player 2's type button once, so IsPlayer reads
        // true for player 1 and false for player 2.
        NewMatch(1);

        Assert.Equal("GamePlayScene", StandIn.Engine.SceneName);
        Assert.Equal(new[] { true, false }, Players.Select(p => p.IsPlayer));
        // Splitting on both newlines and spaces makes every word in the resource file a valid
        // capital name.
        string[] names = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "NameVillage.txt")).Split('\n', ' ');
        Camp[] camps = Object.FindObjectsOfType<Camp>();
        foreach (PlayerBase player in Players)
        {
            // Single throws unless a player owns exactly one capital, so this lookup also checks
            // the count.
            Camp capital = camps.Single(c => c.TypeBlock == "capital_block" && c.OfPlayer == player.transform);
            Assert.Contains(capital.NameVillage, names);
            // At the start, the capital must be the only entry in the player's village list.
            Assert.Equal(new[] { capital.transform }, player.VillOfPlayer);
        }
        // Besides the capitals, at least one neutral camp with no owner must be placed.
        Assert.Contains(camps, c => c.TypeBlock == "camp_block" && c.OfPlayer == null);
        Assert.Equal(Players[0].NamePlayer, Text("CanvasTop/imgPlayer/txtNamePlayer"));
        // The top bar shows current gold followed by income in brackets: 5 gold and +3 per turn.
        Assert.Equal("5 (+3)", Text("CanvasTop/imgGold/txtPlayerGold"));
    }
}

public class MenuJobTests : Play
{
    /// <summary>
    /// Transform.Find returns null for a wrong path, so GetComponent then throws and fails the test
    /// instead of comparing against a missing label.
    /// </summary>
    static string Label(string path) => GameObject.Find("Canvas").transform.Find(path).GetComponent<TMPro.TMP_Text>().text;
    static string Image(string path) => GameObject.Find("Canvas").transform.Find(path).GetComponent<UnityEngine.UI.Image>().sprite.name;

    [Fact]
    public void TheMenuPlaysMusicStartResetsTheSetupAndQuitEnds()
    {
        Assert.True(GameObject.Find("Audio").GetComponent<AudioSource>().isPlaying);
        // A leftover player entry and an emptied tribe pool are planted here, so the Start click
        // can be seen to reset both.
        GameData.lstPlayer.Add(("Old", "Human", "White_Wolf"));
        TribeGet.lstAvailable.Clear();

        Do("click Start");

        Assert.Equal("CreateMenuScene", StandIn.Engine.SceneName);
        Assert.Empty(GameData.lstPlayer);
        // After the reset, the free tribe pool must hold the full tribe list again.
        Assert.Equal(TribeGet.lstTribe, TribeGet.lstAvailable);
        // Quit leaves no scene to inspect, so it is checked through the host's Quit flag.
        Do("click Back", "click Quit");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void TheSetupStepsSizeAndPlayersWithinTheirBounds()
    {
        // Decrementing from the defaults must not go below 9x9 or 2 players, and the third
        // player's panel stays hidden.
        Do("click Start", "click btnDecMap", "click btnDecPl");
        Assert.Equal(("9x9", "2"), (Label("txtSize"), Label("txtNum")));
        Assert.False(GameObject.Find("CanvasPlayer3").GetComponent<Canvas>().enabled);

        // Sizes step by 6 (9, 15, 21) and players by 1 (2, 3, 4), so each third click is clamped:
        // the result is 21x21 with 4 players.
        Do("click btnIncMap", "click btnIncMap", "click btnIncMap", "click btnIncPl", "click btnIncPl", "click btnIncPl");
        Assert.Equal(("21x21", "4"), (Label("txtSize"), Label("txtNum")));
        Assert.True(GameObject.Find("CanvasPlayer4").GetComponent<Canvas>().enabled);

        Do("click btnDecMap", "click btnDecPl");
        // One step down from 21x21 and 4 players gives 15x15 and 3, which hides the fourth panel
        // again.
        Assert.Equal(("15x15", "3"), (Label("txtSize"), Label("txtNum")));
        Assert.False(GameObject.Find("CanvasPlayer4").GetComponent<Canvas>().enabled);
        // Do returns the host's message rather than throwing when a button is hidden, so the text
        // itself is asserted.
        Assert.Contains("No visible button 'CanvasPlayer4/btnTribe'", Do("click CanvasPlayer4/btnTribe"));
    }

    [Fact]
    public void PanelsRotateTribesThroughTheFreePoolAndCycleTypes()
    {
        // Player 2 takes WW first, which removes it from the free pool that player 1 then cycles
        // through.
        Do("click Start", "click CanvasPlayer2/btnTribe");
        Assert.Equal("WW", Image("CanvasPlayer2/btnTribe/Image"));

        string[] seen = Enumerable.Range(0, 4).Select(_ => { Do("click CanvasPlayer1/btnTribe"); return Image("CanvasPlayer1/btnTribe/Image"); }).ToArray();
        // Player 1 wraps around after three tribes and never sees WW while player 2 holds it.
        Assert.Equal(new[] { "GG", "EE", "BB", "GG" }, seen);

        string[] types = Enumerable.Range(0, 4).Select(_ => { Do("click CanvasPlayer1/btnTypePlayer"); return Image("CanvasPlayer1/btnTypePlayer/Image"); }).ToArray();
        Assert.Equal(new[] { "E", "M", "H", "P" }, types);
    }

    [Fact]
    public void ATypedNameIsKeptAndAnEmptyOneFallsBackToTheTribe()
    {
        // Seed 1 fixes the random choices. Player 2's name box is left empty, so its name falls
        // back to its tribe, White_Wolf.
        Do("seed 1", "click Start", "type CanvasPlayer1 Alice", "click CanvasPlayer2/btnTribe", "click Create");

        // Each entry records name, player type and tribe, in that order.
        Assert.Equal(new[] { ("Alice", "Human", "Golden_Goat"), ("White_Wolf", "Human", "White_Wolf") }, GameData.lstPlayer);
        Assert.Equal(new[] { "Alice", "White_Wolf" }, Players.Select(p => p.NamePlayer));
    }

    [Fact]
    public void EveryBackButtonReturnsToTheMenu()
    {
        Do("click Start", "click Back");
        Assert.Equal("MenuScene", StandIn.Engine.SceneName);

        // The second path leaves a running match through the option menu.
        NewMatch(1);
        Do("click Options", "click Menu");
        Assert.Equal("MenuScene", StandIn.Engine.SceneName);

        NewMatch(1);
        // The third path leaves through the surrender result screen.
        Do("click Options", "click Surrender", "click Menu");
        Assert.Equal("MenuScene", StandIn.Engine.SceneName);
    }
}
