using System.Linq;
using Xunit;

/// <summary>Level 2-4 won by play from the map (Chapter2PlayTests.Geared: heroes in top gear, level-15 HammerThrowers).
/// The twelve far Temples train the monsters' army for team C; taken, they train no more. The level is won once its
/// timeline has ended and no monster is left.</summary>
public class Level24PlayTests
{
	const string Temple = "53.74 52.42";
	static readonly string[] West = { "-84.26 35.58", "-101.52 35.58", "-120.03 35.58", "-120.03 56.42", "-101.52 56.42", "-84.26 56.42" };
	static readonly string[] East = { "211.45 31.69", "229.96 31.69", "247.21 31.69", "247.21 56.42", "229.96 56.42", "211.45 56.42" };
	static readonly string[] Farms = { "55.01 63.76", "59.34 68.05", "55.24 72.31", "59.7 76.84", "63.61 72.31", "68.13 76.49", "72.39 72.09",
		"76.41 67.87", "67.88 68.12", "63.46 63.76", "67.76 59.52", "72.03 63.63", "76.29 59.32" };

	[Fact]
	public void Level24IsWonByTakingTheFarTemplesWhileHammerThrowersAtTheBaseMeetTheWaves()
	{
		using (Play play = Chapter2PlayTests.Geared())
		{
			// Avery takes the west Temples, Aaron the east ones, one by one; Jessie the base's Temple and its farms.
			string seen = play.Run(Play.ToTheMap + Chapter2Tests.ToLevel(92, -5.5f)
				+ Chapter3Tests.Twice("Avery " + West[0], "Aaron " + East[0], "Jessie " + Temple) + "wait 7;"
				+ string.Concat(Enumerable.Range(0, 15).Select(i => (i < 13 ? Chapter3Tests.Twice("Jessie " + Farms[i]) : "")
					+ (i >= 6 && i % 2 == 0 ? Chapter3Tests.Twice("Avery " + West[i / 2 - 2], "Aaron " + East[i / 2 - 2]) : "") + "wait 5;"))
				// Jessie by the base's Temple (its rally point beside it); Avery and Aaron wait where the waves come.
				+ Chapter3Tests.Twice("Jessie 60 56") + "swipe " + Temple + " 62 48;" + Chapter3Tests.Twice("Avery -100 15", "Aaron 229 15")
				// HammerThrowers, whose reach finds the monsters on the lower ground, five every 40 s.
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(Temple, "A3", 5) + "wait 37;", 9)) + "wait 30;show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 3);
			Assert.Equal("== 2-4 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN"));
		}
	}
}
