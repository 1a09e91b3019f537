// The host's commands: what a player does to the running game (frames pass, taps, touches, keys,
// the app leaving and coming back) and what the player sees. Program reads them from standard
// input; the tests call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using AssemblyCSharp;
using UnityEngine;

public static class Host
{
    public const float FrameTime = 1f / 60;

    // A fresh game: the engine forgotten, the saved data in prefsFile (and files beside it), the
    // scene built and started (its Awake and Start, a few frames).
    public static void Start(string prefsFile)
    {
        EngineHost.Reset();
        PlayerPrefs.FilePath = prefsFile;
        Application.persistentDataPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(prefsFile)), "persistent");
        Scene.Build();
        Frames(5);
    }

    // The saved data as if the app had gone to the background that many days before it did (a start
    // after a time away): the last-sleep time that the game saved moves back.
    public static void Away(string prefsFile, int days)
    {
        CultureInfo it = new CultureInfo("it-IT");
        DateTime left;
        PlayerPrefs.FilePath = prefsFile;
        DataSaver.Load();
        if (!DateTime.TryParse(DataSaver.GetString("lastGoSleepKey"), it, DateTimeStyles.None, out left)) return;
        DataSaver.SetString("lastGoSleepKey", left.AddDays(-days).ToString("G", it));
        DataSaver.Save(true);
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    public static void Wait(float seconds)
    {
        Frames(Mathf.CeilToInt(seconds / FrameTime));
    }

    // Clicks the tk2dButton at that hierarchy path, as a finger on it would, and runs a frame.
    public static string Tap(string path)
    {
        GameObject go = Find(path);
        tk2dButton button = go != null ? go.GetComponent<tk2dButton>() : null;
        if (button == null) return "no button at " + path;
        if (!go.activeInHierarchy || !button.enabled) return "the button at " + path + " is inactive";
        button.SimulateClick();
        Frames(1);
        return null;
    }

    // Holds a finger at screen point x, y for that long.
    public static void Touch(float x, float y, float seconds)
    {
        Input.SetTouches(new Touch { position = new Vector2(x, y) });
        Wait(seconds);
        Input.SetTouches();
        Frames(1);
    }

    // Drags a finger dx screen points sideways over a few frames.
    public static void Swipe(float dx)
    {
        const int steps = 6;
        Vector2 at = new Vector2(320, 400);
        for (int i = 0; i < steps; i++)
        {
            at.x += dx / steps;
            Input.SetTouches(new Touch { position = at, deltaPosition = new Vector2(dx / steps, 0) });
            Frames(1);
        }
        Input.SetTouches();
        Frames(1);
    }

    // Drags a finger dy screen points up (a list scrolls on), lets go, and once the list has stopped
    // touches it again where it is, as a finger does before it taps an item.
    public static void Scroll(float dy)
    {
        const int steps = 6;
        Vector3 at = new Vector3(320, 400, 0);
        for (int i = 0; i <= steps; i++)
        {
            Input.SetMouse(true, at);
            Frames(1);
            at.y += dy / steps;
        }
        Input.SetMouse(false, at);
        Wait(2);
        Input.SetMouse(true, at);
        Frames(1);
        Input.SetMouse(false, at);
        Frames(1);
    }

    // Presses a key for one frame (Escape is Android's back button, Menu its menu button).
    public static string Key(string name)
    {
        KeyCode key;
        if (!Enum.TryParse(name, true, out key)) return "no key " + name + " (keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode))) + ")";
        Input.SetKey(key, true);
        Frames(1);
        Input.SetKey(key, false);
        Frames(1);
        return null;
    }

    // The app goes to the background (OnApplicationPause(true)) and comes back.
    public static void Pause()
    {
        EngineHost.ApplicationPause(true);
        Frames(1);
    }

    public static void Resume()
    {
        EngineHost.ApplicationPause(false);
        Frames(1);
    }

    // The app is closed as Android closes it: it leaves (OnApplicationPause(true), where the game
    // saves), then quits (OnApplicationQuit, and the engine writes PlayerPrefs).
    public static void Quit()
    {
        EngineHost.ApplicationPause(true);
        EngineHost.ApplicationQuit();
    }

    // The active menu, coins, megatokens, and the text of every active text mesh by its path.
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("menu: ").Append(Scene.menu.activeMenu)
            .Append("  coins: ").Append(Scene.stats.coins)
            .Append("  megatokens: ").Append(Scene.stats.megaTokens).Append('\n');
        foreach (string line in Texts())
        {
            sb.Append(line).Append('\n');
        }
        return sb.ToString();
    }

    // The grid from the pixel's line down to the screen's bottom, a line a row, a character a column:
    // @ the pixel, # a shape's cell to paint, + painted, o a white pixel, $ a coin, * a gem, ! a power-up, . empty.
    public static string Field()
    {
        const string kinds = ".#+#o$!!!!*!!!";   // by GridData.GridDataType (a cell being painted is still the shape's)
        PlayerClass p = Scene.grid.player;
        StringBuilder sb = new StringBuilder();
        for (LinkedListNode<GridManager.Line> line = p.playerLine; line != null && line.Value.yPos > Scene.grid.cam.transform.position.y; line = line.Next)
        {
            for (int c = 0; c < line.Value.objects.Length; c++)
            {
                sb.Append(line == p.playerLine && c >= p.minPos && c <= p.maxPos ? '@' : kinds[(int)line.Value.objects[c].type]);
            }
            sb.Append('\n');
        }
        return sb.ToString();
    }

    // "path: text" for every active text mesh with a text.
    public static List<string> Texts()
    {
        List<string> lines = new List<string>();
        foreach (tk2dTextMesh t in Active<tk2dTextMesh>())
        {
            string shown = t.shownText;
            if (shown.Trim().Length > 0) lines.Add(PathOf(t.transform) + ": " + shown.Replace("\n", " | "));
        }
        return lines;
    }

    // The path of every button a tap would click now.
    public static List<string> Buttons()
    {
        List<string> paths = new List<string>();
        foreach (tk2dButton b in Active<tk2dButton>())
        {
            if (b.enabled && b.targetObject != null && b.messageName.Length > 0) paths.Add(PathOf(b.transform));
        }
        return paths;
    }

    static List<T> Active<T>() where T : Component
    {
        List<T> found = new List<T>();
        foreach (GameObject root in EngineHost.Roots)
        {
            found.AddRange(root.transform.GetComponentsInChildren<T>(false));
        }
        return found;
    }

    // The object at a path as PathOf writes it (the first root of its name, then its children): "name#2"
    // is the third child of that name.
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        GameObject t = null;
        foreach (GameObject root in EngineHost.Roots)
        {
            if (t == null && root.name == parts[0]) t = root;
        }
        for (int i = 1; i < parts.Length && t != null; i++)
        {
            string[] w = parts[i].Split('#');
            int n = w.Length > 1 ? int.Parse(w[1]) : 0;
            GameObject next = null;
            for (int c = 0; c < t.transform.childCount && next == null; c++)
            {
                Transform child = t.transform.GetChild(c);
                if (child.name == w[0] && n-- == 0) next = child.gameObject;
            }
            t = next;
        }
        return t;
    }

    public static string PathOf(Transform t)
    {
        string path = Step(t);
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            path = Step(p) + "/" + path;
        }
        return path;
    }

    static string Step(Transform t)
    {
        int n = 0;
        for (int c = 0; t.parent != null && t.parent.GetChild(c) != t; c++)
        {
            if (t.parent.GetChild(c).name == t.name) n++;
        }
        return n > 0 ? t.name + "#" + n : t.name;
    }
}
