using UnityEngine;

public class ButtonResizer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void buttonPressed()
	{
		// Absolute scale, not relative, so repeated presses stay at 95% instead of shrinking
		// further.
		gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
		Debug.Log("Test Press");
	}

	public void buttonUnpressed()
	{
		// Restores to exactly 1, so any scale other than 1 set elsewhere is lost on release.
		gameObject.transform.localScale = new Vector3(1, 1, 1);
		Debug.Log("Test Unpress");
	}
}
