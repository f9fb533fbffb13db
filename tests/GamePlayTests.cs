/*
 * Exercises the in-game HUD (GamePlay_Script) and the level objective scripts. Each test builds a
 * scene through the Scenes helpers, advances simulated time with Engine.Run and Engine.Step, and
 * presses buttons with Tap and Key. It then checks the static Constants flags, PlayerPrefs, which
 * objects are shown and which calls were logged. Most tests set a Constants field and step one
 * frame before asserting, because the scripts pick up those flags on their next update. Tests also
 * share the hud field, filled while the scene is built, and set Constants and PlayerPrefs before
 * loading so the scene starts in the wanted mode.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : GameTest
{
	/// <summary>
	/// Assigned inside the Load builder, so every test that reloads the gameplay scene gets a fresh
	/// reference.
	/// </summary>
	GamePlay_Script hud;

	void GamePlay(string scene = "GamePlay", bool level = true)
	{
		// With level false the LevelLoader object is switched off, so no mode prefab is placed and
		// only the HUD is exercised.
		Load(scene, () => { hud = Scenes.GamePlay(); GameObject.Find("LevelLoader").SetActive(level); });
	}

	/// <summary>Through the loading animation to the objective, then into play.</summary>
	void Play()
	{
		// 5.1 s outlasts the loading screen, which is still up at 5.0 s in the first test. The
		// extra 1.3 s lets the objective dialog finish sliding out, which takes 0.2 + 1.1 s in
		// ClosingTheObjectiveStartsPlay.
		Engine.Run(5.1f);
		Tap("ObjectiveOk");
		Engine.Run(1.3f);
	}

	/// <summary>
	/// All is true for an empty array, so this only means something when the HUD has buttons
	/// assigned.
	/// </summary>
	bool ButtonsShown { get { return hud.GP_Buttons.All(b => b.activeSelf); } }

	[Fact]
	public void MarketScenesSetModeLevelWeaponThenObjectiveShowsMission()
	{
		// Each tuple is a scene, the currentLevel it must set and the currentWeapon it must set.
		// Market_Mode and currentWeapon are reset before every load, so a passing assertion proves
		// the scene itself set them.
		var expected = new[] { ("GamePlay 3", 1, 0), ("GamePlay 4", 2, 0), ("GamePlay 5", 3, 1), ("GamePlay 6", 4, 4), ("GamePlay 7", 5, 4), ("GamePlay 8", 6, 5), ("FightMode", 0, 3) };
		foreach (var (scene, level, weapon) in expected)
		{
			Constants.Market_Mode = false; Constants.currentWeapon = 0;
			GamePlay(scene, false);
			Assert.Equal((true, level, weapon), (Constants.Market_Mode, Constants.currentLevel, Constants.currentWeapon));
		}
		// These checks run on the last scene loaded, FightMode.
		Assert.True(Shown("GameLoading"));
		Assert.False(ButtonsShown);
		Engine.Run(5.1f);
		Assert.False(Shown("GameLoading"));
		Assert.True(Shown("Objective"));
		// FightMode left Market_Mode true and currentLevel 0, so the objective text is
		// MarketMission[0].
		Assert.Equal(Constants.MarketMission[0], TextOf("ObjTxt"));
	}

	[Fact]
	public void ClosingTheObjectiveStartsPlay()
	{
		GamePlay();
		Engine.Run(5.1f);
		Tap("ObjectiveOk");
		// The playing flag is set at the tap, but the buttons only appear within the next 0.2 s.
		Assert.True(Constants.Level_Playing_State);
		Assert.False(ButtonsShown);
		Engine.Run(0.2f);
		Assert.True(ButtonsShown);
		Engine.Run(1.1f);
		Assert.False(Shown("Objective"));
	}

	[Fact]
	public void FightModeOpensTheTutorialBeforePlay()
	{
		GamePlay("FightMode");
		Engine.Run(5.1f);
		Tap("ObjectiveOk");
		// In FightMode, closing the objective opens the tutorial instead of starting play, and
		// play starts only at TutorialOk.
		Assert.False(Constants.Level_Playing_State);
		Engine.Run(1f);
		Assert.True(Shown("Tutorial"));
		Tap("TutorialOk");
		Assert.True(Constants.Level_Playing_State);
		Engine.Run(1.3f);
		Assert.False(Shown("Tutorial"));
	}

	[Fact]
	public void PauseAndResumeByButtonAndEscape()
	{
		GamePlay();
		Play();
		Tap("Pause");
		Assert.True(Constants.Level_Paused_State && !Constants.Level_Playing_State);
		Assert.True(Shown("PauseDialog") && !Shown("GP"));
		// Escape toggles pause. Here it resumes at once, and the second Escape below pauses again.
		Key(KeyCode.Escape);
		Assert.True(Constants.Level_Playing_State && !Constants.Level_Paused_State);
		Assert.True(Shown("GP") && ButtonsShown);
		Engine.Run(1.3f);
		Assert.False(Shown("PauseDialog"));
		Key(KeyCode.Escape);
		Assert.True(Constants.Level_Paused_State);
		Tap("Resume");
		Assert.True(Constants.Level_Playing_State);
	}

	[Fact]
	public void FreePlayFailurePaysKillsKeepsBestAndSubmitsIt()
	{
		Constants.Free_Play_Mode = true;
		GamePlay();
		Play();
		Constants.enemyDiedCouter = 3;
		Constants.Level_Failed_State = true;
		// One frame is enough for the HUD to see the failure and pay out.
		Engine.Step();
		Assert.True(Shown("FailDialog") && !Shown("GP") && !ButtonsShown);
		Assert.Equal(320, Constants.CashInHand);
		Assert.Equal(3, PlayerPrefs.GetInt("BestScoreInFreeMode"));
		Assert.Equal(3, GooglePlayCenterWrapper.BestScore(GooglePlayCenterWrapper.leaderboard_kill_board));
		Assert.True(Logged("Vibrate") && Logged("interstitial AppLovinTag"));
		// Calling the fail dialog a second time must not pay again, so the cash stays at 320.
		hud.level_fail_dailoug();
		Assert.Equal(320, Constants.CashInHand);
	}

	[Fact]
	public void CompletionPaysUnlocksAddsExperienceAndAsksForARating()
	{
		Constants.Police_Mode = true;
		Constants.currentLevel = 2;
		GamePlay();
		Play();
		Constants.enemyDiedCouter = 6;
		Constants.Level_Completed_State = true;
		// Six kills in police level 2 save 700 cash, advance currentLevel from 2 to 3, raise
		// unlockLevelPolice to 3, and open both the level-up and rating dialogs.
		Engine.Step();
		Assert.True(Shown("CompleteDialog") && !ButtonsShown);
		Assert.Equal(700, PlayerPrefs.GetInt("CashInHand"));
		Assert.Equal(3, Constants.currentLevel);
		Assert.Equal(3, PlayerPrefs.GetInt("unlockLevelPolice"));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("CurrentExperience"), PlayerPrefs.GetInt("ExperienceLevel")));
		Assert.True(Shown("LevelUpDialog") && Shown("RateDialog"));
		// Showing the rating dialog already records AlreadyRated as 1, before any button is
		// pressed.
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
	}

	[Fact]
	public void EndOfLevelRules()
	{
		// Fail and complete are exclusive, once per level; market completion needs the objective.
		Constants.Market_Mode = true;
		GamePlay("GamePlay 1");
		Play();
		// Without the objective-done flag, completion is ignored. Once the flag is set, the dialog
		// appears within 0.1 s.
		Constants.Level_Completed_State = true;
		Engine.Step();
		Assert.False(Shown("CompleteDialog"));
		Constants.arbazcomplete = true;
		Engine.Run(0.1f);
		Assert.True(Shown("CompleteDialog"));
		Assert.Equal(100, Constants.CashInHand);
		Assert.Equal(1, PlayerPrefs.GetInt("unlockLevel"));
		// Failure after completion in the same level shows nothing.
		Constants.Level_Failed_State = true;
		Engine.Step();
		Assert.False(Shown("FailDialog"));

		// The unlock record only rises; the last level stays selected, and a restart replays it; experience carries
		// over, clamped at the top.
		PlayerPrefs.SetInt("unlockLevelPrison", 5);
		PlayerPrefs.SetInt("AlreadyRated", 0);
		Constants.Market_Mode = false; Constants.arbazcomplete = false; Constants.Prison_Mode = true;
		// No Play call is made here: the completed flag alone ends each level. The first pass
		// completes level 1 while unlockLevelPrison is 5, and the record must stay 5 rather than
		// drop to 2. The second pass completes level 9, which raises the record to 9 and leaves
		// currentLevel at 9 instead of 10.
		foreach (int level in new[] { 1, 9 })
		{
			Constants.currentLevel = level;
			Constants.ExprienceLevel = 10; Constants.Exprience = 45;
			GamePlay();
			Constants.enemyDiedCouter = 10;
			Constants.Level_Completed_State = true;
			Engine.Step();
		}
		Assert.Equal(9, Constants.currentLevel);
		Assert.Equal(9, PlayerPrefs.GetInt("unlockLevelPrison"));
		Assert.Equal((10, 5), (Constants.ExprienceLevel, Constants.Exprience));
		// Neither prison completion showed the rating dialog, unlike the police completion above.
		Assert.Equal(0, PlayerPrefs.GetInt("AlreadyRated"));
		Tap("CompleteRestart");
		Assert.Equal(9, Constants.currentLevel);
	}

	[Fact]
	public void AfterALevelRestartHomeNextAndDialogs()
	{
		Constants.Police_Mode = true;
		Constants.currentLevel = 2;
		GamePlay();
		Play();
		Constants.enemyDiedCouter = 5;
		Constants.Level_Completed_State = true;
		Engine.Step();
		Tap("NotNow");
		Assert.False(Shown("RateDialog"));
		Tap("LevelUpOk");
		Assert.False(Shown("LevelUpDialog"));
		Tap("CompleteRestart");
		// The completion had moved currentLevel from 2 to 3, and the restart steps it back to 2
		// before reloading GamePlay.
		Assert.Equal(2, Constants.currentLevel);
		Assert.False(Constants.Level_Completed_State);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.True(Shown("PoliceLevel(Clone)"));

		// The flag is cleared so the second completion shows the rating dialog again.
		PlayerPrefs.SetInt("AlreadyRated", 0);
		Play();
		Constants.Level_Completed_State = true;
		Engine.Step();
		Tap("RateUs");
		Assert.Equal("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME, Engine.LastUrl);
		Assert.False(Shown("RateDialog"));
		Tap("Next");
		Assert.Equal("LevelSelection", Application.loadedLevelName);

		GamePlay();
		Constants.Level_Failed_State = true;
		Engine.Step();
		Tap("FailHome");
		// MainMenu is asserted only after a further frame following the FailHome tap.
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.False(Constants.Police_Mode || Constants.Level_Failed_State);
	}

	[Fact]
	public void OneAdPerLevelRotatingOverFiveSlots()
	{
		// The slots are used in order, one per level. Six levels wrap back to slot 0: when i is 5,
		// the slot is again the first one and Ads reaches 6. Slots 1 and 3 also show the AdmobAd
		// object.
		var slots = new[] { "interstitial AppLovinTag", "App Tellador admob", "interstitial GamePlay1", "App Tellador admob add", "interstitial GamePlay3" };
		for (int i = 0; i < 6; i++)
		{
			Engine.Log.Clear();
			GamePlay();
			Constants.Level_Failed_State = true;
			Engine.Step();
			// Opening the complete dialog after the fail dialog adds no second ad, which the Ads
			// count of i + 1 proves.
			hud.level_complete_dailoug();
			Assert.True(Logged(slots[i % 5]));
			Assert.Equal(i % 5 == 1 || i % 5 == 3, Shown("AdmobAd"));
			Assert.Equal(i + 1, PlayerPrefs.GetInt("Ads"));
		}
	}

	[Fact]
	public void ZoomAndZoomOutMoveTheCameraStepByStep()
	{
		GamePlay(level: false);
		// The gameplay buttons start hidden, so they are shown first to make ZoomBtn and
		// ZoomOutBtn tappable.
		hud.hide_and_show_all_game_play_buttons(true);
		Transform camera = hud.MyMainCamera.transform, rig = camera.parent;
		Button zoom = GameObject.Find("ZoomBtn").GetComponent<Button>(), zoomOut = GameObject.Find("ZoomOutBtn").GetComponent<Button>();
		Tap("ZoomOutBtn");
		Assert.False(zoomOut.interactable);
		Engine.Run(0.3f);
		// Zooming out lifts the rig to 8.8 within 0.3 s and holds it there through 1.6 s. The rig
		// returns to 0 by 2.1 s, and only then is the button enabled again.
		Assert.Equal(8.8f, rig.localPosition.y, 3);
		Engine.Run(1.3f);
		Assert.Equal(8.8f, rig.localPosition.y, 3);
		Engine.Run(0.5f);
		Assert.Equal(0f, rig.localPosition.y, 3);
		Assert.True(zoomOut.interactable);

		Tap("ZoomBtn");
		Assert.False(zoom.interactable);
		Engine.Run(0.5f);
		Assert.True(zoom.interactable);
		// One zoom step lowers the camera to -2.1 and tilts the rig to 112.5 degrees in 0.5 s. The
		// second tap hides ZoomOutBtn and restores 0 and 40.
		Assert.Equal(-2.1f, camera.localPosition.y, 3);
		Assert.Equal(112.5f, rig.eulerAngles.x, 2);
		Tap("ZoomBtn");
		Assert.False(Shown("ZoomOutBtn"));
		Engine.Run(0.5f);
		Assert.Equal(0f, camera.localPosition.y, 3);
		Assert.Equal(40f, rig.eulerAngles.x, 2);
	}

	[Fact]
	public void LevelLoaderPlacesTheModesPrefab()
	{
		Constants.Free_Play_Mode = true;
		GamePlay();
		Assert.True(Shown("FreePlayLevel(Clone)") && Shown("Player") && Shown("target1"));
		// The loader shows a clone, and the prefab object itself stays hidden.
		Assert.False(Shown("FreePlayLevel"));
		Constants.Free_Play_Mode = false; Constants.Prison_Mode = true; Constants.currentLevel = 4;
		Load("GamePlay", () =>
		{
			hud = Scenes.GamePlay();
			// Entry 4 is swapped before the loader runs. With currentLevel 4 the loader picks
			// levelsArray[4] directly, not index 3.
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().levelsArray[4] = Scenes.Level("PrisonLevel5");
		});
		Assert.True(Shown("PrisonLevel5(Clone)") && !Shown("PrisonLevel(Clone)"));
	}

	/// <summary>
	/// Builds a minimal objective scene. The Thief object holds the destiny script, and two trigger
	/// colliders sit at x = 10 and x = 20 for MoveTo to reach. The result goes through the local
	/// mine because a lambda may not use an out parameter. Playing state is switched on after the
	/// load so the objective script runs.
	/// </summary>
	GameObject Objective(string scene, out destiny d)
	{
		destiny mine = null;
		Load(scene, () =>
		{
			Scenes.Obj("Alarm", null, typeof(AudioSource));
			mine = Add<destiny>(Scenes.Obj("Thief", null, typeof(Collider)));
			mine.arrow = Scenes.Obj("GuideArrow");
			mine.arrow2 = Scenes.Hidden("GuideArrow2");
			mine.parking2 = Scenes.Hidden("Parking2");
			mine.dailoug = Scenes.Hidden("ObjectiveDialog");
			mine.car = Scenes.Hidden("Car");
			mine.cam = Scenes.Hidden("CutsceneCam");
			mine.door = Scenes.Hidden("Door", null, typeof(Animator));
			foreach (string name in new[] { "Collider", "Collider2" })
			{
				GameObject trigger = Scenes.Obj(name, null, typeof(Collider));
				trigger.GetComponent<Collider>().isTrigger = true;
				trigger.transform.position = new Vector3(name == "Collider" ? 10 : 20, 0, 0);
			}
		});
		d = mine;
		Constants.Level_Playing_State = true;
		return d.gameObject;
	}

	/// <summary>
	/// Teleports the thief and steps one frame so the trigger at that spot can fire.
	/// </summary>
	static void MoveTo(GameObject thief, float x) { thief.transform.position = new Vector3(x, 0, 0); Engine.Step(); }

	[Fact]
	public void MarketObjectiveStepsEndInCompletion()
	{
		destiny d;
		GameObject thief = Objective("GamePlay 3", out d);
		// In GamePlay 3 the first trigger swaps the guide arrows, shows the dialog and pauses play
		// for 3 s. The second trigger shows the car, and completion lands between 3.9 and 4.1 s
		// later.
		MoveTo(thief, 10);
		Assert.True(!Shown("GuideArrow") && Shown("GuideArrow2") && Shown("Parking2") && Shown("ObjectiveDialog"));
		Assert.False(Shown("Collider"));
		Assert.False(Constants.Level_Playing_State);
		Engine.Run(3f);
		Assert.True(Constants.Level_Playing_State && !Shown("ObjectiveDialog"));
		MoveTo(thief, 20);
		Assert.True(Shown("Car"));
		Engine.Run(3.9f);
		Assert.False(Constants.Level_Completed_State);
		Engine.Run(0.2f);
		Assert.True(Constants.arbazcomplete && Constants.Level_Completed_State);
	}

	[Fact]
	public void AlarmDoorAndCashierObjectives()
	{
		destiny d;
		GameObject thief = Objective("GamePlay 8", out d);
		MoveTo(thief, 10);
		// In GamePlay 8 the first trigger sounds the alarm and shows the car. The cutscene camera
		// and the opening door follow at 3 s, and both are off by 5 s.
		Assert.True(GameObject.Find("Alarm").GetComponent<AudioSource>().isPlaying && Shown("Car"));
		Engine.Run(3f);
		Assert.True(Shown("CutsceneCam") && d.door.GetComponent<Animator>().GetBool("Open"));
		Engine.Run(2f);
		Assert.False(Shown("CutsceneCam") || d.door.activeSelf);

		thief = Objective("GamePlay 6", out d);
		// The camera is switched on first so the check shows that the GamePlay 6 trigger turns it
		// off. The same trigger hides the door, which returns 2 s later.
		d.cam.SetActive(true);
		MoveTo(thief, 10);
		Assert.False(Shown("CutsceneCam") || Shown("Door"));
		Engine.Run(2f);
		Assert.True(Shown("Door") && Constants.Level_Playing_State);

		// Each tuple is a scene, a cashier count one below its threshold and the threshold itself
		// (5 or 10). Only the threshold opens the parking step, and the counter is back to 0 after
		// 2.1 s.
		foreach (var (scene, below, at) in new[] { ("GamePlay 5", 4, 5), ("GamePlay 7", 9, 10) })
		{
			thief = Objective(scene, out d);
			Constants.cashiercounter = below;
			Engine.Step();
			Assert.False(Shown("Parking2"));
			Constants.cashiercounter = at;
			Engine.Step();
			Assert.True(Shown("GuideArrow") && Shown("Parking2") && Shown("ObjectiveDialog"));
			Engine.Run(2.1f);
			Assert.Equal(0, Constants.cashiercounter);
			MoveTo(thief, 10);
			Engine.Run(4f);
			Assert.True(Constants.Level_Completed_State);
			// Cleared so the next scene's completion is not already true before it starts.
			Constants.Level_Completed_State = false;
		}
	}

	[Fact]
	public void HighScoreShowsSavedAndReplacesItWhenBeaten()
	{
		PlayerPrefs.SetInt("HighScore", 250);
		Load("GamePlay", () => Add<highscore>(Scenes.Obj("Score")).score = Scenes.Text("ScoreText"));
		Assert.Equal("250", TextOf("ScoreText"));
		Constants.enemyDiedCouter = 2;
		Engine.Step();
		Assert.Equal(250, PlayerPrefs.GetInt("HighScore"));
		// With 250 saved, two kills leave the record alone and three kills replace it with 300, in
		// both PlayerPrefs and the label.
		Constants.enemyDiedCouter = 3;
		Engine.Step();
		Assert.Equal(300, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal("300", TextOf("ScoreText"));
	}

	[Fact]
	public void DialogsSlideInAndSlideOutThenHide()
	{
		GamePlay(level: false);
		Vector3 centre = new Vector3(400, 240, 0);
		hud.pause_dailoug.SetActive(true);
		Engine.Step();
		// One frame after activation the dialog is off its resting point, and it arrives there
		// within 1 s.
		Assert.NotEqual(centre, hud.pause_dailoug.transform.position);
		Engine.Run(1f);
		Assert.Equal(centre, hud.pause_dailoug.transform.position);
		hud.pause_dailoug.GetComponent<DialogAnimation>().exitAnimation();
		Engine.Run(1.2f);
		// The exit slide hides the dialog between 1.2 and 1.3 s and leaves it at least 960 units
		// from the resting point.
		Assert.True(hud.pause_dailoug.activeSelf);
		Engine.Run(0.1f);
		Assert.False(hud.pause_dailoug.activeSelf);
		Assert.True(Vector3.Distance(centre, hud.pause_dailoug.transform.position) >= 2 * 480);
	}

	[Fact]
	public void MissionTextByModeAndLevelFreePlayFirst()
	{
		// With no mode flags set, the free-play text is returned. Flags are then added one by one
		// without clearing, so the order Free_Play over Police over Prison over Market shows up as
		// each newer flag winning.
		Assert.StartsWith("Go Find the security Plan.", Constants.getMissionText());
		Constants.currentLevel = 3;
		Constants.Market_Mode = true;
		Assert.Equal(Constants.MarketMission[3], Constants.getMissionText());
		Constants.Prison_Mode = true;
		Assert.Equal(Constants.PrisonMission[3], Constants.getMissionText());
		Constants.Police_Mode = true;
		Assert.Equal(Constants.PoliceMission[3], Constants.getMissionText());
		Constants.Free_Play_Mode = true;
		Assert.StartsWith("LEVEL 1!!!", Constants.getMissionText());
	}
}
