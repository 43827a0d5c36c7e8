/*
 * Runs the combat side of the main game script: it scales freshly spawned monsters by difficulty,
 * counts kills and the kill combo, spawns the hero's force balls and fireballs and the fair's
 * special shot, drops onir pickups, tracks the tree's health and ends the level in defeat or
 * victory. The members share state on this object, chiefly currentCombo, treeHealth,
 * onirsGotOnLevel, gameEnded and the arracksLastTime timestamps. A kill raises the combo and
 * refreshes its counter, a tree hit lowers treeHealth and refreshes the bar, and the bar reaching
 * zero calls gameOver. Both gameOver and levelComplete set gameEnded, work out the onir reward and
 * show their menu. getLevelData turns a text resource into wave and spawn data.
 */
using UnityEngine;
using UnityEngine.UI;
using Kino;
using SmartLocalization;
using Stores;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public partial class GameMainScript : MonoBehaviour
{
    //power modifier from difficulty
    public GameObject updateMonsterPowerByDifficulty(GameObject monster)
    {
        // The component is changed in place and the same GameObject is returned, so callers can
        // wrap Instantiate with this call. Difficulties other than Experienced and Insane leave
        // the stats untouched.
        MonsterController monsterController = monster.GetComponent<MonsterController>();

        if (levelDifficulty == (int)GameDifficulty.Experienced)
        {
            // Level 13 uses smaller multipliers, and on Experienced it leaves attackDamage alone.
            // For example, health 100 on Experienced becomes 500 on other levels but 300 on level
            // 13.
            if (levelNum != 13)
            {
                monsterController.health = Mathf.RoundToInt(monsterController.health * 5);
                monsterController.healthMax = Mathf.RoundToInt(monsterController.healthMax * 5);
                monsterController.armor = Mathf.RoundToInt(monsterController.armor * 5);
                monsterController.armorMax = Mathf.RoundToInt(monsterController.armorMax * 5);
                monsterController.attackDamage = Mathf.RoundToInt(monsterController.attackDamage * 1.5f);
                monsterController.onirs = Mathf.RoundToInt(monsterController.onirs * 2);
            }
            else
            {
                monsterController.health = Mathf.RoundToInt(monsterController.health * 3);
                monsterController.healthMax = Mathf.RoundToInt(monsterController.healthMax * 3);
                monsterController.armor = Mathf.RoundToInt(monsterController.armor * 3);
                monsterController.armorMax = Mathf.RoundToInt(monsterController.armorMax * 3);
                monsterController.onirs = Mathf.RoundToInt(monsterController.onirs * 2);
            }
        }

        if (levelDifficulty == (int)GameDifficulty.Insane)
        {
            // On Insane, health 100 becomes 1000 and attackDamage 8 becomes 16; on level 13 the
            // same monster gets 500 health and 12 attack damage.
            if (levelNum != 13)
            {
                monsterController.health = Mathf.RoundToInt(monsterController.health * 10);
                monsterController.healthMax = Mathf.RoundToInt(monsterController.healthMax * 10);
                monsterController.armor = Mathf.RoundToInt(monsterController.armor * 10);
                monsterController.armorMax = Mathf.RoundToInt(monsterController.armorMax * 10);
                monsterController.attackDamage = Mathf.RoundToInt(monsterController.attackDamage * 2);
                monsterController.onirs = Mathf.RoundToInt(monsterController.onirs * 3);
            }
            else
            {
                monsterController.health = Mathf.RoundToInt(monsterController.health * 5);
                monsterController.healthMax = Mathf.RoundToInt(monsterController.healthMax * 5);
                monsterController.armor = Mathf.RoundToInt(monsterController.armor * 5);
                monsterController.armorMax = Mathf.RoundToInt(monsterController.armorMax * 5);
                monsterController.attackDamage = Mathf.RoundToInt(monsterController.attackDamage * 1.5f);
                monsterController.onirs = Mathf.RoundToInt(monsterController.onirs * 3);
            }
        }

        return monster;
    }

    //adds killed monster
    public void addMonsterKill(GameObject monsterKilled)
    {
        // Every kill extends the combo window to comboMaxInterval seconds from now.
        currentCombo++;
        comboClearTime = Time.time + comboMaxInterval;
        // A lone kill does not refresh the counter, so the combo display only changes from the
        // second kill in a row.
        if (currentCombo > 1)
        {
            updateComboCounter();
        }

        monstersKilledThisLevel++;
        // Only these five family strings have their own counters; any other family is counted in
        // monstersKilledThisLevel alone.
        string family = monsterKilled.GetComponent<MonsterController>().family;
        if (family == "minion")
        {
            minionsKilled++;
        }
        if (family == "cabanini")
        {
            cabaniniKilled++;
        }
        if (family == "dragon")
        {
            dragonsKilled++;
        }
        if (family == "sock")
        {
            socksKilled++;
        }
        if (family == "dogemon")
        {
            dogemonsKilled++;
        }
    }

    //creates damage numbers
    public void createDamageNumbers(string type, int damage, Vector3 position)
    {
        GameObject newDamageNumbers = Instantiate(damageNumbersPrefab);
        // Parenting to the UI container puts the number on the canvas, and the scale is reset to 1
        // so the parent's scale does not shrink or grow it.
        newDamageNumbers.transform.SetParent(gameUIcnt.transform);
        newDamageNumbers.GetComponent<RectTransform>().position = position;
        newDamageNumbers.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        newDamageNumbers.GetComponent<DamageNumbersController>().txt.GetComponent<Text>().text = damage.ToString();

        // Armor damage and armor healing use white text with a thick black outline, HP healing
        // turns green, and any other type keeps the prefab's colors.
        if (type == "armor" || type == "healarmor")
        {
            newDamageNumbers.GetComponent<DamageNumbersController>().txt.GetComponent<Text>().color = new Color(1, 1, 1);
            newDamageNumbers.GetComponent<DamageNumbersController>().txt.GetComponent<Outline>().effectColor = new Color(0, 0, 0);
            newDamageNumbers.GetComponent<DamageNumbersController>().txt.GetComponent<Outline>().effectDistance = new Vector2(3, 3);
        }

        if (type == "healhp")
        {
            newDamageNumbers.GetComponent<DamageNumbersController>().txt.GetComponent<Text>().color = new Color(0, 0.64453F, 0.0588F);
        }
    }

    //updates combo counter UI
    public void updateComboCounter()
    {
        //update it
        if (currentCombo != 0)
        {
            // A zero combo keeps the last text, sprite and colors, so the hidden counter is not
            // blanked.
            comboCounter.GetComponent<Text>().text = "<size=70>x</size>" + currentCombo;
        }

        //show
        if (currentCombo > 1 && !comboCounterCnt.activeSelf)
        {
            comboCounterCnt.SetActive(true);
        }

        //animate scale
        if (currentCombo > 1)
        {
            comboCounterAnimator.SetTrigger(animatorTickHash);
        }

        //calculate size
        float sizeMod = (float)currentCombo / (float)maxComboSizeOn;
        Color calculatedColor = new Color(1, 1, 1);
        // Below 10 kills the counter stays white on the sprite at index 1; the tiers at 10, 25, 50
        // and 100 move through yellow, gold, orange and red with sprites 2 to 5.
        Sprite calculatedSprite = comboBGsprites[1];

        if (sizeMod > 1f) { sizeMod = 1f; }

        comboCounterCnt.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1) * (sizeMod * (maxComboSize - minComboSize) + minComboSize);

        //color
        if (currentCombo >= 100) 
        { 
            calculatedColor = new Color(255f / 255f, 44f / 255f, 44f / 255f);
            calculatedSprite = comboBGsprites[5];
        }
        else if (currentCombo >= 50) 
        { 
            calculatedColor = new Color(255f / 255f, 100f / 255f, 0f);
            calculatedSprite = comboBGsprites[4];
        }
        else if (currentCombo >= 25) 
        { 
            calculatedColor = new Color(255f / 255f, 195f / 255f, 0f);
            calculatedSprite = comboBGsprites[3];
        }
        else if (currentCombo >= 10) 
        { 
            calculatedColor = new Color(255f / 255f, 241f / 255f, 0f);
            calculatedSprite = comboBGsprites[2];
        }

        if (currentCombo != 0)
        {
            comboBGimg.GetComponent<Image>().sprite = calculatedSprite;
            comboCounter.GetComponent<Text>().color = calculatedColor;
            comboCLabel.GetComponent<Text>().color = calculatedColor;
        }

        // Each combo achievement is granted once, checked against GameControl.achievementsGiven,
        // so reaching 100 at once grants all four thresholds in the same call.
        if (currentCombo >= 10 && !GameControl.achievementsGiven[(int)GameAchievements.AchievementIDs.Combo_Hunter_Lesser])
        {
            gameControlScript.addAchievement((int)GameAchievements.AchievementIDs.Combo_Hunter_Lesser, 1);
        }
        if (currentCombo >= 25 && !GameControl.achievementsGiven[(int)GameAchievements.AchievementIDs.Combo_Hunter_Greater])
        {
            gameControlScript.addAchievement((int)GameAchievements.AchievementIDs.Combo_Hunter_Greater, 1);
        }
        if (currentCombo >= 50 && !GameControl.achievementsGiven[(int)GameAchievements.AchievementIDs.Combo_Monster])
        {
            gameControlScript.addAchievement((int)GameAchievements.AchievementIDs.Combo_Monster, 1);
        }
        if(currentCombo >= 100 && !GameControl.achievementsGiven[(int)GameAchievements.AchievementIDs.Combo_Godlike])
        {
            gameControlScript.addAchievement((int)GameAchievements.AchievementIDs.Combo_Godlike, 1);
        }
    }

    public void createOnirs(Vector2 position, int onirsToSpawnNow)
    {
        // Zero or a negative count spawns nothing.
        if (onirsToSpawnNow > 0)
        {
            // Integer division picks the split; for 38 onirs it gives 38 / 15 = 2 large, (38 % 15)
            // / 4 = 8 / 4 = 2 medium and 8 % 4 = 0 small pickups.
            int largePickups = Mathf.FloorToInt(onirsToSpawnNow / 15);
            int mediumPickups = Mathf.FloorToInt((onirsToSpawnNow % 15) / 4);
            // This count is taken from what remains after the larger pickups.
            int smallPickups = (onirsToSpawnNow % 15) % 4;

            // Large, medium and small pickups differ only in the baseSize handed to
            // OnirInGameController; all of them start at the same position.
            if (largePickups > 0)
            {
                for (int i = 0; i < largePickups; i++)
                {
                    GameObject newOnir = Instantiate(onirSprite, position, new Quaternion(0, 0, 0, 0)) as GameObject;

                    newOnir.transform.SetParent(MainGameField.transform);
                    newOnir.GetComponent<OnirInGameController>().baseSize = 0.8f;
                }
            }

            if (mediumPickups > 0)
            {
                for (int i = 0; i < mediumPickups; i++)
                {
                    GameObject newOnir = Instantiate(onirSprite, position, new Quaternion(0, 0, 0, 0)) as GameObject;

                    newOnir.transform.SetParent(MainGameField.transform);
                    newOnir.GetComponent<OnirInGameController>().baseSize = 0.6f;
                }
            }

            if (smallPickups > 0)
            {
                for (int i = 0; i < smallPickups; i++)
                {
                    GameObject newOnir = Instantiate(onirSprite, position, new Quaternion(0, 0, 0, 0)) as GameObject;

                    newOnir.transform.SetParent(MainGameField.transform);
                    newOnir.GetComponent<OnirInGameController>().baseSize = 0.4f;
                }
            }

        }
    }

    public void startFairSpecialAttack()
    {
        // The cooldown timestamps are only recorded when a monster is in reach, so pressing the
        // button with no target uses up nothing.
        GameObject target = FindFairClosestEnemy();
        if(target != null)
        {
            fairSpecialLastUsed = Time.time;
            arracksLastTime[(int)fairSpecialAttacksIds.Fair] = Time.time;
            fair.GetComponent<FairController>().prepareFairSpecialAttack();
        }

        // Clearing the EventSystem selection stops the pressed button keeping UI focus.
        EventSystemManager.SetSelectedGameObject(null);
    }

    public void makeFairSpecialAttack()
    {
        // The target is looked up again because monsters can die between the preparation and the
        // shot; the result only decides whether to fire, as the projectile is not aimed at it.
        GameObject target = FindFairClosestEnemy();
        if (target != null)
        {
            GameObject bullet = Instantiate(fairSpecialProjectile, fairFirePositionGizmo.GetComponent<Transform>().position, new Quaternion()) as GameObject;
            bullet.transform.SetParent(MainGameField.transform);
            // The shot always leaves along (4, 1), about 14 degrees above the positive x axis,
            // scaled to fairProjectileSpeed.
            bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 1);
            bullet.GetComponent<Rigidbody2D>().velocity = bullet.GetComponent<Rigidbody2D>().velocity.normalized * fairProjectileSpeed;
            playSound(fairSpecialAttackSound, 0.25f, 0.3f);
            fairUsedOnThisLevel++;

            checkTimeLimitAttacksAchievement();
        }
        else
        {
            // With no target the last-used time recorded by startFairSpecialAttack is reset to 0.
            fairSpecialLastUsed = 0;
        }
    }

    //finds the closest enemy
    private GameObject FindFairClosestEnemy()
    {
        GameObject[] gos;
        // Only objects tagged Monster that carry a MonsterController and lie left of
        // monstersFieldToX are candidates; the method returns null when none qualify.
        gos = GameObject.FindGameObjectsWithTag("Monster");
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = fair.transform.position;

        foreach (GameObject go in gos)
        {
            if (go.GetComponent<MonsterController>() != null)
            {
                if (go.transform.position.x < monstersFieldToX)
                {
                    Vector3 diff = go.transform.position - position;
                    // Squared distance orders candidates the same way as real distance without a
                    // square root; with the strict comparison the first of two equally close
                    // monsters wins.
                    float curDistance = diff.sqrMagnitude;
                    if (curDistance < distance)
                    {
                        closest = go;
                        distance = curDistance;
                    }
                }
            }
        }

        return closest;
    }

    public void makeForceBall()
    {
        energyShots++;

        //spread
        if (ForceBallNextShotData.type == "ForceArrowSpread")
        {
            // Each spread shot carries forceBallSpreadPower percent of the full damage, HP rounded
            // and armor floored. With 40 HP damage and 50 percent, every shot deals 20.
            int individualShotDamageHP = Mathf.RoundToInt(FroceBallDamageHP * forceBallSpreadPower / 100f);
            int individualShotDamageArmor = Mathf.FloorToInt(FroceBallDamageArmor * forceBallSpreadPower / 100f);
            // Maps the shot's HP damage linearly from the minForceBallPower to maxForceBallPower
            // range onto the nimForceBallSize to maxForceBallSize range.
            float individualShotScale = ((float)individualShotDamageHP - minForceBallPower) / ((float)maxForceBallPower - minForceBallPower) * ((maxForceBallSize - nimForceBallSize)) + nimForceBallSize;

            //shoting
            float middleAngleShift = ((forceBallSpreadShots - 1) * forceBallSpreadShotsAngle) / 2f;

            for (int i = 0; i < forceBallSpreadShots; i++)
            {
                float currentShotAngle = ForceBallNextShotData.angle + middleAngleShift - (forceBallSpreadShotsAngle * i);

                GameObject NewForceBall = Instantiate(ForceBall, HeroFirePositionZigmo.GetComponent<Transform>().position, Quaternion.AngleAxis(currentShotAngle, Vector3.forward)) as GameObject;
                NewForceBall.transform.SetParent(MainGameField.transform);

                // The prefab's unscaled size is stored in baseScale before the power scale is
                // applied, so ForceBallMover keeps the original size alongside the scaled one.
                NewForceBall.GetComponent<ForceBallMover>().baseScale = NewForceBall.transform.localScale;
                NewForceBall.transform.localScale = NewForceBall.transform.localScale * individualShotScale;

                Rigidbody2D newForceBallRB = NewForceBall.GetComponent<Rigidbody2D>();
                // The force is relative to the ball's own rotation, so the angle chosen at
                // Instantiate decides the direction of flight.
                newForceBallRB.AddRelativeForce(Vector2.right * ForceBallSpeed);
                newForceBallRB.velocity = newForceBallRB.velocity.normalized * ForceBallSpeed;

                NewForceBall.GetComponent<ForceBallMover>().damageHP = individualShotDamageHP;
                NewForceBall.GetComponent<ForceBallMover>().damageArmor = individualShotDamageArmor;
            }

            // Spread and spear shots stamp their arracksLastTime slot and then check the
            // time-limited attacks achievement; the plain shot does neither.
            arracksLastTime[(int)fairSpecialAttacksIds.ForceBallSpread] = Time.time;
            checkTimeLimitAttacksAchievement();
        }
        else
        {
            //not spread
            GameObject NewForceBall = Instantiate(ForceBall, HeroFirePositionZigmo.GetComponent<Transform>().position, Quaternion.AngleAxis(ForceBallNextShotData.angle, Vector3.forward)) as GameObject;
            NewForceBall.transform.SetParent(MainGameField.transform);
            NewForceBall.GetComponent<ForceBallMover>().baseScale = NewForceBall.transform.localScale;

            Rigidbody2D newForceBallRB = NewForceBall.GetComponent<Rigidbody2D>();
            newForceBallRB.AddRelativeForce(Vector2.right * ForceBallSpeed);
            newForceBallRB.velocity = newForceBallRB.velocity.normalized * ForceBallSpeed;

            NewForceBall.GetComponent<ForceBallMover>().damageHP = FroceBallDamageHP;
            NewForceBall.GetComponent<ForceBallMover>().damageArmor = FroceBallDamageArmor;

            //spear - dmg up
            if (ForceBallNextShotData.type == "ForceArrowSpear")
            {
                // The spear multiplies both damages by forceBallSpearPowerMultiply, overriding the
                // plain values set just above.
                NewForceBall.GetComponent<ForceBallMover>().damageHP = Mathf.RoundToInt(FroceBallDamageHP * forceBallSpearPowerMultiply);
                NewForceBall.GetComponent<ForceBallMover>().damageArmor = Mathf.RoundToInt(FroceBallDamageArmor * forceBallSpearPowerMultiply);

                NewForceBall.GetComponent<ForceBallMover>().pearceTargets = forceBallSpearTargets;
                // The per-target loss is a percent of the unmultiplied base damage. With 40 HP
                // damage and a 25 percent fade, each pierced target takes 10 off the HP damage.
                NewForceBall.GetComponent<ForceBallMover>().pearceDamageHpReduction = (int)(FroceBallDamageHP * forceBallSpearPowerFade / 100f);
                NewForceBall.GetComponent<ForceBallMover>().pearceDamageArmorReduction = (int)(FroceBallDamageArmor * forceBallSpearPowerFade / 100f);

                arracksLastTime[(int)fairSpecialAttacksIds.ForceBallSpear] = Time.time;
                checkTimeLimitAttacksAchievement();
            }

            // The scale is read back from the mover after the spear branch, so a spear shot grows
            // with its raised damage; it is capped at maxForceBallSize but has no lower bound.
            float newForceBallScale = ((float)NewForceBall.GetComponent<ForceBallMover>().damageHP - minForceBallPower) / ((float)maxForceBallPower - minForceBallPower) * ((maxForceBallSize - nimForceBallSize)) + nimForceBallSize;

            if (newForceBallScale > maxForceBallSize) { newForceBallScale = maxForceBallSize; }

            NewForceBall.transform.localScale = NewForceBall.transform.localScale * newForceBallScale;

        }

    }

    public void makeFireBall()
    {
        fireballShots++;

        // Fireball size follows armor damage with the same linear mapping as the force ball. With
        // a power range of 10 to 50, sizes 1 to 2 and damage 30, the scale is 1.5.
        float newFireBallScale = ((float)FireBallDamageArmor - minFireBallPower) / ((float)maxFireBallPower - minFireBallPower) * ((maxFireBallSize - nimFireBallSize)) + nimFireBallSize;
        
        GameObject NewFireBall = Instantiate(FireBall, HeroFirePositionZigmo.GetComponent<Transform>().position, new Quaternion()) as GameObject;
        NewFireBall.transform.SetParent(MainGameField.transform);

        NewFireBall.transform.localScale = NewFireBall.transform.localScale * newFireBallScale;

        // Uses the same mapping with the size range divided by 1.5; the example above gives 0.5 ×
        // 1 / 1.5 + 1 ≈ 1.33.
        NewFireBall.GetComponent<FireBallMover>().fireballScaleMod = ((float)FireBallDamageArmor - minFireBallPower) / ((float)maxFireBallPower - minFireBallPower) * ((maxFireBallSize - nimFireBallSize)) / 1.5f + nimFireBallSize;

        Rigidbody2D newFireBallRB = NewFireBall.GetComponent<Rigidbody2D>();

        // FireBallSpeed is passed as the flight time, so a larger value makes a slower, higher arc
        // toward the target.
        newFireBallRB.velocity = calculateBestThrowSpeed(HeroFirePositionZigmo.GetComponent<Transform>().position, FireBallNextShotData.target, FireBallSpeed);

        // The target y is handed to the mover next to the arc velocity set above.
        NewFireBall.GetComponent<FireBallMover>().targetY = FireBallNextShotData.target.y;

        // A target marker is placed at the landing point and scaled by FireBallRadius, then handed
        // to the mover through targetArcane.
        GameObject targetArcane = Instantiate(fireballTargetArcane, new Vector3(FireBallNextShotData.target.x, FireBallNextShotData.target.y), new Quaternion(0f, 0f, 0f, 0f)) as GameObject;
        targetArcane.transform.SetParent(MainGameField.transform);
        targetArcane.transform.localScale *= FireBallRadius;
        
        NewFireBall.GetComponent<FireBallMover>().targetArcane = targetArcane;

        // Only the Arsen and Slow variants copy extra stats onto the mover and stamp their
        // timestamp; the simple fireball adds nothing beyond the base shot.
        if(FireBallNextShotData.type == "fireBallArsen")
        {
            NewFireBall.GetComponent<FireBallMover>().arsenDamage = fireBallArsenDamage;
            NewFireBall.GetComponent<FireBallMover>().arsenSize = fireBallArsenSize;
            NewFireBall.GetComponent<FireBallMover>().arsenDamageInterval = fireBallArsenDamagePeriod;
            NewFireBall.GetComponent<FireBallMover>().arsenLifeTime = fireBallArsenLifeTime;

            arracksLastTime[(int)fireBallAttacksIds.FireballArsen] = Time.time;
            checkTimeLimitAttacksAchievement();
        }

        if (FireBallNextShotData.type == "fireBallSlow")
        {
            NewFireBall.GetComponent<FireBallMover>().slowRate = fireBallSlowRate;
            NewFireBall.GetComponent<FireBallMover>().slowTime = fireBallSlowTime;

            arracksLastTime[(int)fireBallAttacksIds.FireballSlow] = Time.time;
            checkTimeLimitAttacksAchievement();
        }

    }

    //shifts y speed so ball hit right place
    private Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget)
    {
        // The horizontal part keeps both x and z and only y is zeroed, so any z difference also
        // counts toward the horizontal distance.
        Vector3 toTarget = target - origin;
        Vector3 toTargetXZ = toTarget;
        toTargetXZ.y = 0;

        // calculate xz and y
        float y = toTarget.y;
        float xz = toTargetXZ.magnitude;

        // calculate starting speeds for xz and y. Physics forumulase deltaX = v0 * t + 1/2 * a * t * t
        // where a is "-gravity" but only on the y plane, and a is 0 in xz plane.
        // so xz = v0xz * t => v0xz = xz / t
        // and y = v0y * t - 1/2 * gravity * t * t => v0y * t = y + 1/2 * gravity * t * t => v0y = y / t + 1/2 * gravity * t
        float t = timeToTarget;
        // Example with origin (0, 0), target (6, −2), t = 1 and gravity 9.81: v0y = −2 + 4.905 =
        // 2.905 and v0xz = 6, so the result is (6, 2.905, 0).
        float v0y = y / t + 0.5f * Physics.gravity.magnitude * t;
        float v0xz = xz / t;

        // create result vector for calculated starting speeds
        Vector3 result = toTargetXZ.normalized;        // get direction of xz but with magnitude 1
        result *= v0xz;                                // set magnitude of xz to v0xz (starting speed in xz plane)
        result.y = v0y;                                // set y to v0y (starting speed of y plane)

        return result;
    }

    public void createNutThroughArcane(GameObject button)
    {
        // Before the cooldown has run out the call does nothing.
        if (nutLastUsed + nutCooldown <= Time.time)
        {
            // The marker starts at the pressed button's position, and the dragging flag and
            // reference are kept for the drag handling that follows.
            GameObject newNutArcane = Instantiate(nutArcane, button.GetComponent<Transform>().position, new Quaternion(0, 0, 0, 0)) as GameObject;
            newNutArcane.transform.SetParent(MainGameField.transform);
            nutArcaneDragging = true;
            nutArcaneDragged = newNutArcane;

            HeroScript.nutAimStart();
        }
    }

    public void updateHPbar()
    {
        // Level 1-0-1 skips the whole update, including the game over check, so the tree cannot be
        // lost there through this path.
        if (gameControlScript.currentLevelToStart == "1-0-1") { return; }
        //check for out of bounds
        if (treeHealth < 0) { treeHealth = 0; }

        // The bar fill and the heartbeat rate both get the health ratio from 0 to 1; 30 of 120
        // health gives 0.25.
        float newHPbarX = (float)treeHealth / (float)treeHealthMax;
        treeHealthBar.GetComponent<Image>().fillAmount = newHPbarX;
        treeHealthBarMainObj.GetComponent<HPBarController>().setHeartBeatRate(newHPbarX);
        treeHealthBarText.GetComponent<Text>().text = treeHealth + "/" + treeHealthMax;

        //if hp 0
        if (treeHealth == 0 && !gameEnded)
        {
            gameOver();
        }
    }

    public void attackTreeHit(int attackDamage)
    {
        // A zero-damage hit returns before giveOnirsForCombo, so it does not touch the combo
        // payout.
        if(attackDamage == 0) { return; }
        giveOnirsForCombo();
        treeHealth -= attackDamage;
        if (treeHealth < 0) { treeHealth = 0; }

        updateHPbar();
        // Each hit pushes back the start of the yellow trailing bar's depletion by
        // delayToYellowLineDepleat.
        nextTimeYellowDepleatStart = Time.time + delayToYellowLineDepleat;
    }

    public void changeWeapon(string newWeaponType)
    {
        // Weapons form two groups; the current group comes from the name in selectedWeapon, and
        // any argument other than FireBall means the force ball group.
        string currentWeaponGroup = "ForceBall";
        string newWeaponGroup = "ForceBall";

        if (selectedWeapon == "fireBallSimple" || selectedWeapon == "fireBallArsen" || selectedWeapon == "fireBallSlow")
        {
            currentWeaponGroup = "FireBall";
        }
        if (newWeaponType == "FireBall")
        {
            newWeaponGroup = "FireBall";
        }

        // Switching groups restores the variant last chosen in the new group and moves the glow
        // overlay to its button.
        if (currentWeaponGroup != newWeaponGroup)
        {
            //switching between magic and fire
            forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = false;
            fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = false;

            if (newWeaponGroup == "ForceBall")
            {
                selectedWeapon = selectedForceBallWeapon;
                forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = true;
            }
            if (newWeaponGroup == "FireBall")
            {
                selectedWeapon = selectedFireBallWeapon;
                fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = true;
            }
        }
        else
        {
            //same group selected - toggle its variant
            if (newWeaponGroup == "ForceBall" && foreceBallSpearAvailible && foreceBallSpreadAvailible)
            {
                forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = true;
                fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = false;

                // The front button takes the new variant's icon and glow while the back button
                // shows the other variant.
                if (selectedForceBallWeapon == "ForceArrowSpear")
                {
                    selectedForceBallWeapon = "ForceArrowSpread";
                    forceBallButton.GetComponent<Image>().sprite = forceBallIconSpreadTexture;
                    forceBallButtonBack.GetComponent<Image>().sprite = forceBallIconSpearTexture;
                    forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = forceBallIconSpreadTextureGlow;
                }
                else if (selectedForceBallWeapon == "ForceArrowSpread")
                {
                    selectedForceBallWeapon = "ForceArrowSpear";
                    forceBallButton.GetComponent<Image>().sprite = forceBallIconSpearTexture;
                    forceBallButtonBack.GetComponent<Image>().sprite = forceBallIconSpreadTexture;
                    forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = forceBallIconSpearTextureGlow;
                }

                // A stored variant name other than the two checked keeps its value and is still
                // copied into selectedWeapon.
                selectedWeapon = selectedForceBallWeapon;
            }

            if (newWeaponGroup == "FireBall" && fireBallArsenAvailible && fireBallSlowAvailible)
            {
                forceBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = false;
                fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().enabled = true;

                if (selectedFireBallWeapon == "fireBallArsen")
                {
                    selectedFireBallWeapon = "fireBallSlow";
                    fireBallButton.GetComponent<Image>().sprite = fireBallIconSlowTexture;
                    fireBallButtonBack.GetComponent<Image>().sprite = fireBallIconArsenTexture;
                    fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = fireBallIconSlowTextureGlow;
                }
                else if (selectedFireBallWeapon == "fireBallSlow")
                {
                    selectedFireBallWeapon = "fireBallArsen";
                    fireBallButton.GetComponent<Image>().sprite = fireBallIconArsenTexture;
                    fireBallButtonBack.GetComponent<Image>().sprite = fireBallIconSlowTexture;
                    fireBallButton.transform.Find("GlowOverlay").GetComponent<Image>().sprite = fireBallIconArsenTextureGlow;
                }

                selectedWeapon = selectedFireBallWeapon;
            }
        }

        EventSystemManager.SetSelectedGameObject(null);
    }

    public void gameOver()
    {
        // gameEnded is set first so updateHPbar will not start a second game over.
        gameEnded = true;

        //stop animation
        HeroScript.StopAllFireAnimations();
        HeroScript.lookAngle = 0;

        //give all onirs
        giveOnirsForCombo();

        //turn off glitches
        Camera.main.gameObject.GetComponent<AnalogGlitch>().enabled = false;
        Camera.main.gameObject.GetComponent<DigitalGlitch>().enabled = false;

        //freeze monsters
        GameObject[] gos;
        gos = GameObject.FindGameObjectsWithTag("Monster");
        foreach (GameObject go in gos)
        {
            if (go.GetComponent<MonsterController>() != null)
            {
                // Monsters are stopped in place rather than removed, while every projectile with
                // the four tags below is destroyed.
                go.GetComponent<MonsterController>().stopMonster();
            }
        }
        // The yellow trailing bar is emptied at once instead of waiting for its depletion.
        treeHealthBarYellow.GetComponent<Image>().fillAmount = 0f;

        //stop all bullets
        GameObject[] bullets;
        bullets = GameObject.FindGameObjectsWithTag("FairProjectile");
        foreach (GameObject bullet in bullets)
        {
            Destroy(bullet);
        }

        //stop all special bullets
        GameObject[] specialBullets;
        specialBullets = GameObject.FindGameObjectsWithTag("FairProjectileSpecial");
        foreach (GameObject specialBullet in specialBullets)
        {
            Destroy(specialBullet);
        }

        //stop all force balls
        GameObject[] forceballs;
        forceballs = GameObject.FindGameObjectsWithTag("ForceBall");
        foreach (GameObject forceball in forceballs)
        {
            Destroy(forceball);
        }

        //stop all fire balls
        GameObject[] fireballs;
        fireballs = GameObject.FindGameObjectsWithTag("FireBall");
        foreach (GameObject fireball in fireballs)
        {
            Destroy(fireball);
        }

        //analytics
        gameControlScript.googleAnalytics.LogEvent(
        "Level Failed",             // category (required)
        gameControlScript.currentLevelToStart,     // action (required)
        string.Empty,               // label
        0);                         // value
        gameControlScript.googleAnalytics.DispatchHits();

        // Time scale is restored to 1 before the defeat menu is created.
        Time.timeScale = 1;
        GameObject Looseform = Instantiate(LooseMenu, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0)) as GameObject;

        // Bonuses stack on the running total and a defeat then halves it. Example: 200 onirs, 10
        // percent bonus gives 220, 50 percent ad bonus gives 330, the permanent bonus doubles to
        // 660 and halving leaves 330.
        onirsGotOnLevel += Mathf.RoundToInt(onirsGotOnLevel * (onirsBonus / 100f));

        if (onirsBonusAds > 0)
        {
            onirsGotOnLevel += Mathf.RoundToInt(onirsGotOnLevel * (onirsBonusAds / 100f));
        }

        if(gameControlScript.permanentBonusOnirs)
        {
            onirsGotOnLevel *= 2;
        }

        onirsGotOnLevel = Mathf.RoundToInt(onirsGotOnLevel * 0.5f);

        Looseform.GetComponent<LooseMenuScript>().onirs = onirsGotOnLevel;
    }

    //player wins
    public void levelComplete()
    {
        gameEnded = true;

        //stop animation
        HeroScript.StopAllFireAnimations();
        HeroScript.lookAngle = 0;

        // Unlike gameOver, time scale is restored before the combo payout and the other cleanup.
        Time.timeScale = 1;

        //give all onirs
        giveOnirsForCombo();

        //turn off glitches
        Camera.main.gameObject.GetComponent<AnalogGlitch>().enabled = false;
        Camera.main.gameObject.GetComponent<DigitalGlitch>().enabled = false;

        //break boss overkiller link
        if (GameObject.FindGameObjectWithTag("BossHPBar") != null)
        {
            Destroy(GameObject.FindGameObjectWithTag("BossHPBar"));
        }

        //money for the story
        if (levelNum == 13 && levelSeason >= 1 && levelSeason <= 4)
        {
            if (!gameControlScript.levelsOpen[(levelSeason + 1).ToString() + "-1"])
            {
                if (levelSeason == 1) { onirsGotOnLevel += 1000; }
                if (levelSeason == 2) { onirsGotOnLevel += 2500; }
                if (levelSeason == 3) { onirsGotOnLevel += 3000; }
                if (levelSeason == 4) { onirsGotOnLevel += 4000; }
            }
        }

        //analytics
        gameControlScript.googleAnalytics.LogEvent(
        "Level Completed",          // category (required)
        gameControlScript.currentLevelToStart,  // action (required)
        string.Empty,               // label
        0);                         // value
        gameControlScript.googleAnalytics.DispatchHits();

        //show victory menu
        GameObject WinForm = Instantiate(VictoryMenu, new Vector3(0, 0, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
        // Life percent is the remaining tree health rounded, so 75 of 100 gives 75.
        WinForm.GetComponent<VictoryMenuScript>().lifePercents = Mathf.RoundToInt((float)treeHealth / (float)treeHealthMax * 100);

        // The story bonus is added before the percentage bonuses, so they multiply it too: 1000
        // with a 10 percent bonus becomes 1100; victories are not halved.
        onirsGotOnLevel += Mathf.RoundToInt(onirsGotOnLevel * (onirsBonus / 100f));

        if (onirsBonusAds > 0)
        {
            onirsGotOnLevel +=  Mathf.RoundToInt(onirsGotOnLevel * (onirsBonusAds / 100f));
        }

        if(gameControlScript.permanentBonusOnirs)
        {
            onirsGotOnLevel *= 2;
        }

        WinForm.GetComponent<VictoryMenuScript>().onirs = onirsGotOnLevel;
    }

    public void GotoMainMenu()
    {
        // The scene is loaded by the name of the mainMenuScene field.
        SceneManager.LoadScene(mainMenuScene.name);
    }

    //gets level data
    public LevelData getLevelData(string level)
    {
        // A missing resource leaves asset null, and the method then throws on asset.text.
        TextAsset asset = Resources.Load("Levels/" + level) as TextAsset;

        // Splitting on both \n and \r and dropping empty entries handles both line endings and
        // skips blank lines.
        string[] dataLines = asset.text.Split(new char[] { '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);

        //create empty array - correct size
        LevelData newLevelData = new LevelData(dataLines.Length - 2);

        newLevelData.name = dataLines[0];
        newLevelData.music = dataLines[1];

        //read all waves
        for (int i = 2; i < dataLines.Length; i++)
        {
            // A wave line reads like 12.5|minion;2;0.5|minion;3;0, giving a start time of 12.5
            // followed by one entry per spawn.
            string[] waveData = dataLines[i].Split(new char[] { '|' });

            //create empty wave
            WaveData newWave = new WaveData(waveData.Length - 1);

            //wave time
            newWave.timestart = System.Convert.ToSingle(waveData[0], System.Globalization.CultureInfo.InvariantCulture);
            for (int y = 1; y < waveData.Length; y++)
            {
                //monsters
                string[] monstersData = waveData[y].Split(new char[] { ';' });

                //create empty monster spawn
                MonsterSpawnData newMonsterSpawn = new MonsterSpawnData();

                //empty monster
                newMonsterSpawn.monster = monstersData[0];
                // Each spawn entry is monster;position;xshift, with position an integer and xshift
                // a float.
                newMonsterSpawn.position = int.Parse(monstersData[1]);
                newMonsterSpawn.xshift = System.Convert.ToSingle(monstersData[2], System.Globalization.CultureInfo.InvariantCulture);

                //write to array element
                newWave.monsters[y - 1] = newMonsterSpawn;

            }

            //write to array element within array
            newLevelData.waves[i - 2] = newWave;
        }


        return newLevelData;
    }

    public int countEnemies()
    {
        GameObject[] gos;
        // Unlike FindFairClosestEnemy this counts every tagged monster with a MonsterController,
        // with no limit on x.
        gos = GameObject.FindGameObjectsWithTag("Monster");

        int enemiesCounter = 0;

        foreach (GameObject go in gos)
        {
            if (go.GetComponent<MonsterController>() != null)
            {
                enemiesCounter++;
            }
        }

        return enemiesCounter;
    }
}
