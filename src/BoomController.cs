using UnityEngine;

public class BoomController : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Removes the whole GameObject, not just this component.
	/// </summary>
	private void die()
	{
		Destroy(this.gameObject);
	}
}
