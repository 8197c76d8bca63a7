/*
 * Ends the level when the player enters this trigger: it plays the win sound and effect, opens the
 * level-complete panel, writes the level number saved under "LoadFromLeft" (1 if unset) into the
 * label, and sets the player's splineMove stop flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishPointSc : MonoBehaviour
{
    private UIManager uimgr;
    public Text lvlcmpltetxt;
    // Start is called before the first frame update
    void Start()
    {
        uimgr = FindObjectOfType<UIManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("test");
        if(other.gameObject.tag=="Player")
        {
            audiomanager.instance.Playwin();
            uimgr.LevelCompletePanel();
            lvlcmpltetxt.text = "关卡 " + PlayerPrefs.GetInt("LoadFromLeft",1);

            other.gameObject.GetComponent<SWS.splineMove>().stop = true ;
        }
    }
}
