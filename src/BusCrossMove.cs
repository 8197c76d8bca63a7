/*
 * Moves a vehicle a fixed distance along its own forward axis every frame, turns it around when it
 * enters a trigger, and ends the run when it hits the player. Start tags the object "Vehicle",
 * which Horn checks for, and finds the UIManager that the collision handler later uses for the
 * game-over panel.
 */
using UnityEngine;

public class BusCrossMove : MonoBehaviour
{
    public UIManager uim;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.tag = "Vehicle";
        uim = FindObjectOfType<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        MoveBus();
    }

    public void MoveBus()
    {
        // The step is speed units per frame and is not scaled by Time.deltaTime, so the distance
        // covered each second depends on the frame rate.
        transform.Translate(Vector3.forward*speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        // Any other trigger takes the else branch; both branches shift z by 5 in opposite
        // directions, turn 180 degrees and take one step along the new heading.
        if(other.gameObject.tag=="endmove")
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z +5f);
            transform.Rotate(new Vector3(0,180f,0)) ;
             transform.Translate(-(Vector3.forward*speed));
        }
        else
        {
            print("in else part");
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z -5f);
            transform.Rotate(new Vector3(0, -180f, 0));
            transform.Translate(Vector3.forward*speed);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Player")
        {
            uim.GameOverPanelActive();
            audiomanager.instance.playhit();

            // Disabling this script stops MoveBus, freeing the Rigidbody constraints hands this
            // bus over to physics, and setting CameraFollow.stop holds the camera in place.
            GetComponent<BusCrossMove>().enabled = false;
            collision.gameObject.GetComponent<SWS.splineMove>().stopmovement();
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            collision.gameObject.transform.Rotate(new Vector3(32, 123, 23));
            FindObjectOfType<CameraFollow>().stop=true;
        }
    }
}
