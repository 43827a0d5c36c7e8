using UnityEngine;

public class FairProjectileController : MonoBehaviour {
	public bool triggeredMulti;
	public float timeoutToCorrelation;

	public void die () {
		Destroy(gameObject);
	}
}
