using UnityEngine;

public class ForceBallMover : MonoBehaviour {
	public int damageHP;
	public int damageArmor;
	public int pearceTargets;
	public float pearceDamageHpReduction;
	public float pearceDamageArmorReduction;
	public Vector3 baseScale;

	public void die () {
		Destroy(gameObject);
	}
}
