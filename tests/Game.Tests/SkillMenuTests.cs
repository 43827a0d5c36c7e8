/*
 * Tests for the skills menus, built in code with one line per skill and opened through
 * TopMenuController over a GameSettings object whose price tables are filled here. The tests
 * select lines and buy upgrades, then check the coins, skill levels, line texts, colours, progress
 * sprites and the achievement steps sent to PlayGamesPlatform. They also cover the price-0 maximum
 * level, refused purchases, the developer shortcuts, and the hand-off to the shop and level
 * select. Saved state is checked through Restart, which reloads the game from the same save
 * directory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkillMenuTests : GameTest
{
	static readonly Color White = new Color(255f, 266f, 255f), Yellow = new Color(255f, 266f, 0f);

	/// <summary>
	/// The menu scene's GameSettings object with its inspector price tables: levels 0..49, the
	/// entry for level 49 is 0 (no next level).
	/// </summary>
	static void SceneGameSettings()
	{
		// Reuses the scene's GameSettings if one exists, so the tables overwrite its values rather
		// than creating a second settings object.
		GameObject go = GameObject.Find("GameSettings") ?? new GameObject("GameSettings");
		GameSettings settings = go.GetComponent<GameSettings>() ?? go.AddComponent<GameSettings>();
		// Every public int[] field gets the same table. Range(1, 50) yields i = 1..50, so index n
		// holds (n+1)*100 for n = 0..48 (level 0 costs 100, level 48 costs 4900), and index 49
		// holds 0.
		foreach (FieldInfo f in typeof(GameSettings).GetFields().Where(f => f.FieldType == typeof(int[])))
			f.SetValue(settings, Enumerable.Range(1, 50).Select(i => i < 50 ? i * 100 : 0).ToArray());
	}

	static GameObject BarePrefab(string name)
	{
		GameObject root = EngineHost.MakeAsset(MenuScene.UI(name, null));
		root.tag = "TopMenuPrefab";
		MenuScene.UI("BG", root);
		return root;
	}

	/// <summary>What a skills menu prefab holds: title, description, crystal counter, one line per skill.</summary>
	static GameObject SkillMenuPrefab(string group, int lines)
	{
		// returnFromShopCode is "skills1" for every group; the shop test reads this value back
		// from returnFromShopMenu.
		GameObject root = BarePrefab("SkillsMenu" + group);
		SkillMenuController menu = root.AddComponent<SkillMenuController>();
		menu.skillsGroup = group;
		menu.returnFromShopCode = "skills1";
		menu.skillPointDark = new Sprite { name = "Dark" };
		menu.skillPointGlow = new Sprite { name = "Glow" };
		menu.onirsCount = MenuScene.TextObject("OnirsCnt", root);
		menu.onirsCount.AddComponent<Animator>();
		menu.onirsParticlesEmitter = MenuScene.UI("OnirsParticles", root);
		menu.onirsParticlesEmitter.AddComponent<AudioSource>();
		menu.onirsParticlesEmitter.AddComponent<ParticleSystem>();
		menu.onirsParticlesSound = new AudioClip { name = "Onir" };
		menu.titleText = MenuScene.TextObject("Title", root);
		menu.skillsDescrText = MenuScene.TextObject("Descr", root);
		menu.skillsObjects = new GameObject[lines];
		for (int i = 0; i < lines; i++)
		{
			GameObject line = MenuScene.UI("Skill" + (i + 1), root);
			line.tag = "SkillMenuSkillBut";
			line.AddComponent<Button>();
			foreach (string text in new[] { "Name", "UpgradeLevel", "UpgradePrice" }) MenuScene.TextObject(text, line);
			// Each line gets nine progress images, Progress1..Progress9, whose sprite names the
			// tests read as "Dark" or "Glow".
			for (int p = 1; p < 10; p++) MenuScene.UI("Progress" + p, line).AddComponent<Image>();
			menu.skillsObjects[i] = line;
		}
		menu.addSkillpointButton = MenuScene.UI("AddSkillpoint", root);
		// These targets come from MakeAsset rather than being registered by path, and tests
		// identify them by their clone names.
		menu.selectLevelMenuPrefab = BarePrefab("SelectLevelMenuSummer");
		menu.shopMenuPrefab = BarePrefab("ShopMenu");
		return root;
	}

	/// <summary>Starts the menu scene with the given balance and opens the group's skills menu.</summary>
	GameControl OpenSkills(string group, int lines, int coins, out SkillMenuController menu, System.Action<GameControl> progress = null)
	{
		GameControl control = StartMenuScene();
		control.coins = coins;
		// Runs after the balance is set but before the menu opens, so the menu's first frame
		// already shows any preset skill levels.
		progress?.Invoke(control);
		SceneGameSettings();
		GameObject.Find("TopMenuController").GetComponent<TopMenuController>().openMenu(SkillMenuPrefab(group, lines));
		Frames(1);
		menu = Object.FindObjectOfType<SkillMenuController>();
		return control;
	}

	/// <summary>
	/// Lines are numbered from 1, as named in SkillMenuPrefab; GameObject.Find assumes only one
	/// skills menu is open.
	/// </summary>
	static Text Part(int line, string part) { return GameObject.Find("Skill" + line).transform.Find(part).GetComponent<Text>(); }
	static string Stripe(int line, int stripe) { return GameObject.Find("Skill" + line).transform.Find("Progress" + stripe).GetComponent<Image>().sprite.name; }
	static string Shown(GameObject go) { return go.GetComponent<Text>().text; }

	GameControl Restart()
	{
		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		return StartMenuScene();
	}

	[Fact]
	public void SelectingAndUpgradingALinePaysSavesAndReports()
	{
		GameControl control = OpenSkills("Magic", 5, 1000, out SkillMenuController menu);
		Assert.Equal("Magic", Shown(menu.titleText));
		Assert.Equal("Choose a skill to see what it does.", Shown(menu.skillsDescrText));
		Assert.Equal("Ball speed", Part(2, "Name").text);
		Assert.Equal(60, Part(2, "Name").fontSize);
		Assert.Equal("100", Part(2, "UpgradePrice").text);
		Assert.Equal("Dark", Stripe(2, 1));

		menu.selectSkillLine(1);
		menu.selectSkillLine(2);
		Assert.Equal("The force ball flies faster.", Shown(menu.skillsDescrText));
		Assert.Equal(Yellow, Part(2, "UpgradePrice").color);
		Assert.Equal(White, Part(1, "Name").color);
		Assert.True(menu.addSkillpointButton.activeSelf);

		// Level 0 costs 100 and level 1 costs 200 in the table, so the price shown after the
		// upgrade is 200. The first progress stripe lights up, and the spent 100 is reported as
		// steps to achievement_36.
		menu.upgradeSkill();
		Assert.Equal(900, control.coins);
		Assert.Equal(1, control.skillMagicProjectileSpeed);
		Assert.Equal("200", Part(2, "UpgradePrice").text);
		Assert.Equal("Glow", Stripe(2, 1));
		Assert.Equal("Dark", Stripe(2, 2));
		Assert.Equal(Yellow, Part(2, "Name").color);
		Assert.Equal(new[] { new KeyValuePair<string, int>("achievement_36", 100) }, PlayGamesPlatform.Instance.reports);

		// the counter eases down to the balance with the crystal sound
		Frames(90);
		Assert.Equal("900", Shown(menu.onirsCount));
		Assert.Contains(menu.onirsParticlesSound, menu.onirsParticlesEmitter.GetComponent<AudioSource>().oneShots);
		Assert.True(menu.onirsParticlesEmitter.GetComponent<ParticleSystem>().emitted > 0);
		Assert.False(GameObject.Find("OnirsCnt").GetComponent<Animator>().GetBool("shaking"));

		control = Restart();
		Assert.Equal(900, control.coins);
		Assert.Equal(1, control.skillMagicProjectileSpeed);
	}

	[Theory]
	[InlineData("Magic", 5, 36)]
	[InlineData("Tree", 3, 38)]
	[InlineData("Fair", 3, 39)]
	[InlineData("Fireball", 5, 37)]
	[InlineData("Nut", 4, 40)]
	public void EachLineRaisesItsOwnSkillAndReportsItsGroup(string group, int lines, int achievement)
	{
		GameControl control = OpenSkills(group, lines, 5000, out SkillMenuController menu);
		Assert.NotNull(Shown(menu.titleText));
		Assert.NotNull(Part(lines, "Name").text);
		for (int n = 1; n <= lines; n++)
		{
			Assert.NotNull(control.languageManager.GetTextValue("SkillsMenu." + group + ".Skill" + n + ".Descr"));
			menu.selectSkillLine(n);
			menu.upgradeSkill();
			// Each upgraded line moves from the level 0 price (100) to the level 1 price (200),
			// and lines not yet bought keep 100, so no line affects another.
			for (int k = 1; k <= lines; k++) Assert.Equal(k <= n ? "200" : "100", Part(k, "UpgradePrice").text);
		}
		Assert.Equal(5000 - 100 * lines, control.coins);
		Assert.Equal(lines, PlayGamesPlatform.Instance.reports.Count);
		// Each upgrade sends one report of 100 steps, so the group's achievement totals 100 per
		// line.
		Assert.Equal(100 * lines, PlayGamesPlatform.Instance.achievementSteps["achievement_" + achievement]);
	}

	[Fact]
	public void TheLastLevelShowsMaxHidesTheButtonAndSellsNothing()
	{
		// At level 48 the upgrade costs table[48] = 4900 and leads to level 49, whose entry is 0,
		// shown as "Max".
		GameControl control = OpenSkills("Tree", 3, 10000, out SkillMenuController menu, c => c.skillTreeRegen = 48);
		Assert.Equal("4", Part(2, "UpgradeLevel").text);
		Assert.Equal("Glow", Stripe(2, 8));
		Assert.Equal("Dark", Stripe(2, 9));
		menu.selectSkillLine(2);
		menu.upgradeSkill();
		Assert.Equal(10000 - 4900, control.coins);
		Assert.Equal("Max", Part(2, "UpgradePrice").text);
		Assert.Equal("Glow", Stripe(2, 9));
		Assert.False(menu.addSkillpointButton.activeSelf);

		// A second upgrade at the maximum changes nothing: the level stays 49, no coins are spent
		// and no new report is made.
		menu.upgradeSkill();
		Assert.Equal(49, control.skillTreeRegen);
		Assert.Equal(10000 - 4900, control.coins);
		Assert.Single(PlayGamesPlatform.Instance.reports);
		// The add button is hidden only while a maxed line is selected; selecting a line below the
		// maximum shows it again.
		menu.selectSkillLine(1);
		Assert.True(menu.addSkillpointButton.activeSelf);
	}

	[Fact]
	public void NotEnoughCoinsLeavesBalanceAndLevelAndShakesTheCounter()
	{
		GameControl control = OpenSkills("Nut", 4, 100, out SkillMenuController menu);
		menu.selectSkillLine(3);
		// With 100 coins the first upgrade costs 100 and succeeds, leaving 0. The second needs
		// 200, so it is refused: the level stays 1, the counter gets the "scale" trigger, and no
		// second report is made.
		menu.upgradeSkill();
		Assert.Equal(0, control.coins);
		menu.upgradeSkill();
		Assert.Equal(0, control.coins);
		Assert.Equal(1, control.skillNutCooldown);
		Assert.Contains("scale", GameObject.Find("OnirsCnt").GetComponent<Animator>().triggers);
		Assert.Single(PlayGamesPlatform.Instance.reports);
		Assert.Equal(1, Restart().skillNutCooldown);
	}

	[Fact]
	public void DeveloperShortcutsGiveCoinsSkillsLevelsAndStars()
	{
		GameControl control = OpenSkills("Fireball", 5, 5, out SkillMenuController menu);
		// A star entry set beforehand must stay at 2, so the star shortcut does not overwrite
		// existing entries.
		control.levelsStars["1-1-1"] = 2;
		menu.addCheatCoins();
		menu.cheatOpenAllSkills();
		Assert.All(Enumerable.Range(1, 5), n => Assert.Equal("Max", Part(n, "UpgradePrice").text));
		menu.cheatOpenAllLevels();
		menu.cheatOpenAllStars();

		control = Restart();
		// 5 starting coins plus 10000 from the shortcut; the other checks show the skills at their
		// maximum of 49 and levels open up to 4-13 but not 5-1.
		Assert.Equal(10005, control.coins);
		Assert.Equal(49, control.skillMagicFireRate);
		Assert.Equal(49, control.skillNutHP);
		Assert.True(control.levelsOpen["4-13"]);
		Assert.False(control.levelsOpen["5-1"]);
		Assert.Equal(3, control.levelsStars["4-13-3"]);
		Assert.Equal(3, control.levelsStars["1-1-2"]);
		Assert.Equal(2, control.levelsStars["1-1-1"]);
		Assert.Equal(312, control.starsCollected);
	}

	[Fact]
	public void ShopRemembersTheSkillsMenuAndEscapeGoesToLevelSelect()
	{
		GameControl control = OpenSkills("Fair", 3, 0, out SkillMenuController menu);
		// The shop is opened with this menu's returnFromShopCode, which becomes
		// returnFromShopMenu.
		menu.gotoShopMenu();
		Frames(1);
		Assert.Equal("skills1", control.returnFromShopMenu);
		Assert.Equal("ShopMenu(Clone)", GameObject.FindGameObjectWithTag("TopMenuPrefab").name);

		// A fresh skills menu is opened over the shop so that escape is tested from the skills
		// menu itself; it leads to its selectLevelMenuPrefab.
		GameObject.Find("TopMenuController").GetComponent<TopMenuController>().openMenu(SkillMenuPrefab("Fair", 3));
		Frames(1);
		EngineHost.PressKey(KeyCode.Escape);
		Frames(1);
		Assert.Equal("SelectLevelMenuSummer(Clone)", GameObject.FindGameObjectWithTag("TopMenuPrefab").name);
	}
}
