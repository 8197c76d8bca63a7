// Stand-in for Unity's engine services, not Unity's code: time, input, saved settings, logging,
// the screen and GUI, sound, particles and physics parts, as far as the game's scripts call them.
// Sounds, particles, GUI drawing and Quit are printed and recorded, for the host to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode
    {
        UpArrow,
        Escape
    }

    public static class Input
    {
        // Set by the host: whether the left mouse button (a touch) is held.
        public static bool mouseButtonHeld;
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The host presses a key: it reads as down during the next frame only.
        public static void PressKey(KeyCode key)
        {
            down.Add(key);
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseButtonHeld;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    // Kept in a file of key=value lines, so saved values outlive a restart; the host may point
    // path elsewhere.
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, int> Load()
        {
            if (!File.Exists(path))
            {
                return new Dictionary<string, int>();
            }
            return File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Load().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer,
        OSXPlayer,
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        internal static readonly RuntimePlatform machine = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        // This machine's platform, unless the host sets Android to run as on the phone.
        public static RuntimePlatform platform { get; set; } = machine;

        public static bool quitCalled { get; internal set; }

        public static void Quit()
        {
            quitCalled = true;
            Debug.Log("[application] quit");
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class GUI
    {
        // What OnGUI drew in the last frame.
        public static readonly List<string> drawn = new List<string>();

        public static void Box(Rect position, string text)
        {
            drawn.Add("Box " + text);
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add("Label " + text);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip)
        {
            played.Add(clip);
            Debug.Log("[sound] " + clip.name);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[particles] " + gameObject.name);
        }
    }

    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        bool sleeping;

        public void Sleep()
        {
            sleeping = true;
        }

        public bool IsSleeping()
        {
            return sleeping;
        }
    }

    // A box of the given size in world axes, centred on its object.
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}
