using UnityEngine;

/// <summary>
/// Widens the orthographic view on screens narrower than 16:9 so extra space appears above and
/// below instead of at the sides.
/// </summary>
public class CameraScaleControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		float ratio = 1.7777778f; //16:9 Aspect - Standard Size I build to

		float width = Screen.width;  //Device's current width
		float height = Screen.height; //Device's current height
		float deviceRatio = width / height; //The aspect

		//Get the camera and its starting Size (this is based on my build target)
		float cameraSize = gameObject.GetComponent<Camera> ().orthographicSize;  

		//If the deviceRatio is different than my build target's resolution
		if(ratio != deviceRatio){
			//eg - deviceRatio of my Tablet (1024x768) = 1.333f
			//then get the difference EG: 1.777f / 1.333f = 1.333f which is then used to scale the background
			float difference = ratio / deviceRatio;

			//Now scale the camera based on the difference (1.333f) - eg Instead of having black bars on the sides you'll get more visable background on the top and bottom
			gameObject.GetComponent<Camera>().orthographicSize = cameraSize * difference;

			// Raises the camera by the added half-height, so the bottom edge stays where it was at
			// 16:9 and all the extra view appears above.
			gameObject.GetComponent<Transform>().position = new Vector3 (0f, cameraSize*(difference - 1), -100);

			// CameraShake stored its rest position in OnEnable, before this move, so it has to be
			// updated or a shake would snap back to the old position.
			if (gameObject.GetComponent<CameraShake>() != null)
				gameObject.GetComponent<CameraShake>().originalPos = gameObject.GetComponent<Transform>().position;
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
