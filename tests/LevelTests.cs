/*
 * Plays a level built by Level on Android with the oppo channel, so an interstitial request with
 * id 1 is recorded as UShowInterstitialAd(1) rather than turned into a video. Begin builds the
 * level and runs one 0.1 s frame. Tests then move the car or press buttons and advance frames.
 * They check UI panels, labels, played clips, static score counters, the active scene and the
 * recorded bridge calls. Holding the mouse drives the car once StartMove has run, and WorldTest
 * clears the saved level and the static score before each test.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// A level's start, drive, coin, crash, finish and buttons on the example's level, run as on the
/// phone; an "oppo" channel leaves each ad request as the game makes it.
/// </summary>
public class LevelTests : WorldTest
{
    static Level Begin()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.channel = "oppo";
        var level = new Level();
        World.Frame(0.1f);
        return level;
    }

    [Fact]
    public void LevelStartShowsHudAndLabelsOfUnsavedLevelOne()
    {
        // Nothing is saved, so the level label reads 1 and the next-level label reads 2.
        var level = Begin();

        Assert.True(level.ui.hudpanel.activeSelf);
        Assert.False(level.ui.gameoverpanel.activeSelf);
        Assert.False(level.ui.levlcompltepanel.activeSelf);
        Assert.Equal("1", level.car.lvltxt.text);
        Assert.Equal("2", level.car.lvlnxt.text);
        Assert.Equal(0, level.car.levelStatus.fillAmount);
    }

    [Fact]
    public void DrivingCountsHeldFramesAndFillsProgress()
    {
        var level = Begin();
        level.move.StartMove();
        // The button is held for ten frames and then released for five, after which the score
        // label reads 12.
        Input.mouseButtonHeld = true;
        Frames(10);
        Input.mouseButtonHeld = false;
        Frames(5);

        Assert.Equal("12", level.car.scoretxt.text);
        // Progress fill is the car's distance from the origin divided by 60, so a value above 0.2
        // means the car travelled more than 12 units.
        float expected = Vector3.Distance(new Vector3(0, 0, 0), level.car.transform.position) / 60;
        Assert.True(expected > 0.2f);
        Assert.Equal(expected, level.car.levelStatus.fillAmount, 4);
        Assert.Equal("0", level.car.cointxt.text);
    }

    [Fact]
    public void CoinPlaysAndCountsTwoAndIsGoneTwoSecondsLater()
    {
        var level = Begin();
        // Placing the car on the coin collects it in the next frame.
        level.car.transform.position = level.coin.transform.position;
        World.Frame(0.1f);

        Assert.True(level.coin.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("coin", level.audio.AS.played[0].name);
        // One coin adds 2 to the static coinsCollected.
        Assert.Equal(2, PlayerCar.coinsCollected);
        // The coin is still there 1.9 s after pickup and gone at 2.0 s.
        Frames(19);
        Assert.True(level.coin);
        World.Frame(0.1f);
        Assert.False(level.coin);
        Assert.Equal("2", level.car.cointxt.text);
    }

    [Theory]
    [InlineData("bus")]
    [InlineData("car")]
    [InlineData("shuttle")]
    public void TrafficThatHitsThePlayerEndsTheRun(string kind)
    {
        var level = Begin();
        level.move.StartMove();
        var vehicle = Level.Make("Vehicle");
        vehicle.transform.position = level.car.transform.position;
        // The vehicle gets a solid box on the player's spot and a fully frozen body, so the crash
        // handling's release of its constraints can be checked.
        Level.Box(vehicle, new Vector3(2, 1, 2), false);
        var body = vehicle.AddComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.FreezeAll;
        MonoBehaviour traffic = kind == "bus" ? vehicle.AddComponent<BusCrossMove>()
            : kind == "car" ? vehicle.AddComponent<CarCrossMove>() : vehicle.AddComponent<VehicleMovement>();
        vehicle.SetActive(true);
        World.Frame(0.1f);

        // One frame of contact ends the run: game over is shown, the HUD hidden, interstitial 1
        // requested and the hit clip played. The car's tween is gone and the car tipped, the
        // traffic script is disabled, its body freed and the camera stopped.
        Assert.True(level.ui.gameoverpanel.activeSelf);
        Assert.False(level.ui.hudpanel.activeSelf);
        Assert.Contains("UShowInterstitialAd(1)", AndroidJavaObject.calls);
        Assert.Equal("hit", level.audio.AS.played[0].name);
        Assert.Null(level.move.tween);
        Assert.NotEqual(0, level.car.transform.rotation.x);
        Assert.False(traffic.enabled);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.True(level.cameraFollow.stop);
    }

    [Fact]
    public void LeftCarThatHitsThePlayerShowsGameOver()
    {
        var level = Begin();
        var vehicle = Level.Make("LeftCar");
        vehicle.transform.position = level.car.transform.position;
        Level.Box(vehicle, new Vector3(2, 1, 2), false);
        // point1 is set to the car's own transform, so the LeftCar has a target at the player's
        // spot.
        vehicle.AddComponent<LeftCar>().point1 = vehicle.transform;
        vehicle.SetActive(true);
        World.Frame(0.1f);

        Assert.True(level.ui.gameoverpanel.activeSelf);
    }

    [Fact]
    public void FinishCompletesTheLevelAndStopsCounting()
    {
        var level = Begin();
        level.move.StartMove();
        // The finish is lifted to y 2 and the car placed on it; the win particle appears at the
        // same x and z but at y 0.
        level.finish.transform.position = new Vector3(1, 2, 60);
        level.car.transform.position = level.finish.transform.position;
        Input.mouseButtonHeld = true;
        World.Frame(0.1f);
        // The score is read after the finish frame and must not change on a further held frame.
        string score = level.car.scoretxt.text;
        World.Frame(0.1f);

        Assert.Equal("win", level.audio.AS.played[0].name);
        // ToString rounds the components, so the positions are compared without exact float
        // equality.
        Assert.Equal(new Vector3(1, 0, 60).ToString(), GameObject.Find("WinParticle(Clone)").transform.position.ToString());
        Assert.True(level.ui.levlcompltepanel.activeSelf);
        Assert.True(level.ui.hudpanel.activeSelf);
        // The completion label carries level 1.
        Assert.Equal("关卡 1", level.finish.lvlcmpltetxt.text);
        Assert.True(level.move.stop);
        Assert.Equal(score, level.car.scoretxt.text);
        Assert.Contains("UShowInterstitialAd(1)", AndroidJavaObject.calls);
    }

    [Fact]
    public void NextLevelSavesTheLevelAndLoadsARandomScene()
    {
        var level = Begin();
        // Moving on saves level 2: after the scene change a new Level shows 2 and 3, and the old
        // car is destroyed with the scene.
        level.car.LoadNextLevel();
        World.Frame(0.1f);

        Assert.False(level.car);
        // The next scene is picked at random from build indices 0 to 14.
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 0, 14);
        Assert.Contains("UShowInterstitialAd(2)", AndroidJavaObject.calls);
        var next = new Level();
        World.Frame(0.1f);
        Assert.Equal("2", next.car.lvltxt.text);
        Assert.Equal("3", next.car.lvlnxt.text);
    }

    [Fact]
    public void RetryReloadsTheSceneWithScoreZero()
    {
        // Starting in scene 7 lets the test see that retry reloads the same scene.
        SceneManager.LoadScene(7);
        World.Frame(0.1f);
        var level = Begin();
        PlayerCar.score = 30;
        level.ui.OnClickRetryButton();
        World.Frame(0.1f);

        Assert.False(level.car);
        // The SDK object outlives the reload while the car does not.
        Assert.True(level.sdk);
        Assert.Equal(7, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, PlayerCar.score);
    }

    [Fact]
    public void PauseHaltsMoversAndTimersUntilResume()
    {
        var level = Begin();
        level.move.StartMove();
        // Picking up the coin starts its two-second removal, which the pause must also hold back.
        level.car.transform.position = level.coin.transform.position;
        World.Frame(0.1f);
        Vector3 at = level.car.transform.position;
        level.ui.OnPauseGameButton();
        // Three paused seconds leave the car in place and the coin present; twenty frames after
        // resuming, the car has moved and the coin is gone.
        Frames(30);

        Assert.Equal(at, level.car.transform.position);
        Assert.True(level.coin);
        level.ui.OnResumeGameButton();
        Frames(20);
        Assert.NotEqual(at, level.car.transform.position);
        Assert.False(level.coin);
    }

    [Fact]
    public void PlayLoadsTheSavedTestSceneAndExitQuits()
    {
        var level = Begin();
        level.ui.gameoverpanel.SetActive(true);
        // OnClickPlayButton loads the build index saved under "test": the panels switch at once,
        // and the scene changes after one frame.
        PlayerPrefs.SetInt("test", 3);
        level.ui.OnClickPlayButton();

        Assert.True(level.ui.hudpanel.activeSelf);
        Assert.False(level.ui.gameoverpanel.activeSelf);
        World.Frame(0.1f);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        level.ui.OnClickExitButton();
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void ScoreBonusIsFiveBeforeHalfwayAndTenPast()
    {
        var level = Begin();

        Assert.Equal(5, level.car.GetScore());
        // Moving past z 30, halfway along the 60 units that progress uses, raises GetScore from 5
        // to 15, and the label follows.
        level.car.transform.position = new Vector3(0, 0, 31);
        World.Frame(0.1f);
        Assert.Equal(15, level.car.GetScore());
        Assert.Equal("15", level.car.scoretxt.text);
    }
}
