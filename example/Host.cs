// Host (plays the engine's part): starts in MenuScene, runs frames, and takes typed commands, one a
// line, as a player's mouse would act. See README.md for the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
    /// <summary>After a command, frames run until nothing is pending, at most this many.</summary>
    public const int MaxFrames = 250000;
    static readonly Dictionary<string, string> TileCodes = new Dictionary<string, string>
    {
        ["dirt_block"] = "dt", ["camp_block"] = "ca", ["village_block"] = "vi", ["capital_block"] = "CA",
        ["berry_block"] = "be", ["soil_block"] = "so", ["farm_block"] = "fa", ["forest_block"] = "fo",
        ["stump_block"] = "st", ["sawmill_block"] = "sw", ["mountains_block"] = "mo", ["ore_block"] = "or",
        ["mine_block"] = "mi", ["fmeat_block"] = "fm", ["dmeat_block"] = "dm",
    };

    readonly StringWriter output = new StringWriter();
    TextNotifyCenter notifier;
    string notice;
    public bool Quit { get; private set; }

    public Host()
    {
        Engine.Reset();
        Scenes.Register();
        Application.quitting -= OnQuit;
        Application.quitting += OnQuit;
        Engine.LoadScene("MenuScene");
        Settle();
    }

    void OnQuit() => Quit = true;

    public static void Main()
    {
        Host host = new Host();
        Console.WriteLine("Scene: " + Engine.SceneName + ". Type commands (show, click NAME, tap X Y, ...).");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
            Console.Write(host.Do(line));
    }

    /// <summary>Runs one command, then frames until nothing is pending; returns what it printed.</summary>
    public string Do(string line)
    {
        output.GetStringBuilder().Clear();
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = string.Join(" ", words.Skip(1));
        try
        {
            switch (words[0])
            {
                case "click": Click(rest); break;
                case "tap": Tap(Int(words[1]), Int(words[2])); break;
                case "type": Find<TMP_InputField>(words[1]).text = string.Join(" ", words.Skip(2)); break;
                case "slide": Find<Slider>(words[1]).value = float.Parse(words[2], CultureInfo.InvariantCulture); break;
                case "drag": Drag(new Vector3(Int(words[1]), Int(words[2]), 0), new Vector3(Int(words[3]), Int(words[4]), 0)); break;
                case "wait": Frames((int)Math.Ceiling(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.FrameTime)); break;
                case "seed": UnityEngine.Random.InitState(Int(words[1])); break;
                case "show": Show(); break;
                default: output.WriteLine("Unknown command: " + words[0] + " (click, tap, type, slide, drag, wait, seed, show)"); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            output.WriteLine("Cannot do '" + line.Trim() + "': " + e.Message);
        }
        WatchNotice();
        Settle();
        return output.ToString();
    }

    static int Int(string word) => int.Parse(word, CultureInfo.InvariantCulture);

    void Settle()
    {
        int frames = 0;
        while (Engine.Busy && !Quit && frames++ < MaxFrames) Frame();
        if (frames > MaxFrames) output.WriteLine("Still busy after " + MaxFrames + " frames.");
    }

    void Frames(int count)
    {
        for (int i = 0; i < count && !Quit; i++) Frame();
    }

    void Frame()
    {
        Engine.Frame();
        WatchNotice();
    }

    /// <summary>Prints the centre notice when it is shown or its text changes.</summary>
    void WatchNotice()
    {
        if (notifier == null) notifier = UnityEngine.Object.FindObjectsOfType<TextNotifyCenter>().FirstOrDefault();
        string now = notifier != null && Visible(notifier.gameObject) ? notifier.GetComponent<TMP_Text>().text : null;
        if (!string.IsNullOrEmpty(now) && now != notice) output.WriteLine("notice: " + now);
        notice = now;
    }

    /// <summary>Under a Canvas, and no Canvas on it or above it disabled.</summary>
    static bool Visible(GameObject g)
    {
        bool underCanvas = false;
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            Canvas canvas = t.GetComponent<Canvas>();
            if (canvas != null && !canvas.enabled) return false;
            underCanvas |= canvas != null;
        }
        return underCanvas;
    }

    static string Label(GameObject g) => g.transform.Find("Text")?.GetComponent<TMP_Text>()?.text;

    static bool Named(GameObject g, string name) =>
        g.name == name || Engine.PathOf(g).EndsWith("/" + name) || Label(g) == name;

    static List<Button> VisibleButtons() =>
        Engine.SceneObjects().Where(Visible).Select(g => g.GetComponent<Button>()).Where(b => b != null).ToList();

    void Click(string name)
    {
        List<Button> found = VisibleButtons().Where(b => Named(b.gameObject, name)).ToList();
        if (found.Count != 1)
        {
            output.WriteLine(found.Count == 0 ? "No visible button '" + name + "'." :
                "Several buttons match '" + name + "': " + string.Join(", ", found.Select(b => Engine.PathOf(b.gameObject))));
            return;
        }
        Invoke(() => found[0].onClick.Invoke());
    }

    /// <summary>The engine logs an exception thrown by a script and goes on.</summary>
    static void Invoke(Action action)
    {
        try { action(); }
        catch (Exception e) { UnityEngine.Debug.LogException(e); }
    }

    static T Find<T>(string name) where T : Component =>
        Engine.SceneObjects().Where(g => Named(g, name)).Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null)
        ?? throw new ArgumentException("nothing named " + name + " holds a " + typeof(T).Name);

    /// <summary>As the mouse would: the plate on the cell if any, else the soldier, else the tile.</summary>
    void Tap(int x, int y)
    {
        BoardManager board = UnityEngine.Object.FindObjectsOfType<BoardManager>().FirstOrDefault();
        if (board == null || board.BlockOnBoard == null || !board.PositionIsOnBoard(x, y))
        {
            output.WriteLine("No board cell " + x + "," + y + ".");
            return;
        }
        Movement plate = UnityEngine.Object.FindObjectsOfType<Movement>().FirstOrDefault(p => p.MatrixX == x && p.MatrixY == y);
        Transform soldier = board.GetSoldierOnBoard(x, y);
        Transform target = plate != null ? plate.transform : soldier != null ? soldier : board.GetBlockOnBoard(x, y);
        if (target == null) output.WriteLine("Nothing on cell " + x + "," + y + ".");
        else Engine.MouseUp(target.gameObject);
    }

    void Drag(Vector3 from, Vector3 to)
    {
        Engine.Mouse(from, true, false);
        Frame();
        for (int i = 1; i <= 10; i++)
        {
            Engine.Mouse(Vector3.Lerp(from, to, i / 10f), false, false);
            Frame();
        }
        Engine.Mouse(to, false, true);
        Frame();
    }

    void Show()
    {
        output.WriteLine("Scene: " + Engine.SceneName);
        List<GameObject> visible = Engine.SceneObjects().Where(Visible).ToList();
        foreach (GameObject g in visible)
        {
            TMP_Text text = g.GetComponent<TMP_Text>();
            if (text != null && text.text != "" && g.name != "Text") output.WriteLine("text " + Engine.PathOf(g) + ": " + text.text.TrimEnd().Replace("\n", " / "));
            TMP_InputField field = g.GetComponent<TMP_InputField>();
            if (field != null) output.WriteLine("input " + Engine.PathOf(g) + ": " + field.text);
            Image image = g.GetComponent<Image>();
            if (image != null && image.sprite != null) output.WriteLine("image " + Engine.PathOf(g) + ": " + image.sprite.name);
            Slider slider = g.GetComponent<Slider>();
            if (slider != null) output.WriteLine("slider " + Engine.PathOf(g) + ": " + slider.value);
        }
        output.WriteLine("buttons: " + string.Join(", ", VisibleButtons().Select(b => Label(b.gameObject) is string l && l != "" ? b.name + " \"" + l + "\"" : b.name)));
        ShowBoard();
        output.WriteLine("sounds playing: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying).Select(a => a.clip?.name)));
        Camera cam = Camera.main;
        if (cam != null) output.WriteLine(FormattableString.Invariant($"camera: ({cam.transform.position.x:0.##}, {cam.transform.position.y:0.##})"));
    }

    void ShowBoard()
    {
        BoardManager board = UnityEngine.Object.FindObjectsOfType<BoardManager>().FirstOrDefault();
        if (board == null || board.BlockOnBoard == null) return;
        List<PlayerBase> players = UnityEngine.Object.FindObjectsOfType<PlayerBase>().ToList();
        string Letter(Transform player) => player == null ? "-" : ((char)('A' + players.IndexOf(player.GetComponent<PlayerBase>()))).ToString();
        output.WriteLine("players: " + string.Join(", ", players.Select(p => Letter(p.transform) + "=" + p.NamePlayer + " (" + p.NameTribe + (p.IsPlayer ? ", human" : ", bot")
            + (p.Alive ? "" : ", defeated") + ") gold " + p.Gold + " (+" + p.GoldProduct + ") skills " + string.Join(" ", p.GetComponent<Skills>().LstSkill.Where(s => s != "")))));
        output.WriteLine("board " + board.SizeMap + "x" + board.SizeMap + ": a cell is its tile, the owner of its land (. none, - unowned camp) and * under a soldier; rows are x, columns y");
        output.WriteLine("tiles: " + string.Join(" ", TileCodes.Select(p => p.Value + "=" + p.Key.Replace("_block", ""))));
        for (int x = 0; x < board.SizeMap; x++)
        {
            string row = x.ToString().PadLeft(2) + " ";
            for (int y = 0; y < board.SizeMap; y++)
            {
                MapBlocksInfo tile = board.GetBlockOnBoard(x, y)?.GetComponent<MapBlocksInfo>();
                Camp camp = tile?.GetComponent<Camp>() ?? tile?.OfVillage?.GetComponent<Camp>();
                string owner = camp == null ? "." : Letter(camp.OfPlayer);
                row += " " + (tile == null ? "??" : TileCodes.GetValueOrDefault(tile.TypeBlock, "??")) + owner + (board.GetSoldierOnBoard(x, y) != null ? "*" : " ");
            }
            output.WriteLine(row);
        }
        foreach (Camp camp in UnityEngine.Object.FindObjectsOfType<Camp>().Where(c => c.TypeBlock != "camp_block"))
            output.WriteLine("village " + camp.XBoard + "," + camp.YBoard + " " + camp.NameVillage + " (" + camp.TypeBlock.Replace("_block", "") + ") owner " + Letter(camp.OfPlayer)
                + " level " + camp.Level + " gold " + camp.GoldProduct + " pop " + camp.Population + "/" + camp.MaxPop + " army " + camp.Army);
        foreach (SoldierInfo s in UnityEngine.Object.FindObjectsOfType<SoldierInfo>())
        {
            SoldierUI badge = s.GetComponentInChildren<SoldierUI>();
            output.WriteLine("soldier " + s.XBoard + "," + s.YBoard + " " + s.TypeSoldier + " owner " + Letter(s.OfPlayer) + " HP " + s.HP1 + "/" + s.MaxHP1
                + (s.IsActive ? " active" : " tired") + (s.OfVillage != null ? " of " + s.OfVillage.GetComponent<Camp>().NameVillage : "")
                + (badge != null ? " badge " + badge.GetComponentInChildren<Image>()?.sprite?.name + " " + badge.GetComponentInChildren<TMP_Text>()?.text : ""));
        }
    }
}
