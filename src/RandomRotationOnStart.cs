using UnityEngine;

// this files generate a random rotation on start to our game objects

public class RandomRotationOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Spins around the Z axis only, so a 2D sprite stays in its plane.
		gameObject.transform.localRotation = Quaternion.AngleAxis (Random.Range (0f, 360f), Vector3.forward);	
	}
	
	// Update is called once per frame
	void Update () {
	}

}
