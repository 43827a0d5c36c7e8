/*
 * Spawns daily-chest reward effects: onir copies at a source point cached in Start, and stars
 * offset from this object that are destroyed after 1.2 seconds.
 */
using UnityEngine;

public class ChestInDailyQuestMenuController : MonoBehaviour {
	Vector3 fromPosition;
	public GameObject onirPrefab;
	public GameObject starsPrefab;
	// Use this for initialization
	void Start () {
		fromPosition = GameObject.Find ("OnirsFromChestSource").transform.position;
	}
		
	/// <summary>
	/// Zero or negative amounts spawn nothing.
	/// </summary>
	public void createOnirs(int amount){
		for(int i = 0; i < amount; i++){
			Instantiate(onirPrefab, fromPosition, new Quaternion ());
		}
	}

	public void createStars(){
		GameObject newStars = Instantiate (starsPrefab, transform.position + new Vector3 (0.08f, -0.1f, 0), new Quaternion ()) as GameObject;
		Destroy (newStars, 1.2f);
	}
}
