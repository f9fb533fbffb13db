using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps static state: tests run one at a time, each from a reset engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a fresh engine and game state; fails the test if a script threw.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		Engine.EchoLog = false;
		foreach (var f in typeof(Constants).GetFields().Where(f => f.IsStatic && (f.FieldType == typeof(bool) || f.FieldType == typeof(int))))
			f.SetValue(null, f.FieldType == typeof(bool) ? (object)false : 0);
		Constants.LevelBonus = 100; Constants.DefaultCashInHand = 450; Constants.TotalLevelInEachEpisode = 10; Constants.FeedBackDialogCounter = 1;
		StaticVariables.soundsEnabled = true; StaticVariables.game_Pause = false;
	}

	public virtual void Dispose() { Assert.Empty(Engine.Errors); }

	/// <summary>Loads a scene through the host's builder, as Application.LoadLevel does, and runs its first frame.</summary>
	protected static void Load(string scene, Action build)
	{
		Engine.SceneBuilder = name => { if (name == scene) build(); };
		Application.LoadLevel(scene);
		Engine.Step();
	}

	protected static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
	protected static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }
	protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
	protected static void Tap(string name) { Assert.True(Engine.Tap(name), "no button " + name); Engine.Step(); }
	protected static void Key(KeyCode key) { Engine.PressKey(key); Engine.Step(); }
	/// <summary>The splash's music object, kept across loads.</summary>
	protected static GameObject Music() { GameObject mm = Scenes.Obj("MM", null, typeof(AudioSource)); UnityEngine.Object.DontDestroyOnLoad(mm); return mm; }
}
