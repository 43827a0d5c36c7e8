using UnityEngine;

public class FairController : MonoBehaviour {
	public GameMainScript MainScript;
	//attack states
	public Animator anim;
	int specialAttackAnimatorHash = Animator.StringToHash("superspell");

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void prepareFairSpecialAttack()
	{
		// Only starts the animation; the attack itself is made in executeFairSpecialAttack.
		anim.SetTrigger(specialAttackAnimatorHash);
	}

	public void executeFairSpecialAttack()
	{
		// Start does not set MainScript, so it has to be assigned before this runs.
		MainScript.GetComponent<GameMainScript>().makeFairSpecialAttack();
	}
}
