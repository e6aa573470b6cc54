using UnityEngine;
using UnityEngine.UI;

// The main map's social parts (Facebook and PlayFab: see the stand-ins).
// - PlayFabManager holds the session and signs the player in: the intro's Connect and a player who signed in before
//   are signed in as the map loads; the connect buttons of the send-lives window, the inbox and the contest's login
//   window sign in on the map, which then loads again. Its window says that lives were sent.
// - FriendsManager keeps the friends over the scenes, one FriendItemPF a friend under its own object; the send-lives
//   window, the inbox and the leaderboards take them from there.
// - The friends' leaderboard beside the level window: PlayFabLeaderboards (on an object that stays active) fills the
//   panel LeaderboadsUIManager with one LeaderboardItemPF a player at the "levels" statistic and the invite entry
//   last; the panel opens with a level's window and closes with it.
// - The weekly contest behind the bottom bar's contest button (ContestController; logged out, the button opens its
//   login window): one ContestElement cell a player at the week's challenge and the player's own cell; the reminder
//   (ContestRemainder) tells the place won when a week has ended.
// - GameCenterManager signs in to the Social API and loads the achievements.
// On the text device: `click Connect` (in the send-lives window, the inbox or the contest's login window) signs in;
// `click ContestButton` opens the contest, `click ContestClose` closes it; `tap *_ButtonN` opens a level's window
// with the friends' leaderboard (`show LeaderboardPanel`).
static class MapSocial {

	internal static void Build (SwipeMap_v4 map, Transform bar) {
		PlayFabManager manager = SceneParts.Add<PlayFabManager> ("PlayFabManager");
		SceneParts.Set (manager, "m_sendLifesSuccesfulWindow", Closable ("LivesSentWindow"));

		FriendsManager friends = SceneParts.Add<FriendsManager> ("FriendsManager");
		GameObject friend = SceneParts.Prefab ("FriendItem");
		friend.AddComponent<FriendItemPF> ()._toggle = friend.AddComponent<Toggle> ();
		SceneParts.Set (friends, "m_friendItem", friend.transform);

		// the leaderboard beside the level window
		SceneParts.Set (map.lvlReqWin.GetComponent<WindowAnimation> (), "isLevelReqWindow", true);
		PlayFabLeaderboards board = SceneParts.Add<PlayFabLeaderboards> ("FriendsLeaderboard");
		LeaderboadsUIManager panel = SceneParts.Add<LeaderboadsUIManager> ("LeaderboardPanel", board.transform);
		Transform p = panel.transform;
		board.scoretxt = SceneParts.Label ("ScoreLabel", p);
		board.lugartxt = SceneParts.Label ("PlaceLabel", p);
		board.nombretxt = SceneParts.Label ("NameLabel", p);
		board.niveltxt = SceneParts.Label ("LevelLabel", p);
		board.amigostxt = SceneParts.Label ("FriendsLabel", p);
		board.m_contentV_PF = (RectTransform) SceneParts.Obj ("Entries", panel.transform).transform;
		board.m_inviteV = SceneParts.Obj ("Invite", board.m_contentV_PF).transform;
		board.m_entryLB_V = SceneParts.Prefab ("LeaderboardEntry").AddComponent<LeaderboardItemPF> ().transform;

		Contest (manager, bar);
		SceneParts.Add<GameCenterManager> ("GameCenterManager");
	}

	// The contest's window is the contest's own object, whose Start runs before the window hides itself.
	static void Contest (PlayFabManager manager, Transform bar) {
		GameObject go = SceneParts.Obj ("ContestWindow");
		ContestController contest = go.AddComponent<ContestController> ();
		WindowAnimation window = SceneParts.Window (go);
		GameObject cell = SceneParts.Prefab ("ContestCell");
		Cell (cell.AddComponent<ContestElement> ());
		SceneParts.Set (contest, "UserCell", cell);
		SceneParts.Set (contest, "ScrollContainer", SceneParts.Obj ("Players", go.transform));
		SceneParts.Set (contest, "TimeCurve", AnimationCurve.Linear (0, 0, 1, 1));
		SceneParts.Set (contest, "ChallengeSprites", SceneParts.Sprites (10));
		ContestElement own = Cell (SceneParts.Add<ContestElement> ("OwnCell", go.transform));
		own.isItLocalPlayer = true;
		SceneParts.Set (contest, "LocalPlayerCell", own);
		SceneParts.Button ("ContestClose", go.transform, window.HideWindow);

		WindowAnimation login = Closable ("ContestLoginWindow");
		SceneParts.Button ("Connect", login.transform, manager.Login);
		SceneParts.Set (contest, "LoginWindow", login.gameObject);
		SceneParts.Set (contest, "WaitWindow", Closable ("ContestWaitWindow").gameObject);
		SceneParts.Set (contest, "NoInternetWindow", Closable ("ContestNoInternetWindow").gameObject);

		WindowAnimation reminder = Closable ("ContestReminderWindow");
		ContestRemainder remainder = reminder.gameObject.AddComponent<ContestRemainder> ();
		SceneParts.Set (remainder, "ChallengesIcons", SceneParts.Sprites (10));
		SceneParts.Set (remainder, "ContestWindow", contest);
		SceneParts.Set (remainder, "ExitButton", reminder.transform.Find ("ContestReminderWindowClose").gameObject);
		SceneParts.Button ("ReminderContinue", reminder.transform, remainder.ContinueButon);
		SceneParts.Set (contest, "RemainderWindow", remainder);

		SceneParts.Button ("ContestButton", bar, contest.OpenContest);
	}

	static ContestElement Cell (ContestElement cell) {
		SceneParts.Set (cell, "DefaultProfilePictures", SceneParts.Sprites (7));
		SceneParts.Set (cell, "MedalSprites", SceneParts.Sprites (3));
		SceneParts.Set (cell, "GiftsSprites", SceneParts.Sprites (2));
		return cell;
	}

	static WindowAnimation Closable (string name) {
		WindowAnimation window = SceneParts.Window (name);
		SceneParts.Button (name + "Close", window.transform, window.HideWindow);
		return window;
	}
}
