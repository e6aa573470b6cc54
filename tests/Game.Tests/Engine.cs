using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a fresh engine with its own data folder (and its own game server's folder) and the same random
// numbers.
public abstract class EngineTest : IDisposable
{
	protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Directory.CreateDirectory(dataPath);
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("GAME_TEMPORARY_CACHE_PATH", Path.Combine(dataPath, "cache"));
		Environment.SetEnvironmentVariable("GAME_SERVER_PATH", Path.Combine(dataPath, "server"));
		EngineHost.Reset();
		Facebook.Unity.FB.LogOut();   // signed out, as a new process starts
		PlayFab.PlayFabClientAPI.ForgetAllCredentials();
		UnityEngine.Random.InitState(1);
	}

	protected static void Say(string verb, string arg = "") { EngineHost.Command(verb, arg, TextWriter.Null); }

	// A returning player: levels 1 to 5 done (and the given level, as the program's own unlock cheat inserts it), the
	// splash, then the intro's Play button leads to the map.
	protected static void StartOnTheMap(int done = 5)
	{
		for (int level = 1; level <= 5; level++) SqlQuery.saveLevel(level, 3, 500);
		if (done > 5) SqlQuery.insertLevel(done, 3, 1, 1, 100);
		Program.RegisterScenes();
		EngineHost.LoadScene(0);
		EngineHost.RunSeconds(2f);
		Say("click", "PlayButton");
		EngineHost.RunSeconds(3f);
		Assert.Equal("Map", EngineHost.ActiveScene.name);
	}

	// What the program prints while it runs.
	protected static string Logged(Action run)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { run(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(dataPath, true);
	}
}
