using UnityEngine;
using System.Collections;

public class MessageReceiver : MonoBehaviour 
{
	void MyMethod()
	{
	}
	
	// add these methods to use the Sliding Window events
	void PrintText(string text)
	{
		// called by the 'meet waypoint' event (look at the event window as long as it is choosen)
		Debug.Log(text);
	}

	// add a method to scan the message (current move script) and the value (look ahead waypoint's value)
	void RotateSprite(float newRot)
	{
		// simply change the rotation
		Vector3 angles = transform.eulerAngles;
		// Only the yaw is replaced; x and z rotation are kept.
		angles.y = newRot;
		transform.eulerAngles = angles;
	}

	// do something with the navmeshes using the event window
	IEnumerator SetDestination(UnityEngine.Object target)
	{
		// get the NavMeshAgent component
		NavMeshAgent agent = GetComponent<NavMeshAgent>();
		SWS.navMove myMove = GetComponent<SWS.navMove>();
		// The event must pass a GameObject, since "as" yields null for anything else.
		GameObject tar = target as GameObject;
		myMove.Pause (false);
		myMove.ChangeSpeed (4.0f);
		agent.SetDestination(tar.transform.position);
		 
		// wait if next frame the path is requested
		// while the path has not yet been computed, return and wait...
		// need to check pathPending in this case
		while(agent.pathPending) 
		{
			yield return null;
		}
		
		// until reaches target's position
		float remain = agent.remainingDistance;
		// remainingDistance reads Infinity until it is known, so wait for a finite value within
		// stopping distance and a complete path.
		while(remain == Mathf.Infinity || remain - agent.stoppingDistance > float.Epsilon || agent.pathStatus != NavMeshPathStatus.PathComplete) 
		{
			remain = agent.remainingDistance;
			yield return null;
		}
		// target reached, wait for 4 secs
		yield return new WaitForSeconds(4.0f);
		// Drops from the 4.0 chase speed to 1.5 before resuming the path.
		myMove.ChangeSpeed (1.5f);
		myMove.Resume ();
	}

	// activate target for 6 secs
	IEnumerator ActivateForTime(UnityEngine.Object target)
	{
		GameObject tar = target as GameObject;
		tar.SetActive (true);
		yield return new WaitForSeconds(6.0f);
		tar.SetActive (false);
	}
}
