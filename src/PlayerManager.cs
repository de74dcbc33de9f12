/*
 * Keeps a registry of player transforms with a total count and an alive count. Adding a player
 * sets both counts to the list size. Deleting one removes it from the list and lowers only the
 * alive count, so NumPlayer keeps the earlier total until the next add.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : GalradorBehavior
{
    private List<Transform> players = new List<Transform>();
    private int numPlayer;
    private int numPlayerAlive;

    public int NumPlayer { get => numPlayer; set => numPlayer = value; }
    public int NumPlayerAlive { get => numPlayerAlive; set => numPlayerAlive = value; }

    public void OnStart()
    {
        NumPlayer = players.Count;
        NumPlayerAlive = players.Count;
    }

    public void AddPlayer(Transform player)
    {
        // A transform that is already registered is refused with a warning instead of being listed
        // twice.
        if (CheckPlayer(player) == false)
        {
            players.Add(player);
            NumPlayer = players.Count;
            numPlayerAlive = players.Count;
        }
        else
        {
            Debug.LogWarning("Already having player with name:" + player);
        }
    }

    public void DeletePlayer( Transform player)
    {
        if (CheckPlayer(player) == true)
        {
            players.Remove(player);
            NumPlayerAlive = players.Count;
        }
        else
        {
            Debug.LogWarning("Cannot find player with name:" + player);
        }
    }

    /// <summary>
    /// Returns the first registered player whose PlayerBase.NamePlayer matches exactly, or null if
    /// none does.
    /// </summary>
    public Transform CheckNamePlayer(string namePlayer)
    {
        foreach (Transform player in players)
        {
            if (player.GetComponent<PlayerBase>().NamePlayer == namePlayer)
            {
                return player;
            }
        }
        return null;

    }

    public bool CheckPlayer(Transform player)
    {
        if ((players != null) && (players.Contains(player)))
        {
            return true;
        }
        else return false;
    }

    public List<Transform> GetListPlayers()
    {
        // This is the live list, so a caller that adds or removes entries changes the registry
        // without updating the two counts.
        return players;
    }

}
