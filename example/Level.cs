using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level as its scene holds it: the SDK and audio managers, the UI with its three panels, the
/// player car on its path to the finish, a coin on the path, a bus crossing between two triggers,
/// and the camera. As when a scene loads, the objects are made inactive, their fields set, and
/// then all are activated, which runs their Awake.
/// </summary>
public class Level
{
    public SDKManager sdk;
    public audiomanager audio;
    public UIManager ui;
    public PlayerCar car;
    public splineMove move;
    public GameObject coin;
    public BusCrossMove bus;
    public FinishPointSc finish;
    public CameraFollow cameraFollow;
    readonly List<GameObject> built = new List<GameObject>();

    public Level()
    {
        sdk = Add("SDK").AddComponent<SDKManager>();

        var sounds = Add("AudioManager");
        audio = sounds.AddComponent<audiomanager>();
        audio.AS = sounds.AddComponent<AudioSource>();
        audio.hit = new AudioClip { name = "hit" };
        audio.Horn = new AudioClip { name = "horn" };
        audio.coin = new AudioClip { name = "coin" };
        audio.Break = new AudioClip { name = "break" };
        audio.win = new AudioClip { name = "win" };
        // The win particles' prefab: the stand-in has no assets, so it stands in the scene.
        audio.WinParticle = Add("WinParticle");
        audio.WinParticle.AddComponent<ParticleSystem>();

        ui = Add("UIManager").AddComponent<UIManager>();
        ui.hudpanel = Add("HudPanel");
        ui.gameoverpanel = Add("GameOverPanel");
        ui.levlcompltepanel = Add("LevelCompletePanel");

        var finishPoint = Add("Finish", "Untagged", new Vector3(0, 0, 60));
        Box(finishPoint, new Vector3(8, 2, 2), true);
        finish = finishPoint.AddComponent<FinishPointSc>();
        finish.lvlcmpltetxt = Add("LevelCompleteText").AddComponent<Text>();

        var player = Add("PlayerCar", "Player", new Vector3(0, 0, 0));
        Box(player, new Vector3(2, 1, 4), false);
        move = player.AddComponent<splineMove>();
        move.path = new[] { new Vector3(3, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 60) };
        move.speed = 10;
        car = player.AddComponent<PlayerCar>();
        car.finishobj = finishPoint.transform;
        car.scoretxt = Add("ScoreText").AddComponent<Text>();
        car.cointxt = Add("CoinText").AddComponent<Text>();
        car.lvltxt = Add("LevelText").AddComponent<Text>();
        car.lvlnxt = Add("NextLevelText").AddComponent<Text>();
        car.levelStatus = Add("LevelStatus").AddComponent<Image>();

        coin = Add("Coin", "Coin", new Vector3(3, 0, 20));
        Box(coin, new Vector3(1, 1, 1), true);
        coin.AddComponent<ParticleSystem>();

        // The bus crosses the road on lane z 30 and comes back on lane z 35.
        var busObject = Add("Bus", "Untagged", new Vector3(-18, 0, 30));
        busObject.transform.rotation = Quaternion.Euler(0, 90, 0);
        Box(busObject, new Vector3(8, 3, 3), false);
        busObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
        bus = busObject.AddComponent<BusCrossMove>();
        bus.speed = 0.3f;
        Box(Add("EndMove", "endmove", new Vector3(20, 0, 32.5f)), new Vector3(2, 4, 12), true);
        Box(Add("TurnBack", "Untagged", new Vector3(-24, 0, 32.5f)), new Vector3(2, 4, 12), true);

        cameraFollow = Add("Camera", "Untagged", new Vector3(0, 8, -10)).AddComponent<CameraFollow>();
        cameraFollow.playercar = player.transform;
        cameraFollow.offset = new Vector3(0, 8, -10);
        cameraFollow.Speed = 0.1f;

        built.ForEach(g => g.SetActive(true));
    }

    GameObject Add(string name, string tag = "Untagged", Vector3 position = default)
    {
        var g = Make(name, tag);
        g.transform.position = position;
        built.Add(g);
        return g;
    }

    /// <summary>
    /// An inactive object, to be activated once its fields are set.
    /// </summary>
    public static GameObject Make(string name, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.SetActive(false);
        return g;
    }

    public static Collider Box(GameObject g, Vector3 size, bool isTrigger)
    {
        var c = g.AddComponent<Collider>();
        c.size = size;
        c.isTrigger = isTrigger;
        return c;
    }
}
