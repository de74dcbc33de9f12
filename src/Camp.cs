/*
 * Runs a settlement tile. It starts as a neutral camp and can be turned into a village or a
 * capital owned by a player. A village tracks its level, gold output, population, population cap
 * and army. It also keeps lists of the soldiers and land tiles it owns. Resource tiles call
 * GainPop and LossPop; once population reaches maxPop, the village levels up, the cap rises and
 * population goes back to 0. Gold output changes go through GainGoldProduct, which also updates
 * the owner's income. Sprites are chosen by block type and by the owner's tribe name.
 */
using System.Collections.Generic;
using UnityEngine;

public class Camp : MapBlocksInfo
{
    [SerializeField] Sprite campBlock;
    [SerializeField] Sprite villBB;
    [SerializeField] Sprite villWW;
    [SerializeField] Sprite villGG;
    [SerializeField] Sprite villEE;
    [SerializeField] Sprite capEE;
    [SerializeField] Sprite capGG;
    [SerializeField] Sprite capWW;
    [SerializeField] Sprite capBB;

    string nameVillage = "";
    int level;
    int goldProduct;
    int population;
    int maxPop;
    int army;
    /// <summary>
    /// Populated only through AddSoldierToVillage and RemoveSoldierFromVillage; Army is counted
    /// separately and clamped by CheckArmy.
    /// </summary>
    List<Transform> soldiersOfVillage;
    List<Transform> landsOfVillage;
    Transform ofPlayer;
    /// <summary>
    /// Set when a sawmill is built on this village's land or found there by ClaimLand. Forest tiles
    /// read it to decide whether chopping or replanting changes population.
    /// </summary>
    bool buildSawmill;

    /// <summary>
    /// The lists are created before anything else, because ClaimLand and the soldier methods use
    /// them without a null check.
    /// </summary>
    public override void OnStart()
    {
        soldiersOfVillage = new List<Transform>();
        landsOfVillage = new List<Transform>();
        BuildSawmill = false;

        ActivateCamp();
        switch (TypeBlock)
        {
            case "camp_block":break;
            case "capital_block":
                SetSprite();
                break;
            case "village_block":
                SetSprite();
                break;
        }
    }
    /// <summary>
    /// Puts the tile back to a neutral camp with zero stats. The land and soldier lists are not
    /// cleared.
    /// </summary>
    public void ActivateCamp()
    {
        BuffATK = 0;
        BuffDEF = 0;

        NameVillage = "Camp";
        Level = 0;
        GoldProduct = 0;

        Population = 0;
        Army = 0;

        TypeBlock = "camp_block";
        GetComponent<SpriteRenderer>().sprite = campBlock;
    }
    /// <summary>
    /// Needs OfPlayer to be set before the call. The name lookup and GainGoldProduct read it
    /// without a check, even though the defence buff above does check it.
    /// </summary>
    public void ChangeToVillage()
    {
        AudioContainer.TurnAudio("mVillage");
        BuffATK = 0;
        // Base defence bonus of 0.5, doubled to 1 when the owner has BuffDefend.
        BuffDEF = 0.5f;
        if (OfPlayer != null)
            if (OfPlayer.GetComponent<PlayerBase>().BuffDefend) BuffDEF = 1f;

        NameVillage = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<NameVillage>().GetNameVillage(OfPlayer.GetComponent<PlayerBase>().NameTribe);
        Level = 1;

        // A camp makes no gold, so the village's 2 is passed on to its owner's income.
        GainGoldProduct(2);
        Population = 0;
        // A new village levels up once 2 population has been gained.
        maxPop = 2;

        Army = 0;

        TypeBlock = "village_block";
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().AddAVill(transform);

        SetSprite();
    }
    /// <summary>
    /// Works like ChangeToVillage, but gold output is set to 3 directly instead of being added
    /// through GainGoldProduct.
    /// </summary>
    public void ChangeToCapital()
    {
        AudioContainer.TurnAudio("mVillage");
        BuffDEF = 0.5f;
        BuffATK = 0;
        if (OfPlayer.GetComponent<PlayerBase>().BuffDefend) BuffDEF = 1f;

        NameVillage = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<NameVillage>().GetNameVillage(OfPlayer.GetComponent<PlayerBase>().NameTribe);
        Level = 1;

        goldProduct = 3;
        Population = 0;
        maxPop = 2;

        Army = 0;

        TypeBlock = "capital_block";
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().AddAVill(transform);
        
        SetSprite();
    }
    /// <summary>
    /// Claims the 3×3 square centred on the camp, its own tile included. Positions off the board
    /// and tiles already in this village's list are skipped. Every claimed tile gets OfVillage
    /// pointed here. If any claimed tile is a sawmill, BuildSawmill is set.
    /// </summary>
    public void ClaimLand()
    {
        BoardManager bm = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        for (int i = XBoard - 1; i <= XBoard + 1; i++)
        {
            for (int j = YBoard - 1; j <= YBoard + 1; j++)
            {
                if (bm.PositionIsOnBoard(i, j) && !LandsOfVillage.Contains(bm.GetBlockOnBoard(i, j)))
                {
                    Transform map = bm.GetBlockOnBoard(i, j);
                    LandsOfVillage.Add(map);

                    MapBlocksInfo mapBlocksInfo = bm.GetBlockOnBoard(i, j).GetComponent<MapBlocksInfo>();
                    mapBlocksInfo.OfVillage = this.transform;
                    if (mapBlocksInfo.TypeBlock == "sawmill_block") BuildSawmill = true;

                }
            }
        }
        SetBorderLine();
    }
    /// <summary>
    /// Moves a tile to this village. If another village owns it, it is first taken out of that
    /// village's list, so a tile sits in at most one list. Objects without a MapBlocksInfo are
    /// ignored.
    /// </summary>
    public void AddALand(Transform map)
    {
        BoardManager bm = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        if (map.GetComponent<MapBlocksInfo>())
        {
            MapBlocksInfo mapBlocksInfo = map.GetComponent<MapBlocksInfo>();
            if (mapBlocksInfo.OfVillage != null && mapBlocksInfo.OfVillage != this.transform)
            {
                mapBlocksInfo.OfVillage.GetComponent<Camp>().RemoveALand(map);
            }
            if (!LandsOfVillage.Contains(map))
            {
                LandsOfVillage.Add(map);
                mapBlocksInfo.OfVillage = this.transform;
            }
        }
    }
    /// <summary>
    /// Clears the tile's owner only if the tile is in this village's list, so tiles owned by
    /// another village are left alone.
    /// </summary>
    public void RemoveALand(Transform map)
    {
        BoardManager bm = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        if (map.GetComponent<MapBlocksInfo>())
        {
            MapBlocksInfo mapBlocksInfo = map.GetComponent<MapBlocksInfo>();
            if (LandsOfVillage.Contains(map))
            {
                LandsOfVillage.Remove(map);
                mapBlocksInfo.OfVillage = null;
            }
        }
    }
    void SetBorderLine()
    {

    }

    /// <summary>
    /// The army count goes up even if the soldier is already in the list. CheckArmy then keeps the
    /// count between 0 and maxPop, so with maxPop 2 and army 2, adding one more stays at 2.
    /// </summary>
    public void AddSoldierToVillage(Transform sol)
    {
        if(!SoldiersOfVillage.Contains(sol))
        {
            SoldiersOfVillage.Add(sol);
            sol.GetComponent<SoldierInfo>().OfVillage = transform;
        }
        army++;
        CheckArmy();
    }
    /// <summary>
    /// Removing a soldier that isn't listed still lowers army; CheckArmy stops it from going below
    /// 0.
    /// </summary>
    public void RemoveSoldierFromVillage(Transform sol)
    {
        if (SoldiersOfVillage.Contains(sol))
        {
            SoldiersOfVillage.Remove(sol);
        }
        army--;
        CheckArmy();
    }

    /// <summary>
    /// With level 1 and maxPop 2: the new level is 2, maxPop becomes 3, population goes back to 0,
    /// and output rises by 1 gold, which the owner also receives.
    /// </summary>
    public void UpgradeVillage()
    {
        AudioContainer.TurnAudio("mVillage");
        Level += 1;
        maxPop += 1;
        population = 0;
        GainGoldProduct(1);
    }
    public void GainPop()
    {
        population += 1;
        CheckPop();
    }
    public void LossPop()
    {
        population -=1;
        CheckPop();
    }
    /// <summary>
    /// Adds the amount to this village's output and to the owner's total. This needs OfPlayer to be
    /// set.
    /// </summary>
    public void GainGoldProduct(int x)
    {
        goldProduct += x;
        OfPlayer.GetComponent<PlayerBase>().ChangeGoldProduct(x);
    }
    /// <summary>
    /// True once the army has reached the population cap, for example army 2 with maxPop 2.
    /// </summary>
    public bool IsOverPopulation()
    {
        if (Army >= MaxPop) return true;
        return false;
    }
    /// <summary>
    /// Only one upgrade can happen per call, because population is reset to 0 when it does.
    /// </summary>
    public void CheckPop()
    {
        if (population >= maxPop)
        {
            UpgradeVillage();
        }
    }
    public void CheckArmy()
    {
        if(army >= maxPop)
        {
            army = maxPop;
        }else if (army < 0)
        {
            army = 0;
        }
    }

    /// <summary>
    /// For a capital or village, the sprite is chosen by the owner's NameTribe. A tribe not listed
    /// here leaves the current sprite in place.
    /// </summary>
    public void SetSprite()
    {
        switch(TypeBlock)
        {
            case "camp_block":
                GetComponent<SpriteRenderer>().sprite = campBlock;
                break;
            case "capital_block":

                switch (OfPlayer.GetComponent<PlayerBase>().NameTribe)
                {
                    case "White_Wolf":
                        GetComponent<SpriteRenderer>().sprite = capWW;
                        break;
                    case "Black_Bear":
                        GetComponent<SpriteRenderer>().sprite = capBB;
                        break;
                    case "Ecru_Eagle":
                        GetComponent<SpriteRenderer>().sprite = capEE;
                        break;
                    case "Golden_Goat":
                        GetComponent<SpriteRenderer>().sprite = capGG;
                        break;

                }

                break;
            case "village_block":
                switch (OfPlayer.GetComponent<PlayerBase>().NameTribe)
                {
                    case "White_Wolf":
                        GetComponent<SpriteRenderer>().sprite = villWW;
                        break;
                    case "Black_Bear":
                        GetComponent<SpriteRenderer>().sprite = villBB;
                        break;
                    case "Ecru_Eagle":
                        GetComponent<SpriteRenderer>().sprite = villEE;
                        break;
                    case "Golden_Goat":
                        GetComponent<SpriteRenderer>().sprite = villGG;
                        break;
                }
                break;
        }
    }

    public string NameVillage { get => nameVillage; set => nameVillage = value; }
    public int Level { get => level; set => level = value; }
    public int GoldProduct { get => goldProduct; set => goldProduct = value; }
    public int Population { get => population; set => population = value; }
    public int MaxPop { get => maxPop; set => maxPop = value; }
    public int Army { get => army; set => army = value; }

    public List<Transform> SoldiersOfVillage { get => soldiersOfVillage; set => soldiersOfVillage = value; }
    public List<Transform> LandsOfVillage { get => landsOfVillage; set => landsOfVillage = value; }
    public Transform OfPlayer { get => ofPlayer; set => ofPlayer = value; }
    public bool BuildSawmill { get => buildSawmill; set => buildSawmill = value; }
}
