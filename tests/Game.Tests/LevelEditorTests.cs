/*
 * Drives LevelEditor through its public fields and handlers against a temporary data folder. The
 * constructor writes 78 level text files (two seasons, thirteen levels, three difficulties, each
 * with a .meta file) and two enemy prefabs. StartEditor then builds the scene objects the editor
 * reads and runs its Start, and each test opens a level by choosing it in the level dropdown.
 * Handlers are not called directly: they are queued on UiEvents and run in the next frame, as the
 * EventSystem would call them. Results are read back from the dropdowns, the input fields, the
 * tagged monsters in the scene and the saved files.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelEditorTests : GameTest
{
	/// <summary>Delivers a UI event inside a frame, as Unity's EventSystem does from its Update.</summary>
	class UiEvents : MonoBehaviour
	{
		public System.Action call;
		void Update() { System.Action c = call; call = null; c?.Invoke(); }
	}

	/// <summary>
	/// Both folders sit under saveDir/Assets, which the constructor sets as the data path. The
	/// editor's level list and enemy list are checked against what is written here.
	/// </summary>
	readonly string levelsDir, enemiesDir;
	LevelEditor editor;
	UiEvents ui;

	Dropdown Levels { get { return editor.levelSelectList.GetComponent<Dropdown>(); } }
	Dropdown Waves { get { return editor.waveSelectList.GetComponent<Dropdown>(); } }
	Dropdown Enemies { get { return editor.enemySelectList.GetComponent<Dropdown>(); } }
	static InputField Field(GameObject go) { return go.GetComponent<InputField>(); }
	static string[] Texts(Dropdown d) { return d.options.Select(o => o.text).ToArray(); }
	/// <summary>
	/// FindIndex returns -1 for a text that is not listed, and that -1 would become the dropdown
	/// value. Every caller here passes a name that is in the list.
	/// </summary>
	static void Choose(Dropdown d, string text) { d.value = d.options.FindIndex(o => o.text == text); }
	/// <summary>
	/// One frame is run after queueing, so the handler executes inside that frame's Update.
	/// </summary>
	void Click(System.Action call) { ui.call = call; Frames(1); }

	/// <summary>The project's data folder as Unity holds it: a level file (and its .meta) for every level the
	/// onirs table reads, and the enemy prefabs.</summary>
	public LevelEditorTests()
	{
		string data = Path.Combine(saveDir, "Assets");
		levelsDir = data + "/Resources/Levels/";
		enemiesDir = data + "/Resources/Prefabs/Enemies/";
		Directory.CreateDirectory(levelsDir);
		Directory.CreateDirectory(enemiesDir);
		EngineHost.SetDataPath(data);
		// This gives 2 × 13 × 3 = 78 names, from 1-1-1 to 2-13-3. Each file has a name line, a
		// music line and one empty wave at 0 s. A test that needs content overwrites one of these
		// files before StartEditor.
		for (int map = 1; map <= 2; map++)
			for (int level = 1; level <= 13; level++)
				for (int cycle = 1; cycle <= 3; cycle++)
					WriteLevel(map + "-" + level + "-" + cycle, "Level\r\nMusic\r\n0");
		// Bat is worth 5 onirs and Boss1 is worth 7; the onirs table test sums these values.
		Enemy("Bat", 5, false);
		Enemy("Boss1", 7, true);
	}

	void WriteLevel(string name, string text)
	{
		File.WriteAllText(levelsDir + name + ".txt", text);
		File.WriteAllText(levelsDir + name + ".txt.meta", "guid");
	}

	/// <summary>An enemy prefab: tagged root with a sprite, a body sprite, the ground collider and the damage UI.</summary>
	void Enemy(string name, int onirs, bool boss)
	{
		GameObject prefab = new GameObject(name);
		EngineHost.RegisterAsset("Prefabs/Enemies/" + name, prefab);
		prefab.tag = "Monster";
		// The root at sorting order 2 and the body at 5 give the gap of 3 that the drag test
		// expects the editor to keep.
		prefab.AddComponent<SpriteRenderer>().sortingOrder = 2;
		GameObject body = new GameObject("Body");
		body.transform.SetParent(prefab.transform);
		body.AddComponent<SpriteRenderer>().sortingOrder = 5;
		GameObject ground = new GameObject("Ground");
		ground.transform.SetParent(prefab.transform);
		ground.AddComponent<MonsterGroundColliderController>();
		GameObject damageUI = new GameObject("DamageUI");
		damageUI.transform.SetParent(prefab.transform);
		// MonsterController, the ground collider and the boss controller are the parts the
		// placement test expects to be gone from the editor's props.
		MonsterController monster = prefab.AddComponent<MonsterController>();
		monster.onirs = onirs;
		monster.zindexShift = 30;
		monster.damageUI = damageUI;
		if (boss) prefab.AddComponent<BossSeason1Controller>();
		// The .prefab and .meta files give the folder the same entries as the registered assets.
		File.WriteAllText(enemiesDir + name + ".prefab", string.Empty);
		File.WriteAllText(enemiesDir + name + ".prefab.meta", "guid");
	}

	static GameObject UI<T>(string name, GameObject parent) where T : Component
	{
		GameObject go = MenuScene.UI(name, parent);
		go.AddComponent<T>();
		return go;
	}

	/// <summary>The editor scene: camera (1/64 unit a pixel), the monster field gizmos (x -4..6, y -1..3),
	/// the canvas with the dropdowns and input fields, and the LevelEditor; its Start runs in the first frame.</summary>
	void StartEditor()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		// 5.625 is half the view height in units. At this size the drag test's 64-pixel and
		// 32-pixel mouse moves come out as 1 and 0.5 units.
		camera.AddComponent<Camera>().orthographicSize = 5.625f;
		// These two gizmos bound the monster field at width 10 and height 4. With 8 rows, each row
		// is 0.5 units high.
		new GameObject("MonsterZoneLeftTop").transform.position = new Vector3(-4, 3, 0);
		new GameObject("MonsterZoneRightBottom").transform.position = new Vector3(6, -1, 0);
		GameObject canvas = MenuScene.UI("Canvas", null);
		canvas.AddComponent<Canvas>();
		GameObject go = new GameObject("LevelEditor");
		ui = go.AddComponent<UiEvents>();
		editor = go.AddComponent<LevelEditor>();
		editor.levelSelectList = UI<Dropdown>("LevelSelect", canvas);
		editor.waveSelectList = UI<Dropdown>("WaveSelect", canvas);
		editor.enemySelectList = UI<Dropdown>("EnemySelect", canvas);
		editor.levelName = UI<InputField>("LevelName", canvas);
		editor.levelMusic = UI<InputField>("LevelMusic", canvas);
		editor.waveStarttime = UI<InputField>("WaveStart", canvas);
		// Every editor field must be set before this frame, because the editor's Start runs in it.
		Frames(1);
	}

	void Open(string level)
	{
		Choose(Levels, level);
		// The dropdown value is chosen before the queued handler runs in the next frame.
		Click(() => editor.selectLevelFile(0));
	}

	[Fact]
	public void EditorOpensEditsSavesAndReadsBackALevel()
	{
		// The file holds three waves in the order 30, 10 and 20 seconds. The dropdown lists them
		// in file order, and saving sorts them.
		WriteLevel("1-4-2", "Forest\r\nSpringMusic\r\n30|Bat;4;20\r\n10|Bat;5;40\r\n20");
		StartEditor();
		// 78 options: every level the constructor wrote.
		Assert.Equal(78, Levels.options.Count);
		Assert.Contains("1-4-2", Texts(Levels));
		Assert.Equal(new[] { "Bat", "Boss1" }, Texts(Enemies).OrderBy(t => t));

		Open("1-4-2");
		Assert.Equal("Forest", Field(editor.levelName).text);
		Assert.Equal("SpringMusic", Field(editor.levelMusic).text);
		// Each option reads "index - start (monster names)"; the last wave has no monsters, so its
		// parentheses are empty.
		Assert.Equal(new[] { "0 - 30s (Bat)", "1 - 10s (Bat)", "2 - 20s ()" }, Texts(Waves));
		Assert.Equal("30", Field(editor.waveStarttime).text);

		Field(editor.levelName).text = "Meadow";
		Click(() => editor.updateLevelName(string.Empty));
		Field(editor.levelMusic).text = "SummerMusic";
		Click(() => editor.updateLevelMusic(string.Empty));
		Field(editor.waveStarttime).text = "15";
		Click(() => editor.updateWaveTimestart(string.Empty));
		Choose(Enemies, "Bat");
		// A Bat is added to the selected wave 0; the test expects it to be saved as Bat;0;20.
		Click(() => editor.addNewEnemie());
		Click(() => editor.makeFileSaveNow());

		// Saving sorts the waves by start time. The wave moved from 30 s to 15 s lands between 10
		// and 20, carrying its old Bat and the new one.
		Assert.Equal("Meadow\r\nSummerMusic\r\n10|Bat;5;40\r\n15|Bat;4;20|Bat;0;20\r\n20", File.ReadAllText(levelsDir + "1-4-2.txt"));
		// getLevelData reads the file back, so these checks go through the parser and not through
		// the editor's in-memory state.
		LevelData saved = editor.getLevelData("1-4-2");
		Assert.Equal("Meadow", saved.name);
		Assert.Equal(new[] { 10f, 15f, 20f }, saved.waves.Select(w => w.timestart));
		Assert.Equal(new[] { "Bat;4;20", "Bat;0;20" }, saved.waves[1].monsters.Select(m => m.monster + ";" + m.position + ";" + m.xshift));
	}

	[Fact]
	public void WaveMonstersAreStaticDraggablePropsOnTheGrid()
	{
		// Boss1 is given row -1 in the first wave. The test only asks that the editor places it
		// somewhere in rows 1 to 7.
		WriteLevel("1-1-1", "Forest\r\nMusic\r\n30|Bat;4;20|Boss1;-1;50\r\n40|Boss1;8;0");
		StartEditor();
		Open("1-1-1");
		// One more frame runs before the props are looked up by name.
		Frames(1);
		GameObject bat = GameObject.Find("Bat"), boss = GameObject.Find("Boss1");
		// Row 4 of 8 on the field from y -1 to 3; x is 20% of the field's width from x 0.
		Assert.Equal(new Vector3(2, 1, 0), bat.transform.position);
		int row = editor.currentLevelEditing.waves[0].monsters[1].position;
		Assert.InRange(row, 1, 7);
		// x is 5, which is 50% of the width 10 from x 0; y uses the same 0.5 units per row.
		Assert.Equal(new Vector3(5, -1 + row * 0.5f, 0), boss.transform.position);
		foreach (GameObject prop in new[] { bat, boss })
		{
			Assert.NotNull(prop.GetComponent<Draggable>());
			Assert.NotNull(prop.GetComponent<SnapToGrid>());
			Assert.Null(prop.GetComponent<MonsterController>());
			Assert.Null(prop.GetComponentInChildren<MonsterGroundColliderController>());
			Assert.False(prop.transform.Find("DamageUI").gameObject.activeSelf);
		}
		Assert.Null(boss.GetComponent<BossSeason1Controller>());
		// The lowest sprite lands on -y * 10000 + zindexShift, the body keeps its gap of 3.
		Assert.Equal(-9970, bat.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(-9967, bat.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder);

		// The mouse starts at the screen centre, which maps to the world origin. Moving 64 px
		// right and 32 px up shifts the bat by 1 and 0.5 units, from (2, 1) to (3, 1.5).
		EngineHost.SetMouse(new Vector3(640, 360, 0), true);
		bat.SendMessage("OnMouseDown");
		EngineHost.SetMouse(new Vector3(704, 392, 0), true);
		bat.SendMessage("OnMouseDrag");
		Assert.Equal(new Vector3(3, 1.5f, 0), bat.transform.position);
		// At y 1.5 the order is -15000 + 30 = -14970, and the body stays 3 above it.
		Assert.Equal(-14970, bat.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(-14967, bat.transform.Find("Body").GetComponent<SpriteRenderer>().sortingOrder);

		// The dropdown value is set before selectWave runs, so the dropdown and the handler agree
		// on the wave.
		Waves.value = 1;
		Click(() => editor.selectWave(1));
		GameObject[] shown = GameObject.FindGameObjectsWithTag("Monster");
		Assert.Equal(new[] { "Boss1" }, shown.Select(g => g.name));
		// For Boss1;8;0, row 8 gives y = -1 + 8 × 0.5 = 3, and shift 0 gives x 0. Only the
		// selected wave's props remain in the scene.
		Assert.Equal(new Vector3(0, 3, 0), shown[0].transform.position);
	}

	[Fact]
	public void ReorderKeepsTheSelectedWaveAndWaveEditsFollowIt()
	{
		WriteLevel("2-1-1", "Forest\r\nMusic\r\n10|Bat;1;10\r\n20|Bat;2;10|Bat;2;30\r\n30");
		StartEditor();
		Open("2-1-1");
		Waves.value = 1;
		Click(() => editor.selectWave(1));

		Field(editor.waveStarttime).text = "35";
		Click(() => editor.updateWaveTimestart(string.Empty));
		// Wave 1, moved from 20 s to 35 s, now sorts last. Both selectedWave and the dropdown
		// follow it to index 2.
		Assert.Equal(new[] { "0 - 10s (Bat)", "1 - 30s ()", "2 - 35s (Bat, Bat)" }, Texts(Waves));
		Assert.Equal(2, editor.selectedWave);
		Assert.Equal(2, Waves.value);

		Field(editor.waveStarttime).text = "5";
		Click(() => editor.updateWaveTimestart(string.Empty));
		// Moving the same wave to 5 s sorts it first, and the selection follows it to index 0.
		Assert.Equal(new[] { "0 - 5s (Bat, Bat)", "1 - 10s (Bat)", "2 - 30s ()" }, Texts(Waves));
		Assert.Equal(0, editor.selectedWave);
		Assert.Equal(0, Waves.value);
		// The wave's two Bats stay on the field after the reorder.
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Monster").Length);

		// Empty text changes nothing.
		Field(editor.waveStarttime).text = string.Empty;
		Click(() => editor.updateWaveTimestart(string.Empty));
		Field(editor.levelName).text = string.Empty;
		Click(() => editor.updateLevelName(string.Empty));
		Assert.Equal(5f, editor.currentLevelEditing.waves[0].timestart);
		Assert.Equal("Forest", editor.currentLevelEditing.name);

		Click(() => editor.addNewWave());
		// The new wave starts at 40 s, ten after the last wave's 30 s. It becomes the selection
		// and has no monsters.
		Assert.Equal("3 - 40s ()", Texts(Waves)[3]);
		Assert.Equal(3, Waves.value);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Monster"));

		// -1 removes the selected (last) wave; the selection falls back to the new last one.
		Field(editor.waveStarttime).text = "-1";
		Click(() => editor.updateWaveTimestart(string.Empty));
		Assert.Equal(3, Texts(Waves).Length);
		Assert.Equal(2, Waves.value);
		// The start-time field now shows the start time of the new selection.
		Assert.Equal("30", Field(editor.waveStarttime).text);
	}

	[Fact]
	public void OnirsTableSumsEveryLevelsMonstersInThreeColumns()
	{
		// This level holds 5 + 7 + 5 = 17 onirs.
		WriteLevel("2-13-3", "Forest\r\nMusic\r\n10|Bat;1;10|Boss1;2;10\r\n20|Bat;3;10");
		StartEditor();
		string[] rows = File.ReadAllLines(levelsDir + "OnirsOnLevels.txt");
		Assert.Equal(78, rows.Length);
		Assert.Equal("1-1-1:\t\t0\t0\t0", rows[0]);
		// The three columns are 17, 34 and 51, which are one, two and three times the sum. The
		// rows run from 1-1-1 to 2-13-3.
		Assert.Equal("2-13-3:\t\t17\t34\t51", rows[77]);
	}
}
