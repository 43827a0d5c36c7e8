/*
 * Runs a boss that stands at a fixed spot and is driven each frame by Update. Update fires attack
 * animation triggers in a repeating 17-step order and shows two dialog lines as health falls past
 * 60% and then 30%. It also launches energy balls while that mode is on and switches camera glitch
 * effects on and off on a randomized timer. When MonsterController health first reaches zero, a
 * one-time death sequence stops the emitters, energy balls and glitches. The spike, spawn,
 * explosion, onirs and destroy methods are public and not called anywhere in this class; every
 * method relies on MainScript, which Start sets.
 */
using UnityEngine;
using SmartLocalization;
using GooglePlayGames;

using Kino;

public class BossSeason2Controller : MonoBehaviour {

	/// <summary>
	/// Set by name lookup in Start; every method dereferences it, so any call that runs before
	/// Start fails on null.
	/// </summary>
	GameMainScript MainScript;

	public GameObject explosionOnBossPrefab;
	public AudioClip explosionSmallSound;
	public AudioClip explosionBigSound;

	/// <summary>
	/// Prefabs that spawnAdd picks from uniformly; it must hold at least one entry or the index
	/// into it fails.
	/// </summary>
	public GameObject[] spawns;

	/// <summary>
	/// Seconds between attack triggers.
	/// </summary>
	public float attackInterval;
	private float nextAttackTime;
	private int currentAttackPatternIndex;
	/// <summary>
	/// Recomputed on every spawnAdd call as one eighth of the monster field height.
	/// </summary>
	private float laneHeight;

	/// <summary>
	/// Keeps the death sequence to a single run even though health stays at or below zero on later
	/// frames; glitchStart also returns early once it is set.
	/// </summary>
	private bool triggeredDeath;

	public GameObject[] darknessEmitters;

	/// <summary>
	/// Hashes of the three attack triggers; mosterAttackPattern stores indexes into this array, so
	/// its values must stay within 0 to 2.
	/// </summary>
	private int[] monsterAttacksAnimHashs  = { Animator.StringToHash("Attack1"), 
			Animator.StringToHash("Attack2"),
			Animator.StringToHash("Attack3"),
	};
	/// <summary>
	/// Update walks this with currentAttackPatternIndex and wraps to 0 after the 17th entry; per
	/// cycle Attack1 fires 7 times, and Attack2 and Attack3 fire 5 times each.
	/// </summary>
	private int[] mosterAttackPattern = new int[17] {1, 2, 0, 1, 0, 2, 0, 0, 2, 1, 0, 1, 2, 0, 1, 0, 2};

	public Collider2D achilessPoint;

	public GameObject energyBallGizmo;
	public GameObject energyBallPrefab;
	private bool energyBallCreatingActive;
	private float energyBallNextTime;
	public float energyBallInterval;
	public float energyBallSpeed;
	/// <summary>
	/// Degrees added, plus a fixed 3, to the leftward launch direction of each ball;
	/// createEnergyBall sweeps it back and forth.
	/// </summary>
	private float energyBallCurrentAngle;
	public float energyBallMaxAngle;
	/// <summary>
	/// Degrees added per ball; createEnergyBall negates it at the limit, and
	/// startCreatingEnergyBalls does not reset it, so its sign carries over between runs.
	/// </summary>
	public float energyBallAngleStep;

	public GameObject spikePrefab;
	public GameObject spikeGizmo1;
	public GameObject spikeGizmo2;
	/// <summary>
	/// Monsters placed since the last spawnCounterClear; spawnAdd uses it to push each new monster
	/// further right.
	/// </summary>
	int spawnCounter = 0;

	private bool glitchActive;
	/// <summary>
	/// Time of the next glitch switch, serving both as the end of a glitch and as the start of the
	/// next one.
	/// </summary>
	private float glitchToggleTime;
	public float glitchInterval;
	public float glitchIntervalRandom;
	public float glitchDuration;
	public float glitchDurationRandom;
	public AudioClip[] glitchSounds;

	private int difficulty;
	/// <summary>
	/// Each dialog is shown at most once per boss instance.
	/// </summary>
	private bool showedDialog1, showedDialog2;

	// Use this for initialization
	void Start () {

		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();


		// The boss is moved to this fixed world position whatever position it was instantiated at.
		this.gameObject.transform.position = new Vector3(7.54f, 1.61f, 0);

		// The first attack comes one full interval after Start.
		nextAttackTime = Time.time + attackInterval;
		currentAttackPatternIndex = 0;

		this.gameObject.GetComponent<MonsterController>().offsetLayers(-10000);

		triggeredDeath = false;

		difficulty = MainScript.levelDifficulty;

        // glitchActive starts false, so this first toggle, three seconds in, turns the glitch on.
        glitchToggleTime = Time.time + 3;

	}
	
	// Update is called once per frame
	void Update () {

		// After the game ends nothing here advances: no attacks, dialogs, death sequence, energy
		// balls or glitch toggles.
		if (MainScript.gameEnded)
			return;

		// Once both dialogs have been shown, the health ratio is no longer computed.
		if ((!showedDialog1)||(!showedDialog2))
		{

			// The cast makes this a float division, so health 59 of 100 gives 0.59 instead of
			// integer 0; a healthMax of zero gives infinity or NaN, and NaN passes neither
			// threshold.
			float healthRatio = (float)(this.gameObject.GetComponent<MonsterController>().health) / ((float)this.gameObject.GetComponent<MonsterController>().healthMax);
			// If one hit takes health from above 60% to 30% or below, both dialogs are requested
			// in the same frame, "2-13-1.5" first.
			if ((!showedDialog1) && (healthRatio <= 0.6f))
			{
				// When nextLevelOpened is set, the dialog is skipped but still marked as shown, so
				// it is never retried.
				if (!MainScript.nextLevelOpened)
					MainScript.showDialogV2external(0, new DialogLineData[] { new DialogLineData("2-13-1.5", MainScript.dialogSpriteBoss2, "right", this.MainScript.dialogBugger) });

				showedDialog1 = true;
			}

			if ((!showedDialog2) && (healthRatio <= 0.3f))
			{

				if (!MainScript.nextLevelOpened)
                    MainScript.showDialogV2external(0, new DialogLineData[] { new DialogLineData("2-13-1.6", MainScript.dialogSpriteBoss2, "right", this.MainScript.dialogBugger) });

				showedDialog2 = true;
			}

		}


		// At most one trigger fires per frame, and because the next time counts from now, a late
		// frame shifts the rhythm instead of catching up.
		if (Time.time >= nextAttackTime)
		{
			nextAttackTime = Time.time + attackInterval;

			// Example: on the first attack the index is 0, the pattern entry is 1, and the Attack2
			// trigger is set.
			this.gameObject.GetComponent<MonsterController>().anim.SetTrigger(monsterAttacksAnimHashs [mosterAttackPattern[currentAttackPatternIndex]]);

			currentAttackPatternIndex++;
			if (currentAttackPatternIndex >= mosterAttackPattern.Length)
				currentAttackPatternIndex = 0;


		}

		if (!triggeredDeath)
		if (this.gameObject.GetComponent<MonsterController>().health <= 0)
		{
			triggeredDeath = true;

			this.gameObject.GetComponent<MonsterController>().anim.SetTrigger(Animator.StringToHash("death"));

			// darkhness emitters destroy


			foreach (var darknessEmitter in darknessEmitters)
			{
				
				darknessEmitter.GetComponent<ParticleSystem>().Stop();
				// Detached so the emitters outlive destroyMonster; they stop emitting now and are
				// destroyed 15 seconds later.
				darknessEmitter.transform.parent = null;
				Destroy(darknessEmitter, 15f);

			}

			// energy ball creating stop
			stopCreatingEnergyBalls();

			// ПРЕДДИАЛОГ 3
			MainScript.disabledDialogTablets = false;

			if (glitchActive)
			{

				glitchStop();

			}

			// Pushes the next toggle about 115 days ahead, so the glitch branch below effectively
			// never runs again after death.
			glitchToggleTime = Time.time + 9999999f;

		}


		// ENERGY BALLS
		if ((energyBallCreatingActive)&&(energyBallNextTime <= Time.time))
		{
			// The interval counts from the current frame, so a late frame does not spawn extra
			// balls to catch up.
			energyBallNextTime = Time.time + energyBallInterval;
			createEnergyBall();
		}


		// GLITCH
		if (glitchToggleTime <= Time.time)
		{
			// A stop is followed by a wait of glitchInterval plus or minus glitchIntervalRandom;
			// for example, 5 and 2 put the next start 3 to 7 seconds later.
			if (glitchActive)
			{

				glitchStop();

				glitchToggleTime = Time.time + glitchInterval + Random.Range(-glitchIntervalRandom, glitchIntervalRandom);

			}
			else
			{

				// The duration of plus or minus glitchDurationRandom is applied the same way when
				// the glitch starts.
				glitchStart();

				glitchToggleTime = Time.time + glitchDuration + Random.Range(-glitchDurationRandom, glitchDurationRandom);

			}
		}


	}

	/// <summary>
	/// Enables the AnalogGlitch and DigitalGlitch components on the main camera, sets their
	/// strengths, and plays a glitch sound picked by an exclusive-bound int Random.Range. It needs
	/// both components on Camera.main and a non-empty glitchSounds.
	/// </summary>
	public void glitchStart()
	{
		if (triggeredDeath)
			return;

		glitchActive = true;

		Camera.main.gameObject.GetComponent<AnalogGlitch>().enabled = true;
		Camera.main.gameObject.GetComponent<DigitalGlitch>().enabled = true;

		// Play Sound Manual
		MainScript.playSound(glitchSounds[Random.Range(0, glitchSounds.Length)], 0.15f, 0.2f);

		Camera.main.gameObject.GetComponent<AnalogGlitch>().scanLineJitter = 0.249f;
		Camera.main.gameObject.GetComponent<AnalogGlitch>().colorDrift = 0.315f;
		Camera.main.gameObject.GetComponent<DigitalGlitch>().intensity = 0.089f;


	}

	/// <summary>
	/// Only disables the two effects; the strengths set by glitchStart stay on the components. It
	/// works whether or not the boss has died.
	/// </summary>
	public void glitchStop()
	{

		glitchActive = false;

		Camera.main.gameObject.GetComponent<AnalogGlitch>().enabled = false;
		Camera.main.gameObject.GetComponent<DigitalGlitch>().enabled = false;


	}

	/// <summary>
	/// Starts a camera shake on the object named "Main Camera" and launches two spikes leftward at
	/// fixed angles and speeds, parented under the main game field.
	/// </summary>
	public void createSpikes()
	{

		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeAmount = 0.14f;
		GameObject.Find("Main Camera").GetComponent<CameraShake>().decreaseFactor = 2f;
		// This overwrites any shake in progress; CameraShake reduces shakeDuration by deltaTime
		// times decreaseFactor, so 0.8 at factor 2 lasts about 0.4 seconds.
		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeDuration = 0.8f;

		GameObject go = Instantiate(spikePrefab, spikeGizmo1.transform.position, new Quaternion()) as GameObject;

		go.transform.parent = MainScript.MainGameField.transform;
		go.transform.position = spikeGizmo1.transform.position;
		// Rotating the left vector 12 degrees about z tilts it downward, giving a velocity of
		// about (-3.52, -0.75).
		go.GetComponent<Rigidbody2D>().velocity = ((Quaternion.AngleAxis(12, Vector3.forward) * (Vector3.left)).normalized) * 3.6f;


		GameObject go2 = Instantiate(spikePrefab, spikeGizmo1.transform.position, new Quaternion()) as GameObject;

		go2.transform.parent = MainScript.MainGameField.transform;
		// The second spike ends up at spikeGizmo2 because this assignment replaces the position it
		// was instantiated at.
		go2.transform.position = spikeGizmo2.transform.position;
		// A -11 degree rotation tilts the direction upward, giving a velocity of about (-4.02,
		// 0.78).
		go2.GetComponent<Rigidbody2D>().velocity = ((Quaternion.AngleAxis(-11, Vector3.forward) * (Vector3.left)).normalized) * 4.1f;

	}

	public void startCreatingEnergyBalls()
	{

		energyBallCreatingActive = true;
		// A time one second in the past makes the very next Update launch a ball at once.
		energyBallNextTime = Time.time - 1f;

		energyBallCurrentAngle = 0;

	}

	public void stopCreatingEnergyBalls()
	{

		energyBallCreatingActive = false;

	}
	/// <summary>
	/// Launches one ball from energyBallGizmo, then moves the angle and reverses the step at the
	/// limit. Example with step 5 and max 20: balls fire at 3, 8, 13, 18 and 23 degrees, the step
	/// flips once the angle reaches 20, and the sweep runs back down to -20. A step of 0 keeps
	/// every ball at 3 degrees.
	/// </summary>
	public void createEnergyBall()
	{

		GameObject go = Instantiate(energyBallPrefab, energyBallGizmo.transform.position, new Quaternion()) as GameObject;

		go.transform.parent = MainScript.MainGameField.transform;
		go.transform.position = energyBallGizmo.transform.position;
		go.GetComponent<Rigidbody2D>().velocity = ((Quaternion.AngleAxis(energyBallCurrentAngle + 3, Vector3.forward) * (Vector3.left)).normalized) * energyBallSpeed;

		energyBallCurrentAngle += energyBallAngleStep;

		// The check runs after the increment, so a step that does not divide the max overshoots
		// it; step 7 with max 20 reaches 21 before flipping.
		if (Mathf.Abs(energyBallCurrentAngle) >= energyBallMaxAngle)
			energyBallAngleStep *= -1;

	}

	public void spawnCounterClear()
	{

		spawnCounter = 0;

	}

	/// <summary>
	/// Places 1 or 2 monsters, plus difficulty, just past the right edge of the monster field. Each
	/// gets a random lane and is shifted further right for every monster placed since
	/// spawnCounterClear.
	/// </summary>
	public void spawnAdd()
	{

		laneHeight = ((MainScript.monstersFieldToY - MainScript.monstersFieldFromY) / 8f);
		
		// Example: a field from x 0 to 10 gives startX 10.5, and the third monster since a clear,
		// with spawnCounter 2, lands at 10.5 + 10 * 0.28 = 13.3.
		float startX = MainScript.monstersFieldToX + (MainScript.monstersFieldToX - MainScript.monstersFieldFromX) * 0.05f;

		// The int overload excludes its upper bound, so count is 1 or 2.
		int count = Random.Range(1, 3);

		for (int i=0; i<count + difficulty; i++)
		{

			// Random.Range(1, 6) yields 1 to 5, so monsters sit between 1/8 and 5/8 of the field
			// height above monstersFieldFromY.
			float laneY = MainScript.monstersFieldFromY + Random.Range(1, 6) * laneHeight;

			int spawnIndex = Random.Range(0, spawns.Length);

			GameObject go = Instantiate(spawns[spawnIndex], new Vector3(), new Quaternion(0, 0, 0, 0)) as GameObject;
			if (go.GetComponent<SnapToGrid>() != null)
				Destroy(go.GetComponent<SnapToGrid>());
			go.transform.SetParent(MainScript.MainGameField.transform);
			go.transform.position = new Vector2(startX + (MainScript.monstersFieldToX - MainScript.monstersFieldFromX) * (spawnCounter * 14f / 100f), laneY);


			// The power update applies only above Normal difficulty, and the returned object
			// replaces go for the rest of the loop.
			if (MainScript.levelDifficulty > (int)GameDifficulty.Normal)
				go = MainScript.updateMonsterPowerByDifficulty(go);


			MainScript.currentEnemiesAlive++;
			spawnCounter++;

		}

	}

	/// <summary>
	/// Adds a small explosion, parented to the boss, at a random local offset with scale 0.6 to
	/// 0.9, and plays the small explosion sound.
	/// </summary>
	public void createExplosionOnBoss()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);
		go.transform.localPosition = new Vector3(Random.Range(-4.69f, -0.61f), Random.Range(1.88f, 5.1f), 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(0.6f, 0.9f);
		MainScript.playSound(explosionSmallSound, 0.5f, 0.6f);

	}

	/// <summary>
	/// A silent, smaller explosion placed over a wider local area than createExplosionOnBoss.
	/// </summary>
	public void createExplosionOnBoss1()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);

		go.transform.localPosition = new Vector3(Random.Range(-9.8f, 0.48f), Random.Range(-5.26f, 2.08f), 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(0.4f, 0.6f);

	}

	public void createExplosionOnBoss2()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);

		go.transform.localPosition = new Vector3(Random.Range(-2.59f, -4.04f), Random.Range(1.72f, -1.25f), 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(0.8f, 1.2f);

	}

	/// <summary>
	/// The final explosion sits at a fixed local point, is about 3.2 to 3.5 times the prefab scale,
	/// and plays the big explosion sound.
	/// </summary>
	public void createLastExplosionOnBoss()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);
		go.transform.localPosition = new Vector3(-2.72f, 1.29f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(3.2f, 3.5f);
		MainScript.playSound(explosionBigSound, 0.9f, 1.1f);


	}

	/// <summary>
	/// Spawns the MonsterController's onirs at its deathPoofGizmo and adds the same amount to
	/// MainScript.onirsGotOnLevel, so each call counts the reward again.
	/// </summary>
	public void createOnirs()
	{

		MainScript.createOnirs(this.gameObject.GetComponent<MonsterController>().deathPoofGizmo.transform.position, this.gameObject.GetComponent<MonsterController>().onirs);
		MainScript.onirsGotOnLevel += this.gameObject.GetComponent<MonsterController>().onirs;

	}

	/// <summary>
	/// The darkness emitters were detached at death, so they are not destroyed with the boss.
	/// </summary>
	public void destroyMonster()
	{

		Destroy(this.gameObject);

	}
}
