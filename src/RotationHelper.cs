/*
 * Spins the transform endlessly around X with a linear HOTween rotation tween.
 */
using UnityEngine;

public class RotationHelper : MonoBehaviour
{

	public float duration;
	public int rotation;
	// Use this for initialization
	void Start () 
	{
		// Loops(-1) repeats without end, and Incremental starts each loop where the last one
		// ended.
		Holoville.HOTween.HOTween.To (transform, duration, new Holoville.HOTween.TweenParms().Prop("rotation", new Vector3(rotation,0,0)).Ease(Holoville.HOTween.EaseType.Linear).Loops(-1, Holoville.HOTween.LoopType.Incremental));
	}
}
