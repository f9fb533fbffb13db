/*
 * Builds the objects of each scene in the game's main path when the engine loads it, because
 * Program sets Engine.SceneBuilder to Build. Build picks a builder by scene name. Each builder
 * creates objects through the Obj, Hidden, Button and Text helpers, adds the game's scripts and
 * fills their fields, and wires each button's click to a script method. Engine.LoadPending runs
 * the builder inside Engine.Build, which holds back Awake until the builder returns, so every
 * field set after AddComponent is already in place when the scripts wake. Level prefabs are taken
 * out of the scene so they wait to be copied.
 */
using System;
using System.Linq;
using TorlaRa;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes of the game's main path with the objects their scripts find or are
/// wired to, buttons wired to their handlers as the scenes would be.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index in this array becomes Application.levelIndex when Program copies it into
	/// Engine.SceneNames, so reordering it changes the index that OnLevelWasLoaded receives.
	/// "GamePlay 1" builds the same objects as "GamePlay".
	/// </summary>
	public static readonly string[] Names = { "PlugIn", "MainMenu", "LevelSelection", "GamePlay", "GamePlay 1" };
	/// <summary>The screens that taps open and close, besides the dialogs.</summary>
	public static readonly string[] Screens = { "Panel", "Episodes", "Levels", "UnlockAll", "Store" };

	/// <summary>
	/// An unknown name only logs a line, so that scene loads with no objects.
	/// </summary>
	public static void Build(string scene)
	{
		if (scene == "PlugIn") PlugIn();
		else if (scene == "MainMenu") MainMenu();
		else if (scene == "LevelSelection") LevelSelection();
		else if (scene == "GamePlay" || scene == "GamePlay 1") GamePlay();
		else Debug.Log("Scene \"" + scene + "\" is not built by this host: it loads empty");
	}

	/// <summary>
	/// An object with no parent is a scene root, which the next scene load destroys together with
	/// its children unless it is kept on load.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// Engine.Wake skips objects that are not active in the hierarchy, so scripts under a hidden
	/// object get no Awake when the scene finishes building.
	/// </summary>
	public static GameObject Hidden(string name, GameObject parent = null, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The lambda adapts any Action to the UnityAction delegate that the listener list needs. The
	/// object's name is the one the host's tap command uses to find the button.
	/// </summary>
	public static GameObject Button(string name, GameObject parent, Action onClick)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform), typeof(Button), typeof(Image));
		go.GetComponent<Button>().onClick.AddListener(() => onClick());
		return go;
	}

	/// <summary>
	/// Returns the Text component, so callers whose script field is a GameObject take .gameObject
	/// from the result.
	/// </summary>
	public static Text Text(string name, GameObject parent = null) { return Obj(name, parent, typeof(Text)).GetComponent<Text>(); }

	/// <summary>A loading animation: an object with three frames.</summary>
	public static GameObject Loading(string name)
	{
		GameObject go = Obj(name);
		// The frames are children named after the parent with 1, 2 and 3 appended, all hidden at
		// first.
		for (int i = 1; i <= 3; i++) Hidden(name + i, go);
		return go;
	}

	/// <summary>A dialog on the screen-centred canvas, hidden until shown.</summary>
	public static GameObject Dialog(string name)
	{
		// Every dialog in a scene shares one canvas: the first call creates it and later calls
		// find it.
		GameObject canvas = GameObject.Find("Canvas") ?? Obj("Canvas", null, typeof(RectTransform));
		// Integer division centres the canvas. For example, a 801 by 480 screen gives (400, 240,
		// 0).
		canvas.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		return Hidden(name, canvas, typeof(RectTransform), typeof(DialogAnimation));
	}

	public static void PlugIn()
	{
		// A looping audio source named MM that lives at the root of the plug-in scene.
		Obj("MM", null, typeof(AudioSource)).GetComponent<AudioSource>().loop = true;
		Obj("Splash", null, typeof(Plugin_Script));
	}

	/// <summary>
	/// Play is wired but not stored in the script. Rate, More, Invite and Restore are children of
	/// the hidden Panel, so they only become findable once the panel is shown.
	/// </summary>
	public static Main_Menu_Script_allevan MainMenu()
	{
		GameObject root = Obj("Menu");
		AndroidInAppPurchases store = root.AddComponent<AndroidInAppPurchases>();
		store.SKUs = new[] { Constants.inAppPackages[11] };
		Main_Menu_Script_allevan menu = root.AddComponent<Main_Menu_Script_allevan>();
		menu.aiap = store;
		menu.loadingScreenObject = Loading("MenuLoading");
		menu.arrow_down = new Sprite { name = "arrow_down" };
		menu.arrow_up = new Sprite { name = "arrow_up" };
		Button("Play", null, menu.playButton);
		menu.RemoveAdsButton = Button("RemoveAds", null, menu.RemoveAdsButtonPressed);
		menu.arrows = Button("Arrow", null, menu.movement_of_other_Buttons);
		menu.panel = Hidden("Panel", null, typeof(Animator));
		menu.RateButton = Button("Rate", menu.panel, menu.rateUSButton);
		menu.MoreButton = Button("More", menu.panel, menu.moreAppsButton);
		menu.app_invite = Button("Invite", menu.panel, menu.inviteFreinds);
		menu.restore = Button("Restore", menu.panel, menu.RestoreButtonClick);
		return menu;
	}

	/// <summary>
	/// Episode buttons pass 1 to 4. Level buttons pass a 0-based index, so Level1 calls
	/// levelButton(0).
	/// </summary>
	public static LevelSelectionScript LevelSelection()
	{
		LevelSelectionScript s = Obj("LevelSelection").AddComponent<LevelSelectionScript>();
		s.loadingScreen = Loading("SelectLoading");
		s.episodeSceen = Hidden("Episodes");
		Button("Police", s.episodeSceen, () => s.episodeButton(1));
		Button("Prison", s.episodeSceen, () => s.episodeButton(2));
		Button("FreePlay", s.episodeSceen, () => s.episodeButton(3));
		Button("Market", s.episodeSceen, () => s.episodeButton(4));
		s.levelsScreen = Hidden("Levels");
		s.level = new Transform[Constants.TotalLevelInEachEpisode];
		for (int i = 0; i < s.level.Length; i++)
		{
			// Copying i into a new variable inside the loop gives each closure its own value.
			// Capturing i itself would make every button pass the final value of the loop.
			int level = i;
			s.level[i] = Button("Level" + (i + 1), s.levelsScreen, () => s.levelButton(level)).transform;
		}
		// Sprite 0 is named "locked" and sprite i is named level(i+1), so there is one sprite per
		// level button.
		s.level_info = Enumerable.Range(0, s.level.Length).Select(i => new Sprite { name = i == 0 ? "locked" : "level" + (i + 1) }).ToArray();
		s.unlockAllLevelBtn = Button("UnlockAll", s.levelsScreen, s.unlockAllButtonPressed);
		s.commonBar = Hidden("Bar");
		s.cashInHandTxt = Text("Cash", s.commonBar).gameObject;
		s.coinInHandTxt = Text("Coins", s.commonBar).gameObject;
		s.bestScoreFreeModeTxt = Text("BestScore", s.commonBar).gameObject;
		s.levelProgressTxt = Text("Experience", s.commonBar).gameObject;
		s.levelProgressBar = Obj("ExperienceBar", s.commonBar, typeof(Slider));
		s.policeLevelProgressTxt = Text("PoliceProgress", s.commonBar).gameObject;
		s.policeLevelProgressBar = Obj("PoliceBar", s.commonBar, typeof(Slider));
		s.prisonLevelProgressTxt = Text("PrisonProgress", s.commonBar).gameObject;
		s.prisonLevelProgressBar = Obj("PrisonBar", s.commonBar, typeof(Slider));
		Button("OpenStore", s.commonBar, s.HideAndShowInAppStoreScreen);
		s.backBtn = Button("Back", null, s.backButton);
		// The Back button starts in the scene but inactive.
		s.backBtn.SetActive(false);
		s.inAppStoreScreen = Hidden("Store");
		for (int i = 1; i <= 5; i++)
		{
			// Coin packs get ids 1 to 5 and cash packs get 6 to 10. For example, i = 2 makes
			// Coins2 buy 2 and Cash2 buy 7.
			int coins = i, cash = i + 5;
			Button("Coins" + i, s.inAppStoreScreen, () => s.BuyCoinsAndCash(coins));
			Button("Cash" + i, s.inAppStoreScreen, () => s.BuyCoinsAndCash(cash));
		}
		Button("CloseStore", s.inAppStoreScreen, s.HideAndShowInAppStoreScreen);
		return s;
	}

	/// <summary>
	/// One root audio object is made per name, and the gameplay scripts find these objects by name.
	/// </summary>
	static readonly string[] Sounds = { "GP", "Button", "Level_fail", "Level_complete", "WalkingSound", "WeaponHitSound",
		"PunchHitSound", "LegHit1Sound", "LegHit2Sound", "SuperPowerSound", "GotHitSound", "DyingSound", "KeyPickupSound",
		"PrisonUnlockSound", "EnemyDyingSound", "EnemyLooking1Sound", "EnemyLooking2Sound", "EnemyLooking3Sound",
		"EnemyLooking4Sound", "EnemyHitting1Sound", "EnemyHitting2Sound", "Alarm", "BombCounterSound", "BombBlastSound" };

	/// <summary>
	/// The rig is tilted 60 degrees about x, and the camera sits 8 units behind it along the rig's
	/// local z. The HUD's dialogs are hidden children of the shared canvas, and each dialog's
	/// buttons call HUD methods.
	/// </summary>
	public static GamePlay_Script GamePlay()
	{
		foreach (string sound in Sounds) Obj(sound, null, typeof(AudioSource));
		GameObject rig = Obj("CameraRig");
		rig.transform.eulerAngles = new Vector3(60, 0, 0);
		GameObject camera = Obj("MainCamera", rig, typeof(Camera));
		camera.tag = "MainCamera";
		camera.transform.localPosition = new Vector3(0, 0, -8);

		GamePlay_Script hud = Obj("HUD").AddComponent<GamePlay_Script>();
		hud.MyMainCamera = camera;
		hud.CashWeapon = new Material { name = "CashWeapon" };
		hud.CoinsWeapon = new Material { name = "CoinsWeapon" };
		hud.loading_screen = Loading("GameLoading");
		hud.objective_dailoug = Dialog("Objective");
		Text("ObjTxt", hud.objective_dailoug);
		Button("ObjectiveOk", hud.objective_dailoug, hud.hide_objective_dailoug);
		hud.tutorialobjective = Dialog("Tutorial");
		Button("TutorialOk", hud.tutorialobjective, hud.hide_tutorial_dailoug);
		hud.pause_dailoug = Dialog("PauseDialog");
		Button("Resume", hud.pause_dailoug, hud.resume_game_play);
		Button("Restart", hud.pause_dailoug, hud.restart_game_play);
		Button("Home", hud.pause_dailoug, hud.home);
		hud.level_fail = Dialog("FailDialog");
		Button("FailRestart", hud.level_fail, hud.restart_game_play);
		Button("FailHome", hud.level_fail, hud.home);
		hud.level_complete = Dialog("CompleteDialog");
		Button("Next", hud.level_complete, hud.next_button_pressed);
		Button("CompleteRestart", hud.level_complete, hud.restart_game_play);
		Button("CompleteHome", hud.level_complete, hud.home);
		hud.level_up = Dialog("LevelUpDialog");
		Button("LevelUpOk", hud.level_up, hud.HideLevelUpDialog);
		hud.RateDialog = Dialog("RateDialog");
		Button("NotNow", hud.RateDialog, hud.NotNowButtonClicked);
		Button("RateUs", hud.RateDialog, hud.rateUSButton);
		hud.admobad = Hidden("AdmobAd");
		// Both variables are declared before the buttons, so each lambda captures its variable and
		// reads the finished object when tapped.
		GameObject zoom = null, zoomOut = null;
		zoom = Button("ZoomBtn", null, () => hud.SwitchMainCamera(zoom));
		zoomOut = Button("ZoomOutBtn", null, () => hud.ZoomOutCamera(zoomOut));
		hud.ZoomCamBTN = zoomOut;
		// Only Pause has a listener. Hit, LegHit and SupterPower carry a Button with no listener,
		// so a tap on them succeeds but calls nothing.
		hud.GP_Buttons = new[] { Button("Pause", null, hud.pause_game_play), Obj("HitBtn", null, typeof(Button)),
			Obj("LegHitBtn", null, typeof(Button)), Obj("SupterPowerBtn", null, typeof(Button)), zoom, zoomOut };
		Obj("PlayerHealth", null, typeof(Slider));
		Text("KillingCash");

		LevelLoader loader = Obj("LevelLoader").AddComponent<LevelLoader>();
		loader.HUD = hud.transform;
		loader.freePlayMode = Level("FreePlayLevel");
		loader.MarketMode = Level("MarketLevel");
		Transform police = Level("PoliceLevel"), prison = Level("PrisonLevel");
		// Each episode repeats one shared prefab, so every police level, and every prison level,
		// gets the same layout.
		loader.levelsArrayPolice = Enumerable.Repeat(police, Constants.TotalLevelInEachEpisode).ToArray();
		loader.levelsArray = Enumerable.Repeat(prison, Constants.TotalLevelInEachEpisode).ToArray();
		return hud;
	}

	/// <summary>A level prefab: the player at the start, a guard off to the side, and the target ahead.</summary>
	public static Transform Level(string name)
	{
		// Player at the origin, enemy at (15, 0, 0), and a trigger tagged target1 at (0, 0, 30).
		GameObject level = Obj(name);
		Player(level);
		Enemy(level, new Vector3(15, 0, 0));
		GameObject target = Obj("target1", level, typeof(Collider));
		target.tag = "target1";
		target.GetComponent<Collider>().isTrigger = true;
		target.transform.localPosition = new Vector3(0, 0, 30);
		// Prefab takes the whole tree out of the scene, so none of these objects get Start, Update
		// or physics until they are copied.
		return Engine.Prefab(level).transform;
	}

	public static PlayerController Player(GameObject parent)
	{
		GameObject go = Obj("Player", parent, typeof(Rigidbody), typeof(Animator));
		go.tag = "Player";
		PlayerController player = go.AddComponent<PlayerController>();
		// The stick is a child of the level, not of the player.
		player.stick = Obj("Stick", parent, typeof(CnControls.SimpleJoystick));
		player.bloodAnimation = Obj("PlayerBlood", go, typeof(ParticleSystem)).transform;
		player.playerIndicator = Obj("PlayerIndicator", go).transform;
		player.arrowIndicator = Obj("Arrow", go, typeof(Renderer)).transform;
		// The array has one slot per entry in playerWeaponPower. Slot 0 is left null because the
		// loop starts at 1.
		player.weapons = new Transform[Constants.playerWeaponPower.Length];
		for (int i = 1; i < player.weapons.Length; i++)
		{
			// Each weapon is a hidden trigger tagged WeaponEnemy, and its Controller points back
			// at the player.
			GameObject weapon = Hidden("Weapon" + i, go, typeof(Renderer), typeof(CapsuleCollider), typeof(WeaponAttack));
			weapon.GetComponent<WeaponAttack>().Controller = go.transform;
			weapon.GetComponent<Collider>().isTrigger = true;
			weapon.tag = "WeaponEnemy";
			player.weapons[i] = weapon.transform;
		}
		return player;
	}

	public static EnemyAI Enemy(GameObject parent, Vector3 position)
	{
		// The enemy's collider is a trigger, and the agent stops 1.2 units short of its
		// destination.
		GameObject go = Obj("Enemy", parent, typeof(NavMeshAgent), typeof(Animator), typeof(Collider));
		go.tag = "Enemy";
		go.transform.localPosition = position;
		go.GetComponent<Collider>().isTrigger = true;
		go.GetComponent<NavMeshAgent>().stoppingDistance = 1.2f;
		// Added before EnemyAI, so in each frame its Update runs ahead of EnemyAI's.
		go.AddComponent<GuardSwing>();
		EnemyAI enemy = go.AddComponent<EnemyAI>();
		enemy.bloodEffects = Obj("EnemyBlood", go, typeof(ParticleSystem)).transform;
		GameObject bar = Obj("LiveBar", go);
		bar.transform.localScale = new Vector3(1, 1, 1.5f);
		// The order is bar, bar back, indicator, since EnemyAI reads them by index.
		enemy.livebars = new[] { bar.transform, Obj("LiveBarBack", go).transform, Obj("EnemyIndicator", go).transform };
		return enemy;
	}
}

/// <summary>What the guard's strike animation gives: while its WeaponHit state runs, its reach swings out onto
/// whom it strikes for the first half of each swing and back for the second.</summary>
public class GuardSwing : MonoBehaviour
{
	/// <summary>
	/// reach is the collider radius during the first half of a swing, and swing is the swing's
	/// length in seconds.
	/// </summary>
	public float reach = 1.5f, swing = 1f;
	/// <summary>
	/// rest is the radius read at Awake. time is the phase within the current swing.
	/// </summary>
	float rest, time;

	/// <summary>
	/// Nothing in Enemy sets the radius, so rest is the collider's default of 0.5.
	/// </summary>
	void Awake() { rest = GetComponent<Collider>().radius; }

	void Update()
	{
		bool striking = GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("WeaponHit");
		// The phase wraps at swing and resets to 0 whenever the state is not running. With swing
		// 1, 0.98 plus 0.02 wraps to 0.
		time = striking ? (time + Time.deltaTime) % swing : 0;
		// With an agent stopped 1.2 away, at the same height, from a 0.5 collider, rest gives a
		// radius sum of 1.0 and misses, while reach gives 2.0 and overlaps. For example, time 0.3
		// gives 1.5 and time 0.7 gives 0.5.
		GetComponent<Collider>().radius = striking && time < swing / 2 ? reach : rest;
	}
}
