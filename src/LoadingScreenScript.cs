/*
 * Fills the loading screen with the localised loading label and a random hint taken from
 * GameControl's language manager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreenScript : MonoBehaviour {
	private GameObject gameControl;
	private GameControl gameControlScript;
	
	public int hintsAll;
	public GameObject hintText;
	public GameObject loadingText;

	// Use this for initialization
	void Start () {
		gameControl = GameObject.Find("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl>();
		
		// The int Random.Range excludes its max, so keys run from Hint1 to Hint(hintsAll-1).
		var randomHint = System.Convert.ToString(UnityEngine.Random.Range(1, hintsAll));
		
		loadingText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Loading");
		hintText.GetComponent<Text>().text = gameControlScript.languageManager.GetTextValue("Hint" + randomHint);
	}
}
