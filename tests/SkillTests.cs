/*
 * Tests learning skills on a seed-1 match that the constructor builds fresh for each test. The
 * tests cover buying a skill from the menu, price growth with the number of villages, the refusal
 * notices, and the effects each skill grants. SkillsOfA reads player A's Skills component, and
 * AddSkill grants skills directly without going through the menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SkillTests : Play
{
    public SkillTests() => NewMatch(1);

    static Skills SkillsOfA => Players[0].GetComponent<Skills>();

    [Fact]
    public void ASkillIsLearntFromTheMenuForItsPrice()
    {
        Do("click Skills");
        // Hunting, which A holds from the start, and Chopping, which A does not, show different
        // sprites.
        Assert.Equal("image2", GameObject.Find("Hunting").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("image1", GameObject.Find("Chopping").GetComponent<UnityEngine.UI.Image>().sprite.name);

        Do("click Chopping");
        Assert.Equal(("Chopping", "5", "Learn"), (Text("CanvasSkillMenu/skillInfo/imgNameSkill/txtNameSkill"),
            Text("CanvasSkillMenu/skillInfo/txtPrice"), Text("CanvasSkillMenu/skillInfo/btnLearn/Text")));
        string shown = Do("click btnLearn");

        Assert.True(SkillsOfA.CheckSkill("Chopping"));
        // A price of 5 against 5 gold leaves exactly 0.
        Assert.Equal(0, Players[0].Gold);
        Assert.Contains("notice: We learned skill: Chopping", shown);
        Assert.False(GameObject.Find("CanvasSkillMenu").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void PricesGrowWithVillagesAndLearningChecksGoldPrerequisiteAndWhatIsLearnt()
    {
        // With a second village, Chopping costs 7 instead of 5.
        Players[0].AddNewVillage(Board.GetBlockOnBoard(4, 6));
        Do("click Skills", "click Chopping");
        Assert.Equal("7", Text("CanvasSkillMenu/skillInfo/txtPrice"));
        Assert.Contains("notice: We need 7 golds to learn this skill", Do("click btnLearn"));

        // Sawmill is refused until its prerequisite, Chopping, has been learnt.
        Assert.Contains("notice: We have to learn previous skill!!!", Do("click Sawmill", "click btnLearn"));

        Do("click Hunting");
        Assert.Equal("Learnt", Text("CanvasSkillMenu/skillInfo/btnLearn/Text"));
        Assert.Contains("notice: We have already learnt this skill!!!", Do("click btnLearn"));
        Assert.Equal(5, Players[0].Gold);
        // None of the refusals charges gold or adds a skill. The list still holds only the empty
        // entry and Hunting.
        Assert.Equal(new[] { "", "Hunting" }, SkillsOfA.LstSkill);
    }

    [Fact]
    public void EachSkillBringsItsSoldierTypeOrBuff()
    {
        // Grants every skill in the container, in the container's own order.
        foreach (string skill in SkillsContainer.LstSkills.Select(s => s.Item1)) SkillsOfA.AddSkill(skill);

        Assert.Equal(new[] { "Archer", "Priest", "Rider", "Swordman", "Warrior" }, Players[0].GetComponent<SoldierCanTrain>().GetSoldierCanTrain().OrderBy(s => s));
        PlayerBase a = Players[0];
        Assert.True(a.BuffAssault && a.BuffDefend && a.BuffFertilizer && a.BuffJewelry && a.BuffRoad && a.BuffHighSight && a.BuffClimbing);
        // The Defend buff shows up on the capital as a 1.5 defense multiplier.
        Assert.Equal(1.5f, Players[0].VillOfPlayer[0].GetComponent<Camp>().BuffDEF);
    }
}
