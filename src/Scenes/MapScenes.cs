using System.Collections.Generic;
using PrivoDor;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The maps: the main map ("Map"), the special event's map ("MapSpecialEvent"), the bonus levels' map
// ("Map_SpecialLevels") and the easter egg ("s"). A map is a scroll view over a rotating world of level buttons (3D
// objects with a collider, the level number on a TextMesh, three stars); the scroll view's event trigger sends a
// press and a release to the swipe code, whose release raycasts to the button under the finger and opens the level
// window (title, goals, boosters, Play); its scrollbar's value change (a drag) turns the world. Play starts the level
// through LoadingGame. On the text device: `tap <button name>` opens a level's window, `click Play` starts it,
// `click Close` closes it, `drag MapView 0 -500` scrolls towards the higher levels.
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
		Common common = Parts ();
		SwipeMap_v4 map = common.surface.AddComponent<SwipeMap_v4> ();
		Trigger (map.gameObject, map.OneClickDown, map.ClickDown2, map.ClickDown);
		map.cam = common.camera;
		map.SoundManager = common.sound;
		map.scrollVert = common.scroll;
		Content (common, 1050, map.movingY);
		map.world = common.world;
		map.pos1 = common.pos1;
		map.botones = common.buttons;
		map.WorldParticules = new List<GameObject> (new GameObject[16]);   // one per playable world, none here
		map.GiftMarker = GiftBox ("GiftMarker", common.world.transform);
		map.FirstGiftInMap = GiftBox ("FirstGift", common.world.transform);
		map.SceenshotButton = LockedButton<ScreenShotButton> ("ScreenshotButton", common.bar);
		SceneParts.Obj ("eGGameObject", common.world.transform).AddComponent<Collider> ();   // ten taps: the easter egg
		// the next world's banner with a bee on each side, which the scroll brings in near a world's end
		map.WorldBannerSignal = SceneParts.Obj ("WorldBanner", common.world.transform);
		map.WorldBannerSignal.AddComponent<Animator> ();
		map.WorldBannerSignal.AddComponent<MapSignController> ();
		map.bcSingLeft = Bee ("BeeLeft", map.WorldBannerSignal.transform);
		map.bcSingRigth = Bee ("BeeRight", map.WorldBannerSignal.transform);

		MoveOnPath portrait = Portrait<MoveOnPath> (common);
		portrait.pathToFollow = common.path;
		portrait.world = common.world;
		portrait.Swiper = map.gameObject;
		map.portrait = portrait.gameObject;

		LevelWindow window = LevelWindowOf (common, true);
		map.tittleLevelReq = window.title;
		map.lvlReqWin = window.root;
		map.btnLvlReq = window.play.gameObject;

		// the star jar: its window (filled as stars are won: StarCount counts them at the map's start and waits to show
		// the full jar, so the window stays active, closed by its scale), with the claim button of a full jar, and its
		// button on the map, which opens it
		StarCount stars = SceneParts.Obj ("StarBottleWindow", null, "StarBottle").AddComponent<StarCount> ();
		WindowAnimation jar = SceneParts.Window (stars.gameObject);
		SceneParts.Set (jar, "deactivateAfterStart", false);
		SceneParts.Set (jar, "stayActive", true);
		jar.transform.localScale = Vector3.zero;
		stars.pnl_UIStar = Objects ("PanelStar", jar.transform, 7);
		stars.StarsInside = Objects ("JarStar", jar.transform, 6);
		stars.sprt_multipleStars = Objects ("PickupStar", jar.transform, 3);
		stars.btn_REWARD = SceneParts.Button ("JarReward", jar.transform, stars.reward).gameObject;
		stars.btn_REWARD.SetActive (false);
		Button jarClose = SceneParts.Button ("JarClose", jar.transform, jar.HideWindow);
		Button jarButton = SceneParts.Button ("StarJarButton", common.bar, jar.ShowWindow);
		stars.jarButtonBeats = jarButton.gameObject.AddComponent<ButtonBeats> ();
		stars.scoreStar2 = SceneParts.Label ("JarStars", jarButton.transform);
		portrait.jarWindow = jar;

		// the managers of the map's windows and gifts
		ManagerWindow_v2 windows = SceneParts.Add<ManagerWindow_v2> ("ManagerWindow");
		SceneParts.Set (windows, "portrait", portrait.gameObject);
		SceneParts.Set (windows, "swiper", map.gameObject);
		// the close buttons of the windows that the queue shows go on to its next window
		foreach (Button close in new[] { jarClose, window.close, common.lives.transform.Find ("Close").GetComponent<Button> () }) close.onClick.AddListener (windows.closeStack);
		DeepLink (windows);
		SceneParts.Add<ReloadEvent> ("ReloadEvent");   // once per install, the special event's progress is cleared
		GiftsManager giftsManager = SceneParts.Add<GiftsManager> ("GiftsManager");
		giftsManager.wManager = windows;
		MapGifts gifts = SceneParts.Add<MapGifts> ("MapGifts", null, "Get_giftlvl");
		gifts.GiftInMap = map.GiftMarker;
		gifts.FirstGiftInMap = map.FirstGiftInMap;

		// the bottom bar: the other maps, and the tutorials over the bar's buttons
		map.dlcWindowController = common.maps;
		SceneParts.Button ("EventButton", common.bar, common.maps.clickSE);
		SceneParts.Button ("BonusLevelsButton", common.bar, common.maps.MapToDlc);
		ShowButtonUI ui = SceneParts.Add<ShowButtonUI> ("ShowButtonUI");
		// the map tutorials' dialog over a dark panel, hidden until a tutorial opens it; a click anywhere closes it
		ui.backPanel = SceneParts.Obj ("TutorialPanel", ui.transform);
		ui.dialogTutorialMAP = SceneParts.Obj ("TutorialDialog", ui.transform);
		ui.dialogText = SceneParts.Label ("TutorialText", ui.dialogTutorialMAP.transform);
		ui.tapContinue = SceneParts.Label ("TapToSkip", ui.dialogTutorialMAP.transform);
		ui.spineTigerDialog = SceneParts.Add<SkeletonGraphic> ("Tiger", ui.dialogTutorialMAP.transform);
		ui.backPanel.SetActive (false);
		ui.dialogTutorialMAP.SetActive (false);
		ui.WindowMan = windows;
		ui.levelWindowController = portrait;
		ui.givePowerUpController = window.powerUps;
		ui.starjar = jarButton.gameObject;
		ui.scoreStar2 = stars.scoreStar2;
		SceneParts.Button ("TutorialClose", ui.dialogTutorialMAP.transform, ui.closeTutorial);
		stars.FullFarTutorial = ui;
		MapStore.Build (windows, common.lives, common.maps, ui, window.powerUps, common.bar);
		MapRewards.Build (windows, ui, common.bar);
		gifts.PrizeObject = giftsManager.rewardObject;   // a world's gift opens on the reward screen
		gifts.prizePickUp = giftsManager.rewardPickUp;
		MapModes.Build (map, ui, common.bar, common.lives, common.sound, common.texts);
		MapSettings.Build (map, common.bar);
		MapSocial.Build (map, common.bar);
	}

	internal static void MapSpecialEvent () {
		Common common = Parts (5);
		SwipeMap_v4_SpecialEvent map = common.surface.AddComponent<SwipeMap_v4_SpecialEvent> ();
		Trigger (map.gameObject, map.OneClickDown, map.ClickDown2, map.ClickDown);
		map.sRect = common.surface.GetComponent<ScrollRect> ();
		map.cam = common.camera;
		map.scrollVert = common.scroll;
		Content (common, 5, map.movingY);
		map.world = common.world;
		map.pos1 = common.pos1;
		map.botones = common.buttons;
		for (int i = 0; i < 5; i++) common.buttons.transform.GetChild (i).GetChild (0).GetComponent<TextMesh> ().text = "" + (i + 1);

		MoveOnPathSE portrait = Portrait<MoveOnPathSE> (common);
		portrait.pathToFollow = common.path;
		portrait.world = common.world;
		portrait.Swiper = map.gameObject;
		map.portrait = portrait.gameObject;

		// the level window grows its panel in (OnlySelectLevel) over a panel that blocks the map
		LevelWindow window = LevelWindowOf (common, false);
		map.tittleLevelReq = window.title;
		map.lvlReqWin = window.root;
		map.btnLvlReq = window.play.gameObject;
		map.panelAll = SceneParts.Obj ("Blocker", common.surface.transform.parent);
		map.panelAll.SetActive (false);
		window.close.onClick.AddListener (() => map.panelAll.SetActive (false));
		SceneParts.Button ("MapButton", common.bar, common.maps.click);
		MapEvent.Build (common.bar.parent);
		MapStore.Build (null, common.lives, common.maps, null, window.powerUps, common.bar);
	}

	internal static void MapSpecialLevels () {
		Common common = Parts ();
		SwipeMap_SpecialLeveles map = common.surface.AddComponent<SwipeMap_SpecialLeveles> ();
		Trigger (map.gameObject, map.OneClickDown, map.ClickDown2, map.ClickDown);
		map.cam = common.camera;
		map.SoundManager = common.sound;
		map.scrollVert = common.scroll;
		Content (common, 25, map.movingY);
		map.world = common.world;
		map.pos1 = common.pos1;
		map.botones = common.buttons;
		map.GiftMarker = GiftBox ("GiftMarker", common.world.transform);

		// the levels' tab, closed, which a level's window closes if it is open
		OpenTab tab = SceneParts.Add<OpenTab> ("LevelsTab", common.bar);
		tab.tabMenu = SceneParts.Obj ("TabMenu", tab.transform);
		tab.hideTab = SceneParts.Obj ("HideTab", tab.transform);
		tab.showTab = SceneParts.Obj ("ShowTab", tab.transform);
		tab.showTab.transform.localPosition = Vector3.up;
		map.closeTab = tab.gameObject;

		MoveOnPathDLC portrait = Portrait<MoveOnPathDLC> (common);
		portrait.pathToFollow = common.path;
		portrait.world = common.world;
		portrait.Swiper = map.gameObject;
		map.portrait = portrait.gameObject;

		LevelWindow window = LevelWindowOf (common, true);
		map.tittleLevelReq = window.title;
		map.lvlReqWin = window.root;
		map.btnLvlReq = window.play.gameObject;

		MapGifts gifts = SceneParts.Add<MapGifts> ("MapGifts", null, "Get_giftlvl");
		gifts.GiftInMap = map.GiftMarker;
		SceneParts.Button ("MapButton", common.bar, common.maps.DlcToMap);
		MapStore.Build (null, common.lives, common.maps, null, window.powerUps, common.bar);
	}

	// The easter egg: a picture, whose tenth tap writes its text (egs), and the way back to the map. The lives
	// director's copy hands the kept director this scene's (empty) lives HUD, so that its timer does not write to the
	// map's destroyed one.
	internal static void EggScene () {
		SceneParts.LivesDirector ();
		ExitEaster exit = SceneParts.Add<ExitEaster> ("EasterEgg");
		egs picture = SceneParts.Add<egs> ("Picture", exit.transform);
		picture.texto = SceneParts.Label ("PictureText", exit.transform);
		picture.gameObject.AddComponent<Image> ();
		picture.gameObject.AddComponent<Button> ().onClick.AddListener (picture.east);
		SceneParts.Button ("Back", exit.transform, exit.exit0);
	}

	// What the three maps share: the GameControll copy, the camera, the lives, the sounds, the exit dialog, the
	// scroll view with the world and its level buttons, the switch between maps and the bottom bar.
	class Common {
		internal Camera camera;
		internal GameObject sound, surface, world, pos1, buttons;
		internal Scrollbar scroll;
		internal PathEditor path;
		internal LoadSE maps;
		internal LoadTextMap texts;
		internal LifeShowGet lives;
		internal Transform bar;
	}

	static Common Parts (int levels = 25) {
		RegisterWorlds ();
		SceneParts.Controller ();
		Common c = new Common ();
		c.camera = SceneParts.Add<Camera> ("Main Camera", null, "MainCamera");
		c.camera.gameObject.AddComponent<AudioSource> ();
		c.texts = SceneParts.Add<LoadTextMap> ("LoadTextMap");
		c.lives = Lives (c.texts);
		c.sound = Sound ();
		ExitWindow (c.texts);

		// the scroll view, with the world it turns and the level buttons on it (under it, so that a tap on a button
		// reaches the scroll view's trigger)
		Transform canvas = SceneParts.Obj ("Canvas").transform;
		c.surface = SceneParts.Obj ("MapView", canvas);
		c.scroll = SceneParts.Add<Scrollbar> ("ScrollVertical", c.surface.transform);
		c.surface.AddComponent<ScrollRect> ().verticalScrollbar = c.scroll;
		c.world = SceneParts.Obj ("World", c.surface.transform);
		c.pos1 = SceneParts.Obj ("Pos1", c.world.transform);
		c.buttons = LevelButtons (c.world.transform, levels);
		c.path = c.buttons.AddComponent<PathEditor> ();   // the marker walks from button to button
		foreach (Transform button in c.buttons.transform) c.path.path_objs.Add (button);

		c.bar = SceneParts.Obj ("BottomBar", canvas).transform;
		c.maps = SceneParts.Add<LoadSE> ("LoadSE");
		SceneParts.Set (c.maps, "TimeCurve", AnimationCurve.Linear (0, 0, 1, 1));
		return c;
	}

	// The scroll view's content, 100 pixels a level of the map: a drag over it moves the scrollbar (0 the first level, 1
	// the last), whose value change turns the world (the map's movingY).
	static void Content (Common common, int levels, UnityAction movingY) {
		RectTransform content = (RectTransform) SceneParts.Obj ("Content", common.surface.transform).transform;
		content.sizeDelta = new Vector2 (Screen.width, levels * 100f);
		common.surface.GetComponent<ScrollRect> ().content = content;
		common.scroll.onValueChanged.AddListener (value => movingY ());
	}

	// Registers the world parts that the maps load by name: World01 .. World42 and WorldEnd (with the sign at the
	// end, MapModes) for the main map, World_DLC_01 .. World_DLC_32 and WorldEnd_DLC for the bonus levels' map.
	static void RegisterWorlds () {
		if (worldsRegistered) return;
		worldsRegistered = true;
		EngineHost.RegisterResource ("WorldEnd", MapModes.WorldEnd);
		var paths = new List<string> { "WorldEnd_DLC" };
		for (int i = 1; i <= 42; i++) paths.Add ("World" + i.ToString ("00"));
		for (int i = 1; i <= 32; i++) paths.Add ("World_DLC_" + i.ToString ("00"));
		foreach (string path in paths) EngineHost.RegisterResource (path, () => SceneParts.Prefab (path));
	}

	// The lives: the director (TakeTime, kept over the scenes; a later copy hands it this scene's HUD), the HUD and
	// the lives window's buttons that it finds by tag; the coins (GetCoins), which GameControll finds by tag. The lives window
	// opens from the HUD, and from Play when no life is left.
	static LifeShowGet Lives (LoadTextMap texts) {
		SceneParts.Add<TakeTime> ("LifesDirector", null, "LifesDirector");
		Transform hud = SceneParts.Obj ("LivesHud").transform;
		ReadLifes lifes = SceneParts.Add<ReadLifes> ("Lifes", hud, "Lifes");
		lifes.lifes = SceneParts.Label ("LifesCount", lifes.transform);
		SceneParts.Label ("TimerText", SceneParts.Obj ("Timer", hud, "Timer").transform);
		Text coins = SceneParts.Label ("Coins", hud);
		coins.gameObject.tag = "CoinsTxt";
		coins.gameObject.AddComponent<GetCoins> ().coins = coins;
		FirstTime first = SceneParts.Add<FirstTime> ("FirstTime", hud);
		first.lifes = lifes.lifes;

		WindowAnimation window = SceneParts.Window ("LifeWindow", null, "LifeWindow");
		BuyLife buy = window.gameObject.AddComponent<BuyLife> ();
		LifeShowGet show = window.gameObject.AddComponent<LifeShowGet> ();
		buy.money = coins;
		buy.buyBtn = SceneParts.Button ("BuyLives", window.transform, buy.click);
		buy.buyBtn.gameObject.tag = "rechargebnt";
		texts.comprarvida = SceneParts.Label ("BuyLivesText", buy.buyBtn.transform);
		buy.videoBtn = SceneParts.Add<Button> ("WatchVideo", window.transform, "videobtn");
		buy.videoBtn.onClick.AddListener (buy.videoBtn.gameObject.AddComponent<VideoAd> ().ShowAd);
		texts.videoAdbtn = SceneParts.Label ("WatchVideoText", buy.videoBtn.transform);
		first.lifesFull = SceneParts.Label ("LifesCount", window.transform);
		texts.tiempoVida = SceneParts.Label ("NextLifeText", window.transform);
		show.btnBuyLifes = buy.buyBtn.gameObject;
		show.btnVideoAd = buy.videoBtn;
		SceneParts.Button ("Close", window.transform, window.HideWindow);
		SceneParts.Button ("MoreLives", hud, show.ShowWindow).onClick.AddListener (show.activeVideoAd);   // the video: once in three hours
		return show;
	}

	// The interface sounds: a pool of audio sources.
	static GameObject Sound () {
		GameObject go = SceneParts.Obj ("MapSoundManager");
		ObjectPooler pool = go.AddComponent<ObjectPooler> ();
		GameObject source = SceneParts.Prefab ("SFXSource");
		source.AddComponent<AudioSource> ();
		SceneParts.Set (pool, "prefab", source);
		SceneParts.Set (pool, "amount", 4);
		go.AddComponent<MapSoundManager> ();
		return go;
	}

	// The Android back button's exit dialog with its texts. ExitScript (which also lists the open windows) watches the
	// key on the dialog's own object, so the dialog stays active, scaled to nothing when closed: its root and its panel
	// both grow back when it opens.
	static void ExitWindow (LoadTextMap texts) {
		WindowAnimation window = SceneParts.Window ("ExitWindow", null);
		ExitScript exit = window.gameObject.AddComponent<ExitScript> ();
		Transform panel = SceneParts.Obj ("Panel", window.transform).transform;
		panel.localScale = Vector3.zero;
		SceneParts.Set (window, "animatedSections", new[] {
			new WindowAnimation.AnimatedSection { section = window.transform, overrideDelay = -1, overrideDuration = -1 },
			new WindowAnimation.AnimatedSection { section = panel, overrideDelay = -1, overrideDuration = -1 } });
		SceneParts.Set (window, "deactivateAfterStart", false);
		SceneParts.Set (window, "stayActive", true);
		texts.SalirJuego = SceneParts.Label ("ExitText", panel);
		texts.exitApp = SceneParts.Label ("ExitYesText", SceneParts.Button ("ExitYes", panel, exit.YesExit).transform);
		texts.ContinuarJugando = SceneParts.Label ("ExitNoText", SceneParts.Button ("ExitNo", panel, exit.NoExit).transform);
	}

	// The level buttons: each a collider with the level number (child 0) and three stars with their lit part (child 1),
	// on a ring around the world's axis, 14.4 degrees a level as the scroll turns the world.
	static GameObject LevelButtons (Transform world, int count) {
		GameObject holder = SceneParts.Obj ("Buttons", world);
		for (int i = 0; i < count; i++) {
			GameObject button = SceneParts.Obj (buttonName + (i + 1), holder.transform);
			button.transform.localRotation = Quaternion.Euler (-14.4f * i, 0f, 0f);
			button.transform.localPosition = button.transform.localRotation * new Vector3 (0f, 0f, -5f);
			button.AddComponent<Collider> ();
			button.AddComponent<MeshFilter> ();
			SceneParts.Add<TextMesh> ("Number", button.transform);
			Transform stars = SceneParts.Obj ("Stars", button.transform).transform;
			for (int s = 0; s < 3; s++) SceneParts.Obj ("Lit", SceneParts.Obj ("Star" + (s + 1), stars).transform);
		}
		return holder;
	}

	// The scroll view's event trigger: a press stores the pointer and ends a drag's lock, a release raycasts from it.
	static void Trigger (GameObject surface, UnityAction press, UnityAction endDrag, UnityAction release) {
		EventTrigger trigger = surface.AddComponent<EventTrigger> ();
		var down = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
		down.callback.AddListener (data => { press (); endDrag (); });
		var up = new EventTrigger.Entry { eventID = EventTriggerType.PointerUp };
		up.callback.AddListener (data => release ());
		trigger.triggers.Add (down);
		trigger.triggers.Add (up);
	}

	// The marker on the next level's button, which walks on to the next one after a won level.
	static T Portrait<T> (Common common) where T : Component {
		T portrait = SceneParts.Add<T> ("Portrait", common.world.transform);
		portrait.gameObject.AddComponent<MeshRenderer> ().sharedMaterial = new Material { name = "marker" };   // `show Portrait` tells its height
		SceneParts.Set (portrait, "speed", 1f);
		return portrait;
	}

	// The coin-gift link's window (the queue's "DeepLink", found by its tag): ClaimCoins gives the link's coins as it
	// opens the window.
	static void DeepLink (ManagerWindow_v2 windows) {
		ClaimCoins claim = SceneParts.Add<ClaimCoins> ("DeepLink", null, "DeepLink");
		WindowAnimation window = SceneParts.Window ("DeepLinkWindow", claim.transform);
		SceneParts.Button ("DeepLinkClose", window.transform, window.HideWindow).onClick.AddListener (windows.closeStack);
	}

	// a bee that wears the skin of a world (one a playable world)
	static BeeController Bee (string name, Transform parent) {
		GameObject go = SceneParts.Obj (name, parent);
		go.AddComponent<SkeletonAnimation> ();
		BeeController bee = go.AddComponent<BeeController> ();
		string[] skins = new string[16];
		for (int i = 0; i < skins.Length; i++) skins[i] = "World" + (i + 1);
		SceneParts.Set (bee, "skinNames", skins);
		return bee;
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


	static GameObject[] Objects (string name, Transform parent, int count) {
		GameObject[] objects = new GameObject[count];
		for (int i = 0; i < count; i++) objects[i] = SceneParts.Obj (name + (i + 1), parent);
		return objects;
	}

	class LevelWindow {
		internal GameObject root;
		internal Text title;
		internal LoadLevel play;
		internal Button close;
		internal PowerUpActivation powerUps;
	}

	// The level window: the title "Level N" (child 0), the goals (1), the stars earned (2), Play (3), the boosters to
	// start with (4) and Close; the map's mini store sells the boosters. The main and bonus maps' window is a
	// WindowAnimation; the special event's grows its panel in (OnlySelectLevel) and stays active.
	static LevelWindow LevelWindowOf (Common common, bool animated) {
		LevelWindow w = new LevelWindow ();
		w.root = animated ? SceneParts.Window ("LevelWindow", null, "LevelWindow").gameObject : SceneParts.Obj ("LevelWindow", null, "LevelWindow");
		Transform t = w.root.transform;
		w.title = SceneParts.Label ("Title", t);
		HintsManager goals = SceneParts.Add<HintsManager> ("Goals", t);
		goals.m_hintsArray = new Hint[4];
		for (int i = 0; i < goals.m_hintsArray.Length; i++) {
			goals.m_hintsArray[i] = SceneParts.Add<Hint> ("Goal" + (i + 1), goals.transform);
			goals.m_hintsArray[i].gameObject.AddComponent<TokyoDTween> ();
		}
		GameObject[] stars = Objects ("Star", SceneParts.Obj ("Stars", t).transform, 3);
		w.play = SceneParts.Add<LoadLevel> ("Play", t);
		w.play.txtLvl = w.title;
		w.play.buttonAddLife = common.lives.gameObject;
		w.play.gameObject.AddComponent<Image> ();
		w.play.gameObject.AddComponent<Button> ().onClick.AddListener (w.play.click);
		Text playText = SceneParts.Label ("PlayText", w.play.transform);
		w.powerUps = MapBoosters.Boosters ("Boosters", t, common.texts);
		SetConditions conditions = w.root.AddComponent<SetConditions> ();
		SceneParts.Set (conditions, "txtLvl", w.title);
		SceneParts.Set (conditions, "stars", stars);
		if (animated) {
			w.close = SceneParts.Button ("Close", t, w.root.GetComponent<WindowAnimation> ().HideWindow);
		} else {
			OnlySelectLevel panel = w.root.AddComponent<OnlySelectLevel> ();
			panel.windowPanel = w.root;
			t.localScale = Vector3.zero;   // closed until a level is tapped
			w.close = SceneParts.Button ("Close", t, panel.closeWindow);
			SceneParts.Set (w.root.AddComponent<WindowAnimation> (), "deactivateAfterStart", false);   // never shown: the mini store leaves it open
		}
		MapBoosters.MiniStore (w.powerUps, w.root.GetComponent<WindowAnimation> (), common.lives.GetComponent<BuyLife> ().money);
		common.texts.jugar = playText;
		common.texts.nivel = w.title;
		return w;
	}
}
