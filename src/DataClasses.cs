/*
 * Plain data holders for level waves, monster spawns, scripted dialogs and sound-with-volume
 * pairs, plus two internal records for a pending shot's angle or target and its type. The
 * constructors only size their arrays and never fill them. For example, new LevelData(3) holds
 * three null WaveData entries, so each element has to be created before any of its fields are read
 * or written.
 */
using UnityEngine;
using System;
using Environment = System.Environment;

internal class NextForceBallFireData{
	public float angle;
	public string type;
}

internal class NextFireBallFireData{
	public Vector3 target;
	public string type;
}


[Serializable]
public class soundWithVolumeMult{
	public AudioClip sound;
	public float volumeMultiply;
}
	
// CLASSES

[Serializable]
public class LevelData{
	public string code;
	public string name;
	public string music;
	public WaveData[] waves;
	public LevelData (int wavesAll){
		code = string.Empty;
		name = string.Empty;
		music = string.Empty;
		waves = new WaveData[wavesAll];
	}
}

[Serializable]
public class WaveData{
	public float timestart;
	public MonsterSpawnData[] monsters;
	public WaveData (int monsterAll){
		timestart = 0.0f;
		monsters = new MonsterSpawnData[monsterAll];
	}
}

[Serializable]
public class MonsterSpawnData{
	public int position;
	public float xshift;
	public string monster;
	public MonsterSpawnData (){
		position = 0;
		xshift = 0.0f;
		monster = string.Empty;
	}
}

public class DialogsData{
	public DialogWaveData[] dialogs;
	/// <summary>
	/// Every entry starts as null, so dialogs[slot] needs a DialogWaveData assigned before any
	/// field on it is set. prepareDialogTabletsV2 writes fields through these entries directly.
	/// </summary>
	public DialogsData (int phrasesAll){
		dialogs = new DialogWaveData[phrasesAll];
	}
}

public class DialogWaveData{
	public bool dialogAvail;
	public float dialogTimeShift;
	public DialogLineData[] lines;
	public DialogWaveData (int linesAll){
		dialogAvail = false;
		dialogTimeShift = 0.0f;
		lines = new DialogLineData[linesAll];
	}
}

public class DialogLineData{
	public string phraseCode;
	public Sprite dialogSprite;
	public string dialogSpritePosition;
	public AudioClip[] audio;
	/// <summary>
	/// The constructor stores the given audio array reference as is, without copying it.
	/// </summary>
	public DialogLineData (string phraseCodeSet, Sprite dialogSpriteSet, string dialogSpritePositionSet, AudioClip[] audioSet){
		phraseCode = phraseCodeSet;
		dialogSprite = dialogSpriteSet;
		dialogSpritePosition = dialogSpritePositionSet;
		audio = audioSet;
	}
}
