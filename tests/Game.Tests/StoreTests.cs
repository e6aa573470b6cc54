using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The map's store: its button opens it; a coin pack bought while the billing service answers unpaid ends in the
// store's failure path and gives nothing, paid it adds the pack's coins.
public class StoreTests : EngineTest
{
	[Fact]
	public void ACoinPackAddsItsCoinsOnlyWhenPaid()
	{
		StartOnTheMap();
		Say("click", "StoreButton");
		EngineHost.RunSeconds(1f);
		Assert.False(GameObject.Find("StoreWindow").GetComponent<WindowAnimation>().IsClosed);

		int coins = PlayerPrefs.GetInt("coins");
		string log = Logged(() => { Say("click", "CoinPack2"); EngineHost.RunSeconds(1f); });
		Assert.Contains("OnPurchaseFailed: Product: 'coins_2'", log);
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
