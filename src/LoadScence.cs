/*
 * Loads the scene named in ScenceName after WaitTime seconds, using a coroutine started once from
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScence : MonoBehaviour
{

    [SerializeField]
    private float WaitTime;

    [SerializeField]
    private string ScenceName;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
        // WaitForSeconds counts scaled time, so a timeScale of 0 holds the load.
        yield return new WaitForSeconds(WaitTime);
        SceneManager.LoadScene(ScenceName);
    }
}
