/*
 * Keeps a spline mover paused until the player presses the up arrow, and shows an info box while
 * it is not playing. Start starts the splineMove and pauses it at once; Update resumes it on
 * UpArrow only when a tween exists and is not playing.
 */
using UnityEngine;
using DG.Tweening;

using SWS;

public class CameraInputDemo: MonoBehaviour 
{
	public string infoText = "Welcome to this customized input example";
	
	private splineMove myMove;
	
	// Set initial data
	void Start () 
	{
		myMove = gameObject.GetComponent<splineMove>();
        myMove.StartMove();
        myMove.Pause();
	}
	
    void OnGUI()
    {
        // The box is hidden while the tween plays; ShowInformation replaces the text it shows.
        if(myMove.tween != null && myMove.tween.IsPlaying())
        {
            return;
        }
        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), "");
        GUI.Label(new Rect(Screen.width - 130, (Screen.height / 2) + 10, 110, 90), infoText);
    }
	
	// Check to run custom input example
	void Update () 
	{
        if(myMove.tween == null) { return; }
        if(myMove.tween.IsPlaying()) { return; }
		if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            myMove.Resume();
        }
	}
	
	// Just to update current information
	public void ShowInformation(string text)
	{
		infoText = text;
	}
}
