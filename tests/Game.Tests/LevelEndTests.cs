/*
 * Plays levels to their end through LevelScene and checks what GameControl records, what is saved,
 * and what goes out to the Play Games, leaderboard and analytics recorders. Each test starts the
 * menu scene and may preset GameControl in a setup callback before LevelScene.Open loads the
 * level. The test then ends the level with Win, attackTreeHit or gameOver and drives the menus'
 * animation events and buttons by hand. Relaunch resets the engine but keeps saveDir, so any value
 * read after it comes from the save. Tests that go back to the main menu first register a level
 * select prefab.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs 13, 14, 15, 17 and 18: the victory and loss screens GameMainScript opens, the pause menu,
/// and what they report to the achievements, the leaderboards and the analytics.
/// </summary>
public class LevelEndTests : GameTest
{
	/// <summary>
	/// Level sets this field and Relaunch replaces it; the stats are read from whichever
	/// GameControl is current.
	/// </summary>
	GameControl control;

	GameMainScript Level(string code, Action<GameControl> setup = null)
	{
		control = StartMenuScene();
		// setup runs before the level scene loads, so the level starts with the preset values.
		setup?.Invoke(control);
		return LevelScene.Open(control, code);
	}

	/// <summary>Wins with the tree's life at the given percent and the onirs given, and runs the frame the victory menu starts in.</summary>
	static VictoryMenuScript Win(GameMainScript main, int lifePercents, int onirs)
	{
		// With a maximum of 100, lifePercents is both the health value and the percent.
		main.treeHealthMax = 100;
		main.treeHealth = lifePercents;
		main.onirsGotOnLevel = onirs;
		main.levelComplete();
		Frames(1);
		return Object.FindObjectOfType<VictoryMenuScript>();
	}

	/// <summary>The level select prefab the menu scene opens on a return from a level, as TopMenuController takes it.</summary>
	static void RegisterLevelSelect()
	{
		// MakeAsset takes the root out of the scene before it is tagged and filled, the same order
		// LevelScene.Prefab uses.
		GameObject menu = EngineHost.MakeAsset(MenuScene.UI("SelectLevelMenuSpring", null));
		menu.tag = "TopMenuPrefab";
		MenuScene.UI("BG", menu);
		EngineHost.RegisterAsset("Prefabs/Menus/SelectLevelMenuSpring", menu);
	}

	/// <summary>Starts the game again from its save, as a new launch does.</summary>
	GameControl Relaunch()
	{
		// The data path is set again after Reset, as the GameTest constructor does, so the new
		// launch reads the same saveDir.
		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		return StartMenuScene();
	}

	/// <summary>
	/// Counts the report calls for one achievement id, so a count of 1 means it was reported once
	/// and not repeated.
	/// </summary>
	static int Reported(string achievement) { return PlayGamesPlatform.Instance.reports.Count(r => r.Key == "achievement_" + achievement); }
	static string Shown(GameObject text) { return text.GetComponent<Text>().text; }
	static string Scene() { return SceneManager.GetActiveScene().name; }

	[Fact]
	public void AWinWithSeventyPercentLifeGivesTwoStarsTheOnirsTheNextLevelAndASave()
	{
		// 40 coins plus the 100 onirs make 140. The test expects the win to bring dailyCounter
		// from 25 up to its target of 30.
		GameMainScript main = Level("2-5-1", c => { c.coins = 40; c.dailyEventType = 6; c.dailyCounter = 25; c.dailyCounterTo = 30; });
		main.monstersKilledThisLevel = 12;
		VictoryMenuScript win = Win(main, 70, 100);
		Assert.Equal(70, win.lifePercents);
		Assert.Equal("Victory!", Shown(win.headerText));
		Assert.Equal("Tree life", Shown(win.lifePercentsAboutText));
		// 70% life gives 2 stars, and 2 is the star total reported to the leaderboard.
		Assert.Equal(2, control.levelsStars["2-5-1"]);
		Assert.Equal(140, control.coins);
		Assert.True(control.levelsOpen["2-6"]);
		Assert.Equal(1, control.levelsPastLastRateAppPopup);
		Assert.Equal(12, control.monstersKilled);
		Assert.Equal(100, control.onirsCollected);
		Assert.Equal(30, control.dailyCounter);
		Assert.Equal(2L, PlayGamesPlatform.Instance.scores["leaderboard_stars"]);
		Assert.Equal(12, PlayGamesPlatform.Instance.achievementSteps["achievement_1"]);

		// The animation's events: the stars shown one by one, then the counters.
		for (int i = 0; i < 3; i++) win.addStar();
		// Three addStar events place only two stars, at x -115 and 115; the third event adds
		// nothing for a two-star win.
		Assert.Equal(new[] { -115f, 115f }, win.transform.Find("WinMenu").Cast<Transform>().Where(t => t.name == "Star(Clone)").Select(t => t.GetComponent<RectTransform>().anchoredPosition.x));
		win.startCounters();
		EngineHost.Run(5f);
		Assert.Equal("70<size=60>%</size>", Shown(win.lifePercentsText));
		Assert.Equal("100", Shown(win.onirsText));
		// While the counters run, the music is down to 0.1 of full volume.
		Assert.Equal(0.1f, control.GetComponent<AudioSource>().volume, 3);

		win.nextLevelButtonClick();
		Frames(2);
		Assert.Equal("2-6-1", control.currentLevelToStart);
		// The next level keeps the difficulty and adds one to the level number, so 2-5-1 leads to
		// 2-6-1.
		Assert.Equal(6, LevelScene.Main.levelNum);
		Assert.Equal(1f, control.GetComponent<AudioSource>().volume); // the next level's music after the fade

		control = Relaunch();
		Assert.Equal(2, control.levelsStars["2-5-1"]);
		Assert.True(control.levelsOpen["2-6"]);
		// starsCollected 2 is this win's stars. All four values come back from the save after the
		// relaunch.
		Assert.Equal(new[] { 140, 12, 2, 30 }, new[] { control.coins, control.monstersKilled, control.starsCollected, control.dailyCounter });
	}

	[Fact]
	public void AWeakerReplayKeepsTheBestStarsAndReturnsToLevelSelect()
	{
		// Preset: the level already has three stars, and the total already counts them.
		GameMainScript main = Level("2-5-1", c => { c.levelsStars["2-5-1"] = 3; c.levelsOpen["2-6"] = true; c.starsCollected = 3; });
		RegisterLevelSelect();
		VictoryMenuScript win = Win(main, 30, 10);
		// A 30% win keeps the best result of 3 stars. The star leaderboard is not reported, and
		// the rate-app counter stays at 0.
		Assert.Equal(3, control.levelsStars["2-5-1"]);
		Assert.Equal(0, control.levelsPastLastRateAppPopup);
		Assert.False(PlayGamesPlatform.Instance.scores.ContainsKey("leaderboard_stars"));
		win.addStar();
		win.addStar();
		// Two addStar events show only one star for the 30% result.
		Assert.Single(win.transform.Find("WinMenu").Cast<Transform>().Where(t => t.name == "Star(Clone)"));

		win.returnToMenu();
		Frames(2);
		Assert.Equal("MainMenu", Scene());
		Assert.NotNull(GameObject.Find("SelectLevelMenuSpring(Clone)"));
		Assert.Equal(string.Empty, control.returnMenuName);
		// The 10 onirs of this win are the only coins in the save.
		Assert.Equal(10, Relaunch().coins);
	}

	[Fact]
	public void WinningTheLastLevelOfASeasonOpensTheNextSeasonWithItsBonusOnce()
	{
		GameMainScript main = Level("1-13-2");
		RegisterLevelSelect();
		// Winning 1-13-2 opens season 2. The 1020 coins are the 20 onirs plus 1000 more.
		VictoryMenuScript win = Win(main, 100, 20);
		Assert.True(control.levelsOpen["2-1"]);
		Assert.Equal(1020, control.coins);
		Assert.Equal(3, control.levelsStars["1-13-2"]);
		// After a season's last level, the next-level button goes to the main menu and leaves
		// currentLevelToStart unchanged.
		win.nextLevelButtonClick();
		Frames(2);
		Assert.Equal("MainMenu", Scene());
		Assert.Equal("1-13-2", control.currentLevelToStart);

		// A second last-level win, on another difficulty, adds only its 20 onirs. Achievements 23
		// and 11 are still reported only once each.
		Win(LevelScene.Open(control, "1-13-1"), 100, 20);
		Assert.Equal(1040, control.coins);
		Assert.Equal(1, Reported("23"));
		Assert.Equal(1, Reported("11"));
	}

	[Fact]
	public void ALossPaysHalfOfTheOnirsWithTheirBonusesFreezesTheMonstersAndSavesTheStatistics()
	{
		// The ads bonus ends 600 s from now, so it is still active for the whole level.
		GameMainScript main = Level("2-5-1", c => { c.coins = 7; c.permanentBonusOnirs = true; c.bonusAdsOnirsEndTime = c.getUnixTime() + 600; c.onirsCollected = 900; });
		RegisterLevelSelect();
		// 2.2 s of play runs before a monster is looked up; First needs at least one in the scene.
		EngineHost.Run(2.2f);
		MonsterController monster = Object.FindObjectsOfType<MonsterController>().First();
		main.onirsBonus = 20;
		main.onirsGotOnLevel = 100;   // +20% 120, ads +50% 180, doubled 360, halved 180
		main.monstersKilledThisLevel = 5;
		main.attackTreeHit(main.treeHealth);
		Frames(1);
		Assert.Equal(0f, monster.GetComponent<Rigidbody2D>().velocity.x);
		LooseMenuScript loose = Object.FindObjectOfType<LooseMenuScript>();
		Assert.Equal(180, loose.onirs);
		Assert.Equal("Defeat", Shown(loose.headerText));
		// 7 + 180 = 187 coins, and 900 + 180 = 1080 onirs collected.
		Assert.Equal(187, control.coins);
		Assert.Equal(1080, control.onirsCollected);
		Assert.Equal(1, Reported("17"));
		Assert.Equal(5, control.monstersKilled);
		loose.startCounters();
		EngineHost.Run(5f);
		Assert.Equal("180", Shown(loose.onirsText));

		main.pauseMenuScript.openMenu();
		// Opening pause after the loss does not set gameOnPause.
		Assert.False(main.gameOnPause);
		loose.restartLevel();
		Frames(2);
		// restartLevel loads a fresh level that has not ended.
		Assert.False(LevelScene.Main.gameEnded);
		LevelScene.Main.attackTreeHit(LevelScene.Main.treeHealth);
		Frames(1);
		Object.FindObjectOfType<LooseMenuScript>().returnToMenu();
		Frames(2);
		Assert.NotNull(GameObject.Find("SelectLevelMenuSpring(Clone)"));
		GameObject.Find("CompanyLogo").GetComponent<CompanyLogoController>().checkHideLogaAvailibility();
		Frames(1);
		Assert.True(control.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(1f, control.GetComponent<AudioSource>().volume); // the menu music after a fade cut short
		control = Relaunch();
		Assert.Equal(new[] { 187, 5, 1080 }, new[] { control.coins, control.monstersKilled, control.onirsCollected });
	}

	[Fact]
	public void ComboAndStarTotalAchievementsAreReportedOnce()
	{
		// Five season-1 levels preset at 3 stars give a star total of 15 before any win.
		GameMainScript main = Level("2-5-1", c => { for (int l = 1; l <= 5; l++) c.levelsStars["1-" + l + "-1"] = 3; });
		GameObject minion = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Enemies/Minion"));
		for (int round = 0; round < 2; round++)
		{
			// Two rounds of 26 kills, each paid out by giveOnirsForCombo. The test expects
			// achievements 7 and 8 once each and achievement 9 not at all.
			for (int i = 0; i < 26; i++) main.addMonsterKill(minion);
			main.giveOnirsForCombo();
		}
		Assert.Equal(1, Reported("7"));
		Assert.Equal(1, Reported("8"));
		Assert.Equal(0, Reported("9"));

		Win(main, 100, 0);
		// 15 + 3 = 18 after this win, then 21 after 2-6-1.
		Assert.Equal(18, control.starsCollected);
		Win(LevelScene.Open(control, "2-6-1"), 100, 0);
		Assert.Equal(21, control.starsCollected);
		Assert.Equal(21L, PlayGamesPlatform.Instance.scores["leaderboard_stars"]);
		Assert.Equal(1, Reported("12"));
		Assert.Equal(1, Reported("11"));
		Assert.Equal(0, Reported("13"));
	}

	[Fact]
	public void TheMainMenuButtonsOpenTheAchievementsAndLeaderboards()
	{
		StartMenuScene();
		MainMenuMainScript menu = Object.FindObjectOfType<MainMenuMainScript>();
		// The achievement and leaderboard calls write to the console. Console.Out is swapped for a
		// StringWriter and restored in finally, even if a call throws.
		System.IO.TextWriter console = Console.Out;
		System.IO.StringWriter shown = new System.IO.StringWriter();
		Console.SetOut(shown);
		try { menu.showAchievements(); menu.showLeaderbords(); }
		finally { Console.SetOut(console); }
		// Split drops empty entries; the leaderboard line keeps its trailing space.
		Assert.Equal(new[] { "Google Play Games: achievements UI", "Google Play Games: leaderboard UI " }, shown.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void ThePauseMenuFreezesTimeTogglesTheSoundAndConfirmsRestartAndQuit()
	{
		GameMainScript main = Level("2-5-1");
		RegisterLevelSelect();
		PauseMenuMainScript pause = main.pauseMenuScript;
		// 0.5 is the speed the game must return to when the pause menu closes.
		main.targetTimeScale = 0.5f;
		pause.openMenu();
		Assert.True(main.gameOnPause);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(pause.pauseMenuObject.activeSelf);
		float time = Time.time;
		EngineHost.Run(3f);
		// With timeScale at 0, three seconds of frames leave Time.time unchanged, and no monster
		// spawns.
		Assert.Equal(time, Time.time);
		Assert.Empty(Object.FindObjectsOfType<MonsterController>());
		Assert.Equal("Pause", Shown(pause.headerText));
		Assert.Equal("On", Shown(pause.musicButton.transform.Find("Val").gameObject));

		pause.toggleMusic();
		pause.toggleSounds();
		pause.toggleSounds();
		// Music toggled once reads Off; sounds toggled twice is back to On.
		Assert.Equal("Off", Shown(pause.musicButton.transform.Find("Val").gameObject));
		Assert.Equal("On", Shown(pause.soundsButton.transform.Find("Val").gameObject));
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.False(main.gameOnPause || pause.pauseMenuObject.activeSelf);
		// Escape closes the menu within one frame and restores the 0.5 set before pausing.
		Assert.Equal(0.5f, Time.timeScale);

		pause.openMenu();
		pause.showReatartGameConfirm();
		Assert.True(pause.restartGameConfirmMenuObject.activeSelf && !pause.pauseMenuObject.activeSelf);
		pause.cancelRestartGame();
		Assert.True(!pause.restartGameConfirmMenuObject.activeSelf && pause.pauseMenuObject.activeSelf);
		pause.showReatartGameConfirm();
		pause.restartLevel();
		Frames(2);
		Assert.NotSame(main, LevelScene.Main);
		// The restart loads a new GameMainScript and sets timeScale back to 1.
		Assert.Equal(1f, Time.timeScale);

		pause = LevelScene.Main.pauseMenuScript;
		pause.openMenu();
		Frames(1);
		pause.showQuitGameConfirm();
		Assert.True(pause.quitGameConfirmMenuObject.activeSelf && !pause.pauseMenuObject.activeSelf);
		pause.cancelQuitGame();
		pause.showQuitGameConfirm();
		pause.quitToMainMwnu();
		// timeScale is already back to 1 before the frames that change the scene.
		Assert.Equal(1f, Time.timeScale);
		Frames(2);
		Assert.NotNull(GameObject.Find("SelectLevelMenuSpring(Clone)"));
		// musicVolume is 0 after its one toggle and soundVolume is 100 after two toggles. Only the
		// music value is then checked across a relaunch.
		Assert.Equal(new[] { 0, 100 }, new[] { control.musicVolume, control.soundVolume });
		Assert.Equal(0, Relaunch().musicVolume);
	}

	[Fact]
	public void EachLevelStartedCompletedAndFailedIsLogged()
	{
		VictoryMenuScript win = Win(Level("2-5-1"), 100, 0);
		win.restartLevel();
		Frames(2);
		LevelScene.Main.gameOver();
		// A win, a restart and a loss produce four hits in this order, all for 2-5-1 and all
		// dispatched.
		Assert.Equal(new[] { "Start Level", "Level Completed", "Start Level", "Level Failed" }, control.googleAnalytics.hits.Select(h => h.category));
		Assert.All(control.googleAnalytics.hits, h => Assert.True(h.action == "2-5-1" && h.dispatched));
	}
}
