using UnityEngine;

/// <summary>
/// A short-lived damage area spawned where a nut lands. It is removed after 0.5 s or after its
/// first monster hit.
/// </summary>
public class NutLandingDamageColliderController : MonoBehaviour {
	public bool destroyOnNextUpdate;
	
	// Use this for initialization
	void Start () {
		Destroy(this.gameObject, .5f);
	}
	
	// Update is called once per frame
	void Update () {
		if(destroyOnNextUpdate)
			Destroy(this.gameObject);
	}
}
