/*
 * Runs the race scene inside this process and sets the bike, cars, touch and tilt by hand to check
 * the scoring, tunnel, pause and speed-gauge rules. StartRace resets the static state that carries
 * over between tests, and StepUntil advances frames until a condition holds.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules under the race, in this process, on the example's race scene.</summary>
public class RaceRuleTests
{
    /// <summary>
    /// Statics such as timeScale, touch, tilt and isMph outlive earlier tests, so each race starts
    /// from these values on a new data folder, with HTTP sent to a closed port.
    /// </summary>
    static GameObject StartRace()
    {
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9");
        Engine.Out = new StringWriter();
        Application.persistentDataPath = Session.NewFolder();
        Time.timeScale = 1;
        Engine.Touch(false);
        Engine.Tilt(0);
        Common.isMph = true;
        Scenes.Register();
        Engine.LoadLevel(1);
        Engine.Step();
        return GameObject.Find("moto2_1");
    }

    static void StepUntil(Func<bool> done)
    {
        // Stops after 5000 frames so a rule that never fires fails the assertion instead of
        // hanging.
        for (int i = 0; i < 5000 && !done(); i++) Engine.Step();
        Assert.True(done());
    }

    [Theory]
    [InlineData(1, false, 0f, 10)]
    [InlineData(2, true, 0f, 25)]
    [InlineData(3, true, 1f, 40)]
    public void OvertakingScoresBySizeGearAndClosePass(int size, bool fast, float bikeX, int expected)
    {
        GameObject bike = StartRace();
        bike.transform.position = new Vector3(bikeX, 0.5f, 0);
        // Every car is stopped in lane 1 at least 5000 ahead, so only the chosen car can be
        // passed.
        for (int i = 0; i < Car.cars.Length; i++)
        {
            CarAI parked = Car.cars[i].GetComponent<CarAI>();
            parked.roadway = 1;
            parked.isTurn = false;
            parked.speed = 0;
            parked.transform.position = new Vector3(-2, 0.5f, 5000 + 50 * i);
        }
        CarAI passed = Car.cars.Select(c => c.GetComponent<CarAI>()).First(ai => ai.size == size);
        passed.roadway = 3;
        // The chosen car sits 20 ahead in lane 3 at x 2, beside the bike.
        passed.transform.position = new Vector3(2, 0.5f, 20);
        Engine.Touch(fast);
        // The speed is set at its limit so the gear asserted below is settled, 5 when fast and 1
        // when slow.
        Car.currentSpeed = fast ? Car.maxSpeed : Car.minSpeed;

        // Waits for the first overtake to score.
        StepUntil(() => Car.score > 0);
        Assert.Equal(fast ? 5 : 1, Car.gear);
        Assert.Equal(expected, Car.score);
        Assert.False(Car.isCrash);
    }

    [Fact]
    public void EachTunnelLaysTheNextSectionRaisesTheLevelAndSpeedsUp()
    {
        GameObject bike = StartRace();
        Engine.Touch(true);
        // Held touch and full tilt keep the bike fast and at the road edge, clear of cars, until
        // it reaches the tunnels.
        Engine.Tilt(1);
        Assert.False(GameObject.Find("BridgeRoadView").renderer.enabled);

        StepUntil(() => GameObject.Find("bridge1") != null);
        Assert.Equal(1, IntoHole.gameLevel);
        // After the first tunnel the level is 1 and the speed limits are 22 and 42.
        Assert.Equal((22f, 42f), (Car.minSpeed, Car.maxSpeed));
        Assert.True(GameObject.Find("BridgeRoadView").renderer.enabled);
        Assert.Equal(3, CameraScript.cameraStatus);
        Assert.True(GameObject.Find("bridge1").transform.position.z > bike.transform.position.z);
        Engine.Step();
        // One frame after the bridge is laid ahead, the sea road behind it is removed.
        Assert.True(GameObject.Find("SeaRoad(Clone)") == null);

        StepUntil(() => GameObject.Find("desert1") != null);
        Engine.Step();
        Assert.Equal(2, IntoHole.gameLevel);
        Assert.True(GameObject.Find("bridge1") == null);

        // The third tunnel brings back the sea road ahead and drops the desert section.
        StepUntil(() => IntoHole.gameLevel == 3 && GameObject.Find("DesertRoad(Clone)") == null);
        Assert.True(GameObject.Find("searoad1").transform.position.z > bike.transform.position.z);
        Assert.True(GameObject.Find("desert1") == null);
        Assert.False(Car.isCrash);
    }

    [Fact]
    public void BackKeyResumeKeepsTheScreenAwakeAsTheResumeButtonDoes()
    {
        StartRace();
        Engine.PressKey(KeyCode.F12);
        Engine.Step();
        // The pause needs two frames to take effect after the key.
        Engine.Step();
        Assert.True(CameraScript.isPause);
        Engine.PressKey(KeyCode.F12);
        Engine.Step();
        Assert.False(CameraScript.isPause);
        // Resuming by the back key must leave the screen set never to sleep.
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }

    [Fact]
    public void SpeedGaugeBucketsNeedleAndFigureInMphAndKmh()
    {
        StartRace();
        // Lets the race run for 70 frames before pausing it.
        for (int i = 0; i < 70; i++) Engine.Step();
        // A paused race keeps the bike's speed; the dashboard still draws it.
        CameraScript.isPause = true;
        // Two frames per setting so the dashboard is redrawn with the new speed and unit.
        List<string> Hud(float speed, bool mph)
        {
            Car.currentSpeed = speed;
            Common.isMph = mph;
            Engine.Step();
            Engine.Step();
            return Engine.ScreenLines();
        }

        List<string> hud = Hud(30, true);
        Assert.Contains("texture 20,15,180,180 speedTexture6", hud);
        // Speed 30 reads 67 in this unit and 107 in the other, with the needle at 90 degrees.
        Assert.Contains("label 24,76.2,40,30 \"67\"", hud);
        Assert.Contains("rotate 90 around 110,92.2", hud);

        hud = Hud(30, false);
        Assert.Contains("texture 0,0,200,200 basehboardKphBg", hud);
        Assert.Contains("label 24,76.2,40,30 \"107\"", hud);

        hud = Hud(15, true);
        // At 15 no speed bar texture is drawn and the needle rests at 0.
        Assert.DoesNotContain(hud, l => l.Contains("speedTexture"));
        Assert.Contains("rotate 0 around 110,92.2", hud);

        hud = Hud(40, true);
        Assert.Contains("texture 20,15,180,180 speedTexture11", hud);
        // At 40 either needle angle is accepted.
        Assert.Contains(hud, l => l == "rotate 180 around 110,92.2" || l == "rotate 190 around 110,92.2");
    }
}
