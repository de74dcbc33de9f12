/*
 * A component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnOption : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
