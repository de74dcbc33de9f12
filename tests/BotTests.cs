/*
 * Plays whole bot turns through the Play harness and checks the board, the players and the scene
 * afterwards. Each test starts a match with NewMatch, places soldiers with Spawn or sets fields
 * directly, then sends "click Next Turn"; the asserts then read the state once the turn is back
 * with a player. Console.Error is redirected into log for each test instance, so a test can assert
 * that no text containing "Exception" was written during the turn. Each test puts the original
 * writer back as its last step.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class BotTests : Play
{
    /// <summary>
    /// Collects everything written to Console.Error while one test runs.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// Field initializers run before the constructor body, so this still holds the original error
    /// writer when the constructor swaps in log.
    /// </summary>
    readonly TextWriter stderr = Console.Error;

    /// <summary>
    /// xUnit builds a new instance for each test, so the redirection happens once per test.
    /// </summary>
    public BotTests() => Console.SetError(log);

    [Fact]
    public void ABotPlaysItsTurnAndHandsItBack()
    {
        NewMatch(1);

        Do("click Next Turn");

        // The bot's turn has run to its end: the turn is back with player 0, and the bot has one
        // soldier and two non-empty skill entries.
        Assert.Equal(Players[0].transform, TurnManager.GetTurn());
        Assert.True(GameObject.Find("CanvasTopRight").GetComponent<Canvas>().enabled);
        Assert.Single(Players[1].SoldOfPlayer);
        Assert.Equal(2, Players[1].GetComponent<Skills>().LstSkill.Count(s => s != ""));
        Assert.DoesNotContain("Exception", log.ToString());
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotHoldingTheFirstTurnPlaysItAtOnce()
    {
        // The extra setup action clicks CanvasPlayer1's type button; the asserts below show that
        // Players[0] then played as a bot, learning two skills, and that the turn now sits with
        // Players[1].
        NewMatch(1, "click CanvasPlayer1/btnTypePlayer");

        Assert.Equal(Players[1].transform, TurnManager.GetTurn());
        Assert.Equal("8 (+3)", Text("CanvasTop/imgGold/txtPlayerGold"));
        Assert.True(GameObject.Find("CanvasTopRight").GetComponent<Canvas>().enabled);
        Assert.Equal(2, Players[0].GetComponent<Skills>().LstSkill.Count(s => s != ""));
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotConvertsSoldiersWithOrWithoutAVillage()
    {
        NewMatch(1);
        // This warrior belongs to one of player 0's villages, which is kept so the test can check
        // that the warrior leaves that village's list.
        SoldierInfo villager = Spawn("Warrior", 0, 2, 3);
        Camp village = villager.OfVillage.GetComponent<Camp>();
        Spawn("Priest", 0, 5, 5);
        SoldierInfo orphan = Spawn("Warrior", 1, 5, 6);
        // Player 0's priest at 5,5 converts the bot's warrior at 5,6, so the bot later meets one
        // target that came from a village and one that was converted.
        Do("tap 5 5", "tap 5 6");
        // Each bot priest stands diagonally beside one target: 3,4 beside 2,3, and 4,7 beside 5,6.
        Spawn("Priest", 1, 3, 4);
        Spawn("Priest", 1, 4, 7);

        Do("click Next Turn");

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.Equal(Players[0].transform, TurnManager.GetTurn());
        // The tuple checks owner and village in one assert: both soldiers must now belong to the
        // bot and to no village.
        Assert.All(new[] { villager, orphan }, s => Assert.Equal((Players[1].transform, null), (s.OfPlayer, s.OfVillage)));
        Assert.DoesNotContain(villager.transform, village.SoldiersOfVillage);
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotTakesAnEnemyCapitalAndShowsItsOwnSprite()
    {
        NewMatch(1);
        Spawn("Warrior", 0, 4, 6);
        Do("tap 4 6", "click Conquer them");
        // The bot warrior is spawned at 1,6, which a later test names as the human capital.
        Spawn("Warrior", 1, 1, 6);

        Do("click Next Turn");

        Camp capital = Board.GetBlockOnBoard(1, 6).GetComponent<Camp>();
        // The tuple checks that the capital changed owner and that its SpriteRenderer shows the
        // sprite named capGG.
        Assert.Equal((Players[1].transform, "capGG"), (capital.OfPlayer, capital.GetComponent<SpriteRenderer>().sprite.name));
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotSoldierFarFromCampsStepsTowardTheEnemyCapital()
    {
        NewMatch(1);
        SoldierInfo soldier = Spawn("Warrior", 1, 6, 1);

        Do("click Next Turn");

        // From 6,1 the human capital at 1,6 is 5 steps away; 5,2 is the only tile 4 steps away.
        Assert.Equal((5, 2), (soldier.XBoard, soldier.YBoard));
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotThatTakesEveryVillageFinishesItsTurnAndWins()
    {
        NewMatch(1);
        foreach ((int x, int y) in new[] { (1, 1), (4, 6), (7, 6), (1, 6) })
            Spawn("Warrior", 1, x, y);
        SoldierInfo last = Spawn("Warrior", 1, 8, 0);

        Do("click Next Turn");

        // With no village left to head for, the last soldier steps to the first free tile it can
        // stand on: 7,0 is a mountain.
        Assert.Equal((7, 1), (last.XBoard, last.YBoard));
        Assert.Equal("WinLossScene", Engine.SceneName);
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotPaysTheSkillPriceItChecks()
    {
        NewMatch(1);
        Spawn("Warrior", 1, 4, 6);
        // The starting gold is set by hand so that the price the bot pays can be checked exactly.
        Players[1].Gold = 4;
        // Lists the type of every tile that is neither a camp nor a village; an unchanged string
        // proves that no land tile changed type during the turn.
        string Land() => string.Join(" ", Board.BlockOnBoard.Cast<Transform>().Select(t => t.GetComponent<MapBlocksInfo>().TypeBlock).Where(t => t != "camp_block" && t != "village_block"));
        string land = Land();

        Do("click Next Turn");

        // Two villages: a root skill costs 5 + 2, which leaves nothing for land or soldiers.
        Assert.Equal(2, Players[1].VillOfPlayer.Count);
        Assert.Equal(2, Players[1].GetComponent<Skills>().LstSkill.Count(s => s != ""));
        Assert.Equal((0, land), (Players[1].Gold, Land()));

        // Its capital taken, the bot holds one village again: a root skill costs 5.
        Spawn("Warrior", 0, 6, 3);
        // The bot's capital sits at 6,3, where player 0's warrior is spawned and then conquers it.
        Do("tap 6 3", "click Conquer them");
        Players[1].Gold = 3;
        Do("click Next Turn");

        Assert.Single(Players[1].VillOfPlayer);
        // Three non-empty skills and 0 gold: one new skill at the one-village price used up all
        // the gold the bot had.
        Assert.Equal((3, 0), (Players[1].GetComponent<Skills>().LstSkill.Count(s => s != ""), Players[1].Gold));
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotsTrainingListDoesNotGrowWithItsTurns()
    {
        NewMatch(1);
        // Both skills are learned before the first turn, and the assert below expects Archer among
        // the trainable soldiers.
        Players[1].GetComponent<Skills>().AddSkill("Chopping");
        Players[1].GetComponent<Skills>().AddSkill("Archery");

        for (int turn = 0; turn < 3; turn++)
        {
            // Gold is topped up every round, so the bot has money to spend on each of its turns.
            Players[1].Gold = 30;
            Do("click Next Turn");
        }

        var trainable = Players[1].GetComponent<SoldierCanTrain>().GetSoldierCanTrain();
        Assert.Contains("Archer", trainable);
        // Equal compares the two sequences element by element, so a single repeated entry makes
        // the distinct sequence shorter and fails the assert.
        Assert.Equal(trainable.Distinct(), trainable);
        Console.SetError(stderr);
    }

    [Fact]
    public void BotsPlayThirtyRoundsWithinTheRules()
    {
        // The setup buttons raise the player count twice and the map size once, then click the
        // type buttons of players 2 to 4, the fourth of them twice.
        NewMatch(8, "click btnIncPl", "click btnIncPl", "click btnIncMap",
            "click CanvasPlayer2/btnTypePlayer", "click CanvasPlayer3/btnTypePlayer", "click CanvasPlayer4/btnTypePlayer", "click CanvasPlayer4/btnTypePlayer");
        Bot[] bots = Players.OfType<Bot>().ToArray();
        int maxLevel = 1, maxVillages = 1, maxSoldiers = 0;

        // The loop stops early once a finished match leaves GamePlayScene; the check after Next
        // Turn also skips that round's asserts.
        for (int round = 0; round < 30 && Engine.SceneName == "GamePlayScene"; round++)
        {
            Do("click Next Turn");
            if (Engine.SceneName != "GamePlayScene") break;
            Assert.Equal(Players[0].transform, TurnManager.GetTurn());
            // SoldOfPlayer holds transforms, so each one is mapped to its SoldierInfo before its
            // cell is looked up.
            foreach (SoldierInfo soldier in bots.SelectMany(b => b.SoldOfPlayer).Select(s => s.GetComponent<SoldierInfo>()))
            {
                MapBlocksInfo tile = Board.GetBlockOnBoard(soldier.XBoard, soldier.YBoard).GetComponent<MapBlocksInfo>();
                // A bot soldier may stand on a mountain or an ore mountain only when its owner has
                // BuffClimbing; the failure message names the soldier type and the tile type.
                Assert.True(soldier.OfPlayer.GetComponent<PlayerBase>().BuffClimbing || !(tile is Mountains || tile is OreMountain), soldier.TypeSoldier + " on " + tile.TypeBlock);
            }
            // Maxima are kept over all rounds, so the final assert only needs the bots to have
            // grown at some point, not to still hold that size.
            maxLevel = Math.Max(maxLevel, bots.SelectMany(b => b.VillOfPlayer).Max(v => v.GetComponent<Camp>().Level));
            maxVillages = Math.Max(maxVillages, bots.Max(b => b.VillOfPlayer.Count));
            maxSoldiers = Math.Max(maxSoldiers, bots.Max(b => b.SoldOfPlayer.Count));
        }

        Assert.DoesNotContain("Exception", log.ToString());
        Assert.True(maxLevel > 1 && maxVillages > 2 && maxSoldiers > 2, $"level {maxLevel}, villages {maxVillages}, soldiers {maxSoldiers}");
        Assert.All(bots, b => Assert.True(b.GetComponent<Skills>().LstSkill.Count(s => s != "") > 2));
        Console.SetError(stderr);
    }
}
