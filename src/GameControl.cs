/*
 * Holds the player's saved state and keeps a single live copy: Awake destroys any later duplicate,
 * loads the save file or starts a new game, makes sure a daily quest exists, applies the language,
 * and finally raises canHideLogo. Save and Load copy fields by reflection between PlayerData and
 * the GameControl field of the same name, and they serialize through BinaryFormatter to
 * playerInfo.dat under the persistent data path. Update clears a claimed daily quest once its
 * unlock time passes. Achievement and leaderboard calls are forwarded to Play Games, and one-shot
 * achievements are sent at most once per session.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using SmartLocalization;
using GooglePlayGames;
using Bitsplash.GoogleAnalytics;

/// <summary>
/// Keeps the player's progress for the whole game: lives on the "GameControl" object (with the music
/// AudioSource and the Purchaser), survives scene loads and writes everything to one save file.
/// </summary>
public class GameControl : MonoBehaviour {
	/// <summary>
	/// Save writes this value over whatever saveVersion was copied from the live object.
	/// </summary>
	public const int currentSaveVersion = 1;

	/// <summary>
	/// Set by the first Awake and cleared in OnDestroy; a second GameControl compares itself
	/// against it.
	/// </summary>
	private static GameControl instance;
	public static bool canHideLogo = false; //сохранение загружено - логотип можно убирать
	/// <summary>
	/// Indexed directly by achievement id, and every id in oneShotAchievements is below 42.
	/// </summary>
	public static bool[] achievementsGiven = new bool[42]; //разовые достижения, уже отданные за эту сессию

	// одноразовые достижения (остальные - накопительные, отдаются шагами)
	private static readonly int[] oneShotAchievements = { 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 22, 23, 24, 25, 26, 33, 34 };
	/// <summary>
	/// Indexed by quest type. Entry 0 is a placeholder because type 0 means there is no quest yet.
	/// For example, type 12 needs 10000 and type 9 needs 5.
	/// </summary>
	private static readonly int[] dailyTargets = { 0, 60, 30, 30, 30, 30, 100, 30, 30, 5, 5, 10, 10000, 100, 50, 500, 5 }; //цели ежедневных заданий по типам 1..16
	/// <summary>
	/// Measured in seconds of Time.realtimeSinceStartup and compared against playedTimeMarker.
	/// </summary>
	private const float interstitialPlayInterval = 180.0f; //не чаще одного интерстишиала за 3 минуты игры

	public AudioClip clickAudioClip;
	public LanguageManager languageManager;
	public GoogleAnalyticsLogger googleAnalytics = new GoogleAnalyticsLogger();
	public float dontUpdateCoinsUntil;
	public string returnFromShopMenu = string.Empty;

	public int saveVersion;
	public int coins;
	public IDictionary<string, bool> levelsOpen = new Dictionary<string, bool>();
	public IDictionary<string, int> levelsStars = new Dictionary<string, int>();
	public int soundVolume;
	public int musicVolume;
	public string language;
	public string currentLevelToStart;
	public string currentSeason;
	public int currentDifficulty;
	public string returnMenuName;
	public bool introSeen;
	public int skillMagicFireRate;
	public int skillMagicProjectileSpeed;
	public int skillMagicDamageHP;
	public int skillMagicSkill;
	public int skillMagicDamageArmor;
	public int skillTreeHP;
	public int skillTreeRegen;
	public int skillTreeOnirsIncome;
	public int skillFairFireRate;
	public int skillFairDamage;
	public int skillFairCooldown;
	public int skillFireballDamageArmor;
	public int skillFireballFireRate;
	public int skillFireballSkill;
	public int skillFireballSplashsize;
	public int skillFireballDamageHP;
	public int skillNutExplosionSize;
	public int skillNutDamage;
	public int skillNutCooldown;
	public int skillNutHP;
	public int monstersKilled;
	public int starsCollected;
	public int onirsCollected;
	public int onirsCollectedSentAchievement;
	public int monstersKilledWithNut;
	public int monstersKilledWithFair;
	public int monstersSlowed;
	public int monstersArsened;
	public int treeHPregenerated;
	public int monstersArmorTaken;
	public int monstersArmorTakenSentAchievements;
	/// <summary>
	/// Holds the realtimeSinceStartup time of the last interstitial that was allowed, or of the
	/// game's start.
	/// </summary>
	public TimeSpan playedTimeMarker;
	public bool adsDisabled;
	public int bonusAdsOnirsEndTime;
	public bool dontAskToRateApp;
	public int levelsPastLastRateAppPopup;
	public bool permanentBonusOnirs;
	public int startedUnixTime;
	public int dailyEventType;
	public int dailyEventTypeLast;
	public int dailyCounter;
	public int dailyCounterTo;
	public int dailyAddedDate;

	void Awake () {
		if (instance != null && instance != this) { //сцену меню загрузили повторно - нужен только первый GameControl
			Destroy(gameObject);
			return;
		}
		instance = this;
		// Only the first instance reaches this line, so the object kept across scenes is always
		// that first one.
		DontDestroyOnLoad(gameObject);
		PlayGamesPlatform.Activate();

		// Load returns false only when no save file exists. A file that cannot be deserialized
		// throws out of Awake instead.
		if (!Load()) { //первый запуск
			initNewGame();
			startedUnixTime = getUnixTime();
			Save();
		}
		// This replaces any marker value that Load copied in, so the interstitial interval counts
		// from this start of the app.
		playedTimeMarker = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		// initNewGame already creates a quest, so this branch is taken only by a loaded save whose
		// quest type is 0.
		if (dailyEventType == 0) { //квеста ещё не было
			createNewDailyQuest();
			Save();
		}
		languageManager = LanguageManager.Instance;
		// The language comes from the save file, or is "en" on a new game when no language was set
		// before.
		languageManager.ChangeLanguage(language);
		canHideLogo = true;
	}

	void Update () {
		//забранное задание ждёт следующего дня
		if (dailyCounter > dailyCounterTo && getUnixTime() >= dailyAddedDate) {
			dailyCounter = 0;
			Save();
		}
	}

	void OnLevelWasLoaded (int level) {
		GetComponent<AudioSource>().volume = 1f; //музыку приглушили в конце уровня - новая сцена играет в полную громкость
	}

	void OnDestroy () {
		// Clearing the field here lets a later GameControl become the instance after this one is
		// destroyed.
		if (instance == this) instance = null;
	}

	private static string SavePath() {
		return Application.persistentDataPath + "/playerInfo.dat";
	}

	public void Save () {
		PlayerData data = new PlayerData();
		// Every public field of PlayerData needs a public GameControl field with the same name and
		// type. Otherwise GetField returns null and the call throws a NullReferenceException, or
		// SetValue throws on a type mismatch.
		foreach (var field in typeof(PlayerData).GetFields()) {
			field.SetValue(data, typeof(GameControl).GetField(field.Name).GetValue(this));
		}
		data.saveVersion = currentSaveVersion;
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create replaces any existing save with the newly serialized data.
		using (FileStream file = File.Create(SavePath())) {
			bf.Serialize(file, data);
		}
	}

	private bool Load () {
		if (!File.Exists(SavePath())) return false;
		BinaryFormatter bf = new BinaryFormatter();
		PlayerData data;
		using (FileStream file = File.Open(SavePath(), FileMode.Open)) {
			data = (PlayerData)bf.Deserialize(file);
		}
		foreach (var field in typeof(PlayerData).GetFields()) {
			// Every matching field is overwritten, saveVersion included; nothing here compares
			// versions.
			typeof(GameControl).GetField(field.Name).SetValue(this, field.GetValue(data));
		}
		return true;
	}

	public void initNewGame () {
		coins = 0;
		levelsOpen = new Dictionary<string, bool>();
		levelsStars = new Dictionary<string, int>();
		// Seasons 1 to 5 with levels 0 to 13 give 70 keys such as "3-7" in levelsOpen. Stars are
		// tracked only for seasons 1 to 4 across difficulties 1 to 4, which gives 224 keys such as
		// "2-5-3".
		for (int season = 1; season <= 5; season++) {
			for (int level = 0; level <= 13; level++) {
				levelsOpen[season + "-" + level] = false;
				if (season > 4) continue;
				for (int difficulty = 1; difficulty <= 4; difficulty++) levelsStars[season + "-" + level + "-" + difficulty] = 0;
			}
		}
		levelsOpen["1-1"] = true;

		soundVolume = 100;
		musicVolume = 100;
		// A language already set, for example by a previous load, is kept.
		if (string.IsNullOrEmpty(language)) language = "en";
		currentLevelToStart = string.Empty;
		currentSeason = "Spring";
		currentDifficulty = 1;
		returnMenuName = string.Empty;
		introSeen = false;

		skillMagicFireRate = skillMagicProjectileSpeed = skillMagicDamageHP = skillMagicSkill = skillMagicDamageArmor = 0;
		skillTreeHP = skillTreeRegen = skillTreeOnirsIncome = 0;
		skillFairFireRate = skillFairDamage = skillFairCooldown = 0;
		skillFireballDamageArmor = skillFireballFireRate = skillFireballSkill = skillFireballSplashsize = skillFireballDamageHP = 0;
		skillNutExplosionSize = skillNutDamage = skillNutCooldown = skillNutHP = 0;

		monstersKilled = starsCollected = onirsCollected = onirsCollectedSentAchievement = 0;
		monstersKilledWithNut = monstersKilledWithFair = monstersSlowed = monstersArsened = 0;
		treeHPregenerated = monstersArmorTaken = monstersArmorTakenSentAchievements = 0;

		playedTimeMarker = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		adsDisabled = false;
		bonusAdsOnirsEndTime = 0;
		dontAskToRateApp = false;
		levelsPastLastRateAppPopup = 0;
		permanentBonusOnirs = false;

		// Zeroing the type first makes createNewDailyQuest take its no-previous-quest branch, so
		// the new quest is available at once with a counter of 0.
		dailyEventType = dailyEventTypeLast = 0;
		dailyCounter = dailyCounterTo = 0;
		dailyAddedDate = 0;
		createNewDailyQuest();
	}

	public void addCoins (int amount) {
		coins += amount;
		// addCoins saves at once, while removeCoins leaves saving to a later Save. No lower bound
		// is applied, so removing 50 from 30 leaves -20.
		Save();
	}

	public void removeCoins (int amount) {
		coins -= amount;
	}

	public int getUnixTime () {
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	/// <summary>
	/// True at most once per interval of play time; the marker moves to now when it says yes.
	/// </summary>
	public bool checkInterstitialTimeToShow () {
		// Example: with the marker at 100 s, a call at 250 s gives 150 < 180 and returns false. A
		// call at 290 s returns true and moves the marker to 290.
		TimeSpan played = TimeSpan.FromSeconds(Time.realtimeSinceStartup);
		if ((played - playedTimeMarker).TotalSeconds < interstitialPlayInterval) return false;
		playedTimeMarker = played;
		return true;
	}

	/// <summary>
	/// The next daily quest: another type than the last one, counted from zero. When a quest was
	/// already given, the new one is offered from the next day on and the claimed state stays till then.
	/// </summary>
	public void createNewDailyQuest () {
		bool hadQuest = dailyEventType != 0;
		if (hadQuest) dailyEventTypeLast = dailyEventType;
		int newType;
		// Random.Range with ints excludes its maximum, so types run from 1 to 16. The loop rerolls
		// until the type differs from the last one, and 0 is never rolled.
		do { newType = UnityEngine.Random.Range(1, 17); } while (newType == dailyEventTypeLast);
		dailyEventType = newType;
		dailyCounterTo = dailyTargets[newType];
		if (hadQuest) {
			// Both this value and getUnixTime count absolute seconds since the epoch, so Update
			// can compare them directly.
			dailyAddedDate = (int)new DateTimeOffset(DateTime.Today.AddDays(1)).ToUnixTimeSeconds(); //следующая местная полночь
			// Setting the counter one past the target marks the quest as claimed until Update
			// resets it at the unlock time.
			dailyCounter = dailyCounterTo + 1;
		} else {
			dailyAddedDate = getUnixTime();
			dailyCounter = 0;
		}
	}

	public void addAchievement (int id, int steps) {
		if (steps <= 0) return;
		// A one-shot id is sent once per session as a single step. For example, addAchievement(7,
		// 5) sends 1 step the first time and nothing afterwards, while other ids pass their steps
		// through unchanged. Calls with zero or negative steps were already dropped above.
		if (Array.IndexOf(oneShotAchievements, id) >= 0) {
			if (achievementsGiven[id]) return;
			achievementsGiven[id] = true;
			steps = 1;
		}
		// The id is built as "achievement_" followed by the number, and the result of the report
		// is ignored.
		PlayGamesPlatform.Instance.IncrementAchievement("achievement_" + id, steps, (bool success) => { });
	}

	public void addRankingScore (string board, int score) {
		PlayGamesPlatform.Instance.ReportScore(score, "leaderboard_" + board, (bool success) => { });
	}

	public void showAchievements () {
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void showLeaderboards (string board) {
		// An empty board name is passed on as an empty string rather than as the bare prefix.
		PlayGamesPlatform.Instance.ShowLeaderboardUI(board == string.Empty ? string.Empty : "leaderboard_" + board);
	}
}
