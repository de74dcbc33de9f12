using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// Rotates turns among living players and hands out gold at the start of each turn; turnPlayer is
/// static so GetTurn works without a reference.
/// </summary>
public class TurnManager : GalradorBehavior
{
    private int numPlayer;
    // the List of player. That's will do flip flop when the turnplayer change
    private static Transform turnPlayer;
    private List<Transform> turnPlayerList;

    public void OnStart()
    {
        turnPlayerList = new List<Transform>();
        AddTurnPlayer();

        if (turnPlayerList != null && turnPlayerList.Count > 0)
        {
            turnPlayer = turnPlayerList[0];
            // A bot holding the first turn plays it as after Next Turn.
            if (turnPlayer.GetComponent<Bot>())
            {
                turnPlayer.GetComponent<Bot>().StartCoroutine("AIPlaying");
            }
        }
        else
        {
            Debug.LogWarning("turnPlayerList is null or empty2.");
        }
    }

    /// <summary>
    /// Restores whose turn it is from a saved player name; if no name matches, the first living
    /// player from AddTurnPlayer keeps the turn.
    /// </summary>
    public void LoadSaveTurn(string turn)
    {
        turnPlayerList = new List<Transform>();
        AddTurnPlayer();

        foreach (Transform i in turnPlayerList)
        {
            if (i.GetComponent<PlayerBase>().NamePlayer == turn)
            {
                turnPlayer = i;
            }
        }
        if (turnPlayer != null && turnPlayer.GetComponent<Bot>())
        {
            turnPlayer.GetComponent<Bot>().StartCoroutine("AIPlaying");
        }
    }


    /// <summary>
    /// Order matters: the win/loss check and deactivation use the outgoing player, while
    /// activation, gold and the top UI use the incoming one.
    /// </summary>
    public void NextTurn()
    {
        CheckForWinLoss();

        // set unactive when turn finish
        SetUnActivePlayer();

        // next turnPlayer
        for(int i = 0; i < turnPlayerList.Count; i++)
        {
            // Wraps from the last entry back to the first, so with one player left the same player
            // keeps the turn.
            if(turnPlayerList[i] == turnPlayer)
            {
                if(i == turnPlayerList.Count - 1)
                {
                    turnPlayer = turnPlayerList[0];
                    break;
                }
                else
                {
                    turnPlayer = turnPlayerList[i + 1];
                    break;
                }
            }
        }

        // set active is the turn has been change
        SetActivePlayer();
        AddGoldForPlayer();
        SetUIPlayer();

        // Bots start their own turn here, so a bot-only list plays on without input.
        if (turnPlayer.GetComponent<Bot>())
        {
            // the bot is playing
            turnPlayer.GetComponent<Bot>().StartCoroutine("AIPlaying");
        }
    }

    private void AddGoldForPlayer()
    {
        turnPlayer.GetComponent<PlayerBase>().ChangeGold(
            turnPlayer.GetComponent<PlayerBase>().GoldProduct);
    }

    /// <summary>
    /// Dead players are dropped so they never get a turn; the first survivor becomes the current
    /// player.
    /// </summary>
    private void AddTurnPlayer()
    {
        PlayerManager playerManager = GameObject.FindGameObjectWithTag("Manager").
            GetComponentInChildren<PlayerManager>();
        turnPlayerList = playerManager.GetListPlayers();
        numPlayer = playerManager.NumPlayer;

        // check for null
        if (turnPlayerList != null && turnPlayerList.Count > 0)
        {
            //check the player alive or dead, if they dead, remove it out of the list turnplayer
            turnPlayerList.RemoveAll(i => !i.GetComponent<PlayerBase>().Alive);


            // get the TurnPlayer first
            turnPlayer = turnPlayerList[0];
        }
        else
        {
            Debug.LogWarning("turnPlayerList is null or empty1.");
        }
    }

    /// <summary>
    /// Refreshes the list without removing dead players or moving turnPlayer.
    /// </summary>
    public void UpdateTurnPlayer()
    {
        PlayerManager playerManager = GameObject.FindGameObjectWithTag("Manager").
            GetComponentInChildren<PlayerManager>();
        turnPlayerList = playerManager.GetListPlayers();
    }

    /// <summary>
    /// Removing a player that is not in the list is ignored, but the defeat notice still shows.
    /// </summary>
    public void RemovePlayer(Transform player)
    {
        // remove the player if it is dead
        if(turnPlayerList.Contains(player))
        {
            turnPlayerList.Remove(player);
        }

        GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText(player.GetComponent<PlayerBase>().NameTribe + " is defeated!!!");
    }

    /// <summary>
    /// The game is won only when the human's turn ends with a single entry left that is a Player;
    /// it is lost when a bot ends its turn with no Player left.
    /// </summary>
    public void CheckForWinLoss()
    {
        int numPlayerAlive = 0;
        foreach (Transform i in turnPlayerList)
        {
            if (i.GetComponent<Player>())
            {
                numPlayerAlive++;
            }
        }
        if (turnPlayer.GetComponent<Player>())
        {
            // a player
            if (numPlayerAlive == 1 && turnPlayerList.Count == 1)
            {
                // win game
                GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<GameManager>().WinGame(turnPlayer.name);
            }
        }
        else
        {
            // turn player is bot
            if (numPlayerAlive == 0)
            {
                GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<GameManager>().LoseGame(turnPlayer.name);
            }
        }
        // else the game still go on
    }

    /// <summary>
    /// Activation and deactivation both walk SoldOfPlayer, so soldiers without a village are
    /// included.
    /// </summary>
    private void SetActivePlayer()
    {
        foreach (Transform i in turnPlayer.GetComponent<PlayerBase>().SoldOfPlayer)
        {
            i.GetComponent<SoldierInfo>().SetActive();
        }
    }

    private void SetUnActivePlayer()
    {
        foreach (Transform i in turnPlayer.GetComponent<PlayerBase>().SoldOfPlayer)
        {
            i.GetComponent<SoldierInfo>().SetUnActive();
        }
    }

    private void SetUIPlayer()
    {
        GameObject.FindGameObjectWithTag("Canvas").
            transform.Find("CanvasTop").
            GetComponent<TopUI>().SetText();
    }
     
    public Transform GetThisTurnPlayer()
    {
        return turnPlayer;
    }

    public static Transform GetTurn()
    {
        return turnPlayer;
    }
}
