using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// The boosters to start a level with (PowerUpActivation), on each map's level window and on the endless window, and the
// map's mini store that sells them for coins (BuyMiniStore).
// - A booster's button switches it on or off (ActivarPower*: its check mark, and its count drops by one while it is
//   on); with none left it opens the mini store. Its badge (the count) buys more: it opens the mini store (Comprar*).
//   While a timed booster runs (a prize of the roulette or the daily reward) its countdown (TimerPowerUp) stands in
//   for the badge, and the booster is free. Play (LoadLevel.click) spends the boosters that are on, and the level
//   starts with them (TowerControll.loadInitialPowerUps): the arrows and bombs, five more moves, the shield. The
//   endless window has the arrows and the shield only (its mini store keeps no count of moves).
// - The mini store shows the booster's picture, name and text, and buys 1 or 3 for coins (compra(1), compra(2)). With
//   too few coins it closes, closes the level (or endless) window and opens the store, or the flash offer while one is
//   valid; offline, the no-connection window.
// - From level 25 the level window shows the boosters' tutorial once (`click BoostersTutorial` closes it).
// On the text device: `click MovesBooster` switches the five more moves on (again: off), `click BuyMoves` opens the
// mini store, `click MiniStoreBuy1` or `click MiniStoreBuy3` buys, `click MiniStoreClose` closes it.
static class MapBoosters {

	// The boosters of a window. The level window's names and "start with" label are LoadTextMap's; the endless window
	// (texts null) has no moves booster.
	internal static PowerUpActivation Boosters (string name, Transform parent, LoadTextMap texts) {
		PowerUpActivation p = SceneParts.Add<PowerUpActivation> (name, parent);
		Transform t = p.transform;
		p.btnFlechas = Booster ("Arrows", t, p.ActivarPowerArrow, p.ComprarArrow, out p.palomitaFlechas, out p.textArrow, out p.btnBuyBomb, out p.btnTimerBomb);
		if (texts != null) p.btnBombas = Booster ("Moves", t, p.ActivarPowerBomb, p.ComprarBomba, out p.palomitaBomba, out p.textBomb, out p.btnBuyMoves, out p.btnTimerMoves);
		p.btnCajas = Booster ("Shield", t, p.ActivarPowerBox, p.ComprarCaja, out p.palomitaCajas, out p.textBox, out p.btnBuyShield, out p.btnTimerShield);
		if (texts == null) return p;
		// the boosters' tutorial, once from level 25 on (ShowTutorialPower): a panel over them with a hand, closed by a click
		ShowTutorialPower tutorial = p.gameObject.AddComponent<ShowTutorialPower> ();
		tutorial.tutorial = SceneParts.Button ("BoostersTutorial", t, tutorial.closeTuto).gameObject;
		tutorial.hand = SceneParts.Add<Image> ("BoostersHand", t).gameObject;
		tutorial.tutorial.SetActive (false);
		tutorial.hand.SetActive (false);
		texts.iniciarCon = SceneParts.Label ("StartWith", t);
		texts.FlechaBomba = SceneParts.Label ("ArrowsName", p.btnFlechas.transform);
		texts.movimientosExtra = SceneParts.Label ("MovesName", p.btnBombas.transform);
		texts.Escudo = SceneParts.Label ("ShieldName", p.btnCajas.transform);
		return p;
	}

	// A booster: its button, its check mark (off), its badge with the count, and its countdown (off) with the label that
	// TimerPowerUp writes, which shows the badge again when it ends.
	static Button Booster (string name, Transform parent, UnityAction activate, UnityAction buy, out GameObject check, out Text count, out GameObject badge, out GameObject timer) {
		Button button = SceneParts.Button (name + "Booster", parent, activate);
		check = SceneParts.Add<Image> (name + "Check", button.transform).gameObject;
		check.SetActive (false);
		badge = SceneParts.Button ("Buy" + name, button.transform, buy).gameObject;
		count = SceneParts.Label (name + "Count", badge.transform, "0");   // a number before Start fills it
		TimerPowerUp countdown = SceneParts.Add<TimerPowerUp> (name + "Timer", button.transform);
		SceneParts.Label (name + "TimeLeft", countdown.transform);
		SceneParts.Set (countdown, "BtnBuy", badge);
		timer = countdown.gameObject;
		timer.SetActive (false);
		return button;
	}

	// The map's mini store, for the level window's boosters: the labels that the boosters fill before they open it,
	// and the counts, coins and level window that a purchase updates or closes.
	internal static void MiniStore (PowerUpActivation boosters, WindowAnimation levelWindow, Text coins) {
		WindowAnimation window = SceneParts.Window ("MiniStore");
		Transform w = window.transform;
		BuyMiniStore store = window.gameObject.AddComponent<BuyMiniStore> ();
		boosters.store = window;
		boosters.itemPower = SceneParts.Add<Image> ("MiniStoreItem", w);
		boosters.tittle = SceneParts.Label ("MiniStoreTitle", w);
		boosters.descripcion = SceneParts.Label ("MiniStoreText", w);
		Button one = SceneParts.Button ("MiniStoreBuy1", w, () => store.compra (1));
		boosters.textBuy1 = SceneParts.Label ("MiniStoreBuy1Text", one.transform);
		boosters.costPower = SceneParts.Label ("MiniStorePrice1", one.transform);
		Button three = SceneParts.Button ("MiniStoreBuy3", w, () => store.compra (2));
		boosters.textBuy2 = SceneParts.Label ("MiniStoreBuy3Text", three.transform);
		boosters.costPower2 = SceneParts.Label ("MiniStorePrice3", three.transform);
		SceneParts.Button ("MiniStoreClose", w, window.HideWindow);
		store.coins = coins;
		store.numArrow = boosters.textArrow;
		store.numBomb = boosters.textBomb;
		store.numBox = boosters.textBox;
		store.levelReqsWindowAnimation = levelWindow;
	}

	// The endless window's boosters share the level window's mini store, which updates their counts and closes that window.
	internal static void Endless (PowerUpActivation level, PowerUpActivation endless, WindowAnimation window) {
		endless.store = level.store;
		endless.itemPower = level.itemPower;
		endless.tittle = level.tittle;
		endless.descripcion = level.descripcion;
		endless.textBuy1 = level.textBuy1;
		endless.textBuy2 = level.textBuy2;
		endless.costPower = level.costPower;
		endless.costPower2 = level.costPower2;
		BuyMiniStore store = level.store.GetComponent<BuyMiniStore> ();
		store.numArrowEndless = endless.textArrow;
		store.numBoxEndless = endless.textBox;
		store.endlessWindowAnimations = window;
		store.EndlessPlayWinGameO = endless.gameObject;
	}
}
