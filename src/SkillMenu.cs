using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Drives the skill shop: button sprites and prices for the current player.
/// </summary>
public class SkillMenu : GalradorBehavior
{
    [SerializeField]
    private Sprite image1;
    [SerializeField]
    private Sprite image2;
    private int price;
    private string nameSkill;

    public void SetColorButton()
    {
        Skills pSkill;
        pSkill = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<Skills>(); // xac dinh dong skill cua ng' dang choi
        // Covers every BtnSkill in the scene, not just those under this menu.
        BtnSkill[] btnSkills = FindObjectsOfType<BtnSkill>();
        foreach( BtnSkill button in btnSkills)
        {
            if (pSkill.CheckSkill(button.transform.name)) // neu obj ma script nay dang gan co skill
            {
                button.transform.GetComponent<Image>().sprite = image2; // thi doi mau sang
            }
            else
            {
                button.transform.GetComponent<Image>().sprite = image1;
            }
        }
        // Hides the detail panel so no stale skill stays open when the menu is reopened.
        transform.Find("skillInfo").GetComponent<Canvas>().enabled = false;
    }
    public void SetPriceSkill()
    {
        PlayerBase playerBase;
        playerBase = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<PlayerBase>(); // xac dinh nguoi ta dang choi de lay thong tin village
        int numVillOfPlayer = playerBase.VillOfPlayer.Count;
        BtnSkill[] btnSkills = FindObjectsOfType<BtnSkill>();
        foreach (BtnSkill button in btnSkills) // set text cua price = cong thuc tinh price theo village * 2 + gia cua tung skill theo container
        {
            // Price is (villages - 1) * 2 plus the base price. With 3 villages and base 5, that
            // gives 4 + 5 = 9. With 0 villages, the first term is -2.
            button.Price = (numVillOfPlayer - 1) *2 + SkillsContainer.GetPriceSkill(button.transform.name); // trong do (numVillOfPlayer-1)*2 la gia hien tai cua skill, se them moi luot
        }
    }
}
