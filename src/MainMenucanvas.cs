using UnityEngine;

using UnityEngine.SceneManagement;

public class MainMenucanvas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // This read's result is discarded; a missing key just reads as 1 elsewhere.
        PlayerPrefs.GetInt("LoadFromLeft", 1);
        Invoke("OnClickPlayButton", 0.7f);
    }


    public void OnClickPlayButton()
    {
        // Picks a build index from 0 to 14, since Range with ints excludes the upper bound; index
        // 0 may be this menu scene itself.
        SceneManager.LoadScene(Random.Range(0, 15));
    }
}
