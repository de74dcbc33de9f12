/*
 * Holds a grid position, a referenced GameObject and an attack flag for a selectable marker. Other
 * code sets the coordinates through SetCoordinatesBoard and the reference through setReference and
 * getReference.
 */
using UnityEngine;

public class ChooseBorder : MonoBehaviour
{
    public GameObject controller = null;

    GameObject reference = null;

    int matrixX;
    int matrixY;

    public bool attack = false;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
   
    public void SetCoordinatesBoard(int x, int y)
    {
        matrixX = x;
        matrixY = y;
    }
    public void setReference(GameObject obj) { reference = obj; }

    public GameObject getReference() { return reference; }
}
