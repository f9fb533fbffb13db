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
		foreach (var f in typeof(Constants).GetFields().Where(f => f.IsStatic && !f.FieldType.IsArray)) f.SetValue(null, f.GetValue(null) is bool ? (object)false : f.FieldType == typeof(int) ? (object)0 : f.GetValue(null));
		Constants.LevelBonus = 100; Constants.DefaultCashInHand = 450; Constants.TotalLevelInEachEpisode = 10; Constants.FeedBackDialogCounter = 1;
	}

	public virtual void Dispose() { Assert.Empty(Engine.Errors); }

	/// <summary>A named object in the scene, with components.</summary>
	protected static GameObject Obj(string name, params Type[] components) { return new GameObject(name, components); }

	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A UI button wired to a handler, as a scene would.</summary>
	protected static GameObject Button(string name, Action onClick)
	{
		GameObject go = Obj(name, typeof(Button), typeof(Image));
		go.GetComponent<Button>().onClick.AddListener(() => onClick());
		return go;
	}

	protected static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

	/// <summary>Loads a scene through the host's builder, as Application.LoadLevel does, and runs its first frame.</summary>
	protected static void Load(string scene, Action build)
	{
		Engine.SceneBuilder = name => { if (name == scene) build(); };
		Application.LoadLevel(scene);
		Engine.Step();
	}

	protected static bool Logged(string text) { return Engine.Log.Any(l => l.Contains(text)); }
}
