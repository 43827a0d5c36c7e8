using UnityEngine;

/// <summary>
/// Also assigns the camera while editing, not only in play mode.
/// </summary>
[ExecuteInEditMode]
public class SetCanvasMainCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Canvas>().worldCamera = Camera.main;
	}

}
