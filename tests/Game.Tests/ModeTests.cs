using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The main map's endless mode and social windows: the endless button stays locked until the level of the stack's
// "Endless" row is done, then its window's Play starts level 10000 from an endless template; logged out of the
// social services, the lives window dims its send button and the send-lives window lists no friends.
public class ModeTests : EngineTest
{
	[Fact]
	public void TheEndlessButtonStartsTheEndlessLevelOnceItsLevelIsDone()
	{
		StartOnTheMap(5);
		Say("click", "EndlessButton");
		EngineHost.RunSeconds(1f);
		Assert.Null(GameObject.Find("EndlessWindow"));   // locked: the lock shows the level after the row's level
		Assert.Equal("LVL " + (int.Parse(StackSQL.getValues("Endless")[5]) + 1), GameObject.Find("EndlessButton").transform.Find("Lock/LockText").GetComponent<Text>().text);
		EngineHost.Reset();

		StartOnTheMap(int.Parse(StackSQL.getValues("Endless")[5]));
		Say("click", "EndlessButton");
		EngineHost.RunSeconds(1f);
		Assert.NotNull(GameObject.Find("EndlessWindow"));
		Say("click", "EndlessPlay");
		EngineHost.RunSeconds(5f);
		Assert.Equal("Conquer1", EngineHost.ActiveScene.name);
		Assert.Equal(10000, GameControll.instance.level);

		// the moves are those of one of the endless templates (the first line's eighth value), and no colour is a goal
		Hashtable win = GameControll.instance.dataBase.winConditions, lose = GameControll.instance.dataBase.looseConditions;
		var moves = new System.Collections.Generic.List<int>();
		foreach (string suffix in new[] { "", "a", "b", "c", "d", "e", "f" })
			moves.Add(int.Parse(((TextAsset)Resources.Load("TowerTemplates/td1 - 10000" + suffix, typeof(TextAsset))).text.Split('\n')[0].Split(',')[7]));
		Assert.Contains((int)lose["moves"], moves);
		for (int i = 1; i <= 7; i++) Assert.True((int)win["color" + i] <= 0);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void LoggedOutTheSocialWindowsListNoFriendsAndAskToConnect()
	{
		StartOnTheMap(5);
		PlayerPrefs.SetInt("Lifes", 2);   // the lives window opens while a life is missing
		Say("click", "MoreLives");
		EngineHost.RunSeconds(1f);
		Assert.False(GameObject.Find("LifeWindow").GetComponent<WindowAnimation>().IsClosed);
		Assert.Equal(0.5f, GameObject.Find("SendLivesText").GetComponent<Text>().color.a);   // the send button is dimmed

		Say("click", "SendLives");
		EngineHost.RunSeconds(1f);
		Assert.False(GameObject.Find("SendLivesWindow").GetComponent<WindowAnimation>().IsClosed);
		Assert.Equal(0, GameObject.Find("SendLivesWindow/Friends").transform.childCount);
		Assert.Equal(GameControll.instance.dataBase.getInGameText("conect2"), GameObject.Find("ConnectText").GetComponent<Text>().text);
		Say("click", "SendLivesConfirm");
		Say("click", "SendLivesWindowClose");
		EngineHost.RunSeconds(1f);
		Assert.Null(GameObject.Find("SendLivesWindow"));

		Say("click", "InboxButton");
		EngineHost.RunSeconds(1f);
		Assert.Equal(0, GameObject.Find("InboxWindow/Received").transform.childCount);
		Say("click", "InboxAccept");
		Assert.Equal(2, PlayerPrefs.GetInt("Lifes"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
