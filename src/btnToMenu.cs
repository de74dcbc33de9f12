/*
 * Plays the click clip through the AudioResult on the Audio object, then loads the scene named
 * MenuScene.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class btnToMenu : BaseButton
{
    private string nameScene = "MenuScene";
    protected override void OnClick()
    {
        GameObject.Find("Audio").GetComponent<AudioResult>().Click();
        ToMenu();
    }
    private void ToMenu()
    {
        SceneManager.LoadScene(nameScene);
    }
}
