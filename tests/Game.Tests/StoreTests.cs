using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The map's store: its button opens it; a coin pack bought while the billing service answers unpaid ends in the
// store's failure path and gives nothing, paid it adds the pack's coins.
public class StoreTests : EngineTest
{
	static void Say(string verb, string arg = "") { EngineHost.Command(verb, arg, TextWriter.Null); }

	// A returning player starts on the map (after the intro's Play button).
	static void StartOnTheMap()
	{
		for (int level = 1; level <= 5; level++) SqlQuery.saveLevel(level, 3, 500);
		Program.RegisterScenes();
		EngineHost.LoadScene(0);
		EngineHost.RunSeconds(2f);
		Say("click", "PlayButton");
		EngineHost.RunSeconds(3f);
		Assert.Equal("Map", EngineHost.ActiveScene.name);
	}

	[Fact]
	public void ACoinPackAddsItsCoinsOnlyWhenPaid()
	{
		StartOnTheMap();
		Say("click", "StoreButton");
		EngineHost.RunSeconds(1f);
		Assert.False(GameObject.Find("StoreWindow").GetComponent<WindowAnimation>().IsClosed);

		int coins = PlayerPrefs.GetInt("coins");
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Say("click", "CoinPack2");
			EngineHost.RunSeconds(1f);
		}
		finally { Console.SetOut(console); }
		Assert.Contains("OnPurchaseFailed: Product: 'coins_2'", log.ToString());
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));

		UnityPurchasing.PaidForTests = true;
		try
		{
			Say("click", "CoinPack2");
			EngineHost.RunSeconds(8f);   // the coin labels count up to the new total
		}
		finally { UnityPurchasing.PaidForTests = false; }
		int pack = GameObject.Find("CoinPack2").GetComponent<ProductData>().cant;
		Assert.Equal(coins + pack, PlayerPrefs.GetInt("coins"));
		Assert.Equal("" + (coins + pack), GameObject.FindWithTag("CoinsTxt").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
