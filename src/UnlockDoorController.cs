/*
 * At startup, makes the rigidbody of the object named objectName kinematic so that physics no
 * longer moves it.
 */
using UnityEngine;

public class UnlockDoorController : MonoBehaviour
{
	public string objectName;
	
	private void Start()
	{
		if (objectName != null)
		{
			GameObject.Find(objectName).rigidbody.isKinematic = true;
		}
	}
	
	private void Update()
	{
		
	}
}
