/*
 * Checks the rules for moving, attacking, healing and converting by spawning soldiers on a new
 * match and tapping cells through the Play harness. Tapping a soldier shows its plates, and
 * tapping a plate's cell next moves, attacks, heals or converts. The tests then read positions,
 * HP, the board's soldier lookup and the plates left in the scene. Move plates are counted without
 * the Attackment plates.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Seed 1 lays dirt, berry or forest (no defence bonus) on the cells used here, beside ore at 1,2 and 3,3 and a mountain at 1,4.
public class CombatTests : Play
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from its own new match.
    /// </summary>
    public CombatTests() => NewMatch(1);

    /// <summary>
    /// Plates that are Attackment are dropped, leaving only move plates.
    /// </summary>
    static Movement[] MovePlates => Object.FindObjectsOfType<Movement>().Where(p => !(p is Attackment)).ToArray();

    [Fact]
    public void ASoldierMovesWithinItsRangeButNotOntoMountains()
    {
        SoldierInfo warrior = Spawn("Warrior", 0, 2, 3);

        Do("tap 2 3");
        // Of the eight cells around 2,3, the ore at 1,2 and 3,3 and the mountain at 1,4 are left
        // out, which leaves five; OrderBy sorts the tuples by x and then y, matching the expected
        // order.
        Assert.Equal(new[] { (1, 3), (2, 2), (2, 4), (3, 2), (3, 4) }, MovePlates.Select(p => (p.MatrixX, p.MatrixY)).OrderBy(c => c));
        Do("tap 3 4");

        Assert.Equal((3, 4), (warrior.XBoard, warrior.YBoard));
        Assert.Equal(warrior.transform, Board.GetSoldierOnBoard(3, 4));
        Assert.Null(Board.GetSoldierOnBoard(2, 3));
        // Moving spends the warrior's action and removes every move plate.
        Assert.False(warrior.IsActive);
        Assert.Empty(MovePlates);
    }

    [Fact]
    public void DashOffersAnAttackAfterTheMoveWhenAnEnemyIsInRange()
    {
        Spawn("Warrior", 0, 2, 1);
        Spawn("Warrior", 1, 2, 3);

        // The warrior moves from 2,1 to 2,2, next to the enemy at 2,3.
        Do("tap 2 1", "tap 2 2");

        Attackment plate = Object.FindObjectsOfType<Attackment>().Single();
        Assert.Equal((2, 3), (plate.MatrixX, plate.MatrixY));
        // The soldier stays active after its move, so the offered attack can still be made.
        Assert.True(Board.GetSoldierOnBoard(2, 2).GetComponent<SoldierInfo>().IsActive);
    }

    [Fact]
    public void AnAttackDealsTheFormulaDamageAndTheDefenderStrikesBack()
    {
        SoldierInfo attacker = Spawn("Warrior", 0, 2, 2);
        SoldierInfo defender = Spawn("Warrior", 1, 2, 3);

        Do("tap 2 2", "tap 2 3");

        // 2.5 * 5 * (1 - 2 * 10 / 50) = 7.5; the counter is 4 * 0.3 * 5 * (1 - 2 * 10 / 50) = 3.6.
        Assert.Equal(3, defender.HP1);
        // Both soldiers start at 10 HP; results of 3 and 7 match losses of 7 and 3, which are the
        // two hits with their fractions dropped.
        Assert.Equal(7, attacker.HP1);
        // The HP label is the first TMP_Text found under the soldier.
        Assert.Equal("3", defender.GetComponentInChildren<TMPro.TMP_Text>().text);
        Assert.False(attacker.IsActive);
        Assert.Empty(Object.FindObjectsOfType<Attackment>());
    }

    [Fact]
    public void AnArcherHitsFromTwoCellsAwayWithoutACounter()
    {
        SoldierInfo archer = Spawn("Archer", 0, 2, 1);
        SoldierInfo defender = Spawn("Warrior", 1, 2, 3);

        Do("tap 2 1", "tap 2 3");

        // The archer deals the same 7 as the warrior, leaving 3; at two cells away the defender
        // does not strike back, so the archer keeps 10.
        Assert.Equal(3, defender.HP1);
        Assert.Equal(10, archer.HP1);
    }

    [Fact]
    public void ControlTakesTheCellOfAKilledDefender()
    {
        SoldierInfo attacker = Spawn("Warrior", 0, 2, 2);
        SoldierInfo defender = Spawn("Warrior", 1, 2, 3);
        // 3 HP is below the 7.5 hit, so this attack kills.
        defender.HP1 = 3;

        Do("tap 2 2", "tap 2 3");

        // Assert.Null would fail here because the C# reference still exists; the stub's == treats
        // a destroyed object as null.
        Assert.True(defender == null);
        Assert.Equal((2, 3), (attacker.XBoard, attacker.YBoard));
        Assert.Equal(attacker.transform, Board.GetSoldierOnBoard(2, 3));
        Assert.Null(Board.GetSoldierOnBoard(2, 2));
        // A killed defender strikes no counter, so the attacker keeps its full HP.
        Assert.Equal(10, attacker.HP1);
    }

    [Fact]
    public void EscapeOffersMovesAfterAnAttack()
    {
        SoldierInfo rider = Spawn("Rider", 0, 2, 2);
        Spawn("Warrior", 1, 2, 3);

        Do("tap 2 2", "tap 2 3");

        Assert.NotEmpty(MovePlates);
        Assert.True(rider.IsActive && rider.CanMove && !rider.CanAttack);
        // Tapping any offered move plate makes the escape move and ends the rider's action.
        Do("tap " + MovePlates[0].MatrixX + " " + MovePlates[0].MatrixY);
        Assert.False(rider.IsActive);
    }

    [Fact]
    public void APriestHealsAnAllyByFiveUpToItsMaxHP()
    {
        Spawn("Priest", 0, 2, 2);
        Spawn("Priest", 0, 3, 4);
        SoldierInfo wounded = Spawn("Warrior", 0, 2, 3);
        // A heal of 5 from 3 gives 8; the second priest's 5 would make 13 but is capped at the
        // maximum of 10.
        wounded.HP1 = 3;

        Do("tap 2 2", "tap 2 3");
        Assert.Equal(8, wounded.HP1);
        Assert.Equal("8", wounded.GetComponentInChildren<TMPro.TMP_Text>().text);
        // The second priest at 3,4 stands diagonally beside 2,3.
        Do("tap 3 4", "tap 2 3");
        Assert.Equal(10, wounded.HP1);
    }

    [Fact]
    public void APriestConvertsAnEnemyThatThenActsOnTheConvertersTurnOnly()
    {
        Spawn("Priest", 0, 2, 2);
        SoldierInfo enemy = Spawn("Warrior", 1, 2, 3);
        // The village is kept before the conversion so the test can check that the soldier leaves
        // its list.
        Camp village = enemy.OfVillage.GetComponent<Camp>();

        Do("tap 2 2", "tap 2 3");

        Assert.Equal(Players[0].transform, enemy.OfPlayer);
        Assert.Contains(enemy.transform, Players[0].SoldOfPlayer);
        Assert.DoesNotContain(enemy.transform, Players[1].SoldOfPlayer);
        Assert.DoesNotContain(enemy.transform, village.SoldiersOfVillage);
        enemy.SetUnActive();
        Do("click Next Turn");
        // After the bot's turn the soldier is still at 2,3 and active again: it did not act for
        // player 1, and it was made active again when player 0's turn came back.
        Assert.Equal((2, 3), (enemy.XBoard, enemy.YBoard));
        Assert.True(enemy.IsActive);
    }
}
