/*
 * Runs a multi-line dialog that pauses the game. Each DialogLineData gives a phrase code, an
 * optional speaker sprite with a side, and optional voice clips. Start shows line zero, nextLine
 * advances through the fade in changeTextLine, and closeDialog unpauses and restores the target
 * time scale. Timing uses real time, and WaitForRealSeconds gives coroutines a delay that ignores
 * Time.timeScale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogTabletV2Controller : MonoBehaviour {
	GameControl gameControlScript;
	GameMainScript MainScript;
	bool destroyed = false;

	public DialogLineData[] lines;

	public GameObject skipText;

	float startedTime;

	int currentDialogLine = 0;

	// Use this for initialization
	void Start () {
		gameControlScript = GameObject.Find ("GameControl").GetComponent<GameControl>();
		MainScript = GameObject.Find ("GameMainScript").GetComponent<GameMainScript>();

		skipText.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue("Dialogs.Skip");

		startedTime = Time.realtimeSinceStartup;
		setDialogLine (0);
		currentDialogLine = 0;
	}

	public void setDialogLine(int num){
		MainScript.gameOnPause = true;
		GameObject dialogIcon = gameObject.transform.Find ("Backplate/Icon").gameObject;
		gameObject.transform.Find ("Backplate/Text").gameObject.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue("Dialogs." + lines[num].phraseCode);
		if (lines [num].dialogSprite != null) {
			dialogIcon.SetActive (true);
			dialogIcon.GetComponent<Image> ().sprite = lines [num].dialogSprite;
		} else {
			dialogIcon.SetActive (false);
		}

		// Any value other than "left" puts the icon on the right; "left" also mirrors it
		// horizontally.
		if (lines [num].dialogSpritePosition == "left") {
			dialogIcon.GetComponent<RectTransform>().localScale = new Vector3(-1,1,1);
			dialogIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(-500,119.5f);
		} else {
			dialogIcon.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			dialogIcon.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (500, 119.5f);
		}

		if (lines [num].audio.Length > 0) {
			// Integer Random.Range excludes its upper bound, so the chosen index is always inside
			// the clip array.
			MainScript.playSound (lines[num].audio [UnityEngine.Random.Range (0, lines [num].audio.Length)], 0.45f, 0.45f);
		}
	}

	IEnumerator changeTextLine(){
		gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("disappear"));
		yield return new WaitForRealSeconds(0.1f);
		setDialogLine (currentDialogLine);
		gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("appear"));
	}


	public void nextLine(){
		// Taps in the first 1.5 real seconds are ignored, so the opening line cannot be skipped
		// straight away.
		if (Time.realtimeSinceStartup - startedTime < 1.5f) {
			return;
		}
		currentDialogLine += 1;
		if (currentDialogLine >= lines.Length) {
			closeDialog ();
		} else {
			StartCoroutine (changeTextLine ());
		}
	}
	public void closeDialog(){
		// The flag turns repeated closes into no-ops, so the pause and time scale are restored
		// only once.
		if (destroyed) {
			return;
		}
		destroyed = true;
		gameObject.GetComponent<Animator>().SetTrigger(Animator.StringToHash("disappear"));
		Destroy (gameObject, 0.1f);
		MainScript.gameOnPause = false;
		Time.timeScale = MainScript.targetTimeScale;
	}

	public void skipDialogOnThisLevel(){
		MainScript.disabledDialogTablets = true;
		closeDialog ();
	}
}

public sealed class WaitForRealSeconds : CustomYieldInstruction
{
	private readonly float _endTime;

	public WaitForRealSeconds(float seconds)
	{
		this._endTime = Time.realtimeSinceStartup + seconds;
	}

	public override bool keepWaiting
	{
		get { return this._endTime > Time.realtimeSinceStartup; }
	}
}
