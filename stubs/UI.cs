// Stand-in for Unity's UI and scene management, not Unity's code: the parts the game's scripts
// call, written from those calls.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }

        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame: every object that DontDestroyOnLoad does not
    // keep is removed. There are no scene files here, so the new scene starts empty.
    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            World.sceneToLoad = new Scene { buildIndex = sceneBuildIndex };
        }

        public static void LoadScene(string sceneName)
        {
            World.sceneToLoad = new Scene { buildIndex = -1, name = sceneName };
        }
    }
}
