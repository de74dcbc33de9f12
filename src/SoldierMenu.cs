/*
 * Shows the stats and skills of one soldier type from SoldierContainer. Start caches four text
 * fields under pnlInfo, fills them for Warrior and hides the canvas; SetInfoShow, called by
 * BtnSold with a button's name, refills them for another type.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class SoldierMenu : GalradorBehavior
{
    TMP_Text txtName;
    TMP_Text txtInfo1;
    TMP_Text txtInfo2;
    TMP_Text txtSkill;


    protected override void Start()
    {

        txtInfo1 = transform.Find("pnlInfo").Find("txtInfo1").GetComponent<TMP_Text>();
        txtInfo2 = transform.Find("pnlInfo").Find("txtInfo2").GetComponent<TMP_Text>();
        txtName = transform.Find("pnlInfo").Find("txtName").GetComponent<TMP_Text>();
        txtSkill = transform.Find("pnlInfo").Find("txtSkills").GetComponent<TMP_Text>();

        // The menu is filled before it is hidden, so the first time it opens it shows Warrior.
        SetInfoShow("Warrior");

        GetComponent<Canvas>().enabled = false;
    }


    public void SetInfoShow(string type)
    {
        (int HP, float Defend, float Attack, float Move, int xRange, int yRange, int AllyDefend, int ActRange) info = SoldierContainer.GetInfo(type);
        List<string> skills = SoldierContainer.GetSkill(type);
        txtName.text = type;
        // Values go one per line across two texts: HP, Defend, Attack and Move, then xRange,
        // yRange, AllyDefend and ActRange.
        txtInfo1.text = info.HP + "\n" + info.Defend + "\n" + info.Attack + "\n" + info.Move;
        txtInfo2.text = info.xRange + "\n" + info.yRange + "\n" + info.AllyDefend + "\n" + info.ActRange;
        string nameWithInfo = "";
        // Each skill becomes a "name: description" line; an empty list leaves the skill text
        // empty.
        foreach ( string skill in skills)
        {
            nameWithInfo += skill + ": " + SoldierContainer.GetSkillInfo(skill) + "\n";
        }
        txtSkill.text = nameWithInfo;
    }
}
