/*
 * Drives a NavMesh character that either chases the Player-tagged object (and a "SubPlayer" object
 * when one exists) or, with isSubPlayer set, acts as a follower that starts moving once the player
 * comes near. FixedUpdate picks a state from distances and the flags isStartTracking,
 * isBackOnPosition, isStartWalking and isStartHitting. It then calls Patrol to advance through
 * patrolWayPoints and sets the agent destination and animator bools. Damage arrives through
 * OnTriggerEnter or getPlayerHit, with hittingDelayTime (advanced in Update) spacing most trigger
 * hits. Health loss shrinks livebars[0] along z, and death updates shared Constants counters and
 * deactivates the object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{ 
    public float patrolSpeed = 2.0f;
    /// <summary>
    /// Tracking starts below MinTrackingRange and stops only above MaxTrackingRange, so the gap
    /// between them keeps the state from flipping back and forth at a single distance.
    /// </summary>
    public float MinTrackingRange = 4.0f;
    public float MaxTrackingRange = 7.0f;
    public Transform bloodEffects;
    public Transform[] livebars;
    /// <summary>
    /// Rebuilt by setSubPlayer, so inspector values are overwritten in Awake: index 0 is the
    /// Player-tagged object, and index 1 is the SubPlayer when one is found and this object is not
    /// the follower.
    /// </summary>
    public Transform[] patrolWayPoints;
    private Transform mKillerCounter;
    private Transform mKillingCash;
    private Transform HighScore;
    NavMeshAgent nav;
    public Animator mAnimator;
    int wayPointIndex;
    /// <summary>
    /// Integer hit points; the bar in livebars[0] is shrunk separately from each hit's power, not
    /// recomputed from this value.
    /// </summary>
    private int currentHealth = 10;
    private int currentWeaponHit = 10;
    Vector3 initialPosition;
    public bool isAlwaysTracking;
    public bool isSubPlayer;
    bool isStartTracking;
    bool isBackOnPosition;
    public 	int CurrentWeapon;
    bool isStartWalking;
    bool isStartHitting;
    /// <summary>
    /// Seconds since this object last landed or took a timed hit; it starts at 5 so the first hit
    /// passes the greater-than-1.5 check at once.
    /// </summary>
    protected float hittingDelayTime = 5.0f;
    public Transform[] weapons;
    public 	bool isDied;
    /// <summary>
    /// Full z scale of livebars[0], read in Awake before any damage; used as 100% when scaling
    /// damage and restored by resetEnemy.
    /// </summary>
    protected float maxHealth = 0;
    protected float fastSpeed = 0;
    bool isStartVoiceOverSound;
    bool isStartVoiceOverHittingSound;
    protected bool isSubPlayerActivated = false;
    protected bool isHudControllerActivated = false;
    /// <summary>
    /// Result of the player's getEnemyHit; once true, FixedUpdate skips targeting and Patrol.
    /// </summary>
    protected bool isPlayerDied = false;
    bool isGotHitted;

    void Awake()
    {
        // if it is player then health will be increased
        if(isSubPlayer)
            currentHealth = Constants.playerHealthPerLevel[Constants.currentLevel];
        else
            currentHealth = Constants.enemyHealthPerLevel[Constants.currentLevel];
        
        currentWeaponHit = Constants.enemyWeaponPowerPerLevel[Constants.currentLevel];
        fastSpeed = patrolSpeed * 3.0f;
        // livebars needs at least three elements: 0 is the shrinking bar, 0 and 1 are hidden on
        // death, and 2 blinks in BlinkIndicator.
        maxHealth = livebars[0].localScale.z;
        initialPosition = transform.position;

        // A Player-tagged object must exist here, since setSubPlayer reads its transform without a
        // null check.
        setSubPlayer();
        nav = GetComponent<NavMeshAgent>();		
        mAnimator = GetComponent<Animator>();

        if(isAlwaysTracking)
            mAnimator.SetBool("isWalk",true);
        nav.speed = patrolSpeed;
        // Starts the self-restarting speed check that repeats every 4 seconds for as long as the
        // object runs coroutines.
        showFastRunning();
    }

    void OnEnable()
    {

    }	

    public void setSubPlayer()
    {
        // Matched by exact name; a follower renamed from "SubPlayerDisabled" in FixedUpdate
        // becomes findable, and Update calls this method again once it appears.
        GameObject aSubPlayer  = GameObject.Find("SubPlayer");
        if(aSubPlayer != null && !isSubPlayer)
        {
            // With two entries, Patrol alternates wayPointIndex between the player and the sub
            // player.
            patrolWayPoints = new Transform[2];				
            patrolWayPoints[1] = aSubPlayer.transform;
            isSubPlayerActivated = true;
        }
        else
        {
            patrolWayPoints = new Transform[1];				
        }
        GameObject aPlayer  = GameObject.FindGameObjectWithTag("Player");
        patrolWayPoints[0] = aPlayer.transform;
    }

    //after each 4 seconds bot will run faster
    public void showFastRunning()
    {
        StartCoroutine(showFastRun(4.0f));	
    }

    IEnumerator showFastRun(float delay)
    {
        yield return new WaitForSeconds(delay);
        // A character still walking after the delay switches to fastSpeed and running; otherwise
        // speed and both movement animations are reset.
        if(isStartWalking)
        {
            nav.speed = fastSpeed;
            mAnimator.SetBool("isRun",true);
        }
        else
        {
            nav.speed = patrolSpeed;
            mAnimator.SetBool("isRun",false);
            mAnimator.SetBool("isWalk",false);
        }
        // Starting a fresh coroutine at the end keeps a single chain running, one check per 4
        // seconds.
        showFastRunning();
    }

    public void Start()
    {
        StartEnemyIndicator();
    }

    void StartEnemyIndicator()
    {
        StartCoroutine(BlinkIndicator(0.5f));
    }

    IEnumerator BlinkIndicator(float pBlinkDelay)
    {
        // Shows livebars[2] for 0.5 s and hides it for 0.5 s, then restarts, giving a one-second
        // blink cycle.
        livebars[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(pBlinkDelay);			
        livebars[2].gameObject.SetActive(false);
        yield return new WaitForSeconds(pBlinkDelay);
        StartEnemyIndicator();
    } 

    void FixedUpdate()
    {
        if(!Constants.Level_Playing_State || Constants.Level_Paused_State)
            return;
        
        //In case bot is dead it will not unable to do any thing
        if(isDied)
            return;

        //Initialize
        if(!isHudControllerActivated && GameObject.Find("HUD"))
        {
            isHudControllerActivated = true;
            // Cached once the HUD exists; getPlayerHit writes the kill cash into this object's
            // Text.
            mKillingCash = GameObject.Find("KillingCash").transform;
        }

        if(!isPlayerDied)
        {
            if (!isSubPlayer && !isAlwaysTracking && patrolWayPoints[0] != null)
            {
                float aDistance = Vector3.Distance(transform.position, patrolWayPoints[0].position);
                // Example with ranges 4 and 7: tracking starts at distance 3, stays on at 5, and
                // ends at 8, where isBackOnPosition sends the character home.
                if (aDistance < MinTrackingRange && !isStartTracking)
                {
                    isStartTracking=true;
                    isBackOnPosition =false;
                    if(!isStartWalking)
                    {
                        isStartHitting=false;
                        mAnimator.SetBool("isWeaponHit",false);	
                        mAnimator.SetBool("isRun",false);	
                        playEnemyGettingSound();
                        isStartWalking=true;
                        mAnimator.SetBool("isWalk",true);	
                    }
                }
                else if(isStartTracking && aDistance > MaxTrackingRange)
                {
                    isStartTracking=false;
                    isBackOnPosition =true;
                    if(!isStartWalking)
                    {
                        isStartWalking=true;
                        mAnimator.SetBool("isWalk",true);
                    }
                }
            }
            else if (isAlwaysTracking && patrolWayPoints[0] != null && !isSubPlayer)
            {
                isStartTracking=true;
                isBackOnPosition =false;
                if(!isStartWalking)
                {
                    isStartHitting=false;
                    mAnimator.SetBool("isWeaponHit",false);	
                    mAnimator.SetBool("isRun",false);			
                    isStartWalking=true;
                    mAnimator.SetBool("isWalk",true);
                }
            }
            else if (!isSubPlayer && patrolWayPoints[0] == null)
            {
                isBackOnPosition =true;
                mAnimator.SetBool("isWeaponHit",false);
                mAnimator.SetBool("isRun",false);
                if(!isStartWalking)
                {				
                    isStartWalking=true;
                    mAnimator.SetBool("isWalk",true);
                }
            }
            else if(isSubPlayer && patrolWayPoints[0] != null)
            {
                float aDistance = Vector3.Distance(transform.position, patrolWayPoints[0].position);
                // The follower waits until the player is within MinTrackingRange, then turns
                // permanently always-tracking, plays the unlock sound and renames itself so
                // enemies can target it.
                if(aDistance < MinTrackingRange && !isStartTracking && !isAlwaysTracking)
                {
                    isAlwaysTracking = true;
                    GameObject.Find("PrisonUnlockSound").GetComponent<AudioSource>().Play();
                    if(name == "SubPlayerDisabled")
                        name = "SubPlayer";
                    if(!isStartWalking)
                    {
                        isStartWalking=true;
                        mAnimator.SetBool("isWalk",true);
                        mAnimator.SetBool("isRun",true);
                    }
                }
                else if(isAlwaysTracking)
                {
                    isStartWalking=true;
                    mAnimator.SetBool("isWalk",true);
                    mAnimator.SetBool("isRun",true);
                }
            }

            //perfom Actual movement
            Patrol();
 
        }       

        //setting bot to initial position
        if(isBackOnPosition)
        {
            isStartVoiceOverSound =false;
            float aDistance = Vector3.Distance(transform.position, initialPosition);		
            if(aDistance < 1.5f)
            {
                isBackOnPosition =false;
                isStartWalking =false;
                isStartHitting =false;
                isStartTracking =false;
                mAnimator.SetBool("isWeaponHit",false);
                mAnimator.SetBool("isRun",false);	
                mAnimator.SetBool("isWalk",true);
            }
            else
            {
                mAnimator.SetBool("isWeaponHit",false);	
                mAnimator.SetBool("isRun",false);	
                isStartWalking=true;
                mAnimator.SetBool("isWalk",true);
                mAnimator.SetBool("isRun",true);	
            }
            GetComponent<NavMeshAgent>().SetDestination(initialPosition);
            nav.Resume();
        }
            else if(isAlwaysTracking && patrolWayPoints[wayPointIndex] != null)
        {
            GetComponent<NavMeshAgent>().SetDestination(patrolWayPoints[wayPointIndex].position);
            nav.Resume();   
        }
        else if(isStartTracking)
        {			
            GetComponent<NavMeshAgent>().SetDestination(patrolWayPoints[wayPointIndex].position);
            nav.Resume();
        }
        else
        {
            // With no target or home trip pending, the agent is halted.
            nav.Stop();
        }

    }	
    

    //keep track of bot hitting delay to provide equal treatment to all players in case of real time gameplay
    void Update()
    {
        // Unlike FixedUpdate, this does not check Level_Paused_State, so the hit timer keeps
        // counting while the level is paused but still playing.
        if(!Constants.Level_Playing_State)
            return;

        if(isDied)
            return;

        hittingDelayTime = hittingDelayTime + Time.deltaTime;

        // Detects a SubPlayer that appears after Awake and rebuilds patrolWayPoints once.
        if(!isSubPlayerActivated && GameObject.Find("SubPlayer") != null)
        {
            isSubPlayerActivated = true;
            setSubPlayer();
        }

    }

    void Patrol()
    {
        //return if destination is still not acheived
        if(nav.remainingDistance > nav.stoppingDistance)
        {
            return;			
        }

        if(isStartWalking)
        {
            isStartWalking=false;
            mAnimator.SetBool("isRun",false);			
            mAnimator.SetBool("isWalk",false);
            //activate hitting only in case bot has reached to enemy AND not on the way path for tracking
            if(!isStartHitting && patrolWayPoints[wayPointIndex]!= null && !isSubPlayer)
            {
                isStartTracking = false;
                isStartHitting=true;
                mAnimator.SetBool("isWeaponHit",true);	
                playEnemyHittingSound();
            }
        }

        // With two waypoints the index goes 0, 1, 0; with one it stays 0.
        wayPointIndex = (wayPointIndex+1) % patrolWayPoints.Length;

        // Only range-tracking enemies set their destination here; always-tracking ones and
        // followers get it from FixedUpdate.
        if(!isSubPlayer && !isAlwaysTracking && patrolWayPoints[wayPointIndex]!=null)
        {
            SetNextTarget();
        }

    }

    void SetNextTarget()
    {
        nav.destination = patrolWayPoints[wayPointIndex].position;			
    }	

    public void GotHit()
    {
        // isGotHitted blocks repeats for about 0.4 s: the hit animation clears after 0.2 s and
        // blood emission stops after another 0.2 s.
        if(!isGotHitted)
        {		
            GameObject.Find("GotHitSound").GetComponent<AudioSource>().Play();
            bloodEffects.GetComponent<ParticleSystem>().enableEmission = true;
            isGotHitted = true;
            mAnimator.SetBool("isGotHit1",true);
            StartCoroutine(GotHitted(0.2f));

        }
    }

    IEnumerator GotHitted(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        mAnimator.SetBool("isGotHit1",false);	
        yield return new WaitForSeconds(delayTime);
        bloodEffects.GetComponent<ParticleSystem>().enableEmission = false;
        isGotHitted = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if(isDied)
            return;

        Debug.Log("++++"+other.tag +" +++"+other.name);

        // Branches are tried in order and the first match wins; an enemy hit on the player needs
        // the attack state, animator layer 0 in "WeaponHit", and more than 1.5 s since the last
        // hit.
        if(		!isSubPlayer &&	(other.tag == "Player" && isStartHitting) && mAnimator.GetCurrentAnimatorStateInfo(0).IsName("WeaponHit") && hittingDelayTime > 1.5f)
        {							
            hittingDelayTime = 0.0f;
            // The player object must carry PlayerController or PlayerController1; the call returns
            // whether that hit killed the player.
            isPlayerDied = other.GetComponent<PlayerController>() != null ? other.GetComponent<PlayerController>().getEnemyHit(currentWeaponHit) : other.GetComponent<PlayerController1>().getEnemyHit(currentWeaponHit);	
            if(isPlayerDied)
            {
                mAnimator.SetBool("isWeaponHit",false);
                isBackOnPosition =true;
                isStartHitting=false;
            }
        }
        else if(	!isSubPlayer &&	other.tag == "SubPlayer" && isStartHitting && mAnimator.GetCurrentAnimatorStateInfo(0).IsName("WeaponHit") && hittingDelayTime > 1.5f && !other.GetComponent<EnemyAI>().isDied)
        {
            hittingDelayTime = 0.0f;
            other.GetComponent<EnemyAI>().getPlayerHit(currentWeaponHit);
        }
        else if(	!isSubPlayer && other.tag == "WeaponEnemy" && other.GetComponent<WeaponAttack>().Controller.GetComponent<PlayerController>().isHittingToEnemyWithPunch() && hittingDelayTime > 1.5f)
        {
            hittingDelayTime = 0.0f;
            other.GetComponent<WeaponAttack>().Controller.GetComponent<PlayerController>().setHitDisable();
            getPlayerHit(other.GetComponent<WeaponAttack>().Controller.GetComponent<PlayerController>().getCurrentPlayerWeaponPower());
        }
        else if(	!isSubPlayer && other.tag == "PlayerFeetHand" && other.GetComponent<WeaponAttack>().Controller.GetComponent<PlayerController>().isHittingToEnemyWithLeg() && hittingDelayTime > 1.5f)
        {
            hittingDelayTime = 0.0f;
            other.GetComponent<WeaponAttack>().Controller.GetComponent<PlayerController>().setHitDisable();
            // Kicks always deal the first entry of Constants.playerWeaponPower.
            getPlayerHit(Constants.playerWeaponPower[0]);
        }
        else if(other.name == "BoomParticles")
        {
            getPlayerHit(10000);
        }

    }

    public bool isEnemyHittingToPlayer()
    {
        return isStartHitting;
    }

    public void getPlayerHit(int pWeaponPower)
    {			
        GotHit();
        // Damage that brings health to zero or below kills; health 10 and power 10 takes the death
        // branch.
        if(currentHealth - pWeaponPower >0)
        {
            float aHealthDecrease = 0.0f;
            if(isSubPlayer)
                aHealthDecrease = maxHealth * (pWeaponPower / (Constants.playerHealthPerLevel[Constants.currentLevel] / 100.0f)) / 100.0f;
            else
                aHealthDecrease = maxHealth * (pWeaponPower / (Constants.enemyHealthPerLevel[Constants.currentLevel] / 100.0f)) / 100.0f;
            if(aHealthDecrease > 1.5f)
                aHealthDecrease = 1.5f;
            currentHealth = currentHealth - pWeaponPower;			
            livebars[0].localScale = new Vector3(livebars[0].localScale.x,livebars[0].localScale.y,livebars[0].localScale.z - aHealthDecrease);
        }
        else
        {
            isDied = true;
            // Both "Cashier" and "dushman" add to Constants.cashiercounter.
            if(gameObject.name == "Cashier")
                Constants.cashiercounter++;
            if(gameObject.name == "dushman")
                Constants.cashiercounter++;
            Constants.enemyDiedCouter++;
            GameObject.Find("EnemyDyingSound").GetComponent<AudioSource>().Play();
            currentHealth = 0;
            mAnimator.SetBool("isWeaponHit",false);
            mAnimator.SetBool("isGotHit1",false);
            mAnimator.SetBool("isWalk",false);			
            mAnimator.SetBool("isDeath",true);
            livebars[0].gameObject.SetActive(false);
            livebars[1].gameObject.SetActive(false);
            StartCoroutine(RemoveEmemyFormScene(3.5f));	
            if(isSubPlayer)
            {
                // A follower's death halves time scale, so the 3.5 s removal wait lasts about 7
                // real seconds before RemoveEmemyFormScene restores it.
                Time.timeScale = 0.5f;
                Debug.Log("++++++ Level Failed ++++++");
            }
            else
            {
                if(Constants.Free_Play_Mode)
                    mKillingCash.gameObject.GetComponent<Text>().text = ""+(Constants.enemyDiedCouter * Constants.LevelBonus/5);
                else
                    mKillingCash.gameObject.GetComponent<Text>().text = ""+(Constants.enemyDiedCouter * Constants.LevelBonus);
            }
        }
    }

    IEnumerator RemoveEmemyFormScene(float pDisapearWait)
    {
        yield return new WaitForSeconds(pDisapearWait);			
        // Deactivation stops this object's coroutines, including the blink and speed chains; the
        // lines below still run in this step.
        gameObject.SetActive(false);
        if(isSubPlayer)
        {
            Time.timeScale = 1.0f;					
            Constants.Level_Playing_State = false;
            Constants.Level_Failed_State = true;
        }
    }


    public int getCurrentEnemyWeaponPower()
    {
        return currentWeaponHit;
    }

    void playEnemyGettingSound()
    {
        // One spotting line per tracking episode; the flag clears while heading home.
        if(!isStartVoiceOverSound)
        {
            isStartVoiceOverSound = true;
            isStartVoiceOverHittingSound = false;
            // Random.Range(1,1000) returns 1 to 999, so the remainder is 0 to 3 and 0 picks the
            // fourth sound.
            int aVoiceOverSound = Random.Range(1,1000) % 4;
            if(aVoiceOverSound == 1)
                GameObject.Find("EnemyLooking1Sound").GetComponent<AudioSource>().Play();
            else if(aVoiceOverSound == 2)
                GameObject.Find("EnemyLooking2Sound").GetComponent<AudioSource>().Play();
            else if(aVoiceOverSound == 3)
                GameObject.Find("EnemyLooking3Sound").GetComponent<AudioSource>().Play();
            else
                GameObject.Find("EnemyLooking4Sound").GetComponent<AudioSource>().Play();
        }
    }	

    void playEnemyHittingSound()
    {
        if(!isStartVoiceOverHittingSound)
        {
            isStartVoiceOverHittingSound = true;
            // A remainder of 0 plays nothing, so about one first hit in three is silent; the flag
            // clears only when a new spotting line plays.
            int aVoiceOverSound = Random.Range(1,1000) % 3;
            if(aVoiceOverSound == 1)
                GameObject.Find("EnemyHitting1Sound").GetComponent<AudioSource>().Play();
            else if(aVoiceOverSound == 2)
                GameObject.Find("EnemyHitting2Sound").GetComponent<AudioSource>().Play();
        }
    }	

    public void resetEnemy()
    {
        // Restores health, bar, weapon power and speed, but leaves the movement flags and the
        // object's active state unchanged.
        isDied = false;
        currentHealth =  Constants.enemyHealthPerLevel[Constants.currentLevel];
        livebars[0].localScale = new Vector3(livebars[0].localScale.x,livebars[0].localScale.y,maxHealth);
        livebars[0].gameObject.SetActive(true);
        livebars[1].gameObject.SetActive(true);
        currentWeaponHit = Constants.enemyWeaponPowerPerLevel[Constants.currentLevel];
        if(isAlwaysTracking)
            mAnimator.SetBool("isWalk",true);
        nav.speed =  patrolSpeed;
    }

}
