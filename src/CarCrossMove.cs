/*
 * Moves a vehicle a fixed distance along its own forward axis every frame, reverses it on triggers
 * and ends the run on contact with the player. Start tags it "Vehicle" for Horn and finds the
 * UIManager used by the collision handler.
 */
using UnityEngine;

public class CarCrossMove : MonoBehaviour
{
    public UIManager uim;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.tag = "Vehicle";
       uim= FindObjectOfType<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        MoveCar();
    }
    public void MoveCar()
    {
        // The speed is applied per frame, with no Time.deltaTime, so movement per second follows
        // the frame rate.
        transform.Translate(Vector3.forward * speed);
    }

    private void OnTriggerEnter(Collider other)
    {
        // An "endmove" trigger shifts z by +1, any other trigger by -1; either way the car turns
        // 180 degrees and takes one step.
        if (other.gameObject.tag == "endmove")
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 1f);
            transform.Rotate(new Vector3(0, 180f, 0));
            transform.Translate(-(Vector3.forward * speed));
        }
        else
        {
            print("in else part");
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 1f);
            transform.Rotate(new Vector3(0, -180f, 0));
            transform.Translate(Vector3.forward * speed);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            uim.GameOverPanelActive();
            audiomanager.instance.playhit();

            // Disabling this script stops MoveCar, freeing the constraints hands this car to
            // physics, and CameraFollow.stop holds the camera where it is.
            GetComponent<CarCrossMove>().enabled = false;
            collision.gameObject.GetComponent<SWS.splineMove>().stopmovement();
            collision.gameObject.transform.Rotate(new Vector3(32, 123, 23));
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            FindObjectOfType<CameraFollow>().stop = true;
        }

    }
}
