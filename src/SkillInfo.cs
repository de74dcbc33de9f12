/*
 * Holds and displays the skill chosen in the skill menu: SetInfo fills the name, price and
 * description texts, and stores Skill and Price for BtnAccept to read when buying.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillInfo : GalradorBehavior
{
    private string skill;
    private int price;
    public string Skill { get { return skill; } set { skill = value; } }
    public int Price { get { return price; } set { price = value; } }
    private TMP_Text txtName, txtPrice, txtInfo;

    /// <summary>
    /// Looks the three text children up again on every SetInfo call, so they must exist at these
    /// paths before it runs.
    /// </summary>
    private void SetText()
    {
        txtInfo = transform.Find("inforPanel/txtSkillInfo").GetComponent<TMP_Text>();
        txtName = transform.Find("imgNameSkill/txtNameSkill").GetComponent<TMP_Text>();
        txtPrice = transform.Find("txtPrice").GetComponent<TMP_Text>();
    }
    public void SetInfo(string name, int price)
    {
        SetText();
        // The learn button reads Learnt when the player whose turn it is already has this skill,
        // else Learn.
        if (GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<Skills>().CheckSkill(name))
        {
            transform.Find("btnLearn").GetComponentInChildren<TMP_Text>().text = "Learnt";
        }
        else transform.Find("btnLearn").GetComponentInChildren<TMP_Text>().text = "Learn";
        skill = name;
        Price = price;
        txtName.text = name;
        txtPrice.text = Price.ToString();
        txtInfo.text = SkillsContainer.GetInfoSkill(skill); // lay info trong container qua ten skill goi vao script container
    }
}
