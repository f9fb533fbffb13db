/*
 * Moves a player character from an on-screen joystick and from keys. Update reads touch or mouse
 * input on the GUI texture. moveJoyStick clamps the knob around its rest position and picks a
 * speed tier and a walk clip. moveHorseWithRotation then turns the character and moves it through
 * the CharacterController. Space and D only raise jump and attack flags, which Update turns into
 * coroutines; while those run, isJumping and isAttacking stop idle and walk calls from replacing
 * the clip, and previous_State_ani holds the clip to resume afterwards.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class PlayerJoyStickMouse : MonoBehaviour
{
	public Transform player;
	public bool isMovingBackWard;
	public GameObject playerObj;
	public GameObject MainCamera;
	/// <summary>
	/// Rest position of the knob, taken in Start and restored on every release; moveJoyStick
	/// compares it with pointer positions divided by screen size, which fall in the 0 to 1 range.
	/// </summary>
	private Vector3 joystickOrigionalpos;
	/// <summary>
	/// Turn input built from the clamped knob offset; moveHorseWithRotation reads only its z part,
	/// which is the horizontal offset.
	/// </summary>
	private Vector3 joyDelta;
	private Transform joyTrans;
	public bool isJoyStickTouched;
	private float distanceSpeed;
	public string[] AnimationClipsIdle;

	public string[] AnimationClipsWalk;

	public string jumpAnimation;

	private Vector3 TouchPosition;

	private CharacterController controller;

	/// <summary>
	/// Multiplier chosen by the tier in moveJoyStick, 2, 1.5 or 3; it scales both the turn rate and
	/// the forward speed.
	/// </summary>
	private float speed = 1f;

	public float playerSpeed = 0.5f;

	public float maxJoyDelta = 0.05f;

	/// <summary>
	/// Id of the finger holding the joystick; it is set to -1 once that touch ends.
	/// </summary>
	private int fingerId;

	private AudioScript mAudioScript;

	private bool isJumping;

	/// <summary>
	/// Index into AnimationClipsIdle used by runIdleAnim; it cycles 1, 2, 1, 2, so entry 0 is never
	/// played from there.
	/// </summary>
	public int animIndex = 1;

	private bool isJumpRequested;

	private bool isAttacking;

	private bool isAttackRequested;

	/// <summary>
	/// Clip to resume after a jump or attack; while it is still null, the coroutines fall back to
	/// AnimationClipsIdle[2].
	/// </summary>
	private string previous_State_ani;

	public PlayerJoyStickMouse()
	{
		
	}
	
	private void Start()
	{
		joyTrans = transform;
		joystickOrigionalpos = transform.position;
		controller = player.gameObject.GetComponent<CharacterController>();
		// Start replaces any clip names set in the Inspector.
		AnimationClipsIdle = new string[]
		{
			"idle",
			"idle",
			"idle"
		};
		
		AnimationClipsWalk = new string[]
		{
			"walk",
			"run",
			"walk2"
		};
		
		jumpAnimation = "Jump";
		mAudioScript = GameObject.Find("HudCamera").GetComponent<AudioScript>();
		controller = player.GetComponent<CharacterController>();
	}
	
	public void isJumping_call_anim()
	{
		isJumpRequested = true;
	}
	
	/// <summary>
	/// Plays Jump, lifts the player 0.67 units after half a second, then waits the full clip length
	/// before restoring the previous clip.
	/// </summary>
	private IEnumerator call_jump_animation()
	{
		isJumping = true;
		player.animation.Play(jumpAnimation);
		yield return new WaitForSeconds(0.5f);
		player.GetComponent<CharacterController>().transform.localPosition = new Vector3(player.position.x, player.position.y + 0.67f, player.position.z);
		yield return new WaitForSeconds(player.animation["Jump"].length);
		if (previous_State_ani != null)
		{
			player.animation.Play(previous_State_ani);
		}
		else
		{
			player.animation.Play(AnimationClipsIdle[2]);
		}
		isJumping = false;
	}
	
	private IEnumerator call_attack_animation()
	{
		// Releases the joystick so Update stops moving the player during the attack.
		isJoyStickTouched = false;
		isAttacking = true;
		player.animation.Play("attack");
		yield return new WaitForSeconds(player.animation["attack"].length);
		if (previous_State_ani != null)
		{
			player.animation.Play(previous_State_ani);
		}
		else
		{
			player.animation.Play(AnimationClipsIdle[2]);
		}
		isAttacking = false;
	}
	
	public void isAttacking_call_anim()
	{
		isAttackRequested = true;
	}
	
	/// <summary>
	/// Key presses only raise flags; the coroutines start below, one per press.
	/// </summary>
	private void Update()
	{
		if (Input.GetKeyDown("space"))
		{
			isJumping_call_anim();
		}
		
		if (Input.GetKeyDown("d"))
		{
			isAttacking_call_anim();
		}
		
		if (isJumpRequested)
		{
			isJumpRequested = false;
			StartCoroutine(call_jump_animation());
		}
		
		if (isAttackRequested)
		{
			isAttackRequested = false;
			StartCoroutine(call_attack_animation());
		}
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer && !isJumping && !isAttacking)
		{
			isJoyStickTouched = false;
			// isJoyStickTouched is rebuilt each frame: the first touch inside the texture takes
			// hold, and a touch ending with the stored finger releases the joystick and snaps the
			// knob back.
			for (int i = 0; i < Input.touchCount; i++)
			{
				if (guiTexture != null)
				{
					if (guiTexture.HitTest(Input.GetTouch(i).position) && !isJoyStickTouched)
					{
						TouchPosition = Input.GetTouch(i).position;
						isJoyStickTouched = true;
						fingerId = Input.GetTouch(i).fingerId;
					}
				}
				
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					if (Input.GetTouch(i).fingerId == fingerId)
					{
						isJoyStickTouched = false;
						joyTrans.position = joystickOrigionalpos;
						fingerId = -1;
						runIdleAnim();
					}
				}
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			if (guiTexture != null && guiTexture.HitTest(Input.mousePosition))
			{
				isJoyStickTouched = true;
				StaticVariables.isTouchPressed = true;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			isJoyStickTouched = false;
			joyTrans.position = joystickOrigionalpos;
			StaticVariables.isTouchPressed = false;
			runIdleAnim();
		}
		
		if (isJoyStickTouched)
		{
			// Reads mousePosition on every platform; the knob moves only while x is in the left
			// quarter of the screen, for example below 270 on a 1080-pixel-wide screen.
			if (Input.mousePosition.x < Screen.width / 4)
			{
				joyTrans.position = moveJoyStick();
				moveHorseWithRotation();
			}
			else
			{
				isJoyStickTouched = false;
				joyTrans.position = joystickOrigionalpos;
				runIdleAnim();
			}
		}
	}
	
	private Vector3 moveJoyStick()
	{
		float mouseX = Input.mousePosition.x / Screen.width;
		float mouseY = Input.mousePosition.y / Screen.height;
		
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			mouseX = TouchPosition.x / Screen.width;
			mouseY = TouchPosition.y / Screen.height;
		}
		
		// Example with origin (0.1, 0.1) and pointer at (0.2, 0.1): the offset (0.1, 0) is clamped
		// to length 0.05, so Pos is (0.15, 0.1) and joyDelta is (0, 0, 0.05).
		Vector3 Pos = Vector3.ClampMagnitude(new Vector3(mouseX - joystickOrigionalpos.x, mouseY - joystickOrigionalpos.y, 0f), maxJoyDelta) + joystickOrigionalpos;
		joyDelta = new Vector3(-1f * (Pos.y - joystickOrigionalpos.y), 0f, Pos.x - joystickOrigionalpos.x);
		// Because Pos is clamped, distanceSpeed is at most maxJoyDelta, so the tiers below that
		// can occur depend on that field; the default 0.05 reaches only the first two.
		distanceSpeed = Vector3.Distance(Pos, joystickOrigionalpos);
		
		// Reads the knob's position before Update assigns the new Pos, so the backward test uses
		// last frame's knob height.
		if (joyTrans.position.y < 0.11f)
		{
			isMovingBackWard = true;
		}
		else
		{
			isMovingBackWard = false;
		}
		
		// Below 0.04, or when moving backward, sets speed 2 and walk2; from 0.04 to 0.07 sets 1.5
		// and walk; above 0.07 sets 3 and run.
		if (distanceSpeed < 0.04f || isMovingBackWard)
		{
			speed = 2f;
			runWalkAnim(2);
		}
		else if (distanceSpeed >= 0.04f && distanceSpeed <= 0.07f)
		{
			speed = 1.5f;
			runWalkAnim(0);
		}
		else if (distanceSpeed > 0.07f)
		{
			speed = 3f;
			runWalkAnim(1);
		}
		
		return Pos;
	}
	
	public void runIdleAnim()
	{
		// Records the clip even during a jump or attack, so the coroutine resumes the most recent
		// requested state.
		previous_State_ani = AnimationClipsIdle[animIndex];
		if (!isJumping && !isAttacking)
		{
			player.animation.Play(AnimationClipsIdle[animIndex]);
		}
		
		animIndex++;
		if (animIndex > 2)
		{
			animIndex = 1;
		}
	}
	
	public void runWalkAnim(int animIndexX)
	{
		previous_State_ani = AnimationClipsWalk[animIndexX];
		if (!isJumping && !isAttacking)
		{
			player.animation.Play(AnimationClipsWalk[animIndexX]);
		}
	}
	
	public void moveHorseWithRotation()
	{
		// Rotates joyDelta.z × speed × 10 degrees each frame; for example 0.05 × 1.5 × 10 gives
		// 0.75 degrees.
		player.Rotate(player.up * joyDelta.z * speed * 10f);
		
		if (isMovingBackWard)
		{
			// Backward movement is a fixed 10 units per second and ignores playerSpeed and speed.
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * 10f * -1f));
		}
		else
		{
			controller.Move(player.TransformDirection(Vector3.forward * Time.deltaTime * playerSpeed * speed));
		}
	}
}
