using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class DialogTests : GameTest
{
	const int IntroIndex = 2;

	/// <summary>A tablet as the dialog prefabs hold it: Backplate with its Text and Icon.</summary>
	static GameObject Tablet(string name)
	{
		GameObject root = EngineHost.MakeAsset(MenuScene.UI(name, null));
		root.AddComponent<Canvas>();
		root.AddComponent<Animator>();
		GameObject plate = MenuScene.UI("Backplate", root);
		plate.AddComponent<Button>();
		MenuScene.TextObject("Text", plate);
		MenuScene.UI("Icon", plate).AddComponent<Image>();
		return root;
	}

	/// <summary>The v2 dialog prefab: lines tapped through, and a skip button with its caption.</summary>
	public static GameObject DialogV2Prefab()
	{
		GameObject root = Tablet("DialogTabletV2");
		GameObject skip = MenuScene.UI("SkipButton", root);
		skip.AddComponent<Button>();
		root.AddComponent<DialogTabletV2Controller>().skipText = MenuScene.TextObject("Text", skip);
		return root;
	}

	/// <summary>The v1 tablet prefab, found and closed by its tag.</summary>
	public static GameObject DialogTabletPrefab()
	{
		GameObject root = Tablet("DialogTablet");
		root.tag = "InGameDialogTablet";
		root.AddComponent<DialogTabletController>();
		return root;
	}

	/// <summary>A tutorial panel: a v1 tablet that fills its own text (so its script comes first) and times itself out.</summary>
	public static GameObject TutorialPrefab(string textKey)
	{
		GameObject root = Tablet("Tutorial" + textKey);
		root.tag = "InGameDialogTablet";
		TutorialController tutorial = root.AddComponent<TutorialController>();
		tutorial.textKey = textKey;
		tutorial.duration = 8;
		root.AddComponent<DialogTabletController>();
		return root;
	}

	/// <summary>The intro scene: its text, the skip button shown on a press, the intro music.</summary>
	static void IntroScene()
	{
		GameObject canvas = MenuScene.UI("Canvas", null);
		canvas.AddComponent<Canvas>();
		GameObject skip = MenuScene.UI("SkipButton", canvas);
		skip.AddComponent<Button>();
		GameObject skipText = MenuScene.TextObject("Text", skip);
		skip.SetActive(false);
		introcontrol intro = canvas.AddComponent<introcontrol>();
		intro.mainText = MenuScene.TextObject("MainText", canvas);
		intro.skipButton = skip;
		intro.skipText = skipText;
		intro.loadingScreenPrefab = EngineHost.MakeAsset(MenuScene.UI("LoadingScreen", null));
		intro.introMusic = new AudioClip { name = "IntroMusic" };
	}

	static string Shown(GameObject tablet, string part = "Backplate/Text")
	{
		return tablet.transform.Find(part).GetComponent<Text>().text;
	}

	[Fact]
	public void IntroShowsItsPhrasesAndItsSkipReturnsToTheMenu()
	{
		GameControl control = StartMenuScene();
		EngineHost.RegisterScene(IntroIndex, "Intro", IntroScene);
		SceneManager.LoadScene(IntroIndex);
		Frames(2);
		introcontrol intro = Object.FindObjectOfType<introcontrol>();
		Assert.Equal("Skip", intro.skipText.GetComponent<Text>().text);
		AudioSource music = control.GetComponent<AudioSource>();
		Assert.Equal("IntroMusic", music.clip.name);
		Assert.True(music.isPlaying);

		// the phrases come from the intro animation's events
		intro.gameObject.SendMessage("changeText", 2);
		Assert.Equal("Every night dreams fall from its branches as glowing onirs.", intro.mainText.GetComponent<Text>().text);

		Frames(5);
		Assert.False(intro.skipButton.activeSelf);
		EngineHost.SetMouse(Vector3.zero, true);
		Frames(1);
		EngineHost.SetMouse(Vector3.zero, false);
		Frames(3);
		Assert.True(intro.skipButton.activeSelf);

		intro.returnToMenu();
		Frames(2);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Assert.Null(Object.FindObjectOfType<introcontrol>());
		Assert.NotNull(GameObject.Find("MainMenu(Clone)"));
		Assert.Same(control, Object.FindObjectsOfType<GameControl>().Single());
	}
}
