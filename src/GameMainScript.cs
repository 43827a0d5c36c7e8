/*
 * Sets up one level of a Unity scene and holds the state that the rest of this partial class works
 * on: tree health, abilities, weapons, waves, combo, dialogs, pause and power-ups. Start reads the
 * level code stored on GameControl (for example "2-5-1") and loads that level's data. From it,
 * Start sets the season art, preloads enemy prefabs, schedules the first wave and the level end,
 * and rolls optional decor and power-ups. It then chooses weapon variants and passes the fire
 * rates to the hero. Most public fields are inspector tuning values or scene references, and the
 * private timestamps are Time.time values compared elsewhere in the class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class GameMainScript : MonoBehaviour {
	
	
	/// <summary>
	/// Held as a generic UnityEngine.Object rather than a scene name or index.
	/// </summary>
	public UnityEngine.Object mainMenuScene;
	public GameObject mainCamera;
	/// <summary>
	/// Taken from this GameObject in Start, so the object needs an AudioSource component.
	/// </summary>
	private AudioSource audioSource;
	
	public GameObject VictoryMenu, LooseMenu, loadingScreenPrefab;
	public bool gameEnded = false;
	
    /// <summary>
    /// Time.time of the last count of enemies; 0 until first set.
    /// </summary>
    private float lastEnemiesRecount = 0;
	
	public int treeHealth, treeHealthMax;
	/// <summary>
	/// Set to Time.time in Start, so tree health regeneration intervals are measured from level
	/// start.
	/// </summary>
	private float treeHealthRegenLastTime;
	public float treeHealthRegenInterval;
	
	/// <summary>
	/// onirsBonusAds is set in Start to 50 or 0, depending on whether the ads bonus period on
	/// GameControl is still running.
	/// </summary>
	public int onirsBonus = 0, onirsBonusAds = 0, levelLostOnirsPenalty;

    public float delayToYellowLineDepleat;
    public float yellowDepleatSpeed;
    /// <summary>
    /// Time.time after which the yellow health bar may start shrinking, and the fill it shrinks
    /// toward; Start sets them to 0 and 1.
    /// </summary>
    private float nextTimeYellowDepleatStart, yellowDepleatTo;

    public int nutHealth, nutDamageHP, nutLandDamageArmor;
    public float nutExplodeSize;
    public float nutCooldown;

    /// <summary>
    /// Start sets this to -nutCooldown, so the cooldown counts as already elapsed at level start.
    /// </summary>
    private float nutLastUsed;

    public GameObject nutButton, nutCooldownOverlay;
    public GameObject nut, nutArcane; //nutArcane - место где юзер может выпустить катап)
    private bool nutArcaneDragging = false;
    /// <summary>
    /// Drag state for the nutArcane zone: the flag and the object being dragged.
    /// </summary>
    private GameObject nutArcaneDragged;

    public AudioClip nutFallSound, nutLandSound, nutExplodeSound;

    public GameObject fair;
    public GameObject fairProjectile, fairProjectileBloop;
    public GameObject fairFirePositionGizmo;
    public GameObject fairFireSuperBoom;
    public float fairFireRate;
    /// <summary>
    /// Start sets this to Time.time - fairFireRate, so a full fire interval has already passed when
    /// the level begins.
    /// </summary>
    private float fairLastFireTime;
    public float fairProjectileSpeed, fairProjectileAcceleration;
    public int fairDamageHP, fairDamageArmor;
	
	public AudioClip fairAttackSound, fairAttackExplodeSound;
	
	public int fairSpecialDamageHP, fairSpecialDamageArmor;
	public float fairSpecialDamageSplashSize;
	public float fairSpecialCooldown;
	/// <summary>
	/// Start sets this to -fairSpecialCooldown, the same scheme as nutLastUsed.
	/// </summary>
	private float fairSpecialLastUsed;
	public GameObject fairSpecialProjectile, fairSpecialProjectileBloop;
	public GameObject fairSpecialButton, fairSpecialCooldownOverlay;
	
	public AudioClip fairSpecialAttackSound, fairSpecialAttackExplodeSound;
	
	public GameObject ForceBall, ForceBallBloop;
	public float ForceBallSpeed;
	public int maxForceBallPower = 120;
	public int minForceBallPower = 2;
	public float nimForceBallSize = 0.8f;
	public float maxForceBallSize = 1.5f;
	public float FroceBallFireRate;
	/// <summary>
	/// The ...Base copies are filled at the end of Start from the current tuning values, so they
	/// keep the starting damage and fire rates as a fixed reference.
	/// </summary>
	private float FroceBallFireRateBase;
    public int FroceBallDamageHP;
    public int FroceBallDamageArmor;
    private int FroceBallDamageHPbase;
    private int FroceBallDamageArmorBase;
    /// <summary>
    /// Created fresh in Start.
    /// </summary>
    private NextForceBallFireData ForceBallNextShotData;
	
	public GameObject FireBall, fireBallBloop;
    public GameObject fireballTargetArcane;
	public float FireBallSpeed;
	public int maxFireBallPower = 52;
	public int minFireBallPower = 2;
	public float nimFireBallSize = 0.95f;
	public float maxFireBallSize = 1.5f;
	public float FireBallFireRate;
	private float FireBallFireRateBase;
	public float FireBallRadius;
    public int FireBallDamageHP;
    public int FireBallDamageHPbase;
    public int FireBallDamageArmor;
    public int FireBallDamageArmorBase;
    /// <summary>
    /// Created fresh in Start, like ForceBallNextShotData.
    /// </summary>
    private NextFireBallFireData FireBallNextShotData;
	
	public GameObject MainGameField;
	public GameObject RightVisibleBorderGizmo;
	public GameObject HeroFirePositionZigmo;
	public GameObject MonsterZoneLeftTopGizmo;
	public GameObject MonsterZoneRightBottomGizmo;
	
	public GameObject Hero;
	public HeroController HeroScript;
	public GameObject MonsterDeathPoof;
	
	public GameObject treeHealthBarMainObj, treeHealthBar, treeHealthBarYellow, treeHealthBarText;
	
	public GameObject minionPrefab;
	/// <summary>
	/// Overwritten in Start from the two zone gizmos. X runs left to right, and Y runs from the
	/// bottom gizmo up to the top gizmo.
	/// </summary>
	public float monstersFieldFromX, monstersFieldFromY, monstersFieldToX, monstersFieldToY;
	
	public float testDivider;
	public float testDivider1;
	
	/// <summary>
	/// Loaded in Start from gameControlScript.currentLevelToStart. waves must hold at least one
	/// entry, because wave 0 and the last wave are read directly.
	/// </summary>
	public LevelData currentLevelData;
	/// <summary>
	/// Built with one DialogWaveData slot per wave of the current level.
	/// </summary>
	public DialogsData dialogData;
	
	public int currentWave;
	/// <summary>
	/// Absolute Time.time at which wave currentWave starts, equal to levelStartTime plus that
	/// wave's timestart.
	/// </summary>
	public float nextWaveTime;

	public int currentEnemiesAlive;
	/// <summary>
	/// Maps each monster prefab name from the level's waves to the prefab loaded from
	/// Resources/Prefabs/Enemies, with one entry per distinct name.
	/// </summary>
	private Dictionary<string, GameObject> preloadedEnemies = new Dictionary<string,GameObject>(); 
	
	/// <summary>
	/// Set by Start to "ForceArrowSimple", "ForceArrowSpear", "ForceArrowSpread", "fireBallSimple",
	/// "fireBallArsen" or "fireBallSlow", depending on the availability flags.
	/// </summary>
	private string selectedWeapon, selectedForceBallWeapon, selectedFireBallWeapon;
	
	public bool foreceBallSpearAvailible;
	public int forceBallSpearTargets;
	public float forceBallSpearPowerMultiply;
	public float forceBallSpearPowerFade;
	
	public bool foreceBallSpreadAvailible;
	public int forceBallSpreadShots;
	public float forceBallSpreadShotsAngle;
	public float forceBallSpreadPower;
	
	public bool fireBallArsenAvailible;
	public int fireBallArsenDamage;
	public float fireBallArsenLifeTime;
	public float fireBallArsenDamagePeriod;
	public float fireBallArsenSize;
	public GameObject arsenFiresPrefab;
	
	public bool fireBallSlowAvailible;
	public float fireBallSlowRate;
	public float fireBallSlowTime;
	
	public GameObject forceBallButton;
	public GameObject forceBallButtonBack;
	public Sprite forceBallIconSimpleTexture,forceBallIconSimpleTextureGlow;
	public Sprite forceBallIconSpearTexture,forceBallIconSpearTextureGlow;
	public Sprite forceBallIconSpreadTexture,forceBallIconSpreadTextureGlow;
	
	public GameObject fireBallButton;
	public GameObject fireBallButtonBack;
	public Sprite fireBallIconSimpleTexture,fireBallIconSimpleTextureGlow;
	public Sprite fireBallIconArsenTexture,fireBallIconArsenTextureGlow;
	public Sprite fireBallIconSlowTexture,fireBallIconSlowTextureGlow;
	
	private float levelStartTime;
	public GameObject eventSystemObj;
	private EventSystem EventSystemManager;
	
	/// <summary>
	/// A percentage. Start rolls an integer from 1 to 99 against it, so 100 always places decor and
	/// 0 never does.
	/// </summary>
	public int possibilityOfDecorElements = 100;
	
	public GameObject gameControl;
	private GameControl gameControlScript;
	public int onirsGotOnLevel;
	
	public GameObject[] decorPrefabs;
	/// <summary>
	/// Index into decorPrefabs, and the absolute time to create that decor. decorTimeCreate stays 0
	/// when the roll fails.
	/// </summary>
	private int selectedDecorPrefab;
	private float decorTimeCreate;
	
	public GameObject treeMainSprite, grassOnTreeSprite, bushesFront, levelDesignGround, levelDesignTreeVines;
	/// <summary>
	/// Indexed directly by levelSeason, so each array needs at least levelSeason + 1 entries.
	/// </summary>
	public Sprite[] spritesTree, spritesGrassOnTree, spritesBushesFront, spritesGround, spritesTreeVines;
	
	public GameObject cloudsBack, cloudsMiddle, cloudsFront;
	
	public GameObject groundDecorSpring, groundDecorSummer, groundDecorAutumn, groundDecorWinter;
	public GameObject fariHeadDecorSpring, fariHeadDecorSummer, fariHeadDecorAutumn, fariHeadDecorWinter;
	public GameObject fariEyebrowsSpring, fariEyebrowsSummer, fariEyebrowsAutumn, fariEyebrowsWinter;
	public GameObject fariBeardSpring, fariBeardSummer, fariBeardAutumn, fariBeardWinter;
	
	/// <summary>
	/// Absolute Time.time at which the last wave starts.
	/// </summary>
	private float levelEndTime;
	
	public GameObject levelProgressBarPointer;
	
	private float levelTimeSkipped;

	public AudioClip abilityRechargeSound;
	public GameObject shadowPrefab;
	public GameObject onirSprite;
	
	public int levelSeason;
	public int levelDifficulty;
	public int levelNum;
	/// <summary>
	/// Taken from GameControl.levelsOpen for the level that follows this one, computed in Start.
	/// </summary>
	public bool nextLevelOpened;

	/// <summary>
	/// Six timestamps that start at -999, far enough in the past to count as long expired at level
	/// start.
	/// </summary>
	public float[] arracksLastTime = new float[6]{-999,-999,-999,-999,-999,-999};

    //=====быстрая доделка для КОМБО==========
    public GameObject comboCounterCnt, comboBGimg, comboCounter, comboCLabel, comboStarsSplash;
    /// <summary>
    /// Combo counter UI objects and the background sprites for them.
    /// </summary>
    public Sprite[] comboBGsprites;

    public int currentCombo;
    public float comboMaxInterval = 2f;
    /// <summary>
    /// Time at which the combo count is cleared. comboMaxInterval is the gap allowed between hits.
    /// </summary>
    private float comboClearTime;

    private Animator comboCounterAnimator;
    /// <summary>
    /// Animator parameter hashes, computed once so that string lookups are not repeated on each
    /// trigger.
    /// </summary>
    private int animatorTickHash = Animator.StringToHash("tick");
    private int animatorHideHash = Animator.StringToHash("hide");
    private float minComboSize = 0.8f;
    private float maxComboSize = 1.05f;
    /// <summary>
    /// Scale bounds for the combo counter, and the combo count at which the upper bound applies.
    /// </summary>
    private int maxComboSizeOn = 80;

    //====для аналитикса===========

    public int monstersKilledThisLevel, nutUsedOnThisLevel,
                fairUsedOnThisLevel, monstersKilledByNut,
                monstersKilledByFairSpecial, monstersSlowed,
                monstersArsened, treeHPregenerated,
                monstersArmorTaken, powerupsTaken,
                streamsCrossed, minionsKilled, cabaniniKilled,
                dragonsKilled, socksKilled, dogemonsKilled,
                energyShots, fireballShots;
		
	//======диалоги и прочие поперки )========================================
	
	public GameObject dialogTabletPrefab;
	/// <summary>
	/// Second dialog tablet prefab, used by prepareDialogTabletsV2.
	/// </summary>
	public GameObject  dialogTabletV2Prefab;
	/// <summary>
	/// Reset to 0 in Start.
	/// </summary>
	public float closeDialogTabletTime;
	
	//ДД
	
	public Sprite dialogSpriteDD1, dialogSpriteDD2, dialogSpriteDD3, dialogSpriteDD4, dialogSpriteDDscared;
	//Фея
	public Sprite dialogSpriteFair1, dialogSpriteFair2, dialogSpriteFair3, dialogSpriteFair4;
	//Боссы
	public Sprite dialogSpriteBoss1, dialogSpriteBoss2, dialogSpriteBoss3, dialogSpriteBoss4;
	//АДовцы
	public Sprite dialogSpriteMinion; 
	public Sprite dialogSpriteGhostMinion;
	/// <summary>
	/// Portrait sprites for the dialog speakers, grouped as named above.
	/// </summary>
	public Sprite dialogSpriteFear;
	
	//dialog audio
	
	public AudioClip[] dialogDDvoices, dialogDDafraid, dialogDDangry, dialogDDasking, dialogDDhappy;
	public AudioClip[] dialogFairVoices, dialogFairAngry, dialogFairAsking;
	public AudioClip[] dialogBugger, dialogMathTest;
	public AudioClip[] dialogEnemyMinion, dialogEnemyMinionGhost;
	/// <summary>
	/// Voice clip pools for each speaker and mood.
	/// </summary>
	public AudioClip[] dialogFear, dialogFearHaha, dialogFearOpening;
	

	/// <summary>
	/// When true, dialog tablets are suppressed.
	/// </summary>
	public bool disabledDialogTablets;
	
	//=====пауза================
	public bool gameOnPause;
	/// <summary>
	/// Time scale to use when not paused; Start sets it to 1.
	/// </summary>
	public float targetTimeScale; 
	public GameObject gameUIcnt, damageNumbersPrefab;
	public PauseMenuMainScript pauseMenuScript;
	
	//=====туториал===========
	
	public GameObject[] tutorialPrefabs;
	/// <summary>
	/// One flag per tutorial prefab, marking whether it has been shown.
	/// </summary>
	public bool[] tutorialShowed;
	
	//========усиления===========
	
	public GameObject powerUpPrefab, powerUpAnimationPrefab;
	/// <summary>
	/// Set in Start when the power-up roll succeeds. wavePowerUp is the wave index, and powerUpType
	/// indexes availiblePowerUps.
	/// </summary>
	public bool powerUpsOnThisLevel;
	public int wavePowerUp;
	public int powerUpType;
	public Sprite[] availiblePowerUps;
	public GameObject[] powerUpHeroLightups;
	/// <summary>
	/// -1 means no power-up is active; Start sets this value.
	/// </summary>
	public int activePowerUp;
	public float activePowerupEndTime;
	public AudioClip powerupTakeSound;
	
	/// <summary>
	/// Order matters here. Component lookups and initPlayerStats run first. treeHealthMax is copied
	/// after that, and level data is loaded before anything reads waves. The base damage and
	/// fire-rate copies are taken just before weapon selection.
	/// </summary>
	void Start () {
		// Forces normal speed in case a previous scene left time scaled or stopped.
		Time.timeScale = 1;
		
		levelStartTime = Time.time;
		
		gameOnPause = false;
		targetTimeScale = 1;
		
		treeHealthRegenLastTime = Time.time;
		
		gameControlScript = gameControl.GetComponent<GameControl>();
		EventSystemManager = eventSystemObj.GetComponent<EventSystem>();
		audioSource = GetComponent<AudioSource>();

        closeDialogTabletTime = 0;
		
		activePowerUp = -1;
		//====расчет старта ХП древа с учетом предыдущих жизней его бойца========
		initPlayerStats();
		
		// The ads bonus applies only while its stored end time is later than the current Unix
		// time.
		if (gameControlScript.bonusAdsOnirsEndTime > gameControlScript.getUnixTime()) {
			onirsBonusAds = 50;
		} else {
			onirsBonusAds = 0;
		}
		
		//====Для аналитикса===================================
		monstersKilledThisLevel = 0;
		nutUsedOnThisLevel = 0;
		fairUsedOnThisLevel = 0;
		monstersKilledByNut = 0;
		monstersKilledByFairSpecial = 0;
		monstersSlowed = 0;
		monstersArsened = 0;
		treeHPregenerated = 0;
		monstersArmorTaken = 0;
		
        comboCounterAnimator = comboCounter.transform.parent.gameObject.GetComponent<Animator>();

		
		// Setting the timestamp one full cooldown before zero makes the nut usable at once. For
		// example, a cooldown of 10 gives -10, so ten seconds have already passed at Time.time 0.
		nutLastUsed = -nutCooldown;
		
		fairSpecialLastUsed = -fairSpecialCooldown;
		
		// The health reached after initPlayerStats becomes the maximum, so the bar starts full.
		treeHealthMax = treeHealth;
		updateHPbar();
		
		ForceBallNextShotData = new NextForceBallFireData();
		FireBallNextShotData = new NextFireBallFireData();
		
		// The left-top gizmo gives the minimum X and the maximum Y. The right-bottom gizmo gives
		// the maximum X and the minimum Y.
		monstersFieldFromX = MonsterZoneLeftTopGizmo.GetComponent<Transform>().position.x;
		monstersFieldToY = MonsterZoneLeftTopGizmo.GetComponent<Transform>().position.y;
		
		monstersFieldToX = MonsterZoneRightBottomGizmo.GetComponent<Transform>().position.x;
		monstersFieldFromY = MonsterZoneRightBottomGizmo.GetComponent<Transform>().position.y;
		
		comboCLabel.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Combo");
        nextTimeYellowDepleatStart = 0;
        yellowDepleatTo = 1;

        //==========================================

        if ( gameControlScript.currentLevelToStart == String.Empty ) {
			// An empty level code falls back to "1-1-1".
			gameControlScript.currentLevelToStart = "1-1-1";
		}
		
		currentLevelData = getLevelData(gameControlScript.currentLevelToStart);
		
		
		// When the loaded data still carries the placeholder name "Level Name", scene index 0 is
		// loaded. Start does not return here, so the remaining setup still runs on that data.
		if ( currentLevelData.name == "Level Name" ) {
			SceneManager.LoadScene(0);
		}
		
		// The clip is assigned even when muted, but it only starts playing if the music volume is
		// non-zero.
		gameControl.GetComponent<AudioSource>().clip = Resources.Load("Audio/Music/"+currentLevelData.music ) as AudioClip;
		
		if ( gameControlScript.musicVolume != 0 ) {
			gameControl.GetComponent<AudioSource>().Play();
		}

        // LogEvent queues the level start with the level code as its label, and DispatchHits sends
        // the queued hits right away.
        gameControlScript.googleAnalytics.LogEvent("Start Level", gameControlScript.currentLevelToStart, String.Empty, 0);
		gameControlScript.googleAnalytics.DispatchHits();

		//=======диалоги==============================
		dialogData = new DialogsData(currentLevelData.waves.Length);
		
		// Every wave slot gets an empty DialogWaveData, so later lookups by wave index find an
		// object.
		for ( int k = 0; k < dialogData.dialogs.Length; k++ ) {
			dialogData.dialogs[k] = new DialogWaveData (0);
		}
		
		//формируем данные для ресурсов
		string[] stringSeparators = new string[] {"-"};
		// The level code is split on "-" into season, level number and difficulty. For example,
		// "3-7-2" gives season 3, level 7 and difficulty 2. Convert.ToInt32 throws if a part is
		// not numeric or a part is missing.
		string[] lvlCodeParts = gameControlScript.currentLevelToStart.Split(stringSeparators, StringSplitOptions.RemoveEmptyEntries);
		
		levelSeason = Convert.ToInt32( lvlCodeParts[0] );
		levelNum = Convert.ToInt32( lvlCodeParts[1] );
		levelDifficulty = Convert.ToInt32( lvlCodeParts[2] );
		
		//даннные о следующем уровне
		int nextLvlSeason = levelSeason, nextLvlNum = levelNum;
		// Level 13 is treated as the last of a season. "2-13-1" leads to key "3-1", while "2-5-1"
		// leads to "2-6". The key must exist in levelsOpen, or the dictionary lookup throws.
		if (levelNum == 13) {
			nextLvlSeason ++;
			nextLvlNum = 1;
		} else {
			nextLvlNum ++;
		}
		
		nextLevelOpened = gameControlScript.levelsOpen[nextLvlSeason+"-"+nextLvlNum];
		
		
		//==========ресурсы по времени года==============
		
		treeMainSprite.GetComponent<SpriteRenderer>().sprite = spritesTree[levelSeason];
		grassOnTreeSprite.GetComponent<SpriteRenderer>().sprite = spritesGrassOnTree[levelSeason];
		bushesFront.GetComponent<SpriteRenderer>().sprite = spritesBushesFront[levelSeason];
		levelDesignGround.GetComponent<SpriteRenderer>().sprite = spritesGround[levelSeason];
		levelDesignTreeVines.GetComponent<SpriteRenderer>().sprite = spritesTreeVines[levelSeason];

		// Each season keeps its own ground decor, shifted by -10000 through offsetObjectsLayers,
		// and destroys the other three. It also turns on that season's head, eyebrow and beard
		// decor. Seasons outside 1 to 4 match none of these blocks.
		if ( levelSeason == 1 ) {
			offsetObjectsLayers(groundDecorSpring, -10000);
			Destroy(groundDecorSummer);
			Destroy(groundDecorAutumn);
			Destroy(groundDecorWinter);
		
			fariHeadDecorSpring.SetActive(true);
			fariEyebrowsSpring.SetActive(true);
			fariBeardSpring.SetActive(true);

				cloudsBack.GetComponent<SpriteRenderer>().enabled = false;
				cloudsMiddle.GetComponent<SpriteRenderer>().enabled = false;
		}
		
		if ( levelSeason == 2 ) {
			Destroy(groundDecorSpring);
			offsetObjectsLayers(groundDecorSummer, -10000);
			Destroy(groundDecorAutumn);
			Destroy(groundDecorWinter);
		
			fariHeadDecorSummer.SetActive(true);
			fariEyebrowsSummer.SetActive(true);
			fariBeardSummer.SetActive(true);

		}
		
		if ( levelSeason == 3 ) {
			Destroy(groundDecorSpring);
			Destroy(groundDecorSummer);
			offsetObjectsLayers(groundDecorAutumn, -10000);
			Destroy(groundDecorWinter);
		
			fariHeadDecorAutumn.SetActive(true);
			fariEyebrowsAutumn.SetActive(true);
			fariBeardAutumn.SetActive(true);

			// In seasons 3 and 4, foreground pieces are scaled to 1.5 in X and Y. Season 4 also
			// scales the main tree.
			levelDesignGround.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			grassOnTreeSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			bushesFront.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			levelDesignTreeVines.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			
			cloudsFront.GetComponent<SpriteRenderer>().enabled = false;
			cloudsMiddle.GetComponent<SpriteRenderer>().enabled = false;
		}
		
		if ( levelSeason == 4 ) {
			Destroy(groundDecorSpring);
			Destroy(groundDecorSummer);
			Destroy(groundDecorAutumn);
			offsetObjectsLayers(groundDecorWinter, -10000);
		
			fariHeadDecorWinter.SetActive(true);
			fariEyebrowsWinter.SetActive(true);
			fariBeardWinter.SetActive(true);

			treeMainSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			levelDesignGround.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			grassOnTreeSprite.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			bushesFront.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			levelDesignTreeVines.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
			
			cloudsFront.GetComponent<SpriteRenderer>().enabled = false;
			cloudsMiddle.GetComponent<SpriteRenderer>().enabled = false;
			cloudsBack.GetComponent<SpriteRenderer>().enabled = false;
		}

		//=================================================		
		
		
		
		//заранее подгрузим врагов для данного уровня, чтобы не было зареканий на создании,
		//из-зи особенностей прекастинга монобеха в UNITY
		for ( int k = 0; k < currentLevelData.waves.Length; k++ ) {
			
			// The ContainsKey check loads each prefab name once, even when many waves reuse the
			// same monster.
			for ( int m = 0; m < currentLevelData.waves[k].monsters.Length; m++ ) {
				if ( !preloadedEnemies.ContainsKey(currentLevelData.waves[k].monsters[m].monster)) {
					GameObject monster_pref = Resources.Load("Prefabs/Enemies/"+currentLevelData.waves[k].monsters[m].monster) as GameObject;
					preloadedEnemies.Add(currentLevelData.waves[k].monsters[m].monster, monster_pref);
				}
			}
		}
		
		currentWave = 0;
		// Wave 0 is scheduled relative to level start. For example, a timestart of 3 means the
		// first wave starts 3 seconds after Start.
		nextWaveTime = levelStartTime + currentLevelData.waves[currentWave].timestart;
		
		// The level end is marked by the start of the last wave, not by its completion.
		levelEndTime = levelStartTime + currentLevelData.waves[currentLevelData.waves.Length-1].timestart;
		
		//======декоративные штуки в конце зьемли (коровы там, пауки, черепа)
		
		decorTimeCreate=0;
		
		// Random.Range with integers excludes the upper bound, so the roll is 1 to 99. The clamp
		// keeps the prefab index at or below Length - 1.
		if (UnityEngine.Random.Range(1,100) <= possibilityOfDecorElements ) {
			selectedDecorPrefab = UnityEngine.Random.Range(0, decorPrefabs.Length);
			
			if ( selectedDecorPrefab > decorPrefabs.Length - 1 ) {
				selectedDecorPrefab = decorPrefabs.Length - 1;
			}
			
			
			float waveLenght = currentLevelData.waves[currentLevelData.waves.Length - 1].timestart + 5f;
			
			// The decor appears between 30% and 80% of (last wave start + 5 s) after now. With a
			// last timestart of 60, waveLenght is 65, so the decor spawns between 19.5 and 52
			// seconds in.
			decorTimeCreate = Time.time  + waveLenght * 0.3f + UnityEngine.Random.Range(0.0f, 1.0f) * waveLenght * 0.5f;
			
		}
		
		//=====таймер для скипа  неполных волн======
		if ( levelEndTime == (levelStartTime + currentLevelData.waves[0].timestart) )  {
			// When the first and last waves start at the same time, as with a single wave, the
			// progress bar's parent is hidden.
			levelProgressBarPointer.transform.parent.gameObject.SetActive(false);
		}
		
		//=======power ups==============
		
		if ( levelNum != 13 && currentLevelData.waves.Length > 3 && UnityEngine.Random.Range(0, 100) <= 60 ) {
			// Level 13 and levels with three or fewer waves never get power-ups. Otherwise the
			// integer roll of 0 to 99 succeeds for 0 to 60, which is 61 of 100 values.
			powerUpsOnThisLevel = true;
			
			// The upper bound is exclusive. With 10 waves, floor(6.0) = 6 gives waves 1 to 5. With
			// 4 waves, floor(2.4) = 2 gives only wave 1.
			wavePowerUp = UnityEngine.Random.Range(1, Mathf.FloorToInt( currentLevelData.waves.Length * 0.6f) );
			powerUpType = UnityEngine.Random.Range(0, availiblePowerUps.Length);
		}
		
		prepareDialogTabletsV2( Convert.ToInt32(lvlCodeParts[0]), Convert.ToInt32(lvlCodeParts[1]),Convert.ToInt32(lvlCodeParts[2]));
		
		
		// Only level code "1-0-1" gets the intro setup, which runs after the dialog tablets are
		// prepared.
		if ( gameControlScript.currentLevelToStart == "1-0-1" ) {
			prepareIntroLevel();
		}
		
		// The base copies are taken after initPlayerStats and all of the level setup above, so
		// they hold the values in effect when play begins.
		FroceBallDamageHPbase = FroceBallDamageHP;
		FroceBallDamageArmorBase = FroceBallDamageArmor;
		FireBallDamageHPbase = FireBallDamageHP;
		FireBallDamageArmorBase = FireBallDamageArmor;
		FroceBallFireRateBase = FroceBallFireRate;
		FireBallFireRateBase = FireBallFireRate;
		
		//====================================
		//пока что по умолчанию все простое (том можно иконки на интерфейсе от моддов отображать)
		
		selectedWeapon = "ForceArrowSimple";
		selectedForceBallWeapon = "ForceArrowSimple";
		selectedFireBallWeapon = "fireBallSimple";
		
		forceBallButton.GetComponent<Image>().sprite = forceBallIconSimpleTexture;
		forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = forceBallIconSimpleTextureGlow;
		forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = true;
		
		fireBallButton.GetComponent<Image>().sprite = fireBallIconSimpleTexture;
		fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = fireBallIconSimpleTextureGlow;
		fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = false;
		
		// The spread check comes after the spear check. When both are available, spread becomes
		// the selected weapon and the spear icon goes on the back button.
		if ( foreceBallSpearAvailible ) {
			selectedWeapon = "ForceArrowSpear";
			selectedForceBallWeapon = "ForceArrowSpear";
			
			forceBallButton.GetComponent<Image>().sprite = forceBallIconSpearTexture;
			forceBallButtonBack.GetComponent<Image>().sprite = forceBallIconSpreadTexture;
			forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = forceBallIconSpearTextureGlow;
		}
		
		if ( foreceBallSpreadAvailible ) {
			selectedWeapon = "ForceArrowSpread";
			selectedForceBallWeapon = "ForceArrowSpread";
			
			forceBallButton.GetComponent<Image>().sprite = forceBallIconSpreadTexture;
			forceBallButtonBack.GetComponent<Image>().sprite = forceBallIconSpearTexture;
			forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = forceBallIconSpreadTextureGlow;
		}
		
		// The back button is kept only when both variants are available, since it shows the
		// alternative to the selected one.
		if (!( foreceBallSpearAvailible && foreceBallSpreadAvailible )) {
			forceBallButtonBack.SetActive(false);
		}
		
		
		

		
		
		// The same rule applies to fireballs: slow overrides arsen when both are available, and
		// the back button stays only when both are.
		if ( fireBallArsenAvailible ) {
			selectedFireBallWeapon = "fireBallArsen";
			fireBallButton.GetComponent<Image>().sprite = fireBallIconArsenTexture;
			fireBallButtonBack.GetComponent<Image>().sprite = fireBallIconSlowTexture;
			fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = fireBallIconArsenTextureGlow;
		}
		
		if ( fireBallSlowAvailible ) {
			selectedFireBallWeapon = "fireBallSlow";
			fireBallButton.GetComponent<Image>().sprite = fireBallIconSlowTexture;
			fireBallButtonBack.GetComponent<Image>().sprite = fireBallIconArsenTexture;
			fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = fireBallIconSlowTextureGlow;
		}
		
		if (!( fireBallArsenAvailible && fireBallSlowAvailible )) {
			fireBallButtonBack.SetActive(false);
		}
		
		// The hero receives the fire rates that are current at the end of Start.
		HeroScript.setArrowFireRate(FroceBallFireRate);
		HeroScript.setFireBallFireRate(FireBallFireRate);
		
		fairLastFireTime = Time.time - fairFireRate;
	}


    /// <summary>
    /// Unity calls this with hasFocus false when the application loses focus and true when it
    /// regains it. The inner check separates losing focus during play from losing it while already
    /// paused.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
        }
        else
        {
            if (!gameOnPause)
            {
            }
        }



    }



}
