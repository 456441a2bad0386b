/*
 * Runs Global.COSTMONEY in this process on a fresh temporary data folder, restoring the old folder
 * and deleting the new one afterwards.
 */
using System;
using System.IO;
using StandIn;
using Xunit;

public class GlobalTests
{
	[Fact]
	public void CostMoneyRefusesACostAboveTheCoinsAndSavesWhatIsPaid()
	{
		string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		string was = Settings.DataFolder;
		try
		{
			Settings.DataFolder = data;
			Global.JiaMisettings = new ES2Settings("profile");
			Global.Coins = 50;
			Global.COSTMONEY(80);
			Assert.Equal(50, Global.Coins);
			// A refused cost writes nothing, so no profile file exists yet.
			Assert.False(File.Exists(Path.Combine(data, "profile")));
			Global.COSTMONEY(50);
			Assert.Equal(0, Global.Coins);
			Assert.Equal(0, ES2.Load<int>("Global.Coins", Global.JiaMisettings));
		}
		finally { Settings.DataFolder = was; if (Directory.Exists(data)) Directory.Delete(data, true); }
	}
}
