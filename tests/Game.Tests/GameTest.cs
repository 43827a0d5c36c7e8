using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine and its own save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveDir;

	protected GameTest()
	{
		EngineHost.Reset();
		UnityEngine.Random.InitState(1);
		GameControl.canHideLogo = false;
		GameControl.achievementsGiven = new bool[GameControl.achievementsGiven.Length];
		saveDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(saveDir);
		EngineHost.SetPersistentDataPath(saveDir);
	}

	/// <summary>Starts the menu scene as the player does and runs its first frames.</summary>
	protected GameControl StartMenuScene()
	{
		MenuScene.Register();
		EngineHost.StartScene(MenuScene.BuildIndex);
		Frames(3);
		return GameObject.Find("GameControl").GetComponent<GameControl>();
	}

	protected static void Frames(int count, float dt = 1f / 30f)
	{
		for (int i = 0; i < count; i++) EngineHost.Frame(dt);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try { Directory.Delete(saveDir, true); } catch (IOException) { }
	}
}
