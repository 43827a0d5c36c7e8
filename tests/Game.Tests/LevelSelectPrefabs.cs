/*
 * Builds the level select screens' prefabs in code and registers them, and the main menu scene's
 * builder, with EngineHost. Register must run first. It makes the loading screen, rate-app and
 * daily quest prefabs and keeps them in static fields. It then registers one level select prefab
 * per season under a Prefabs/Menus path, and hands Build to EngineHost.RegisterScene for
 * MenuScene.BuildIndex. Build builds the scene through MenuScene, fills a GameSettings price table
 * and wires the stored prefabs into the scene's TopMenuController.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the level select screens: the menu scene as MenuScene builds it plus
/// its GameSettings object and the prefabs TopMenuController holds, and the level select,
/// daily quest, rate-app and loading screen prefabs.
/// </summary>
public static class LevelSelectPrefabs
{
	/// <summary>
	/// Index i is the season whose prefab needs 30 * i stars: Spring 0, Summer 30, Autumn 60,
	/// Winter 90. The tests also loop over it to check each season's localisation key.
	/// </summary>
	public static readonly string[] Seasons = { "Spring", "Summer", "Autumn", "Winter" };
	/// <summary>
	/// Shared instances, so tests can count plays by reference, as in oneShots.FindAll(c =&gt; c ==
	/// ChestSound).
	/// </summary>
	public static readonly AudioClip ChestSound = new AudioClip { name = "chest" }, OnirSound = new AudioClip { name = "onir" };
	/// <summary>
	/// Register sets these and Build reads them; if Build ran without Register, it would leave
	/// TopMenuController's three prefab fields null.
	/// </summary>
	static GameObject loadingScreen, rateAppPopup, dailyQuest;

	public static void Register()
	{
		MenuScene.Register();
		loadingScreen = LoadingScreenPrefab();
		rateAppPopup = RateAppPopupPrefab();
		dailyQuest = DailyQuestPrefab();
		// Spring is built first because every other season's prefab takes it as its
		// selectLevelMenuPrefab.
		GameObject spring = SelectLevelPrefab("Spring", 0, null);
		EngineHost.RegisterAsset("Prefabs/Menus/SelectLevelMenuSpring", spring);
		// i runs 1 to 3, giving Summer 30, Autumn 60 and Winter 90 stars needed.
		for (int i = 1; i < 4; i++)
			EngineHost.RegisterAsset("Prefabs/Menus/SelectLevelMenu" + Seasons[i], SelectLevelPrefab(Seasons[i], 30 * i, spring));
		EngineHost.RegisterScene(MenuScene.BuildIndex, "MainMenu", Build);
	}

	static void Build()
	{
		MenuScene.Build();
		// Reuses a GameSettings object and component if the scene already has them, otherwise adds
		// them.
		GameObject holder = GameObject.Find("GameSettings") ?? new GameObject("GameSettings");
		GameSettings settings = holder.GetComponent<GameSettings>() ?? holder.AddComponent<GameSettings>();
		// GetFields with no flags returns every public field, and each one gets its own fresh
		// {150, 400, 0} array, so every such field must accept an int[] or SetValue throws. The
		// tests' 150 skill price comes from here.
		foreach (FieldInfo prices in typeof(GameSettings).GetFields())
			prices.SetValue(settings, new[] { 150, 400, 0 });
		// Needs MenuScene.Build to have made an active object named TopMenuController;
		// GameObject.Find returns null otherwise, and GetComponent then throws.
		TopMenuController top = GameObject.Find("TopMenuController").GetComponent<TopMenuController>();
		top.loadingScreenPrefab = loadingScreen;
		top.rateAppPopupPrefab = rateAppPopup;
		top.dailyQuestMenuPrefab = dailyQuest;
	}

	/// <summary>
	/// The prefab roots here are made through this, except the Onir prefab, which wraps a plain
	/// GameObject.
	/// </summary>
	static GameObject Asset(string name)
	{
		return EngineHost.MakeAsset(MenuScene.UI(name, null));
	}

	/// <summary>
	/// The child is named "Text" because the tests and the level buttons look it up by that name; a
	/// locked level ends up without it.
	/// </summary>
	public static GameObject Button(string name, GameObject parent)
	{
		GameObject go = MenuScene.UI(name, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		MenuScene.TextObject("Text", go);
		return go;
	}

	/// <summary>
	/// Returns its argument so that hiding can be done inline in an assignment, as with
	/// overlayButton.
	/// </summary>
	static GameObject Hidden(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The 13 level buttons are siblings of the Controller object, so the tests reach them through
	/// the controller's transform.parent. The TopMenuPrefab tag is how the tests find the menu that
	/// is current.
	/// </summary>
	static GameObject SelectLevelPrefab(string season, int starsNeeded, GameObject spring)
	{
		GameObject root = Asset("SelectLevelMenu" + season);
		root.tag = "TopMenuPrefab";
		MenuScene.UI("BG", root).transform.localPosition = new Vector3(200, 0, 0);
		for (int i = 1; i <= 13; i++) Button("SelectLevel" + i, root);
		SelectLevelMenuController menu = MenuScene.UI("Controller", root).AddComponent<SelectLevelMenuController>();
		menu.shopButton = Button("ShopButton", root);
		menu.difficultyButton = Button("DifficultyButton", root);
		menu.difficultyButton.AddComponent<ButtonClickSound>();
		menu.difficultyButton.AddComponent<ButtonResizer>();
		// changeDifficulty switches these three children on and off, so their names must match the
		// ones the tests look up.
		foreach (string level in new[] { "easy", "medium", "hard" }) MenuScene.UI(level, menu.difficultyButton);
		menu.skillsButton = Button("SkillsButton", root);
		// Starts disabled; the tests expect it to be enabled with 200 coins, and to stay still
		// with 149.
		menu.skillsButton.transform.Find("Text").gameObject.AddComponent<Animator>().enabled = false;
		menu.bonusButton = Button("BonusButton", root);
		menu.bonusText = MenuScene.TextObject("BonusTimer", root);
		menu.bonusLabel = MenuScene.TextObject("BonusLabel", root);
		menu.bonusBG = MenuScene.UI("BonusBG", root);
		menu.seasonText = MenuScene.TextObject("Season", root);
		// Spring's own prefab points at itself, and the other seasons point at Spring.
		menu.selectLevelMenuPrefab = spring ?? root;
		// Resources.Load returns null if nothing is registered at this path, and so does the as
		// cast for a non-GameObject.
		menu.mainMenuPrefab = Resources.Load("Prefabs/Menus/MainMenu") as GameObject;
		menu.levelLockedSprite = new Sprite { name = "Locked" };
		menu.bonusMenuObject = MenuScene.UI("BonusMenu", root);
		menu.bonusMenuHeader = MenuScene.TextObject("Header", menu.bonusMenuObject);
		menu.bonusMenuText = MenuScene.TextObject("Text", menu.bonusMenuObject);
		Hidden(menu.bonusMenuObject);
		menu.starPrefab = Asset("Star");
		menu.starsNeeded = starsNeeded;
		menu.needMoreStarsObj = MenuScene.UI("NeedMoreStars", root);
		menu.needMoreStarsTxt1 = MenuScene.TextObject("Txt1", menu.needMoreStarsObj);
		menu.needMoreStarsTxt2 = MenuScene.TextObject("Txt2", menu.needMoreStarsObj);
		menu.needMoreStarsCounter = MenuScene.TextObject("Counter", menu.needMoreStarsObj);
		// Stays hidden until a season's star gate applies; the tests expect it to show in Summer
		// with 12 of 30 stars.
		Hidden(menu.needMoreStarsObj);
		menu.onirs = MenuScene.TextObject("Onirs", root);
		menu.starsAll = MenuScene.TextObject("Stars", root);
		return root;
	}

	static GameObject DailyQuestPrefab()
	{
		GameObject root = Asset("DailyQuestMenu");
		root.tag = "DailyQuestMenu";
		DailyQuestMenuController quest = root.AddComponent<DailyQuestMenuController>();
		quest.timerImageBG = MenuScene.UI("TimerBG", root);
		quest.timerImage = MenuScene.UI("Timer", root);
		quest.timerImage.AddComponent<Image>();
		quest.text = MenuScene.TextObject("Counter", root);
		quest.chestOuter = MenuScene.UI("ChestOuter", root);
		quest.chest = MenuScene.UI("Chest", quest.chestOuter);
		quest.chest.AddComponent<Animator>();
		ChestInDailyQuestMenuController chest = quest.chest.AddComponent<ChestInDailyQuestMenuController>();
		chest.starsPrefab = Asset("ChestStars");
		// Rigidbody2D with gravityScale 0, so the onirs move only under their controller's speeds
		// and do not fall.
		chest.onirPrefab = EngineHost.MakeAsset(new GameObject("Onir"));
		chest.onirPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
		OnirFromQuestChestController onir = chest.onirPrefab.AddComponent<OnirFromQuestChestController>();
		onir.timeToTargetCorrection = 0.3f;
		onir.baseSize = 1;
		onir.accelleration = 50;
		onir.maxSpeed = 8;
		onir.bornSpeed = 3;
		onir.onirTouchTreeSound = OnirSound;
		MenuScene.UI("OnirsFromChestSource", root).transform.localPosition = new Vector3(-3, 0, 0);
		MenuScene.UI("OnirsFromChestTarget", root).transform.localPosition = new Vector3(4, 2, 0);
		// Starts hidden; clicking on an unfinished quest shows it along with the scroll.
		quest.overlayButton = Hidden(MenuScene.UI("Overlay", root));
		quest.scrollCnt = MenuScene.UI("Scroll", root);
		quest.scrollCnt.AddComponent<Animator>();
		quest.scrollLabelTop = MenuScene.TextObject("Top", quest.scrollCnt);
		quest.scrollLabel2 = MenuScene.TextObject("Label2", quest.scrollCnt);
		quest.scrollReward = MenuScene.TextObject("Reward", quest.scrollCnt);
		quest.scrollDescription = MenuScene.TextObject("Description", quest.scrollCnt);
		// A fresh clip on each call, unlike ChestSound, which the tests compare by reference.
		quest.scrollSound = new AudioClip { name = "scroll" };
		quest.openChestSound = ChestSound;
		return root;
	}

	static GameObject RateAppPopupPrefab()
	{
		GameObject root = Asset("RateAppPopup");
		root.tag = "RateAppPopup";
		RateAppController popup = root.AddComponent<RateAppController>();
		popup.header = MenuScene.TextObject("Header", root);
		popup.text = MenuScene.TextObject("Text", root);
		// The rate, later and never controls are bare text objects, because the tests read only
		// their text and call the controller's methods directly.
		popup.butRate = MenuScene.TextObject("Rate", root);
		popup.butLater = MenuScene.TextObject("Later", root);
		popup.butNever = MenuScene.TextObject("Never", root);
		return root;
	}

	static GameObject LoadingScreenPrefab()
	{
		GameObject root = Asset("LoadingScreen");
		LoadingScreenScript loading = root.AddComponent<LoadingScreenScript>();
		loading.hintsAll = 11;
		loading.hintText = MenuScene.TextObject("Hint", root);
		loading.loadingText = MenuScene.TextObject("Loading", root);
		return root;
	}
}
