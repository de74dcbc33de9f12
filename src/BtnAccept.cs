/*
 * Buys the skill shown in the skill info panel for the player whose turn it is. The skill name and
 * price come from the parent's SkillInfo, which SkillInfo.SetInfo fills. A purchase needs four
 * things: the skill is known to SkillsContainer, it is not yet learnt, its previous skill is
 * learnt, and the player has enough gold. On success the gold is taken, the skill added, the skill
 * menu closed and a notice shown; otherwise only the notice text changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class BtnAccept : BaseButton
{
    protected override void OnClick()
    {
        int price = transform.parent.GetComponent<SkillInfo>().Price;
        string skill = transform.parent.GetComponent<SkillInfo>().Skill;
        PlayerBase player;
        // Both lookups go through TurnManager.GetThisTurnPlayer, so the gold and skills belong to
        // the player whose turn it is.
        player = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<PlayerBase>();
        Skills skills = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<Skills>();

        if (SkillsContainer.CheckSkill(skill) && !skills.CheckSkill(skill)) // neu skill co trong list skill va no ng chua hoc skill
        {
            string previousSkillName = SkillsContainer.GetPreviousSkill(skill);
            // An empty previous-skill name marks the first skill of its chain, which needs only
            // gold.
            if (previousSkillName == "") // skill dau tien
            {
                if (player.Gold >= price)
                {
                    // Gold is checked before it is changed, so this never takes more than the
                    // player holds: with 10 gold and price 8 the player keeps 2; with price 12 the
                    // need message is shown instead.
                    player.ChangeGold(-price);
                    skills.AddSkill(skill);
                    GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().CloseSkillMenu();
                    GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We learned skill: " + skill);
                }
                else
                {
                    GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need "+ price.ToString() + " golds to learn this skill");
                }
            }
            else if (previousSkillName != "None Skill") // neu khong phai skill dau tien
            {
                if (skills.CheckSkill(previousSkillName)) // neu no ng da hoc skill truoc do
                {
                    if (player.Gold >= price)
                    {
                        player.ChangeGold(-price);
                        skills.AddSkill(skill);
                        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().CloseSkillMenu();
                        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We learned skill: " + skill);
                    }
                    else
                    {
                        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We need " + price.ToString() + " golds to learn this skill");
                    }
                }
                else // neu chua thi thong bao chua hoc skill truoc do
                {
                    GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We have to learn previous skill!!!");
                }
            }
        }
        else // con lai thi se thong bao da hoc skill
        {
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("We have already learnt this skill!!!");
        }
    }
}
