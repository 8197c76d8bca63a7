using UnityEngine;

public class Horn : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Plays the horn once for each object tagged Vehicle that enters the trigger.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag=="Vehicle")
        {
            audiomanager.instance.PlayHorn();
        }
    }
}
