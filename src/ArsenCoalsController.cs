/*
 * Starts a timer on Start; after lifetime seconds it fires the Animator's "die" trigger, and die()
 * destroys the object when called.
 */
using UnityEngine;
using System.Collections;

public class ArsenCoalsController : MonoBehaviour {

	public float lifetime;
	public float damageInterval;
	public int damage;
	public float size;
	
	void Start () {
		StartCoroutine(StartDeathAfterTime(lifetime));
	}
	
	public void die()
	{
		Destroy(this.gameObject);
	}
	
	IEnumerator StartDeathAfterTime(float time){
		 yield return new WaitForSeconds(time);
		 GetComponent<Animator>().SetTrigger(Animator.StringToHash ("die"));
	}
}
