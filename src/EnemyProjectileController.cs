/*
 * Handles an enemy projectile's effects when its trigger touches something. On a hit it lowers a
 * nut's health, reports damage to the tree, or weakens or kills a hero force ball. Each of these
 * hits calls destroyPeojectile, which spawns an optional burst effect with sound and removes the
 * projectile. Start fills in defaults, plays the creation sound and picks which tree tag counts as
 * a hit.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

public class EnemyProjectileController : MonoBehaviour {

	public int damageHP;
	public bool destroyable;
	public bool dontDestroyHeroProjectile;
	public bool collideWithNutGroundCollider;
	public bool workWithTreeMeshCollider;
	public AudioClip createSound;
	public float createSoundVolume;
	public GameMainScript MainScript;
	public GameObject bloop;
	public float bloopSize;
	public AudioClip bloopSound;
	public float bloopSoundVolume;
	private string treeColliderTag;

	// Use this for initialization
	void Start () {
		MainScript  = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		// A volume or size left at zero in the inspector is treated as unset and becomes 1.
		if(createSoundVolume == 0){
			createSoundVolume = 1f;
		}
		if(bloopSoundVolume == 0){
			bloopSoundVolume = 1f;
		
		}
		if(bloopSize == 0){
			bloopSize = 1f;}
		if(createSound != null){
			MainScript.playSound(createSound,0.9f*createSoundVolume,createSoundVolume);
		}

		treeColliderTag = "Tree";
		// Only one tree tag is matched per projectile, so it hits either the plain tree collider
		// or the mesh collider, not both.
		if(workWithTreeMeshCollider)
		{
			treeColliderTag = "TreeMeshCollider";
		}
		
	}	

	void OnTriggerEnter2D(Collider2D other)
	{	
		if (collideWithNutGroundCollider && other.tag == "Nut")
		{
			// An object tagged Nut without a NutController is ignored for all further checks.
			if (other.GetComponent<NutController>() == null)
			{
				return;
			}
			else
			{
				other.GetComponent<NutController>().health = other.GetComponent<NutController>().health - damageHP;
				// Health is clamped so it never ends below zero.
				if (other.GetComponent<NutController>().health < 0)
				{
					other.GetComponent<NutController>().health = 0;
				}
				destroyPeojectile();
			}
		}
		if (other.tag == treeColliderTag){
			destroyPeojectile();
			MainScript.attackTreeHit(damageHP);
		}
		if (other.tag == "ForceBall" && destroyable)
		{
			destroyPeojectile();			
			// With dontDestroyHeroProjectile set, the projectile is still destroyed but the force
			// ball is untouched.
			if (!dontDestroyHeroProjectile)
				if (other.GetComponent<ForceBallMover>().pearceTargets == 0)
				{
					other.gameObject.GetComponent<ForceBallMover>().die();
				}
				else
				{
					other.GetComponent<ForceBallMover>().pearceTargets--;			
					other.GetComponent<ForceBallMover>().damageHP = Mathf.FloorToInt(other.GetComponent<ForceBallMover>().damageHP*(1-MainScript.forceBallSpearPowerFade/100));
					if (other.GetComponent<ForceBallMover>().damageHP<1)
						other.GetComponent<ForceBallMover>().damageHP=1;
					other.GetComponent<ForceBallMover>().damageArmor = Mathf.FloorToInt(other.GetComponent<ForceBallMover>().damageArmor*(1-MainScript.forceBallSpearPowerFade/100));
					// Maps the ball's new damage linearly from the power range onto the size
					// range. For example, power 10 to 50, size 0.5 to 1.5 and damage 30 give 20/40
					// * 1.0 + 0.5 = 1.0.
					float lNewScale = (((float)other.GetComponent<ForceBallMover>().damageHP-(float)MainScript.minForceBallPower)/((float)MainScript.maxForceBallPower-(float)MainScript.minForceBallPower))*(MainScript.maxForceBallSize-MainScript.nimForceBallSize)+MainScript.nimForceBallSize;
					other.transform.localScale = other.GetComponent<ForceBallMover>().baseScale*lNewScale;
				}				
		}
	}

	public void destroyPeojectile(){
		if(bloop != null){
			GameObject lParticles = Instantiate(bloop,gameObject.GetComponent<Transform>().position,new Quaternion()) as GameObject;			
			// The effect is placed under the game field, not the projectile, so Destroy below does
			// not remove it.
			lParticles.transform.SetParent(MainScript.MainGameField.transform);
			if(bloopSize !=1f){
				lParticles.transform.localScale *= bloopSize;
			}
			if(bloopSound != null){
				MainScript.playSound(bloopSound,0.9f*bloopSoundVolume,bloopSoundVolume);
			}
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Unlike Draggable, this adds the amount directly, so repeated calls keep shifting the sorting
	/// orders.
	/// </summary>
	public void offsetLayers(int aOffsetAmount)
	{
		addOffsetToChild(gameObject.transform, aOffsetAmount);
	}

	private void addOffsetToChild(Transform aChild, int aOffset)
	{	
		SpriteRenderer aRend = aChild.gameObject.GetComponent<SpriteRenderer>();
		if (aRend)
		{
			aRend.sortingOrder += aOffset;
		}
		foreach(Transform child in aChild.transform)
		{
			addOffsetToChild(child, aOffset);
		}
	}
}
