/// <summary>
/// Android store settings: the game's package, and the subject of its app invites.
/// </summary>
public class AdNetworkID_Android
{
	public static string PACKAGE_NAME = "com.vg.prisonerbreakout.hardtime";
	public static string EMAIL_SUBJECT = "Come and play with me";
}
