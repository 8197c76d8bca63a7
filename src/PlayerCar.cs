/*
 * Tracks the player car's progress and coins and moves on to the next level. Awake records the
 * start and finish positions, so finishobj must be assigned. Start fills the level labels from the
 * "LoadFromLeft" key and computes the straight-line total distance. Each Update updates the coin
 * text and fills the progress bar with the distance from the start divided by that total.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerCar : MonoBehaviour
{
    /// <summary>
    /// Static fields keep their values across scene loads; SetScore resets score, but nothing in
    /// this class resets coinsCollected.
    /// </summary>
    public static int score,coinsCollected;
    public Text scoretxt,cointxt,lvltxt,lvlnxt;
    public float TotalDistance,currentdistance;
    public UIManager uimgr;
    public Transform finishobj;
    public Vector3 startpoint,endpoint;
    public Image levelStatus;
    public int temp;
    private int levelnumber;
    // Start is called before the first frame update
    void Awake()
    {
        Time.timeScale = 1;
        uimgr = FindObjectOfType<UIManager>();
        startpoint = transform.position;
        endpoint = finishobj.transform.position;
    }

    private void Start()
    {
        levelnumber = PlayerPrefs.GetInt("LoadFromLeft", 1);
        levelStatus.fillAmount = 0;
        lvltxt.text = levelnumber.ToString();
        lvlnxt.text = (levelnumber + 1).ToString();
        TotalDistance = Vector3.Distance(startpoint, endpoint);
    }

    // Update is called once per frame
    void Update()
    {
        MoveCar();
        cointxt.text = coinsCollected.ToString();
    }
    public void MoveCar()
    {
       
        // While the button is held and the spline is not stopped, heldFrames rises once per frame;
        // the text shows heldFrames+1, so it starts at 3.
        if (Input.GetMouseButton(0)&&!GetComponent<SWS.splineMove>().stop)
        {
            heldFrames++;
            scoretxt.text = (heldFrames+1).ToString();
        }

        currentdistance = Vector3.Distance(startpoint, transform.position);
        // The bar tracks straight-line distance from the start: with a total of 50 and the car 25
        // units away it reads 0.5. Image clamps fillAmount to the range 0 to 1.
        levelStatus.fillAmount = currentdistance / TotalDistance;
    }
private int heldFrames = 1;

    private void OnTriggerEnter(Collider other)
    {
        
        if(other.gameObject.tag=="Coin")
        {
           other.gameObject.GetComponent<ParticleSystem>().Play();
            audiomanager.instance.PlayCoin();
            // Each coin adds 2, and its object is destroyed after a 2-second delay, so its
            // particle system keeps playing until then.
            coinsCollected+= 2;
            DestroyCoins(other.gameObject);
        }
    }

    public int GetScore()
    {
        // Past the halfway mark each call adds 10, otherwise 5; at 30 of 50 units, for example,
        // score goes from 0 to 10.
        if (currentdistance > TotalDistance/2)
        {
            score += 10;
            scoretxt.text = score.ToString();
            print("in if of score");
        }
        else
        {
            score += 5;
            scoretxt.text =score.ToString() ;
            print("in else of score");
        }
        return score;

    }

    private void DestroyCoins(GameObject g)
    {
        Destroy(g, 2f);
    }

    public void SetScore(int value)
    {
        score = value;
    }

    public void CalculateTotalDistance()
    {
    }

    public void LoadNextLevel()
    {
        // The saved level counts as 1 when unset, so the first call stores 2. Random.Range with
        // ints excludes the upper bound, so the build index is 0 to 14. The image ad uses ID 2,
        // which keeps it an interstitial even on cps channels.
        PlayerPrefs.SetInt("LoadFromLeft", PlayerPrefs.GetInt("LoadFromLeft",1)+1);
        SceneManager.LoadScene(Random.Range(0,15));
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2);
    }
}
