/*
 * Tracks a player's learned skills by name and applies what each one unlocks. Each skill is
 * applied once, when it is first added. Buff skills set a flag on PlayerBase and update the
 * villages or soldiers owned at that moment, while building skills add a unit type to
 * SoldierCanTrain. Skills are saved as one space-separated string and restored by passing a list
 * of names to SetListSkillFromSave.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skills : GalradorBehavior
{
    private List<string> lstSkill = new List<string>();

    public List<string> LstSkill { get => lstSkill; set => lstSkill = value; }

    protected override void Start()
    {
        // SetTribeSkill also runs from PlayerBase.OnStart; the CheckSkill test keeps the tribe
        // skill listed once, whichever call comes first.
        SetTribeSkill();
    }

    public string GetListSkillsForSave()
    {
        string strSkill = "";
        foreach (string name in LstSkill)
        {
            // Each name is followed by a space, so ["Archery","Road"] gives "Archery Road " with a
            // trailing space.
            strSkill += name;
            strSkill += " ";
        }
        return strSkill;
    }

    /// <summary>
    /// Learns the saved skills again, with their buffs and unit types; a null list changes nothing.
    /// </summary>
    public void SetListSkillFromSave(List<string> lstSaveSkill)
    {
        if (lstSaveSkill == null)
        {
            return;
        }
        foreach (string nameSkill in lstSaveSkill)
        {
            AddSkill(nameSkill);
        }
    }

    public void SetTribeSkill()
    {
        // The tribe skill gets only its buff setup, not the unit unlock or the AudioContainer call
        // that AddSkill makes.
        string nameSkill = SkillsContainer.TribeSkill(gameObject.GetComponent<PlayerBase>().NameTribe);
        if (!CheckSkill(nameSkill))
        {
            LstSkill.Add(nameSkill);
            SetUpBuffSkill(nameSkill);
        }
    }

    public void AddSkill(string nameSkill)
    {
        // Names unknown to SkillsContainer are rejected with a warning. A known skill that is
        // already learned is skipped silently, so its effects are never applied twice.
        if (SkillsContainer.CheckSkill(nameSkill))
        {
            if (!CheckSkill(nameSkill))
            {
                LstSkill.Add(nameSkill);
                SetUpBuffSkill(nameSkill);
                SetUpSoldierSkill(nameSkill);
                AudioContainer.TurnAudio("mUpSkill");
            }
        }
        else
        {
            Debug.LogWarning("I don't know what is this skill?");
        }
    }

    public bool CheckSkill(string name)
    {
        if (LstSkill.Contains(name))
        {
            return true;
        }
        else
            return false;
    }

    private void SetUpSoldierSkill(string name)
    {
        PlayerBase player = gameObject.GetComponent<PlayerBase>();
        SoldierCanTrain soldierCanTrain = gameObject.GetComponent<SoldierCanTrain>();
        // Only these four building skills unlock a unit; any other name adds nothing here.
        switch (name)
        {
            case "Archery":
                if (!soldierCanTrain.CheckSoldierCanTrain("Archer"))
                {
                    soldierCanTrain.AddSoldierCanTrain("Archer");
                }
                break;
            case "Smithy":
                if (!soldierCanTrain.CheckSoldierCanTrain("Swordman"))
                {
                    soldierCanTrain.AddSoldierCanTrain("Swordman");
                }
                break;
            case "Stable":
                if (!soldierCanTrain.CheckSoldierCanTrain("Rider"))
                {
                    soldierCanTrain.AddSoldierCanTrain("Rider");
                }
                break;
            case "Temple":
                if (!soldierCanTrain.CheckSoldierCanTrain("Priest"))
                {
                    soldierCanTrain.AddSoldierCanTrain("Priest");
                }
                break;
        }
    }

    private void SetUpBuffSkill(string name)
    {
        PlayerBase player = gameObject.GetComponent<PlayerBase>();
        List<Transform> villages = player.VillOfPlayer;
        List<Transform> soldiers = player.SoldOfPlayer;
        // Effects here reach only the villages and soldiers owned right now. Defend is applied
        // again to later villages by PlayerBase.AddNewVillage, but the other skills' effects are
        // not applied to later villages or soldiers in this method.
        switch (name)
        {
            case "Assault":
                player.BuffAssault = true;
                break;
            case "Defend":
                player.BuffDefend = true;
                foreach (Transform vill in villages)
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
                break;
            case "Fertilizer":
                player.BuffFertilizer = true;
                foreach (Transform vill in villages)
                {
                    // Population rises once per farm tile, so a village with two farm_block lands
                    // calls GainPop twice.
                    foreach (Transform land in vill.GetComponent<Camp>().LandsOfVillage)
                    {
                        if (land.GetComponent<MapBlocksInfo>().TypeBlock == "farm_block")
                        {
                            vill.GetComponent<Camp>().GainPop();
                        }
                    }
                }
                break;
            case "Jewelry":
                player.BuffJewelry = true;
                foreach (Transform vill in villages)
                {
                    foreach (Transform land in vill.GetComponent<Camp>().LandsOfVillage)
                    {
                        // In the same way, income gains 1 per mine_block land, so three mines add
                        // 3.
                        if (land.GetComponent<MapBlocksInfo>().TypeBlock == "mine_block")
                        {
                            vill.GetComponent<Camp>().GainGoldProduct(1);
                        }
                    }
                }
                break;
            case "Road":
                player.BuffRoad = true;
                foreach (Transform sold in soldiers)
                {
                    // Only soldiers with a Rider component are affected; each gets MOV1 set to 3.
                    if (sold.GetComponent<Rider>())
                    {
                        sold.GetComponent<Rider>().MOV1 = 3;
                    }
                }
                break;
            case "High-Sight":
                player.BuffHighSight = true;
                break;
            // High-Sight and Climbing only set flags here.
            case "Climbing":
                player.BuffClimbing = true;
                break;
        }

    }

}
