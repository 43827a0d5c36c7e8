/*
 * Plays one-shot sounds at a random volume scaled by the game's volume setting, and recursively
 * shifts sprite draw order by world height. It also sets up the intro level by hiding parts of the
 * UI and assigning fixed weapon and tree stats.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class GameMainScript : MonoBehaviour
{
    public void playSound(AudioClip sound, float fromVol, float toVol)
    {


      

        // The clip volume is a random value between fromVol and toVol, times soundVolume/100. For
        // example, a range of 0.5–1 at soundVolume 50 gives 0.25–0.5.
        audioSource.PlayOneShot(sound, UnityEngine.Random.Range(fromVol, toVol) * (gameControlScript.soundVolume / 100f));


    }

    public void offsetObjectsLayers(GameObject objectToMakeOffset, int aOffsetScale)
    {

        addOffsetToChild(objectToMakeOffset.transform, aOffsetScale);



    }

    void addOffsetToChild(Transform aChild, int aOffsetScale)
    {


        SpriteRenderer lChildSpriteRenderer = aChild.gameObject.GetComponent<SpriteRenderer>();

        if (lChildSpriteRenderer)
        {



            // Adds to the existing order rather than replacing it, so repeated calls keep
            // shifting. Lower y gives a higher order, so the sprite draws in front. With y=2.3 and
            // scale 10, the cast truncates −23 to −23; y=−1.5 adds 15.
            lChildSpriteRenderer.sortingOrder += (int)(aChild.GetComponent<Transform>().position.y * -aOffsetScale);
            lChildSpriteRenderer.enabled = true;
        }

        // Children are visited even when this object has no SpriteRenderer, so the whole hierarchy
        // is covered.
        foreach (Transform lChildOfChild in aChild.transform)
        {

            addOffsetToChild(lChildOfChild, aOffsetScale);

        }



    }

    void prepareIntroLevel()
    {
        treeHealthBarMainObj.SetActive(false);
        levelProgressBarPointer.transform.parent.gameObject.SetActive(false );
        // Find resolves only active objects, so this path must be active when the method is
        // called.
        GameObject.Find("Game UI/PauseMenuButton").SetActive(false);

        FroceBallFireRate = 3.7f;
        ForceBallSpeed = 435;
        FroceBallDamageHP = 60;


        foreceBallSpearAvailible = true;
        foreceBallSpreadAvailible = true;
     


        forceBallSpearTargets = 3;
        forceBallSpearPowerMultiply = 1.5f;
        forceBallSpearPowerFade = 40;

        forceBallSpreadShots = 2;
        forceBallSpreadShotsAngle = 4;
        forceBallSpreadPower = 70;

        FroceBallDamageArmor = 10;

        treeHealth = 99999;
        treeHealthRegenInterval = 0.05f;
        onirsBonus = 0;

        fairFireRate = 8;
        fairDamageHP = 30;
        fairDamageArmor = 6;

        fairSpecialDamageHP = 130;
        fairSpecialDamageArmor = 52;
        fairSpecialCooldown = 5;



        FireBallDamageArmor = 42;
        FireBallFireRate = 1.95f;
        fireBallArsenAvailible = true;
        fireBallArsenDamage = 3;
        fireBallArsenDamagePeriod = 0.56f;
        fireBallArsenLifeTime = 6;
        fireBallSlowAvailible = true;
        fireBallSlowRate = 0.3f;
        fireBallSlowTime = 4;
        FireBallRadius = 1.62f;
        FireBallDamageHP = 35;

        nutExplodeSize = 1.2f;
        nutDamageHP = 50;
        nutLandDamageArmor = 5;
        nutCooldown = 5;
        nutHealth = 50;


    }

   
	
  
}
