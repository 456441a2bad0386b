using System;
using System.Linq;
using Xunit;

/// <summary>Chapter 3 (3-1 ... 3-6, 3-8) and the ending, each reached from its enemy on the map (a profile at chapter 3,
/// Avery saved a few steps from that enemy). 3-1 and 3-2 are won by play here, 3-3 and 3-4 in Chapter3PlayTests, 3-5, 3-6
/// and 3-8 in Level35PlayTests, Level36PlayTests and Level38PlayTests.</summary>
public class Chapter3Tests
{
	internal static Play Near(float x, float z, int unlock)
	{
		Play play = new Play();
		play.Run("wait 1");
		play.Edit("Global.LevelUnlock", unlock);
		play.Edit("Global.heroVec3", new { x = x - 5, y = 3.25, z });
		play.Edit("Global.CamVec3", new { x = x + 0.52, y = 65, z = z - 54.91 });
		return play;
	}
	internal static string Route(float x, float z) { return FormattableString.Invariant($"tap {x} {z};wait 2.97;click fight;wait 8"); }


	/// <summary>Each order to a hero is given twice: a hero standing on a farm shares the press with the farm, and the
	/// picker takes them in turn (an order to a farm does nothing).</summary>
	internal static string Twice(params string[] orders) { return string.Concat(orders.Select(o => "swipe " + o + ";swipe " + o + ";")); }

	/// <summary>A profile at chapter 3 (Avery a few steps from the level's enemy at x z) whose Swordsmen are set to level 15
	/// (ShenBin reaches that only with heroes of level 30; with level 1 or 10 Swordsmen the enemy's wave of EN5, EN6 and
	/// hammer throwers breaks through to the level-1 heroes); the level is played from the map: `orders`, then the Temple trains ten Swordsmen `trains` times, 30 s apart.
	/// Victor shows, no monster is left, its money is saved (no unlock) and closeBtn leads on to the map.</summary>
	static void Win(string level, float x, float z, string orders, string temple, int trains)
	{
		using (Play play = Near(x, z, 4))
		{
			play.Edit("Global.HeroInfo", "15,100,0", "Swordsman");
			string seen = play.Run(Play.ToTheMap + Route(x, z) + ";wait 1;" + orders
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(temple) + "wait 30;", trains)) + "show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 4);
			Assert.Equal("== " + level + " ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}

	[Fact]
	public void Level31IsWonByTakingTheBaseAndHoldingItWithSwordsmen()
	{
		Win("3-1", 116, -5.5f, Twice("Avery 34.7 62.47", "Aaron 26.1 75.05", "Jessie 30 70") + "wait 12;" + Twice("Avery 30.08 58.18", "Aaron 25.8 62.5")
			+ "wait 9;" + Twice("Avery 34.32 53.69", "Aaron 21.63 67") + "wait 9;" + Twice("Avery 25.65 53.73", "Aaron 21.41 58.08")
			+ "wait 9;" + Twice("Avery 20 84", "Aaron 16 80", "Jessie 18 86") + "swipe 26.1 75.05 42 64;", "26.1 75.05", 11);
	}

	[Fact]
	public void Level32IsWonByTakingTheBaseAndHoldingItWithSwordsmen()
	{
		Win("3-2", 128, -11.5f, Twice("Avery 13.3 -9.34", "Aaron -6.09 1.36", "Jessie -0.15 -4.75") + "wait 12;" + Twice("Jessie 4.26 -9.13", "Aaron 8.92 -4.99")
			+ "wait 9;" + Twice("Jessie -0.29 -13.38", "Aaron 8.58 -13.56") + "wait 9;" + Twice("Avery -14 -6", "Aaron -16 -2", "Jessie -15 -9")
			+ "swipe -6.09 1.36 20 0;", "-6.09 1.36", 9);
	}

	[Fact]
	public void AfterThe38BossTheMapsFightOpensTheEndingWhichRatesAndGoesBack()
	{
		using (Play play = Near(188, -5.5f, 5))
		{
			string seen = play.Run(Play.ToTheMap + Route(188, -5.5f) + ";show;click rate;click back;wait 6");
			string[] ending = Play.LastShow(seen);
			Assert.Equal("== continu ==", ending[0]);
			Assert.Equal(7, ending.Count(l => l.StartsWith("Lantern @")));
			Assert.DoesNotContain(ending, l => l.StartsWith("Avery @") || l.StartsWith("EN7 @"));
			Assert.Contains("open url: itms-apps://", seen);
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		}
	}
}
