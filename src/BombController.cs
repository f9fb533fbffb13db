/*
 * Runs a timed bomb sequence. showBomb starts a coroutine that reveals the bomb after 2.5 seconds
 * with a countdown sound. Five seconds later it sets off the blast and hides the bomb and the
 * wall. Three seconds after that it destroys the wall, the particles and this controller's own
 * GameObject, which also ends the coroutine.
 */
using System.Collections;
using UnityEngine;

using System.Collections.Generic;

public class BombController : MonoBehaviour {
	
	public Transform BombBase;
	public Transform BombBaseTrigger;
	public Transform BombParticles;
	public Transform Wall;
	
	// Use this for initialization
	void Start () {
	}
	
	public void showBomb()
	{
		StartCoroutine(showBombAndParticlesEffects());
	}
	
	IEnumerator showBombAndParticlesEffects()
	{
		yield return new WaitForSeconds (2.5f);
		BombBase.gameObject.SetActive (true);
		BombBaseTrigger.gameObject.SetActive (true);
		
		// The sound objects are looked up by name at each use. GameObject.Find only returns active
		// objects and gives null otherwise, so the call chain would throw if none is found.
		GameObject.Find("BombCounterSound").GetComponent<AudioSource>().Play();
		
		yield return new WaitForSeconds (5f);
		
		BombParticles.gameObject.SetActive (true);
		GameObject.Find("BombCounterSound").GetComponent<AudioSource>().Stop();
		GameObject.Find("BombBlastSound").GetComponent<AudioSource>().Play();
		
		BombBase.gameObject.SetActive (false);
		BombBaseTrigger.gameObject.SetActive (false);
		Wall.gameObject.SetActive (false);
		
		yield return new WaitForSeconds (3f);
		
		Destroy(this.Wall.gameObject);
		Destroy(this.BombParticles.gameObject);
		Destroy(this.gameObject);
	}
	
	
	void Update () {
	}
	
}
