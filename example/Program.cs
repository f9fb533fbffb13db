using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host's part of the game: builds the scenes, loads PlugIn, runs frames and reads commands from
/// standard input: tap NAME, key NAME, axis NAME VALUE, wait SECONDS, quit.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Engine.SceneNames = new List<string>(Scenes.Names);
		Engine.SceneBuilder = Scenes.Build;
		Engine.SceneLoaded = name => Console.WriteLine("== scene " + name);
		Application.LoadLevel("PlugIn");
		Engine.Step();
		string line;
		Show();
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string command = words[0], arg = words.Length > 1 ? words[1] : "";
			if (command == "quit") break;
			if (command == "tap")
			{
				if (!Engine.Tap(arg))
				{
					GameObject target = GameObject.Find(arg);
					bool there = target != null && target.GetComponent<UnityEngine.UI.Button>() != null;
					Console.WriteLine(there ? "\"" + arg + "\" can't be tapped now" : "no button \"" + arg + "\" to tap here");
				}
				Engine.Step();
			}
			else if (command == "key")
			{
				KeyCode key;
				if (Enum.TryParse(arg, out key)) Engine.PressKey(key);
				else Console.WriteLine("unknown key \"" + arg + "\"");
				Engine.Step();
			}
			else if (command == "axis" && words.Length > 2)
				Engine.Axes[arg] = float.Parse(words[2], CultureInfo.InvariantCulture);
			else if (command == "wait")
				Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
			else
				Console.WriteLine("commands: tap NAME, key NAME, axis NAME VALUE, wait SECONDS, quit");
			Show();
		}
		Engine.Quit();
	}

	static readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();

	/// <summary>Prints what a player would see change on screen: dialogs and screens opened or closed, and new texts.</summary>
	static void Show()
	{
		foreach (GameObject go in Engine.Objects)
		{
			string now = null;
			if (go.GetComponent<DialogAnimation>() != null || Array.IndexOf(Scenes.Screens, go.name) >= 0)
				now = go.activeInHierarchy ? "shown" : "hidden";
			UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
			if (text != null && text.text != "") now = text.text;
			string before;
			if (now == null || (shown.TryGetValue(go, out before) ? before == now : now == "hidden")) continue;
			shown[go] = now;
			Console.WriteLine("[screen] " + go.name + ": " + now);
		}
	}
}
