/*
 * Lets the arrow keys scrub a paused path tween back and forth, placing the object by progress and
 * driving the Animator's Speed value.
 */
using UnityEngine;

public class PathInputDemo : MonoBehaviour 
{
	public float progress;  //0-1;

	private Animator animator;
	private SWS.minimalMove move;

	public float speedMultiplier = 10;

	void Start() 
	{
		animator = GetComponent<Animator>();
		move = GetComponent<SWS.minimalMove>();
		// For custom input, we start the motion and pause it direct afterwards
		move.StartMove();
		// The tween is paused at once so it never moves on its own; Update sets the position
		// directly.
		move.Pause();
		progress = 0f;
	}

	void Update()
	{
		// With the default 10, progress moves 0.1 per second, so crossing the whole path takes 10
		// seconds of holding a key.
		float m = speedMultiplier/100f;
		if(Input.GetKey("right"))
		{
			progress += Time.deltaTime * m;
			progress = Mathf.Clamp01(progress);
			transform.position = move.tween.GetPointOnPath(progress);
			if (move.orientToPath == SWS.minimalMove.OrientToPathType.to3D)
			{
				// The look-ahead is at least 0.01, so LookAt always gets a point ahead of the
				// current one.
				float look = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
				transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + look)));
			}

		}
		if(Input.GetKey("left"))
		{
			progress -= Time.deltaTime * m;
			progress = Mathf.Clamp01(progress);
			transform.position = move.tween.GetPointOnPath(progress);
			if (move.orientToPath == SWS.minimalMove.OrientToPathType.to3D)
			{
				float look = move.lookAhead > 0.01f ? move.lookAhead : 0.01f;
				// The look-ahead is negated to face backward along the path while moving left.
				look = -look;
				transform.LookAt(move.tween.GetPointOnPath(Mathf.Clamp01(progress + look)));
			}
		}
		// Speed drops to zero at either end of the path even while a key is held.
		if((Input.GetKey("right")||Input.GetKey("left"))&&(progress != 0f&&progress !=1f) ) 
			animator.SetFloat("Speed", move.speed);
		else
			animator.SetFloat("Speed", 0);
	}
}
