/*
 * Keeps a soldier's emblem and hit points on a child of the soldier object. Start snaps it to its
 * parent's position and reads SoldierInfo once; TYPE1 indexes emblem, so it must lie inside the
 * array.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoldierUI : MonoBehaviour
{
    [SerializeField]
    private Sprite[] emblem;
    private GameObject ofSoldier;
    private TMP_Text textHP;
    private Image imageType;

    private int typeSoldier, hpSoldier;

    private void Start()
    {
        ofSoldier = transform.parent.gameObject;
        transform.position = transform.parent.position;
        GetChildren();
    }

    private void GetChildren()
    {
        textHP = GetComponentInChildren<TMP_Text>();
        imageType = GetComponentInChildren<Image>();

        imageType.sprite = emblem[ofSoldier.GetComponent<SoldierInfo>().TYPE1];
        textHP.text = ofSoldier.GetComponent<SoldierInfo>().HP1.ToString();

        textHP.transform.localPosition = transform.localPosition;
        imageType.transform.localPosition = transform.localPosition;
    }

    public void UpdateHP(int HP)
    {
        // Looked up again so UpdateHP still works if it is called before Start has cached textHP.
        textHP = GetComponentInChildren<TMP_Text>();
        textHP.text = HP.ToString();
    }
}
