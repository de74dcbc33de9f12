/*
 * Loads the "MenuScene" scene on click, after playing the mClick sound through AudioContainer.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BtnGoMenu : BaseButton
{
    private string nameScene = "MenuScene";

    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");

        ToMenu();
    }

    private void ToMenu()
    {
        SceneManager.LoadScene(nameScene);
    }
}
