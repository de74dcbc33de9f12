/*
 * Toggles background music; the BGM flag starts true and flips on each click, and the button's
 * Image switches between the on and off sprites to match.
 */
using UnityEngine;
using UnityEngine.UI;
public class BtnOnOffBGM : BaseButton
{
    [SerializeField]
    private Sprite on;
    [SerializeField]
    private Sprite off;
    private bool BGM = true;

    protected override void OnClick()
    {
        if (BGM == true)
        {
            BGM = false;
            AudioContainer.OffBackGround();
            GetComponent<Image>().sprite = off;
        }
        else
        {
            BGM = true;
            AudioContainer.TurnAudio("mBGM");
            GetComponent<Image>().sprite = on;
        }
    }
}
