/*
 * Fills a single-line dialog tablet from its text and icon fields on Start, hides the icon child
 * when no sprite is set, and hands closing over to GameMainScript.
 */
using UnityEngine;

using UnityEngine.UI;

public class DialogTabletController : MonoBehaviour {
	public string text;
	public Sprite icon;

	// Use this for initialization
	void Start () {
		gameObject.transform.Find ("Backplate/Text").gameObject.GetComponent<Text> ().text = text;
		if (icon != null) {
			gameObject.transform.Find ("Backplate/Icon").gameObject.GetComponent<Image> ().sprite = icon;
		} else {
			gameObject.transform.Find ("Backplate/Icon").gameObject.SetActive (false);
		}
	}

	public void closeDialog(){
		GameObject.Find ("GameMainScript").GetComponent<GameMainScript> ().closeDialogTablet ();
	}
	
}
