/*
 * Moves a car back and forth between two points and shows the game-over panel when it hits the
 * player. The move flag picks the target: true heads to point1 at speed units per second, false
 * heads to point2. Collisions with "right" and "left" objects flip the flag and turn the car.
 */
using UnityEngine;

public class LeftCar : MonoBehaviour
{
    public float speed;
    public Transform point1;
    public Transform point2;
    public bool move;
    public UIManager uim;
    // Start is called before the first frame update
    void Start()
    {
        move = true;
        uim = FindObjectOfType<UIManager>();
        transform.Rotate(0, 90, 0);
    }

    // Update is called once per frame
    void Update()
    {
        MoveLeftCars();
    }
    public void MoveLeftCars()
    {
        if (move)
        {
            transform.position = Vector3.MoveTowards(transform.position, point1.position, speed * Time.deltaTime);
        }
        else if (!move)
        {
            // This leg moves 0.1 units per frame, whatever the speed or frame time.
            transform.position = Vector3.MoveTowards(transform.position, point2.position, 0.1f);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "right")
        {
            move = true;
            // The 90 and 270 degree turns add up to 360, so a right hit followed by a left hit
            // brings the car back to the heading Start gave it.
            transform.Rotate(0, 90, 0);

        }
        else if (collision.gameObject.tag == "left")
        {
            transform.Rotate(0, 270, 0);
            move = false;
        }
        else if(collision.gameObject.tag=="Player")
        {
            print("force added");
            uim.GameOverPanelActive();
            Debug.Log("player colision");
        }
    }
}   
