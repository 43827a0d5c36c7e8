/*
 * Builds the level scene that GameMainScript runs in, in code, and registers it with EngineHost.
 * Register puts the five enemy prefabs into the asset table under Prefabs/Enemies/ and hands Build
 * to the scene registry. Open calls Register, stores the level code in
 * GameControl.currentLevelToStart and loads the scene. Build creates the scene objects and prefabs
 * and assigns them to GameMainScript's public fields; fields whose names follow a pattern are
 * reached by reflection through Set. Build looks up the GameControl by object name, so the menu
 * scene must already be running, and it ends with EmptyArrays.
 */
using System;
using Kino;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the level scene (build index 1): the objects the scene holds, wired into
/// GameMainScript's fields as the editor would, the prefabs it instantiates, and one enemy prefab
/// per family registered at "Prefabs/Enemies/&lt;name&gt;". The GameControl comes from the menu scene.
/// Open(control, "season-level-difficulty") starts a level. The level-13 files name the bosses
/// "BossSeason1".."BossSeason4"; those prefabs are registered by whoever plays a boss level.
/// </summary>
public static class LevelScene
{
	/// <summary>
	/// Register and Open both use this index to register and load the scene.
	/// </summary>
	public const int BuildIndex = 1;
	/// <summary>Enemy prefab name and the family it counts for.</summary>
	public static readonly string[,] Enemies = { { "Minion", "minion" }, { "Cabanini", "cabanini" }, { "Dragon", "dragon" }, { "Sock", "sock" }, { "Dogemon", "dogemon" } };

	public static void Register()
	{
		// GetLength(0) is the number of rows, 5; column 0 is the prefab name and column 1 the
		// family. Register runs on every Open, so each call builds new enemy prefabs.
		for (int i = 0; i < Enemies.GetLength(0); i++)
			EngineHost.RegisterAsset("Prefabs/Enemies/" + Enemies[i, 0], Enemy(Enemies[i, 0], Enemies[i, 1]));
		// Build is passed as a delegate; it runs when the scene loads, not here.
		EngineHost.RegisterScene(BuildIndex, "Level", Build);
	}

	/// <summary>Starts a level as the level select does ("season-level-difficulty") and runs its first frame.</summary>
	public static GameMainScript Open(GameControl control, string level)
	{
		Register();
		// The level code must be in GameControl before LoadScene, so the new scene's script finds
		// it.
		control.currentLevelToStart = level;
		SceneManager.LoadScene(BuildIndex);
		// Two frames run after LoadScene before Main is looked up.
		EngineHost.Frame(1f / 30f);
		EngineHost.Frame(1f / 30f);
		return Main;
	}

	/// <summary>
	/// Main is looked up by name on each read, so after a restart it returns the newest level's
	/// script.
	/// </summary>
	public static GameMainScript Main { get { return GameObject.Find("GameMainScript").GetComponent<GameMainScript>(); } }

	/// <summary>An object under a parent (none: a scene root) with the given components.</summary>
	public static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		// SetParent with false keeps the object's local transform, so positions set later through
		// At are relative to the parent.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A UI object (RectTransform) under a parent with the given components.</summary>
	public static GameObject UI(string name, GameObject parent, params Type[] components)
	{
		GameObject go = MenuScene.UI(name, parent);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>A prefab root: out of the scene before its components are added, so none wakes.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = EngineHost.MakeAsset(new GameObject(name));
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	public static GameObject UIPrefab(string name, params Type[] components)
	{
		GameObject go = EngineHost.MakeAsset(MenuScene.UI(name, null));
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>As Unity's serializer does, public arrays left unset in the inspector are empty, not null.</summary>
	public static void EmptyArrays(Component c)
	{
		// GetFields without flags returns the public fields. Only array fields that are still null
		// get a zero-length array of their element type; fields already set are left alone.
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
			if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
	}

	/// <summary>Sets a public field by name, for the families of fields the inspector fills alike.</summary>
	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

	static GameObject Tagged(GameObject go, string tag) { go.tag = tag; return go; }
	static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		// Each sprite's name is the given name with its index appended; for example,
		// Sprites("Tree", 5) gives Tree0 to Tree4.
		for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = name + i };
		return sprites;
	}
	static GameObject At(GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y, 0); return go; }
	/// <summary>
	/// Sets the gravity of the object's Rigidbody2D and returns the requested component. The object
	/// must already have both.
	/// </summary>
	static T Body<T>(GameObject go, float gravity) where T : Component { go.GetComponent<Rigidbody2D>().gravityScale = gravity; return go.GetComponent<T>(); }

	/// <summary>A walking enemy with what MonsterController and its ground collider reach for.</summary>
	public static GameObject Enemy(string name, string family)
	{
		// The root is tagged Monster and gets gravity 0 on the next line, so the prefab does not
		// fall.
		GameObject root = Tagged(Prefab(name, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer)), "Monster");
		root.GetComponent<Rigidbody2D>().gravityScale = 0;
		MonsterController monster = root.AddComponent<MonsterController>();
		monster.family = family;
		monster.health = 40;
		// Minions have no armour; every other family gets 4.
		monster.armor = family == "minion" ? 0 : 4;
		monster.onirs = 5;
		monster.speed = 0.5f;
		monster.attackRange = 5;
		monster.attackRate = 1;
		monster.attackDamage = 3;
		monster.deathAnimationSize = 1;
		monster.deathPoofColor = Color.white;
		monster.deathPoofGizmo = At(Obj("DeathPoofGizmo", root), 0, 0.4f);
		monster.projectileStartPosGizmo = At(Obj("AttackGizmo", root), -0.4f, 0.3f);
		// The damage UI sits one unit above the root, with hpBar and armorBar as images under it.
		monster.damageUI = At(UI("DamageUI", root), 0, 1);
		monster.hpBar = UI("HPBar", monster.damageUI, typeof(Image));
		monster.armorBar = UI("ArmorBar", monster.damageUI, typeof(Image));
		// The ground collider child has its own tag, plus the fire gizmo object that
		// MonsterGroundColliderController is given.
		GameObject ground = Tagged(Obj("GroundCollider", root, typeof(BoxCollider2D)), "MonsterGroundCollider");
		ground.AddComponent<MonsterGroundColliderController>().arsenFireGizmo = Obj("ArsenFireGizmo", ground);
		return root;
	}

	static GameObject Bloop(string name)
	{
		GameObject bloop = Prefab(name, typeof(SpriteRenderer), typeof(RandomRotationOnStart), typeof(DieByTimer));
		// Each bloop removes itself after half a second through DieByTimer.
		bloop.GetComponent<DieByTimer>().lifeTime = 0.5f;
		return bloop;
	}

	static GameObject Projectile(string name, string tag, Type script)
	{
		GameObject shot = Tagged(Prefab(name, typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(SpriteRenderer), script), tag);
		// Projectiles get gravity 0; Build sets the fireball back to 1.
		shot.GetComponent<Rigidbody2D>().gravityScale = 0;
		return shot;
	}

	static GameObject DialogPrefab(string name, params Type[] scripts)
	{
		// Dialogs and tutorials share this shape: an Animator root tagged InGameDialogTablet, with
		// a backplate holding an icon and a text. The scripts are added last, after the children
		// exist.
		GameObject tablet = Tagged(UIPrefab(name, typeof(Animator)), "InGameDialogTablet");
		GameObject backplate = UI("Backplate", tablet);
		UI("Icon", backplate, typeof(Image));
		UI("Text", backplate, typeof(Text));
		foreach (Type t in scripts) tablet.AddComponent(t);
		return tablet;
	}

	static GameObject Label(string name, GameObject parent) { return UI(name, parent, typeof(Text)); }

	static GameObject VictoryMenuPrefab()
	{
		GameObject root = UIPrefab("VictoryMenu");
		GameObject win = UI("WinMenu", root);
		// The script sits on the root, while its labels sit under WinMenu, the child where the
		// tests find the stars from addStar.
		VictoryMenuScript menu = root.AddComponent<VictoryMenuScript>();
		menu.headerText = Label("Header", win);
		menu.lifePercentsText = Label("LifePercents", win);
		menu.lifePercentsAboutText = Label("LifePercentsAbout", win);
		menu.onirsText = Label("Onirs", win);
		menu.onirsAboutText = Label("OnirsAbout", win);
		menu.starPrefab = UIPrefab("Star", typeof(Image));
		menu.starsSplash = Prefab("StarsSplash");
		// Three clips, as many as the three addStar events a win sends.
		menu.starsAppearSounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		return root;
	}

	static GameObject LooseMenuPrefab()
	{
		GameObject root = UIPrefab("LooseMenu");
		LooseMenuScript menu = root.AddComponent<LooseMenuScript>();
		menu.headerText = Label("Header", root);
		menu.onirsText = Label("Onirs", root);
		menu.onirsAboutText = Label("OnirsAbout", root);
		menu.nightmareText1 = Label("Nightmare1", root);
		menu.nightmareText2 = Label("Nightmare2", root);
		return root;
	}

	static GameObject ToggleButton(string name, GameObject parent)
	{
		GameObject button = UI(name, parent, typeof(Button));
		Label("Label", button);
		// The pause test reads On or Off from the Val child.
		Label("Val", button);
		return button;
	}

	/// <summary>The pause panel holds the script and wakes when first opened; the confirm panels sit beside it.</summary>
	static PauseMenuMainScript PauseMenu(GameObject gameUI)
	{
		GameObject panel = UI("PauseMenu", gameUI);
		// The panel starts inactive, so its PauseMenuMainScript wakes on the first openMenu. The
		// confirm panels are siblings, so hiding the panel leaves them showable.
		panel.SetActive(false);
		GameObject restart = UI("RestartConfirm", gameUI);
		GameObject quit = UI("QuitConfirm", gameUI);
		restart.SetActive(false);
		quit.SetActive(false);
		PauseMenuMainScript menu = panel.AddComponent<PauseMenuMainScript>();
		menu.pauseMenuObject = panel;
		menu.restartGameConfirmMenuObject = restart;
		menu.quitGameConfirmMenuObject = quit;
		menu.headerText = Label("Header", panel);
		menu.musicButton = ToggleButton("MusicButton", panel);
		menu.soundsButton = ToggleButton("SoundsButton", panel);
		menu.quitButton = UI("QuitButton", panel, typeof(Button));
		Label("Text", menu.quitButton);
		menu.restartGameConfirmText = Label("Text", restart);
		menu.quitGameConfirmText = Label("Text", quit);
		return menu;
	}

	static GameObject AbilityButton(string name, GameObject parent, out GameObject overlay)
	{
		GameObject button = UI(name, parent, typeof(Image), typeof(Button));
		overlay = UI("CooldownOverlay", button, typeof(Image));
		return button;
	}

	static GameObject WeaponButton(string name, GameObject parent, out GameObject back)
	{
		back = UI(name + "Back", parent, typeof(Image));
		GameObject button = UI(name, parent, typeof(Image), typeof(Button));
		UI("GlowOverlay", button, typeof(Image));
		return button;
	}

	static GameObject SeasonDecor(string name, GameObject parent, bool active)
	{
		GameObject decor = Obj(name, parent);
		Obj("Sprite", decor, typeof(SpriteRenderer));
		decor.SetActive(active);
		return decor;
	}

	/// <summary>The scene's own objects, wired into GameMainScript.</summary>
	public static void Build()
	{
		GameObject camera = Tagged(At(Obj("Main Camera", null, typeof(Camera), typeof(CameraShake), typeof(CameraScaleControl), typeof(AnalogGlitch), typeof(DigitalGlitch)), 0, 0), "MainCamera");
		// The camera is moved to z -10 first, and CameraShake.originalPos is copied after that, so
		// it holds the final position.
		camera.transform.position = new Vector3(0, 0, -10);
		camera.GetComponent<CameraShake>().originalPos = camera.transform.position;
		GameObject eventSystem = Obj("EventSystem", null, typeof(EventSystem));

		GameObject field = Obj("MainGameField", null);
		GameObject treeCnt = At(Obj("TreeCnt", field, typeof(Animator)), -6.5f, -1);
		Tagged(Obj("TreeCollider", treeCnt, typeof(BoxCollider2D)), "Tree");
		GameObject hero = At(Obj("Hero", field, typeof(Animator)), -5, -0.5f);
		HeroController heroScript = hero.AddComponent<HeroController>();
		heroScript.anim = hero.GetComponent<Animator>();
		GameObject fair = At(Obj("Fair", field, typeof(Animator)), -5.5f, 2);
		FairController fairScript = fair.AddComponent<FairController>();
		fairScript.anim = fair.GetComponent<Animator>();

		GameObject gameUI = UI("Game UI", null, typeof(Canvas));
		GameObject main = Obj("GameMainScript", null, typeof(AudioSource));
		GameMainScript m = main.AddComponent<GameMainScript>();
		fairScript.MainScript = m;
		heroScript.MainScript = m;

		m.mainMenuScene = new UnityEngine.Object { name = "MainMenu" };
		m.mainCamera = camera;
		// Found by name: this is the GameControl created by the menu scene, so that scene must be
		// started before any level.
		m.gameControl = GameObject.Find("GameControl");
		m.eventSystemObj = eventSystem;
		m.MainGameField = field;
		m.gameUIcnt = gameUI;
		m.Hero = hero;
		m.HeroScript = heroScript;
		m.fair = fair;
		m.HeroFirePositionZigmo = At(Obj("HeroFirePosition", hero), 0.3f, 0.5f);
		m.fairFirePositionGizmo = At(Obj("FairFirePosition", fair), 0.2f, 0);
		// In field coordinates the monster zone spans x -4 to 7 and y 0.5 down to -4.
		m.MonsterZoneLeftTopGizmo = At(Obj("MonsterZoneLeftTop", field), -4, 0.5f);
		m.MonsterZoneRightBottomGizmo = At(Obj("MonsterZoneRightBottom", field), 7, -4);
		m.RightVisibleBorderGizmo = At(Obj("RightVisibleBorder", field), 9.5f, 0);
		At(Obj("OnirsTarget", field), -6.5f, 3);

		// Scenery of the four seasons.
		m.treeMainSprite = Obj("TreeMainSprite", treeCnt, typeof(SpriteRenderer));
		m.grassOnTreeSprite = Obj("GrassOnTree", treeCnt, typeof(SpriteRenderer));
		m.levelDesignTreeVines = Obj("TreeVines", treeCnt, typeof(SpriteRenderer));
		m.bushesFront = Obj("BushesFront", field, typeof(SpriteRenderer));
		m.levelDesignGround = Obj("Ground", field, typeof(SpriteRenderer));
		m.cloudsBack = Obj("CloudsBack", field, typeof(SpriteRenderer));
		m.cloudsMiddle = Obj("CloudsMiddle", field, typeof(SpriteRenderer));
		m.cloudsFront = Obj("CloudsFront", field, typeof(SpriteRenderer));
		// Fills sprites plus the kind (spritesTree and so on) with five sprites each. Set throws
		// if a built name is not a public field of GameMainScript.
		foreach (string kind in new[] { "Tree", "GrassOnTree", "BushesFront", "Ground", "TreeVines" }) Set(m, "sprites" + kind, Sprites(kind, 5));
		// Each season gets an active ground decor under the field and three inactive fairy decor
		// parts under the fairy.
		foreach (string season in new[] { "Spring", "Summer", "Autumn", "Winter" })
		{
			Set(m, "groundDecor" + season, SeasonDecor("GroundDecor" + season, field, true));
			foreach (string part in new[] { "fariHeadDecor", "fariEyebrows", "fariBeard" }) Set(m, part + season, SeasonDecor(part + season, fair, false));
		}
		m.decorPrefabs = new[] { Prefab("DecorCow", typeof(SpriteRenderer), typeof(ZindexSetter)) };

		// The UI: health bar, progress, weapon and ability buttons, combo counter, pause menu.
		Obj("PauseMenuButton", gameUI, typeof(Button));
		UI("PowerUpPositionGizmo", gameUI).GetComponent<RectTransform>().anchoredPosition = new Vector2(-500, 300);
		m.treeHealthBarMainObj = UI("TreeHealthBar", gameUI, typeof(Animator), typeof(HPBarController));
		// The tree health bar is given a heart rate range of 1 to 3.
		m.treeHealthBarMainObj.GetComponent<HPBarController>().minHeartRate = 1;
		m.treeHealthBarMainObj.GetComponent<HPBarController>().maxHeartRate = 3;
		m.treeHealthBarYellow = UI("Yellow", m.treeHealthBarMainObj, typeof(Image));
		m.treeHealthBar = UI("Bar", m.treeHealthBarMainObj, typeof(Image));
		m.treeHealthBarText = Label("Text", m.treeHealthBarMainObj);
		m.levelProgressBarPointer = UI("Pointer", UI("LevelProgressBar", gameUI));
		m.forceBallButton = WeaponButton("ForceBallButton", gameUI, out m.forceBallButtonBack);
		m.fireBallButton = WeaponButton("FireBallButton", gameUI, out m.fireBallButtonBack);
		m.nutButton = AbilityButton("NutButton", gameUI, out m.nutCooldownOverlay);
		m.fairSpecialButton = AbilityButton("FairSpecialButton", gameUI, out m.fairSpecialCooldownOverlay);
		m.comboCounterCnt = UI("ComboCounter", gameUI, typeof(Animator));
		m.comboBGimg = UI("BG", m.comboCounterCnt, typeof(Image));
		m.comboCounter = Label("Counter", m.comboCounterCnt);
		m.comboCLabel = Label("Label", m.comboCounterCnt);
		// The combo counter starts hidden and has six background sprites.
		m.comboCounterCnt.SetActive(false);
		m.comboBGsprites = Sprites("ComboBG", 6);
		m.pauseMenuScript = PauseMenu(gameUI);
		// Each of the six icons gets a plain sprite and a glow sprite, for example
		// forceBallIconSimpleTexture and forceBallIconSimpleTextureGlow.
		foreach (string icon in new[] { "forceBallIconSimple", "forceBallIconSpear", "forceBallIconSpread", "fireBallIconSimple", "fireBallIconArsen", "fireBallIconSlow" })
		{
			Set(m, icon + "Texture", new Sprite { name = icon });
			Set(m, icon + "TextureGlow", new Sprite { name = icon + "Glow" });
		}

		// Values the inspector holds (the skills set the rest in initPlayerStats).
		m.FireBallSpeed = 1;
		m.fairProjectileSpeed = 6;
		m.fairProjectileAcceleration = 40;
		m.fairSpecialDamageSplashSize = 2;
		m.fireBallArsenSize = 1;
		m.delayToYellowLineDepleat = 0.5f;
		m.yellowDepleatSpeed = 0.02f;
		// Four flags, matching the four tutorial prefabs built below.
		m.tutorialShowed = new bool[4];

		// Shots and what they leave behind.
		m.ForceBall = Projectile("ForceBall", "ForceBall", typeof(ForceBallMover));
		m.ForceBallBloop = Bloop("ForceBallBloop");
		GameObject fireBall = Projectile("FireBall", "FireBall", typeof(FireBallMover));
		// Unlike the other projectiles, the fireball falls with gravity 1; its prefab also holds
		// the coals prefab it leaves behind.
		fireBall.GetComponent<Rigidbody2D>().gravityScale = 1;
		GameObject coals = Tagged(Prefab("ArsenCoals", typeof(Animator), typeof(BoxCollider2D), typeof(ArsenCoalsController)), "Coals");
		fireBall.GetComponent<FireBallMover>().arsenCoalsPrefab = coals;
		m.FireBall = fireBall;
		m.fireBallBloop = Bloop("FireBallBloop");
		m.fireballTargetArcane = Prefab("FireBallTarget", typeof(SpriteRenderer));
		m.arsenFiresPrefab = Prefab("ArsenFires", typeof(ParticleSystem), typeof(Renderer));
		m.fairProjectile = Projectile("FairProjectile", "FairProjectile", typeof(FairProjectileController));
		m.fairProjectileBloop = Bloop("FairProjectileBloop");
		m.fairSpecialProjectile = Projectile("FairSpecialProjectile", "FairProjectileSpecial", typeof(FairProjectileController));
		// The special bloop is tagged and given a CircleCollider2D, which the other bloops lack.
		m.fairSpecialProjectileBloop = Tagged(Bloop("FairSpecialBloop"), "FairProjectileSpecialBloop");
		m.fairSpecialProjectileBloop.AddComponent<CircleCollider2D>();
		m.MonsterDeathPoof = Prefab("MonsterDeathPoof", typeof(SpriteRenderer), typeof(MonsterDeathPoofController));
		m.onirSprite = Prefab("Onir", typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(OnirInGameController));
		// Body sets the onir's gravity to 0 and returns its controller for the settings below.
		OnirInGameController onir = Body<OnirInGameController>(m.onirSprite, 0);
		onir.timeToTargetCorrection = 0.3f;
		onir.accelleration = 40;
		onir.maxSpeed = 8;
		onir.bornSpeed = 2;
		m.comboStarsSplash = Prefab("ComboStarsSplash");
		m.damageNumbersPrefab = UIPrefab("DamageNumbers", typeof(Rigidbody2D), typeof(DamageNumbersController), typeof(DieByTimer));
		m.damageNumbersPrefab.GetComponent<DieByTimer>().lifeTime = 1;
		m.damageNumbersPrefab.GetComponent<DamageNumbersController>().txt = UI("Text", m.damageNumbersPrefab, typeof(Text), typeof(Outline));

		// The nut: the drag mark, its shadow, the nut and its effects.
		m.nutArcane = Prefab("NutArcane", typeof(SpriteRenderer));
		Obj("CancelNutArcaneIcon", m.nutArcane, typeof(SpriteRenderer)).GetComponent<Renderer>().enabled = false;
		m.shadowPrefab = Prefab("Shadow", typeof(SpriteRenderer));
		m.nut = Tagged(Prefab("Nut", typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D)), "Nut");
		// The nut's collider starts disabled.
		m.nut.GetComponent<BoxCollider2D>().enabled = false;
		Obj("nut-sprite-sheet_0", m.nut, typeof(SpriteRenderer));
		NutController nut = m.nut.AddComponent<NutController>();
		nut.boom = Prefab("NutBoom", typeof(BoomController));
		nut.explode = Prefab("NutExplode", typeof(BoomController));
		nut.landingDamageController = Tagged(Prefab("NutLandingDamage", typeof(CircleCollider2D), typeof(NutLandingDamageColliderController)), "NutDamage");

		// Power-ups: the carried icon, the banner and the hero's glow for each type.
		m.powerUpPrefab = UIPrefab("PowerUp", typeof(Rigidbody2D), typeof(Animator), typeof(PowerUpController));
		PowerUpController powerUp = Body<PowerUpController>(m.powerUpPrefab, 0);
		powerUp.icon = UI("Icon", m.powerUpPrefab, typeof(Image), typeof(Button));
		// The power-up icon's button is set non-interactable.
		powerUp.icon.GetComponent<Button>().interactable = false;
		powerUp.rays = UI("Rays", m.powerUpPrefab);
		powerUp.bgInact = UI("BGInactive", m.powerUpPrefab, typeof(Image));
		powerUp.bgAct = UI("BGActive", m.powerUpPrefab, typeof(Image));
		powerUp.bgInact.SetActive(false);
		// Both power-up backgrounds start hidden.
		powerUp.bgAct.SetActive(false);
		m.powerUpAnimationPrefab = UIPrefab("PowerUpAnimation", typeof(PowerUpAnimController));
		PowerUpAnimController banner = m.powerUpAnimationPrefab.GetComponent<PowerUpAnimController>();
		banner.recolorObjects = new[] { UI("Ribbon", m.powerUpAnimationPrefab, typeof(Image)) };
		banner.heroSprite = UI("Hero", m.powerUpAnimationPrefab, typeof(Image));
		banner.powerupSprite = UI("PowerUp", m.powerUpAnimationPrefab, typeof(Image));
		banner.text = Label("Text", m.powerUpAnimationPrefab);
		banner.heroSprites = Sprites("BannerHero", 4);
		banner.powerupSprites = Sprites("BannerPowerUp", 4);
		// Power-up icons, banner sprites and hero lightups each come in sets of four.
		m.availiblePowerUps = Sprites("PowerUpIcon", 4);
		m.powerUpHeroLightups = new GameObject[4];
		for (int i = 0; i < 4; i++) m.powerUpHeroLightups[i] = Obj("PowerUpLightup" + i, hero, typeof(ParticleSystem));

		// Menus and tablets the level opens.
		m.VictoryMenu = VictoryMenuPrefab();
		m.LooseMenu = LooseMenuPrefab();
		m.loadingScreenPrefab = UIPrefab("LoadingScreen", typeof(LoadingScreenScript));
		m.loadingScreenPrefab.GetComponent<LoadingScreenScript>().hintsAll = 2;
		m.loadingScreenPrefab.GetComponent<LoadingScreenScript>().hintText = Label("Hint", m.loadingScreenPrefab);
		m.loadingScreenPrefab.GetComponent<LoadingScreenScript>().loadingText = Label("Loading", m.loadingScreenPrefab);
		m.dialogTabletPrefab = DialogPrefab("DialogTablet", typeof(DialogTabletController));
		m.dialogTabletV2Prefab = DialogPrefab("DialogTabletV2", typeof(DialogTabletV2Controller));
		m.dialogTabletV2Prefab.GetComponent<DialogTabletV2Controller>().skipText = Label("SkipText", m.dialogTabletV2Prefab);
		m.tutorialPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			m.tutorialPrefabs[i] = DialogPrefab("Tutorial" + i, typeof(TutorialController), typeof(DialogTabletController));
			m.tutorialPrefabs[i].GetComponent<TutorialController>().duration = 5;
			// i from 0 to 3 gives text keys "1" to "4".
			m.tutorialPrefabs[i].GetComponent<TutorialController>().textKey = (i + 1).ToString();
		}
		// Runs last, after every array Build assigns, so only arrays that no line above sets end
		// up empty.
		EmptyArrays(m);
	}
}
