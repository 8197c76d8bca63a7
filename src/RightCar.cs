using UnityEngine;

public class RightCar : MonoBehaviour
{
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MoveEnemy();
    }

    /// <summary>
    /// Moves along local -x at speed units per second.
    /// </summary>
    public void MoveEnemy()
    {
        transform.Translate(Vector3.left * speed * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Sleep only affects physics, so the script is disabled too to stop Translate.
        if (other.gameObject.tag == "endmove")
        {
            gameObject.GetComponent<Rigidbody>().Sleep();
            enabled = false;
        }
    }
}
