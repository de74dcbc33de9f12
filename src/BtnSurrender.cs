/*
 * Plays the click sound, closes the option menu, then tells GameManager the game is lost with the
 * message "Your weak".
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSurrender : BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().CloseOptionMenu();
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<GameManager>().LoseGame("Your weak");
    }
}
