/*
 * Sounds an alarm once the vertical axis has been held near full deflection long enough. It plays
 * the Alarm audio source and broadcasts AlarmOn to dushman and its children.
 */
using UnityEngine;

public class alarmon : MonoBehaviour
{
	public GameObject dushman;
	
	private float checkrun;
	
	private bool done;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		if (CnControls.CnInputManager.GetAxis("Vertical") > 0.9f || CnControls.CnInputManager.GetAxis("Vertical") < -0.9f)
		{
			// Adds timeScale each frame, so 300 is about 300 frames at normal speed, and nothing
			// builds up while timeScale is 0.
			checkrun += Time.timeScale;
		}
		
		if (checkrun > 300f && !done)
		{
			Alarm_On();
			done = true;
			checkrun = 0f;
		}
	}
	
	public void Alarm_On()
	{
		GameObject.Find("Alarm").GetComponent<AudioSource>().Play();
		dushman.BroadcastMessage("AlarmOn");
	}
}
