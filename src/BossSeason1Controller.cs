/*
 * Runs the first-season boss on top of its MonsterController. Each frame it shows two story
 * dialogs as health falls, plays attack animations in a fixed repeating pattern every
 * attackInterval seconds, and starts the death sequence once health reaches zero. spawnAdd and
 * spawnShield create enemies at the boss's projectile gizmo and give them a spawning target to the
 * left of the boss. All methods read and update shared level state on GameMainScript, which Start
 * finds by name.
 */
using UnityEngine;

public class BossSeason1Controller : MonoBehaviour {


	
	private GameMainScript MainScript;
	public GameObject explosionOnBossPrefab;
	public AudioClip explosionSmallSound;
	public AudioClip explosionBigSound;
	
	public GameObject[] spawns;
	public float attackInterval;  // base
	private float nextAttackTime;


	private int difficulty;
	
	private int[] monsterAttacksAnimHashs = new int[]{Animator.StringToHash ("attack-1"), Animator.StringToHash ("attack-2")};
	/// <summary>
	/// Each entry indexes monsterAttacksAnimHashs, so the boss plays attack-2, then attack-1, then
	/// attack-2 three times, and then repeats.
	/// </summary>
	private int[] mosterAttackPattern = {1,0,1,1,1};
	private int currentAttackPatternIndex;
	private float laneHeight;
	
	private bool triggeredDeath;
	
	public GameObject[] darknessEmitters; 
	
	public GameObject shieldEnemyPrefab;

	private bool showedDialog1;
	private bool showedDialog2;
	
	// Use this for initialization
	void Start () {
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		
		gameObject.transform.position = new Vector3(6.41f, -1.65f, 0);
		nextAttackTime = Time.time + attackInterval;
	 
		currentAttackPatternIndex = 0;  
		
		gameObject.GetComponent<MonsterController>().offsetLayers(-10000);
		
		triggeredDeath = false;

		// Cached once; spawnAdd uses it as the number of adds per call, while the power check
		// reads MainScript.levelDifficulty directly.
		difficulty = MainScript.levelDifficulty;
	}

	// Update is called once per frame
	void Update () {
		
		if (MainScript.gameEnded) return;
		
		if (!showedDialog1 || !showedDialog2)
        {
            // Health over healthMax; for example, 60 of 100 gives 0.6, which triggers the first
            // dialog.
            float healthRatio = ((float)gameObject.GetComponent<MonsterController>().health) / ((float)gameObject.GetComponent<MonsterController>().healthMax);
            if (!showedDialog1 && healthRatio <= 0.6f)
            {
				if (!MainScript.nextLevelOpened)
                {
                        DialogLineData dialogLine = new DialogLineData("1-13-1.6", MainScript.dialogSpriteBoss1, "right", MainScript.dialogMathTest);
					    MainScript.showDialogV2external(0f, new DialogLineData[] {dialogLine});
                }
                // The flag is set even when the next level is already open, so the line is skipped
                // for good rather than shown later.
                showedDialog1 = true;
            }

            // One large hit can cross both thresholds, and then both dialogs are requested in the
            // same frame.
            if (!showedDialog2 && healthRatio <= 0.3f)
            {
                if (!MainScript.nextLevelOpened)
                {
				    DialogLineData dialogLine = new DialogLineData("1-13-1.7", MainScript.dialogSpriteBoss1, "right", MainScript.dialogMathTest);
					MainScript.showDialogV2external(0f, new DialogLineData[] {dialogLine});
                }
                showedDialog2 = true;
            }
        }
		
		if (Time.time >= nextAttackTime)
		{
			// The next attack is timed from now, so a late frame pushes later attacks back instead
			// of causing a burst.
			nextAttackTime = Time.time+attackInterval;
			
			gameObject.GetComponent<MonsterController>().anim.SetTrigger(monsterAttacksAnimHashs[mosterAttackPattern[currentAttackPatternIndex]]);	
			currentAttackPatternIndex++;
			
			if (currentAttackPatternIndex >= mosterAttackPattern.Length)
				currentAttackPatternIndex = 0;
		}
		
		if (!triggeredDeath && gameObject.GetComponent<MonsterController>().health <= 0)
		{
			// Set first so the death trigger and emitter cleanup run only once, even though health
			// stays at or below zero on later frames.
			triggeredDeath = true;
			gameObject.GetComponent<MonsterController>().anim.SetTrigger(Animator.StringToHash ("death"));		
			foreach (GameObject darkness in darknessEmitters)
			{
			
			  darkness.GetComponent<ParticleSystem>().Stop();				
			  // Detached so the emitters outlive the boss object and their remaining particles can
			  // fade before removal 15 seconds later.
			  darkness.transform.parent = null;
			  Destroy(darkness,15);
			}
			
			MainScript.disabledDialogTablets = false;
		}
		
		
	}
	
	public void spawnAdd()
	{
		for (int n = 0; n < difficulty; n++)
		{
				// Integer Random.Range excludes the upper bound, so the index is already 0 to
				// Length-1.
				int spawnIndex = Random.Range(0, spawns.Length);
				if (spawnIndex > spawns.Length-1)
					spawnIndex = spawns.Length-1;
			
			
			
			
				float spawnTime = 1;
			
			    // Travel time depends on the chosen prefab; any index past 2 keeps the default of
			    // one second.
			    switch(spawnIndex)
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
				}			
			
				// The field is split into 20 lanes. With a field from -4 to 4, a lane is 0.4 high,
				// and lanes 1 to 18 give targets from -3.6 to 3.2, so the edges are never reached.
				laneHeight = (MainScript.monstersFieldToY - MainScript.monstersFieldFromY  ) /20f ;
		
				float spawnToY = MainScript.monstersFieldFromY + Random.Range(1,20-1)*laneHeight;
				// Target X lies 20 to 30 percent of the field width left of the boss; for example,
				// 2 to 3 units for a field 10 wide.
				float spawnToX = gameObject.transform.position.x -  (MainScript.monstersFieldToX- MainScript.monstersFieldFromX) * (Random.Range(20f,30f)/100f);
	
	
			   GameObject monster = Instantiate(spawns[spawnIndex], new Vector3(), new Quaternion (0,0,0,0)) as GameObject;
			   if (monster.GetComponent<SnapToGrid>() != null)
				   Destroy (monster.GetComponent<SnapToGrid>());	
			
				monster.transform.SetParent(MainScript.MainGameField.transform);
	
				monster.transform.position = gameObject.GetComponent<MonsterController>().projectileStartPosGizmo.transform.position;				
				// The prefab scale is saved before it is zeroed, so it is not lost.
				monster.GetComponent<MonsterController>().baseScale = monster.transform.localScale;
				monster.transform.localScale = new Vector3(0,0,0) ;		
	
			
				if (MainScript.levelDifficulty >(int)GameDifficulty.Normal)
						monster = MainScript.updateMonsterPowerByDifficulty(monster);
	
				MainScript.currentEnemiesAlive++;
			
			
				// The start point, target and time window of length spawnTime are handed to
				// MonsterController through its spawning fields.
				monster.GetComponent<MonsterController>().spawenedFrom = monster.transform.position;
				monster.GetComponent<MonsterController>().spawenedTo = new Vector3(spawnToX, spawnToY, 0);

				monster.GetComponent<MonsterController>().spawningState = true;
				
				monster.GetComponent<MonsterController>().timeSpawened =  Time.time;
				monster.GetComponent<MonsterController>().timeSpawningEnd =  Time.time + spawnTime;
			}
	}

	public void spawnShield()
	{
		float spawnTime = 0.75f;	
		
		laneHeight = (MainScript.monstersFieldToY - MainScript.monstersFieldFromY  ) /20f ;
		// Shield enemies target only lanes 4 to 7, a narrower band than regular adds.
		float spawnToY = MainScript.monstersFieldFromY + Random.Range(4,8)*laneHeight;
		float spawnToX = gameObject.transform.position.x -  (MainScript.monstersFieldToX- MainScript.monstersFieldFromX) * (Random.Range(20f,30f)/100f);
		
		
		GameObject monster = Instantiate(shieldEnemyPrefab, new Vector3(), new Quaternion (0,0,0,0)) as GameObject;
		if (monster.GetComponent<SnapToGrid>() != null)
			Destroy (monster.GetComponent<SnapToGrid>());	
		
		monster.transform.SetParent(MainScript.MainGameField.transform);
		
		monster.transform.position = gameObject.GetComponent<MonsterController>().projectileStartPosGizmo.transform.position;				
		monster.GetComponent<MonsterController>().baseScale = monster.transform.localScale;
		monster.transform.localScale = new Vector3(0,0,0) ;		
		
		
		if (MainScript.levelDifficulty >(int)GameDifficulty.Normal)
			monster = MainScript.updateMonsterPowerByDifficulty(monster);
		
		MainScript.currentEnemiesAlive++;
		
		
		monster.GetComponent<MonsterController>().spawenedFrom = monster.transform.position;
		monster.GetComponent<MonsterController>().spawenedTo = new Vector3(spawnToX, spawnToY, 0);
		
		monster.GetComponent<MonsterController>().spawningState = true;
		
		monster.GetComponent<MonsterController>().timeSpawened =  Time.time;
		monster.GetComponent<MonsterController>().timeSpawningEnd =  Time.time + spawnTime;
	 }
	
	
	
	public void createExplosionOnBoss()
	{

		GameObject explosion = Instantiate(explosionOnBossPrefab,  new Vector3() , new Quaternion()) as GameObject;
		explosion.transform.SetParent( gameObject.transform );
		
		
		// Random offset in the boss's local space, so each small explosion lands at a different
		// spot and moves with the boss.
		explosion.transform.localPosition = new Vector3(Random.Range(-1.42f, 3.82f), Random.Range(-1.14f, 10.6f), 0);
		explosion.transform.localScale = new Vector3(1,1,1) * Random.Range(1.2f, 1.8f);		
		MainScript.playSound(explosionSmallSound, 0.5f,0.6f) ;
	}
	
	public void createLastExplosionOnBoss()
	{

		GameObject explosion = Instantiate(explosionOnBossPrefab,  new Vector3() , new Quaternion()) as GameObject;
		explosion.transform.SetParent( gameObject.transform );
		
		explosion.transform.localPosition = new Vector3( 0.76f, 5.22f, 0);
		// The last explosion uses a fixed spot and roughly double the small explosions' scale.
		explosion.transform.localScale = new Vector3(1,1,1) * Random.Range(3.2f, 3.5f);		
		MainScript.playSound(explosionBigSound, .9f,1.1f) ;
		
	}
	
	public void createOnirs()
	{
		MainScript.createOnirs(gameObject.GetComponent<MonsterController>().deathPoofGizmo.transform.position, gameObject.GetComponent<MonsterController>().onirs); 
		// Adds the same amount that was just spawned to the level's onirs total.
		MainScript.onirsGotOnLevel += gameObject.GetComponent<MonsterController>().onirs;
	}
	
	public void destroyMonster()
	{
		Destroy (this.gameObject);
		
	}
	
}
