/*
 * Plays the race in a separate process through Session and reads the printed output: road
 * recycling and levels, overtaking, the HUD, banners, pause, crash and game over, and replay.
 * Every builds runs of frames and screens, and Number picks the highest figure printed after a
 * label.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The race's jobs, played through the example as a user would.</summary>
public class RaceTests
{
    /// <summary>
    /// One saved score of 1000 by Zed and Bob as the current user, so the game-over name field
    /// starts as "Bob" and shows 1000 as the best.
    /// </summary>
    static readonly string HighScoreOf1000ByBob = Session.Scores(("Zed", 1000)) + "<currentUser>Bob</currentUser>";

    /// <summary>
    /// Every(30, 2) gives "frames 30", "screen", "frames 30", "screen".
    /// </summary>
    static string[] Every(int frames, int times) => Enumerable.Range(0, times).SelectMany(_ => new[] { "frames " + frames, "screen" }).ToArray();

    /// <summary>
    /// The largest quoted integer after the label anywhere in the output, or -1 if there is none;
    /// "label X \"44\"" and "label X \"89\"" give 89.
    /// </summary>
    static int Number(string output, string label) =>
        Regex.Matches(output, Regex.Escape(label) + " \"(\\d+)\"").Select(m => int.Parse(m.Groups[1].Value)).DefaultIfEmpty(-1).Max();

    [Fact]
    public void RideRecyclesTheRoadPassesATunnelAndRisesInLevelAndSpeed()
    {
        // Held touch and full tilt: fast, at the road's edge, clear of the traffic.
        var s = new Session().Play(Tap.IntoRace, "touch on", "tilt 1", Every(30, 12));
        Assert.Contains("label 440,10,150,60 \"Level-0\"", s.Screen());
        // Full tilt holds the bike at x 3.2.
        Assert.Contains("renderer moto2_1 at (3.2, 0.5,", string.Join("\n", s.Screen()));
        int topSpeedBefore = Number(s.Output, "label 24,76.2,40,30");
        Assert.Equal(89, topSpeedBefore);

        // A new run from the menu, long enough to pass the first tunnel into level 1.
        s.Play(Tap.IntoRace, "touch on", "tilt 1", Every(30, 25));
        Assert.Contains("label 440,10,150,60 \"Level-1\"", s.Screen());
        Assert.True(Number(s.Output, "label 24,76.2,40,30") > topSpeedBefore);
        // A sea road piece has been moved ahead to z between 400 and 599.
        Assert.Matches(@"renderer searoad\d at \(0, 0, (4\d\d|5\d\d)\)", s.Output);
        Assert.Contains("renderer bridge1", s.Output);
        // Cars changing lane blink their indicators: slot 0 or 2 of their texture set.
        Assert.Matches(@"Car\(Clone\) at .* texture=car\d[A-Za-z]+[02]\r?\n", s.Output);
    }

    [Fact]
    public void OvertakingScoresWithFloatingDigitsAndASound()
    {
        // Sixty screens ten frames apart, so passing cars and floating digits are caught.
        var s = new Session().Play(Tap.IntoRace, "touch on", "tilt 1", Every(10, 60));
        Assert.Contains("] sound: score", s.Output);
        Assert.True(Number(s.Output, "label 25,205,200,50") > 0);
        // The score digits are fading, with alpha between 0 and 1.
        Assert.Matches(@"guitexture digit\d\(Clone\) at [\d.]+,[\d.]+ alpha=0\.\d\d", s.Output);
    }

    [Fact]
    public void HudShowsSpeedInMphOrKmhGearScoreLevelAndPause()
    {
        // No touch, so the bike stays slow in the default unit.
        var s = new Session().Play(Tap.IntoRace, "tilt 1", "frames 150", "screen");
        string[] hud = s.Screen();
        Assert.Contains("texture 0,0,200,200 bashboardBg", hud);
        Assert.Contains("texture 20,15,180,180 speedTexture0", hud);
        Assert.Contains("label 24,76.2,40,30 \"44\"", hud);
        Assert.Contains("texture 120,3,50,50 gearLevel1", hud);
        Assert.Contains("label 25,205,200,50 \"000000\"", hud);
        Assert.Contains("label 440,10,150,60 \"Level-0\"", hud);
        Assert.Contains("button 490,0,150,60 style=pauseBtn bg=pauseBtn \"\"", hud);
        Assert.Contains("rotate 0 around 110,92.2", hud);

        s = new Session().WriteXml("<isMph>1</isMph>").Play(Tap.IntoRace, "tilt 1", "touch on", "frames 150", "screen");
        hud = s.Screen();
        Assert.Contains("texture 0,0,200,200 basehboardKphBg", hud);
        // With the unit flag saved as 1 and touch held, the figure, bar and gear reach 143, bar 11
        // and gear 5.
        Assert.Contains("label 24,76.2,40,30 \"143\"", hud);
        Assert.Contains("texture 20,15,180,180 speedTexture11", hud);
        Assert.Contains(hud, l => l.EndsWith(" gearLevel5"));
    }

    [Fact]
    public void BannersShowReadyGoHintsCarefulSpeedUpAndNewRecord()
    {
        // A saved best of 5 is low enough for the new record banner; touch starts only after 300
        // frames so the touch hints come first.
        var s = new Session().WriteXml(Session.Scores(("Zed", 5)))
            .Play(Tap.IntoRace, "tilt 1", Every(30, 10), "touch on", Every(30, 20));
        foreach (string banner in new[] { "ready", "go", "info_touch", "info_touch_icon", "info_control", "becareful", "speedup", "newrecord" })
            Assert.Contains($"guitexture {banner}(Clone) at", s.Output);
    }

    [Fact]
    public void PauseByButtonKeyOrBackgroundResumesReplaysOrGoesToTheMenuAndSavesToggles()
    {
        var s = new Session().Play(Tap.IntoRace, "tilt 1", "frames 30", Tap.Pause, "screen", "frames 30", "screen");
        Assert.Contains("texture 0,0,640,960 pauseBg", s.Screen());
        // The bike's line in the last screen matches its first printed line, so 30 paused frames
        // did not move it.
        Assert.Equal(s.Screen().First(l => l.StartsWith("renderer moto2_1")), s.Output.Split('\n').Select(l => l.Trim()).First(l => l.StartsWith("renderer moto2_1")));

        // Pausing by the back key; the two toggles are saved at once, before Resume.
        s = new Session().Play(Tap.IntoRace, "tilt 1", "frames 30", "key F12", Tap.PauseSound, Tap.PauseVibrate, "screen", Tap.PauseResume, "screen");
        Assert.Contains("<isMusic>0</isMusic>", s.Xml);
        Assert.Contains("<isVibrat>0</isVibrat>", s.Xml);
        Assert.DoesNotContain(s.Screen(), l => l.Contains("pauseBg"));

        // Backgrounding the app pauses the race as well; Replay then loads the race a second time.
        s = new Session().Play(Tap.IntoRace, "frames 30", "suspend", Tap.PauseSound, "frames 1", "screen", Tap.PauseReplay, "frames 1");
        Assert.Contains("button 160,457.1,100,100 style=soundBtn bg=soundOnBtn \"\"", s.Screen());
        Assert.Equal(2, Regex.Matches(s.Output, "level loaded: 1 3DMoto").Count);

        // Another run on the same data folder: Menu from the pause screen leads to the menu scene
        // after the race.
        s.Play(Tap.IntoRace, "frames 30", "key F12", Tap.PauseMenu);
        Assert.Contains("level loaded: 0 Menu", s.Output.Substring(s.Output.IndexOf("level loaded: 1 3DMoto")));
    }

    [Fact]
    public void CrashVibratesThenGameOverTakesANameAndSubmitsEveryPressButSavesOnce()
    {
        var s = new Session().WriteXml(HighScoreOf1000ByBob)
            .Play(Tap.IntoRace, Tap.Crash, "screen", Tap.NameField, "type ABCDEFGHIJKLMNOPQRSTUVWXYZ0123", Tap.Submit, Tap.NameField, "type Other", Tap.Submit, Tap.OverMenu);
        Assert.Contains("] vibrate", s.Output);
        Assert.Contains("field 106,249.4,350,50 \"Bob\"", s.Output);
        Assert.Contains("label 355.6,436.4,160,30 \"1000\"", s.Output);
        Assert.Contains("texture 53,64,540,600 gameOverBg", s.Output);
        Assert.Equal(2, Regex.Matches(s.Output, "native: leaderboard score 10 submitted").Count);
        Assert.Contains("<name>ABCDEFGHIJKLMNOPQRSTUVWXY</name>", s.Xml);
        Assert.DoesNotContain("Other", s.Xml);
        Assert.EndsWith("level loaded: 0 Menu", s.Output.Split('\n').Last(l => l.Contains("level loaded")));
    }

    [Fact]
    public void GameOverNewRecordWithoutVibrationAndBackKeySavesAndGoesToTheMenu()
    {
        // With no saved scores, the 10 of this crash is a new record.
        var s = new Session().WriteXml("<isVibrat>0</isVibrat>").Play(Tap.IntoRace, Tap.Crash, "screen", "key F12");
        Assert.DoesNotContain("] vibrate", s.Output);
        Assert.Contains("texture 53,64,540,600 gameOverNewRecordBg", s.Screen());
        Assert.Contains("label 355.6,436.4,160,30 \"10\"", s.Screen());
        Assert.Contains("<name>Player1</name>", s.Xml);
        // The back key saves under the default name and leaves the current user empty.
        Assert.Contains("<currentUser />", s.Xml);
        Assert.EndsWith("level loaded: 0 Menu", s.Output.Split('\n').Last(l => l.Contains("level loaded")));
    }

    [Fact]
    public void ReplayFromGameOverSavesAndStartsANewRun()
    {
        // Replay saves the run before the new race starts from a zero score.
        var s = new Session().Play(Tap.IntoRace, Tap.Crash, Tap.OverReplay, "frames 30", "screen");
        Assert.Contains("<score>10</score>", s.Xml);
        Assert.Contains("label 25,205,200,50 \"000000\"", s.Screen());
        Assert.DoesNotContain(s.Screen(), l => l.Contains("gameOver"));
    }
}
