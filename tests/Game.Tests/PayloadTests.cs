/*
 * Two checks with no scene loaded. The first fills EncryptDecrypt's fields with bare Text objects
 * and round-trips a coin-gift payload through clickEncrypt and clickDecrypt. The second checks the
 * shape of CSVReader's grid.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PayloadTests : EngineTest
{
	static Text Field(string text)
	{
		Text t = new GameObject("field").AddComponent<Text>();
		t.text = text;
		return t;
	}

	// EncryptDecrypt's tool encrypts the coin-gift payload with Crypto and decrypts it straight back.
	[Fact]
	public void TheDeepLinkPayloadSurvivesEncryption()
	{
		var go = new GameObject("tool");
		EncryptDecrypt tool = go.AddComponent<EncryptDecrypt>();
		tool.id = Field("7"); tool.coins = Field("25");
		tool.InitYear = Field("18"); tool.InitDay = Field("10"); tool.InitMonth = Field("05");
		tool.EndYear = Field("18"); tool.EndDay = Field("09"); tool.EndMonth = Field("05");
		tool.textOutput = new GameObject("output").AddComponent<InputField>();

		tool.clickEncrypt();
		string link = tool.textOutput.text;
		Assert.DoesNotContain("mon7", link);

		tool.clickDecrypt();
		// The payload is "mon" plus the id, the coins, then the start and end dates as year, day,
		// month: 18, 10, 05 gives 181005.
		Assert.Equal("mon7|25|181005|180905", tool.textOutput.text);
	}

	[Fact]
	public void ATemplateGridIsIndexedByColumnThenLine()
	{
		// The grid is indexed [field, line]. "5" is the fourth field of the first line, an empty
		// field stays "", a short line leaves null, and quotes keep "a,b" as one field.
		string[,] grid = CSVReader.readCSV("2,3,,5\n11,12\n\"a,b\",c\n");
		Assert.Equal(4, grid.GetUpperBound(0));
		Assert.Equal(3, grid.GetUpperBound(1));
		Assert.Equal("5", grid[3, 0]);
		Assert.Equal("", grid[2, 0]);
		Assert.Equal("12", grid[1, 1]);
		Assert.Null(grid[2, 1]);
		Assert.Equal("a,b", grid[0, 2]);
	}
}
