/*
 * Checks player movement, combat, damage and death, targets and level outcomes, enemies, the ally,
 * the spawners, pickups, crouching, the bomb and the door in the GamePlay scene. Level builds the
 * HUD, a level root with a PlayerController and, by default, a distant target1; test-specific
 * objects are added through a callback inside Load. Tests move things with Put, press buttons with
 * Tap, hold axes through Engine.Axes and advance time with Engine.Run. They read outcomes from
 * Constants (playing, failed and completed states, enemy counts, current weapon and level) and
 * from Time.timeScale. Hero swaps in a PlayerController1 for the tests of that controller.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : GameTest
{
	/// <summary>
	/// Set by Level on every call; Anim and the tests read it after Level returns.
	/// </summary>
	PlayerController player;

	/// <summary>A level in the GamePlay scene: the HUD, the player at the origin, a far target unless the test
	/// places its own (with neither targets nor enemies a level is won at once), and what the test adds, in play.</summary>
	GameObject Level(Action<GameObject> build = null, bool playing = true, bool target = true)
	{
		GameObject level = null;
		GamePlay_Script hud = null;
		Load("GamePlay", () =>
		{
			hud = Scenes.GamePlay();
			GameObject.Find("LevelLoader").SetActive(false);
			level = Scenes.Obj("Level");
			player = Scenes.Player(level);
			// Placed 500 units away so the level is neither won nor reached during the test.
			if (target) Trigger("target1", level, 0, 500).tag = "target1";
			if (build != null) build(level);
		});
		hud.gameObject.SetActive(false); // skips the HUD's loading flow: play starts at once
		hud.gameObject.SetActive(true);
		hud.hide_and_show_all_game_play_buttons(true);
		// The playing flag is set after the HUD restarts and before the first frame; tests that
		// pass playing: false can still fight, but the enemies and the level logic wait until the
		// test sets the flag itself.
		Constants.Level_Playing_State = playing;
		Engine.Step();
		return level;
	}

	static GameObject Trigger(string name, GameObject parent, float x, float z)
	{
		// A trigger collider placed on the ground at (x, 0, z); pickups, hazards, targets and
		// blasts are all built this way.
		GameObject go = Scenes.Obj(name, parent, typeof(Collider));
		go.GetComponent<Collider>().isTrigger = true;
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>
	/// Moves the component's object and steps one frame, so triggers and distance checks see the
	/// new position.
	/// </summary>
	static void Put(Component c, float x, float z = 0) { c.transform.position = new Vector3(x, 0, z); Engine.Step(); }
	/// <summary>
	/// Enemy health as the z scale of its first live bar; resetEnemy restores it to 1.5.
	/// </summary>
	static float Bar(EnemyAI e) { return e.livebars[0].localScale.z; }
	static EnemyAI Enemy(string name = "Enemy") { return GameObject.Find(name).GetComponent<EnemyAI>(); }
	Animator Anim { get { return player.GetComponent<Animator>(); } }

	[Fact]
	public void StickMovesRelativeToCameraAndRunDoublesSpeed()
	{
		Level();
		// Holding full forward for 1 s moves the player 10 units along +z, facing yaw 0, with
		// Speed at 0.95.
		Engine.Axes["Vertical"] = 1;
		Engine.Run(1f);
		Assert.Equal(0f, player.transform.position.x);
		Assert.Equal(10f, player.transform.position.z, 3);
		Assert.Equal(0f, player.transform.eulerAngles.y, 1);
		Assert.Equal(0.95f, Anim.GetFloat("Speed"), 3);
		Engine.Axes["Vertical"] = 0; Engine.Axes["Horizontal"] = -1;
		Engine.Step();
		// Full left turns the player to yaw 270, facing -x.
		Assert.Equal(270f, player.transform.eulerAngles.y, 1);
		Assert.Equal(0.95f, Anim.GetFloat("Speed"), 3);
		Vector3 at = player.transform.position;
		// An axis value of 0.3 moves and turns nothing for half a second.
		Engine.Axes["Horizontal"] = 0.3f;
		Engine.Run(0.5f);
		Assert.Equal(at, player.transform.position);
		Assert.Equal(270f, player.transform.eulerAngles.y, 1);

		Constants.currentWeapon = 2;
		Engine.Axes["Horizontal"] = 0; Engine.Axes["Vertical"] = 1;
		Engine.Step();
		// Running covers 10 units in 0.5 s, twice the walking speed, and weapon 2's capsule is off
		// only while running.
		player.startRunning();
		Assert.False(player.weapons[2].GetComponent<CapsuleCollider>().enabled);
		float z = player.transform.position.z;
		Engine.Run(0.5f);
		Assert.Equal(z + 10f, player.transform.position.z, 3);
		player.stopRunning();
		Assert.True(player.weapons[2].GetComponent<CapsuleCollider>().enabled && !player.isRunning);
		player.startWalking();
		Assert.True(GameObject.Find("WalkingSound").GetComponent<AudioSource>().isPlaying);
		player.stopWalking();
		Assert.False(GameObject.Find("WalkingSound").GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void PunchKickAndSuperPowerHarmAnEnemyOnceAWindow()
	{
		// Play is off here, so the enemy does not fight back while the strike windows are checked.
		Level(l => Scenes.Enemy(l, new Vector3(10, 0, 0)), playing: false);
		EnemyAI enemy = Enemy();
		Tap("HitBtn");
		Assert.True(Anim.GetBool("isPunch"));
		// The first punch takes 0.6 off the enemy's 1.5; walking away and back, or kicking within
		// the same window, takes nothing more.
		Put(enemy, 0.5f);
		Assert.Equal(0.9f, Bar(enemy), 3);
		Put(enemy, 10); Put(enemy, 0.5f);
		Assert.Equal(0.9f, Bar(enemy), 3);
		Tap("LegHitBtn");
		Assert.True(Anim.GetBool("isLegHit1") || Anim.GetBool("isLegHit2"));
		Put(enemy, 10); Put(enemy, 0.5f);
		Assert.Equal(0.9f, Bar(enemy), 3);
		Engine.Run(1.6f);
		Assert.False(Anim.GetBool("isPunch"));
		Assert.True(GameObject.Find("PunchHitSound").GetComponent<AudioSource>().isPlaying);
		Tap("HitBtn");
		// After the punch ends at 1.6 s, a new punch lands again: 0.9 - 0.6 = 0.3.
		Put(enemy, 10); Put(enemy, 0.5f);
		Assert.Equal(0.3f, Bar(enemy), 3);

		Button power = GameObject.Find("SupterPowerBtn").GetComponent<Button>();
		// The super power does nothing with the weapon held at that point; after switching to
		// weapon 1 it starts.
		Tap("SupterPowerBtn");
		Assert.False(Anim.GetBool("isSuperPower1"));
		Constants.currentWeapon = 1;
		Engine.Step();
		Tap("SupterPowerBtn");
		Assert.True(Anim.GetBool("isSuperPower1"));
		Engine.Run(1.3f);
		Constants.Level_Playing_State = true;
		Put(enemy, 10); Put(enemy, 0.5f);
		Assert.True(enemy.isDied);
		Assert.False(power.interactable);
		// The power button is still off 9.9 s after the kill and comes back 0.2 s later.
		Engine.Run(9.9f);
		Assert.False(power.interactable);
		Engine.Run(0.2f);
		Assert.True(power.interactable);
	}

	[Fact]
	public void EnemyBlowsHurtAndTheLastOneFailsTheLevel()
	{
		// At level 8 the player starts at 100 health and a guard blow costs 25.
		Constants.currentLevel = 8;
		Level(l => Scenes.Enemy(l, new Vector3(3, 0, 0)));
		Assert.Equal(100, player.currentHealth);
		Engine.Run(1f); // the guard comes up and its first swing lands
		Assert.Equal(75, player.currentHealth);
		Assert.Equal(75f, GameObject.Find("PlayerHealth").GetComponent<Slider>().value);
		player.currentHealth = 20;
		Engine.Run(2f);
		// Death disables the joystick and halves timeScale; the failed state arrives between 5.9 s
		// and 6.1 s later, which also hides the player and restores timeScale to 1.
		Assert.True(player.isDied && Anim.GetBool("isDeath"));
		Assert.False(player.stick.GetComponent<CnControls.SimpleJoystick>().enabled);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Run(5.9f);
		Assert.False(Constants.Level_Failed_State);
		Engine.Run(0.2f);
		Assert.True(Constants.Level_Failed_State);
		Assert.False(Shown("Player"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void BlowAndDeathRules()
	{
		// An enemy strikes only in the WeaponHit state, 1.5 s apart; damage equal to the health left kills.
		Level(l => Scenes.Enemy(l, new Vector3(6, 0, 0)));
		Put(player, 5.5f); // into a guard that is not striking
		// Health 60 is unchanged after touching a guard that is not swinging.
		Assert.Equal(60, player.currentHealth);
		Put(player, 3);
		Engine.Run(1f); // it comes up and its swing lands
		Assert.Equal(55, player.currentHealth);
		Engine.Run(1.5f); // its next swing, 1 s later, does not
		Assert.Equal(55, player.currentHealth);
		player.currentHealth = 6;
		Engine.Run(0.5f);
		// Each landed blow costs 5: health 6 leaves 1, while health 5 reaches 0 and the player
		// dies.
		Assert.Equal(1, player.currentHealth);
		player.currentHealth = 5;
		Engine.Run(2f);
		Assert.True(player.isDied);
	}

	[Fact]
	public void TargetsInOrderSetOffTheBombFreeTheAllyAndComplete()
	{
		Level(l =>
		{
			for (int i = 1; i <= 3; i++) Trigger("target" + i, l, 0, 10 * i).tag = "target" + i;
			Bomb(l);
			EnemyAI ally = Scenes.Enemy(l, new Vector3(50, 0, 0));
			ally.name = "SubPlayerDisabled"; ally.tag = "SubPlayer"; ally.isSubPlayer = true;
		}, target: false);
		// Target2 at z 20 is skipped while target1 is still pending, so it stays shown.
		Put(player, 0, 20);
		Assert.True(Shown("target2"));
		Put(player, 0, 10);
		Assert.False(Shown("target1"));
		Engine.Step();
		// After target1, the arrow points at target2 on +z (yaw 0) and the player crouches.
		Assert.Equal(0f, player.arrowIndicator.eulerAngles.y, 1);
		Assert.True(Anim.GetBool("isSitting"));
		// The bomb base shows by 2.6 s and the bomb is gone 8 s later.
		Engine.Run(2.6f);
		Assert.True(Shown("BombBase"));
		Engine.Run(8f);
		Assert.False(Shown("Bomb"));
		// Reaching target3 out of turn does nothing; target2 frees the ally, found afterwards
		// under the name SubPlayer.
		Put(player, 0, 30);
		Put(player, 0, 20);
		Assert.True(Enemy("SubPlayer").isAlwaysTracking);
		Assert.Equal(1f, Time.timeScale);
		// The last target halves timeScale, hides the arrow and completes the level about 6 s
		// later.
		Put(player, 0, 30);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.False(player.arrowIndicator.GetComponent<Renderer>().enabled);
		Engine.Run(6.1f);
		Assert.True(Constants.Level_Completed_State);
		Assert.True(Shown("Player"));
	}

	static BombController Bomb(GameObject parent)
	{
		BombController bomb = Scenes.Obj("Bomb", parent).AddComponent<BombController>();
		// The base and trigger are hidden children of the bomb, while the particles hang under the
		// level root.
		bomb.BombBase = Scenes.Hidden("BombBase", bomb.gameObject).transform;
		bomb.BombBaseTrigger = Scenes.Hidden("BombTrigger", bomb.gameObject).transform;
		bomb.BombParticles = Scenes.Hidden("BombParticles", parent).transform;
		bomb.Wall = Scenes.Obj("Wall", parent).transform;
		return bomb;
	}

	[Fact]
	public void KillAllMissionCompletesWhenTheStartingEnemiesDie()
	{
		Level(l =>
		{
			Scenes.Enemy(l, new Vector3(20, 0, 0)); Scenes.Enemy(l, new Vector3(-20, 0, 0));
			// The third enemy is created inactive and only enabled after the level has started, so
			// the tests expect it not to count toward the kill-all goal.
			Scenes.Enemy(l, new Vector3(0, 0, 40)).gameObject.SetActive(false);
		}, target: false);
		GameObject.Find("Level").transform.GetChild(GameObject.Find("Level").transform.childCount - 1).gameObject.SetActive(true);
		// A trigger named BoomParticles kills the enemy it touches; one kill sets the counter to 1
		// and does not complete the level.
		GameObject blast = Trigger("BoomParticles", null, 20, 0);
		Engine.Step();
		Assert.Equal(1, Constants.enemyDiedCouter);
		Engine.Run(6.1f);
		Assert.False(Constants.Level_Completed_State);
		// The second of the two starting enemies dies, which halves timeScale and completes the
		// level 6.1 s later.
		Put(blast.transform, -20);
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Run(6.1f);
		Assert.True(Constants.Level_Completed_State);
	}

	[Fact]
	public void PickupsHazardsHealthBarIndicatorAndWeapon()
	{
		Level(l => { Trigger("Juice", l, 10, 0); Trigger("cone", l, 20, 0); });
		Slider health = GameObject.Find("PlayerHealth").GetComponent<Slider>();
		// The health bar fills from under 5 to its maximum of 60 within 1.3 s, and the player
		// indicator toggles within 0.5 s.
		Assert.Equal(60f, health.maxValue);
		Assert.True(health.value < 5);
		Engine.Run(1.3f);
		Assert.Equal(60f, health.value);
		bool shown = player.playerIndicator.gameObject.activeSelf;
		Engine.Run(0.5f);
		Assert.NotEqual(shown, player.playerIndicator.gameObject.activeSelf);
		Put(player, 10);
		// Juice adds 30 and disappears; a cone takes the 30 back.
		Assert.Equal(90, player.currentHealth);
		Assert.False(Shown("Juice"));
		Put(player, 20);
		Assert.Equal(60, player.currentHealth);
		Constants.currentWeapon = 3;
		Engine.Step();
		Assert.True(player.weapons[3].gameObject.activeSelf);
		// Weapon 3 is shown using a material named CashWeapon.
		Assert.Equal("CashWeapon", player.weapons[3].GetComponent<Renderer>().material.name);
	}

	/// <summary>A level whose player is a PlayerController1, with a guard at x 10 and target1 ahead, not yet in play.</summary>
	PlayerController1 Hero()
	{
		PlayerController1 pc = null;
		Level(l =>
		{
			// The default player is deactivated so that only the Hero, tagged Player, is seen by
			// triggers and enemies.
			player.gameObject.SetActive(false);
			GameObject go = Scenes.Obj("Hero", l, typeof(Rigidbody), typeof(Animator));
			go.tag = "Player";
			pc = go.AddComponent<PlayerController1>();
			pc.bloodAnimation = Scenes.Obj("HeroBlood", go, typeof(ParticleSystem)).transform;
			pc.playerIndicator = Scenes.Obj("HeroIndicator", go).transform;
			pc.arrowIndicator = Scenes.Obj("HeroArrow", go, typeof(Renderer)).transform;
			// Six hidden weapon slots, indices 0 to 5, so that weapon 5 can be chosen at level 5.
			pc.weapons = Enumerable.Range(0, 6).Select(i => Scenes.Hidden("HeroWeapon" + i, go, typeof(Renderer)).transform).ToArray();
			Trigger("target1", l, 0, 30).tag = "target1";
			Scenes.Enemy(l, new Vector3(10, 0, 0));
		}, playing: false, target: false);
		return pc;
	}

	[Fact]
	public void PlayerController1MovesFightsIsStruckAndDiesWithWeaponFive()
	{
		Constants.currentLevel = 5;
		PlayerController1 pc = Hero();
		// At level 5 the hero starts at 90 health with weapon 5; it walks 10 units in 0.5 s.
		Assert.Equal(90, pc.currentHealth);
		Assert.Equal(5, Constants.currentWeapon);
		Assert.True(pc.weapons[5].gameObject.activeSelf);
		Assert.Equal("CashWeapon", pc.weapons[5].GetComponent<Renderer>().material.name);
		Engine.Axes["Vertical"] = 1;
		Engine.Run(0.5f);
		Assert.Equal(10f, pc.transform.position.z, 3);
		Engine.Axes["Vertical"] = 0;
		pc.Hit();
		Assert.True(pc.GetComponent<Animator>().GetBool("isWeaponHit"));
		EnemyAI enemy = Enemy();
		Put(enemy, 0.5f, 10);
		// One weapon hit takes 0.75, half of the enemy's 1.5.
		Assert.Equal(0.75f, Bar(enemy), 3);
		Constants.Level_Playing_State = true;
		Put(enemy, 2, 10);
		Engine.Run(1f); // the guard strikes back
		// The guard's blow costs 19 at this level.
		Assert.Equal(90 - 19, pc.currentHealth);
		pc.currentHealth = 10;
		Engine.Run(2f);
		Assert.True(pc.isDied);
		Vector3 at = pc.transform.position;
		Engine.Axes["Vertical"] = 1;
		Engine.Run(1f);
		// After death, input no longer moves the hero, and the level fails about 6 s later.
		Assert.Equal(at, pc.transform.position);
		Engine.Run(5.1f);
		Assert.True(Constants.Level_Failed_State);
	}

	[Fact]
	public void PlayerController1WalksSidewaysAndCompletesAtItsTarget()
	{
		PlayerController1 pc = Hero();
		Engine.Axes["Horizontal"] = -1;
		Engine.Step();
		// Moving sideways alone still sets Speed to 1.
		Assert.Equal(1f, pc.GetComponent<Animator>().GetFloat("Speed"));
		Put(pc, 0, 30);
		Engine.Run(6.1f);
		// Reaching target1 at z 30 completes the level after 6.1 s, after which the hero no longer
		// moves.
		Assert.True(Constants.Level_Completed_State);
		Vector3 at = pc.transform.position;
		Engine.Run(0.5f);
		Assert.Equal(at, pc.transform.position);
	}

	[Fact]
	public void EnemyChasesStrikesGivesUpAndDies()
	{
		Constants.currentLevel = 2;
		Level(l => Scenes.Enemy(l, new Vector3(6, 0, 0)).name = "Cashier");
		EnemyAI enemy = Enemy("Cashier");
		Animator anim = enemy.GetComponent<Animator>();
		// At level 2 a blow costs 12 and the player starts at 80 health.
		Assert.Equal(12, enemy.getCurrentEnemyWeaponPower());
		Engine.Run(1f);
		// The player is 6 units away, so the guard does not move; at 3.5 units it walks toward the
		// player.
		Assert.Equal(6f, enemy.transform.position.x);
		Put(player, 2.5f);
		Assert.True(anim.GetBool("isWalk"));
		Engine.Run(0.5f);
		Assert.True(enemy.transform.position.x < 6f);
		Put(player, -10);
		Engine.Run(2f);
		// When the player goes far away, the guard returns to within 1.5 units of its start.
		Assert.True(Vector3.Distance(enemy.transform.position, new Vector3(6, 0, 0)) < 1.5f);
		Put(player, 2.5f);
		Engine.Run(3f);
		Assert.True(enemy.isEnemyHittingToPlayer() && anim.GetBool("isWeaponHit"));
		// Three seconds in range allow two blows: 80 - 2 × 12.
		Assert.Equal(80 - 2 * 12, player.currentHealth);
		Put(player, -30);
		Engine.Run(1.5f); // its own blows share the cooldown

		GameObject feet = Trigger("Feet", null, 20, 0);
		feet.tag = "PlayerFeetHand";
		feet.AddComponent<WeaponAttack>().Controller = player.transform;
		player.LegHit();
		Put(feet.transform, enemy.transform.position.x);
		// A kick delivered through the player's feet takes 0.4: 1.5 - 0.4 = 1.1.
		Assert.Equal(1.5f - 0.4f, Bar(enemy), 3);
		GameObject blast = Trigger("BoomParticles", null, enemy.transform.position.x, 0);
		Engine.Step();
		Assert.True(enemy.isDied && anim.GetBool("isDeath"));
		// The kill is counted both as an enemy and as a cashier, and pays 100.
		Assert.Equal((1, 1), (Constants.enemyDiedCouter, Constants.cashiercounter));
		Assert.Equal("100", TextOf("KillingCash"));
		Engine.Run(3.6f);
		Assert.False(enemy.gameObject.activeSelf);
		blast.SetActive(false);
		enemy.gameObject.SetActive(true);
		enemy.resetEnemy();
		// resetEnemy revives the enemy with a full 1.5 bar and its live bar shown.
		Assert.True(!enemy.isDied && Bar(enemy) == 1.5f && enemy.livebars[0].gameObject.activeSelf);
	}

	[Fact]
	public void EnemyRunsAfterFourSecondsAndFreePlayKillCashIsAFifth()
	{
		Constants.Free_Play_Mode = true;
		Level(l => Scenes.Enemy(l, new Vector3(40, 0, 0)).isAlwaysTracking = true);
		EnemyAI enemy = Enemy();
		NavMeshAgent agent = enemy.GetComponent<NavMeshAgent>();
		Engine.Run(3.9f);
		// An always-tracking enemy walks at 2 for about 4 s, then runs at 6.
		Assert.Equal(2f, agent.speed);
		Engine.Run(0.2f);
		Assert.Equal(6f, agent.speed);
		Assert.True(enemy.GetComponent<Animator>().GetBool("isRun"));
		Constants.enemyDiedCouter = 2;
		// The kill brings the counter to 3; in free play that pays 3 × 100 / 5 = 60.
		enemy.getPlayerHit(100);
		Assert.Equal("60", TextOf("KillingCash"));
	}

	[Fact]
	public void TheAllyIsFreedFollowsIsTargetedAndItsDeathFailsTheLevel()
	{
		Level(l =>
		{
			EnemyAI ally = Scenes.Enemy(l, new Vector3(3, 0, 0));
			ally.name = "SubPlayerDisabled"; ally.tag = "SubPlayer"; ally.isSubPlayer = true;
			Scenes.Enemy(l, new Vector3(30, 0, 0));
		});
		EnemyAI freed = Enemy("SubPlayer"), enemy = Enemy();
		// The ally starts 3 units away and is freed at once: it is renamed SubPlayer, tracks the
		// player and plays the unlock sound.
		Assert.True(freed.isAlwaysTracking && GameObject.Find("PrisonUnlockSound").GetComponent<AudioSource>().isPlaying);
		Put(player, 0, 10);
		Engine.Run(6f);
		Assert.True(Vector3.Distance(freed.transform.position, player.transform.position) <= 1.2f);
		// Once freed, the ally is listed among the enemy's patrol waypoints.
		Assert.Contains(freed.transform, enemy.patrolWayPoints);
		Trigger("BoomParticles", null, freed.transform.position.x, freed.transform.position.z);
		Engine.Step();
		Assert.True(freed.isDied);
		// The ally's death halves timeScale and fails the level, hiding the ally within 7.1 s.
		Assert.Equal(0.5f, Time.timeScale);
		Engine.Run(7.1f);
		Assert.True(Constants.Level_Failed_State && !freed.gameObject.activeSelf);
	}

	[Fact]
	public void SpawnerShowsOneEnemyASecondUpToItsCapWhichGrows()
	{
		LoadEnemies spawner = null;
		Level(l =>
		{
			spawner = Scenes.Obj("Spawner", l).AddComponent<LoadEnemies>();
			spawner.Prisons = Enumerable.Range(0, 6).Select(i => { EnemyAI e = Scenes.Enemy(l, Vector3.zero); e.gameObject.SetActive(false); return e.transform; }).ToArray();
			spawner.positions = Enumerable.Range(0, 3).Select(i => Scenes.Obj("Spawn" + i, l).transform).ToArray();
			for (int i = 0; i < 3; i++) spawner.positions[i].position = new Vector3(50 + 10 * i, 0, 0);
		}, playing: false);
		Func<int> active = () => spawner.enemies.Count(e => e.gameObject.activeSelf);
		// Spawns cycle through x 50, 60 and 70: one enemy at start, a second at 1 s, four by 5 s
		// with the fourth back at x 50.
		Assert.Equal(1, active());
		Assert.Equal(50f, spawner.enemies[0].position.x);
		Engine.Run(1f);
		Assert.Equal(2, active());
		Assert.Equal(60f, spawner.enemies[1].position.x);
		Engine.Run(4f);
		Assert.Equal(4, active());
		Assert.Equal(50f, spawner.enemies[3].position.x);
		Engine.Run(14f);
		// The cap holds at 4 until about 19 s and rises to 5 by 21 s.
		Assert.Equal(4, active());
		Engine.Run(2f);
		Assert.Equal(5, active());
		// Once the level has failed, an enemy that goes away is not replaced.
		Constants.Level_Failed_State = true;
		spawner.enemies[0].gameObject.SetActive(false);
		Engine.Run(2f);
		Assert.Equal(4, active());
	}

	sitting Sitting(GameObject l)
	{
		sitting s = player.gameObject.AddComponent<sitting>();
		s.sit = Scenes.Obj("Crouch", null, typeof(Slider)).GetComponent<Slider>();
		// The slider at 1 means standing; the three hidden models are named after the pickups that
		// select weapons 1, 2 and 3.
		s.sit.value = 1;
		s.joystick = Scenes.Obj("Joystick");
		s.weapons = new[] { Scenes.Hidden("Sooti model", l), Scenes.Hidden("Paana model", l), Scenes.Hidden("Hockey model", l) };
		return s;
	}

	[Fact]
	public void CashAppearsAndPickingItPaysThenItReappears()
	{
		LoadPaisa paisa = null;
		Level(l =>
		{
			Sitting(l);
			paisa = Scenes.Obj("CashSpawner", l).AddComponent<LoadPaisa>();
			paisa.cash = Enumerable.Range(0, 2).Select(i => Trigger("Cash", l, 0, 0)).Select(c => { c.SetActive(false); return c.transform; }).ToArray();
			paisa.positions = Enumerable.Range(0, 2).Select(i => Scenes.Obj("CashAt" + i, l).transform).ToArray();
			paisa.positions[0].position = new Vector3(10, 0, 0); paisa.positions[1].position = new Vector3(20, 0, 0);
		});
		// Only the first cash is shown at start; the second is placed at x 20 within 0.5 s.
		Assert.True(paisa.cash[0].gameObject.activeSelf && !paisa.cash[1].gameObject.activeSelf);
		Engine.Run(0.5f);
		Assert.Equal(20f, paisa.cash[1].position.x);
		Put(player, 10);
		// Each cash adds 5 to the counter and 500 to the displayed cash, and the picked cash is
		// hidden.
		Assert.Equal(5, Constants.enemyDiedCouter);
		Assert.Equal("500", TextOf("KillingCash"));
		Assert.False(paisa.cash[0].gameObject.activeSelf);
		Put(player, 20);
		Assert.Equal("1000", TextOf("KillingCash"));
		Engine.Step();
		// One frame later the cash shows again, and the inactive count is back to 0.
		Assert.True(paisa.cash[0].gameObject.activeSelf);
		Assert.Equal(0, Constants.inactivecash);
	}

	[Fact]
	public void CrouchSliderAndWeaponPickups()
	{
		sitting s = null;
		Level(l => { s = Sitting(l); Trigger("Sooti", l, 10, 0); Trigger("Paana", l, 20, 0); Trigger("Hockey", l, 30, 0); });
		// A value of 0.97 already hides the joystick while Sitting stays 0; a value of 0.2 gives
		// Sitting 0.8, which is 1 - 0.2.
		s.sit.value = 0.97f;
		Engine.Step();
		Assert.False(s.joystick.activeSelf);
		Assert.Equal(0f, Anim.GetFloat("Sitting"));
		s.sit.value = 0.2f;
		Engine.Step();
		Assert.Equal(0.8f, Anim.GetFloat("Sitting"), 3);
		s.sit.value = 1;
		Engine.Step();
		Assert.True(s.joystick.activeSelf);
		foreach (var (x, weapon) in new[] { (10, 1), (20, 2), (30, 3) })
		{
			// Each pickup sets the current weapon and shows only its own model.
			Put(player, x);
			Assert.Equal(weapon, Constants.currentWeapon);
			Assert.Equal(new[] { weapon == 1, weapon == 2, weapon == 3 }, s.weapons.Select(w => w.activeSelf));
		}
		Assert.False(Shown("Hockey"));
	}

	[Fact]
	public void BombCountsDownBlastsOpensTheWallAndGoes()
	{
		BombController bomb = null;
		Load("GamePlay", () => { Scenes.GamePlay(); GameObject.Find("LevelLoader").SetActive(false); bomb = Bomb(Scenes.Obj("Level")); });
		bomb.showBomb();
		// The base and trigger appear between 2.4 s and 2.6 s, together with the countdown sound.
		Engine.Run(2.4f);
		Assert.False(Shown("BombBase"));
		Engine.Run(0.2f);
		Assert.True(Shown("BombBase") && Shown("BombTrigger"));
		Assert.True(GameObject.Find("BombCounterSound").GetComponent<AudioSource>().isPlaying);
		// Five seconds later the bomb blasts: particles show, the base and the wall go, and the
		// countdown sound gives way to the blast sound.
		Engine.Run(5f);
		Assert.True(Shown("BombParticles") && !Shown("BombBase") && !Shown("Wall"));
		Assert.False(GameObject.Find("BombCounterSound").GetComponent<AudioSource>().isPlaying);
		Assert.True(GameObject.Find("BombBlastSound").GetComponent<AudioSource>().isPlaying);
		Engine.Run(3f);
		// Three seconds after the blast the bomb object is destroyed, so it compares equal to
		// null, and the particles are hidden.
		Assert.True(bomb == null && !Shown("BombParticles"));
	}

	[Fact]
	public void DoorIsHeldUntilItsKeyIsTaken()
	{
		Level(l =>
		{
			Trigger("target1", l, 10, 0).tag = "target1";
			Scenes.Obj("UnlockKey", l).AddComponent<UnlockDoorController>().objectName = "CellDoor";
			Scenes.Obj("CellDoor", l, typeof(Rigidbody));
		}, target: false);
		Rigidbody door = GameObject.Find("CellDoor").GetComponent<Rigidbody>();
		// The door stays kinematic until the player reaches target1 at x 10; then the door is
		// released, the key sound plays and the key is hidden.
		Assert.True(door.isKinematic);
		Put(player, 10);
		Assert.False(door.isKinematic);
		Assert.True(GameObject.Find("KeyPickupSound").GetComponent<AudioSource>().isPlaying);
		Assert.False(Shown("UnlockKey"));
	}
}
