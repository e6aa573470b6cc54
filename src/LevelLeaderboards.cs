/*
 * Builds a friends leaderboard for the "levels" statistic from PlayFab and shows it as rows in a
 * vertical scroll content. Each time the component is enabled, it clears old rows and requests up
 * to m_entryCount friend entries. The callback creates one row per entry with a positive value,
 * labels the local player with a localized word, and attaches Facebook ids from the friends list.
 * It also counts entries reaching 70 and 150 for two achievement calls and keeps the invite
 * element as the last child. A small LocalScore pair class is also declared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;

public class LevelLeaderboards : MonoBehaviour {

	public Text scoretxt, lugartxt, nombretxt, niveltxt, amigostxt;
	public static LevelLeaderboards m_instance;
	[Header("Data(on running)")]
	public List<FriendInfo> m_friends;
	public List<PlayerLeaderboardEntry> m_levelLeaderboard;

	[Header("Scroll Rects")]
	public ScrollRect m_scrollRectV;

	[Header("ViewPorts")]
	public RectTransform m_viewPortV;

	[Header("Contents")]
	public RectTransform m_contentV_PF;

	[Space(1)]
	[Header("FRIENDS ATTRIBUTES")]
	[Space(1)]
	[Header("Leaderboard Vertical Elements")]
	public Transform m_entryLB_V;
	public Transform m_inviteV;
	/// <summary>
	/// Sent as MaxResultsCount, so it caps how many rows one request can create.
	/// </summary>
	public int m_entryCount = 25;
	public List<LeaderboardItemPF> m_entriesVList = new List<LeaderboardItemPF>();


	void OnEnable() {
		GetLevelLeaderboards();

	}

	void Awake()
	{
		m_instance = this;
	}

	void Start () {
		scoretxt.text = GameControll.instance.dataBase.getInGameText ("hScoreLabel");
		niveltxt.text = GameControll.instance.dataBase.getInGameText ("LeadLevel");
		nombretxt.text = GameControll.instance.dataBase.getGUI_Text ("nameMail");
		amigostxt.text = GameControll.instance.dataBase.getInGameText ("fr");
		lugartxt.text = GameControll.instance.dataBase.getInGameText ("place");
	}
		public void GetLevelLeaderboards()
	{
		clearList();
		// The callback reads this reference, taken when the request is sent, to match friends to
		// entries.
		m_friends = FriendsManager._instance.m_friends;
		GetFriendLeaderboardRequest request = new GetFriendLeaderboardRequest
		{
			StatisticName = "levels",
			StartPosition = 0,
			MaxResultsCount = m_entryCount,
			IncludeSteamFriends = false,
			IncludeFacebookFriends = true
		};
		PlayFabClientAPI.GetFriendLeaderboard(request, GetLevelLeaderboardsCallback, OnApiCallError);
	}

	private void GetLevelLeaderboardsCallback(GetLeaderboardResult result)
	{
		int over70 = 0;
		int over150 = 0;
		string pfid = PlayFabManager._instance.PlayFabId;

		m_levelLeaderboard = result.Leaderboard;
		foreach (var item in m_levelLeaderboard)
		{
			// Entries of zero or below get no row and add nothing to the achievement counts.
			if (item.StatValue > 0) {
					LeaderboardItemPF entry = Instantiate (m_entryLB_V).GetComponent<LeaderboardItemPF> ();
					entry.transform.SetParent (m_contentV_PF, false);

					// Position is zero-based, so the first place shows as "1".
					entry._rankString = (item.Position + 1).ToString ();
					entry._scoreString = item.StatValue.ToString ();
					// Both thresholds are inclusive and include the player's own entry; values 80,
					// 150 and 40 give over70 = 2 and over150 = 1.
					if (item.StatValue >= 70) {
						over70++;
					}
					if (item.StatValue >= 150) {
						over150++;
					}
					if (item.PlayFabId == pfid) {
						entry._usernameString = GameControll.instance.dataBase.getInGameText ("you");
						entry._facebookID = PlayFabManager._instance._aToken.UserId;

					} else {
						entry._usernameString = item.DisplayName;
						for (int i = 0; i < m_friends.Count; i++) {
							if (m_friends [i].FriendPlayFabId == item.PlayFabId) {
								entry._facebookID = m_friends [i].FacebookInfo.FacebookId;
								break;
							}
						}
					}
				m_entriesVList.Add (entry);
			}
				
		}
		GameControll.instance.dataBase.achivement2FriendsReach70(over70);
		GameControll.instance.dataBase.achivement3FriendsReach150(over150);
		// New rows are appended after the invite element, so it is moved back to the end.
		m_inviteV.transform.SetAsLastSibling ();
	}

	public void clearList()
	{
		for (int i = 0; i < m_entriesVList.Count; i++) {
			Destroy (m_entriesVList [i]);
		}
		m_entriesVList.Clear ();

		// Only children placed before the invite element are destroyed; the loop stops there.
		foreach (Transform child in m_contentV_PF) {
			if (child == m_inviteV) {
				break;
			}
			GameObject.Destroy(child.gameObject);
		}
	}

	private void OnApiCallError(PlayFabError err)
	{
		
		string httpString = string.Format("HTTP:{0}", err.HttpCode);
		string errString = string.Format("ERROR:{0} -- {1}", err.Error, err.ErrorMessage);
		string detailString = string.Empty;
		if (err.ErrorDetails != null)
		{
			foreach (var kvp in err.ErrorDetails)
			{
				detailString += string.Format("{0} \n", kvp.ToString());
			}
		}
		// Logs the HTTP code, error name and message, then each error detail on its own line.
		Debug.LogError(string.Format("{0}\n {1}\n {2}\n", httpString, errString, detailString));
	}
}

 /// <summary>
 /// Holds a number and score pair with settable properties.
 /// </summary>
 public class LocalScore{
	public LocalScore(){}
	public LocalScore(int number, int score)
	{
		this.number = number;
		this.score = score;
	}
	public int number{ get; set; }
	public int score{ get; set; }

}
