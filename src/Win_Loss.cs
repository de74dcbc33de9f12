using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

/// <summary>
/// Reads the "Result" PlayerPrefs string, split at its first space: the first word is Win or
/// something else, and the rest is the player name.
/// </summary>
public class Win_Loss : GalradorBehavior
{

    protected override void Start()
    {
        string[] result = PlayerPrefs.GetString("Result").Split(new char[] { ' ' }, 2);
        // Reading result[1] throws when the string has fewer than two words. Split never returns
        // null entries, so that check is always true.
        if (result[0] == "Win")
        {
            GameObject.Find("Audio").GetComponent<AudioResult>().Win();

            GameObject.Find("Canvas").transform.Find("imgTopic/txtShow").GetComponent<TMP_Text>().text = "Win";
            GameObject.Find("Canvas").transform.Find("imgIndex/txtPlayer").GetComponent<TMP_Text>().text = result[1] + " conquered all tribes!";
        }
        else
        {
             if (result[1] != null)
            {
                GameObject.Find("Audio").GetComponent<AudioResult>().Loss();

                GameObject.Find("Canvas").transform.Find("imgTopic/txtShow").GetComponent<TMP_Text>().text = "Loss";
                GameObject.Find("Canvas").transform.Find("imgIndex/txtPlayer").GetComponent<TMP_Text>().text = result[1]+" conquered you!";
            }           
        }

    }
}
