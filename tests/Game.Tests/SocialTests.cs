using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Two people on this machine, each with his data folder, sign in on the map: each lists the other as a friend, a life
// sent by one is accepted by the other, the week's contest ranks both, and the level window's leaderboard lists the
// friend.
public class SocialTests : EngineTest
{
	string Ann { get { return dataPath; } }
	string Bob { get { return Path.Combine(dataPath, "bob"); } }

	// A person starts the program on his data folder (signed out, as a new process starts) and goes to the map: the
	// first time he signs in with the inbox's Connect (the map loads again), later starts sign in by themselves.
	static void Start(string folder, string name)
	{
		EngineHost.Reset();
		Facebook.Unity.FB.LogOut();
		PlayFab.PlayFabClientAPI.ForgetAllCredentials();
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", folder);
		Environment.SetEnvironmentVariable("GAME_PLAYER_NAME", name);
		StartOnTheMap();
		if (PlayerPrefs.GetString("PlayFabID") != "") return;
		Say("click", "InboxButton");
		EngineHost.RunSeconds(1f);
		Say("click", "Connect");
		EngineHost.RunSeconds(2f);
	}

	static string[] Texts(string under, string name)
	{
		return GameObject.Find(under).GetComponentsInChildren<Text>().Where(t => t.name == name).Select(t => t.text).ToArray();
	}

	[Fact]
	public void TwoPlayersSignInAndEachListsTheOther()
	{
		Start(Ann, "Ann");
		Start(Bob, "Bob");
		PlayerPrefs.SetInt("Lifes", 2);   // the lives window opens while a life is missing
		Say("click", "MoreLives");
		Say("click", "SendLives");
		EngineHost.RunSeconds(1f);
		Assert.Equal(new[] { "Ann" }, Texts("SendLivesWindow/Friends", "_usernameText"));
		Assert.Equal(GameControll.instance.dataBase.getInGameText("noConect3"), GameObject.Find("ConnectText").GetComponent<Text>().text);
		Start(Ann, "Ann");
		Assert.Equal(new[] { "Bob" }, Texts("FriendsManager", "_usernameText"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void OneSendsALifeAndTheOtherAcceptsIt()
	{
		Start(Ann, "Ann");
		Start(Bob, "Bob");
		PlayerPrefs.SetInt("Lifes", 2);
		Say("click", "MoreLives");
		Say("click", "SendLives");
		EngineHost.RunSeconds(1f);
		Say("click", "LifeFriendItem(Clone)");
		Say("click", "SendLivesConfirm");
		EngineHost.RunSeconds(1f);
		Assert.NotNull(GameObject.Find("LivesSentWindow"));

		Start(Ann, "Ann");
		PlayerPrefs.SetInt("Lifes", 2);
		Say("click", "InboxButton");
		EngineHost.RunSeconds(1f);
		Assert.Equal(new[] { "Bob" }, Texts("InboxWindow/Received", "_MsgLabel"));
		Say("click", "LifeFriendReceivedItem(Clone)");
		Say("click", "InboxAccept");
		Assert.Equal(3, PlayerPrefs.GetInt("Lifes"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheContestRanksBoth()
	{
		Start(Ann, "Ann");
		Start(Bob, "Bob");
		Say("click", "ContestButton");
		EngineHost.RunSeconds(2f);
		Assert.Equal(new[] { "Ann", "Bob" }, Texts("ContestWindow/Players", "Username").OrderBy(n => n));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheLevelWindowsLeaderboardListsTheFriend()
	{
		Start(Ann, "Ann");
		Start(Bob, "Bob");
		Say("tap", "*_Button3");
		EngineHost.RunSeconds(1f);
		Assert.Contains("Ann", Texts("LeaderboardPanel", "_usernameText"));
		Say("click", "LevelWindow/Close");
		EngineHost.RunSeconds(1f);
		Assert.Null(GameObject.Find("LeaderboardPanel"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
