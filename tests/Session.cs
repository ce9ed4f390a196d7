using System.Diagnostics;
using Xunit;

/// <summary>
/// Runs the example as a user does: a new process on its own data folder, the commands on
/// standard input, and what it printed back.
/// </summary>
public class Session
{
    public readonly string Data;
    public string Output { get; private set; } = "";

    public Session(string data = null) { Data = data ?? NewFolder(); }

    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "moto-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>The checkout's root folder.</summary>
    public static string Repository
    {
        get
        {
            string folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "Assembly-CSharp.csproj"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }
    }

    public string Xml => File.ReadAllText(Path.Combine(Data, "moto.xml"));

    /// <summary>Writes moto.xml with these DataList elements; the others take their defaults.</summary>
    public Session WriteXml(string elements)
    {
        File.WriteAllText(Path.Combine(Data, "moto.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><DataList>" + elements + "</DataList>");
        return this;
    }

    public static string Scores(params (string name, int score)[] scores) =>
        "<userDataList>" + string.Concat(scores.Select(u => $"<UserData><name>{u.name}</name><score>{u.score}</score></UserData>")) + "</userDataList>";

    public Session Play(params object[] commands) => PlayWith(null, commands);

    /// <summary>Commands are strings or arrays of strings.</summary>
    public Session PlayWith(string proxy, params object[] commands)
    {
        var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "example.dll")}\" --data \"{Data}\" --seed 1")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false,
        };
        // No test reaches the recommend server unless it names one; a closed local port fails at once.
        start.Environment["http_proxy"] = proxy ?? "http://127.0.0.1:9";
        using Process process = Process.Start(start);
        Task<string> reading = process.StandardOutput.ReadToEndAsync();
        foreach (string command in commands.SelectMany(c => c as string[] ?? new[] { (string)c })) process.StandardInput.WriteLine(command);
        process.StandardInput.WriteLine("quit");
        process.StandardInput.Close();
        Assert.True(process.WaitForExit(60000), "the game did not end");
        Output = reading.Result;
        return this;
    }

    /// <summary>The lines of the last screen command.</summary>
    public string[] Screen()
    {
        string[] lines = Output.Split('\n');
        int start = Array.FindLastIndex(lines, l => l.EndsWith("] screen:"));
        Assert.True(start >= 0, "no screen was printed");
        return lines.Skip(start + 1).TakeWhile(l => l.StartsWith("  ")).Select(l => l.Trim()).ToArray();
    }
}

/// <summary>Taps on the example's 640x960 screen: the centres of the buttons the scripts lay out.</summary>
public static class Tap
{
    public const string Play = "click 306 690", MoreGames = "click 130 800", HighScores = "click 246 800", Help = "click 362 800",
        Settings = "click 476 800", RateUs = "click 562 197", Corner = "click 50 50";
    public const string QuitTry = "click 140 671", QuitExit = "click 320 671", QuitCancel = "click 500 671", QuitPicture = "click 316 480";
    public const string RateOk = "click 486 725", RateCancel = "click 151 725";
    public const string Mph = "click 426 350", Kmh = "click 542 350", AutoLock = "click 542 461", Sound = "click 156 583",
        Vibrate = "click 476 583", SettingsBack = "click 596 248";
    public const string Pause = "click 565 30", PauseReplay = "click 178 392", PauseResume = "click 296 375", PauseMenu = "click 450 392",
        PauseSound = "click 210 507", PauseVibrate = "click 386 507";
    public const string NameField = "click 280 274", Submit = "click 263 583", OverMenu = "click 141 650", OverReplay = "click 476 650";

    /// <summary>From the menu through the loading scene into the race.</summary>
    public static readonly string[] IntoRace = { Play, "frames 100" };
    /// <summary>From the start of a race: straight on in the middle lane into a car, then the game-over screen.</summary>
    public static readonly string[] Crash = { "frames 400" };
}
