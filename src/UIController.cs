/*
 * Owns the gameplay canvases found under the Canvas-tagged object and switches them on and off by
 * enabling each one's Canvas component. OnStart must run before the other methods: it caches the
 * transforms, starts TopUI and Bottom, then hides the bottom, notice, skill and option panels
 * while showing the top ones. The open and close methods for the skill and option menus hide the
 * other panels and later restore the top, top-right and top-left panels.
 */
using UnityEngine;

public class UIController : GalradorBehavior
{
    private Transform canvasBottom;
    private Transform canvasTop;
    private Transform canvasCenterNotify;
    private Transform canvasTopRight;
    private Transform canvasSkillMenu;
    private Transform canvasTopLeft;
    private Transform canvasOptionMenu;

    public void OnStart()
    {
        canvasBottom = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasBottom").transform; // no se lay bottom cua ng v
        canvasTop = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").transform;
        canvasCenterNotify = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform;
        canvasTop = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").transform;
        canvasTopRight = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTopRight").transform;
        canvasSkillMenu = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasSkillMenu").transform;
        canvasTopLeft = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTopLeft").transform;
        canvasOptionMenu = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasOptionMenu").transform;

        // TopUI.OnStart caches its text transforms and fills them for the player whose turn it is.
        canvasTop.GetComponent<TopUI>().OnStart();
        canvasBottom.GetComponent<Bottom>().OnStart();

        Hide(canvasBottom);
        Hide(canvasCenterNotify);
        Hide(canvasSkillMenu);
        CloseSkillMenu();
        CloseOptionMenu();
    }
    public void TurnOffAll()
    {
        // Disables the Canvas on every object tagged Canvas, each of which must have one.
        foreach (GameObject UI in GameObject.FindGameObjectsWithTag("Canvas"))
        {
            UI.GetComponent<Canvas>().enabled = false;
        }
    }
    public void Hide(Transform UI)
    {
        UI.GetComponent<Canvas>().enabled = false;
    }
    public void Show(Transform UI)
    {
        UI.GetComponent<Canvas>().enabled = true;
    }
    /// <summary>
    /// These two toggle only the top-right panel.
    /// </summary>
    public void HideNT()
    {
        canvasTopRight.GetComponent<Canvas>().enabled = false;
    }
    public void ShowNT()
    {
        canvasTopRight.GetComponent<Canvas>().enabled = true;
    }
    public void OpenSkillMenu()
    {
        Hide(canvasCenterNotify);
        Hide(canvasTopRight);
        // Bottom.Hide also clears ModeShow, so the next tap on the shown tile shows it again.
        canvasBottom.GetComponent<Bottom>().Hide();
        Hide(canvasTopLeft);

        // Prices are set before button sprites; SetColorButton also hides the skillInfo panel, so
        // no earlier selection stays open.
        canvasSkillMenu.GetComponent<SkillMenu>().SetPriceSkill();
        canvasSkillMenu.GetComponent<SkillMenu>().SetColorButton();
        Show(canvasSkillMenu);
    }
    public void CloseSkillMenu()
    {
        Hide(canvasSkillMenu);
        Show(canvasTop);
        Show(canvasTopRight);
        Show(canvasTopLeft);
    }
    public void OpenOptionMenu()
    {
        Hide(canvasCenterNotify);
        Hide(canvasTopRight);
        canvasBottom.GetComponent<Bottom>().Hide();
        // Unlike the skill menu, the option menu also hides the top bar and any open skill menu.
        Hide(canvasTop);
        Hide(canvasTopLeft);
        Hide(canvasSkillMenu);
        Show(canvasOptionMenu);
    }
    public void CloseOptionMenu()
    {
        Hide(canvasOptionMenu);
        Show(canvasTop);
        Show(canvasTopRight);
        Show(canvasTopLeft);
    }
}
