/*
 * A skill button whose object name is the skill name; clicking shows the sibling skillInfo panel
 * and fills it with that name and the Price set by SkillMenu.SetPriceSkill.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class BtnSkill : BaseButton
{
    private int price;
    public int Price {
        get {return price;}
        set {price = value;}
    }  
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        transform.parent.Find("skillInfo").GetComponent<Canvas>().enabled = true;
        transform.parent.GetComponentInChildren<SkillInfo>().SetInfo(transform.name, price);
    }
}
