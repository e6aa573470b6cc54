using System.Collections.Generic;
using PrivoDor;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The maps: the main map ("Map"), the special event's map ("MapSpecialEvent"), the bonus levels' map
// ("Map_SpecialLevels") and the easter egg ("s"). A map is a rotating world of 25 level buttons (3D objects with a
// collider, the level number on a TextMesh and three stars); a tap on the map surface raycasts to the button under the
// finger and opens the level window (title, goals, boosters, Play), whose Play starts the level through LoadingGame.
static class MapScenes {

	// The name that the maps' tap handlers look for in a level button's name: the literal that ends in "_Button" in
	// SwipeMap_v4.ClickDown, read from its compiled code so that it is written once, in the game's code.
	static readonly string buttonName = ButtonLiteral (typeof (SwipeMap_v4).GetMethod ("ClickDown"));

	static string ButtonLiteral (System.Reflection.MethodInfo method) {
		byte[] il = method.GetMethodBody ().GetILAsByteArray ();
		for (int i = 0; i + 4 < il.Length; i++) {
			if (il[i] != 0x72 || il[i + 4] != 0x70) continue;   // ldstr with a string token
			string s = method.Module.ResolveString (System.BitConverter.ToInt32 (il, i + 1));
			if (s.EndsWith ("_Button")) return s;
		}
		return "_Button";
	}

	static bool worldsRegistered;

	internal static void Map () {
		RegisterWorlds ();
		SceneParts.Controller ();
		Camera camera = MainCamera ();
		Lives ();
		MapSoundManager sound = Sound ();
		ExitWindow ();

		// the map surface: the scroll view whose pointer events the scene sends to the swipe code
		SwipeMap_v4 map = SceneParts.Add<SwipeMap_v4> ("Map");
		map.gameObject.AddComponent<ScrollRect> ();
		map.cam = camera;
		map.SoundManager = sound.gameObject;
		map.scrollVert = SceneParts.Add<Scrollbar> ("ScrollVertical", map.transform);
		map.world = SceneParts.Obj ("World", map.transform);
		map.pos1 = SceneParts.Obj ("Pos1", map.world.transform);
		map.botones = LevelButtons (map.world.transform);
		map.WorldParticules = new List<GameObject> (new GameObject[16]);
		Surface (map.gameObject, map.OneClickDown, map.ClickDown2, map.ClickDown);

		// the gift boxes on the map and the screenshot button
		map.GiftMarker = GiftBox ("GiftMarker", map.world.transform);
		map.FirstGiftInMap = GiftBox ("FirstGift", map.world.transform);
		map.SceenshotButton = LockedButton<ScreenShotButton> ("ScreenshotButton", null);

		// the marker of the next level, walking along the buttons
		MoveOnPath portrait = SceneParts.Add<MoveOnPath> ("Portrait", map.world.transform);
		PathEditor path = map.botones.AddComponent<PathEditor> ();
		foreach (Transform button in map.botones.transform) path.path_objs.Add (button);
		portrait.pathToFollow = path;
		portrait.world = map.world;
		portrait.Swiper = map.gameObject;
		map.portrait = portrait.gameObject;

		// the level window
		LevelWindow window = LevelWindowOf (null);
		map.tittleLevelReq = window.title;
		map.lvlReqWin = window.window.gameObject;
		map.btnLvlReq = window.play.gameObject;

		// the star jar: its window and its button on the map
		WindowAnimation jar = Window ("StarBottleWindow", null, "StarBottle");
		StarCount stars = jar.gameObject.AddComponent<StarCount> ();
		stars.pnl_UIStar = Objects ("PanelStar", jar.transform, 7);
		stars.StarsInside = Objects ("JarStar", jar.transform, 6);
		stars.sprt_multipleStars = Objects ("PickupStar", jar.transform, 3);
		stars.jarButtonBeats = SceneParts.Add<ButtonBeats> ("StarJarButton");
		portrait.jarWindow = jar;

		// the managers of the map's windows, gifts and map switches
		ManagerWindow_v2 windows = SceneParts.Add<ManagerWindow_v2> ("ManagerWindow");
		SceneParts.Set (windows, "portrait", portrait.gameObject);
		SceneParts.Set (windows, "swiper", map.gameObject);
		GiftsManager gifts = SceneParts.Add<GiftsManager> ("GiftsManager");
		gifts.wManager = windows;
		MapGifts mapGifts = SceneParts.Add<MapGifts> ("MapGifts", null, "Get_giftlvl");
		mapGifts.GiftInMap = map.GiftMarker;
		mapGifts.FirstGiftInMap = map.FirstGiftInMap;
		LoadSE maps = SceneParts.Add<LoadSE> ("LoadSE");
		SceneParts.Set (maps, "TimeCurve", AnimationCurve.Linear (0, 0, 1, 1));
		map.dlcWindowController = maps;

		// the bottom bar's buttons and the tutorials over them
		ShowButtonUI ui = SceneParts.Add<ShowButtonUI> ("ShowButtonUI");
		ui.WindowMan = windows;
		ui.levelWindowController = portrait;
		ui.givePowerUpController = window.powerUps;
		stars.FullFarTutorial = ui;

		LoadTextMap texts = SceneParts.Add<LoadTextMap> ("LoadTextMap");
		texts.jugar = window.playText;
		texts.nivel = window.title;
	}

	// Registers the world parts that SwipeMap_v4 loads by name: World01 .. World42 and WorldEnd.
	static void RegisterWorlds () {
		if (worldsRegistered) return;
		worldsRegistered = true;
		for (int i = 1; i <= 42; i++) {
			string path = "World" + i.ToString ("00");
			EngineHost.RegisterResource (path, () => SceneParts.Prefab (path));
		}
		EngineHost.RegisterResource ("WorldEnd", () => SceneParts.Prefab ("WorldEnd"));
	}

	static Camera MainCamera () {
		Camera camera = SceneParts.Add<Camera> ("Main Camera", null, "MainCamera");
		camera.gameObject.AddComponent<AudioSource> ();
		return camera;
	}

	// The lives: the director (TakeTime, kept over the scenes) and the HUD it finds by tag.
	static void Lives () {
		SceneParts.Add<TakeTime> ("LifesDirector", null, "LifesDirector");
		Transform hud = SceneParts.Obj ("LivesHud").transform;
		ReadLifes lifes = SceneParts.Add<ReadLifes> ("Lifes", hud, "Lifes");
		lifes.lifes = SceneParts.Label ("LifesCount", lifes.transform);
		SceneParts.Label ("TimerText", SceneParts.Obj ("Timer", hud, "Timer").transform);
		SceneParts.Label ("Coins", hud).gameObject.tag = "CoinsTxt";
		FirstTime first = SceneParts.Add<FirstTime> ("FirstTime", hud);
		first.lifes = lifes.lifes;
	}

	// The interface sounds: a pool of audio sources.
	static MapSoundManager Sound () {
		GameObject go = SceneParts.Obj ("MapSoundManager");
		ObjectPooler pool = go.AddComponent<ObjectPooler> ();
		GameObject source = SceneParts.Prefab ("SFXSource");
		source.AddComponent<AudioSource> ();
		SceneParts.Set (pool, "prefab", source);
		SceneParts.Set (pool, "amount", 4);
		return go.AddComponent<MapSoundManager> ();
	}

	// The Android back button's exit dialog, which also lists the open windows.
	static void ExitWindow () {
		Window ("ExitWindow", null).gameObject.AddComponent<ExitScript> ();
	}

	// The 25 level buttons: each a collider with the level number (child 0) and three stars with their lit part
	// (child 1).
	static GameObject LevelButtons (Transform world) {
		GameObject holder = SceneParts.Obj ("Buttons", world);
		for (int i = 0; i < 25; i++) {
			GameObject button = SceneParts.Obj (buttonName + (i + 1), holder.transform);
			button.AddComponent<Collider> ();
			button.AddComponent<MeshFilter> ();
			SceneParts.Add<TextMesh> ("Number", button.transform);
			Transform stars = SceneParts.Obj ("Stars", button.transform).transform;
			for (int s = 0; s < 3; s++) SceneParts.Obj ("On", SceneParts.Obj ("Star" + (s + 1), stars).transform);
		}
		return holder;
	}

	// The scroll view's event trigger: a press stores the pointer and ends a drag's lock, a release raycasts from it.
	static void Surface (GameObject surface, params UnityEngine.Events.UnityAction[] downDownUp) {
		EventTrigger trigger = surface.AddComponent<EventTrigger> ();
		for (int i = 0; i < downDownUp.Length; i++) {
			var entry = new EventTrigger.Entry { eventID = i < downDownUp.Length - 1 ? EventTriggerType.PointerDown : EventTriggerType.PointerUp };
			UnityEngine.Events.UnityAction call = downDownUp[i];
			entry.callback.AddListener (data => call ());
			trigger.triggers.Add (entry);
		}
	}

	static GameObject GiftBox (string name, Transform parent) {
		GameObject box = SceneParts.Obj (name, parent);
		box.AddComponent<Animator> ();
		box.AddComponent<GiftBoxController> ();
		return box;
	}

	// A button of the bottom bar that stays locked up to a level: its lock shows "LVL N".
	static T LockedButton<T> (string name, Transform parent) where T : ButtonController {
		T button = SceneParts.Add<T> (name, parent);
		GameObject lockObject = SceneParts.Obj ("Lock", button.transform);
		SceneParts.Label ("LockText", lockObject.transform);
		SceneParts.Set (button, "lockObject", lockObject);
		return button;
	}

	// A window that opens section by section and closes as a whole (WindowAnimation): it hides itself at Start.
	static WindowAnimation Window (string name, Transform parent, string tag = null) {
		WindowAnimation window = SceneParts.Add<WindowAnimation> (name, parent, tag);
		SceneParts.Set (window, "animatedSections", new[] { new WindowAnimation.AnimatedSection { section = window.transform, overrideDelay = -1, overrideDuration = -1 } });
		SceneParts.Set (window, "curve", AnimationCurve.Linear (0, 0, 1, 1));
		SceneParts.Set (window, "fadeInDuration", 0.3f);
		SceneParts.Set (window, "fadeOutDuration", 0.3f);
		SceneParts.Set (window, "duration", 0.5f);
		return window;
	}

	static GameObject[] Objects (string name, Transform parent, int count) {
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = SceneParts.Obj (name + (i + 1), parent);
		return objects;
	}

	internal class LevelWindow {
		internal WindowAnimation window;
		internal Text title, playText;
		internal LoadLevel play;
		internal PowerUpActivation powerUps;
	}

	// The level window: the title "Level N" (child 0), the goals (1), the stars earned (2), Play (3) and the boosters
	// to start with (4).
	static LevelWindow LevelWindowOf (Transform parent) {
		LevelWindow w = new LevelWindow ();
		w.window = Window ("LevelWindow", parent, "LevelWindow");
		Transform t = w.window.transform;
		w.title = SceneParts.Label ("Title", t);
		HintsManager goals = SceneParts.Add<HintsManager> ("Goals", t);
		goals.m_hintsArray = new Hint[5];
		for (int i = 0; i < goals.m_hintsArray.Length; i++) {
			goals.m_hintsArray[i] = SceneParts.Add<Hint> ("Goal" + (i + 1), goals.transform);
			goals.m_hintsArray[i].gameObject.AddComponent<TokyoDTween> ();
		}
		GameObject[] stars = Objects ("Star", SceneParts.Obj ("Stars", t).transform, 3);
		w.play = SceneParts.Add<LoadLevel> ("Play", t);
		w.play.txtLvl = w.title;
		w.play.gameObject.AddComponent<Image> ();
		w.play.gameObject.AddComponent<Button> ().onClick.AddListener (w.play.click);
		w.playText = SceneParts.Label ("PlayText", w.play.transform);
		w.powerUps = SceneParts.Add<PowerUpActivation> ("Boosters", t);
		SetConditions conditions = w.window.gameObject.AddComponent<SetConditions> ();
		SceneParts.Set (conditions, "txtLvl", w.title);
		SceneParts.Set (conditions, "stars", stars);
		return w;
	}
}
