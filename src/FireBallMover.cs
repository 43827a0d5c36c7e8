using UnityEngine;

public class FireBallMover : MonoBehaviour {
	public float fireballScaleMod;
	public float targetY;
	public GameObject targetArcane;
	public int arsenDamage;
	public float arsenSize;
	public float arsenDamageInterval;
	public float arsenLifeTime;
	public float slowRate;
	public float slowTime;
}
