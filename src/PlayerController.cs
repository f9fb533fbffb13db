/*
 * Drives the player character in a level. Each frame it reads joystick axes to move and turn the
 * player relative to the camera and to feed the animator. Attacks, kicks, a timed special move,
 * sitting and getting hit are bool animator flags that coroutines clear after fixed delays. Level
 * state lives in static Constants fields shared with other scripts: Awake resets them, and a
 * finished level goes through RemovePlayerFormScene, which sets the completed or failed flag after
 * a delay. The level ends when every target is reached, when enough enemies are counted dead, or
 * when health reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityEngine.UI;

[RequireComponent (typeof (CharacterController))]
public class PlayerController : MonoBehaviour {

	public float MovementSpeed = 10.0f;
	public const float SuperPowerTimeRequired = 10.0f;
	/// <summary>
	/// Starts fully charged, so the special move is usable at once; Update adds time while the move
	/// is not active, and UseSuperPower resets it to 0.
	/// </summary>
	private float superPowerTime = SuperPowerTimeRequired;
	public int currentHealth = 50;
	public GameObject stick;
	public Transform bloodAnimation;

	public Transform[] weapons;
	public Transform playerIndicator;
	public Transform arrowIndicator;
	public Transform HUD;
	Transform[] targets;
	Transform healthSlider;
	Transform _mainCameraTransform;
	Transform _transform;
	CharacterController _characterController;
	Rigidbody _rigidbody;
	protected NavMeshAgent nav;
	protected Animator animator;
	private float RunningSpeed;
	private float WalkingSpeed;

	/// <summary>
	/// Seconds since the last landed blow. It starts at 1.2, and OnTriggerEnter needs strictly more
	/// than 1.2, so the first Update's deltaTime is what opens the first hit.
	/// </summary>
	protected float hittingDelayTime = 1.2f;
	private bool isPunched;
    private bool isLegHitted;
    private bool isSuperPowerUsed;
    private bool isSitted;
    private bool isGotHitted;
	private bool isWeaponAvailable;
	private int currentWeaponPower;
	public bool isRunning;
	public bool isDied;
	private int currentTargetIndex;
	/// <summary>
	/// Set once the HUD buttons are wired, so FixedUpdate never adds their listeners twice.
	/// </summary>
	bool isHudControllerActivated ;
	/// <summary>
	/// True only when no target1 object exists; the level is then completed by counting enemy
	/// deaths instead of reaching targets.
	/// </summary>
	bool isMissionKilledAllEnemies;
	Button superPowerBtn;
	protected int totalEnemies;

    void Awake () {
		Constants.currentWeapon = 0;
		Constants.Level_Completed_State = false;
		Constants.Level_Paused_State = false;
		Constants.Level_Failed_State = false;
        Constants.enemyDiedCouter = 0;
		// Overrides the inspector value with the entry for Constants.currentLevel.
		currentHealth = Constants.playerHealthPerLevel[Constants.currentLevel];
		Time.timeScale = 1;
		superPowerTime = SuperPowerTimeRequired;
		WalkingSpeed = MovementSpeed;
		// For example, MovementSpeed 10 gives 10 walking and 20 running; startRunning copies
		// RunningSpeed into WalkingSpeed, which is the value Update moves by.
		RunningSpeed = MovementSpeed * 2;
		
		animator = GetComponent<Animator>();
		nav = GetComponent<NavMeshAgent>();

		// settinig target for levels
		GameObject target3 = GameObject.Find("target3");
		// The array size comes from the highest-numbered target object found, so target3 assumes
		// target1 and target2 also exist. The entries are ordered target1 to target3 to match
		// currentTargetIndex.
		if (target3 != null) {
			targets = new Transform[3];
			targets[2] = target3.transform;
			targets[1] = GameObject.Find("target2").transform;
			targets[0] = GameObject.Find("target1").transform;
		} else if(GameObject.Find("target2") != null) {
			targets = new Transform[2];
			targets[1] = GameObject.Find("target2").transform;
			targets[0] = GameObject.Find("target1").transform;
		}else {
			GameObject target1 = GameObject.Find("target1");
			if (target1 != null) {
				targets = new Transform[1];
				targets[0] = GameObject.Find("target1").transform;
			}else {
				isMissionKilledAllEnemies = true;
				// Only enemies tagged Enemy that exist at Awake are counted; enemies added later
				// do not raise this total.
				totalEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length;
			}
		}
	}

	void OnEnable() {
		// Camera.main must exist when the component is enabled, because Update turns input into
		// camera space.
		_mainCameraTransform = Camera.main.GetComponent<Transform>();
		_characterController = GetComponent<CharacterController>();
		_transform = GetComponent<Transform>();
		_rigidbody = GetComponent<Rigidbody>();
	}

	public void Start(){
		StartPlayerIndicator();

		// user has selected the weapon
		if (Constants.currentWeapon >= 1) {
			isWeaponAvailable =true;
			weapons[Constants.currentWeapon].gameObject.SetActive(true);
			if( Constants.currentWeapon <= 5) {
				weapons[Constants.currentWeapon].gameObject.renderer.material = GameObject.Find("HUD").GetComponent<GamePlay_Script>().CashWeapon;
			}else {
				weapons[Constants.currentWeapon].gameObject.renderer.material = GameObject.Find("HUD").GetComponent<GamePlay_Script>().CoinsWeapon;
			}
		}
		// Looked up even for index 0, so playerWeaponPower[0] is the damage of an unarmed blow.
		currentWeaponPower = Constants.playerWeaponPower[Constants.currentWeapon];
	}

	/// <summary>
	/// Starts the player indicator.
	/// </summary>
	void StartPlayerIndicator() {
		StartCoroutine(BlinkIndicator(0.5f));
	}

	/// <summary>
	/// Blinks the indicator.
	/// </summary>
	IEnumerator BlinkIndicator(float pBlinkDelay) {
		playerIndicator.gameObject.SetActive(true);
		yield return new WaitForSeconds(pBlinkDelay);
		playerIndicator.gameObject.SetActive(false);
		yield return new WaitForSeconds(pBlinkDelay);
		StartPlayerIndicator();
	}

	public void FixedUpdate() {
		// Polls each physics step until HitBtn exists. LegHitBtn, SupterPowerBtn and PlayerHealth
		// must be present by then too.
		if(!isHudControllerActivated && GameObject.Find("HitBtn")) {
			isHudControllerActivated = true;
			GameObject.Find("HitBtn").GetComponent<Button>().onClick.AddListener(()=>{Hit();} );
			GameObject.Find("LegHitBtn").GetComponent<Button>().onClick.AddListener(()=>{LegHit();} );
			GameObject.Find("SupterPowerBtn").GetComponent<Button>().onClick.AddListener(()=>{UseSuperPower();} );
			superPowerBtn = GameObject.Find("SupterPowerBtn").GetComponent<Button>();
			healthSlider = GameObject.Find("PlayerHealth").transform;
            healthSlider.gameObject.GetComponent<Slider>().maxValue = currentHealth;
			showHealthBarIncreasing();
		}
	}

	void showHealthBarIncreasing() {
		StartCoroutine(showHealthBar());
	}

	/// <summary>
	/// Raises the slider by 1 per step, with a near-zero wait, so in practice it rises about one
	/// unit per frame; from 0 to 50 takes about 50 frames. The else branch snaps the slider to
	/// currentHealth, which also covers health that has dropped.
	/// </summary>
	IEnumerator showHealthBar() {
		float maxVal = healthSlider.gameObject.GetComponent<Slider>().value;
		if(maxVal < currentHealth) {
			healthSlider.gameObject.GetComponent<Slider>().value = maxVal + 1;
			yield return new WaitForSeconds(0.001f);
			showHealthBarIncreasing();
		}else {
			healthSlider.gameObject.GetComponent<Slider>().value = currentHealth;
		}
	}

	public void Update (){
		// user has selected the weapon
		if (Constants.currentWeapon >= 1) {
			isWeaponAvailable =true;
			weapons[Constants.currentWeapon].gameObject.SetActive(true);
			if( Constants.currentWeapon <= 5) {
				weapons[Constants.currentWeapon].gameObject.renderer.material = GameObject.Find("HUD").GetComponent<GamePlay_Script>().CashWeapon;
			}else {
				weapons[Constants.currentWeapon].gameObject.renderer.material = GameObject.Find("HUD").GetComponent<GamePlay_Script>().CoinsWeapon;
			}
		}

		// The weapon block above still runs while paused or failed; movement and everything below
		// is skipped.
		if(Constants.Level_Paused_State ||Constants.Level_Failed_State ) {
			return;
		}

		float x =CnInputManager.GetAxis ("Horizontal");
		float y=CnInputManager.GetAxis ("Vertical");
		if(y < 0) {
			y *= -1;
		}
		// Strong sideways input sends |x| - 0.05 to the animator, else |y| - 0.05. Full stick gives
		// 0.95, and a centred stick gives -0.05.
		if(x > 0.5 || x < -0.5) {
			if(x<0) {
				x *= -1;
			}
			animator.SetFloat ("Speed",x-0.05f);
		}else{
			animator.SetFloat ("Speed", y-0.05f);
		}

		Vector3 moveDirection = new Vector3(CnInputManager.GetAxis("Horizontal"), 
		                                    CnInputManager.GetAxis("Vertical"));
		Vector3 newDirection = Vector3.zero;
		// A sqrMagnitude of 0.1 is a stick tilt of about 0.32. Below that the player neither turns
		// nor moves. Above it the direction is taken into camera space, flattened and normalized,
		// so speed does not depend on how far the stick is tilted.
		if (moveDirection.sqrMagnitude > 0.1f)
		{
			newDirection = _mainCameraTransform.TransformDirection(moveDirection);
			newDirection.y = 0;
			newDirection.Normalize();
			_transform.forward = newDirection;
		}

		// Distance per frame is WalkingSpeed times deltaTime; at speed 10 and 60 fps that is about
		// 0.17 units. Movement happens before the completion and death checks below, so it still
		// runs after either.
		_characterController.Move(newDirection*Time.deltaTime*WalkingSpeed);
		_rigidbody.AddForce(newDirection*Time.deltaTime*WalkingSpeed);
		if(Constants.Level_Completed_State) {
			return;
		}
		if(isDied) {
			arrowIndicator.renderer.enabled = false;
			return;
		}
		// Fires once, because the flag is cleared. It does not apply in free play or market mode,
		// and it compares against the shared enemy death counter.
		if(isMissionKilledAllEnemies  && !Constants.Free_Play_Mode && !Constants.Market_Mode && Constants.enemyDiedCouter >= totalEnemies ) {
			isMissionKilledAllEnemies = false;
			Time.timeScale = 0.5f;
			StartCoroutine(RemovePlayerFormScene(3f));
			Debug.Log("Level Completed++++++++++++");
		}
		hittingDelayTime += Time.deltaTime;
		// show super power time indicator.
		if(!isSuperPowerUsed) {
			// Charging pauses while the move is active; the button becomes interactable once the
			// charge reaches 10 seconds.
			superPowerTime += Time.deltaTime;
			if(superPowerBtn && superPowerTime >= SuperPowerTimeRequired) {
				superPowerBtn.GetComponent<Button>().interactable = true;
			}else if(superPowerBtn) {
				superPowerBtn.GetComponent<Button>().interactable = false;
			}
		}
		if(targets != null && currentTargetIndex < targets.Length) {
			// Points the arrow at the next target not yet reached.
			arrowIndicator.LookAt(targets[currentTargetIndex]);
		}
    }

	public void startWalking () {
		if(isDied) {
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Play();
		WalkingSpeed = MovementSpeed;
		isRunning = false;
	}

	public void stopWalking () {
		if(isDied) {
			return;
		}
		animator.SetBool ("isWalk", false);
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Stop();
		
	}
	
	public void startRunning () {
		if(isDied) {
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Play();
		// The weapon's CapsuleCollider stays off while running and is turned back on in
		// stopRunning.
		if(isWeaponAvailable) {
			weapons[Constants.currentWeapon].gameObject.GetComponent<CapsuleCollider>().enabled = false;
		}
		isRunning = true;
		WalkingSpeed = RunningSpeed;
	}

	public void stopRunning () {
		if(isDied) {
			return;
		}
		GameObject.Find("WalkingSound").GetComponent<AudioSource>().Stop();
		isRunning = false;
		animator.SetBool ("isRun", false);
		animator.SetBool ("isWalk", false);
		if(isWeaponAvailable) {
			weapons[Constants.currentWeapon].gameObject.GetComponent<CapsuleCollider>().enabled = true;
		}
		
	}

	public void Hit() {
		// Ignored while an attack is under way or while running. isPunched stays true through both
		// waits in StopHit, 0.7 s with a weapon or 1.6 s bare-handed, and that flag is what lets
		// OnTriggerEnter damage enemies.
		if(!isPunched && !isRunning) {
			if(isWeaponAvailable) {
				animator.SetBool ("isWeaponHit", true);
				StartCoroutine(StopHit(0.35f));
			}else {
				animator.SetBool ("isPunch", true);
				StartCoroutine(StopHit(0.8f));
			}
			isPunched = true;
		}
	}

	IEnumerator StopHit(float delayTime) { 
		yield return new WaitForSeconds(delayTime);
		if(isWeaponAvailable) {
			GameObject.Find("WeaponHitSound").GetComponent<AudioSource>().Play();
			animator.SetBool ("isWeaponHit", false);
		}else {
			GameObject.Find("PunchHitSound").GetComponent<AudioSource>().Play();
			animator.SetBool ("isPunch", false);
		}
		yield return new WaitForSeconds(delayTime);
		isPunched = false;
	}

	
	public void LegHit() {
		if(!isLegHitted && !isRunning) {
			isLegHitted = true;
			// Range with int bounds excludes 1000, so values run from 1 to 999: 500 odd values
			// give option 1 and 499 even values give option 2.
			int randomLegHit = UnityEngine.Random.Range(1,1000) % 2;
			if(randomLegHit == 1) {
				animator.SetBool ("isLegHit1", true);
			}else {
				animator.SetBool ("isLegHit2", true);
			}
			// The kick window is 0.5 + 0.5 = 1 second before isLegHitted clears.
			StartCoroutine(StopLegHit(0.5f,randomLegHit));
		}
	}
	
	IEnumerator StopLegHit(float delayTime, int pOption) { 
		yield return new WaitForSeconds(delayTime);
		if(pOption == 1) {
			GameObject.Find("LegHit1Sound").GetComponent<AudioSource>().Play();
			animator.SetBool ("isLegHit1", false);
		}else {
			GameObject.Find("LegHit2Sound").GetComponent<AudioSource>().Play();
			animator.SetBool ("isLegHit2", false);
		}
		yield return new WaitForSeconds(delayTime);
		isLegHitted = false;
	}
	
	public void UseSuperPower() {
		// Needs a full charge, no running, and a weapon other than index 0.
		if(!isSuperPowerUsed && (superPowerTime >= SuperPowerTimeRequired
		                         & !isRunning && Constants.currentWeapon > 0) ) {
			isSuperPowerUsed = true;
			superPowerTime = 0;
			animator.SetBool ("isSuperPower1", true);
			StartCoroutine(StopSuperPower(0.2f));
		}
	}
	
	/// <summary>
	/// The move stays active for 0.2 + 0.2 × 10 = 2.2 s. Charging resumes only after that, so the
	/// next use comes about 12.2 s later, unless setHitDisable clears the flag early on a landed
	/// blow.
	/// </summary>
	IEnumerator StopSuperPower(float delayTime) { 
		yield return new WaitForSeconds(delayTime);
		GameObject.Find("SuperPowerSound").GetComponent<AudioSource>().Play();
		animator.SetBool ("isSuperPower1", false);
		yield return new WaitForSeconds(delayTime*SuperPowerTimeRequired);
		GameObject.Find("SuperPowerSound").GetComponent<AudioSource>().Play();
		isSuperPowerUsed = false;
	}
	
	
	public void Sitting() {
		if(!isSitted) {
			if(isWeaponAvailable) {
				weapons[Constants.currentWeapon].gameObject.SetActive(false);
			}
			isSitted = true;
			animator.SetBool ("isSitting", true);
			// The weapon is hidden for the 2.25 s sitting animation and shown again afterwards.
			StartCoroutine(StartSitting(2.25f));
		}
		
	}
	
	IEnumerator StartSitting(float delayTime) { 
		yield return new WaitForSeconds(delayTime);
		animator.SetBool ("isSitting", false);
		if(isWeaponAvailable) {
			weapons[Constants.currentWeapon].gameObject.SetActive(true);
		}
		isSitted = false;
	}
	
	
	public void GotHit() {
		// Repeat calls within the 0.4 s window are ignored for the animation and blood, but
		// getEnemyHit still deducts damage for every call.
		if(!isGotHitted) {
			bloodAnimation.GetComponent<ParticleSystem>().enableEmission = true;
			isGotHitted = true;
			animator.SetBool ("isGotHit1", true);
			StartCoroutine(GotHitted(0.2f));
		}
	}
	
	IEnumerator GotHitted(float delayTime) { 
		yield return new WaitForSeconds(delayTime);
		GameObject.Find("GotHitSound").GetComponent<AudioSource>().Play();
		animator.SetBool ("isGotHit1", false);
		yield return new WaitForSeconds(delayTime);
		bloodAnimation.GetComponent<ParticleSystem>().enableEmission = false;
		isGotHitted = false;
	}
	
	public void ShowDeath() {
		stick.SetActive(false);
		animator.SetBool("isDeath", true);
		GameObject.Find("DyingSound").GetComponent<AudioSource>().Play();
	}

	void OnTriggerEnter(Collider other) {	

		if(other.gameObject.name == "cone") {
			// A cone deals 30 damage through the same path as enemy attacks.
			getEnemyHit(30);
		}
		if(other.gameObject.name == "Juice") {
			// Health can rise above its starting value here. The pickup is deactivated so it
			// cannot be collected twice.
			currentHealth += 30; 
			healthSlider.gameObject.GetComponent<Slider>().value = currentHealth;
			showHealthBarIncreasing();
			other.gameObject.SetActive(false);
		}
		// target indicator
		if(other.tag.Contains ("target") ) {
			// Only the target matching currentTargetIndex counts, so targets must be touched in
			// order. The return keeps target objects out of the damage checks below.
			if( (other.tag == "target1" && currentTargetIndex == 0) || (other.tag == "target2" && currentTargetIndex == 1) || (other.tag == "target3" && currentTargetIndex == 2) ){
				other.gameObject.SetActive(false);
				showTargetImapact();
			}
			return;
		}
		if(other.tag == "Enemy") {
			if(isPunched | isLegHitted) {
				// A blow lands only during an attack window, at least 1.2 s after the last one, on
				// an enemy that is alive. setHitDisable ends the window, so one attack damages one
				// enemy once.
				if(hittingDelayTime > 1.2f && !other.GetComponent<EnemyAI>().isDied) {
					setHitDisable();
					hittingDelayTime = 0;
					other.GetComponent<EnemyAI>().getPlayerHit(currentWeaponPower);
					return;
				}
			}
		}
		// During the special move the 1.2 s cooldown is not checked; the first enemy hit clears
		// the flag through setHitDisable.
		if (other.tag == "Enemy" && isSuperPowerUsed && !other.GetComponent<EnemyAI>().isDied)  {
			setHitDisable();
			hittingDelayTime = 0;
			other.GetComponent<EnemyAI>().getPlayerHit(currentWeaponPower);
		} 
		
	}

	void showTargetImapact() {
		// The index advances first; then at most one scene event runs, checked in order: key, then
		// bomb, then sub player.
		currentTargetIndex++;
		if(GameObject.Find("UnlockKey")) {
			GameObject.Find("KeyPickupSound").GetComponent<AudioSource>().Play();
			// The key's UnlockDoorController names another object, whose rigidbody is made
			// non-kinematic so physics can move it.
			GameObject.Find(GameObject.Find("UnlockKey").GetComponent<UnlockDoorController>().objectName).rigidbody.isKinematic = false;
			Destroy(GameObject.Find("UnlockKey"));
		}else if(GameObject.Find("Bomb")) {
			Sitting();
			GameObject.Find("Bomb").GetComponent<BombController>().showBomb();
		}else if(GameObject.Find("SubPlayerDisabled") && !GameObject.Find("SubPlayerDisabled").GetComponent<EnemyAI>().isAlwaysTracking) {
			GameObject.Find("PrisonUnlockSound").GetComponent<AudioSource>().Play();
			GameObject.Find("SubPlayerDisabled").GetComponent<EnemyAI>().isAlwaysTracking = true;
			GameObject.Find("SubPlayerDisabled").name = "SubPlayer";
		}
		// Reached only from a target trigger, so targets is set here. isDied is cleared so
		// RemovePlayerFormScene takes the completed branch.
		if(currentTargetIndex >= targets.Length) {
			arrowIndicator.renderer.enabled = false;
			Time.timeScale = 0.5f;
			isDied = false;
			StartCoroutine(RemovePlayerFormScene(3f));
			Debug.Log("Level Completed++++++++++++");
		}
	}

	public bool isPlayerHittingToEnemy() {
		return isPunched;
	}

	public  bool getEnemyHit(int pWeaponPower) {
		if(isDied) {
			return false;
		}
		GotHit();
		GameObject.Find("WeaponHitSound").GetComponent<AudioSource>().Play();
		// Returns true only when this hit kills the player, and false if already dead. For
		// example, 50 health and 30 power leaves 20; a second 30 takes it to −10, so the player
		// dies. A hit that takes health exactly to 0 also kills.
		if(currentHealth - pWeaponPower > 0) {
			currentHealth -= pWeaponPower; 
			healthSlider.gameObject.GetComponent<Slider>().value = currentHealth;
		}else {
			Time.timeScale = 0.5f;
			healthSlider.gameObject.SetActive(false);
			currentHealth = 0;
			// Clears every action flag so no other animation competes with the death state.
			animator.SetBool("isWeaponHit", false);
			animator.SetBool ("isPunch", false);
			animator.SetBool ("isGotHit1", false);
			animator.SetBool ("isGotHit2", false);
			animator.SetBool ("isWalk", false);
			animator.SetBool ("isSitting", false);
			animator.SetBool ("isSuperPower1", false);
			animator.SetBool ("isSuperPower2", false);
			animator.SetBool ("isSuperPower3", false);
			animator.SetBool ("isLegHit1", false);
			animator.SetBool ("isLegHit2", false);
			animator.SetBool("isDeath", true);
			stick.GetComponent<CnControls.SimpleJoystick>().enabled = false;
			isDied = true;
			Debug.Log("++++++ Level Failed ++++++");
			StartCoroutine(RemovePlayerFormScene(3f));
		}
		return isDied;
	}

	IEnumerator RemovePlayerFormScene(float pDisapearWait) {
		stick.SetActive(false);
		// WaitForSeconds uses scaled time, so at the 0.5 time scale set by the callers, 3 seconds
		// takes about 6 real seconds.
		yield return new WaitForSeconds(pDisapearWait);
		Debug.Log("Show Level State ++++++");
		Constants.Level_Playing_State = false;
		if(isDied) {
			Time.timeScale = 1;
			Destroy(this.gameObject);
			Constants.Level_Failed_State = true;
		}else{ 
			Time.timeScale = 1;
			Constants.Level_Completed_State = true;
		}
	}

	public int getCurrentPlayerWeaponPower() {
		return currentWeaponPower;
	}
	
	public bool isHittingToEnemyWithPunch() {
		if(isPunched) {
			return true;
		}else {
			return false;
		}
	}
	
	public bool isHittingToEnemyWithLeg() {
		if(isLegHitted) {
			return true;
		}else {
			return false;
		}
	}
	
	/// <summary>
	/// Ends attack windows as soon as a blow lands. The pending Stop coroutines still run later and
	/// reset their animator flags.
	/// </summary>
	public void setHitDisable() {
		isPunched = false;
		isLegHitted = false;
		isSuperPowerUsed = false;
	}
}
