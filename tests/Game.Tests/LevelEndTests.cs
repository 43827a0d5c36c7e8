using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The end of a level: the victory and loss screens GameMainScript opens, the pause menu of the
/// level scene, and what they report to the achievements, the leaderboards and the analytics.
/// </summary>
public class LevelEndTests : GameTest
{
	static GameObject Text(string name, GameObject parent) { return MenuScene.TextObject(name, parent); }

	static GameObject ButtonWith(string name, GameObject parent, params string[] texts)
	{
		GameObject go = MenuScene.UI(name, parent);
		go.AddComponent<Button>();
		foreach (string text in texts) Text(text, go);
		return go;
	}

	/// <summary>The VictoryMenu prefab: its texts, the WinMenu panel the stars go on, the star prefabs and sounds.</summary>
	static GameObject VictoryPrefab()
	{
		GameObject root = EngineHost.MakeAsset(MenuScene.UI("VictoryMenu", null));
		GameObject panel = MenuScene.UI("WinMenu", root);
		VictoryMenuScript menu = root.AddComponent<VictoryMenuScript>();
		menu.headerText = Text("Header", panel);
		menu.lifePercentsText = Text("LifePercents", panel);
		menu.lifePercentsAboutText = Text("LifePercentsAbout", panel);
		menu.onirsText = Text("Onirs", panel);
		menu.onirsAboutText = Text("OnirsAbout", panel);
		menu.counterSound = new AudioClip { name = "Counter" };
		menu.victorySound = new AudioClip { name = "Victory" };
		menu.starPrefab = EngineHost.MakeAsset(MenuScene.UI("Star", null));
		menu.starsSplash = EngineHost.MakeAsset(new GameObject("StarsSplash"));
		menu.starsAppearSounds = new[] { new AudioClip { name = "Star75" }, new AudioClip { name = "Star80" }, new AudioClip { name = "Star85" } };
		return root;
	}

	/// <summary>The LooseMenu prefab: its texts and sounds.</summary>
	static GameObject LoosePrefab()
	{
		GameObject root = EngineHost.MakeAsset(MenuScene.UI("LooseMenu", null));
		LooseMenuScript menu = root.AddComponent<LooseMenuScript>();
		menu.headerText = Text("Header", root);
		menu.onirsText = Text("Onirs", root);
		menu.onirsAboutText = Text("OnirsAbout", root);
		menu.nightmareText1 = Text("Nightmare1", root);
		menu.nightmareText2 = Text("Nightmare2", root);
		menu.counterSound = new AudioClip { name = "Counter" };
		menu.levelLostSound = new AudioClip { name = "Lost" };
		return root;
	}

	/// <summary>The level scene's pause menu: the hidden panel with its toggles and the two hidden confirmations.</summary>
	static PauseMenuMainScript PauseMenu(GameObject parent)
	{
		GameObject root = MenuScene.UI("PauseMenu", parent);
		PauseMenuMainScript menu = root.AddComponent<PauseMenuMainScript>();
		menu.pauseMenuObject = MenuScene.UI("PauseMenuPanel", root);
		menu.headerText = Text("Header", menu.pauseMenuObject);
		menu.musicButton = ButtonWith("MusicButton", menu.pauseMenuObject, "Label", "Val");
		menu.soundsButton = ButtonWith("SoundsButton", menu.pauseMenuObject, "Label", "Val");
		menu.quitButton = ButtonWith("QuitButton", menu.pauseMenuObject, "Text");
		menu.restartGameConfirmMenuObject = MenuScene.UI("RestartConfirm", root);
		menu.restartGameConfirmText = Text("Text", menu.restartGameConfirmMenuObject);
		menu.quitGameConfirmMenuObject = MenuScene.UI("QuitConfirm", root);
		menu.quitGameConfirmText = Text("Text", menu.quitGameConfirmMenuObject);
		menu.pauseMenuObject.SetActive(false);
		menu.restartGameConfirmMenuObject.SetActive(false);
		menu.quitGameConfirmMenuObject.SetActive(false);
		return menu;
	}
}
