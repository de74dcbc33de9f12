/*
 * Static lookup of research skills: each has a name, a price and the skill that must be researched
 * first. The table forms four trees of five skills, each rooted at a 5-price skill with an empty
 * prerequisite. TribeSkill gives each of the four tribes the root of one tree. The lookups use
 * exact, case-sensitive names and return fixed values for unknown ones.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SkillsContainer
{
    /// <summary>
    /// Entries are (name, price, prerequisite), and an empty prerequisite marks a root. For
    /// example, Assault costs 20 and needs Archery, which needs Chopping.
    /// </summary>
    private static List<(string, int, string)> lstSkills = new List<(string, int, string)>{
        ("Chopping", 5, ""), ("Sawmill", 10, "Chopping"), ("Planting", 15, "Sawmill"), ("Archery", 12, "Chopping"), ("Assault", 20, "Archery"),
    ("Foraging", 5, ""), ("Farming", 10, "Foraging"), ("Fertilizer", 15, "Farming"), ("Temple", 12, "Foraging"), ("Defend", 20, "Temple"),
    ("Hunting", 5, ""), ("Clothing", 10, "Hunting"), ("Retire", 15, "Clothing"), ("Stable", 12, "Hunting"), ("Road", 20, "Stable"),
    ("Climbing", 5, ""), ("Mining", 10, "Climbing"), ("Jewelry", 15, "Mining"), ("Smithy", 12, "Climbing"), ("High-Sight", 20, "Smithy"),
    };

    public static List<(string, int, string)> LstSkills
    {
        get => lstSkills;
        // The setter replaces the whole table, and every lookup below reads through this property.
        set => lstSkills = value;
    }

    public static bool CheckSkill(string nameSkill)
    {
        if (LstSkills.Exists(skills => skills.Item1 == nameSkill))
        {
            return true;
        }

        return false;
    }

    public static int GetPriceSkill(string nameSkill)
    {
        if (CheckSkill(nameSkill))
        {
            // CheckSkill has already confirmed a match, so Find returns the first real entry
            // rather than a default tuple.
            var skillInfo = LstSkills.Find(skills => skills.Item1 == nameSkill);
            // Return PRICE
            return skillInfo.Item2;
        }

        // 999 is returned for a name not in the table.
        return 999;
    }

    public static string GetPreviousSkill(string nameSkill)
    {
        if (CheckSkill(nameSkill))
        {
            var skillInfo = LstSkills.Find(skills => skills.Item1 == nameSkill);
            // Return Skill should research before - Trước
            return skillInfo.Item3;
        }

        // "None Skill" marks an unknown name, which keeps it apart from the empty string of a root
        // skill.
        return "None Skill";
    }

    // Store Information on Skill for UI
    private static List<(string, string)> lstInfoSkill = new List<(string, string)>{
        ("Chopping", ""), ("Sawmill", "Chopping"), ("Planting", "Sawmill"), ("Archery", "Chopping"), ("Assault", "Archery"),
    ("Foraging", ""), ("Farming", "Foraging"), ("Fertilizer", "Farming"), ("Temple", "Foraging"), ("Defend", "Temple"),
    ("Hunting", ""), ("Clothing", "Hunting"), ("Retire", "Clothing"), ("Stable", "Hunting"), ("Road", "Stable"),
    ("Climbing", ""), ("Mining", "Climbing"), ("Jewelry", "Mining"), ("Smithy", "Climbing"), ("High-Sight", "Smithy"),
    };
    public static string GetInfoSkill(string name)
    {
        // This reads the separate lstInfoSkill table and returns its second string. In the shown
        // entries that string equals the prerequisite column, and an unknown name gives "".
        if (lstInfoSkill.Exists(skill => skill.Item1 == name))
        {
            var skillInfo = lstInfoSkill.Find(skills => skills.Item1 == name);
            // Return Description Info
            return skillInfo.Item2;
        }

        return "";
    }

    public static string TribeSkill(string nameTribe)
    {
        string skill = "";
        // Each tribe starts with one root skill, so Golden_Goat gets Foraging. An unknown tribe
        // gets "".
        switch (nameTribe)
        {
            case "Golden_Goat":
                skill = "Foraging";
                break;
            case "Black_Bear":
                skill = "Chopping";
                break;
            case "White_Wolf":
                skill = "Hunting";
                break;
            case "Ecru_Eagle":
                skill = "Climbing";
                break;
            default:
                skill = "";
                break;
        }

        return skill;
    }
}
