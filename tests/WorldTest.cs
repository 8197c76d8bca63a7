using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty world, with no saved settings and no score carried over.
/// </summary>
public abstract class WorldTest
{
    protected WorldTest()
    {
        World.Clear();
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "driving-game-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        PlayerCar.score = 0;
        PlayerCar.coinsCollected = 0;
    }

    protected static void Frames(int count, float seconds = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            World.Frame(seconds);
        }
    }

    // Sets a serialized field, as the engine does when it loads a scene.
    protected static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
