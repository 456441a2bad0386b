using System;
using System.Linq;
using Xunit;

/// <summary>Level 3-1 won by play from its enemy on the map: the heroes take the base's farms and the Temple, then keep
/// back while the Temple's Swordsmen hold its rally point until the enemy's waves (and with them every monster) are down.</summary>
public class Level31PlayTests
{
	/// <summary>Each order to a hero is given twice: a hero standing on a farm shares the press with the farm, and the
	/// picker takes them in turn (an order to a farm does nothing).</summary>
	static string Twice(params string[] orders) { return string.Concat(orders.Select(o => "swipe " + o + ";swipe " + o + ";")); }

	[Fact]
	public void TakingTheBaseAndHoldingItWithSwordsmenWinsTheLevel()
	{
		string train = BattleTests.TrainAt("26.1 75.05");
		using (Play play = Play.Unlocked(4))
		{
			// A profile at chapter 3 (Avery a few steps from 3-1's enemy) whose Swordsmen were upgraded to level 15 on the
			// map (with level 1 or 10 the enemy's wave of EN5, EN6 and hammer throwers breaks through to the heroes).
			play.Edit("Global.heroVec3", new { x = 111, y = 3.25, z = -5.5 });
			play.Edit("Global.CamVec3", new { x = 116.52, y = 65, z = -5.5 - 54.91 });
			play.Edit("Global.HeroInfo", "15,100,0", "Swordsman");
			string seen = play.Run(Play.ToTheMap + "tap 116 -5.5;wait 3;click fight;wait 8;wait 1;"
				+ Twice("Avery 34.7 62.47", "Aaron 26.1 75.05", "Jessie 30 70") + "wait 12;" + Twice("Avery 30.08 58.18", "Aaron 25.8 62.5")
				+ "wait 9;" + Twice("Avery 34.32 53.69", "Aaron 21.63 67") + "wait 9;" + Twice("Avery 25.65 53.73", "Aaron 21.41 58.08")
				+ "wait 9;" + Twice("Avery 20 84", "Aaron 16 80", "Jessie 18 86") + "swipe 26.1 75.05 42 64;"
				+ string.Concat(Enumerable.Repeat(train + "wait 30;", 11)) + "show;click closeBtn;wait 4");
			string[] show = Play.LastShow(seen);
			Assert.Equal("== 3-1 ==", show[0]);
			Assert.Contains(show, l => l.StartsWith("Victor(Clone)"));
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
			int money = int.Parse(show.First(l => l.Contains("Money @")).Split('\'')[1]);
			Assert.True(money > 0);
			Assert.Equal(money, play.Saved("Global.Coins").GetInt32());
			Assert.Equal(4, play.Saved("Global.LevelUnlock").GetInt32());
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		}
	}
}
