/*
 * Tests training and soldier movement on seed-1 matches. It checks what a freshly trained soldier
 * looks like and costs, and when the Warrior button is withheld. It also checks how a tribe or a
 * learnt skill changes movement. Soldiers are trained by tapping a village and clicking a type, or
 * placed with Spawn for setups that skip the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoldierTests : Play
{
    [Fact]
    public void TrainingPutsATiredSoldierWithItsBadgeOnTheVillageForItsPrice()
    {
        // Naming player 1 and clicking player 2's type once reproduces the default setup while
        // fixing the first name.
        NewMatch(1, "type CanvasPlayer1 Alice", "click CanvasPlayer2/btnTypePlayer");
        Camp capital = Players[0].VillOfPlayer[0].GetComponent<Camp>();

        Do("tap " + capital.XBoard + " " + capital.YBoard, "click Warrior");

        SoldierInfo soldier = Board.GetSoldierOnBoard(capital.XBoard, capital.YBoard).GetComponent<SoldierInfo>();
        Assert.Equal(("Warrior", Players[0].transform, capital.transform), (soldier.TypeSoldier, soldier.OfPlayer, soldier.OfVillage));
        // A newly trained soldier is idle until its owner's next turn.
        Assert.False(soldier.IsActive);
        // A Warrior costs 2, so A's gold drops from 5 to 3.
        Assert.Equal(3, Players[0].Gold);
        Assert.Equal("WW", soldier.GetComponent<SpriteRenderer>().sprite.name);
        SoldierUI badge = soldier.GetComponentInChildren<SoldierUI>();
        // The badge shows the first emblem and the soldier's HP of 10.
        Assert.Equal("emblem[0]", badge.GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("10", badge.GetComponentInChildren<TMPro.TMP_Text>().text);
        // The badge text is placed at the soldier's own position.
        Assert.Equal(soldier.transform.position, badge.GetComponentInChildren<TMPro.TMP_Text>().transform.position);
        Do("click Next Turn");
        Assert.True(soldier.IsActive);
    }

    [Fact]
    public void NoTrainingWhenGoldIsShortOrTheVillageIsOccupiedOrFull()
    {
        NewMatch(1);
        Camp capital = Players[0].VillOfPlayer[0].GetComponent<Camp>();
        string tapCapital = "tap " + capital.XBoard + " " + capital.YBoard;
        Players[0].Gold = 1;

        // With 1 gold, training is refused with a notice and nothing is placed on the capital.
        Assert.Contains("notice: Gold not enough!!!", Do(tapCapital, "click Warrior"));
        Assert.Null(Board.GetSoldierOnBoard(capital.XBoard, capital.YBoard));

        Players[0].Gold = 10;
        Do(tapCapital, "click Warrior");
        // With a soldier already standing on the capital, the Warrior button is no longer offered.
        Assert.Contains("No visible button 'Warrior'", Do(tapCapital, tapCapital, "click Warrior"));

        Board.GetSoldierOnBoard(capital.XBoard, capital.YBoard).GetComponent<SoldierInfo>().Die();
        Spawn("Warrior", 0, 2, 2);
        Spawn("Warrior", 0, 2, 3);
        // Spawned soldiers also count against the capital's army, which holds 1 at level 1, so two
        // of them keep the button hidden.
        Assert.Contains("No visible button 'Warrior'", Do(tapCapital, "click Warrior"));
    }

    [Fact]
    public void AnEcruEagleClimbsFromTheStart()
    {
        // Three tribe clicks land player 1 on Ecru_Eagle, as asserted below.
        NewMatch(1, "click CanvasPlayer1/btnTribe", "click CanvasPlayer1/btnTribe", "click CanvasPlayer1/btnTribe");
        Spawn("Warrior", 0, 2, 3);

        Do("tap 2 3");

        // Seed 1 has ore at 1,2 and 3,3 and a mountain at 1,4.
        Assert.Equal("Ecru_Eagle", Players[0].NameTribe);
        // The Warrior at 2,3 reaches 8 tiles, and this count includes the ore and mountain tiles
        // noted above.
        Assert.Equal(8, Object.FindObjectsOfType<Movement>().Length);
    }

    [Fact]
    public void ARiderTrainedAfterRoadMovesThree()
    {
        NewMatch(1);
        Skills skills = Players[0].GetComponent<Skills>();
        skills.AddSkill("Stable");
        skills.AddSkill("Road");
        Camp capital = Players[0].VillOfPlayer[0].GetComponent<Camp>();

        Do("tap " + capital.XBoard + " " + capital.YBoard, "click Rider");

        // With Road learnt before training, the new Rider has a MOV of 3.
        Assert.Equal(3, Board.GetSoldierOnBoard(capital.XBoard, capital.YBoard).GetComponent<SoldierInfo>().MOV1);
    }
}
