/*
 * Plays the menu click sound and, only if the SaveGame text resource exists and is not empty,
 * stores "LoadGame" under the PlayerPrefs key NewOrLoad and loads GamePlayScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class BtnLoadGame : BaseButton
{
    private string nameScene = "GamePlayScene";
    protected override void OnClick()
    {
        GameObject.Find("Audio").GetComponent<AudioMenu>().Click();
        if (CheckSave())
        {
            LoadGame();
        }
    }

    void LoadGame()
    {
        PlayerPrefs.SetString("NewOrLoad", "LoadGame");
        SceneManager.LoadScene(nameScene);
    }

    bool CheckSave()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("SaveGame");
        if(textAsset != null && textAsset.text != "")
        {
            return true;
        }
        return false;
    }
}
