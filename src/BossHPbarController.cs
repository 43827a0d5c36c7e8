/*
 * Drives a boss health bar with a lagging yellow bar. updateHealth clamps health and armor at zero
 * and sets the main bar's fill at once. After delayToYellowLineDepleat seconds, Update lowers the
 * yellow bar by yellowDepleatSpeed each frame until it reaches the new health.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHPbarController : MonoBehaviour {

	public GameObject healthBar;
	public GameObject healthBarYellow;
	public GameObject bossName;

	
	public float delayToYellowLineDepleat;
	public float yellowDepleatSpeed;

	private float nextTimeYellowDepleatStart;
	
	private float yellowDepleatTo;
	public float health;
	public float armor;
	
	// Use this for initialization
	void Start () {
		nextTimeYellowDepleatStart = 0;
		yellowDepleatTo = 1;
	}
	
	// Update is called once per frame
	void Update () {
		// A start time of zero means nothing is pending. Each hit pushes this time later, so the
		// yellow bar keeps waiting until hits stop.
		if (nextTimeYellowDepleatStart!=0 && nextTimeYellowDepleatStart <= Time.time)
		{
			yellowDepleatTo =  health;
			nextTimeYellowDepleatStart = 0;
		}

		if (healthBarYellow.GetComponent<Image>().fillAmount > yellowDepleatTo)
		{
			healthBarYellow.GetComponent<Image>().fillAmount = healthBarYellow.GetComponent<Image>().fillAmount - yellowDepleatSpeed;		
			if (healthBarYellow.GetComponent<Image>().fillAmount < yellowDepleatTo)
			{
				healthBarYellow.GetComponent<Image>().fillAmount = yellowDepleatTo;
			}
		}
		
	}
	
	public void updateHealth(float newHealth, float newArmor)
	{
		if (newHealth<0)
			newHealth=0;
		health = newHealth;
	
		if (newArmor<0)
			newArmor=0; 
		armor  =newArmor;
		
		healthBar.GetComponent<Image>().fillAmount = newHealth ;
		
		nextTimeYellowDepleatStart = Time.time + delayToYellowLineDepleat;
	
	}	
}
