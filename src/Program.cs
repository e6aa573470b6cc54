using UnityEngine;

class Program
{
	// The start: registers the scene builders, loads build index 0 (the splash), hands the attribution SDK the link the
	// program was opened with (its argument, as a phone hands over a link), then runs the frame loop on the text touch
	// device (standard input) until `quit` or the end of the input.
	static void Main (string[] args)
	{
		RegisterScenes ();
		EngineHost.LoadScene (0);
		if (args.Length > 0) AppsFlyer.OpenLink (args [0]);
		EngineHost.RunConsole (System.Console.In, System.Console.Out);
	}

	internal static void RegisterScenes ()
	{
		EngineHost.RegisterScene (0, "SplashScreen", IntroScenes.Splash);
		EngineHost.RegisterScene (1, "IntroGame", IntroScenes.IntroGame);
		EngineHost.RegisterScene (2, "LoadingGame", IntroScenes.LoadingGame);
		EngineHost.RegisterScene (3, "Map", MapScenes.Map);
		EngineHost.RegisterScene (4, "MapSpecialEvent", MapScenes.MapSpecialEvent);
		EngineHost.RegisterScene (5, "Map_SpecialLevels", MapScenes.MapSpecialLevels);
		EngineHost.RegisterScene (6, "s", MapScenes.EggScene);
		EngineHost.RegisterScene (10, "Conquer1", LevelScenes.Level);
		EngineHost.RegisterScene (11, "ConquerSpecialEvent", LevelScenes.Level);
	}
}
