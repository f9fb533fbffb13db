/*
 * Ties a slider to a crouch animation and joystick visibility, and handles trigger pickups for
 * cash and weapons. Start caches the "KillingCash" label and this object's Animator, which Update
 * and OnTriggerEnter then use. Pickups write to shared counters and the current weapon id on
 * Constants. The weapons array needs at least three entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class sitting : MonoBehaviour {
	public Slider sit;
	public Animator anim;
	public GameObject joystick;
	public GameObject[] weapons;
	public GameObject Dushman;
	Transform mKillingCash;

	// Use this for initialization
	void Start () {
		mKillingCash = GameObject.Find ("KillingCash").transform;
		// Overwrites any Animator assigned in the Inspector with the one on this object.
		anim = GetComponent <Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		Debug.Log (weapons [0].name);
		Debug.Log (weapons [1].name);
		Debug.Log (weapons [2].name);
		// The joystick is shown only while the slider is at 1 or above.
		if (sit.value < 1) {
			joystick.SetActive (false);
		} else {
			joystick.SetActive (true);
		}
		// Sitting is the inverse of the slider, so 0.3 gives 0.7; at 0.95 and above the last value
		// set is kept.
		if (sit.value < 0.95) {
			anim.SetFloat ("Sitting", 1 - sit.value);
		}
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.name == "Cash") {
			// Each cash pickup adds 5, and the label shows counter times LevelBonus, so a counter
			// of 10 with a bonus of 2 shows 20.
			Constants.enemyDiedCouter += 5;
			mKillingCash.gameObject.GetComponent <Text> ().text = "" + Constants.enemyDiedCouter * Constants.LevelBonus;	
			Constants.inactivecash++;
			other.gameObject.SetActive (false);
		}
		if (other.gameObject.name == "Sooti" || other.gameObject.name == "Hockey" || other.gameObject.name == "Paana") {
			// Weapon ids map to array slots: Sooti is 1 in slot 0, Paana is 2 in slot 1, Hockey is
			// 3 in slot 2.
			if (other.gameObject.name == "Sooti") {
				Constants.currentWeapon = 1;
				weapons [0].SetActive (true);
				weapons [1].SetActive (false);
				weapons [2].SetActive (false);
				Debug.Log ("Sooti Utha li usne :P ");
			} else if (other.gameObject.name == "Hockey") {
				Constants.currentWeapon = 3;
				Debug.Log ("Hockey Utha li usne :P ");
				weapons [0].SetActive (false);
				weapons [1].SetActive (false);
				weapons [2].SetActive (true);
			} else if (other.gameObject.name == "Paana") {
				Constants.currentWeapon = 2;
				Debug.Log ("Paana Utha lia usne :P");
				weapons [0].SetActive (false);
				weapons [1].SetActive (true);
				weapons [2].SetActive (false);
			}

			// Hides the pickup so it cannot be collected again.
			other.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Applies the same weapon pickup as OnTriggerEnter, without the cash case, for colliders still
	/// overlapping.
	/// </summary>
	void OnTriggerStay (Collider other)
	{
		if (other.gameObject.name == "Sooti") {
			Constants.currentWeapon = 1;
			Debug.Log ("Sooti Utha li usne :P ");
			weapons [0].SetActive (true);
			weapons [1].SetActive (false);
			weapons [2].SetActive (false);
			other.gameObject.SetActive (false);
		}else if (other.gameObject.name == "Hockey") {
			Constants.currentWeapon = 3;
			Debug.Log ("Hockey Utha li usne :P ");
			weapons [0].SetActive (false);
			weapons [1].SetActive (false);
			weapons [2].SetActive (true);
			other.gameObject.SetActive (false);
		} else if (other.gameObject.name == "Paana") {
			Constants.currentWeapon = 2;
			Debug.Log ("Paana Utha lia usne :P");
			weapons [0].SetActive (false);
			weapons [1].SetActive (true);
			weapons [2].SetActive (false);
			other.gameObject.SetActive (false);
		}
	}
}
