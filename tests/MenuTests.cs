/*
 * Covers the scripts that run outside a level. The splash loader and main menu are each timed by
 * counting 0.25 s or 0.1 s frames until the active scene changes. The spline input demo is checked
 * through its immediate-mode GUI output, and the audiomanager singleton across a scene load.
 */
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The splash loader, the main menu, the waypoint input demo and the audio manager.
/// </summary>
public class MenuTests : WorldTest
{
    [Fact]
    public void SplashLoadsItsSceneAfterWaitTime()
    {
        var g = Level.Make("Splash");
        var splash = g.AddComponent<LoadScence>();
        Serialize(splash, "WaitTime", 1f);
        Serialize(splash, "ScenceName", "Menu");
        g.SetActive(true);

        // At 1.0 s no scene has loaded yet; the load shows by 1.25 s.
        Frames(4, 0.25f);
        Assert.Null(SceneManager.GetActiveScene().name);
        World.Frame(0.25f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MainMenuPlaysARandomSceneAfterSevenTenths()
    {
        SceneManager.LoadScene("Menu");
        World.Frame(0.1f);
        new GameObject("Menu").AddComponent<MainMenucanvas>();

        // A scene loaded by name has build index -1, so -1 after 0.7 s means the menu has not
        // moved on; the eighth frame loads a random index from 0 to 14.
        Frames(7);
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        World.Frame(0.1f);
        Assert.InRange(SceneManager.GetActiveScene().buildIndex, 0, 14);
    }

    [Fact]
    public void InputDemoWaitsWithInfoUntilUpArrow()
    {
        var g = new GameObject("Mover");
        var move = g.AddComponent<splineMove>();
        move.path = new[] { new Vector3(0, 0, 100) };
        move.speed = 10;
        var demo = g.AddComponent<CameraInputDemo>();

        World.Frame(0.1f);
        Assert.False(move.tween.IsPlaying());
        Assert.Equal(new Vector3(0, 0, 0), g.transform.position);
        Assert.Equal(new[] { "Box ", "Label Welcome to this customized input example" }, GUI.drawn);
        demo.ShowInformation("Press Up to drive");
        World.Frame(0.1f);
        Assert.Contains("Label Press Up to drive", GUI.drawn);
        // The up arrow starts the tween and hides the GUI; at speed 10, one 0.1 s frame moves the
        // mover 1 unit toward z 100.
        Input.PressKey(KeyCode.UpArrow);
        World.Frame(0.1f);
        Assert.True(move.tween.IsPlaying());
        Assert.Empty(GUI.drawn);
        World.Frame(0.1f);
        Assert.Equal(1, g.transform.position.z, 3);
    }

    [Fact]
    public void AudioManagerKeepsTheFirstAndPlaysEachClip()
    {
        var audio = new Level().audio;
        var second = new GameObject("Audio 2");
        second.AddComponent<audiomanager>();
        World.Frame(0.1f);

        Assert.Same(audio, audiomanager.instance);
        // A second audiomanager removes its own component but keeps its GameObject, which a later
        // scene load destroys while the first instance survives.
        Assert.Null(second.GetComponent<audiomanager>());
        Assert.True(second);
        audio.PlayHorn();
        audio.PlayCoin();
        audio.playhit();
        audio.PlayBreak();
        audio.Playwin();
        Assert.Equal("horn coin hit break win", string.Join(" ", audio.AS.played.ConvertAll(c => c.name)));
        SceneManager.LoadScene(2);
        World.Frame(0.1f);
        Assert.True(audiomanager.instance);
        Assert.False(second);
    }
}
