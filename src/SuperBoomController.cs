using UnityEngine;

/// <summary>
/// Explosion that hits every monster once and removes every enemy projectile. The object destroys
/// itself after 4 seconds.
/// </summary>
public class SuperBoomController : MonoBehaviour {
	public GameMainScript MainScript;

	void Start ()
	{
		MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>(); //запоминаем ссылку на скрипт основного игрового процесса уровня
		// The damageEnemies animation event has to fire within these 4 seconds, or no damage is
		// dealt.
		Destroy(this.gameObject, 4); //уничтожаем взрыв через 4 секунды
	}

	/// <summary>
	/// Uses 1.5 times the special attack values. Damage 10 gives 15. Mathf.RoundToInt rounds .5 to
	/// the even number, so 3 gives 4 and 5 gives 8.
	/// </summary>
	public void damageEnemies() //вызывается из анимации взрыва
	{
		GameObject[] monsters = GameObject.FindGameObjectsWithTag("Monster");
		foreach(GameObject monster in monsters)
		{
			// The tag alone is not taken as proof; objects without the controller are skipped.
			if(monster.GetComponent<MonsterController>() != null) //если объект является монстром
			{
				monster.GetComponent<MonsterController>().damageMonster(Mathf.RoundToInt(MainScript.fairSpecialDamageHP*1.5f),Mathf.RoundToInt(MainScript.fairSpecialDamageArmor*1.5f), "fairspecialattack", monster.GetComponent<MonsterController>().getMonsterDamagePointsPosition()); //наносим урон монстру в размере на 50% выше обычного спецатаки
			}
		}
		// Projectiles are collected after the monsters have been damaged, so projectiles created
		// during that pass are removed as well.
		monsters = GameObject.FindGameObjectsWithTag("EnemyProjectile");
		foreach(GameObject monsterProjectile in monsters) //то же для снарядов монстров
		{
			if(monsterProjectile.GetComponent<EnemyProjectileController>() != null) //если объект является снарядом монстра
			{
				monsterProjectile.GetComponent<EnemyProjectileController>().destroyPeojectile();//уничтожаем снаряд
			}
		}

	}
}
