using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// One prefab serves four actions; typeButton, set by one of the Set methods, decides what a click
/// does.
/// </summary>
public class BtnActionBottom : BaseButton
{
    //soldier for Train function
    private string soldier;

    //all for the function to Conquer Village
    private Transform conquerer;
    private Transform retire;
    private Transform villageConquer;

    //for Update Block
    private MapBlocksInfo block;
    private string skillAction;


    private string typeButton;



    protected override void Start()
    {
        base.Start();
        // Spawned buttons are moved under CanvasBottom so DestroyBtnBottomAction and the parent
        // lookup in ActiveTrainSoldier can find them.
        this.transform.SetParent(GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasBottom"));
    }

    #region Set Type of Button
    public void SetButtonSoldier(string sol, int num)
    {
        SetCoordinate(num);

        transform.GetComponentInChildren<TMPro.TMP_Text>().text = sol;
        soldier = sol;
        typeButton = "soldierBtn";
    }

    public void SetButtonBlock(Transform blocks, string skill)
    {
        SetCoordinate(0);
        if(skill == "Sawmill")
        {
            // Sawmill takes slot 1 instead of slot 0.
            SetCoordinate(1);
        }

        transform.GetComponentInChildren<TMPro.TMP_Text>().text = skill;
        block = blocks.GetComponent<MapBlocksInfo>();
        skillAction = skill;
        typeButton = "blockBtn";
    }

    public void SetButtonConquer(Transform sol, Transform vil)
    {
        SetCoordinate(0);
        transform.GetComponentInChildren<TMPro.TMP_Text>().text = "Conquer them";
        typeButton = "conquerBtn";
        conquerer = sol;
        villageConquer = vil;
    }

    public void SetButtonRetire(Transform sol)
    {
        SetCoordinate(1);

        transform.GetComponentInChildren<TMPro.TMP_Text>().text = "Retire";
        typeButton = "retireBtn";
        retire = sol;
    }
    #endregion


    protected override void OnClick()
    {
        AudioContainer.TurnAudio("mClick");

        // depend on its name
        switch (typeButton)
        {
            case "soldierBtn":
                ActiveTrainSoldier();
                break;
            case "conquerBtn":
                ActiveConquerVillage();
                break;
            case "blockBtn":
                ActiveBlockUpdate();
                break;
            case "retireBtn":
                ActiveRetire();
                break;
            default:
                Debug.LogWarning("Cannot find WTF this button");
                break;
        }
    }

    //function ton active button
    private void ActiveConquerVillage()
    {
        AudioContainer.TurnAudio("mVillage");
        Camp camp = villageConquer.GetComponent<Camp>();

        // set unactive the soldier
        conquerer.GetComponent<SoldierInfo>().SetUnActive();


        //remove all position of old Village
        if (conquerer.GetComponent<SoldierInfo>().OfVillage != null)
        {
            conquerer.GetComponent<SoldierInfo>().OfVillage.GetComponent<Camp>().RemoveSoldierFromVillage(conquerer.GetComponent<SoldierInfo>().transform);
        }


        //far away the soldier living in this vil
        foreach (Transform i in camp.SoldiersOfVillage.ToArray())
        {
            // set the village for this soldier =null
            i.GetComponent<SoldierInfo>().OfVillage = null;
            //remove the position of the soldier in the village
            camp.RemoveSoldierFromVillage(i);
        }


        // if the block an empty block, change to a village block and this village belong to this soldier
        // if the block is a village block, remove this block out of the vil of Player
        if (camp.TypeBlock != "camp_block")
        {
            camp.OfPlayer.GetComponent<PlayerBase>().RemoveAVillage(villageConquer);
            // add this block to the new 
            conquerer.GetComponent<SoldierInfo>().OfPlayer.GetComponent<PlayerBase>().AddNewVillage(villageConquer);
            // the new owner's sprite and income
            camp.SetSprite();
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").GetComponent<TopUI>().SetText();
        }
        else
        {
            conquerer.GetComponent<SoldierInfo>().OfPlayer.GetComponent<PlayerBase>().AddNewVillage(villageConquer);          
            camp.ChangeToVillage();
            // set the village get milage this soldier
            camp.ClaimLand();
        }


        //set  new village
        conquerer.GetComponent<SoldierInfo>().OfVillage = villageConquer;
        //all the soldier go where captain command
        camp.AddSoldierToVillage(conquerer);
        //claim milage
        camp.ClaimLand();
        DestroyController.DestroyMovePlates();
        //hide
        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();
    }


    private void ActiveBlockUpdate()
    {
        // active update block
        block.ActionSkillOnBlock();
        // hide bottom UI
        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();
        AudioContainer.TurnAudio("mClickMap");
    }
    

    /// <summary>
    /// Depends on the parent being the Bottom panel; gold is taken from the current player only
    /// after the spawn, and only when the price can be paid.
    /// </summary>
    private void ActiveTrainSoldier()
    {
        Camp camp = this.transform.parent.GetComponent<Bottom>().GetVillage().GetComponent<Camp>();

        // A soldier already on the tile makes the click do nothing except hide the panel.
        if(GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().GetSoldierOnBoard(camp.XBoard, camp.YBoard) == null)
        {
            PlayerBase playerGold = TurnManager.GetTurn().GetComponent<PlayerBase>();

            int price = SoldierContainer.GetPrice(soldier);
            if (playerGold.Gold >= price)
            {
                GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>().SpawnSoldier(soldier, camp.transform, camp.OfPlayer, camp.XBoard, camp.YBoard);
                playerGold.ChangeGold(-price);
            }
            else
            {
                GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>()
                        .SetText("Gold not enough!!!");
            }
        }

        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();
    }

    // function to retire the soldier
    private void ActiveRetire()
    {
        // trigger hp of soldier
        retire.GetComponent<SoldierInfo>().Die();

        AudioContainer.TurnAudio("mTrain");
        //hide
        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();
    }



    public void SetCoordinate(int num)
    {
        // Slot 0 sits at x 47.6 and each further slot is 200 further right, so slot 2 is at 447.6.
        this.transform.position = new Vector3(47.6f + 200 * num, 58.6f, 0);
    }





}
