using System.Linq;
using Xunit;

/// <summary>Level 3-6 won by play from the map: heroes in top gear, level-15 Swordsmen and HammerThrowers; the foes come from
/// three low grounds far below the base, so only HammerThrowers reach them, and from the tower zone (TowderFlag, range x 1.6)
/// even the lowest.</summary>
public class Level36PlayTests
{
	[Fact]
	public void Level36IsWonByHammerThrowersHoldingTheTowerZoneUntilTheWavesAreOverAndHuntingTheLastBosses()
	{
		const string west = "48.52 16.77", east = "69.8 16.45", hammers = "EN1Boss2";
		using (Play play = Chapter3PlayTests.Geared(176, -11.5f))
		{
			play.Edit("Global.HeroInfo", "15,100,0", "HammerThrower");
			// Avery takes the east Temple, Jessie the west one, all three take farms; then the heroes hold the tower zone
			// (x 34..44, z 10..20), both Temples rally there and train ten HammerThrowers every round for seven rounds.
			string home = Chapter3Tests.Twice("Avery 39 15", "Aaron 40 15", "Jessie Avery");
			string seen = play.Run(Play.ToTheMap + Chapter3Tests.Route(176, -11.5f) + ";wait 1;"
				+ Chapter3Tests.Twice("Avery " + east, "Jessie " + west, "Aaron 64.86 11.33") + "wait 12;"
				+ Chapter3Tests.Twice("Avery 65.34 20.2", "Jessie 53.65 13.68", "Aaron 60.6 15.82") + "wait 9;"
				+ Chapter3Tests.Twice("Avery 61.05 24.85", "Jessie 56.41 20.51", "Aaron 58.13 9.08") + "wait 9;"
				+ Chapter3Tests.Twice("Avery 74.38 20", "Jessie 49.05 9.16", "Aaron 53.47 4.61") + "wait 9;"
				+ home + "swipe " + west + " 38 14;swipe " + east + " 40 14;"
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(west, "A3") + BattleTests.TrainAt(east, "A3") + "wait 30;" + home, 7))
				// The slow EN1Boss2s: the HammerThrowers and Avery hunt them (the east one follows Avery back to the tower zone),
				// the HammerThrowers hold the zone while it comes, then hunt the last one.
				+ string.Concat(Enumerable.Repeat(Chapter2PlayTests.SendHammers(50, hammers) + Chapter3Tests.Twice("Avery " + hammers) + "wait 30;", 3))
				+ string.Concat(Enumerable.Repeat(home + Chapter2PlayTests.SendHammers(50, "39 14") + "wait 30;", 9))
				+ string.Concat(Enumerable.Repeat(Chapter2PlayTests.SendHammers(50, hammers) + home + "wait 30;", 3))
				+ "show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 4);
			Assert.Equal("== 3-6 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}
}
