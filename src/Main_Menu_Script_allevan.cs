using UnityEngine;
using System.Collections;
using TorlaRa;
using TorlaRa.IAB_Events;
using UnityEngine.UI;

public class Main_Menu_Script_allevan : MonoBehaviour,IinAppPurchaseEvents
{
	public GameObject RemoveAdsButton;
	public GameObject loadingScreenObject;
	public GameObject RateDialog;
	public GameObject PlayButton;
	public GameObject RateButton;
	public GameObject MoreButton;	
	public GameObject logo;
	public GameObject app_invite,restore;
	public GameObject arrows,panel;
	public int random_loading_number;
	public int length_loading_game_object;
	public int movement_up_down;


	public GameObject inAppSheet;
	public bool has_inapps;
	public Sprite arrow_down;
	public Sprite arrow_up;

	public AndroidInAppPurchases aiap;

	void Awake ()
	{
		Time.timeScale = 1;
		random_loading_number = Random.Range (1, 2);
		length_loading_game_object = loadingScreenObject.transform.childCount;
		StartCoroutine (loadScreenDisplay ());

	}

	IEnumerator loadScreenDisplay()
	{	
		loadingScreenObject.SetActive (true);

		yield return new WaitForSeconds (2.0f);
		loadingScreenObject.SetActive (false);
	}

	void Start ()
	{
		#if UNITY_ANDROID && !LITE_VERSION
		DontDestroyOnLoad (GameObject.Find ("MM"));  
		if (PlayerPrefs.GetInt ("ChartBoastPart") !=1)
		{
		SelteMex.TenlogixAds.logScreen ("Showing Main Menu");
		}
		
		if (SelteMex.TenlogixAds.areAllAdsRemoved ()) {
			RemoveAdsButton.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1) {
			SelteMex.TenlogixAds.logScreen ("User came back to Main Menu");
			if (PlayerPrefs.GetInt ("MM_Ad_Call") == 0) {
				SelteMex.TenlogixAds.getInterestitial ("MainMenu");
				Debug.Log ("MM AD HZ");
				PlayerPrefs.SetInt ("MM_Ad_Call", 1);
			} else {
				SelteMex.TenlogixAds.getInterestitial ("MainMenu1");
				Debug.Log ("MM AD Unity");
				PlayerPrefs.SetInt ("MM_Ad_Call", 0);
			}
			PlayerPrefs.SetInt ("ChartBoastPart", 0);

		}
		#endif

	}

	public void movement_of_other_Buttons ()
	{
		movement_up_down = movement_up_down + 1;
		if (movement_up_down == 1) 
		{
			arrows.GetComponent<Image>().sprite = arrow_down;
			panel.SetActive (true);
			panel.GetComponent<Animator>().SetBool ("move_up", true);
		}
		if (movement_up_down == 2) 
		{
			arrows.GetComponent<Image>().sprite = arrow_up;
			panel.SetActive (true);
			panel.GetComponent<Animator>().SetBool ("move_down", true);
			panel.GetComponent<Animator>().SetBool ("move_up", false);
			StartCoroutine (turn_off ());
			movement_up_down = 0;
		}
	} 

	IEnumerator turn_off()
	{
		yield return new WaitForSeconds (0.5f);
		panel.SetActive (false);
	}

	void Update ()
	{

		#if UNITY_ANDROID && !LITE_VERSION
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			SelteMex.TenlogixAds.getExitAd ("MainMenu");
		}
		#endif
	}

	public void rateUSButton()
	{		
		SelteMex.TenlogixAds.logScreen ("Rate us Cliked");
		#if UNITY_ANDROID
		Application.OpenURL ("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
		#endif
	}

	public void moreAppsButton()
	{		
		SelteMex.TenlogixAds.logScreen ("More apps Clicked");
		#if UNITY_ANDROID
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Whiplash%20Wellatia&hl=en");		
		#endif
	}


	public void PurchaseSuccessful(string Id)
	{

		#if UNITY_ANDROID
		SelteMex.TenlogixAds.logScreen ("In App For Remove Ads was Purchased Successfully");
		RemoveAdsButton.SetActive (false);
		SelteMex.TenlogixAds.removeAllAds ();

		#endif

	}

	public void RemoveAdsButtonPressed()
	{
		#if UNITY_ANDROID
		SelteMex.TenlogixAds.logScreen ("User pressed Remove ads button");
		handlerIAPItem (aiap.SKUs[0]);					
		#endif

	}

	public void handlerIAPItem (string id)
	{
		#if UNITY_ANDROID
		AndroidInAppPurchases.PurchaseItem(id, this);
		#endif
	}

	public void playButton()
	{
		Application.LoadLevel ("LevelSelection");
	}

	#if UNITY_ANDROID
	public void RestoreButtonClick()
    {
	}
	#else
	public void RestoreButtonClick()
	{
		
	}
	#endif

	public void inviteFreinds()
	{
	SelteMex.TenlogixAds.sendAppInvite ("Invitation to Play : "+AdNetworkID_Android.EMAIL_SUBJECT, "Hello I am playing this amazing new game made by Whiplash Wellatia. Come and join me");		
	}
	private void OnApplicationQuit ()
	{		
		#if UNITY_ANDROID && !LITE_VERSION
		SelteMex.TenlogixAds.onApplicationQuit ();
		#endif
	}

	private void OnApplicationPause(bool isPaused)
	{
		#if UNITY_ANDROID && !LITE_VERSION
		SelteMex.TenlogixAds.onApplicationPause(isPaused);
		#endif
	}
	private void onApplicationResume(bool isPaused)
	{
		#if UNITY_ANDROID && !LITE_VERSION
		if (isPaused)
		{
			SelteMex.TenlogixAds.onApplicationResume ();
		}
		#endif
	}
}
