/*
 * Plays whole levels in the game's own scene. Each test registers a level text as the asset under
 * Levels/ plus the level code, starts the menu scene to get a GameControl, and lets an optional
 * callback set skills on it. It then opens the level scene and advances simulated time with
 * EngineHost.Run or Frames. A level text is two header lines, then one line per wave: a start
 * time, then pipe-separated monsters, each a family, a lane and a third number that the first test
 * shows moves the spawn further right. Helpers find spawned objects, send trigger messages by hand
 * in place of physics contacts, and hold a finger down for exactly one frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Playing a level (GameMainScript and its parts).</summary>
public class LevelTests : GameTest
{
	/// <summary>
	/// One minion in lane 4 at 1 s, plus a second wave at 90 s, so killing the first monster does
	/// not clear the last wave within a test's span.
	/// </summary>
	const string OneMinion = "Test\nTest\n1|Minion;4;0\n90|Minion;4;0";
	/// <summary>
	/// Overwritten by every Level call, so in a test that opens two levels it holds the later
	/// level's control.
	/// </summary>
	GameControl control;

	/// <summary>Starts a level after the skills are set; a level text given here stands in for its file.</summary>
	GameMainScript Level(string code, string file, Action<GameControl> skills = null)
	{
		// With a null text nothing is registered, and the code must name a level file the game
		// already ships.
		if (file != null) EngineHost.RegisterAsset("Levels/" + code, new TextAsset(file));
		control = StartMenuScene();
		// Skills go on the control after the menu has made it but before the level opens, so the
		// level's start reads the new values.
		skills?.Invoke(control);
		return LevelScene.Open(control, code);
	}

	static MonsterController[] Monsters() { return Object.FindObjectsOfType<MonsterController>(); }
	static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
	/// <summary>
	/// Instantiated objects carry Unity's "(Clone)" suffix, so this counts only spawned copies and
	/// never the prefab asset itself.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<Transform>().Count(t => t.name == name + "(Clone)"); }
	/// <summary>
	/// Delivers the shot's collider straight to the handler by name, so the hit does not depend on
	/// physics overlap or timing.
	/// </summary>
	static void Hit(Component target, GameObject shot, string message = "OnTriggerEnter2D") { target.SendMessage(message, shot.GetComponent<Collider2D>()); }

	/// <summary>A finger on the screen over a world point for one frame.</summary>
	static void Touch(Vector3 world, TouchPhase phase)
	{
		// The touch is set, one frame reads it, and then the list is emptied so the next frame
		// sees no finger at all.
		EngineHost.SetTouches(new Touch(Camera.main.WorldToScreenPoint(world), phase));
		Frames(1);
		EngineHost.SetTouches();
	}

	[Fact]
	public void WavesSpawnAtTheirTimesAndLanesFromTheLevelFile()
	{
		// The file's points read the same on a device that writes decimals with a comma.
		CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		// A culture that swaps the separators, so "1.0" or "50.0" would misread if parsing
		// followed the current culture.
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		// The comma culture is active only while the level opens, which is where the file must be
		// read for this test to mean anything.
		CultureInfo.CurrentCulture = comma;
		GameMainScript main = Level("3-2-1", "Test\nTest\n1.0|Minion;2;0|Dragon;6;50.0\n5|Sock;-1;0");
		CultureInfo.CurrentCulture = culture;
		// The first wave starts at 1.0 s: nothing at 0.8 s, and both monsters are on the field by
		// 1.2 s.
		EngineHost.Run(0.8f);
		Assert.Empty(Monsters());
		EngineHost.Run(0.4f);
		MonsterController[] wave = Monsters();
		Assert.Equal(new[] { "minion", "dragon" }, wave.Select(m => m.family));
		// Lane maps to height as -4 + lane * 0.5625: lane 2 gives -2.875 and lane 6 gives -0.625.
		Assert.Equal(-4 + 2 * 0.5625f, wave[0].transform.position.y, 3);
		Assert.Equal(-4 + 6 * 0.5625f, wave[1].transform.position.y, 3);
		Assert.InRange(wave[0].transform.position.x, 6.8f, 7f);
		// The dragon's third number of 50.0 places it about 5.5 units further right than the
		// minion's 0.
		Assert.InRange(wave[1].transform.position.x, 12.3f, 12.5f);
		Assert.Equal(1, main.currentWave);

		// At 4.9 s the wave at 5 s has not yet come; 0.2 s more brings it.
		EngineHost.Run(3.7f);
		Assert.Equal(2, Monsters().Length);
		EngineHost.Run(0.2f);
		// The file gives the sock lane -1; the parsed data holds a lane from 1 to 7 instead, so
		// the test reads it back rather than predicting it.
		int lane = main.currentLevelData.waves[1].monsters[0].position;
		Assert.InRange(lane, 1, 7);
		Assert.Equal(-4 + lane * 0.5625f, Monsters()[2].transform.position.y, 3);
		Assert.Equal(2, main.currentWave);
	}

	[Fact]
	public void StatsFollowTheSkillsAndMonstersTheDifficulty()
	{
		// Magic damage skill 10 lifts the force ball from its base to 12, tree skill 2 lifts the
		// tree from 25 to 35, and magic skill 10 unlocks both force ball variants.
		GameMainScript main = Level("3-2-3", "Test\nTest\n1|Cabanini;4;0", c => { c.skillMagicDamageHP = 10; c.skillTreeHP = 2; c.skillMagicSkill = 10; });
		Assert.Equal(12, main.FroceBallDamageHP);
		Assert.Equal(35, main.treeHealthMax);
		Assert.Equal("35/35", main.treeHealthBarText.GetComponent<Text>().text);
		Assert.True(main.foreceBallSpearAvailible && main.foreceBallSpreadAvailible);
		EngineHost.Run(1.2f);
		MonsterController monster = Monsters().Single();
		// On difficulty 3 the cabanini's 40 health and 4 armour become 400 and 40, its attack of 3
		// becomes 6, and its 5 onirs become 15.
		Assert.Equal(new[] { 400, 400, 40, 40, 6, 15 }, new[] { monster.health, monster.healthMax, monster.armor, monster.armorMax, monster.attackDamage, monster.onirs });
	}

	[Theory]
	[InlineData(0, 1, 0, 100)]   // simple
	[InlineData(1, 1, 1, 100)]   // spear: pierces one monster, then loses 88% of its damage
	[InlineData(10, 2, 0, 60)]   // spread: two shots of 60% each
	public void ForceBallFromTouchAndTheHerosFireEventHitsAMonster(int skill, int shots, int pierce, int percent)
	{
		// The second minion shares the first one's lane, with a third number of 10 placing it
		// behind the first, so a piercing ball can reach it.
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Minion;4;0|Minion;4;10", c => { c.skillMagicSkill = skill; c.skillMagicDamageHP = 10; });
		EngineHost.Run(1.2f);
		MonsterController first = Monsters()[0], second = Monsters()[1];
		Touch(first.transform.position, TouchPhase.Began);
		// The touch only starts the hero's fire animation; the ball appears when the animation
		// event calls the next method.
		Assert.True(main.Hero.GetComponent<Animator>().GetBool("FireForceBall"));
		main.HeroScript.fireArrowMakeProjectileNow();
		GameObject[] balls = Tagged("ForceBall");
		Assert.Equal(shots, balls.Length);
		// Read from the first ball only; with spread both balls are expected to carry the same
		// value.
		Assert.Equal(pierce, balls[0].GetComponent<ForceBallMover>().pearceTargets);
		Frames(1);

		Hit(first, balls[0]);
		// Force ball damage 12 times the percent, rounded: 100% takes 12 (health 28), and spread's
		// 60% is 7.2, rounded to 7 (health 33).
		Assert.Equal(40 - Mathf.RoundToInt(12 * percent / 100f), first.health);
		if (pierce > 0)
		{
			Hit(second, balls[0]);
			// After piercing, the ball keeps 12% of its damage: 12 * 0.12 = 1.44, floored to 1, so
			// the second minion drops to 39.
			Assert.Equal(40 - Mathf.FloorToInt(12 * 0.12f), second.health);
		}
		Frames(1);
		// Unity's bool conversion is false for a destroyed object, so this checks the ball is gone
		// after the frame.
		Assert.False(balls[0]);
		// Two bloops without piercing, and one more for the pierced hit.
		Assert.Equal(pierce + 2, Count("ForceBallBloop"));
		Touch(first.transform.position, TouchPhase.Ended);
		Assert.False(main.Hero.GetComponent<Animator>().GetBool("FireForceBall"));
	}

	[Theory]
	[InlineData(0, false, false)]   // simple
	[InlineData(1, true, false)]    // arsen: burning coals
	[InlineData(10, false, true)]   // slow (both learnt: slow is chosen)
	public void FireballFromTouchAndTheHerosFireEventBurstsOnAMonster(int skill, bool arsen, bool slow)
	{
		// Fireball damage skill 2 is expected to take 10 from the minion's 40 health; fireball
		// skill 10 learns both variants, and slow is the one picked.
		GameMainScript main = Level("3-2-1", OneMinion, c => { c.skillFireballSkill = skill; c.skillFireballDamageHP = 2; });
		EngineHost.Run(1.2f);
		MonsterController monster = Monsters().Single();
		// The fireball group must be selected before the touch, or the touch fires a force ball.
		main.changeWeapon("FireBall");
		Touch(monster.transform.position, TouchPhase.Began);
		Assert.True(main.Hero.GetComponent<Animator>().GetBool("FireFireBall"));
		main.HeroScript.fireFireBallMakeProjectileNow();
		Assert.Single(Tagged("FireBall"));
		Assert.Equal(1, Count("FireBallTarget"));

		// 1.2 s is enough for the fireball to reach its target marker and burst.
		EngineHost.Run(1.2f);
		Assert.Empty(Tagged("FireBall"));
		Assert.Equal(0, Count("FireBallTarget"));
		Assert.Equal(1, Count("FireBallBloop"));
		Assert.Equal(30, monster.health);
		Assert.Equal(arsen ? 1 : 0, Tagged("Coals").Length);
		Assert.Equal(slow ? 1 : 0, main.monstersSlowed);
		// The minion's base speed is 0.5, and slow multiplies it by the level's slow rate.
		Assert.Equal(slow ? 0.5f * main.fireBallSlowRate : 0.5f, monster.speed, 3);
		if (arsen)
		{
			Assert.Equal(main.fireBallArsenLifeTime, Tagged("Coals")[0].GetComponent<ArsenCoalsController>().lifetime);
			// Burning coals work through the monster's GroundCollider child and on stay contacts,
			// not on enter.
			Hit(monster.transform.Find("GroundCollider"), Tagged("Coals")[0], "OnTriggerStay2D");
			Frames(1);
			Assert.Equal(30 - main.fireBallArsenDamage, monster.health);
			Assert.Equal(1, main.monstersArsened);
		}
	}

	[Fact]
	public void WeaponButtonsSwitchGroupsAndToggleTheLearntVariants()
	{
		// Both skills at 10 unlock both variants of both weapons, so each button can toggle.
		GameMainScript main = Level("3-2-1", OneMinion, c => { c.skillMagicSkill = 10; c.skillFireballSkill = 10; });
		Image force = main.forceBallButton.GetComponent<Image>(), fire = main.fireBallButton.GetComponent<Image>();
		Func<GameObject, bool> glow = b => b.transform.Find("GlowOverlay").GetComponent<Image>().enabled;
		// At the start force balls are selected with spread shown, and fireballs show slow.
		Assert.Equal(main.forceBallIconSpreadTexture, force.sprite);
		Assert.Equal(main.fireBallIconSlowTexture, fire.sprite);
		Assert.True(glow(main.forceBallButton) && !glow(main.fireBallButton));

		// Choosing the group that is already selected toggles its variant: spread becomes spear,
		// and the back image shows the other one.
		main.changeWeapon("ForceBall");
		Assert.Equal(main.forceBallIconSpearTexture, force.sprite);
		Assert.Equal(main.forceBallIconSpreadTexture, main.forceBallButtonBack.GetComponent<Image>().sprite);
		// Choosing another group only moves the glow; its variant is not toggled on this first
		// press.
		main.changeWeapon("FireBall");
		Assert.True(!glow(main.forceBallButton) && glow(main.fireBallButton));
		Assert.Equal(main.fireBallIconSlowTexture, fire.sprite);
		main.changeWeapon("FireBall");
		Assert.Equal(main.fireBallIconArsenTexture, fire.sprite);

		main.inputActiveParse(new Vector3(3, -2, 0));
		main.HeroScript.fireFireBallMakeProjectileNow();
		FireBallMover ball = Tagged("FireBall")[0].GetComponent<FireBallMover>();
		// The arsen variant gives the ball a coal lifetime and no slow time.
		Assert.True(ball.arsenLifeTime > 0 && ball.slowTime == 0);
		main.changeWeapon("ForceBall");
		main.inputActiveParse(new Vector3(3, -2, 0));
		main.HeroScript.fireArrowMakeProjectileNow();
		// Returning to force balls keeps the spear variant chosen before.
		Assert.Equal(main.forceBallSpearTargets, Tagged("ForceBall")[0].GetComponent<ForceBallMover>().pearceTargets);
	}

	[Fact]
	public void NutIsDraggedDroppedAndExplodesWhenMonstersBreakIt()
	{
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Cabanini;4;0");
		EngineHost.Run(1.2f);
		MonsterController monster = Monsters().Single();
		// Starts aiming a nut through the arcane marker that follows the finger.
		main.createNutThroughArcane(main.nutButton);
		GameObject arcane = GameObject.Find("NutArcane(Clone)");
		Assert.True(main.Hero.GetComponent<Animator>().GetBool("NutAim"));
		// At x 8.5 the arcane hides and the cancel icon shows, meaning a drop there would be
		// cancelled.
		main.inputActiveParse(new Vector3(8.5f, -1, 0));
		Assert.False(arcane.GetComponent<Renderer>().enabled);
		Assert.True(arcane.transform.Find("CancelNutArcaneIcon").GetComponent<Renderer>().enabled);
		// One unit in front of the monster, so the landed nut stands in its path.
		Vector3 drop = monster.transform.position - new Vector3(1, 0, 0);
		Touch(drop, TouchPhase.Moved);
		Assert.True(arcane.GetComponent<Renderer>().enabled);
		Touch(drop, TouchPhase.Ended);
		NutController nut = Tagged("Nut").Single().GetComponent<NutController>();
		Assert.False(arcane);
		Assert.Contains("NutFire", main.Hero.GetComponent<Animator>().triggers);
		Assert.False(main.nutButton.GetComponent<Button>().interactable);

		Frames(1);
		// the shadow starts from nothing at the drop height
		Assert.InRange(GameObject.Find("Shadow(Clone)").GetComponent<SpriteRenderer>().color.a, 0f, 0.05f);
		// Frames run until the nut stops falling, up to 100 frames so a nut that never lands fails
		// the asserts rather than hangs.
		for (int i = 0; i < 100 && nut.GetComponent<Rigidbody2D>().velocity.y != 0; i++) Frames(1);
		Assert.Equal(drop.x, nut.transform.position.x, 3);
		Assert.InRange(nut.transform.position.y, drop.y, drop.y + 0.35f);
		Assert.True(nut.GetComponent<BoxCollider2D>().enabled);
		Assert.Contains("nut-on-earth", nut.GetComponent<Animator>().triggers);
		Hit(monster.transform.Find("GroundCollider"), GameObject.Find("NutLandingDamage(Clone)"));
		// The landing damage object takes the landing armour damage off the cabanini's 4 armour.
		Assert.Equal(4 - main.nutLandDamageArmor, monster.armor);
		// The ground collider touching the nut makes the nut the monster's obstacle.
		Hit(nut, monster.transform.Find("GroundCollider").gameObject);
		Assert.Equal(nut.gameObject, monster.obstacle);

		// Attack damage 100 lets one bite break the nut, which then explodes.
		monster.attackDamage = 100;
		Frames(1);
		monster.attackTree();
		Frames(2);
		Assert.False(nut);
		// The explosion's health damage is reduced by the armour left after landing, e.g. 10
		// damage against 2 armour leaves 40 - 8.
		Assert.Equal(40 - (main.nutDamageHP - monster.armor), monster.health);
		Assert.Equal(1, main.nutUsedOnThisLevel);
	}

	[Fact]
	public void FairyShootsTheNearestMonsterAndCastsItsSpecial()
	{
		GameMainScript main = Level("3-2-1", OneMinion);
		// By 1.3 s the minion is out and the fairy has already fired at it.
		EngineHost.Run(1.3f);
		MonsterController monster = Monsters().Single();
		GameObject shot = Tagged("FairProjectile").Single();
		EngineHost.Run(0.3f);
		// The shot turns toward the minion, which stands below it.
		Assert.True(shot.GetComponent<Rigidbody2D>().velocity.y < 0);   // turned down toward the monster
		Hit(monster, shot);
		Frames(1);
		Assert.False(shot);
		Assert.Equal(40 - main.fairDamageHP, monster.health);

		main.startFairSpecialAttack();
		Assert.Contains("superspell", main.fair.GetComponent<Animator>().triggers);
		// The special is cast by the fairy's animation event, called here by hand after the
		// trigger.
		main.fair.GetComponent<FairController>().executeFairSpecialAttack();
		Frames(1);
		Assert.False(main.fairSpecialButton.GetComponent<Button>().interactable);
		Hit(monster, Tagged("FairProjectileSpecial").Single());
		GameObject splash = Tagged("FairProjectileSpecialBloop").Single();
		// The splash collider's radius is half the configured splash size, that size being a
		// diameter.
		Assert.Equal(0.5f * main.fairSpecialDamageSplashSize, splash.GetComponent<CircleCollider2D>().radius);
		Hit(monster, splash);
		Assert.Equal(40 - main.fairDamageHP - main.fairSpecialDamageHP, monster.health);
		Assert.Equal(1, main.fairUsedOnThisLevel);
	}

	[Fact]
	public void APowerUpDroppedByItsCarrierIsTakenAndWearsOff()
	{
		GameMainScript main = Level("3-2-1", OneMinion, c => c.skillMagicDamageHP = 10);
		// Forces a power-up onto the first wave, with type 0 being quad damage.
		main.powerUpsOnThisLevel = true;
		main.wavePowerUp = 0;
		main.powerUpType = 0;
		EngineHost.Run(1.2f);
		PowerUpController powerUp = Object.FindObjectOfType<PowerUpController>();
		// The icon can only be taken once its carrier is dead.
		Assert.False(powerUp.icon.GetComponent<Button>().interactable);
		Monsters().Single().killMonster();
		Frames(1);
		Assert.True(powerUp.icon.GetComponent<Button>().interactable);

		powerUp.getPowerUp();
		// Quad damage is four times the force ball's 12.
		Assert.Equal(48, main.FroceBallDamageHP);
		Assert.Equal("Quad damage", GameObject.Find("PowerUpAnimation(Clone)").GetComponent<PowerUpAnimController>().text.GetComponent<Text>().text);
		Assert.True(main.powerUpHeroLightups[0].GetComponent<ParticleSystem>().emission.enabled);
		Assert.Equal(1, main.powerupsTaken);
		// Quad damage lasts 10 s, so at 10.1 s the damage and the hero's glow are back to normal.
		EngineHost.Run(10.1f);
		Assert.Equal(12, main.FroceBallDamageHP);
		Assert.False(main.powerUpHeroLightups[0].GetComponent<ParticleSystem>().emission.enabled);
	}

	[Fact]
	public void AComboPaysItsOnirsWhenItRunsOut()
	{
		// Two minions in the first wave give a two-kill combo; the wave at 90 s keeps the level
		// open.
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Minion;4;0|Minion;2;0\n90|Minion;4;0");
		EngineHost.Run(1.2f);
		foreach (MonsterController m in Monsters()) m.killMonster();
		Frames(1);
		Assert.True(main.comboCounterCnt.activeSelf);
		Assert.Equal("<size=70>x</size>2", main.comboCounter.GetComponent<Text>().text);
		// Two kills at 5 onirs each, paid at once; the combo bonus is held back.
		Assert.Equal(10, main.onirsGotOnLevel);
		EngineHost.Run(2.1f);
		// When the combo runs out about 2 s later it pays 2 more onirs, one per kill in this case,
		// and the counter hides.
		Assert.Equal(12, main.onirsGotOnLevel);
		Assert.Equal(0, main.currentCombo);
		Assert.False(main.comboCounterCnt.activeSelf);
		// Paid onirs fly off as two Onir objects, which are gone within 3 s, flashing the tree.
		Assert.Equal(2, Count("Onir"));
		EngineHost.Run(3f);
		Assert.Equal(0, Count("Onir"));
		Assert.Contains("flash", GameObject.Find("TreeCnt").GetComponent<Animator>().triggers);
	}

	[Fact]
	public void TheTreeIsHitRegeneratesAndShowsItOnItsBar()
	{
		GameMainScript main = Level("3-2-1", OneMinion);
		EngineHost.Run(1.2f);
		MonsterController monster = Monsters().Single();
		// Moves the minion to x -3.5 so that it is in reach of the tree.
		monster.transform.position = new Vector3(-3.5f, monster.transform.position.y, 0);
		EngineHost.Run(1f);
		Assert.Contains("attack", monster.anim.triggers);
		monster.attackTree();
		// A minion's attack takes 3 from the tree's 25 health.
		Assert.Equal(22, main.treeHealth);
		Assert.Equal(22 / 25f, main.treeHealthBar.GetComponent<Image>().fillAmount, 3);
		Assert.Equal("22/25", main.treeHealthBarText.GetComponent<Text>().text);
		// The heartbeat speeds up with lost health as 1 + 2 * lost / max: 1 + 2 * 3 / 25 = 1.24.
		Assert.Equal(1 + 2 * 3 / 25f, main.treeHealthBarMainObj.GetComponent<Animator>().GetFloat("heartbeat"), 3);
		// The yellow bar lags the health bar and only falls after a delay.
		Assert.Equal(1f, main.treeHealthBarYellow.GetComponent<Image>().fillAmount);
		monster.killMonster();
		EngineHost.Run(2f);
		Assert.Equal(22 / 25f, main.treeHealthBarYellow.GetComponent<Image>().fillAmount, 3);
		EngineHost.Run(28f);
		// After 30 s in all, the tree has regenerated 1 health point.
		Assert.Equal(23, main.treeHealth);
		Assert.Equal(1, main.treeHPregenerated);
	}

	[Fact]
	public void TheLevelIsWonWhenTheLastWaveIsClearedAndLostAtZeroHealth()
	{
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Minion;4;0");
		EngineHost.Run(1.2f);
		Monsters().Single().killMonster();
		// Clearing the last wave ends the level within 0.6 s, and a tree with no damage scores
		// 100%.
		EngineHost.Run(0.6f);
		Assert.True(main.gameEnded);
		Assert.Equal(100, Object.FindObjectOfType<VictoryMenuScript>().lifePercents);

		main = Level("3-3-1", "Test\nTest\n1|Minion;4;0\n30|Minion;4;0");
		EngineHost.Run(1.2f);
		main.onirsGotOnLevel = 10;
		main.attackTreeHit(30);
		// A 30-point hit on a 25-health tree loses the level at once.
		Assert.True(main.gameEnded);
		// The loss screen is expected to show 5 of the 10 onirs earned.
		Assert.Equal(5, Object.FindObjectOfType<LooseMenuScript>().onirs);
		Frames(1);
		// After the loss, monsters are halted.
		Assert.Equal(0f, Monsters().Single().GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void AnEmptyFieldBringsTheNextWaveForwardOnlyOnceTheNextLevelIsOpen()
	{
		const string twoWaves = "Test\nTest\n1|Minion;4;0\n20|Minion;4;0";
		GameMainScript main = Level("3-2-2", twoWaves);
		EngineHost.Run(1.2f);
		Monsters().Single().killMonster();
		EngineHost.Run(1f);
		// On 3-2-2, with 3-3 not open, clearing the field does not bring wave 2 forward from its
		// time of 20 s.
		Assert.Equal(1, main.currentWave);

		// Once "3-4" is open, the next level after 3-3, the empty field calls wave 2 early.
		main = Level("3-3-2", twoWaves, c => c.levelsOpen["3-4"] = true);
		EngineHost.Run(1.2f);
		Monsters().Single().killMonster();
		EngineHost.Run(1f);
		Assert.Equal(2, main.currentWave);
		Assert.Single(Monsters());
	}

	[Fact]
	public void BossLevelsUseTheLowerDifficultyMultipliersAndCarryNoPowerUps()
	{
		// Level 13 is the boss level; difficulty 2 there multiplies by 3 for health and armour, 1
		// for attack, and 2 for onirs: 40, 4, 3, 5 give 120, 12, 3, 10.
		GameMainScript main = Level("3-13-2", "Test\nTest\n1|Cabanini;4;0\n2|Cabanini;4;0\n3|Cabanini;4;0\n4|Cabanini;4;0");
		Assert.False(main.powerUpsOnThisLevel);
		EngineHost.Run(1.2f);
		MonsterController monster = Monsters().Single();
		// Only one of the four waves is due by 1.2 s, so exactly one cabanini is expected.
		Assert.Equal(new[] { 120, 12, 3, 10 }, new[] { monster.health, monster.armor, monster.attackDamage, monster.onirs });
	}

	[Fact]
	public void AimIsClampedHeldOffWhileTheUIHasFocusAndANutDroppedOutsideIsCancelled()
	{
		GameMainScript main = Level("3-2-1", OneMinion);
		main.inputActiveParse(new Vector3(-4, 40, 0));
		// Aiming far above the hero is expected to clamp the look angle at 37.5 degrees.
		Assert.Equal(37.5f, main.HeroScript.lookAngle);
		main.endOfActiveInput();
		// With a UI element selected, field input is ignored, so no shot starts.
		GameObject.Find("EventSystem").GetComponent<UnityEngine.EventSystems.EventSystem>().SetSelectedGameObject(main.nutButton);
		main.inputActiveParse(new Vector3(3, -2, 0));
		Assert.False(main.Hero.GetComponent<Animator>().GetBool("FireForceBall"));

		main.createNutThroughArcane(main.nutButton);
		// A nut released at x 8.5 is cancelled: no nut appears, the button can be used again, and
		// the aim pose ends.
		main.inputActiveParse(new Vector3(8.5f, -1, 0));
		main.endOfActiveInput();
		Frames(1);
		Assert.Empty(Tagged("Nut"));
		Assert.True(main.nutButton.GetComponent<Button>().interactable);
		Assert.False(main.Hero.GetComponent<Animator>().GetBool("NutAim"));
	}

	[Fact]
	public void RapidFireDoublesTheFireRatesForItsTimeAndRechargeReadiesBothAbilities()
	{
		GameMainScript main = Level("3-2-1", OneMinion);
		Animator hero = main.Hero.GetComponent<Animator>();
		float rate = hero.GetFloat("FireForceBallRate");
		// Rapid fire returns its duration of 10 s and doubles the hero's fire rate for that long.
		Assert.Equal(10f, main.usePowerUp(1));
		Assert.Equal(2 * rate, hero.GetFloat("FireForceBallRate"));
		EngineHost.Run(10.1f);
		Assert.Equal(rate, hero.GetFloat("FireForceBallRate"));

		main.startFairSpecialAttack();
		main.fair.GetComponent<FairController>().executeFairSpecialAttack();
		Frames(1);
		Assert.False(main.fairSpecialButton.GetComponent<Button>().interactable);
		// Recharge has no duration, so it returns 0 and readies the fairy's special on the next
		// frame.
		Assert.Equal(0f, main.usePowerUp(3));
		Frames(1);
		Assert.True(main.fairSpecialButton.GetComponent<Button>().interactable);
	}

	[Fact]
	public void ASingleKillPaysNoComboAndATreeHitPaysThePendingOne()
	{
		// The first wave at 1 s is a single minion; the second, at 4 s, has two.
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Minion;4;0\n4|Minion;4;0|Minion;2;0\n90|Minion;4;0");
		EngineHost.Run(1.2f);
		Monsters().Single().killMonster();
		EngineHost.Run(2.5f);
		Assert.Equal(0, main.currentCombo);
		// One kill pays its 5 onirs and no combo bonus.
		Assert.Equal(5, main.onirsGotOnLevel);
		EngineHost.Run(0.5f);
		foreach (MonsterController m in Monsters()) m.killMonster();
		// A zero-damage tree hit leaves the pending combo of 2 alone.
		main.attackTreeHit(0);
		Assert.Equal(2, main.currentCombo);
		main.attackTreeHit(1);
		Assert.Equal(0, main.currentCombo);
		// A real tree hit pays the combo: 5 + 2 * 5 + 2 = 17.
		Assert.Equal(17, main.onirsGotOnLevel);
	}

	[Fact]
	public void TheFireballSplashSparesMonstersOutOfReachAndAMissedForceBallLeavesTheField()
	{
		// Lane 1 and lane 7 lie 6 * 0.5625 = 3.375 units apart, outside the fireball's splash.
		GameMainScript main = Level("3-2-1", "Test\nTest\n1|Minion;1;0|Minion;7;0\n90|Minion;4;0", c => c.skillFireballDamageHP = 2);
		EngineHost.Run(1.2f);
		MonsterController near = Monsters()[0], far = Monsters()[1];
		main.changeWeapon("FireBall");
		main.inputActiveParse(near.transform.position);
		main.HeroScript.fireFireBallMakeProjectileNow();
		EngineHost.Run(1.2f);
		Assert.Equal(new[] { 30, 40 }, new[] { near.health, far.health });

		main.changeWeapon("ForceBall");
		// A ball aimed low, at (3, -4), misses every monster and leaves the field within three
		// frames without bursting.
		main.inputActiveParse(new Vector3(3, -4, 0));
		main.HeroScript.fireArrowMakeProjectileNow();
		Frames(3);
		Assert.Empty(Tagged("ForceBall"));
		Assert.Equal(0, Count("ForceBallBloop"));
	}

	[Fact]
	public void EveryLevelTheMenusStartHasItsFileWithMoreWavesThanItsDialogSlots()
	{
		// Opens a real level so that getLevelData and prepareDialogTabletsV2 have a main script to
		// run in.
		GameMainScript main = Level("4-1-2", null);
		string[] families = { "Minion", "Cabanini", "Dragon", "Sock", "Dogemon" };
		main.nextLevelOpened = false;
		// 1-0-1 plus every season 1 to 4, level 1 to 13 and difficulty 1 to 3: 157 level codes.
		foreach (string code in new[] { "1-0-1" }.Concat(from s in Enumerable.Range(1, 4) from l in Enumerable.Range(1, 13) from d in Enumerable.Range(1, 3) select s + "-" + l + "-" + d))
		{
			int[] parts = code.Split('-').Select(int.Parse).ToArray();
			LevelData level = main.getLevelData(code);
			Assert.True(level.waves.Length >= 5, code);
			// The && binds tighter than ||, so a boss name is accepted only when it matches the
			// code's season and the level is 13.
			Assert.All(level.waves.SelectMany(w => w.monsters), m => Assert.True(families.Contains(m.monster) || m.monster == "BossSeason" + parts[0] && parts[1] == 13, code + " " + m.monster));
			// Gives each wave an empty dialog, so preparing the tablets is checked against every
			// wave count without throwing.
			main.dialogData = new DialogsData(level.waves.Length);
			for (int k = 0; k < level.waves.Length; k++) main.dialogData.dialogs[k] = new DialogWaveData(0);
			main.prepareDialogTabletsV2(parts[0], parts[1], parts[2]);
		}
	}
}
