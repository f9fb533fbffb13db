/*
 * Runs the mission steps for scenes GamePlay 3 to 8. Trigger colliders named Collider and
 * Collider2 hide themselves, switch arrows, parking markers and the car, and start dialogue
 * coroutines. These coroutines set Constants.Level_Playing_State false for two or three seconds.
 * In GamePlay 5 and 7, Update watches Constants.cashiercounter instead. Every level ends in final,
 * which waits four seconds and then sets the completion flags in Constants.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class destiny : MonoBehaviour
{
	public GameObject arrow;
	public GameObject arrow2;
	public GameObject parking2;
	public GameObject dailoug;
	public GameObject car;
	public GameObject cam;
	public GameObject door;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		if (Application.loadedLevelName == "GamePlay 5")
		{
			// Checked every frame; dialoug1 resets cashiercounter only after its 2-second wait, so
			// until then a new dialoug1 starts each frame.
			if (Constants.cashiercounter > 4)
			{
				arrow.SetActive(true);
				parking2.SetActive(true);
				StartCoroutine(dialoug1());
			}
		}
		else if (Application.loadedLevelName == "GamePlay 7")
		{
			// GamePlay 5 needs more than 4 cashiers, while GamePlay 7 needs 10 or more.
			if (Constants.cashiercounter >= 10)
			{
				arrow.SetActive(true);
				parking2.SetActive(true);
				StartCoroutine(dialoug1());
			}
		}
	}
	
	/// <summary>
	/// Reacts only to the two named colliders; each is deactivated on contact so it fires once, and
	/// the level name picks which objects and coroutine follow.
	/// </summary>
	public void OnTriggerEnter(Collider other)
	{
		if (Application.loadedLevelName == "GamePlay 3")
		{
			if (other.gameObject.name == "Collider")
			{
				other.gameObject.SetActive(false);
				arrow.SetActive(false);
				arrow2.SetActive(true);
				parking2.SetActive(true);
				// The string form of StartCoroutine looks the method up by name, so renaming
				// dialoug, dialoug2, dialoug4 or final stops these calls from finding it.
				StartCoroutine("dialoug");
			}
			
			if (other.gameObject.name == "Collider2")
			{
				other.gameObject.SetActive(false);
				car.SetActive(true);
				StartCoroutine("final");
			}
		}
		
		if (Application.loadedLevelName == "GamePlay 6")
		{
			if (other.gameObject.name == "Collider")
			{
				other.gameObject.SetActive(false);
				arrow.SetActive(false);
				arrow2.SetActive(true);
				parking2.SetActive(true);
				StartCoroutine("dialoug4");
			}
			
			if (other.gameObject.name == "Collider2")
			{
				other.gameObject.SetActive(false);
				car.SetActive(true);
				StartCoroutine("final");
			}
		}
		
		// GamePlay 4 and 8 show the car and sound the Alarm at the first collider, while GamePlay
		// 3 and 6 show the car only at the second.
		if (Application.loadedLevelName == "GamePlay 4" || Application.loadedLevelName == "GamePlay 8")
		{
			if (other.gameObject.name == "Collider")
			{
				other.gameObject.SetActive(false);
				arrow.SetActive(false);
				arrow2.SetActive(true);
				parking2.SetActive(true);
				StartCoroutine("dialoug2");
				GameObject.Find("Alarm").GetComponent<AudioSource>().Play();
				car.SetActive(true);
			}
			
			if (other.gameObject.name == "Collider2")
			{
				other.gameObject.SetActive(false);
				StartCoroutine("final");
			}
		}
		
		// In GamePlay 5 and 7 the single collider ends the level directly.
		if (Application.loadedLevelName == "GamePlay 5")
		{
			if (other.gameObject.name == "Collider")
			{
				other.gameObject.SetActive(false);
				StartCoroutine("final");
			}
		}
		
		if (Application.loadedLevelName == "GamePlay 7")
		{
			if (other.gameObject.name == "Collider")
			{
				other.gameObject.SetActive(false);
				StartCoroutine("final");
			}
		}
	}
	
	/// <summary>
	/// Shows cam for two seconds while the door's Animator plays its Open state, then hides both;
	/// only dialoug2 starts it.
	/// </summary>
	private IEnumerator level2()
	{
		cam.SetActive(true);
		door.GetComponent<Animator>().enabled = true;
		door.GetComponent<Animator>().SetBool("Open", true);
		yield return new WaitForSeconds(2f);
		cam.SetActive(false);
		door.SetActive(false);
	}
	
	private IEnumerator final()
	{
		yield return new WaitForSeconds(4f);
		Constants.arbazcomplete = true;
		Constants.Level_Completed_State = true;

	}
	
	private IEnumerator dialoug()
	{
		dailoug.SetActive(true);
		// Play stays off while the dialogue is visible and is turned back on when it hides.
		Constants.Level_Playing_State = false;
		yield return new WaitForSeconds(3f);
		Constants.Level_Playing_State = true;
		dailoug.SetActive(false);
	}
	
	/// <summary>
	/// Unlike the other dialogues, it hides cam at the start and shows door when the 2-second wait
	/// ends.
	/// </summary>
	private IEnumerator dialoug4()
	{
		dailoug.SetActive(true);
		Constants.Level_Playing_State = false;
		cam.SetActive(false);
		yield return new WaitForSeconds(2f);
		door.SetActive(true);
		Constants.Level_Playing_State = true;
		dailoug.SetActive(false);
	}
	
	private IEnumerator dialoug2()
	{
		dailoug.SetActive(true);
		Constants.Level_Playing_State = false;
		yield return new WaitForSeconds(3f);
		Constants.Level_Playing_State = true;
		dailoug.SetActive(false);
		StartCoroutine(level2());
	}
	
	private IEnumerator dialoug1()
	{
		dailoug.SetActive(true);
		Constants.Level_Playing_State = false;
		yield return new WaitForSeconds(2f);
		Constants.Level_Playing_State = true;
		dailoug.SetActive(false);
		// Resetting the counter stops Update from starting this dialogue again.
		Constants.cashiercounter = 0;
	}
}
