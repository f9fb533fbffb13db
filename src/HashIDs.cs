/*
 * Caches Animator hashes of a state name and two parameter names in Awake; the fields stay zero
 * until Awake has run.
 */
using UnityEngine;

public class HashIDs : MonoBehaviour
{
	public int locomotionState;
	public int speedFloat;

	public int angularSpeedFloat;
	void Awake()
	{
		 locomotionState=Animator.StringToHash("Base Layer.Locomotion");
		 speedFloat = Animator.StringToHash("Speed");
		 angularSpeedFloat = Animator.StringToHash("AngularSpeed");
	}
	  
}
