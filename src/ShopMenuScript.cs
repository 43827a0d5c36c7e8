/*
 * Runs a shop screen. On start it finds the shared game controller and the top menu controller by
 * scene name, then fills in the coin counter and the localized text of each purchase button. Each
 * frame it moves the displayed coin count toward the controller's real total and plays a
 * rate-limited sound while the count changes. The navigation methods read the controller's
 * returnFromShopMenu string to pick the next menu, which the top menu controller opens. The
 * purchase methods forward to a Purchaser component on the game control object. Update depends on
 * references set in Start, so Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;

using System;

public class ShopMenuScript: MonoBehaviour {
    public GameObject gameControl;
    private GameControl gameControlScript;
    public GameObject topMenuControl;
    private TopMenuController topMenuControlScript;

    public GameObject onirsCount;

    public AudioClip onirsParticlesSound;
    private AudioSource onirsParticlesAudioSource;
    /// <summary>
    /// Time.time of the last counter sound, used to space sounds at least 0.1 seconds apart.
    /// </summary>
    private float lastOnirParticleSound = 0f;

    /// <summary>
    /// Coin value currently shown, which trails gameControlScript.coins until Update catches it up.
    /// </summary>
    private int visualCoins;

    public GameObject skillsButton;
    public GameObject seasonsButton;
    public GameObject butBuyNoAds;
    public GameObject butBuyBonusOnirs;
    public GameObject butBuyOnirsSmall;
    public GameObject butBuyOnirsMedium;
    public GameObject butBuyOnirsBig;
    public GameObject levelsMenu;
    public GameObject[] skillsMenus;

    // Use this for initialization
    void Start () {
        // Overwrites any inspector value with the scene object named GameControl; Debug.Assert
        // only logs, so a missing object still fails on the next line.
        gameControl = GameObject.Find("GameControl"); Debug.Assert(gameControl!=null);
        gameControlScript = gameControl.GetComponent<GameControl>();
        topMenuControl = GameObject.Find("TopMenuController"); Debug.Assert(topMenuControl!=null);
        topMenuControlScript = topMenuControl.GetComponent<TopMenuController>();

        // The onirsCount object must carry both an AudioSource and a Text component.
        onirsParticlesAudioSource = onirsCount.GetComponent<AudioSource>();

        visualCoins = gameControlScript.coins;
        onirsCount.GetComponent<Text>().text = System.Convert.ToString(visualCoins);

        skillsButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("SelectLevelMenu.Skills");
        seasonsButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.Seasons");

        // Each buy button needs direct children named Name, Descr and Price that carry Text
        // components, or Find returns null here.
        butBuyNoAds.transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.NoAds.Name");
        butBuyNoAds.transform.Find("Descr").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.NoAds.Descr");
        butBuyNoAds.transform.Find("Price").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.NoAds.Price");

        butBuyBonusOnirs.transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.BonusOnirs.Name");
        butBuyBonusOnirs.transform.Find("Descr").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.BonusOnirs.Descr");
        butBuyBonusOnirs.transform.Find("Price").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.BonusOnirs.Price");

        butBuyOnirsSmall.transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsSmall.Name");
        butBuyOnirsSmall.transform.Find("Descr").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsSmall.Descr");
        butBuyOnirsSmall.transform.Find("Price").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsSmall.Price");

        butBuyOnirsMedium.transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsMedium.Name");
        butBuyOnirsMedium.transform.Find("Descr").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsMedium.Descr");
        butBuyOnirsMedium.transform.Find("Price").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsMedium.Price");

        butBuyOnirsBig.transform.Find("Name").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsBig.Name");
        butBuyOnirsBig.transform.Find("Descr").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsBig.Descr");
        butBuyOnirsBig.transform.Find("Price").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("ShopMenu.OnirsBig.Price");
    }


    // Update is called once per frame
    void Update () {
        // In Unity, the Android back button also reports as Escape.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            returnToPrevMenu();
        }

        if (visualCoins != gameControlScript.coins) {
            // Step is 5% of the gap rounded up, so at least 1 and never past the target: shown
            // 100, real 300 gives a step of 10 and a new value of 110; a gap of 5 gives ceil(0.25)
            // = 1.
            int changeVal = Mathf.CeilToInt(Mathf.Abs(visualCoins-gameControlScript.coins)*0.05f);
            if (visualCoins > gameControlScript.coins) {
                visualCoins -= changeVal;
            } else {
                visualCoins += changeVal;
            }

            if (lastOnirParticleSound + 0.1f < Time.time) {
                // Volume varies randomly between 0.8 and 1.2 times soundVolume, which is treated
                // as a percentage.
                onirsParticlesAudioSource.PlayOneShot(onirsParticlesSound, UnityEngine.Random.Range(0.8f,1.2f)*(gameControlScript.soundVolume/100f));
                lastOnirParticleSound = Time.time;
            }

            // Text is rewritten only while the shown value is still moving.
            onirsCount.GetComponent<Text>().text = System.Convert.ToString(visualCoins);
        }
    }

    public void returnToPrevMenu() {
        // Any value not matched below, including an unset one, falls back to the levels menu.
        GameObject prevMenu = levelsMenu;
        switch (gameControlScript.returnFromShopMenu) {
        case "selectlevel":
            prevMenu = levelsMenu;
            break;
        case "skills0":
            // skillsMenus needs at least five entries for the skills0 to skills4 cases to index
            // safely.
            prevMenu = skillsMenus[0];
            break;
        case "skills1":
            prevMenu = skillsMenus[1];
            break;
        case "skills2":
            prevMenu = skillsMenus[2];
            break;
        case "skills3":
            prevMenu = skillsMenus[3];
            break;
        case "skills4":
            prevMenu = skillsMenus[4];
            break;
        }
        gotoMenu(prevMenu);
    }

    public void gotoSkillsMenu() {
        // Unlike returnToPrevMenu, this defaults to skillsMenus[2], so coming from selectlevel or
        // an unknown value opens the middle skills menu.
        GameObject skillsMenu = skillsMenus[2];
        switch (gameControlScript.returnFromShopMenu) {
        case "skills0":
            skillsMenu = skillsMenus[0];
            break;
        case "skills1":
            skillsMenu = skillsMenus[1];
            break;
        case "skills2":
            skillsMenu = skillsMenus[2];
            break;
        case "skills3":
            skillsMenu = skillsMenus[3];
            break;
        case "skills4":
            skillsMenu = skillsMenus[4];
            break;
        }
        gotoMenu(skillsMenu);
    }

    public void gotoMenu(GameObject menuPrefab) {
        // All menu switching goes through the top menu controller, which receives the target menu
        // object.
        topMenuControlScript.openMenu(menuPrefab);
    }

    public void buyTestSlot() {
        // Purchaser is looked up on each call and must sit on the same GameControl object found in
        // Start.
        gameControl.GetComponent<Purchaser>().BuyTestSlot();
    }

    public void BuyOnirsSmall() {
        gameControl.GetComponent<Purchaser>().BuyOnirsSmall();
    }

    public void BuyOnirsMedium() {
        gameControl.GetComponent<Purchaser>().BuyOnirsMedium();
    }

    public void BuyOnirsBig() {
        gameControl.GetComponent<Purchaser>().BuyOnirsBig();
    }

    public void BuyNoAds() {
        gameControl.GetComponent<Purchaser>().BuyNoAds();
    }

    public void BuyBonusOnirs() {
        gameControl.GetComponent<Purchaser>().BuyBonusOnirs();
    }
}
