/*
 * Walks the front-end flow: the splash scene, the main menu buttons and ads, the episode and level
 * screens, the store, market level selection and the privacy button. Scenes are built by Scenes
 * helpers or by inline builders passed to Load, and progress is seeded through PlayerPrefs before
 * loading. Purchases succeed only for packages first marked with Store.MarkPaid. Results are read
 * from shown objects, label text, sprite names, PlayerPrefs, the last opened URL and logged calls.
 */
using System.Linq;
using SelteMex;
using TorlaRa.IAB_Events;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashKeepsMusicAndOpensMainMenuAfterTwoSeconds()
	{
		// Time is stopped first so the assertion shows the splash restoring timeScale to 1.
		Time.timeScale = 0;
		Load("PlugIn", Scenes.PlugIn);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Logged("logScreen PlugIn Menu"));
		Engine.Run(1.9f);
		Assert.Equal("PlugIn", Application.loadedLevelName);
		// The move to MainMenu falls between 1.9 and 2.1 s.
		Engine.Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(Shown("MM"));
		Assert.False(Shown("Splash"));
	}

	[Fact]
	public void MainMenuButtonsPanelExitAdAndQuit()
	{
		Load("MainMenu", () => Scenes.MainMenu());
		Assert.True(Shown("MenuLoading"));
		Engine.Run(2f);
		Assert.False(Shown("MenuLoading"));

		// The first Arrow tap flips the sprite down and raises the panel. The second flips it
		// back, sets move_down, and hides the panel 0.5 s later.
		Tap("Arrow");
		Assert.Equal("arrow_down", GameObject.Find("Arrow").GetComponent<Image>().sprite.name);
		Assert.True(GameObject.Find("Panel").GetComponent<Animator>().GetBool("move_up"));
		Tap("Rate");
		Assert.Equal("market://details?id=com.vg.prisonerbreakout.hardtime", Engine.LastUrl);
		Tap("More");
		Assert.StartsWith("https://play.google.com/store/apps/developer?id=", Engine.LastUrl);
		Tap("Invite");
		Assert.True(Logged("app invite Invitation to Play : " + AdNetworkID_Android.EMAIL_SUBJECT));
		Tap("Arrow");
		Animator panel = GameObject.Find("Panel").GetComponent<Animator>();
		Assert.Equal("arrow_up", GameObject.Find("Arrow").GetComponent<Image>().sprite.name);
		Assert.True(panel.GetBool("move_down") && !panel.GetBool("move_up"));
		Engine.Run(0.5f);
		Assert.False(Shown("Panel"));

		Key(KeyCode.Escape);
		Assert.True(Logged("exit ad MainMenu"));
		// After the exit ad and the logged quit, the menu still works, and Play loads
		// LevelSelection.
		Engine.Quit();
		Assert.True(Logged("application quit"));
		Tap("Play");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void BackFromALevelShowsAnInterstitialAlternatingPlacements()
	{
		// A ChartBoastPart of 1 marks a return from a level. It triggers the interstitial and is
		// reset to 0, and the second return uses the other placement, MainMenu1.
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		Load("MainMenu", () => Scenes.MainMenu());
		Assert.True(Logged("User came back to Main Menu") && Logged("interstitial MainMenu") && !Logged("interstitial MainMenu1"));
		Assert.Equal(0, PlayerPrefs.GetInt("ChartBoastPart"));
		Assert.False(Logged("Showing Main Menu"));
		PlayerPrefs.SetInt("ChartBoastPart", 1);
		Load("MainMenu", () => Scenes.MainMenu());
		Assert.True(Logged("interstitial MainMenu1"));
	}

	[Fact]
	public void RemoveAdsOnlyWhenPaidAndStaysHidden()
	{
		Load("MainMenu", () => Scenes.MainMenu());
		Tap("RemoveAds");
		Assert.True(Logged("removeads: not paid"));
		Assert.True(Shown("RemoveAds"));
		Assert.False(TenlogixAds.areAllAdsRemoved());

		// Package 11 is the remove-ads purchase. Once it is paid, the button hides and stays
		// hidden after a reload.
		Store.MarkPaid(Constants.inAppPackages[11]);
		Tap("RemoveAds");
		Assert.False(Shown("RemoveAds"));
		Assert.True(TenlogixAds.areAllAdsRemoved());
		Load("MainMenu", () => Scenes.MainMenu());
		Assert.False(Shown("RemoveAds"));
	}

	/// <summary>
	/// A music object is added only when no MM is already shown, so one kept from an earlier scene
	/// is reused. 1.6 s runs past the loading screen.
	/// </summary>
	static void LevelSelection() { Load("LevelSelection", () => { if (!Shown("MM")) Music(); Scenes.LevelSelection(); }); Engine.Run(1.6f); }

	[Fact]
	public void EpisodeScreenShowsProgressAndMoney()
	{
		PlayerPrefs.SetInt("ExperienceLevel", 1); PlayerPrefs.SetInt("CurrentExperience", 3);
		PlayerPrefs.SetInt("unlockLevelPolice", 2); PlayerPrefs.SetInt("CoinInHand", 40); PlayerPrefs.SetInt("BestScoreInFreeMode", 7);
		Load("LevelSelection", () => { Music(); Scenes.LevelSelection(); });
		Assert.True(Shown("SelectLoading"));
		Engine.Run(1.6f);
		Assert.False(Shown("SelectLoading"));
		Assert.True(Shown("Episodes") && Shown("Bar") && Shown("Back"));
		// Experience level 1 with 3 points shows 3/7 and a bar whose maximum is 7. A police unlock
		// of 2 displays as 3/10, and prison with nothing stored shows 1/10. Cash shows 450
		// although none was saved.
		Assert.Equal("3/7", TextOf("Experience"));
		Slider experience = GameObject.Find("ExperienceBar").GetComponent<Slider>();
		Assert.Equal(new[] { 7f, 3f }, new[] { experience.maxValue, experience.value });
		Assert.Equal("3/10", TextOf("PoliceProgress"));
		Assert.Equal(3f, GameObject.Find("PoliceBar").GetComponent<Slider>().value);
		Assert.Equal("1/10", TextOf("PrisonProgress"));
		Assert.Equal("450", TextOf("Cash"));
		Assert.Equal("40", TextOf("Coins"));
		Assert.Equal("7", TextOf("BestScore"));
	}

	static string SpriteOf(string level) { return GameObject.Find(level).GetComponent<Image>().sprite.name; }

	[Fact]
	public void EpisodesOpenTheirGridOrLoadTheirScene()
	{
		PlayerPrefs.SetInt("unlockLevelPolice", 2);
		PlayerPrefs.SetInt("unlockLevelPrison", 9);
		LevelSelection();
		Tap("Police");
		Assert.True(Shown("Levels") && !Shown("Episodes") && Constants.Police_Mode);
		// With unlockLevelPolice at 2, levels 2 and 3 are open and 4 is locked. Prison at 9 opens
		// level 10 and hides UnlockAll.
		Assert.Equal(new[] { "level2", "level3", "locked" }, new[] { SpriteOf("Level2"), SpriteOf("Level3"), SpriteOf("Level4") });
		Assert.True(Shown("UnlockAll"));
		Tap("Back");
		Tap("Prison");
		Assert.Equal("level10", SpriteOf("Level10"));
		Assert.False(Shown("UnlockAll"));

		Tap("Back");
		Tap("FreePlay");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// FreePlay loads GamePlay directly and mutes the kept music, which is unmuted again on
		// return to LevelSelection.
		Assert.True(Constants.Free_Play_Mode && GameObject.Find("MM").GetComponent<AudioSource>().mute);
		LevelSelection();
		Assert.False(GameObject.Find("MM").GetComponent<AudioSource>().mute);
		// The real scene builder is restored so the market scene contains its level prefab.
		Engine.SceneBuilder = Scenes.Build;
		Tap("Market");
		Assert.Equal("GamePlay 1", Application.loadedLevelName);
		Assert.True(Constants.Market_Mode && GameObject.Find("MM").GetComponent<AudioSource>().mute);
		Assert.True(Shown("MarketLevel(Clone)"));
	}

	[Fact]
	public void OnlyAnUnlockedLevelLoads()
	{
		PlayerPrefs.SetInt("unlockLevelPolice", 1);
		LevelSelection();
		Tap("Police");
		Tap("Level3");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.True(Shown("Levels"));
		Tap("Level2");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// The Level2 button sets currentLevel to 1, while the locked Level3 did nothing.
		Assert.Equal(1, Constants.currentLevel);
	}

	[Fact]
	public void BackClosesStoreThenEpisodeThenGoesToMainMenu()
	{
		LevelSelection();
		Tap("Police");
		Tap("OpenStore");
		Assert.True(Shown("Store"));
		// Back first closes the store, then Escape closes the episode and clears Police_Mode, then
		// a further Escape and step return to MainMenu.
		Tap("Back");
		Assert.True(!Shown("Store") && Shown("Levels") && Shown("UnlockAll"));
		Key(KeyCode.Escape);
		Assert.True(Shown("Episodes") && !Shown("Levels"));
		Assert.False(Constants.Police_Mode);
		Key(KeyCode.Escape);
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreGrantsOnlyPaidPackages()
	{
		LevelSelection();
		Tap("Police");
		Tap("OpenStore");
		Assert.False(Shown("UnlockAll"));
		// Until package 2 is paid, Coins2 grants nothing. Paid, it gives 700 coins. Package 6
		// backs Cash1, taking cash from 450 to 2450.
		Tap("Coins2");
		Assert.Equal("0", TextOf("Coins"));
		Store.MarkPaid(Constants.inAppPackages[2]);
		Tap("Coins2");
		Assert.Equal("700", TextOf("Coins"));
		Assert.Equal(700, PlayerPrefs.GetInt("CoinInHand"));
		Store.MarkPaid(Constants.inAppPackages[6]);
		Tap("Cash1");
		Assert.Equal("2450", TextOf("Cash"));
		Assert.Equal(2450, PlayerPrefs.GetInt("CashInHand"));
		Tap("CloseStore");

		Tap("UnlockAll");
		Assert.Equal("locked", SpriteOf("Level5"));
		// Package 12 unlocks all police levels, setting the record to 9 and opening level 5.
		Store.MarkPaid(Constants.inAppPackages[12]);
		Tap("UnlockAll");
		Assert.Equal(9, PlayerPrefs.GetInt("unlockLevelPolice"));
		Assert.Equal("level5", SpriteOf("Level5"));
		Assert.False(Shown("UnlockAll"));
	}

	[Fact]
	public void StorePackagesMapToTheirRewards()
	{
		LevelSelection();
		Tap("Prison");
		// Package 13 unlocks prison only and leaves police at 0.
		Store.MarkPaid(Constants.inAppPackages[13]);
		Tap("UnlockAll");
		Assert.Equal(9, PlayerPrefs.GetInt("unlockLevelPrison"));
		Assert.Equal(0, PlayerPrefs.GetInt("unlockLevelPolice"));
		Store.MarkPaid(Constants.inAppPackages[5]);
		Store.MarkPaid(Constants.inAppPackages[10]);
		Tap("OpenStore");
		Tap("Coins5");
		Tap("Cash5");
		// Package 5 backs Coins5 (10000) and package 10 backs Cash5, taking 450 to 100450. Paying
		// package 3 does not make Coins2 grant anything, so coins stay at 10000.
		Assert.Equal(new[] { "10000", "100450" }, new[] { TextOf("Coins"), TextOf("Cash") });
		Store.MarkPaid(Constants.inAppPackages[3]);
		Tap("Coins2");
		Assert.Equal("10000", TextOf("Coins"));
	}

	[Fact]
	public void MarketLevelSelectOpensUnlockedLevels()
	{
		PlayerPrefs.SetInt("unlockLevel", 2);
		mylevelselection select = null;
		Load("MarketSelect", () =>
		{
			select = Add<mylevelselection>(Scenes.Obj("Select"));
			select.loading_screen = Scenes.Loading("MarketLoading");
			select.levelscreen = Scenes.Hidden("LevelScreen");
			select.challengescreen = Scenes.Obj("ChallengeScreen");
			select.level = Enumerable.Range(1, 6).Select(i => Scenes.Button("Market" + i, select.levelscreen, () => { })).ToArray();
			foreach (GameObject b in select.level) { b.GetComponent<Image>().color = new Color(1, 1, 1, 0.4f); b.GetComponent<Button>().interactable = false; }
		});
		Assert.True(Shown("MarketLoading"));
		// With unlockLevel 2 the first two buttons become opaque and tappable, and the third keeps
		// its 0.4 alpha.
		Assert.Equal(new[] { 1f, 1f, 0.4f }, select.level.Take(3).Select(b => b.GetComponent<Image>().color.a));
		Assert.True(select.level[1].GetComponent<Button>().interactable && !select.level[2].GetComponent<Button>().interactable);
		Engine.Run(3f);
		Assert.False(Shown("MarketLoading"));
		select.levelmode();
		Assert.True(Shown("LevelScreen") && !Shown("ChallengeScreen"));
		select.level6Button();
		Engine.Step();
		// The sixth market button loads GamePlay 8, as the first loads GamePlay 3.
		Assert.Equal("GamePlay 8", Application.loadedLevelName);
	}

	static void MarketSelect()
	{
		mylevelselection select = Add<mylevelselection>(Scenes.Obj("Select"));
		select.loading_screen = Scenes.Loading("MarketLoading");
		select.level = new[] { Scenes.Button("Market1", null, select.level1Button), Scenes.Button("Market2", null, () => { }) };
		select.level[1].GetComponent<Button>().interactable = false;
		Scenes.Button("Challenge", null, select.challengemode);
		Scenes.Button("MarketBack", null, select.backButton);
	}

	[Fact]
	public void MarketLevelSelectFirstLevelIsOpenBackAndChallenge()
	{
		Load("MarketSelect", MarketSelect);
		// Engine.Tap reports false for the disabled second button, and no scene loads.
		Assert.False(Engine.Tap("Market2"));
		Tap("Market1");
		Assert.Equal("GamePlay 3", Application.loadedLevelName);
		Load("MarketSelect", MarketSelect);
		Tap("Challenge");
		Assert.Equal("FightMode", Application.loadedLevelName);
		Load("MarketSelect", MarketSelect);
		Tap("MarketBack");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Load("MarketSelect", MarketSelect);
		Key(KeyCode.Escape);
		Engine.Step();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PrivacyPicksTheFirstSetStoreAndOpensItsLink()
	{
		Load("MainMenu", () =>
		{
			Privacy_EventHandler privacy = Add<Privacy_EventHandler>(Scenes.Obj("Privacy", null, typeof(Button), typeof(Image)));
			privacy.privacyLinks = new[] { "https://a.example/privacy", "https://b.example/privacy", "https://c.example/privacy" };
			privacy.privacyImages = new[] { new Sprite { name = "a" }, new Sprite { name = "b" }, new Sprite { name = "c" } };
			privacy.gssStore = privacy.titanStore = true;
		});
		// With both store flags set, the second sprite and link are the ones used.
		Assert.Equal("b", GameObject.Find("Privacy").GetComponent<Image>().sprite.name);
		Tap("Privacy");
		Assert.Equal("https://b.example/privacy", Engine.LastUrl);
	}
}
