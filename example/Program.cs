// The start: does Unity's part for the game scripts on the engine stand-in. It builds the three
// scenes, loads scene 0 and reads commands from standard input. An input command runs its frame and
// the next, which shows its result.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        string data = "data";
        int? seed = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
        }
        Game.Start(data, seed);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try { if (!Game.Execute(line)) break; }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Engine.Print("bad command: " + line); }
        }
        // The menu's download thread is not a background thread; it must not keep the program open.
        Environment.Exit(0);
        return 0;
    }
}

public static class Game
{
    public static void Start(string dataDirectory, int? seed)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Directory.CreateDirectory(dataDirectory);
        Application.persistentDataPath = Path.GetFullPath(dataDirectory);
        Application.platform = RuntimePlatform.IPhonePlayer;
        Screen.width = 640;
        Screen.height = 960;
        Time.timeScale = 1;
        if (seed is int s) UnityEngine.Random.seed = s;
        Scenes.Register();
        Engine.LoadLevel(0);
    }

    /// <summary>Runs one command; false once the game or the user quit.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "frames": Frames(int.Parse(rest)); break;
            case "seconds": Frames((int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / Engine.FrameSeconds), true); break;
            case "click":
                string[] xy = rest.Split(' ');
                Engine.Tap(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                Frames(2);
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(rest, true));
                Frames(2);
                break;
            case "type": Engine.Type(rest); Frames(2); break;
            case "touch": Engine.Touch(rest == "on"); break;
            case "tilt": Engine.Tilt(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "suspend": Engine.Suspend(); Frames(1); break;
            case "screen":
                Engine.Print("screen:");
                foreach (string shown in Engine.ScreenLines()) lock (Engine.Out) Engine.Out.WriteLine("  " + shown);
                break;
            case "quit": return false;
            default: Engine.Print("unknown command: " + line); break;
        }
        return !Engine.QuitRequested;
    }

    /// <summary>Paced frames keep to the clock, as on a phone, so that the menu's download thread has its time.</summary>
    static void Frames(int count, bool paced = false)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Step();
            if (paced) System.Threading.Thread.Sleep(Math.Max(0, (int)((i + 1) * Engine.FrameSeconds * 1000 - clock.ElapsedMilliseconds)));
        }
    }
}
