/*
 * Per-player tribe selector that keeps its choice as a string and draws it from TribeGet's shared
 * pool: each click trades the current tribe back for the next free one. Random means no tribe is
 * held, and it is never returned to the pool.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class btnTribe : BaseButton
{
    private string tribe;
    public string Tribe
    {
        get { return tribe; }
        set { tribe = value; }
    }
    [SerializeField] private Sprite BB;
    [SerializeField] private Sprite WW;
    [SerializeField] private Sprite EE;
    [SerializeField] private Sprite GG;
    [SerializeField]
    private Sprite Random;
    protected override void Start()
    {
        base.Start();
        Active();
        tribe = "Random";
    }
    protected override void OnClick()
    // change next tribe
    {
        tribe = TribeGet.GetNextTribe(tribe);
        SetImage();
    }
    /// <summary>
    /// Unlike UnActive, this drops the current tribe without returning it to the pool.
    /// </summary>
    public void Active()
    {
        tribe = "Random";
        SetImage();
    }
    public void UnActive()
    {
        TribeGet.TakeBackTribe(tribe);
        tribe = "Random";
        SetImage();
    }
    private void SetImage()
    {
        Transform child = transform.Find("Image");
        Image image = child.GetComponent<Image>();
        // A name outside these five leaves the previous sprite in place.
        switch (tribe)
        {
            case "White_Wolf":
                image.sprite = WW;
                break;
            case "Ecru_Eagle":
                image.sprite = EE;
                break;
            case "Black_Bear":
                image.sprite = BB;
                break;
            case "Golden_Goat":
                image.sprite = GG;
                break;
            case "Random":
                image.sprite = Random;
                break;

        }
    }
}
