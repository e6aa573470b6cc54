/*
 * Loads the splash scene and steps engine time: after 0.5 seconds scene 0 is still active, and
 * after 1.5 seconds scene 1 has replaced it.
 */
using UnityEngine;
using Xunit;

public class StartTests : EngineTest
{
	[Fact]
	public void TheSplashLoadsSceneOneAfterItsDelay()
	{
		Program.RegisterScenes();
		EngineHost.LoadScene(0);
		Assert.NotNull(Object.FindObjectOfType<SplashScreen>());

		EngineHost.RunSeconds(0.5f);
		Assert.Equal(0, EngineHost.ActiveScene.buildIndex);

		EngineHost.RunSeconds(1f);
		Assert.Equal(1, EngineHost.ActiveScene.buildIndex);
		Assert.Null(Object.FindObjectOfType<SplashScreen>());
		Assert.Empty(EngineHost.Exceptions);
	}
}
