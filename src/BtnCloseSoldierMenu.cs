/*
 * Closes the panel holding this button by disabling the parent's Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnCloseSoldierMenu : BaseButton
{
    protected override void OnClick()
    {
        transform.parent.transform.GetComponent<Canvas>().enabled = false; 
    }
}
