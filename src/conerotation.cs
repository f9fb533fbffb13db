/*
 * Sweeps its object's Y rotation back and forth, at a fixed X tilt, by 0.5 degrees per frame.
 */
using UnityEngine;

public class conerotation : MonoBehaviour
{
	private bool done;
	private float counter = 35f;
	
	private void Start()
	{
		
	}
	
	
	private void Update()
	{
		// Exact float checks hold because 0.5 steps are exact; the angle first climbs from 35 to
		// 80, then swings between 80 and 33.
		if (counter == 80f)
		{
			done = true;
		}
		
		if (counter == 33f)
		{
			done = false;
		}
		
		transform.rotation = Quaternion.Euler(46.34749f, counter, 0f);
		if (!done)
		{
			counter += 0.5f;
		}
		else
		{
			counter -= 0.5f;
		}
	}
}
