/*
 * Setup-screen arrow buttons that share one script and branch on the GameObject name. They step
 * the map size text through 9x9, 15x15 and 21x21, or the player count text from 2 to 4, and stop
 * at either end. After each player count change, and once at Start, CheckNumPlayer shows panels
 * CanvasPlayer1 up to that count, hides the rest, then refills the tribe pool.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class btnIncDec : BaseButton
{
    // Start is called before the first frame update
    protected override void Start()
    {
        base.Start();
        CheckNumPlayer((transform.parent.Find("txtNum")).GetComponent<TMP_Text>().text);
    }
    protected override void OnClick()
    {
        TMP_Text txtS = null;
        switch (this.name)
        {
            case "btnIncMap":
                txtS = transform.parent.Find("txtSize").GetComponent<TMP_Text>();
                if (txtS.text == "9x9")
                {
                    txtS.text = "15x15";
                    // Each break leaves the switch at once; without it the next if would see the
                    // new 15x15 text and jump straight to 21x21.
                    break;
                }
                if (txtS.text == "15x15")
                {
                    txtS.text = "21x21";
                    break;
                }
                break;
            case "btnDecMap":
                txtS = transform.parent.Find("txtSize").GetComponent<TMP_Text>();
                if (txtS.text == "15x15")
                {
                    txtS.text = "9x9";
                    break;
                }
                if (txtS.text == "21x21")
                {
                    txtS.text = "15x15";
                    break;
                }
                break;
            case "btnIncPl":
                txtS = transform.parent.Find("txtNum").GetComponent<TMP_Text>();
                // else if keeps one click to one step: 2 goes to 3, not on to 4.
                if (txtS.text == "2")
                {
                    txtS.text = "3";
                }
                else if (txtS.text == "3")
                {
                    txtS.text = "4";
                }
                CheckNumPlayer(txtS.text);
                break;
            case "btnDecPl":
                txtS = transform.parent.Find("txtNum").GetComponent<TMP_Text>();
                if (txtS.text == "4")
                {
                    txtS.text = "3";
                }
                else if (txtS.text == "3")
                {
                    txtS.text = "2";
                }
                CheckNumPlayer(txtS.text);
                break;
        }

    }
    private void CheckNumPlayer(string nums)
    {
        // int.Parse throws if txtNum holds anything but a whole number.
        int num = int.Parse(nums);
        for (int i=0; i < num; i++)
        {
            string s = "CanvasPlayer" + (i+1).ToString();
            Transform player = transform.parent.Find(s);
            if (player != null)
            {
                player.GetComponent<Canvas>().enabled = true;
                // Active resets the slot's tribe to Random and its type to Human, so every count
                // change also resets the choices of the visible slots.
                player.GetComponentInChildren<btnTribe>().Active();
                player.GetComponentInChildren<btnTypePlayer>().Active();
            }
        }
        if (num < 4)
        {
            for (int i = num; i < 4; i++)
            {
                string s = "CanvasPlayer" + (i + 1).ToString();
                Transform player = transform.parent.Find(s);
                if (player != null)
                {
                    player.GetComponent<Canvas>().enabled = false;
                    // UnActive hands the slot's tribe back to the pool before clearing it.
                    player.GetComponentInChildren<btnTribe>().UnActive();
	                player.GetComponentInChildren<btnTypePlayer>().UnActive();
                }
            }
        }
        // Adds back any of the four tribes missing from the pool, including ones still held by
        // visible slots.
        TribeGet.ResetList();
    }
    
}
