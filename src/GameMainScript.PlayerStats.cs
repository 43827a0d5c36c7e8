/*
 * Turns the skill levels held on gameControlScript into the concrete numbers this class works
 * with: values for FroceBall/ForceBall, the tree, onirsBonus, fair, FireBall and nut. A single
 * method does all the work with one switch per level field, and each switch copies the row for the
 * current level into one or more fields of the class. The switches read and write separate sets of
 * fields, so their order has no effect on the result. Calling the method again recomputes every
 * field from the current levels. A level with no matching case leaves its fields exactly as they
 * were before the call.
 */
using UnityEngine;

public partial class GameMainScript : MonoBehaviour {


	/// <summary>
	/// Each switch is a lookup table: every case number is a skill level and its body holds the
	/// stat values for that level. The levels are read only here, once per call, so the fields
	/// reflect the levels as they were at the moment of the call; a later change to a level on
	/// gameControlScript takes effect only when initPlayerStats runs again. The method has no
	/// access modifier, so it is private and only code inside GameMainScript can call it directly.
	/// Most tables cover levels 0 to 49, and some stop at 9 or 19.
	/// </summary>
	void initPlayerStats(){
		// FroceBallFireRate rises by 0.1 per level, from 2.2 at level 0 to 3.2 at level 10, so its
		// formula is 2.2 + 0.1 × level. Each case holds a separate literal with no shared formula
		// behind it, so changing the curve means editing every case by hand, and a level outside 0
		// to 49 matches no case and keeps the previous value.
		switch (gameControlScript.skillMagicFireRate) {
			case 0:
				// C# does not let a non-empty case run on into the next one, so each break ends
				// the lookup after one assignment, and deleting a break would stop the file from
				// compiling rather than change the result. This applies to every switch in the
				// method.
				FroceBallFireRate = 2.2f;
				break;

			case 1:
				FroceBallFireRate = 2.3f;
				break;

			case 2:
				FroceBallFireRate = 2.4f;
				break;

			case 3:
				FroceBallFireRate = 2.5f;
				break;

			case 4:
				FroceBallFireRate = 2.6f;
				break;

			case 5:
				FroceBallFireRate = 2.7f;
				break;

			case 6:
				FroceBallFireRate = 2.8f;
				break;

			case 7:
				FroceBallFireRate = 2.9f;
				break;

			case 8:
				FroceBallFireRate = 3.0f;
				break;

			case 9:
				FroceBallFireRate = 3.1f;
				break;

			// Level 10 is the last of the 0.1 steps. From level 11 the value is 3.22 + 0.02 ×
			// (level − 10): level 11 gives 3.24, level 30 gives 3.22 + 0.40 = 3.62, and level 49
			// gives 3.22 + 0.78 = 4.0. The step from level 10 to 11 is therefore 0.04, and every
			// later step is 0.02.
			case 10:
				FroceBallFireRate = 3.2f;
				break;

			case 11:
				FroceBallFireRate = 3.24f;
				break;

			case 12:
				FroceBallFireRate = 3.26f;
				break;

			case 13:
				FroceBallFireRate = 3.28f;
				break;

			case 14:
				FroceBallFireRate = 3.3f;
				break;

			case 15:
				FroceBallFireRate = 3.32f;
				break;

			case 16:
				FroceBallFireRate = 3.34f;
				break;

			case 17:
				FroceBallFireRate = 3.36f;
				break;

			case 18:
				FroceBallFireRate = 3.38f;
				break;

			case 19:
				FroceBallFireRate = 3.4f;
				break;

			case 20:
				FroceBallFireRate = 3.42f;
				break;

			case 21:
				FroceBallFireRate = 3.44f;
				break;

			case 22:
				FroceBallFireRate = 3.46f;
				break;

			case 23:
				FroceBallFireRate = 3.48f;
				break;

			case 24:
				FroceBallFireRate = 3.5f;
				break;

			case 25:
				FroceBallFireRate = 3.52f;
				break;

			case 26:
				FroceBallFireRate = 3.54f;
				break;

			case 27:
				FroceBallFireRate = 3.56f;
				break;

			case 28:
				FroceBallFireRate = 3.58f;
				break;

			case 29:
				FroceBallFireRate = 3.6f;
				break;

			case 30:
				FroceBallFireRate = 3.62f;
				break;

			case 31:
				FroceBallFireRate = 3.64f;
				break;

			case 32:
				FroceBallFireRate = 3.66f;
				break;

			case 33:
				FroceBallFireRate = 3.68f;
				break;

			case 34:
				FroceBallFireRate = 3.7f;
				break;

			case 35:
				FroceBallFireRate = 3.72f;
				break;

			case 36:
				FroceBallFireRate = 3.74f;
				break;

			case 37:
				FroceBallFireRate = 3.76f;
				break;

			case 38:
				FroceBallFireRate = 3.78f;
				break;

			case 39:
				FroceBallFireRate = 3.8f;
				break;

			case 40:
				FroceBallFireRate = 3.82f;
				break;

			case 41:
				FroceBallFireRate = 3.84f;
				break;

			case 42:
				FroceBallFireRate = 3.86f;
				break;

			case 43:
				FroceBallFireRate = 3.88f;
				break;

			case 44:
				FroceBallFireRate = 3.9f;
				break;

			case 45:
				FroceBallFireRate = 3.92f;
				break;

			case 46:
				FroceBallFireRate = 3.94f;
				break;

			case 47:
				FroceBallFireRate = 3.96f;
				break;

			case 48:
				FroceBallFireRate = 3.98f;
				break;

			// Top row of the table. 4.0 is the largest FroceBallFireRate this switch can produce,
			// and a stored level of 50 or more matches nothing and keeps whatever value the field
			// already had.
			case 49:
				FroceBallFireRate = 4.0f;
				break;
		}

		// ForceBallSpeed grows in three bands. It gains 5 per level from 250 at level 0 to 275 at
		// level 5, then 3 per level from 278 at level 6 to 350 at level 30, then 5 per level again
		// up to 445 at level 49. Worked example: level 20 lies in the middle band, so it gives 275
		// + 15 × 3 = 320, which matches the case below.
		switch (gameControlScript.skillMagicProjectileSpeed) {
			case 0:
				ForceBallSpeed = 250;
				break;

			case 1:
				ForceBallSpeed = 255;
				break;

			case 2:
				ForceBallSpeed = 260;
				break;

			case 3:
				ForceBallSpeed = 265;
				break;

			case 4:
				ForceBallSpeed = 270;
				break;

			case 5:
				ForceBallSpeed = 275;
				break;

			// First level of the +3 band: 275 at level 5 plus 3 gives 278 here. The band then runs
			// through level 30, where 275 + 25 × 3 = 350.
			case 6:
				ForceBallSpeed = 278;
				break;

			case 7:
				ForceBallSpeed = 281;
				break;

			case 8:
				ForceBallSpeed = 284;
				break;

			case 9:
				ForceBallSpeed = 287;
				break;

			case 10:
				ForceBallSpeed = 290;
				break;

			case 11:
				ForceBallSpeed = 293;
				break;

			case 12:
				ForceBallSpeed = 296;
				break;

			case 13:
				ForceBallSpeed = 299;
				break;

			case 14:
				ForceBallSpeed = 302;
				break;

			case 15:
				ForceBallSpeed = 305;
				break;

			case 16:
				ForceBallSpeed = 308;
				break;

			case 17:
				ForceBallSpeed = 311;
				break;

			case 18:
				ForceBallSpeed = 314;
				break;

			case 19:
				ForceBallSpeed = 317;
				break;

			case 20:
				ForceBallSpeed = 320;
				break;

			case 21:
				ForceBallSpeed = 323;
				break;

			case 22:
				ForceBallSpeed = 326;
				break;

			case 23:
				ForceBallSpeed = 329;
				break;

			case 24:
				ForceBallSpeed = 332;
				break;

			case 25:
				ForceBallSpeed = 335;
				break;

			case 26:
				ForceBallSpeed = 338;
				break;

			case 27:
				ForceBallSpeed = 341;
				break;

			case 28:
				ForceBallSpeed = 344;
				break;

			case 29:
				ForceBallSpeed = 347;
				break;

			case 30:
				ForceBallSpeed = 350;
				break;

			// Level 31 goes back to steps of 5: 350 + 5 = 355. Level 49 ends at 355 + 18 × 5 =
			// 445.
			case 31:
				ForceBallSpeed = 355;
				break;

			case 32:
				ForceBallSpeed = 360;
				break;

			case 33:
				ForceBallSpeed = 365;
				break;

			case 34:
				ForceBallSpeed = 370;
				break;

			case 35:
				ForceBallSpeed = 375;
				break;

			case 36:
				ForceBallSpeed = 380;
				break;

			case 37:
				ForceBallSpeed = 385;
				break;

			case 38:
				ForceBallSpeed = 390;
				break;

			case 39:
				ForceBallSpeed = 395;
				break;

			case 40:
				ForceBallSpeed = 400;
				break;

			case 41:
				ForceBallSpeed = 405;
				break;

			case 42:
				ForceBallSpeed = 410;
				break;

			case 43:
				ForceBallSpeed = 415;
				break;

			case 44:
				ForceBallSpeed = 420;
				break;

			case 45:
				ForceBallSpeed = 425;
				break;

			case 46:
				ForceBallSpeed = 430;
				break;

			case 47:
				ForceBallSpeed = 435;
				break;

			case 48:
				ForceBallSpeed = 440;
				break;

			case 49:
				ForceBallSpeed = 445;
				break;
		}

		// FroceBallDamageHP is the level plus 2, one point per level over the whole range: level 0
		// gives 2, level 25 gives 27 and level 49 gives 51. The table has 50 rows, so a level of
		// 50 or more keeps the previous value.
		switch (gameControlScript.skillMagicDamageHP) {
			case 0:
				FroceBallDamageHP = 2;
				break;

			case 1:
				FroceBallDamageHP = 3;
				break;

			case 2:
				FroceBallDamageHP = 4;
				break;

			case 3:
				FroceBallDamageHP = 5;
				break;

			case 4:
				FroceBallDamageHP = 6;
				break;

			case 5:
				FroceBallDamageHP = 7;
				break;

			case 6:
				FroceBallDamageHP = 8;
				break;

			case 7:
				FroceBallDamageHP = 9;
				break;

			case 8:
				FroceBallDamageHP = 10;
				break;

			case 9:
				FroceBallDamageHP = 11;
				break;

			case 10:
				FroceBallDamageHP = 12;
				break;

			case 11:
				FroceBallDamageHP = 13;
				break;

			case 12:
				FroceBallDamageHP = 14;
				break;

			case 13:
				FroceBallDamageHP = 15;
				break;

			case 14:
				FroceBallDamageHP = 16;
				break;

			case 15:
				FroceBallDamageHP = 17;
				break;

			case 16:
				FroceBallDamageHP = 18;
				break;

			case 17:
				FroceBallDamageHP = 19;
				break;

			case 18:
				FroceBallDamageHP = 20;
				break;

			case 19:
				FroceBallDamageHP = 21;
				break;

			case 20:
				FroceBallDamageHP = 22;
				break;

			case 21:
				FroceBallDamageHP = 23;
				break;

			case 22:
				FroceBallDamageHP = 24;
				break;

			case 23:
				FroceBallDamageHP = 25;
				break;

			case 24:
				FroceBallDamageHP = 26;
				break;

			case 25:
				FroceBallDamageHP = 27;
				break;

			case 26:
				FroceBallDamageHP = 28;
				break;

			case 27:
				FroceBallDamageHP = 29;
				break;

			case 28:
				FroceBallDamageHP = 30;
				break;

			case 29:
				FroceBallDamageHP = 31;
				break;

			case 30:
				FroceBallDamageHP = 32;
				break;

			case 31:
				FroceBallDamageHP = 33;
				break;

			case 32:
				FroceBallDamageHP = 34;
				break;

			case 33:
				FroceBallDamageHP = 35;
				break;

			case 34:
				FroceBallDamageHP = 36;
				break;

			case 35:
				FroceBallDamageHP = 37;
				break;

			case 36:
				FroceBallDamageHP = 38;
				break;

			case 37:
				FroceBallDamageHP = 39;
				break;

			case 38:
				FroceBallDamageHP = 40;
				break;

			case 39:
				FroceBallDamageHP = 41;
				break;

			case 40:
				FroceBallDamageHP = 42;
				break;

			case 41:
				FroceBallDamageHP = 43;
				break;

			case 42:
				FroceBallDamageHP = 44;
				break;

			case 43:
				FroceBallDamageHP = 45;
				break;

			case 44:
				FroceBallDamageHP = 46;
				break;

			case 45:
				FroceBallDamageHP = 47;
				break;

			case 46:
				FroceBallDamageHP = 48;
				break;

			case 47:
				FroceBallDamageHP = 49;
				break;

			case 48:
				FroceBallDamageHP = 50;
				break;

			case 49:
				FroceBallDamageHP = 51;
				break;
		}

		// One level sets eight fields at once, and every case assigns all eight. A matching level
		// therefore replaces the whole set left by an earlier call, and no field keeps an old
		// value. The two bool flags and the numbers are set separately: forceBallSpreadShots and
		// the other spread numbers are still written while foreceBallSpreadAvailible is false.
		switch (gameControlScript.skillMagicSkill) {
			// Level 0 turns both foreceBallSpearAvailible and foreceBallSpreadAvailible off. It
			// still fills the numeric fields with the baseline that later levels build on: one
			// spear target, multiply 1.0, fade 90, and two spread shots at angle 4 with power 60.
			case 0:
				foreceBallSpearAvailible = false;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				// forceBallSpearPowerFade follows 90 − 2 × level for levels 0 to 9 (level 5 gives
				// 80, level 9 gives 72) and 80 − level from level 10 on (level 10 gives 70, level
				// 49 gives 31). The value falls at every level across the whole table.
				forceBallSpearPowerFade = 90;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			// Levels 1 to 9 turn on the spear flag and leave the spread flag off. Apart from the
			// fade value, each of them keeps every number from level 0.
			case 1:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 88;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 2:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 86;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 3:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 84;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 4:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 82;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 5:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 80;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 6:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 78;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 7:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 76;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 8:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 74;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 9:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = false;
				forceBallSpearTargets = 1;
				forceBallSpearPowerMultiply = 1.0f;
				forceBallSpearPowerFade = 72;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			// Level 10 is the first level with both flags true. At this level
			// forceBallSpearTargets becomes 2 and forceBallSpearPowerMultiply 1.1, while spread
			// shots, angle and power still match level 0.
			case 10:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.1f;
				forceBallSpearPowerFade = 70;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 11:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.1f;
				forceBallSpearPowerFade = 69;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				// From level 11, forceBallSpreadPower rises by 2 per level as 60 + 2 × (level −
				// 10). This gives 62 here and 78 at level 19, the last level with two spread
				// shots.
				forceBallSpreadPower = 62;
				break;

			case 12:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.1f;
				forceBallSpearPowerFade = 68;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 64;
				break;

			case 13:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.1f;
				forceBallSpearPowerFade = 67;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 66;
				break;

			case 14:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.1f;
				forceBallSpearPowerFade = 66;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 68;
				break;

			case 15:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				// forceBallSpearPowerMultiply moves in uneven plateaus: 1.0 up to level 9, 1.1 for
				// 10–14, 1.2 for 15–17, 1.3 for 18–19, 1.4 for 20–24, 1.5 for 25–26, 1.6 for
				// 27–28, 1.7 at 29, 1.8 for 30–35, 1.9 for 36–41, 2.0 for 42–46 and 2.1 for 47–49.
				// Level 15 is the first level at 1.2.
				forceBallSpearPowerMultiply = 1.2f;
				forceBallSpearPowerFade = 65;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 70;
				break;

			case 16:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.2f;
				forceBallSpearPowerFade = 64;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 72;
				break;

			case 17:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.2f;
				forceBallSpearPowerFade = 63;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 74;
				break;

			case 18:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.3f;
				forceBallSpearPowerFade = 62;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 76;
				break;

			case 19:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.3f;
				forceBallSpearPowerFade = 61;
				forceBallSpreadShots = 2;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 78;
				break;

			// Level 20 raises forceBallSpreadShots from 2 to 3 and starts forceBallSpreadPower
			// lower again, at 54. From there it climbs by 2 per level to 72 at level 29. So level
			// 19 gives 2 shots at power 78, and level 20 gives 3 shots at power 54.
			case 20:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.4f;
				forceBallSpearPowerFade = 60;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 54;
				break;

			case 21:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.4f;
				forceBallSpearPowerFade = 59;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 56;
				break;

			case 22:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.4f;
				forceBallSpearPowerFade = 58;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 58;
				break;

			case 23:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.4f;
				forceBallSpearPowerFade = 57;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 24:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.4f;
				forceBallSpearPowerFade = 56;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 62;
				break;

			case 25:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.5f;
				forceBallSpearPowerFade = 55;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 64;
				break;

			case 26:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.5f;
				forceBallSpearPowerFade = 54;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 66;
				break;

			case 27:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.6f;
				forceBallSpearPowerFade = 53;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 68;
				break;

			case 28:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.6f;
				forceBallSpearPowerFade = 52;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 70;
				break;

			case 29:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 2;
				forceBallSpearPowerMultiply = 1.7f;
				forceBallSpearPowerFade = 51;
				forceBallSpreadShots = 3;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 72;
				break;

			// Level 30 is another band change in the same table. forceBallSpearTargets goes to 3
			// and forceBallSpreadShots to 4, and forceBallSpreadPower starts again at 60. It now
			// rises by 1 per level as 60 + (level − 30), reaching 70 at level 40 and 79 at level
			// 49.
			case 30:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 50;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 60;
				break;

			case 31:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 49;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 61;
				break;

			case 32:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 48;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 62;
				break;

			case 33:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 47;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 63;
				break;

			case 34:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 46;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 64;
				break;

			case 35:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.8f;
				forceBallSpearPowerFade = 45;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 65;
				break;

			case 36:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 44;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 66;
				break;

			case 37:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 43;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 67;
				break;

			case 38:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 42;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 68;
				break;

			case 39:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 41;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 69;
				break;

			case 40:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 40;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 70;
				break;

			case 41:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 1.9f;
				forceBallSpearPowerFade = 39;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 71;
				break;

			case 42:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.0f;
				forceBallSpearPowerFade = 38;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 72;
				break;

			case 43:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.0f;
				forceBallSpearPowerFade = 37;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 73;
				break;

			case 44:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.0f;
				forceBallSpearPowerFade = 36;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 74;
				break;

			case 45:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.0f;
				forceBallSpearPowerFade = 35;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 75;
				break;

			case 46:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.0f;
				forceBallSpearPowerFade = 34;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 76;
				break;

			case 47:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.1f;
				forceBallSpearPowerFade = 33;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 77;
				break;

			case 48:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 3;
				forceBallSpearPowerMultiply = 2.1f;
				forceBallSpearPowerFade = 32;
				forceBallSpreadShots = 4;
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 78;
				break;

			// Level 49 is the only level with forceBallSpearTargets set to 4. Levels 30 to 48 give
			// 3, levels 10 to 29 give 2, and levels 0 to 9 give 1.
			case 49:
				foreceBallSpearAvailible = true;
				foreceBallSpreadAvailible = true;
				forceBallSpearTargets = 4;
				forceBallSpearPowerMultiply = 2.1f;
				forceBallSpearPowerFade = 31;
				forceBallSpreadShots = 4;
				// forceBallSpreadShotsAngle is 4 in every case of this switch, so the skill level
				// never changes it; only the shot count and the power change between levels.
				forceBallSpreadShotsAngle = 4;
				forceBallSpreadPower = 79;
				break;
		}

		// FroceBallDamageArmor equals the level itself, and this table covers only levels 0 to 9.
		// A level of 10 or more matches no case, so the field keeps its previous value instead of
		// continuing the pattern to 10.
		switch (gameControlScript.skillMagicDamageArmor) {
			case 0:
				FroceBallDamageArmor = 0;
				break;

			case 1:
				FroceBallDamageArmor = 1;
				break;

			case 2:
				FroceBallDamageArmor = 2;
				break;

			case 3:
				FroceBallDamageArmor = 3;
				break;

			case 4:
				FroceBallDamageArmor = 4;
				break;

			case 5:
				FroceBallDamageArmor = 5;
				break;

			case 6:
				FroceBallDamageArmor = 6;
				break;

			case 7:
				FroceBallDamageArmor = 7;
				break;

			case 8:
				FroceBallDamageArmor = 8;
				break;

			case 9:
				FroceBallDamageArmor = 9;
				break;
		}




		// treeHealth rises by 5 per level from 25 at level 0 to 40 at level 3. From level 4 on it
		// is 10 × level + 10: level 4 gives 50, level 20 gives 210 and level 49 gives 500.
		switch (gameControlScript.skillTreeHP) {
			case 0:
				treeHealth = 25;
				break;

			case 1:
				treeHealth = 30;
				break;

			case 2:
				treeHealth = 35;
				break;

			case 3:
				treeHealth = 40;
				break;

			// Level 4 is where the step widens from 5 to 10: 40 at level 3, 50 here, and 60 at
			// level 5.
			case 4:
				treeHealth = 50;
				break;

			case 5:
				treeHealth = 60;
				break;

			case 6:
				treeHealth = 70;
				break;

			case 7:
				treeHealth = 80;
				break;

			case 8:
				treeHealth = 90;
				break;

			case 9:
				treeHealth = 100;
				break;

			case 10:
				treeHealth = 110;
				break;

			case 11:
				treeHealth = 120;
				break;

			case 12:
				treeHealth = 130;
				break;

			case 13:
				treeHealth = 140;
				break;

			case 14:
				treeHealth = 150;
				break;

			case 15:
				treeHealth = 160;
				break;

			case 16:
				treeHealth = 170;
				break;

			case 17:
				treeHealth = 180;
				break;

			case 18:
				treeHealth = 190;
				break;

			case 19:
				treeHealth = 200;
				break;

			case 20:
				treeHealth = 210;
				break;

			case 21:
				treeHealth = 220;
				break;

			case 22:
				treeHealth = 230;
				break;

			case 23:
				treeHealth = 240;
				break;

			case 24:
				treeHealth = 250;
				break;

			case 25:
				treeHealth = 260;
				break;

			case 26:
				treeHealth = 270;
				break;

			case 27:
				treeHealth = 280;
				break;

			case 28:
				treeHealth = 290;
				break;

			case 29:
				treeHealth = 300;
				break;

			case 30:
				treeHealth = 310;
				break;

			case 31:
				treeHealth = 320;
				break;

			case 32:
				treeHealth = 330;
				break;

			case 33:
				treeHealth = 340;
				break;

			case 34:
				treeHealth = 350;
				break;

			case 35:
				treeHealth = 360;
				break;

			case 36:
				treeHealth = 370;
				break;

			case 37:
				treeHealth = 380;
				break;

			case 38:
				treeHealth = 390;
				break;

			case 39:
				treeHealth = 400;
				break;

			case 40:
				treeHealth = 410;
				break;

			case 41:
				treeHealth = 420;
				break;

			case 42:
				treeHealth = 430;
				break;

			case 43:
				treeHealth = 440;
				break;

			case 44:
				treeHealth = 450;
				break;

			case 45:
				treeHealth = 460;
				break;

			case 46:
				treeHealth = 470;
				break;

			case 47:
				treeHealth = 480;
				break;

			case 48:
				treeHealth = 490;
				break;

			case 49:
				treeHealth = 500;
				break;
		}

		// The interval shrinks by 1 per level to 20 at level 10, then by 0.5 per level. Levels 42
		// to 44 all give 4. Level 49 gives 1.
		switch (gameControlScript.skillTreeRegen) {
			case 0:
				// The whole-number cases use int literals and the half steps use float literals
				// such as 19.5f. Since 19.5f compiles in this assignment, treeHealthRegenInterval
				// has a floating type, and values like 30 are converted to it implicitly; 4 and
				// 4.0f at levels 44 and 43 store the same value.
				treeHealthRegenInterval = 30;
				break;

			case 1:
				treeHealthRegenInterval = 29;
				break;

			case 2:
				treeHealthRegenInterval = 28;
				break;

			case 3:
				treeHealthRegenInterval = 27;
				break;

			case 4:
				treeHealthRegenInterval = 26;
				break;

			case 5:
				treeHealthRegenInterval = 25;
				break;

			case 6:
				treeHealthRegenInterval = 24;
				break;

			case 7:
				treeHealthRegenInterval = 23;
				break;

			case 8:
				treeHealthRegenInterval = 22;
				break;

			case 9:
				treeHealthRegenInterval = 21;
				break;

			case 10:
				treeHealthRegenInterval = 20;
				break;

			case 11:
				treeHealthRegenInterval = 19.5f;
				break;

			case 12:
				treeHealthRegenInterval = 19f;
				break;

			case 13:
				treeHealthRegenInterval = 18.5f;
				break;

			case 14:
				treeHealthRegenInterval = 18f;
				break;

			case 15:
				treeHealthRegenInterval = 17.5f;
				break;

			case 16:
				treeHealthRegenInterval = 17f;
				break;

			case 17:
				treeHealthRegenInterval = 16.5f;
				break;

			case 18:
				treeHealthRegenInterval = 16f;
				break;

			case 19:
				treeHealthRegenInterval = 15.5f;
				break;

			case 20:
				treeHealthRegenInterval = 15f;
				break;

			case 21:
				treeHealthRegenInterval = 14.5f;
				break;

			case 22:
				treeHealthRegenInterval = 14f;
				break;

			case 23:
				treeHealthRegenInterval = 13.5f;
				break;

			case 24:
				treeHealthRegenInterval = 13f;
				break;

			case 25:
				treeHealthRegenInterval = 12.5f;
				break;

			case 26:
				treeHealthRegenInterval = 12f;
				break;

			case 27:
				treeHealthRegenInterval = 11.5f;
				break;

			case 28:
				treeHealthRegenInterval = 11f;
				break;

			case 29:
				treeHealthRegenInterval = 10.5f;
				break;

			case 30:
				treeHealthRegenInterval = 10;
				break;

			case 31:
				treeHealthRegenInterval = 9.5f;
				break;

			case 32:
				treeHealthRegenInterval = 9;
				break;

			case 33:
				treeHealthRegenInterval = 8.5f;
				break;

			case 34:
				treeHealthRegenInterval = 8;
				break;

			case 35:
				treeHealthRegenInterval = 7.5f;
				break;

			case 36:
				treeHealthRegenInterval = 7;
				break;

			case 37:
				treeHealthRegenInterval = 6.5f;
				break;

			case 38:
				treeHealthRegenInterval = 6;
				break;

			case 39:
				treeHealthRegenInterval = 5.5f;
				break;

			case 40:
				treeHealthRegenInterval = 5;
				break;

			case 41:
				treeHealthRegenInterval = 4.5f;
				break;

			case 42:
				treeHealthRegenInterval = 4.0f;
				break;

			case 43:
				treeHealthRegenInterval = 4.0f;
				break;

			case 44:
				treeHealthRegenInterval = 4;
				break;

			case 45:
				treeHealthRegenInterval = 3.5f;
				break;

			case 46:
				treeHealthRegenInterval = 3;
				break;

			case 47:
				treeHealthRegenInterval = 2.5f;
				break;

			case 48:
				treeHealthRegenInterval = 2;
				break;

			case 49:
				treeHealthRegenInterval = 1;
				break;
		}

		// onirsBonus equals the level for levels 0 to 48, so level 0 adds nothing and level 30
		// adds 30. The last case, level 49, is written as 50.
		switch (gameControlScript.skillTreeOnirsIncome) {
			case 0:
				onirsBonus = 0;
				break;

			case 1:
				onirsBonus = 1;
				break;

			case 2:
				onirsBonus = 2;
				break;

			case 3:
				onirsBonus = 3;
				break;

			case 4:
				onirsBonus = 4;
				break;

			case 5:
				onirsBonus = 5;
				break;

			case 6:
				onirsBonus = 6;
				break;

			case 7:
				onirsBonus = 7;
				break;

			case 8:
				onirsBonus = 8;
				break;

			case 9:
				onirsBonus = 9;
				break;

			case 10:
				onirsBonus = 10;
				break;

			case 11:
				onirsBonus = 11;
				break;

			case 12:
				onirsBonus = 12;
				break;

			case 13:
				onirsBonus = 13;
				break;

			case 14:
				onirsBonus = 14;
				break;

			case 15:
				onirsBonus = 15;
				break;

			case 16:
				onirsBonus = 16;
				break;

			case 17:
				onirsBonus = 17;
				break;

			case 18:
				onirsBonus = 18;
				break;

			case 19:
				onirsBonus = 19;
				break;

			case 20:
				onirsBonus = 20;
				break;

			case 21:
				onirsBonus = 21;
				break;

			case 22:
				onirsBonus = 22;
				break;

			case 23:
				onirsBonus = 23;
				break;

			case 24:
				onirsBonus = 24;
				break;

			case 25:
				onirsBonus = 25;
				break;

			case 26:
				onirsBonus = 26;
				break;

			case 27:
				onirsBonus = 27;
				break;

			case 28:
				onirsBonus = 28;
				break;

			case 29:
				onirsBonus = 29;
				break;

			case 30:
				onirsBonus = 30;
				break;

			case 31:
				onirsBonus = 31;
				break;

			case 32:
				onirsBonus = 32;
				break;

			case 33:
				onirsBonus = 33;
				break;

			case 34:
				onirsBonus = 34;
				break;

			case 35:
				onirsBonus = 35;
				break;

			case 36:
				onirsBonus = 36;
				break;

			case 37:
				onirsBonus = 37;
				break;

			case 38:
				onirsBonus = 38;
				break;

			case 39:
				onirsBonus = 39;
				break;

			case 40:
				onirsBonus = 40;
				break;

			case 41:
				onirsBonus = 41;
				break;

			case 42:
				onirsBonus = 42;
				break;

			case 43:
				onirsBonus = 43;
				break;

			case 44:
				onirsBonus = 44;
				break;

			case 45:
				onirsBonus = 45;
				break;

			case 46:
				onirsBonus = 46;
				break;

			case 47:
				onirsBonus = 47;
				break;

			case 48:
				onirsBonus = 48;
				break;

			case 49:
				onirsBonus = 50;
				break;
		}




		// fairFireRate moves the opposite way to FroceBallFireRate and falls as the level rises.
		// It drops by 0.2 per level from 12 at level 0, so it is 12 − 0.2 × level: level 10 gives
		// 10.0 and level 47 gives 12 − 9.4 = 2.6. The int literal 12 converts implicitly to the
		// floating type that 11.8f shows the field to have.
		switch (gameControlScript.skillFairFireRate) {
			case 0:
				fairFireRate = 12;
				break;

			case 1:
				fairFireRate = 11.8f;
				break;

			case 2:
				fairFireRate = 11.6f;
				break;

			case 3:
				fairFireRate = 11.4f;
				break;

			case 4:
				fairFireRate = 11.2f;
				break;

			case 5:
				fairFireRate = 11.0f;
				break;

			case 6:
				fairFireRate = 10.8f;
				break;

			case 7:
				fairFireRate = 10.6f;
				break;

			case 8:
				fairFireRate = 10.4f;
				break;

			case 9:
				fairFireRate = 10.2f;
				break;

			case 10:
				fairFireRate = 10.0f;
				break;

			case 11:
				fairFireRate = 9.8f;
				break;

			case 12:
				fairFireRate = 9.6f;
				break;

			case 13:
				fairFireRate = 9.4f;
				break;

			case 14:
				fairFireRate = 9.2f;
				break;

			case 15:
				fairFireRate = 9.0f;
				break;

			case 16:
				fairFireRate = 8.8f;
				break;

			case 17:
				fairFireRate = 8.6f;
				break;

			case 18:
				fairFireRate = 8.4f;
				break;

			case 19:
				fairFireRate = 8.2f;
				break;

			case 20:
				fairFireRate = 8.0f;
				break;

			case 21:
				fairFireRate = 7.8f;
				break;

			case 22:
				fairFireRate = 7.6f;
				break;

			case 23:
				fairFireRate = 7.4f;
				break;

			case 24:
				fairFireRate = 7.2f;
				break;

			case 25:
				fairFireRate = 7.0f;
				break;

			case 26:
				fairFireRate = 6.8f;
				break;

			case 27:
				fairFireRate = 6.6f;
				break;

			case 28:
				fairFireRate = 6.4f;
				break;

			case 29:
				fairFireRate = 6.2f;
				break;

			case 30:
				fairFireRate = 6.0f;
				break;

			case 31:
				fairFireRate = 5.8f;
				break;

			case 32:
				fairFireRate = 5.6f;
				break;

			case 33:
				fairFireRate = 5.4f;
				break;

			case 34:
				fairFireRate = 5.2f;
				break;

			case 35:
				fairFireRate = 5.0f;
				break;

			case 36:
				fairFireRate = 4.8f;
				break;

			case 37:
				fairFireRate = 4.6f;
				break;

			case 38:
				fairFireRate = 4.4f;
				break;

			case 39:
				fairFireRate = 4.2f;
				break;

			case 40:
				fairFireRate = 4.0f;
				break;

			case 41:
				fairFireRate = 3.8f;
				break;

			case 42:
				fairFireRate = 3.6f;
				break;

			case 43:
				fairFireRate = 3.4f;
				break;

			case 44:
				fairFireRate = 3.2f;
				break;

			case 45:
				fairFireRate = 3.0f;
				break;

			case 46:
				fairFireRate = 2.8f;
				break;

			case 47:
				fairFireRate = 2.6f;
				break;

			// The last two steps are larger than the rest: 2.6 at level 47, 2.3 at level 48 and
			// 2.0 at level 49, each 0.3 lower.
			case 48:
				fairFireRate = 2.3f;
				break;

			case 49:
				fairFireRate = 2.0f;
				break;
		}

		// This switch sets four fields per level, and every case assigns all four.
		// fairSpecialDamageHP is 10 × (level + 1), from 10 up to 500, and fairSpecialDamageArmor
		// is 4 × (level + 1), from 4 up to 200. So in every row the special armor value is 0.4 of
		// the special HP value; level 24, for example, gives 250 and 100.
		switch (gameControlScript.skillFairDamage) {
			case 0:
				// fairDamageHP is 5 + 2 × level through level 7, which gives 19. It rises by just
				// 1 to 20 at level 8, and after that it is 20 + 2 × (level − 8), up to 60 at level
				// 28.
				fairDamageHP = 5;
				// fairDamageArmor climbs slowly at first. For levels 0 to 20 it is level / 2 + 1
				// with integer halving: levels 0 and 1 give 1, and levels 19 and 20 give 10 and
				// 11. From level 21 it is level − 9, one point per level, up to 40 at level 49.
				fairDamageArmor = 1;
				fairSpecialDamageHP = 10;
				fairSpecialDamageArmor = 4;
				break;

			case 1:
				fairDamageHP = 7;
				fairDamageArmor = 1;
				fairSpecialDamageHP = 20;
				fairSpecialDamageArmor = 8;
				break;

			case 2:
				fairDamageHP = 9;
				fairDamageArmor = 2;
				fairSpecialDamageHP = 30;
				fairSpecialDamageArmor = 12;
				break;

			case 3:
				fairDamageHP = 11;
				fairDamageArmor = 2;
				fairSpecialDamageHP = 40;
				fairSpecialDamageArmor = 16;
				break;

			case 4:
				fairDamageHP = 13;
				fairDamageArmor = 3;
				fairSpecialDamageHP = 50;
				fairSpecialDamageArmor = 20;
				break;

			case 5:
				fairDamageHP = 15;
				fairDamageArmor = 3;
				fairSpecialDamageHP = 60;
				fairSpecialDamageArmor = 24;
				break;

			case 6:
				fairDamageHP = 17;
				fairDamageArmor = 4;
				fairSpecialDamageHP = 70;
				fairSpecialDamageArmor = 28;
				break;

			case 7:
				fairDamageHP = 19;
				fairDamageArmor = 4;
				fairSpecialDamageHP = 80;
				fairSpecialDamageArmor = 32;
				break;

			case 8:
				fairDamageHP = 20;
				fairDamageArmor = 5;
				fairSpecialDamageHP = 90;
				fairSpecialDamageArmor = 36;
				break;

			case 9:
				fairDamageHP = 22;
				fairDamageArmor = 5;
				fairSpecialDamageHP = 100;
				fairSpecialDamageArmor = 40;
				break;

			case 10:
				fairDamageHP = 24;
				fairDamageArmor = 6;
				fairSpecialDamageHP = 110;
				fairSpecialDamageArmor = 44;
				break;

			case 11:
				fairDamageHP = 26;
				fairDamageArmor = 6;
				fairSpecialDamageHP = 120;
				fairSpecialDamageArmor = 48;
				break;

			case 12:
				fairDamageHP = 28;
				fairDamageArmor = 7;
				fairSpecialDamageHP = 130;
				fairSpecialDamageArmor = 52;
				break;

			case 13:
				fairDamageHP = 30;
				fairDamageArmor = 7;
				fairSpecialDamageHP = 140;
				fairSpecialDamageArmor = 56;
				break;

			case 14:
				fairDamageHP = 32;
				fairDamageArmor = 8;
				fairSpecialDamageHP = 150;
				fairSpecialDamageArmor = 60;
				break;

			case 15:
				fairDamageHP = 34;
				fairDamageArmor = 8;
				fairSpecialDamageHP = 160;
				fairSpecialDamageArmor = 64;
				break;

			case 16:
				fairDamageHP = 36;
				fairDamageArmor = 9;
				fairSpecialDamageHP = 170;
				fairSpecialDamageArmor = 68;
				break;

			case 17:
				fairDamageHP = 38;
				fairDamageArmor = 9;
				fairSpecialDamageHP = 180;
				fairSpecialDamageArmor = 72;
				break;

			case 18:
				fairDamageHP = 40;
				fairDamageArmor = 10;
				fairSpecialDamageHP = 190;
				fairSpecialDamageArmor = 76;
				break;

			case 19:
				fairDamageHP = 42;
				fairDamageArmor = 10;
				fairSpecialDamageHP = 200;
				fairSpecialDamageArmor = 80;
				break;

			case 20:
				fairDamageHP = 44;
				fairDamageArmor = 11;
				fairSpecialDamageHP = 210;
				fairSpecialDamageArmor = 84;
				break;

			// Level 21 is where fairDamageArmor changes from one point every two levels to one
			// point per level: 11 at level 20, 12 here and 13 at level 22.
			case 21:
				fairDamageHP = 46;
				fairDamageArmor = 12;
				fairSpecialDamageHP = 220;
				fairSpecialDamageArmor = 88;
				break;

			case 22:
				fairDamageHP = 48;
				fairDamageArmor = 13;
				fairSpecialDamageHP = 230;
				fairSpecialDamageArmor = 92;
				break;

			case 23:
				fairDamageHP = 50;
				fairDamageArmor = 14;
				fairSpecialDamageHP = 240;
				fairSpecialDamageArmor = 96;
				break;

			case 24:
				fairDamageHP = 52;
				fairDamageArmor = 15;
				fairSpecialDamageHP = 250;
				fairSpecialDamageArmor = 100;
				break;

			case 25:
				fairDamageHP = 54;
				fairDamageArmor = 16;
				fairSpecialDamageHP = 260;
				fairSpecialDamageArmor = 104;
				break;

			case 26:
				fairDamageHP = 56;
				fairDamageArmor = 17;
				fairSpecialDamageHP = 270;
				fairSpecialDamageArmor = 108;
				break;

			case 27:
				fairDamageHP = 58;
				fairDamageArmor = 18;
				fairSpecialDamageHP = 280;
				fairSpecialDamageArmor = 112;
				break;

			case 28:
				fairDamageHP = 60;
				fairDamageArmor = 19;
				fairSpecialDamageHP = 290;
				fairSpecialDamageArmor = 116;
				break;

			case 29:
				// From level 29, fairDamageHP climbs in a repeating pattern of 3, 3 and 4, which
				// adds 10 every three levels. It is 60 at level 28, 70 at level 31 and 80 at level
				// 34, ending at 60 + 10 × 7 = 130 at level 49.
				fairDamageHP = 63;
				fairDamageArmor = 20;
				fairSpecialDamageHP = 300;
				fairSpecialDamageArmor = 120;
				break;

			case 30:
				fairDamageHP = 66;
				fairDamageArmor = 21;
				fairSpecialDamageHP = 310;
				fairSpecialDamageArmor = 124;
				break;

			case 31:
				fairDamageHP = 70;
				fairDamageArmor = 22;
				fairSpecialDamageHP = 320;
				fairSpecialDamageArmor = 128;
				break;

			case 32:
				fairDamageHP = 73;
				fairDamageArmor = 23;
				fairSpecialDamageHP = 330;
				fairSpecialDamageArmor = 132;
				break;

			case 33:
				fairDamageHP = 76;
				fairDamageArmor = 24;
				fairSpecialDamageHP = 340;
				fairSpecialDamageArmor = 136;
				break;

			case 34:
				fairDamageHP = 80;
				fairDamageArmor = 25;
				fairSpecialDamageHP = 350;
				fairSpecialDamageArmor = 140;
				break;

			case 35:
				fairDamageHP = 83;
				fairDamageArmor = 26;
				fairSpecialDamageHP = 360;
				fairSpecialDamageArmor = 144;
				break;

			case 36:
				fairDamageHP = 86;
				fairDamageArmor = 27;
				fairSpecialDamageHP = 370;
				fairSpecialDamageArmor = 148;
				break;

			case 37:
				fairDamageHP = 90;
				fairDamageArmor = 28;
				fairSpecialDamageHP = 380;
				fairSpecialDamageArmor = 152;
				break;

			case 38:
				fairDamageHP = 93;
				fairDamageArmor = 29;
				fairSpecialDamageHP = 390;
				fairSpecialDamageArmor = 156;
				break;

			case 39:
				fairDamageHP = 96;
				fairDamageArmor = 30;
				fairSpecialDamageHP = 400;
				fairSpecialDamageArmor = 160;
				break;

			case 40:
				fairDamageHP = 100;
				fairDamageArmor = 31;
				fairSpecialDamageHP = 410;
				fairSpecialDamageArmor = 164;
				break;

			case 41:
				fairDamageHP = 103;
				fairDamageArmor = 32;
				fairSpecialDamageHP = 420;
				fairSpecialDamageArmor = 168;
				break;

			case 42:
				fairDamageHP = 106;
				fairDamageArmor = 33;
				fairSpecialDamageHP = 430;
				fairSpecialDamageArmor = 172;
				break;

			case 43:
				fairDamageHP = 110;
				fairDamageArmor = 34;
				fairSpecialDamageHP = 440;
				fairSpecialDamageArmor = 176;
				break;

			case 44:
				fairDamageHP = 113;
				fairDamageArmor = 35;
				fairSpecialDamageHP = 450;
				fairSpecialDamageArmor = 180;
				break;

			case 45:
				fairDamageHP = 116;
				fairDamageArmor = 36;
				fairSpecialDamageHP = 460;
				fairSpecialDamageArmor = 184;
				break;

			case 46:
				fairDamageHP = 120;
				fairDamageArmor = 37;
				fairSpecialDamageHP = 470;
				fairSpecialDamageArmor = 188;
				break;

			case 47:
				fairDamageHP = 123;
				fairDamageArmor = 38;
				fairSpecialDamageHP = 480;
				fairSpecialDamageArmor = 192;
				break;

			case 48:
				fairDamageHP = 126;
				fairDamageArmor = 39;
				fairSpecialDamageHP = 490;
				fairSpecialDamageArmor = 196;
				break;

			case 49:
				fairDamageHP = 130;
				fairDamageArmor = 40;
				fairSpecialDamageHP = 500;
				fairSpecialDamageArmor = 200;
				break;
		}

		// fairSpecialCooldown is 125 − 5 × level over levels 0 to 19 only, so it ends at 30; a
		// level of 20 or more leaves the field unchanged. nutCooldown further down uses the same
		// numbers.
		switch (gameControlScript.skillFairCooldown) {
			case 0:
				fairSpecialCooldown = 125;
				break;

			case 1:
				fairSpecialCooldown = 120;
				break;

			case 2:
				fairSpecialCooldown = 115;
				break;

			case 3:
				fairSpecialCooldown = 110;
				break;

			case 4:
				fairSpecialCooldown = 105;
				break;

			case 5:
				fairSpecialCooldown = 100;
				break;

			case 6:
				fairSpecialCooldown = 95;
				break;

			case 7:
				fairSpecialCooldown = 90;
				break;

			case 8:
				fairSpecialCooldown = 85;
				break;

			case 9:
				fairSpecialCooldown = 80;
				break;

			case 10:
				fairSpecialCooldown = 75;
				break;

			case 11:
				fairSpecialCooldown = 70;
				break;

			case 12:
				fairSpecialCooldown = 65;
				break;

			case 13:
				fairSpecialCooldown = 60;
				break;

			case 14:
				fairSpecialCooldown = 55;
				break;

			case 15:
				fairSpecialCooldown = 50;
				break;

			case 16:
				fairSpecialCooldown = 45;
				break;

			case 17:
				fairSpecialCooldown = 40;
				break;

			case 18:
				fairSpecialCooldown = 35;
				break;

			case 19:
				fairSpecialCooldown = 30;
				break;
		}




		// FireBallDamageArmor is level + 2 across all 50 levels: 2 at level 0, 27 at level 25 and
		// 51 at level 49.
		switch (gameControlScript.skillFireballDamageArmor) {
			case 0:
				FireBallDamageArmor = 2;
				break;

			case 1:
				FireBallDamageArmor = 3;
				break;

			case 2:
				FireBallDamageArmor = 4;
				break;

			case 3:
				FireBallDamageArmor = 5;
				break;

			case 4:
				FireBallDamageArmor = 6;
				break;

			case 5:
				FireBallDamageArmor = 7;
				break;

			case 6:
				FireBallDamageArmor = 8;
				break;

			case 7:
				FireBallDamageArmor = 9;
				break;

			case 8:
				FireBallDamageArmor = 10;
				break;

			case 9:
				FireBallDamageArmor = 11;
				break;

			case 10:
				FireBallDamageArmor = 12;
				break;

			case 11:
				FireBallDamageArmor = 13;
				break;

			case 12:
				FireBallDamageArmor = 14;
				break;

			case 13:
				FireBallDamageArmor = 15;
				break;

			case 14:
				FireBallDamageArmor = 16;
				break;

			case 15:
				FireBallDamageArmor = 17;
				break;

			case 16:
				FireBallDamageArmor = 18;
				break;

			case 17:
				FireBallDamageArmor = 19;
				break;

			case 18:
				FireBallDamageArmor = 20;
				break;

			case 19:
				FireBallDamageArmor = 21;
				break;

			case 20:
				FireBallDamageArmor = 22;
				break;

			case 21:
				FireBallDamageArmor = 23;
				break;

			case 22:
				FireBallDamageArmor = 24;
				break;

			case 23:
				FireBallDamageArmor = 25;
				break;

			case 24:
				FireBallDamageArmor = 26;
				break;

			case 25:
				FireBallDamageArmor = 27;
				break;

			case 26:
				FireBallDamageArmor = 28;
				break;

			case 27:
				FireBallDamageArmor = 29;
				break;

			case 28:
				FireBallDamageArmor = 30;
				break;

			case 29:
				FireBallDamageArmor = 31;
				break;

			case 30:
				FireBallDamageArmor = 32;
				break;

			case 31:
				FireBallDamageArmor = 33;
				break;

			case 32:
				FireBallDamageArmor = 34;
				break;

			case 33:
				FireBallDamageArmor = 35;
				break;

			case 34:
				FireBallDamageArmor = 36;
				break;

			case 35:
				FireBallDamageArmor = 37;
				break;

			case 36:
				FireBallDamageArmor = 38;
				break;

			case 37:
				FireBallDamageArmor = 39;
				break;

			case 38:
				FireBallDamageArmor = 40;
				break;

			case 39:
				FireBallDamageArmor = 41;
				break;

			case 40:
				FireBallDamageArmor = 42;
				break;

			case 41:
				FireBallDamageArmor = 43;
				break;

			case 42:
				FireBallDamageArmor = 44;
				break;

			case 43:
				FireBallDamageArmor = 45;
				break;

			case 44:
				FireBallDamageArmor = 46;
				break;

			case 45:
				FireBallDamageArmor = 47;
				break;

			case 46:
				FireBallDamageArmor = 48;
				break;

			case 47:
				FireBallDamageArmor = 49;
				break;

			case 48:
				FireBallDamageArmor = 50;
				break;

			case 49:
				FireBallDamageArmor = 51;
				break;
		}


		// FireBallFireRate covers levels 0 to 19 and increases from 0.8 to 2.0. The steps are
		// either 0.1 or 0.05 and do not follow a single formula: 0.8, 0.9, 0.95, 1.0, 1.1, 1.15
		// and so on, reaching 1.45 at level 10.
		switch (gameControlScript.skillFireballFireRate) {
			case 0:
				FireBallFireRate = 0.8f;
				break;

			case 1:
				FireBallFireRate = 0.9f;
				break;

			case 2:
				FireBallFireRate = 0.95f;
				break;

			case 3:
				FireBallFireRate = 1.0f;
				break;

			case 4:
				FireBallFireRate = 1.1f;
				break;

			case 5:
				FireBallFireRate = 1.15f;
				break;

			case 6:
				FireBallFireRate = 1.2f;
				break;

			case 7:
				FireBallFireRate = 1.25f;
				break;

			case 8:
				FireBallFireRate = 1.3f;
				break;

			case 9:
				FireBallFireRate = 1.4f;
				break;

			case 10:
				FireBallFireRate = 1.45f;
				break;

			case 11:
				FireBallFireRate = 1.5f;
				break;

			case 12:
				FireBallFireRate = 1.6f;
				break;

			case 13:
				FireBallFireRate = 1.65f;
				break;

			case 14:
				FireBallFireRate = 1.7f;
				break;

			case 15:
				FireBallFireRate = 1.8f;
				break;

			case 16:
				FireBallFireRate = 1.85f;
				break;

			case 17:
				FireBallFireRate = 1.9f;
				break;

			case 18:
				FireBallFireRate = 1.95f;
				break;

			case 19:
				FireBallFireRate = 2.0f;
				break;

			// The explicit default only breaks, so it acts like the switches that have no default.
			// A level of 20 or more, or a negative level, keeps the previous FireBallFireRate.
			default:
				break;
		}

		// This switch sets seven fields per level, and every case writes all seven. Level 0 turns
		// off both fireBallArsenAvailible and fireBallSlowAvailible, levels 1 to 9 turn on only
		// the Arsen flag, and from level 10 both flags are on. While the slow flag is off, its
		// rate and time are still written, held at 0.3 and 3.0.
		switch (gameControlScript.skillFireballSkill) {
			case 0:
				fireBallArsenAvailible = false;
				fireBallArsenDamage = 1;
				fireBallArsenDamagePeriod = 1.0f;
				// fireBallArsenLifeTime is 2.0 + 0.1 × level at every level: 2.0 at level 0, 3.0
				// at level 10 and 6.9 at level 49.
				fireBallArsenLifeTime = 2.0f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 1:
				fireBallArsenAvailible = true;
				// fireBallArsenDamage rises in plateaus: 1 for levels 0–3, 2 for 4–6, 3 for 7–8, 4
				// for 9–10, 5 for 11–12, 6 for 13–14, 7 for 15–20, 10 for 21–26 and 15 for 27–49.
				// Each time the damage steps up, fireBallArsenDamagePeriod jumps back up and then
				// shrinks again over the levels that follow.
				fireBallArsenDamage = 1;
				fireBallArsenDamagePeriod = 0.7f;
				fireBallArsenLifeTime = 2.1f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 2:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 1;
				fireBallArsenDamagePeriod = 0.6f;
				fireBallArsenLifeTime = 2.2f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 3:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 1;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 2.3f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			// An example of that pattern: level 3 pairs damage 1 with period 0.5, and level 4
			// raises the damage to 2 and resets the period to 0.9.
			case 4:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 2;
				fireBallArsenDamagePeriod = 0.9f;
				fireBallArsenLifeTime = 2.4f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 5:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 2;
				fireBallArsenDamagePeriod = 0.7f;
				fireBallArsenLifeTime = 2.5f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 6:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 2;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 2.6f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 7:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 3;
				fireBallArsenDamagePeriod = 0.7f;
				fireBallArsenLifeTime = 2.7f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 8:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 3;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 2.8f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			case 9:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 4;
				fireBallArsenDamagePeriod = 0.6f;
				fireBallArsenLifeTime = 2.9f;
				fireBallSlowAvailible = false;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 3.0f;
				break;

			// Level 10 turns on fireBallSlowAvailible. From this level on, fireBallSlowTime is
			// level / 10, which gives 1.0 here and 4.9 at level 49. fireBallSlowRate drops by 0.1
			// every ten levels: 0.6 for levels 10–19, 0.5 for 20–29, 0.4 for 30–39 and 0.3 for
			// 40–49.
			case 10:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 4;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 3f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.0f;
				break;

			case 11:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 5;
				fireBallArsenDamagePeriod = 0.6f;
				fireBallArsenLifeTime = 3.1f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.1f;
				break;

			case 12:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 5;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 3.2f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.2f;
				break;

			case 13:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 6;
				fireBallArsenDamagePeriod = 0.55f;
				fireBallArsenLifeTime = 3.3f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.3f;
				break;

			case 14:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 6;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 3.4f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.4f;
				break;

			case 15:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.55f;
				fireBallArsenLifeTime = 3.5f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.5f;
				break;

			case 16:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 3.6f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.6f;
				break;

			case 17:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.45f;
				fireBallArsenLifeTime = 3.7f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.7f;
				break;

			case 18:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.4f;
				fireBallArsenLifeTime = 3.8f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.8f;
				break;

			case 19:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.38f;
				fireBallArsenLifeTime = 3.9f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.6f;
				fireBallSlowTime = 1.9f;
				break;

			case 20:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 7;
				fireBallArsenDamagePeriod = 0.35f;
				fireBallArsenLifeTime = 4.0f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.0f;
				break;

			// A worked example of the ratio fireBallArsenDamage / fireBallArsenDamagePeriod at a
			// damage step. Level 20 gives 7 / 0.35 = 20, and this level gives 10 / 0.5 = 20, so
			// the ratio stays the same across the step while the damage itself jumps from 7 to 10.
			case 21:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 4.1f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.1f;
				break;

			case 22:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.48f;
				fireBallArsenLifeTime = 4.2f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.2f;
				break;

			case 23:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.46f;
				fireBallArsenLifeTime = 4.3f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.3f;
				break;

			case 24:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.44f;
				fireBallArsenLifeTime = 4.4f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.4f;
				break;

			case 25:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.42f;
				fireBallArsenLifeTime = 4.5f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.5f;
				break;

			case 26:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 10;
				fireBallArsenDamagePeriod = 0.4f;
				fireBallArsenLifeTime = 4.6f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.6f;
				break;

			// The same holds at the next step: level 26 gives 10 / 0.4 = 25 and this level gives
			// 15 / 0.6 = 25. From here on fireBallArsenDamage stays at 15, and only the period,
			// the lifetime and the slow values change.
			case 27:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.6f;
				fireBallArsenLifeTime = 4.7f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.7f;
				break;

			case 28:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.58f;
				fireBallArsenLifeTime = 4.8f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.8f;
				break;

			case 29:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.56f;
				fireBallArsenLifeTime = 4.9f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.5f;
				fireBallSlowTime = 2.9f;
				break;

			case 30:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.54f;
				fireBallArsenLifeTime = 5.0f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.0f;
				break;

			case 31:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.52f;
				fireBallArsenLifeTime = 5.1f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.1f;
				break;

			case 32:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 5.2f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.2f;
				break;

			case 33:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.48f;
				fireBallArsenLifeTime = 5.3f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.3f;
				break;

			case 34:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.56f;
				fireBallArsenLifeTime = 5.4f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.4f;
				break;

			case 35:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.54f;
				fireBallArsenLifeTime = 5.5f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.5f;
				break;

			case 36:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.52f;
				fireBallArsenLifeTime = 5.6f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.6f;
				break;

			case 37:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.5f;
				fireBallArsenLifeTime = 5.7f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.7f;
				break;

			case 38:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.48f;
				fireBallArsenLifeTime = 5.8f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.8f;
				break;

			case 39:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.46f;
				fireBallArsenLifeTime = 5.9f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.4f;
				fireBallSlowTime = 3.9f;
				break;

			// Level 40 starts the last slow band, with rate 0.3 and time 4.0. The rate is the same
			// 0.3 that levels 0 to 9 write while the slow flag is off.
			case 40:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.44f;
				fireBallArsenLifeTime = 6.0f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.0f;
				break;

			case 41:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.42f;
				fireBallArsenLifeTime = 6.1f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.1f;
				break;

			case 42:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.4f;
				fireBallArsenLifeTime = 6.2f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.2f;
				break;

			case 43:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.38f;
				fireBallArsenLifeTime = 6.3f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.3f;
				break;

			case 44:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.36f;
				fireBallArsenLifeTime = 6.4f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.4f;
				break;

			case 45:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.34f;
				fireBallArsenLifeTime = 6.5f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.5f;
				break;

			case 46:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.32f;
				fireBallArsenLifeTime = 6.6f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.6f;
				break;

			case 47:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.3f;
				fireBallArsenLifeTime = 6.7f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.7f;
				break;

			case 48:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.28f;
				fireBallArsenLifeTime = 6.8f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.8f;
				break;

			// Top row of the table: damage 15 every 0.26, lifetime 6.9, and slow rate 0.3 for 4.9.
			// A level of 50 or more matches no case, so all seven fields keep their earlier
			// values.
			case 49:
				fireBallArsenAvailible = true;
				fireBallArsenDamage = 15;
				fireBallArsenDamagePeriod = 0.26f;
				fireBallArsenLifeTime = 6.9f;
				fireBallSlowAvailible = true;
				fireBallSlowRate = 0.3f;
				fireBallSlowTime = 4.9f;
				break;
			
		}

		// FireBallRadius grows by 0.03 per level from 0.73 at level 0 to 1.0 at level 9, which is
		// 0.73 + 0.03 × level. After that it grows by 0.02 per level as 1.0 + 0.02 × (level − 9):
		// level 10 gives 1.02 and level 49 gives 1.8.
		switch (gameControlScript.skillFireballSplashsize) {
			case 0:
				FireBallRadius = 0.73f;
				break;

			case 1:
				FireBallRadius = 0.76f;
				break;

			case 2:
				FireBallRadius = 0.79f;
				break;

			case 3:
				FireBallRadius = 0.82f;
				break;

			case 4:
				FireBallRadius = 0.85f;
				break;

			case 5:
				FireBallRadius = 0.88f;
				break;

			case 6:
				FireBallRadius = 0.91f;
				break;

			case 7:
				FireBallRadius = 0.94f;
				break;

			case 8:
				FireBallRadius = 0.97f;
				break;

			case 9:
				FireBallRadius = 1.0f;
				break;

			// Level 10 is the first level of the smaller 0.02 step: 1.0 at level 9 and 1.02 here.
			case 10:
				FireBallRadius = 1.02f;
				break;

			case 11:
				FireBallRadius = 1.04f;
				break;

			case 12:
				FireBallRadius = 1.06f;
				break;

			case 13:
				FireBallRadius = 1.08f;
				break;

			case 14:
				FireBallRadius = 1.10f;
				break;

			case 15:
				FireBallRadius = 1.12f;
				break;

			case 16:
				FireBallRadius = 1.14f;
				break;

			case 17:
				FireBallRadius = 1.16f;
				break;

			case 18:
				FireBallRadius = 1.18f;
				break;

			case 19:
				FireBallRadius = 1.2f;
				break;

			case 20:
				FireBallRadius = 1.22f;
				break;

			case 21:
				FireBallRadius = 1.24f;
				break;

			case 22:
				FireBallRadius = 1.26f;
				break;

			case 23:
				FireBallRadius = 1.28f;
				break;

			case 24:
				FireBallRadius = 1.30f;
				break;

			case 25:
				FireBallRadius = 1.32f;
				break;

			case 26:
				FireBallRadius = 1.34f;
				break;

			case 27:
				FireBallRadius = 1.36f;
				break;

			case 28:
				FireBallRadius = 1.38f;
				break;

			case 29:
				FireBallRadius = 1.4f;
				break;

			case 30:
				FireBallRadius = 1.42f;
				break;

			case 31:
				FireBallRadius = 1.44f;
				break;

			case 32:
				FireBallRadius = 1.46f;
				break;

			case 33:
				FireBallRadius = 1.48f;
				break;

			case 34:
				FireBallRadius = 1.50f;
				break;

			case 35:
				FireBallRadius = 1.52f;
				break;

			case 36:
				FireBallRadius = 1.54f;
				break;

			case 37:
				FireBallRadius = 1.56f;
				break;

			case 38:
				FireBallRadius = 1.58f;
				break;

			case 39:
				FireBallRadius = 1.6f;
				break;

			case 40:
				FireBallRadius = 1.62f;
				break;

			case 41:
				FireBallRadius = 1.64f;
				break;

			case 42:
				FireBallRadius = 1.66f;
				break;

			case 43:
				FireBallRadius = 1.68f;
				break;

			case 44:
				FireBallRadius = 1.7f;
				break;

			case 45:
				FireBallRadius = 1.72f;
				break;

			case 46:
				FireBallRadius = 1.74f;
				break;

			case 47:
				FireBallRadius = 1.76f;
				break;

			case 48:
				FireBallRadius = 1.78f;
				break;

			case 49:
				FireBallRadius = 1.8f;
				break;
		}

		// FireBallDamageHP covers levels 0 to 9. It is 5 × level through level 8, so level 0 gives
		// 0, and level 9 gives 50, which is 10 above level 8. A level of 10 or more keeps the
		// previous value.
		switch (gameControlScript.skillFireballDamageHP) {
			case 0:
				FireBallDamageHP = 0;
				break;

			case 1:
				FireBallDamageHP = 5;
				break;

			case 2:
				FireBallDamageHP = 10;
				break;

			case 3:
				FireBallDamageHP = 15;
				break;

			case 4:
				FireBallDamageHP = 20;
				break;

			case 5:
				FireBallDamageHP = 25;
				break;

			case 6:
				FireBallDamageHP = 30;
				break;

			case 7:
				FireBallDamageHP = 35;
				break;

			case 8:
				FireBallDamageHP = 40;
				break;

			case 9:
				FireBallDamageHP = 50;
				break;
		}

		// nutExplodeSize is 1.0 + 0.1 × level for levels 0 to 9, so level 5 gives 1.5 and level 9
		// gives 1.9. Higher levels match no case and leave the field as it was.
		switch (gameControlScript.skillNutExplosionSize) {
			case 0:
				nutExplodeSize = 1.0f;
				break;

			case 1:
				nutExplodeSize = 1.1f;
				break;

			case 2:
				nutExplodeSize = 1.2f;
				break;

			case 3:
				nutExplodeSize = 1.3f;
				break;

			case 4:
				nutExplodeSize = 1.4f;
				break;

			case 5:
				nutExplodeSize = 1.5f;
				break;

			case 6:
				nutExplodeSize = 1.6f;
				break;

			case 7:
				nutExplodeSize = 1.7f;
				break;

			case 8:
				nutExplodeSize = 1.8f;
				break;

			case 9:
				nutExplodeSize = 1.9f;
				break;
		}


		// This switch sets two fields per level. nutDamageHP gains 10 per level from 30 to 180 at
		// level 15, which is 30 + 10 × level. After that it gains 5 per level as 180 + 5 × (level
		// − 15), reaching 350 at level 49. nutLandDamageArmor is level + 2 throughout, from 2 up
		// to 51.
		switch (gameControlScript.skillNutDamage) {
			case 0:
				nutDamageHP = 30;
				nutLandDamageArmor = 2;
				break;

			case 1:
				nutDamageHP = 40;
				nutLandDamageArmor = 3;
				break;

			case 2:
				nutDamageHP = 50;
				nutLandDamageArmor = 4;
				break;

			case 3:
				nutDamageHP = 60;
				nutLandDamageArmor = 5;
				break;

			case 4:
				nutDamageHP = 70;
				nutLandDamageArmor = 6;
				break;

			case 5:
				nutDamageHP = 80;
				nutLandDamageArmor = 7;
				break;

			case 6:
				nutDamageHP = 90;
				nutLandDamageArmor = 8;
				break;

			case 7:
				nutDamageHP = 100;
				nutLandDamageArmor = 9;
				break;

			case 8:
				nutDamageHP = 110;
				nutLandDamageArmor = 10;
				break;

			case 9:
				nutDamageHP = 120;
				nutLandDamageArmor = 11;
				break;

			case 10:
				nutDamageHP = 130;
				nutLandDamageArmor = 12;
				break;

			case 11:
				nutDamageHP = 140;
				nutLandDamageArmor = 13;
				break;

			case 12:
				nutDamageHP = 150;
				nutLandDamageArmor = 14;
				break;

			case 13:
				nutDamageHP = 160;
				nutLandDamageArmor = 15;
				break;

			case 14:
				nutDamageHP = 170;
				nutLandDamageArmor = 16;
				break;

			case 15:
				nutDamageHP = 180;
				nutLandDamageArmor = 17;
				break;

			// Level 16 is where nutDamageHP slows to steps of 5: 180 at level 15, 185 here and 190
			// at level 17.
			case 16:
				nutDamageHP = 185;
				nutLandDamageArmor = 18;
				break;

			case 17:
				nutDamageHP = 190;
				nutLandDamageArmor = 19;
				break;

			case 18:
				nutDamageHP = 195;
				nutLandDamageArmor = 20;
				break;

			case 19:
				nutDamageHP = 200;
				nutLandDamageArmor = 21;
				break;

			case 20:
				nutDamageHP = 205;
				nutLandDamageArmor = 22;
				break;

			case 21:
				nutDamageHP = 210;
				nutLandDamageArmor = 23;
				break;

			case 22:
				nutDamageHP = 215;
				nutLandDamageArmor = 24;
				break;

			case 23:
				nutDamageHP = 220;
				nutLandDamageArmor = 25;
				break;

			case 24:
				nutDamageHP = 225;
				nutLandDamageArmor = 26;
				break;

			case 25:
				nutDamageHP = 230;
				nutLandDamageArmor = 27;
				break;

			case 26:
				nutDamageHP = 235;
				nutLandDamageArmor = 28;
				break;

			case 27:
				nutDamageHP = 240;
				nutLandDamageArmor = 29;
				break;

			case 28:
				nutDamageHP = 245;
				nutLandDamageArmor = 30;
				break;

			case 29:
				nutDamageHP = 250;
				nutLandDamageArmor = 31;
				break;

			case 30:
				nutDamageHP = 255;
				nutLandDamageArmor = 32;
				break;

			case 31:
				nutDamageHP = 260;
				nutLandDamageArmor = 33;
				break;

			case 32:
				nutDamageHP = 265;
				nutLandDamageArmor = 34;
				break;

			case 33:
				nutDamageHP = 270;
				nutLandDamageArmor = 35;
				break;

			case 34:
				nutDamageHP = 275;
				nutLandDamageArmor = 36;
				break;

			case 35:
				nutDamageHP = 280;
				nutLandDamageArmor = 37;
				break;

			case 36:
				nutDamageHP = 285;
				nutLandDamageArmor = 38;
				break;

			case 37:
				nutDamageHP = 290;
				nutLandDamageArmor = 39;
				break;

			case 38:
				nutDamageHP = 295;
				nutLandDamageArmor = 40;
				break;

			case 39:
				nutDamageHP = 300;
				nutLandDamageArmor = 41;
				break;

			case 40:
				nutDamageHP = 305;
				nutLandDamageArmor = 42;
				break;

			case 41:
				nutDamageHP = 310;
				nutLandDamageArmor = 43;
				break;

			case 42:
				nutDamageHP = 315;
				nutLandDamageArmor = 44;
				break;

			case 43:
				nutDamageHP = 320;
				nutLandDamageArmor = 45;
				break;

			case 44:
				nutDamageHP = 325;
				nutLandDamageArmor = 46;
				break;

			case 45:
				nutDamageHP = 330;
				nutLandDamageArmor = 47;
				break;

			case 46:
				nutDamageHP = 335;
				nutLandDamageArmor = 48;
				break;

			case 47:
				nutDamageHP = 340;
				nutLandDamageArmor = 49;
				break;

			case 48:
				nutDamageHP = 345;
				nutLandDamageArmor = 50;
				break;

			case 49:
				nutDamageHP = 350;
				nutLandDamageArmor = 51;
				break;
		}

		// nutCooldown is 125 − 5 × level over levels 0 to 19, the same numbers as
		// fairSpecialCooldown; level 10, for example, gives 75. The f suffix makes these float
		// literals, and a level of 20 or more keeps the previous value.
		switch (gameControlScript.skillNutCooldown) {
			case 0:
				nutCooldown = 125f;
				break;

			case 1:
				nutCooldown = 120f;
				break;

			case 2:
				nutCooldown = 115f;
				break;

			case 3:
				nutCooldown = 110f;
				break;

			case 4:
				nutCooldown = 105f;
				break;

			case 5:
				nutCooldown = 100f;
				break;

			case 6:
				nutCooldown = 95f;
				break;

			case 7:
				nutCooldown = 90f;
				break;

			case 8:
				nutCooldown = 85f;
				break;

			case 9:
				nutCooldown = 80f;
				break;

			case 10:
				nutCooldown = 75f;
				break;

			case 11:
				nutCooldown = 70f;
				break;

			case 12:
				nutCooldown = 65f;
				break;

			case 13:
				nutCooldown = 60f;
				break;

			case 14:
				nutCooldown = 55f;
				break;

			case 15:
				nutCooldown = 50f;
				break;

			case 16:
				nutCooldown = 45f;
				break;

			case 17:
				nutCooldown = 40f;
				break;

			case 18:
				nutCooldown = 35f;
				break;

			case 19:
				nutCooldown = 30f;
				break;
		}


		// nutHealth is 30 + 5 × level for all 50 levels: 30 at level 0, 155 at level 25 and 275 at
		// level 49. This is the last table, so when it finishes every field in the method has been
		// refreshed from its level, as long as each level fell inside its table's cases.
		switch (gameControlScript.skillNutHP) {
			case 0:
				nutHealth = 30;
				break;

			case 1:
				nutHealth = 35;
				break;

			case 2:
				nutHealth = 40;
				break;

			case 3:
				nutHealth = 45;
				break;

			case 4:
				nutHealth = 50;
				break;

			case 5:
				nutHealth = 55;
				break;

			case 6:
				nutHealth = 60;
				break;

			case 7:
				nutHealth = 65;
				break;

			case 8:
				nutHealth = 70;
				break;

			case 9:
				nutHealth = 75;
				break;

			case 10:
				nutHealth = 80;
				break;

			case 11:
				nutHealth = 85;
				break;

			case 12:
				nutHealth = 90;
				break;

			case 13:
				nutHealth = 95;
				break;

			case 14:
				nutHealth = 100;
				break;

			case 15:
				nutHealth = 105;
				break;

			case 16:
				nutHealth = 110;
				break;

			case 17:
				nutHealth = 115;
				break;

			case 18:
				nutHealth = 120;
				break;

			case 19:
				nutHealth = 125;
				break;

			case 20:
				nutHealth = 130;
				break;

			case 21:
				nutHealth = 135;
				break;

			case 22:
				nutHealth = 140;
				break;

			case 23:
				nutHealth = 145;
				break;

			case 24:
				nutHealth = 150;
				break;

			case 25:
				nutHealth = 155;
				break;

			case 26:
				nutHealth = 160;
				break;

			case 27:
				nutHealth = 165;
				break;

			case 28:
				nutHealth = 170;
				break;

			case 29:
				nutHealth = 175;
				break;

			case 30:
				nutHealth = 180;
				break;

			case 31:
				nutHealth = 185;
				break;

			case 32:
				nutHealth = 190;
				break;

			case 33:
				nutHealth = 195;
				break;

			case 34:
				nutHealth = 200;
				break;

			case 35:
				nutHealth = 205;
				break;

			case 36:
				nutHealth = 210;
				break;

			case 37:
				nutHealth = 215;
				break;

			case 38:
				nutHealth = 220;
				break;

			case 39:
				nutHealth = 225;
				break;

			case 40:
				nutHealth = 230;
				break;

			case 41:
				nutHealth = 235;
				break;

			case 42:
				nutHealth = 240;
				break;

			case 43:
				nutHealth = 245;
				break;

			case 44:
				nutHealth = 250;
				break;

			case 45:
				nutHealth = 255;
				break;

			case 46:
				nutHealth = 260;
				break;

			case 47:
				nutHealth = 265;
				break;

			case 48:
				nutHealth = 270;
				break;

			case 49:
				nutHealth = 275;
				break;
		}

	}





}
