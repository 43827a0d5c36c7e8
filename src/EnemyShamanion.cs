/*
 * Makes an enemy heal nearby monsters on a fixed timer. Update checks the time each frame. healNow
 * reschedules itself and heals every other MonsterController within healingDistance. It adds a
 * heal effect only where the heal took effect.
 */
using UnityEngine;

public class EnemyShamanion : MonoBehaviour {

	public float healingDistance;
	public float healingInterval;
	public int healingAmount;
	public GameObject healEffectPrefab;

	private float nextHealTime;

	// Use this for initialization
	void Start () {
		// The first heal happens one full interval after spawning.
		nextHealTime = Time.time+healingInterval;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time >= nextHealTime)
		{
			healNow();	
		}
	}

	private void healNow()
	{
		// The next time is counted from now, so a late frame delays later heals instead of causing
		// catch-up heals.
		nextHealTime = Time.time+healingInterval;
		GameObject[] gos;
		gos = GameObject.FindGameObjectsWithTag("Monster");
		Vector3 position = transform.position;
		foreach (GameObject go in gos)
		{	
			if(go.GetComponent<MonsterController>() != null && go != this.gameObject)
			{	
				float distance = (go.transform.position-position).magnitude;
				if (distance < healingDistance)
				{
					MonsterController aMonsterController = go.GetComponent<MonsterController>();
					// The effect is only shown when healMonster reports true.
					bool wasActuallyHealed = aMonsterController.healMonster(healingAmount, 0, "shamanion", aMonsterController.getMonsterDamagePointsPosition());
					if (wasActuallyHealed)
					{
						GameObject newHealEffect = Instantiate<GameObject>(healEffectPrefab);
						newHealEffect.transform.parent = aMonsterController.deathPoofGizmo.transform;
						newHealEffect.transform.localPosition    = new Vector3(0f,0f,0f);
						// Cancels the gizmo's x scale so the effect keeps its own size. A gizmo
						// scale of 2 gives a local scale of 0.5.
						float scale = 1/aMonsterController.deathPoofGizmo.transform.localScale.x;
						newHealEffect.transform.localScale    = new Vector3(scale,scale, 1f);
					}

				}
			}
		} 
	}
}
