/*
 * Plays the click sound, calls TribeGet.OnStart, resets GameData, then loads CreateMenuScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BtnStart : BaseButton
{

    private string nameScene = "CreateMenuScene";

    protected override void OnClick()
    {
        GameObject.Find("Audio").GetComponent<AudioMenu>().Click();
        TribeGet.OnStart();
        StartGame();
    }

    void StartGame()
    {
        GameData.ResetData();
        SceneManager.LoadScene(nameScene);
    }
}
