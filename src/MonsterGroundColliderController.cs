/*
 * Adds burning-coal behavior to a monster's ground collider, plus damage from a landing nut. While
 * the collider stays on an object tagged Coals, OnTriggerStay2D creates one fire particle effect
 * sized to the collider and keeps pushing back a half-second shut-off deadline. Update moves the
 * fire along with arsenFireGizmo and deals periodic coal damage through the MonsterController it
 * found at Start. Once the deadline passes without a refresh, Update stops the fire and lets it
 * fade.
 */
using UnityEngine;

public class MonsterGroundColliderController : MonoBehaviour {
	public MonsterController MonsterScript;
	public GameMainScript MainScript;
	
	private GameObject fireObject;
	public GameObject arsenFireGizmo;
	/// <summary>
	/// Time.time at which the fire goes out, or 0 when no deadline is set; each OnTriggerStay2D on
	/// coals moves it forward.
	/// </summary>
	private float switchFiresOff = 0;
	private float nextArsenDamageAllow = 0;
	private bool onCoals = false;
	
	// Use this for initialization
	void Start () {
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();//Scene controller script
		onCoals = false;
		switchFiresOff = 0;
		
		// Climbs the parent chain until it reaches an object tagged Monster, so this collider must
		// sit somewhere below such an object.
		GameObject searchObject = this.transform.parent.gameObject;
		while(searchObject.tag != "Monster"){//find Monster root
			searchObject = searchObject.transform.parent.gameObject;
		}
		
		MonsterScript = searchObject.GetComponent<MonsterController>();
	}
	
	// Update is called once per frame
	void Update () {
		// Stopping the emitter and destroying the object 1.5 s later lets the particles already
		// emitted fade out instead of vanishing.
		if(onCoals && switchFiresOff > 0 && switchFiresOff <= Time.time){//Fires off
			onCoals = false;
			switchFiresOff = 0;
			fireObject.GetComponent<ParticleSystem>().Stop();
			Destroy(fireObject, 1.5f);
			fireObject = null;
		}//Fires off end
		
		// Only x follows the gizmo, with the same 0.2 offset used at spawn; y stays where the fire
		// was created.
		if(fireObject != null)
			fireObject.transform.position = new Vector3(arsenFireGizmo.transform.position.x - 0.2f, fireObject.transform.position.y, 0);//Fire movement
		
		// Damage is applied at most once per fireBallArsenDamagePeriod, so the rate does not
		// depend on frame rate. The monster counts toward monstersArsened only on its first burn.
		if(onCoals && Time.time > nextArsenDamageAllow){//Damage logic
			nextArsenDamageAllow = Time.time + MainScript.fireBallArsenDamagePeriod;
			if(!MonsterScript.thisMonsterWasArsened){
				MonsterScript.thisMonsterWasArsened = true;
				MainScript.monstersArsened++;
			}
			// While armor is above zero the damage goes in the second argument, otherwise in the
			// first.
			if(MonsterScript.armor > 0)
				MonsterScript.damageMonster(0, MainScript.fireBallArsenDamage, "coals", MonsterScript.getMonsterDamagePointsPosition());
			else
				MonsterScript.damageMonster(MainScript.fireBallArsenDamage, 0, "coals", MonsterScript.getMonsterDamagePointsPosition());
		}
	}
	
	/// <summary>
	/// Lets a fire that is still burning fade out when the monster is removed.
	/// </summary>
	void OnDestroy(){
		if(fireObject != null){
			fireObject.GetComponent<ParticleSystem>().Stop();
			Destroy(fireObject, 1.5f);
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) {
		// Ignores the monster's own colliders.
		if(other.tag == "Monster" || other.tag == "MonsterGroundCollider")
			return;
		if(other.tag == "NutDamage"){//Get damage from falling nut
			MonsterScript.damageMonster(0, MainScript.nutLandDamageArmor, "nut", MonsterScript.getMonsterDamagePointsPosition());
			other.GetComponent<NutLandingDamageColliderController>().destroyOnNextUpdate = true;
		}
	}
	void OnTriggerStay2D (Collider2D other) {
		if(other.tag == "Monster" || other.tag == "MonsterGroundCollider")
			return;
		if(other.tag == "Coals"){//On arsen
			if(!onCoals){//New fire
				onCoals = true;
				if(fireObject == null){
					// A new fire is spawned only if none is left from an earlier burn.
					Vector3 fireInitPos = new Vector3(arsenFireGizmo.transform.position.x - 0.2f, arsenFireGizmo.transform.position.y, 0);
					fireObject = Instantiate(MainScript.arsenFiresPrefab, fireInitPos, new Quaternion()) as GameObject;
					
					Bounds colliderBounds = gameObject.GetComponent<Collider2D>().bounds;
					
					float boundingRadius = colliderBounds.extents.x;
					
					var fireShape = fireObject.GetComponent<ParticleSystem>().shape;
					fireShape.radius = boundingRadius;
					// Lower y gives a higher sorting order: y = 0.3 gives -3000 and y = -0.2 gives
					// 2000, so fires nearer the bottom of the screen draw in front.
					fireObject.GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = (int)(fireObject.GetComponent<Transform>().position.y*-10000);
					
					var fireEmission = fireObject.GetComponent<ParticleSystem>().emission;
					var emissionRate = fireEmission.rate;
					
					// Emission scales with the collider's half-width: a radius of 0.75 gives
					// 0.75/0.5*20 = 30 for both min and max.
					emissionRate.constantMin = emissionRate.constantMax = Mathf.RoundToInt(fireShape.radius/0.5f * 20);
					fireEmission.rate = emissionRate;
				}
			}
			// If no Coals contact refreshes this for 0.5 s, Update turns the fire off.
			switchFiresOff = Time.time + 0.5f;//Timeout until fire stops
		}
	}	
}
