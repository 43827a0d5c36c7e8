/*
 * Launches the floating number on spawn with a random upward velocity, usually drifting right,
 * through its Rigidbody2D.
 */
using UnityEngine;

public class DamageNumbersController : MonoBehaviour {
	public  GameObject txt;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (-0.5f, 2.6f), Random.Range (4f, 6f));
	}
}
