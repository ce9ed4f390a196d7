/*
 * Drives the menu scene in a separate process through Session and checks what it prints: the
 * banner, logo and sound cycle, the rate prompt, settings, help, links, high scores, the back key
 * and quit dialog, and the way into the race. Each Play starts a new process on the same data
 * folder and replaces Output, so a later Play begins from the menu again and sees what earlier
 * runs saved.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu's jobs, played through the example as a user would.</summary>
public class MenuTests
{
    [Fact]
    public void MenuStartShowsTheBannerAnimatesTheLogoAndPlaysAClipEveryFiveSeconds()
    {
        // The two screens a few frames apart are there so the logo texture in the last one can be
        // compared with everything drawn before it.
        var s = new Session().Play("frames 3", "screen", "frames 3", "screen", "frames 300");
        Assert.Contains("native: ad banner shown", s.Output);
        Assert.Contains("button 0,0,100,100 style=recommandIconStyle bg=- texture=defaultRecommandIcon1 size=100x100", s.Output);
        Assert.Equal(2, s.Output.Split('\n').Count(l => l.Contains("] sound: audioClips")));
        // The second line of the last screen must not appear among the texture lines printed
        // before that screen, so the logo frame has changed since the first screen.
        Assert.DoesNotContain(s.Screen()[1], s.Output.Substring(0, s.Output.LastIndexOf("screen:")).Split('\n').Where(l => l.Contains("textures")));

        // Only isMusic is written; the other settings take their defaults.
        var silent = new Session().WriteXml("<isMusic>0</isMusic>").Play("frames 160");
        Assert.Contains("sound paused: menuMusic", silent.Output);
        Assert.DoesNotContain("sound: audioClips", silent.Output);
    }

    [Fact]
    public void RatePromptOkOpensTheStoreAndSavesTheFlagCancelCloses()
    {
        // With runTime 5 the prompt is up after two frames; OK opens the store and saves isRate,
        // and a new run then reaches Cancel.
        var s = new Session().WriteXml("<runTime>5</runTime>").Play("frames 2", "screen", Tap.RateOk, "screen", Tap.RateCancel, "screen");
        Assert.Contains("url opened: itms-apps://", s.Output);
        Assert.Contains("<isRate>1</isRate>", s.Xml);
        Assert.Contains("<runTime>7</runTime>", s.Xml);
        Assert.DoesNotContain(s.Screen(), l => l.Contains("rateBg"));
        Assert.Contains(s.Screen(), l => l.Contains("style=playBtn"));
    }

    [Fact]
    public void RatePromptButtonsScaleOnceOnAnotherScreenSize()
    {
        // This test runs the engine in this process, so it points HTTP at a closed local port to
        // keep the recommend fetch from reaching anything.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Engine.Out = new StringWriter();
        // The Session is used only to write the XML into a new folder.
        Application.persistentDataPath = new Session().WriteXml("<runTime>5</runTime>").Data;
        (Screen.width, Screen.height) = (1280, 1920);
        try
        {
            Scenes.Register();
            Engine.LoadLevel(0);
            Engine.Step();
            // The button is 240x160 here, twice the 120x80 the taps at 640x960 aim at (OK's left
            // edge at 426.7 becomes 853.3), so a second scaling would show up as a larger size.
            Assert.Contains("texture 853.3,1371.4,240,160 okBtn", Engine.ScreenLines());
            Assert.Contains("texture 182,1371.4,240,160 cancelBtn", Engine.ScreenLines());
        }
        finally
        {
            (Screen.width, Screen.height) = (640, 960);
            // Screen size and Common.isRate are static and outlive the test, so they go back to
            // the defaults the other tests expect.
            Common.isRate = false;
        }
    }

    [Theory]
    [InlineData("<runTime>5</runTime>", true)]
    [InlineData("<runTime>30</runTime>", true)]
    [InlineData("<runTime>10</runTime>", false)]
    [InlineData("<runTime>30</runTime><isRate>1</isRate>", false)]
    public void RatePromptShowsOnTheRunsIsRateDisplayPicksWhileNotRated(string file, bool shown)
    {
        var s = new Session().WriteXml(file).Play("frames 2", "screen");
        // The prompt counts as shown only when its background fills the whole 640x960 screen.
        Assert.Equal(shown, s.Screen().Any(l => l == "texture 0,0,640,960 rateBg"));
    }

    [Fact]
    public void SettingsSaveEachChoiceAndSwapTheButtonTexture()
    {
        var s = new Session().Play(Tap.Settings, "frames 1", "screen");
        // Starting point before any tap: kphBtn has the kmhBtn texture and the sound button shows
        // soundBtn.
        Assert.Contains("button 492.3,320,100,60 style=kphBtn bg=kmhBtn \"\"", s.Screen());
        Assert.Contains("button 106,533.3,100,100 style=soundBtn bg=soundBtn \"\"", s.Screen());

        // A new run: Settings is opened again before the four toggles, because the process starts
        // back at the menu.
        s.Play(Tap.Settings, Tap.Kmh, Tap.AutoLock, Tap.Sound, Tap.Vibrate, "screen");
        Assert.Contains("<isMph>1</isMph>", s.Xml);
        Assert.Contains("<isAutoLock>1</isAutoLock>", s.Xml);
        Assert.Contains("<isMusic>0</isMusic>", s.Xml);
        Assert.Contains("<isVibrat>0</isVibrat>", s.Xml);
        Assert.Contains("sound paused: menuMusic", s.Output);
        // Each saved choice swaps the texture drawn behind its button.
        Assert.Contains("button 492.3,320,100,60 style=kphBtn bg=kmhOnBth \"\"", s.Screen());
        Assert.Contains("button 376.5,320,100,60 style=mphBtn bg=mphBtn \"\"", s.Screen());
        Assert.Contains("button 492.3,431.4,100,60 style=AutoLockScreenBtn bg=autoLockBtn \"\"", s.Screen());
        Assert.Contains("button 106,533.3,100,100 style=soundBtn bg=soundOnBtn \"\"", s.Screen());
        Assert.Contains("button 426.7,533.3,100,100 style=vibrateBtn bg=vibrationOnBtn \"\"", s.Screen());

        // Switching mph and sound back, then leaving, must save both and close the settings
        // background.
        s.Play(Tap.Settings, Tap.Mph, Tap.Sound, Tap.SettingsBack, "screen");
        Assert.Contains("<isMph>0</isMph>", s.Xml);
        Assert.Contains("<isMusic>1</isMusic>", s.Xml);
        Assert.Contains("sound play: menuMusic", s.Output);
        Assert.DoesNotContain(s.Screen(), l => l.Contains("settingbg"));
    }

    [Fact]
    public void HelpOpensAndAClickClosesIt()
    {
        var s = new Session().Play(Tap.Help, "screen");
        Assert.Contains("button 0,0,640,960 style=helpStyle bg=helpBg \"\"", s.Screen());
        // Any click on the full-screen help button closes it, here one near the bottom-left.
        s.Play(Tap.Help, "click 10 900", "screen");
        Assert.DoesNotContain(s.Screen(), l => l.Contains("helpStyle"));
        Assert.Contains(s.Screen(), l => l.Contains("style=playBtn"));
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheirLinks()
    {
        var s = new Session().Play(Tap.MoreGames, Tap.RateUs);
        Assert.Contains("url opened: http://www.studio.example/moregames/index_iphone.html", s.Output);
        Assert.Contains("url opened: itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=YOUR_APP_ID", s.Output);
    }

    [Fact]
    public void HighScoresHandTheScoreFileToTheNativeScreen()
    {
        // One saved score, so its name must show up in what the native screen is handed.
        var s = new Session().WriteXml(Session.Scores(("Ann", 321))).Play(Tap.HighScores);
        Assert.Contains("native: high scores from " + Path.Combine(s.Data, "moto.xml"), s.Output);
        Assert.Contains("<name>Ann</name>", s.Output);
    }

    [Fact]
    public void BackKeyClosesHelpThenSettingsElseTogglesTheQuitDialog()
    {
        // F12 is the back key; it closes help first and returns to the menu.
        var s = new Session().Play(Tap.Help, "key F12", "screen");
        Assert.Contains(s.Screen(), l => l.Contains("style=playBtn"));
        s.Play(Tap.Settings, "key F12", "screen");
        Assert.Contains(s.Screen(), l => l.Contains("style=playBtn"));
        // F12 opens the quit dialog and a second F12 closes it; Escape does not open it again.
        s.Play("key F12", "screen", "key F12", "key Escape", "screen");
        Assert.DoesNotContain(s.Screen(), l => l.Contains("quitBg"));
        s.Play("key F12", "screen");
        Assert.Contains("texture 0,0,640,960 quitBg", s.Screen());
    }

    [Fact]
    public void QuitDialogTryOpensTheFixedLinkCancelClosesExitQuits()
    {
        var s = new Session().Play("key F12", Tap.QuitTry, Tap.QuitPicture, Tap.QuitCancel, "screen", "key F12", Tap.QuitExit, "frames 5", "screen");
        // Both the Try button and the picture open the same link, so it is counted twice.
        Assert.Equal(2, s.Output.Split('\n').Count(l => l.EndsWith("url opened: http://itunes.apple.com/app/example-freecell/idYOUR_APP_ID?mt=8")));
        Assert.Contains(s.Screen(), l => l.Contains("style=playBtn"));
        Assert.EndsWith("] quit", s.Output.TrimEnd());
    }

    [Fact]
    public void PlayLeadsThroughTheLoadingPercentIntoTheRace()
    {
        // The 0% field is printed on entering the loading scene, 50% shows partway through, and
        // the race level follows.
        var s = new Session().Play(Tap.Play, "frames 91", "screen", "frames 2", "screen", "frames 3");
        Assert.Contains("level loaded: 2 Loading", s.Output);
        Assert.Contains("field 306,471,28,18 \"0%\"", s.Output);
        Assert.Contains("field 306,471,28,18 \"50%\"", s.Screen());
        Assert.Contains("level loaded: 1 3DMoto", s.Output);
    }
}
