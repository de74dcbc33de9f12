/*
 * Base component for a board unit: holds its stats, owner, camp and board cell, and reacts to
 * clicks by spawning move and attack plates around it. A subclass's Activate calls this Activate
 * for a fresh skill list, then fills stats via SetStart and positions the sprite with
 * SetMapCoordinates, so XBoard and YBoard must already be set. SetActive and SetUnActive toggle
 * isActive, canMove and canAttack together. Damage goes through GetDamage, which refreshes the HP
 * badge created in Start and calls CheckHP, which caps HP or removes the unit through Die.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SoldierInfo : GalradorBehavior
{
    #region variable
    [SerializeField]
    private GameObject uiSoldier;
    /// <summary>
    /// Per-tribe sprites that SetSprite picks from the owner's tribe name.
    /// </summary>
    [SerializeField] private Sprite BB;
    [SerializeField] private Sprite GG;
    [SerializeField] private Sprite EE;
    [SerializeField] private Sprite WW;
    private float ATK;
    private float DEF;
    private float COU;
    private int HP;
    private int MaxHP;
    private int MOV;
    private int EYE;
    private int RAN;
    private int PRICE;
    private int B_ATK;
    private int B_DEF;
    private int TYPE;
    private Transform ofVillage;
    private bool isElite;
    private string typeSoldier;
    private Transform ofPlayer;
    private bool isActive;
    private bool isClicked;
    private bool canMove;
    private bool canAttack;
    /// <summary>
    /// Created anew by Activate and null before it, so CheckSkillSoldier needs Activate to have
    /// run.
    /// </summary>
    protected List<string> skillSoldiers;

    /// <summary>
    /// -1 marks a cell not yet assigned; SetMapCoordinates and both plate loops read these fields
    /// directly.
    /// </summary>
    private int xBoard = -1;
    private int yBoard = -1;
    #endregion

    #region get set

    public int HP1
    {
        get { return HP; }
        set { HP = value; }
    }
    public int MaxHP1 { get { return MaxHP; } set { MaxHP = value; } }
    public float ATK1
    {
        get { return ATK; }
        set { ATK = value; }
    }
    public float DEF1
    {
        get { return DEF; }
        set { DEF = value; }
    }
    public float COU1
    {
        get { return COU; }
        set { COU = value; }
    }
    public int MOV1
    {
        get { return MOV; }
        set { MOV = value; }
    }
    public int EYE1
    {
        get { return EYE; }
        set { EYE = value; }
    }
    public int RAN1
    {
        get { return RAN; }
        set { RAN = value; }
    }
    public int TYPE1 { get { return TYPE; } set { TYPE = value; } }
    public int PRICE1 { get { return PRICE; } set { PRICE = value; } }
    public int B_ATK1 { get { return B_ATK; } set { B_ATK = value; } }

    public int B_DEF1 { get { return B_DEF; } set { B_DEF = value; } }

    public string TypeSoldier
    {
        get { return typeSoldier; }
        set { typeSoldier = value; }
    }

    /// <summary>
    /// v_ofVillage : land of Village
    /// </summary>
    public Transform OfVillage
    {
        get { return ofVillage; }
        set { ofVillage = value; }
    }

    /// <summary>
    /// v_isElite : character of Elite
    /// </summary>
    public bool IsElite
    {
        get { return isElite; }
        set { isElite = value; }
    }

    public bool CanAttack
    {
        get { return canAttack; }
        set { canAttack = value; }
    }

    /// <summary>
    /// v_xBoard : x-axis
    /// </summary>
    public int XBoard
    {
        get { return xBoard; }
        set { xBoard = value; }
    }

    /// <summary>
    /// v_yBoard : y-axis
    /// </summary>
    public int YBoard
    {
        get { return yBoard; }
        set { yBoard = value; }
    }

    /// <summary>
    /// v_ofPlayer : belong to a player
    /// </summary>
    public Transform OfPlayer
    {
        get { return ofPlayer; }
        set { ofPlayer = value; }
    }

    /// <summary>
    /// v_isActive : active or not
    /// </summary>
    public bool IsActive
    {
        get { return isActive; }
        set { isActive = value; }
    }
    public List<string> SkillSoldiers { get { return skillSoldiers; } set { skillSoldiers = value; } }
    public bool CanMove { get { return canMove; } set { canMove = value; } }
    #endregion
    #region method
    /// <summary>
    /// SpawnSoldier has already activated and set up the unit, so Start only adds its HP badge.
    /// </summary>
    protected override void Start()
    {
        SpawnUI();
    }
    #region other
    /// <summary>
    /// Subclasses call this first and then add skills to the new list, so calling it again drops
    /// any earlier skills.
    /// </summary>
    public virtual void Activate()
    {
        skillSoldiers = new List<string>();
        isClicked = false;
    }
    protected virtual void SetStart()
    {
    }
    #endregion
    #region action
    /// <summary>
    /// Clicks that land on UI are ignored. Otherwise the block under the unit shows its info, old
    /// plates are cleared, and an active unit with isClicked false gets move plates if it may move
    /// and attack plates if it may attack.
    /// </summary>
    protected virtual void OnMouseUp()
    {
        if (EventSystem.current.IsPointerOverGameObject())
            return;
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().GetBlockOnBoard(XBoard, YBoard).GetComponent<MapBlocksInfo>().ShowInfo();
        DestroyController.DestroyMovePlates();
        if (isActive)
        {
            if (!isClicked)
            {
                if (canMove)
                    SetMovePlates();
                if (canAttack)
                    SetAttackPlates();
            }
            else
            {
                isClicked = true;
            }
        }
    }
    protected virtual void SetAttackPlates()
    {
        BoardManager boardManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SpawnController spamController = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();
        // Scans every cell within RAN on both axes: RAN 2 covers a 5x5 block, 24 cells besides the
        // unit's own.
        for (int x = xBoard - RAN; x <= xBoard + RAN; x++)
        {
            for (int y = yBoard - RAN; y <= yBoard + RAN; y++)
            {
                if (boardManager.PositionIsOnBoard(x, y))
                {
                    if (x == xBoard && y == yBoard) continue;
                    // Units of another owner get attack plates, and allies too for a healer;
                    // owners are compared as Transform references.
                    if (boardManager.GetSoldierOnBoard(x, y) != null && (boardManager.GetSoldierOnBoard(x, y).GetComponent<SoldierInfo>().OfPlayer != OfPlayer || CheckSkillSoldier("Healer")))
                    {
                        spamController.SpawnAttackPlates(transform, x, y, boardManager.GetSoldierOnBoard(x, y));
                    }
                }
            }
        }
    }
    protected void SetMovePlates()
    {
        BoardManager boardManager = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SpawnController spamController = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();
        // Same square scan with MOV: MOV 1 checks the 8 neighbouring cells, and PositionIsOnBoard
        // skips those off the board.
        for (int x = xBoard - MOV; x <= xBoard + MOV; x++)
        {
            for (int y = yBoard - MOV; y <= yBoard + MOV; y++)
            {
                if (boardManager.PositionIsOnBoard(x, y))
                {
                    if (x == xBoard && y == yBoard) continue;
                    if (boardManager.GetSoldierOnBoard(x, y) == null)
                    {
                        // && binds tighter than ||, so a cell qualifies if it holds neither
                        // Mountains nor OreMountain, or if the owner has BuffClimbing; the owner
                        // is queried only for a mountain cell.
                        if (boardManager.GetBlockOnBoard(x, y).GetComponent<Mountains>() == false && boardManager.GetBlockOnBoard(x, y).GetComponent<OreMountain>() == false || OfPlayer.GetComponent<PlayerBase>().BuffClimbing)
                        {
                            spamController.SpawnMovePlates(transform, x, y);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Clears the unit's board cell first, and detaches it from its camp and its owner only where
    /// those are set.
    /// </summary>
    public void Die()
    {
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>().SetSoldierEmptyOnBoard(transform);
        if (ofVillage != null)
            ofVillage.GetComponent<Camp>().RemoveSoldierFromVillage(transform);
        if (ofPlayer != null)
            ofPlayer.GetComponent<PlayerBase>().RemoveASoldier(transform);
        AudioContainer.TurnAudio("mKill");
        Destroy(gameObject);
    }
    #endregion
    #region update

    protected void SpawnUI()
    {
        // The badge prefab is made a child so that UpdateUI can find its SoldierUI with
        // GetComponentInChildren.
        Instantiate(uiSoldier, transform.position, transform.rotation).transform.SetParent(transform);
        UpdateUI();
    }
    /// <summary>
    /// Requires the SoldierUI child that SpawnUI creates.
    /// </summary>
    protected void UpdateUI()
    {
        SoldierUI soldierUI = GetComponentInChildren<SoldierUI>();
        soldierUI.UpdateHP(HP);
    }

    #endregion

    #region other
    public void SetActive()
    {
        isActive = true;
        canAttack = true;
        canMove = true;
    }
    public void SetUnActive() { isActive = false; canAttack = false; canMove = false; }
    /// <summary>
    /// Exact, case-sensitive match against the list filled in by Activate.
    /// </summary>
    public bool CheckSkillSoldier(string skill)
    {
        if (skillSoldiers.Contains(skill)) return true;
        return false;
    }
    /// <summary>
    /// HP is lowered before the check, so damage equal to the remaining HP kills: HP 3 and dam 3
    /// give 0 and Die runs. A negative amount raises HP, which CheckHP caps: HP 9, dam -3 and MaxHP
    /// 10 end at 10.
    /// </summary>
    public void GetDamage(int dam)
    {
        HP -= dam;
        UpdateUI();
        CheckHP();
    }
    public void CheckHP()
    {
        if (HP1 > MaxHP1)
        {
            HP1 = MaxHP1;
            UpdateUI();
        }
        if (HP1 <= 0)
        {
            Die();
        }
    }
    /// <summary>
    /// Maps the board cell to world space: x follows xBoard-yBoard and y follows their sum, both
    /// scaled by 0.6. For cell (2,1): x = 4+0.6 = 4.6, y = 4-0.9+0.7 = 3.8, z = 40-1 = 39, so cells
    /// with a larger x+y get a smaller z.
    /// </summary>
    public void SetMapCoordinates()
    {
        float x = xBoard;
        float y = yBoard;
        float mid = 4;
        float z = 0;
        x = mid + (xBoard - yBoard) * 0.6f;
        y = mid - (xBoard + yBoard) * 0.5f * 0.6f + 0.7f - 0f;
        z=40-(xBoard+yBoard-2);
        transform.position = new Vector3(x, y, z);
    }
    /// <summary>
    /// Needs OfPlayer set and carrying a PlayerBase; the four names are the ones TribeGet hands
    /// out.
    /// </summary>
    public void SetSprite()
    {
        // An owner's tribe outside the four names leaves the sprite unchanged.
        string color=OfPlayer.GetComponent<PlayerBase>().NameTribe;
        switch (color)
        {
            case "White_Wolf":
                GetComponent<SpriteRenderer>().sprite = WW;
                break;
            case "Ecru_Eagle":
                GetComponent<SpriteRenderer>().sprite = EE;
                break;
            case "Golden_Goat":
                GetComponent<SpriteRenderer>().sprite = GG;
                break;
            case "Black_Bear":
                GetComponent<SpriteRenderer>().sprite = BB;
                break;
        }
    }
    #endregion
    #endregion
}
