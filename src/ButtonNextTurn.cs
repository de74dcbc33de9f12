using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

/// <summary>
/// Advances the turn, then clears the bottom panel mode and hides it, and removes the plates, so the
/// old selection is neither shown nor used by the next player.
/// </summary>
public class ButtonNextTurn : BaseButton
{
    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().NextTurn();
        UIController uiController = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>();
        Transform BottomUI = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasBottom");
        BottomUI.GetComponent<Bottom>().ModeShow = "";
        uiController.Hide(BottomUI);
        DestroyController.DestroyMovePlates();
    }
}
