/*
 * Menu button that loads the scene named MenuScene on click, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class btnToMenu2 : BaseButton
{   
    protected override void OnClick()
    {
        ToMenu();
    }
    string nameScene = "MenuScene";
    private void ToMenu()
    {
        SceneManager.LoadScene(nameScene);
    }
}
