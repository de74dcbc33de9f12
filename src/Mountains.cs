/*
 * A terrain block that adds 0.5 to the DEF of a soldier defending on it, gives no ATK bonus, and
 * shows the mountain sprite.
 */
using UnityEngine;

public class Mountains : MapBlocksInfo
{
    [SerializeField]
    private Sprite mountainsBlock;

    public override void OnStart()
    {
        BuffDEF = 0.5f;
        BuffATK = 0.0f;
        TypeBlock = "mountains_block";
        GetComponent<SpriteRenderer>().sprite = mountainsBlock;
    }
}
