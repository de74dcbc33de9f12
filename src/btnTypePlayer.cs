/*
 * Player-kind toggle for a setup slot: clicks cycle Human, Easy, Medium, Hard and back to Human,
 * and each has its own sprite. Active resets the slot to Human, and UnActive clears it to the
 * empty string.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class btnTypePlayer : BaseButton
{
    [SerializeField] private Sprite P;
    [SerializeField] private Sprite E;
    [SerializeField] private Sprite M;
    [SerializeField] private Sprite H;
    private string type;
    public string Type
    {
        get { return type; }
        set { type = value; }
    }

    protected override void OnClick()
    {
        if (type == "Human")
        {
            type = "Easy";
        }
        else if (type == "Easy")
        {
            type = "Medium";
        }
        else if (Type== "Medium")
        {
            type = "Hard";
        }
        else if (type == "Hard" || type == "")
        {
            type = "Human";
        }
        SetImage();
    }
    public void Active()
    {
        type = "Human";
        SetImage();
    }
    public void UnActive()
    {
        // No case in SetImage matches the empty string, so the last sprite stays shown.
        type = "";
        SetImage();
    }
    private void SetImage()
    {
        Transform child = transform.Find("Image");
        Image image = child.GetComponent<Image>();
        switch (type)
        {
            case "Human":
                image.sprite = P;
                break;
            case "Easy":
                image.sprite = E;
                break;
            case "Medium":
                image.sprite = M;
                break;
            case "Hard":
                image.sprite = H;
                break;
        }
    }
}
