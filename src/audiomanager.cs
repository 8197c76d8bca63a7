/*
 * Plays one-shot game sounds through a single AudioSource and spawns a win effect at the finish.
 * The first instance to run Start becomes the static instance and persists across scenes, and
 * other classes reach it through audiomanager.instance.
 */
using UnityEngine;

public class audiomanager : MonoBehaviour
{
    public static audiomanager instance;
    public AudioSource AS;
    public AudioClip hit;
    public AudioClip Horn;
    public AudioClip coin;
    public AudioClip Break;
    public AudioClip win;
    public GameObject WinParticle;

    // Start is called before the first frame update
    void Start()
    {
        if (instance== null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // A later copy removes only this component, at once, and leaves its GameObject in
            // place.
            DestroyImmediate(this);
        }
    }

    public void PlayHorn()
    {
        AS.PlayOneShot(this.Horn);
    }

    public void PlayCoin()
    {
        AS.PlayOneShot(coin);
    }

    public void playhit()
    {
        AS.PlayOneShot(hit);
       
    }

    public void PlayBreak()
    {
        AS.PlayOneShot(Break);
    }

    public void Playwin()
    {
        AS.PlayOneShot(win);
        Transform finishobj = FindObjectOfType<FinishPointSc>().transform;
        // The effect appears at the finish's x and z with y set to 0, using the prefab's own
        // rotation, so a FinishPointSc must be in the scene.
        Instantiate(
               WinParticle, new Vector3(finishobj.transform.position.x, 0, finishobj.transform.position.z), WinParticle.transform.rotation);
    }
}
