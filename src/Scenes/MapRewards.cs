using UnityEngine;
using UnityEngine.UI;

// The main map's daily rewards: the roulette and the daily (loyalty) reward, with the reward screen that both hand
// their prizes to (GiftsManager's rewardObject, VFXPickupManager over UnlimitedPowerUpController).
// - The roulette button (RouletteButtonController, locked below level 9 by ShowButtonUI, RouletteEvents' day timer)
//   opens the roulette window (tag "Roulette": RouletteController, RuletaPremiumBehavior). A free spin is there when
//   13 hours have passed since the last one (PlayerPrefs RouletteLastTime; a new player has one): the wheel spins
//   when the window opens, Stop draws the prize (GiftsManager.RouletteGift) and the wheel eases onto it; then the
//   prize is given and the reward screen shows it. Otherwise the window says to come back (with the video button
//   while video turns are left). The stack manager (ManagerWindow_v2, "Roulette") opens the same window.
// - The daily reward (tag "Daily_reward7": DailyRewardController) makes the day's gifts at Start and puts its window
//   in the stack; ManagerWindow_v2 shows it ("Daily_reward7") when its queue runs (GameControll.allowStackManager).
//   Claim gives the day's gift; once the reward screen closes, the queue shows its next window (the roulette).
//   Once the spin of the day is used, the button stays unlocked: the window says when to come back, and while video
//   turns are left its video button (a rewarded video, RouletteController.ShowAd) gives another spin.
// - The premium roulette (RuletaPremiumBehavior): bought for coins from the roulette window or the store's roulette pack.
// - The reward screen's video button (GiftsManager.ShowAd) swaps the gifts for better ones after a rewarded video.
// On the text device: `click RouletteButton` opens the roulette, `click Stop` stops it, `click Video` watches a video
// for another spin, `click RoulettePremium` then `click BuyPremium` buys the premium roulette, `click RouletteClose`
// closes it; `click DailyClaim` claims the day's gift; `click BetterReward` watches a video for better gifts,
// `click ClaimReward` closes the reward screen.
static class MapRewards {

	// the premium roulette's price in coins: a scene value (RouletteController.PremiumPrize), the code holds none
	const int premiumPrice = 150;

	internal static void Build (ManagerWindow_v2 windows, ShowButtonUI ui, Transform bar) {
		GiftsManager gifts = GameObject.Find ("GiftsManager").GetComponent<GiftsManager> ();
		WindowAnimation noConnection = GameObject.Find ("NoConnectionWindow").GetComponent<WindowAnimation> ();
		Text hudCoins = GameObject.FindWithTag ("CoinsTxt").GetComponent<Text> ();

		VFXPickupManager pickup = RewardScreen (gifts, hudCoins);
		SceneParts.Set (gifts, "noConnectionWin", noConnection);

		// the loyalty medal on the map, which a promotion to the next daily level updates
		MedalController medal = SceneParts.Add<MedalController> ("LoyaltyMedal", bar);
		medal.medalImage = medal.gameObject.AddComponent<Image> ();
		medal.medalsSprites = SceneParts.Sprites (6);

		RouletteButtonController button = RouletteButton (bar);
		ui.rouletteBC = button;
		Premium (Roulette (windows, button, noConnection), button, hudCoins);
		DailyReward (windows, pickup, medal, button);
	}

	// The reward screen: the gifts around a circle (one pickup per present type, the coins' pickup flies to the HUD's
	// coins with its followers), the claim button and the video button for better rewards.
	// The boosters' pickups play their sound at GameControll's SoundControl, which GameControll takes from each scene's
	// "SoundControll" (as in the levels).
	static VFXPickupManager RewardScreen (GiftsManager gifts, Text hudCoins) {
		SceneParts.Sound ();

		GameObject screen = SceneParts.Obj ("RewardScreen");
		VFXPickupManager pickup = screen.AddComponent<VFXPickupManager> ();
		UnlimitedPowerUpController presents = SceneParts.Add<UnlimitedPowerUpController> ("Presents", screen.transform);
		presents.zIsForward = true;   // a flat circle on the canvas
		presents.PowerupArray = new CurveAnimation[(int) GiftsManager.TypeOfPresent.VidasInfinitas + 1];
		for (int i = 0; i < presents.PowerupArray.Length; i++) {
			if (i == (int) GiftsManager.TypeOfPresent.Monedas) continue;
			presents.PowerupArray[i] = SceneParts.Pickup<UnlimitedPowerUpAnimation> ("Present" + i, presents.transform);
			SceneParts.Set (presents.PowerupArray[i], "typeIndex", i);
			SceneParts.Set (presents.PowerupArray[i], "subtitleGO", SceneParts.Label ("Subtitle", presents.PowerupArray[i].transform).gameObject);
		}
		PickupCoinAnimation coins = SceneParts.Pickup<PickupCoinAnimation> ("PresentCoins", presents.transform);
		presents.PowerupArray[(int) GiftsManager.TypeOfPresent.Monedas] = coins;
		presents.pickupCoin = coins;
		coins.finalPosGO = hudCoins.gameObject;
		SceneParts.Set (coins, "sprites", SceneParts.Sprites (6));
		SceneParts.Set (coins, "powerUpFXGO", AnimatedObject ("CoinsFX", coins.transform));
		GameObject follower = SceneParts.Prefab ("CoinFollower");
		follower.AddComponent<Animator> ();
		PickupCoinAnimation followerCoin = follower.AddComponent<PickupCoinAnimation> ();
		SceneParts.Set (followerCoin, "isFollower", true);
		followerCoin.finalPosGO = hudCoins.gameObject;
		SceneParts.Set (coins, "coinFollower", followerCoin);
		foreach (CurveAnimation present in presents.PowerupArray) present.gameObject.SetActive (false);
		Transform[] frames = new Transform[5];
		for (int i = 0; i < frames.Length; i++) frames[i] = SceneParts.Obj ("Frame" + (i + 1), presents.transform).transform;
		SceneParts.Set (presents, "frameFXpos", frames);

		SceneParts.Set (pickup, "powerUpController", presents);
		Button claim = SceneParts.Button ("ClaimReward", screen.transform, gifts.ClaimYourGift);
		Button better = SceneParts.Button ("BetterReward", screen.transform, gifts.ShowAd);
		SceneParts.Set (pickup, "buttons", new[] { claim.GetComponent<Image> (), better.GetComponent<Image> () });

		gifts.rewardObject = screen;
		gifts.rewardPickUp = pickup;
		gifts.coinsText = hudCoins;
		screen.SetActive (false);
		return pickup;
	}

	// The roulette button of the bottom bar: its icon spins while a spin is waiting, shines and shakes when locked.
	static RouletteButtonController RouletteButton (Transform bar) {
		RouletteButtonController button = SceneParts.Add<RouletteButtonController> ("RouletteButton", bar);
		button.gameObject.AddComponent<Image> ();
		button.gameObject.AddComponent<Button> ().onClick.AddListener (button.ShowWindow);
		GameObject lockObject = SceneParts.Obj ("Lock", button.transform);
		Text lockText = SceneParts.Label ("LockText", lockObject.transform);
		SceneParts.Set (button, "lockObject", lockObject);
		SceneParts.Set (button, "buttonText", SceneParts.Label ("RouletteText", button.transform));
		Image icon = SceneParts.ShiningIcon (button).GetComponent<Image> ();
		Animator iconAnimator = icon.gameObject.AddComponent<Animator> ();
		SceneParts.Set (button, "rouletteImages", new[] { icon });
		SceneParts.Set (button, "premiumSprites", SceneParts.Sprites (1));
		// ShowButtonUI, made before this button, locks it in its Awake (below level 9), which runs before this
		// button's Awake: the lock label and the icon's animator are the ones its Awake takes.
		button.lockText = lockText;
		SceneParts.Set (button, "iconAnimator", iconAnimator);
		return button;
	}

	// The roulette window, awoken with the map (the store's pack buys the premium roulette through its controller) and
	// hidden by its own Start (ManagerWindow_v2 activates it again before it looks for its tag); the wheel with its arrow
	// and lights and the title stay off until the controller's OnEnable turns them on (and off again in OnDisable).
	static RouletteController Roulette (ManagerWindow_v2 windows, RouletteButtonController button, WindowAnimation noConnection) {
		RouletteEvents events = button.gameObject.AddComponent<RouletteEvents> ();
		SceneParts.Set (events, "buttonController", button);

		WindowAnimation window = SceneParts.Window ("RouletteWindow", null, "Roulette");
		Transform w = window.transform;
		GameObject title = SceneParts.Label ("RouletteTitle", w).gameObject;
		title.SetActive (false);

		// the wheel: eight prizes, the blur over it while it spins (not dimmed), the arrow and the lights around it
		Transform roulette = SceneParts.Obj ("Roulette", w).transform;
		WheelController wheel = SceneParts.Add<Image> ("Wheel", roulette).gameObject.AddComponent<WheelController> ();
		for (int i = 0; i < 8; i++) SceneParts.Add<Image> ("Prize" + (i + 1), wheel.transform);
		Image blur = SceneParts.Add<Image> ("Blur", roulette, "BlurRoulette");
		ArrowBehaviour arrow = AnimatedObject ("Arrow", roulette).AddComponent<ArrowBehaviour> ();
		arrow.gameObject.AddComponent<Image> ();
		SceneParts.Set (wheel, "arrow", arrow);
		SceneParts.Set (wheel, "blurForeground", blur);
		SceneParts.Set (wheel, "accelerationCurve", AnimationCurve.Linear (0, 0, 1, 1));
		SceneParts.Set (wheel, "decelerationCurve", AnimationCurve.Linear (0, 0, 1, 1));
		SceneParts.Set (wheel, "startDuration", 1f);
		SceneParts.Set (wheel, "spinDuration", 0.5f);
		SceneParts.Set (wheel, "stopDuration", 3f);
		SceneParts.Set (wheel, "turnsBeforeStop", 3f);
		SceneParts.Set (wheel, "clockwise", true);
		LightsController lights = SceneParts.Obj ("Lights", roulette).AddComponent<LightsController> ();
		lights.colorSprites = SceneParts.Sprites (3);
		for (int i = 0; i < 8; i++) {
			LightBehaviour light = SceneParts.Add<Image> ("Light" + (i + 1), lights.transform).gameObject.AddComponent<LightBehaviour> ();
			SceneParts.Set (light, "lightscontroller", lights);
		}
		roulette.gameObject.SetActive (false);

		// come back later: the message and the time left
		GameObject tryTomorrow = SceneParts.Obj ("TryTomorrow", w);
		Text message = SceneParts.Label ("Message", tryTomorrow.transform);
		GameObject timerBar = SceneParts.Obj ("TimerBar", tryTomorrow.transform);
		Text timerText = SceneParts.Label ("TimeLeft", timerBar.transform);

		WindowAnimation info = SceneParts.Window ("RouletteInfoWindow");
		SceneParts.Button ("RouletteInfoClose", info.transform, info.HideWindow);
		WindowAnimation buyPremium = SceneParts.Window ("BuyPremiumWindow");

		RouletteReferenceHolder refs = window.gameObject.AddComponent<RouletteReferenceHolder> ();
		refs.wheelController = wheel;
		refs.rouletteObject = roulette;
		refs.rouletteTitle = title;
		refs.lightsController = lights;
		refs.TryTomorrowObject = tryTomorrow;
		refs.messageText = message;
		refs.timerBar = timerBar;
		refs.timerText = timerText;
		refs.infoPanel = info;

		RouletteController controller = window.gameObject.AddComponent<RouletteController> ();
		RuletaPremiumBehavior premium = window.gameObject.AddComponent<RuletaPremiumBehavior> ();
		window.gameObject.AddComponent<AudioSource> ();   // after the controller, whose OnDisable still finds it
		SceneParts.Set (premium, "buyPremiumWindowAnimations", buyPremium);
		SceneParts.Set (controller, "buyPremiumPanel", buyPremium);
		SceneParts.Set (controller, "rouletteEvents", events);
		SceneParts.Set (controller, "premiumRouletteReferences", refs);
		SceneParts.Set (controller, "noConnectionWin", noConnection);
		GameObject buttons = SceneParts.Obj ("Buttons", w);
		Button stop = SceneParts.Button ("Stop", buttons.transform, controller.StopRoulette);
		SceneParts.Label ("StopText", stop.transform, "Stop");
		SceneParts.Set (controller, "m_stopButton", stop);
		SceneParts.Set (controller, "m_videoButton", SceneParts.Button ("Video", buttons.transform, controller.ShowAd));
		SceneParts.Set (controller, "buttonLayoutObject", buttons);
		SceneParts.Button ("RouletteInfo", w, controller.OpenInfoPanel);
		Button close = SceneParts.Button ("RouletteClose", w, window.HideWindow);
		SceneParts.Set (controller, "m_closeButton", close);
		SceneParts.Set (controller, "m_XcloseButton", close.GetComponent<Image> ());

		SceneParts.Set (button, "windowToManage", window);
		SceneParts.Set (windows, "roulletteWindow", window.gameObject);
		return controller;
	}

	// The premium roulette, bought for coins: for seven days a spin a day of the premium prizes. The roulette window's
	// premium button and the store's roulette pack open the buy window (online); its buy button takes the coins, hides
	// the pack, and the premium wheel flies to the roulette button; with too few coins it opens the store. The window
	// shows the days and spins left.
	static void Premium (RouletteController controller, RouletteButtonController button, Text hudCoins) {
		Transform w = controller.transform;
		RuletaPremiumBehavior premium = controller.GetComponent<RuletaPremiumBehavior> ();
		WindowAnimation buy = premium.BuyPremiumWindowAnimations;
		premium.DaysLeftText = SceneParts.Label ("PremiumDaysLeft", w);
		premium.SpinsNumberText = SceneParts.Label ("PremiumSpins", w);
		premium.TrowsLeftText = SceneParts.Label ("PremiumSpinsText", w);
		SceneParts.Button ("RoulettePremium", w, controller.OpenBuyPremiumPanel);

		Button pay = SceneParts.Button ("BuyPremium", buy.transform, controller.BuyPremiumRoulette);
		SceneParts.Label ("PremiumPrice", pay.transform, "" + premiumPrice);
		SceneParts.Button ("BuyPremiumClose", buy.transform, buy.HideWindow);
		SceneParts.Set (controller, "PremiumPrize", premiumPrice);
		SceneParts.Set (controller, "roulettePremiumWindow", buy.gameObject);
		SceneParts.Set (controller, "cointsText", hudCoins);

		// the store, and its roulette pack with its separator in the packs section
		GameObject store = GameObject.Find ("StoreWindow");
		Transform packs = store.transform.Find ("Items/PacksSection");
		Button pack = SceneParts.Button ("RoulettePack", packs, controller.OpenBuyPremiumPanel);
		GameObject.Find ("LoadTextMap").GetComponent<LoadTextMap> ().storeRouletteText = SceneParts.Label ("RoulettePackText", pack.transform);
		SceneParts.Set (controller, "storeObject", store);
		SceneParts.Set (controller, "storeCointsText", store.transform.Find ("StoreCoins").GetComponent<Text> ());
		SceneParts.Set (controller, "roulettePack", pack.gameObject);
		SceneParts.Set (controller, "rouletteSeparator", SceneParts.Obj ("RouletteSeparator", packs));

		// the premium wheel that flies to the roulette button once bought
		PickupHeartAnimation wheel = SceneParts.Pickup<PickupHeartAnimation> ("PremiumWheel", null);
		wheel.finalPosGO = button.gameObject;
		wheel.powerUpFXGO = AnimatedObject ("PremiumWheelFX", wheel.transform);
		SceneParts.Set (wheel, "rouletteButtonController", button);
		SceneParts.Set (controller, "ruletaPremiumPickUp", wheel);
		wheel.gameObject.SetActive (false);
	}

	// The daily reward: seven days (the seventh holds three gifts), the day's texts and claimed marks, the loyalty
	// level's medal and progress, the claim button, the info window and the promotion to the next level.
	static void DailyReward (ManagerWindow_v2 windows, VFXPickupManager pickup, MedalController medal, RouletteButtonController button) {
		DailyRewardController daily = SceneParts.Add<DailyRewardController> ("DailyReward", null, "Daily_reward7");
		WindowAnimation window = SceneParts.Window ("DailyWindow");
		Transform w = window.transform;
		daily.DailyWindow = window;
		daily.LevelTextinWindow = SceneParts.Label ("LoyaltyTitle", w);
		daily.PlayEveryDay = SceneParts.Label ("PlayEveryDay", w);
		daily.LevelImage = SceneParts.Add<Image> ("LoyaltyMedal", w);
		daily.LevelMedals = SceneParts.Sprites (6);
		daily.LevelProgres = SceneParts.Add<Slider> ("LoyaltyProgress", w);
		daily.LevelProgressText = SceneParts.Label ("LoyaltyProgressText", w);

		const int days = 7, dailyGifts = 9;
		daily.DayText = new Text[days];
		daily.ClaimPanel = new GameObject[days];
		Transform[] day = new Transform[days];
		for (int i = 0; i < days; i++) {
			day[i] = SceneParts.Obj ("Day" + (i + 1), w).transform;
			daily.DayText[i] = SceneParts.Label ("DayText", day[i]);
			daily.ClaimPanel[i] = SceneParts.Obj ("Claimed", day[i]);
		}
		daily.ImagesComponents = new Image[dailyGifts];
		daily.QuantityText = new Text[dailyGifts];
		daily.InfinityImages = new GameObject[dailyGifts];
		for (int i = 0; i < dailyGifts; i++) {
			Image gift = SceneParts.Add<Image> ("Gift" + (i + 1), day[Mathf.Min (i, days - 1)]);
			daily.ImagesComponents[i] = gift;
			daily.QuantityText[i] = SceneParts.Label ("Quantity", gift.transform);
			daily.InfinityImages[i] = SceneParts.Obj ("Infinite", gift.transform);
		}
		daily.GiftsIcons = SceneParts.Sprites (11);   // the gifts' icons: the present types' prices 0 .. 10
		Button claim = SceneParts.Button ("DailyClaim", w, daily.Claim);
		daily.ClaimButton = claim.gameObject;
		daily.ClaimText = SceneParts.Label ("DailyClaimText", claim.transform);
		daily.Windowsounds = SceneParts.Clips (2);   // open, claim

		WindowAnimation info = SceneParts.Window ("DailyInfoWindow");
		InfoDailyText infoTexts = info.gameObject.AddComponent<InfoDailyText> ();
		infoTexts.LoyalText = SceneParts.Label ("LoyaltyRanking", info.transform);
		infoTexts.InfoOne = SceneParts.Label ("LoyaltyClaim", info.transform);
		SceneParts.Button ("DailyInfoClose", info.transform, daily.HideInfoWindow);
		SceneParts.Button ("DailyInfo", w, daily.ShowInfoWindow);
		daily.InfoWindow = info;

		// the promotion after the seventh day: the medal flies to the map's medal
		daily.promotedComponent = SceneParts.Obj ("Promoted");
		PickupHeartAnimation promoted = SceneParts.Pickup<PickupHeartAnimation> ("PromotedMedal", daily.promotedComponent.transform);
		promoted.finalPosGO = medal.gameObject;
		promoted.medalController = medal;
		promoted.powerUpFXGO = AnimatedObject ("PromotedFX", promoted.transform);
		SceneParts.Set (promoted, "rouletteButtonController", button);
		daily.promotedPickUp = promoted;
		daily.promotedComponent.SetActive (false);

		daily.rewardComponent = pickup.gameObject;
		daily.rewardPickUp = pickup;
		daily.WindowMan = windows;
	}



	static GameObject AnimatedObject (string name, Transform parent) {
		GameObject go = SceneParts.Obj (name, parent);
		go.AddComponent<Animator> ();
		return go;
	}


}
