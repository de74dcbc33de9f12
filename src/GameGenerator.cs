/*
 * Builds a new game from the player list in GameData. OnStart spawns every player and bot first,
 * then starts the player, turn and village-name managers, so the player list exists before
 * GenerateMap. GenerateMap fills empty board cells with random terrain and puts one capital per
 * player near a corner. It then spreads camps, records the village count on BoardManager, and
 * OnStart finally starts the UI. The field sizeMap is set by OnStart and bounds every loop in
 * GenerateMap, so OnStart must run before any map generation.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameGenerator : MonoBehaviour
{
    private int sizeMap;

    public void OnStart(int map)
    {
        sizeMap = map;

        // Players must exist before PlayerManager.OnStart and before GenerateMap, which iterates
        // the player list to place capitals.
        SpawnPlayerAndBot();

        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>().OnStart();

        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().OnStart();

        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<NameVillage>().OnStart();

        GenerateMap();

        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().OnStart();
    }

    protected void GenerateMap()
    {
        int numVillages = 0;
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SpawnController spawnController = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();

        // Spawn oreginal Blocks
        for (int i = 0; i < sizeMap; i++)
        {
            for (int j = 0; j < sizeMap; j++)
            {

                // Only empty cells get terrain, so blocks already on the board are kept.
                if (board.GetBlockOnBoard(i, j) == null)
                {
                    // Ran(1, 14) gives 1 to 13, and the modulo keeps the argument in 1..14. For
                    // example, i=2, j=3 and a roll of 5 give (5*4+6)%14+1 = 13, which is
                    // dmeat_block.
                    spawnController.SpawnBlock(SetRandomMap((Ran(1, 14) * i * i + j + j) % 14 + 1), null, "", i, j);
                }
            }
        }

        // Spawn capital Blocks
        List<Vector2Int> lstCapital = new List<Vector2Int>();
        // Vector2Int is a struct, so each Add stores a copy and this one variable can be reused
        // for every entry.
        Vector2Int capital = new Vector2Int();
        Transform block = null;

        // Ran(0, 8) gives 0..7. Dividing by 3 gives 0..2 and taking it modulo 3 also gives 0..2,
        // so each coordinate lands in 1..3 or in sizeMap-4..sizeMap-2. On a 9x9 map that is 1..3
        // or 5..7, which means one slot near each corner.
        List<(int, int)> lstPos = new List<(int, int)>
        {
            (((Ran(0, 8)) / 3) + sizeMap - 4, ((Ran(0, 8)) / 3) + sizeMap - 4), // left up
            (((Ran(0, 8)) % 3) + 1, ((Ran(0, 8)) % 3) + 1), // right down
            (((Ran(0, 8)) / 3) + sizeMap - 4, ((Ran(0, 8)) % 3) + 1), // left down
            (((Ran(0, 8)) % 3) + 1, ((Ran(0, 8)) / 3) + sizeMap - 4), // right up
        };

        foreach (Transform player in GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>().GetListPlayers())
        {
            // Each player takes a random remaining slot, and the slot is removed so no two
            // capitals share a corner.
            var (x, y) = lstPos[Random.Range(0, lstPos.Count)];
            lstPos.Remove((x, y));
            block = board.GetBlockOnBoard(x, y);
            // The terrain block is taken off the board and destroyed before the capital is spawned
            // in the same cell.
            board.SetBlockEmptyOnBoard(block);
            Destroy(block.gameObject);
            spawnController.SpawnBlock("capital_block", null, "", x, y);
            capital.x = x;
            capital.y = y;
            lstCapital.Add(capital);
            // Every capital and camp adds one to the village count.
            numVillages++;
        }
        // The capitals are handed out here, while lstCapital still holds only capitals, so index i
        // matches player i.
        SetCapitalPlayer(lstCapital);

        // Spawn camp Blocks
        for (int i = 1; i < sizeMap - 1; i++)
        {
            // Border rows and columns are skipped. The scan runs in row-major order and each camp
            // is added to lstCapital at once, so earlier camps block later ones nearby.
            for (int j = 1; j < sizeMap - 1; j++)
            {
                capital.x = i;
                capital.y = j;
                // Random.Range with int bounds excludes the maximum, so Ran(1, 2) is always 1 and
                // IsCanBeCamp alone decides placement.
                if (IsCanBeCamp(capital, lstCapital) && Ran(1, 2) == 1)
                {
                    Transform block1 = board.GetBlockOnBoard(i, j);
                    board.SetBlockEmptyOnBoard(block1);
                    DestroyController.Destroyer(block1.gameObject);
                    lstCapital.Add(capital);
                    spawnController.SpawnBlock("camp_block", null, "", i, j);
                    capital.x = i;
                    capital.y = j;
                    lstCapital.Add(capital);
                    numVillages++;
                }
            }
        }

        // Capitals and camps together make up the village total.
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().NumVillages = numVillages;
    }

    private void SetCapitalPlayer(List<Vector2Int> capitals)
    {
        // Capitals are paired with players by index, so the order of PlayerBase children under
        // "Players" must match the order in which capitals were added.
        PlayerBase[] players = GameObject.FindGameObjectWithTag("Players").GetComponentsInChildren<PlayerBase>();
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        for (int i = 0; i < capitals.Count; i++)
        {
            Transform transform = board.GetBlockOnBoard(capitals[i].x, capitals[i].y);
            players[i].AddNewVillage(transform);
            // The block becomes a capital before its GoldProduct is added to the player's income,
            // so the capital's value is what gets counted.
            transform.GetComponent<Camp>().ChangeToCapital();
            players[i].GoldProduct += transform.GetComponent<Camp>().GoldProduct;
            transform.GetComponent<Camp>().ClaimLand();
        }
    }

    private void SpawnPlayerAndBot()
    {
        List<(string, string, string)> lstPlayer = GameData.lstPlayer;
        // Each entry is (name, type, tribe). The type picks whether the player is human and the
        // starting gold: 5 for Human and Easy, 10 for Medium and 50 for Hard. Any other type
        // string spawns nothing.
        SpawnPlayerAndBot spawnCon = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnPlayerAndBot>();

        foreach ((string, string, string) player in lstPlayer)
        {
            if (player.Item2 == "Human")
            {
                spawnCon.SpawnPlayer(player.Item1, player.Item3, true, true, 5, 0, null);
            }
            else if (player.Item2 == "Easy")
            {
                spawnCon.SpawnPlayer(player.Item1, player.Item3, false, true, 5, 0, null);
            }
            else if (player.Item2 == "Medium")
            {
                spawnCon.SpawnPlayer(player.Item1, player.Item3, false, true, 10, 0, null);
            }
            else if (player.Item2 == "Hard")
            {
                spawnCon.SpawnPlayer(player.Item1, player.Item3, false, true, 50, 0, null);
            }
        }
    }

    public int Ran(int min, int max)
    {
        // The integer overload includes min and excludes max.
        return Random.Range(min, max);
    }

    public string SetRandomMap(int num)
    {
        string res = "";
        // The numbers map to weights out of 14: dirt 3, berry 2, forest 2, mountains 1, ore 1,
        // fmeat 2 and dmeat 3. Anything outside 1..14 falls back to dirt.
        switch (num)
        {
            case 1:
            case 2:
            case 3:
                res = "dirt_block";
                break;
            case 4:
            case 5:
                res = "berry_block";
                break;
            case 6:
            case 7:
                res = "forest_block";
                break;
            case 8:
                res = "mountains_block";
                break;
            case 9:
                res = "ore_block";
                break;
            case 10:
            case 11:
                res = "fmeat_block";
                break;
            case 12:
            case 13:
            case 14:
                res = "dmeat_block";
                break;
            default:
                res = "dirt_block";
                break;
        }

        return res;
    }

    // Hàm kiểm tra vị trí đặt villages có hợp lệ không
    private bool IsCanBeCamp(Vector2Int camp, List<Vector2Int> lstCamp)
    {
        // A spot is rejected if any listed spot is under 3 cells away on both axes, so camps stay
        // at least 3 apart in x or y. For example, (4,4) against (6,5) fails because the gaps are
        // 2 and 1.
        foreach (Vector2Int block in lstCamp)
        {
            if (Mathf.Abs(camp.x - block.x) < 3 && Mathf.Abs(block.y - camp.y) < 3)
            {
                return false;
            }
        }

        return true;
    }
}
