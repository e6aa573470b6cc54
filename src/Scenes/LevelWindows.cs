using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The level HUD's buttons and windows beyond the pause window: the boosters on the tower and the window that sells
// more of them, the first modes' powers, the in-level shop and flash sale, the float menu (sound and music), the end
// window's share, moves by video and endless claim options, and the replay window (goals, boosters, Play).
static class LevelWindows {

	internal static void Build (GameHuds hud, GameTutorial tutorial) {
		Transform h = hud.transform;

		// the boosters: the icon (Image) that the tiger and the description show, the Outline of the one chosen, a counter
		hud.blockPUButton = Booster ("WandButton", h, hud.onBlockPU, out hud.blockPUText);
		hud.rowPUButton = Booster ("PlaneButton", h, hud.onRowPU, out hud.rowPUText);
		hud.colPUButton = Booster ("DrillButton", h, hud.onColPU, out hud.colPUText);
		hud.areaPUButton = Booster ("TNTButton", h, hud.onAreaPU, out hud.areaPUText);
		hud.colorPUButton = Booster ("UnicornButton", h, hud.onColorPU, out hud.colorPUText);

		// more boosters for coins: three or one of the booster asked for
		Transform more = hud.morePUPWindow;
		more.gameObject.SetActive (false);
		hud.puTitle = SceneParts.Label ("Title", more);
		hud.puDescription = SceneParts.Label ("Description", more);
		hud.actualCoinsPULabel = SceneParts.Label ("Coins", more);
		Transform buy3 = SceneParts.Button ("BuyThreeButton", more, hud.addExtraPUP).transform;
		hud.buyLabel = SceneParts.Label ("Label", buy3);
		hud.newPUCost = SceneParts.Label ("Cost", buy3);
		Transform buy1 = SceneParts.Button ("BuyOneButton", more, hud.addExtraPUPOne).transform;
		hud.buyLabelOne = SceneParts.Label ("Label", buy1);
		hud.newPUCostOne = SceneParts.Label ("Cost", buy1);
		SceneParts.Button ("CloseBoostersButton", more, hud.cancelExtraPUP);

		// the first modes' powers, each with its counter
		hud.freezeButton = Counted ("FreezeButton", h, hud.onFreeze, out hud.freezeText);
		hud.reverseButton = Counted ("ReverseButton", h, hud.onReverse, out hud.reverseText);
		hud.pushButton = Counted ("PushButton", h, hud.onPush, out hud.pushText);
		hud.slowButton = Counted ("SlowButton", h, hud.onSlow, out hud.slowText);
		hud.swapButton = Counted ("SwapButton", h, hud.onSwap, out hud.swapText);
		hud.chainButton = Counted ("ChainButton", h, hud.onChain, out hud.chainText);

		Shop (hud);

		// the float menu by the pause button: sound and music, each with its "off" cross
		WindowAnimation menu = SceneParts.Window ("FloatMenu", h);
		hud.floatMenu = menu;
		SceneParts.Button ("MenuButton", h, hud.onOpenFloatMenu);
		hud.xSound = SceneParts.Obj ("SoundOff", SceneParts.Button ("FloatSound", menu.transform, hud.onSoundFloatMenu).transform).transform;
		hud.xMusic = SceneParts.Obj ("MusicOff", SceneParts.Button ("FloatMusic", menu.transform, hud.onMusicFloatMenu).transform).transform;

		EndWindow (hud);
		Replay (hud);

		// the list of open windows that WindowAnimation.ShowWindow adds to (ExitScript): a player who came straight from
		// the intro has no other; its back-button dialog stays closed, as the level's back button pauses (GameControll)
		SceneParts.Window ("ExitWindow", h).gameObject.AddComponent<ExitScript> ();

		// the tutorial dialog's OK, shown by the steps that wait for it
		tutorial.dialogOkButton = SceneParts.Button ("DialogOk", tutorial.transform, tutorial.onDialogWindowOk).transform;
		tutorial.dialogOkButton.gameObject.SetActive (false);
	}

	static Button Booster (string name, Transform parent, UnityAction onClick, out Text counter) {
		Button button = Counted (name, parent, onClick, out counter);
		button.gameObject.AddComponent<Outline> ().enabled = false;
		return button;
	}

	static Button Counted (string name, Transform parent, UnityAction onClick, out Text counter) {
		Button button = SceneParts.Button (name, parent, onClick);
		counter = SceneParts.Label ("Count", button.transform);
		return button;
	}

	// The shop that too few coins open: the flash sale once a day, else the shop with its promos; closing either
	// brings the HUD's coin labels up to date a moment later.
	static void Shop (GameHuds hud) {
		WindowAnimation shop = SceneParts.Window ("ShopWindow", hud.transform);
		hud.shopWindow = shop.transform;
		SetPromos promos = shop.gameObject.AddComponent<SetPromos> ();
		promos.contentPromos = SceneParts.Obj ("Promos", shop.transform);
		GameObject[] promo = new GameObject[4];
		for (int i = 0; i < promo.Length; i++) {
			promo [i] = SceneParts.Obj ("Promo" + (i + 1), promos.contentPromos.transform);
			promo [i].AddComponent<TimerBtn> ().textoTime = SceneParts.Label ("TimeLeft", promo [i].transform);
			promo [i].SetActive (false);
		}
		promos.promo1 = promo [0]; promos.promo2 = promo [1]; promos.promo3 = promo [2]; promos.promo4 = promo [3];
		SceneParts.Button ("ShopClose", shop.transform, () => { shop.HideWindow (); hud.hideShopDelayed (); });

		WindowAnimation sale = SceneParts.Window ("FlashSale", hud.transform);
		hud.flashSale = sale.transform;
		ProductData offer = SceneParts.Add<ProductData> ("SpecialOffer", sale.transform);
		SceneParts.Button ("FlashSaleClose", sale.transform, () => { sale.HideWindow (); offer.onCloseFlashOffer (); hud.hideShopDelayed (); });
	}

	// The end window's extras: share (+3 coins the first time), moves by video in the out-of-moves window, and the
	// endless mode's claim (the coins won) or double them by video.
	static void EndWindow (GameHuds hud) {
		hud.fbOptions = SceneParts.Obj ("ShareOptions", hud.pauseWindow).transform;
		hud.fbOptions.gameObject.SetActive (false);
		Transform share = SceneParts.Button ("ShareButton", hud.fbOptions, hud.onShare).transform;
		hud.shareFB = SceneParts.Label ("Label", share);
		hud.sharePlus = SceneParts.Label ("Plus", share, "+3").transform;
		hud.sharePlus.gameObject.SetActive (false);

		hud.addMovesByVideoPanel = SceneParts.Obj ("MovesByVideo", hud.moreMovesWindow).transform;
		hud.videoLabel = SceneParts.Label ("VideoLabel", hud.addMovesByVideoPanel);
		hud.keepPlayingLavelVideo = SceneParts.Label ("Label", SceneParts.Button ("VideoMovesButton", hud.addMovesByVideoPanel, hud.ShowAd).transform);

		hud.claimDoubleOptions = SceneParts.Obj ("ClaimDoubleOptions", hud.pauseWindow).transform;
		hud.claimDoubleOptions.gameObject.SetActive (false);
		hud.claim = SceneParts.Label ("Label", SceneParts.Button ("ClaimButton", hud.claimDoubleOptions, hud.onHome).transform);
		hud.doubleReward = SceneParts.Label ("Label", SceneParts.Button ("DoubleButton", hud.claimDoubleOptions, hud.getDoubleReward).transform);
		hud.claimOptions = SceneParts.Obj ("ClaimOptions", hud.pauseWindow).transform;
		hud.claimOptions.gameObject.SetActive (false);
		hud.claim2 = SceneParts.Label ("Label", SceneParts.Button ("ClaimButton", hud.claimOptions, hud.onHome).transform);
	}

	// The replay window (Repeat once past level 6): the level's goals and stars, the boosters to start with, Play.
	static void Replay (GameHuds hud) {
		WindowAnimation window = SceneParts.Window ("ReplayWindow", hud.transform);
		Transform w = window.transform;
		hud._replayWindowAnimation = window;
		Text title = SceneParts.Label ("Title", w);
		hud.objectivesReplayTxt = SceneParts.Label ("GoalsLabel", w);
		LevelScenes.Goals ("Goals", w);
		GameObject[] stars = new GameObject[3];
		for (int i = 0; i < stars.Length; i++) stars [i] = SceneParts.Obj ("Star" + (i + 1), w);
		hud._setConditions = w.gameObject.AddComponent<SetConditions> ();
		SceneParts.Set (hud._setConditions, "txtLvl", title);
		SceneParts.Set (hud._setConditions, "stars", stars);
		hud.boostersReplayTxt = SceneParts.Label ("BoostersLabel", w);
		hud._powerUpActivation = SceneParts.Add<PowerUpActivation> ("Boosters", w);
		hud.actualBoosterCoinsLabel = SceneParts.Label ("Coins", w);
		hud._loadLevel = SceneParts.Add<LoadLevel> ("Play", w);
		hud._loadLevel.txtLvl = title;
		hud._loadLevel.gameObject.AddComponent<Image> ();
		hud._loadLevel.gameObject.AddComponent<Button> ().onClick.AddListener (hud._loadLevel.click);
		hud.playReplayTxt = SceneParts.Label ("PlayText", hud._loadLevel.transform);
		SceneParts.Button ("ReplayClose", w, window.HideWindow);
	}
}
