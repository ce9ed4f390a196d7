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

    public string Xml => File.ReadAllText(Path.Combine(Data, "moto.xml"));

    public Session Play(params string[] commands) => PlayWith(null, commands);

    public Session PlayWith(string proxy, params string[] commands)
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
        foreach (string command in commands) process.StandardInput.WriteLine(command);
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
