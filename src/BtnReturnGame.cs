/*
 * Plays the click sound and closes the option menu, bringing the top panels back.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnReturnGame : BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().CloseOptionMenu();
    }
}
