using System.Linq;
using Xunit;

/// <summary>Chapter 3 levels won by play from the map: heroes in top gear (level 1: monsters follow the heroes' levels,
/// not their gear), a profile whose Swordsman level is 15; the heroes take the base's Temple and farms, then hold by
/// the Temple while it trains ten Swordsmen every round (the rally point beside it), until no monster is left.</summary>
public class Chapter3PlayTests
{
	internal static Play Geared(float x, float z)
	{
		Play play = Chapter3Tests.Near(x, z, 4);
		play.Edit("Global.HeroInfo", "15,100,0", "Swordsman");
		Chapter1Tests.TopGear(play, (61, "Ne_The_Cat_s_Eye"), (49, "Ne_Crescent_Moon"));
		return play;
	}

	[Fact]
	public void Level33IsWonByGearedHeroesHoldingTheTempleWhileItsSwordsmenBreakTheWaves()
	{
		const string temple = "60.36 19.56";
		using (Play play = Geared(140, -5.5f))
		{
			// Avery takes the Temple, Aaron and Jessie four farms; the rally point is set beside the Temple, the heroes
			// stay by it (their orders given again each round) while it trains ten Swordsmen every 30 s.
			string home = Chapter3Tests.Twice("Avery 66 21", "Aaron 65 21", "Jessie Avery");
			string seen = play.Run(Play.ToTheMap + Chapter3Tests.Route(140, -5.5f) + ";wait 1;"
				+ Chapter3Tests.Twice("Avery " + temple, "Aaron 65.37 24.63", "Jessie 74.35 24.41") + "wait 12;"
				+ Chapter3Tests.Twice("Aaron 70.02 28.9", "Jessie 79.05 28.83") + "wait 9;"
				+ Chapter3Tests.Twice("Aaron 65.72 33.47", "Jessie 74.63 33.25") + "wait 9;" + home + "swipe " + temple + " 66 21;"
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(temple) + "wait 30;" + home, 8)) + "show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 4);
			Assert.Equal("== 3-3 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}

	[Fact]
	public void Level34IsWonByHoldingBothTemplesAndSendingTheSwordsmenOnTheLastFoes()
	{
		const string west = "63.98 31.44", south = "150.52 -13.28";
		using (Play play = Geared(152, -11.5f))
		{
			// Avery starts by the south Temple and takes it and two farms; Aaron takes the west Temple, he and Jessie its
			// farms. Both Temples rally by themselves and train ten Swordsmen every round; from the sixth round on every
			// Swordsman goes to the foes left by the south Temple.
			string home = Chapter3Tests.Twice("Avery 152 -17", "Aaron 68 31", "Jessie Aaron");
			string seen = play.Run(Play.ToTheMap + Chapter3Tests.Route(152, -11.5f) + ";wait 1;"
				+ Chapter3Tests.Twice("Avery " + south, "Aaron " + west, "Jessie 70.39 23.09") + "wait 12;"
				+ Chapter3Tests.Twice("Avery 155.11 -25.3", "Aaron 74.73 18.5", "Jessie 79.4 22.95") + "wait 9;"
				+ Chapter3Tests.Twice("Avery 159.78 -20.8", "Aaron 70.16 14.07", "Jessie 83.76 18.5") + "wait 9;" + home
				+ "swipe " + west + " 69 31;swipe " + south + " 152 -17;"
				+ string.Concat(Enumerable.Range(0, 7).Select(i => BattleTests.TrainAt(west) + BattleTests.TrainAt(south) + "wait 30;" + home
					+ (i >= 5 ? BattleTests.Send(80, "152 -6") : ""))) + "show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 4);
			Assert.Equal("== 3-4 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}
}
