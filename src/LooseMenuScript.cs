/*
 * Drives the level-lost menu. On start it localises its texts, records stats, saves, credits the
 * collected onirs through GameControl, and fades the music out before a lost sound plays. Once
 * startCounters is called, Update animates the onirs counter toward the onirs value with a
 * rate-limited tick sound. Its buttons return to the level menu, restart the scene or play sounds
 * through GameMainScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LooseMenuScript : MonoBehaviour {
	private GameObject gameControl;
	private GameControl gameControlScript;
	private GameMainScript MainScript;

	private bool allowCountersCount = false;
	/// <summary>
	/// Starts at -1 so the counter animates even when onirs is 0.
	/// </summary>
	private int visualOnirs = -1;
	
	public GameObject headerText;
	public int onirs;
	public GameObject onirsText;
	public GameObject onirsAboutText;
	public GameObject nightmareText1;
	public GameObject nightmareText2;
	
	private float lastOnirParticleSound;
	public AudioClip counterSound;
	public AudioClip levelLostSound;

	// Use this for initialization
	void Start () {
		gameControl = GameObject.Find("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl>();
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		
		onirsText.GetComponent<Text>().text = string.Empty;
		headerText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("LooseMenu.Title");
		onirsAboutText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("VictoryMenu.OnirsCollected");
		nightmareText1.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("LooseMenu.NightmaresText1");
		nightmareText2.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("LooseMenu.NightmaresText2");
		
		MainScript.userAddStats();
		gameControlScript.Save();
		
		gameControlScript.addCoins(onirs);
		StartCoroutine(fadeoutMusic());
	}
	
	
	void Update () {
		if (allowCountersCount && visualOnirs != onirs) {
			// Steps 3% of the remaining gap per frame, rounded up so each step is at least 1 and
			// never overshoots; from -1 to 100 the first step is ceil(3.03) = 4.
			int delta = Mathf.CeilToInt(Mathf.Abs(visualOnirs - onirs) * 0.03f);
			
			if (visualOnirs > onirs) {
				visualOnirs -= delta;
			} else {
				visualOnirs += delta;
			}
			
			onirsText.GetComponent<Text>().text = System.Convert.ToString(visualOnirs);
			// The tick sound plays at most once per 0.1 seconds, however fast the count runs.
			if (lastOnirParticleSound + 0.1f < Time.time) {
				MainScript.playSound(counterSound, 0.5f, 0.6f);
				lastOnirParticleSound = Time.time;
			}
		}
	}
	
	
	/// <summary>
	/// Lowers the music from 90% to 10% of its starting volume in nine half-second steps, 4.5
	/// seconds in all, then stops it and plays the lost sound.
	/// </summary>
	IEnumerator fadeoutMusic() {
		var baseVolume = gameControl.GetComponent<AudioSource>().volume;
		var i = 9;
		while (i>0) {
			gameControl.GetComponent<AudioSource>().volume = baseVolume * i * 0.1f;
			yield return new WaitForSeconds(0.5f);
			i--;
		}
		if (gameControl.GetComponent<AudioSource>().isPlaying) {
			gameControl.GetComponent<AudioSource>().Stop();
		}
		
		MainScript.playSound(levelLostSound, 0.6f, 0.7f);
	}
	
	
	public void cameraShakeOnTabletFall() {
		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeAmount = 0.4f;
		GameObject.Find("Main Camera").GetComponent<CameraShake>().decreaseFactor = 2f;
		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeDuration = 0.7f;
	}
	
	
	public void startCounters() {
		allowCountersCount = true;
	}
	
	
	public void returnToMenu() {
		// The loading screen is spawned and the menu to reopen is saved before scene 0 loads.
		Instantiate(MainScript.loadingScreenPrefab, new Vector3(0,0,0), new Quaternion(0,0,0,0));
		gameControlScript.returnMenuName = "SelectLevelMenuSpring";
		gameControlScript.Save();
		
		SceneManager.LoadScene(0);
	}



	public void playSound(AudioClip sound) {
		MainScript.playSound(sound, 0.1f, 0.15f);
	}

	
	public void playSoundLoud(AudioClip sound) {
		MainScript.playSound(sound, 0.3f, 0.4f);
	}


	/// <summary>
	/// Reloads the active scene by its build index.
	/// </summary>
	public void restartLevel() {
		Scene scene = SceneManager.GetActiveScene();
		SceneManager.LoadScene(scene.buildIndex);
	}
}
