using System.Collections;
using System.Linq;
using System.Reflection;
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

	/// <summary>
	/// Opens a level on a fresh game: the level scene, with the portraits and voices the inspector
	/// holds for the dialogs and the dialog and tutorial prefabs above.
	/// </summary>
	GameMainScript OpenLevel(string level)
	{
		GameControl control = StartMenuScene();
		LevelScene.Register();
		EngineHost.RegisterScene(LevelScene.BuildIndex, "Level", () => {
			LevelScene.Build();
			GameMainScript main = LevelScene.Main;
			foreach (FieldInfo f in typeof(GameMainScript).GetFields().Where(f => f.Name.StartsWith("dialog")))
			{
				if (f.FieldType == typeof(Sprite)) f.SetValue(main, new Sprite { name = f.Name });
				if (f.FieldType == typeof(AudioClip[])) f.SetValue(main, new[] { new AudioClip { name = f.Name } });
			}
			main.dialogTabletPrefab = DialogTabletPrefab();
			main.dialogTabletV2Prefab = DialogV2Prefab();
			main.tutorialPrefabs = new[] { "1", "2", "3", "4" }.Select(TutorialPrefab).ToArray();
		});
		control.currentLevelToStart = level;
		SceneManager.LoadScene(LevelScene.BuildIndex);
		Frames(2);
		levelStart = Time.time;
		return LevelScene.Main;
	}

	float levelStart;

	/// <summary>Runs frames until the level has run for the given seconds of its own (scaled) time.</summary>
	void RunTo(float seconds)
	{
		for (int n = 0; n < 3000 && Time.time - levelStart < seconds - 1e-4f; n++) EngineHost.Frame(1f / 30f);
	}

	static bool Played(GameMainScript main, string clip)
	{
		return main.GetComponent<AudioSource>().oneShots.Any(c => c != null && c.name == clip);
	}

	static DialogTabletV2Controller Dialog() { return Object.FindObjectOfType<DialogTabletV2Controller>(); }

	/// <summary>The dialog's shown line: its text, its portrait and the side the portrait stands on.</summary>
	static void AssertLine(string text, string portrait, float side)
	{
		GameObject icon = Dialog().transform.Find("Backplate/Icon").gameObject;
		Assert.Equal(text, Shown(Dialog().gameObject));
		Assert.Equal(portrait, icon.GetComponent<Image>().sprite.name);
		Assert.Equal(side, icon.GetComponent<RectTransform>().localScale.x);
		Assert.Equal(side * 500, icon.GetComponent<RectTransform>().anchoredPosition.x);
	}

	static string Shown(GameObject tablet)
	{
		return tablet.transform.Find("Backplate/Text").GetComponent<Text>().text;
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

	[Fact]
	public void ALevelsDialogOpensAtItsWaveAndMovesThroughItsLines()
	{
		GameMainScript main = OpenLevel("1-1-1");
		RunTo(1.9f);
		Assert.Null(Dialog());
		RunTo(2.1f);
		DialogTabletV2Controller dialog = Dialog();
		AssertLine("Monsters again! They are heading for the tree!", "dialogSpriteDDscared", -1);
		Assert.Equal("Skip", dialog.skipText.GetComponent<Text>().text);
		Assert.True(Played(main, "dialogDDafraid"));
		Frames(2);
		Assert.True(main.gameOnPause);
		Assert.Equal(0, Time.timeScale);

		// a tap in the first 1.5 seconds is ignored; later ones go line by line
		dialog.nextLine();
		Frames(5);
		AssertLine("Monsters again! They are heading for the tree!", "dialogSpriteDDscared", -1);
		EngineHost.Run(1.5f);
		dialog.nextLine();
		Frames(4);
		AssertLine("Calm down. Tap where they walk and your force ball will hit them.", "dialogSpriteFair1", 1);
		Assert.Equal(new[] { "disappear", "appear" }, dialog.GetComponent<Animator>().triggers);
		Assert.True(Played(main, "dialogFairVoices"));
		for (int i = 0; i < 3; i++) { dialog.nextLine(); Frames(4); }
		AssertLine("Then they had better run.", "dialogSpriteDD2", -1);

		dialog.nextLine();
		Assert.False(main.gameOnPause);
		Assert.Equal(1, Time.timeScale);
		EngineHost.Run(0.2f);
		Assert.Null(Dialog());
		// the tutorial panels are the intro level's only
		RunTo(3.5f);
		Assert.Empty(Object.FindObjectsOfType<TutorialController>());
	}

	[Fact]
	public void SkippingStopsTheLaterDialogsOfTheLevel()
	{
		GameMainScript main = OpenLevel("1-1-1");
		main.treeHealth = main.treeHealthMax = 100000;
		RunTo(2.1f);
		Dialog().closeDialog();
		RunTo(19.9f);
		Assert.Null(Dialog());
		// the third wave's dialog comes two seconds after the wave
		RunTo(20.1f);
		AssertLine("Watch out, a bigger group is on the way.", "dialogSpriteFair1", 1);
		Dialog().skipDialogOnThisLevel();
		Assert.True(main.disabledDialogTablets);
		EngineHost.Run(0.2f);
		Assert.Null(Dialog());

		RunTo(55f);
		Assert.True(main.currentWave > 6);
		Assert.False(main.gameEnded);
		Assert.Null(Dialog());
	}

	[Fact]
	public void TheIntroLevelShowsItsTutorialPanelsAtTheirTimes()
	{
		GameMainScript main = OpenLevel("1-0-1");
		Assert.False(main.treeHealthBarMainObj.activeSelf);
		Assert.Null(GameObject.Find("Game UI/PauseMenuButton"));
		string[] texts = { "Tap the field to shoot. Hold longer for a stronger shot.", "Tap the fireball button to switch to fire, then tap the field.",
			"Drag the nut onto the monsters to crush them.", "Press the fairy button for her special attack." };
		for (int i = 0; i < 4; i++)
		{
			float shows = 3 + 9 * i;
			RunTo(shows - 0.1f);
			Assert.Null(Object.FindObjectOfType<TutorialController>());
			RunTo(shows + 0.05f);
			GameObject panel = Object.FindObjectOfType<TutorialController>().gameObject;
			Assert.Equal(texts[i], Shown(panel));
			Assert.False(panel.transform.Find("Backplate/Icon").gameObject.activeSelf);
			// it starts closing a second before its time is up, and goes
			RunTo(shows + 6.9f);
			Assert.Empty(panel.GetComponent<Animator>().triggers);
			RunTo(shows + 7.1f);
			Assert.Equal(new[] { "disappear" }, panel.GetComponent<Animator>().triggers);
			RunTo(shows + 8.1f);
			Assert.False(panel);
		}
	}

	/// <summary>The v1 tablet: nothing in the scripts starts openDialogTablet now, so the test starts it as a caller would.</summary>
	[Fact]
	public void AV1TabletReplacesTheOpenOneAndClosesAtItsTime()
	{
		GameMainScript main = OpenLevel("1-1-2");
		MethodInfo open = typeof(GameMainScript).GetMethod("openDialogTablet", BindingFlags.NonPublic | BindingFlags.Instance);
		main.StartCoroutine((IEnumerator)open.Invoke(main, new object[] { 0.5f, 3f, "1-2-1.6", main.dialogSpriteMinion, main.dialogEnemyMinion, true }));
		main.StartCoroutine((IEnumerator)open.Invoke(main, new object[] { 1f, 3f, "1-2-1.7", main.dialogSpriteFair1, main.dialogFairVoices, false }));
		RunTo(0.6f);
		GameObject first = GameObject.FindGameObjectWithTag("InGameDialogTablet");
		Assert.Equal("Give up the tree and nobody gets hurt!", Shown(first));
		Assert.Equal("dialogSpriteMinion", first.transform.Find("Backplate/Icon").GetComponent<Image>().sprite.name);
		Assert.Equal("dialogEnemyMinion", main.gameControl.GetComponent<AudioSource>().oneShots.Last().name);

		RunTo(1.4f);
		Assert.False(first);
		GameObject second = GameObject.FindGameObjectWithTag("InGameDialogTablet");
		Assert.Equal("Not a chance. Go back where you came from.", Shown(second));
		RunTo(3.9f);
		Assert.Empty(second.GetComponent<Animator>().triggers);
		RunTo(4.1f);
		Assert.Equal(new[] { "disappear" }, second.GetComponent<Animator>().triggers);
		RunTo(4.4f);
		Assert.Null(GameObject.FindGameObjectWithTag("InGameDialogTablet"));

		main.disabledDialogTablets = true;
		main.StartCoroutine((IEnumerator)open.Invoke(main, new object[] { 0f, 3f, "1-2-1.6", main.dialogSpriteMinion, main.dialogEnemyMinion, false }));
		Frames(2);
		Assert.Null(GameObject.FindGameObjectWithTag("InGameDialogTablet"));
	}
}
