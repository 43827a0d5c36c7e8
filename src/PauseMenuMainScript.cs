/*
 * Runs the in-game pause menu and its restart and quit confirmation panels. Start localizes every
 * label and shows the saved music and sound states as On or Off. Opening the menu freezes time and
 * sets the main script's gameOnPause. Closing it, by button or Escape, restores targetTimeScale.
 * The toggles flip between volume 0 and 100 and save at once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseMenuMainScript : MonoBehaviour {
	private GameObject gameControl;
	private GameControl gameControlScript;
	private GameMainScript MainScript;
	
	public GameObject pauseMenuObject;
	public GameObject restartGameConfirmMenuObject;
	public GameObject quitGameConfirmMenuObject;
	
	
	public GameObject headerText;
	public GameObject musicButton;
	public GameObject soundsButton;
	public GameObject quitButton;
	
	public GameObject restartGameConfirmText;
	public GameObject quitGameConfirmText;
	
	
	// Use this for initialization
	void Start () {
		// Expects a GameControl object with a GameControl component in the scene.
		gameControl = GameObject.Find("GameControl");
		
		gameControlScript = gameControl.GetComponent<GameControl>();
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();//Scene controller script
		
		//Localize
		headerText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Header");
		
		
		musicButton.transform.Find("Label").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Music");
		// Any nonzero music volume is shown as On.
		if(gameControlScript.musicVolume == 0){
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}else{
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}
		
		
		soundsButton.transform.Find("Label").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Sounds");
		if(gameControlScript.soundVolume == 0){
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}else{
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}
		
		
		quitButton.GetComponentInChildren<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.Exit");
		restartGameConfirmText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.RestartLevelConfirmText");
		quitGameConfirmText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("PauseMenu.QuitLevelConfirmText");
		//End localize
	}
	
	void Update () {
		// Escape only closes the menu; opening it goes through openMenu.
		if (Input.GetKeyDown(KeyCode.Escape) && GameObject.Find("GameMainScript").GetComponent<GameMainScript>().gameOnPause){
			closeMenu();
		}
	}
	
	public void openMenu(){
		
		// Once the game has ended the menu never opens, so it cannot change the time scale after
		// the end of the game.
		if(GameObject.Find("GameMainScript").GetComponent<GameMainScript>().gameEnded) return;//Game is ended. Pause disable.
		
		//Stop camera shake
		GameObject.Find("Main Camera").GetComponent<CameraShake>().stopShake();
		
		pauseMenuObject.SetActive(true);//Enable UI
		GameObject.Find("GameMainScript").GetComponent<GameMainScript>().gameOnPause = true;
		// A time scale of 0 freezes physics and any Time.time-based logic while the menu is open.
		Time.timeScale = 0f;
	}
	
	public void closeMenu(){
		// Returns to the main script's target speed instead of 1.
		Time.timeScale = MainScript.targetTimeScale;
		MainScript.gameOnPause = false;
		pauseMenuObject.SetActive(false);//Disable UI
	}
	
	public void restartLevel(){
		// Reloads the current scene by build index, which resets the level.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
	}
	public void quitToMainMwnu(){//Quit to main menu
		// The loading screen is spawned and the return menu is saved before the scene change.
		Instantiate(MainScript.loadingScreenPrefab, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0));//Load fade
		gameControlScript.returnMenuName = "SelectLevelMenuSpring";
		gameControlScript.Save();
		SceneManager.LoadScene(0);//Change scene
		// A time scale of 0 from the pause would otherwise carry into the menu scene.
		Time.timeScale = 1;//Reset time speed
		
		restartGameConfirmMenuObject.SetActive(false);//Disable UI
		quitGameConfirmMenuObject.SetActive(false);
		pauseMenuObject.SetActive(false);
	}
	
	public void toggleMusic(){
		// Every toggle is saved immediately, so a value that was turned back on comes back as 100,
		// not the earlier level.
		if(gameControlScript.musicVolume == 0){
			gameControlScript.musicVolume = 100;
			gameControlScript.Save();
			
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}else{
			gameControlScript.musicVolume = 0;
			gameControlScript.Save();
			
			musicButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}
	}
	
	public void toggleSounds(){
		if(gameControlScript.soundVolume == 0){
			gameControlScript.soundVolume = 100;
			gameControlScript.Save();
			
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.On");
		}else{
			gameControlScript.soundVolume = 0;
			gameControlScript.Save();
			
			soundsButton.transform.Find("Val").GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Toggle.Off");
		}
	}
	
	/// <summary>
	/// The pause panel and this confirm panel are swapped, so only one of them is visible at a
	/// time.
	/// </summary>
	public void showReatartGameConfirm(){
		pauseMenuObject.SetActive(false);
		restartGameConfirmMenuObject.SetActive(true);
	}
	
	public void cancelRestartGame(){
		pauseMenuObject.SetActive(true);
		restartGameConfirmMenuObject.SetActive(false);
	}
	
	public void showQuitGameConfirm(){
		pauseMenuObject.SetActive(false);
		quitGameConfirmMenuObject.SetActive(true);
	}
	
	public void cancelQuitGame(){
		pauseMenuObject.SetActive(true);
		quitGameConfirmMenuObject.SetActive(false);
	}
}
