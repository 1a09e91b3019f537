// The program's start: builds the scene and starts it as Unity would, then takes the player's
// commands from standard input, one a line, and prints what the player sees.
//   dotnet run --project example/Play [-- --prefs FILE] [--away DAYS]
using System;
using System.Collections.Generic;
using System.Globalization;

public static class Program
{
    /// <summary>
    /// Shown for an unknown command, and in place of a result when tap or key comes without its
    /// argument.
    /// </summary>
    const string Help = "commands: frames N | wait S | tap PATH | touch X Y [S] | swipe DX | scroll DY | key NAME | pause | resume | show | buttons | field | quit";

    public static void Main(string[] args)
    {
        string prefs = "MegaDeadPixel.prefs";
        int away = 0;
        // Each flag reads the word after it, so a flag in the last place, with no value, is
        // ignored; a non-numeric --away makes int.Parse throw before the game starts.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[i + 1];
            if (args[i] == "--away") away = int.Parse(args[i + 1]);
        }
        // Away rewrites the saved data before Start builds the scene, so the scene starts over the
        // moved-back sleep time.
        if (away > 0) Host.Away(prefs, away);
        Host.Start(prefs);
        Console.Write(Host.Show());

        // The texts as last reported; Changes compares each later state against this list.
        List<string> before = Host.Texts();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so
            // "tap   a/b" gives two words.
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            string said = null;
            switch (w[0])
            {
                // A missing or unparsable count runs one frame: "frames x" is Int(w, 1, 1), which
                // returns 1.
                case "frames": Host.Frames(Int(w, 1, 1)); break;
                case "wait": Host.Wait(Float(w, 1, 1)); break;
                case "tap": said = w.Length > 1 ? Host.Tap(w[1]) : Help; break;
                // Missing values fall back to the point 320, 400, held for 0.1 s.
                case "touch": Host.Touch(Float(w, 1, 320), Float(w, 2, 400), Float(w, 3, 0.1f)); break;
                case "swipe": Host.Swipe(Float(w, 1, 0)); break;
                case "scroll": Host.Scroll(Float(w, 1, 0)); break;
                case "key": said = w.Length > 1 ? Host.Key(w[1]) : Help; break;
                case "pause": Host.Pause(); break;
                case "resume": Host.Resume(); break;
                // Commands that only look skip the change report below; show also resets the
                // baseline, so the next report starts from what was just printed.
                case "show": Console.Write(Host.Show()); before = Host.Texts(); continue;
                case "buttons": Console.WriteLine(string.Join("\n", Host.Buttons())); continue;
                case "field": Console.Write(Host.Field()); continue;
                case "quit": Host.Quit(); return;
                default: Console.WriteLine(Help); continue;
            }
            if (said != null) Console.WriteLine(said);
            // Reached only by commands that act; they print the menu line and the text differences
            // they caused.
            before = Changes(before);
            // Checked after every acting command, so a quit the game asks for ends the loop before
            // the next line is read.
            if (UnityEngine.Application.QuitRequested)
            {
                UnityEngine.EngineHost.ApplicationQuit();   // the game closed the app (the exit dialog)
                return;
            }
        }
        // Standard input has ended, and the app is closed as the quit command closes it.
        Host.Quit();
    }

    // Prints the menu line, then the texts that appeared (+) and went (-) since the last command.
    static List<string> Changes(List<string> before)
    {
        List<string> now = Host.Texts();
        // Show's first line is the menu, coins and megatokens line.
        Console.Write(Host.Show().Split('\n')[0] + "\n");
        foreach (string t in now)
        {
            // Lines are compared whole as "path: text", so a text that changes at one path prints
            // as a + line and a - line.
            if (!before.Contains(t)) Console.WriteLine("+ " + t);
        }
        foreach (string t in before)
        {
            if (!now.Contains(t)) Console.WriteLine("- " + t);
        }
        return now;
    }

    static int Int(string[] w, int i, int otherwise)
    {
        int v;
        // An index past the end or an unparsable word both give the fallback.
        return w.Length > i && int.TryParse(w[i], out v) ? v : otherwise;
    }

    static float Float(string[] w, int i, float otherwise)
    {
        float v;
        // The invariant culture makes "0.5" parse the same whatever the machine's locale.
        return w.Length > i && float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : otherwise;
    }
}
