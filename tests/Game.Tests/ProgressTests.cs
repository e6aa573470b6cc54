/*
 * Only SqlQuery is called, with no scene loaded. Each test's fresh data folder gives a new
 * database, so the maximum level starts at 0.
 */
using System.IO;
using UnityEngine;
using Xunit;

// SqlQuery keeps the player's progress in the database that it copies from StreamingAssets at first use.
public class ProgressTests : EngineTest
{
	[Fact]
	public void ALevelKeepsItsBestResultAndMaxLevelFollowsTheLevelsCompleted()
	{
		Assert.Equal(0, SqlQuery.getMaxLevel());
		Assert.True(File.Exists(Path.Combine(dataPath, "progress.sqlite")));

		SqlQuery.saveLevel(1, 3, 900);
		// A later save with fewer stars but a higher score keeps 3 stars and takes 1200, so stars
		// and score keep their own best.
		SqlQuery.saveLevel(1, 1, 1200);
		SqlQuery.saveLevel(2, 2, 500);

		Assert.Equal(3, SqlQuery.getStars(1));
		Assert.Equal(1200, SqlQuery.getScore(1));
		Assert.Equal(2, SqlQuery.getMaxLevel());
		// The total is 3 from level 1 plus 2 from level 2.
		Assert.Equal(5, SqlQuery.getAllStars());
		Assert.Equal(2, SqlQuery.getStarsWorld(2, 2));
		Assert.Equal(3, SqlQuery.getAvailableLevels().Count);
	}

	[Fact]
	public void EachMapKeepsItsOwnProgress()
	{
		SqlQuery.saveLevel(4, 2, 100);
		SqlQuery.saveLevelSE(2, 3, 300);
		SqlQuery.saveLevelDLC(1, 1, 50);

		Assert.Equal(4, SqlQuery.getMaxLevel());
		Assert.Equal(2, SqlQuery.getMaxLevelSE());
		Assert.Equal(1, SqlQuery.getMaxLevelDLC());
		Assert.Equal(0, SqlQuery.getStarsSE(4));
		Assert.Equal(3, SqlQuery.getAllStarsSE());

		// Clearing the special event's progress leaves the main map's and the DLC's progress as
		// they were.
		SqlQuery.clearDBSE();
		Assert.Equal(0, SqlQuery.getMaxLevelSE());
		Assert.Equal(4, SqlQuery.getMaxLevel());
		Assert.Equal(1, SqlQuery.getStarsDLC(1));
	}
}
