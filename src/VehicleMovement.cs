/*
 * Drives a vehicle along x from its start to EndPoint_x and back, and ends the run when it hits
 * the player. targetX is the current goal. On reaching the end, the car moves to nextPosition_z,
 * turns and aims at the start x. Back at the start, it turns again, restores the saved start
 * position and aims at the end once more.
 */
using UnityEngine;

public class VehicleMovement : MonoBehaviour
{
    public float EndPoint_x, nextPosition_z, Speed;
    Vector3 StartPoint;
    float endX, targetX;
    public UIManager uim;
    void Start()
    {
        gameObject.tag = "Vehicle";
        StartPoint = transform.position;
        endX = EndPoint_x;
        targetX = EndPoint_x;
        uim = FindObjectOfType<UIManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards lands exactly on the target, so the exact float comparisons below match once
        // the car arrives; it moves Speed units per second.
        if (transform.position.x != targetX)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetX, transform.position.y, transform.position.z), Speed * Time.deltaTime);
        }
        else
        {
            // For example, with start x 0, EndPoint_x 20 and nextPosition_z 5, the car reaches x
            // 20, moves to z 5 and turns; at x 0 it returns to the saved start, z included.
            if (transform.position.x == endX)
            {
                transform.position = new Vector3(transform.position.x, transform.position.y, nextPosition_z);
                transform.Rotate(new Vector3(0, 180, 0));
                targetX = StartPoint.x;
            }
            else if (transform.position.x == StartPoint.x)
            {
                transform.Rotate(new Vector3(0, -180, 0));
                transform.position = StartPoint;
                targetX = EndPoint_x;
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject.tag=="Player")
        {
            uim.GameOverPanelActive();
            audiomanager.instance.playhit();

            // Disabling this script stops the back-and-forth, both cars are rotated, and freeing
            // the constraints hands this car to physics. Stopping the player's splineMove and
            // setting CameraFollow.stop end the chase.
            GetComponent<VehicleMovement>().enabled = false;
            collision .gameObject.GetComponent<SWS.splineMove>().stopmovement();
            collision.gameObject.transform.Rotate(new Vector3(32, 123, 23));
            gameObject.transform.Rotate(new Vector3(12, 323, 523));
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            FindObjectOfType<CameraFollow>().stop = true;
        }
    }

    private void OnGamePausebt()
    {
        Time.timeScale = 0;
    }
}
