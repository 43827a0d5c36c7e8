using UnityEngine;

/// <summary>
/// An orb from a quest chest: it scatters, then steers toward the tree target and is destroyed once
/// it passes it.
/// </summary>
public class OnirFromQuestChestController : MonoBehaviour {
	GameObject target = null;//Must be found in start
	public float timeToTargetCorrection;
	private float bornTime;
	
	public float baseSize;
	
	public float accelleration;
	public float maxSpeed;
	public float bornSpeed;
	
	public AudioClip onirTouchTreeSound;
	
	// Use this for initialization
	void Start () {
		bornTime = Time.time;
		target = GameObject.Find("OnirsFromChestTarget");//Tree transform
		
		//Randomize on start velocity with normalaze and size
		GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(0.2f, 1.0f), Random.Range(-1f, 0.6f));
		GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * bornSpeed * Random.Range(0.7f, 1.1f);
		
		//Randomize frame speed
		this.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-1000.0f, 1000.0f);
		//Randomize body size
		baseSize *= Random.Range(0.6f, 1.2f);
		this.transform.localScale = new Vector3(baseSize, baseSize, baseSize);
	}
	
	// Update is called once per frame
	void Update () {
		// Free flight until timeToTargetCorrection has passed, then steering begins.
		if(bornTime + timeToTargetCorrection <= Time.time){
			Vector2 deltaV = target.transform.position - transform.position;
			float distance = target.transform.position.x - transform.position.x;
			
			// Only x is checked, so the orb is taken once it is right of the target.
			if(distance < 0){//Touch target
				destroyOnir();
			}else {
				if(distance < 0.5f){//Scale
					// Shrinks linearly over the last 0.5 units: at 0.25 away the scale is half of
					// baseSize.
					float currentSize = baseSize * distance * 2;
					transform.localScale = new Vector3(currentSize, currentSize, currentSize);
				}
				
				//Correct velocity
				deltaV.Normalize();
				GetComponent<Rigidbody2D>().AddForce(deltaV * accelleration);
				
				//Limit maximum speed
				if(GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed){
					GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxSpeed;
				}
			}
		}
	}
	
	public void destroyOnir(){
		// Volume scales with soundVolume 0..100, so sound set to 0 mutes it.
		GameObject.Find("GameControl").GetComponent<AudioSource>().PlayOneShot(onirTouchTreeSound, Random.Range(0.8f, 0.9f) * (GameObject.Find("GameControl").GetComponent<GameControl>().soundVolume/100f));
		Destroy(this.gameObject);
	}
}
