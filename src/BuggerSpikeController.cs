/*
 * Instantiates spikePrefab at this object's position every spikesInterval seconds, starting one
 * interval after Start, and plays spikeSound with each spike.
 */
using UnityEngine;
using SmartLocalization;
using GooglePlayGames;


public class BuggerSpikeController : MonoBehaviour {

	public GameObject spikePrefab;
	public float spikesInterval;
	private float nextSpikeTime;
	public AudioClip spikeSound;

	GameMainScript MainScript;

	// Use this for initialization
	void Start () {
		
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		nextSpikeTime = Time.time + spikesInterval;

	}
	
	// Update is called once per frame
	void Update () {
		
		if (nextSpikeTime <= Time.time)
		{

			nextSpikeTime = Time.time + spikesInterval;
			// No parent is given, so spikes stay in the scene after this object is destroyed.
			Instantiate(spikePrefab, this.gameObject.transform.position, new Quaternion());

			MainScript.playSound(spikeSound, 0.6f, 0.7f);

		}


	}
}
