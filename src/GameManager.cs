/*
 * Chooses at scene start between building a new game and restoring a saved one, based on the
 * NewOrLoad preference, after starting the audio manager found under the Manager-tagged object. A
 * new game takes the map size from GameData, sizes the BoardManager grids, then hands generation
 * to GameGenerator. Winning or losing stores a result string and switches to the result scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : GalradorBehavior
{
    private int sizeMap;
    private bool isOver;

    public bool IsOver { get => isOver; set => isOver = value; }
    public int SizeMap { get => sizeMap; set => sizeMap = value; }

    protected override void Start()
    {
        // Thay đổi option hỏi mới hay load
        string NewOrLoad = PlayerPrefs.GetString("NewOrLoad");

        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<AudioManager>().OnStart();

        // Any value other than these two strings starts neither path.
        if (NewOrLoad == "NewGame")
        {
            StartNewGame();
        }
        else if (NewOrLoad == "LoadGame")
        {
            GameObject.FindGameObjectWithTag("Canvas").transform.Find("CanvasCenter").transform.Find("txtNotify").GetComponent<TextNotifyCenter>().SetText("Keke");
            LoadGame();
        }
    }

    private void StartNewGame()
    {
        sizeMap = GameData.sizeMap;
        GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<SpawnController>().AddDictionary();
        BoardManager board = GameObject.FindGameObjectWithTag("Manager").GetComponentInChildren<BoardManager>();
        // The grids are sized before GameGenerator.OnStart is called, giving valid indices 0 to
        // sizeMap-1, the same range PositionIsOnBoard checks.
        board.BlockOnBoard = new Transform[sizeMap, sizeMap];
        board.SoldierOnBoard = new Transform[sizeMap, sizeMap];
        board.SizeMap = sizeMap;
        GetComponent<GameGenerator>().OnStart(sizeMap);
    }

    private void LoadGame()
    {
        GetComponent<LoadGame>().OnStart();
    }

    public void LoseGame(string name)
    {
        // The stored string is the outcome word, a space, then the name, for example "Win Red".
        PlayerPrefs.SetString("Result", "Loss " + name);
        SceneManager.LoadScene("WinLossScene");
    }

    public void WinGame(string name)
    {
        PlayerPrefs.SetString("Result", "Win " + name);
        SceneManager.LoadScene("WinLossScene");
    }

    IEnumerator WaitTimeToMenu(float seconds)
    {
        yield return new WaitForSecondsRealtime(seconds);
        SceneManager.LoadScene("MenuScene");
    }
}
