/*
 * Creates one copy of the button prefab per call and passes the arguments to that copy's
 * BtnActionBottom, which sets its label, slot and click action. The copies are created without a
 * parent; BtnActionBottom.Start later moves each under CanvasBottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnBtnBottom : GalradorBehavior
{
    public Button button;
    public void SpawnBtnSoldier(string nameSoldier, int num)
    {
        Button myButton = Instantiate(button);

        myButton.GetComponent<BtnActionBottom>().SetButtonSoldier(nameSoldier, num);
    }

    public void SpawnBtnConquer(Transform sol, Transform vil)
    {
        Button myButton = Instantiate(button);

        myButton.GetComponent<BtnActionBottom>().SetButtonConquer(sol, vil);
    }

    public void SpawnBtnBlock(Transform block, string skill)
    {
        Button myButton = Instantiate(button);

        myButton.GetComponent<BtnActionBottom>().SetButtonBlock(block, skill);
    }

    public void SpawnBtnRetire(Transform sol)
    {
        Button myButton = Instantiate(button);

        myButton.GetComponent<BtnActionBottom>().SetButtonRetire(sol);
    }

}
