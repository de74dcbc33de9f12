/*
 * Plays out one attack chosen by clicking a plate placed on a target. The AttackTo coroutine
 * animates an arrow for archers, or a lunge out and back for other soldiers, then heals, converts
 * or damages the target. Afterwards it ends the attacker's turn or, with the Escape skill, offers
 * it new move plates. The class reuses OfSoldier, MatrixX, MatrixY and timeT from Movement, and
 * Target must be set before the click. DamageAttack may call Counter, which hits the attacker
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Hanlde attact behavior

public class Attackment : Movement
{
    [SerializeField]
    private GameObject arrow;
    private Transform target;

    public Transform Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
        }
    }

    /// <summary>
    /// Overrides Movement's click so that this plate attacks instead of moving.
    /// </summary>
    public override void OnMouseUp()
    {
        StartCoroutine("AttackTo");
    }

    IEnumerator AttackTo()
    {
        SoldierInfo attacker = OfSoldier.GetComponent<SoldierInfo>();
        SoldierInfo defender = target.GetComponent<SoldierInfo>();
        List<string> lstSkill = attacker.SkillSoldiers;

        float startTime = Time.time;
        Vector3 oldPos = transform.position;
        Vector3 newPos = target.position;

        // Archers stay in place and send an arrow prefab to the target in timeT/2. Other soldiers
        // move to the target in timeT/2 and back in another timeT/2, so with timeT 0.2 the arrow
        // takes 0.1 s and the lunge 0.2 s. The Lerp factor s*2/timeT reaches 1 as s reaches
        // timeT/2.
        if (attacker.TypeSoldier == "Archer")
        {
            GameObject arr = Instantiate(arrow, oldPos, Quaternion.identity);
            while (Time.time - startTime < timeT/2)
            {
                float s = Time.time - startTime;
                arr.transform.position = Vector3.Lerp(oldPos, newPos, s * 2 / timeT);
                yield return null;
            }
            Destroy(arr);
        }
        else
        {
            while (Time.time - startTime < timeT / 2)
            {
                float s = Time.time - startTime;
                transform.position = Vector3.Lerp(oldPos, newPos, s * 2 / timeT);
                yield return null;
            }

            startTime = Time.time;
            while (Time.time - startTime < timeT / 2)
            {
                float s = Time.time - startTime;
                transform.position = Vector3.Lerp(newPos, oldPos, s * 2 / timeT);
                yield return null;

            }
        }

        // Healer works only on allies and Convert only on enemies; in every other case, such as a
        // Healer targeting an enemy without Convert, the attack deals damage.
        if (lstSkill.Contains("Healer") && defender.OfPlayer == attacker.OfPlayer)
        {
            HealAttack();
            AudioContainer.TurnAudio("mHeal");
        }
        else
        if (lstSkill.Contains("Convert") && defender.OfPlayer != attacker.OfPlayer)
        {
            ConvertAttack();
            AudioContainer.TurnAudio("mConvert");
        }
        else
        {
            DamageAttack();
            AudioContainer.TurnAudio("mAttack");
        }

        attacker.CanAttack = false;
        DestroyController.DestroyMovePlates();
        GameObject.FindGameObjectWithTag("Canvas").GetComponentInChildren<Bottom>().Hide();
        
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SpawnController spawnController = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>();

        // Escape lets the attacker move again. Every empty on-board cell within MOV1 on both axes,
        // except this plate's own cell, gets a move plate; mountain and ore cells count only when
        // the player has BuffClimbing. If no cell qualifies, the turn ends as it does without
        // Escape.
        if (lstSkill.Contains("Escape") && attacker != null)
        {
            int count = 0;
            attacker.CanMove = true;
            for (int i = attacker.XBoard - attacker.MOV1; i <= attacker.XBoard + attacker.MOV1; i++)
                for (int j = attacker.YBoard - attacker.MOV1; j <= attacker.YBoard + attacker.MOV1; j++)
                    if (board.PositionIsOnBoard(i, j) && !(i == MatrixX && j == MatrixY) && board.GetSoldierOnBoard(i, j) == null &&
                       (!board.GetBlockOnBoard(i, j).GetComponent<Mountains>() && !board.GetBlockOnBoard(i, j).GetComponent<OreMountain>() || OfSoldier.GetComponent<SoldierInfo>().OfPlayer.GetComponent<PlayerBase>().BuffClimbing))
                    {
                        spawnController.SpawnMovePlates(OfSoldier, i, j);
                        count++;
                    }

            if (count == 0)
            {
                attacker.SetUnActive();
            }
        }
        else
        {
            attacker.SetUnActive();
        }
        
        yield return null;
    }



    /// <summary>
    /// Damage is ATK*5*(attacker HP fraction)*(1 - DEF*(defender HP fraction)*10/50), truncated to
    /// an int. Example: ATK 2 and DEF 1, both soldiers at full HP, gives 2*5*1*0.8 = 8; if the
    /// defender stands on a mountain, DEF becomes 1.5 and the damage becomes 7.
    /// </summary>
    private void DamageAttack()
    {
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SoldierInfo attacker = OfSoldier.GetComponent<SoldierInfo>();
        SoldierInfo defender = target.GetComponent<SoldierInfo>();

        float ATK = attacker.ATK1;
        float DEF;
        float point;

        float hpAttack = (float)attacker.HP1 / attacker.MaxHP1;
        DEF = defender.DEF1;
        float hpDefense = (float)defender.HP1 / defender.MaxHP1;

        // Both ATK bonuses depend on the attacker's own tile: Forest or FMeat adds +1 under
        // BuffAssault, and Mountains or OreMountain adds +1 under BuffHighSight.
        if (board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<FMeat>() || board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<Forest>())
        {
            if(attacker.OfPlayer.GetComponent<PlayerBase>().BuffAssault == true)
            {
                ATK += 1;
            }
        }

        if (board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<Mountains>() || board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<OreMountain>())
        {
            if (attacker.OfPlayer.GetComponent<PlayerBase>().BuffHighSight == true)
            {
                ATK += 1;
            }
        }

        // The defender's tile adds its BuffDEF, for example 0.5 on Mountains or OreMountain.
        DEF += board.GetBlockOnBoard(defender.XBoard, defender.YBoard).GetComponent<MapBlocksInfo>().BuffDEF;
        point = ATK * 5 * hpAttack * (1 - DEF * hpDefense * 10 / 50);

        defender.GetDamage((int)point);
        // Priests never counter. The range test uses the larger of the two axis distances, so a
        // diagonal neighbour is at distance 1.
        if (target.transform != null && defender.TypeSoldier != "Priest")
        {
            if (Mathf.Max(Mathf.Abs(attacker.XBoard - defender.XBoard), Mathf.Abs(attacker.YBoard - defender.YBoard)) <= defender.RAN1)
            {
                Counter();
            }
        }

        //if attacker kills the target, move onto its position at once, before this plate is destroyed
        if (OfSoldier != null && OfSoldier.GetComponent<SoldierInfo>().CheckSkillSoldier("Control") && target == null)
        {
            board.SetSoldierEmptyOnBoard(OfSoldier);
            attacker.XBoard = MatrixX;
            attacker.YBoard = MatrixY;
            attacker.SetMapCoordinates();
            board.SetSoldierOnBoard(OfSoldier);
        }
    }

    /// <summary>
    /// Passes -5 to GetDamage, the same call that DamageAttack uses with a positive amount.
    /// </summary>
    private void HealAttack()
    {
        target.GetComponent<SoldierInfo>().GetDamage(-5);
    }

    /// <summary>
    /// The converted unit leaves its village and its old owner and joins the converter's player.
    /// </summary>
    private void ConvertAttack()
    {
        SoldierInfo sold = target.GetComponent<SoldierInfo>();
        // Only a unit tied to a village is removed from that Camp before the link is cleared.
        if (sold.OfVillage != null)
            sold.OfVillage.GetComponent<Camp>().RemoveSoldierFromVillage(target);
        sold.OfVillage = null;
        sold.OfPlayer.GetComponent<PlayerBase>().RemoveASoldier(target);
        OfSoldier.GetComponent<SoldierInfo>().OfPlayer.GetComponent<PlayerBase>().AddNewSoldier(target);
    }

    /// <summary>
    /// The counter uses the defender's COU and its HP after the hit it just took: COU*(defender HP
    /// fraction)*5*(1 - attacker DEF*(attacker HP fraction)*10/50). Example: COU 2, defender at
    /// half HP, attacker with DEF 1 at full HP gives 2*0.5*5*0.8 = 4.
    /// </summary>
    private void Counter()
    {
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        SoldierInfo attacker = OfSoldier.GetComponent<SoldierInfo>();
        SoldierInfo defender = target.GetComponent<SoldierInfo>();

        float COU;
        float DEF;
        float point;
        float hpProduct = (float)defender.HP1 / defender.MaxHP1;
        DEF = attacker.DEF1;
        float hpDefense = (float)attacker.HP1 / attacker.MaxHP1;
        COU = defender.COU1;
        Debug.Log(defender.HP1 + " " + hpProduct + " " + hpDefense);
        point = COU * hpProduct * 5 * (1 - DEF * hpDefense * 10 / 50);
        AudioContainer.TurnAudio("mAttack");
        Debug.LogWarning(point);
        attacker.GetDamage((int)point);
    }
}
