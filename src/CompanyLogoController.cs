/*
 * Each call to checkHideLogaAvailibility removes the logo if GameControl.canHideLogo is set or
 * more than three seconds have passed since Start; destroying it starts the menu music when a
 * TopMenuController object exists.
 */
using UnityEngine;

public class CompanyLogoController : MonoBehaviour {

	float startedTime;
	void Start () {
		startedTime = Time.time;
	}

	void OnDestroy(){
		if(GameObject.Find("TopMenuController") != null){
			GameObject.Find("TopMenuController").GetComponent<TopMenuController>().startMenuMusic();
		}
	}

	public void checkHideLogaAvailibility(){
		if(GameControl.canHideLogo) {
			Destroy(this.gameObject);
		}

		if (Time.time - startedTime > 3) {
			Debug.Log ("Closing company logo by timeout.");
			Destroy (this.gameObject);
		}
	}
}
