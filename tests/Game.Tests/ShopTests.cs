/*
 * Tests for the shop menu and the purchaser behind it, run on a test engine host with a scripted
 * store. Helpers build the ShopMenu prefab and its target menus in code, then open it through the
 * scene's TopMenuController as the game's menus do. The tests check that buy buttons reach the
 * store, that delivered purchases change the balance and flags and survive a restart, that back
 * and skills navigation depend on returnFromShopMenu, that the coin counter animates, and that the
 * purchaser only logs when it is used too early. Each test starts with the store statics cleared,
 * and each restart clears them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
	public ShopTests() { ForgetStore(); }

	/// <summary>
	/// Purchaser keeps its store in statics, which in Unity end with the process; a fresh engine
	/// here is a new start, so they go too and the new Purchaser initialises its own store.
	/// </summary>
	static void ForgetStore()
	{
		// GetField returns null for a name it cannot find, so if either field is renamed, SetValue
		// throws and every test in this class fails in its constructor.
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof(Purchaser).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	/// <summary>
	/// Resets the engine but keeps the same save directory, so the new GameControl loads whatever
	/// the previous one saved. The store is cleared before the scene starts, so the new Purchaser
	/// does not reuse the old controller.
	/// </summary>
	GameControl Restart()
	{
		EngineHost.Reset();
		EngineHost.SetPersistentDataPath(saveDir);
		ForgetStore();
		return StartMenuScene();
	}

	/// <summary>A menu prefab as TopMenuController opens it: tagged, with its BG.</summary>
	static GameObject MenuPrefab(string name)
	{
		GameObject root = MenuScene.UI(name, null);
		// Registered under its resource path so TopMenuController can load and instantiate it by
		// name; the tag is how the tests find whichever menu is open.
		EngineHost.RegisterAsset("Prefabs/Menus/" + name, root);
		root.tag = "TopMenuPrefab";
		MenuScene.UI("BG", root);
		return root;
	}

	/// <summary>
	/// Each string in texts becomes a Text child with that name, matching the lookups the menu
	/// scripts and tests make, such as transform.Find("Name").
	/// </summary>
	static GameObject Button(string name, GameObject parent, params string[] texts)
	{
		GameObject go = MenuScene.UI(name, parent);
		go.AddComponent<Button>();
		foreach (string text in texts) MenuScene.TextObject(text, go);
		return go;
	}

	static GameObject BuyButton(string name, GameObject parent) { return Button(name, parent, "Name", "Descr", "Price"); }

	/// <summary>
	/// The ShopMenu prefab: the coin counter with its tick sound, the skills and seasons buttons,
	/// the five buy buttons, and the menus it goes back to (level select and five skills menus).
	/// </summary>
	static GameObject ShopPrefab()
	{
		GameObject root = MenuPrefab("ShopMenu");
		ShopMenuScript shop = root.AddComponent<ShopMenuScript>();
		shop.onirsCount = MenuScene.TextObject("OnirsCount", root);
		shop.onirsCount.AddComponent<AudioSource>();
		shop.onirsParticlesSound = new AudioClip { name = "OnirTick" };
		shop.skillsButton = Button("SkillsButton", root, "Text");
		shop.seasonsButton = Button("SeasonsButton", root, "Text");
		shop.butBuyNoAds = BuyButton("BuyNoAds", root);
		shop.butBuyBonusOnirs = BuyButton("BuyBonusOnirs", root);
		shop.butBuyOnirsSmall = BuyButton("BuyOnirsSmall", root);
		shop.butBuyOnirsMedium = BuyButton("BuyOnirsMedium", root);
		shop.butBuyOnirsBig = BuyButton("BuyOnirsBig", root);
		shop.levelsMenu = MenuPrefab("SelectLevelMenuSpring");
		shop.skillsMenus = new GameObject[5];
		for (int i = 0; i < 5; i++) shop.skillsMenus[i] = MenuPrefab("SkillsMenu" + i);
		return root;
	}

	/// <summary>Opens the shop as the level select and skills menus do, after setting returnFromShopMenu.</summary>
	static ShopMenuScript OpenShop(GameControl control, string from)
	{
		control.returnFromShopMenu = from;
		GameObject.Find("TopMenuController").GetComponent<TopMenuController>().openMenu(ShopPrefab());
		// One frame lets TopMenuController replace the open menu before the new clone is looked up
		// by its tag.
		Frames(1);
		return GameObject.FindGameObjectWithTag("TopMenuPrefab").GetComponent<ShopMenuScript>();
	}

	/// <summary>
	/// FindGameObjectWithTag returns a single object, so this name is only meaningful while one
	/// menu is open; the escape case checks that with Assert.Single.
	/// </summary>
	static string CurrentMenu() { return GameObject.FindGameObjectWithTag("TopMenuPrefab").name; }

	[Fact]
	public void BuyButtonsReachTheStoreWhichAnswersUnpaid()
	{
		GameControl control = StartMenuScene();
		control.coins = 500;
		// The balance is saved first so the restart at the end can show that none of the unpaid
		// requests changed the save.
		control.Save();
		ShopMenuScript shop = OpenShop(control, "selectlevel");
		Assert.Equal("No ads", shop.butBuyNoAds.transform.Find("Name").GetComponent<Text>().text);

		shop.BuyNoAds();
		shop.BuyBonusOnirs();
		shop.BuyOnirsSmall();
		shop.BuyOnirsMedium();
		shop.BuyOnirsBig();
		shop.buyTestSlot();
		Frames(10);

		// The store records each product ID it is asked for but delivers nothing, so the balance,
		// both flags, the counter text and its tick sound all stay unchanged.
		Assert.Equal(new[] { "noads", "bonusonirs", "onirssmall", "onirsmedium", "onirsbig", "testslot" }, UnityPurchasing.PurchasesAsked);
		Assert.Equal(500, control.coins);
		Assert.False(control.adsDisabled);
		Assert.False(control.permanentBonusOnirs);
		Assert.Equal("500", shop.onirsCount.GetComponent<Text>().text);
		Assert.Empty(shop.onirsCount.GetComponent<AudioSource>().oneShots);

		control = Restart();
		Assert.Equal(500, control.coins);
		Assert.False(control.adsDisabled || control.permanentBonusOnirs);
	}

	[Fact]
	public void EveryShopTextIsThereInEachLanguage()
	{
		GameControl control = StartMenuScene();
		// The loop ends on "uk", so the final assertion reads the skills button of the shop opened
		// in Ukrainian.
		foreach (string language in new[] { "en", "ru", "uk" })
		{
			control.languageManager.ChangeLanguage(language);
			foreach (Text text in OpenShop(control, "selectlevel").GetComponentsInChildren<Text>())
				Assert.False(string.IsNullOrEmpty(text.text), language + ": " + text.gameObject.name);
		}
		Assert.Equal("Вміння", GameObject.Find("SkillsButton/Text").GetComponent<Text>().text);
	}

	[Fact]
	public void DeliveredPurchasesPayAndAreSaved()
	{
		GameControl control = StartMenuScene();
		// Expected balances are cumulative because the same game carries over between iterations:
		// testslot gives 100, then onirssmall raises that to 3100, and so on. Each balance is
		// checked before and after a restart, so it must already be saved when the delivery
		// returns Complete.
		foreach (var (product, coins) in new[] { ("testslot", 100), ("onirssmall", 3100), ("onirsmedium", 40600), ("onirsbig", 140600) })
		{
			Assert.Equal(PurchaseProcessingResult.Complete, UnityPurchasing.DeliverPurchaseForTest(product));
			Assert.Equal(coins, control.coins);
			control = Restart();
			Assert.Equal(coins, control.coins);
		}

		UnityPurchasing.DeliverPurchaseForTest("noads");
		Assert.True(control.adsDisabled);
		Assert.False(control.permanentBonusOnirs);
		control = Restart();
		Assert.True(control.adsDisabled);

		// No assertion follows directly: the restart proves bonusonirs was saved, and the later
		// checks show it left the earlier flag and coins as they were.
		UnityPurchasing.DeliverPurchaseForTest("bonusonirs");
		control = Restart();
		Assert.True(control.permanentBonusOnirs);
		Assert.True(control.adsDisabled);
		Assert.Equal(140600, control.coins);
	}

	[Fact]
	public void BackAndSkillsButtonsFollowWhereTheShopWasOpenedFrom()
	{
		GameControl control = StartMenuScene();
		// An empty or "selectlevel" origin falls back to level select with skills menu 2. Each
		// "skillsN" origin returns to SkillsMenuN for both back and skills.
		var cases = new List<(string from, string back, string skills)> { ("selectlevel", "SelectLevelMenuSpring", "SkillsMenu2"), ("", "SelectLevelMenuSpring", "SkillsMenu2") };
		for (int i = 0; i < 5; i++) cases.Add(("skills" + i, "SkillsMenu" + i, "SkillsMenu" + i));
		foreach (var c in cases)
		{
			OpenShop(control, c.from).returnToPrevMenu();
			Frames(1);
			Assert.Equal(c.back + "(Clone)", CurrentMenu());
			OpenShop(control, c.from).gotoSkillsMenu();
			Frames(1);
			Assert.Equal(c.skills + "(Clone)", CurrentMenu());
		}

		OpenShop(control, "skills3");
		EngineHost.PressKey(KeyCode.Escape);
		// Assert.Single checks that escape replaced the shop with the skills menu rather than
		// stacking one on top of it.
		Frames(2);
		Assert.Equal("SkillsMenu3(Clone)", CurrentMenu());
		Assert.Single(GameObject.FindGameObjectsWithTag("TopMenuPrefab"));
	}

	[Fact]
	public void CoinCounterEasesToTheBalanceWithThrottledTicks()
	{
		GameControl control = StartMenuScene();
		ShopMenuScript shop = OpenShop(control, "selectlevel");
		Text counter = shop.onirsCount.GetComponent<Text>();
		AudioSource ticks = shop.onirsCount.GetComponent<AudioSource>();

		UnityPurchasing.DeliverPurchaseForTest("onirssmall");
		Frames(1);
		// The counter starts at 0 and moves toward 3000. The values fit a step of a twentieth of
		// the remaining gap per frame: 3000/20 = 150, then 150 + 2850/20 = 292.5, shown as 293.
		// The tick sound only starts on the third frame.
		Assert.Equal("150", counter.text);
		Frames(1);
		Assert.Equal("293", counter.text);
		Frames(1);
		Assert.Single(ticks.oneShots);
		Frames(200);
		Assert.Equal("3000", counter.text);
		Assert.InRange(ticks.oneShots.Count, 10, 60);
		Assert.All(ticks.oneShots, clip => Assert.Equal("OnirTick", clip.name));

		// Spending is also eased in; after 200 frames the counter has settled on the new balance.
		control.removeCoins(1000);
		Frames(200);
		Assert.Equal("2000", counter.text);
	}

	[Fact]
	public void RestoreAndEarlyBuysOnlyReport()
	{
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		// Purchaser reports failures only through console output, so stdout is captured here and
		// restored in finally even if the scene throws.
		Console.SetOut(log);
		try
		{
			MenuScene.Register();
			EngineHost.StartScene(MenuScene.BuildIndex);
			Purchaser purchaser = GameObject.Find("GameControl").GetComponent<Purchaser>();
			// Called before any frame has run, the store is not initialised yet, so both this
			// restore and the buy are refused. The buy is refused before reaching the store, which
			// is why PurchasesAsked stays empty.
			purchaser.RestorePurchases();
			purchaser.BuyNoAds();
			Frames(1);
			// After one frame the store is initialised, so the restore now fails on the platform
			// check instead.
			purchaser.RestorePurchases();
		}
		finally { Console.SetOut(stdout); }
		Assert.Contains("RestorePurchases FAIL. Not initialized.", log.ToString());
		Assert.Contains("BuyProductID FAIL. Not initialized.", log.ToString());
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", log.ToString());
		Assert.Empty(UnityPurchasing.PurchasesAsked);
	}
}
