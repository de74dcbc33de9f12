/*
 * Shows the soldier menu by enabling the Canvas on CanvasSoldierMenu under the Canvas-tagged
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnSoldierMenu : BaseButton
{
    protected override void OnClick()
    {
        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasSoldierMenu").GetComponent<Canvas>().enabled = true;
        
    }
}
