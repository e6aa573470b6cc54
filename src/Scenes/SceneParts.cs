using UnityEngine;
using UnityEngine.UI;

// What the scene builders share: GameObjects with the components, names and tags that the code finds, the prefabs
// that it instantiates, and the GameControll object that every scene holds.
static class SceneParts {

	static Transform prefabs;

	internal static GameObject Obj (string name, Transform parent = null, string tag = null) {
		GameObject go = new GameObject (name);
		if (parent != null) go.transform.SetParent (parent, false);
		if (tag != null) go.tag = tag;
		return go;
	}

	internal static T Add<T> (string name, Transform parent = null, string tag = null) where T : Component {
		return Obj (name, parent, tag).AddComponent<T> ();
	}

	internal static Text Label (string name, Transform parent, string text = "") {
		Text label = Add<Text> (name, parent);
		label.text = text;
		return label;
	}

	internal static Button Button (string name, Transform parent, UnityEngine.Events.UnityAction onClick) {
		Button button = Add<Button> (name, parent);
		button.gameObject.AddComponent<Image> ();
		button.onClick.AddListener (onClick);
		return button;
	}

	// Sets a private serialized field, as the scene file does.
	internal static void Set (Component component, string field, object value) {
		component.GetType ().GetField (field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).SetValue (component, value);
	}

	// The lives director of a scene without a lives window. The copy's Start dims or lights the lives buttons it holds
	// (each button's label is its child 0) before it hands over to the kept director: blank buttons with their labels.
	internal static TakeTime LivesDirector () {
		TakeTime director = Add<TakeTime> ("LifesDirector", null, "LifesDirector");
		director.btnBuyLives = Add<Button> ("btnBuyLives", director.transform);
		Label ("Text", director.btnBuyLives.transform);
		director.btnWatchVideo = Add<Button> ("btnWatchVideo", director.transform);
		Label ("Text", director.btnWatchVideo.transform);
		return director;
	}

	// A prefab: kept under an inactive root that outlives the scenes, as assets do; Instantiate makes live copies.
	internal static GameObject Prefab (string name) {
		if (prefabs == null) {
			GameObject root = new GameObject ("[Prefabs]");
			root.SetActive (false);
			Object.DontDestroyOnLoad (root);
			prefabs = root.transform;
		}
		return Obj (name, prefabs);
	}

	// The GameControll object of each scene, with its DataBase and music source. The first one stays for the whole
	// run; the copy in each later scene hands the scene's references to it and destroys itself.
	internal static GameControll Controller () {
		GameObject go = Obj ("GameControll");
		go.AddComponent<DataBase> ();
		GameControll controller = go.AddComponent<GameControll> ();
		controller.typeGameplay = GameControll.gamplayType.Defend;
		controller.allowStackManager = true;   // the map's pop-up queue (ManagerWindow_v2) runs
		controller.musicAudioSource = go.AddComponent<AudioSource> ();
		controller.AFprefab = Prefab ("AppsFlyerTrackerCallbacks").AddComponent<AppsFlyerTrackerCallbacks> ().transform;
		controller.ironSourceEventsPrefab = Prefab ("IronSourceEvents").AddComponent<IronSourceEvents> ().transform;
		return controller;
	}

	// A window that opens section by section and closes as a whole (WindowAnimation): it hides itself at Start.
	internal static WindowAnimation Window (string name, Transform parent = null, string tag = null) {
		return Window (Obj (name, parent, tag));
	}

	// The same on an object that already holds the components whose Start must run before the window hides itself.
	internal static WindowAnimation Window (GameObject go) {
		WindowAnimation window = go.AddComponent<WindowAnimation> ();
		Set (window, "animatedSections", new[] { new WindowAnimation.AnimatedSection { section = window.transform, overrideDelay = -1, overrideDuration = -1 } });
		Set (window, "curve", AnimationCurve.Linear (0, 0, 1, 1));
		Set (window, "fadeInDuration", 0.3f);
		Set (window, "fadeOutDuration", 0.3f);
		Set (window, "duration", 0.5f);
		return window;
	}

	// The icon of a button that shines and shakes when it is clicked while locked (a ButtonController's controllers).
	internal static GameObject ShiningIcon (Component button) {
		GameObject icon = Add<Image> ("Icon", button.transform).gameObject;
		UIUVShineController shine = icon.AddComponent<UIUVShineController> ();
		Set (shine, "alphaCurve", AnimationCurve.Linear (0, 0, 1, 1));
		UIObjectShaker shaker = icon.AddComponent<UIObjectShaker> ();
		Set (shaker, "axisShakeCurve", AnimationCurve.Linear (0, 0, 1, 0));
		Set (shaker, "duration", 0.5f);
		Set (shaker, "shakeStrenght", 10f);
		Set (button, "shineController", shine);
		Set (button, "shakerController", shaker);
		return icon;
	}

	// a pickup that flies to its place on the interface, with its animator
	internal static T Pickup<T> (string name, Transform parent) where T : CurveAnimation {
		GameObject go = Obj (name, parent);
		go.AddComponent<Animator> ();
		return go.AddComponent<T> ();
	}

	// "SoundControll", whose clips the game plays (GameControll takes it from each scene)
	internal static SoundControl Sound () {
		SoundControl sound = Add<AudioSource> ("SoundControll").gameObject.AddComponent<SoundControl> ();
		sound.coinSounds = Clips (5); sound.starSounds = Clips (3); sound.comboSounds = Clips (5);
		sound.scaleOnDestroy = Clips (8); sound.selectionAudioScale = Clips (8); sound.prisoners = Clips (8);
		sound.prisonersIdle = Clips (5); sound.tigerSounds = Clips (15);
		return sound;
	}

	internal static AudioClip[] Clips (int count) {
		AudioClip[] clips = new AudioClip[count];
		for (int i = 0; i < count; i++) clips [i] = new AudioClip ();
		return clips;
	}

	internal static Sprite[] Sprites (int count) {
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites [i] = new Sprite ();
		return sprites;
	}
}
