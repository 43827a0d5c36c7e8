/*
 * Moves a spinning collectible toward the OnirsTarget object and removes it when it passes that
 * point. Start gives it a random direction, a speed near bornSpeed and a random spin. Once
 * timeToTargetCorrection has elapsed, Update steers it toward the target each frame, caps its
 * speed and shrinks it as it closes in. Arrival plays a sound and flashes the tree.
 */
using UnityEngine;

public class OnirInGameController : MonoBehaviour {
	GameObject target = null;//Must be found in start
	GameObject tree;
	public float timeToTargetCorrection;
	private float bornTime;
	
	public float baseSize;
	
	public float accelleration;
	public float maxSpeed;
	public float bornSpeed;
	
	public AudioClip onirTouchTreeSound;
	
	// Use this for initialization
	void Start () {
		target = GameObject.Find("OnirsTarget");
		tree = GameObject.Find("TreeCnt");
		bornTime = Time.time;
		
		//Randomize on start velocity
		GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * bornSpeed * Random.Range(0.7f, 1.1f);
		
		//Randomize frame speed
		this.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-1000.0f, 1000.0f);
		
		this.transform.localScale = new Vector3(baseSize, baseSize, baseSize);
	}
	
	// Update is called once per frame
	void Update () {
		// Until the delay ends, the random launch velocity moves it freely.
		if(bornTime + timeToTargetCorrection <= Time.time){
			Vector2 deltaV = target.transform.position - transform.position;
			// Only the x gap counts, and the object is expected to approach from the right; it
			// counts as arrived once it crosses the target's x.
			float distance = transform.position.x - target.transform.position.x;
			
			if(distance < 0){//Touch tree
				destroyOnir();
			}else {
				// Within 0.5 units it shrinks linearly: a gap of 0.25 gives half of baseSize.
				if(distance < 0.5f){//Scale
					float currentSize = baseSize * distance * 2;
					transform.localScale = new Vector3(currentSize, currentSize, currentSize);
				}
				//Correct velocity
				deltaV.Normalize();
				GetComponent<Rigidbody2D>().AddForce(deltaV * accelleration);
				
				//Limit maximum speed
				if(GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed){
					// Keeps the direction and cuts the speed down to maxSpeed.
					GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxSpeed;
				}
			}
		}
	}
	
	public void destroyOnir(){
		// Volume is random between 0.8 and 0.9 of the saved sound volume.
		tree.GetComponent<Animator>().SetTrigger(Animator.StringToHash("flash"));
		GameObject.Find("GameControl").GetComponent<AudioSource>().PlayOneShot(onirTouchTreeSound, Random.Range(0.8f, 0.9f) * (GameObject.Find("GameControl").GetComponent<GameControl>().soundVolume/100f));
		Destroy(this.gameObject);
	}
}
