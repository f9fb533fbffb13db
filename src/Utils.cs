/*
 * Static helpers that scale layout values from an 800×480 or 960×640 design resolution to the
 * current screen, plus checks for the back key and internet reachability.
 */
using UnityEngine;

public class Utils
{
	public Utils()
	{
		
	}
	
	public static float getX(float valX)
	{
		// Maps an x in the 800-wide design space to pixels; for example 400 on a 1280-wide screen
		// is 50% of 1280, which is 640.
		float percent = valX / 800f * 100f;
		return percent / 100f * Screen.width;
	}
	
	public static float getY(float valY)
	{
		float percent = valY / 480f * 100f;
		return percent / 100f * Screen.height;
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	/// <summary>
	/// Same computation as getX, and percY matches getY.
	/// </summary>
	public static float percX(float valX)
	{
		float percent = valX / 800f * 100f;
		return percent / 100f * Screen.width;
	}
	
	public static float percY(float valY)
	{
		float percent = valY / 480f * 100f;
		return percent / 100f * Screen.height;
	}
	
	public static Vector3 getVector3(Vector3 vect)
	{
		// Multiplies x by the actual aspect divided by 800/480; on 1920×1080 an x of 1 becomes 0.6
		// × 1.778 ≈ 1.067.
		vect.x = vect.x * 480f / 800f * Screen.width / Screen.height;
		return vect;
	}
	
	/// <summary>
	/// Adjusts x scale and x position for aspect ratio against a 960x640 base.
	/// </summary>
	public static void makeMultiresObject(Transform obj)
	{
		// On a 960×640 screen the factor is 1 and nothing changes; wider screens stretch both
		// scale and position.
		float newScaleX = obj.localScale.x * 640f / 960f * Screen.width / Screen.height;
		obj.localScale = new Vector3(newScaleX, obj.localScale.y, obj.localScale.z);
		float newPositionX = obj.localPosition.x * 640f / 960f * Screen.width / Screen.height;
		obj.localPosition = new Vector3(newPositionX, obj.localPosition.y, obj.localPosition.z);
	}
	
	public static float getMultiObjectX(Transform obj)
	{
		return obj.localScale.x * 640f / 960f * Screen.width / Screen.height;
	}
	
	public static float getMultiObjectY(Transform obj)
	{
		// Multiplies by 960/640 instead of 640/960, so on a 960×640 screen it returns 2.25 ×
		// scale.y.
		return obj.localScale.y * 960f / 640f * Screen.width / Screen.height;
	}
	
	public static float getMultiObjPosX(float x)
	{
		return x * 640f / 960f * Screen.width / Screen.height;
	}
	
	public static bool isInternetConnected()
	{
		// Counts carrier data or local network reachability as connected; NotReachable gives
		// false.
		return Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}
