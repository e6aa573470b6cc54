using UnityEngine;
using UnityEngine.UI;

// The special event's map: its star bar and gifts, and its countdown.
// - The star bar (PrograssSE) fills with the stars won on the event's levels, out of 15. At 10 to 14 stars the first
//   gift box comes up, at 15 the second, over a panel that blocks the map, until the gift is claimed (Gift1Claimed,
//   Gift2Claimed). A tap on the box (OpenGift) runs its animation (AnimationGift) and, 0.7 s later, opens the prize
//   window (ShowGift: "Prize unlocked!" and its claim label) and plays its sound; its Claim (ShowGift.claim) gives the
//   gift's coins, marks it claimed and closes the window and the blocker.
// - The bar's two gift icons open the gifts' info (InfoSpecialEvent: what to collect, 25 or 50 coins).
// - The event's countdown (ShowEvent.Start, LoadDays.Start) shows only between its fixed 2018 dates; past them it
//   stays hidden. ShowEvent also clears the event's progress once, the first time (its "Evento2" key).
// On the text device: `click OpenGiftN` opens gift box N, `click Claim` claims it; `click GiftInfoN` shows gift N's
// info, `click InfoClose` closes it. The bar's count is in the log line the bar prints ("STASR SE N# fill").
static class MapEvent {

	internal static void Build (Transform canvas) {
		ShowEvent show = SceneParts.Add<ShowEvent> ("ShowEvent", canvas);
		show.fTimer = SceneParts.Obj ("EventTimer", canvas);
		show.TimerText = SceneParts.Label ("TimerText", show.fTimer.transform);
		LoadDays days = show.gameObject.AddComponent<LoadDays> ();
		days.fTimer = show.fTimer;
		days.TimerText = show.TimerText;

		PrograssSE progress = SceneParts.Add<PrograssSE> ("EventStars", canvas);
		progress.imgBar = SceneParts.Add<Image> ("StarBar", progress.transform);
		GiftsInfo (progress.transform, canvas);
		progress.blockPanel = SceneParts.Obj ("GiftBlocker", canvas);
		progress.blockPanel.SetActive (false);
		ShowGift prize = Prize (canvas, progress.blockPanel);
		progress.anim1 = GiftBox ("1", canvas, prize);
		progress.anim2 = GiftBox ("2", canvas, prize);
	}

	// The prize window: its panel grows in, over a background that it hides at Start; its sound plays when it opens.
	static ShowGift Prize (Transform canvas, GameObject blockPanel) {
		ShowGift prize = SceneParts.Add<ShowGift> ("PrizeWindow", canvas);
		prize.gameObject.AddComponent<AudioSource> ().enabled = false;
		prize.blockPanel = blockPanel;
		prize.Background = SceneParts.Obj ("PrizeBackground", prize.transform);
		prize.gift = SceneParts.Obj ("Prize", prize.transform);
		prize.gift.transform.localScale = Vector3.zero;
		prize.Tittle = SceneParts.Label ("PrizeTitle", prize.gift.transform);
		prize.ButonText = SceneParts.Label ("ClaimText", SceneParts.Button ("Claim", prize.gift.transform, prize.claim).transform);
		return prize;
	}

	// A gift box, hidden until the bar shows it: the box with its (stopped) animation and lid, and the button on it.
	static GameObject GiftBox (string number, Transform canvas, ShowGift prize) {
		OpenGift box = SceneParts.Add<OpenGift> ("GiftBox" + number, canvas);
		AnimationGift animation = SceneParts.Add<AnimationGift> ("BoxAnimation", box.transform);
		animation.gameObject.AddComponent<Animator> ().enabled = false;
		animation.tapa = SceneParts.Add<Image> ("Lid", animation.transform).gameObject;
		animation.caja = SceneParts.Add<Image> ("Box", animation.transform).gameObject;
		box.AnimationGift = animation.gameObject;
		box.gift = prize.gameObject;
		box.btn = SceneParts.Button ("OpenGift" + number, box.transform, box.click);
		box.gameObject.SetActive (false);
		return box.gameObject;
	}

	// The gifts' info: each of the bar's gift icons opens the panel on its gift.
	static void GiftsInfo (Transform bar, Transform canvas) {
		InfoSpecialEvent info = SceneParts.Add<InfoSpecialEvent> ("GiftsInfo", canvas);
		info.GiftsPanel = SceneParts.Obj ("GiftsInfoPanel", info.transform);
		Transform panel = info.GiftsPanel.transform;
		info.DesText = SceneParts.Label ("InfoText", panel);
		info.CoinsText = SceneParts.Label ("InfoCoins", panel);
		info.GifsIcons = new GameObject[2];
		info.RewardsIcons = new GameObject[2];
		info.HowManyTest = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			info.GifsIcons[i] = SceneParts.Obj ("GiftIcon" + (i + 1), panel);
			info.RewardsIcons[i] = SceneParts.Obj ("RewardIcon" + (i + 1), panel);
			info.HowManyTest[i] = SceneParts.Obj ("StarsNeeded" + (i + 1), panel);
			int gift = i;
			SceneParts.Button ("GiftInfo" + (i + 1), bar, () => info.ShowInfoWindow (gift));
		}
		SceneParts.Button ("InfoClose", panel, info.CloseInfoWindow);
		info.GiftsPanel.SetActive (false);
	}
}
