/*
 * Creates a human or bot player from the matching prefab and runs its default setup. It then
 * overwrites that state with the supplied values and skills, parents the player under the Players
 * object and registers it with the PlayerManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnPlayerAndBot : GalradorBehavior
{
    public GameObject player;
    public GameObject bot;

    private GameObject newPlayer;

    public void SpawnPlayer(string namePlayer, string nameTribe, bool isHuman, bool alive, int gold, int goldProduct,
        List<string> lstSkill)
    {
        if (isHuman)
        {
            newPlayer = Instantiate(player);
            // OnStart runs before the assignments below, so its default gold, income and alive
            // state are replaced by the given values.
            newPlayer.GetComponent<Player>().OnStart();
        }
        else
        {
            newPlayer = Instantiate(bot);
            newPlayer.GetComponent<Bot>().OnStart();
        }
        PlayerBase playerBase = newPlayer.GetComponent<PlayerBase>();
        playerBase.NamePlayer = namePlayer;
        playerBase.NameTribe = nameTribe;
        playerBase.Alive = alive;
        playerBase.Gold = gold;
        playerBase.GoldProduct = goldProduct;
        playerBase.IsPlayer = isHuman;
        // Saved skills are added after NameTribe is set, and their buffs act on the village and
        // soldier lists that OnStart left empty.
        playerBase.GetComponent<Skills>().SetListSkillFromSave(lstSkill);
        newPlayer.transform.parent = GameObject.Find("Players").transform;
        newPlayer.name = namePlayer;
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<PlayerManager>().AddPlayer(newPlayer.transform);
    }
}
