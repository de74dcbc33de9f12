/*
 * Plays a computer opponent's whole turn as a chain of Unity coroutines, each step yielding on the
 * next so that every animation and pause ends before the following action starts. AIPlaying is the
 * entry point. It hides a UI element and runs each soldier's decisions through CheckSoldier. It
 * may then buy one skill and train soldiers when gold clears a reserve, upgrades the tiles around
 * each owned village, and finally restores the UI and calls NextTurn. Each soldier stage reads and
 * writes the shared BoardManager, which OnStart caches and which must be set before AIPlaying
 * runs. The ACTIONS region holds the animated moves, attacks, counters, conversions and heals that
 * the decision code yields on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A PlayerBase driven by these coroutines instead of input; OnStart marks it as not a player.
/// </summary>
public class Bot : PlayerBase
{
    /// <summary>
    /// Duration in seconds of one move lerp; attack and counter lunges spend half of it going out
    /// and half coming back, so at 0.2 each leg takes 0.1 s.
    /// </summary>
    float timeT = 0.2f;
    /// <summary>
    /// Prefab cloned only for Archer attacks; it flies to the defender and is destroyed when it
    /// lands.
    /// </summary>
    [SerializeField] GameObject arrow;
    /// <summary>
    /// Cached in OnStart; every tile and soldier lookup in the AI and action code goes through it.
    /// </summary>
    BoardManager board;

    public override void OnStart()
    {
        base.OnStart();
        IsPlayer = false;
        // Takes the first object tagged "Manager" and searches its children for the BoardManager.
        board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
    }

    #region THINKING
    public IEnumerator AIPlaying()
    {
        // A turn given while a match is built or loaded waits a frame, until the board and UI are
        // set up.
        yield return null;
        // Paired with ShowNT near the end; ShowNT runs only once every yielded step of the turn
        // has finished.
        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().HideNT();
        // This same list object is later passed to AITrainSoldier, which reverses it in place, so
        // after a training round the upgrade loop below visits villages in reversed order.
        List<Transform> lstVillsOwner = VillOfPlayer;
        yield return CheckSoldier();

        yield return AILearnSkill();

        // Training needs gold strictly above 1.5 × villages, truncated: with 3 villages the bound
        // is (int)4.5 = 4, so 5 gold trains and 4 does not.
        if (Gold > (int)(numOfVillage * 1.5f))
        {
            List<string> lstSold = new List<string>(GetComponent<SoldierCanTrain>().GetSoldierCanTrain());
            yield return AITrainSoldier(lstSold,lstVillsOwner);
        }

        // Every owned village gets its 3x3 block of tiles processed, with a 0.5 s pause per tile.
        foreach (Transform v in lstVillsOwner)
        {
            yield return AIUpgradeLand(v);
        }

        GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIController>().ShowNT();
        // Reached only after all the yields above, so the turn passes once every animation is
        // done.
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().NextTurn();
    }

    /// <summary>
    /// Walks the soldier list by index and skips destroyed entries. Each of the four stages runs
    /// only while the soldier is still active, and every stage that acts calls SetUnActive. A
    /// soldier therefore takes at most one of these: conquer, attack or priest action, a move
    /// toward a camp, or a move toward an enemy.
    /// </summary>
    IEnumerator CheckSoldier() //Check for each solds what they will do
    {
        List<Transform> soldAI = SoldOfPlayer;
        for (int i = 0; i < soldAI.Count; i ++)
        {
            if (soldAI[i] != null)
            {
                SoldierInfo sold = soldAI[i].GetComponent<SoldierInfo>();
                // The tile under the soldier, found from the soldier's own board coordinates.
                MapBlocksInfo block = board.GetBlockOnBoard(sold.XBoard, sold.YBoard).GetComponent<MapBlocksInfo>();

                // Conquest happens only when the soldier stands on a Camp that is ownerless or
                // owned by another player.
                if (sold.IsActive && block.GetComponent<Camp>() && sold != null)
                {
                    if (block.GetComponent<Camp>().OfPlayer == null || block.GetComponent<Camp>().OfPlayer != sold.OfPlayer)
                    {
                        AIConquer(soldAI[i], block.transform);
                        yield return WaitTime(1f);
                    }
                }

                if (sold.IsActive && sold != null)
                {
                    if (sold.TypeSoldier == "Priest")
                        yield return AICheckForPriest(soldAI[i]); //Check for each Soldiers if there are close enough to attack, if there are, they will attack the weakest
                    else
                        yield return AICheckEnemyAndAttack(soldAI[i]);
                }

                if (sold.IsActive && sold != null)
                    yield return AICheckVillageToArrive(soldAI[i]); //Chooes the closest neutral in sight
                if (sold.IsActive && sold != null)
                    yield return AICheckEnemyToArrive(soldAI[i]); //But if there aren't any, chooses the closest enemy to defeat
            }
        }
    }

    /// <summary>
    /// Order matters: the soldier leaves its old village first, then the camp's garrison is
    /// emptied, then ownership changes, and last the soldier is attached to the camp. A camp whose
    /// TypeBlock is not "camp_block" is treated as a village already owned by someone and taken
    /// from that owner. A "camp_block" is given to the soldier's player and turned into a village.
    /// </summary>
    void AIConquer(Transform solds, Transform vills) //Conquer
    {
        Debug.LogWarning("1.5");
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        Camp vill = vills.GetComponent<Camp>();
        AudioContainer.TurnAudio("mVillage");

        if (sold.OfVillage != null) //Remove the soldier from its old village
            sold.OfVillage.GetComponent<Camp>().RemoveSoldierFromVillage(sold.transform);

        // Loops over a copy, since RemoveSoldierFromVillage removes from the village's list.
        foreach (Transform s in vill.SoldiersOfVillage.ToArray())//Remove the village's soldiers from it
        {
            if (s != null)
            {
                // Evicted soldiers keep their owner but are left with no home village.
                s.GetComponent<SoldierInfo>().OfVillage = null;
                vill.RemoveSoldierFromVillage(s);
            }
        }

        if (vill.TypeBlock != "camp_block") // Move the village from its owner to the soldier's player
        {
            vill.OfPlayer.GetComponent<PlayerBase>().RemoveAVillage(vill.transform);
            sold.OfPlayer.GetComponent<PlayerBase>().AddNewVillage(vill.transform);
            vill.SetSprite(); // Show the new owner's sprite and income
            // The top bar is refreshed because ownership of a village changed.
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasTop").GetComponent<TopUI>().SetText();
        }
        else
        {
            sold.OfPlayer.GetComponent<PlayerBase>().AddNewVillage(vill.transform);
            vill.ChangeToVillage(); // change Camp to a Village
        }

        sold.OfVillage = vill.transform; //create new info
        vill.AddSoldierToVillage(sold.transform);
        // Claims the surrounding land, then SetUnActive ends this soldier's turn, so CheckSoldier
        // skips its remaining stages.
        vill.ClaimLand();
        sold.SetUnActive();
        ShowNotice(NamePlayer + " conquered " + vill.NameVillage); //Change a village to player's village, add a village to player's list
    }

    /// <summary>
    /// Every free tile within MOV1 on both axes is tried as a standing spot, and from each one
    /// every soldier within RAN1 on both axes that belongs to another player is listed. For
    /// example, MOV1 = 1 and RAN1 = 1 give 9 standing tiles, each checking 9 target tiles. Each
    /// enemy is listed once, with the first standing tile found for it in the scan order (x
    /// ascending, then y).
    /// </summary>
    IEnumerator AICheckEnemyAndAttack(Transform solds) //Solds chose an enemy to attack
    {
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        List<(int, int, Transform)> lstEnemies = new List<(int, int, Transform)>();

        for (int i = sold.XBoard - sold.MOV1; i <= sold.XBoard + sold.MOV1; i++)
        {
            for (int j = sold.YBoard - sold.MOV1; j <= sold.YBoard + sold.MOV1; j++)
            {
                if (board.PositionIsOnBoard(i,j) && board.GetSoldierOnBoard(i,j) == null) //If solds can move to position i,j
                {
                    // Without BuffClimbing, mountain and ore-mountain tiles are never used as
                    // standing spots.
                    if (!BuffClimbing)
                        if (board.GetBlockOnBoard(i,j).GetComponent<Mountains>() || board.GetBlockOnBoard(i,j).GetComponent<OreMountain>())
                            continue;
                    for (int x = i - sold.RAN1; x <= i + sold.RAN1; x++)
                    {
                        for (int y = j - sold.RAN1; y <= j + sold.RAN1; y++)
                        {
                            // The Exists check keeps only the first standing tile found for each
                            // enemy.
                            if (board.PositionIsOnBoard(x, y) && board.GetSoldierOnBoard(x, y) != null && board.GetSoldierOnBoard(x, y).GetComponent<SoldierInfo>().OfPlayer != this.transform && !lstEnemies.Exists(enemy => enemy.Item3 == board.GetSoldierOnBoard(x,y))) //If there is an enemy not listed yet
                            {
                                lstEnemies.Add((i, j, board.GetSoldierOnBoard(x, y))); //Add enemies onto list
                            }
                        }
                    }
                }
            }
        }

        if (lstEnemies.Count > 0)
        {
            // TestDamage returns 1000 for a kill on a Camp, 100 for any other kill and the plain
            // damage otherwise, so kills win and a kill on a camp wins over everything.
            Transform bestEnemy = null; //Found the weakest enemies
            (int, int) newPos = (sold.XBoard, sold.YBoard);
            int biggestDamage = 0;
            foreach((int, int, Transform) i in lstEnemies)
            {
                // The >= lets ties go to the later enemy in the list. Predicted damage turns
                // negative once the defender's DEF × HP ratio exceeds 5, for example DEF 6 at full
                // HP. If every candidate scores below zero, bestEnemy stays null and the soldier
                // neither moves nor attacks here.
                if (TestDamage(solds, i.Item3) >= biggestDamage)
                {
                    biggestDamage = TestDamage(solds, i.Item3);
                    bestEnemy = i.Item3;
                    newPos = (i.Item1, i.Item2);
                }
            }
            if (bestEnemy != null)
            {
                (int, int) oldPos = (sold.XBoard, sold.YBoard);
                yield return Move(solds, newPos); //Move and attack it,
                yield return Attack(solds, bestEnemy);
                // A soldier destroyed by a counter compares equal to null under Unity's overloaded
                // ==, so these checks keep a dead soldier from moving or being deactivated.
                if (sold != null && sold.CheckSkillSoldier("Escape"))
                {
                    yield return Move(solds, oldPos);
                }
                if (sold != null)
                    sold.SetUnActive();
            }
        }
        yield return null;
    }

    /// <summary>
    /// A priest never moves here; it looks only at the 3x3 block around itself. Converting an enemy
    /// comes before healing an ally. An enemy standing on a Camp is chosen at once; otherwise the
    /// enemy with the most HP is chosen, with ties going to the later one.
    /// </summary>
    IEnumerator AICheckForPriest(Transform solds)
    {
        Debug.LogWarning("1..6");
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        List<SoldierInfo> enemies = new List<SoldierInfo>();
        List<SoldierInfo> allies = new List<SoldierInfo>();
        for (int i = sold.XBoard - 1; i <= sold.XBoard + 1; i++)
        {
            for (int j = sold.YBoard - 1; j <= sold.YBoard + 1; j++)
            {
                if (board.PositionIsOnBoard(i,j) && board.GetSoldierOnBoard(i,j) != null)
                {
                    if (board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>().OfPlayer != sold.OfPlayer)
                    {
                        if (!enemies.Contains(board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>()))
                            enemies.Add(board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>());
                    }
                    else if (board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>().OfPlayer == sold.OfPlayer)
                    {
                        if (!allies.Contains(board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>()))
                            allies.Add(board.GetSoldierOnBoard(i,j).GetComponent<SoldierInfo>());
                    }
                }
            }
        }

        if (enemies.Count > 0)
        {
            SoldierInfo theBest = null;
            int biggestDamage = 0;
            foreach (SoldierInfo i in enemies)
            {
                if (board.GetBlockOnBoard(i.XBoard,i.YBoard).GetComponent<Camp>())
                {
                    theBest = i; //Conquer a Camp
                    break;
                }
                else if (i.HP1 >= biggestDamage)
                {
                    biggestDamage = i.HP1; //Convert the strongest soldier
                    theBest = i;
                }
            }
            AudioContainer.TurnAudio("mConvert");
            yield return Convert(theBest);
            sold.SetUnActive();
        }
        else if (allies.Count > 0)
        {
            SoldierInfo theWeakest = null;
            int miss = 0;
            foreach (SoldierInfo a in allies)
            {
                // The strict > with miss starting at 0 means allies at full HP are never picked;
                // if all are full, no heal happens and the priest stays active for the movement
                // stages.
                if (a.MaxHP1 - a.HP1 > miss) //Or heal the ally missing the most HP
                {
                    theWeakest = a;
                    miss = a.MaxHP1 - a.HP1;
                }
            }
            if (theWeakest != null)
            {
                yield return Heal(theWeakest);
                sold.SetUnActive();
            }
        }
    }

    /// <summary>
    /// Looks MOV1 + 3 tiles out on each axis for the nearest Camp not owned by this bot, measured
    /// by straight-line distance, with ties going to the later tile scanned. It then picks a
    /// reachable free tile whose distance to that camp is no more than the soldier's current
    /// distance. Example: a soldier at (5,5) with MOV1 = 1 and a camp at (8,5) gives a distance of
    /// 3; candidate (6,5) scores 2 and (6,4) scores about 2.24, so it moves to (6,5).
    /// </summary>
    IEnumerator AICheckVillageToArrive(Transform solds)
    {
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        Camp nearestVillage = null;
        float smallestDistance = 1000;
        (int, int) posToArrive = (sold.XBoard, sold.YBoard);

        for (int i = sold.XBoard - sold.MOV1 - 3; i <= sold.XBoard + sold.MOV1 + 3; i++)
        {
            for (int j = sold.YBoard - sold.MOV1 - 3; j <= sold.YBoard + sold.MOV1 + 3; j++)
            {
                if (board.PositionIsOnBoard(i, j))
                {
                    if (board.GetBlockOnBoard(i, j).GetComponent<Camp>()) //Find the closest Camp
                    {
                        Camp temp = board.GetBlockOnBoard(i, j).GetComponent<Camp>();
                        // Compares against this bot's transform, so neutral camps and camps of
                        // every other player both count.
                        if (temp.OfPlayer == null || temp.OfPlayer != this.transform)
                        {
                            if (smallestDistance >= Mathf.Sqrt(Math.Abs(temp.XBoard - sold.XBoard) * Math.Abs(temp.XBoard - sold.XBoard) + Math.Abs(temp.YBoard - sold.YBoard) * Math.Abs(temp.YBoard - sold.YBoard)))
                            {
                                nearestVillage = temp;
                                smallestDistance = Mathf.Sqrt(Math.Abs(temp.XBoard - sold.XBoard) * Math.Abs(temp.XBoard - sold.XBoard) + Math.Abs(temp.YBoard - sold.YBoard) * Math.Abs(temp.YBoard - sold.YBoard));
                            }
                        }
                    }
                }
            }
        }

        if (nearestVillage != null)
        {
            for (int i = sold.XBoard - sold.MOV1; i <= sold.XBoard + sold.MOV1; i++)
            {
                for (int j = sold.YBoard - sold.MOV1; j <= sold.YBoard + sold.MOV1; j++)
                {
                    if (board.PositionIsOnBoard(i, j) && board.GetSoldierOnBoard(i, j) == null)
                    {
                        if (!BuffClimbing)
                            if (board.GetBlockOnBoard(i, j).GetComponent<Mountains>() || board.GetBlockOnBoard(i, j).GetComponent<OreMountain>())
                                continue;
                        // smallestDistance still holds the soldier-to-camp distance here, so only
                        // tiles at least as close as the current spot qualify, and ties go to the
                        // later tile scanned.
                        if (Mathf.Sqrt(Math.Abs(nearestVillage.XBoard - i) * Math.Abs(nearestVillage.XBoard - i) + Math.Abs(nearestVillage.YBoard - j) * Math.Abs(nearestVillage.YBoard - j)) <= smallestDistance)
                        {
                            smallestDistance = Mathf.Sqrt(Math.Abs(nearestVillage.XBoard - i) * Math.Abs(nearestVillage.XBoard - i) + Math.Abs(nearestVillage.YBoard - j) * Math.Abs(nearestVillage.YBoard - j));
                            posToArrive = (i, j); //Find the closest pos of solds to move to that camp
                        }
                    }
                }
            }
        }


        (int, int) currentPos = (sold.XBoard, sold.YBoard);
        // If no tile qualified, posToArrive is still the start tile, the soldier stays active and
        // CheckSoldier goes on to AICheckEnemyToArrive.
        if (posToArrive != currentPos)
        {
            if (nearestVillage != null)
            {
                yield return Move(solds, posToArrive); //Move there
                sold.SetUnActive();
            }
        }
        yield return null;
    }

    /// <summary>
    /// Searches every camp on the board, not just those in sight, for one not owned by this bot. A
    /// camp is accepted when its straight-line distance is no more than the stored value, and the
    /// stored value then becomes the larger of the two axis distances. The soldier then moves to
    /// the free tile in reach that minimizes that axis distance.
    /// </summary>
    IEnumerator AICheckEnemyToArrive(Transform solds)
    {
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        List<Camp> lstVills = board.LstVills;
        Camp nearestEnemy = null;
        int smallestDistance = 1000;
        (int, int) posToArrive = (sold.XBoard, sold.YBoard);
        foreach (Camp v in lstVills)
        {
            if (v.OfPlayer != transform && smallestDistance >= Mathf.Sqrt(Math.Abs(v.XBoard - sold.XBoard) * Math.Abs(v.XBoard - sold.XBoard) + Math.Abs(v.YBoard - sold.YBoard) * Math.Abs(v.YBoard - sold.YBoard)))
            {
                nearestEnemy = v;
                smallestDistance = Mathf.Max(Math.Abs(v.XBoard - sold.XBoard), Math.Abs(v.YBoard - sold.YBoard));
            }
        }

        for (int i = sold.XBoard - sold.MOV1; i <= sold.XBoard + sold.MOV1; i++)
        {
            for (int j = sold.YBoard - sold.MOV1; j <= sold.YBoard + sold.MOV1; j++)
            {
                if (board.PositionIsOnBoard(i, j) && board.GetSoldierOnBoard(i, j) == null)
                {
                    if (!BuffClimbing)
                        if (board.GetBlockOnBoard(i, j).GetComponent<Mountains>() || board.GetBlockOnBoard(i, j).GetComponent<OreMountain>())
                            continue;
                    // Keeps the free tile closest to the enemy, by the larger axis distance that
                    // smallestDistance holds.
                    if (nearestEnemy != null && Mathf.Max(Math.Abs(nearestEnemy.XBoard - i), Math.Abs(nearestEnemy.YBoard - j)) <= smallestDistance)
                    {
                        smallestDistance = Mathf.Max(Math.Abs(nearestEnemy.XBoard - i), Math.Abs(nearestEnemy.YBoard - j));
                        posToArrive = (i, j);
                    }
                }
            }
        }
        (int, int) currentPos = (sold.XBoard, sold.YBoard);
        // With no target, or no better tile, the fallback below moves the soldier to the first
        // free, climbable tile in scan order (lowest x, then lowest y); if there is none, the
        // soldier stays active.
        if (posToArrive != currentPos && nearestEnemy != null)
        {
            yield return Move(solds, posToArrive);
            sold.SetUnActive();
        }
        else
        {
            bool moved = false;
            for (int i = sold.XBoard - sold.MOV1; i <= sold.XBoard + sold.MOV1 && !moved; i++)
            {
                for (int j = sold.YBoard - sold.MOV1; j <= sold.YBoard + sold.MOV1 && !moved; j++)
                {
                    if (board.PositionIsOnBoard(i, j) && board.GetSoldierOnBoard(i, j) == null)
                    {
                        if (!BuffClimbing)
                            if (board.GetBlockOnBoard(i, j).GetComponent<Mountains>() || board.GetBlockOnBoard(i, j).GetComponent<OreMountain>())
                                continue;
                        yield return Move(solds, (i, j));
                        sold.SetUnActive();
                        // Setting moved ends both loops through their !moved conditions, so only
                        // one fallback move is made.
                        moved = true;
                    }
                }
            }
        }
        yield return null;
    }

    IEnumerator AITrainSoldier(List<string> lstSoldiers, List<Transform> lstVills)
    {
        // The same reserve as in AIPlaying, here read through NumOfVillage: with 4 villages, 6
        // gold is always kept back.
        int goldSave = (int)(NumOfVillage * 1.5);
        lstVills.Reverse();

        // The extra copies weight the random pick: a Swordman is four times as likely as a Priest
        // or Rider, and an Archer three times. The caller hands over a copy of the trainable list.
        if (lstSoldiers.Contains("Swordman"))
        {
            // With all four types trainable, the list holds 4 Swordman, 3 Archer, 2 Priest and 2
            // Rider entries, 11 in all, so RanSold gives a Swordman with chance 4/11.
            lstSoldiers.Add("Swordman");
            lstSoldiers.Add("Swordman");
            lstSoldiers.Add("Swordman");
        }
        if (lstSoldiers.Contains("Archer"))
        {
            lstSoldiers.Add("Archer");
            lstSoldiers.Add("Archer");
        }
        if (lstSoldiers.Contains("Priest"))
            lstSoldiers.Add("Priest");
        if (lstSoldiers.Contains("Rider"))
            lstSoldiers.Add("Rider");
        foreach (Transform v in lstVills)
        {
            // Falling below the reserve or hitting overpopulation does not end the loop; the
            // village is skipped after a one-frame wait and the next village is still checked.
            if (Gold < goldSave|| v.GetComponent<Camp>().IsOverPopulation())
                yield return null;
            else
            {
                // A village whose spawn tile is occupied is skipped, so each village spawns at
                // most one soldier per call.
                if (board.GetSoldierOnBoard(v.GetComponent<Camp>().XBoard, v.GetComponent<Camp>().YBoard)) //Is there a soldier on the spawn point?
                    continue;
                string solds = RanSold(lstSoldiers); //Spawn a random soldier
                // If the random pick costs more than the gold left, nothing spawns for this
                // village; gold drops after each spawn, so later villages see less.
                if (Gold >= SoldierContainer.GetPrice(solds))
                {
                    SpawnSold(v, solds);
                    ChangeGold(-SoldierContainer.GetPrice(solds));
                }
            }
        }
    }

    /// <summary>
    /// Collects skills not yet learned whose prerequisite is learned or empty and that are
    /// affordable at the price plus 2 per village beyond the first; a price of 5 with 3 villages
    /// costs 9. At most one skill is bought per turn.
    /// </summary>
    IEnumerator AILearnSkill()
    {
        List<(string SkillName, int SkillPrice, string PrerequisiteSkill)> lstNottake = new List<(string SkillName, int SkillPrice, string PrerequisiteSkill)>();
        foreach ((string SkillName, int SkillPrice, string PrerequisiteSkill) i in SkillsContainer.LstSkills)
        {
            if (GetComponent<Skills>().CheckSkill(i.SkillName))
                continue;
            else
            {
                if (GetComponent<Skills>().CheckSkill(i.PrerequisiteSkill) || i.PrerequisiteSkill == "")
                    if (Gold >= i.SkillPrice + (numOfVillage - 1 )*2 && !lstNottake.Contains(i))
                        lstNottake.Add(i);
            }
        }

        if (lstNottake.Count > 0)
        {
            (string SkillName, int SkillPrice, string PrerequisiteSkill) skill = lstNottake[UnityEngine.Random.Range(0, lstNottake.Count)];
            // The integer Random.Range excludes its upper bound, so it returns 2 or 3 and a skill
            // is bought half the time.
            if (UnityEngine.Random.Range(2, 4) == 2)
            {
                ChangeGold(-(skill.SkillPrice + (numOfVillage - 1) * 2));
                GetComponent<Skills>().AddSkill(skill.SkillName);
            }
        }

        yield return null;
    }

    IEnumerator AIUpgradeLand(Transform vills)
    {
        Camp vill = vills.GetComponent<Camp>();
        for (int i = vill.XBoard - 1; i <= vill.XBoard + 1; i++)
        {
            for (int j = vill.YBoard - 1; j <= vill.YBoard + 1; j++)
            {
                // The 3x3 tiles around the village are passed without a board bounds check.
                yield return UpgradeLand(board.GetBlockOnBoard(i, j));
                // The sound plays for every tile, whether or not UpgradeLand changed it.
                AudioContainer.TurnAudio("mVillage");
            }
        }
        yield return null;
    }
    #endregion

    #region ACTIONS

    /// <summary>
    /// Matches the tile type with a learned skill and a minimum gold amount, then calls that tile
    /// component's ActionSkillOnBlock. No gold is deducted in this method. The 0.5 s wait runs even
    /// when no branch matched.
    /// </summary>
    IEnumerator UpgradeLand(Transform lands)
    {
        MapBlocksInfo block = lands.GetComponent<MapBlocksInfo>();
        AudioContainer.TurnAudio("mClickMap");
        Skills skill = GetComponent<Skills>();
        if (block.TypeBlock == "berry_block" && skill.CheckSkill("Foraging") && Gold >= 2)
        {
            block.GetComponent<Berry>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "soil_block" && skill.CheckSkill("Farming") && Gold >= 5)
        {
            block.GetComponent<Berry>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "fmeat_block" && skill.CheckSkill("Hunting") && Gold >= 2)
        {
            block.GetComponent<FMeat>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "dmeat_block" && skill.CheckSkill("Hunting") && Gold >= 2)
        {
            block.GetComponent<DMeat>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "ore_block" && skill.CheckSkill("Mining") && Gold >= 7)
        {
            block.GetComponent<OreMountain>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "stump_block" && skill.CheckSkill("Planting") && Gold >= 4)
        {
            block.GetComponent<Forest>().ActionSkillOnBlock();
        }
        else if (block.TypeBlock == "dirt_block" && skill.CheckSkill("Sawmill") && Gold >= 8 && !block.OfVillage.GetComponent<Camp>().BuildSawmill)
        {
            block.GetComponent<Dirt>().ActionSkillOnBlock();
        }
        yield return WaitTime(0.5f);
    }

    /// <summary>
    /// Predicts the result of Attack without animating it or applying it, using the same terrain
    /// bonuses and formula. Damage = ATK × 5 × HPratio × (1 − DEF × defenderHPratio / 5). Example:
    /// ATK 2 at full HP against DEF 1 at full HP on a tile with no BuffDEF gives 2 × 5 × 1 × 0.8 =
    /// 8.
    /// </summary>
    int TestDamage(Transform a, Transform b)
    {
        SoldierInfo aSold = a.GetComponent<SoldierInfo>();
        SoldierInfo bSold = b.GetComponent<SoldierInfo>();

        float xATK = aSold.ATK1;
        float p1 = (float)aSold.HP1 / aSold.MaxHP1;
        float yDEF = bSold.DEF1;
        float p2 = (float)bSold.HP1 / bSold.MaxHP1;

        if (board.GetBlockOnBoard(aSold.XBoard, aSold.YBoard).GetComponent<FMeat>() || board.GetBlockOnBoard(aSold.XBoard, aSold.YBoard).GetComponent<Forest>())
        {
            if (aSold.OfPlayer.GetComponent<PlayerBase>().BuffAssault)
                xATK += 1;
        }
        if (board.GetBlockOnBoard(aSold.XBoard, aSold.YBoard).GetComponent<Mountains>() || board.GetBlockOnBoard(aSold.XBoard, aSold.YBoard).GetComponent<OreMountain>())
        {
            if (aSold.OfPlayer.GetComponent<PlayerBase>().BuffHighSight)
                xATK += 1;
        }

        // The defender's tile adds its BuffDEF to DEF before the formula uses it.
        yDEF += board.GetBlockOnBoard(bSold.XBoard, bSold.YBoard).GetComponent<MapBlocksInfo>().BuffDEF;

        float damage = xATK * 5 * p1 * (1 - yDEF * p2 * 10 / 50);

        // The cast truncates, so 7.9 counts as 7. A predicted kill scores 100, or 1000 if the
        // defender stands on a Camp.
        if ((int)damage >= bSold.HP1)
        {
            if (board.GetBlockOnBoard(bSold.XBoard, bSold.YBoard).GetComponent<Camp>())
                return 1000;
            else
                return 100;
        }
        else
        {
            return (int)damage;
        }
    }
    
    /// <summary>
    /// Frees the old tile on the board before animating and registers the new tile only after the
    /// lerp, so during the move the soldier is on neither tile. A move to the current tile plays
    /// the sound and returns at once, with no pause and CanMove unchanged.
    /// </summary>
    IEnumerator Move(Transform solds, (int x, int y) pos) //solds will move to pos destination
    {
        AudioContainer.TurnAudio("mMove");
        SoldierInfo sold = solds.GetComponent<SoldierInfo>();
        if ((pos.x == sold.XBoard && pos.y == sold.YBoard))
            yield break;
        board.SetSoldierEmptyOnBoard(sold.transform);
        float startTime = Time.time;
        Vector3 oldPos = solds.position;
        Vector3 newPos = board.GetCoordinate(pos.x, pos.y);

        while (Time.time - startTime < timeT)
        {
            float elapsedTime = Time.time - startTime;
            // The loop ends as soon as timeT has passed, so the last lerp may stop short of
            // newPos; the final position comes from SetMapCoordinates.
            solds.position = Vector3.Lerp(oldPos, newPos, elapsedTime / timeT);
            yield return null;
        }

        sold.XBoard = pos.x;
        sold.YBoard = pos.y;
        sold.SetMapCoordinates();
        sold.CanMove = false;
        board.SetSoldierOnBoard(sold.transform);
        yield return WaitTime(0.5f);
    }

    IEnumerator Attack(Transform atk, Transform def)
    {
        AudioContainer.TurnAudio("mAttack");
        SoldierInfo attacker = atk.GetComponent<SoldierInfo>();
        SoldierInfo defender = def.GetComponent<SoldierInfo>();

        float xATK = attacker.ATK1;
        // Both HP ratios are read before any damage, so the attacker's full ATK share is set by
        // its health at the start of the attack.
        float p1 = (float)attacker.HP1 / attacker.MaxHP1;
        float yDEF = defender.DEF1;
        float p2 = (float)defender.HP1 / defender.MaxHP1;

        float startTime = Time.time;
        Vector3 oldPos = atk.position;
        Vector3 newPos = def.position;
        if (atk.GetComponent<SoldierInfo>().TypeSoldier == "Archer")
        {
            GameObject arr = Instantiate(arrow, oldPos, Quaternion.identity);
            float elapsedTime = Time.time - startTime;
            while (Time.time - startTime < timeT /2)
            {
                elapsedTime = Time.time - startTime;
                // The arrow covers the distance in timeT/2; the factor 2 makes the lerp reach 1 at
                // that point.
                arr.transform.position = Vector3.Lerp(oldPos, newPos, 2 * elapsedTime / timeT);
                yield return null;
            }
            Destroy(arr);
        }
        else
        {
            while (Time.time - startTime < timeT / 2)
            {
                float elapsedTime = Time.time - startTime;
                atk.position = Vector3.Lerp(oldPos, newPos, 2 * elapsedTime / timeT);
                yield return null;
            }

            startTime = Time.time;
            while (Time.time - startTime < timeT / 2)
            {
                float elapsedTime = Time.time - startTime;
                atk.position = Vector3.Lerp(newPos, oldPos, 2 * elapsedTime / timeT);
                yield return null;
            }
        }

        if (board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<FMeat>() || board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<Forest>())
        {
            if (attacker.OfPlayer.GetComponent<PlayerBase>().BuffAssault)
                xATK += 1;
        }
        if (board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<Mountains>() || board.GetBlockOnBoard(attacker.XBoard, attacker.YBoard).GetComponent<OreMountain>())
        {
            if (attacker.OfPlayer.GetComponent<PlayerBase>().BuffHighSight)
                xATK += 1;
        }

        yDEF += board.GetBlockOnBoard(defender.XBoard, defender.YBoard).GetComponent<MapBlocksInfo>().BuffDEF;

        float damage = xATK * 5 * p1 * (1 - yDEF * p2 * 10 / 50);

        // The truncated damage is applied; terrain bonuses are added only after the animation but
        // before this line.
        defender.GetDamage((int)damage);

        // A destroyed defender compares equal to null, so only a survivor counters, and only a
        // non-Priest whose RAN1 covers the attacker by the larger axis distance.
        if (def != null)
        {
            if (defender.TypeSoldier != "Priest" && Math.Max(Math.Abs(attacker.XBoard - defender.XBoard), Math.Abs(attacker.YBoard - defender.YBoard)) <= defender.RAN1)
                yield return Counter(defender, attacker);
        }
        if (atk != null)
        {
            // With the Control skill, a kill pulls the attacker onto the defender's former tile.
            if (attacker.CheckSkillSoldier("Control"))
            {
                if (def == null)
                    yield return Move(atk, (defender.XBoard, defender.YBoard));
            }
        }

        yield return WaitTime(0.5f);
    }

    /// <summary>
    /// Lunges the defender toward the attacker and back, then deals COU-based damage. It uses no
    /// terrain bonuses and never triggers a further counter.
    /// </summary>
    IEnumerator Counter(SoldierInfo defender, SoldierInfo attacker)
    {
        AudioContainer.TurnAudio("mAttack");
        Debug.LogWarning("cou");
        float startTime = Time.time;
        Vector3 oldPos = defender.transform.position;
        Vector3 newPos = attacker.transform.position;
        float elapsedTime = Time.time - startTime;
        while (Time.time - startTime < timeT / 2)
        {
            elapsedTime = Time.time - startTime;
            defender.transform.position = Vector3.Lerp(oldPos, newPos, 2 * elapsedTime / timeT);
            yield return null;
        }

        startTime = Time.time;
        while (Time.time - startTime < timeT / 2)
        {
            elapsedTime = Time.time - startTime;
            defender.transform.position = Vector3.Lerp(newPos, oldPos, 2 * elapsedTime / timeT);
            yield return null;
        }

        float xCOU = defender.COU1;
        float p1 = (float)defender.HP1 / defender.MaxHP1;
        float yDEF = attacker.DEF1;
        float p2 = (float)attacker.HP1 / attacker.MaxHP1;

        // The defender's HP ratio is applied twice. Example: COU 2 at half HP against DEF 1 at
        // full HP gives 2 × 0.5 × 5 × 0.8 × 0.5 = 2.
        float damage = xCOU * p1 * 5 * (1 - yDEF * p2 * 10 / 50) * p1;
        attacker.GetDamage((int)damage);

        yield return WaitTime(0.5f);
    }

    IEnumerator Convert(SoldierInfo sold)
    {
        AudioContainer.TurnAudio("mConvert");
        Debug.LogWarning("cv");
        if (sold == null)
            yield break;
        // The converted soldier leaves its village, if it has one, and old owner before joining
        // this bot.
        if (sold.OfVillage != null)
            sold.OfVillage.GetComponent<Camp>().RemoveSoldierFromVillage(sold.transform);
        sold.OfVillage = null;
        // The soldier is removed from its old owner's list before AddNewSoldier puts it under this
        // bot.
        sold.OfPlayer.GetComponent<PlayerBase>().RemoveASoldier(sold.transform);
        AddNewSoldier(sold.transform);
        yield return WaitTime(0.5f);
    }

    IEnumerator Heal(SoldierInfo ally)
    {
        Debug.LogWarning("hela");
        AudioContainer.TurnAudio("mHeal");
        // Passing negative damage restores 5 HP.
        ally.GetDamage(-5);
        yield return WaitTime(0.5f);
    }

    #endregion

    #region METHODS

    /// <summary>
    /// Picks uniformly among list entries, so duplicated names are proportionally more likely; the
    /// integer Range excludes Count, so the index stays valid for any non-empty list.
    /// </summary>
    string RanSold(List<string> lstSold)
    {
        int loc = UnityEngine.Random.Range(0, lstSold.Count);
        return lstSold[loc];
    }

    void SpawnSold(Transform vill, string soldType)
    {
        // Spawns on the village's own tile for the village's owner, using the board coordinates
        // stored on its Camp.
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>().SpawnSoldier(soldType, vill, vill.GetComponent<Camp>().OfPlayer, vill.GetComponent<Camp>().XBoard, vill.GetComponent<Camp>().YBoard);
    }

    /// <summary>
    /// Lets callers yield on a pause; WaitForSeconds follows scaled game time.
    /// </summary>
    IEnumerator WaitTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    void ShowNotice(string text)
    {
        // Writes to the txtNotify object under CanvasCenter in the object tagged "Canvas".
        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText(text);
    }

    #endregion

}
