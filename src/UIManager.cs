/*
 * Switches between the HUD, game-over and level-complete panels and handles the retry, pause,
 * resume, play and exit buttons. The game-over and level-complete panels each request an image ad
 * with ID 1 through SDKManager, which on cps channels becomes a full-screen video. Pause and
 * resume set Time.timeScale to 0 or 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    public GameObject hudpanel,gameoverpanel,levlcompltepanel;
    public PlayerCar pc; 
    // Start is called before the first frame update
    void Start()
    {
       // Shows only the HUD at scene start; all three panel fields must be assigned.
       HudPanel();
        
        Time.timeScale = 1;
        pc = FindObjectOfType<PlayerCar>();

    }

    public void HudPanel()
    {
        hudpanel.SetActive(true);
        gameoverpanel.SetActive(false);
        levlcompltepanel.SetActive(false);
    }

    public void GameOverPanelActive()
    {
        hudpanel.SetActive(false);
        gameoverpanel.SetActive(true);
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1);
    }

    public void LevelCompletePanel()
    {
        levlcompltepanel.SetActive(true);
        // The HUD stays on under the level-complete panel, while game over hides it.
        hudpanel.SetActive(true);

        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 1);
    }

  public void OnClickRetryButton()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        // LoadScene takes effect later in the frame, so pc still refers to this scene's PlayerCar
        // when the static score is reset.
        pc.SetScore(0);
    }

    public void OnPauseGameButton()
    {
        Time.timeScale = 0;
    }

    public void OnResumeGameButton()
    {
        Time.timeScale = 1;
    }

    public void OnClickPlayButton()
    {
        // Loads the build index saved under "test", or 0 if the key is unset.
        SceneManager.LoadScene(PlayerPrefs.GetInt("test"));
        HudPanel();
        Debug.Log("on  play func");

    }

    public void OnClickExitButton()
    {
        Application.Quit();
    }
}
