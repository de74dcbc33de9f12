/*
 * Plays the click sound, then has UIController close the skill menu and show the top panels again.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class BtnExitSkillMenu: BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().CloseSkillMenu();
    }
}
