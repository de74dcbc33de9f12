/*
 * Top bar showing the name, gold with gold product, and tribe emblem of the player whose turn it
 * is. OnStart, called from UIController.OnStart, caches the three child transforms and then fills
 * them; SetText needs that caching first, since it reads those fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class TopUI : GalradorBehavior
{
    private Transform txtNamePlayer;
    private Transform txtGold;
    private Transform imgTribe;
    [SerializeField]
    private Sprite BB;
    [SerializeField]
    private Sprite EE;
    [SerializeField]
    private Sprite WW;
    [SerializeField]
    private Sprite GG;



    public void OnStart() 
    {
        TakeText();
        SetText();
    }
    void TakeText()
    {
        txtNamePlayer = transform.Find("imgPlayer/txtNamePlayer");
        txtGold = transform.Find("imgGold/txtPlayerGold");
        imgTribe = transform.Find("imgTribe/Tribe");
    }
    public void SetText()
    {
        PlayerBase player = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<TurnManager>().GetThisTurnPlayer().GetComponent<PlayerBase>();

        txtNamePlayer.GetComponent<TMP_Text>().text = player.NamePlayer;
        // Gold shows with its product in brackets, so 12 gold with a product of 3 reads "12 (+3)".
        txtGold.GetComponent<TMP_Text>().text = player.Gold.ToString() + " (+" + player.GoldProduct.ToString() + ")";
        SetSprite(player.NameTribe);
    }

    private void SetSprite(string tribe)
    {
        // Tribe names outside these four leave the previous sprite in place.
        switch (tribe)
        {
            case "White_Wolf":
                imgTribe.GetComponent<Image>().sprite = WW; 
                break;
            case "Ecru_Eagle":
                imgTribe.GetComponent<Image>().sprite = EE;
                break;
            case "Black_Bear":
                imgTribe.GetComponent<Image>().sprite = BB;
                break;
            case "Golden_Goat":
                imgTribe.GetComponent<Image>().sprite = GG;
                break;
        }
    }
}
