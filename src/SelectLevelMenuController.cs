/*
 * Drives the level selection screen for the current season. Start reads the saved progress in
 * GameControl to set up the difficulty toggle, locked levels, earned stars, coin and star
 * counters, and a hint animation on the skills button when the cheapest next skill is affordable.
 * Update handles the back key, refreshes the ad bonus countdown once per second and rolls the
 * shown coin count toward the real one. Rewarded video callbacks from Appodeal extend the bonus
 * end time, and level, season and menu changes are saved through GameControl before
 * TopMenuController or the scene loader takes over.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class SelectLevelMenuController : MonoBehaviour, IRewardedVideoAdListener {

	public GameObject gameControl;
	private GameControl gameControlScript;

	public GameObject topMenuControl;
	private TopMenuController topMenuControlScript;

	private GameSettings gameSettingsScript;

	public GameObject shopButton;
	public GameObject difficultyButton;
	public GameObject skillsButton;
	public GameObject bonusButton;
	public GameObject bonusText;
	public GameObject bonusLabel;
	public GameObject bonusBG;
	public GameObject seasonText;

	public GameObject selectLevelMenuPrefab;
	public GameObject shopMenuPrefab;
	public GameObject mainMenuPrefab;

	public Sprite levelLockedSprite;

	public GameObject bonusMenuObject;
	public GameObject bonusMenuHeader;
	public GameObject bonusMenuText;

	public GameObject starPrefab;

	public int starsNeeded;
	public GameObject needMoreStarsObj;
	public GameObject needMoreStarsTxt1;
	public GameObject needMoreStarsTxt2;
	public GameObject needMoreStarsCounter;


	private string difficultyString = "";
	/// <summary>
	/// Time.time of the last bonus timer refresh, used to throttle the countdown text to one update
	/// per second.
	/// </summary>
	private float lastAdsBonusTimeUpdate = 0;

	public GameObject onirs;
	public GameObject starsAll;

	/// <summary>
	/// Coin count currently displayed, which Update moves step by step toward
	/// gameControlScript.coins.
	/// </summary>
	private int visualCoins;

	// Use this for initialization
	void Start () {
		gameControl = GameObject.Find ("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl> ();
		topMenuControl = GameObject.Find ("TopMenuController");
		topMenuControlScript = topMenuControl.GetComponent<TopMenuController> ();
		gameSettingsScript = GameObject.Find ("GameSettings").GetComponent<GameSettings> ();

		// Starting the displayed count at the real value means no roll animation plays on opening
		// the screen.
		visualCoins = gameControlScript.coins;

		// On the first visit the intro flag is saved before the level starts, so it is marked seen
		// even if the game quits while that level loads.
		if (!gameControlScript.introSeen) {
			gameControlScript.introSeen = true;
			gameControlScript.Save ();
			// Traced through StartLevel, "1-0-1" keeps only "1" and "0" and appends the current
			// difficulty, e.g. "1-0-2" on Normal.
			StartLevel ("1-0-1");
		}
			
		// All three difficulty icons are hidden first so that exactly one is shown for values 1 to
		// 3; any other value leaves none shown and keeps difficultyString at its previous value.
		difficultyButton.transform.Find ("easy").gameObject.SetActive (false);
		difficultyButton.transform.Find ("medium").gameObject.SetActive (false);
		difficultyButton.transform.Find ("hard").gameObject.SetActive (false);

		switch (gameControlScript.currentDifficulty) {
		case 1:
			difficultyString = "Easy";
			difficultyButton.transform.Find ("easy").gameObject.SetActive (true);
			break;
		case 2:
			difficultyString = "Normal";
			difficultyButton.transform.Find ("medium").gameObject.SetActive (true);
			break;
		case 3:
			difficultyString = "Hard";
			difficultyButton.transform.Find ("hard").gameObject.SetActive (true);
			break;
		}

		shopButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Shop");
		difficultyButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Difficulty." + difficultyString);
		skillsButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Skills");
		seasonText.GetComponent<Text> ().text = "- " + gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Season." + gameControlScript.currentSeason) + " -";

		bonusMenuHeader.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Bonus.Header");
		bonusMenuText.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Bonus.Text");
		bonusLabel.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Bonus.TimerLabel");

		// The hint is only shown when this screen requires stars and the player has fewer, e.g. 7
		// collected of 12 needed shows "7 / 12".
		if (starsNeeded > 0 && gameControlScript.starsCollected < starsNeeded) {
			needMoreStarsObj.SetActive (true);
			needMoreStarsTxt1.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.NeedMoreStars.Txt1");
			needMoreStarsTxt2.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.NeedMoreStars.Txt2");
			needMoreStarsCounter.GetComponent<Text> ().text = gameControlScript.starsCollected + " / " + starsNeeded;
		}

		lockUnopenedLevels ();
		placeStarsOnLevels ();

		onirs.GetComponent<Text> ().text = gameControlScript.coins.ToString ();
		starsAll.GetComponent<Text> ().text = gameControlScript.starsCollected.ToString ();

		// Large starting value so that any real price found below replaces it.
		int shopEnablerValue = 99999999;

		// Each price table is indexed by the player's current level in that skill, giving the
		// price of the next upgrade; a price of 0 or less is skipped, so shopEnablerValue ends as
		// the cheapest positive upgrade price.
		int shopEnablerValueThis = gameSettingsScript.skillPricesMagicFireRate [gameControlScript.skillMagicFireRate];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesMagicProjectileSpeed [gameControlScript.skillMagicProjectileSpeed];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesMagicDamageHP [gameControlScript.skillMagicDamageHP];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesMagicSkill [gameControlScript.skillMagicSkill];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesMagicDamageArmor [gameControlScript.skillMagicDamageArmor];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesTreeHP [gameControlScript.skillTreeHP];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesTreeRegen [gameControlScript.skillTreeRegen];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesTreeOnirsIncome [gameControlScript.skillTreeOnirsIncome];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFairFireRate [gameControlScript.skillFairFireRate];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFairDamage [gameControlScript.skillFairDamage];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFairCooldown [gameControlScript.skillFairCooldown];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFireballDamageArmor [gameControlScript.skillFireballDamageArmor];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFireballFireRate [gameControlScript.skillFireballFireRate];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFireballSkill [gameControlScript.skillFireballSkill];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFireballSplashsize [gameControlScript.skillFireballSplashsize];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesFireballDamageHP [gameControlScript.skillFireballDamageHP];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesNutExplosionSize [gameControlScript.skillNutExplosionSize];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesNutDamage [gameControlScript.skillNutDamage];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesNutCooldown [gameControlScript.skillNutCooldown];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}
		shopEnablerValueThis = gameSettingsScript.skillPricesNutHP [gameControlScript.skillNutHP];
		if (shopEnablerValueThis > 0 && shopEnablerValueThis < shopEnablerValue) {
			shopEnablerValue = shopEnablerValueThis;
		}

		// E.g. prices 500, 0 and 1200 give 500, so with 600 coins the skills label animation is
		// switched on; if every price is 0 or less, the value stays 99999999 and the animation is
		// only enabled with at least that many coins.
		if (shopEnablerValue <= gameControlScript.coins) {
			skillsButton.transform.Find ("Text").GetComponent<Animator>().enabled = true;
		}

        Instantiate(topMenuControlScript.dailyQuestMenuPrefab);

    }

	// Update is called once per frame
	void Update () {

		// Back key closes the bonus popup if it is open, otherwise it returns to the main menu.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (bonusMenuObject.activeSelf) {
				closeBonusMenu ();
			} else {
				gotoMenu (mainMenuPrefab);	
			}
			
		}

		if (Time.time - lastAdsBonusTimeUpdate >= 1) {
			lastAdsBonusTimeUpdate = Time.time;
			// bonusAdsOnirsEndTime is compared with getUnixTime, so it holds an end time in the
			// same seconds-based clock.
			if (gameControlScript.bonusAdsOnirsEndTime > gameControlScript.getUnixTime ()) {
				bonusText.SetActive (true);
				bonusLabel.SetActive (true);
				bonusBG.SetActive (true);

				// E.g. 125 seconds left gives 125 % 60 = 5, padded to "05", and 125 / 60 = 2 in
				// integer division, shown as "2:05".
				int timeSeconds = gameControlScript.bonusAdsOnirsEndTime - gameControlScript.getUnixTime ();
				int timeSecondsShown = timeSeconds % 60;
				string timeSecondsToShow = timeSecondsShown.ToString ();
				if (timeSecondsShown < 10) {
					timeSecondsToShow = "0" + timeSecondsShown.ToString ();
				}
				bonusText.GetComponent<Text> ().text = Mathf.FloorToInt (timeSeconds / 60)+":"+timeSecondsToShow;
			} else {
				bonusText.SetActive (false);
				bonusLabel.SetActive (false);
				bonusBG.SetActive (false);
			}
		}

		// Coin rolling is paused until the time set in dontUpdateCoinsUntil has passed.
		if (gameControlScript.dontUpdateCoinsUntil < Time.time) {
			
			if (visualCoins != gameControlScript.coins) {
				// Each frame moves about 0.4% of the gap, at least 1: a gap of 1000 moves 4, a gap
				// of 10 moves ceil(0.04) = 1. The step never exceeds the gap, so the count lands
				// exactly on the target.
				int differenceSteps = Mathf.CeilToInt (Mathf.Abs (visualCoins - gameControlScript.coins) * 0.004f);
				if (visualCoins > gameControlScript.coins) {
					visualCoins = visualCoins - differenceSteps;
				} else {
					visualCoins = visualCoins + differenceSteps;
				}
				onirs.GetComponent<Text> ().text = System.Convert.ToString (visualCoins);
			}
		}
	}

	public void openShopMenu() {
		// Tells the shop which menu to reopen when it is closed.
		gameControlScript.returnFromShopMenu = "selectlevel";
		gotoMenu (shopMenuPrefab);
	}

	public void openBonusMenu() {
		// The offer popup is not opened while a bonus is still running.
		if (gameControlScript.bonusAdsOnirsEndTime > gameControlScript.getUnixTime ()) {
			return;
		}
		bonusMenuObject.SetActive (true);
	}

	public void activateBonusOnirsForAds() {
		closeBonusMenu ();

		// This object is registered as the rewarded video listener just before the ad is shown, so
		// the onRewardedVideo callbacks below arrive here.
		Appodeal.setRewardedVideoCallbacks (this);
		Appodeal.show (Appodeal.REWARDED_VIDEO);
	}

	public void onRewardedVideoLoaded()
	{
		Debug.Log ("onRewardedVideoLoaded");
	}
	public void onRewardedVideoFailedToLoad()
	{
		Debug.Log ("onRewardedVideoFailedToLoad");
        // When no video could be loaded, the player still gets the 900-second bonus, but only if
        // none is running; an active bonus keeps its end time.
        if (gameControlScript.bonusAdsOnirsEndTime < gameControlScript.getUnixTime ()) {
            gameControlScript.bonusAdsOnirsEndTime = gameControlScript.getUnixTime () + 900;
            gameControlScript.Save ();
        }
	}
	public void onRewardedVideoShown()
	{
		Debug.Log ("onRewardedVideoShown");
	}
	public void onRewardedVideoClosed()
	{
		Debug.Log ("onRewardedVideoClosed");
	}
	public void onRewardedVideoFinished(int amount, string name)
	{
		Debug.Log ("onRewardedVideoFinished");
        // A finished video sets the end time to 900 seconds from now, even if a bonus was still
        // running.
        gameControlScript.bonusAdsOnirsEndTime = gameControlScript.getUnixTime () + 900;
        gameControlScript.Save ();
	}

	public void closeBonusMenu() {
		bonusMenuObject.SetActive (false);
	}

	public void changeDifficulty() {
		// Cycles 1, 2, 3 and back to 1, saves, then rebuilds the icon and label the same way Start
		// does.
		gameControlScript.currentDifficulty++;
		if (gameControlScript.currentDifficulty > 3) {
			gameControlScript.currentDifficulty = 1;
		}
		gameControlScript.Save ();

		difficultyButton.transform.Find ("easy").gameObject.SetActive (false);
		difficultyButton.transform.Find ("medium").gameObject.SetActive (false);
		difficultyButton.transform.Find ("hard").gameObject.SetActive (false);

		switch (gameControlScript.currentDifficulty) {
		case 1:
			difficultyString = "Easy";
			difficultyButton.transform.Find ("easy").gameObject.SetActive (true);
			break;
		case 2:
			difficultyString = "Normal";
			difficultyButton.transform.Find ("medium").gameObject.SetActive (true);
			break;
		case 3:
			difficultyString = "Hard";
			difficultyButton.transform.Find ("hard").gameObject.SetActive (true);
			break;
		}
		difficultyButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue ("SelectLevelMenu.Difficulty." + difficultyString);
	}

	public void lockUnopenedLevels() {
		// Season names map to the digits used in progress keys; an unrecognised season keeps the
		// default "1".
		string season = "1";
		switch (gameControlScript.currentSeason) {
		case "Spring":
			season = "1";
			break;
		case "Summer":
			season = "2";
			break;
		case "Autumn":
			season = "3";
			break;
		case "Winter":
			season = "4";
			break;
		}
		// Checks the thirteen buttons named "SelectLevel1" to "SelectLevel13", which are siblings
		// under this object's parent. The key joins the season digit and level, e.g. Summer level
		// 5 reads levelsOpen["2-5"].
		for (int levelNumThis = 1; levelNumThis <= 13; levelNumThis++) {
			if (!gameControlScript.levelsOpen [season + "-" + levelNumThis]) {
				GameObject levelObj = this.gameObject.transform.parent.transform.Find ("SelectLevel" + levelNumThis).gameObject;
				// A closed level gets the locked sprite, cannot be clicked, and loses its label
				// text object.
				levelObj.GetComponent<Image> ().sprite = levelLockedSprite;
				levelObj.GetComponent<Button> ().interactable = false;
				Destroy (levelObj.transform.Find ("Text").gameObject);
			}
		}
	}

	public void placeStarsOnLevels() {
		string season = "1";
		switch (gameControlScript.currentSeason) {
		case "Spring":
			season = "1";
			break;
		case "Summer":
			season = "2";
			break;
		case "Autumn":
			season = "3";
			break;
		case "Winter":
			season = "4";
			break;
		}
		for (int levelNumThis = 1; levelNumThis <= 13; levelNumThis++) {
			GameObject levelObj = this.gameObject.transform.parent.transform.Find ("SelectLevel" + levelNumThis).gameObject;

			// Each level has four variant keys, e.g. "1-3-2" for Spring, level 3, variant 2, each
			// with its own star group around the button.
			for (int variantNum = 1; variantNum <= 4; variantNum++) {
				string levelStarsKey = season + "-" + levelNumThis + "-" + variantNum;
				if (gameControlScript.levelsStars [levelStarsKey] > 0) {
					// Variant 1 places its stars above the button spread horizontally, 2 to the
					// left and 3 to the right spread vertically, and 4 below spread horizontally.
					Vector2 baseCoord = new Vector2 (0, 90);
					Vector2 shiftXY = new Vector2 (23, 0);
					Vector2 shiftXY2 = new Vector2 (45, 0);
					switch (variantNum) {
					case 1:
						break;
					case 2:
						baseCoord = new Vector2 (-90, 0);
						shiftXY = new Vector2 (0, 23);
						shiftXY2 = new Vector2 (0, 45);
						break;
					case 3:
						baseCoord = new Vector2 (90, 0);
						shiftXY = new Vector2 (0, 23);
						shiftXY2 = new Vector2 (0, 45);
						break;
					case 4:
						baseCoord = new Vector2 (0, -90);
						break;
					default:
						break;
					}

					// One star sits at the base point. Two stars sit at the base point plus and
					// minus 23. Three stars put a 1.34-scale star in the centre with two at plus
					// and minus 45. A count above 3 draws nothing.
					if (gameControlScript.levelsStars [levelStarsKey] == 1) {
						addStar (levelObj, baseCoord, new Vector2 (0, 0), 1f,levelNumThis);
					}
					if (gameControlScript.levelsStars [levelStarsKey] == 2) {
						addStar (levelObj, baseCoord, shiftXY, 1f,levelNumThis);
						addStar (levelObj, baseCoord, -shiftXY, 1f,levelNumThis);
					}
					if (gameControlScript.levelsStars [levelStarsKey] == 3) {
						addStar (levelObj, baseCoord, new Vector2 (0, 0), 1.34f,levelNumThis);
						addStar (levelObj, baseCoord, shiftXY2, 1f,levelNumThis);
						addStar (levelObj, baseCoord, -shiftXY2, 1f,levelNumThis);
					}
				}
			}
		}
	}

	private void addStar(GameObject cnt, Vector2 baseCoord, Vector2 shiftVector, float thisScale, int levelNumThis) {
		GameObject starObj = Instantiate(starPrefab, new Vector2(0,0), new Quaternion()) as GameObject;
		// The star becomes a child of the level button, so anchoredPosition is relative to that
		// button.
		starObj.transform.SetParent (cnt.transform);
		starObj.GetComponent<RectTransform> ().anchoredPosition = baseCoord + shiftVector;
		starObj.GetComponent<RectTransform> ().localScale = new Vector3 (thisScale, thisScale, thisScale);
		// Level 13's stars are pushed out and enlarged by 1.62, e.g. base point (0, 90) becomes
		// (0, 145.8).
		if (levelNumThis == 13) {
			starObj.GetComponent<RectTransform>().anchoredPosition = starObj.GetComponent<RectTransform>().anchoredPosition * 1.62f;
			starObj.GetComponent<RectTransform> ().localScale = starObj.GetComponent<RectTransform> ().localScale * 1.62f;
		}
	}


	public void StartLevel(string level) {
		// The level string needs at least two dash-separated parts; only the first two are kept,
		// and the third is replaced by the current difficulty.
		string[] levelInfo = level.Split(new char[] {'-'},System.StringSplitOptions.RemoveEmptyEntries);

		// A loading screen is created before the level is saved and scene 1 in the build list is
		// loaded.
		Instantiate (topMenuControlScript.loadingScreenPrefab, new Vector3(0f,0f,0f), new Quaternion(0f, 0f, 0f, 0f));

		gameControlScript.currentLevelToStart = levelInfo[0]+"-"+levelInfo[1]+"-"+gameControlScript.currentDifficulty;
		gameControlScript.Save ();
       SceneManager.LoadScene(1);
	}

	public void gotoMenu(GameObject menuPrefab) {
		topMenuControlScript.openMenu (menuPrefab);
	}

	public void gotoSeason(string newSeason) {
		// The season is saved before the background is updated and this menu is reopened, so the
		// reopened menu reads the new season when it rebuilds its levels and stars.
		gameControlScript.currentSeason = newSeason;
		gameControlScript.Save ();
		topMenuControlScript.updateBGseasonPicture ();
		gotoMenu (selectLevelMenuPrefab);
	}

	public void buyTestSlot(){
		// The Purchaser component is expected on the same GameControl object found in Start.
		gameControl.GetComponent<Purchaser>().BuyTestSlot();
	}
}
