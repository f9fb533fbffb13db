/*
 * Spins its object about its local Y axis at speed degrees per second, 2000 by default.
 */
using UnityEngine;

public class RotatingAnimation : MonoBehaviour
{
	public float speed = 2000f;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		transform.Rotate(0f, Time.deltaTime * speed, 0f);
	}
}
