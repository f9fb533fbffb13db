/*
 * Resets time scale, logs a screen view through MelrovikAds, keeps the object named MM across
 * scene loads, and loads MainMenu after two seconds.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using SelteMex;

public class Plugin_Script : MonoBehaviour
{
	private void Start()
	{
		Time.timeScale = 1f;
		MelrovikAds.logScreen("PlugIn Menu");
		DontDestroyOnLoad(GameObject.Find("MM"));
		StartCoroutine(showMainMenu());
	}
	

    IEnumerator showMainMenu()
    {
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel("MainMenu");
    }
}
