/*
 * Hides the parent's Canvas, closing the panel this button sits in.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnCancel : BaseButton
{
    protected override void OnClick()
    {
        transform.parent.GetComponent<Canvas>().enabled = false;
    }
}
