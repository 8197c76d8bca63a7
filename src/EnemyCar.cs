using UnityEngine;

public class EnemyCar : MonoBehaviour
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
    /// Moves along local +x at speed units per second.
    /// </summary>
    public void MoveEnemy()
    {
        transform.Translate(Vector3.right * speed * Time.deltaTime);
    }

    private void OnCollisionEnter(Collision other)
    {
        // Reaching an "endmove" collider puts the rigidbody to sleep and disables the script, so
        // Translate stops moving the transform.
        if (other.gameObject.tag == "endmove")
        {
            gameObject.GetComponent<Rigidbody>().Sleep();
            enabled = false;
        }
    }

}
