using UnityEngine;
using Xunit;

// Every level that the maps offer has its template: a level past the first ones (and the last) opens with its goals
// and plays, a tutorial level's template holds the piece where its tutorial points, and the special event's map counts
// the stars won on its levels toward its gifts.
public class LevelDataTests : EngineTest
{
	[Theory]
	[InlineData(41)]
	[InlineData(1050)]
	public void ALevelPastTheFirstTemplatesOpensWithItsGoalsAndPlays(int level)
	{
		StartOnTheMap(level - 1);
		Say("tap", "*_Button" + ((level - 1) % 25 + 1));   // 25 buttons a world
		EngineHost.RunSeconds(1f);
		Assert.Equal("Level " + level, GameObject.Find("LevelWindow/Title").GetComponent<UnityEngine.UI.Text>().text);
		Assert.NotEmpty(GameObject.Find("LevelWindow").GetComponentsInChildren<Hint>());
		Say("click", "Play");
		EngineHost.RunSeconds(5f);

		Assert.Equal(level, GameControll.instance.level);
		int moves = (int)GameControll.instance.dataBase.looseConditions["moves"];
		Assert.InRange(moves, 30, 45);
		foreach (GameObject block in GameControll.instance.towerControll.blockGrid)
			if (block != null && block.activeSelf) { EngineHost.Tap(block); break; }
		EngineHost.RunSeconds(3f);
		Assert.Equal(moves - 1, (int)GameControll.instance.dataBase.looseConditions["moves"]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheTurtlesTutorialPointsAtTheTurtle()
	{
		StartOnTheMap(1025);
		Say("tap", "*_Button1");
		EngineHost.RunSeconds(1f);
		Say("click", "Play");
		EngineHost.RunSeconds(8f);

		Block turtle = GameControll.instance.towerControll.blockGrid[5, 0].GetComponent<Block>();
		Assert.Equal(WinCondition.conditionType.mole, turtle.winConditionInstance.GetComponent<WinCondition>().typeCondition);
		Assert.Equal(turtle.climbPointR.position, GameControll.instance.gameTutorial.hand3d.transform.position);
		Assert.Equal(2, (int)GameControll.instance.dataBase.winConditions["moles"]);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheEventsStarBarCountsItsStarsAndOpensTheGiftAtTen()
	{
		StartOnTheMap();
		Say("click", "EventButton");   // the first visit clears the event's progress once (ShowEvent)
		EngineHost.RunSeconds(3f);
		for (int level = 1; level <= 4; level++) SqlQuery.saveLevelSE(level, level < 4 ? 3 : 1, 500);
		Say("click", "MapButton");
		EngineHost.RunSeconds(3f);
		Say("click", "EventButton");
		EngineHost.RunSeconds(3f);

		Assert.Equal(10 / 15f, GameObject.Find("StarBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 3);
		Say("click", "OpenGift1");
		EngineHost.RunSeconds(1f);
		Assert.Equal("Prize unlocked!", GameObject.Find("PrizeTitle").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Empty(EngineHost.Exceptions);
	}
}
