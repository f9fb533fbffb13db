/*
 * Drives an Animator's damped Speed and AngularSpeed floats from a speed and turn angle, using the
 * hash IDs that HashIDs computes.
 */
using UnityEngine;

public class AnimatorSetup 
{
	private Animator anim;
	private HashIDs hash;
	public float speedDampTime = 0.1f;
	public float angularSpeedDampTime = 0.7f;
	public float angleResponseTime = 0.6f;
	public AnimatorSetup(Animator animator,HashIDs hashIDs)
	{
		anim = animator;
		hash = hashIDs;
	}
	public void Setup(float speed, float angle)
	{
		// The angle becomes a turn rate, e.g. 30 / 0.6 = 50.
		float angularSpeed = angle / angleResponseTime;
		
		anim.SetFloat(hash.speedFloat, speed, speedDampTime, Time.deltaTime);
		
		anim.SetFloat(hash.angularSpeedFloat, angularSpeed, angularSpeedDampTime, Time.deltaTime);
	}
}
