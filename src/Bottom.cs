/*
 * Drives the bottom info panel for whatever the player clicks on the map: a village, a soldier or
 * a plain block. Each Show method first clears the previous selection, then fills the five text
 * slots and the tribe emblem from the clicked object's components, and finally asks the sibling
 * SpawnBtnBottom for action buttons that the current turn player may use. TurnManager and
 * BoardManager are reached through the object tagged "Manager" on every call. The clicked village
 * or block is kept in one shared field and the clicked soldier in another, so BtnActionBottom can
 * read them back after a click.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
using UnityEngine.UI;

public class Bottom : GalradorBehavior
{
    [SerializeField]
    private Sprite BB;
    [SerializeField]
    private Sprite WW;
    [SerializeField]
    private Sprite EE;
    [SerializeField]
    private Sprite GG;
    [SerializeField]
    private Sprite None;


    // mode for show, village or soldier
    private string modeShow = "";
    /// <summary>
    /// Hide resets this to an empty string; no other code in this class reads or writes it.
    /// </summary>
    public string ModeShow { get => modeShow; set => modeShow = value; }

    // block choose on the map
    private Transform blocks;
    // soldier choose on the map
    private Transform soldier;

    

    // list auto find from canvas
    private Transform txt1;
    private Transform txt2;
    private Transform txt3;
    private Transform txt4;
    private Transform txt5;
    private Transform imgTribe;

    // soldier can Train
    private List<string> soldierSpawn;



    /// <summary>
    /// Must run before any Show method, because RemoveOldSet and the Show methods write to the text
    /// slots that TakeText looks up.
    /// </summary>
    public void OnStart()
    {
        TakeText();
    }

    #region Show Functions
    // Show UI
    // For Village
    public void VillageShow(Transform vl)
    {
        // Clears move plates, old action buttons and texts first so buttons from the previous
        // selection do not pile up with the new ones.
        RemoveOldSet();
        // block onclick
        blocks = vl;

        Camp camp = vl.GetComponent<Camp>();
        

        // check owner
        if (camp.OfPlayer != null)
        {
            // A tribe name matching none of the four cases leaves whatever emblem the panel showed
            // before.
            switch (camp.OfPlayer.GetComponent<PlayerBase>().NameTribe)
            {
                case "White_Wolf":
                    imgTribe.GetComponent<Image>().sprite = WW;
                    break;
                case "Black_Bear":
                    imgTribe.GetComponent<Image>().sprite = BB;
                    break;
                case "Ecru_Eagle":
                    imgTribe.GetComponent<Image>().sprite = EE;
                    break;
                case "Golden_Goat":
                    imgTribe.GetComponent<Image>().sprite = GG;
                    break;
            }
        }
        else
        {
            imgTribe.GetComponent<Image>().sprite = None;
        }


        

        // set text
        txt1.GetComponent<TMP_Text>().text = camp.NameVillage;
        txt2.GetComponent<TMP_Text>().text = "Level: " + camp.Level;
        txt3.GetComponent<TMP_Text>().text = "Gold: " + camp.GoldProduct;
        // Example: a camp with Population 3 and MaxPop 5 shows "Pop: 3/5"; the army line uses the
        // camp level as its limit.
        txt4.GetComponent<TMP_Text>().text = "Pop: " + camp.Population + "/" + camp.MaxPop;
        txt5.GetComponent<TMP_Text>().text = "Army: " + camp.Army + "/" + camp.Level;

        PlayerBase playerTurn = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<PlayerBase>();

        // This local is the soldier standing on the camp's tile and hides the soldier field, which
        // VillageShow leaves unchanged.
        Transform soldier = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().GetSoldierOnBoard(camp.XBoard, camp.YBoard);
        // Training buttons appear only for the turn player's own camp, while it is not over
        // population and its tile is empty, since a trained soldier spawns on that tile.
        if (camp.OfPlayer == playerTurn.transform && !camp.IsOverPopulation() && soldier == null)
        {
            SpawnButtonSoldier();
        }


        AudioContainer.TurnAudio("mClickMap");
    }

    // For soldier
    public void SoldierShow(Transform sol)
    {

        RemoveOldSet();
        // Kept for GetSoldier; the village or block selection in blocks stays as it was.
        this.soldier = sol;

        SoldierInfo soldier = sol.GetComponent<SoldierInfo>();

        switch (soldier.OfPlayer.GetComponent<PlayerBase>().NameTribe)
        {
            case "White_Wolf":
                imgTribe.GetComponent<Image>().sprite = WW;
                break;
            case "Black_Bear":
                imgTribe.GetComponent<Image>().sprite = BB;
                break;
            case "Ecru_Eagle":
                imgTribe.GetComponent<Image>().sprite = EE;
                break;
            case "Golden_Goat":
                imgTribe.GetComponent<Image>().sprite = GG;
                break;
        }
        // Shows the soldier's GameObject name, not a field of SoldierInfo.
        txt1.GetComponent<TMP_Text>().text = soldier.name;
        txt2.GetComponent<TMP_Text>().text = "HP: " + soldier.HP1 + " / " + soldier.MaxHP1;
        if (soldier.OfVillage != null)
        {
            txt3.GetComponent<TMP_Text>().text = "'" + soldier.OfVillage.GetComponent<Camp>().NameVillage + "'";
        }
        else
        {
            txt3.GetComponent<TMP_Text>().text = "";
        }
        if (soldier.IsActive)
        {
            txt4.GetComponent<TMP_Text>().text = "Charge!";
        }
        else
        {
            txt4.GetComponent<TMP_Text>().text = "Too Tired!";
        }
        txt5.GetComponent<TMP_Text>().text = "";

        // Looks up the tile under the soldier to see whether it holds a Camp.
        MapBlocksInfo blocksCheckForConquer = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().GetBlockOnBoard(soldier.XBoard, soldier.YBoard).GetComponent<MapBlocksInfo>();
        if (soldier.IsActive && blocksCheckForConquer.GetComponent<Camp>())
        {
            // Conquer is offered when the camp is unowned or owned by another player, never for
            // the soldier's own camp.
            if ((blocksCheckForConquer.GetComponent<Camp>().OfPlayer == null) || 
                ((blocksCheckForConquer.GetComponent<Camp>().OfPlayer != null) && 
                (blocksCheckForConquer.GetComponent<Camp>().OfPlayer != soldier.OfPlayer)))
            {
                // if the village without any owner or enemy
                SpawnButtonConquer(soldier.transform, blocksCheckForConquer.transform);
            }
        }

        // Retire needs the owner's Retire skill and an active soldier, so a soldier that has used
        // its turn gets neither Conquer nor Retire.
        if (soldier.OfPlayer.GetComponent<Skills>().CheckSkill("Retire") && soldier.IsActive)
        {
            SpawnBtnRetire(soldier.transform);
        }

        AudioContainer.TurnAudio("mClickSoldier");
    }

    // For block
    public void BlocksShow(Transform bl)
    {
        RemoveOldSet();
        this.blocks = bl;

        MapBlocksInfo blocks = bl.GetComponent<MapBlocksInfo>();


        txt1.GetComponent<TMP_Text>().text = blocks.TypeBlock;
        txt2.GetComponent<TMP_Text>().text = "";
        txt3.GetComponent<TMP_Text>().text = "";

        // A block outside any village shows "No Owner!" and the None emblem.
        if (blocks.OfVillage != null)
        {
            txt4.GetComponent<TMP_Text>().text = blocks.OfVillage.GetComponent<Camp>().NameVillage;
            switch(blocks.OfVillage.GetComponent<Camp>().OfPlayer.GetComponent<PlayerBase>().NameTribe)
            {
                case "White_Wolf":
                    imgTribe.GetComponent<Image>().sprite = WW;
                    break;
                case "Black_Bear":
                    imgTribe.GetComponent<Image>().sprite = BB;
                    break;
                case "Ecru_Eagle":
                    imgTribe.GetComponent<Image>().sprite = EE;
                    break;
                case "Golden_Goat":
                    imgTribe.GetComponent<Image>().sprite = GG;
                    break;
            }
        }
        else
        {
            txt4.GetComponent<TMP_Text>().text = "No Owner!";
            imgTribe.GetComponent<Image>().sprite = None;
        }

        txt5.GetComponent<TMP_Text>().text = "";

        Transform playerTurn = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer();

        // Skill buttons appear only on blocks of a village owned by the turn player, which also
        // guarantees SpawnButtonBlock finds a village for the Sawmill check.
        if (bl.GetComponent<MapBlocksInfo>().OfVillage != null && bl.GetComponent<MapBlocksInfo>().OfVillage.GetComponent<Camp>().OfPlayer == playerTurn)
        {
            SpawnButtonBlock();
        }

        AudioContainer.TurnAudio("mClickMap");
    }
    #endregion

    // TakeText when start
    private void TakeText()
    {
        // The paths must match the panel's child hierarchy; a missing child makes Find return null
        // and the later text writes throw.
        txt1 = transform.Find("panel/imgVillage/txtNameVillage");
        txt2 = transform.Find("panel/imgLevel/txtLevel");
        txt3 = transform.Find("panel/imgGold/txtGoldProduction");
        txt4 = transform.Find("panel/imgPop/txtPop");
        txt5 = transform.Find("panel/imgArmy/txtArmy");
        imgTribe = transform.Find("panel/imgTribe/Tribe");
        
    }


    #region Button Function
    private void SpawnButtonSoldier()
    {
        // action btn
        int numSpawn = 0;
        // Finds the turn player's object under the "Players" tag by its name and reads which
        // soldier types it can train.
        SoldierCanTrain sldCanTrain = GameObject.FindGameObjectWithTag("Players").transform.Find(GameObject.FindGameObjectWithTag("Manager").transform.GetComponentInChildren<TurnManager>().GetThisTurnPlayer().name).GetComponent<SoldierCanTrain>();

        soldierSpawn = sldCanTrain.GetSoldierCanTrain();

        // numSpawn gives each button its slot; SetCoordinate puts slot n at x = 47.6 + 200n, so
        // the third soldier lands at x = 447.6.
        foreach (string i in soldierSpawn)
        {
            GetComponent<SpawnBtnBottom>().SpawnBtnSoldier(i, numSpawn);
            numSpawn++;
        }
    }
    private void SpawnButtonConquer(Transform soldier, Transform village)
    {
        GetComponent<SpawnBtnBottom>().SpawnBtnConquer(soldier, village);
    }
    private void SpawnBtnRetire(Transform sold)
    {
        GetComponent<SpawnBtnBottom>().SpawnBtnRetire(sold);
    }
    private void SpawnButtonBlock()
    {
        SpawnBtnBottom spawn = GetComponent<SpawnBtnBottom>();

        // Skills come from the turn player, which BlocksShow has checked owns this block's
        // village.
        Skills skill = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<Skills>();

        // The tile is matched by its type, and each tile type needs its own skill before the
        // button shows.
        string type = blocks.GetComponent<MapBlocksInfo>().TypeBlock;
        // At most one button is spawned; a type not listed below gets none.
        if (type == "berry_block")
        {
            if (skill.CheckSkill("Foraging"))
            {
                spawn.SpawnBtnBlock(blocks, "Foraging");
            }
        }
        else
        {
            if (type == "forest_block")
            {
                if (skill.CheckSkill("Chopping"))
                {
                    spawn.SpawnBtnBlock(blocks, "Chopping");
                }
            }
            else
            {
                if (type == "dirt_block")
                {
                    // Sawmill also requires that the village's camp has BuildSawmill false, so a
                    // camp that already has one gets no button.
                    if (skill.CheckSkill("Sawmill") && !blocks.GetComponent<MapBlocksInfo>().OfVillage.GetComponent<Camp>().BuildSawmill)
                    {
                        spawn.SpawnBtnBlock(blocks, "Sawmill");
                    }
                }
                else
                {
                    if (type == "ore_block")
                    {
                        if (skill.CheckSkill("Mining"))
                        {
                            spawn.SpawnBtnBlock(blocks, "Mining");
                        }
                    }
                    else
                    {
                        if (type == "soil_block")
                        {
                            if (skill.CheckSkill("Farming"))
                            {
                                spawn.SpawnBtnBlock(blocks, "Farming");
                            }
                        }
                        else
                        {
                            if (type == "stump_block")
                            {
                                if (skill.CheckSkill("Planting"))
                                {
                                    spawn.SpawnBtnBlock(blocks, "Planting");
                                }
                            }
                            else
                            {
                                // Both meat tile types share the Hunting skill.
                                if (type == "fmeat_block" || type == "dmeat_block")
                                {
                                    if (skill.CheckSkill("Hunting"))
                                    {
                                        spawn.SpawnBtnBlock(blocks, "Hunting");
                                    }
                                }
                            }
                        }
                    }

                }
            }

        }
    }
    #endregion


    /// <summary>
    /// Returns the same field as GetBlock, so after BlocksShow it holds a block and after
    /// VillageShow a village.
    /// </summary>
    public Transform GetVillage()
    {
        return blocks;
    }

    /// <summary>
    /// Holds the last soldier passed to SoldierShow until another one replaces it.
    /// </summary>
    public Transform GetSoldier()
    {
        return soldier;
    }

    public Transform GetBlock()
    {
        return blocks;
    }

    /// <summary>
    /// Clears only the first four texts; each Show method sets txt5 itself.
    /// </summary>
    private void RemoveOldSet()
    {
        //to remove old move plate
        DestroyController.DestroyMovePlates();

        //remove the old button
        DestroyController.DestroyBtnBottomAction();


        //remove old set txt
        txt1.GetComponent<TMP_Text>().text = "";
        txt2.GetComponent<TMP_Text>().text = "";
        txt3.GetComponent<TMP_Text>().text = "";
        txt4.GetComponent<TMP_Text>().text = "";
    }

    public void Show()
    {
        // Enables just the Canvas; VillageShow, SoldierShow and BlocksShow fill its content.
        this.GetComponent<Canvas>().enabled = true;
    }

    public void Hide()
    {
        // Disables the Canvas and clears ModeShow; the selected objects and texts stay as they
        // were.
        this.GetComponent<Canvas>().enabled = false;
        ModeShow = "";
    }
}
