using System.Collections;
using UnityEngine;
using Xunit;

// A level is what its template says: DataBase reads the header, the tower rows top-down and the stars file, and
// TowerControll places the pieces that the cells name.
public class TemplateTests : EngineTest
{
	[Fact]
	public void LevelSixTakesItsMovesGoalsColoursPiecesAndStarsFromItsTemplate()
	{
		for (int level = 1; level <= 5; level++) SqlQuery.saveLevel(level, 3, 500);
		Program.RegisterScenes();
		EngineHost.LoadScene(1);
		GameControll.instance.loadLevelAsync(6, "Defend");
		EngineHost.RunSeconds(5f);

		Assert.Equal("Conquer1", EngineHost.ActiveScene.name);
		DataBase data = GameControll.instance.dataBase;
		TowerControll tower = GameControll.instance.towerControll;
		Assert.Equal(30, (int)data.looseConditions["moves"]);
		Assert.Equal(12, (int)data.winConditions["color2"]);
		Assert.Equal(4, (int)data.winConditions["balls"]);
		Assert.Equal(4, tower.avalibleMaterials);
		foreach (int col in new[] { 5, 12, 19, 26 })
		{
			Block block = tower.blockGrid[10, col].GetComponent<Block>();
			Assert.Equal(WinCondition.conditionType.ball, block.winConditionInstance.GetComponent<WinCondition>().typeCondition);
		}
		Assert.Equal(new[] { 200, 600, 1200 }, new[] { data.starTemplateGrid[5, 0], data.starTemplateGrid[5, 1], data.starTemplateGrid[5, 2] });
		Assert.Empty(EngineHost.Exceptions);
	}
}
