using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void CreatingAMatchBuildsTheBoardWithACapitalForEachPlayer()
    {
        NewMatch(1);

        Assert.Equal("GamePlayScene", StandIn.Engine.SceneName);
        Assert.Equal(new[] { true, false }, Players.Select(p => p.IsPlayer));
        string[] names = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "NameVillage.txt")).Split('\n', ' ');
        Camp[] camps = Object.FindObjectsOfType<Camp>();
        foreach (PlayerBase player in Players)
        {
            Camp capital = camps.Single(c => c.TypeBlock == "capital_block" && c.OfPlayer == player.transform);
            Assert.Contains(capital.NameVillage, names);
            Assert.Equal(new[] { capital.transform }, player.VillOfPlayer);
        }
        Assert.Contains(camps, c => c.TypeBlock == "camp_block" && c.OfPlayer == null);
        Assert.Equal(Players[0].NamePlayer, Text("CanvasTop/imgPlayer/txtNamePlayer"));
        Assert.Equal("5 (+3)", Text("CanvasTop/imgGold/txtPlayerGold"));
    }
}
