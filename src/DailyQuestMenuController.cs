/*
 * Drives the daily quest panel: it shows progress toward dailyCounterTo, a ring counting down the
 * rest of the day, a description scroll the player can toggle, and a chest that pays 300 coins
 * once the counter equals its target. Counter state lives in GameControl. After a claim this class
 * sets the counter one past the target, asks for a new quest, saves, and redraws the panel seven
 * seconds later. initTablet is where the in-progress, claimed or ready layout is chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;

public class DailyQuestMenuController : MonoBehaviour {
	GameControl gameControlScript;
	public GameObject timerImageBG;
	public GameObject timerImage;
	public GameObject text;

	public GameObject chestOuter;
	public GameObject chest;
	public GameObject overlayButton;

	public GameObject scrollCnt;
	public GameObject scrollLabelTop;
	public GameObject scrollLabel2;
	public GameObject scrollReward;
	public GameObject scrollDescription;

	public AudioClip scrollSound;
	public AudioClip openChestSound;
	bool scrollActive = false;

	// Use this for initialization
	void Start () {
		gameControlScript = GameObject.Find("GameControl").GetComponent<GameControl>();
		StartCoroutine(initTablet(0));
	}

	// Update is called once per frame
	void Update () {
		// The ring only moves while the counter differs from its target, so it stays frozen in the
		// ready state.
		if (gameControlScript.dailyCounter != gameControlScript.dailyCounterTo) {
			DateTime today = DateTime.Today;
			// Fill is the fraction of the day left: at 18:00, 64800 of 86400 seconds have passed,
			// giving 1 - 0.75 = 0.25.
			timerImage.GetComponent<Image> ().fillAmount = 1 - ((float)(DateTime.Now - today).TotalSeconds / 86400);
		}
	}
	public void buttonClick(){
		// The scroll opens only while the quest is unfinished, but an open scroll can always be
		// closed.
		if (gameControlScript.dailyCounter < gameControlScript.dailyCounterTo || scrollActive) {
			if (scrollActive) {
				scrollActive = false;
				overlayButton.SetActive (false);
			} else {
				scrollActive = true;
				overlayButton.SetActive (true);
			}
			scrollCnt.GetComponent<Animator> ().SetBool (Animator.StringToHash ("active"), scrollActive);
			GameObject.Find ("GameControl").GetComponent<AudioSource> ().PlayOneShot (scrollSound, (UnityEngine.Random.Range (1.8f, 2f)) * (GameObject.Find ("GameControl").GetComponent<GameControl> ().soundVolume / 100));
		} else if (gameControlScript.dailyCounter <= gameControlScript.dailyCounterTo) {
			GameObject.Find ("GameControl").GetComponent<AudioSource> ().PlayOneShot (openChestSound, (UnityEngine.Random.Range (3.5f, 3.5f)) * (GameObject.Find ("GameControl").GetComponent<GameControl> ().soundVolume / 100));
			chest.GetComponent<Animator> ().SetTrigger (Animator.StringToHash ("open"));
			gameControlScript.dontUpdateCoinsUntil = Time.time + 2.8f;
			gameControlScript.addCoins (300);
			// Putting the counter past the target marks the reward as claimed; initTablet then
			// shows the tomorrow text and buttonClick ignores further taps.
			gameControlScript.dailyCounter = gameControlScript.dailyCounterTo + 1;
			gameControlScript.createNewDailyQuest ();
			gameControlScript.Save ();
			StartCoroutine (initTablet (7f));
		} else if (gameControlScript.dailyCounter > gameControlScript.dailyCounterTo){
			return;
		}
	}

	IEnumerator giveOnirsWithDelay(float timeout, int onirsToGive){
		yield return new WaitForSeconds(timeout);
		gameControlScript.addCoins(onirsToGive);
	}

	IEnumerator initTablet(float timeout){
		yield return new WaitForSeconds(timeout);
		// Size and position are reset to the default first, so the ready branch below enlarges the
		// chest from a known state.
		chestOuter.GetComponent<RectTransform> ().localScale = new Vector3(1.8f,1.8f,1.8f);
		chestOuter.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-259.7501f, 18.99997f);
		timerImageBG.SetActive(true);
		timerImage.SetActive(true);
		scrollLabelTop.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Daily.TopLabel");
		scrollLabel2.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Daily.Label2");
		scrollReward.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Daily.Reward");
		scrollDescription.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("Daily.Events.Desc" + gameControlScript.dailyEventType);


		if (gameControlScript.dailyCounter < gameControlScript.dailyCounterTo) {
			chest.GetComponent<Animator>().SetTrigger(Animator.StringToHash("init"));
			text.GetComponent<Text>().text = gameControlScript.dailyCounter + "/" + gameControlScript.dailyCounterTo;
			if (gameControlScript.dailyEventType == 12) {
				// Event type 12 shows floored thousands, so 2500/10000 becomes 2k/10k.
				text.GetComponent<Text> ().text = (Mathf.FloorToInt (gameControlScript.dailyCounter / 1000f)).ToString () + "k/" + (Mathf.FloorToInt (gameControlScript.dailyCounterTo / 1000f)).ToString () + "k";
			}
		} else if (gameControlScript.dailyCounter > gameControlScript.dailyCounterTo) {
			chest.GetComponent<Animator>().SetTrigger(Animator.StringToHash("init"));
			text.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Daily.Tomorrow");
		} else{
			text.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Daily.Complete");
			chestOuter.GetComponent<RectTransform> ().localScale = new Vector3(2.34f,2.34f,2.34f);
			chestOuter.GetComponent<RectTransform> ().anchoredPosition = new Vector2(-259.7501f, 23.99997f);
			timerImageBG.SetActive(false);
			timerImage.SetActive(false);
			chest.GetComponent<Animator>().SetTrigger(Animator.StringToHash("ready"));
		}
	}
}
