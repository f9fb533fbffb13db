/*
 * Drives a player character from on-screen stick input and HUD buttons, plays timed attack, hit,
 * sit and death animations, and decides when the level ends. Awake resets the shared Constants
 * level flags, reads the health for the level, and finds up to three target objects, or falls back
 * to a kill-all-enemies goal when there are none. FixedUpdate hooks up the HUD buttons once they
 * exist. Update moves the character relative to the camera, recharges the super power and points
 * the arrow at the next target. Attack flags set by the button handlers are cleared later by
 * coroutines, and OnTriggerEnter reads them to damage enemies; winning and dying both end through
 * RemovePlayerFormScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using CnControls;

[RequireComponent(typeof(CharacterController))]
public class PlayerController1 : MonoBehaviour {

	/// <summary>
	/// Seconds of recharge the super power needs; StopSuperPower also scales its active window by
	/// it (0.2 × 10 = 2 seconds).
	/// </summary>
	public const float SuperPowerTimeRequired = 10;
	public Transform bloodAnimation;
	/// <summary>
	/// Indexed directly by Constants.currentWeapon in Start, the run methods and the sit methods,
	/// so it needs more entries than that index.
	/// </summary>
	public Transform[] weapons; 
	public Transform playerIndicator;
	public Transform arrowIndicator;
	public Transform HUD;
	/// <summary>
	/// Targets in the order they must be reached; stays null when no target objects exist and the
	/// level is won by killing enemies instead.
	/// </summary>
	protected Transform[] targets;
	protected Transform healthSlider;
	
	// Variables for Input Control
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;
    private Rigidbody _rigidbody;
	protected NavMeshAgent nav;
	protected Animator animator;
	public float MovementSpeed = 10f;
	
	/// <summary>
	/// Starts full so the super power can be used at once; UseSuperPower sets it to 0 and Update
	/// refills it while the power is not in use.
	/// </summary>
	protected float superPowerTime = SuperPowerTimeRequired;
	
	protected float RunningSpeed;
	protected float WalkingSpeed;
	/// <summary>
	/// Each of these action flags keeps its action from restarting until the coroutine that set it
	/// clears it.
	/// </summary>
	protected  bool isPunched=false;
	protected bool isLegHitted=false;
	protected bool isSuperPowerUsed=false;
	protected bool isSitted=false;
	protected bool isGotHitted=false;
	protected bool isWeaponAvailable=false;
	protected int currentWeaponPower=0;
	public bool isRunning=false;
	public bool isDied=false;
	public int currentHealth=50;
	protected int currentTargetIndex=0;
	/// <summary>
	/// Set once the HUD button listeners are added, so FixedUpdate adds them a single time.
	/// </summary>
	protected bool isHudControllerActivated=false;
	/// <summary>
	/// Seconds since the last landed punch or kick; Update adds to it each frame and OnTriggerEnter
	/// needs more than 1.2 before such a hit counts again.
	/// </summary>
	protected float hittingDelayTime=1.2f;
	/// <summary>
	/// True only when no targets were found; the level then completes once the enemy death count
	/// reaches totalEnemies.
	/// </summary>
	protected bool isMissionKilledAllEnemies=false;
	protected Button superPowerBtn;
	protected int totalEnemies=0;
	//----------------------------------------------------- create player -----------------------------------------------------
	void Awake(){
		// currentWeapon is set to 5 here, so Start below takes the armed branch.
		Constants.currentWeapon=5;
		Constants.Level_Completed_State=false;
		Constants.Level_Paused_State=false;
		Constants.Level_Failed_State=false;
		Constants.enemyDiedCouter = 0;
		currentHealth=Constants.playerHealthPerLevel[Constants.currentLevel];
		Time.timeScale=1f;
		superPowerTime = SuperPowerTimeRequired;
		WalkingSpeed = MovementSpeed;
		// Running doubles the movement speed, e.g. 10 walking gives 20 running.
		RunningSpeed = MovementSpeed*2;
		animator = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();
		// The target count comes from the highest-numbered target present: finding target3 means
		// target2 and target1 are looked up and dereferenced without checks, so they must also
		// exist.
		GameObject target = GameObject.Find("target3");
		if(target!=null){
			targets = new Transform[3];
			targets[2]=target.transform;
			targets[1]= GameObject.Find("target2").transform;
			targets[0]= GameObject.Find("target1").transform;
		}
		else if(GameObject.Find("target2")!=null){
			targets = new Transform[2];
			targets[1]= GameObject.Find("target2").transform;
			targets[0]= GameObject.Find("target1").transform;
		}
		else if(GameObject.Find("target1")!=null){
			targets = new Transform[1];
			targets[0]= GameObject.Find("target1").transform;
		}
		else{
			// With no targets the arrow is hidden and the Enemy-tagged objects present now set the
			// kill count needed to win.
			arrowIndicator.renderer.enabled=false;
			 isMissionKilledAllEnemies=true;
			 totalEnemies =  GameObject.FindGameObjectsWithTag("Enemy").Length;
		}
	}
	
	
	/// <summary>
	/// Caches the camera, controller, transform and rigidbody that Update's movement uses every
	/// frame.
	/// </summary>
	void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
        _rigidbody = GetComponent<Rigidbody>();
    }
	
	public void Start () {
		StartPlayerIndicator();
		// A weapon index of 1 or more arms the player; indexes up to 5 get the cash material from
		// the HUD's GamePlay_Script, higher ones the coins material.
		if(Constants.currentWeapon>=1){
			isWeaponAvailable=true;
			weapons[Constants.currentWeapon].gameObject.SetActive(true);
			if(Constants.currentWeapon<=5){
				weapons[Constants.currentWeapon].gameObject.renderer.material =
				GameObject.Find("HUD").GetComponent<GamePlay_Script>().CashWeapon;
			}
			else{
				weapons[Constants.currentWeapon].gameObject.renderer.material = 
				GameObject.Find("HUD").GetComponent<GamePlay_Script>().CoinsWeapon;
			}
		}
		// Weapon power is read from the table even when unarmed, using index 0.
		currentWeaponPower =Constants.playerWeaponPower[Constants.currentWeapon];
	}
	
	void  StartPlayerIndicator (){
		StartCoroutine(BlinkIndicator(0.5f));
	}
	
	/// <summary>
	/// Shows the indicator for half a second, hides it for half a second, then starts a fresh
	/// coroutine, so a single blink cycle runs on for the player's lifetime.
	/// </summary>
	IEnumerator BlinkIndicator(float pBlinkDelay){
		playerIndicator.gameObject.SetActive(true);
		yield return new WaitForSeconds(pBlinkDelay);
		playerIndicator.gameObject.SetActive(false);
		yield return new WaitForSeconds(pBlinkDelay);
		StartPlayerIndicator();
	}
	
	/// <summary>
	/// The HUD buttons may not exist in the first frames, so this polls until HitBtn is found, then
	/// hooks up all three buttons and the health slider together; LegHitBtn, SupterPowerBtn and
	/// PlayerHealth must exist by then too.
	/// </summary>
	public void FixedUpdate(){
		if(!isHudControllerActivated){
			if(GameObject.Find("HitBtn")){
				 isHudControllerActivated=true;
				 GameObject.Find("HitBtn").GetComponent<Button>().onClick.AddListener(()=>{
						   Hit();
						});
				 
				 GameObject.Find("LegHitBtn").GetComponent<Button>().onClick.AddListener(()=>{
						   LegHit();
						});
				 GameObject.Find("SupterPowerBtn").GetComponent<Button>().onClick.AddListener(()=>{
						   UseSuperPower();
						});
				 
				superPowerBtn =GameObject.Find("SupterPowerBtn").GetComponent<Button>();
				healthSlider = GameObject.Find("PlayerHealth").transform;
				healthSlider.gameObject.GetComponent<Slider>().maxValue=currentHealth;
				showHealthBarIncreasing();
			}
		}
	}
	
	void showHealthBarIncreasing(){
		StartCoroutine(showHealthBar());
	}
	
	/// <summary>
	/// Fills the health bar by raising the slider value by 1, waiting and restarting itself until
	/// it reaches currentHealth, then setting the exact value; from 0 to 50 health that is 50
	/// steps, each at least a frame.
	/// </summary>
	IEnumerator showHealthBar(){
		float maxVal = healthSlider.gameObject.GetComponent<Slider>().value;
		if(maxVal<currentHealth){
			healthSlider.gameObject.GetComponent<Slider>().value=maxVal+1;
			yield return new WaitForSeconds(0.001f);
			showHealthBarIncreasing();
		}
		else{
			healthSlider.gameObject.GetComponent<Slider>().value=currentHealth;
		}
	}
	
	
	// --------------------------------------- player Update ---------------------------------------
	
	public void Update () {
		
        // Pause, failure and completion all freeze control; a dead player additionally has the
        // arrow hidden.
        if (Constants.Level_Paused_State || Constants.Level_Failed_State)
        {
            return;
        }

		if(Constants.Level_Completed_State){
			return;
		}
		
		if(isDied){
			arrowIndicator.renderer.enabled = false;
			return;
		}

        float horizontal = CnInputManager.GetAxis("Horizontal");
        float vertical = CnInputManager.GetAxis("Vertical");

        // Backward input is folded to positive so the Speed parameter still plays walking when
        // moving backward.
        if (vertical < 0)
        {
            vertical *= -1;
        }

        // Strong sideways input drives "Speed" with its folded value, so moving sideways walks too.
        if (horizontal > 0.5 || horizontal < -.5)
        {
            if (horizontal < 0)
            {
                horizontal *= -1;
            }
            animator.SetFloat("Speed", horizontal);
        } else
        {
            animator.SetFloat("Speed", vertical);
        }

        // The axes are read again so movement keeps their signs, unlike the folded values fed to
        // the animator above.
        Vector3 moveInput = new Vector3(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));

        Vector3 moveVelocity = Vector3.zero;

        // Small input is ignored: a squared magnitude of 0.1 is a stick deflection of about 0.32.
        if (moveInput.sqrMagnitude > 0.1f)
        {
            // Stick x maps to camera right and stick y to camera up; flattening and normalising
            // then make the speed independent of how far the stick is pushed.
            moveVelocity = _mainCameraTransform.TransformDirection(moveInput);

            //prevent the player from moving upwards//
            moveVelocity.y = 0;

            moveVelocity.Normalize();

            //rotate player in the direction he is moving//
            _transform.forward = moveVelocity;
        }

        // Moves at twice WalkingSpeed, e.g. 10 becomes 20 units per second walking and 40 running;
        // the rigidbody push uses the single speed.
        _characterController.Move(moveVelocity * Time.deltaTime * WalkingSpeed*2);
		_rigidbody.AddForce(moveVelocity * Time.deltaTime * WalkingSpeed);
		
		// The kill-all goal applies only outside free play; clearing the flag starts the ending
		// once.
		if(isMissionKilledAllEnemies && !Constants.Free_Play_Mode &&  Constants.enemyDiedCouter>= totalEnemies){
			isMissionKilledAllEnemies=false;
			Time.timeScale = 0.5f;
			StartCoroutine(RemovePlayerFormScene(3));
			Debug.Log("Level Completed++++++++++++");
		}
		
		// The super power recharges only while not in use, and the button is interactable only
		// once the recharge reaches SuperPowerTimeRequired.
		hittingDelayTime+= Time.deltaTime;
		if(!isSuperPowerUsed){
			superPowerTime+= Time.deltaTime;
			if(superPowerBtn && superPowerTime >= SuperPowerTimeRequired){
				superPowerBtn.GetComponent<Button>().interactable=true;
			}
			else if(superPowerBtn){
				 superPowerBtn.GetComponent<Button>().interactable=false;
			}
		}
		
		// The arrow tracks the next unreached target and stops turning once every target is
		// reached.
		if(targets!=null &&  currentTargetIndex < targets.Length ){
			arrowIndicator.LookAt(targets[currentTargetIndex]);
		}
		
	}
	
	public void startWalking(){
		if(isDied){
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Play();
		WalkingSpeed =MovementSpeed;
		isRunning=false;
	}
	 public void stopWalking(){
		if(isDied){
			return;
		}
		animator.SetBool("isWalk", false);
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Stop();
	}
	 /// <summary>
	 /// The weapon collider is turned off while running and turned back on in stopRunning.
	 /// </summary>
	 public void startRunning(){
		if(isDied){
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Play();
		if(isWeaponAvailable){
			weapons[Constants.currentWeapon].gameObject.GetComponent<CapsuleCollider>().enabled=false;
		}
		isRunning=true;
		WalkingSpeed =RunningSpeed;
	}
	 public void stopRunning(){
		if(isDied){
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Stop();
		isRunning=false;
		animator.SetBool("isRun", false);
		animator.SetBool("isWalk", false);
		if(isWeaponAvailable){
			weapons[Constants.currentWeapon].gameObject.GetComponent<CapsuleCollider>().enabled=true;
		}
	}
	/// <summary>
	/// Blocked while running or mid-swing; StopHit waits the delay twice before clearing isPunched,
	/// so a weapon hit stays active 0.7 seconds and a punch 1.6 seconds.
	/// </summary>
	public void Hit(){
		if(!isPunched && !isRunning){
			if(isWeaponAvailable){
				animator.SetBool("isWeaponHit", true);
				StartCoroutine(StopHit(0.35f));
			}else{
				animator.SetBool("isPunch", true);
				StartCoroutine(StopHit(0.8f));
			}
			isPunched=true;
		}
	}
	 IEnumerator StopHit(float delayTime){
		yield return new WaitForSeconds(delayTime);
		if(isWeaponAvailable){
			GameObject.Find("WeaponHitSound").GetComponent<AudioSource>().Play();
			animator.SetBool("isWeaponHit", false);
		}else{
			GameObject.Find("PunchHitSound").GetComponent<AudioSource>().Play();
			animator.SetBool("isPunch", false);
		}
		yield return new WaitForSeconds(delayTime);
		isPunched=false;
	}
	
	public void  LegHit(){
		if(!isLegHitted && !isRunning){
			isLegHitted=true;
			// Range with int bounds excludes 1000, so the value is 1 to 999 and the remainder
			// picks kick 1 for odd values and kick 2 for even ones.
			int option = UnityEngine.Random.Range(1, 1000) % 2;
			if(option==1){
				animator.SetBool("isLegHit1", true);
			}else{
				animator.SetBool("isLegHit2", true);
			}
			StartCoroutine(StopLegHit(0.5f ,option)); 
		}
	}
	IEnumerator StopLegHit(float delayTime, int pOption){
		yield return new WaitForSeconds(delayTime);
		if(pOption == 1){
			GameObject.Find("LegHit1Sound").GetComponent<AudioSource>().Play();
			animator.SetBool("isLegHit1", false);
		}else{
			GameObject.Find("LegHit2Sound").GetComponent<AudioSource>().Play();
			animator.SetBool("isLegHit2", false);
		}
		yield return new WaitForSeconds(delayTime);
		isLegHitted=false;
	}
	
	 public void UseSuperPower(){
		if(!isSuperPowerUsed && superPowerTime >= SuperPowerTimeRequired&  !isRunning){
			isSuperPowerUsed=true;
			superPowerTime = 0;
			animator.SetBool("isSuperPower1", true);
			StartCoroutine(StopSuperPower(0.2f));
		}
	}
	 /// <summary>
	 /// After the 0.2-second animation, isSuperPowerUsed stays true for another 0.2 × 10 = 2
	 /// seconds, during which enemy contact deals damage and recharge is paused.
	 /// </summary>
	 IEnumerator StopSuperPower(float delayTime){
		yield return new WaitForSeconds(delayTime);
		GameObject.Find("SuperPowerSound").GetComponent<AudioSource>().Play();
		animator.SetBool("isSuperPower1", false);
		yield return new WaitForSeconds(delayTime* SuperPowerTimeRequired);
		GameObject.Find("SuperPowerSound").GetComponent<AudioSource>().Play();
		isSuperPowerUsed=false;
	}
	
	
	/// <summary>
	/// The weapon is hidden for the 2.25 seconds the sitting animation plays and shown again in
	/// StartSitting.
	/// </summary>
	public void Sitting(){
		if(!isSitted){
			if(isWeaponAvailable){
				weapons[Constants.currentWeapon].gameObject.SetActive(false);
			}
			isSitted=true;
			animator.SetBool("isSitting", true);
			StartCoroutine(StartSitting(2.25f));
		}
	}
	
	 IEnumerator StartSitting(float delayTime){
		yield return new WaitForSeconds(delayTime);
		animator.SetBool("isSitting", false);
		if(isWeaponAvailable){
			weapons[Constants.currentWeapon].gameObject.SetActive(true);
		}
		isSitted=false;
	}
	
	
	/// <summary>
	/// Blood particles run for 0.4 seconds per hit; further hits in that time do not restart the
	/// effect.
	/// </summary>
	public void GotHit(){
		if(!isGotHitted){
			bloodAnimation.GetComponent<ParticleSystem>().enableEmission=true;
			isGotHitted=true;
			animator.SetBool("isGotHit1", true);
			StartCoroutine(GotHitted(0.2f));
		}
	}
	 IEnumerator GotHitted(float delayTime){
		yield return new WaitForSeconds(delayTime);
		GameObject.Find("GotHitSound").GetComponent<AudioSource>().Play();
		animator.SetBool("isGotHit1", false);
		yield return new WaitForSeconds(delayTime);
		bloodAnimation.GetComponent<ParticleSystem>().enableEmission=false;
		isGotHitted=false;
	}
	
	public void ShowDeath(){
		 animator.SetBool("isDeath", true);
		GameObject.Find("DyingSound").GetComponent<AudioSource>().Play();
	}
	
	/// <summary>
	/// Targets count only in order: a target's tag must match the current index, so touching
	/// target2 first does nothing.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		 if(other.tag.Contains("target")){
			if( (other.tag=="target1"  && currentTargetIndex==0) || 
				(other.tag=="target2"  && currentTargetIndex==1) || 
				(other.tag=="target3"  && currentTargetIndex==2)){
					other.gameObject.SetActive(false);
					showTargetImapact();
			}
		 }
		 else if(other.tag == "Enemy"&& (isPunched || isLegHitted) && hittingDelayTime>1.2f && !other.GetComponent<EnemyAI>().isDied){
				setHitDisable();
				hittingDelayTime=0;
				other.GetComponent<EnemyAI>().getPlayerHit(currentWeaponPower);
		}
		else if(other.tag =="Enemy"&& isSuperPowerUsed && !other.GetComponent<EnemyAI>().isDied){
			setHitDisable();
			hittingDelayTime=0;
			other.GetComponent<EnemyAI>().getPlayerHit(currentWeaponPower);
		}
	}
	
	/// <summary>
	/// Advances to the next target and fires the first scene event present: a key unlocks its named
	/// object by making its rigidbody non-kinematic, a bomb makes the player sit and shows the
	/// bomb, or a disabled sub player starts tracking and is renamed.
	/// </summary>
	void  showTargetImapact(){
			currentTargetIndex++;
			if(GameObject.Find("UnlockKey")){
				GameObject.Find("KeyPickupSound").GetComponent<AudioSource>().Play();
				GameObject.Find(GameObject.Find("UnlockKey").GetComponent<UnlockDoorController>().objectName).rigidbody.isKinematic=false;
				Destroy(GameObject.Find("UnlockKey"));
			}
			else if(GameObject.Find("Bomb")){
				Sitting();
				GameObject.Find("Bomb").GetComponent<BombController>().showBomb();
			}
			else if(GameObject.Find("SubPlayerDisabled") && !GameObject.Find("SubPlayerDisabled").GetComponent<EnemyAI>().isAlwaysTracking){
				GameObject.Find("PrisonUnlockSound").GetComponent<AudioSource>().Play();
				GameObject.Find("SubPlayerDisabled").GetComponent<EnemyAI>().isAlwaysTracking = true;
				GameObject.Find("SubPlayerDisabled").name="SubPlayer"; //set its name for spawning replace it with its copy...
			}
			
			if(currentTargetIndex>=targets.Length){
				arrowIndicator.renderer.enabled = false;
				Time.timeScale = 0.5f;
				// Forcing isDied false makes RemovePlayerFormScene take the completion branch.
				isDied = false;
				StartCoroutine(RemovePlayerFormScene(3));
				Debug.Log("Level Completed++++++++++++");
			}
	}
	
	public bool isPlayerHittingToEnemy(){
		return isPunched;
	}
	
	/// <summary>
	/// Returns true only when this hit kills. A hit that would leave 0 or less kills, e.g. 50
	/// health and power 50 gives 0, which is not above 0.
	/// </summary>
	public bool getEnemyHit(int pWeaponPower){
		if(isDied){
			return false;
		}
		GotHit();
		GameObject.Find("WeaponHitSound").GetComponent<AudioSource>().Play();
		if(currentHealth-pWeaponPower>0){
			currentHealth -= pWeaponPower;
			healthSlider.gameObject.GetComponent<Slider>().value=currentHealth;
		}else{
			Time.timeScale=0.5f;
			arrowIndicator.renderer.enabled = false;
			healthSlider.gameObject.SetActive(false);
			currentHealth=0;
			// Every action flag is cleared so only the death animation plays.
			animator.SetBool("isWeaponHit", false);
			animator.SetBool("isPunch", false);
			animator.SetBool("isGotHit1", false);
			animator.SetBool("isGotHit2", false);
			animator.SetBool("isWalk", false);
			animator.SetBool("isSitting", false);
			animator.SetBool("isSuperPower1", false);
			animator.SetBool("isSuperPower2", false);
			animator.SetBool("isSuperPower3", false);
			animator.SetBool("isLegHit1", false);
			animator.SetBool("isLegHit2", false);
			animator.SetBool("isDeath", true);
			isDied = true;
			Debug.Log("++++++ Level Failed ++++++");
			StartCoroutine(RemovePlayerFormScene(3));
		}
		return isDied;
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so at a time scale of 0.5 the 3-second wait lasts about 6
	/// real seconds. A dead player is destroyed and failure flagged; otherwise completion is
	/// flagged.
	/// </summary>
	IEnumerator   RemovePlayerFormScene(float pDisapearWait){
		yield return new WaitForSeconds(pDisapearWait);
		Debug.Log("Show Level State ++++++");
		Constants.Level_Playing_State=false; 
		if(isDied){
			Time.timeScale =1;
			Destroy(this.gameObject);
			Constants.Level_Failed_State = true;
		}
		else{
			Time.timeScale =1;
			Constants.Level_Completed_State = true;
		}
	}
	
	public int getCurrentPlayerWeaponPower(){
		return currentWeaponPower;
	}
	
	public bool isHittingToEnemyWithPunch(){
		if(isPunched){
			return true;
		}
		return false;
	}
	public bool isHittingToEnemyWithLeg(){
		if(isLegHitted){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Clearing isSuperPowerUsed here also ends the super power window early and lets recharge
	/// resume.
	/// </summary>
	public void setHitDisable(){
		isPunched=false;
		isLegHitted=false;
		isSuperPowerUsed=false;
	}
}
