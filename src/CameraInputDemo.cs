using UnityEngine;

public class CameraInputDemo : MonoBehaviour 
{
	private SWS.splineMove myMove;

	// Information
	public string infoText = "Welcome to this customized input example";
	
	void Start() 
	{
		// get the component
		myMove = gameObject.GetComponent<SWS.splineMove>();
		// For custom input, we start the motion and pause it direct afterwards
		myMove.StartMove();
		myMove.Pause();
	}

	void Update()
	{
		// Resume is only possible while the tween exists and is paused. The arrow key does nothing
		// once moving.
		if (myMove.tween != null && myMove.tween.isPaused == true)
		{
			if (Input.GetKeyDown(KeyCode.UpArrow))
			{
				// Press 'Arrow Up' to start the motion
				myMove.Resume();
			}
		}
	}

	void OnGUI()
	{
		if (myMove.tween != null && myMove.tween.isPaused == false)
		{
			// dont show information when tween is running
			return;
		}
		
		// info box
		GUI.Box(new Rect(Screen.width - 150, Screen.height/2, 150, 100), string.Empty);
		// The label sits 20 px inside the 150-wide box and 10 px below its top.
		Rect r = new Rect(Screen.width - 130, Screen.height/2 + 10, 110, 90);
		GUI.Label(r, infoText);
		
	}

	// Show/Change the information if needed
	public void ShowInformation(string text)
	{
		infoText = text;
	}

}
