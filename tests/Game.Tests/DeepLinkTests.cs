using System;
using UnityEngine;
using Xunit;

// A coin-gift link opened on the device reaches GameControll.onAppOpenAttribution (the attribution SDK's callback),
// which decrypts the payload that the link tool encrypts with Crypto; while its dates hold, the map's queue opens the
// gift's window ("DeepLink", ClaimCoins), which adds its coins once.
public class DeepLinkTests : EngineTest
{
	const string key = "YOUR_ENCRYPTION_KEY";

	static string Day(DateTime d) { return (d.Year - 2000).ToString("00") + d.Day.ToString("00") + d.Month.ToString("00"); }

	static string Link(string payload, string withKey)
	{
		return "https://links.example/x?pid=null&af_sub1=" + Crypto.Encrypt(payload, withKey) + "&af_dp=x";
	}

	// opens a link on the device, then goes to the event's map and back, so that the map starts again
	static void OpenAndBack(string link)
	{
		Say("link", link);
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);
		Say("click", "MapButton");
		EngineHost.RunSeconds(3f);
	}

	[Fact]
	public void AGiftLinkAddsItsCoinsFromTheMapsQueueAndAnExpiredOrMalformedOneNothing()
	{
		DateTime today = DateTime.Now;
		Say("link", Link("mon8|30|" + Day(today.AddDays(-9)) + "|" + Day(today.AddDays(-2)), key));   // the game opened with it
		StartOnTheMap();
		Assert.Equal("expired", PlayerPrefs.GetString("recompensaLink"));
		int coins = PlayerPrefs.GetInt("coins") + 5;   // the daily reward's, the queue's only window
		Say("click", "DailyClaim");
		EngineHost.RunSeconds(2f);
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(2f);
		Assert.Null(GameObject.Find("DeepLinkWindow"));
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));

		OpenAndBack(Link("mon9|40|" + Day(today) + "|" + Day(today), "another key"));
		Assert.Equal("none", PlayerPrefs.GetString("recompensaLink"));
		Assert.Null(GameObject.Find("DeepLinkWindow"));

		OpenAndBack(Link("mon7|25|" + Day(today.AddDays(-1)) + "|" + Day(today.AddDays(1)), key));
		Assert.NotNull(GameObject.Find("DeepLinkWindow"));
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("coins"));
		Say("click", "DeepLinkClose");
		OpenAndBack(Link("mon7|25|" + Day(today.AddDays(-1)) + "|" + Day(today.AddDays(1)), key));   // once only
		Assert.Null(GameObject.Find("DeepLinkWindow"));
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("coins"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
