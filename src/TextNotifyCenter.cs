using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class TextNotifyCenter : GalradorBehavior
{
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Each call starts a new timer without stopping earlier ones, so an older timer can hide a
    /// newer notice early.
    /// </summary>
    public void SetText(string notify)
    {
        GetComponent<TMP_Text>().text = notify;
        StartCoroutine(ShowTextForSeconds(2));
    }

    // Coroutine to show the text for a certain number of seconds
    IEnumerator ShowTextForSeconds(float seconds)
    {
        UIController uiController = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>();

        uiController.Show(transform.parent.transform);

        // Wait for the specified number of seconds
        yield return new WaitForSecondsRealtime(seconds);
        // Hide the text after the specified number of seconds
        uiController.Hide(transform.parent.transform);
    }

}
