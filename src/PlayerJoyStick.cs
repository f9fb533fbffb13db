/*
 * Turns a touch on a GUITexture joystick into turning and movement of a player character with
 * legacy animation clips. Update first starts any jump or attack requested through the public
 * methods; then, unless the game is paused, it picks a touch that hits the stick texture, tracks
 * it while it stays in the left quarter of the screen, and recentres the stick and plays idle when
 * it ends. moveJoyStick clamps the touch offset and picks speed and clip, and
 * moveHorseWithRotation applies them to the character. The jump and attack coroutines block other
 * clip changes, then restore the last recorded clip.
 */
using UnityEngine;
using System.Collections;

public class PlayerJoyStick : MonoBehaviour 
{
	private float speed =1.00f;
	public  float playerSpeed= 0.5f;
	public Transform player;
	private CharacterController controller;
	/// <summary>
	/// Largest offset, in screen fractions, the stick may move from its rest position.
	/// </summary>
	public  float maxJoyDelta = 0.05f;
	
	public GameObject MainCamera;
	/// <summary>
	/// Index of the tracked touch, or -1 when none is tracked.
	/// </summary>
	private int touchToWatch = -1;
	
	private bool isMovingBackWard;
	
	private Vector3 joystickOrigionalpos;
	private Vector3 joyDelta;
	private Transform joyTrans;
	
	public bool isJoyStickTouched=false;
	private float distanceSpeed=0;
	
	private string[] AnimationClipsIdle;
	private string[] AnimationClipsWalk;
	/// <summary>
	/// runIdleAnim cycles this 2, 1, 2, 1; all three idle names are the same clip.
	/// </summary>
	private int animIndex = 2;
	private AudioScript mAudioScript;
	public bool isWallAppear=false;

	private bool isJumping;
	private bool isJumpRequested;
	/// <summary>
	/// Callers only set a request flag; the next Update starts the coroutine once per request.
	/// </summary>
	public void isJumping_call_anim() {
	    isJumpRequested = true;
	}
	
	private IEnumerator call_jump_animation() {
	    isJumping = true;
	    GameObject.Find("Dog_woof").GetComponent<AudioSource>().Play();
	    player.animation.Play("Jump");
	    yield return new WaitForSeconds(0.1f);
	    // After 0.1 seconds the character is lifted 1 unit by setting its position directly.
	    player.GetComponent<CharacterController>().transform.localPosition = new Vector3(player.position.x, player.position.y + 1f, player.position.z);
	    yield return new WaitForSeconds(player.animation["Jump"].length);
	    if (previous_State_ani != null) {
	        player.animation.Play(previous_State_ani);
	    } else {
	        player.animation.Play(AnimationClipsIdle[2]);
	    }
	    isJumping = false;
	}
	
	private string previous_State_ani;
	private bool isAttacking;
	private IEnumerator call_attack_animation() {
	    isJoyStickTouched = false;
	    isAttacking = true;
	    GameObject.Find("Dog_woof").GetComponent<AudioSource>().Play();
	    player.animation.Play("attack");
	    yield return new WaitForSeconds(player.animation["attack"].length);
	    if (previous_State_ani != null) {
	        player.animation.Play(previous_State_ani);
	    } else {
	        player.animation.Play(AnimationClipsIdle[2]);
	    }
	    isAttacking = false;
	}
	
	private bool isAttackRequested;
	public void isAttacking_call_anim() {
	    isAttackRequested = true;
	}
	
	void Start () 
	{
		//set up global variables...
		joyTrans=transform;
		// Rest position of the stick; moveJoyStick compares touch positions divided by screen
		// width and height against it.
		joystickOrigionalpos=transform.position;
		controller = player.gameObject.GetComponent<CharacterController>();
		
		AnimationClipsIdle = new string[3] { "idle", "idle", "idle"};
		AnimationClipsWalk = new string[3] { "walk", "run", "walk"};
		mAudioScript=GameObject.Find("HudCamera").GetComponent<AudioScript>();
		
		controller = player.GetComponent<CharacterController>();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		//call animations booleans...
		if (isJumpRequested) {
		    isJumpRequested = false;
		    StartCoroutine(call_jump_animation());
		}
		
		if (isAttackRequested) {
		    isAttackRequested = false;
		    StartCoroutine(call_attack_animation());
		}
		
		if(StaticVariables.game_Pause==false)
		{
			// A new touch is picked only while none is tracked, and the first one over the texture
			// wins.
			if (Input.touchCount > 0&& isJoyStickTouched==false)
			{
				for(int i=0;i<Input.touchCount;i++) 
				{
			    	if(this.guiTexture!=null)
					{
						if(this.guiTexture.HitTest(Input.GetTouch(i).position))
						{
						
							isJoyStickTouched=true;
							StaticVariables.isTouchPressed=true;
							touchToWatch = i;
							break;
						}
					}
				}
			}
			else if (Input.touchCount==0 && isJoyStickTouched==true)
			{
				isJoyStickTouched=false;
				StaticVariables.isTouchPressed=false;
				joyTrans.position=joystickOrigionalpos;
				touchToWatch = -1;
				runIdleAnim();
			}
			
			if(isJoyStickTouched==true)
			{
				// Tracking continues only while the tracked touch is still down and stays in the left
				// quarter of the screen; otherwise the stick recentres and goes idle.
				if (Input.touchCount > touchToWatch&&Input.GetTouch(touchToWatch).position.x< Screen.width/4)
				{
					joyTrans.position=moveJoyStick();
					moveHorseWithRotation();
				}
				else
				{
					isJoyStickTouched=false;
					joyTrans.position=joystickOrigionalpos;
					runIdleAnim();
				}
			}
		}
	}
	
	Vector3 moveJoyStick()
	{
			float x = Input.GetTouch(touchToWatch).position.x / Screen.width;
			float y = Input.GetTouch(touchToWatch).position.y / Screen.height;
			
			// The offset is clamped, e.g. a touch 0.1 right of rest with maxJoyDelta 0.05 becomes
			// 0.05. Stick up becomes negative x and stick right becomes z.
			Vector3 delta = (Vector3.ClampMagnitude(new Vector3(x - joystickOrigionalpos.x, y - joystickOrigionalpos.y, 0), maxJoyDelta)) + joystickOrigionalpos;
			
			joyDelta = new Vector3(-1f * (delta.y - joystickOrigionalpos.y), 0, delta.x - joystickOrigionalpos.x);

			 distanceSpeed = Vector3.Distance(delta, joystickOrigionalpos);
			
			if(joyTrans.position.y<0.11)
				isMovingBackWard=true;
			else
				isMovingBackWard=false;
			
			// Under 0.04, or when the stick sits below 0.11, plays walk at speed 3; 0.04 to 0.07
			// plays walk at speed 2; above 0.07 plays run at speed 3. With maxJoyDelta at 0.05 the
			// distance never exceeds 0.05.
			if(distanceSpeed<0.04 || isMovingBackWard==true)
			{
				speed=3.0f;
				runWalkAnim (2);
			}
			else if(distanceSpeed>=0.04 && distanceSpeed<=0.07)
			{
				speed=2.0f;
				runWalkAnim (0);
			}
			else if(distanceSpeed>0.07)
			{
				speed=3.0f;
				runWalkAnim (1);
			}
			
			return delta;
	}

	public void runIdleAnim()
	{
	     previous_State_ani = AnimationClipsIdle[animIndex];
		if(!isJumping && !isAttacking) {
		    player.animation.Play(AnimationClipsIdle[animIndex]);
		    animIndex++;
		    if (animIndex > 2) {
		        animIndex = 1;
		    }
		}	
	}
	
	public void runWalkAnim(int animIndexX)
	{
	    // Records the idle clip, not the walk clip, as the one jump and attack restore.
	    previous_State_ani = AnimationClipsIdle[animIndex];
		if(!isJumping && !isAttacking) {
		    player.animation.Play(AnimationClipsWalk[animIndexX]);
		}	
	}

    public void moveHorseWithRotation ()
    {
		// The turn is per frame with no deltaTime, e.g. z of 0.05 at speed 3 turns 0.05 × 3 × 15 =
		// 2.25 degrees each frame.
		player.Rotate(player.up * joyDelta.z * speed * 15);
		// The final -1 turns stick-up (negative x) into forward motion, e.g. x of -0.05 at speed 3
		// moves 0.05 × 0.5 × 3 × 10 = 0.75 units per second; stick right also moves the character
		// right.
		controller.Move((player.forward * joyDelta.x - player.right * joyDelta.z) * playerSpeed * Time.deltaTime *-1 *speed * 10);	
    }
}
