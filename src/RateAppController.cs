/*
 * Fills a rate-the-app popup with localized text when it starts, then forwards each button press
 * to the TopMenuController found in the scene. That controller carries out the actual rating,
 * closing and opt-out.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateAppController : MonoBehaviour {

	public GameObject gameControl;
	private GameControl gameControlScript;

	private TopMenuController topMenuControllerScript;

	public GameObject header;
	public GameObject text;
	public GameObject butRate;
	public GameObject butLater;
	public GameObject butNever;

	// Use this for initialization
	void Start () {
		gameControl = GameObject.Find ("GameControl");
		// GameControl is looked up by object name at start, so an object called "GameControl" with
		// a GameControl component must already exist in the scene.
		gameControlScript = gameControl.GetComponent<GameControl> ();

		topMenuControllerScript = GameObject.Find ("TopMenuController").GetComponent<TopMenuController> ();

		header.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("RateAppPopup.Header");
		text.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("RateAppPopup.Text");
		butRate.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("RateAppPopup.butRate");
		butLater.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("RateAppPopup.butLater");
		butNever.GetComponent<Text> ().text = gameControlScript.languageManager.GetTextValue ("RateAppPopup.butNever");
	}


	public void rate() {
		topMenuControllerScript.rateAppAction ();
	}

	public void later() {
		topMenuControllerScript.closeRateAppPopup ();
	}

	public void never() {
		topMenuControllerScript.neverAskToRateApp ();
	}
}
