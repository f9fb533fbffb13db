// Stand-in for the Unity engine (not Unity's code): time, input, application, screen, log, prefs, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
		/// <summary>A fixed real step times timeScale.</summary>
		public static float deltaTime { get { return Engine.FrameTime * Engine.timeScale; } }
	}

	public enum KeyCode { None, Escape, UpArrow }
	public enum TouchPhase { Began, Moved, Ended }
	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public struct Touch
	{
		public Vector2 position;
		public int fingerId;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
		public static bool GetKey(string name) { return Engine.KeysHeld.Contains(name); }
		/// <summary>True in the first frame the key is held.</summary>
		public static bool GetKeyDown(string name) { return Engine.KeysHeld.Contains(name) && !Engine.keysHeldBefore.Contains(name); }
		public static int touchCount { get { return Engine.Touches.Count; } }
		public static Touch GetTouch(int index) { return Engine.Touches[index]; }
		public static Vector3 mousePosition { get { return Engine.MousePosition; } }
		/// <summary>
		/// Only button 0 is ever reported; any other button number gives false, unlike Unity, which
		/// tracks every mouse button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUp; }
		internal static float Axis(string name) { float v; return Engine.Axes.TryGetValue(name, out v) ? v : 0f; }
	}

	public static class Application
	{
		internal static string levelName = "";
		internal static int levelIndex;

		public static string loadedLevelName { get { return levelName; } }
		public static int loadedLevel { get { return levelIndex; } }
		/// <summary>Loads at the start of the next frame.</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index)
		{
			Engine.LoadLevel(index >= 0 && index < Engine.SceneNames.Count ? Engine.SceneNames[index] : "#" + index);
		}
		/// <summary>
		/// Only records and logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Engine.LastUrl = url; Debug.Log("OpenURL " + url); }
		public static RuntimePlatform platform { get { return Engine.Platform; } }
		public static NetworkReachability internetReachability { get { return Engine.Reachability; } }
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Engine.Log.Add(line);
			if (Engine.EchoLog) Console.WriteLine(line);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live in memory only and vanish when the process ends, whereas Unity saves
		/// PlayerPrefs to disk across sessions.
		/// </summary>
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
	}

	public static class Resources
	{
		/// <summary>
		/// An empty body: Unity frees assets nothing references and returns an operation to wait
		/// on.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Handheld
	{
		/// <summary>
		/// Only writes a log line; Unity makes the device vibrate.
		/// </summary>
		public static void Vibrate() { Debug.Log("Vibrate"); }
	}

	public static class GUI
	{
		public static void Box(Rect position, string text) { Engine.GuiTexts.Add(text); }
		public static void Label(Rect position, string text) { Engine.GuiTexts.Add(text); }
		/// <summary>True in the frame after the host clicked a button with this text.</summary>
		public static bool Button(Rect position, string text)
		{
			Engine.GuiTexts.Add(text);
			return Engine.guiClicksNow.Contains(text);
		}
	}

	public class GUITexture : Behaviour
	{
		/// <summary>The texture's pixel rectangle, placed at the object's position in screen fractions.</summary>
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return r.Contains(screenPosition);
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
	}
}
