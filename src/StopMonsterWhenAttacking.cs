using UnityEngine;

/// <summary>
/// Animator state behaviour. While the state it is attached to is active, it zeroes the monster's
/// velocity every frame, so movement code cannot push the monster during the attack.
/// </summary>
public class StopMonsterWhenAttacking : StateMachineBehaviour {
	
	public GameObject monsterObject; //определяем объект монстра
	
	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
	{
		// When monsterObject is not assigned, the state plays without stopping anything.
		if(monsterObject != null) //если такой объект есть, то
		{
			monsterObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0,0); //останавливаем монстра
		}
	}
}
