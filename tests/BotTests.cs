using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class BotTests : Play
{
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stderr = Console.Error;

    public BotTests() => Console.SetError(log);

    [Fact]
    public void ABotPlaysItsTurnAndHandsItBack()
    {
        NewMatch(1);

        Do("click Next Turn");

        Assert.Equal(Players[0].transform, TurnManager.GetTurn());
        Assert.True(GameObject.Find("CanvasTopRight").GetComponent<Canvas>().enabled);
        Assert.Single(Players[1].SoldOfPlayer);
        Assert.Equal(2, Players[1].GetComponent<Skills>().LstSkill.Count(s => s != ""));
        Assert.DoesNotContain("Exception", log.ToString());
        Console.SetError(stderr);
    }

    [Fact]
    public void ABotsTrainingListDoesNotGrowWithItsTurns()
    {
        NewMatch(1);
        Players[1].GetComponent<Skills>().AddSkill("Chopping");
        Players[1].GetComponent<Skills>().AddSkill("Archery");

        for (int turn = 0; turn < 3; turn++)
        {
            Players[1].Gold = 30;
            Do("click Next Turn");
        }

        var trainable = Players[1].GetComponent<SoldierCanTrain>().GetSoldierCanTrain();
        Assert.Contains("Archer", trainable);
        Assert.Equal(trainable.Distinct(), trainable);
        Console.SetError(stderr);
    }

    [Fact]
    public void BotsPlayThirtyRoundsWithinTheRules()
    {
        NewMatch(8, "click btnIncPl", "click btnIncPl", "click btnIncMap",
            "click CanvasPlayer2/btnTypePlayer", "click CanvasPlayer3/btnTypePlayer", "click CanvasPlayer4/btnTypePlayer", "click CanvasPlayer4/btnTypePlayer");
        Bot[] bots = Players.OfType<Bot>().ToArray();
        int maxLevel = 1, maxVillages = 1, maxSoldiers = 0;

        for (int round = 0; round < 30 && Engine.SceneName == "GamePlayScene"; round++)
        {
            Do("click Next Turn");
            if (Engine.SceneName != "GamePlayScene") break;
            Assert.Equal(Players[0].transform, TurnManager.GetTurn());
            foreach (SoldierInfo soldier in bots.SelectMany(b => b.SoldOfPlayer).Select(s => s.GetComponent<SoldierInfo>()))
            {
                MapBlocksInfo tile = Board.GetBlockOnBoard(soldier.XBoard, soldier.YBoard).GetComponent<MapBlocksInfo>();
                Assert.True(soldier.OfPlayer.GetComponent<PlayerBase>().BuffClimbing || !(tile is Mountains || tile is OreMountain), soldier.TypeSoldier + " on " + tile.TypeBlock);
            }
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
