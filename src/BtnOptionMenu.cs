/*
 * Plays the click sound and opens the option menu, which hides the other gameplay panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnOptionMenu : BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().OpenOptionMenu();
    }
}
