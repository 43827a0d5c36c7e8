/*
 * Runs the level select, daily quest, rate-app and loading screens end to end on the prefabs that
 * LevelSelectPrefabs registers. Time is advanced with Frames and EngineHost.Run, and state is read
 * from the scene's GameControl. Every test starts with StartMenus, which caches GameControl in
 * control; the helpers that follow depend on that field. Tests set GameControl fields directly to
 * stage progress, coins, quests and ad timing. They then check texts, active flags, animator
 * triggers, recorded one-shot sounds, Appodeal.shown and Application.openedURLs.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : GameTest
{
	/// <summary>
	/// Set by StartMenus. The same instance is read after ReloadMenu, since GameControl outlives
	/// menu reloads.
	/// </summary>
	GameControl control;

	/// <summary>Starts the menu scene with what the level select screens need; the intro level already seen.</summary>
	void StartMenus(bool introSeen = true)
	{
		LevelSelectPrefabs.Register();
		EngineHost.StartScene(MenuScene.BuildIndex);
		Frames(3);
		control = GameObject.Find("GameControl").GetComponent<GameControl>();
		// Set after the scene's first frames, so it takes effect when the level select is next
		// opened.
		control.introSeen = introSeen;
	}

	/// <summary>
	/// FindGameObjectWithTag returns only one match, so the tests that switch seasons assert
	/// separately that just one menu is left.
	/// </summary>
	static GameObject TopMenu() { return GameObject.FindGameObjectWithTag("TopMenuPrefab"); }
	static string TextOf(GameObject go) { return go.GetComponent<Text>().text; }
	static Animator AnimatorOf(GameObject go) { return go.GetComponent<Animator>(); }

	/// <summary>The main menu's play button: the generic level select, taken for the current season.</summary>
	static SelectLevelMenuController OpenLevelSelect()
	{
		// Always the Spring prefab; the controller itself picks the season's menu.
		TopMenu().GetComponent<MainMenuMainScript>().gotoMenu(Resources.Load("Prefabs/Menus/SelectLevelMenuSpring") as GameObject);
		Frames(2);
		// Looked up again after each season switch, because the old controller is replaced.
		return Object.FindObjectOfType<SelectLevelMenuController>();
	}

	/// <summary>Back from a level: the menu scene is loaded again (GameControl stays) and its first frames run.</summary>
	static void ReloadMenu()
	{
		SceneManager.LoadScene(MenuScene.BuildIndex);
		Frames(3);
	}

	[Fact]
	public void LevelSelectLocksUnopenedLevelsAndShowsStarsAndTotals()
	{
		StartMenus();
		control.levelsOpen["1-2"] = true;
		control.levelsStars["1-1-1"] = 3;
		control.levelsStars["1-1-3"] = 2;
		control.levelsStars["1-2-1"] = 1;
		control.coins = 200;
		control.starsCollected = 6;
		SelectLevelMenuController menu = OpenLevelSelect();

		Transform levels = menu.transform.parent;
		Transform level1 = levels.Find("SelectLevel1"), level3 = levels.Find("SelectLevel3");
		Assert.NotNull(level1.Find("Text"));
		Assert.True(level1.GetComponent<Button>().interactable);
		// A locked level loses its Text child, cannot be clicked, and shows levelLockedSprite.
		Assert.Null(level3.Find("Text"));
		Assert.False(level3.GetComponent<Button>().interactable);
		Assert.Equal("Locked", level3.GetComponent<Image>().sprite.name);
		// Level 1 has records for difficulties 1 and 3 (3 + 2 = 5 stars) and level 2 has one
		// record of 1 star. The child counts match one child per earned star plus the Text.
		Assert.Equal(1 + 5, level1.childCount);
		Assert.Equal(1.34f, level1.GetChild(1).localScale.x, 3);
		Assert.Equal(new Vector2(0, 90), level1.GetChild(1).GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(new Vector2(90, 23), level1.GetChild(4).GetComponent<RectTransform>().anchoredPosition);
		Assert.Equal(1 + 1, levels.Find("SelectLevel2").childCount);

		Assert.Equal("200", TextOf(menu.onirs));
		Assert.Equal("6", TextOf(menu.starsAll));
		Assert.Equal("- Spring -", TextOf(menu.seasonText));
		Assert.Equal("Easy", menu.difficultyButton.GetComponentInChildren<Text>().text);
		Assert.Equal("Skills", menu.skillsButton.GetComponentInChildren<Text>().text);
		Assert.False(menu.needMoreStarsObj.activeSelf);
		Assert.True(AnimatorOf(menu.skillsButton.transform.Find("Text").gameObject).enabled); // 150 for a skill, 200 held
	}

	[Fact]
	public void SkillsButtonStaysStillWhenNoSkillIsAffordable()
	{
		StartMenus();
		// One coin below the 150 skill price that Build writes into GameSettings.
		control.coins = 149;
		SelectLevelMenuController menu = OpenLevelSelect();
		Assert.False(AnimatorOf(menu.skillsButton.transform.Find("Text").gameObject).enabled);
	}

	[Fact]
	public void DifficultyCyclesAndIsSavedAndStartLevelLoadsTheLevelBehindALoadingScreen()
	{
		StartMenus();
		SelectLevelMenuController menu = OpenLevelSelect();
		Transform difficulty = menu.difficultyButton.transform;
		// Starting from 1 (Easy), the calls step 2 Normal, 3 Hard, 1 Easy, and the fourth call
		// leaves 2. StartLevel("1-3") therefore records "1-3-2".
		menu.changeDifficulty();
		Assert.Equal(2, control.currentDifficulty);
		Assert.True(difficulty.Find("medium").gameObject.activeSelf);
		Assert.False(difficulty.Find("easy").gameObject.activeSelf);
		Assert.Equal("Normal", difficulty.GetComponentInChildren<Text>().text);
		menu.changeDifficulty();
		Assert.Equal("Hard", difficulty.GetComponentInChildren<Text>().text);
		menu.changeDifficulty();
		Assert.Equal(1, control.currentDifficulty);
		Assert.True(difficulty.Find("easy").gameObject.activeSelf);
		Assert.False(difficulty.Find("hard").gameObject.activeSelf);
		menu.changeDifficulty();

		menu.StartLevel("1-3");
		// The Text references are taken before the frame that switches the active scene to build
		// index 1.
		Transform loading = GameObject.Find("LoadingScreen(Clone)").transform;
		Text loadingText = loading.Find("Loading").GetComponent<Text>(), hint = loading.Find("Hint").GetComponent<Text>();
		Frames(1);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("Loading...", loadingText.text);
		Assert.Contains(hint.text, Enumerable.Range(1, 10).Select(i => LanguageManager.Instance.GetTextValue("Hint" + i)));

		// Restarting with the same saveDir lets the new GameControl load what the previous one
		// saved, which shows that both values were persisted.
		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		StartMenus();
		Assert.Equal(2, control.currentDifficulty);
		Assert.Equal("1-3-2", control.currentLevelToStart);
	}

	[Fact]
	public void FirstVisitToLevelSelectStartsTheIntroLevel()
	{
		// With introSeen false, opening the level select goes straight to scene 1 with level
		// "1-0-1" and sets the flag.
		StartMenus(false);
		OpenLevelSelect();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.Equal("1-0-1", control.currentLevelToStart);
		Assert.True(control.introSeen);
	}

	[Fact]
	public void GotoSeasonOpensItsLevelSelectBehindTheStarsGateAndCrossFadesTheBackground()
	{
		StartMenus();
		// 12 is below Summer's gate of 30, so the counter reads "12 / 30".
		control.starsCollected = 12;
		SelectLevelMenuController menu = OpenLevelSelect();
		Image picture = GameObject.Find("BGPicture").GetComponent<Image>();
		menu.gotoSeason("Summer");
		Frames(1);
		Assert.Equal("SelectLevelMenuSummer(Clone)", TopMenu().name);
		// One menu and one daily quest panel remain: the Spring ones are removed when Summer
		// opens.
		Assert.Single(GameObject.FindGameObjectsWithTag("TopMenuPrefab"));
		Assert.Single(GameObject.FindGameObjectsWithTag("DailyQuestMenu"));
		Assert.Equal("Summer", picture.sprite.name);
		// The fade-out image keeps the previous Spring sprite, and it is gone 40 frames later.
		Assert.Equal("Spring", GameObject.FindGameObjectWithTag("MenuBGpictureFadeout").GetComponent<Image>().sprite.name);
		menu = Object.FindObjectOfType<SelectLevelMenuController>();
		Assert.Equal("- Summer -", TextOf(menu.seasonText));
		Assert.True(menu.needMoreStarsObj.activeSelf);
		Assert.Equal("12 / 30", TextOf(menu.needMoreStarsCounter));
		Assert.Equal("Collect more stars", TextOf(menu.needMoreStarsTxt1));
		Frames(40);
		Assert.Empty(GameObject.FindGameObjectsWithTag("MenuBGpictureFadeout"));

		menu.gotoSeason("Spring");
		Frames(2);
		menu = Object.FindObjectOfType<SelectLevelMenuController>();
		Assert.Equal("SelectLevelMenuSpring(Clone)", TopMenu().name);
		Assert.Equal("Spring", control.currentSeason);
		// the click sound of a button made again from its prefab sounds once
		menu.difficultyButton.GetComponent<Button>().onClick.Invoke();
		Assert.Single(control.GetComponent<AudioSource>().oneShots);
		Assert.Equal("click", control.GetComponent<AudioSource>().oneShots[0].name);
	}

	[Fact]
	public void BonusVideoThatFailsToLoadGivesTheFifteenMinuteBonusWithItsTimer()
	{
		StartMenus();
		SelectLevelMenuController menu = OpenLevelSelect();
		// An update runs after 1.1 s; with no bonus active, the timer text stays hidden.
		EngineHost.Run(1.1f);
		Assert.False(menu.bonusText.activeSelf);
		menu.openBonusMenu();
		Assert.True(menu.bonusMenuObject.activeSelf);
		Assert.Equal("Bonus onirs", TextOf(menu.bonusMenuHeader));

		menu.activateBonusOnirsForAds();
		Assert.False(menu.bonusMenuObject.activeSelf);
		Assert.Equal(new[] { Appodeal.REWARDED_VIDEO }, Appodeal.shown);
		int end = control.bonusAdsOnirsEndTime;
		// 15 minutes is 900 s, and 899 is accepted in case the clock ticks between the two reads.
		Assert.InRange(end - control.getUnixTime(), 899, 900);
		EngineHost.Run(1.1f);
		Assert.True(menu.bonusText.activeSelf);
		Assert.True(menu.bonusBG.activeSelf);
		// About a second later the timer reads 14:xx or 15:xx.
		Assert.Matches("^1[45]:[0-5][0-9]$", TextOf(menu.bonusText));
		Assert.Equal("Bonus", TextOf(menu.bonusLabel));

		menu.openBonusMenu(); // no second video while the bonus runs, and a late failure does not extend it
		Assert.False(menu.bonusMenuObject.activeSelf);
		menu.onRewardedVideoFailedToLoad();
		Assert.Equal(end, control.bonusAdsOnirsEndTime);

		// An end time one second in the past makes the next update hide both the timer and the
		// label.
		control.bonusAdsOnirsEndTime = control.getUnixTime() - 1;
		EngineHost.Run(1.1f);
		Assert.False(menu.bonusText.activeSelf);
		Assert.False(menu.bonusLabel.activeSelf);
	}

	RateAppController ReloadWithNewLevels(int levels)
	{
		// Set before the reload so the restarted menu sees the count; the method returns null when
		// no popup appears.
		control.levelsPastLastRateAppPopup = levels;
		ReloadMenu();
		GameObject popup = GameObject.FindGameObjectWithTag("RateAppPopup");
		return popup ? popup.GetComponent<RateAppController>() : null;
	}

	[Fact]
	public void RateAppPopupAfterFiveNewLevelsWithRateLaterAndNever()
	{
		StartMenus();
		// Four levels is one short of the threshold. Five levels shows the popup and resets the
		// count to 0.
		Assert.Null(ReloadWithNewLevels(4));
		RateAppController popup = ReloadWithNewLevels(5);
		Assert.Equal("Enjoying the game?", TextOf(popup.header));
		Assert.Equal("Rate", TextOf(popup.butRate));
		Assert.Equal("Never", TextOf(popup.butNever));
		Assert.Equal(0, control.levelsPastLastRateAppPopup);
		popup.later();
		Frames(1);
		Assert.Null(GameObject.FindGameObjectWithTag("RateAppPopup"));
		Assert.False(control.dontAskToRateApp);

		ReloadWithNewLevels(5).rate();
		Frames(1);
		Assert.Null(GameObject.FindGameObjectWithTag("RateAppPopup"));
		Assert.True(control.dontAskToRateApp);
		Assert.StartsWith("market://details?id=", Assert.Single(Application.openedURLs));
		// After rate, five more levels bring no popup, because dontAskToRateApp is set.
		Assert.Null(ReloadWithNewLevels(5));

		control.dontAskToRateApp = false;
		ReloadWithNewLevels(5).never();
		Assert.True(control.dontAskToRateApp);
		Assert.Null(ReloadWithNewLevels(5));
		// Never sets the flag without opening a URL, so only rate's market link is recorded.
		Assert.Single(Application.openedURLs);
	}

	void ReturnFromLevel()
	{
		// Makes the reload open the level select instead of the main menu, in the season held in
		// currentSeason.
		control.returnMenuName = "SelectLevelMenuSpring";
		ReloadMenu();
	}

	[Fact]
	public void InterstitialOnReturnToLevelSelectOnlyWhenAdsAreOnAndItIsTime()
	{
		StartMenus();
		control.currentSeason = "Autumn";
		ReturnFromLevel();
		Assert.Equal("SelectLevelMenuAutumn(Clone)", TopMenu().name);
		Assert.Equal("Autumn", GameObject.Find("BGPicture").GetComponent<Image>().sprite.name);
		Assert.Empty(Appodeal.shown); // not three minutes of play yet

		// Moves time past three minutes of play, so the next level select return can show an
		// interstitial.
		EngineHost.Run(181f, 1f);
		control.adsDisabled = true;
		ReturnFromLevel();
		Assert.Empty(Appodeal.shown);
		control.adsDisabled = false;
		ReloadMenu(); // to the main menu: no ad there
		Assert.Empty(Appodeal.shown);
		ReturnFromLevel();
		Assert.Equal(new[] { Appodeal.INTERSTITIAL }, Appodeal.shown);
		// A second return right after the shown interstitial adds no ad.
		ReturnFromLevel();
		Assert.Single(Appodeal.shown);
	}

	[Fact]
	public void DailyChestPaysOnceAndTheNextQuestComesTheNextDay()
	{
		StartMenus();
		control.dailyEventType = 6;
		// Type 6 with its counter equal to its target counts as a finished quest.
		control.dailyCounterTo = control.dailyCounter = 100; // the levels' results filled the counter
		SelectLevelMenuController menu = OpenLevelSelect();
		Frames(1); // the quest panel draws itself a frame after its Start
		DailyQuestMenuController quest = Object.FindObjectOfType<DailyQuestMenuController>();
		Assert.Equal("Done! Open the chest", TextOf(quest.text));
		Assert.Equal("Kill 100 monsters", TextOf(quest.scrollDescription));
		Assert.Contains("ready", AnimatorOf(quest.chest).triggers);
		Assert.False(quest.timerImage.activeSelf);

		quest.buttonClick();
		// The second click pays nothing more: the coins total 300 and the chest sound plays once.
		quest.buttonClick();
		Assert.Equal(300, control.coins);
		Assert.Contains("open", AnimatorOf(quest.chest).triggers);
		Assert.Single(control.GetComponent<AudioSource>().oneShots.FindAll(c => c == LevelSelectPrefabs.ChestSound));
		Assert.NotEqual(6, control.dailyEventType);
		// After payment, a counter above its target marks the quest as claimed.
		Assert.True(control.dailyCounter > control.dailyCounterTo);
		quest.chest.GetComponent<ChestInDailyQuestMenuController>().createOnirs(3); // the opening animation's event
		Frames(1);
		Assert.Equal("0", TextOf(menu.onirs)); // held while the chest opens
		// After 7.5 s, the three onirs have all played their sound and been destroyed, and the
		// onir count is updated.
		EngineHost.Run(7.5f);
		Assert.Equal("New quest tomorrow", TextOf(quest.text));
		Assert.Empty(Object.FindObjectsOfType<OnirFromQuestChestController>());
		Assert.Equal(3, control.GetComponent<AudioSource>().oneShots.FindAll(c => c == LevelSelectPrefabs.OnirSound).Count);
		Assert.NotEqual("0", TextOf(menu.onirs));
		Assert.True(control.dailyCounter > control.dailyCounterTo);

		control.dailyAddedDate = control.getUnixTime(); // midnight has come
		Frames(1);
		// A new day resets the counter to 0, and the reopened panel shows a fresh quest with its
		// timer fill between 0 and 1.
		Assert.Equal(0, control.dailyCounter);
		menu.gotoSeason("Spring");
		Frames(3);
		quest = Object.FindObjectOfType<DailyQuestMenuController>();
		Assert.StartsWith("0", TextOf(quest.text));
		Assert.Equal(control.languageManager.GetTextValue("Daily.Events.Desc" + control.dailyEventType), TextOf(quest.scrollDescription));
		Assert.InRange(quest.timerImage.GetComponent<Image>().fillAmount, 0f, 1f);
		quest.buttonClick(); // an unfinished quest opens its description scroll
		Assert.True(quest.overlayButton.activeSelf);
		Assert.True(AnimatorOf(quest.scrollCnt).GetBool("active"));
		// Opening the scroll for an unfinished quest pays nothing, so the coins stay at 300.
		Assert.Equal(300, control.coins);
	}

	[Fact]
	public void EveryKeyTheScreensBuildIsThereInEachLanguage()
	{
		LanguageManager language = LanguageManager.Instance;
		// Checks each language for 16 quest descriptions, 10 hints, the four season names and the
		// three difficulty names.
		foreach (string code in new[] { "en", "ru", "uk" })
		{
			language.ChangeLanguage(code);
			for (int i = 1; i <= 16; i++) Assert.NotNull(language.GetTextValue("Daily.Events.Desc" + i));
			for (int i = 1; i <= 10; i++) Assert.NotNull(language.GetTextValue("Hint" + i));
			foreach (string season in LevelSelectPrefabs.Seasons) Assert.NotNull(language.GetTextValue("SelectLevelMenu.Season." + season));
			foreach (string level in new[] { "Easy", "Normal", "Hard" }) Assert.NotNull(language.GetTextValue("SelectLevelMenu.Difficulty." + level));
		}
	}
}
