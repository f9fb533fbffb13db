/*
 * Runs a menu scene. It plays a short loading animation, then shows episode buttons, and for each
 * episode it shows a level grid where unlocked entries get their own sprite and locked ones get
 * sprite 0. Unlock counts, cash, coins and experience are read from PlayerPrefs into Constants in
 * Start and shown on texts and sliders. Picking a level or a mode sets the Constants mode flags
 * and currentLevel before a gameplay scene loads, so those flags are the state shared with later
 * scenes. Purchases go out through handlerIAPItem with this object as the callback, and
 * PurchaseSuccessful applies the reward or unlock chosen by Constants.CurrentInAppPackage, which
 * must be set before the purchase starts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TorlaRa;
using SelteMex;

/// <summary>
/// Implements IinAppPurchaseEvents so that PurchaseSuccessful can be called back after the purchase
/// started in handlerIAPItem.
/// </summary>
public class LevelSelectionScript : MonoBehaviour, IinAppPurchaseEvents {

	/// <summary>
	/// ShowLevelsScreen never assigns a sprite to index 0, because its loops start at 1.
	/// level.Length is also used as the maximum of the progress sliders.
	/// </summary>
	public Transform[] level;
	public GameObject loadingScreen;
	public GameObject episodeSceen;
	public GameObject levelsScreen;
	public GameObject commonBar;
	public GameObject levelProgressBar;
	public GameObject prisonLevelProgressBar;
	public GameObject policeLevelProgressBar;
	public GameObject inAppStore;
	public GameObject unlockAllLevelBtn;
	public GameObject backBtn;  
	public GameObject cashInHandTxt;
	public GameObject coinInHandTxt;
	public GameObject bestScoreFreeModeTxt;
	public GameObject levelProgressTxt;
	public GameObject prisonLevelProgressTxt;
	public GameObject policeLevelProgressTxt;
	public GameObject inAppStoreScreen;
	public int random_loading_number=0;
	public int length_loading_game_object;
	/// <summary>
	/// Index 0 is the locked sprite and index i is level i's unlocked sprite, so this array needs
	/// at least level.Length entries.
	/// </summary>
	public Sprite[] level_info;
	/// <summary>
	/// Highest unlocked level index for each episode, loaded in showLevelProgress. A value of 0
	/// still leaves level 0 playable and is displayed as 1/N.
	/// </summary>
	private int policeUnlockedLevel=0;
	private int prisonUnlickedLevel=0;
	void Awake()
	{
		GameObject.Find("MM").GetComponent<AudioSource>().mute = false;
		loadingScreen.SetActive (true);
		// The integer Random.Range excludes its maximum, so this gives 0 or 1 animation passes.
		// With 0 the coroutine skips straight to showing the episode screen.
		random_loading_number = Random.Range (0, 2);
		Debug.Log ("+++" + loadingScreen);
		length_loading_game_object = loadingScreen.transform.childCount;
		StartCoroutine (loadScreenDisplay ());
	}
	/// <summary>
	/// Each pass turns the loadingScreen children on one at a time, 0.5 seconds apart, then turns
	/// them all off. With 4 children one pass takes 2 seconds.
	/// </summary>
	IEnumerator loadScreenDisplay()
	{
		for (int j = 0; j < random_loading_number; j++) {
			for (int i = 0; i < length_loading_game_object; i++) {
				loadingScreen.transform.GetChild (i).gameObject.SetActive (true);
				yield return new WaitForSeconds (0.5f);
			}
			for (int i = 0; i < length_loading_game_object; i++) {
				loadingScreen.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		loadingScreen.SetActive (false);       
        episodeSceen.SetActive (true);
		commonBar.SetActive (true);
		backBtn.SetActive (true);
	}
	/// <summary>
	/// Clears every mode flag and the current level so that flags left over from a gameplay scene
	/// can't misroute the back button or level clicks.
	/// </summary>
	void Start () {
		PlayerPrefs.SetInt ("ChartBoastPart", 1);
		Constants.Market_Mode=false;
		Constants.Police_Mode=false;
		Constants.Prison_Mode=false;
		Constants.Free_Play_Mode=false;
		Constants.currentLevel=0;
		ShowExprienceProgress();
		showLevelProgress ();
		showCashInHand ();
		showCoinInHand ();
		bestScoreFreeModeTxt.GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("BestScoreInFreeMode", 0);
	}
	void Update()
	{
		// Escape follows the same path as the on-screen back button.
		if (Input.GetKeyDown (KeyCode.Escape))
			backButton ();
	}
	public void episodeButton(int episode)
	{
		// Episodes 1 and 2 open the level grid. Episodes 3 and 4 load their scenes directly with
		// level 0. Any other value does nothing.
		if (episode == 1) {
			Debug.Log ("EP1");
			Constants.Police_Mode = true;
			ShowLevelsScreen (episode);
		} else if (episode == 2) {
			Debug.Log ("EP2");
			Constants.Prison_Mode = true;
			ShowLevelsScreen (episode);
		} else if (episode == 3) {
			Debug.Log ("EP3");
			Constants.Free_Play_Mode = true;
            Constants.currentLevel = 0;
			MelrovikAds.logScreen("Free Play Mode clicked");
			GameObject.Find("MM").GetComponent<AudioSource>().mute = true;
			Application.LoadLevel("GamePlay");
		} else if (episode == 4) {
			Debug.Log ("EP4");
			Constants.Market_Mode=true;
            Constants.currentLevel = 0;
			MelrovikAds.logScreen("Market Mode clicked");
            GameObject.Find("MM").GetComponent<AudioSource>().mute = true;
            Application.LoadLevel("GamePlay 1");
		}
	}
	private void ShowEpisodeScreen()
	{
		levelsScreen.SetActive (false);
		episodeSceen.SetActive (true);
	}
	private void ShowLevelsScreen(int episode)
	{
		episodeSceen.SetActive (false);
		if (episode == 1) {
			// Hides unlock-all when every level after 0 is open. For example, with level.Length 10
			// and policeUnlockedLevel 9 the button is hidden.
			if(policeUnlockedLevel>=(level.Length-1))
			{
				unlockAllLevelBtn.SetActive(false);
			}

			Constants.Police_Mode = true;
			Debug.Log ("EP1:MLvl " + policeUnlockedLevel);
			for (int i = 1; i < level.Length; i++) {
				if (i <= policeUnlockedLevel) {
					level [i].gameObject.GetComponent<Image> ().sprite = level_info [i];
				} else {
					level [i].gameObject.GetComponent<Image> ().sprite = level_info [0];
				}
			}
		} else 
			if (episode == 2) {
			if(prisonUnlickedLevel>=(level.Length-1))
			{
				unlockAllLevelBtn.SetActive(false);
			}
			Constants.Prison_Mode = true;
			Debug.Log ("EP2:MLvl " + prisonUnlickedLevel);
			for (int i = 1; i < level.Length; i++) {
				if (i <= prisonUnlickedLevel) {
					level [i].gameObject.GetComponent<Image> ().sprite = level_info [i];
				} else {
					level [i].gameObject.GetComponent<Image> ().sprite = level_info [0];
				}
			}
		}   
		levelsScreen.SetActive (true);
	}
	public void levelButton(int pLevel)
	{
		// A click counts only if the open episode's unlock index reaches pLevel. For example, with
		// prisonUnlickedLevel 2, pressing level 3 returns with nothing changed.
		if(Constants.Police_Mode == true && pLevel<=policeUnlockedLevel)
		{
			MelrovikAds.logScreen("Police Mode Level "+pLevel+" clicked");
		}
		else if(Constants.Prison_Mode==true && pLevel<=prisonUnlickedLevel)
		{
			MelrovikAds.logScreen("Prison Mode Level "+pLevel+" clicked");
		}
		else
		{
			return;
		}
		levelsScreen.SetActive(false);
		episodeSceen.SetActive(false);
        commonBar.SetActive(false);
		backBtn.SetActive(false);
		loadingScreen.SetActive(true);
		Debug.Log ("Lvl" + pLevel);
		// Set before the scene load so the gameplay scene can read the chosen level.
		Constants.currentLevel = pLevel;
        GameObject.Find("MM").GetComponent<AudioSource>().mute = true;
        Application.LoadLevel("GamePlay");
    }
	/// <summary>
	/// Back checks in order: close the store if it is open, then go from levels to episodes, and
	/// otherwise leave to MainMenu.
	/// </summary>
	public void backButton()
	{
		//Go Back to LevelSelection Screen From Level Screen OR In App Store Screen;
		if (inAppStoreScreen.activeSelf)
			HideAndShowInAppStoreScreen();
		else 
		if(Constants.Prison_Mode || Constants.Police_Mode)
		{
			Constants.Prison_Mode=false;
			Constants.Police_Mode=false;
			ShowEpisodeScreen();
		}
		else
			//In LevelSelctionScreen Go back again to Main Menu;
		Application.LoadLevel("MainMenu");
	}
    public void PurchaseSuccessful(string Id)
    {
        // Acts only when the returned id matches the package recorded in CurrentInAppPackage when
        // the purchase started.
        if (Constants.inAppPackages[Constants.CurrentInAppPackage] == Id)
        {
            // Packages 1–5 add coins and 6–10 add cash, each by inAppPackagesRewards at that
            // index. The new total is saved to PlayerPrefs and redisplayed.
            if (Constants.CurrentInAppPackage > 0 && Constants.CurrentInAppPackage < 6)
            {
				MelrovikAds.logScreen("In App For Coins PurchaseSuccessful");
                Constants.CoinsInHand += Constants.inAppPackagesRewards[Constants.CurrentInAppPackage];
                PlayerPrefs.SetInt("CoinInHand", Constants.CoinsInHand);
                showCoinInHand();
            }
            else
            if (Constants.CurrentInAppPackage > 5 && Constants.CurrentInAppPackage < 11)
            {
				MelrovikAds.logScreen("In App For Cash PurchaseSuccessful");
                Constants.CashInHand += Constants.inAppPackagesRewards[Constants.CurrentInAppPackage];
                PlayerPrefs.SetInt("CashInHand", Constants.CashInHand);
                showCashInHand();

            }
            else
                if (Constants.CurrentInAppPackage >= 12 && Constants.CurrentInAppPackage <= 13)
                {
                    if (Constants.Police_Mode && Id == Constants.inAppPackages[Constants.CurrentInAppPackage])
                    {
						MelrovikAds.logScreen("In App For Unlock All Police Episode Levels PurchaseSuccessful");
                        // Saves the last index as unlocked. For example, 10 levels stores 9, and
                        // ShowLevelsScreen then redraws every sprite as unlocked and hides the
                        // button.
                        PlayerPrefs.SetInt("unlockLevelPolice",Constants.TotalLevelInEachEpisode-1);
                        policeUnlockedLevel = Constants.TotalLevelInEachEpisode-1;
                        ShowLevelsScreen(1);
                    }
                    else
                        if (Constants.Prison_Mode && Id == Constants.inAppPackages[Constants.CurrentInAppPackage])
                        {
							MelrovikAds.logScreen("In App For Unlock All Levels Prison Episode PurchaseSuccessful");
                            PlayerPrefs.SetInt("unlockLevelPrison",Constants.TotalLevelInEachEpisode-1);
                            prisonUnlickedLevel = Constants.TotalLevelInEachEpisode-1;
                            ShowLevelsScreen(2);
                        }
                            
                }

        }
    }

    public void unlockAllButtonPressed()
    {
        // Package 13 covers prison and 12 covers police, matching the branches in
        // PurchaseSuccessful.
        Constants.CurrentInAppPackage = 13;
        if (Constants.Police_Mode)
            Constants.CurrentInAppPackage = 12;
		MelrovikAds.logScreen("unlock all levels button pressed");
        handlerIAPItem(Constants.inAppPackages[Constants.CurrentInAppPackage]);
    }
    public void handlerIAPItem(string id)
    {
        // Passes this object so the result comes back to PurchaseSuccessful.
        AndroidInAppPurchases.PurchaseItem(id, this);
    }
    private void showLevelProgress()
    {
        policeUnlockedLevel = PlayerPrefs.GetInt("unlockLevelPolice",0);
        prisonUnlickedLevel = PlayerPrefs.GetInt("unlockLevelPrison",0);

        // Sliders count from 1 by showing index+1 out of level.Length. For example, unlock index 2
        // with 10 levels shows 3/10.
        prisonLevelProgressBar.GetComponent<Slider>().maxValue = level.Length ;
        prisonLevelProgressBar.GetComponent<Slider>().value = prisonUnlickedLevel+1;
        policeLevelProgressBar.GetComponent<Slider>().maxValue = level.Length ;
        policeLevelProgressBar.GetComponent<Slider>().value = policeUnlockedLevel + 1;
        prisonLevelProgressTxt.GetComponent<Text>().text = "" + (prisonUnlickedLevel+1)+"/"+level.Length;
		policeLevelProgressTxt.GetComponent<Text>().text = "" + (policeUnlockedLevel + 1) + "/" + level.Length;
    }

    private void showCashInHand()
    {
        // Falls back to Constants.DefaultCashInHand when nothing has been saved yet.
        Constants.CashInHand = PlayerPrefs.GetInt("CashInHand", Constants.DefaultCashInHand);
		cashInHandTxt.GetComponent<Text>().text = "" + Constants.CashInHand;
    }

    private void showCoinInHand()
    {
        Constants.CoinsInHand = PlayerPrefs.GetInt("CoinInHand", 0);
		coinInHandTxt.GetComponent<Text>().text = "" + Constants.CoinsInHand;
    }
    private void ShowExprienceProgress()
    {
        // Keeps the current Constants values when nothing is saved. ExprienceLevel indexes
        // ExprienceBase, which gives the threshold used as both the text's denominator and the
        // slider's maximum.
        Constants.ExprienceLevel=PlayerPrefs.GetInt("ExperienceLevel", Constants.ExprienceLevel);
		Constants.Exprience=PlayerPrefs.GetInt("CurrentExperience",Constants.Exprience);
		levelProgressTxt.GetComponent<Text>().text=""+Constants.Exprience+"/"+Constants.ExprienceBase[Constants.ExprienceLevel];
		levelProgressBar.GetComponent<Slider> ().maxValue = Constants.ExprienceBase[Constants.ExprienceLevel];
        levelProgressBar.GetComponent<Slider>().value = Constants.Exprience;        
    }
    public void HideAndShowInAppStoreScreen()
    {
        // While an episode's levels are shown, unlock-all is hidden when the store opens and shown
        // again when it closes.
        if (inAppStoreScreen.activeSelf)
        {
            inAppStoreScreen.SetActive(false);
			if (Constants.Police_Mode || Constants.Prison_Mode)
			{
				unlockAllLevelBtn.SetActive(true);
			}
        }
        else
        {
			if(Constants.Police_Mode || Constants.Prison_Mode){
				unlockAllLevelBtn.SetActive(false);
			}
            inAppStoreScreen.SetActive(true);
        }
    }

    public void BuyCoinsAndCash(int pPackage)
    {
        // Stored first so that PurchaseSuccessful can match the returned id and choose the reward.
        // pPackage must be a valid index into inAppPackages.
        Constants.CurrentInAppPackage = pPackage;
        handlerIAPItem(Constants.inAppPackages[Constants.CurrentInAppPackage]);
    }
}
