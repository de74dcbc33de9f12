/*
 * Holds per-player state shared by the human and bot subclasses: gold, income, owned villages and
 * soldiers, and the buff flags that Skills sets. OnStart must run first, since it creates the
 * village and soldier lists that every add and remove method uses. Village changes keep income and
 * the village count in step. Losing the last village runs Defeated, which kills this player's
 * soldiers and drops the player from the TurnManager.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PlayerBase : GalradorBehavior
{
    [Header("Name")]
    [SerializeField] protected string namePlayer;

    [Header("Name")]
    [SerializeField] protected string nameTribe;

    protected int goldProduct;
    protected int gold;
    protected int numOfVillage;
    protected bool alive;
    protected bool isActive;

    private bool isPlayer;
    private bool buffFertilizer;
    private bool buffJewelry;
    private bool buffDefend;
    private bool buffAssault;
    private bool buffHighSight;
    private bool buffRoad;
    private bool buffClimbing;

    private List<Transform> villOfPlayer;
    private List<Transform> soldOfPlayer;

    /// <summary>
    /// Gold starts at 5 here; subclasses may change it after calling this.
    /// </summary>
    public virtual void OnStart()
    {
        BuffClimbing = false;
        villOfPlayer = new List<Transform>();
        soldOfPlayer = new List<Transform>();
        NumOfVillage = 0;
        Gold = 5;
        GoldProduct = 0;
        Alive = true;
        IsActive = false;

        // Khởi tạo skill mặc định của tribe
        gameObject.GetComponent<Skills>().SetTribeSkill();
    }

    public void AddNewVillage(Transform vill)
    {
        // The list check stops a village being listed twice, and the camp's owner is set to this
        // player only when it is newly added.
        if (!villOfPlayer.Contains(vill))
        {
            villOfPlayer.Add(vill);
            vill.GetComponent<Camp>().OfPlayer = transform;
        }
        // With the Defend buff, a village taken afterwards gets a defense multiplier of 1 and a
        // capital 1.5, as Defend gives.
        if (BuffDefend)
        {
            if (vill.GetComponent<Camp>().TypeBlock == "village_block")
            {
                vill.GetComponent<Camp>().BuffDEF = 1f;
            }
            else
            {
                vill.GetComponent<Camp>().BuffDEF = 1.5f;
            }
        }
        // Income is raised directly rather than through ChangeGoldProduct, so no clamp applies and
        // the top UI text is not refreshed here.
        goldProduct += vill.GetComponent<Camp>().GoldProduct;
        numOfVillage++;
    }

    public void RemoveAVillage(Transform vill)
    {
        if (villOfPlayer.Contains(vill))
        {
            villOfPlayer.Remove(vill);
            vill.GetComponent<Camp>().OfPlayer = null;
            numOfVillage--;
        }
        // With Defend, a village leaving this player drops to 0.5, below the 1 or 1.5 that a held
        // village gets.
        if (BuffDefend == true)
        {
            vill.GetComponent<Camp>().BuffDEF = 0.5f;
        }
        // Income goes down through ChangeGoldProduct, which clamps at zero: income 3 that loses a
        // camp producing 2 leaves 1, and losing another camp producing 2 leaves 0, not -1.
        ChangeGoldProduct(-vill.GetComponent<Camp>().GoldProduct);
        // The defeat check uses the list's Count, not numOfVillage.
        CheckNumVillages();
    }

    public void AddNewSoldier(Transform sold)
    {
        if (!soldOfPlayer.Contains(sold))
        {
            soldOfPlayer.Add(sold);
            sold.GetComponent<SoldierInfo>().OfPlayer = transform;
        }
    }

    public void RemoveASoldier(Transform sold)
    {
        if (soldOfPlayer.Contains(sold))
        {
            soldOfPlayer.Remove(sold);
            sold.GetComponent<SoldierInfo>().OfPlayer = null;
        }
    }

    public void ChangeGold(int change)
    {
        // Gold is clamped at zero before the UI refresh, so 4 gold with a change of -6 ends at 0.
        gold += change;
        CheckGold();
        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").GetComponent<TopUI>().SetText();
    }

    public void ChangeGoldProduct(int change)
    {
        goldProduct += change;
        CheckGoldProduct();
        // Unlike ChangeGold, this skips the refresh when CanvasTop is not found.
        if (GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop"))
        {
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").GetComponent<TopUI>().SetText();
        }
    }

    protected virtual void Defeated()
    {
        // Alive is cleared first. Soldiers are found by scanning every SoldierInfo under the
        // Soldiers-tagged object and matching OfPlayer, not by reading soldOfPlayer.
        Alive = false;
        foreach (SoldierInfo sold in GameObject.FindGameObjectWithTag("Soldiers").GetComponentsInChildren<SoldierInfo>())
        {
            if (sold.OfPlayer == transform)
            {
                sold.Die();
            }
        }
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().RemovePlayer(transform);
    }

    private void CheckGold()
    {
        if (gold < 0)
        {
            gold = 0;
        }
    }

    private void CheckGoldProduct()
    {
        if (goldProduct < 0)
        {
            goldProduct = 0;
        }
    }

    private void CheckNumVillages()
    {
        if (villOfPlayer.Count == 0)
        {
            Defeated();
        }
    }

    public string NamePlayer
    {
        get { return namePlayer; }
        set { namePlayer = value; }
    }

    public string NameTribe
    {
        get { return nameTribe; }
        set { nameTribe = value; }
    }

    public int GoldProduct
    {
        get { return goldProduct; }
        set { goldProduct = value; }
    }

    /// <summary>
    /// This setter writes gold directly, with no clamp and no UI refresh, unlike ChangeGold.
    /// </summary>
    public int Gold
    {
        get { return gold; }
        set { gold = value; }
    }

    public int NumOfVillage
    {
        get { return numOfVillage; }
        set { numOfVillage = value; }
    }

    public bool Alive
    {
        get { return alive; }
        set { alive = value; }
    }

    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }

    public bool IsPlayer
    {
        get { return isPlayer; }
        set { isPlayer = value; }
    }

    public bool BuffFertilizer
    {
        get { return buffFertilizer; }
        set { buffFertilizer = value; }
    }

    public bool BuffJewelry
    {
        get { return buffJewelry; }
        set { buffJewelry = value; }
    }

    public bool BuffDefend
    {
        get { return buffDefend; }
        set { buffDefend = value; }
    }

    public bool BuffAssault
    {
        get { return buffAssault; }
        set { buffAssault = value; }
    }

    public bool BuffHighSight
    {
        get { return buffHighSight; }
        set { buffHighSight = value; }
    }

    public bool BuffRoad
    {
        get { return buffRoad; }
        set { buffRoad = value; }
    }

    public List<Transform> VillOfPlayer
    {
        get { return villOfPlayer; }
        set { villOfPlayer = value; }
    }

    public List<Transform> SoldOfPlayer
    {
        get { return soldOfPlayer; }
        set { soldOfPlayer = value; }
    }

    public bool BuffClimbing
    {
        get { return buffClimbing; }
        set { buffClimbing = value; }
    }
}
