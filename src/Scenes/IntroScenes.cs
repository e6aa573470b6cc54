using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

// The scenes before the map and the levels: the splash (build index 0), the intro (1) and the loading screen.
static class IntroScenes {

	internal static void Splash () {
		SceneParts.Add<SplashScreen> ("SplashScreen");
	}

	internal static void IntroGame () {
		SceneParts.Controller ();
		SceneParts.Add<Reset> ("Reset");
		SceneParts.Add<VersionDB> ("VersionDB").version = SceneParts.Label ("Version", null, "1.0");
		SceneParts.Add<IntroLogoAnimation> ("Logo");
		LoadingGameControll loading = LoadingScreen (true);

		// the first start's choice between playing and connecting, shown by LoadingGameControll.initButtons
		Transform buttons = SceneParts.Obj ("ButtonSet", loading.transform).transform;
		buttons.localScale = Vector3.zero;
		buttons.gameObject.SetActive (false);
		loading.buttonSet = buttons;
		loading.playText = SceneParts.Label ("PlayText", SceneParts.Button ("PlayButton", buttons, loading.OnPlayButton).transform);
		loading.conectText = SceneParts.Label ("ConnectText", SceneParts.Button ("ConnectButton", buttons, loading.OnConectButton).transform);
		loading.policyText = SceneParts.Label ("PolicyText", buttons);
	}

	internal static void LoadingGame () {
		SceneParts.Controller ();
		SceneParts.LivesDirector ();
		LoadingGameControll loading = LoadingScreen (false);

		// the tip shown while the level loads
		Transform tip = SceneParts.Add<Image> ("Tip", loading.transform).transform;
		tip.gameObject.AddComponent<Button> ().onClick.AddListener (loading.runGame);
		tip.gameObject.AddComponent<AudioSource> ();
		loading.imageA = tip;
	}

	static LoadingGameControll LoadingScreen (bool intro) {
		LoadingGameControll loading = SceneParts.Add<LoadingGameControll> ("LoadingGameControll");
		loading.intro = intro;
		loading.selectedLoader = SceneParts.Add<Loader> ("Loader", loading.transform).transform;
		TyIntroAnimationSequence tiger = SceneParts.Add<TyIntroAnimationSequence> ("Tiger", loading.transform);
		tiger.spineTiger = tiger.gameObject.AddComponent<SkeletonGraphic> ();
		loading.selectedTiger = tiger.transform;
		SceneParts.Button ("RateButton", loading.transform, loading.comment);   // rate the game: its store page
		return loading;
	}
}
