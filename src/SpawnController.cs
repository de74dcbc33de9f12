/*
 * Creates soldiers, map blocks and move and attack plates from prefabs looked up by name. It
 * places each one by its board coordinates and registers soldiers and blocks with BoardManager.
 * Soldiers are also added to their player and village when those are given. AddDictionary must run
 * first, since it fills both lookups from the inspector arrays in a fixed index order. Derived
 * block types are built from a base prefab through GetOriginalBlock while keeping their own type
 * name.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public GameObject[] soldierPrefab;
    /// <summary>
    /// Static, so it is shared by every instance and readable through GetTransformSoldierByName
    /// without one.
    /// </summary>
    public static Dictionary<string, GameObject> soldierPrefabs = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> blockPrefabs = new Dictionary<string, GameObject>();
    public GameObject[] blockPrefab;
    public GameObject movePlates;
    public GameObject attackPlates;


    public void SpawnSoldier(string name, Transform village, Transform player, int xOnBoard, int yOnBoard)
    {
        // An unknown name only logs a warning; nothing is spawned or registered.
        if (soldierPrefabs.ContainsKey(name))
        {
            GameObject prefab = soldierPrefabs[name];
            GameObject chessman = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
            Transform tranChessman = chessman.transform;
            SoldierInfo soldier = tranChessman.GetComponent<SoldierInfo>();

            // Spawned soldiers are parented under the "Soldiers" object.
            tranChessman.transform.parent = GameObject.Find("Soldiers").transform;

            // Name may be the same as type - tên có thể trùng type không
            soldier.name = name;
            soldier.TypeSoldier = name;
            soldier.Activate();


            if (village != null)
            {
                village.GetComponent<Camp>().AddSoldierToVillage(tranChessman);
            }
            else
            {
                soldier.OfVillage = null;
            }

            // The board coordinates are set before the sprite, position and board registration
            // calls below.
            soldier.XBoard = xOnBoard; // x ma trận
            soldier.YBoard = yOnBoard; // y ma trận

            if (player != null)
            {
                player.GetComponent<PlayerBase>().AddNewSoldier(tranChessman);
                // A player with BuffRoad gives riders 3 movement when they spawn.
                if (player.GetComponent<PlayerBase>().BuffRoad && soldier.TypeSoldier == "Rider") // buff dk road
                {
                    soldier.MOV1 = 3;
                }
            }
            else
            {
                soldier.OfPlayer = null;
            }

            soldier.SetSprite(); // Set hình ảnh
            soldier.SetMapCoordinates(); // set vị trí
            soldier.SetUnActive(); // làm cho chúng ko active
            GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().SetSoldierOnBoard(tranChessman);
            // The training sound plays on every spawn, including soldiers rebuilt from a save.
            AudioContainer.TurnAudio("mTrain");
        }
        else
        {
            Debug.LogWarning("Prefab with name: " + name + " is not found!");
        }
    }

    public void SpawnBlock(string name, Transform village, string tribe, int xOnBoard, int yOnBoard)
    {
        // The prefab comes from the base type, but the object's name and TypeBlock keep the
        // requested type. A "farm_block" is therefore built from the berry_block prefab and still
        // named farm_block.
        if (blockPrefabs.ContainsKey(GetOriginalBlock(name)))
        {
            GameObject prefab = blockPrefabs[GetOriginalBlock(name)];
            GameObject chief = Instantiate(prefab, new Vector3(0, 0, 0), Quaternion.identity);
            Transform tranChiefBlock = chief.transform;
            MapBlocksInfo block = tranChiefBlock.GetComponent<MapBlocksInfo>();

            tranChiefBlock.transform.parent = GameObject.Find("MapBlocks").transform;

            block.name = name;
            block.TypeBlock = name;

            block.XBoard = xOnBoard;
            block.YBoard = yOnBoard;

            block.SetMapCoordinates();
            GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().SetBlockOnBoard(tranChiefBlock);

            // A block with a village is added to that village's land. A free block runs its own
            // OnStart instead. OfVillage is then set to the argument in both cases.
            if (village != null)
            {
                village.GetComponent<Camp>().AddALand(tranChiefBlock);
            }
            else
            {
                block.OfVillage = null;
                block.OnStart();
            }
            block.OfVillage = village;
        }
        else
        {
            Debug.LogWarning("Prefab with name: " + name + " is not found!");
        }
    }

    public void SpawnMovePlates(Transform ofSoldier, int xOnBoard, int yOnBoard)
    {
        GameObject mp = Instantiate(movePlates, new Vector3(0, 0, 0), Quaternion.identity);

        Movement mpScript = mp.GetComponent<Movement>();
        mpScript.OfSoldier = ofSoldier;
        mpScript.MatrixX = xOnBoard;
        mpScript.MatrixY = yOnBoard;
        // Move plates carry Attack false and no target, while attack plates below also store the
        // soldier being targeted.
        mpScript.Attack = false;
        mpScript.SetMapCoordinates();

    }

    public void SpawnAttackPlates(Transform ofSoldier, int xOnBoard, int yOnBoard, Transform target)
    {
        GameObject mp = Instantiate(attackPlates, new Vector3(0, 0, 0), Quaternion.identity);
        Attackment apScript = mp.GetComponent<Attackment>();
        apScript.OfSoldier = ofSoldier;
        apScript.Target = target;
        apScript.MatrixX = xOnBoard;
        apScript.MatrixY = yOnBoard;
        apScript.Attack = true;
        apScript.SetMapCoordinates();
    }

    public void AddDictionary()
    {
        // The dictionaries are created anew, so a repeated call does not throw on duplicate keys
        // in Add. The arrays need at least 5 soldier and 10 block prefabs, in this order.
        soldierPrefabs = new Dictionary<string, GameObject>();
        soldierPrefabs.Add("Warrior", soldierPrefab[0]);
        soldierPrefabs.Add("Archer", soldierPrefab[1]);
        soldierPrefabs.Add("Swordman", soldierPrefab[2]);
        soldierPrefabs.Add("Rider", soldierPrefab[3]);
        soldierPrefabs.Add("Priest", soldierPrefab[4]);

        blockPrefabs = new Dictionary<string, GameObject>();
        blockPrefabs.Add("dirt_block", blockPrefab[0]);
        blockPrefabs.Add("camp_block", blockPrefab[1]);
        blockPrefabs.Add("village_block", blockPrefab[2]);
        blockPrefabs.Add("capital_block", blockPrefab[3]);
        blockPrefabs.Add("berry_block", blockPrefab[4]);
        blockPrefabs.Add("forest_block", blockPrefab[5]);
        blockPrefabs.Add("mountains_block", blockPrefab[6]);
        blockPrefabs.Add("ore_block", blockPrefab[7]);
        blockPrefabs.Add("fmeat_block", blockPrefab[8]);
        blockPrefabs.Add("dmeat_block", blockPrefab[9]);
    }

    public static Transform GetTransformSoldierByName(string name)
    {
        if (soldierPrefabs.ContainsKey(name))
        {
            GameObject prefab = soldierPrefabs[name];
            // Returns the prefab's own transform, not a spawned instance, or null for an unknown
            // name.
            return prefab.transform;
        }

        return null;
    }

    private string GetOriginalBlock(string type)
    {
        // Derived terrain maps to the prefab it was built from: soil and farm to berry, mine to
        // ore, stump to forest and sawmill to dirt. Any other type maps to itself.
        switch (type)
        {
            case "soil_block":
                return "berry_block";
            case "farm_block":
                return "berry_block";
            case "mine_block":
                return "ore_block";
            case "stump_block":
                return "forest_block";
            case "sawmill_block":
                return "dirt_block";
            default:
                return type;
        }
    }
}
