using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform playercar;
    // Start is called before the first frame update
    void Start()
    {
        stop = false;
    }
    public float Speed;
    public Vector3 offset;
    public bool stop = false;

    // Update is called once per frame
    void LateUpdate()
    {
        // Crash handlers set stop so the camera stays put after a collision.
        if(!stop)
        {
            Vector3 pos = playercar.transform.position+offset;
            transform.position = Vector3.Lerp(transform.position, pos, Speed);
        }
    }
}
