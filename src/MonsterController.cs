/*
 * Drives one enemy on a 2D field. It walks left toward the tree by easing its Rigidbody2D velocity
 * toward a target speed. It stops when the tree is in attack range, when an obstacle blocks it, or
 * when stopMonster holds it, and it starts its attack animation on a timer. Animation events,
 * called directly or through a child helper, reach attackTree and the sound and collider methods
 * at the right frame. Trigger contacts with force balls and fair projectiles become damageMonster
 * calls. damageMonster splits damage between armor and health, refreshes the bars and, at zero
 * health, reports the kill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MonsterController : MonoBehaviour
{
	public string family;

	/// <summary>
	/// Current health; Start copies this value into healthMax, so whatever is set before Start
	/// counts as full health.
	/// </summary>
	public int health;

	public int healthMax;

	/// <summary>
	/// Current armor; Start copies it into armorMax the same way.
	/// </summary>
	public int armor;

	public int armorMax;

	/// <summary>
	/// Amount added to the level total and handed to the death poof when this monster dies with a
	/// poof; zero adds nothing.
	/// </summary>
	public int onirs;

	/// <summary>
	/// Uniform x and y scale given to the death poof.
	/// </summary>
	public float deathAnimationSize;

	/// <summary>
	/// Walking speed as a positive number; velocity uses its negative. Update rewrites it each
	/// frame from initialSpeed and any slow, so setting it after Start does not last.
	/// </summary>
	public float speed;

	/// <summary>
	/// Unslowed speed taken in Start and raised there by the speed or health power-ups.
	/// </summary>
	private float initialSpeed;

	/// <summary>
	/// Time.time until which slowRate applies; Start resets it to zero.
	/// </summary>
	private float slowUntil;

	/// <summary>
	/// Multiplier on initialSpeed while slowed, for example 0.5 halves the speed.
	/// </summary>
	private float slowRate;

	/// <summary>
	/// Compared with the distance from the tree in percent of the field width, not in world units.
	/// </summary>
	public float attackRange;

	/// <summary>
	/// Minimum seconds between attack starts.
	/// </summary>
	public float attackRate = 1f;

	public int attackDamage;

	public bool attackWithProjectile;

	/// <summary>
	/// When set, the attack animator parameter is a bool held true while standing, instead of a
	/// trigger fired once per attack.
	/// </summary>
	public bool attackBoolean;

	public bool haveArmorLoseAnimation;

	public bool noDeathPoof;

	/// <summary>
	/// Start sets this to the spawn time, so the first attack waits a full attackRate.
	/// </summary>
	private float monsterAttackLastTime;

	/// <summary>
	/// Extra sorting order added on top of the depth-based order from Start.
	/// </summary>
	public int zindexShift;

	public GameObject deathPoofGizmo;

	public Color deathPoofColor;

	public GameObject specialDeathPoof;

	public GameObject closeAttackBloop;

	public float closeAttackBloopSize;

	public GameObject projectile;

	public GameObject projectileStartPosGizmo;

	public float projectileSpeed;

	public GameObject damageUI;

	public GameObject hpBar;

	public GameObject armorBar;

	public GameMainScript MainScript;

	/// <summary>
	/// While non-null the monster stands still, and its melee hits go to this object's
	/// NutController instead of the tree.
	/// </summary>
	public GameObject obstacle;

	public Animator anim;

	private int monsterSpeedAnimatorHash = Animator.StringToHash("speed");

	private int monsterAttackAnimatorHash = Animator.StringToHash("attack");

	private int monsterDisarmoreAnimatorHash = Animator.StringToHash("disarmored");

	/// <summary>
	/// Position along the field as a percentage: 0 at monstersFieldFromX and 100 at
	/// monstersFieldToX. With the field running from 0 to 10, x = 3 gives 30.
	/// </summary>
	private float monsterDistaceFromTree;

	/// <summary>
	/// Set by stopMonster; it halts movement and suppresses new attacks until unStopMonster clears
	/// it.
	/// </summary>
	private bool monsterStoped;

	public AudioClip attackSound;

	public float attackSoundVolMultiply;

	public AudioClip deathSound;

	public float deathSoundVolMultiply;

	public soundWithVolumeMult[] specSounds;

	public GameObject gameControl;

	private GameControl gameControlScript;

	public bool thisIsBoss;

	public string bossNameCode;

	/// <summary>
	/// While spawningState is set, Update moves the monster in a straight line from spawenedFrom to
	/// spawenedTo between timeSpawened and timeSpawningEnd.
	/// </summary>
	public Vector3 spawenedFrom;

	public Vector3 spawenedTo;

	public bool spawningState;

	public float timeSpawened;

	public float timeSpawningEnd;

	/// <summary>
	/// Scale forced on every frame of the spawn path.
	/// </summary>
	public Vector3 baseScale;

	/// <summary>
	/// Makes sure the level's slowed count includes this monster only once.
	/// </summary>
	public bool thisMonsterWasSlowed;

	public bool thisMonsterWasArsened;

	/// <summary>
	/// Blocks trigger damage unless a force ball also touches a BossSeason2Controller's achilles
	/// point; direct calls to damageMonster do not check it.
	/// </summary>
	public bool immuneToDamages;

	/// <summary>
	/// Horizontal velocity that Update eases toward; a negative value means moving left.
	/// </summary>
	public float targetSpeed;

	public bool havePowerUp;

	/// <summary>
	/// Index into MainScript.availiblePowerUps; Start boosts stats for 0, 1, 3 and 4, and other
	/// indices only show the icon.
	/// </summary>
	public int powerUpType;

	public GameObject powerUpObject;

	private void Start()
	{
		// Prefers an Animator on this object and falls back to one found in a child.
		bool noOwnAnimator = base.GetComponent<Animator>() == null;
		if (noOwnAnimator)
		{
			this.anim = base.GetComponentInChildren<Animator>();
		}
		else
		{
			this.anim = base.GetComponent<Animator>();
		}
		// Gives the StopMonsterWhenAttacking state behaviour a reference to this object when the
		// controller has one.
		bool hasStopBehaviour = this.anim.GetBehaviour<StopMonsterWhenAttacking>() != null;
		if (hasStopBehaviour)
		{
			this.anim.GetBehaviour<StopMonsterWhenAttacking>().monsterObject = base.gameObject;
		}
		// GameControl and GameMainScript are looked up by object name, so both must exist in the
		// scene under exactly these names.
		this.gameControl = GameObject.Find("GameControl");
		this.gameControlScript = this.gameControl.GetComponent<GameControl>();
		if (!this.spawningState)
		{
			if (!this.thisIsBoss)
			{
				// Sorting order falls as y rises, so lower monsters draw in front. For example, y
				// = 0.5 gives -5000, plus zindexShift, plus a random 20, 40 or 60 to separate
				// monsters at the same height. Bosses keep their own order.
				this.offsetLayers((int)(base.gameObject.GetComponent<Transform>().position.y * -10000f) + this.zindexShift + 20 * UnityEngine.Random.Range(1, 4));
			}
			base.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-this.speed, 0f);
			this.targetSpeed = -this.speed;
		}
		else
		{
			// A spawning monster is sorted by its destination height and starts at rest; Update
			// gives it its walking speed once the path ends.
			this.offsetLayers((int)(this.spawenedTo.y * -10000f) + this.zindexShift);
			base.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			this.targetSpeed = 0f;
		}
		this.anim.SetFloat(this.monsterSpeedAnimatorHash, this.speed);
		this.MainScript = GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
		// Normal monsters hide their small bar until the first hit. A boss instead instantiates
		// its damageUI prefab at the origin and shows it with the localized boss name.
		if (!this.thisIsBoss)
		{
			this.damageUI.SetActive(false);
		}
		else
		{
			this.damageUI = (UnityEngine.Object.Instantiate(this.damageUI, new Vector3(0f, 0f, 0f), default(Quaternion)) as GameObject);
			this.damageUI.SetActive(true);
			this.damageUI.GetComponentInChildren<Text>().text = this.gameControlScript.languageManager.GetTextValue(this.bossNameCode);
		}
		// Max values and the base speed are taken here, before any power-up changes them.
		this.healthMax = this.health;
		this.armorMax = this.armor;
		this.initialSpeed = this.speed;
		this.slowUntil = 0f;
		this.monsterStoped = false;
		// When the game sound volume is zero, the WorkSound child's AudioSource is disabled.
		bool muteWorkSound = this.gameControlScript.soundVolume == 0 && base.gameObject.transform.Find("WorkSound") != null;
		if (muteWorkSound)
		{
			this.disableWorkSound();
		}
		this.monsterAttackLastTime = Time.time;
		if (this.havePowerUp)
		{
			// The icon is parented to the game UI and placed 0.2 above the damage-number point;
			// Update keeps it following the monster.
			Vector3 powerUpPos = this.getMonsterDamagePointsPosition() + new Vector3(0f, 0.2f, 0f);
			this.powerUpObject = (UnityEngine.Object.Instantiate(this.MainScript.powerUpPrefab, powerUpPos, default(Quaternion)) as GameObject);
			this.powerUpObject.transform.SetParent(this.MainScript.gameUIcnt.transform);
			this.powerUpObject.transform.position = powerUpPos;
			this.powerUpObject.transform.localScale = new Vector3(1f, 1f, 1f);
			this.powerUpObject.GetComponent<PowerUpController>().setIcon(this.MainScript.availiblePowerUps[this.powerUpType]);
			this.powerUpObject.GetComponent<PowerUpController>().powerUpType = this.powerUpType;
			bool isDamagePowerUp = this.powerUpType == 0;
			if (isDamagePowerUp)
			{
				// Type 0 quadruples attack damage, type 1 doubles the base speed, and types 3 and
				// 4 double health and max health and raise the base speed 1.3 times.
				this.attackDamage *= 4;
			}
			bool isSpeedPowerUp = this.powerUpType == 1;
			if (isSpeedPowerUp)
			{
				this.initialSpeed *= 2f;
			}
			bool isHealthPowerUp = this.powerUpType == 3 || this.powerUpType == 4;
			if (isHealthPowerUp)
			{
				this.health *= 2;
				this.healthMax *= 2;
				this.initialSpeed *= 1.3f;
			}
		}
	}

	private void OnDestroy()
	{
		// On death the carried icon is tossed up at 5 units per second with gravity. It goes left
		// if the monster was beyond 70 percent of the field and right otherwise. It is marked
		// killed and made clickable, set to settle 0.6 below its current height, and set to remove
		// itself after 5 seconds.
		bool carriesPowerUp = this.havePowerUp && this.powerUpObject != null;
		if (carriesPowerUp)
		{
			this.monsterDistaceFromTree = (base.gameObject.GetComponent<Transform>().position.x - this.MainScript.monstersFieldFromX) / (this.MainScript.monstersFieldToX - this.MainScript.monstersFieldFromX) * 100f;
			float dropVelocityX = 0f;
			bool farFromTree = this.monsterDistaceFromTree > 70f;
			if (farFromTree)
			{
				dropVelocityX = UnityEngine.Random.Range(-3f, -2.5f);
			}
			else
			{
				dropVelocityX = UnityEngine.Random.Range(0.5f, 2f);
			}
			this.powerUpObject.GetComponent<Rigidbody2D>().velocity = new Vector2(dropVelocityX, 5f);
			this.powerUpObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
			this.powerUpObject.GetComponent<PowerUpController>().monsterKilled = true;
			this.powerUpObject.GetComponent<PowerUpController>().targetY = this.powerUpObject.transform.position.y - 0.6f;
			this.powerUpObject.GetComponent<PowerUpController>().selfDestroyTime = Time.time + 5f;
			this.powerUpObject.GetComponent<PowerUpController>().icon.GetComponent<Button>().interactable = true;
			this.havePowerUp = false;
		}
		// While active power-up 2 is on, each destroyed monster adds tree health, whatever
		// destroyed it.
		bool vampireActive = this.MainScript != null && this.MainScript.activePowerUp == 2;
		if (vampireActive)
		{
			this.MainScript.addTreeHPonVampireKill();
		}
	}

	private void Update()
	{
		// powerUpObject must be set whenever havePowerUp is true.
		if (this.havePowerUp)
		{
			this.powerUpObject.transform.position = this.getMonsterDamagePointsPosition() + new Vector3(0f, 0.2f, 0f);
		}
		// Each frame closes 5 percent of the gap and snaps once within 0.04; easing from 0 toward
		// -2, the first frame gives -0.1. Vertical velocity is set to zero here.
		bool speedDiffers = base.gameObject.GetComponent<Rigidbody2D>().velocity.x != this.targetSpeed;
		if (speedDiffers)
		{
			float speedDelta = this.targetSpeed - base.gameObject.GetComponent<Rigidbody2D>().velocity.x;
			bool farFromTarget = Mathf.Abs(speedDelta) > 0.04f;
			if (farFromTarget)
			{
				base.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(base.gameObject.GetComponent<Rigidbody2D>().velocity.x + speedDelta * 0.05f, 0f);
			}
			else
			{
				base.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(this.targetSpeed, 0f);
			}
		}
		// While slowed, speed becomes initialSpeed times slowRate. The animation runs at the
		// normal rate while moving and at slowRate while standing, which slows the attack
		// animation.
		bool isSlowed = this.slowUntil >= Time.time;
		if (isSlowed)
		{
			this.speed = this.initialSpeed * this.slowRate;
			bool isMoving = base.gameObject.GetComponent<Rigidbody2D>().velocity.x != 0f;
			if (isMoving)
			{
				this.anim.speed = 1f;
			}
			else
			{
				this.anim.speed = this.slowRate;
			}
		}
		else
		{
			this.speed = this.initialSpeed;
			this.anim.speed = 1f;
		}
		// Progress is linear over the spawn window, so halfway in time puts the monster halfway
		// along the path. At the end it snaps to spawenedTo and starts walking.
		if (this.spawningState)
		{
			float spawnProgress = (Time.time - this.timeSpawened) / (this.timeSpawningEnd - this.timeSpawened);
			bool spawnDone = spawnProgress >= 1f;
			if (spawnDone)
			{
				base.gameObject.transform.position = this.spawenedTo;
				this.targetSpeed = -this.speed;
				this.spawningState = false;
			}
			else
			{
				base.gameObject.transform.localScale = this.baseScale;
				base.gameObject.transform.position = this.spawenedFrom + (this.spawenedTo - this.spawenedFrom) * spawnProgress;
			}
		}
		// Receives the leftward speed, so walking gives a positive value.
		this.anim.SetFloat(this.monsterSpeedAnimatorHash, -base.gameObject.GetComponent<Rigidbody2D>().velocity.x);
		this.monsterDistaceFromTree = (base.gameObject.GetComponent<Transform>().position.x - this.MainScript.monstersFieldFromX) / (this.MainScript.monstersFieldToX - this.MainScript.monstersFieldFromX) * 100f;
		// Stopping zeroes velocity at once instead of easing. When none of the reasons holds,
		// walking resumes at the current, possibly slowed, speed.
		bool mustStop = this.monsterDistaceFromTree <= this.attackRange || this.obstacle != null || this.monsterStoped;
		if (mustStop)
		{
			base.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
			this.targetSpeed = 0f;
		}
		else
		{
			if (!this.spawningState)
			{
				this.targetSpeed = -this.speed;
			}
		}
		// An attack starts only when the monster is not stopped, not spawning and fully at rest,
		// with the tree in range or an obstacle present, and at most once per attackRate seconds.
		// The trigger only starts the animation; damage comes later from the attackTree event.
		if (!this.monsterStoped)
		{
			if (!this.spawningState)
			{
				if (!this.attackBoolean)
				{
					bool standing = base.gameObject.GetComponent<Rigidbody2D>().velocity.x == 0f;
					if (standing)
					{
						bool hasTarget = this.obstacle != null || this.attackRange >= this.monsterDistaceFromTree;
						if (hasTarget)
						{
							bool attackReady = this.monsterAttackLastTime + this.attackRate <= Time.time;
							if (attackReady)
							{
								this.monsterAttackLastTime = Time.time;
								this.anim.SetTrigger(this.monsterAttackAnimatorHash);
							}
						}
					}
				}
				// Bool-style attackers set the flag to match whether they stand still.
				// monsterAttackLastTime is not updated here, so once the delay has passed this
				// runs every frame.
				bool boolAttackReady = this.attackBoolean && this.monsterAttackLastTime + this.attackRate <= Time.time;
				if (boolAttackReady)
				{
					bool standingStill = base.gameObject.GetComponent<Rigidbody2D>().velocity.x == 0f;
					if (standingStill)
					{
						this.anim.SetBool(this.monsterAttackAnimatorHash, true);
					}
					else
					{
						this.anim.SetBool(this.monsterAttackAnimatorHash, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Subtracts attackDamage from the obstacle's NutController health and clamps it at zero; an
	/// obstacle without that component takes no damage.
	/// </summary>
	public void attackObstacleHit()
	{
		if (this.obstacle != null)
		{
			if (this.obstacle.GetComponent<NutController>() != null)
			{
				this.obstacle.GetComponent<NutController>().health -= this.attackDamage;
				bool nutHealthNegative = this.obstacle.GetComponent<NutController>().health < 0;
				if (nutHealthNegative)
				{
					this.obstacle.GetComponent<NutController>().health = 0;
				}
			}
		}
	}

	/// <summary>
	/// Called from the attack animation and does nothing if the monster is moving again. Ranged
	/// monsters launch a projectile leftward from projectileStartPosGizmo carrying attackDamage.
	/// Melee monsters spawn the optional bloop and then hit the obstacle or the tree.
	/// </summary>
	public void attackTree()
	{
		bool standing = base.gameObject.GetComponent<Rigidbody2D>().velocity.x == 0f;
		if (standing)
		{
			if (this.attackWithProjectile)
			{
				GameObject projectileObject = UnityEngine.Object.Instantiate(this.projectile, this.projectileStartPosGizmo.GetComponent<Transform>().position, default(Quaternion)) as GameObject;
				projectileObject.transform.SetParent(this.MainScript.MainGameField.transform);
				projectileObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-this.projectileSpeed, 0f);
				// Projectile sorting uses this monster's height, without the random shift used in
				// Start.
				projectileObject.GetComponent<EnemyProjectileController>().offsetLayers((int)(base.gameObject.GetComponent<Transform>().position.y * -10000f));
				projectileObject.GetComponent<EnemyProjectileController>().damageHP = this.attackDamage;
			}
			else
			{
				bool hasBloop = this.closeAttackBloop != null;
				if (hasBloop)
				{
					GameObject bloop = UnityEngine.Object.Instantiate(this.closeAttackBloop, this.projectileStartPosGizmo.GetComponent<Transform>().position, default(Quaternion)) as GameObject;
					bloop.transform.SetParent(this.MainScript.MainGameField.transform);
					// A zero size keeps the prefab's own scale.
					bool bloopResized = this.closeAttackBloopSize != 0f;
					if (bloopResized)
					{
						bloop.transform.localScale *= this.closeAttackBloopSize;
					}
				}
				// Distance is recomputed so the choice uses the position at the hit frame. When
				// the tree is out of range the hit goes to attackObstacleHit, which does nothing
				// if obstacle is null.
				this.monsterDistaceFromTree = (base.gameObject.GetComponent<Transform>().position.x - this.MainScript.monstersFieldFromX) / (this.MainScript.monstersFieldToX - this.MainScript.monstersFieldFromX) * 100f;
				bool hitObstacle = this.obstacle != null || this.monsterDistaceFromTree > this.attackRange;
				if (hitObstacle)
				{
					this.attackObstacleHit();
				}
				else
				{
					this.MainScript.attackTreeHit(this.attackDamage);
				}
			}
		}
	}

	public void playAttackSound()
	{
		// A zero multiplier is treated as 1 and written back, so later calls skip this check; both
		// values passed are 0.9 and 1.0 scaled by it.
		bool noVolume = this.attackSoundVolMultiply == 0f;
		if (noVolume)
		{
			this.attackSoundVolMultiply = 1f;
		}
		this.MainScript.playSound(this.attackSound, 0.9f * this.attackSoundVolMultiply, 1f * this.attackSoundVolMultiply);
	}

	public void playSpecSound(int sound)
	{
		// Same defaulting as playAttackSound, applied per entry; sound must be a valid index into
		// specSounds.
		bool noVolume = this.specSounds[sound].volumeMultiply == 0f;
		if (noVolume)
		{
			this.specSounds[sound].volumeMultiply = 1f;
		}
		this.MainScript.playSound(this.specSounds[sound].sound, 0.9f * this.specSounds[sound].volumeMultiply, 1f * this.specSounds[sound].volumeMultiply);
	}

	/// <summary>
	/// Requires a child named WorkSound that has an AudioSource.
	/// </summary>
	public void disableWorkSound()
	{
		base.gameObject.transform.Find("WorkSound").GetComponent<AudioSource>().enabled = false;
	}

	public void enableWorkSound()
	{
		base.gameObject.transform.Find("WorkSound").GetComponent<AudioSource>().enabled = true;
	}

	private void OnTriggerEnter2D(Collider2D other)
	{
		// Contacts with other monsters or their ground colliders are ignored; every other tag is
		// checked separately below.
		bool isMonster = other.tag == "Monster" || other.tag == "MonsterGroundCollider";
		if (!isMonster)
		{
			bool hitAchilles = false;
			bool isForceBall = other.tag == "ForceBall";
			if (isForceBall)
			{
				// The achilles point lets a force ball hurt an otherwise immune boss. hitAchilles
				// stays false for the fair projectile checks below, so immunity blocks those.
				bool touchesAchilles = base.gameObject.GetComponent<BossSeason2Controller>() != null && other.IsTouching(base.gameObject.GetComponent<BossSeason2Controller>().achilessPoint);
				if (touchesAchilles)
				{
					hitAchilles = true;
				}
				// The bloop appears 0.15 ahead of the ball along its direction of travel.
				GameObject forceBallBloop = UnityEngine.Object.Instantiate(this.MainScript.ForceBallBloop, other.gameObject.GetComponent<Transform>().position + new Vector3(other.GetComponent<Rigidbody2D>().velocity.x, other.GetComponent<Rigidbody2D>().velocity.y, 0f).normalized * 0.15f, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
				forceBallBloop.transform.SetParent(this.MainScript.MainGameField.transform);
				bool canDamage = !this.immuneToDamages || hitAchilles;
				if (canDamage)
				{
					this.damageMonster(other.GetComponent<ForceBallMover>().damageHP, other.GetComponent<ForceBallMover>().damageArmor, "forceball", forceBallBloop.transform.position);
					// A damaging hit also cuts the monster's velocity to 30 percent; Update then
					// eases it back toward targetSpeed.
					base.gameObject.GetComponent<Rigidbody2D>().velocity *= 0.3f;
				}
				// With no pierce targets left, the ball dies. Otherwise it loses one pierce, and
				// both damage values fade by forceBallSpearPowerFade percent, with HP damage kept
				// at 1 or more; with a fade of 20, 50 HP becomes 40.
				bool noPierceLeft = other.GetComponent<ForceBallMover>().pearceTargets == 0;
				if (noPierceLeft)
				{
					other.gameObject.GetComponent<ForceBallMover>().die();
				}
				else
				{
					other.GetComponent<ForceBallMover>().pearceTargets--;
					other.GetComponent<ForceBallMover>().damageHP = Mathf.FloorToInt((float)other.GetComponent<ForceBallMover>().damageHP * (1f - this.MainScript.forceBallSpearPowerFade / 100f));
					bool tooWeak = other.GetComponent<ForceBallMover>().damageHP < 1;
					if (tooWeak)
					{
						other.GetComponent<ForceBallMover>().damageHP = 1;
					}
					other.GetComponent<ForceBallMover>().damageArmor = Mathf.FloorToInt((float)other.GetComponent<ForceBallMover>().damageArmor * (1f - this.MainScript.forceBallSpearPowerFade / 100f));
					// Scale maps HP damage linearly from the power range onto the size range and
					// is capped only at the top. With power from 10 to 110 and size from 1 to 2,
					// damage 60 gives 1.5.
					float ballSize = ((float)other.GetComponent<ForceBallMover>().damageHP - (float)this.MainScript.minForceBallPower) / ((float)this.MainScript.maxForceBallPower - (float)this.MainScript.minForceBallPower) * (this.MainScript.maxForceBallSize - this.MainScript.nimForceBallSize) + this.MainScript.nimForceBallSize;
					bool tooBig = ballSize > this.MainScript.maxForceBallSize;
					if (tooBig)
					{
						ballSize = this.MainScript.maxForceBallSize;
					}
					other.transform.localScale = other.GetComponent<ForceBallMover>().baseScale * ballSize;
				}
			}
			bool isFairProjectile = other.tag == "FairProjectile";
			if (isFairProjectile)
			{
				// A fair projectile dies on contact whether or not it did damage.
				GameObject fairBloop = UnityEngine.Object.Instantiate(this.MainScript.fairProjectileBloop, other.gameObject.GetComponent<Transform>().position + new Vector3(other.GetComponent<Rigidbody2D>().velocity.x, other.GetComponent<Rigidbody2D>().velocity.y, 0f).normalized * 0.15f, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
				fairBloop.transform.SetParent(this.MainScript.MainGameField.transform);
				bool canDamageFair = !this.immuneToDamages || hitAchilles;
				if (canDamageFair)
				{
					this.damageMonster(this.MainScript.fairDamageHP, this.MainScript.fairDamageArmor, "fairprojectile", fairBloop.transform.position);
				}
				other.gameObject.GetComponent<FairProjectileController>().die();
				this.MainScript.playSound(this.MainScript.fairAttackExplodeSound, 0.3f, 0.4f);
			}
			bool isFairSpecial = other.tag == "FairProjectileSpecial";
			if (isFairSpecial)
			{
				// The special projectile does no damage itself; it spawns a bloop whose collider
				// radius is scaled by fairSpecialDamageSplashSize.
				GameObject specialBloop = UnityEngine.Object.Instantiate(this.MainScript.fairSpecialProjectileBloop, other.gameObject.GetComponent<Transform>().position + new Vector3(other.GetComponent<Rigidbody2D>().velocity.x, other.GetComponent<Rigidbody2D>().velocity.y, 0f).normalized * 0.15f, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
				specialBloop.transform.SetParent(this.MainScript.MainGameField.transform);
				specialBloop.GetComponent<CircleCollider2D>().radius = specialBloop.GetComponent<CircleCollider2D>().radius * this.MainScript.fairSpecialDamageSplashSize;
				other.gameObject.GetComponent<FairProjectileController>().die();
				this.MainScript.playSound(this.MainScript.fairSpecialAttackExplodeSound, 0.4f, 0.5f);
			}
			// Splash damage is shown at the monster's damage point rather than at the contact
			// point.
			bool isSpecialBloop = other.tag == "FairProjectileSpecialBloop";
			if (isSpecialBloop)
			{
				bool canDamageSpecial = !this.immuneToDamages || hitAchilles;
				if (canDamageSpecial)
				{
					this.damageMonster(this.MainScript.fairSpecialDamageHP, this.MainScript.fairSpecialDamageArmor, "fairspecialattack", this.getMonsterDamagePointsPosition());
				}
			}
		}
	}

	/// <summary>
	/// Sits 0.3 above the health bar; used for damage numbers and to place the power-up icon.
	/// </summary>
	public Vector3 getMonsterDamagePointsPosition()
	{
		return this.hpBar.transform.position + new Vector3(0f, 0.3f, 0f);
	}

	/// <summary>
	/// Adds health and armor capped at what is missing; for example, health 30 of 100 healed by 90
	/// gains 70. Amounts of zero or less are ignored. Returns true only if something was restored,
	/// and only then are the bars updated and heal numbers shown at healCoord.
	/// </summary>
	public bool healMonster(int healHP, int healArmor, string healer, Vector3 healCoord)
	{
		bool result = false;
		bool healsArmor = healArmor > 0;
		if (healsArmor)
		{
			bool armorOverMax = healArmor > this.armorMax;
			if (armorOverMax)
			{
				healArmor = this.armorMax;
			}
			bool armorOverMissing = healArmor > this.armorMax - this.armor;
			if (armorOverMissing)
			{
				healArmor = this.armorMax - this.armor;
			}
			bool armorLeft = healArmor > 0;
			if (armorLeft)
			{
				this.armor += healArmor;
			}
		}
		bool healsHP = healHP > 0;
		if (healsHP)
		{
			bool hpOverMax = healHP > this.healthMax;
			if (hpOverMax)
			{
				healHP = this.healthMax;
			}
			bool hpOverMissing = healHP > this.healthMax - this.health;
			if (hpOverMissing)
			{
				healHP = this.healthMax - this.health;
			}
			bool hpLeft = healHP > 0;
			if (hpLeft)
			{
				this.health += healHP;
			}
		}
		bool healed = healArmor > 0 || healHP > 0;
		if (healed)
		{
			result = true;
			if (!this.thisIsBoss)
			{
				// Fills have floors of 5 percent for health and 0.1 percent for armor, so neither
				// bar is drawn at zero.
				float hpFill = (float)this.health / (float)this.healthMax;
				bool hpFillTooLow = hpFill < 0.05f;
				if (hpFillTooLow)
				{
					hpFill = 0.05f;
				}
				this.hpBar.GetComponent<Image>().fillAmount = hpFill;
				float armorFill = (float)this.armor / (float)this.armorMax;
				bool armorFillTooLow = armorFill < 0.001f;
				if (armorFillTooLow)
				{
					armorFill = 0.001f;
				}
				this.armorBar.GetComponent<Image>().fillAmount = armorFill;
			}
			else
			{
				this.damageUI.GetComponentInChildren<BossHPbarController>().updateHealth((float)this.health / (float)this.healthMax, (float)this.armor / (float)this.armorMax);
			}
			bool showHP = healHP > 0;
			if (showHP)
			{
				this.MainScript.createDamageNumbers("healhp", healHP, healCoord);
			}
			bool showArmor = healArmor > 0;
			if (showArmor)
			{
				this.MainScript.createDamageNumbers("healarmor", healArmor, healCoord);
			}
		}
		return result;
	}

	/// <summary>
	/// Armor absorbs first: armor damage is capped at current armor and removed, then HP damage is
	/// attackHP minus the remaining armor, floored at zero and capped at current health. With armor
	/// 10 and health 50, a hit of 30 HP and 4 armor leaves armor 6, deals 24 and leaves 26 health.
	/// </summary>
	public void damageMonster(int attackHP, int attackArmor, string attacker, Vector3 damageCoord)
	{
		// For monsters that have one, the disarm animation plays when the hit's armor damage
		// strips all remaining armor.
		bool loseArmorAnimation = this.haveArmorLoseAnimation && attackArmor > 0 && this.armor > 0 && attackArmor >= this.armor;
		if (loseArmorAnimation)
		{
			this.anim.SetTrigger(this.monsterDisarmoreAnimatorHash);
		}
		bool armorOverflow = attackArmor > this.armor;
		if (armorOverflow)
		{
			attackArmor = this.armor;
		}
		bool hasArmorDamage = attackArmor > 0;
		if (hasArmorDamage)
		{
			this.armor -= attackArmor;
		}
		// The level total counts only the armor actually removed.
		this.MainScript.monstersArmorTaken += attackArmor;
		bool armorNegative = this.armor < 0;
		if (armorNegative)
		{
			this.armor = 0;
		}
		int hpDamage = attackHP - this.armor;
		bool hpDamageNegative = hpDamage < 0;
		if (hpDamageNegative)
		{
			hpDamage = 0;
		}
		bool hpDamageOverHealth = this.health < hpDamage;
		if (hpDamageOverHealth)
		{
			hpDamage = this.health;
		}
		this.health -= hpDamage;
		bool healthNegative = this.health < 0;
		if (healthNegative)
		{
			this.health = 0;
		}
		// Normal monsters show their bar from the first damage on; bosses report both ratios to
		// the boss bar instead.
		if (!this.thisIsBoss)
		{
			this.damageUI.SetActive(true);
			float hpFill = (float)this.health / (float)this.healthMax;
			bool hpFillTooLow = hpFill < 0.05f;
			if (hpFillTooLow)
			{
				hpFill = 0.05f;
			}
			this.hpBar.GetComponent<Image>().fillAmount = hpFill;
			float armorFill = (float)this.armor / (float)this.armorMax;
			bool armorFillTooLow = armorFill < 0.001f;
			if (armorFillTooLow)
			{
				armorFill = 0.001f;
			}
			this.armorBar.GetComponent<Image>().fillAmount = armorFill;
		}
		else
		{
			this.damageUI.GetComponentInChildren<BossHPbarController>().updateHealth((float)this.health / (float)this.healthMax, (float)this.armor / (float)this.armorMax);
		}
		// Only the hit that takes the last health kills; a later hit in the same frame, before the
		// destroy, finds the health already at zero and deals none.
		bool dead = this.health == 0 && hpDamage > 0;
		if (dead)
		{
			// A normal monster leaves an optional poof, is counted as killed and is destroyed; the
			// nut and fair-special counters depend on the attacker string. A boss only loses its
			// colliders and is counted, and is not destroyed here.
			if (!this.thisIsBoss)
			{
				if (!this.noDeathPoof)
				{
					this.createDeathPoof();
				}
				this.MainScript.addMonsterKill(base.gameObject);
				UnityEngine.Object.Destroy(base.gameObject);
				bool byNut = attacker == "nut";
				if (byNut)
				{
					this.MainScript.monstersKilledByNut++;
				}
				bool byFairSpecial = attacker == "fairspecialattack";
				if (byFairSpecial)
				{
					this.MainScript.monstersKilledByFairSpecial++;
				}
			}
			else
			{
				this.disableAllColliders();
				this.MainScript.addMonsterKill(base.gameObject);
			}
		}
		// The 999999999 amount used by the kill methods shows no numbers. When armor was hit, the
		// HP and armor numbers are offset 0.2 to the left and right so they do not overlap.
		bool showNumbers = attackHP != 999999999;
		if (showNumbers)
		{
			bool armorHit = attackArmor > 0;
			if (armorHit)
			{
				this.MainScript.createDamageNumbers("hp", hpDamage, damageCoord - new Vector3(0.2f, 0f, 0f));
				this.MainScript.createDamageNumbers("armor", attackArmor, damageCoord + new Vector3(0.2f, 0f, 0f));
			}
			else
			{
				this.MainScript.createDamageNumbers("hp", hpDamage, damageCoord);
				bool armorHitToo = attackArmor > 0;
				if (armorHitToo)
				{
					this.MainScript.createDamageNumbers("armor", attackArmor, damageCoord);
				}
			}
		}
	}

	/// <summary>
	/// noDeathPoof is set before the lethal hit, so no poof and no onirs result.
	/// </summary>
	public void killMonsterNoDeathPoof()
	{
		this.noDeathPoof = true;
		this.damageMonster(999999999, 999999999, "other", this.getMonsterDamagePointsPosition());
	}

	/// <summary>
	/// Passes 999999999 for both amounts through the normal damage path, so death handling and
	/// counters apply as usual.
	/// </summary>
	public void killMonster()
	{
		this.damageMonster(999999999, 999999999, "other", this.getMonsterDamagePointsPosition());
	}

	/// <summary>
	/// Uses the special prefab if set, otherwise the shared one tinted with deathPoofColor, placed
	/// at deathPoofGizmo and scaled by deathAnimationSize. Sound and volume are passed only when
	/// set. Onirs go to the level total here, so they count only when a poof is made.
	/// </summary>
	public void createDeathPoof()
	{
		GameObject poofPrefab = this.MainScript.MonsterDeathPoof;
		bool hasSpecialPoof = this.specialDeathPoof != null;
		if (hasSpecialPoof)
		{
			poofPrefab = this.specialDeathPoof;
		}
		GameObject poof = UnityEngine.Object.Instantiate(poofPrefab, this.deathPoofGizmo.GetComponent<Transform>().position, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
		bool hasDeathSound = this.deathSound != null;
		if (hasDeathSound)
		{
			poof.GetComponent<MonsterDeathPoofController>().monsterDieSound = this.deathSound;
		}
		bool hasVolume = this.deathSoundVolMultiply != 0f;
		if (hasVolume)
		{
			poof.GetComponent<MonsterDeathPoofController>().deathSoundVolumeMultiply = this.deathSoundVolMultiply;
		}
		bool hasOnirs = this.onirs != 0;
		if (hasOnirs)
		{
			this.MainScript.onirsGotOnLevel += this.onirs;
			poof.GetComponent<MonsterDeathPoofController>().onirs = this.onirs;
		}
		poof.transform.SetParent(this.MainScript.MainGameField.transform);
		poof.transform.localScale = new Vector3(this.deathAnimationSize, this.deathAnimationSize, 0f);
		bool plainPoof = this.specialDeathPoof == null;
		if (plainPoof)
		{
			poof.GetComponent<SpriteRenderer>().color = this.deathPoofColor;
		}
	}

	/// <summary>
	/// Same visual as createDeathPoof, but with the volume multiplier at zero and no onirs or level
	/// totals.
	/// </summary>
	public void createFakeDeathPoof()
	{
		GameObject poofPrefab = this.MainScript.MonsterDeathPoof;
		bool hasSpecialPoof = this.specialDeathPoof != null;
		if (hasSpecialPoof)
		{
			poofPrefab = this.specialDeathPoof;
		}
		GameObject poof = UnityEngine.Object.Instantiate(poofPrefab, this.deathPoofGizmo.GetComponent<Transform>().position, new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
		poof.GetComponent<MonsterDeathPoofController>().deathSoundVolumeMultiply = 0f;
		poof.transform.SetParent(this.MainScript.MainGameField.transform);
		poof.transform.localScale = new Vector3(this.deathAnimationSize, this.deathAnimationSize, 0f);
		bool plainPoof = this.specialDeathPoof == null;
		if (plainPoof)
		{
			poof.GetComponent<SpriteRenderer>().color = this.deathPoofColor;
		}
	}

	/// <summary>
	/// A new slow replaces both the rate and the end time, even if it is weaker or shorter than the
	/// current one.
	/// </summary>
	public void makeSlow(float slowRateNew, float slowTime)
	{
		this.slowUntil = Time.time + slowTime;
		this.slowRate = slowRateNew;
		if (!this.thisMonsterWasSlowed)
		{
			this.MainScript.monstersSlowed++;
			this.thisMonsterWasSlowed = true;
		}
	}

	/// <summary>
	/// Also clears the bool attack parameter for bool-style attackers.
	/// </summary>
	public void stopMonster()
	{
		this.monsterStoped = true;
		if (this.attackBoolean)
		{
			this.anim.SetBool(this.monsterAttackAnimatorHash, false);
		}
	}

	public void unStopMonster()
	{
		this.monsterStoped = false;
	}

	/// <summary>
	/// Covers this object and its direct children only; deeper descendants keep their colliders
	/// enabled.
	/// </summary>
	public void disableAllColliders()
	{
		bool hasCollider = base.GetComponent<Collider2D>() != null;
		if (hasCollider)
		{
			base.GetComponent<Collider2D>().enabled = false;
		}
		foreach (Transform child in base.transform)
		{
			bool childHasCollider = child.GetComponent<Collider2D>() != null;
			if (childHasCollider)
			{
				child.GetComponent<Collider2D>().enabled = false;
			}
		}
	}

	public void enableAllColliders()
	{
		bool hasCollider = base.GetComponent<Collider2D>() != null;
		if (hasCollider)
		{
			base.GetComponent<Collider2D>().enabled = true;
		}
		foreach (Transform child in base.transform)
		{
			bool childHasCollider = child.GetComponent<Collider2D>() != null;
			if (childHasCollider)
			{
				child.GetComponent<Collider2D>().enabled = true;
			}
		}
	}

	/// <summary>
	/// Adds the amount to the sorting order of every SpriteRenderer and particle renderer in the
	/// whole hierarchy; repeated calls add up.
	/// </summary>
	public void offsetLayers(int aOffsetAmount)
	{
		this.addOffsetToChild(base.gameObject.transform, aOffsetAmount);
	}

	private void addOffsetToChild(Transform aChild, int aOffset)
	{
		SpriteRenderer spriteRenderer = aChild.gameObject.GetComponent<SpriteRenderer>();
		bool hasSprite = spriteRenderer;
		if (hasSprite)
		{
			spriteRenderer.sortingOrder += aOffset;
		}
		ParticleSystem particles = aChild.gameObject.GetComponent<ParticleSystem>();
		bool hasParticles = particles;
		if (hasParticles)
		{
			particles.GetComponent<Renderer>().sortingOrder += aOffset;
		}
		foreach (Transform child in aChild.transform)
		{
			this.addOffsetToChild(child, aOffset);
		}
	}

	/// <summary>
	/// Uses a fixed shake amount of 0.08 and a decrease factor of 2 on the Main Camera's
	/// CameraShake, with the given duration.
	/// </summary>
	public void cameraShake(float duration)
	{
		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeAmount = 0.08f;
		GameObject.Find("Main Camera").GetComponent<CameraShake>().decreaseFactor = 2f;
		GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeDuration = duration;
	}
}
