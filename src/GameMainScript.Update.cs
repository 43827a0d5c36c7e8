/*
 * Runs the per-frame level loop and the player actions it drives. Each unpaused frame, Update
 * expires timed power-ups, eases the time scale toward its target, recounts enemies every half
 * second, settles combos, moves the progress bar and turns touches into aiming. It also
 * regenerates tree health, spawns scheduled waves, refreshes the two ability cooldown overlays,
 * checks for level completion, fires the fair projectile and shows the tutorial prefabs. Touches
 * feed inputActiveParse while held and endOfActiveInput on release, which drops or cancels a
 * dragged nut. usePowerUp sets stats and an end time that Update later reverts, and userAddStats
 * folds the per-level counters into the persistent totals and achievements on gameControlScript.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class GameMainScript : MonoBehaviour {
    /// <summary>
    /// The whole method is skipped while Time.timeScale is 0, including the Escape check and the
    /// easing below, so nothing in this method can raise the time scale again once it reaches 0.
    /// </summary>
    void Update() {
        if (Time.timeScale == 0) {
            return;
        }
        if (gameEnded) {
            return;
        }

        // The floor of 0.05 keeps the easing below from ever settling the time scale at 0, which
        // the first check would treat as frozen, leaving the loop stuck.
        if (targetTimeScale < 0.05f) {
            targetTimeScale = 0.05f;
        }


        // activePowerUp is -1 when no timed power-up runs. Type 0 reverts damage to the base
        // values and type 1 reverts fire rates. Type 2 has no stat to revert here, so only its
        // particle emission is switched off.
        if (activePowerUp != -1 && activePowerupEndTime <= Time.time) {
            if (activePowerUp == 0) {
                FroceBallDamageHP = FroceBallDamageHPbase;
                FroceBallDamageArmor = FroceBallDamageArmorBase;
                FireBallDamageHP = FireBallDamageHPbase;
                FireBallDamageArmor = FireBallDamageArmorBase;
            }
            if (activePowerUp == 1) {
                HeroScript.setArrowFireRate(FroceBallFireRateBase);
                HeroScript.setFireBallFireRate(FireBallFireRateBase);
            }
            // powerUpHeroLightups is indexed by power-up type. A null entry means that type has no
            // particle effect to toggle.
            if (powerUpHeroLightups[activePowerUp] != null) {
                var thisEmission = powerUpHeroLightups[activePowerUp].GetComponent<ParticleSystem>().emission;
                thisEmission.enabled = false;
            }
            activePowerUp = -1;
        }

        if (Input.GetKeyDown(KeyCode.Escape) && !gameOnPause) {
            pauseMenuScript.openMenu();
        }

        // Each frame closes 2% of the remaining gap, so the rate depends on frame rate, not
        // seconds. For example, going from 1 toward 0.3 gives a diff of 0.7 and a new scale of
        // 0.986. It snaps to the target once the gap is within 0.01.
        if (gameOnPause) {
            Time.timeScale = 0;
        } else {
            if (Time.timeScale != targetTimeScale) {
                var diff = Time.timeScale - targetTimeScale;
                if (Mathf.Abs(diff) > 0.01)
                    Time.timeScale -= diff * 0.02f;
                else
                    Time.timeScale = targetTimeScale;
            }
        }

        // A value of 0 means no automatic close is pending. closeDialogTablet sets it back to 0.
        if (closeDialogTabletTime != 0 && closeDialogTabletTime <= Time.time) {
            closeDialogTablet();
        }

        // enemiesRecounted marks a count taken this frame. The forced-wave and level-complete
        // checks act only on a fresh count, so they run at most every 0.5 s unless a wave spawn
        // recounts.
        bool enemiesRecounted = false;
        if (lastEnemiesRecount + 0.5f < Time.time) {
            currentEnemiesAlive = countEnemies();
            enemiesRecounted = true;
            lastEnemiesRecount = Time.time;
        }

        // Once comboClearTime passes, giveOnirsForCombo pays out the combo and resets it to 0.
        if (currentCombo > 0 && comboClearTime < Time.time) {
            giveOnirsForCombo();
        }

        if (currentCombo < 2 && comboCounterCnt.activeSelf) {
            comboCounterCnt.SetActive(false);
        }

        // The guard avoids dividing by zero before a level's times are set. levelTimeSkipped moves
        // the bar forward when waves are forced early. Example: start 10, end 110, time 60,
        // nothing skipped gives factor 0.5 and x = -30 - 320 = -350.
        if (levelEndTime != levelStartTime) {
                var factor = (Time.time + levelTimeSkipped - levelStartTime) / (levelEndTime - levelStartTime);
                if (factor > 1)
                    factor = 1;
                if (factor < 0)
                    factor = 0;
                levelProgressBarPointer.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30 - 640 * factor, 0);
        }

        // This is a one-shot timer. It is zeroed before the decor is created, so it spawns only
        // once per arming.
        if (decorTimeCreate > 0 && decorTimeCreate < Time.time) {
            decorTimeCreate = 0;
            var decor = Instantiate(decorPrefabs[selectedDecorPrefab]);
            decor.transform.SetParent(MainGameField.transform);
        }

        // Began, Moved and Stationary touches aim, but only touch indices 0 to 3 do so. Any other
        // phase, such as Ended or Canceled, calls endOfActiveInput, which can happen on several
        // frames in a row.
        for (var iTouch = 0; iTouch < Input.touchCount; iTouch++) {
            if (Input.GetTouch(iTouch).phase == TouchPhase.Began ||
                Input.GetTouch(iTouch).phase == TouchPhase.Moved ||
                Input.GetTouch(iTouch).phase == TouchPhase.Stationary
                ) {
                if (iTouch <= 3) {
                    inputActiveParse(Camera.main.ScreenToWorldPoint(Input.GetTouch(iTouch).position));
                }
            } else {
                endOfActiveInput();
            }
        }


        // The timestamp resets on every interval even at full health, so after taking damage the
        // first point comes up to one interval later. treeHPregenerated counts only real gains and
        // feeds stats and achievements.
        if (treeHealthRegenLastTime + treeHealthRegenInterval <= Time.time) {
            treeHealthRegenLastTime = Time.time;
            if (treeHealth < treeHealthMax) {
                treeHealth = treeHealth + 1;
                if (treeHealth > treeHealthMax) {
                    treeHealth = treeHealthMax;
                } else {
                    treeHPregenerated++;
                }
                updateHPbar();
            }
        }

        // The yellow bar lags behind real health. When the delay expires, its target becomes the
        // current health fraction, for example 30/50 = 0.6.
        if (nextTimeYellowDepleatStart != 0 && nextTimeYellowDepleatStart <= Time.time) {
            yellowDepleatTo = ((float)treeHealth) / ((float)treeHealthMax);
            nextTimeYellowDepleatStart = 0;
        }

        // The bar drains by yellowDepleatSpeed per frame and is clamped at the target. From 0.8 at
        // 0.05 per frame it reaches 0.6 in 4 frames. It is never raised here.
        if (treeHealthBarYellow.GetComponent<Image>().fillAmount > yellowDepleatTo) {
            treeHealthBarYellow.GetComponent<Image>().fillAmount -= yellowDepleatSpeed;
            if (treeHealthBarYellow.GetComponent<Image>().fillAmount < yellowDepleatTo) {
                treeHealthBarYellow.GetComponent<Image>().fillAmount = yellowDepleatTo;
            }
        }
        

        //force next wave
        if (nextLevelOpened && enemiesRecounted && currentLevelData.waves.Length != currentWave && currentEnemiesAlive < 1 && nextWaveTime > Time.time) {
            // The next wave is forced when the next level is opened, the count is fresh, waves
            // remain, the field is empty and the wave is still in the future. The skipped seconds
            // are added to levelTimeSkipped, so the progress bar and later wave times shift by the
            // same amount. Example: wave at 50, now 42 gives 8 more skipped seconds.
            levelTimeSkipped += (nextWaveTime - Time.time);
            nextWaveTime = Time.time;
        }

        if (nextWaveTime <= Time.time) {
            // The count is refreshed before spawning so that the cap of 40 below uses the current
            // number alive.
            if (!enemiesRecounted) {
                currentEnemiesAlive = countEnemies();
                enemiesRecounted = true;
                lastEnemiesRecount = Time.time;
            }

            //Show dialog
            if (dialogData.dialogs[currentWave].dialogAvail) {
                // Dialogs are looked up by wave index, so dialogData.dialogs needs an entry for
                // every wave that spawns.
                StartCoroutine(showDialogV2(dialogData.dialogs[currentWave].dialogTimeShift, dialogData.dialogs[currentWave].lines));
            }

            //create objects
            var monsterFieldLenY = monstersFieldToY - monstersFieldFromY;
            // The field height is split into eighths, and a monster's position picks its lane.
            // Example: a field from -2 to 2 gives a step of 0.5, so position 3 spawns at y = -0.5.
            var laneStep = monsterFieldLenY / 8;

            var powerUpMonsterIndex = -1;
            if (powerUpsOnThisLevel && wavePowerUp == currentWave) {
                // Exactly one monster of the chosen wave gets the power-up, picked with the
                // integer Random.Range, whose upper bound is exclusive. If the cap skips that
                // monster, no monster carries it.
                powerUpMonsterIndex = UnityEngine.Random.Range(0, currentLevelData.waves[currentWave].monsters.Length);
            }

            for (var iMon = 0; iMon < currentLevelData.waves[currentWave].monsters.Length; iMon++) {
                // Monsters beyond 40 alive are skipped for this wave, not delayed. The count grows
                // with each spawn, so the wave's own monsters count toward the cap.
                if (currentEnemiesAlive < 40) {
                    if (currentLevelData.waves[currentWave].monsters[iMon].position < 0) {
                        // A negative position means a random lane from 1 to 7. The choice is
                        // written back into currentLevelData, so it stays fixed from then on.
                        currentLevelData.waves[currentWave].monsters[iMon].position = Random.Range(1, 8);
                    }
                    float newY = monstersFieldFromY + currentLevelData.waves[currentWave].monsters[iMon].position * laneStep;
                    // xshift is a percentage of the field width placed past the right edge. For a
                    // field from 0 to 10, an xshift of 20 gives x = 12.
                    float newX = monstersFieldToX + (monstersFieldToX - monstersFieldFromX) * (currentLevelData.waves[currentWave].monsters[iMon].xshift / 100f);
                    var nmon = Instantiate(preloadedEnemies[currentLevelData.waves[currentWave].monsters[iMon].monster], new Vector3(newX, newY, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
                    if (nmon.GetComponent<SnapToGrid>() != null)
                        Destroy(nmon.GetComponent<SnapToGrid>());
                    nmon.transform.SetParent(MainGameField.transform);
                    if (iMon == powerUpMonsterIndex) {
                        MonsterController monController = nmon.GetComponent<MonsterController>();
                        monController.havePowerUp = true;
                        monController.powerUpType = powerUpType;
                    }
                    // Only difficulties above Normal adjust the spawned monster.
                    if (levelDifficulty > (int)GameDifficulty.Normal) {
                        nmon = updateMonsterPowerByDifficulty(nmon);
                    }
                    currentEnemiesAlive++;
                }
            }

            currentWave++;
            if (currentLevelData.waves.Length > currentWave) {
                // Wave start times count from the level start, and skipped time is subtracted so
                // that forced waves pull later waves earlier too.
                nextWaveTime = levelStartTime + currentLevelData.waves[currentWave].timestart - levelTimeSkipped;
            } else {
                // After the last wave, the next spawn time is pushed far ahead so this block does
                // not run again.
                nextWaveTime = Time.time + 2592000;
            }
        }


        // The overlay fill drops from 1 right after use down to 0. For example, a 20 s cooldown
        // used 5 s ago gives 0.75. The recharge sound plays once, only on the frame the button
        // turns interactable again.
        if (nutLastUsed + nutCooldown <= Time.time) {
            nutCooldownOverlay.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
            if (!nutButton.GetComponent<Button>().interactable) {
                playSound(abilityRechargeSound, 0.8f, 0.9f);
                nutButton.GetComponent<Button>().interactable = true;
            }
        } else {
            nutCooldownOverlay.GetComponent<UnityEngine.UI.Image>().fillAmount = 1 - (Time.time - nutLastUsed) / nutCooldown;
            nutButton.GetComponent<Button>().interactable = false;
        }

        // This mirrors the nut cooldown for the fair special ability.
        if (fairSpecialLastUsed + fairSpecialCooldown <= Time.time) {
            fairSpecialCooldownOverlay.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
            if (!fairSpecialButton.GetComponent<Button>().interactable) {
                playSound(abilityRechargeSound, 0.8f, 0.9f);
                fairSpecialButton.GetComponent<Button>().interactable = true;
            }
        } else {
            fairSpecialCooldownOverlay.GetComponent<UnityEngine.UI.Image>().fillAmount = 1 - (Time.time - fairSpecialLastUsed) / fairSpecialCooldown;
            fairSpecialButton.GetComponent<Button>().interactable = false;
        }


        // After the last wave spawns, currentWave equals the wave count, so the level ends on the
        // first fresh recount that finds no enemies.
        if (enemiesRecounted && currentLevelData.waves.Length == currentWave && currentEnemiesAlive < 1) {
            levelComplete();
        }

        // A target only decides whether to fire. The velocity always points along (4,1) scaled to
        // fairProjectileSpeed, which gives about (4.85, 1.21) for a speed of 5.
        if (fairLastFireTime + fairFireRate < Time.time) {
            GameObject target = FindFairClosestEnemy();
            if (target != null) {
                fairLastFireTime = Time.time;
                var nfair = Instantiate(fairProjectile, fairFirePositionGizmo.GetComponent<Transform>().position, new Quaternion());
                nfair.transform.SetParent(MainGameField.transform);
                nfair.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 1);
                nfair.GetComponent<Rigidbody2D>().velocity = nfair.GetComponent<Rigidbody2D>().velocity.normalized * fairProjectileSpeed;
                nfair.GetComponent<FairProjectileController>().triggeredMulti = false;
                nfair.GetComponent<FairProjectileController>().timeoutToCorrelation = 0;
                playSound(fairAttackSound, 0.15f, 0.17f);
            } else {
                // With no target, the last fire time is set so the next attempt comes 0.2 s later
                // instead of a full fireRate later.
                fairLastFireTime = Time.time - fairFireRate + 0.2f;
            }
        }

        // On this level id the four tutorial prefabs appear 3, 12, 21 and 30 s after the level
        // start. The flags make each appear only once.
        if (gameControlScript.currentLevelToStart == "1-0-1") {
            if (!tutorialShowed[0] && levelStartTime + 3 <= Time.time) {
                tutorialShowed[0] = true;
                Instantiate(tutorialPrefabs[0]);
            }
            if (!tutorialShowed[1] && levelStartTime + 12 <= Time.time) {
                tutorialShowed[1] = true;
                Instantiate(tutorialPrefabs[1]);
            }
            if (!tutorialShowed[2] && levelStartTime + 21 <= Time.time) {
                tutorialShowed[2] = true;
                Instantiate(tutorialPrefabs[2]);
            }
            if (!tutorialShowed[3] && levelStartTime + 30 <= Time.time) {
                tutorialShowed[3] = true;
                Instantiate(tutorialPrefabs[3]);
            }
        }
    }

    /// <summary>
    /// The point is clamped into the monster field for aiming. Aiming is skipped while a nut is
    /// being dragged or a UI element is selected.
    /// </summary>
    public void inputActiveParse(Vector3 clickedPosition) {
        var cp = clickedPosition;
        if (cp.x < monstersFieldFromX)
            cp.x = monstersFieldFromX;
        if (cp.x > monstersFieldToX)
            cp.x = monstersFieldToX;

        if (cp.y < monstersFieldFromY)
            cp.y = monstersFieldFromY;
        if (cp.y > monstersFieldToY)
            cp.y = monstersFieldToY;

        if (!nutArcaneDragging && EventSystemManager.currentSelectedGameObject == null) {
            // The aim angle is turned into degrees and clamped to ±75. The hero turns by half the
            // angle only beyond ±20. Example: dx 2, dy 2 gives 45°, so lookAngle is 22.5.
            if (selectedWeapon == "ForceArrowSimple" || selectedWeapon == "ForceArrowSpear" || selectedWeapon == "ForceArrowSpread") {
                var dx = cp.x - HeroFirePositionZigmo.GetComponent<Transform>().position.x;
                var dy = clickedPosition.y - HeroFirePositionZigmo.GetComponent<Transform>().position.y;
                var angle = Mathf.Atan2(dy, dx);

                ForceBallNextShotData.angle = angle * 180 / Mathf.PI;

                if (ForceBallNextShotData.angle > 75) {
                    ForceBallNextShotData.angle = 75;
                }
                if (ForceBallNextShotData.angle < -75) {
                    ForceBallNextShotData.angle = -75;
                }

                HeroScript.fireArrowAnimation();
                ForceBallNextShotData.type = selectedWeapon;

                if (ForceBallNextShotData.angle > 20 || ForceBallNextShotData.angle < -20)
                    HeroScript.lookAngle = ForceBallNextShotData.angle / 2;
            }
            if (selectedWeapon == "fireBallSimple" || selectedWeapon == "fireBallArsen" || selectedWeapon == "fireBallSlow") {
                HeroScript.fireFireBallAnimation();
                // The fire ball uses the clamped point as its target and keeps the hero looking
                // straight.
                FireBallNextShotData.target = cp;
                FireBallNextShotData.type = selectedWeapon;
                HeroScript.lookAngle = 0;
            }
        }

        // The dragged nut follows the unclamped point, so it can leave the field. Outside the
        // field it shows the cancel icon instead of the nut. endOfActiveInput later reads the nut
        // renderer's state to decide whether to drop or cancel.
        if (nutArcaneDragging) {
            nutArcaneDragged.GetComponent<Transform>().position = new Vector2(clickedPosition.x, clickedPosition.y);
            if (clickedPosition.x > monstersFieldToX || clickedPosition.x < monstersFieldFromX || clickedPosition.y > monstersFieldToY || clickedPosition.y < monstersFieldFromY) {
                nutArcaneDragged.GetComponent<Renderer>().enabled = false;
                nutArcaneDragged.transform.Find("CancelNutArcaneIcon").gameObject.GetComponent<Renderer>().enabled = true;
            } else {
                nutArcaneDragged.GetComponent<Renderer>().enabled = true;
                nutArcaneDragged.transform.Find("CancelNutArcaneIcon").gameObject.GetComponent<Renderer>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Firing animations stop and the look angle resets on every release. The nut logic runs only
    /// while dragging, so repeated calls do nothing more.
    /// </summary>
    public void endOfActiveInput() {
        HeroScript.StopAllFireAnimations();
        HeroScript.lookAngle = 0;
        if (nutArcaneDragging) {
            nutArcaneDragging = false;
            var newx = nutArcaneDragged.transform.position.x;
            var newy = nutArcaneDragged.transform.position.y;
            // This is true when the nut renderer was visible, which means the release was inside
            // the field and the nut is dropped.
            var nutDropped = nutArcaneDragged.GetComponent<Renderer>().enabled;
            Destroy(nutArcaneDragged);
            if (nutDropped) {
                // topy is 10% of the screen height above the top edge, in world units. The nut
                // falls from there to 0.35 above the release point, and totalDistance holds that
                // span.
                float topy = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height + Screen.height * 0.1f, 0)).y;

                var nshadow = Instantiate(shadowPrefab, new Vector3(newx, newy, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
                nshadow.transform.SetParent(MainGameField.transform);

                // The count is taken before the new nut exists, so nutCount++ includes it.
                // Achievement 34 fires when three or more nuts are present.
                var nuts = GameObject.FindGameObjectsWithTag("Nut");
                var nutCount = nuts.Length;
                var nnut = Instantiate(nut, new Vector3(newx, topy, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
                nnut.transform.SetParent(MainGameField.transform);
                nnut.GetComponent<NutController>().endPointY = newy + 0.35f;
                nnut.GetComponent<NutController>().totalDistance = topy - (newy + 0.35f);
                nnut.GetComponent<NutController>().health = nutHealth;
                nnut.GetComponent<NutController>().maxHealth = nutHealth;
                nnut.GetComponent<NutController>().nutExplodeSize = nutExplodeSize;
                nnut.GetComponent<NutController>().shadow = nshadow;
                nnut.GetComponent<NutController>().shadowBaseScale = nshadow.transform.localScale;
                // The shadow starts at the controller's minimum scale and opacity, and its base
                // scale is stored for the controller to grow toward.
                nshadow.transform.localScale *= nnut.GetComponent<NutController>().shadowMinScale;
                nshadow.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, nnut.GetComponent<NutController>().shadowMinOpacity);

                HeroScript.nutFire();
                nutLastUsed = Time.time;
                playSound(nutFallSound, 0.25f, 0.3f);
                nutUsedOnThisLevel++;
                // Slot 5 of arracksLastTime records nut use for the achievement that needs all six
                // attacks within 5 s.
                arracksLastTime[5] = Time.time;
                checkTimeLimitAttacksAchievement();

                nutCount++;
                if (nutCount >= 3)
                    gameControlScript.addAchievement(34, 1);
            }

            HeroScript.nutAimStop();
        }
    }

    /// <summary>
    /// Returns the effect duration: 10 s for types 0 to 2 and 0 for type 3. The sound, counter and
    /// animation object happen for every call.
    /// </summary>
    public float usePowerUp(int type) {
        float toReturn = 0;
        var animObj = Instantiate(powerUpAnimationPrefab);
        var anim = animObj.GetComponent<PowerUpAnimController>();

        playSound(powerupTakeSound, 0.6f, 0.6f);

        powerupsTaken++;
        if (type == 0) {
            activePowerUp = type;
            toReturn = 10;
            activePowerupEndTime = Time.time + toReturn;

            // Stats are multiplied from the base values, so a repeat pickup does not stack. Update
            // restores the base values when activePowerupEndTime passes.
            FroceBallDamageHP = FroceBallDamageHPbase * 4;
            FroceBallDamageArmor = FroceBallDamageArmorBase * 4;
            FireBallDamageHP = FireBallDamageHPbase * 4;
            FireBallDamageArmor = FireBallDamageArmorBase * 4;

            foreach(var g in anim.recolorObjects) {
                g.GetComponent<Image>().color = anim.red;
            }
            anim.heroSprite.GetComponent<Image>().sprite = anim.heroSprites[0];
            anim.powerupSprite.GetComponent<Image>().sprite = anim.powerupSprites[0];
            anim.text.GetComponent<UnityEngine.UI.Text>().text = gameControlScript.languageManager.GetTextValue("Powerup.QuadDamage");
        } else
        if (type == 1) {
            activePowerUp = type;
            toReturn = 10;
            activePowerupEndTime = Time.time + toReturn;

            // Fire rates are set from the base values times two, and Update sets them back to base
            // on expiry.
            HeroScript.setArrowFireRate(FroceBallFireRateBase * 2);
            HeroScript.setFireBallFireRate(FireBallFireRateBase * 2);

            foreach (var g in anim.recolorObjects) {
                g.GetComponent<Image>().color = anim.blue;
            }
            anim.heroSprite.GetComponent<Image>().sprite = anim.heroSprites[1];
            anim.powerupSprite.GetComponent<Image>().sprite = anim.powerupSprites[1];
            anim.text.GetComponent<UnityEngine.UI.Text>().text = gameControlScript.languageManager.GetTextValue("Powerup.RapidFire");
        } else
        if (type == 2) {
            // Type 2 only sets the timer and visuals here.
            activePowerUp = type;
            toReturn = 10;
            activePowerupEndTime = Time.time + toReturn;
            foreach (var g in anim.recolorObjects) {
                g.GetComponent<Image>().color = anim.green;
            }
            anim.heroSprite.GetComponent<Image>().sprite = anim.heroSprites[2];
            anim.powerupSprite.GetComponent<Image>().sprite = anim.powerupSprites[2];
            anim.text.GetComponent<UnityEngine.UI.Text>().text = gameControlScript.languageManager.GetTextValue("Powerup.Regen");
        } else
        if (type == 3) {
            // Setting the last use to minus the cooldown makes lastUsed + cooldown equal 0, which
            // is at or before Time.time, so both abilities count as recharged on the next Update.
            nutLastUsed = -1 * nutCooldown;
            fairSpecialLastUsed = -1 * fairSpecialCooldown;
            foreach (var g in anim.recolorObjects) {
                g.GetComponent<Image>().color = anim.yellow;
            }
            anim.heroSprite.GetComponent<Image>().sprite = anim.heroSprites[3];
            anim.powerupSprite.GetComponent<Image>().sprite = anim.powerupSprites[3];
            anim.text.GetComponent<UnityEngine.UI.Text>().text = gameControlScript.languageManager.GetTextValue("Powerup.Recharge");
        }

        // Emission is switched on here and switched off by Update when the timed power-up of that
        // type expires.
        if (powerUpHeroLightups[type] != null) {
            var thisEmission = powerUpHeroLightups[type].GetComponent<ParticleSystem>().emission;
            thisEmission.enabled = true;
        }

        return toReturn;
    }

    /// <summary>
    /// Adds one tree HP per kill up to the maximum, and counts it as regenerated as the regen timer
    /// does.
    /// </summary>
    public void addTreeHPonVampireKill() {
        if (treeHealth < treeHealthMax) {
            treeHealth = treeHealth + 1;
            if (treeHealth > treeHealthMax) {
                treeHealth = treeHealthMax;
            } else {
                treeHPregenerated++;
            }
            updateHPbar();
        }
    }

    /// <summary>
    /// Only combos of 2 or more pay out onirs equal to the combo count. A combo of 1 is just reset.
    /// The star splash is destroyed after 1.5 s.
    /// </summary>
    public void giveOnirsForCombo() {
        if (currentCombo > 1) {
            createOnirs(comboCounterCnt.transform.position, currentCombo);
            onirsGotOnLevel += currentCombo;
            var stars = Instantiate(comboStarsSplash, comboCounterCnt.transform.position, new Quaternion()) as GameObject;
            Destroy(stars, 1.5f);
            comboCounterAnimator.SetTrigger(animatorHideHash);
            comboCounterCnt.SetActive(false);
        }

        currentCombo = 0;
        updateComboCounter();
    }

    /// <summary>
    /// Lets other scripts start the dialog coroutine on this component.
    /// </summary>
    public void showDialogV2external(float timeout, DialogLineData[] lines) {
        StartCoroutine(showDialogV2(timeout, lines));
    }

    /// <summary>
    /// The game may end during the wait, so gameEnded is checked both before and after it.
    /// </summary>
    IEnumerator showDialogV2(float timeout, DialogLineData[] lines) {
        if (disabledDialogTablets || gameEnded)
            yield break;
        yield return new WaitForSeconds(timeout);
        if (gameEnded)
            yield break;
        var myNewDialog = Instantiate(dialogTabletV2Prefab);
        myNewDialog.GetComponent<DialogTabletV2Controller>().lines = lines;
    }

    /// <summary>
    /// After the delay, any tablet tagged InGameDialogTablet is faded out and replaced.
    /// closeDialogTabletTime schedules the automatic close that Update performs.
    /// </summary>
    IEnumerator openDialogTablet(float stattTime, float duration, string phraseCode, Sprite characterIcon, AudioClip[] voiceSounds, bool slowGameplay) {
        yield return new WaitForSeconds(stattTime);
        if (!gameEnded && !disabledDialogTablets) {
            closeDialogTabletTime = Time.time + duration;
            if (GameObject.FindGameObjectWithTag("InGameDialogTablet") != null) {
                GameObject tabletToDestroy = GameObject.FindGameObjectWithTag("InGameDialogTablet");
                tabletToDestroy.GetComponent<Animator>().SetTrigger("disappear");
                Destroy(tabletToDestroy, 0.25f);
            }
            //Show new
            var thisDialogTablet = Instantiate(dialogTabletPrefab, new Vector2(), new Quaternion()) as GameObject;
            thisDialogTablet.GetComponent<DialogTabletController>().text = gameControlScript.languageManager.GetTextValue("Dialogs." + phraseCode);
            thisDialogTablet.GetComponent<DialogTabletController>().icon = characterIcon;

            // The voice volume is a random 0.8 to 0.9 times soundVolume as a percentage. For
            // example, a volume of 50 gives 0.4 to 0.45.
            if (voiceSounds.Length > 0) {
                gameControl.GetComponent<AudioSource>().PlayOneShot(voiceSounds[UnityEngine.Random.Range(0, voiceSounds.Length)],
                    UnityEngine.Random.Range(0.8f, 0.9f) * (gameControlScript.soundVolume / 100f));
            }
        }
    }

    /// <summary>
    /// Clearing the timer stops Update from calling this again. Setting targetTimeScale to 1 lets
    /// the easing in Update return the game to normal speed.
    /// </summary>
    public void closeDialogTablet() {
        if (GameObject.FindGameObjectWithTag("InGameDialogTablet") != null) {
            GameObject tabletToDestroy = GameObject.FindGameObjectWithTag("InGameDialogTablet");
            tabletToDestroy.GetComponent<Animator>().SetTrigger("disappear");
            Destroy(tabletToDestroy, 0.25f);
        }
        closeDialogTabletTime = 0;
        targetTimeScale = 1;
    }

    /// <summary>
    /// Each of the six slots holds the last use of one attack kind. Achievement 33 is credited only
    /// if all six were used within the last 5 seconds.
    /// </summary>
    public void checkTimeLimitAttacksAchievement() {
        float limitTime = 5; //seconds
        if ((Time.time - arracksLastTime[0] <= limitTime) && (Time.time - arracksLastTime[1] <= limitTime) &&
            (Time.time - arracksLastTime[2] <= limitTime) && (Time.time - arracksLastTime[3] <= limitTime) &&
            (Time.time - arracksLastTime[4] <= limitTime) && (Time.time - arracksLastTime[5] <= limitTime)) {
            gameControlScript.addAchievement(33, 1);
        }
    }

    public void userAddStats() {
        // Type 0 means no daily event. The counter for the active type is added only while below
        // the target, then clamped and saved. Example: 90 of 100 plus 15 becomes 100.
        if (gameControlScript.dailyEventType != 0) {
            if (gameControlScript.dailyCounter < gameControlScript.dailyCounterTo) {
                switch (gameControlScript.dailyEventType) {
                    case 1: gameControlScript.dailyCounter += minionsKilled; break;
                    case 2: gameControlScript.dailyCounter += cabaniniKilled; break;
                    case 3: gameControlScript.dailyCounter += dragonsKilled; break;
                    case 4: gameControlScript.dailyCounter += socksKilled; break;
                    case 5: gameControlScript.dailyCounter += dogemonsKilled; break;
                    case 6: gameControlScript.dailyCounter += monstersKilledThisLevel; break;
                    case 7: gameControlScript.dailyCounter += monstersArsened; break;
                    case 8: gameControlScript.dailyCounter += monstersSlowed; break;
                    case 9: gameControlScript.dailyCounter += nutUsedOnThisLevel; break;
                    case 10: gameControlScript.dailyCounter += fairUsedOnThisLevel; break;
                    case 11: gameControlScript.dailyCounter += streamsCrossed; break;
                    case 12: gameControlScript.dailyCounter += monstersArmorTaken; break;
                    case 13: gameControlScript.dailyCounter += energyShots; break;
                    case 14: gameControlScript.dailyCounter += fireballShots; break;
                    case 15: gameControlScript.dailyCounter += treeHPregenerated; break;
                    case 16: gameControlScript.dailyCounter += powerupsTaken; break;
                }

                if (gameControlScript.dailyCounter > gameControlScript.dailyCounterTo)
                    gameControlScript.dailyCounter = gameControlScript.dailyCounterTo;

                gameControlScript.Save();
            }
        }

        // The kill total is added to the lifetime count, and each of the four kill achievements
        // gets the same amount.
        gameControlScript.monstersKilled += monstersKilledThisLevel;
        gameControlScript.addAchievement(1, monstersKilledThisLevel);
        gameControlScript.addAchievement(2, monstersKilledThisLevel);
        gameControlScript.addAchievement(3, monstersKilledThisLevel);
        gameControlScript.addAchievement(4, monstersKilledThisLevel);

        if (nutUsedOnThisLevel >= 3) {
            gameControlScript.addAchievement(5, 1);
        }
        if (fairUsedOnThisLevel >= 3) {
            gameControlScript.addAchievement(6, 1);
        }

        gameControlScript.onirsCollected += onirsGotOnLevel;
        // Milestones are paid per full 1000 onirs, and the remainder carries over. Example:
        // collected 2350 with 1000 already sent gives toGive 1 and sent becomes 2000. Achievement
        // 17 always gets 1, whatever toGive is.
        if (gameControlScript.onirsCollected - gameControlScript.onirsCollectedSentAchievement >= 1000) {
            int toGive = Mathf.FloorToInt((gameControlScript.onirsCollected - gameControlScript.onirsCollectedSentAchievement) / 1000);
            gameControlScript.onirsCollectedSentAchievement += toGive * 1000;
            gameControlScript.addAchievement(17, 1);
            gameControlScript.addAchievement(18, toGive);
            gameControlScript.addAchievement(19, toGive);
            gameControlScript.addAchievement(20, toGive);
            gameControlScript.addAchievement(21, toGive);
        }

        // Each per-level count is added to its lifetime total and achievement only when positive.
        if (monstersKilledByNut > 0) {
            gameControlScript.monstersKilledWithNut += monstersKilledByNut;
            gameControlScript.addAchievement(27, monstersKilledByNut);
        }

        if (monstersKilledByFairSpecial > 0) {
            gameControlScript.monstersKilledWithFair += monstersKilledByFairSpecial;
            gameControlScript.addAchievement(28, monstersKilledByFairSpecial);
        }


        if (monstersSlowed > 0) {
            gameControlScript.monstersSlowed += monstersSlowed;
            gameControlScript.addAchievement(29, monstersSlowed);
        }


        if (monstersArsened > 0) {
            gameControlScript.monstersArsened += monstersArsened;
            gameControlScript.addAchievement(30, monstersArsened);
        }

        if (treeHPregenerated > 0) {
            gameControlScript.treeHPregenerated += treeHPregenerated;
            gameControlScript.addAchievement(31, treeHPregenerated);
        }

        gameControlScript.monstersArmorTaken += monstersArmorTaken;
        // Armor taken uses the same per-1000 milestone step as onirs, with the remainder carried
        // to later levels.
        if (gameControlScript.monstersArmorTaken - gameControlScript.monstersArmorTakenSentAchievements >= 1000) {
            var toGive = Mathf.FloorToInt((gameControlScript.monstersArmorTaken - gameControlScript.monstersArmorTakenSentAchievements) / 1000);
            gameControlScript.monstersArmorTakenSentAchievements += toGive * 1000;
            gameControlScript.addAchievement(32, toGive);
        }

        // Power-ups taken and streams crossed are credited to achievements only, not to lifetime
        // totals.
        if (powerupsTaken > 0) {
            gameControlScript.addAchievement(35, powerupsTaken);
        }

        if (streamsCrossed > 0) {
            gameControlScript.addAchievement(41, streamsCrossed);
        }
    }

}
