/*
 * Drives the patrolling guards, the wandering audience, the cashier, the alarm watcher, the gate,
 * the guide arrow, spinning props, the map marker, the audio player, the animator easing, the
 * screen helpers and the round reset through the GamePlay scene. Each test builds its objects
 * inside Load, then steps the engine frame by frame with Engine.Step, Engine.Run or Put, and
 * checks positions, flags, animator parameters or sounds. Private fields are read through Field,
 * and float tuples are compared through Tolerance. Several tests depend on globals such as
 * Constants and StaticVariables being set before Load or before a step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class NpcTests : GameTest
{
	/// <summary>
	/// Reads an instance field, public or not, by reflection, so the tests can check private state
	/// such as a gate's flags or the audio sources.
	/// </summary>
	static T Field<T>(object o, string name)
	{
		return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
	}

	/// <summary>
	/// Creates a tagged Player with a CharacterController on the x axis; the tests place it at x
	/// -20 so that no NPC is touched until Put moves it.
	/// </summary>
	static GameObject Player(float x)
	{
		GameObject player = Scenes.Obj("Player", null, typeof(CharacterController));
		player.tag = "Player";
		player.transform.position = new Vector3(x, 0, 0);
		return player;
	}

	/// <summary>
	/// Three fresh waypoint transforms at (10,0,0), (10,0,10) and (0,0,10); each call makes new
	/// objects, so every walker owns its own set.
	/// </summary>
	static Transform[] Waypoints() { return new[] { new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) }.Select(p => { Transform t = Scenes.Obj("Waypoint").transform; t.position = p; return t; }).ToArray(); }

	/// <summary>A guard who patrols until it turns into an EnemyAI.</summary>
	static EnemyAI Guard(GameObject parent, Vector3 at)
	{
		EnemyAI enemy = Scenes.Enemy(parent, at);
		// The EnemyAI starts disabled, so only meriAi moves the guard; the tests expect meriAi to
		// enable the EnemyAI and disable itself when touched or alarmed.
		enemy.enabled = false;
		enemy.gameObject.AddComponent<meriAi>().Positions = Waypoints();
		return enemy;
	}

	/// <summary>The waypoints an agent is sent to, in order, over some seconds.</summary>
	static List<Vector3> Route(NavMeshAgent agent, float seconds)
	{
		// Starts with the destination held before the first step and adds one only when it
		// changes, so the list is the sequence of distinct targets; the loop runs seconds /
		// Engine.FrameTime steps.
		var route = new List<Vector3> { agent.destination };
		for (int i = 0; i < seconds / Engine.FrameTime; i++)
		{
			Engine.Step();
			if (!route.Last().Equals(agent.destination)) route.Add(agent.destination);
		}
		return route;
	}

	/// <summary>
	/// The first waypoint appears again at the end, which shows that a walker wraps from the last
	/// waypoint back to the first.
	/// </summary>
	static readonly Vector3[] Loop = { new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10), new Vector3(10, 0, 0) };

	[Fact]
	public void PatrolLoopsUntilTheTouchOrTheAlarm()
	{
		EnemyAI guard = null, other = null;
		Load("GamePlay", () => { Player(-20); GameObject guards = Scenes.Obj("Guards"); guard = Guard(guards, Vector3.zero); other = Guard(guards, new Vector3(0, 0, 40)); });
		Assert.True(guard.GetComponent<Animator>().GetBool("isWalk"));
		// Twenty seconds is long enough for a full lap; only the first four distinct destinations
		// are compared against Loop.
		Assert.Equal(Loop, Route(guard.GetComponent<NavMeshAgent>(), 20f).Take(4));
		Put(GameObject.Find("Player"), guard.transform.position);
		// Touching the guard hands control to the EnemyAI, while the other guard, 40 units away,
		// stays a patroller.
		Assert.True(guard.enabled && !guard.GetComponent<meriAi>().enabled);
		Assert.False(other.enabled);
		// The alarm reaches the second guard only as a message broadcast down from the shared
		// Guards parent.
		GameObject.Find("Guards").BroadcastMessage("AlarmOn");
		Assert.True(other.enabled && !other.GetComponent<meriAi>().enabled);
	}

	static void Put(GameObject go, Vector3 at) { go.transform.position = at; Engine.Step(); }

	[Fact]
	public void AudienceLoopsAndNeverTurns()
	{
		meriaudience walker = null;
		Load("GamePlay", () => { Player(-20); walker = Scenes.Obj("Walker", null, typeof(NavMeshAgent), typeof(Animator), typeof(Collider)).AddComponent<meriaudience>(); walker.Positions = Waypoints(); });
		Assert.Equal(Loop, Route(walker.GetComponent<NavMeshAgent>(), 10f).Take(4));
		Put(GameObject.Find("Player"), walker.transform.position);
		// Unlike meriAi, meriaudience stays enabled after being touched.
		Assert.True(walker.enabled);
	}

	[Fact]
	public void PatrolAndAudienceWithoutWaypointsStandIdle()
	{
		EnemyAI guard = null;
		meriaudience walker = null;
		Load("GamePlay", () =>
		{
			Player(-20);
			guard = Guard(Scenes.Obj("Guards"), Vector3.zero);
			// An empty waypoint array must leave both walkers idle without errors, and the guard
			// must still turn hostile when touched.
			guard.GetComponent<meriAi>().Positions = new Transform[0];
			walker = Scenes.Obj("Walker", null, typeof(NavMeshAgent), typeof(Animator), typeof(Collider)).AddComponent<meriaudience>();
			walker.Positions = new Transform[0];
		});
		Engine.Run(1f);
		Assert.False(guard.GetComponent<Animator>().GetBool("isWalk") || walker.GetComponent<Animator>().GetBool("isWalk"));
		Put(GameObject.Find("Player"), guard.transform.position);
		Assert.True(guard.enabled);
	}

	[Fact]
	public void CashierTurnsHostileNearOrOnTouch()
	{
		EnemyAI cashier = null;
		// The player starts 6 units from the cashier and the test expects no change; at 4.9 units
		// the cashier turns, so the trigger distance lies between those two values.
		Load("GamePlay", () => { Player(6); cashier = Scenes.Enemy(null, Vector3.zero); cashier.enabled = false; cashier.gameObject.AddComponent<level3cashier>(); });
		Engine.Step();
		Assert.False(cashier.enabled);
		Put(GameObject.Find("Player"), new Vector3(4.9f, 0, 0));
		Assert.True(cashier.enabled && !cashier.GetComponent<level3cashier>().enabled);
	}

	[Fact]
	public void RunningTooLongSoundsTheAlarmOnce()
	{
		EnemyAI guard = null;
		Load("GamePlay", () =>
		{
			Player(-20);
			Scenes.Obj("Alarm", null, typeof(AudioSource));
			guard = Guard(Scenes.Obj("Guards"), Vector3.zero);
			// alarmon watches the Guards object through dushman; the alarm source is found by its
			// name, Alarm.
			Scenes.Obj("AlarmWatch").AddComponent<alarmon>().dushman = GameObject.Find("Guards");
		});
		AudioSource alarm = GameObject.Find("Alarm").GetComponent<AudioSource>();
		// With the vertical axis held at -0.95, the alarm must still be silent at 5.98 s and
		// playing by 6.02 s, and the guard must be alerted as well.
		Engine.Axes["Vertical"] = -0.95f;
		Engine.Run(5.98f);
		Assert.False(alarm.isPlaying);
		Engine.Run(0.04f);
		Assert.True(alarm.isPlaying && guard.enabled);
		alarm.Stop();
		// After the alarm is stopped by hand, ten more seconds of the same input must not start it
		// again.
		Engine.Run(10f);
		Assert.False(alarm.isPlaying);
	}

	[Fact]
	public void GateOpensOnTheFirstCollisionAndCountsAsClosing5sLater()
	{
		GateOpenClose gate = null;
		Load("GamePlay", () => { Player(5); gate = Scenes.Obj("Gate", null, typeof(Collider)).AddComponent<GateOpenClose>(); });
		// The gate at the origin starts shut with the player at x 5; the player's first contact at
		// x 0.5 opens it.
		Assert.False(Field<bool>(gate, "isOpenDoor"));
		Put(GameObject.Find("Player"), new Vector3(0.5f, 0, 0));
		Assert.True(Field<bool>(gate, "isOpenDoor"));
		// isCloseDoor stays false at 4.9 s after opening and is true by 5.1 s.
		Engine.Run(4.9f);
		Assert.False(Field<bool>(gate, "isCloseDoor"));
		Engine.Run(0.2f);
		Assert.True(Field<bool>(gate, "isCloseDoor"));
	}

	[Fact]
	public void ArrowIsGreenNearRedFarAndMovesToTheNextTarget()
	{
		ColorChanger guide = null;
		Load("GamePlay", () =>
		{
			guide = Scenes.Obj("Guide").AddComponent<ColorChanger>();
			guide.arrow = Scenes.Obj("GuideArrow", null, typeof(Renderer));
			guide.Target = Waypoints();
			// The first target is 10 units from the origin and the second is moved to 204 units,
			// so the two targets test the near colour and the far colour.
			guide.Target[1].position = new Vector3(0, 0, 204);
		});
		Color c = guide.arrow.GetComponent<Renderer>().material.color;
		// Near colour: red 10/255, green 245/255, alpha 0.5.
		Assert.Equal((10f / 255, 245f / 255, 0.5f), (c.r, c.g, c.a), new Tolerance());
		guide.Change_Dest();
		Engine.Step();
		c = guide.arrow.GetComponent<Renderer>().material.color;
		// After Change_Dest and one frame, the arrow points to the far target and turns red, at
		// 0.8 red and 0.2 green.
		Assert.Equal((0.8f, 0.2f), (c.r, c.g), new Tolerance());
	}

	/// <summary>
	/// Compares float tuples within 1e-3 per item. GetHashCode returns 0 for every tuple, so only
	/// Equals decides equality.
	/// </summary>
	class Tolerance : IEqualityComparer<(float, float, float)>, IEqualityComparer<(float, float)>
	{
		static bool Near(float a, float b) { return System.Math.Abs(a - b) < 1e-3f; }
		public bool Equals((float, float, float) a, (float, float, float) b) { return Near(a.Item1, b.Item1) && Near(a.Item2, b.Item2) && Near(a.Item3, b.Item3); }
		public bool Equals((float, float) a, (float, float) b) { return Near(a.Item1, b.Item1) && Near(a.Item2, b.Item2); }
		public int GetHashCode((float, float, float) a) { return 0; }
		public int GetHashCode((float, float) a) { return 0; }
	}

	[Fact]
	public void ArrowConeSpinnerRotationHelperAndMapMarkerMove()
	{
		// Police_Mode is set before Load, so the components read it when they start.
		Constants.Police_Mode = true;
		Transform marker = null;
		Load("GamePlay", () =>
		{
			arrow pointer = Scenes.Obj("Pointer").AddComponent<arrow>();
			pointer.target = Scenes.Obj("PointerTarget").transform;
			pointer.target.position = new Vector3(5, 0, 0);
			Scenes.Obj("Cone").AddComponent<conerotation>();
			Scenes.Obj("Spinner").AddComponent<RotatingAnimation>().speed = 100;
			RotationHelper helper = Scenes.Obj("Helper").AddComponent<RotationHelper>();
			helper.duration = 1; helper.rotation = 90;
			marker = Scenes.Obj("Marker").AddComponent<FollowPlayer>().transform;
		});
		// The target lies on +x, so the pointer's yaw is 90 degrees.
		Assert.Equal(90f, GameObject.Find("Pointer").transform.eulerAngles.y, 2);
		var cone = new List<float>();
		// Over 200 frames the cone's yaw swings between 33 and 80 degrees; it falls between frames
		// 119 and 120 and rises between frames 194 and 195.
		for (int i = 0; i < 200; i++) { Engine.Step(); cone.Add(GameObject.Find("Cone").transform.eulerAngles.y); }
		Assert.Equal((33f, 80f), (cone.Min(), cone.Max()), new Tolerance());
		Assert.True(cone[120] < cone[119] && cone[195] > cone[194]);
		// 201 frames of 0.02 s at speed 100 give 402 degrees, which is 42 after mod 360.
		Assert.Equal(201 * 0.02f * 100 % 360, GameObject.Find("Spinner").transform.eulerAngles.y, 1);
		// 201 × 0.02 = 4.02 s at 90 degrees per second gives 361.8, which is 1.8 about x.
		Assert.Equal(4.02f * 90 % 360, GameObject.Find("Helper").transform.eulerAngles.x, 1);
		Assert.Equal(0f, marker.localPosition.y);
		// The marker stays at height 0 until play starts, jumps to 70 in the first frame, reaches
		// 80 by 0.2 s and stays there.
		Constants.Level_Playing_State = true;
		Engine.Step();
		Assert.Equal(70f, marker.localPosition.y);
		Engine.Run(0.2f);
		Assert.Equal(80f, marker.localPosition.y);
		Engine.Run(2f);
		Assert.Equal(80f, marker.localPosition.y);
	}

	[Fact]
	public void OneSourcePerClipWithSkippingRestartingAndSilence()
	{
		AudioScript audio = null;
		Load("GamePlay", () =>
		{
			audio = Scenes.Obj("HudCamera").AddComponent<AudioScript>();
			// Gives each public AudioClip field a 1 s clip named after the field, so
			// music.clip.name can be checked against "bgMusic".
			foreach (FieldInfo f in typeof(AudioScript).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
				f.SetValue(audio, new AudioClip { name = f.Name, length = 1f });
		});
		AudioSource music = Field<AudioSource>(audio, "bgMusicAudioSource"), attack = Field<AudioSource>(audio, "tigerAttackSource");
		AudioSource eating = Field<AudioSource>(audio, "eatingSource"), run = Field<AudioSource>(audio, "runSource");
		Assert.True(music.loop && music.clip.name == "bgMusic" && music.volume == 0.5f);
		audio.playMusic(-1);
		audio.playMusic(0);
		audio.playMusic(2);
		// Each clip lasts 1 s, so at 1.2 s a clip still plays only if the repeat call at 0.6 s
		// restarted it. The attack sound must have ended, while the eating sound and the looping
		// music must still play.
		Engine.Run(0.6f);
		audio.playMusic(0);
		audio.playMusic(2);
		Engine.Run(0.6f);
		Assert.False(attack.isPlaying);
		Assert.True(eating.isPlaying && music.isPlaying);
		// Code -2 stops the music; codes 7 and 9 then leave the crash source playing.
		audio.playMusic(-2);
		Assert.False(music.isPlaying);
		audio.playMusic(7);
		audio.playMusic(9);
		Assert.True(Field<AudioSource>(audio, "crashSource").isPlaying);
		audio.playButtonClickSound();
		Assert.True(Field<AudioSource>(audio, "buttonClickSource").isPlaying);

		// With sounds disabled, the same codes that played earlier start nothing, and
		// stopWalkingSound still stops the run source.
		StaticVariables.soundsEnabled = false;
		audio.playMusic(-1);
		audio.playMusic(0);
		Assert.False(music.isPlaying || attack.isPlaying);
		audio.stopWalkingSound();
		Assert.False(run.isPlaying);
	}

	[Fact]
	public void AnimatorSetupEasesSpeedAndTurnRate()
	{
		HashIDs hash = null;
		Load("GamePlay", () => hash = Scenes.Obj("Hashes").AddComponent<HashIDs>());
		Animator anim = Scenes.Obj("Model", null, typeof(Animator)).GetComponent<Animator>();
		Assert.Equal(Animator.StringToHash("Speed"), hash.speedFloat);
		AnimatorSetup setup = new AnimatorSetup(anim, hash);
		// A single call moves Speed from 0 to 0.2 toward the target of 1; after 500 more calls,
		// Speed settles at 1 and AngularSpeed at 0.5.
		setup.Setup(1f, 0.3f);
		Assert.Equal(0.2f, anim.GetFloat(hash.speedFloat), 4);
		for (int i = 0; i < 500; i++) setup.Setup(1f, 0.3f);
		Assert.Equal(1f, anim.GetFloat("Speed"), 3);
		Assert.Equal(0.5f, anim.GetFloat("AngularSpeed"), 3);
	}

	[Fact]
	public void ScreenHelpers()
	{
		Engine.ScreenWidth = 1600; Engine.ScreenHeight = 800;
		// At 1600×800, x input 400 maps to 800 (a factor of 2) and y input 240 maps to 400 (a
		// factor of 5/3).
		Assert.Equal((800f, 400f), (Utils.getX(400), Utils.getY(240)));
		Assert.Equal((800f, 400f), (Utils.percX(400), Utils.percY(240)));
		// 12 is 10 × 1.2, and 1.2 is 2 divided by 5/3.
		Assert.Equal(12f, Utils.getVector3(new Vector3(10, 5, 1)).x, 3);
		Transform t = Scenes.Obj("Sprite").transform;
		t.localScale = new Vector3(3, 2, 1); t.localPosition = new Vector3(6, 1, 0);
		Assert.Equal((4f, 6f, 8f), (Utils.getMultiObjectX(t), Utils.getMultiObjectY(t), Utils.getMultiObjPosX(6)), new Tolerance());
		// The test expects scale.x to go from 3 to 4 and position.x from 6 to 8, while scale.y
		// stays at 2.
		Utils.makeMultiresObject(t);
		Assert.Equal((4f, 8f, 2f), (t.localScale.x, t.localPosition.x, t.localScale.y), new Tolerance());
		Engine.PressKey(KeyCode.Escape);
		// The back key counts as pressed only during the frame of the press.
		Assert.True(new Utils().isBackKeyPressed());
		Engine.Step();
		Assert.False(new Utils().isBackKeyPressed());
		// Offline by default; carrier data counts as connected.
		Assert.False(Utils.isInternetConnected());
		Engine.Reachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Assert.True(Utils.isInternetConnected());
	}

	[Fact]
	public void RoundResetRestoresHealthTimerAndFlagsButNotScore()
	{
		StaticVariables.mHealth = 3; StaticVariables.timeFloat = 1; StaticVariables.NoofAnimalsDied = 4;
		StaticVariables.game_Pause = StaticVariables.TigerAttack = StaticVariables.isDeathAppear = StaticVariables.CrocodileHealth = true;
		StaticVariables.score = 9;
		// Health returns to 100, the timer to 60 and the death count to 0, and every flag is
		// cleared, but the score of 9 must be kept.
		StaticVariables.resetValues();
		Assert.Equal((100f, 60f, 0), (StaticVariables.mHealth, StaticVariables.timeFloat, StaticVariables.NoofAnimalsDied));
		Assert.False(StaticVariables.game_Pause || StaticVariables.TigerAttack || StaticVariables.isDeathAppear || StaticVariables.CrocodileHealth);
		Assert.Equal(9, StaticVariables.score);
	}
}
