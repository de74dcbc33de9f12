/*
 * Plays seed-1 matches to check in-game interaction. The tests cover tapping tiles, villages and
 * soldiers into the bottom panel, the soldier info menu, and turn changes with income and soldier
 * wake-up. They also cover the option menu's music controls, the win and loss screens, and camera
 * dragging. Spawn leaves a soldier active, so a test that needs an idle soldier calls SetUnActive
 * itself. Tap commands take x then y, the same order as the capital positions noted for seed 1.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

// Seed 1: player A's capital stands at 1,6 and B's at 6,3.
public class PlayTests : Play
{
    /// <summary>
    /// Reports whether a named canvas is enabled, since hidden menus stay in the scene.
    /// </summary>
    static bool Shown(string canvas) => GameObject.Find(canvas).GetComponent<Canvas>().enabled;
    static string Panel(string path) => Text("CanvasBottom/panel/" + path);

    [Fact]
    public void TappingShowsAVillageATileOrASoldierAndASecondTapHides()
    {
        NewMatch(1);
        Do("tap 1 6");
        // Tapping A's own capital at 1,6 shows level 1, gold 3, population 0 of 2 and army 0 of 1.
        Assert.Equal((Players[0].VillOfPlayer[0].GetComponent<Camp>().NameVillage, "Level: 1", "Gold: 3", "Pop: 0/2", "Army: 0/1"),
            (Panel("imgVillage/txtNameVillage"), Panel("imgLevel/txtLevel"), Panel("imgGold/txtGoldProduction"), Panel("imgPop/txtPop"), Panel("imgArmy/txtArmy")));
        Assert.Equal("WW", GameObject.Find("CanvasBottom").transform.Find("panel/imgTribe/Tribe").GetComponent<UnityEngine.UI.Image>().sprite.name);

        Do("tap 8 8");
        // An empty dirt tile reuses the village fields to show its tile type and that it has no
        // owner.
        Assert.Equal(("dirt_block", "No Owner!"), (Panel("imgVillage/txtNameVillage"), Panel("imgPop/txtPop")));
        // A second tap on the same tile hides the panel.
        Do("tap 8 8");
        Assert.False(Shown("CanvasBottom"));
        // Opening and closing the skill menu between taps resets the toggle, so the next tap shows
        // the panel instead of hiding it.
        Do("tap 8 8", "click Skills", "click BtnExitSkillMenu", "tap 8 8");
        Assert.True(Shown("CanvasBottom"));
        Do("click Options", "click Return", "tap 8 8");
        Assert.True(Shown("CanvasBottom"));

        Spawn("Warrior", 0, 2, 2);
        Do("tap 2 2");
        // A soldier reuses the same panel fields for its type, its HP and its action label.
        Assert.Equal(("Warrior", "HP: 10 / 10", "Charge!"), (Panel("imgVillage/txtNameVillage"), Panel("imgLevel/txtLevel"), Panel("imgPop/txtPop")));
        // Tapping an active soldier creates Movement objects for the tiles it can reach.
        Assert.NotEmpty(Object.FindObjectsOfType<Movement>());
    }

    [Fact]
    public void TheSoldierMenuShowsEachTypesStatsAndSkills()
    {
        NewMatch(1);
        Do("click Soldiers");
        // The two columns list HP, ATK, DEF, COU and then MOV, EYE, RAN, PRICE, in the same order
        // as the fields compared in the loop.
        Assert.Equal(("Warrior", "10\n2.5\n2\n4", "1\n1\n1\n2"),
            (Text("CanvasSoldierMenu/pnlInfo/txtName"), Text("CanvasSoldierMenu/pnlInfo/txtInfo1"), Text("CanvasSoldierMenu/pnlInfo/txtInfo2")));

        foreach (string type in new[] { "Archer", "Swordman", "Rider", "Priest" })
        {
            // Each type is spawned only to read its stats from a live SoldierInfo. It is then
            // killed so the next spawn finds 2,2 free.
            SoldierInfo unit = Spawn(type, 0, 2, 2);
            Do("click " + type);
            Assert.Equal((unit.MaxHP1 + "\n" + unit.ATK1 + "\n" + unit.DEF1 + "\n" + unit.COU1, unit.MOV1 + "\n" + unit.EYE1 + "\n" + unit.RAN1 + "\n" + unit.PRICE1),
                (Text("CanvasSoldierMenu/pnlInfo/txtInfo1"), Text("CanvasSoldierMenu/pnlInfo/txtInfo2")));
            unit.Die();
        }
        // Priest was the last type clicked, so the skills text lists its two skills.
        Assert.Equal("Convert: You can convert enemy to ally.\nHeal: You can heal ally.\n", Text("CanvasSoldierMenu/pnlInfo/txtSkills"));
        Do("click Close");
        Assert.False(Shown("CanvasSoldierMenu"));
    }

    [Fact]
    public void NextTurnPaysIncomeAndWakesTheNextPlayersSoldiers()
    {
        // A setup list replaces NewMatch's default type click, so player 2 keeps its default type
        // and is named Bob.
        NewMatch(1, "type CanvasPlayer2 Bob");
        SoldierInfo mine = Spawn("Warrior", 0, 2, 2);
        SoldierInfo theirs = Spawn("Warrior", 1, 5, 5);
        // B's soldier is made idle here so that the turn change can be seen waking it.
        theirs.SetUnActive();
        // Tapping A's soldier creates Movement objects, which the turn change must clear.
        Do("tap 2 2");

        Do("click Next Turn");

        Assert.Equal(Players[1].transform, TurnManager.GetTurn());
        // Both players start with 5 gold and +3 income. Only the player whose turn begins is paid,
        // so B reaches 8 and A stays at 5.
        Assert.Equal((5, 8), (Players[0].Gold, Players[1].Gold));
        Assert.Equal(("Bob", "8 (+3)"), (Text("CanvasTop/imgPlayer/txtNamePlayer"), Text("CanvasTop/imgGold/txtPlayerGold")));
        Assert.True(theirs.IsActive);
        Assert.False(mine.IsActive);
        Assert.Empty(Object.FindObjectsOfType<Movement>());
    }

    [Fact]
    public void ASoldierWithoutAVillageRestsOnTheOtherPlayersTurn()
    {
        NewMatch(1, "type CanvasPlayer2 Bob");
        Spawn("Priest", 0, 2, 2);
        SoldierInfo converted = Spawn("Warrior", 1, 2, 3);
        // The priest is selected and then acts on the adjacent enemy warrior, which turns it into
        // A's soldier with no village.
        Do("tap 2 2", "tap 2 3");

        Do("click Next Turn", "tap 2 3");

        Assert.Null(converted.OfVillage);
        // A soldier without a village is not woken on the next turn, so tapping it creates no
        // moves.
        Assert.False(converted.IsActive);
        Assert.Empty(Object.FindObjectsOfType<Movement>());
    }

    [Fact]
    public void TheOptionMenuOpensClosesAndSetsTheMusic()
    {
        NewMatch(1);
        // Keeps the background music source, taken by its key, so its playing state and volume can
        // be read.
        AudioSource music = AudioContainer.audio["mBGM"];
        Do("click Options");
        Assert.True(Shown("CanvasOptionMenu") && !Shown("CanvasTop"));

        Do("click Music");
        Assert.False(music.isPlaying);
        // The second Music click turns playback back on. A slider value of 30 maps to a volume of
        // 0.3.
        Do("click Music", "slide SliderVolumn 30");
        Assert.True(music.isPlaying);
        Assert.Equal(0.3f, music.volume, 3);

        Do("click Return");
        Assert.True(!Shown("CanvasOptionMenu") && Shown("CanvasTop"));
        // The volume lives in AudioContainer rather than in the match, so it is reset to 60 for
        // the tests that follow.
        AudioContainer.SetVolumn(60);
    }

    [Fact]
    public void SurrenderAndLosingTheLastVillageShowALoss()
    {
        NewMatch(1);
        Do("click Options", "click Surrender");
        Assert.Equal(("Loss", "Your weak conquered you!"), (Text("imgTopic/txtShow"), Text("imgIndex/txtPlayer")));
        // Exactly one audio source may be playing, and for a loss it is the second clip.
        Assert.Equal("audioClips[1]", GameObject.Find("Audio").GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying).clip.name);

        Do("click Menu");
        NewMatch(1);
        // B's warrior stands on A's only village, 1,6. The turn end hands it over and the loss
        // screen names B's tribe.
        Spawn("Warrior", 1, 1, 6);
        Do("click Next Turn");
        Assert.Equal("WinLossScene", Engine.SceneName);
        Assert.Equal(("Loss", "Golden_Goat conquered you!"), (Text("imgTopic/txtShow"), Text("imgIndex/txtPlayer")));
    }

    [Fact]
    public void TakingTheLastEnemyVillageWinsAtTheEndOfTheTurn()
    {
        NewMatch(1);
        Spawn("Warrior", 0, 6, 3);
        // Conquering B's last village does not end the match immediately; the scene only changes
        // at the end of the turn.
        Do("tap 6 3", "click Conquer them");
        Assert.Equal("GamePlayScene", Engine.SceneName);

        Do("click Next Turn");

        Assert.Equal(("Win", "White_Wolf conquered all tribes!"), (Text("imgTopic/txtShow"), Text("imgIndex/txtPlayer")));
        Assert.Equal("audioClips[0]", GameObject.Find("Audio").GetComponentsInChildren<AudioSource>().Single(a => a.isPlaying).clip.name);
    }

    [Fact]
    public void DraggingMovesTheCameraWithinItsBounds()
    {
        NewMatch(1);
        // A 100-pixel drag on each axis leaves the camera at 5,1.
        Do("drag 960 540 860 440");
        Assert.Equal(5f, Camera.main.transform.position.x, 3);
        Assert.Equal(1f, Camera.main.transform.position.y, 3);

        Do("drag 960 540 2960 2540");
        // A 2000-pixel drag is clamped to the camera bounds at -1,-6.
        Assert.Equal((-1f, -6f), (Camera.main.transform.position.x, Camera.main.transform.position.y));
    }
}
