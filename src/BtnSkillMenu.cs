/*
 * Plays the click sound and has UIController open the skill menu, which recomputes prices and
 * button sprites first.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class BtnSkillMenu : BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().OpenSkillMenu();
    }
}
