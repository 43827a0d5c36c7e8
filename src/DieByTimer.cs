/*
 * Optionally destroys its object after lifeTime seconds and disables its CircleCollider2D after a
 * separate delay; a zero value turns that timer off, and dieNow removes the object at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DieByTimer : MonoBehaviour {
	public float lifeTime;
	public float removeCirceleCollider2DafterTime;
	// Use this for initialization
	void Start () {
		if (lifeTime != 0) {
			Destroy (gameObject, lifeTime);
		}
		if (removeCirceleCollider2DafterTime != 0) {
			StartCoroutine (removeCirceleCollider2DafterTimeFunct ());
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void dieNow(){
		Destroy (this.gameObject);
	}

	IEnumerator removeCirceleCollider2DafterTimeFunct(){
		yield return new WaitForSeconds (removeCirceleCollider2DafterTime);
		gameObject.GetComponent<CircleCollider2D> ().enabled = false;
	}
}
