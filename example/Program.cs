/*
 * Builds one level, starts the car's path move and steps 0.1-second frames, printing the HUD texts
 * and progress every fifth frame. It stops when the HUD hides, when the level-complete panel
 * shows, or after 200 frames. It then either asks for the next level or prints the game over line.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: builds one level as on the phone, holds the button until the run ends, then
/// presses next level.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        AndroidJavaObject.channel = "store";
        var level = new Level();
        level.move.StartMove();
        Input.mouseButtonHeld = true;
        for (int frame = 1; frame <= 200; frame++)
        {
            World.Frame(0.1f);
            if (frame % 5 == 0)
            {
                PlayerCar car = level.car;
                Console.WriteLine($"level {car.lvltxt.text}, next {car.lvlnxt.text}, score {car.scoretxt.text}, coins {car.cointxt.text}, progress {car.levelStatus.fillAmount:0.00}");
            }
            if (!level.ui.hudpanel.activeSelf || level.ui.levlcompltepanel.activeSelf)
            {
                break;
            }
        }
        if (level.ui.levlcompltepanel.activeSelf)
        {
            Console.WriteLine("level complete panel: " + level.finish.lvlcmpltetxt.text);
            level.car.LoadNextLevel();
            // A scene load asked for during a frame takes effect only at the end of World.Frame,
            // so one more frame runs before the saved level and active scene are read.
            World.Frame(0.1f);
            Console.WriteLine($"saved level {PlayerPrefs.GetInt("LoadFromLeft", 1)}, scene {SceneManager.GetActiveScene().buildIndex} loaded");
        }
        else
        {
            Console.WriteLine("game over panel");
        }
    }
}
