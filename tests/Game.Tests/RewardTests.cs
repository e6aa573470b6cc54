using UnityEngine;
using Xunit;

// The main map's daily rewards through the device: the roulette's free spin of the day, and the daily reward's gift.
public class RewardTests : EngineTest
{
	[Fact]
	public void TheRouletteGivesThePrizeItStopsOnAndOneFreeSpinADay()
	{
		StartOnTheMap(9);   // the roulette's button opens at level 9
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "RouletteButton");
		EngineHost.RunSeconds(2f);
		Say("click", "Stop");
		EngineHost.RunSeconds(5f);

		// a new player's first spins stop on the coins (GiftsManager.RouletteGift): the reward screen shows the ten
		// coins, which are in the player's coins
		Assert.Equal("10", GameObject.Find("PresentCoins").GetComponentInChildren<UnityEngine.UI.Text>().text);
		Assert.Equal(coins + 10, PlayerPrefs.GetInt("coins"));
		Assert.Null(GameObject.Find("RouletteWindow"));
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(3f);

		// the same day the window says to come back: no Stop button, no spin
		Say("click", "RouletteButton");
		EngineHost.RunSeconds(2f);
		Assert.NotNull(GameObject.Find("TryTomorrow"));
		Assert.Null(GameObject.Find("Stop"));
		Say("click", "Stop");
		EngineHost.RunSeconds(5f);
		Assert.Equal(coins + 10, PlayerPrefs.GetInt("coins"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheDailyRewardGivesTheDaysGift()
	{
		StartOnTheMap();
		// the queue opens the daily reward first; the first day of the first loyalty level holds five coins
		Assert.NotNull(GameObject.Find("DailyWindow"));
		Assert.Equal("5", GameObject.Find("DailyWindow").transform.Find("Day1/Gift1/Quantity").GetComponent<UnityEngine.UI.Text>().text);
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "DailyClaim");
		EngineHost.RunSeconds(2f);
		Assert.Equal(coins + 5, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("DailyLevelProgress"));
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(3f);
		Assert.Null(GameObject.Find("RewardScreen"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheLastDailyRewardOfTheTopLevelLetsTheQueueGoOn()
	{
		// the seventh day of the sixth loyalty level: its claim ends the levels, and the roulette of level 9 comes next
		PlayerPrefs.SetInt("DailyLevel", 6);
		PlayerPrefs.SetInt("DailyLevelProgress", 6);
		PlayerPrefs.SetInt("OldDay", System.DateTime.Today.DayOfYear - 1);
		StartOnTheMap(9);
		Assert.NotNull(GameObject.Find("DailyWindow"));
		Say("click", "DailyClaim");
		EngineHost.RunSeconds(2f);
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(5f);
		Assert.Equal(7, PlayerPrefs.GetInt("DailyLevel"));
		Assert.NotNull(GameObject.Find("RouletteWindow"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AfterTheWorldsGiftIsClaimedTheQueueOpensTheDailyReward()
	{
		StartOnTheMap(25);   // the first world done: its gift opens first, on the reward screen
		Assert.NotNull(GameObject.Find("RewardScreen"));
		Assert.Null(GameObject.Find("DailyWindow"));
		Say("click", "ClaimReward");
		EngineHost.RunSeconds(3f);
		Assert.NotNull(GameObject.Find("DailyWindow"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheSpecialEventsFirstGiftIsClaimedOnce()
	{
		StartOnTheMap();
		Say("click", "EventButton");   // the first visit clears the event's progress
		EngineHost.RunSeconds(3f);
		for (int level = 1; level <= 4; level++) SqlQuery.saveLevelSE(level, 3, 500);   // 12 stars of 15
		Say("click", "MapButton");
		EngineHost.RunSeconds(3f);
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "OpenGift1");
		EngineHost.RunSeconds(2f);
		Say("click", "Claim");
		EngineHost.RunSeconds(3f);
		Assert.Equal(coins + 25, PlayerPrefs.GetInt("coins"));
		Assert.Null(GameObject.Find("GiftBlocker"));
		Say("click", "MapButton");
		EngineHost.RunSeconds(3f);
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);
		Assert.Null(GameObject.Find("GiftBox1"));
		Assert.Null(GameObject.Find("GiftBlocker"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheStarJarPaysOutWhenItsStarsAreReached()
	{
		// 27 stars in the jar, 12 of the 15 won counted: the last level's 3 fill it, and the map says so
		PlayerPrefs.SetInt("uistarsaved", 27);
		PlayerPrefs.SetInt("LastStarsSaved", 12);
		StartOnTheMap();
		Assert.Equal(GameControll.instance.dataBase.getInGameText("tutorialStar2"), GameObject.Find("TutorialText").GetComponent<UnityEngine.UI.Text>().text);
		Say("click", "StarJarButton");
		EngineHost.RunSeconds(1f);
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "JarReward");   // the first jar: 15 minutes of unlimited lives and 5 coins
		EngineHost.RunSeconds(2f);
		Assert.Equal(coins + 5, PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Unlimited"));
		Assert.Equal(0, PlayerPrefs.GetInt("uistarsaved"));
		Assert.Null(GameObject.Find("JarReward"));
		Assert.Empty(EngineHost.Exceptions);
	}
}
