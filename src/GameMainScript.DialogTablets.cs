/*
 * Writes scripted conversations into the shared dialogData table for one season, level and
 * difficulty. Each block picks a slot index in dialogData.dialogs, marks it available and sets its
 * time shift. It then replaces that slot's lines with DialogLineData records, each pairing a
 * phrase code, a portrait sprite, a side string ("left" or "right") and a voice clip array. Only
 * the Normal difficulty writes anything. Slots that no block names are left exactly as they were,
 * including any earlier dialogAvail value. The nextLevelOpened flag blocks season 1 levels 1 to 13
 * and all of season 2, but season 1 level 0 is written even when it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;


public partial class GameMainScript : MonoBehaviour {
	
	/// <summary>
	/// season and level select the block; a combination with no matching block, or any difficulty
	/// other than Normal, returns with nothing changed. Precondition: dialogData.dialogs must be
	/// long enough and hold a non-null entry at every slot index written, up to 16 for season 1
	/// level 0. Otherwise the first access throws. Example: season 1, level 0, Normal writes slots
	/// 11, 15 and 16 and nothing else.
	/// </summary>
	public void prepareDialogTabletsV2(int season, int level, int difficulty) {
		// These locals are shared by every block and reassigned inside each one. Each array is
		// built only from lines assigned in the same block, so lines left over from an earlier
		// block never leak into a later slot.
		DialogLineData line1;
		DialogLineData line2;
		DialogLineData line3;
		DialogLineData line4;
		DialogLineData line5;
		// Holds the slot index currently being filled; it is reassigned before each block.
		int slot = 0;
		// The level checks here are independent ifs rather than else-ifs, but level holds one
		// value, so at most one level block runs per call.
		if(season == 1) {
			if(level == 0) {
				// Difficulty arrives as an int and is compared against the enum cast to int, so
				// callers must pass the enum's numeric value.
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 11;
					// The code here only ever sets this flag to true and never clears it. A slot
					// that was available before the call stays available even if no block names
					// it.
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 0.0f;
					// The arguments are, in order: the phrase code, which follows a
					// season-level-index pattern; the portrait; the side it is shown on; and the
					// clip array for the voice.
					line1 = new DialogLineData("1-0-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("1-0-1.2",dialogSpriteFair1,"right",dialogFairVoices);
					// A new array replaces the whole lines field, discarding the array the
					// DialogWaveData constructor allocated. For slot 11 the result has exactly two
					// lines.
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
					
					// Level 0 uses the high slot indexes 11, 15 and 16, so the dialogs array needs
					// at least 17 entries for this branch.
					slot = 15;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 0.0f;
					// A single-line dialog still gets its own one-element array.
					line1 = new DialogLineData("1-0-1.3",dialogSpriteDDscared,"left",dialogDDafraid);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1};
					
					slot = 16;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 0.0f;
					// The Fear line and the scared DD line sit on opposite sides, "right" and
					// "left".
					line1 = new DialogLineData("1-0-1.4",dialogSpriteFear,"right",dialogFearOpening);
					line2 = new DialogLineData("1-0-1.5",dialogSpriteDDscared,"left",dialogDDafraid);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
				}
			}
			// Everything inside this check is skipped once nextLevelOpened is true. The season 1
			// level 0 block above sits outside it and is not affected.
			if(!nextLevelOpened) {
				if(level == 1) {
					if(difficulty == (int)GameDifficulty.Normal) {
						// Slot 0 is the first entry of the dialogs array. Most levels put their
						// opening conversation there.
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 0.0f;
						line1 = new DialogLineData("1-1-1.1",dialogSpriteDDscared,"left",dialogDDafraid);
						line2 = new DialogLineData("1-1-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-1-1.3",dialogSpriteDD1,"left",dialogDDvoices);
						line4 = new DialogLineData("1-1-1.4",dialogSpriteFair1,"right",dialogFairVoices);
						line5 = new DialogLineData("1-1-1.5",dialogSpriteDD2,"left",dialogDDvoices);
						// These five lines alternate left and right, starting on the left with the
						// scared DD portrait.
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4,line5};
						
						slot = 2;
						dialogData.dialogs[slot].dialogAvail = true;
						// The time shift varies per slot: 0 for slot 0 here, 2 for slot 2. The
						// value is stored exactly as written.
						dialogData.dialogs[slot].dialogTimeShift = 2.0f;
						line1 = new DialogLineData("1-1-1.6",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1};
						
						// Slot 6 is the third and last dialog set for season 1 level 1.
						slot = 6;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 0.0f;
						line1 = new DialogLineData("1-1-1.7",dialogSpriteDD3,"left",dialogDDvoices);
						line2 = new DialogLineData("1-1-1.8",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
					}
				}
				if(level == 2) {
					if(difficulty == (int)GameDifficulty.Normal) {
						// Level 2 fills four slots (0, 2, 3 and 8), the most of any season 1 level
						// gated by nextLevelOpened.
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 0.0f;
						line1 = new DialogLineData("1-2-1.1",dialogSpriteFair1,"right",dialogFairAsking);
						line2 = new DialogLineData("1-2-1.2",dialogSpriteDD1,"left",dialogDDasking);
						line3 = new DialogLineData("1-2-1.3",dialogSpriteFair1,"right",dialogFairVoices);
						line4 = new DialogLineData("1-2-1.4",dialogSpriteDD2,"left",dialogDDvoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
						
						slot = 2;
						dialogData.dialogs[slot].dialogAvail = true;
						// Slots 2 and 3 of level 2 both carry a 3.0 time shift.
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-2-1.5",dialogSpriteFair1,"right",dialogFairVoices);
						// The minion line uses the same "right" side as the Fair lines around it.
						// Three right-side lines in a row only change portrait and voice.
						line2 = new DialogLineData("1-2-1.6",dialogSpriteMinion,"right",dialogEnemyMinion);
						line3 = new DialogLineData("1-2-1.7",dialogSpriteFair1,"right",dialogFairVoices);
						line4 = new DialogLineData("1-2-1.8",dialogSpriteDD3,"left",dialogDDhappy);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
						
						// This slot holds one DD line using the fourth DD sprite.
						slot = 3;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-2-1.9",dialogSpriteDD4,"left",dialogDDvoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1};
						
						// Slot 8 gives a 2.0 time shift to a four-line exchange.
						slot = 8;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 2.0f;
						line1 = new DialogLineData("1-2-1.10",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-2-1.11",dialogSpriteFair1,"right",dialogFairAsking);
						line3 = new DialogLineData("1-2-1.12",dialogSpriteDD2,"left",dialogDDvoices);
						line4 = new DialogLineData("1-2-1.13",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
					}
				}
				if(level == 3) {
					if(difficulty == (int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						// Unlike levels 1 and 2, slot 0 here has a non-zero shift of 3.0.
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-3-1.1",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-3-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
						
						// Slot 5 uses a 0.0 shift and mixes asking, normal and happy voice sets.
						slot = 5;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 0.0f;
						line1 = new DialogLineData("1-3-1.3",dialogSpriteFair1,"right",dialogFairAsking);
						line2 = new DialogLineData("1-3-1.4",dialogSpriteDD2,"left",dialogDDvoices);
						line3 = new DialogLineData("1-3-1.5",dialogSpriteFair1,"right",dialogFairVoices);
						line4 = new DialogLineData("1-3-1.6",dialogSpriteDD3,"left",dialogDDhappy);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
						
						slot = 7;
						dialogData.dialogs[slot].dialogAvail = true;
						// Slot 7 has the largest shift in season 1, at 4.0.
						dialogData.dialogs[slot].dialogTimeShift = 4.0f;
						line1 = new DialogLineData("1-3-1.7",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1};
					}
				}
				// Levels 4 and 5 have the same structure: one three-line slot 0 with a 2.0 shift.
				if (level==4) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 2.0f;
						line1 = new DialogLineData("1-4-1.1",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-4-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-4-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
					}
				}
				if (level==5) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 2.0f;
						line1 = new DialogLineData("1-5-1.1",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-5-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-5-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
					}
				}
				if (level==6) {
					if (difficulty==(int)GameDifficulty.Normal) {
						// Level 6 writes only slot 6 and leaves slot 0 untouched, so whatever slot
						// 0 held before the call stays in place.
						slot = 6;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 7.0f;
						line1 = new DialogLineData("1-6-1.1",dialogSpriteFair1,"right",dialogFairVoices);
						line2 = new DialogLineData("1-6-1.2",dialogSpriteDDscared,"left",dialogDDafraid);
						line3 = new DialogLineData("1-6-1.3",dialogSpriteFair1,"right",dialogFairVoices);
						line4 = new DialogLineData("1-6-1.4",dialogSpriteDD2,"left",dialogDDvoices);
						line5 = new DialogLineData("1-6-1.5",dialogSpriteFair1,"right",dialogFairAsking);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4,line5};
					}
				}
				if (level==7) {
					if (difficulty==(int)GameDifficulty.Normal) {
						// Levels 7 to 11 each write only slot 0 with a 3.0 shift.
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-7-1.1",dialogSpriteDD1,"left",dialogDDasking);
						line2 = new DialogLineData("1-7-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-7-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
					}
				}
				if (level==8) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-8-1.1",dialogSpriteDD1,"left",dialogDDasking);
						line2 = new DialogLineData("1-8-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-8-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						line4 = new DialogLineData("1-8-1.4",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
					}
				}
				if (level==9) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-9-1.1",dialogSpriteDD1,"left",dialogDDasking);
						line2 = new DialogLineData("1-9-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-9-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						line4 = new DialogLineData("1-9-1.4",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
					}
				}
				if (level==10) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-10-1.1",dialogSpriteDD1,"left",dialogDDhappy);
						line2 = new DialogLineData("1-10-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-10-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						line4 = new DialogLineData("1-10-1.4",dialogSpriteFair1,"right",dialogFairVoices);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
					}
				}
				if (level==11) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 3.0f;
						line1 = new DialogLineData("1-11-1.1",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-11-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						line3 = new DialogLineData("1-11-1.3",dialogSpriteDD2,"left",dialogDDvoices);
						line4 = new DialogLineData("1-11-1.4",dialogSpriteFair1,"right",dialogFairAsking);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
					}
				}
				if (level==12) {
					if (difficulty==(int)GameDifficulty.Normal) {
						// Level 12 writes only slot 5, using the angry voice sets for both
						// speakers.
						slot = 5;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 5.0f;
						line1 = new DialogLineData("1-12-1.1",dialogSpriteFair1,"right",dialogFairAngry);
						line2 = new DialogLineData("1-12-1.2",dialogSpriteDD1,"left",dialogDDangry);
						line3 = new DialogLineData("1-12-1.3",dialogSpriteFair1,"right",dialogFairAngry);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
					}
				}
				if (level==13) {
					if (difficulty==(int)GameDifficulty.Normal) {
						slot = 0;
						dialogData.dialogs[slot].dialogAvail = true;
						dialogData.dialogs[slot].dialogTimeShift = 0.0f;
						line1 = new DialogLineData("1-13-1.1",dialogSpriteDD1,"left",dialogDDvoices);
						line2 = new DialogLineData("1-13-1.2",dialogSpriteFair1,"right",dialogFairVoices);
						// The boss portrait line sits on the same "right" side as the Fair lines.
						line3 = new DialogLineData("1-13-1.3",dialogSpriteBoss1,"right",dialogMathTest);
						line4 = new DialogLineData("1-13-1.4",dialogSpriteFair1,"right",dialogFairAsking);
						line5 = new DialogLineData("1-13-1.5",dialogSpriteDD2,"left",dialogDDangry);
						dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4,line5};
					}
				}
			}
		}
		// For season 1 this repeats the gate above, so in effect it returns before any season 2
		// block whenever nextLevelOpened is true. Season 1 level 0 has already been written by
		// this point. Moving this return above the season 1 branch would change that.
		if(nextLevelOpened) {
			return;
		}
		// Season 2 uses dialogSpriteFair2 where season 1 uses dialogSpriteFair1. Apart from that,
		// its slot layout follows the same per-level pattern.
		if(season == 2) {
			if(level == 1) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 4.0f;
					line1 = new DialogLineData("2-1-1.1",dialogSpriteDD1,"left",dialogDDhappy);
					line2 = new DialogLineData("2-1-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-1-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					line4 = new DialogLineData("2-1-1.4",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
				}
			}
			if(level == 2) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 2.0f;
					line1 = new DialogLineData("2-2-1.1",dialogSpriteDD1,"left",dialogDDasking);
					line2 = new DialogLineData("2-2-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-2-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
				}
			}
			if(level == 3) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-3-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-3-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
					
					// Three left-side lines in a row switch between the scared, third and fourth
					// DD sprites, each with a matching voice set. The fourth line closes with an
					// angry Fair line.
					slot = 3;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 0.0f;
					line1 = new DialogLineData("2-3-1.3",dialogSpriteDDscared,"left",dialogDDafraid);
					line2 = new DialogLineData("2-3-1.4",dialogSpriteDD3,"left",dialogDDangry);
					line3 = new DialogLineData("2-3-1.5",dialogSpriteDD4,"left",dialogDDhappy);
					line4 = new DialogLineData("2-3-1.6",dialogSpriteFair2,"right",dialogFairAngry);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
				}
			}
			if(level == 4) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-4-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-4-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-4-1.3",dialogSpriteDD2,"left",dialogDDasking);
					line4 = new DialogLineData("2-4-1.4",dialogSpriteFair2,"right",dialogFairVoices);
					line5 = new DialogLineData("2-4-1.5",dialogSpriteDD3,"left",dialogDDangry);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4,line5};
				}
			}
			if(level == 5) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-5-1.1",dialogSpriteFair2,"right",dialogFairVoices);
					line2 = new DialogLineData("2-5-1.2",dialogSpriteDD1,"left",dialogDDvoices);
					// The ghost minion line takes the right side between two DD lines.
					line3 = new DialogLineData("2-5-1.3",dialogSpriteGhostMinion,"right",dialogEnemyMinionGhost);
					line4 = new DialogLineData("2-5-1.4",dialogSpriteDD2,"left",dialogDDvoices);
					line5 = new DialogLineData("2-5-1.5",dialogSpriteFair2,"right",dialogFairAngry);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4,line5};
				}
			}
			if(level == 6) {
				if(difficulty == (int)GameDifficulty.Normal) {
					// Level 6 fills slots 5 and 6 and leaves slot 0 untouched. Its 25.0 shift is
					// the largest value anywhere in this method.
					slot = 5;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 25.0f;
					line1 = new DialogLineData("2-6-1.1",dialogSpriteFair2,"right",dialogFairAsking);
					line2 = new DialogLineData("2-6-1.2",dialogSpriteDD1,"left",dialogDDvoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
					
					// The second dialog of level 6 has a 6.0 shift.
					slot = 6;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 6.0f;
					line1 = new DialogLineData("2-6-1.3",dialogSpriteFair2,"right",dialogFairAngry);
					line2 = new DialogLineData("2-6-1.4",dialogSpriteDD2,"left",dialogDDvoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
				}
			}
			if(level == 7) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 2.0f;
					line1 = new DialogLineData("2-7-1.1",dialogSpriteFair2,"right",dialogFairAsking);
					line2 = new DialogLineData("2-7-1.2",dialogSpriteDD1,"left",dialogDDhappy);
					line3 = new DialogLineData("2-7-1.3",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
				}
			}
			if(level == 8) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-8-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-8-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-8-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
				}
			}
			if(level == 9) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-9-1.1",dialogSpriteDD1,"left",dialogDDasking);
					line2 = new DialogLineData("2-9-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-9-1.3",dialogSpriteDD2,"left",dialogDDasking);
					line4 = new DialogLineData("2-9-1.4",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
				}
			}
			if(level == 10) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-10-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-10-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2};
				}
			}
			if(level == 11) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 3.0f;
					line1 = new DialogLineData("2-11-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-11-1.2",dialogSpriteFair2,"right",dialogFairAngry);
					line3 = new DialogLineData("2-11-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3};
				}
			}
			if(level == 12) {
				if(difficulty == (int)GameDifficulty.Normal) {
					// Level 12 writes only slot 6, unlike season 1 level 12, which uses slot 5.
					slot = 6;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 5.0f;
					line1 = new DialogLineData("2-12-1.1",dialogSpriteDD1,"left",dialogDDasking);
					line2 = new DialogLineData("2-12-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-12-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					line4 = new DialogLineData("2-12-1.4",dialogSpriteFair2,"right",dialogFairVoices);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
				}
			}
			if(level == 13) {
				if(difficulty == (int)GameDifficulty.Normal) {
					slot = 0;
					dialogData.dialogs[slot].dialogAvail = true;
					dialogData.dialogs[slot].dialogTimeShift = 1.0f;
					line1 = new DialogLineData("2-13-1.1",dialogSpriteDD1,"left",dialogDDvoices);
					line2 = new DialogLineData("2-13-1.2",dialogSpriteFair2,"right",dialogFairVoices);
					line3 = new DialogLineData("2-13-1.3",dialogSpriteDD2,"left",dialogDDvoices);
					// The season 2 boss line takes the last, right-side position after three
					// alternating lines.
					line4 = new DialogLineData("2-13-1.4",dialogSpriteBoss2,"right",dialogBugger);
					dialogData.dialogs[slot].lines = new DialogLineData[] {line1,line2,line3,line4};
				}
			}
		}
	}

}
