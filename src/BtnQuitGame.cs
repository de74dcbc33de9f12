/*
 * Plays the menu click sound, then asks the application to quit.
 */
using UnityEngine;

public class BtnQuitGame : BaseButton
{
    protected override void OnClick()
    {
        GameObject.Find("Audio").GetComponent<AudioMenu>().Click();
        QuitGame();
    }

    void QuitGame()
    {
        Application.Quit();
    }
}
