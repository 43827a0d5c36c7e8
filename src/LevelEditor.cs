/*
 * Edits level files for the game. Each file sits under Resources/Levels: its first line is the
 * level name, the second is the music, and each further line is one wave written as
 * timestart|monster;position;xshift|... . Choosing a file in the level dropdown parses it into
 * currentLevelEditing, fills the name and music fields and lists the waves. It also spawns
 * draggable, stripped-down enemy prefabs inside the monster zone for the selected wave. UI edits
 * change only the in-memory level, re-sort waves by start time and redraw; makeFileSaveNow is what
 * writes the text back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public static class StringExtension
{

    /// <summary>
    /// Returns the last tail_length characters, or the whole string when it is no longer than that;
    /// "1-1-1.txt" with 4 gives ".txt".
    /// </summary>
    public static string GetLast(this string source, int tail_length)
    {
        if (tail_length >= source.Length)
            return source;
        return source.Substring(source.Length - tail_length);
    }

}


public class LevelEditor : MonoBehaviour {
	
	/// <summary>
	/// The selected values of these dropdowns drive selectLevelFile, selectWave and addNewEnemie.
	/// </summary>
	public GameObject levelSelectList;
	public GameObject waveSelectList;
	public GameObject enemySelectList;

	public GameObject levelName;
	public GameObject levelMusic;
	public GameObject waveStarttime;

	/// <summary>
	/// Level name without folder or .txt, set by selectLevelFile and used by makeFileSaveNow as the
	/// file to overwrite.
	/// </summary>
	public string openedFileName = string.Empty;
	public LevelData currentLevelEditing;
	/// <summary>
	/// Index into currentLevelEditing.waves; selectWave copies it from the wave dropdown, and
	/// reorderWaves and removeCurrentWave move it.
	/// </summary>
	public int selectedWave;


	private float monstersFieldFromX;
	private float monstersFieldFromY;
	private float monstersFieldToX;
	private float monstersFieldToY;
	private GameObject MonsterZoneLeftTopGizmo;
	private GameObject MonsterZoneRightBottomGizmo;
	
	/// <summary>
	/// Enemy prefabs keyed by name, filled on demand by recalculateOnirsInLevels so each prefab is
	/// loaded once across all levels.
	/// </summary>
	private Dictionary<string, GameObject> preloadedEnemies = new Dictionary<string, GameObject>();

	void Start () {
		MonsterZoneLeftTopGizmo = GameObject.Find("MonsterZoneLeftTop");
		MonsterZoneRightBottomGizmo = GameObject.Find("MonsterZoneRightBottom");
		// The left-top gizmo gives the left X and top Y, and the right-bottom gizmo gives the
		// right X and bottom Y, so From ends up as the left/bottom edge and To as the right/top
		// edge.
		monstersFieldFromX = MonsterZoneLeftTopGizmo.GetComponent<Transform>().position.x;
		monstersFieldToY = MonsterZoneLeftTopGizmo.GetComponent<Transform>().position.y;
		monstersFieldToX = MonsterZoneRightBottomGizmo.GetComponent<Transform>().position.x;
		monstersFieldFromY = MonsterZoneRightBottomGizmo.GetComponent<Transform>().position.y;
		
		// Both lists are filled before the first level is chosen, because selectLevelFile reads
		// the level dropdown's options.
		reloadLevelsList();
		reloadEnemiesPrefabsList();
		
		levelSelectList.GetComponent<Dropdown>().value = 0;
		selectLevelFile(0);
		levelSelectList.GetComponent<Dropdown>().RefreshShownValue();
		
		// Runs on every start of the editor and rewrites OnirsOnLevels.txt.
		recalculateOnirsInLevels();
	}
	

	void Update () {
	}

	public void reloadLevelsList() {
		levelSelectList.GetComponent<Dropdown>().options.Clear();
		// GetFiles returns full paths, so the folder prefix is cut off. Only names ending in .txt
		// are kept, which drops Unity's .meta files, and the extension is removed so the option
		// text matches the Resources.Load name.
		foreach(string fn in Directory.GetFiles(Application.dataPath + "/Resources/Levels/")) {
			string fileName = fn.Replace(Application.dataPath + "/Resources/Levels/", string.Empty);
			if (fileName.GetLast(4) == ".txt") {
				string fileNameF = fileName.Replace(".txt", string.Empty);
				levelSelectList.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(fileNameF));
			}
		}
	}

	public void reloadEnemiesPrefabsList() {
		enemySelectList.GetComponent<Dropdown>().options.Clear();
		// Same scan as reloadLevelsList for .prefab files; the option text is the name later
		// loaded from Prefabs/Enemies.
		foreach(string fn in Directory.GetFiles(Application.dataPath + "/Resources/Prefabs/Enemies/")) {
			string fileName = fn.Replace(Application.dataPath + "/Resources/Prefabs/Enemies/", string.Empty);
			if (fileName.GetLast(7) == ".prefab") {
				string fileNameF = fileName.Replace(".prefab", string.Empty);
				enemySelectList.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(fileNameF));
			}
		}
		
		
		// Selects the first enemy so addNewEnemie has an option to read.
		enemySelectList.GetComponent<Dropdown>().value = 0;
		enemySelectList.GetComponent<Dropdown>().RefreshShownValue();
	}
	
	
	/// <summary>
	/// Rebuilds the wave dropdown with one label per wave, such as "0 - 10s (Imp, Imp)"; the option
	/// index equals the wave index.
	/// </summary>
	public void updateWavesList() {
		waveSelectList.GetComponent<Dropdown>().options.Clear();
		for(int i=0; i<currentLevelEditing.waves.Length; i++) {
			string monsters = string.Empty;
			
			for(int y=0; y<currentLevelEditing.waves[i].monsters.Length; y++) {
				if (monsters != string.Empty) {
					monsters += ", ";
				}
				monsters += currentLevelEditing.waves[i].monsters[y].monster;
			}
			
			waveSelectList.GetComponent<Dropdown>().options.Add(new Dropdown.OptionData(i + " - " + currentLevelEditing.waves[i].timestart + "s" + " (" + monsters + ")"));
		}
	}


	/// <summary>
	/// Sorts waves by ascending timestart in place: for each slot i it finds the earliest later
	/// wave and swaps it in if it starts before wave i. For [20, 5, 10], i=0 gives [5, 20, 10] and
	/// i=1 gives [5, 10, 20]. selectedWave follows its wave through the swaps, so a selection on
	/// the 20s wave goes 0, 1, 2.
	/// </summary>
	public void reorderWaves() {
		int oldSelectedWaveIndx = selectedWave;
		
		float earliestTimestart = 0;
		int earliestWave = 0;
		
		for(int i=0; i<currentLevelEditing.waves.Length-1; i++) {
			// Reset for each slot so only waves after i compete.
			earliestTimestart = float.MaxValue;
			for(int y=i+1; y<currentLevelEditing.waves.Length; y++) {
				if (earliestTimestart > currentLevelEditing.waves[y].timestart) {
					earliestTimestart = currentLevelEditing.waves[y].timestart;
					earliestWave = y;
				}
			}
			
			// Strict comparison, so a later wave with an equal start time is not swapped in.
			if (earliestTimestart < currentLevelEditing.waves[i].timestart) {
				WaveData tempWave = currentLevelEditing.waves[earliestWave];
				currentLevelEditing.waves[earliestWave] = currentLevelEditing.waves[i];
				currentLevelEditing.waves[i] = tempWave;
				
				if (selectedWave == i) {
					selectedWave = earliestWave;
				} else if (selectedWave == earliestWave) {
					selectedWave = i;
				}
			}
		}
		
		// When the selected wave moved, the dropdown is set to its new index before selectWave
		// reads it back. Labels are not rebuilt here; updateWaveTimestart does that after
		// saveLevelData.
		if (oldSelectedWaveIndx != selectedWave) {
			waveSelectList.GetComponent<Dropdown>().value = selectedWave;
			selectWave(0);
			waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
		}
	}


	/// <summary>
	/// Appends a wave starting 10 seconds after the last wave in the array, which after
	/// reorderWaves is the latest one. At least one wave must already exist. The new wave becomes
	/// selected and is drawn at once.
	/// </summary>
	public void addNewWave() {
		float newTimestart = currentLevelEditing.waves[currentLevelEditing.waves.Length - 1].timestart + 10;
		WaveData wd = new WaveData(0);
		wd.timestart = newTimestart;
		
		System.Array.Resize(ref currentLevelEditing.waves, currentLevelEditing.waves.Length+1);
		currentLevelEditing.waves[currentLevelEditing.waves.Length - 1] = wd;
		updateWavesList();
		selectedWave = currentLevelEditing.waves.Length-1;
		// The dropdown value must match, because selectWave takes its index from the dropdown.
		waveSelectList.GetComponent<Dropdown>().value = currentLevelEditing.waves.Length-1;
		selectWave(0);
		waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
	}


	/// <summary>
	/// Adds the enemy chosen in the enemy dropdown to the selected wave at position 0 and xshift
	/// 20, which selectWave draws on the bottom row at 20% of the zone width.
	/// </summary>
	public void addNewEnemie() {
		MonsterSpawnData tempMonster = new MonsterSpawnData();
		tempMonster.monster = enemySelectList.GetComponent<Dropdown>().options[enemySelectList.GetComponent<Dropdown>().value].text;
		tempMonster.position = 0;
		tempMonster.xshift = 20;
		// Array.Resize on the field grows this wave's monster array by one, and the new last slot
		// receives the monster.
		System.Array.Resize(ref currentLevelEditing.waves[selectedWave].monsters, currentLevelEditing.waves[selectedWave].monsters.Length+1);
		currentLevelEditing.waves[selectedWave].monsters[currentLevelEditing.waves[selectedWave].monsters.Length - 1] = tempMonster;
		updateWavesList();
		selectWave(0);
		waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
	}


	/// <summary>
	/// Deletes the selected wave and clamps the selection to the new last index, so removing the
	/// last of five waves selects index 3.
	/// </summary>
	public void removeCurrentWave() {
		List<WaveData> remainingWaves = new List<WaveData>(currentLevelEditing.waves);
		remainingWaves.RemoveAt(selectedWave);
		currentLevelEditing.waves = remainingWaves.ToArray();
		
		if (selectedWave > (currentLevelEditing.waves.Length - 1)) {
			selectedWave = currentLevelEditing.waves.Length - 1;
		}
		
		updateWavesList();
		waveSelectList.GetComponent<Dropdown>().value = selectedWave;
		selectWave(0);
		waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
	}
	

	/// <summary>
	/// Only keeps the waves sorted in memory; the file is written by makeFileSaveNow.
	/// </summary>
	public void saveLevelData() {
		reorderWaves();
	}


	/// <summary>
	/// Serialises the level in the format the parser reads: name and music lines, then one
	/// CRLF-separated line per wave such as 10|Imp;3;20. The result overwrites the opened file
	/// under Application.dataPath.
	/// </summary>
	public void makeFileSaveNow() {
		string result = currentLevelEditing.name + "\r\n" + currentLevelEditing.music;
		
		for(int i=0; i<currentLevelEditing.waves.Length; i++) {
			// Numbers are written with a point whatever the culture, as the parsers read them, so
			// files move between machines with different decimal separators.
			string waveLine = System.Convert.ToString(currentLevelEditing.waves[i].timestart, System.Globalization.CultureInfo.InvariantCulture);
			
			for(int x=0; x<currentLevelEditing.waves[i].monsters.Length; x++) {
				// Each monster appends |name;position;xshift; position is an int, so it needs no
				// culture.
				waveLine += "|" + currentLevelEditing.waves[i].monsters[x].monster + ";" + currentLevelEditing.waves[i].monsters[x].position + ";" + currentLevelEditing.waves[i].monsters[x].xshift.ToString(System.Globalization.CultureInfo.InvariantCulture);
			}			
			
			result += "\r\n" + waveLine;
		}
		
		
		File.WriteAllText(Application.dataPath + "/Resources/Levels/" + openedFileName + ".txt", result);
	}


	/// <summary>
	/// An empty field is ignored, so clearing the input never blanks the level name.
	/// </summary>
	public void updateLevelName(string emptyStr) {
		if (levelName.GetComponent<InputField>().text == string.Empty) {
			return;
		}
		currentLevelEditing.name = levelName.GetComponent<InputField>().text;
		saveLevelData();
	}
	
	
	/// <summary>
	/// Same as updateLevelName, for the music line.
	/// </summary>
	public void updateLevelMusic(string emptyStr) {
		if (levelMusic.GetComponent<InputField>().text == string.Empty) {
			return;
		}
		currentLevelEditing.music = levelMusic.GetComponent<InputField>().text;
		saveLevelData();
	}


	public void updateWaveTimestart(string emptyStr) {
		if (waveStarttime.GetComponent<InputField>().text == string.Empty) {
			return;
		}
		
		// Entering -1 as the start time deletes the selected wave instead of setting a time.
		if (waveStarttime.GetComponent<InputField>().text == "-1") {
			removeCurrentWave();
			return;
		}
			
		// Order matters: the time is set, the waves are re-sorted (which may move selectedWave and
		// the dropdown), then the labels are rebuilt and the wave redrawn.
		currentLevelEditing.waves[selectedWave].timestart = System.Convert.ToSingle(waveStarttime.GetComponent<InputField>().text);
		saveLevelData();
		updateWavesList();
		selectWave(0);
		waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
	}


	/// <summary>
	/// Redraws the selected wave. It shows the wave's start time, destroys every object tagged
	/// Monster, then spawns one editor copy per monster entry. The index comes from the wave
	/// dropdown, so callers set its value first.
	/// </summary>
	public void selectWave(int selectionCode) {
		selectedWave = waveSelectList.GetComponent<Dropdown>().value;
		
		waveStarttime.GetComponent<InputField>().text = System.Convert.ToString(currentLevelEditing.waves[selectedWave].timestart);
		
		GameObject[] oldMonsters = GameObject.FindGameObjectsWithTag("Monster");
		foreach(GameObject monster in oldMonsters) {
			Destroy (monster);
		}
		
		// The zone height is split into 8 rows, and position n sits n rows above the bottom. With
		// From Y -4 and To Y 4 each row is 1 unit, so position 3 lands at Y -1.
		float fieldDeltaY = (monstersFieldToY - monstersFieldFromY) / 8;
		
		
		for(int i=0; i<currentLevelEditing.waves[selectedWave].monsters.Length; i++) {
			// A negative position gets a random row from 1 to 7 (the int Random.Range excludes 8).
			// The row is written back into the level data, so saving keeps it.
			if (currentLevelEditing.waves[selectedWave].monsters[i].position < 0) {
				currentLevelEditing.waves[selectedWave].monsters[i].position = UnityEngine.Random.Range(1, 8);
			}

			float editorMonsterY = monstersFieldFromY + (currentLevelEditing.waves[selectedWave].monsters[i].position * fieldDeltaY);
			// X is xshift percent of the zone width counted from X 0: a width of 10 and xshift 20
			// give X 2.
			float editorMonsterX = (monstersFieldToX - monstersFieldFromX) * (currentLevelEditing.waves[selectedWave].monsters[i].xshift / 100);

			GameObject newEnemie = Instantiate(Resources.Load("Prefabs/Enemies/" + currentLevelEditing.waves[selectedWave].monsters[i].monster), new Vector3(editorMonsterX, editorMonsterY, 0), new Quaternion(0, 0, 0, 0)) as GameObject;
			// The copy takes its sorting offset from MonsterController and hides its damage UI
			// before the gameplay components are removed.
			newEnemie.AddComponent<Draggable>();
			newEnemie.GetComponent<Draggable>().zindexOffset = newEnemie.GetComponent<MonsterController>().zindexShift;
			newEnemie.GetComponent<MonsterController>().damageUI.SetActive(false);
			
			
			// The gameplay, ground-collision and boss controllers are removed so the placed enemy
			// stays still in the editor.
			Destroy(newEnemie.GetComponent<MonsterController>());
			Destroy(newEnemie.GetComponentInChildren<MonsterGroundColliderController>());
			
			if (newEnemie.GetComponent<BossSeason1Controller>() != null) {
				Destroy(newEnemie.GetComponent<BossSeason1Controller>());
			}
			if (newEnemie.GetComponent<BossSeason2Controller>() != null) {
				Destroy(newEnemie.GetComponent<BossSeason2Controller>());
			}
			if (newEnemie.GetComponent<BossSeason3Controller>() != null) {
				Destroy(newEnemie.GetComponent<BossSeason3Controller>());
			}
			if (newEnemie.GetComponent<BossSeason4Controller>() != null) {
				Destroy(newEnemie.GetComponent<BossSeason4Controller>());
			}
			
			
			// SnapToGrid is added only when the prefab does not already have one.
			if (newEnemie.GetComponent<SnapToGrid>() == null) {
				newEnemie.AddComponent<SnapToGrid>();
			}



			
			// The object is named after its prefab, the same name that is written to the level
			// file.
			newEnemie.name = currentLevelEditing.waves[selectedWave].monsters[i].monster;
		}
	}
	
	
	
	/// <summary>
	/// Parses the file chosen in the level dropdown into currentLevelEditing, fills the name and
	/// music fields and shows wave 0. The dropdown text also becomes openedFileName for saving.
	/// </summary>
	public void selectLevelFile(int selectCode) {
		string selectedLevel = levelSelectList.GetComponent<Dropdown>().options[levelSelectList.GetComponent<Dropdown>().value].text;
		openedFileName = selectedLevel;
		TextAsset levelFile = (TextAsset)Resources.Load("Levels/" + selectedLevel);
		// Splitting on both \r and \n with empty entries removed handles CRLF and LF files and
		// drops blank lines.
		string[] levelLines = levelFile.text.Split(new string[]{"\r", "\n"},System.StringSplitOptions.RemoveEmptyEntries);

		// The wave count is the line count minus the two header lines.
		LevelData currentLevel = new LevelData(levelLines.Length - 2);
		
		currentLevel.name = levelLines[0];
		currentLevel.music = levelLines[1];
		
		for(int i=2; i<levelLines.Length; i++) {
			string[] currentWave = levelLines[i].Split('|');
			// The first |-field is the start time and the rest are monsters, so
			// "10|Imp;3;20|Imp;5;60" gives a wave at 10s with 2 monsters.
			WaveData currentWaveData = new WaveData(currentWave.Length-1);
			currentWaveData.timestart = System.Convert.ToSingle(currentWave[0], System.Globalization.CultureInfo.InvariantCulture);
			
			for(int y=1; y<currentWave.Length; y++) {
				string[] currentWaveMonster = currentWave[y].Split(';');
				MonsterSpawnData currentWaveMonsterData = new MonsterSpawnData();
				
				currentWaveMonsterData.monster = currentWaveMonster[0];
				currentWaveMonsterData.position = int.Parse(currentWaveMonster[1]);
				// xshift is parsed with the invariant culture to match what makeFileSaveNow
				// writes.
				currentWaveMonsterData.xshift = System.Convert.ToSingle(currentWaveMonster[2], System.Globalization.CultureInfo.InvariantCulture);
				currentWaveData.monsters[y-1] = currentWaveMonsterData;
			}
			
			currentLevel.waves[i - 2] = currentWaveData;
		}
		
		currentLevelEditing = currentLevel;
		
		levelName.GetComponent<InputField>().text = currentLevelEditing.name;
		levelMusic.GetComponent<InputField>().text = currentLevelEditing.music;
		
		updateWavesList();
		waveSelectList.GetComponent<Dropdown>().value = 0;
		selectWave(0);
		waveSelectList.GetComponent<Dropdown>().RefreshShownValue();
	}


	/// <summary>
	/// Writes a fixed test file into the levels folder.
	/// </summary>
	public void testButton() {
		File.WriteAllText(Application.dataPath + "/Resources/Levels/test.txt", "test123");
	}



	/// <summary>
	/// Totals onirs for levels named map-level-cycle (maps 1-2, levels 1-13, cycles 1-3, so 78
	/// files) and writes one line per level to OnirsOnLevels.txt. Each monster adds its prefab's
	/// onirs to the first column, twice that to the second and three times to the third, so a level
	/// worth 15 prints 15, 30 and 45.
	/// </summary>
	public void recalculateOnirsInLevels() {
		string result = string.Empty;
		for(int mapNo=1; mapNo<=2; mapNo++) {
			for(int levelNo=1; levelNo<=13; levelNo++) {
				for(int cycleNo=1; cycleNo<=3; cycleNo++) {
					string levelName = mapNo + "-" + levelNo + "-" + cycleNo;
					
					// Each of these names must load as a level TextAsset, since getLevelData
					// parses it directly.
					LevelData levelData = getLevelData(levelName);
					
					int onir1 = 0;
					int onir2 = 0;
					int onir3 = 0;
					
					for(int waveNo=0; waveNo<levelData.waves.Length; waveNo++) {
						for(int monsterNo=0; monsterNo<levelData.waves[waveNo].monsters.Length; monsterNo++) {
						
							// Prefabs are cached by name, so a monster repeated across levels is
							// loaded once.
							if (!this.preloadedEnemies.ContainsKey(levelData.waves[waveNo].monsters[monsterNo].monster)) {
								GameObject tempMonster = Resources.Load("Prefabs/Enemies/" + levelData.waves[waveNo].monsters[monsterNo].monster) as GameObject;
								this.preloadedEnemies.Add(levelData.waves[waveNo].monsters[monsterNo].monster, tempMonster);
							}
							
						
							onir1 += this.preloadedEnemies[levelData.waves[waveNo].monsters[monsterNo].monster].GetComponent<MonsterController>().onirs;
							onir2 += Mathf.RoundToInt(this.preloadedEnemies[levelData.waves[waveNo].monsters[monsterNo].monster].GetComponent<MonsterController>().onirs * 2); 
							onir3 += Mathf.RoundToInt(this.preloadedEnemies[levelData.waves[waveNo].monsters[monsterNo].monster].GetComponent<MonsterController>().onirs * 3); 
						}
					}
					
					result += levelName + ":\t\t" + onir1 + "\t" + onir2 + "\t" + onir3 + "\r\n";
				}
			}
		}
		File.WriteAllText(Application.dataPath + "/Resources/Levels/OnirsOnLevels.txt", result);
	}

	
	/// <summary>
	/// Uses the same parsing as selectLevelFile but returns the LevelData without touching editor
	/// state or UI.
	/// </summary>
	public LevelData getLevelData(string level) {
		TextAsset levelFile = (TextAsset)Resources.Load("Levels/" + level);
		string[] levelLines = levelFile.text.Split(new string[]{"\r", "\n"},System.StringSplitOptions.RemoveEmptyEntries);

		LevelData currentLevel = new LevelData(levelLines.Length - 2);
		
		currentLevel.name = levelLines[0];
		currentLevel.music = levelLines[1];
		
		for(int i=2; i<levelLines.Length; i++) {
			string[] currentWave = levelLines[i].Split('|');
			WaveData currentWaveData = new WaveData(currentWave.Length-1);
			currentWaveData.timestart = System.Convert.ToSingle(currentWave[0], System.Globalization.CultureInfo.InvariantCulture);
			
			for(int y=1; y<currentWave.Length; y++) {
				string[] currentWaveMonster = currentWave[y].Split(';');
				MonsterSpawnData currentWaveMonsterData = new MonsterSpawnData();
				
				currentWaveMonsterData.monster = currentWaveMonster[0];
				currentWaveMonsterData.position = int.Parse(currentWaveMonster[1]);
				currentWaveMonsterData.xshift = System.Convert.ToSingle(currentWaveMonster[2], System.Globalization.CultureInfo.InvariantCulture);
				currentWaveData.monsters[y-1] = currentWaveMonsterData;
			}
			
			currentLevel.waves[i - 2] = currentWaveData;
		}

		return currentLevel;
	}
	

}
