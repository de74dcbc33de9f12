/*
 * Static lookup tables of base soldier stats, prices and skill lists keyed by type name, plus
 * one-line skill descriptions. Every getter scans a list twice, Exists then Find, using
 * case-sensitive name equality, so a duplicated name resolves to its first entry. An unknown name
 * logs a warning and returns a sentinel instead of throwing: price 1000, all stats 100, a null
 * skill list, or the text Nope.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SoldierContainer
{
    /// <summary>
    /// Tuple order is HP, ATK, DEF, COU, MOV, EYE, RAN, price, skills; the numbers match the
    /// SetStart of each same-named subclass.
    /// </summary>
    private static List<(string name, int HP, float ATK, float DEF, float COU, int MOV, int EYE, int RAN, int price, List<string> skill)> lstSoldiers = new List<(string name, int HP, float ATK, float DEF, float COU, int MOV, int EYE, int RAN, int price, List<string> skill)>()
    {
        ("Warrior",10,2.5f,2f,4f,1,1,1,2,new List<string>() { "Dash", "Control" }),
        ("Archer",10,2.5f,1.5f,3f,1,2,2,5,new List<string>() { "Dash"}),
        ("Swordman",15,3.5f,3f,4.5f,1,1,1,10,new List<string>() { "Dash", "Control" }),
        ("Rider",10,2.5f,2f,3f,2,2,1,3,new List<string>() { "Dash", "Control" ,"Escape"}),
        ("Priest",10,0,2,0,1,1,1,8,new List<string>() {"Convert", "Heal" }),
    };
    private static List<(string nameSkill, string info)> lstSkillInfo = new List<(string nameSkill, string info)>() {
    ("Dash","You can attack after first move."),
        ("Control","You will take enemy position after kill."),
        ("Escape","You can move after first attack."),
        ("Heal","You can heal ally."),
        ("Convert","You can convert enemy to ally.")
    };
    public static int GetPrice(string name)
    {
        if (lstSoldiers.Exists(sold => sold.name == name))
        {
            return lstSoldiers.Find(sold => sold.name == name).price;
        }
        else
        {
            Debug.LogWarning("Cannot find soldier with name: " + name);
            // 1000 exceeds every listed price, the highest being 10.
            return 1000;
        }
    }
    public static (int HP, float ATK, float DEF, float COU, int MOV, int EYE, int RAN, int TYPE) GetInfo(string name)
    {
        if (lstSoldiers.Exists(sold => sold.name == name))
        {
            var res = lstSoldiers.Find(sold => sold.name == name);
            return (res.HP, res.ATK, res.DEF, res.COU, res.MOV, res.EYE, res.RAN, res.price);
        }
        else
        {
            Debug.LogWarning("Cannot find soldier with name: " + name);
            return (100, 100, 100, 100, 100, 100, 100, 100); //just to check error
        }
    }
    public static List<string> GetSkill(string name)
    {
        if (lstSoldiers.Exists(sold => sold.name == name))
        {
            var res = lstSoldiers.Find(sold => sold.name == name);
            // Returns the table's own list object, so a caller that adds or removes skills changes
            // the result of every later lookup.
            return res.skill;
        }
        else
        {
            Debug.LogWarning("Cannot find soldier with name: " + name);
            return null;
        }
    }
    public static string GetSkillInfo(string name)
    {
        if (lstSkillInfo.Exists(skill => skill.nameSkill == name))
        {
            return lstSkillInfo.Find(skill => skill.nameSkill == name).info;
        }
        else
        {
            Debug.LogWarning("Cannot find skill with name: " + name);
            return "Nope";
        }
    }
}
