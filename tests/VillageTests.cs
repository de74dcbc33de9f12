/*
 * Tests village growth and tile actions on seed-1 matches. The tests cover conquering and retaking
 * camps, defeating a player by taking its last village, and retiring soldiers. They also cover
 * foraging, farming, chopping, sawmills, planting, hunting and mining. Learn grants skills without
 * the menu, and ActionButtons lists the labels of whatever action buttons are currently shown.
 * Most tests follow a tile action with checks of gold, income and the capital's level and
 * population, tracing each step as a number.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Seed 1: player A's capital stands at 1,6 and B's at 6,3; camps at 1,1, 4,6 and 7,6.
public class VillageTests : Play
{
    /// <summary>
    /// Reads the Camp on a board tile by its x and y position.
    /// </summary>
    static Camp At(int x, int y) => Board.GetBlockOnBoard(x, y).GetComponent<Camp>();
    static MapBlocksInfo Tile(int x, int y) => Board.GetBlockOnBoard(x, y).GetComponent<MapBlocksInfo>();
    /// <summary>
    /// Collects the labels of all action buttons in the scene, so an empty array means the tapped
    /// tile offers no actions.
    /// </summary>
    static string[] ActionButtons => Object.FindObjectsOfType<BtnActionBottom>().Select(b => b.GetComponentInChildren<TMPro.TMP_Text>().text).ToArray();

    void Learn(int player, params string[] skills)
    {
        foreach (string skill in skills) Players[player].GetComponent<Skills>().AddSkill(skill);
    }

    [Fact]
    public void ConqueringACampMakesItAVillageOfThePlayer()
    {
        NewMatch(1);
        SoldierInfo soldier = Spawn("Warrior", 0, 4, 6);

        Do("tap 4 6", "click Conquer them");

        Camp village = At(4, 6);
        // The captured camp becomes a level-1 village of A's that produces 2 gold.
        Assert.Equal(("village_block", Players[0].transform, 1, 2), (village.TypeBlock, village.OfPlayer, village.Level, village.GoldProduct));
        // The candidate names come from the fourth line of the name file.
        string[] wolfNames = File.ReadAllLines(Path.Combine(Application.dataPath, "Resources", "NameVillage.txt"))[3].Split(' ');
        Assert.Contains(village.NameVillage, wolfNames);
        // The village at 4,6 claims 9 lands, each pointing back to it.
        Assert.Equal(9, village.LandsOfVillage.Count);
        Assert.All(village.LandsOfVillage, land => Assert.Equal(village.transform, land.GetComponent<MapBlocksInfo>().OfVillage));
        // Income grows from the capital's 3 to 3 + 2 = 5.
        Assert.Equal(5, Players[0].GoldProduct);
        Assert.Equal("5 (+5)", Text("CanvasTop/imgGold/txtPlayerGold"));
        Assert.Equal(village.transform, soldier.OfVillage);
        // Conquering uses up the soldier's action, and the soldier now belongs to the new village.
        Assert.False(soldier.IsActive);
    }

    [Fact]
    public void AVillageThatBeganAsACampChangesOwnerWhenRetaken()
    {
        NewMatch(1);
        Spawn("Warrior", 0, 4, 6);
        Do("tap 4 6", "click Conquer them");
        // The first conqueror is removed so B's warrior can stand on 4,6.
        Board.GetSoldierOnBoard(4, 6).GetComponent<SoldierInfo>().Die();
        Spawn("Warrior", 1, 4, 6);

        Do("tap 4 6", "click Conquer them");

        Assert.Equal(Players[1].transform, At(4, 6).OfPlayer);
        Assert.DoesNotContain(At(4, 6).transform, Players[0].VillOfPlayer);
        Assert.Contains(At(4, 6).transform, Players[1].VillOfPlayer);
        // A's income falls back to 3, and B's rises to 3 + 2 = 5.
        Assert.Equal((3, 5), (Players[0].GoldProduct, Players[1].GoldProduct));
    }

    [Fact]
    public void TakingTheLastVillageOfAPlayerDefeatsIt()
    {
        NewMatch(1);
        // Defend is learnt before the capture, so the captured capital gets a 1.5 defense
        // multiplier.
        Learn(0, "Defend");
        Spawn("Warrior", 1, 6, 4);
        Spawn("Warrior", 0, 6, 3);

        string shown = Do("tap 6 3", "click Conquer them");

        Assert.Equal((Players[0].transform, 1.5f), (At(6, 3).OfPlayer, At(6, 3).BuffDEF));
        Assert.Equal(2, Players[0].VillOfPlayer.Count);
        // A gains B's capital income of 3 for a total of 6, and B is left with 0.
        Assert.Equal((6, 0), (Players[0].GoldProduct, Players[1].GoldProduct));
        Assert.Equal(("5 (+6)", "capWW"), (Text("CanvasTop/imgGold/txtPlayerGold"), At(6, 3).GetComponent<SpriteRenderer>().sprite.name));
        Assert.False(Players[1].Alive);
        // The defeated player's soldier at 6,4 is removed from the board.
        Assert.Null(Board.GetSoldierOnBoard(6, 4));
        Assert.Contains("notice: Golden_Goat is defeated!!!", shown);
    }

    [Fact]
    public void RetireTakesTheSoldierOffTheBoardAndHidesThePanel()
    {
        NewMatch(1);
        Learn(0, "Clothing", "Retire");
        Spawn("Warrior", 0, 2, 2);

        Do("tap 2 2", "click Retire");

        Assert.Null(Board.GetSoldierOnBoard(2, 2));
        Assert.Empty(Players[0].SoldOfPlayer);
        Assert.False(GameObject.Find("CanvasBottom").GetComponent<Canvas>().enabled);
        // The panel is hidden, so the Retire button can no longer be clicked.
        Assert.Contains("No visible button 'Retire'", Do("click Retire"));
    }

    [Fact]
    public void BerriesBecomeSoilThenAFarmThatLevelsTheVillageUp()
    {
        NewMatch(1);
        Learn(0, "Foraging", "Farming");
        Camp capital = At(1, 6);

        Do("tap 1 7", "click Foraging");
        // Foraging costs 2 (5 to 3) and adds 1 population to the capital.
        Assert.Equal(("soil_block", 3, 1), (Tile(1, 7).TypeBlock, Players[0].Gold, capital.Population));

        // A farm needs 5 gold, and only 3 is left.
        Assert.Contains("notice: We need 5 golds to build a farm", Do("tap 1 7", "click Farming"));
        Players[0].Gold = 10;
        Do("tap 1 7", "click Farming");
        Assert.Equal(("farm_block", 5), (Tile(1, 7).TypeBlock, Players[0].Gold));
        // The farm costs 5 (10 to 5) and takes the capital past its level-1 cap of 2. It becomes
        // level 2 with 1 population carried over, a cap of 3, and income of 4.
        Assert.Equal((2, 1, 3, 4), (capital.Level, capital.Population, capital.MaxPop, Players[0].GoldProduct));

        Do("tap 1 7");
        // A finished farm offers no further actions.
        Assert.Empty(ActionButtons);
        Learn(0, "Fertilizer");
        // Learning Fertilizer afterwards raises the existing farm's population contribution,
        // taking the capital from 1 to 2.
        Assert.Equal(2, capital.Population);
    }

    [Fact]
    public void ForestsAreChoppedAndReplantedASawmillBuiltOnceAndAnimalsHunted()
    {
        NewMatch(1);
        Learn(0, "Chopping", "Sawmill", "Planting");
        Players[0].Gold = 20;
        Camp capital = At(1, 6);

        Do("tap 1 5", "click Chopping");
        // Chopping pays 2, so gold goes from 20 to 22.
        Assert.Equal(("stump_block", 22), (Tile(1, 5).TypeBlock, Players[0].Gold));
        Do("tap 1 5");
        // A stump offers only Planting.
        Assert.Equal(new[] { "Planting" }, ActionButtons);

        Do("tap 0 7", "click Sawmill");
        // The sawmill costs 8 (22 to 14) and sets the capital's sawmill flag.
        Assert.Equal(("sawmill_block", 14, true), (Tile(0, 7).TypeBlock, Players[0].Gold, capital.BuildSawmill));
        Assert.Equal((2, 0), (capital.Level, capital.Population));
        Do("tap 2 5");
        // After the first sawmill, the tile at 2,5 offers no actions.
        Assert.Empty(ActionButtons);

        Do("tap 1 5", "click Planting");
        // Planting costs 4 (14 to 10) and adds 2 population.
        Assert.Equal(("forest_block", 10, 2), (Tile(1, 5).TypeBlock, Players[0].Gold, capital.Population));

        Do("tap 0 6", "click Hunting", "tap 0 5", "click Hunting");
        // Two hunts cost 2 each (10 to 6). The hunted animal tile at 0,6 turns to dirt, while 0,5
        // stays forest.
        Assert.Equal(("dirt_block", "forest_block", 6), (Tile(0, 6).TypeBlock, Tile(0, 5).TypeBlock, Players[0].Gold));
        // The hunts take the capital to level 3 with 1 population.
        Assert.Equal((3, 1), (capital.Level, capital.Population));
        // The tile at 0,6 turns to dirt but still belongs to the capital.
        Assert.Contains(Board.GetBlockOnBoard(0, 6), capital.LandsOfVillage);
    }

    [Fact]
    public void OreBecomesAMineOnceAndJewelryPaysForIt()
    {
        NewMatch(1, "type CanvasPlayer2 Bob");
        // The turn passes to player B, who must be the one to act on B's land.
        Do("click Next Turn");
        Learn(1, "Climbing", "Mining");
        Players[1].Gold = 20;

        Do("tap 5 3", "click Mining");

        // Mining costs 7 (20 to 13). Together with the level-up, it takes B's income from 3 to 4.
        Assert.Equal(("mine_block", 13), (Tile(5, 3).TypeBlock, Players[1].Gold));
        Assert.Equal((2, 1, 4), (At(6, 3).Level, At(6, 3).Population, Players[1].GoldProduct));
        Do("tap 5 3");
        // A finished mine offers no further actions.
        Assert.Empty(ActionButtons);
        Learn(1, "Jewelry");
        // Learning Jewelry afterwards adds 1 more income for the existing mine.
        Assert.Equal(5, Players[1].GoldProduct);
    }
}
