/*
 * Static game state and tuning tables shared across scenes: weapon, level and economy arrays
 * indexed by position, mode and state flags, counters, and mission briefing strings. The class is
 * not a component, so its static fields keep their values for the life of the app unless other
 * code resets them. getMissionText reads the mode flags and currentLevel to pick the briefing for
 * the current level.
 */
using UnityEngine;

public class Constants {
	
	public static int inactivecash=0;
	/// <summary>
	/// The three playerWeapon arrays are parallel, with 11 entries each, so one index selects a
	/// weapon's power, owned flag and price together. Weapon 0 costs 0, has power 8, and is the
	/// only weapon owned at the start.
	/// </summary>
	public static  int[] playerWeaponPower=new int[]{8, 10, 11, 12, 13, 15, 20, 30, 35, 40, 50};
	public static bool[] playerWeaponStatus=new bool[]{true, false, false, false, false, false, false, false, false, false, false};
	public static  int[] playerWeaponPrices=new int[]{0, 1500,5000,30000, 90000,150000, 150, 500, 3000, 9000, 15000};
	/// <summary>
	/// The per-level enemy and player arrays hold 10 entries each. This matches
	/// TotalLevelInEachEpisode and the length of each mission array.
	/// </summary>
	public static  int[] enemyWeaponPowerPerLevel=new int[]{5, 10, 12, 14, 16, 19, 23, 25,25, 30};
	
	public static  int[] enemyHealthPerLevel=new int[]{20, 20, 30, 30, 30, 30, 35, 35, 50, 50};
	
	public static  int[] playerHealthPerLevel=new int[]{60, 60, 80, 80, 80, 90, 90, 90, 100, 100};
	
	
	public static int cashiercounter = 0;
	
	/// <summary>
	/// Starts at 0, the one weapon marked owned in playerWeaponStatus.
	/// </summary>
	public static int currentWeapon=0;
	public static  int currentLevel=0;
	public static  int enemyDiedCouter=0;
	public static bool Level_Failed_State=false;
	public static bool Level_Completed_State=false;
	public static bool arbazcomplete=false;
	public static bool Level_Paused_State=false;
	public static bool Level_Home_State=false;
	public static bool Level_Playing_State=false;
	public static  bool Free_Play_Mode=false;
	public static bool Police_Mode= false;
	public static bool Prison_Mode= false;
	public static bool Market_Mode= false;
	

	public static bool isVisitGame=false;
	public static int FeedBackDialogCounter=1;
	public static int CoinsInHand=0;
	public static int CashInHand=0;
	public static int Exprience=0;
	public static int ExprienceLevel=0;
	public static int[] ExprienceBase=new int[]{5,7,11,13,17,23,29,31,37,43,50};
	public static int LevelBonus=100;
	public static int DefaultCashInHand=450;
	public static int TotalLevelInEachEpisode=10;


	public static int CurrentInAppPackage=0;
	/// <summary>
	/// Reward amounts line up by index with the first 11 entries of inAppPackages: index 0 gives 0
	/// and index 1 gives 300. inAppPackages has 14 entries, so indices 11 to 13 have no reward here
	/// and must not be used with this table.
	/// </summary>
	public static int[] inAppPackagesRewards = new int[] {0,300,700,1500,3500,10000,  2000,6000,15000,50000,100000};
	
	public static string[] inAppPackages = new string[]{"android.test.purchased",

			"com.vg.prisonerbreakout.hardtime.coins300",
			"com.vg.prisonerbreakout.hardtime.coins700",	
			"com.vg.prisonerbreakout.hardtime.coins1500",
			"com.vg.prisonerbreakout.hardtime.coins3500",
			"com.vg.prisonerbreakout.hardtime.coins10000",
				
			"com.vg.prisonerbreakout.hardtime.cash2000", 
			"com.vg.prisonerbreakout.hardtime.cash6000", 
			"com.vg.prisonerbreakout.hardtime.cash15000",
			"com.vg.prisonerbreakout.hardtime.cash50000",
			"com.vg.prisonerbreakout.hardtime.cash100000",
			"com.vg.prisonerbreakout.hardtime.removeads",
			"com.vg.prisonerbreakout.hardtime.unlockallpolice",
			"com.vg.prisonerbreakout.hardtime.unlockallprison",};


	/// <summary>
	/// Each mission array holds 10 strings, one for each level index from 0 to 9.
	/// </summary>
	public static string[] PoliceMission = new string[] {	"Follow the Arrow! Kill all the gurads and moves toward the save place.",
															"Unlock Your friend from cell! Your friend unable to fight, So save your friend from guards.",
														    "Place Bomb near the blocked Wall and escape with your friend. Finally moves toward the save area.",
														    "Find key of your friend cell and escape wiht your friend and moves toward the save place.",
															"Here you have your friend with you. Save your friend and kill all the guards.",
														    "Unlock Your friends from cell! Your friends unable to fight, So save yourself and friends from guards.",
														    "Place Bomb near the blocked Wall and escape with your friend. Finally moves toward the save area.",
														    "Find key of your friend cell and escape wiht your friend and moves toward the save place.",
														    "Unlock Your friend from cell! Your friend unable to fight, So save your friend from guards.",
														    "Kill all guards to live and get your freedom. Everyone going to kill you. Fight with all and kill them." };

	public static string[] PrisonMission = new string[] {	"Follow the Arrow! Kill all the prisoners and moves toward the save place.",
														    "Here you have your friend with you. Save your friend and kill all the prisoners.",
														    "Unlock Your friends from cell! Your friends unable to fight, So save yourself and friends from prisoners.",
														    "Find key of your friend cell and escape wiht your friend and moves toward the save place.",
															"Place Bomb near the blocked Wall and escape with your friend. Finally moves toward the save area.",
														    "Find key of your friend cell and place the bomb near the blocked wall for your second friend and escape wiht them.",
														    "Here you have your friend with you. Save your friend and kill all the prisoners.",
														    "Find key of your friends cell and escape wiht yours friends and moves toward the save place.",
														    "Unlock Your friends from cell! Your friends unable to fight, So save yourself and friends from prisoners.",
														    "Kill all prisoners to live and get your freedom. Everyone going to kill you. Fight with all and kill them." };
	
	/// <summary>
	/// Index 0 here is the challenge-mode text, so the briefings numbered LEVEL 1 to 6 start at
	/// index 1.
	/// </summary>
	public static string[] MarketMission = new string[] {	"Challenge Mode! Kill people and steal maximum money you can.",
															"LEVEL 1! Go Find the security Plan. Avoid running that will blow the alarms and you will be in trouble.",
															"LEVEL 2! Go in the security room get the security credentials and escape through secret door.",
															"LEVEL 3! Fight with cashiers and take money from them.",
															"LEVEL 4! STEAL the DIAMOND. Be Careful there is  a heavy security around diamond.",
															"LEVEL 5! Get MONEY by killing guards and security people. Collect atleast 1000 Dollars and reach to your Car.",
															"LEVEL 6! You have been recognized and all doors are closed. Open the security door and escape. ",
														    "Find key of your friends cell and escape wiht yours friends and moves toward the save place.",
														    "Unlock Your friends from cell! Your friends unable to fight, So save yourself and friends from prisoners.",
														    "Kill all prisoners to live and get your freedom. Everyone going to kill you. Fight with all and kill them." };

	/// <summary>
	/// Flags are tested in a fixed order. If several mode flags are true, Free_Play_Mode wins, then
	/// Police_Mode, Prison_Mode and Market_Mode. With none set, a default briefing is returned. In
	/// the three array modes currentLevel must be 0 to 9, or the array read throws
	/// IndexOutOfRangeException. Example: with Prison_Mode true and currentLevel 2, the third
	/// PrisonMission string is returned.
	/// </summary>
	public static string getMissionText()
	{
		string text;
		if(Free_Play_Mode)
			text = "LEVEL 1!!! Go Find the security Plan. Roam around walking if you run then alarms will be on and police will chase you.";
		else if(Police_Mode)
			text = PoliceMission[currentLevel];
		else if(Prison_Mode)
			text = PrisonMission[currentLevel];
		else if(Market_Mode)
			text = MarketMission[currentLevel];
		else
			text = "Go Find the security Plan. Roam around walking if you run then alarms will be on and police will chase you.";
		return text;
	}
}
