using System;
using UnityEngine;
using Xunit;

// A coin-gift link opened on the device reaches GameControll.onAppOpenAttribution (the attribution SDK's callback),
// which decrypts the payload that the link tool encrypts with Crypto and keeps the gift for the map's DeepLink window
// while its dates hold.
public class DeepLinkTests : EngineTest
{
	const string key = "YOUR_ENCRYPTION_KEY";

	static string Day(DateTime d) { return (d.Year - 2000).ToString("00") + d.Day.ToString("00") + d.Month.ToString("00"); }

	static string Link(string payload, string withKey)
	{
		return "https://links.example/x?pid=null&af_sub1=" + Crypto.Encrypt(payload, withKey) + "&af_dp=x";
	}

	[Fact]
	public void AGiftLinkIsKeptWhileItsDatesHoldAndRefusedOtherwise()
	{
		Program.RegisterScenes();
		EngineHost.LoadScene(1);
		DateTime today = DateTime.Now;

		Say("link", Link("mon7|25|" + Day(today.AddDays(-1)) + "|" + Day(today.AddDays(1)), key));
		Assert.Equal("mon7", PlayerPrefs.GetString("recompensaLink"));
		Assert.Equal(25, PlayerPrefs.GetInt("recompensaLinkCoins"));

		Say("link", Link("mon8|30|" + Day(today.AddDays(-9)) + "|" + Day(today.AddDays(-2)), key));
		Assert.Equal("expired", PlayerPrefs.GetString("recompensaLink"));

		Say("link", Link("mon9|40|" + Day(today) + "|" + Day(today), "another key"));
		Assert.Equal("none", PlayerPrefs.GetString("recompensaLink"));
	}
}
