/*
 * Runs one gameplay scene from loading screen to result dialog, driven by static flags in
 * Constants that other scripts also read and set. Awake applies fixed settings for some scene
 * names, remembers the level, and starts a loading animation that ends by showing the objective
 * dialog; closing that dialog sets the playing flag, or in "FightMode" shows a tutorial first.
 * Update polls the flags each frame to pause or resume on Escape and to open the fail or complete
 * dialog once. Completion pays cash, raises unlock and experience records in PlayerPrefs, and may
 * show rate and level-up dialogs; either result then picks an ad from a rotating counter. Two
 * camera animations run as chains of one-step coroutines that share a counter field.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Gameplay script.  handle all dailog
/// and the in game pause and play method.
/// </summary>
public class GamePlay_Script : MonoBehaviour {
	

    //Objective.
    public GameObject objective_dailoug;
    /// <summary>
    /// Shown one second after the objective closes, and only in the "FightMode" scene; dismissing
    /// it through hide_tutorial_dailoug is what starts play there.
    /// </summary>
    public GameObject tutorialobjective;
    
    //rate dialog
    public GameObject RateDialog;

    /// <summary>
    /// Activated by showAds when the rotation counter modulo 5 is 1 or 3.
    /// </summary>
    public GameObject admobad;

    /// <summary>
    /// On-screen controls toggled together: hidden during loading, the objective and the result
    /// dialogs, and shown 0.2 s after the objective closes and again on resume.
    /// </summary>
    public GameObject[] GP_Buttons;

    /// <summary>
    /// Each direct child is lit in turn by loadingScreen, so the child count sets the length of the
    /// animation.
    /// </summary>
    public GameObject loading_screen;

    public GameObject pause_dailoug;

    public GameObject level_fail;

    public GameObject level_complete;

    public GameObject level_up;

    /// <summary>
    /// The scene object named "GP". It is switched off on pause, fail and complete, and back on
    /// when play resumes.
    /// </summary>
    private GameObject GP_sound;

    /** used to bool one time for complete or fail event.
	 */
	private bool level_complete_or_fail_event;

	/// <summary>
	/// Limits showAds to one ad per scene load.
	/// </summary>
	private bool displayAdsOnce;

	/** the level this scene was started at, to replay it on restart. */
	private int playedLevel;

    /// <summary>
    /// Number of passes the loading animation makes over its children.
    /// </summary>
    private int random_loading_number;

    private int length_loading_game_object;

    /// <summary>
    /// Latches set by Update so that polling the shared flags asks for each dialog only once.
    /// </summary>
    public bool test_fail;
    public bool test_complete;

	public Material CoinsWeapon;
	public Material CashWeapon;

    void Awake()
    {

        // Each named scene forces Market_Mode and a fixed currentLevel, and some also set a weapon
        // index. Any other scene name keeps whatever values Constants already holds.
        if (Application.loadedLevelName == "GamePlay 3")
        {
            Constants.Market_Mode = true;
            Constants.currentLevel = 1;
        }
        else if (Application.loadedLevelName == "FightMode")
        {
            Constants.Market_Mode = true;
            Constants.currentLevel = 0;
            Constants.currentWeapon = 3;
        }
        else if (Application.loadedLevelName == "GamePlay 4")
        {
            Constants.Market_Mode = true;
            Constants.currentLevel = 2;
        }
		else if (Application.loadedLevelName == "GamePlay 5")
		{
			Constants.currentWeapon = 1;
			Constants.Market_Mode = true;
			Constants.currentLevel = 3;
		}
		else if (Application.loadedLevelName == "GamePlay 6")
		{
            Constants.currentWeapon = 4;
            Constants.Market_Mode = true;
			Constants.currentLevel = 4;
		}
		else if (Application.loadedLevelName == "GamePlay 7")
		{
			Constants.Market_Mode = true;
			Constants.currentLevel = 5;
			Constants.currentWeapon = 4;
		}
		else if (Application.loadedLevelName == "GamePlay 8")
		{
			Constants.Market_Mode = true;
			Constants.currentLevel = 6;
			Constants.currentWeapon = 5;
		}

        // Read after the overrides above, so for "GamePlay 4" it is 2. restart_game_play uses it
        // to undo the increment that completion makes.
        playedLevel = Constants.currentLevel;
        loading_screen.SetActive(true);

        Resources.UnloadUnusedAssets();

        SelteMex.MelrovikAds.logScreen ("User started playing : " + Application.loadedLevelName);
        SelteMex.MelrovikAds.destroyBanners();

		// The integer overload of Random.Range excludes its maximum, so this gives 1 or 2 passes.
		random_loading_number = Random.Range(1,3);

        length_loading_game_object = loading_screen.transform.childCount;

        // WaitForSeconds in the loading coroutine uses scaled time, so a timeScale of 0 left over
        // from another scene would stall it.
        Time.timeScale = 1;

        // Find returns null if no object named "GP" exists, and GP_sound.SetActive then throws, so
        // every gameplay scene needs a "GP" object.
        GP_sound = GameObject.Find("GP");

        // Runs after the pass count and child count are set above, because the coroutine reads
        // them right away. It hides the buttons before its first yield.
        StartCoroutine(loadingScreen());
    }

    void Start()
    {
        // Stores 1 under a PlayerPrefs key; other code may read this value.
        Constants.isVisitGame = true;
        PlayerPrefs.SetInt("ChartBoastPart", 1);
        SelteMex.MelrovikAds.destroyBanners();
        StartCoroutine(destory_all_type_of_banners());
    }

    /// <summary>
    /// Repeats destroyBanners six times at 0.5 s intervals, covering about 2.5 s of scaled time
    /// after Start.
    /// </summary>
    IEnumerator destory_all_type_of_banners() 
    {
        SelteMex.MelrovikAds.destroyBanners();
        yield return new WaitForSeconds(0.5f);
        SelteMex.MelrovikAds.destroyBanners();
        yield return new WaitForSeconds(0.5f);
        SelteMex.MelrovikAds.destroyBanners();
        yield return new WaitForSeconds(0.5f);
        SelteMex.MelrovikAds.destroyBanners();
        yield return new WaitForSeconds(0.5f);
        SelteMex.MelrovikAds.destroyBanners();
        yield return new WaitForSeconds(0.5f);
        SelteMex.MelrovikAds.destroyBanners();
    }

    void Update() {
        // The else-if means one Escape press either pauses or resumes. pause_game_play clears
        // Level_Playing_State before the resume branch could be tested in the same frame.
        if (Constants.Level_Playing_State && Input.GetKeyDown(KeyCode.Escape))
        {
            pause_game_play();
        }
        else if (Constants.Level_Paused_State && Input.GetKeyDown(KeyCode.Escape))
        {
            resume_game_play();
        }
        if (Constants.Level_Failed_State && ! test_fail)
        {
            test_fail = true;
            level_fail_dailoug();
        }

        // Outside Market_Mode, completion alone opens the dialog. Scenes that Awake put in
        // Market_Mode also need Constants.arbazcomplete, handled below.
        if (Constants.Level_Completed_State && !test_complete && ! Constants.Market_Mode)
        {
            test_complete = true;
            level_complete_dailoug();
        }
        // This branch does not check test_complete, so it calls again every frame while both flags
        // stay true. level_complete_or_fail_event turns those repeated calls into no-ops.
        if (Constants.Level_Completed_State && Constants.arbazcomplete)
        {
            test_complete = true;
            level_complete_dailoug();
        }
    }

    public void hide_and_show_all_game_play_buttons(bool isState)
    {
        // An empty GP_Buttons array leaves nothing to toggle.
        foreach (GameObject gp_button in GP_Buttons)
        {
            gp_button.SetActive(isState);
        }
    }

    /// <summary>
    /// Example: with 3 children and 2 passes, the children light one every 0.5 s (1.5 s per pass)
    /// and all switch off together at the end of each pass. After 3 s the screen hides, and 2 s
    /// later the objective appears.
    /// </summary>
    IEnumerator loadingScreen() 
    {
        hide_and_show_all_game_play_buttons(false);
        loading_screen.SetActive(true);
        for (int k = 0; k < random_loading_number; k++)
        {
            for (int i = 0; i < length_loading_game_object; i++)
            {
                loading_screen.transform.GetChild(i).gameObject.SetActive(true);
                yield return new WaitForSeconds(0.5f);
            }
            for (int i = 0; i < length_loading_game_object; i++)
            {
                loading_screen.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        loading_screen.SetActive(false);
        yield return new WaitForSeconds(2f);
        display_objective_dailoug();
    }


    private void display_objective_dailoug()
    {
        hide_and_show_all_game_play_buttons(false);
        objective_dailoug.SetActive(true);
        objective_text();
    }

    /**
	 * Hides the tutorial dailoug.
	 */
    public void hide_tutorial_dailoug()
    {
        // Expects an active object named "Button" with an AudioSource, as every other button
        // handler here does.
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        tutorialobjective.GetComponent<DialogAnimation>().exitAnimation();
        Constants.Level_Playing_State = true;
    }

    /**
     * Hides the objective dailoug.
     */
    public void hide_objective_dailoug()
    {
        GameObject.Find("Button").GetComponent<AudioSource>().Play();

        objective_dailoug.GetComponent<DialogAnimation>().exitAnimation();

        // The buttons come back 0.2 s after the objective is dismissed.
        StartCoroutine(disable_game_play_buttons_on_start(0.2f));

        // Outside "FightMode", play starts at once. In "FightMode" the playing flag waits until
        // the tutorial is dismissed.
        if(Application.loadedLevelName != "FightMode")
        {
            Constants.Level_Playing_State = true;
        }
        else
        {
            // Started by name, so the string must match the coroutine's method name.
            StartCoroutine("Tutorial");
        }
        
    }

    IEnumerator Tutorial()
    {
        yield return new WaitForSeconds(1);
        tutorialobjective.SetActive(true);        
    }

    
    /**
     * Sets the objective text.
     */
    private void objective_text()
    {
        // GameObject.Find only returns active objects, so this runs after objective_dailoug is
        // activated. "ObjTxt" must exist then and carry a Text component.
        GameObject.Find("ObjTxt").GetComponent<Text>().text = Constants.getMissionText();
    }

    /**
     * shows the game play buttons after a delay
     */
    IEnumerator disable_game_play_buttons_on_start(float disable_time)
    {
        yield return new WaitForSeconds(disable_time);
        hide_and_show_all_game_play_buttons(true);
    }

    /**
     * Activate the pause dailoug and stop the game sounds
     */
    public void pause_game_play()
    {
        // Pausing only flips the shared flags, silences "GP" and shows the dialog; Time.timeScale
        // is left unchanged.
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        Constants.Level_Paused_State = true;
        Constants.Level_Playing_State = false;
        GP_sound.SetActive(false);
        pause_dailoug.SetActive(true);
    }


    /**
     * In resume game play state game is resumed and the time is set to 1 and all buttons 
     * become visible.
     */
    public void resume_game_play()
    {
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        Constants.Level_Paused_State = false;
        Constants.Level_Playing_State = true;
        GP_sound.SetActive(true);
        hide_and_show_all_game_play_buttons(true);
        // Restores normal time in case anything set timeScale while paused.
        Time.timeScale = 1;
        pause_dailoug.GetComponent<DialogAnimation>().exitAnimation();
    }

    /**
     * In restart game goes here  
     */
    public void restart_game_play()
    {
        // level_complete_dailoug may already have increased currentLevel, so restarting after a
        // win goes back to the level that was played.
        if (Constants.Level_Completed_State)
        {
            Constants.currentLevel = playedLevel;
        }

        // Constants holds static state that outlives LoadLevel, so the flags are cleared before
        // the scene reloads. Otherwise the new Update would at once open the old result dialog.
        Constants.Level_Playing_State = false;
        Constants.Level_Paused_State = false;
        Constants.Level_Failed_State = false;
        Constants.Level_Completed_State = false;
        SelteMex.MelrovikAds.logScreen ("User restarted : " + Application.loadedLevelName);
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        // Reloading the same scene runs Awake again, which recaptures playedLevel and replays the
        // loading screen.
        Application.LoadLevel(Application.loadedLevelName);
    }

    /**
     * home button goes here
     */
    public void home()
    {        
        // Clears the play flags and the Police, Prison and free-play modes before the menu loads.
        Constants.Level_Paused_State = false;
        Constants.Level_Failed_State = false;
        Constants.Level_Completed_State = false;
        Constants.Level_Playing_State = false;
        Constants.Police_Mode = false;
        Constants.Prison_Mode = false;
        Constants.Free_Play_Mode = false;
        SelteMex.MelrovikAds.logScreen ("User went on home screen");
        GameObject.Find("Button").GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        Application.LoadLevel("MainMenu");
    }
    /**
        * when players loose or fail the hits all enemies
        * this function used to display a fail dailoug and some sounds
        */
    public void level_fail_dailoug()
    {

        // This guard is shared with level_complete_dailoug, so whichever result comes first is the
        // only one shown.
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            if (Constants.Free_Play_Mode)
            {
                // Free-play pay: for example 7 kills with LevelBonus 100 gives 7*100 + 100/5 =
                // 720.
                Constants.CashInHand += Constants.enemyDiedCouter * Constants.LevelBonus + Constants.LevelBonus / 5;
                // The best score changes only when the kill count is strictly higher; the stored
                // value is then submitted to the kill leaderboard.
                if (Constants.enemyDiedCouter > PlayerPrefs.GetInt("BestScoreInFreeMode", 0))
                {
                    PlayerPrefs.SetInt("BestScoreInFreeMode", Constants.enemyDiedCouter);
                    GooglePlayCenterWrapper.SubmitScore(GooglePlayCenterWrapper.leaderboard_kill_board, PlayerPrefs.GetInt("BestScoreInFreeMode", 0));
                }
            }
            SelteMex.MelrovikAds.logScreen("User Failed : " + Application.loadedLevelName);
            GP_sound.SetActive(false);
            GameObject.Find("Level_fail").GetComponent<AudioSource>().Play();
            hide_and_show_all_game_play_buttons(false);
            Handheld.Vibrate();
            level_fail.SetActive(true);            
            
            showAds();
        }
    }

    /**
     * when the players wins or level complete then detects the
     * next level
     */
    public void level_complete_dailoug()
    {
        if (!level_complete_or_fail_event)
        {
            level_complete_or_fail_event = true;
            SelteMex.MelrovikAds.logScreen("User Completed : " + Application.loadedLevelName);
            if (Constants.Free_Play_Mode)
            {
                Constants.CashInHand += Constants.enemyDiedCouter * Constants.LevelBonus + Constants.LevelBonus / 5;
                if (Constants.enemyDiedCouter > PlayerPrefs.GetInt("BestScoreInFreeMode", 0))
                {
                    PlayerPrefs.SetInt("BestScoreInFreeMode", Constants.enemyDiedCouter);
                    GooglePlayCenterWrapper.SubmitScore(GooglePlayCenterWrapper.leaderboard_kill_board, PlayerPrefs.GetInt("BestScoreInFreeMode", 0));
                }
            }
            else
            {
                // Story pay is kills times bonus plus a full bonus: 7 kills at 100 gives 800.
                Constants.CashInHand += (Constants.enemyDiedCouter * Constants.LevelBonus) + Constants.LevelBonus;

                Constants.currentLevel++;

                // Clamps at the last index: with 10 levels per episode, finishing index 9 leaves
                // currentLevel at 9.
                if (Constants.currentLevel > (Constants.TotalLevelInEachEpisode-1))
                {
                    Constants.currentLevel = Constants.TotalLevelInEachEpisode-1;
                }

                // Only the first matching mode is updated, Police before Prison before Market. A
                // stored unlock only ever rises.
                if (Constants.Police_Mode && Constants.currentLevel > PlayerPrefs.GetInt("unlockLevelPolice", 0))
                {
                    PlayerPrefs.SetInt("unlockLevelPolice", Constants.currentLevel);
                }
                else if (Constants.Prison_Mode && Constants.currentLevel > PlayerPrefs.GetInt("unlockLevelPrison", 0))
                {
                    PlayerPrefs.SetInt("unlockLevelPrison", Constants.currentLevel);
                }
                else if (Constants.Market_Mode && Constants.currentLevel > PlayerPrefs.GetInt("unlockLevel", 0))
                {
                    PlayerPrefs.SetInt("unlockLevel", Constants.currentLevel);
                }

            }
            PlayerPrefs.SetInt("CashInHand", Constants.CashInHand);

            GP_sound.SetActive(false);
            Handheld.Vibrate();
            GameObject.Find("Level_complete").GetComponent<AudioSource>().Play();
            hide_and_show_all_game_play_buttons(false);
            level_complete.SetActive(true);
            // GetInt returns 0 for a missing key, so a new player sees the rate dialog once, the
            // first time the level reached after this completion is 3.
            int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
            if(alreadyRated == 0 && Constants.currentLevel == 3)
            {
                PlayerPrefs.SetInt("AlreadyRated", 1);
                ShowRateDialog();
            }
            if(Constants.Free_Play_Mode == false)
            {
                Constants.Exprience += Constants.enemyDiedCouter;

                // One threshold is checked per completion. With thresholds {50, 120} at level 0,
                // 45 + 10 = 55 leaves 5 and moves to level 1; a larger remainder still waits for
                // the next win.
                if (Constants.Exprience >= Constants.ExprienceBase[Constants.ExprienceLevel])
                {
                    Constants.Exprience -= Constants.ExprienceBase[Constants.ExprienceLevel];
                    ShowLevelUpDialog();
                    Constants.ExprienceLevel++;

                    // Keeps ExprienceLevel a valid index of ExprienceBase. At the top level, each
                    // later crossing of the last threshold still subtracts it and shows the
                    // dialog.
                    if (Constants.ExprienceLevel >= Constants.ExprienceBase.Length)
                    {
                        Constants.ExprienceLevel = Constants.ExprienceBase.Length - 1;
                    }
                    
                    PlayerPrefs.SetInt("ExperienceLevel", Constants.ExprienceLevel);
                }
            
            
            
                PlayerPrefs.SetInt("CurrentExperience", Constants.Exprience);
            }
            showAds();
        }
    }

    public void next_button_pressed()
    {
        Application.LoadLevel("LevelSelection");
    }

    void showAds()
    {
        if (!displayAdsOnce)
        {
            displayAdsOnce = true;
            // The count persists across sessions and steps by one per shown ad. Modulo 5 picks a
            // slot: 0, 2 and 4 request an interstitial, each with its own tag, while 1 and 3
            // activate admobad. A stored 7 gives slot 2 and writes 8.
            int value = PlayerPrefs.GetInt("Ads");
            // A negative stored count would give a negative remainder, so no branch would match
            // and nothing would be saved.
            if (value % 5 == 0)
            {                
                SelteMex.MelrovikAds.getInterestitial("AppLovinTag");
                SelteMex.MelrovikAds.logScreen("Applovin Interstitial");
                Debug.Log("Applovin Interstitial");
                value++;
                PlayerPrefs.SetInt("Ads", value);
            }
            else if (value % 5 == 1)
            {              
                admobad.SetActive(true);                
                Debug.Log("App tellador Add");
                SelteMex.MelrovikAds.logScreen("App Tellador admob");
                value++;
                PlayerPrefs.SetInt("Ads", value);
            }
            else if (value % 5 == 2)
            {                
                SelteMex.MelrovikAds.getInterestitial("GamePlay1");
                SelteMex.MelrovikAds.logScreen("chartboost Interstitial");
               Debug.Log("chartboost Interstitial");
                value++;
                PlayerPrefs.SetInt("Ads", value);
            }
            else if (value % 5 == 3)
            {                
                admobad.SetActive(true);
                SelteMex.MelrovikAds.logScreen("App Tellador admob add");
                Debug.Log("App Tellador admob add");
                value++;
                PlayerPrefs.SetInt("Ads", value);
            }
            else if (value % 5 == 4)
            {                
                SelteMex.MelrovikAds.getInterestitial("GamePlay3");
                SelteMex.MelrovikAds.logScreen("Heyzap Interstitial");
                Debug.Log("Heyzap Interstitial");
                value++;
                PlayerPrefs.SetInt("Ads", value);
            }
            
        }
    }

	//For Level Up dialog

	void ShowLevelUpDialog()
	{
        // Called before ExprienceLevel is incremented.
        level_up.SetActive(true);
       
	}
	/// <summary>
	/// Public so a dialog button can close it.
	/// </summary>
	public void HideLevelUpDialog()
	{
        level_up.SetActive(false);
	}
	
	//For Rate Dialog
	
	void ShowRateDialog()
	{
		SelteMex.MelrovikAds.logScreen("Display rate dialoug");
        RateDialog.SetActive(true);
	}
	
	void HideRateDialog()
	{
        RateDialog.SetActive(false);
	}
	
	public void NotNowButtonClicked()
	{
		SelteMex.MelrovikAds.logScreen("User choose not give feedback");
		HideRateDialog();
	}
	
	public void rateUSButton()
	{
		SelteMex.MelrovikAds.logScreen("Rate us Cliked");
		// Opens the store page built from AdNetworkID_Android.PACKAGE_NAME, then closes the
		// dialog.
		Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
		HideRateDialog();
	}
    /// <summary>
    /// Moved through its localPosition, while its parent is rotated and raised, so it must have a
    /// parent transform.
    /// </summary>
    public GameObject MyMainCamera;
    public GameObject ZoomCamBTN;

    /// <summary>
    /// Absolute pitch used when moving back from the zoomed view; reset to 90 at each switch.
    /// </summary>
    float camVal = 90;

    /// <summary>
    /// Flips after each finished 21-step move, so it selects the direction of the next switch.
    /// </summary>
    bool mZoomCamera;
    public void SwitchMainCamera(GameObject pGO)
    {
        // Ignored while the zoom-out cycle is running, because both animations share counter.
        if (startChangeCam)
        {
            return;
        }

        if (mZoomCamera)
        {
            ZoomCamBTN.SetActive(false);
        }

        // Making the button non-interactable blocks a second press from starting a parallel chain
        // until this one finishes.
        pGO.GetComponent<Button>().interactable = false; camVal = 90; counter = 0;
        changeCam(pGO);

    }
    void changeCam(GameObject pGO)
    {
        // Each coroutine does one step, waits 0.01 s, then starts the next coroutine and ends.
        StartCoroutine(changeCamPosition(pGO));
    }
    IEnumerator changeCamPosition(GameObject pGO)
    {
        if (mZoomCamera)
        {
            // Steps run while counter goes 0 to 20, so there are 21 of them. The camera rises 2.1
            // and the parent pitch is set to 90, 87.5 and so on down to 40, whatever the starting
            // pitch.
            MyMainCamera.transform.localPosition = new Vector3(0, MyMainCamera.transform.localPosition.y + 0.1f, -8);
            MyMainCamera.transform.parent.eulerAngles = new Vector3(camVal, 0, 0);
            camVal -= 2.5f;
            if (counter < 20)
            {
                counter += 1;
                yield return new WaitForSeconds(0.01f);
                changeCam(pGO);
            }
            else
            {
                mZoomCamera = !mZoomCamera;

                pGO.GetComponent<Button>().interactable = true;
            }
        }
        else
        {
			// The opposite move lowers the camera by 2.1 in total and adds 52.5 degrees to the
			// parent's current pitch.
			MyMainCamera.transform.localPosition = new Vector3(0, MyMainCamera.transform.localPosition.y - 0.1f, -8);
            MyMainCamera.transform.parent.eulerAngles = new Vector3(MyMainCamera.transform.parent.eulerAngles.x + 2.5f, 0, 0);
            if (counter < 20)
            {
                counter += 1;
                yield return new WaitForSeconds(0.01f);
                changeCam(pGO);
            }
            else
            {
                mZoomCamera = !mZoomCamera;

                pGO.GetComponent<Button>().interactable = true;

                ZoomCamBTN.SetActive(true);
            }

        }
    }

    int counter;
    bool startChangeCam;
    public void ZoomOutCamera(GameObject pGO)
    {
        // Toggled rather than set: true from here until ZoomInCam finishes.
        startChangeCam = !startChangeCam;
        pGO.GetComponent<Button>().interactable = false;
        counter = 0;
        ZoomOutCam(pGO);
    }

    void ZoomOutCam(GameObject pGO)
    {
        StartCoroutine(changeCamZoom(pGO));
    }

    IEnumerator changeCamZoom(GameObject pGO)
    {
        // Eleven steps raise the parent by 8.8 in total. It holds for 1.5 s, then ZoomInCam lowers
        // it by the same amount.
        MyMainCamera.transform.parent.localPosition = new Vector3(0, MyMainCamera.transform.parent.localPosition.y + 0.8f, 0);

        if (counter < 10)
        {
            counter++;
            yield return new WaitForSeconds(0.01f);
            ZoomOutCam(pGO);
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            counter = 0;
            ZoomInCamera(pGO);
        }
    }

    void ZoomInCamera(GameObject pGO)
    {
        StartCoroutine(ZoomInCam(pGO));
    }
    IEnumerator ZoomInCam(GameObject pGO)
    {
        MyMainCamera.transform.parent.localPosition = new Vector3(0, MyMainCamera.transform.parent.localPosition.y - 0.8f, 0);

        if (counter < 10)
        {
            counter++;
            yield return new WaitForSeconds(0.01f);
            ZoomInCamera(pGO);
        }
        else
        {
            // Clears the flag so SwitchMainCamera works again, and re-enables the button.
            startChangeCam = !startChangeCam;
            pGO.GetComponent<Button>().interactable = true;
        }
    }
}
