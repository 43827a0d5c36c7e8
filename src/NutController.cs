/*
 * Drives a nut that falls to a landing height, lands, and blocks monsters until its health runs
 * out and it explodes. While it falls, Update shrinks and fades the shadow according to how far is
 * left to fall. On landing, Update stops the body, shakes the camera, enables the box collider and
 * spawns a landing effect and a landing-damage object. When health reaches zero, Update spawns an
 * explosion scaled by nutExplodeSize, damages monsters in range and destroys the nut.
 * OnTriggerEnter2D pushes monsters to the nut's right edge and sets the nut as their obstacle.
 */
using UnityEngine;

public class NutController : MonoBehaviour {
	public Animator anim;
	/// <summary>
	/// Hashed once so that Update does not hash the parameter names every frame.
	/// </summary>
	private int nutLandHash = Animator.StringToHash("nut-on-earth");
	private int nutHealthHash = Animator.StringToHash("nut-heath");
	
	public float endPointY;
	public float totalDistance;
	
	public int health;
	public int maxHealth;
	
	public float nutExplodeSize;
	
	public GameObject shadow;
	public Vector3 shadowBaseScale;
	public float shadowMinOpacity;
	public float shadowMinScale = 0.2f;
	
	public float shadowMaxScale = 0.8f;
	public float shadowMaxOpacity = 1.0f;
	
	public CameraShake CameraShakeScript;
	
	public GameObject boom;
	public GameObject explode;
	public GameObject landingDamageController;
	public GameMainScript MainScript;         // Reference to the game main script
	
	
	// Use this for initialization
	void Start () {
		// Offsets every sprite in the hierarchy by the landing y, so a nut lower on screen draws
		// in front; for example, endPointY = -0.5 adds 5000.
		offsetLayers((int)(endPointY*-10000));
		
		anim = GetComponent<Animator>();
		CameraShakeScript = GameObject.Find("Main Camera").GetComponent<CameraShake>();
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();//Scene controller script
		
		// Takes the inspector's starting health as the maximum, which the health percentage is
		// measured against.
		maxHealth = health;
	}
	
	// Update is called once per frame
	void Update () {
		if(health > 0){
			// Example: with health 30 and maxHealth 120, the animator receives 25.
			float healthPercentage = (float)health/maxHealth;
			anim.SetFloat(nutHealthHash, healthPercentage*100);
			
			if(gameObject.GetComponent<Rigidbody2D>().velocity.y != 0){//Calc shadow poistion and size
				// Example: totalDistance 4 with 1 unit left to fall gives coef 0.75, so the scale
				// factor is 0.75*(0.8-0.2)+0.2 = 0.65 of shadowBaseScale.
				float shadowCoef = 1-(gameObject.transform.position.y - endPointY)/totalDistance;//Значение от 0 до 1, 1 - входная позиция 0 - позиция приземления с учетом surfaceShift;
				
				shadow.transform.localScale = shadowBaseScale*(shadowCoef * (shadowMaxScale-shadowMinScale) + shadowMinScale);
				shadow.GetComponent<SpriteRenderer>().color = new Color(255,255,255, shadowCoef * (shadowMaxOpacity-shadowMinOpacity) + shadowMinOpacity);//Change opacity only
			}
			
			if(gameObject.transform.position.y <= endPointY){//Landing
				// Landing zeroes the velocity, so this block runs once even though y stays at or
				// below endPointY.
				if(gameObject.GetComponent<Rigidbody2D>().velocity.y != 0){//Smth only one time after landing (Or it'll loop)
					
					gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0);//Stop falling
					gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;//Gravity off
					anim.SetTrigger(nutLandHash);//Play animation
				
					CameraShakeScript.shakeAmount = 0.18f;
					CameraShakeScript.decreaseFactor = 2f;
					CameraShakeScript.shakeDuration = 0.3f;
					
					// Monsters collide with the nut only after it lands.
					gameObject.GetComponent<BoxCollider2D>().enabled = true;//Collider on land
					
					//Spawn specs
					GameObject actualBoom = Instantiate(boom, gameObject.transform.position +  new Vector3(0, gameObject.transform.Find("nut-sprite-sheet_0").GetComponent<Renderer>().bounds.extents.y*0.1f, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
					actualBoom.transform.SetParent(MainScript.MainGameField.transform);
					// Spawns the landing-damage object slightly above the nut's base; the monster
					// ground collider reacts to it as NutDamage.
					GameObject landingDamageControllerInst = Instantiate(landingDamageController, gameObject.transform.position + new Vector3(0, gameObject.transform.Find("nut-sprite-sheet_0").GetComponent<Renderer>().bounds.extents.y*0.1f, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
					landingDamageControllerInst.transform.SetParent(MainScript.MainGameField.transform);
					MainScript.playSound(MainScript.nutLandSound, 0.4f, 0.5f);
					Destroy(shadow);
				}
			}
		}else{
			//Spawn specs
			GameObject actualExplode = Instantiate(explode, gameObject.transform.position, new Quaternion(0, 0, 0, 0)) as GameObject;
			actualExplode.transform.SetParent(MainScript.MainGameField.transform);
			// The explosion effect is scaled by the same factor that sets the damage range.
			actualExplode.transform.localScale *= nutExplodeSize;
			// Runs before Destroy, while the nut's position is still read from this object.
			damageEnemiesOnExplode();
			Destroy(gameObject);
			MainScript.playSound(MainScript.nutExplodeSound, 0.4f, 0.5f);
		}
	}
	
	
	/// <summary>
	/// Hits each MonsterController whose root is strictly closer than 1.8*nutExplodeSize; for
	/// example, a size of 1.5 gives a range of 2.7 units.
	/// </summary>
	public void damageEnemiesOnExplode(){//Damage enemies in thin range
		GameObject[] allMonsters = GameObject.FindGameObjectsWithTag("Monster");
		float nutDamageRange = 1.8f * nutExplodeSize;
		
		Vector3 nutPosition = gameObject.transform.position;
		
		foreach (GameObject monsterElement in allMonsters) {
			MonsterController monsterControlScript = monsterElement.GetComponent<MonsterController>();
			if(monsterControlScript != null){//Only monsters
				if((monsterElement.transform.position - nutPosition).magnitude < nutDamageRange){//In range only
					monsterControlScript.damageMonster(MainScript.nutDamageHP, 0, "nut", monsterControlScript.getMonsterDamagePointsPosition());
				}
			}
		}
	}
	
	/// <summary>
	/// A monster ground collider touching the nut moves its monster so that its left edge sits on
	/// the nut's right edge.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {//Collider with monsters for throw back
		if(other.tag == "MonsterGroundCollider"){
			
			
			// A boss collider makes the nut explode on the next Update instead of pushing the
			// boss.
			if(other.GetComponentInParent<BossSeason1Controller>() != null){//Selial boss may be pushed back by every force
				health = 0;//Explode nut
				return;
			}
			
			GameObject searchObject = other.transform.parent.gameObject;
			while(searchObject.GetComponent<MonsterController>() == null){//find Monster root
				searchObject = searchObject.transform.parent.gameObject;
			}
			
			float nutOffset = gameObject.GetComponent<Collider2D>().bounds.max.x;//Right corner of nut
			// This is the distance from the monster's pivot to its collider's left edge, so the
			// pivot is placed at the nut's right edge plus this gap.
			float distanceFromMonsterCenterToLeftItem = searchObject.transform.position.x - other.GetComponent<Collider2D>().bounds.min.x;
			
			MonsterController monsterControlScript = searchObject.GetComponent<MonsterController>();
			//Up with nut
			searchObject.GetComponent<Transform>().position = new Vector2(nutOffset + distanceFromMonsterCenterToLeftItem, searchObject.GetComponent<Transform>().position.y);//Pos
			// Tells the monster which object is blocking it.
			monsterControlScript.obstacle = gameObject;//Obstacle
		}
	}
	
	/// <summary>
	/// Adds the offset to every SpriteRenderer in this object's hierarchy, walking it through
	/// addOffsetToChild.
	/// </summary>
	public void offsetLayers(int aOffsetAmount) {
        addOffsetToChild(gameObject.transform, aOffsetAmount);
    }

    /* helper */
    private void addOffsetToChild(Transform aChild, int aOffset) {
        // Objects without a SpriteRenderer are skipped, but their children are still visited.
        SpriteRenderer spriteRenderer = aChild.gameObject.GetComponent<SpriteRenderer>();
        if (spriteRenderer) {
            spriteRenderer.sortingOrder += aOffset;
        }
        foreach (Transform child in aChild.transform) {
            addOffsetToChild(child, aOffset);
        }
    }
}
