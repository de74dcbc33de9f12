/*
 * Rebuilds a saved game from the "SaveGame" text resource, one record per line with
 * space-separated fields. The first line holds the player count, the map size and the turn, and
 * one line per player follows. After those come sizeMap*sizeMap block lines, then soldier lines up
 * to the first line with at most one field. Players, blocks and villages must exist before
 * soldiers are attached to them, so the steps run in that order. The SetText calls write progress
 * markers to the centre notification text as loading goes on.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoadGame : GalradorBehavior
{
    private string[] lines;
    private string savePath;

    public void OnStart()
    {
        // Load vào
        SpawnController spawnCon = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();
        // The prefab dictionaries must be filled before any SpawnBlock or SpawnSoldier call, since
        // both look up prefabs by name.
        spawnCon.AddDictionary();

        TextAsset textAsset = Resources.Load<TextAsset>("SaveGame");

        if (textAsset != null)
        {
            string fileContents = textAsset.text;
            lines = fileContents.Split('\n');// "\r\n" trên window. còn "\n" trên unity
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("dico");
        }
        else
        {
            Debug.LogWarning("Save file not found in Resources");
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("gggg");
        }

        Transform txt = GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify");

        txt.GetComponent<TextNotifyCenter>().SetText("lolo");

        // Lấy dòng đầu tiên
        string[] line1 = lines[0].Split(' ');

        txt.GetComponent<TextNotifyCenter>().SetText(line1[0]);

        // Header fields are, in order: player count, map size and the turn token passed to
        // TurnManager.
        int nPlayers = int.Parse(line1[0]);
        int sizeMap = int.Parse(line1[1]);
        string turn = line1[2];

        txt.GetComponent<TextNotifyCenter>().SetText("map");
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        // The board arrays are sized from the saved map before any block or soldier is placed on
        // them.
        board.BlockOnBoard = new Transform[sizeMap, sizeMap];
        board.SoldierOnBoard = new Transform[sizeMap, sizeMap];
        board.SizeMap = sizeMap;

        txt.GetComponent<TextNotifyCenter>().SetText("Pl");
        // SpawnPlayer
        SpawnPlayerAndBot spawnPlayer = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnPlayerAndBot>();
        // Player lines start at index 1; every field from index 6 on is a learnt skill. Income
        // starts at 0 and is rebuilt from the villages added below.
        for (int i = 1; i <= nPlayers; i++)
        {
            List<string> lstSkill = new List<string>();
            string[] line = lines[i].Split(' ');
            string namePlayer = line[0];
            bool isHuman = StringToBool(line[1]);
            string tribe = line[2];
            bool alive = StringToBool(line[3]);
            int gold = int.Parse(line[4]);
            for (int j = 6; j < line.Length; j++)
            {
                lstSkill.Add(line[j]);
            }
            spawnPlayer.SpawnPlayer(namePlayer, tribe, isHuman, alive, gold, 0, lstSkill);
        }

        PlayerManager playerManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>();
        // This runs after every saved player is spawned, and before the CheckNamePlayer calls
        // below that resolve owners by name.
        playerManager.OnStart();

        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().LoadSaveTurn(turn);


        txt.GetComponent<TextNotifyCenter>().SetText("Oppa");
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<NameVillage>().OnStart();

        txt.GetComponent<TextNotifyCenter>().SetText("King");
        string namePl = "";
        List<Transform> lstVillScene = new List<Transform>();
        // Đọc vị trí đã spawn block. Sinh nó và set lại

        for (int i = 0; i < sizeMap; i++)
        {
            for (int j = 0; j < sizeMap; j++)
            {
                string[] line = lines[nPlayers + 1 + i * sizeMap + j].Split(' ');
                int x = int.Parse(line[0]);
                int y = int.Parse(line[1]);

                string typeBlock = line[2];
                spawnCon.SpawnBlock(typeBlock, null, "", x, y);
                // SpawnBlock builds derived types from a base prefab, for example farm_block from
                // berry_block, so the sprite and TypeBlock are set again to the saved type.
                board.GetBlockOnBoard(x, y).GetComponent<MapBlocksInfo>().SetSprite(typeBlock); // set lại sprite
                board.GetBlockOnBoard(x, y).GetComponent<MapBlocksInfo>().TypeBlock = typeBlock;
                // Only village lines carry the extra fields: name, owner name, level, gold,
                // population. Camp and terrain lines stop at the type.
                if (typeBlock == "capital_block" || typeBlock == "village_block") // nếu là 1 ngôi làng
                {
                    string nameVillage = line[3];
                    namePl = line[4];
                    int levelVill = int.Parse(line[5]);
                    int gold = int.Parse(line[6]);
                    int pop = int.Parse(line[7]);

                    Camp villScript = board.GetBlockOnBoard(x, y).GetComponent<Camp>();
                    // The block is listed once, so land claiming and registration below run once
                    // per village.
                    if (!lstVillScene.Contains(board.GetBlockOnBoard(x, y)))
                    {
                        lstVillScene.Add(board.GetBlockOnBoard(x, y));
                    }

                    villScript.NameVillage = nameVillage;


                    if (typeBlock == "capital_block")
                    {
                        villScript.BuffATK = 0f;
                        villScript.BuffDEF = 0.5f;
                        villScript.NameVillage = nameVillage;
                        villScript.Level = levelVill;
                        villScript.GoldProduct = gold;
                        villScript.Population = pop;
                        // Maximum population is level plus one, so level 2 allows 3. Army starts
                        // at 0 and is rebuilt from the soldier lines.
                        villScript.MaxPop = levelVill + 1;
                        villScript.Army = 0;
                        villScript.TypeBlock = "capital_block";
                        villScript.OfPlayer = playerManager.CheckNamePlayer(namePl);
                    }
                    else if (typeBlock == "village_block")
                    {
                        villScript.BuffATK = 0f;
                        villScript.BuffDEF = 0.5f;
                        villScript.NameVillage = nameVillage;
                        villScript.Level = levelVill;
                        villScript.GoldProduct = gold;
                        villScript.Population = pop;
                        villScript.MaxPop = levelVill + 1;
                        villScript.Army = 0;
                        villScript.TypeBlock = "village_block";
                        villScript.OfPlayer = playerManager.CheckNamePlayer(namePl);
                    }
                }
            }
        }

        // claim land
        foreach (Transform vill in lstVillScene)
        {
            // Land is claimed only after the whole grid has been rebuilt. Each village is then
            // added to its owner and to the board's village list.
            Camp villScript = vill.GetComponent<Camp>();
            villScript.ClaimLand();
            villScript.OfPlayer.GetComponent<PlayerBase>().AddNewVillage(vill);
            board.AddAVill(vill);
        }

        int hp = 0;

        // Load soldier
        for (int i = 1 + nPlayers + sizeMap * sizeMap; i < lines.Length; i++)
        {
            string[] line = lines[i].Split(' ');
            if (line.Length <= 1)
            {
                break;
            }

            int x = int.Parse(line[0]);
            int y = int.Parse(line[1]);
            string typeSoldier = line[2];
            hp = int.Parse(line[3]);
            bool isActive = StringToBool(line[4]);
            bool canMove = StringToBool(line[5]);
            bool canAttack = StringToBool(line[6]);
            namePl = line[7];
            string vill = line[8];
            // spawn
            spawnCon.SpawnSoldier(typeSoldier, null, playerManager.CheckNamePlayer(namePl), x, y);
            // SpawnSoldier registers the soldier on the board, so it can be found again by its
            // coordinates.
            SoldierInfo soldierScript = board.GetSoldierOnBoard(x, y).GetComponent<SoldierInfo>();

            // gán lại các giá trị
            soldierScript.HP1 = hp;
            soldierScript.IsActive = isActive;
            soldierScript.CanAttack = canAttack;
            soldierScript.CanMove = canMove;

            // The literal "null" marks a soldier with no village. A name that matches no loaded
            // village is skipped.
            if (vill != "null")
            {
                // tìm vill
                Transform villCollider = GetVillByName(vill, lstVillScene);
                if (villCollider != null)
                {
                    villCollider.GetComponent<Camp>().AddSoldierToVillage(soldierScript.transform);
                }
            }

            if (namePl != "null")
            {
                playerManager.CheckNamePlayer(namePl).GetComponent<PlayerBase>().AddNewSoldier(soldierScript.transform);
            }
        }

        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().OnStart();
    }

    private bool StringToBool(string value)
    {
        // Only the exact strings "True" and "False", the way .NET prints a bool, are recognised.
        // Any other text, "true" included, gives false.
        if (value == "True")
        {
            return true;
        }
        else if (value == "False")
        {
            return false;
        }

        return false;
    }

    // Hàm để tìm Transform có NameVillage trùng với input
    private Transform GetVillByName(string nameVill, List<Transform> lstVill)
    {
        // Returns the first village with a matching name, or null, so soldiers only find the right
        // village if village names are unique.
        foreach (Transform villageTransform in lstVill)
        {
            if (villageTransform.GetComponent<Camp>().NameVillage == nameVill)
            {
                return villageTransform;
            }
        }

        return null;
    }
}
