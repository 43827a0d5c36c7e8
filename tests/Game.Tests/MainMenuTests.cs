/*
 * Runs the menu scene through GameControl: the first-run save, reading progress and settings back,
 * keeping one GameControl across reloads, the logo and menu music, the settings buttons and
 * language cycle, Escape handling, the two-step wipe, live LocalizedText updates and opening menus
 * by prefab name. A restart is modelled as EngineHost.Reset, then setting the persistent data path
 * back to saveDir, then starting the menu again, so the new GameControl reads the file the earlier
 * one wrote.
 */
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// The menu on screen is whichever object carries the TopMenuPrefab tag.
	/// </summary>
	static MainMenuMainScript Menu() { return GameObject.FindGameObjectWithTag("TopMenuPrefab").GetComponent<MainMenuMainScript>(); }
	/// <summary>
	/// Each settings button shows its value in a child named "Val".
	/// </summary>
	static string Val(GameObject button) { return button.transform.Find("Val").GetComponent<Text>().text; }

	[Fact]
	public void FirstRunMakesANewGameAndSavesIt()
	{
		GameControl control = StartMenuScene();
		// The first start already writes a save file.
		Assert.True(System.IO.File.Exists(saveDir + "/playerInfo.dat"));
		Assert.True(control.levelsOpen["1-1"]);
		Assert.False(control.levelsOpen["1-2"]);
		// The 5-1 key exists in a new save, whatever its value.
		Assert.True(control.levelsOpen.ContainsKey("5-1"));
		Assert.Equal(0, control.levelsStars["4-13-4"]);
		Assert.Equal("Spring", control.currentSeason);
		Assert.Equal(1, control.currentDifficulty);
		Assert.Equal(100, control.musicVolume);
		Assert.True(GameControl.canHideLogo);
		Assert.InRange(control.dailyEventType, 1, 16);
	}

	[Fact]
	public void SavedProgressIsReadBackAtTheNextStart()
	{
		GameControl control = StartMenuScene();
		control.coins = 1234;
		control.levelsStars["1-3-2"] = 3;
		control.Save();

		EngineHost.Reset();
		// The persistent data path is set again after the reset so the next start finds the same
		// save.
		EngineHost.SetPersistentDataPath(saveDir);
		control = StartMenuScene();
		Assert.Equal(1234, control.coins);
		Assert.Equal(3, control.levelsStars["1-3-2"]);
	}

	[Fact]
	public void OnlyTheFirstGameControlIsKeptAcrossMenuReloads()
	{
		GameControl control = StartMenuScene();
		// Reloading the menu creates another GameControl, and only the first one is expected to
		// survive.
		SceneManagerLoad(MenuScene.BuildIndex);
		Assert.Single(Object.FindObjectsOfType<GameControl>());
		Assert.True(control);
	}

	static void SceneManagerLoad(int index)
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(index);
		// Two frames let the load finish and the new objects' Awake and Start run.
		Frames(2);
	}

	[Fact]
	public void LogoGoesWhenReadyAndMenuMusicStarts()
	{
		StartMenuScene();
		// Called directly, so the logo goes without waiting for its own readiness check.
		GameObject.Find("CompanyLogo").GetComponent<CompanyLogoController>().checkHideLogaAvailibility();
		Frames(1);
		Assert.Null(GameObject.Find("CompanyLogo"));
		AudioSource music = GameObject.Find("GameControl").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		Assert.Equal("MainMenuMusic", music.clip.name);
	}

	[Fact]
	public void SettingsTogglesAreSavedAndShownInTheCurrentLanguage()
	{
		GameControl control = StartMenuScene();
		MainMenuMainScript menu = Menu();
		Assert.Equal("Play", menu.startGameButton.GetComponentInChildren<Text>().text);

		menu.toggleMusic();
		menu.toggleSounds();
		Assert.Equal("Off", Val(menu.musicButton));
		Assert.Equal("Off", Val(menu.soundsButton));

		// The language cycles en, ru, uk and back to en, and the button texts follow each step.
		menu.toggleLanguage();
		Assert.Equal("ru", control.language);
		Assert.Equal("Играть", menu.startGameButton.GetComponentInChildren<Text>().text);
		Assert.Equal("Выкл", Val(menu.musicButton));
		menu.toggleLanguage();
		Assert.Equal("Українська", Val(menu.languageButton));
		menu.toggleLanguage();
		Assert.Equal("en", control.language);
		menu.toggleMusic();
		Assert.Equal("On", Val(menu.musicButton));

		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		control = StartMenuScene();
		// Music was toggled twice, back to 100; sounds once, to 0.
		Assert.Equal(100, control.musicVolume);
		Assert.Equal(0, control.soundVolume);
		Assert.Equal("en", control.language);
	}

	[Fact]
	public void EscapeClosesTheTopPanelElseQuits()
	{
		StartMenuScene();
		MainMenuMainScript menu = Menu();
		menu.openSettings();
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.False(menu.settingsMenuObject.activeSelf);
		// The first Escape only closes the settings panel; a second one with nothing open quits.
		Assert.False(Application.quitRequested);
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void WipeSaveMakesANewGameAfterTwoConfirmations()
	{
		GameControl control = StartMenuScene();
		MainMenuMainScript menu = Menu();
		control.coins = 500;
		control.levelsOpen["1-2"] = true;
		// Switched to Russian before the wipe to show the language survives it.
		menu.toggleLanguage();
		menu.openClearDataMenu();
		menu.clearDataMenuConfirm1();
		Assert.True(menu.clearDataConfirmMenu2Object.activeSelf);
		menu.wipeSaveData();

		Assert.Equal(0, control.coins);
		Assert.False(control.levelsOpen["1-2"]);
		Assert.Equal("ru", control.language);
		// After the wipe the music button reads "On" in Russian, and the settings panel is back on
		// screen.
		Assert.Equal("Вкл", Val(menu.musicButton));
		Assert.True(menu.settingsMenuObject.activeSelf);
		Assert.False(menu.clearDataConfirmMenu2Object.activeSelf);

		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		// The wipe is saved too: a fresh start reads 0 coins.
		Assert.Equal(0, StartMenuScene().coins);
	}

	[Fact]
	public void LocalizedTextFollowsLanguageChanges()
	{
		GameControl control = StartMenuScene();
		GameObject label = MenuScene.TextObject("Label", null);
		label.AddComponent<LocalizedText>().localizedKey = "MainMenu.Settings";
		// One frame lets LocalizedText set its first text.
		Frames(1);
		Assert.Equal("Settings", label.GetComponent<Text>().text);
		// A language change updates the label at once, without a frame.
		control.languageManager.ChangeLanguage("uk");
		Assert.Equal("Налаштування", label.GetComponent<Text>().text);
		Object.Destroy(label);
		Frames(1);
		// The label is destroyed first, then English is restored, so later tests start in English.
		control.languageManager.ChangeLanguage("en");
	}

	/// <summary>
	/// Registers a copy of the main menu prefab as "OtherMenu" so it can be opened or found by
	/// name.
	/// </summary>
	static GameObject OtherMenuPrefab()
	{
		GameObject other = MenuScene.MainMenuPrefab();
		other.name = "OtherMenu";
		EngineHost.RegisterAsset("Prefabs/Menus/OtherMenu", other);
		return other;
	}

	[Fact]
	public void TopMenuOpensMenusAndHonoursReturnMenuName()
	{
		GameControl control = StartMenuScene();
		Menu().gotoMenu(OtherMenuPrefab());
		Frames(1);
		GameObject[] menus = GameObject.FindGameObjectsWithTag("TopMenuPrefab");
		Assert.Single(menus);
		Assert.Equal("OtherMenu(Clone)", menus[0].name);
		// The opened copy is expected to have no BG child.
		Assert.Null(menus[0].transform.Find("BG"));

		control.returnMenuName = "OtherMenu";
		control.Save();
		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		// Registered again after the reset, before the start looks the name up.
		OtherMenuPrefab();
		control = StartMenuScene();
		Assert.Equal("OtherMenu(Clone)", GameObject.FindGameObjectWithTag("TopMenuPrefab").name);
		// The return menu name is cleared once it has been used.
		Assert.Equal(string.Empty, control.returnMenuName);
	}
}
