/*
 * Each test starts on the map with levels 1 to 5 done and sets up PlayerPrefs counts or coins. It
 * then drives the windows with Say commands, using EngineHost.RunSeconds to let windows open and
 * scenes load. Finally it checks PlayerPrefs, shown labels or the GameControll.instance state of
 * the level that started. Every test ends by requiring that EngineHost.Exceptions stayed empty.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The map's windows through the device: the boosters chosen in a level's window and the mini store that sells them,
// a timed booster's countdown, the store's rewarded video and the premium roulette.
public class BoosterTests : EngineTest
{
	/// <summary>
	/// A name with no matching object makes this throw instead of returning a value.
	/// </summary>
	static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	[Fact]
	public void ABoosterChosenBeforeALevelIsSpentAndTheLevelStartsWithIt()
	{
		StartOnTheMap();
		// Two bombs: choosing the moves booster takes one, so the label shows 1 and, once the
		// level starts, PlayerPrefs holds 1.
		PlayerPrefs.SetInt("NumberBombsPowers", 2);
		// Button 6 is the first level not yet done.
		Say("tap", "*_Button6");
		EngineHost.RunSeconds(1f);
		Say("click", "MovesBooster");
		Assert.Equal("1", Shown("MovesCount"));
		Say("click", "Play");
		EngineHost.RunSeconds(5f);
		Assert.Equal(6, GameControll.instance.level);
		Assert.Equal(1, PlayerPrefs.GetInt("NumberBombsPowers"));
		// The chosen moves booster adds five moves to the HUD's base moves.
		Assert.Equal(GameControll.instance.cameraControll.gameHuds.baseMoves + 5, (int)GameControll.instance.dataBase.looseConditions["moves"]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheShieldBoosterPutsItsFireworkOnALevelWhoseTemplateHasNone()
	{
		StartOnTheMap();
		PlayerPrefs.SetInt("NumberBoxesPowers", 1);
		Say("tap", "*_Button6");
		EngineHost.RunSeconds(1f);
		Say("click", "ShieldBooster");
		Say("click", "Play");
		EngineHost.RunSeconds(5f);
		Assert.Equal(6, GameControll.instance.level);
		Assert.Equal(0, PlayerPrefs.GetInt("NumberBoxesPowers"));
		// Cast turns the two-dimensional grid into a sequence LINQ can search; empty cells are
		// skipped before GetComponent.
		Assert.Contains(GameControll.instance.towerControll.blockGrid.Cast<GameObject>(), b => b != null && b.GetComponent<Block>().powerUpInstance != null);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheMiniStoreSellsABoosterForCoinsAndSendsToTheStoreWithTooFew()
	{
		StartOnTheMap();
		// 50 coins: one arrow at 18 leaves 32, and three at 59 are more than 32, so the coins and
		// the arrow count stay at 32 and 1.
		PlayerPrefs.SetInt("coins", 50);
		Say("tap", "*_Button6");
		EngineHost.RunSeconds(1f);
		Say("click", "BuyArrows");
		EngineHost.RunSeconds(1f);
		Say("click", "MiniStoreBuy1");   // 18 coins
		EngineHost.RunSeconds(1f);
		Assert.Equal(32, PlayerPrefs.GetInt("coins"));
		Assert.Equal("1", Shown("ArrowsCount"));
		Say("click", "BuyArrows");
		EngineHost.RunSeconds(1f);
		Say("click", "MiniStoreBuy3");   // 59 coins: too few, the store opens instead
		EngineHost.RunSeconds(2f);
		Assert.Equal(32, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("NumberArrowPowers"));
		Assert.False(GameObject.Find("StoreWindow").GetComponent<WindowAnimation>().IsClosed);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheSpecialEventsMiniStoreOpensTheFlashOfferWithTooFewCoins()
	{
		StartOnTheMap();
		// 22 coins cover one arrow but not three; on the event's map the shortfall keeps the scene
		// and opens the special offer instead of the store.
		PlayerPrefs.SetInt("coins", 22);
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);
		Say("tap", "*_Button1");
		EngineHost.RunSeconds(1f);
		Say("click", "BuyArrows");
		EngineHost.RunSeconds(1f);
		Say("click", "MiniStoreBuy3");
		EngineHost.RunSeconds(2f);
		Assert.Equal("MapSpecialEvent", EngineHost.ActiveScene.name);
		Assert.Equal(22, PlayerPrefs.GetInt("coins"));
		Assert.False(GameObject.Find("SpecialOffer").GetComponent<WindowAnimation>().IsClosed);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ATimedBoostersLevelWindowShowsItsCountdownAndPlays()
	{
		StartOnTheMap();
		ItemsByTime.registerTimeForItem("NumberBombsPowers", 3600);   // a prize of a minute ago
		// Registering 3600 seconds and moving the start back a minute leaves about 59 minutes, so
		// the label reads 59:xx, or 58:xx if a few seconds pass during the run.
		PlayerPrefsX.SetLong("NumberBombsPowersByTimeStart", System.DateTime.Now.AddMinutes(-1).Ticks);
		Say("tap", "*_Button6");
		EngineHost.RunSeconds(2f);
		Assert.Matches("^5[89]:[0-5][0-9]$", Shown("MovesTimeLeft"));
		Say("click", "Play");
		EngineHost.RunSeconds(5f);
		Assert.Equal(6, GameControll.instance.level);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheStoresVideoGivesThreeCoins()
	{
		StartOnTheMap();
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "StoreButton");
		EngineHost.RunSeconds(1f);
		Say("click", "FreeCoinsVideo");
		// No RunSeconds comes before this check, so the three coins must be added during the click
		// itself.
		Assert.Equal(coins + 3, PlayerPrefs.GetInt("coins"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ThePremiumRouletteCostsItsCoins()
	{
		StartOnTheMap(9);
		PlayerPrefs.SetInt("coins", 500);
		Say("click", "StoreButton");   // the store's pack, the roulette not opened in this session
		EngineHost.RunSeconds(1f);
		Say("click", "RoulettePack");
		EngineHost.RunSeconds(1f);
		// The price is read from the label, so the check follows whatever price the window shows.
		int price = int.Parse(Shown("PremiumPrice"));
		Say("click", "BuyPremium");
		EngineHost.RunSeconds(1f);
		Assert.Equal(500 - price, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("RuletaES"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
