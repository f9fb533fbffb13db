// Stand-in for the Unity engine (not Unity's code): Engine is the host-side class that a host or a test
// drives. It holds the scene, runs frames, sends messages, loads scenes and keeps the input state.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
		internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
		internal static readonly List<Func<bool>> tweens = new List<Func<bool>>();
		internal static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static readonly List<GameObject> toWake = new List<GameObject>();
		internal static bool building;
		static string pendingLevel;

		internal static double time, realTime;
		internal static float timeScale = 1f;

		/// <summary>Every line the game logged, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by the game's messages; like Unity, the engine logs them and goes on.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Builds the named scene's objects; the host sets it.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Scene names by build index; the host sets them.</summary>
		public static List<string> SceneNames = new List<string>();
		/// <summary>Told of every scene that loads.</summary>
		public static Action<string> SceneLoaded;
		/// <summary>Echo log lines to the console.</summary>
		public static bool EchoLog = true;

		public static string LastUrl { get; internal set; }
		public static int Frame { get; private set; }

		// Host-set input.
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly HashSet<string> KeysHeld = new HashSet<string>();
		internal static readonly HashSet<string> keysHeldBefore = new HashSet<string>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		public static readonly List<Touch> Touches = new List<Touch>();
		public static Vector3 MousePosition;
		internal static bool mouseDown, mouseUp;
		internal static readonly HashSet<string> guiClicks = new HashSet<string>();
		internal static readonly HashSet<string> guiClicksNow = new HashSet<string>();
		public static readonly List<string> GuiTexts = new List<string>();

		public static int ScreenWidth = 800, ScreenHeight = 480;
		public static RuntimePlatform Platform = RuntimePlatform.Android;
		public static NetworkReachability Reachability = NetworkReachability.NotReachable;

		/// <summary>Back to a fresh engine: empty scene, no prefs, time 0, default screen and input.</summary>
		public static void Reset(int seed = 0)
		{
			foreach (GameObject go in SceneObjects().ToList()) DestroyNow(go);
			scene.Clear(); coroutines.Clear(); overlaps.Clear(); pendingDestroy.Clear(); tweens.Clear(); toWake.Clear();
			building = false; pendingLevel = null;
			time = realTime = 0; timeScale = 1f; Frame = 0;
			Log.Clear(); Errors.Clear(); SceneBuilder = null; SceneNames = new List<string>(); SceneLoaded = null;
			LastUrl = null; keysDown.Clear(); KeysHeld.Clear(); keysHeldBefore.Clear(); Axes.Clear(); Touches.Clear();
			MousePosition = Vector3.zero; mouseDown = mouseUp = false; guiClicks.Clear(); guiClicksNow.Clear(); GuiTexts.Clear();
			ScreenWidth = 800; ScreenHeight = 480; Platform = RuntimePlatform.Android; Reachability = NetworkReachability.NotReachable;
			Random.rng = new System.Random(seed);
			PlayerPrefs.prefs.Clear();
			Application.levelName = ""; Application.levelIndex = 0;
			SelteMex.TenlogixAds.adsRemoved = false;
			TorlaRa.IAB_Events.Store.paid.Clear();
			GooglePlayCenterWrapper.best.Clear();
		}

		/// <summary>Runs the builder as a scene load does: objects it makes wake after it returns.</summary>
		public static void Build(Action builder)
		{
			bool outer = !building;
			building = true;
			try { builder(); }
			finally { if (outer) building = false; }
			if (!outer) return;
			foreach (GameObject go in toWake.ToList())
				if (go.transform.parent == null && go.inScene) Wake(go);
			toWake.Clear();
		}

		/// <summary>Takes an object (and its children) out of the scene, to be copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in Tree(go.transform)) { scene.Remove(t.gameObject); t.gameObject.inScene = false; }
			return go;
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void MouseButtonDown() { mouseDown = true; }
		public static void MouseButtonUp() { mouseUp = true; }
		/// <summary>Clicks the GUI button with this text; GUI.Button answers true in the next frame.</summary>
		public static void ClickGui(string text) { guiClicks.Add(text); }

		/// <summary>Taps the UI button on the named active object, when it is interactable.</summary>
		public static bool Tap(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			UnityEngine.UI.Button b = go == null ? null : go.GetComponent<UnityEngine.UI.Button>();
			if (b == null || !b.interactable) return false;
			try { b.onClick.Invoke(); }
			catch (Exception e) { Report(e); }
			return true;
		}

		/// <summary>Ends the application: OnApplicationQuit to every script.</summary>
		public static void Quit()
		{
			foreach (Component c in Components()) Send(c, "OnApplicationQuit");
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>One frame: scene load, Start, FixedUpdate, physics, agents, Update, coroutines, tweens,
		/// OnGUI, destroys; then time advances and this frame's input is cleared.</summary>
		public static void Step()
		{
			if (pendingLevel != null) LoadPending();
			foreach (Component c in Components())
				if (!c.started && IsLive(c)) { c.started = true; Send(c, "Start"); }
			foreach (Component c in Components()) if (IsLive(c) && c.started) Send(c, "FixedUpdate");
			Physics();
			foreach (NavMeshAgent a in Components().OfType<NavMeshAgent>()) if (IsLive(a)) a.Step(FrameTime * timeScale);
			foreach (Component c in Components()) if (IsLive(c) && c.started) Send(c, "Update");
			RunCoroutines();
			foreach (Func<bool> tween in tweens.ToList())
				if (!Guard(tween)) tweens.Remove(tween);
			guiClicksNow.Clear(); guiClicksNow.UnionWith(guiClicks); guiClicks.Clear();
			GuiTexts.Clear();
			foreach (Component c in Components()) if (IsLive(c)) Send(c, "OnGUI");
			guiClicksNow.Clear();
			foreach (GameObject go in pendingDestroy.ToList()) DestroyNow(go);
			pendingDestroy.Clear();
			time += FrameTime * timeScale;
			realTime += FrameTime;
			Frame++;
			keysDown.Clear(); mouseDown = mouseUp = false; keysHeldBefore.Clear(); keysHeldBefore.UnionWith(KeysHeld);
		}

		static bool Guard(Func<bool> f)
		{
			try { return f(); }
			catch (Exception e) { Report(e); return false; }
		}

		// ---- scene ----

		internal static void Register(GameObject go)
		{
			scene.Add(go);
			go.inScene = true;
			if (building) toWake.Add(go);
		}

		/// <summary>The objects in the scene, active or not.</summary>
		public static IEnumerable<GameObject> Objects { get { return SceneObjects(); } }

		internal static IEnumerable<GameObject> SceneObjects() { return scene.ToList().Where(g => !g.destroyed); }

		static IEnumerable<Component> Components()
		{
			return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).ToList();
		}

		static bool IsLive(Component c)
		{
			if (c.destroyed || !c.awoken || !c.owner.inScene || !c.owner.activeInHierarchy) return false;
			return !(c is Behaviour) || ((Behaviour)c).enabled;
		}

		internal static IEnumerable<Transform> Tree(Transform t)
		{
			yield return t;
			foreach (Transform c in t.children.ToList())
				foreach (Transform d in Tree(c)) yield return d;
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		static void LoadPending()
		{
			string name = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in SceneObjects().Where(g => g.transform.parent == null && !g.keptOnLoad).ToList())
				DestroyNow(go);
			Application.levelName = name;
			int index = SceneNames.IndexOf(name);
			Application.levelIndex = index < 0 ? 0 : index;
			if (SceneLoaded != null) SceneLoaded(name);
			if (SceneBuilder == null) Debug.Log("Scene \"" + name + "\" is not built by the host: it loads empty");
			else Build(() => SceneBuilder(name));
			foreach (Component c in Components()) if (IsLive(c)) Send(c, "OnLevelWasLoaded", Application.levelIndex);
		}

		static void DestroyNow(GameObject go)
		{
			foreach (Transform t in Tree(go.transform).ToList())
			{
				GameObject g = t.gameObject;
				foreach (Component c in g.components) { StopCoroutines(c); c.destroyed = true; }
				scene.Remove(g);
				g.inScene = false;
				g.destroyed = true;
			}
			if (go.transform.parent != null) go.transform.parent = null;
		}

		/// <summary>Wakes an object that has become active in the scene: Awake (once) and OnEnable,
		/// component by component, then its active children.</summary>
		internal static void Wake(GameObject go)
		{
			if (building) { toWake.Add(go); return; }
			if (!go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) WakeComponent(c);
			foreach (Transform child in go.transform.children.ToList())
				if (child.gameObject.activeSelf) Wake(child.gameObject);
		}

		internal static void WakeComponent(Component c)
		{
			if (c.destroyed || !c.owner.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
			if (!(c is Behaviour) || ((Behaviour)c).enabled) Send(c, "OnEnable");
		}

		internal static void Disable(GameObject go)
		{
			foreach (Transform t in Tree(go.transform).ToList())
				foreach (Component c in t.gameObject.components.ToList())
				{
					StopCoroutines(c);
					if (c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled)) Send(c, "OnDisable");
				}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script by name, as Unity does; an IEnumerator result runs as a coroutine.
		/// With one argument a method without parameters also answers.</summary>
		internal static void Send(Component c, string message, params object[] args)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), message, args.Length);
			if (m == null && args.Length == 1) { m = FindMethod(c.GetType(), message, 0); args = null; }
			if (m == null) return;
			try
			{
				object result = m.Invoke(c, args);
				if (result is IEnumerator) StartCoroutine((MonoBehaviour)c, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, resumeAt = time };
			if (routine == null || !owner.owner.activeInHierarchy) return co;
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { co.done = true; coroutines.Remove(co); return; }
			WaitForSeconds w = co.routine.Current as WaitForSeconds;
			// A wait ends in the first frame at or after its time; at least one frame always passes.
			co.resumeAt = w != null ? time + w.seconds - 1e-6 : double.NegativeInfinity;
			co.waitFrame = Frame;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.waitFrame == Frame) continue;
				if (time >= co.resumeAt) Advance(co);
			}
		}

		internal static void StopCoroutines(Component c)
		{
			foreach (Coroutine co in coroutines.Where(x => x.owner == c).ToList()) { co.done = true; coroutines.Remove(co); }
		}

		// ---- physics ----

		static void Physics()
		{
			List<Collider> live = Components().OfType<Collider>().Where(c => c.enabled && c.awoken).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					if (a.owner == b.owner) continue;
					if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						now.Add((a, b));
				}
			foreach (var pair in now)
			{
				Collider a = pair.Item1, b = pair.Item2;
				if (!a.owner.activeInHierarchy || !b.owner.activeInHierarchy) continue;
				bool trigger = a.isTrigger || b.isTrigger;
				bool entered = !overlaps.Contains(pair) && !overlaps.Contains((b, a));
				if (trigger)
				{
					string msg = entered ? "OnTriggerEnter" : "OnTriggerStay";
					a.gameObject.SendMessage(msg, b);
					if (b.owner.activeInHierarchy) b.gameObject.SendMessage(msg, a);
				}
				else if (entered)
				{
					a.gameObject.SendMessage("OnCollisionEnter", new Collision());
					b.gameObject.SendMessage("OnCollisionEnter", new Collision());
				}
			}
			overlaps.Clear();
			overlaps.UnionWith(now);
		}
	}
}
