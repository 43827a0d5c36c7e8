/*
 * Plays the stored death sound through GameMainScript on Start, scaled by
 * deathSoundVolumeMultiply, so zero mutes it. createOnirs spawns the stored onirs count at the
 * poof's position, and die destroys the poof.
 */
using System;
using UnityEngine;

public class MonsterDeathPoofController : MonoBehaviour
{
	private void Start()
	{
		this.gameMainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		this.gameMainScript.playSound(this.monsterDieSound, 0.2f * this.deathSoundVolumeMultiply, 0.24f * this.deathSoundVolumeMultiply);
	}

	private void die()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void dieNow()
	{
		this.die();
	}

	public void createOnirs()
	{
		this.gameMainScript.createOnirs(base.gameObject.transform.position, this.onirs);
	}

	public AudioClip monsterDieSound;

	public GameMainScript gameMainScript;

	public GameObject onirSprite;

	public int onirs;

	public float deathSoundVolumeMultiply = 1f;
}
