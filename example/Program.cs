/*
 * Drives the game headlessly from stdin. Each command feeds input into Host (a centre touch, a
 * button click, a held key, network reachability or pause) and then steps fixed 1/60 s frames
 * through Run. After every frame, Contacts sends the collision messages the scene layout would
 * produce. After each handled command, Show prints the coin and level texts and compares every
 * name in Scenes.Panels with the `open` map, so only panels that appeared or vanished since the
 * last print are reported. Blank, malformed, unknown and quit commands skip that print.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: registers the scenes, loads scene 0 and runs frames of 1/60 s of game time, reading
/// one command a line from stdin. After each command it prints the HUD and the panels that opened,
/// with their texts, or closed. PlayerPrefs are kept in playerprefs.txt and Debug.Log goes to player.log unless the
/// settings PLAYERPREFS_FILE and UNITY_LOG say otherwise.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every duration is turned into a whole number of frames of this length, about 0.0167 s.
    /// </summary>
    const float FrameTime = 1f / 60;
    /// <summary>
    /// Maps a panel name to whether it was found at the last Show. An absent name reads as false,
    /// so a panel already showing at the first Show is printed as opened.
    /// </summary>
    static readonly Dictionary<string, bool> open = new Dictionary<string, bool>();

    public static void Main()
    {
        // Defaults are filled in only when the variable is unset, before any scene is registered
        // or loaded, so a value given from outside wins.
        if (Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") == null)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", "playerprefs.txt");
        }
        if (Environment.GetEnvironmentVariable("UNITY_LOG") == null)
        {
            Environment.SetEnvironmentVariable("UNITY_LOG", "player.log");
        }

        Scenes.Register();
        Host.LoadScene(0);
        // 0.1 s is 6 frames, enough for the stage's scripts to start and set their texts before
        // the first HUD line is printed.
        Run(0.1f);
        Show();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from producing empty words; a line of only
            // spaces gives no words and is skipped without printing.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "tap":
                    // One touch at the centre of the screen in phase Began lasts exactly one
                    // frame. The touches are then cleared so the next frame does not see the same
                    // tap again.
                    Host.SetTouches(new Touch { position = new Vector2(Screen.width / 2, Screen.height / 2), phase = TouchPhase.Began });
                    Run(FrameTime);
                    Host.SetTouches();
                    break;
                case "click":
                    // A missing name, an object that cannot be found, or a failed click all print
                    // "cannot click", but the frame still runs.
                    GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
                    if (!target || !Host.Click(target.GetComponent<Button>()))
                    {
                        Console.WriteLine("cannot click " + (words.Length > 1 ? words[1] : ""));
                    }
                    Run(FrameTime);
                    // After the frame, the target's own text and its active children's texts are
                    // printed, so labels changed by the click are visible.
                    if (target && Texts(target.transform) != "")
                    {
                        Console.WriteLine(words[1] + ":" + Texts(target.transform));
                    }
                    break;
                case "key":
                    // Any KeyCode member name parses, not only the five in the help text; the
                    // parse is case-sensitive.
                    if (words.Length < 2 || !Enum.TryParse(words[1], out KeyCode key))
                    {
                        Console.WriteLine("keys: Space, UpArrow, DownArrow, LeftArrow, RightArrow");
                        continue;
                    }
                    Host.SetKey(key, true);
                    // The key is held for the given time and then released, e.g. "key Space 0.5"
                    // holds it for 30 frames.
                    Run(words.Length > 2 ? Seconds(words[2]) : FrameTime);
                    Host.SetKey(key, false);
                    break;
                case "wait":
                    // A bare "wait" runs 1 s, which is 60 frames.
                    Run(words.Length > 1 ? Seconds(words[1]) : 1);
                    break;
                case "offline":
                case "online":
                    Host.Reachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    Run(FrameTime);
                    break;
                case "pause":
                case "resume":
                    Host.Pause(words[0] == "pause");
                    Run(FrameTime);
                    break;
                case "quit":
                    // Quitting returns without a final HUD print.
                    return;
                default:
                    Console.WriteLine("commands: tap, click NAME, key KEYCODE [SECONDS], wait SECONDS, offline, online, pause, resume, quit");
                    continue;
            }
            Show();
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse with a dot on any locale; unparsable text falls back to
    /// 1 second.
    /// </summary>
    static float Seconds(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) ? s : 1;

    static void Run(float seconds)
    {
        // The frame count is the rounded quotient, with at least one frame. For example, 0.1 s
        // gives 6 frames, and 0.001 s or a negative time gives 1.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++)
        {
            Host.Frame(FrameTime);
            Contacts();
        }
    }

    /// <summary>
    /// The contacts the scene's layout would give: a new item lands on the belt; while the crusher
    /// plays "EcraseurUI" the items on the belt hit the Destroyer; debris reaches the collector.
    /// </summary>
    public static void Contacts()
    {
        // On the loader scene neither object exists, so no contacts are sent.
        GameObject belt = GameObject.Find("Convoyeur");
        GameObject crusher = GameObject.Find("Ecraseur");
        if (!belt || !crusher)
        {
            return;
        }
        // Only layer 0's current state counts; the items are pushed into the Destroyer only while
        // that state is "EcraseurUI".
        bool crushing = crusher.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI");
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("Player"))
        {
            PlayerManager manager = item.GetComponent<PlayerManager>();
            // An item whose `coll` is false touches the belt again every frame. Once `coll` is
            // true, it gets only the Destroyer contact, and only while crushing.
            if (manager && !manager.coll)
            {
                item.SendMessage("OnCollisionEnter2D", new Collision2D(belt));
            }
            else if (manager && crushing)
            {
                item.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Destroyer")));
            }
        }
        // Scenes.Item tags only the item itself as "Player", so its debris pieces stay "Untagged";
        // those carrying PlayerManager are handed the collider of "coins" every frame.
        foreach (GameObject piece in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            if (piece.GetComponent<PlayerManager>())
            {
                piece.SendMessage("OnTriggerEnter2D", GameObject.Find("coins").GetComponent<Collider2D>());
            }
        }
    }

    // The texts a button or panel shows on itself and its active children.
    static string Texts(Transform button)
    {
        // Only the object's own active flag is checked, and an inactive object hides its whole
        // subtree.
        if (!button.gameObject.activeSelf)
        {
            return "";
        }
        Text text = button.GetComponent<Text>();
        // Each non-empty text gets two leading spaces, and the walk is depth-first, so a parent
        // "A" with a child "B" yields "  A  B".
        string texts = text && text.text != "" ? "  " + text.text : "";
        for (int i = 0; i < button.childCount; i++)
        {
            texts += Texts(button.GetChild(i));
        }
        return texts;
    }

    static void Show()
    {
        // Both objects exist only in stage scenes, so nothing is printed for the loader.
        GameObject coins = GameObject.Find("Coins");
        GameObject level = GameObject.Find("LevelText");
        if (coins && level)
        {
            Console.WriteLine("coins " + coins.GetComponent<Text>().text + "   " + level.GetComponent<Text>().text);
        }
        foreach (string panel in Scenes.Panels)
        {
            GameObject shown = GameObject.Find(panel);
            // A GameObject converts to true only when it was found and not destroyed.
            bool now = shown;
            open.TryGetValue(panel, out bool was);
            if (was != now)
            {
                // Nothing is printed when the state is unchanged; an opening panel is followed by
                // its texts.
                Console.WriteLine(now ? "opened " + panel + Texts(shown.transform) : "closed " + panel);
            }
            open[panel] = now;
        }
    }
}
