using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>The recommend server stand-in on a free local port, counting the list requests it served.</summary>
public sealed class RecommendServer : IDisposable
{
    readonly Process server;
    int listRequests;
    public readonly string Proxy;

    public RecommendServer() : this(Path.Combine(Session.Repository, "stubs", "recommend", "server.py")) { }

    /// <summary>
    /// Takes a free port from the system, frees it and hands it to the Python script; only after
    /// the script prints its first line saying it is serving does the constructor return.
    /// </summary>
    internal RecommendServer(string script)
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        server = Process.Start(new ProcessStartInfo("python3", $"\"{script}\" --port {port}") { RedirectStandardOutput = true, RedirectStandardError = true });
        // Each error-stream line naming the list file counts as one list request; the handler runs
        // on another thread, hence the interlocked increment.
        server.ErrorDataReceived += (_, e) => { if (e.Data != null && e.Data.Contains("more_iphone.json")) Interlocked.Increment(ref listRequests); };
        server.BeginErrorReadLine();
        Assert.Contains("serving", server.StandardOutput.ReadLine());
        Proxy = "http://127.0.0.1:" + port;
    }

    /// <summary>
    /// A volatile read, since the counter is written on the event thread.
    /// </summary>
    public int ListRequests => Volatile.Read(ref listRequests);

    public void Dispose() => server.Kill();
}

public class RecommendTests : IClassFixture<RecommendServer>
{
    readonly RecommendServer server;
    public RecommendTests(RecommendServer server) { this.server = server; }

    [Fact]
    public void MenuFetchesTheListShowsTheIconsAndOpensTheGameAgainAfterARace()
    {
        // The server is shared by the class, so only requests made during this test are counted.
        int before = server.ListRequests;
        // The corner icon opens the game, and so does the quit dialog's Try button after the race,
        // giving the two opened links.
        var s = new Session().PlayWith(server.Proxy, "seconds 3", "screen", Tap.Corner, "key F12", "screen", Tap.QuitTry,
            Tap.QuitCancel, Tap.IntoRace, "key F12", Tap.PauseMenu, "frames 2", "screen");
        Assert.Contains("button 0,0,114,114 style=recommandIconStyle bg=- texture=Sky Racer.png size=114x114", s.Output);
        Assert.Contains("button 86,347,460,266 style=recommandIconStyle bg=- texture=Sky Racer2.png size=460x266", s.Output);
        Assert.Equal(2, s.Output.Split('\n').Count(l => l.EndsWith("url opened: http://www.novaplay.example/apps/skyracer")));
        Assert.Contains("button 0,0,114,114 style=recommandIconStyle bg=- texture=Sky Racer.png size=114x114", s.Screen());
        Assert.Equal(4, Directory.GetFiles(s.Data, "*.png").Length);
        Assert.Matches("<lastRunTime>.+</lastRunTime>", s.Xml);
        // Two menu visits, one fetch: the saved lastRunTime keeps the second visit from fetching.
        Assert.Equal(before + 1, server.ListRequests);
    }

    [Fact]
    public void AFailedIconDownloadKeepsTheDefaultIconsAndClearsTheTimeForTheNextStart()
    {
        // The copy holds only the script and the list, with no icon files, so every icon download
        // fails.
        string stub = Path.Combine(Session.Repository, "stubs", "recommend"), root = Session.NewFolder();
        Directory.CreateDirectory(Path.Combine(root, "files", "recommend"));
        File.Copy(Path.Combine(stub, "server.py"), Path.Combine(root, "server.py"));
        File.Copy(Path.Combine(stub, "files", "recommend", "more_iphone.json"), Path.Combine(root, "files", "recommend", "more_iphone.json"));
        using var iconless = new RecommendServer(Path.Combine(root, "server.py"));

        var s = new Session().PlayWith(iconless.Proxy, "seconds 3", "screen");
        Assert.Contains(s.Screen(), l => l.Contains("texture=defaultRecommandIcon1"));
        // A failed download writes 0 as the time, so the next start fetches again.
        Assert.Contains("<lastRunTime>0</lastRunTime>", s.Xml);
        Assert.Empty(Directory.GetFiles(s.Data, "*.png"));
        Assert.Equal(1, iconless.ListRequests);
    }

    [Theory]
    [InlineData(3, true)]
    [InlineData(1, false)]
    public void TheListIsFetchedAtMostEveryTwoDays(int daysAgo, bool fetched)
    {
        int before = server.ListRequests;
        // Written in the invariant culture as the time of the last fetch.
        string last = DateTime.Now.AddDays(-daysAgo).ToString(CultureInfo.InvariantCulture);
        var s = new Session().WriteXml($"<lastRunTime>{last}</lastRunTime>").PlayWith(server.Proxy, "seconds 3", "screen");
        Assert.Equal(fetched ? before + 1 : before, server.ListRequests);
        Assert.Equal(fetched, s.Screen().Any(l => l.Contains("texture=Sky Racer.png")));
        // A fetch replaces the saved time, so the old one is gone only when the list was fetched.
        Assert.Equal(fetched, !s.Xml.Contains(last));
    }
}
