/*
 * Drives the two joystick controllers, three path movers and a scene switcher with simulated
 * input: touches in Engine.Touches, a mouse position and button, keys held in Engine.KeysHeld, and
 * GUI clicks. Each test builds its scene inline through Load and a builder lambda, keeping the
 * created objects in fields or captured locals. It then advances time and reads back positions,
 * angles, animation clips and GUI text. Touches stay in the list between steps, so a test
 * replaces, removes or clears entries to model fingers landing, moving and lifting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JoystickTests : GameTest
{
	/// <summary>
	/// Filled by Stick, so each call to Stick repoints both fields at the new scene's objects.
	/// </summary>
	Transform player, knob;

	static Touch Finger(float x, float y, int id = 0, TouchPhase phase = TouchPhase.Moved)
	{
		// Phase defaults to Moved, so a finger already in the list behaves as one still touching.
		return new Touch { position = new Vector2(x, y), fingerId = id, phase = phase };
	}

	/// <summary>A knob at (0.1, 0.15) of the screen, 160 px wide, and the player it drives.</summary>
	T Stick<T>() where T : MonoBehaviour
	{
		T stick = null;
		Load("Joystick", () =>
		{
			// The camera's AudioScript and the Dog_woof source are what the jump sound plays
			// through.
			Scenes.Obj("HudCamera").AddComponent<AudioScript>();
			Scenes.Obj("Dog_woof", null, typeof(AudioSource));
			player = Scenes.Obj("Horse", null, typeof(CharacterController), typeof(Animation)).transform;
			GameObject go = Scenes.Obj("Knob", null, typeof(GUITexture));
			// The inset is centred on the knob's position, -80 to +80 pixels on each axis.
			go.GetComponent<GUITexture>().pixelInset = new Rect(-80, -80, 160, 160);
			go.transform.position = new Vector3(0.1f, 0.15f, 0);
			knob = go.transform;
			stick = go.AddComponent<T>();
			// Set by reflection because T is only known as a MonoBehaviour, so every stick type
			// used must declare a public field named player. If it does not, GetField gives null
			// and SetValue throws.
			typeof(T).GetField("player").SetValue(stick, player);
		});
		return stick;
	}

	string Clip { get { return player.GetComponent<Animation>().playing; } }

	[Fact]
	public void TouchGrabsTheKnobDragsThePlayerAndReleaseIdles()
	{
		PlayerJoyStick stick = Stick<PlayerJoyStick>();
		Engine.Touches.Add(Finger(130, 72));
		Engine.Step();
		Assert.True(stick.isJoyStickTouched && StaticVariables.isTouchPressed);
		// The knob sits at 0.15, the 0.1 centre plus the 0.05 cap that JoystickKnobRules measures.
		Assert.Equal(0.15f, knob.position.x, 4);
		Assert.Equal("walk", Clip);
		Engine.Run(0.5f);
		Assert.Equal(26 * 1.5f, player.eulerAngles.y, 1);
		Assert.True(player.position.x > 0.2f);
		Engine.Touches.Clear();
		Engine.Step();
		Assert.False(stick.isJoyStickTouched);
		// Releasing returns the knob to its 0.1 centre.
		Assert.Equal(0.1f, knob.position.x, 4);
		Assert.Equal("idle", Clip);

		stick.isJumping_call_anim();
		Engine.Step();
		Assert.Equal("Jump", Clip);
		Assert.True(GameObject.Find("Dog_woof").GetComponent<AudioSource>().isPlaying);
		Engine.Run(0.1f);
		// The jump reaches height 1 after 0.1 s and is back to idle 1 s later.
		Assert.Equal(1f, player.position.y, 3);
		Engine.Run(1f);
		Assert.Equal("idle", Clip);
		stick.isAttacking_call_anim();
		Engine.Step();
		Assert.Equal("attack", Clip);
		Engine.Run(1f);
		Assert.Equal("idle", Clip);
	}

	[Fact]
	public void JoystickKnobRules()
	{
		// The knob never passes maxJoyDelta; steering only in the left quarter of the screen.
		PlayerJoyStick stick = Stick<PlayerJoyStick>();
		Engine.Touches.Add(Finger(130, 72));
		Engine.Step();
		Engine.Touches[0] = Finger(195, 72);
		Engine.Step();
		// A touch at x = 195 still leaves the knob exactly 0.05 from centre, so the offset is
		// clamped rather than followed.
		Assert.Equal(0.05f, Vector3.Distance(knob.position, new Vector3(0.1f, 0.15f, 0)), 4);
		Engine.Touches[0] = Finger(205, 72);
		Engine.Step();
		Assert.False(stick.isJoyStickTouched);
		Assert.Equal(0.1f, knob.position.x, 4);

		// The grabbing finger steers while another rests on the right; when that one lifts, the knob lets go and is grabbed again.
		Engine.Touches[0] = Finger(600, 300);
		Engine.Touches.Add(Finger(130, 72, 1));
		Engine.Step();
		Assert.True(stick.isJoyStickTouched);
		Assert.Equal(0.15f, knob.position.x, 4);
		// Removing entry 0 moves the grabbing finger to index 0. The knob lets go on this frame
		// and grabs again on the next, which is why two steps are checked.
		Engine.Touches.RemoveAt(0);
		Engine.Step();
		Assert.False(stick.isJoyStickTouched);
		Engine.Step();
		Assert.True(stick.isJoyStickTouched);

		// Only the grabbing finger releases the mouse stick's knob.
		PlayerJoyStickMouse mouse = Stick<PlayerJoyStickMouse>();
		// Stick reloaded the scene, so player and knob now belong to the mouse stick.
		Engine.Touches.Clear();
		Engine.Touches.Add(Finger(300, 300, 1)); Engine.Touches.Add(Finger(130, 72, 2));
		Engine.Step();
		Engine.Touches[0] = Finger(300, 300, 1, TouchPhase.Ended);
		// An Ended phase on finger 1, which did not grab, leaves the knob held. Only finger 2
		// ending releases it.
		Engine.Step();
		Assert.True(mouse.isJoyStickTouched);
		Engine.Touches.RemoveAt(0);
		Engine.Touches[0] = Finger(130, 72, 2, TouchPhase.Ended);
		Engine.Step();
		Assert.False(mouse.isJoyStickTouched);
		Assert.Equal("idle", Clip);
	}

	[Fact]
	public void MouseGrabsTheKnobSpaceJumpsDAttacks()
	{
		// The editor platform sends the mouse stick through its mouse path instead of touches.
		Engine.Platform = RuntimePlatform.WindowsEditor;
		PlayerJoyStickMouse stick = Stick<PlayerJoyStickMouse>();
		Engine.MousePosition = new Vector3(130, 72, 0);
		Engine.MouseButtonDown();
		Engine.Step();
		Assert.True(stick.isJoyStickTouched);
		Assert.Equal("walk", Clip);
		Assert.Equal(0.15f, knob.position.x, 4);
		Engine.Run(1f);
		// 51 × 0.05 × 1.5 × 10 = 38.25 degrees of yaw after one second of holding.
		Assert.Equal(51 * 0.05f * 1.5f * 10, player.eulerAngles.y, 0.001);
		Engine.MouseButtonUp();
		Engine.Step();
		Assert.False(stick.isJoyStickTouched);
		Assert.Equal("idle", Clip);

		Engine.KeysHeld.Add("space");
		Engine.Step();
		Assert.Equal("Jump", Clip);
		Engine.Run(0.7f); // a held key jumps once
		Engine.KeysHeld.Clear();
		// 0.7 s after the jump began the player is at 0.67, below the 1.0 that the touch test
		// shows at 0.1 s.
		Assert.Equal(0.67f, player.position.y, 3);
		Engine.Run(1f);
		Engine.KeysHeld.Add("d");
		Engine.Step();
		Engine.KeysHeld.Clear();
		Assert.Equal("attack", Clip);
		Engine.Run(1f);
		Assert.Equal("idle", Clip);
	}

	/// <summary>
	/// The path runs 10 units along x and then 10 along z, with a right-angle turn at (10, 0, 10)'s
	/// neighbour (10, 0, 0).
	/// </summary>
	static readonly Vector3[] Path = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10) };

	[Fact]
	public void ArrowKeysMoveAlongThePathLookingAhead()
	{
		GameObject walker = null;
		Load("Path", () =>
		{
			walker = Scenes.Obj("Walker", null, typeof(Animator));
			SWS.minimalMove move = walker.AddComponent<SWS.minimalMove>();
			move.waypoints = Path; move.orientToPath = SWS.minimalMove.OrientToPathType.to3D;
			walker.AddComponent<PathInputDemo>();
		});
		Engine.Run(1f);
		Assert.Equal(Vector3.zero, walker.transform.position);
		Engine.KeysHeld.Add("right");
		Engine.Run(1f);
		// Holding right moves 2 units per second, facing +x (90 degrees). After 7 s that is 14
		// units, so the walker has passed the corner at x = 10 and faces +z (0 degrees).
		Assert.Equal(2f, walker.transform.position.x, 3);
		Assert.Equal(90f, walker.transform.eulerAngles.y, 1);
		Assert.Equal(5f, walker.GetComponent<Animator>().GetFloat("Speed"));
		Engine.Run(6f);
		Assert.Equal(10f, walker.transform.position.x, 3);
		Assert.Equal(0f, walker.transform.eulerAngles.y, 1);
		Engine.KeysHeld.Clear();
		Engine.KeysHeld.Add("left");
		Engine.Run(10f);
		// 10 s of left at the same speed covers 20 units, more than the 14 walked, so the walker
		// stops at the start and its Speed drops to 0.
		Assert.Equal(Vector3.zero, walker.transform.position);
		Assert.Equal(0f, walker.GetComponent<Animator>().GetFloat("Speed"));
	}

	[Fact]
	public void UpArrowStartsThePausedMoveAndHidesTheInfo()
	{
		GameObject mover = null;
		Load("Path", () =>
		{
			mover = Scenes.Obj("Mover");
			mover.AddComponent<SWS.splineMove>().waypoints = Path;
			mover.AddComponent<CameraInputDemo>();
		});
		Engine.Run(1f);
		Assert.Contains("Welcome to this customized input example", Engine.GuiTexts);
		Assert.Equal(Vector3.zero, mover.transform.position);
		Key(KeyCode.UpArrow);
		// The mover waits until UpArrow. One second later it is 5.1 units along x with the welcome
		// text gone, and 4 s after that it is at the end of the path.
		Engine.Run(1f);
		Assert.Empty(Engine.GuiTexts);
		Assert.Equal(5.1f, mover.transform.position.x, 1);
		Engine.Run(4f);
		Assert.Equal(Path[2], mover.transform.position);
	}

	[Fact]
	public void PathEventsPrintTurnDetourAndShowATarget()
	{
		GameObject guide = null, target = null, flag = null;
		Load("Path", () =>
		{
			guide = Scenes.Obj("Guide", null, typeof(NavMeshAgent), typeof(MessageReceiver));
			guide.AddComponent<SWS.navMove>().waypoints = Path.Skip(1).ToArray();
			target = Scenes.Obj("Detour");
			target.transform.position = new Vector3(0, 0, -8);
			flag = Scenes.Hidden("Flag");
		});
		NavMeshAgent agent = guide.GetComponent<NavMeshAgent>();
		guide.transform.eulerAngles = new Vector3(10, 0, 0);
		guide.SendMessage("PrintText", "waypoint reached");
		// RotateSprite changes only the y angle, so the x tilt of 10 set above survives.
		guide.SendMessage("RotateSprite", 45f);
		guide.SendMessage("MyMethod");
		Assert.True(Logged("waypoint reached"));
		Assert.Equal((10f, 45f), (guide.transform.eulerAngles.x, guide.transform.eulerAngles.y));
		Engine.Run(1f);
		// The detour raises the agent speed to 4. The guide sits on the target from 3 s to 6 s,
		// then returns to Path[1] at speed 1.5 by 7 s.
		guide.SendMessage("SetDestination", target);
		Assert.Equal(4f, agent.speed);
		Engine.Run(3f);
		Assert.True(Vector3.Distance(target.transform.position, guide.transform.position) < 1e-4f);
		Engine.Run(3f);
		Assert.True(Vector3.Distance(target.transform.position, guide.transform.position) < 1e-4f);
		Engine.Run(1f);
		Assert.Equal(1.5f, agent.speed);
		Assert.Equal(Path[1], agent.destination);
		// The flag stays active between 5.9 and 6.1 s after the call.
		guide.SendMessage("ActivateForTime", flag);
		Assert.True(flag.activeSelf);
		Engine.Run(5.9f);
		Assert.True(flag.activeSelf);
		Engine.Run(0.2f);
		Assert.False(flag.activeSelf);
	}

	[Fact]
	public void SceneButtonsWrapAroundKeepOneInstanceAndShowTheFloor()
	{
		Engine.SceneNames = Enumerable.Range(1, 8).Select(i => "Showcase" + i).ToList();
		// Each of the eight scenes gets a GUI object and a Tile hidden under Floor_Tile, so the
		// check that Tile is shown proves the GUI turns the floor on.
		Engine.SceneBuilder = name =>
		{
			Scenes.Obj("SceneGUI").AddComponent<ShowcaseGUI>();
			Scenes.Hidden("Tile", Scenes.Obj("Floor_Tile"));
		};
		Application.LoadLevel(0);
		Engine.Step();
		Engine.Step();
		Assert.Contains("Scene:\n1 / 8", Engine.GuiTexts);
		// Each pair is a button and the level index expected after it. "<" from 0 wraps to 7 and
		// ">" from 7 wraps to 0, and after every switch exactly one ShowcaseGUI exists.
		foreach (var (button, index) in new[] { ("<", 7), (">", 0), (">", 1), ("<", 0) })
		{
			Engine.ClickGui(button);
			Engine.Run(0.06f);
			Assert.Equal(index, Application.loadedLevel);
			Assert.Equal(1, Engine.Objects.Count(g => g.GetComponent<ShowcaseGUI>() != null));
			Assert.True(Shown("Tile"));
		}
		Assert.Contains("Scene:\n1 / 8", Engine.GuiTexts);
	}
}
