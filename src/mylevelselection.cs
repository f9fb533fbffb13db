/*
 * Drives the level-select screen. Awake shows the loading screen and starts a coroutine that steps
 * through its children. Start unlocks the first unlockLevel buttons from PlayerPrefs by making
 * them opaque and interactable. Button handlers load the gameplay scenes, FightMode or MainMenu,
 * and Escape also returns to MainMenu.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class mylevelselection : MonoBehaviour
{
	public GameObject[] level;
	
	public GameObject loading_screen;
	
	public GameObject levelscreen;
	
	public GameObject challengescreen;

	
	private int playerPrefUnlockValue;
	
	private int loadingArrayLimit;
	
	private Color aplhaValue;
	
	private int random_loading_number;
	
	private int length_loading_game_object;

    private Image img;	

	private void Awake()
	{
		loading_screen.SetActive(true);
		Resources.UnloadUnusedAssets();
		// Integer Random.Range leaves out its upper bound, so the child sequence plays 1 or 2
		// times.
		random_loading_number = UnityEngine.Random.Range(1, 3);
		length_loading_game_object = loading_screen.transform.childCount;
		Time.timeScale = 1f;
		StartCoroutine(loadingScreen());
	}
	
	private IEnumerator loadingScreen()
	{
		loading_screen.SetActive(true);
		
		// Each pass shows the children one by one, 0.5 seconds apart, then hides them all; 4
		// children and 2 passes take 4 seconds.
		for (int i = 0; i < random_loading_number; i++)
		{
			for (int j = 0; j < length_loading_game_object; j++)
			{
				loading_screen.transform.GetChild(j).gameObject.SetActive(true);
				yield return new WaitForSeconds(0.5f);
			}
			
			for (int j = 0; j < length_loading_game_object; j++)
			{
				loading_screen.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
		
		loading_screen.SetActive(false);
		yield return new WaitForSeconds(2f);
	}
	
	private void Start()
	{
		PlayerPrefs.SetInt("ChartBoastPart", 1);

		// Defaults to 1 so the first level is open when nothing is saved; a value larger than
		// level.Length makes the loop index past the array and throw.
		playerPrefUnlockValue = PlayerPrefs.GetInt("unlockLevel", 1);

		print("playerPrefUnlockValue : " + playerPrefUnlockValue);
		for (int i = 0; i < playerPrefUnlockValue; i++)
		{
			// Keeps the Image's RGB and sets alpha to 1.
			level[i].GetComponent<Image>().color = new Color(level[i].GetComponent<Image>().color.r, level[i].GetComponent<Image>().color.g, level[i].GetComponent<Image>().color.b, 1f);
			level[i].GetComponent<Button>().interactable = true;
			Debug.Log("value of i :  " + i);
			print("playerPrefUnlockValueLoop : " + playerPrefUnlockValue);
		}
	}
	
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			backButton();
		}
	}
	
	/// <summary>
	/// Level button numbers map to scenes numbered two higher: level 1 loads GamePlay 3 and level 6
	/// loads GamePlay 8.
	/// </summary>
	public void level1Button()
	{
		Application.LoadLevel("GamePlay 3");
	}
	
	public void level2Button()
	{
		Application.LoadLevel("GamePlay 4");
	}
	
	public void level3Button()
	{
		Application.LoadLevel("GamePlay 5");
	}
	
	public void level4Button()
	{
		Application.LoadLevel("GamePlay 6");
	}
	
	public void level5Button()
	{
		Application.LoadLevel("GamePlay 7");
	}
	
	public void level6Button()
	{
		Application.LoadLevel("GamePlay 8");
	}
	
	public void level7Button()
	{
		
	}
	
	public void level8Button()
	{
		
	}
	
	public void backButton()
	{
 		 Application.LoadLevel("MainMenu");
 	}
	
	public void challengemode()
	{
		Application.LoadLevel("FightMode");
	}
	
	/// <summary>
	/// Switches panels only, from challenge to level list, without loading a scene.
	/// </summary>
	public void levelmode()
	{
		challengescreen.SetActive(false);
		levelscreen.SetActive(true);
	}
}
