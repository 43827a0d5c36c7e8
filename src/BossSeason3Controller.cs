/*
 * Runs a boss that stands at a fixed spot and fires attack animation triggers on a timer,
 * following a repeating 17-step order. When MonsterController health first reaches zero, a
 * one-time death sequence fires the death trigger, detaches the darkness emitters and destroys
 * them 15 seconds later. spawnAdd launches one monster from the boss's projectile gizmo toward a
 * random point left of the boss; MonsterController then handles that move using the start, target
 * and timing it is given. The spawn, explosion, onirs and destroy methods are public and not
 * called inside this class.
 */
using UnityEngine;
using SmartLocalization;
using GooglePlayGames;

using Kino;

public class BossSeason3Controller : MonoBehaviour {

	/// <summary>
	/// Set by name lookup in Start; every other method dereferences it.
	/// </summary>
	GameMainScript MainScript;

	public GameObject explosionOnBossPrefab;
	public AudioClip explosionSmallSound;
	public AudioClip explosionBigSound;

	public GameObject[] spawns;

	public float attackInterval;
	private float nextAttackTime;
	private int currentAttackPatternIndex;
	private float laneHeight;

	private bool triggeredDeath;

	public GameObject[] darknessEmitters;

	private int[] monsterAttacksAnimHashs  = { Animator.StringToHash("Attack1"), 
			Animator.StringToHash("Attack2"),
			Animator.StringToHash("Attack3"),
	};
	/// <summary>
	/// Indexes into monsterAttacksAnimHashs, which must stay within 0 to 2; Update wraps to the
	/// start after the 17th entry.
	/// </summary>
	private int[] mosterAttackPattern = new int[17] {1, 2, 0, 1, 0, 2, 0, 0, 2, 1, 0, 1, 2, 0, 1, 0, 2};

	// Use this for initialization
	void Start () {

		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();


		this.gameObject.transform.position = new Vector3(7.54f, 1.61f, 0);

		// The first attack comes one full interval after Start, and later ones are timed from the
		// frame that fired, so late frames never queue extra attacks.
		nextAttackTime = Time.time + attackInterval;
		currentAttackPatternIndex = 0;

		this.gameObject.GetComponent<MonsterController>().offsetLayers(-10000);

		triggeredDeath = false;


	}
	
	// Update is called once per frame
	void Update () {

		if (MainScript.gameEnded)
			return;


		if (Time.time >= nextAttackTime)
		{
			nextAttackTime = Time.time + attackInterval;

			this.gameObject.GetComponent<MonsterController>().anim.SetTrigger(monsterAttacksAnimHashs [mosterAttackPattern[currentAttackPatternIndex]]);

			currentAttackPatternIndex++;
			if (currentAttackPatternIndex >= mosterAttackPattern.Length)
				currentAttackPatternIndex = 0;


		}

		// Runs only on the first frame health is at or below zero.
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
				// removed 15 seconds later.
				darknessEmitter.transform.parent = null;
				Destroy(darknessEmitter, 15f);

			}

		}
	}

	public void spawnAdd()
	{

		int spawnIndex = Random.Range(0, spawns.Length);

		// The int overload never returns Length, so this clamp only matters when spawns is empty,
		// and then spawns[spawnIndex] fails anyway.
		if (spawnIndex > spawns.Length-1)
			spawnIndex = spawns.Length-1;

		float spawnTime = 1f;

		// Sets how long the spawn move lasts for each prefab index; any index above 3 keeps the
		// default of 1 second.
		switch (spawnIndex)
		{

		case 0:
			spawnTime = 0.961f;
			break;
		case 1:
			spawnTime = 0.75f;
			break;
		case 2:
			spawnTime = 0.667f;
			break;
		case 3:
			spawnTime = 0.75f;
			break;

		}

		laneHeight = ((MainScript.monstersFieldToY - MainScript.monstersFieldFromY) / 20f);
		// Random.Range(1, 19) yields 1 to 18, so the target lies between 1/20 and 18/20 of the
		// field height above monstersFieldFromY.
		float spawnToY = MainScript.monstersFieldFromY + Random.Range(1, 19) * laneHeight;

		// Example: a field 10 wide with the boss at x 7.54 puts the target x between 4.54 and
		// 5.54.
		float spawnToX = this.gameObject.transform.position.x - (MainScript.monstersFieldToX - MainScript.monstersFieldFromX) * (Random.Range(20f, 30f)/100f);

		GameObject go = Instantiate(spawns[spawnIndex], new Vector3(), new Quaternion(0, 0, 0, 0)) as GameObject;
		if (go.GetComponent<SnapToGrid>() != null)
			Destroy(go.GetComponent<SnapToGrid>());
		go.transform.SetParent(MainScript.MainGameField.transform);
		go.transform.position = this.gameObject.GetComponent<MonsterController>().projectileStartPosGizmo.transform.position;


		if (MainScript.levelDifficulty > (int)GameDifficulty.Normal)
			go = MainScript.updateMonsterPowerByDifficulty(go);


		MainScript.currentEnemiesAlive++;

		// Read after the difficulty update, so the start point is the replaced object's position.
		go.GetComponent<MonsterController>().spawenedFrom = go.transform.position;
		go.GetComponent<MonsterController>().spawenedTo = new Vector3(spawnToX, spawnToY, 0);
		go.GetComponent<MonsterController>().spawningState = true;
		go.GetComponent<MonsterController>().timeSpawened = Time.time;
		// Example: spawn index 2 makes the move end 0.667 seconds after now.
		go.GetComponent<MonsterController>().timeSpawningEnd = Time.time + spawnTime;


	}

	public void createExplosionOnBoss()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);
		go.transform.localPosition = new Vector3(Random.Range(-1.42f, 3.82f), Random.Range(-1.14f, 10.6f), 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(1.2f, 1.8f);
		MainScript.playSound(explosionSmallSound, 0.5f, 0.6f);


	}

	public void createLastExplosionOnBoss()
	{

		GameObject go = Instantiate(explosionOnBossPrefab, new Vector3(), new Quaternion()) as GameObject;
		go.transform.SetParent(this.gameObject.transform);
		go.transform.localPosition = new Vector3(0.76f, 5.22f, 0f);
		go.transform.localScale = new Vector3(1f, 1f, 1f) * Random.Range(3.2f, 3.5f);
		MainScript.playSound(explosionBigSound, 0.9f, 1.1f);


	}

	public void createOnirs()
	{

		MainScript.createOnirs(this.gameObject.GetComponent<MonsterController>().deathPoofGizmo.transform.position, this.gameObject.GetComponent<MonsterController>().onirs);
		MainScript.onirsGotOnLevel += this.gameObject.GetComponent<MonsterController>().onirs;

	}

	public void destroyMonster()
	{

		Destroy(this.gameObject);

	}
}
