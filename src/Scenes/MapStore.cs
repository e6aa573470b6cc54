using UnityEngine;
using UnityEngine.UI;

// The main map's store. The store button (tag "Store", with ShowNewStore) opens the store window when online, else
// the no-connection window; the stack manager (ManagerWindow_v2, "Store"), the lives window (too few coins to buy
// lives) and the bonus levels' button (no bonus pack yet) open it through the same button. The store window
// (SellItemIAP_Promo, the Unity IAP listener) holds three sections: the promos (hidden until won, each with its
// countdown), the packs (boosters and coins, the bonus levels' pack) and the coin packs; each item's buy button
// (ProductData) hands its product and coins to SellItemIAP_Promo. The coins section also has a rewarded video for three
// coins (VideoAd.ShowAdCoins); the lives window's video (VideoAd.ShowAd: a life, then not again for three hours) shares
// the no-connection window. On the text device: `click StoreButton` opens it, `click CoinPack1` buys the first coin
// pack, `click FreeCoinsVideo` watches the video, `click StoreClose` closes it.
static class MapStore {

	// the coins of each product, as the store items hold them (coins_4 and up, bundle_2 and up and promo_2 and up also
	// give unlimited lives for a while, SellItemIAP_Promo.ProcessPurchase)
	static readonly int[] coinPacks = { 45, 125, 260, 500, 1000, 1600, 2000 };
	static readonly int[] bundles = { 120, 450, 900, 1850 };
	static readonly int[] promos = { 130, 350, 1250, 1850 };

	// The special event's and the bonus levels' maps (windows and ui null) build the same store for their mini store and
	// lives window, without the store button's own click and the main map's queue.
	internal static void Build (ManagerWindow_v2 windows, LifeShowGet lives, LoadSE maps, ShowButtonUI ui, PowerUpActivation boosters, Transform bar) {
		BuyLife buyLife = lives.GetComponent<BuyLife> ();
		Text hudCoins = buyLife.money;

		// the tab bar's canvas, put in front again after a purchase
		ChangeOrder order = bar.gameObject.AddComponent<ChangeOrder> ();
		order.canvasTab = bar.gameObject.AddComponent<Canvas> ();

		WindowAnimation noConnection = SceneParts.Window ("NoConnectionWindow");
		SceneParts.Button ("NoConnectionClose", noConnection.transform, noConnection.HideWindow);

		// the window: WindowAnimation first, which SellItemIAP_Promo takes at Awake
		WindowAnimation window = SceneParts.Window ("StoreWindow");
		Transform w = window.transform;
		SellItemIAP_Promo iap = window.gameObject.AddComponent<SellItemIAP_Promo> ();
		reloadTimers timers = window.gameObject.AddComponent<reloadTimers> ();
		SetPromos setPromos = window.gameObject.AddComponent<SetPromos> ();
		Translationstore texts = window.gameObject.AddComponent<Translationstore> ();
		TranslateTextShop shopTexts = window.gameObject.AddComponent<TranslateTextShop> ();
		texts.tittle = SceneParts.Label ("Title", w);
		Text storeCoins = SceneParts.Label ("StoreCoins", w);
		storeCoins.gameObject.AddComponent<GetCoins> ().coins = storeCoins;
		iap.coinsStore = storeCoins.gameObject;
		iap.canvasTab = bar.gameObject;
		iap.DlcTutorial = ui;
		iap.close = SceneParts.Button ("StoreClose", w, window.HideWindow).gameObject;
		if (windows != null) iap.close.GetComponent<Button> ().onClick.AddListener (windows.closeStack);   // the queue's next window

		// the sections and their tabs
		ScrollRect scroll = SceneParts.Add<ScrollRect> ("Items", w);
		Scrollbar scrollbar = SceneParts.Add<Scrollbar> ("StoreScroll", w);
		iap.fitContent = scroll.gameObject.AddComponent<ContentSizeFitter> ();
		Transform promoSection = SceneParts.Obj ("PromosSection", scroll.transform).transform;
		Transform packSection = SceneParts.Obj ("PacksSection", scroll.transform).transform;
		Transform coinSection = SceneParts.Obj ("CoinsSection", scroll.transform).transform;
		SectionSelection sections = window.gameObject.AddComponent<SectionSelection> ();
		sections.Promos = promoSection.gameObject;
		sections.Pack = packSection.gameObject;
		sections.Coins = coinSection.gameObject;
		sections.contentPromo = promoSection.gameObject;
		sections.scr = scroll;
		BtnsActivation tabs = window.gameObject.AddComponent<BtnsActivation> ();
		Transform tabBar = SceneParts.Obj ("Tabs", w).transform;
		tabs.btnPromo = SceneParts.Button ("PromosTab", tabBar, () => { sections.selectPromo (); tabs.clickPromo (); });
		tabs.btnPack = SceneParts.Button ("PacksTab", tabBar, () => { sections.selectPack (); tabs.clickPack (); });
		tabs.btnCoins = SceneParts.Button ("CoinsTab", tabBar, () => { sections.selectCoins (); tabs.clickCoins (); });
		sections.btnPromo = tabs.btnPromo.gameObject;
		setPromos.contentPromos = promoSection.gameObject;

		// the promos: shown when won (PlayerPrefs promoN), each with its countdown
		GameObject[] promo = new GameObject[4];
		Text[] promoPrices = new Text[4];
		Text[] promoTitles = new Text[4];
		Text[] promoBuy = new Text[4];
		for (int i = 0; i < 4; i++) {
			ProductData item = Item ("Promo" + (i + 1), promoSection, "promo_" + (i + 1), promos[i], window, hudCoins);
			promo[i] = item.gameObject;
			promo[i].AddComponent<TimerBtn> ().textoTime = SceneParts.Label ("TimeLeft", item.transform);
			promoPrices[i] = item.costo;
			promoTitles[i] = SceneParts.Label ("PromoTitle", item.transform);
			promoBuy[i] = SceneParts.Label ("BuyNow", item.transform);
			promo[i].SetActive (false);
		}
		iap.promo1 = timers.promo1 = setPromos.promo1 = promo[0];
		iap.promo2 = timers.promo2 = setPromos.promo2 = promo[1];
		iap.promo3 = timers.promo3 = setPromos.promo3 = promo[2];
		iap.promo4 = timers.promo4 = setPromos.promo4 = promo[3];
		iap.pack1 = promoPrices[0]; iap.pack2 = promoPrices[1]; iap.pack3 = promoPrices[2]; iap.pack4 = promoPrices[3];
		texts.PromoTittle1 = promoTitles[0]; texts.PromoTittle2 = promoTitles[1]; texts.PromoTittle3 = promoTitles[2]; texts.PromoTittle4 = promoTitles[3];
		texts.BuyNowPromo1 = promoBuy[0]; texts.BuyNowPromo2 = promoBuy[1]; texts.BuyNowPromo3 = promoBuy[2]; texts.BuyNowPromo4 = promoBuy[3];

		// the packs: boosters with coins; the second and fourth show their old price and an offer badge
		ProductData[] bundle = new ProductData[4];
		for (int i = 0; i < 4; i++) bundle[i] = Item ("Bundle" + (i + 1), packSection, "bundle_" + (i + 1), bundles[i], window, hudCoins);
		iap.bundle1 = bundle[0].costo; iap.bundle2 = bundle[1].costo; iap.bundle3 = bundle[2].costo; iap.bundle4 = bundle[3].costo;
		iap.bundle1oldPrice = SceneParts.Label ("OldPrice", bundle[0].transform);
		iap.bundle2oldPrice = SceneParts.Label ("OldPrice", bundle[1].transform);
		iap.bundle4oldPrice = SceneParts.Label ("OldPrice", bundle[3].transform);
		iap.offerImg1 = SceneParts.Obj ("Offer", bundle[0].transform);
		iap.offerImg2 = SceneParts.Obj ("Offer", bundle[1].transform);
		iap.offerImg4 = SceneParts.Obj ("Offer", bundle[3].transform);
		texts.offer1 = SceneParts.Label ("OfferText", iap.offerImg1.transform);
		texts.offer2 = SceneParts.Label ("OfferText", iap.offerImg2.transform);
		texts.OfferTittle1 = SceneParts.Label ("PackTitle", bundle[0].transform);
		texts.OfferTittle2 = SceneParts.Label ("PackTitle", bundle[1].transform);
		texts.OfferTittle3 = SceneParts.Label ("PackTitle", bundle[2].transform);
		texts.OfferTittle4 = SceneParts.Label ("PackTitle", bundle[3].transform);
		texts.BuyNow1 = SceneParts.Label ("BuyNow", bundle[0].transform);
		texts.BuyNow2 = SceneParts.Label ("BuyNow", bundle[1].transform);
		texts.BuyNow3 = SceneParts.Label ("BuyNow", bundle[2].transform);
		texts.BuyNow4 = SceneParts.Label ("BuyNow", bundle[3].transform);

		// the bonus levels' pack, in its own row, shown until bought (SetPromos.Start, ProcessPurchase)
		Transform dlcRow = SceneParts.Obj ("BonusLevelsRow", packSection).transform;
		ProductData dlc = Item ("BonusLevelsPack", dlcRow, "dlc_pack", 0, window, hudCoins);
		iap.dlcPack = setPromos.dlcPack = dlc.gameObject;
		iap.dlc = dlc.costo;
		setPromos.dlcSeparator = SceneParts.Obj ("Separator", dlcRow);

		// the coin packs: the last four also give unlimited lives for a while
		shopTexts.buyCoinsTitleLabel = SceneParts.Label ("CoinsTitle", coinSection);
		ProductData[] coins = new ProductData[7];
		for (int i = 0; i < 7; i++) {
			coins[i] = Item ("CoinPack" + (i + 1), coinSection, "coins_" + (i + 1), coinPacks[i], window, hudCoins);
			SceneParts.Label ("Amount", coins[i].transform, "" + coinPacks[i]);
		}
		iap.coins1 = coins[0].costo; iap.coins2 = coins[1].costo; iap.coins3 = coins[2].costo; iap.coins4 = coins[3].costo;
		iap.coins5 = coins[4].costo; iap.coins6 = coins[5].costo; iap.coins7 = coins[6].costo;
		iap.imgCons1 = SceneParts.Obj ("CoinsIcon", coins[0].transform);
		shopTexts.unlimitedLifesLabel1 = SceneParts.Label ("UnlimitedLives", coins[3].transform);
		shopTexts.unlimitedLifesLabel2 = SceneParts.Label ("UnlimitedLives", coins[4].transform);
		shopTexts.unlimitedLifesLabel3 = SceneParts.Label ("UnlimitedLives", coins[5].transform);
		shopTexts.unlimitedLifesLabel4 = SceneParts.Label ("UnlimitedLives", coins[6].transform);
		shopTexts.mostBuyPackageLabel = SceneParts.Label ("BestBuy", coins[6].transform);

		// a video for three coins (VideoAd.ShowAdCoins)
		shopTexts.lookVideosLabel = SceneParts.Label ("FreeCoinsText", coinSection);
		VideoAd video = SceneParts.Add<VideoAd> ("FreeCoinsVideo", coinSection);
		video.gameObject.AddComponent<Image> ();
		video.gameObject.AddComponent<Button> ().onClick.AddListener (video.ShowAdCoins);
		video.noConnectionWin = noConnection;
		shopTexts.lookVideosButton = SceneParts.Label ("FreeCoinsVideoText", video.transform);
		buyLife.videoBtn.GetComponent<VideoAd> ().noConnectionWin = noConnection;

		// the store button, which everything that opens the store goes through; its click also puts the tabs back
		ShowNewStore show = SceneParts.Add<ShowNewStore> ("StoreButton", bar, "Store");
		show.store = window;
		show.noConnectionWin = noConnection;
		buyLife.btnOpenStore = show.gameObject;
		buyLife.noConnectionWin = noConnection;

		// the mini store of the boosters: with too few coins it opens the store, offline the no-connection window
		BuyMiniStore miniStore = boosters.store.GetComponent<BuyMiniStore> ();
		miniStore.showStore = show.gameObject;
		miniStore.noConnectionWin = noConnection;
		buyLife.showOffer = miniStore.showOffer = Offer (windows, window, iap, noConnection, hudCoins);
		if (windows == null) return;

		show.gameObject.AddComponent<Image> ();
		Button open = show.gameObject.AddComponent<Button> ();
		open.onClick.AddListener (show.ShowWindow);
		open.onClick.AddListener (tabs.starBtns);
		ui.shopButton = show.gameObject;
		ui.btn_Shop_text = SceneParts.Label ("StoreText", show.transform);
		SceneParts.Set (windows, "newStore", window.gameObject);
		maps.ShopWindow = show;
		maps.shopItems = scrollbar;
	}

	// The flash offer: the first promo for a short while, which the queue ("WindowOffer") shows once a day after the
	// store's promo was won, and the lives window and the mini store instead of the store when the coins are too few
	// (once a day). The window (named as ProductData's flash offer) counts down from when it opens and closes at zero;
	// buying or closing it ends the offer for the day.
	// On the text device: `click OfferBuy`, `click OfferClose`.
	static GameObject Offer (ManagerWindow_v2 windows, WindowAnimation store, SellItemIAP_Promo iap, WindowAnimation noConnection, Text hudCoins) {
		ShowWinOffer show = SceneParts.Add<ShowWinOffer> ("SpecialOffer");   // before the window: it queues the offer at Start
		WindowAnimation window = SceneParts.Window (show.gameObject);
		SceneParts.Set (show, "offerWindowAnimation", window);
		SceneParts.Set (show, "noConnectionWin", noConnection);
		ProductData item = show.gameObject.AddComponent<ProductData> ();
		item.item = "promo_1";
		item.cant = promos[0];
		item.store = store.gameObject;
		item.coins = hudCoins;
		item.costo = iap.pack1Win = SceneParts.Label ("Price", window.transform);
		iap.pack1Old = SceneParts.Label ("OldPrice", window.transform);
		show.gameObject.AddComponent<TimerOffer> ().timer = SceneParts.Label ("TimeLeft", window.transform);
		SceneParts.Button ("OfferBuy", window.transform, item.sell);
		Button close = SceneParts.Button ("OfferClose", window.transform, item.onCloseFlashOffer);
		close.onClick.AddListener (window.HideWindow);
		if (windows == null) return show.gameObject;
		close.onClick.AddListener (windows.closeStack);
		SceneParts.Set (windows, "windowOffer", show.gameObject);
		return show.gameObject;
	}

	// A store item: its buy button hands the product and its coins to the store; the price label is filled from the
	// billing service's product.
	static ProductData Item (string name, Transform parent, string product, int coins, WindowAnimation store, Text hudCoins) {
		ProductData item = SceneParts.Add<ProductData> (name, parent);
		item.item = product;
		item.cant = coins;
		item.store = store.gameObject;
		item.coins = hudCoins;
		item.costo = SceneParts.Label ("Price", item.transform);
		item.gameObject.AddComponent<Image> ();
		item.gameObject.AddComponent<Button> ().onClick.AddListener (item.sell);
		return item;
	}

}
