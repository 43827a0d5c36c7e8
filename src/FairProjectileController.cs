using UnityEngine;

/// <summary>
/// The fairy's shot: flies as it was launched, then, timeoutToCorrelation seconds after launch,
/// steers toward the nearest monster at the same speed. The monster it hits ends it with die().
/// </summary>
public class FairProjectileController : MonoBehaviour {
	public bool triggeredMulti;
	public float timeoutToCorrelation;

	private GameMainScript MainScript;
	private float bornTime;

	void Start () {
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		bornTime = Time.time;
	}
	
	void Update () {
		if (bornTime + timeoutToCorrelation <= Time.time) {
			GameObject target = findClosestMonster();
			if (target != null) {
				Vector2 deltaV = target.transform.position - transform.position;
				deltaV.Normalize();
				// The pull turns the shot, then its speed is set back to the fairy's projectile speed.
				GetComponent<Rigidbody2D>().AddForce(deltaV * MainScript.fairProjectileAcceleration);
				GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * MainScript.fairProjectileSpeed;
			}
		}
		
		// A shot that left the view finds nothing more to hit.
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
		if (screenPosition.x < 0 || screenPosition.x > Screen.width || screenPosition.y < 0 || screenPosition.y > Screen.height) {
			Destroy(gameObject);
		}
	}

	private GameObject findClosestMonster () {
		GameObject closest = null;
		float distance = Mathf.Infinity;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Monster")) {
			if (go.GetComponent<MonsterController>() != null) {
				float curDistance = (go.transform.position - transform.position).sqrMagnitude;
				if (curDistance < distance) {
					closest = go;
					distance = curDistance;
				}
			}
		}
		return closest;
	}

	public void die () {
		// A shot touching two monsters in one frame is ended by the first only.
		if (triggeredMulti) {
			return;
		}
		triggeredMulti = true;
		Destroy(gameObject);
	}
}
