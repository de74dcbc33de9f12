using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The button's name is the soldier type passed to the menu.
/// </summary>
public class BtnSold : BaseButton
{
    protected override void OnClick()
    {
        transform.parent.GetComponent<SoldierMenu>().SetInfoShow(transform.name);// goi script trong component dad, set text cua drop down bang text button duoc chon
    }
}
