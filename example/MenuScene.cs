/*
 * Builds the menu scene's objects and the MainMenu prefab in code and registers both with
 * EngineHost. Program calls Register before it starts the scene with BuildIndex. The prefab is
 * built at once when Register runs, while Build is handed over as a delegate, so the scene objects
 * appear only when the host runs it. The helpers stack on one another: UI makes a RectTransform
 * object under a parent, and TextObject, Button, ToggleButton and Panel add components and child
 * texts on top of it. MainMenuPrefab then stores those children in the fields of
 * MainMenuMainScript.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the menu scene (build index 0): the objects the scene holds and the
/// MainMenu prefab, as the editor would have laid them out.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Program passes this index to EngineHost.StartScene, and Register files Build under the same
	/// index.
	/// </summary>
	public const int BuildIndex = 0;

	public static void Register()
	{
		EngineHost.RegisterAsset("Prefabs/Menus/MainMenu", MainMenuPrefab());
		EngineHost.RegisterScene(BuildIndex, "MainMenu", Build);
	}

	/// <summary>A UI object with a RectTransform, under a parent.</summary>
	public static GameObject UI(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<RectTransform>();
		// Passing false keeps the child's local position, rotation and scale instead of its world
		// placement. With a null parent the object stays at the root.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	public static GameObject TextObject(string name, GameObject parent)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Text>();
		return go;
	}

	/// <summary>A button with a Label and a Val text, as the settings buttons have.</summary>
	static GameObject ToggleButton(string name, GameObject parent)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		TextObject("Label", go);
		TextObject("Val", go);
		return go;
	}

	static GameObject Button(string name, GameObject parent)
	{
		GameObject go = UI(name, parent);
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		TextObject("Text", go);
		return go;
	}

	/// <summary>
	/// The two out parameters give the caller the Header and Text children, so it can store them in
	/// its own fields.
	/// </summary>
	static GameObject Panel(string name, GameObject parent, out GameObject header, out GameObject text)
	{
		GameObject panel = UI(name, parent);
		header = TextObject("Header", panel);
		text = TextObject("Text", panel);
		// The panel is deactivated only after its children exist, so the children keep their own
		// active flag set and appear whenever the panel is turned on.
		panel.SetActive(false);
		return panel;
	}

	public static GameObject MainMenuPrefab()
	{
		GameObject root = EngineHost.MakeAsset(UI("MainMenu", null));
		root.tag = "TopMenuPrefab";
		// BG is placed 40 units below the root's anchor and is not stored in any script field.
		UI("BG", root).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -40);
		MainMenuMainScript menu = root.AddComponent<MainMenuMainScript>();
		menu.startGameButton = Button("StartGameButton", root);
		menu.settingeGameButton = Button("SettingsButton", root);
		menu.creditsGameButton = Button("CreditsButton", root);
		menu.versionString = TextObject("Version", root);
		menu.settingsMenuObject = UI("SettingsMenu", root);
		menu.settingsMenuHeaderText = TextObject("Header", menu.settingsMenuObject);
		menu.musicButton = ToggleButton("MusicButton", menu.settingsMenuObject);
		menu.soundsButton = ToggleButton("SoundsButton", menu.settingsMenuObject);
		menu.languageButton = ToggleButton("LanguageButton", menu.settingsMenuObject);
		// This comes after the three toggle buttons are created, so the whole settings subtree
		// starts hidden while each child stays active.
		menu.settingsMenuObject.SetActive(false);
		// The out arguments are the script's own fields, so Panel fills the header and text
		// references directly.
		menu.clearDataConfirmMenu1Object = Panel("ClearDataConfirm1", root, out menu.clearDataConfirmMenu1Header, out menu.clearDataConfirmMenu1Text);
		menu.clearDataConfirmMenu2Object = Panel("ClearDataConfirm2", root, out menu.clearDataConfirmMenu2Header, out menu.clearDataConfirmMenu2Text);
		menu.creditsMenuObject = Panel("Credits", root, out menu.creditsMenuHeader, out menu.creditsMenuText);
		return root;
	}

	/// <summary>The scene's own objects: GameControl, TopMenuController with its background, the company logo.</summary>
	public static void Build()
	{
		GameObject gameControl = new GameObject("GameControl");
		gameControl.AddComponent<AudioSource>();
		GameControl control = gameControl.AddComponent<GameControl>();
		control.clickAudioClip = new AudioClip { name = "click" };
		gameControl.AddComponent<Purchaser>();

		GameObject camera = new GameObject("Main Camera");
		// Camera.main looks the camera up by this tag, and the projectile scripts use Camera.main
		// for their screen-bounds checks.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject canvas = UI("Canvas", null);
		canvas.AddComponent<Canvas>();
		GameObject dynamBG = UI("DynamicBG", canvas);
		GameObject bgPicture = UI("BGPicture", dynamBG);
		bgPicture.AddComponent<Image>();

		GameObject top = new GameObject("TopMenuController");
		TopMenuController topMenu = top.AddComponent<TopMenuController>();
		topMenu.dynamBG = dynamBG;
		topMenu.bgPicture = bgPicture;
		// Four sprites named after the seasons, in the order Spring, Summer, Autumn, Winter.
		topMenu.bgPictures = new[] { new Sprite { name = "Spring" }, new Sprite { name = "Summer" }, new Sprite { name = "Autumn" }, new Sprite { name = "Winter" } };
		topMenu.mainMenuMusic = new AudioClip { name = "MainMenuMusic" };

		// Program finds this object by the name "CompanyLogo" on each frame it runs.
		new GameObject("CompanyLogo").AddComponent<CompanyLogoController>();
	}
}
