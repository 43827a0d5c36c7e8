using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void ALevelStartsAndRuns()
	{
		GameControl control = StartMenuScene();
		GameMainScript main = LevelScene.Open(control, "1-1-2");
		EngineHost.Run(30f, 1f / 30f);
		Assert.True(main.currentWave > 0);
	}
}
