/*
 * Runs monsters and the season bosses inside levels built from wave lines. Custom enemies are
 * assembled in code with LevelScene helpers and registered under Prefabs/Enemies/ by name, so a
 * wave line can name them. The language field is set before Level to choose the boss names. Shoot
 * delivers a real force ball with chosen damage by message. Boss builds a boss prefab with its HP
 * bar, darkness and controller, set through dynamic because four controller types share those
 * member names. DiesInItsSequence then calls the death animation's event methods in order.
 */
using System;
using System.Linq;
using Kino;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Monsters and the four season bosses in the running level.</summary>
public class MonsterTests : GameTest
{
	/// <summary>
	/// Read by Level when the menu starts, so tests that show a localized boss name set it first.
	/// </summary>
	string language = "en";

	/// <summary>Starts a level from its waves, with the enemy prefabs given here beside the scene's own.</summary>
	GameMainScript Level(string code, string waves, params GameObject[] enemies)
	{
		// Prepends the two header lines every level text needs.
		EngineHost.RegisterAsset("Levels/" + code, new TextAsset("Test\nTest\n" + waves));
		GameControl control = StartMenuScene();
		control.languageManager.ChangeLanguage(language);
		foreach (GameObject enemy in enemies) EngineHost.RegisterAsset("Prefabs/Enemies/" + enemy.name, enemy);
		GameMainScript main = LevelScene.Open(control, code);
		// The scene holds the camera's glitch effects switched off.
		Camera.main.GetComponent<AnalogGlitch>().enabled = Camera.main.GetComponent<DigitalGlitch>().enabled = false;
		return main;
	}

	/// <summary>Runs frames until an enemy of that prefab comes on the field (its Start is still to come).</summary>
	static MonsterController Spawned(string name)
	{
		// At most 100 frames; if nothing spawns, the indexing below throws.
		for (int i = 0; i < 100 && Find(name).Length == 0; i++) Frames(1);
		return Find(name)[0];
	}

	static MonsterController[] Find(string name) { return Object.FindObjectsOfType<MonsterController>().Where(m => m.name == name + "(Clone)").ToArray(); }
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// The texts of the damage numbers now on screen, in the order Unity returns them.
	/// </summary>
	static string[] Numbers() { return Object.FindObjectsOfType<DamageNumbersController>().Select(d => d.txt.GetComponent<Text>().text).ToArray(); }
	static AudioSource Sounds { get { return LevelScene.Main.GetComponent<AudioSource>(); } }
	/// <summary>
	/// Sets the local position and returns the same object, so it can wrap an Obj call.
	/// </summary>
	static GameObject At(GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y, 0); return go; }

	/// <summary>A force ball a frame in flight, delivered to a monster or a shot.</summary>
	static void Shoot(Component target, int hp, int armor, Vector3 at = default(Vector3))
	{
		GameObject ball = Object.Instantiate(LevelScene.Main.ForceBall, at, Quaternion.identity);
		ball.GetComponent<ForceBallMover>().damageHP = hp;
		ball.GetComponent<ForceBallMover>().damageArmor = armor;
		// The ball runs one frame before the hit so it is in flight when it is delivered.
		Frames(1);
		target.SendMessage("OnTriggerEnter2D", ball.GetComponent<Collider2D>());
	}

	/// <summary>An enemy shot: a body without gravity, its collider and EnemyProjectileController.</summary>
	static GameObject Shot(string name)
	{
		GameObject shot = LevelScene.Prefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), typeof(EnemyProjectileController));
		shot.tag = "EnemyProjectile";
		// No gravity, so the shot flies straight at its set velocity.
		shot.GetComponent<Rigidbody2D>().gravityScale = 0;
		return shot;
	}

	/// <summary>A season boss: standing, its own HP bar with the name, darkness around it, one kind of add.</summary>
	static GameObject Boss(int season, Type controller)
	{
		// Health 100, armour 10 and onirs 50 are base values; the level's difficulty multiplies
		// them.
		GameObject boss = LevelScene.Enemy("BossSeason" + season, "boss");
		MonsterController m = boss.GetComponent<MonsterController>();
		m.thisIsBoss = true;
		m.bossNameCode = "Boss.Season" + season;
		m.health = 100;
		m.armor = 10;
		m.onirs = 50;
		m.speed = 0;
		m.attackRange = 0;
		m.damageUI = LevelScene.UIPrefab("BossHPBar");
		LevelScene.UI("Name", m.damageUI, typeof(Text));
		BossHPbarController bar = LevelScene.UI("Bar", m.damageUI, typeof(BossHPbarController)).GetComponent<BossHPbarController>();
		bar.healthBar = LevelScene.UI("Health", bar.gameObject, typeof(Image));
		bar.healthBarYellow = LevelScene.UI("Yellow", bar.gameObject, typeof(Image));
		// The yellow line starts falling 0.5 s after a hit, at 0.05 of the bar per step.
		bar.delayToYellowLineDepleat = 0.5f;
		bar.yellowDepleatSpeed = 0.05f;
		// The controllers share member names but not a type, so these are bound at run time, and a
		// misspelled member fails only when the test runs.
		dynamic script = boss.AddComponent(controller);
		script.explosionOnBossPrefab = LevelScene.Prefab("BossExplosion", typeof(SpriteRenderer), typeof(BoomController));
		script.spawns = new[] { LevelScene.Enemy("Add", "minion") };
		script.attackInterval = 2f;
		script.darknessEmitters = new[] { LevelScene.Obj("Darkness", boss, typeof(ParticleSystem), typeof(Renderer)) };
		return boss;
	}

	/// <summary>The kill, then the death animation's events: explosions, onirs, gone.</summary>
	static void DiesInItsSequence(MonsterController boss, dynamic script, int onirs)
	{
		GameMainScript main = LevelScene.Main;
		boss.killMonster();
		// The collider is off at once, so the dying boss takes no more hits.
		Assert.False(boss.GetComponent<Collider2D>().enabled);
		Frames(1);
		Assert.Contains("death", boss.anim.triggers);
		GameObject darkness = script.darknessEmitters[0];
		// The darkness is detached and stopped, so it outlives the boss.
		Assert.Null(darkness.transform.parent);
		Assert.False(darkness.GetComponent<ParticleSystem>().isPlaying);
		script.createExplosionOnBoss();
		script.createLastExplosionOnBoss();
		Assert.Equal(2, boss.GetComponentsInChildren<BoomController>().Length);
		int before = main.onirsGotOnLevel;
		script.createOnirs();
		Assert.Equal(before + onirs, main.onirsGotOnLevel);
		script.destroyMonster();
		Frames(1);
		Assert.False(boss);
	}

	[Fact]
	public void AMonsterWalksToTheTreeHitsItLosesArmourThenHealthAndDiesIntoAPoofThatPaysOnirs()
	{
		GameObject prefab = LevelScene.Enemy("Walker", "dragon");
		// The animator moves to a child named Body with the helper, so monster.anim must be found
		// on that child.
		Object.DestroyImmediate(prefab.GetComponent<Animator>());
		LevelScene.Obj("Body", prefab, typeof(Animator), typeof(MonsterControllerInnerAnimationHelper));
		MonsterController walker = prefab.GetComponent<MonsterController>();
		walker.haveArmorLoseAnimation = true;
		walker.deathSound = new AudioClip { name = "Die" };
		walker.deathPoofColor = Color.red;
		GameMainScript main = Level("3-2-1", "1|Walker;4;0\n90|Minion;4;0", prefab);
		MonsterController monster = Spawned("Walker");
		Animator body = monster.transform.Find("Body").GetComponent<Animator>();
		StopMonsterWhenAttacking stop = new StopMonsterWhenAttacking();
		// Added by hand, since no animator controller drives the body.
		body.behaviours.Add(stop);   // the attack state's behaviour, from the body's animator controller
		Frames(1);
		Assert.Same(body, monster.anim);
		Assert.Same(monster.gameObject, stop.monsterObject);
		Assert.False(monster.damageUI.activeSelf);
		float x = monster.transform.position.x;
		EngineHost.Run(1f);
		// The dragon walks at 0.5 units a second.
		Assert.Equal(x - 0.5f, monster.transform.position.x, 3);
		Assert.Equal(0.5f, body.GetFloat("speed"));

		Shoot(monster, 10, 1);
		// The armour hit comes first (4 to 3), then health damage is cut by the armour left: 10 -
		// 3 = 7, so health is 33.
		Assert.Equal(new[] { 3, 33 }, new[] { monster.armor, monster.health });
		Assert.Equal(new[] { "7", "1" }, Numbers());
		Assert.Equal(-0.15f, monster.GetComponent<Rigidbody2D>().velocity.x, 3);
		Assert.True(monster.damageUI.activeSelf);
		Assert.Equal(33 / 40f, monster.hpBar.GetComponent<Image>().fillAmount, 3);
		Shoot(monster, 2, 9);
		// Damage 9 on 3 armour takes only 3; the 2 health damage meets no armour and takes 2; in
		// all 4 armour points were taken.
		Assert.Equal(new[] { 0, 31 }, new[] { monster.armor, monster.health });
		Assert.Equal(new[] { "7", "1", "2", "3" }, Numbers());
		Assert.Equal(4, main.monstersArmorTaken);
		Assert.Equal(new[] { "disarmored" }, body.triggers);

		// Near the tree, where the dragon stops and attacks.
		monster.transform.position = new Vector3(-3.3f, monster.transform.position.y, 0);
		EngineHost.Run(2f);
		Assert.Equal(0f, monster.GetComponent<Rigidbody2D>().velocity.x);
		Assert.Contains("attack", body.triggers);
		monster.GetComponentInChildren<MonsterControllerInnerAnimationHelper>().attackTree();
		Assert.Equal(22, main.treeHealth);
		monster.GetComponent<Rigidbody2D>().velocity = new Vector2(-1, 0);
		stop.OnStateUpdate(body, default(AnimatorStateInfo), 0);
		Assert.Equal(Vector2.zero, monster.GetComponent<Rigidbody2D>().velocity);

		Shoot(monster, 100, 0);
		// Killing the dead monster again pays nothing more: onirs stay 5 and the dragon counter 1.
		monster.killMonster();   // a second hit before the frame's end finds it dead already
		Assert.Equal(5, main.onirsGotOnLevel);
		Assert.Equal(1, main.dragonsKilled);
		Frames(1);
		Assert.False(monster);
		MonsterDeathPoofController poof = Assert.Single(Object.FindObjectsOfType<MonsterDeathPoofController>());
		Assert.Equal(5, poof.onirs);
		Assert.Equal(Color.red, poof.GetComponent<SpriteRenderer>().color);
		// The death sound plays as a one-shot on the level's audio source.
		Assert.Contains(walker.deathSound, Sounds.oneShots);
		poof.createOnirs();
		Assert.Equal(2, Count("Onir"));
	}

	[Fact]
	public void ARangedMonsterShootsOnlyWhileStandingAndItsShotHitsTheTreeANutOrIsShotDown()
	{
		GameObject prefab = LevelScene.Enemy("Spitter", "sock");
		MonsterController spitter = prefab.GetComponent<MonsterController>();
		spitter.attackWithProjectile = true;
		spitter.projectileSpeed = 2;
		spitter.projectile = Shot("Spit");
		EnemyProjectileController spit = spitter.projectile.GetComponent<EnemyProjectileController>();
		spit.destroyable = true;
		spit.collideWithNutGroundCollider = true;
		spit.bloop = LevelScene.Prefab("SpitBloop");
		GameMainScript main = Level("3-2-1", "1|Spitter;4;0\n90|Minion;4;0", prefab);
		MonsterController monster = Spawned("Spitter");
		Frames(1);
		// A walking monster does not shoot; only after stopMonster and a frame does it fire.
		monster.attackTree();
		Assert.Empty(Tagged("EnemyProjectile"));
		monster.stopMonster();
		Frames(1);
		monster.attackTree();
		GameObject shot = Tagged("EnemyProjectile").Single();
		Vector3 from = monster.projectileStartPosGizmo.transform.position;
		Assert.Equal(from, shot.transform.position);
		EngineHost.Run(0.5f);
		// At speed 2 the shot moves 1 unit left in 0.5 s.
		Assert.Equal(from.x - 1, shot.transform.position.x, 3);
		shot.SendMessage("OnTriggerEnter2D", GameObject.Find("TreeCollider").GetComponent<Collider2D>());
		// Hitting the tree takes 3 from 25.
		Assert.Equal(22, main.treeHealth);
		Frames(1);
		Assert.False(shot);
		Assert.Equal(1, Count("SpitBloop"));

		GameObject nut = LevelScene.Obj("Nut", null, typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D), typeof(NutController));
		nut.tag = "Nut";
		nut.GetComponent<Rigidbody2D>().gravityScale = 0;
		nut.GetComponent<NutController>().health = 10;
		monster.attackTree();
		Frames(1);
		shot = Tagged("EnemyProjectile").Single();
		shot.SendMessage("OnTriggerEnter2D", nut.GetComponent<Collider2D>());
		// The shot takes 3 from the nut's 10 health.
		Assert.Equal(7, nut.GetComponent<NutController>().health);
		Frames(1);
		Assert.False(shot);

		monster.attackTree();
		shot = Tagged("EnemyProjectile").Single();
		// Shots marked destroyable are shot down, and the ball bursts with them.
		Shoot(shot.transform, 10, 1);
		Frames(1);
		Assert.False(shot);
		Assert.Empty(Tagged("ForceBall"));
		Assert.Equal(1, Count("ForceBallBloop"));
		Assert.Equal(22, main.treeHealth);
	}

	[Fact]
	public void AShamanHealsTheOthersNearItButNotItselfAndNeverAboveTheirHealth()
	{
		GameObject prefab = LevelScene.Enemy("Shaman", "minion");
		EnemyShamanion shaman = prefab.AddComponent<EnemyShamanion>();
		shaman.healingDistance = 2;
		shaman.healingInterval = 3;
		shaman.healingAmount = 10;
		shaman.healEffectPrefab = LevelScene.Prefab("HealEffect", typeof(SpriteRenderer));
		// The shaman and the near minion stand in lane 4, close together; the far minion is in
		// lane 1, 60 units further right.
		Level("3-2-1", "1|Shaman;4;0|Minion;4;5|Minion;1;60\n90|Minion;4;0", prefab);
		MonsterController healer = Spawned("Shaman"), near = Find("Minion")[0], far = Find("Minion")[1];
		Frames(1);
		// 15 damage each, leaving each on 25.
		foreach (MonsterController m in new[] { healer, near, far }) m.damageMonster(15, 0, "fireball", m.getMonsterDamagePointsPosition());
		EngineHost.Run(3.1f);
		// After one interval of 3 s only the near minion gains 10; the shaman does not heal
		// itself, and the far one is out of reach.
		Assert.Equal(new[] { 25, 35, 25 }, new[] { healer.health, near.health, far.health });
		Assert.Equal(new[] { "10" }, Numbers());
		Assert.Equal(new Color(0, 0.64453f, 0.0588f), Object.FindObjectOfType<DamageNumbersController>().txt.GetComponent<Text>().color);
		Assert.Equal(Vector3.one, near.deathPoofGizmo.transform.Find("HealEffect(Clone)").localScale);
		EngineHost.Run(3f);
		Assert.Equal(40, near.health);
		// The next heal is capped at its 40 health, so it gains and shows only 5.
		Assert.Equal(new[] { "5" }, Numbers());
		EngineHost.Run(3f);
		// A monster at full health gets no heal and no number.
		Assert.Empty(Numbers());
		Assert.Equal(2, Count("HealEffect"));
	}

	[Fact]
	public void ASlowHoldsItsMonsterBackForItsTimeAndCoalsBurnArmourFirstUntilTheFireDiesDown()
	{
		GameMainScript main = Level("3-2-1", "1|Cabanini;4;0\n90|Minion;4;0");
		MonsterController monster = Spawned("Cabanini");
		Frames(1);
		monster.makeSlow(0.5f, 2f);
		// Speeds multiply: 0.5 * 0.4 = 0.2, and the slow counter rises only once.
		monster.makeSlow(0.4f, 2f);   // a new slow replaces the old, and counts once
		Frames(1);
		Assert.Equal(0.2f, monster.speed, 3);
		Assert.Equal(1, main.monstersSlowed);
		monster.stopMonster();
		Frames(2);
		// While stopped, the slowed animation plays at 0.4.
		Assert.Equal(0.4f, monster.anim.speed, 3);
		monster.unStopMonster();
		EngineHost.Run(2f);
		// After the slow's 2 s, both speeds are restored.
		Assert.Equal(0.5f, monster.speed);
		Assert.Equal(1f, monster.anim.speed);

		main.fireBallArsenDamage = 3;
		GameObject coals = Object.Instantiate(main.FireBall.GetComponent<FireBallMover>().arsenCoalsPrefab);
		coals.GetComponent<ArsenCoalsController>().lifetime = 3;
		Transform ground = monster.transform.Find("GroundCollider");
		// 44 steps of 0.05 s give 2.2 s standing on the coals.
		for (int i = 0; i < 44; i++)
		{
			ground.SendMessage("OnTriggerStay2D", coals.GetComponent<Collider2D>());   // every step it stands on them
			Frames(1, 0.05f);
		}
		// The burn takes all 4 armour before any health, then 3 health.
		Assert.Equal(new[] { 0, 37 }, new[] { monster.armor, monster.health });
		Assert.Equal(1, main.monstersArsened);
		ParticleSystem fire = GameObject.Find("ArsenFires(Clone)").GetComponent<ParticleSystem>();
		Assert.Equal(20f, fire.emission.rate.constantMax);   // from the ground collider's width
		// The fire is placed 0.2 left of the ground collider's gizmo.
		Assert.Equal(ground.Find("ArsenFireGizmo").position.x - 0.2f, fire.transform.position.x, 3);
		EngineHost.Run(0.6f);
		Assert.False(fire.isPlaying);
		Assert.Equal(37, monster.health);
		EngineHost.Run(1.6f);
		// By 4.4 s the coals' 3 s life is over: the fire is gone and the coals are told to die.
		Assert.False(fire);
		Assert.Contains("die", coals.GetComponent<Animator>().triggers);
	}

	[Theory]
	[InlineData(0, 40, 12, 0.5f)]   // quad damage
	[InlineData(1, 40, 3, 1f)]      // rapid fire: twice the speed
	[InlineData(3, 80, 3, 0.65f)]   // recharge: twice the health, 30% faster
	public void APowerUpCarrierIsBoostedByItsTypeAndThrowsItBackWhenKilledFarOut(int type, int health, int damage, float speed)
	{
		GameMainScript main = Level("3-2-1", "1|Minion;4;0\n90|Minion;4;0");
		main.powerUpsOnThisLevel = true;
		main.wavePowerUp = 0;
		main.powerUpType = type;
		MonsterController monster = Spawned("Minion");
		Frames(2);
		// Quad damage multiplies attack 3 by 4, while recharge doubles health to 80.
		Assert.Equal(new[] { health, health, damage }, new[] { monster.health, monster.healthMax, monster.attackDamage });
		Assert.Equal(speed, monster.speed, 3);
		PowerUpController powerUp = Object.FindObjectOfType<PowerUpController>();
		// The power-up floats 0.2 above the carrier's damage point.
		Assert.Equal(monster.getMonsterDamagePointsPosition() + new Vector3(0, 0.2f, 0), powerUp.transform.position);

		main.usePowerUp(2);   // the vampire: each kill gives the tree 1 HP back
		main.attackTreeHit(5);
		float y = powerUp.transform.position.y;
		monster.killMonster();
		Frames(1);
		Assert.InRange(powerUp.GetComponent<Rigidbody2D>().velocity.x, -3f, -2.5f);
		// Thrown back, it lands 0.6 below where it floated.
		Assert.Equal(y - 0.6f, powerUp.targetY, 3);
		// The vampire returns 1 health on the kill: 25 - 5 + 1 = 21.
		Assert.Equal(21, main.treeHealth);
	}

	[Fact]
	public void ABuggerDropsSpikesOnItsWayAndASuperBoomHitsEveryMonsterAndClearsTheirShots()
	{
		GameObject prefab = LevelScene.Enemy("Bugger", "minion");
		BuggerSpikeController bugger = prefab.AddComponent<BuggerSpikeController>();
		bugger.spikesInterval = 1;
		bugger.spikePrefab = LevelScene.Prefab("BuggerSpike", typeof(SpriteRenderer), typeof(BoomController));
		bugger.spikeSound = new AudioClip { name = "Spike" };
		GameMainScript main = Level("3-2-1", "1|Bugger;4;0|Cabanini;2;0\n90|Minion;4;0", prefab);
		MonsterController monster = Spawned("Bugger");
		Frames(1);
		// With a 1 s interval, two spikes and two sounds by 2.1 s.
		EngineHost.Run(2.1f);
		Transform[] spikes = Object.FindObjectsOfType<BoomController>().Select(b => b.transform).ToArray();
		Assert.Equal(2, spikes.Length);
		Assert.Equal(2, Sounds.oneShots.Count(c => c == bugger.spikeSound));
		spikes[0].SendMessage("die");

		GameObject shot = Object.Instantiate(Shot("Spit"));
		GameObject boom = Object.Instantiate(LevelScene.Prefab("SuperBoom", typeof(SuperBoomController)));
		Frames(1);
		// Only the spike that was not told to die is left.
		Assert.Single(Object.FindObjectsOfType<BoomController>());
		boom.GetComponent<SuperBoomController>().damageEnemies();
		MonsterController cabanini = Find("Cabanini").Single();
		// The blast takes 15 health from the bugger; the cabanini, on 2 armour, loses that armour,
		// then its health falls to 25.
		Assert.Equal(new[] { 25, 0, 25 }, new[] { monster.health, cabanini.armor, cabanini.health });
		Frames(1);
		// The super boom also clears enemy shots on the field.
		Assert.False(shot);
		EngineHost.Run(4f);
		Assert.False(boom);
	}

	[Fact]
	public void TheSpringBossAttacksInItsPatternCallsAddsAndAShieldSpeaksAtItsThresholdsAndDies()
	{
		GameObject prefab = Boss(1, typeof(BossSeason1Controller));
		prefab.GetComponent<BossSeason1Controller>().shieldEnemyPrefab = LevelScene.Enemy("Shield", "cabanini");
		GameMainScript main = Level("1-13-2", "1|BossSeason1;4;0\n200|Minion;4;0", prefab);
		MonsterController boss = Spawned("BossSeason1");
		Frames(1);
		BossSeason1Controller script = boss.GetComponent<BossSeason1Controller>();
		Assert.Equal(new Vector3(6.41f, -1.65f, 0), boss.transform.position);
		// Difficulty 2 on a boss level: 100, 10, 50 become 300, 30, 100.
		Assert.Equal(new[] { 300, 30, 100 }, new[] { boss.health, boss.armor, boss.onirs });
		GameObject bar = GameObject.Find("BossHPBar(Clone)");
		Assert.Equal("Math Test", bar.GetComponentInChildren<Text>().text);
		EngineHost.Run(10.1f);
		// With a 2 s interval, five attacks by 10.1 s, in this order.
		Assert.Equal(new[] { "attack-2", "attack-1", "attack-2", "attack-2", "attack-2" }, boss.anim.triggers);

		script.spawnAdd();   // as many adds as the difficulty, growing out of the boss
		MonsterController[] adds = Find("Add");
		Assert.Equal(2, adds.Length);
		Assert.All(adds, a => Assert.True(a.spawningState && a.transform.localScale == Vector3.zero && a.health == 120));
		Assert.All(adds, a => Assert.Equal(boss.projectileStartPosGizmo.transform.position, a.spawenedFrom));
		script.spawnShield();
		MonsterController shield = Find("Shield").Single();
		Assert.InRange(shield.spawenedTo.y, -3.101f, -2.424f);   // lanes 4 to 7 of 20
		EngineHost.Run(1f);
		Assert.All(adds.Append(shield), a => Assert.False(a.spawningState));
		Assert.All(adds, a => Assert.InRange(a.transform.position.x, 6.41f - 3.4f, 6.41f - 2.2f));
		Assert.All(adds, a => Assert.Equal(a.spawenedTo.y, a.transform.position.y, 3));

		// 30 damage strips all 30 armour, then 60 health damage leaves 240 of 300, which is 0.8 of
		// the bar.
		Shoot(boss, 60, 30);
		BossHPbarController hp = bar.GetComponentInChildren<BossHPbarController>();
		Assert.Equal(0.8f, hp.healthBar.GetComponent<Image>().fillAmount, 3);
		Assert.Equal(1f, hp.healthBarYellow.GetComponent<Image>().fillAmount);
		EngineHost.Run(1f);
		Assert.Equal(0.8f, hp.healthBarYellow.GetComponent<Image>().fillAmount, 3);
		Assert.Null(Object.FindObjectOfType<DialogTabletV2Controller>());
		// Dropping to 180 (0.6 of the bar) crosses a threshold and the boss speaks.
		Shoot(boss, 60, 0);
		Frames(3);
		DialogTabletV2Controller tablet = Object.FindObjectOfType<DialogTabletV2Controller>();
		Assert.Equal("Wrong answer! Every one of your answers is wrong!", tablet.transform.Find("Backplate/Text").GetComponent<Text>().text);
		tablet.closeDialog();
		Frames(5);

		DiesInItsSequence(boss, script, 100);
		Frames(1);
		Assert.Equal("No! You cannot solve me! I am unsolvable!", Object.FindObjectOfType<DialogTabletV2Controller>().transform.Find("Backplate/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void TheSummerBossGlitchesThrowsSpikesAndEnergyBallsCallsAddsAndIsHurtOnlyThroughItsWeakPoint()
	{
		GameObject prefab = Boss(2, typeof(BossSeason2Controller));
		// Immune everywhere but the Achilles box.
		prefab.GetComponent<MonsterController>().immuneToDamages = true;
		BossSeason2Controller b = prefab.GetComponent<BossSeason2Controller>();
		b.achilessPoint = At(LevelScene.Obj("Achilles", prefab, typeof(BoxCollider2D)), -2, 1).GetComponent<BoxCollider2D>();
		b.energyBallPrefab = Shot("EnergyBall");
		b.spikePrefab = Shot("Spike");
		b.energyBallGizmo = At(LevelScene.Obj("EnergyBallGizmo", prefab), -1, 2);
		b.spikeGizmo1 = At(LevelScene.Obj("SpikeGizmo1", prefab), -1, -1);
		b.spikeGizmo2 = At(LevelScene.Obj("SpikeGizmo2", prefab), -1, -2);
		b.energyBallInterval = 0.2f;
		b.energyBallSpeed = 3;
		b.energyBallMaxAngle = 20;
		b.energyBallAngleStep = 10;
		b.glitchInterval = 5;
		b.glitchIntervalRandom = 1;
		b.glitchDuration = 1;
		b.glitchDurationRandom = 0.5f;
		b.glitchSounds = new[] { new AudioClip { name = "Glitch" } };
		language = "ru";
		GameMainScript main = Level("2-13-2", "1|BossSeason2;4;0\n200|Minion;4;0", prefab);
		MonsterController boss = Spawned("BossSeason2");
		Frames(1);
		BossSeason2Controller script = boss.GetComponent<BossSeason2Controller>();
		Assert.Equal(new Vector3(7.54f, 1.61f, 0), boss.transform.position);
		Assert.Equal("Баггер", GameObject.Find("BossHPBar(Clone)").GetComponentInChildren<Text>().text);

		AnalogGlitch analog = Camera.main.GetComponent<AnalogGlitch>();
		DigitalGlitch digital = Camera.main.GetComponent<DigitalGlitch>();
		EngineHost.Run(2.9f);
		Assert.False(analog.enabled);
		EngineHost.Run(0.2f);
		Assert.True(analog.enabled && digital.enabled);
		// The first glitch falls between 2.9 and 3.1 s and lasts until before 4.7 s; these
		// strengths are the ones expected for it.
		Assert.Equal(new[] { 0.249f, 0.315f, 0.089f }, new[] { analog.scanLineJitter, analog.colorDrift, digital.intensity });
		EngineHost.Run(1.6f);
		Assert.False(analog.enabled || digital.enabled);

		script.createSpikes();
		Rigidbody2D[] spikes = Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.name == "Spike(Clone)").ToArray();
		Assert.Equal(script.spikeGizmo1.transform.position, spikes[0].transform.position);
		Assert.Equal(script.spikeGizmo2.transform.position, spikes[1].transform.position);
		// The spikes leave at -12 and 11 degrees, measured from the leftward direction.
		Assert.Equal(new[] { -12.0, 11.0 }, spikes.Select(r => Math.Round(Math.Atan2(r.velocity.y, -r.velocity.x) * 180 / Math.PI, 1)));

		script.startCreatingEnergyBalls();
		EngineHost.Run(0.55f);
		script.stopCreatingEnergyBalls();
		EngineHost.Run(0.5f);
		Rigidbody2D[] balls = Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.name == "EnergyBall(Clone)").ToArray();
		// A ball every 0.2 s over 0.55 s gives three, each angle stepping down by 10 degrees.
		Assert.Equal(new[] { -3.0, -13.0, -23.0 }, balls.Select(r => Math.Round(Math.Atan2(r.velocity.y, -r.velocity.x) * 180 / Math.PI, 1)));

		script.spawnAdd();   // one or two, and one more per difficulty step, in a column past the field's edge
		MonsterController[] adds = Find("Add");
		Assert.InRange(adds.Length, 3, 4);
		// The adds stand in a column spaced 1.54 apart, from x 7.55.
		for (int i = 0; i < adds.Length; i++) Assert.Equal(7.55f + 1.54f * i, adds[i].transform.position.x, 3);

		Shoot(boss, 50, 10);
		// A hit on the body does nothing.
		Assert.Equal(300, boss.health);
		Shoot(boss, 50, 10, script.achilessPoint.transform.position);
		// At the weak point, 10 armour comes off, then 50 - 20 = 30 health.
		Assert.Equal(new[] { 20, 270 }, new[] { boss.armor, boss.health });

		script.glitchStart();
		script.startCreatingEnergyBalls();
		DiesInItsSequence(boss, script, 100);
		// After death no glitch starts and no more energy balls come.
		script.glitchStart();   // none after death
		Assert.False(analog.enabled);
		Assert.Equal(3, Count("EnergyBall"));
	}

	[Theory]
	[InlineData(3, "Осінній жах")]
	[InlineData(4, "Зимовий жах")]
	public void TheAutumnAndWinterBossesAttackInTheirPatternFlyTheirAddsOutAndTheirDeathEndsTheLevel(int season, string name)
	{
		GameObject prefab = Boss(season, season == 3 ? typeof(BossSeason3Controller) : typeof(BossSeason4Controller));
		language = "uk";
		// Difficulty 3, and a single wave, so the boss's death is the level's end.
		GameMainScript main = Level(season + "-13-3", "1|BossSeason" + season + ";4;0", prefab);
		MonsterController boss = Spawned("BossSeason" + season);
		Frames(1);
		Component script = boss.GetComponent(season == 3 ? typeof(BossSeason3Controller) : typeof(BossSeason4Controller));
		Assert.Equal(new Vector3(7.54f, 1.61f, 0), boss.transform.position);
		Assert.Equal(name, GameObject.Find("BossHPBar(Clone)").GetComponentInChildren<Text>().text);
		EngineHost.Run(6.1f);
		// Three attacks by 6.1 s, in this order.
		Assert.Equal(new[] { "Attack2", "Attack3", "Attack1" }, boss.anim.triggers);

		((dynamic)script).spawnAdd();
		MonsterController add = Find("Add").Single();
		Assert.Equal(200, add.health);
		// Each add spends 0.961 s growing in.
		Assert.Equal(0.961f, add.timeSpawningEnd - add.timeSpawened, 3);
		EngineHost.Run(1f);
		Assert.False(add.spawningState);
		Assert.InRange(add.transform.position.x, 7.54f - 3.4f, 7.54f - 2.2f);
		Assert.InRange(add.transform.position.y, -3.776f, 0.051f);   // lanes 1 to 18 of 20

		// The add is killed first so the field is empty when the boss dies.
		add.killMonster();
		DiesInItsSequence(boss, script, 150);
		EngineHost.Run(0.6f);
		Assert.True(main.gameEnded);
	}
}
