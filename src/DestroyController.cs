/*
 * Static helpers that destroy every object currently carrying the MovePlates or BtnSpawnSoldier
 * tag; Unity's Destroy takes effect at the end of the frame, so those objects can still be found
 * until then.
 */
using UnityEngine;

public class DestroyController : GalradorBehavior
{
    public static void DestroyMovePlates()
    {
        foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MovePlates"))
        {
            Destroyer(obj);
        }
    }

    public static void Destroyer(GameObject obj)
    {
        Destroy(obj);
    }

    public static void DestroyBtnBottomAction()
    {
        foreach (GameObject btn in GameObject.FindGameObjectsWithTag("BtnSpawnSoldier"))
        {
            Destroyer(btn);
        }

    }
}
