using UnityEngine;
using UnityEngine.UI;

// The main map's settings and small jobs.
// - The side menu (SlideMenuRight) on the bottom bar: its settings button opens the settings window (InSelectLevel grows
//   its panel in); the window holds the sound and music switches (SoundOnOff: AudioListener.pause and PlayerPrefs
//   "SoundOff", GameControll.disableMusic/enableMusic and "MusicOff"), rate us (ForcerateUs: the rate dialog, or the
//   store page once rated), the achievements' button and its close button (CloseSettings scales the panel out).
// - The achievements window (AchivementComponent on a WindowAnimation, closed at the start): one card per achievement
//   of DataBase (AchivementCard, cloned from its prefab), the count of those granted and the bar to the next gift.
// - The postcard: the bottom bar's screenshot button (ScreenShotButton, locked below level 14) takes the map's picture
//   (PostCardsController: the bar and the marker hidden, the frame with the logo shown, for one frame) and opens the
//   postcard window (preview, share, edit with two stickers and a text, apply, close). Share writes the picture to
//   the cache folder and hands it to NativeShare.
// - The settings' privacy policy button opens the policy's panel; the storage button asks for the storage permission.
// - The bottom bar's other-game button, shown in Spanish only, opens another game's store page.
// On the text device: `click SettingsButton` opens the settings, `click SoundButton` / `click MusicButton` switch the
// sound and the music, `click RateButton` asks for a rating, `click PolicyButton` opens the privacy policy (`click
// PolicyClose` closes it), `click StorageButton` asks for the storage permission, `click SettingsClose` closes them;
// `click AchievementsButton` opens the achievements, `click AchievementsClose` closes them; `click ScreenshotButton`
// takes the postcard, `click PostcardShare` shares it, `click PostcardEdit` / `click PostcardApply` edit it,
// `click PostcardClose` closes it.
static class MapSettings {

	internal static void Build (SwipeMap_v4 map, Transform bar) {
		WindowAnimation achievements = Achievements ();
		Settings (bar, achievements);
		Postcards (map, bar);
		OtherGame (bar);
	}

	// The settings window: its panel is scaled to nothing until the side menu opens it.
	static void Settings (Transform bar, WindowAnimation achievements) {
		GameObject window = SceneParts.Obj ("SettingsWindow");
		GameObject panel = SceneParts.Obj ("SettingsPanel", window.transform);
		panel.transform.localScale = Vector3.zero;
		InSelectLevel grow = window.AddComponent<InSelectLevel> ();
		grow.windowPanel = panel;

		CloseSettings close = window.AddComponent<CloseSettings> ();
		close.menu = panel;
		close.blockPanel1 = SceneParts.Obj ("SettingsBlocker", window.transform);
		SceneParts.Button ("SettingsClose", panel.transform, close.clickClose);

		SoundOnOff sound = window.AddComponent<SoundOnOff> ();
		Button soundButton = SceneParts.Button ("SoundButton", panel.transform, sound.onSound);
		sound.nosound = SceneParts.Obj ("NoSound", soundButton.transform);
		Button musicButton = SceneParts.Button ("MusicButton", panel.transform, sound.onMusic);
		sound.nomusic = SceneParts.Obj ("NoMusic", musicButton.transform);

		ForcerateUs rate = window.AddComponent<ForcerateUs> ();
		SceneParts.Button ("RateButton", panel.transform, rate.ShowRate);
		SceneParts.Button ("AchievementsButton", panel.transform, achievements.ShowWindow);
		Policy (grow, close, panel.transform);

		SlideMenuRight menu = SceneParts.Add<SlideMenuRight> ("SideMenu", bar);
		menu.menu = window;
		SceneParts.Button ("SettingsButton", menu.transform, menu.clickShowSettings);
	}

	// The privacy policy's panel, which the settings' policy button opens (InSelectLevel.activarVentana) and its close
	// button hides (CloseSettings.clickClosePolicys); and the settings' storage button, which asks for the storage
	// permission and closes the settings (CloseSettings.clickClosePrivacy).
	static void Policy (InSelectLevel grow, CloseSettings settings, Transform panel) {
		LoadTextMap texts = GameObject.Find ("LoadTextMap").GetComponent<LoadTextMap> ();
		CloseSettings close = SceneParts.Add<CloseSettings> ("PolicyWindow");
		close.menu = grow.ventana = close.gameObject;
		texts.policyTittle = SceneParts.Label ("PolicyTitle", close.transform);
		SceneParts.Button ("PolicyClose", close.transform, close.clickClosePolicys);
		close.gameObject.SetActive (false);
		texts.policy = SceneParts.Label ("PolicyText", SceneParts.Button ("PolicyButton", panel, grow.activarVentana).transform);
		SceneParts.Button ("StorageButton", panel, settings.clickClosePrivacy);
	}

	// The cross-promotion button of the bottom bar, shown only when the system language is Spanish (OpenStampede): it
	// opens the other game's store page.
	static void OtherGame (Transform bar) {
		OpenStampede other = SceneParts.Add<OpenStampede> ("OtherGameButton", bar);
		other.gameObject.AddComponent<Image> ();
		other.gameObject.AddComponent<Button> ().onClick.AddListener (other.ShowGmeInTheStore);
	}

	// The achievements window, closed at the start: it does not hide itself at Start, so that its first opening
	// (which enables it and loads the cards) keeps it open.
	static WindowAnimation Achievements () {
		WindowAnimation window = SceneParts.Window ("AchievementsWindow");
		SceneParts.Set (window, "deactivateAfterStart", false);
		AchivementComponent list = window.gameObject.AddComponent<AchivementComponent> ();
		list.title = SceneParts.Label ("AchievementsTitle", window.transform);
		list.rewardTxt = SceneParts.Label ("RewardText", window.transform);
		list.rewardCount = SceneParts.Label ("RewardCount", window.transform);
		list.rewardBar = SceneParts.Add<Slider> ("RewardBar", window.transform);
		list.totalTxt = SceneParts.Label ("TotalText", window.transform);
		list.totalCount = SceneParts.Label ("TotalCount", window.transform);
		list.cardContainer = SceneParts.Obj ("Cards", window.transform).transform;

		// the card: its texts and bar, children of the prefab so that each copy holds its own
		AchivementCard card = SceneParts.Prefab ("AchievementCard").AddComponent<AchivementCard> ();
		card.cardDescription = SceneParts.Label ("Description", card.transform);
		card.cardReward = SceneParts.Label ("Reward", card.transform);
		card.cardID = SceneParts.Label ("ID", card.transform);
		card.cardCount = SceneParts.Label ("Count", card.transform);
		card.cardTitle = SceneParts.Label ("Title", card.transform);
		card.bar = SceneParts.Add<Slider> ("Bar", card.transform);
		list.achievementCard = card.transform;

		SceneParts.Button ("AchievementsClose", window.transform, window.HideWindow);
		window.gameObject.SetActive (false);
		return window;
	}

	// The postcard: the screenshot button's controller, the frame shown while the picture is taken and the window.
	static void Postcards (SwipeMap_v4 map, Transform bar) {
		PostCardsController cards = SceneParts.Add<PostCardsController> ("Postcards");

		// the frame over the map while the picture is taken, with the logo
		GameObject frame = SceneParts.Obj ("PostcardFrame");
		SceneParts.Set (cards, "DeafulElementes", frame);
		SceneParts.Set (cards, "WoolyLogo", SceneParts.Obj ("Logo", frame.transform));
		frame.SetActive (false);
		SceneParts.Set (cards, "CanvasUi", bar.gameObject);
		SceneParts.Set (cards, "MapPortrail", map.portrait);

		// the window: the preview in its margin, the texts and the buttons
		WindowAnimation window = SceneParts.Window ("PostcardWindow");
		Transform w = window.transform;
		SceneParts.Set (cards, "PostWindow", window);
		SceneParts.Set (cards, "TittleText", SceneParts.Label ("PostcardTitle", w));
		SceneParts.Set (cards, "DesciptionText", SceneParts.Label ("PostcardText", w));
		GameObject margin = new GameObject ("PostcardMargin", typeof (RectTransform));
		margin.transform.SetParent (w, false);
		SceneParts.Set (cards, "ScreenshotMargin", margin);
		SceneParts.Set (cards, "SceenShootPreview", SceneParts.Add<Image> ("Preview", margin.transform));
		Button share = SceneParts.Button ("PostcardShare", w, cards.sharePostCard);
		SceneParts.Set (cards, "ShareButonText", SceneParts.Label ("PostcardShareText", share.transform));
		Button back = SceneParts.Button ("PostcardClose", w, cards.CLoseScreenshotWindow);
		SceneParts.Set (cards, "UIButonText", SceneParts.Label ("PostcardCloseText", back.transform));
		SceneParts.Button ("PostcardEdit", w, cards.EditScreenshot);

		// the editor: the picture behind, two stickers changed by a tap, the user's text, apply
		GameObject edit = SceneParts.Obj ("PostcardEditor", w);
		SceneParts.Set (cards, "EditWindow", edit);
		SceneParts.Set (cards, "BackgroundScreenshot", SceneParts.Add<Image> ("Background", edit.transform));
		SceneParts.Set (cards, "EditPanel", SceneParts.Obj ("EditPanel", edit.transform));
		Button left = SceneParts.Button ("StickerLeft", edit.transform, () => cards.ChangeImage (0));
		Button right = SceneParts.Button ("StickerRight", edit.transform, () => cards.ChangeImage (1));
		SceneParts.Set (cards, "TopButtonLeft", left);
		SceneParts.Set (cards, "TopButtonRigth", right);
		SceneParts.Set (cards, "TopLeftImage", left.GetComponent<Image> ());
		SceneParts.Set (cards, "TopRigthImage", right.GetComponent<Image> ());
		SceneParts.Set (cards, "leftImage", SceneParts.Add<Image> ("LeftSticker", margin.transform));
		SceneParts.Set (cards, "rigthImage", SceneParts.Add<Image> ("RightSticker", margin.transform));
		SceneParts.Set (cards, "TapTextLeft", SceneParts.Label ("TapLeft", edit.transform).gameObject);
		SceneParts.Set (cards, "TapTextRigth", SceneParts.Label ("TapRight", edit.transform).gameObject);
		SceneParts.Set (cards, "personalizationImages", new Sprite[] { new Sprite (), new Sprite (), null });   // the last: no sticker
		GameObject userText = SceneParts.Obj ("UserText", edit.transform);
		SceneParts.Set (cards, "UserTextObject", userText);
		SceneParts.Set (cards, "UserText", userText.AddComponent<InputField> ());
		SceneParts.Set (cards, "applyButton", SceneParts.Button ("PostcardApply", edit.transform, cards.applyChanges).gameObject);
		GameObject caption = SceneParts.Obj ("Caption", margin.transform);
		SceneParts.Set (cards, "screnshootTextObject", caption);
		SceneParts.Set (cards, "ScreenshotText", SceneParts.Label ("CaptionText", caption.transform));
		edit.SetActive (false);

		// the bottom bar's button: shines and shakes while locked
		ScreenShotButton button = map.SceenshotButton;
		button.gameObject.AddComponent<Image> ();
		button.gameObject.AddComponent<Button> ().onClick.AddListener (button.ShowWindow);
		SceneParts.ShiningIcon (button);
		SceneParts.Set (button, "postCardController", cards);
	}

}
