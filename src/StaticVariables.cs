/// <summary>
/// Global game state kept in static fields that all scripts share. resetValues restores health, the
/// timer, and the death, tiger and pause flags. It leaves scores, level, mode and sound settings as
/// they are.
/// </summary>
public class StaticVariables
{
	public static bool soundsEnabled = true;
	
	public static bool isHorseMoving;
	
	public static float mHealth = 100f;
	
	public static int mScore;
	
	public static bool TigerAttack;
	
	public static bool isDeathAppear;
	
	public static bool CrocodileHealth;
	
	public static bool game_Pause;
	
	public static bool isTouchPressed;
	
	public static bool isJumpButton;
	
	public static int hurdlecrossed;
	
	public static bool hurdleTouched;
	
	public static int score;
	
	public static bool isGameOver;
	
	public static int currentLevel;
	
	public static int gameMode = 2;
	
	/// <summary>
	/// Round timer in seconds; resetValues sets it back to 60.
	/// </summary>
	public static float timeFloat = 60f;
	
	public static float xpos;
	
	public static float ypos;
	
	public static float zpos;
	
	public static int TigerID = 1;
	
	public static int HorseSelect;
	
	public static int NoofAnimalsDied;
	
	public static bool isAttackAppear;
	
	public static bool iseffects = true;
	
	public static bool isSound = true;
	
	public static bool issetting = true;
	
	private void Start()
	{
		isGameOver = false;
	}
	
	public static void resetValues()
	{
		CrocodileHealth = false;
		isDeathAppear = false;
		timeFloat = 60f;
		NoofAnimalsDied = 0;
		mHealth = 100f;
		TigerAttack = false;
		NoofAnimalsDied = 0;
		game_Pause = false;
	}
}
