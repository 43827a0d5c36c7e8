/*
 * Holds one player's saved state as public fields: coins, per-level unlock flags and star counts,
 * audio and language settings, skill levels, achievement counters, ad and rate-app flags, and
 * daily event counters. The type has no methods, so other code reads and writes the fields
 * directly. Only the two dictionaries get initializers, so a new instance starts with them empty
 * and every other field at its default.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// The attribute lets serializers that require it, such as BinaryFormatter, save and restore
/// instances.
/// </summary>
[Serializable()]
class PlayerData
{
	public int saveVersion; // save file version, for compatibility
	public int coins;
	/// <summary>
	/// Keyed by a level name string; a level with no entry has no recorded state.
	/// </summary>
	public IDictionary<string, bool> levelsOpen = new Dictionary<string, bool>();
	/// <summary>
	/// Shares its key strings with levelsOpen.
	/// </summary>
	public IDictionary<string, int> levelsStars = new Dictionary<string, int>();

	public int soundVolume;
	public int musicVolume;
	public string language;

    public string currentLevelToStart;
    public string currentSeason;

	// external
	public int currentDifficulty;
	public string returnMenuName;

	public bool introSeen;

   	// skills
	public int skillMagicFireRate;
	public int skillMagicProjectileSpeed;
	public int skillMagicDamageHP;
	public int skillMagicSkill;
	public int skillMagicDamageArmor;
	public int skillTreeHP;
	public int skillTreeRegen;
	public int skillTreeOnirsIncome;
	public int skillFairFireRate; // cooldown for bees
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

    // achievements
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

	//ads
	public TimeSpan playedTimeMarker;
	public bool adsDisabled;
	public int bonusAdsOnirsEndTime; //unix timestamp

	//rate app
	public bool dontAskToRateApp;
	public int levelsPastLastRateAppPopup;

	public bool permanentBonusOnirs;

	public int startedUnixTime;

	public int dailyEventType;
	public int dailyEventTypeLast;
	public int dailyCounter;
	public int dailyCounterTo;
	public int dailyAddedDate; //unix timestamp
}
