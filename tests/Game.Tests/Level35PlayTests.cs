using System.Linq;
using Xunit;

/// <summary>Level 3-5 won by play from the map: heroes in top gear, level-15 HammerThrowers. The monsters hold the high
/// ground (out of a Swordsman's reach), so both Temples train HammerThrowers, whose reach of 15 hits them there.</summary>
public class Level35PlayTests
{
	[Fact]
	public void Level35IsWonByTakingBothTemplesAndElevenFarmsAndSendingHammerThrowersUpTheHighGround()
	{
		const string north = "65.38 41.78", south = "60.21 -11.75";
		string[] hill = { "95 10", "112 12", "118 5", "124 14", "124 -2" };
		using (Play play = Chapter3PlayTests.Geared(164, -5.5f))
		{
			play.Edit("Global.HeroInfo", "15,100,0", "HammerThrower");
			// Avery (who starts in the south) takes the south Temple and its farms, Aaron the north Temple and farms; Jessie
			// two north farms, then three south ones. Both Temples rally by themselves and train five HammerThrowers every
			// round; from the sixth round on every HammerThrower goes up the high ground, one point further each round.
			string home = Chapter3Tests.Twice("Avery 66 -8", "Aaron 70 40", "Jessie 66 -7");
			string seen = play.Run(Play.ToTheMap + Chapter3Tests.Route(164, -5.5f) + ";wait 1;"
				+ Chapter3Tests.Twice("Avery " + south, "Aaron " + north, "Jessie 78.41 39.62") + "wait 12;"
				+ Chapter3Tests.Twice("Avery 65.17 -17.35", "Aaron 74.23 43.93", "Jessie 78.72 48.07") + "wait 9;"
				+ Chapter3Tests.Twice("Avery 71.64 -14.71", "Aaron 70.02 48.24", "Jessie 69.48 -21.82") + "wait 9;"
				+ Chapter3Tests.Twice("Avery 75.81 -19.18", "Aaron 70 40") + "wait 9;" + Chapter3Tests.Twice("Avery 73.8 -26.14", "Jessie 69.48 -21.82") + "wait 9;"
				+ Chapter3Tests.Twice("Jessie 64.89 -26.2") + "wait 9;" + Chapter3Tests.Twice("Jessie 60.45 -21.78") + "wait 9;"
				+ home + "swipe " + north + " 70 40;swipe " + south + " 66 -8;"
				+ string.Concat(Enumerable.Range(0, 10).Select(i => BattleTests.TrainAt(north, "A3", 5) + BattleTests.TrainAt(south, "A3", 5) + "wait 30;" + home
					+ (i >= 5 ? string.Concat(Enumerable.Range(0, 60).Select(j => "swipe HammerThrower#" + j + " " + hill[i - 5] + ";")) : "")))
				+ "show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 4);
			Assert.Equal("== 3-5 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}
}
