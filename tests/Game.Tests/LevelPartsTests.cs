using System;
using UnityEngine;
using Xunit;

// The parts of a level beyond tapping groups: the special blocks, a booster, the shop that too few coins open, the
// endless end window and the walking characters, each played through the program's own builders.
public class LevelPartsTests : EngineTest
{
	static TowerControll Play(int done, int button)
	{
		StartOnTheMap(done);
		if (button < done - 20) Say("drag", "MapView 0 -1000");
		Say("tap", "*_Button" + button);
		EngineHost.RunSeconds(1f);
		Say("click", "Play");
		EngineHost.RunSeconds(8f);
		return GameControll.instance.towerControll;
	}

	[Fact]
	public void EachSpecialBlockClearsWhatItsTypeSays()
	{
		TowerControll tower = Play(12, 12);
		// 1 its row, 2 its column, 3 the cells two steps round it, 4 the blocks of its colour
		Func<int, int, Block, Block, bool>[] reach = {
			(r, c, b, hit) => r == 3, (r, c, b, hit) => c == 5,
			(r, c, b, hit) => Math.Abs(r - 3) + Math.Abs(c - 5) <= 2, (r, c, b, hit) => b.originalColor == hit.originalColor };
		for (int type = 1; type <= 4; type++)
		{
			GameObject[,] before = (GameObject[,])tower.blockGrid.Clone();
			Block hit = before[3, 5].GetComponent<Block>();
			hit.setPowerUp(tower.blockPowerUps[type - 1], hit.color);
			EngineHost.Tap(hit.gameObject);
			EngineHost.RunSeconds(5f);
			int cleared = 0;
			for (int r = 0; r < before.GetLength(0) - 1; r++)
				for (int c = 0; c < before.GetLength(1); c++)
					if (before[r, c].transform.position.y < -50 && ++cleared > 0) Assert.True(reach[type - 1](r, c, before[r, c].GetComponent<Block>(), hit));
			Assert.True(cleared >= 10, "type " + type + " cleared " + cleared);
		}
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ABoosterBoughtInTheLevelIsUsedOnTheTower()
	{
		TowerControll tower = Play(13, 12);   // past level 12, whose first gift on the map holds a wand
		PlayerPrefs.SetInt("coins", 100);
		Say("click", "WandButton");
		Say("click", "BuyOneButton");
		Assert.Equal(1, GameControll.instance.blockPUCounter);
		Say("click", "WandButton");
		GameObject block = tower.blockGrid[4, 7];
		EngineHost.Tap(block);
		EngineHost.RunSeconds(4f);
		Assert.True(block.transform.position.y < -50);
		Assert.Equal(0, GameControll.instance.blockPUCounter);
		Assert.Equal(80, PlayerPrefs.GetInt("coins"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BuyingMovesWithTooFewCoinsOpensTheShop()
	{
		TowerControll tower = Play(12, 13);
		PlayerPrefs.SetInt("coins", 10);
		GameControll.instance.dataBase.looseConditions["moves"] = 1;
		EngineHost.Tap(LevelRunTests.FindGroup(tower));
		EngineHost.RunSeconds(5f);
		// the flash sale the first time in a day, then the shop
		Say("click", "BuyMovesButton");
		EngineHost.RunSeconds(1f);
		Assert.True(GameObject.Find("FlashSale") != null);
		Say("click", "FlashSaleClose");
		EngineHost.RunSeconds(2f);
		Say("click", "BuyMovesButton");
		EngineHost.RunSeconds(1f);
		Assert.True(GameObject.Find("ShopWindow") != null);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheEndlessEndWindowClaimsItsCoinsDoubled()
	{
		StartOnTheMap(1050);
		Say("click", "EndlessButton");
		Say("click", "EndlessPlay");
		EngineHost.RunSeconds(8f);
		// ten rewards collected: two coins, and two more with the video
		GameControll.instance.cameraControll.gameHuds.rewardCounter = 10;
		int coins = PlayerPrefs.GetInt("coins");
		Say("click", "PauseButton");
		Say("click", "HomeButton");
		EngineHost.RunSeconds(3f);
		int won = PlayerPrefs.GetInt("coins") - coins;
		Say("click", "DoubleButton");
		EngineHost.RunSeconds(3f);
		Say("click", "ClaimButton");
		EngineHost.RunSeconds(4f);
		Assert.Equal("Map", EngineHost.ActiveScene.name);
		Assert.Equal(2, won);
		Assert.Equal(coins + 4, PlayerPrefs.GetInt("coins"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void BlocksFallingOnACharacterHitIt()
	{
		TowerControll tower = Play(29, 5);
		NPC npc = tower.NpcChars[0].GetComponent<NPC>();
		// the first group in the character's column, above it: the blocks over that group fall through the character
		GameObject group = null;
		for (int r = tower.blockGrid.GetLength(0) - 3; r > npc.ren; r--)
		{
			Block a = tower.blockGrid[r, npc.col].GetComponent<Block>(), up = tower.blockGrid[r + 1, npc.col].GetComponent<Block>();
			if (a.color == up.color && !a.staticBlock) group = a.gameObject;
		}
		EngineHost.Tap(group);
		EngineHost.RunSeconds(3f);
		Assert.True(npc == null || npc.hitPoints <= 0);
		Assert.Empty(EngineHost.Exceptions);
	}
}
