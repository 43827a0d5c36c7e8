/*
 * Plays GameControl's click clip on every click of this object's Button, at a random 0.8 to 1.2
 * factor of soundVolume read as a percent.
 */
using UnityEngine;
using UnityEngine.UI;
using Bitsplash.GoogleAnalytics;

public class ButtonClickSound : MonoBehaviour {

	private GameObject gameControl;
	private GameControl gameControlScript;

	void Start()
	{
		
		gameControl = GameObject.Find("GameControl");
		gameControlScript = gameControl.GetComponent<GameControl>();
		
		this.GetComponent<Button>().onClick.AddListener(() => {
			
			makeClickSound();
			
		});

	}
	
	public void makeClickSound()
	{
	
		// Volume is read at click time; soundVolume 50 gives 0.4 to 0.6.
		gameControl.GetComponent<AudioSource>().PlayOneShot(gameControlScript.clickAudioClip, Random.Range(0.8f, 1.2f) * (gameControlScript.soundVolume / 100f));

	}


}
