/*
 * Runs the main menu. It localises every button and panel through GameControl's language manager,
 * and opens or closes the settings, credits and two-step clear-data panels by toggling their
 * objects. Music, sound and language changes are written into GameControl, saved at once and shown
 * in the button labels. Other menus open through TopMenuController, and achievements and
 * leaderboards are handed to GameControl.
 */
using UnityEngine;
using UnityEngine.UI;



public class MainMenuMainScript : MonoBehaviour {

	public Object gameScene;
	public GameObject gameControl;
	private GameControl gameControlScript;

	public GameObject startGameButton;
	public GameObject settingeGameButton;
	public GameObject creditsGameButton;
			
	public GameObject settingsMenuObject;
	public GameObject settingsMenuHeaderText;
	public GameObject musicButton;
	public GameObject soundsButton;
	public GameObject languageButton;
	public GameObject clearDataConfirmMenu1Object;
	public GameObject clearDataConfirmMenu1Header;
	public GameObject clearDataConfirmMenu1Text;
	public GameObject clearDataConfirmMenu2Object;
	public GameObject clearDataConfirmMenu2Header;
	public GameObject clearDataConfirmMenu2Text;
	
	public GameObject creditsMenuObject;
	public GameObject creditsMenuHeader;
	public GameObject creditsMenuText;
	
	public GameObject topMenuControl;
	private TopMenuController topMenuControlScript;
	
	public GameObject versionString;


	// Use this for initialization
	void Start () {
		// GameControl and TopMenuController are found by object name, so both must exist in the
		// scene when this starts.
		gameControl = GameObject.Find("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl>();
		
		topMenuControl = GameObject.Find("TopMenuController");
		topMenuControlScript = topMenuControl.GetComponent<TopMenuController>();
		
		versionString.GetComponent<Text>().text = "v" + Application.version;
			
		makeLocalisation();
	}
	

	// Update is called once per frame
	void Update () {
		// Escape closes the first open panel in the order credits, settings, first confirm, second
		// confirm; with none open it quits the application.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (creditsMenuObject.activeSelf) {
				closeCredits();
			} else if (settingsMenuObject.activeSelf) {
				closeSettings();
			} else if (clearDataConfirmMenu1Object.activeSelf) {
				closeClearDataMenu1();
			} else if (clearDataConfirmMenu2Object.activeSelf) {
				closeClearDataMenu2();
			} else {				
				Application.Quit();
			}
		}
	}


	/// <summary>
	/// Writes every localised label. It runs at start and again after a language change or data
	/// wipe, so it also re-derives the On/Off values from the current volumes.
	/// </summary>
	void makeLocalisation() {
		startGameButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Game");
		settingeGameButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Settings");
		creditsGameButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("MeinMenu.Credits");
		
		settingsMenuHeaderText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Settings");
		// Each toggle button holds two child Text objects, Label and Val, found by name.
		musicButton.transform.Find("Label").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Music");
		// Any volume other than 0 counts as on.
		if (gameControlScript.musicVolume == 0) {
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		} else {
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}
		
		soundsButton.transform.Find("Label").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Sounds");
		if (gameControlScript.soundVolume == 0) {
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		} else {
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}
		
		languageButton.transform.Find("Label").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Settings.Language");
		languageButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("LanguageName");
		
		clearDataConfirmMenu1Header.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Cleardata.Header");
		clearDataConfirmMenu1Text.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Cleardata.ConfirmText1");
		clearDataConfirmMenu2Header.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Cleardata.Header");
		clearDataConfirmMenu2Text.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Cleardata.ConfirmText2");
		
		creditsMenuHeader.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Credits.Header");
		creditsMenuText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("MainMenu.Credits.Text");
	}


	public void gotoMenu(GameObject menuPrefab) {
		topMenuControlScript.openMenu(menuPrefab);
	}
	
	
	public void openSettings() {
		settingsMenuObject.SetActive(true);
	}

	public void closeSettings() {
		settingsMenuObject.SetActive(false);
	}
	
	
	public void openCredits() {
		creditsMenuObject.SetActive(true);
	}
	
	
	public void closeCredits() {
		creditsMenuObject.SetActive(false);
	}
	


	/// <summary>
	/// Music volume is switched between 0 and 100, saved immediately, and only the Val label is
	/// updated.
	/// </summary>
	public void toggleMusic() {
		if (gameControlScript.musicVolume == 0) {
			gameControlScript.musicVolume = 100;
			gameControlScript.Save();
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		} else {
			gameControlScript.musicVolume = 0;
			gameControlScript.Save();
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}
	}



	/// <summary>
	/// Same on/off switch as toggleMusic, for the sound volume.
	/// </summary>
	public void toggleSounds() {
		if (gameControlScript.soundVolume == 0) {
			gameControlScript.soundVolume = 100;
			gameControlScript.Save();
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		} else {
			gameControlScript.soundVolume = 0;
			gameControlScript.Save();
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}
	}
	
	
	/// <summary>
	/// Cycles en to ru to uk and back to en. Both checks read the old language, so en gives ru, ru
	/// gives uk, and any other value falls back to en.
	/// </summary>
	public void toggleLanguage() {
		var newLang = "en";
		if (gameControlScript.language == "en") {
			newLang = "ru";
		}
		if (gameControlScript.language == "ru") {
			newLang = "uk";
		}
		
		gameControlScript.language = newLang;
		gameControlScript.Save();
		
		// The language manager switches after saving, then every label is redrawn in the new
		// language.
		gameControlScript.languageManager.ChangeLanguage(gameControlScript.language);
		makeLocalisation();
	}
	
	
	/// <summary>
	/// Last step of the clear-data flow. It resets progress with initNewGame, stamps a new start
	/// time, saves, reapplies the stored language and labels, then returns from the second confirm
	/// panel to settings.
	/// </summary>
	public void wipeSaveData() {
		gameControlScript.initNewGame();
		gameControlScript.startedUnixTime = gameControlScript.getUnixTime();
		gameControlScript.Save();
			
		gameControlScript.languageManager.ChangeLanguage(gameControlScript.language);
		makeLocalisation();
		
		settingsMenuObject.SetActive(true);
		clearDataConfirmMenu2Object.SetActive(false);
	}


	/// <summary>
	/// Clear-data flow runs settings, first confirm, second confirm, then wipeSaveData; each close
	/// button goes back to settings.
	/// </summary>
	public void openClearDataMenu() {
		settingsMenuObject.SetActive(false);
		clearDataConfirmMenu1Object.SetActive(true);
	}
	
	public void closeClearDataMenu1() {
		settingsMenuObject.SetActive(true);
		clearDataConfirmMenu1Object.SetActive(false);
	}
	
	
	/// <summary>
	/// Confirming the first panel moves on to the second panel rather than back to settings.
	/// </summary>
	public void clearDataMenuConfirm1() {
		clearDataConfirmMenu2Object.SetActive(true);
		clearDataConfirmMenu1Object.SetActive(false);
	}
	
	
	public void closeClearDataMenu2() {
		settingsMenuObject.SetActive(true);
		clearDataConfirmMenu2Object.SetActive(false);
	}
	
	

	public void showAchievements() {
		gameControlScript.showAchievements();
	}
	
	
	public void showLeaderbords() {
		gameControlScript.showLeaderboards(string.Empty);
	}
}
