using System.Collections;
using UnityEngine;
using Xunit;

// The runs from the start, through the program's own scene builders: a new player goes from the splash through the
// intro straight into level 1, where taps clear same-coloured groups; a returning player starts on the map.
public class LevelRunTests : EngineTest
{
	internal static GameObject FindGroup(TowerControll tower)
	{
		GameObject[,] grid = tower.blockGrid;
		for (int r = 0; r < grid.GetLength(0) - 1; r++)
			for (int c = 0; c < grid.GetLength(1); c++)
			{
				Block a = grid[r, c] == null ? null : grid[r, c].GetComponent<Block>();
				Block up = grid[r + 1, c] == null ? null : grid[r + 1, c].GetComponent<Block>();
				if (a != null && up != null && a.color == up.color && !a.staticBlock && !up.staticBlock) return grid[r, c];
			}
		return null;
	}

	[Fact]
	public void WinningLevelOneSavesItsStarsAndTheMapStartsLevelTwo()
	{
		Program.RegisterScenes();
		EngineHost.LoadScene(0);
		EngineHost.RunSeconds(13f);
		Assert.Equal("Conquer1", EngineHost.ActiveScene.name);
		Assert.Equal(1, GameControll.instance.level);

		// a tap on the two yellow blocks that the tutorial shows clears them, which counts toward the yellow goal
		Hashtable goals = GameControll.instance.dataBase.winConditions;
		EngineHost.Tap(GameControll.instance.towerControll.blockGrid[5, 0]);
		EngineHost.RunSeconds(3f);
		Assert.Equal(8, (int)goals["color1"]);
		Assert.Equal(10, (int)goals["color2"]);
		// every block of the group counts on the goal's label too, not only the first
		Assert.Contains(Object.FindObjectsOfType<Hint>(), h => h.m_amountText.text == "8");

		for (int i = 0; i < 60 && !GameControll.instance.stop; i++)
		{
			GameObject group = FindGroup(GameControll.instance.towerControll);
			if (group != null) EngineHost.Tap(group);
			EngineHost.RunSeconds(2f);
		}
		EngineHost.RunSeconds(30f);

		Assert.True(GameControll.instance.stop);
		Assert.Equal(1, SqlQuery.getMaxLevel());
		Assert.InRange(SqlQuery.getStars(1), 1, 3);

		// the end window's button leads to the map, where level 2 is open and its window's Play starts it
		EngineHost.Command("click", "ContinueButton", System.IO.TextWriter.Null);
		EngineHost.RunSeconds(3f);
		Assert.Equal("Map", EngineHost.ActiveScene.name);
		EngineHost.Command("tap", "*_Button2", System.IO.TextWriter.Null);
		EngineHost.RunSeconds(1f);
		EngineHost.Command("click", "Play", System.IO.TextWriter.Null);
		EngineHost.RunSeconds(5f);
		Assert.Equal("Conquer1", EngineHost.ActiveScene.name);
		Assert.Equal(2, GameControll.instance.level);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheLevelWindowShowsTheGoalsAndRunningOutOfMovesLosesALife()
	{
		StartOnTheMap();   // a player who comes back: the lives director keeps the time he left
		EngineHost.Quit();
		EngineHost.Reset();
		StartOnTheMap();
		Say("tap", "*_Button6");
		EngineHost.RunSeconds(1f);
		// the level window shows the level's goals (SetConditions)
		var goals = new System.Collections.Generic.List<string>();
		foreach (Hint hint in GameObject.Find("LevelWindow").GetComponentsInChildren<Hint>()) goals.Add(hint.m_amountText.text);
		Assert.Equal(new[] { "12", "4" }, goals);
		Say("click", "Play");
		EngineHost.RunSeconds(5f);
		Assert.Equal(6, GameControll.instance.level);

		Hashtable lose = GameControll.instance.dataBase.looseConditions;
		for (int i = 0; i < 80 && (int)lose["moves"] > 0; i++)
		{
			EngineHost.Tap(FindGroup(GameControll.instance.towerControll));
			EngineHost.RunSeconds(2f);
		}
		Assert.Equal(0, (int)lose["moves"]);
		EngineHost.RunSeconds(3f);
		Say("click", "NoThanksButton");
		EngineHost.RunSeconds(5f);

		Assert.Equal(GameControll.instance.dataBase.getInGameText("defeat"), GameControll.instance.cameraControll.gameHuds.titleText.text);
		Assert.Equal(5, SqlQuery.getMaxLevel());
		Assert.Equal(4, PlayerPrefs.GetInt("Lifes"));   // the lost level spent a life
		Say("click", "HomeButton");   // back on the map, the life stays spent (its second lives director never starts)
		EngineHost.RunSeconds(5f);
		Assert.Equal("Map", EngineHost.ActiveScene.name);
		Assert.Equal(4, PlayerPrefs.GetInt("Lifes"));
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void ALevelOfTheSpecialEventGoesBackToItsOwnMap()
	{
		StartOnTheMap();
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);
		Assert.Equal("MapSpecialEvent", EngineHost.ActiveScene.name);
		Say("tap", "*_Button1");
		EngineHost.RunSeconds(1f);
		Say("click", "Play");
		EngineHost.RunSeconds(5f);
		Assert.Equal("ConquerSpecialEvent", EngineHost.ActiveScene.name);

		Say("click", "PauseButton");
		EngineHost.RunSeconds(1f);
		Say("click", "HomeButton");
		EngineHost.RunSeconds(3f);
		Assert.Equal("MapSpecialEvent", EngineHost.ActiveScene.name);
		Assert.Empty(EngineHost.Exceptions);
	}
}
