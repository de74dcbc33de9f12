/*
 * Handles the create-game button. It reads the chosen map size and player count from sibling text
 * fields. For each enabled player panel it collects a (name, type, tribe) entry, and SetStart
 * stores the list and size in the static GameData. It then stores "NewGame" under the "NewOrLoad"
 * key in PlayerPrefs and loads the gameplay scene. In that scene GameGenerator reads
 * GameData.lstPlayer.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class btnCreate : BaseButton
{
    private List<(string, string, string)> lstPlayer;
    private int sizeMap;
    private int numPlayer;
    protected override void OnClick()
    {
        lstPlayer = new List<(string, string, string)>();
        string size = transform.parent.Find("txtSize").GetComponent<TMP_Text>().text;
        // Only "9x9", "15x15" and "21x21" are recognised. Any other text leaves sizeMap at its
        // previous value, which is 0 on the first click.
        if (size != null)
        {
            if (size == "9x9")
            {
                sizeMap = 9;
            }
            else if (size == "15x15")
            {
                sizeMap = 15;
            }
            else if (size == "21x21")
            {
                sizeMap = 21;
            }
        }

        // Số lượng playrt
        string num = transform.parent.Find("txtNum").GetComponent<TMP_Text>().text;
        if (num != null)
        {
            // int.Parse throws if the count text is not a whole number.
            numPlayer = int.Parse(num);
        }

        // vòng lặp qua từng player. Lưu thông tin của từng player vào GameData
        for (int i = 0; i < numPlayer; i++)
        {
            string canvasName = "CanvasPlayer" + (i + 1).ToString();
            // Panels are named CanvasPlayer1 to CanvasPlayerN, and panels whose Canvas is disabled
            // are skipped.
            Transform canv = transform.parent.Find(canvasName);
            if (canv.GetComponent<Canvas>().enabled)
            {
                // Words are joined with '_', as in the tribe names, since the save separates fields by
                // spaces.
                string namePlayer = canv.GetComponentInChildren<TMP_InputField>().text.Replace(' ', '_');
                string typePlayer = canv.GetComponentInChildren<btnTypePlayer>().Type;
                string tribe = canv.GetComponentInChildren<btnTribe>().Tribe;
                if (tribe == "Random")
                {
                    // A "Random" choice is swapped for a concrete tribe from TribeGet before it is
                    // stored.
                    tribe = TribeGet.GetNextTribe(tribe);
                }

                // An empty name falls back to the tribe name.
                if (namePlayer == "")
                {
                    namePlayer = tribe;
                }

                // Only an exact repeat of name, type and tribe is dropped. The same name with a
                // different type or tribe is still added.
                if (!lstPlayer.Contains((namePlayer, typePlayer, tribe)))
                {
                    lstPlayer.Add((namePlayer, typePlayer, tribe));
                }
            }
        }

        SetStart();

        PlayerPrefs.SetString("NewOrLoad", "NewGame");
        SceneManager.LoadScene("GamePlayScene");
    }

    private void SetStart()
    {
        GameData.sizeMap = sizeMap;
        GameData.lstPlayer = lstPlayer;
    }
}
