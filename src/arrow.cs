/*
 * Keeps its object pointing at target, at Start and again every frame.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
	public Transform target;
	
	private void Start()
	{
		transform.LookAt(target.transform);
	}
	
	private void Update()
	{
		transform.LookAt(target.transform);
	}
}
