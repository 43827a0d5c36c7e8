/*
 * Forwards animation-event calls from a child object to the MonsterController on this object or a
 * parent, so events on the child reach the monster. The controller is looked up in Start, so any
 * event before then finds none.
 */
using UnityEngine;

public class MonsterControllerInnerAnimationHelper : MonoBehaviour
{
	private void Start()
	{
		this.monsterControllerScript = base.GetComponentInParent<MonsterController>();
	}

	public void attackTree()
	{
		this.monsterControllerScript.attackTree();
	}

	public void playAttackSound()
	{
		this.monsterControllerScript.playAttackSound();
	}

	public void playSpecSound(int sound)
	{
		this.monsterControllerScript.playSpecSound(sound);
	}

	public void disableAllColliders()
	{
		this.monsterControllerScript.disableAllColliders();
	}

	public void enableAllColliders()
	{
		this.monsterControllerScript.enableAllColliders();
	}

	public void cameraShake(float duration)
	{
		this.monsterControllerScript.cameraShake(duration);
	}

	private MonsterController monsterControllerScript;
}
