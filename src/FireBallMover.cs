using UnityEngine;

/// <summary>
/// The hero's fireball: flies the arc makeFireBall gave its Rigidbody2D and bursts when it comes
/// down to targetY. The burst hurts armour and health of every monster within FireBallRadius,
/// leaves burning coals (arsen) or slows the monsters hit (slow) when those are set, and removes
/// the target mark.
/// </summary>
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

	public GameObject arsenCoalsPrefab;

	private GameMainScript MainScript;

	void Start () {
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
	}
	
	void Update () {
		// Only on the way down, so a target above the hero is not hit while the ball still rises.
		if (GetComponent<Rigidbody2D>().velocity.y < 0 && transform.position.y <= targetY) {
			explode();
		}
	}

	void explode () {
		GameObject lBloop = Instantiate(MainScript.fireBallBloop, transform.position, new Quaternion()) as GameObject;
		lBloop.transform.SetParent(MainScript.MainGameField.transform);
		lBloop.transform.localScale *= fireballScaleMod;

		foreach (GameObject monster in GameObject.FindGameObjectsWithTag("Monster")) {
			MonsterController monsterScript = monster.GetComponent<MonsterController>();
			if (monsterScript == null || monsterScript.immuneToDamages) {
				continue;
			}
			// The splash is measured from the burst to the monster's pivot at its feet.
			if ((monster.transform.position - transform.position).magnitude <= MainScript.FireBallRadius) {
				monsterScript.damageMonster(MainScript.FireBallDamageHP, MainScript.FireBallDamageArmor, "fireball", monsterScript.getMonsterDamagePointsPosition());
				if (slowTime > 0 && monsterScript.health > 0) {
					monsterScript.makeSlow(slowRate, slowTime);
				}
			}
		}

		// The coals burn the monsters that walk over them (MonsterGroundColliderController).
		if (arsenLifeTime > 0) {
			GameObject coals = Instantiate(arsenCoalsPrefab, transform.position, new Quaternion()) as GameObject;
			coals.transform.SetParent(MainScript.MainGameField.transform);
			coals.transform.localScale *= arsenSize;
			ArsenCoalsController coalsScript = coals.GetComponent<ArsenCoalsController>();
			coalsScript.lifetime = arsenLifeTime;
			coalsScript.damageInterval = arsenDamageInterval;
			coalsScript.damage = arsenDamage;
			coalsScript.size = arsenSize;
		}

		Destroy(targetArcane);
		Destroy(gameObject);
	}
}
