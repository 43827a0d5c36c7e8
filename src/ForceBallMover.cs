using UnityEngine;

/// <summary>
/// The hero's force ball: flies on its Rigidbody2D as makeForceBall launched it, is gone once it
/// leaves the field, and ends with its bloop when a hit calls die().
/// </summary>
public class ForceBallMover : MonoBehaviour {
	public int damageHP;
	public int damageArmor;
	public int pearceTargets;
	public float pearceDamageHpReduction;
	public float pearceDamageArmorReduction;
	public Vector3 baseScale;

	private GameMainScript MainScript;

	void Start () {
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
	}
	
	void Update () {
		// Past the right visible border, or above or below the view, the ball can hit nothing more.
		Vector3 screenPosition = Camera.main.WorldToScreenPoint(transform.position);
		if (transform.position.x > MainScript.RightVisibleBorderGizmo.transform.position.x || screenPosition.y < 0 || screenPosition.y > Screen.height) {
			Destroy(gameObject);
		}
	}

	public void die () {
		// Parented to the game field, not to the ball, so the effect outlives it.
		GameObject lBloop = Instantiate(MainScript.ForceBallBloop, transform.position, new Quaternion()) as GameObject;
		lBloop.transform.SetParent(MainScript.MainGameField.transform);
		Destroy(gameObject);
	}
}
