using Xunit;

// The map's popup queue: StackSQL shows the available window of the lowest priority first.
public class WindowStackTests : EngineTest
{
	[Fact]
	public void TheNextWindowIsTheAvailableOneOfTheFirstPriority()
	{
		Assert.Empty(StackSQL.getWindowInfo());

		StackSQL.YesAvailable("Roulette");
		StackSQL.YesAvailable("LifeWindow");
		StackSQL.YesAvailable("Store");
		Assert.Equal("Store", StackSQL.getWindowInfo()[0]);

		StackSQL.NoAvailable("Store");
		Assert.Equal("LifeWindow", StackSQL.getWindowInfo()[0]);
		Assert.Equal("9", StackSQL.getValues("Roulette")[5]);
	}
}
