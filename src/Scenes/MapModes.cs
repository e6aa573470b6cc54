using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The main map's endless mode and its social windows.
// - The endless button of the bottom bar (a ButtonController, locked by ShowButtonUI below the level of StackSQL's
//   "Endless" row, 1050: its lock shows "LVL 1051") opens the endless window (tag "Endless", which the stack manager
//   finds when that row wakes up) and fills its boosters, as the map's end signal does (SwipeMap_v4's
//   endlessWindowController and endlessPowerUpController). The window's Play (LoadEndlessMode.clickEndless) starts
//   level 10000 (GameControll.loadEndlessMode) with the endless template, in the level scene; with no life left it
//   opens the lives window instead, with its social check, and slides the menu tab.
// - The lives window's send button (BtnSocialActivation.checkConnection dims its label when PlayFab is logged out)
//   opens the send-lives window (SendLifesManager: the friends to send a life to, from FriendsManager when logged
//   in; logged out its list stays empty and its connect button says "Connect", logged in "Log out"). The inbox button
//   opens the inbox (InboxManager: the lives friends sent, from PlayFabManager when logged in, a row's Refuse takes one
//   back; its own Connect). The
//   social button opens the follow window (socialbuttonpanel). Signing in and out: PlayFabManager (MapSocial).
// On the text device: `click EndlessButton` opens the endless window, `click EndlessPlay` plays;
// `click MoreLives` then `click SendLives` opens the send-lives window, `click InboxButton` the inbox,
// `click SocialButton` the follow window; `click EndlessClose`, `click SendLivesWindowClose`,
// `click InboxWindowClose` and `click FollowWindowClose` close them.
static class MapModes {

	internal static void Build (SwipeMap_v4 map, ShowButtonUI ui, Transform bar, LifeShowGet lives, GameObject sound, LoadTextMap texts) {
		SendLives (lives, texts);
		Inbox (bar);
		Follow (bar);
		Endless (map, ui, bar, lives, sound);
	}

	static void Endless (SwipeMap_v4 map, ShowButtonUI ui, Transform bar, LifeShowGet lives, GameObject sound) {
		WindowAnimation window = SceneParts.Window ("EndlessWindow", null, "Endless");
		Transform w = window.transform;
		LoadEndlessMode mode = window.gameObject.AddComponent<LoadEndlessMode> ();
		EndlessTranslations translations = window.gameObject.AddComponent<EndlessTranslations> ();
		translations.PowerUpsText = SceneParts.Label ("EndlessBoostersText", w);
		Button play = SceneParts.Button ("EndlessPlay", w, mode.clickEndless);
		translations.buttonText = SceneParts.Label ("EndlessPlayText", play.transform);
		Button close = SceneParts.Button ("EndlessClose", w, mode.closeWindow);
		close.onClick.AddListener (window.HideWindow);
		PowerUpActivation boosters = MapBoosters.Boosters ("EndlessBoosters", w, null);
		MapBoosters.Endless (ui.givePowerUpController, boosters, window);

		// with no life left, Play opens the lives window and slides the menu tab closed
		mode.addBtn = lives.gameObject;
		mode.soundManager = sound;
		OpenTab tab = SceneParts.Add<OpenTab> ("MenuTab", bar);
		tab.tabMenu = SceneParts.Obj ("TabMenu", tab.transform);
		tab.tabMenu.AddComponent<ChangeOrder> ();
		tab.hideTab = SceneParts.Obj ("HideTab", tab.transform);
		tab.showTab = SceneParts.Obj ("ShowTab", tab.transform);
		tab.showTab.transform.localPosition = Vector3.up;
		mode.tabMenu = tab.tabMenu;
		mode.tabBtn = tab.gameObject;

		// the button: its label, its lock ("LVL N") and the shine and shake of a locked button
		ButtonController button = SceneParts.Add<ButtonController> ("EndlessButton", bar);
		button.gameObject.AddComponent<Image> ();
		Button click = button.gameObject.AddComponent<Button> ();
		click.onClick.AddListener (button.ShowWindow);
		click.onClick.AddListener (boosters.loadItems);
		Text label = SceneParts.Label ("EndlessText", button.transform);
		GameObject lockObject = SceneParts.Obj ("Lock", button.transform);
		Text lockText = SceneParts.Label ("LockText", lockObject.transform);
		SceneParts.Set (button, "lockObject", lockObject);
		SceneParts.Set (button, "buttonText", label);
		SceneParts.Set (button, "windowToManage", window);
		GameObject icon = SceneParts.ShiningIcon (button);
		// ShowButtonUI's Awake locks the button before the button's own Awake: the lock label is the one it takes
		button.lockText = lockText;
		ui.endless = button;
		ui.txtEndlessLVL = lockText;
		ui.btn_Endless_text = label;

		map.endlessWindowController = button;
		map.endlessPowerUpController = boosters;
	}

	// The lives window's send button (its label child 0, its icon child 1) and the send-lives window.
	static void SendLives (LifeShowGet lives, LoadTextMap texts) {
		WindowAnimation window = SceneParts.Window ("SendLivesWindow");
		Transform w = window.transform;
		SendLifesManager manager = window.gameObject.AddComponent<SendLifesManager> ();
		manager.m_parent = SceneParts.Obj ("Friends", w).transform;
		GameObject item = SceneParts.Prefab ("LifeFriendItem");
		LifeFriendItem friend = item.AddComponent<LifeFriendItem> ();
		friend._toggle = item.AddComponent<Toggle> ();   // the row's own toggle, which its Start takes again
		friend._toggle.onValueChanged.AddPersistentListener (friend.OnValueChanged);
		manager.m_lifeFriendItem = item.transform;
		manager.m_selectAllToggle = SceneParts.Add<Toggle> ("SelectAll", w);
		manager.m_selectAllToggle.onValueChanged.AddListener (on => manager.SelectAll ());
		manager.m_lifeFriendsList = new List<LifeFriendItem> ();
		SceneParts.Button ("SendLivesConfirm", w, manager.SendLifesSelectedFriends);
		texts.ConnectToFB = SceneParts.Label ("ConnectText", SceneParts.Button ("Connect", w, () => PlayFabManager._instance.OnConnectButton ()).transform);
		SceneParts.Button ("SendLivesWindowClose", w, window.HideWindow);

		BtnSocialActivation social = lives.gameObject.AddComponent<BtnSocialActivation> ();
		Button send = SceneParts.Button ("SendLives", lives.transform, window.ShowWindow);
		SceneParts.Label ("SendLivesText", send.transform);
		SceneParts.Add<Image> ("SendLivesIcon", send.transform);
		social.btnEnviar = send.gameObject;
		GameObject.Find ("MoreLives").GetComponent<Button> ().onClick.AddListener (social.checkConnection);
	}

	// The inbox: the lives friends have sent, one row a sender.
	static void Inbox (Transform bar) {
		WindowAnimation window = SceneParts.Window ("InboxWindow");
		Transform w = window.transform;
		InboxManager manager = window.gameObject.AddComponent<InboxManager> ();
		SceneParts.Set (manager, "m_parent", SceneParts.Obj ("Received", w).transform);
		GameObject item = SceneParts.Prefab ("LifeFriendReceivedItem");
		LifeFriendReceivedItem received = item.AddComponent<LifeFriendReceivedItem> ();
		received._toggle = item.AddComponent<Toggle> ();
		received._toggle.onValueChanged.AddPersistentListener (received.OnValueChanged);
		SceneParts.Add<Button> ("Refuse", item.transform).onClick.AddPersistentListener (received.RevokeLive);   // takes the life back
		SceneParts.Set (manager, "m_lifeReceivedItem", item.transform);
		manager.m_selectAllToggle = SceneParts.Add<Toggle> ("SelectAll", w);
		manager.m_selectAllToggle.onValueChanged.AddListener (on => manager.SelectAll ());
		SceneParts.Button ("InboxAccept", w, manager.AcceptSelectedLifes);
		SceneParts.Button ("Connect", w, () => PlayFabManager._instance.Login ());
		SceneParts.Button ("InboxWindowClose", w, window.HideWindow);
		SceneParts.Button ("InboxButton", bar, window.ShowWindow);
	}

	// The social button and the follow window: each network's button opens its page, and the first one gives 25 coins
	// (the gift, hidden once given).
	static void Follow (Transform bar) {
		WindowAnimation window = SceneParts.Window ("FollowWindow");
		socialbuttonpanel panel = SceneParts.Add<socialbuttonpanel> ("SocialButton", bar);
		panel.gameObject.AddComponent<Image> ();
		panel.gameObject.AddComponent<Button> ().onClick.AddListener (panel.openclick);
		panel.follow = window;
		panel.followtxt = SceneParts.Label ("FollowText", window.transform);
		SocialNetwork pages = window.gameObject.AddComponent<SocialNetwork> ();
		pages.coins = GameObject.FindWithTag ("CoinsTxt").GetComponent<Text> ();
		pages.gift = SceneParts.Add<Image> ("FollowGift", window.transform).gameObject;
		SceneParts.Button ("FollowFacebook", window.transform, pages.Facebook);
		SceneParts.Button ("FollowTwitter", window.transform, pages.Twitter);
		SceneParts.Button ("FollowInstagram", window.transform, pages.Instagram);
		SceneParts.Button ("FollowWindowClose", window.transform, panel.closeclick);
	}

	// The last world (a prefab that the map loads near its last levels) with the sign at the end, which shows the bonus
	// levels' sign and the endless one in turn, five seconds each. A tap on it (SwipeMap_v4.ClickDown) opens the endless
	// window while the bonus levels' sign shows (isDlcActive), the bonus map (or the store) while the endless one does.
	internal static Object WorldEnd () {
		GameObject world = SceneParts.Prefab ("WorldEnd");
		LastWorldSignal sign = SceneParts.Add<LastWorldSignal> ("LastWorldSign", world.transform);
		sign.gameObject.AddComponent<Collider> ();
		SceneParts.Set (sign, "EndlessSign", SceneParts.Add<Image> ("EndlessSign", sign.transform).gameObject);
		SceneParts.Set (sign, "DlcSign", SceneParts.Add<Image> ("BonusLevelsSign", sign.transform).gameObject);
		return world;
	}

}
