/*
 * Writes the game state as space-separated text to Resources/SaveGame.txt under
 * Application.dataPath. SaveGame builds a single string: a header with player count, map size and
 * current player name, then a line per player, a line per board block and a line per soldier.
 * ExportFile makes sure the file exists through CreateSaveGameFile and then overwrites it with
 * that string.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class BtnSaveGame : BaseButton
{
    private string saveText;
    private TextAsset txtAsset;

    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");
        SaveGame();
    }
    private void SaveGame()
    {
        PlayerManager playerManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>();
        BoardManager boardManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        PlayerBase[] listPlayer = GameObject.FindGameObjectWithTag("Players").GetComponentsInChildren<PlayerBase>();
        SoldierInfo[] listSoldier = GameObject.FindGameObjectWithTag("Soldiers").GetComponentsInChildren<SoldierInfo>();
        TurnManager turnManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>();
        saveText = playerManager.NumPlayer + " " + boardManager.SizeMap + " " + turnManager.GetThisTurnPlayer().GetComponent<PlayerBase>().NamePlayer;

        // Indexes listPlayer by NumPlayer, so the Players object must hold at least that many
        // PlayerBase children, taken in hierarchy order.
        for (int i = 0; i < playerManager.NumPlayer; i++)
        {
            saveText += "\n" + listPlayer[i].NamePlayer + " " + listPlayer[i].IsPlayer + " " + listPlayer[i].NameTribe + " " + listPlayer[i].Alive + " " + listPlayer[i].Gold + " " + listPlayer[i].GoldProduct + " " + listPlayer[i].GetComponent<Skills>().GetListSkillsForSave();
        }

        // Blocks are written row by row; with SizeMap 8 this adds 64 lines, each "i j TypeBlock"
        // plus, for a camp, village name, owner name or "null", level, gold product and
        // population.
        for (int i = 0; i < boardManager.SizeMap; i++)
        {
            for (int j = 0; j < boardManager.SizeMap; j++)
            {
                MapBlocksInfo mapBlocksInfo = boardManager.GetBlockOnBoard(i, j).GetComponent<MapBlocksInfo>();
                saveText += "\n" + i + " " + j + " " + mapBlocksInfo.TypeBlock;
                if (mapBlocksInfo.GetComponent<Camp>()) // check if this block have camp
                {
                    Camp camp = mapBlocksInfo.GetComponent<Camp>();
                    saveText += " " + camp.NameVillage;
                    if (camp.OfVillage != null) // check if this block have player
                    {
                        saveText += " " + camp.OfPlayer.GetComponent<PlayerBase>().NamePlayer;
                    }
                    else
                    {
                        saveText += " null"; // neu null thi cung add 1 cot string "null" vao de de doc save
                    }
                    saveText += " " + camp.Level + " " + camp.GoldProduct + " " + camp.Population;
                }
            }
        }
        // Each soldier line holds position, type, HP, the active, move and attack flags, owner
        // name, then village name or "null"; the owner must be set, since its name is read without
        // a check.
        foreach (SoldierInfo soldier in listSoldier)
        {
            saveText += "\n" + soldier.XBoard + " " + soldier.YBoard + " " + soldier.TypeSoldier + " " + soldier.HP1 + " " + soldier.IsActive + " " + soldier.CanMove + " " + soldier.CanAttack + " " + soldier.OfPlayer.GetComponent<PlayerBase>().NamePlayer;
            if (soldier.OfVillage != null)
            {
                saveText += " " + soldier.OfVillage.GetComponent<Camp>().NameVillage;
            }
            else
            {
                saveText += " null"; // neu ko thuoc camp nao thi cung add 1 cot string "null" vao de de doc save va check
            }
        }
        // The trailing newline plus WriteLine's own line end leave the file ending in a blank
        // line.
        ExportFile(saveText + "\n");
    }
    void ExportFile(string text)
    {
        // Resources.Load takes the asset name without its folder or extension, so "SaveGame"
        // refers to this same file inside Resources.
        string filePath = Path.Combine(Application.dataPath, "Resources/SaveGame.txt");
        txtAsset = Resources.Load<TextAsset>("SaveGame");

        CreateSaveGameFile(filePath);
        // Opening with append false replaces any earlier save, including the seed text written by
        // CreateSaveGameFile.
        using (StreamWriter writer = new StreamWriter(filePath, false)) // OverWriter
        {
            writer.WriteLine(text);
        }
        Debug.Log("Save to " + filePath);
    }
    void CreateSaveGameFile(string filePath)
    {
        // Acts only when no file exists: it copies the loaded TextAsset's text if one was found,
        // otherwise it writes a single default line.
        if (!File.Exists(filePath))
        {
            if (txtAsset != null)
            {
                File.WriteAllText(filePath, txtAsset.text);
                Debug.Log("Đã tạo file SaveGame từ TextAsset tại: " + filePath);
            }
            else
            {
                // Tạo file mới với nội dung mặc định
                using (StreamWriter writer = new StreamWriter(filePath, false))
                {
                    writer.WriteLine("Đây là file SaveGame ban đầu.");
                }
                Debug.Log("Đã tạo file SaveGame tại: " + filePath);
            }
        }
    }
}
