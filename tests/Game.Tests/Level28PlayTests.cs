using System.Linq;
using Xunit;

/// <summary>Level 2-8 won by play (typed commands) from the map, on the geared profile of Chapter2PlayTests. On the stand-in
/// Jessie and Aaron keep their start height (y 4, the field is at y 18-20), so no monster reaches them nor they it: they take
/// the Temples, the Crystal and the farms; the monsters' first rush takes the east Temple, and Jessie takes it back once they
/// have gone to their rally point. HammerThrowers trained there clear the field, Avery (kept by the west Crystal) crosses the
/// bridge with them and the others, and they fell the boss (whose body stays).</summary>
public class Level28PlayTests
{
	const string Temple = "191.1 26.69", Crystal = "118.74 34.45", Crystal2 = "181.22 28.4", FoeTemple = "169.78 92.04";
	const string Line = "wait 5;tap DHK(Clone);";

	static string Hammers(string point) { return Chapter2PlayTests.SendHammers(60, point) + Chapter2PlayTests.SendHammers(60, point); }

	internal static string Commands()
	{
		string s = "tap DHK(Clone);wait 2;tap DHK(Clone);wait 4;tap DHK(Clone);wait 2;tap DHK(Clone);wait 2;"
			// Avery takes the west Crystal; Jessie the east Temple, its Crystal, then the monsters' Temple; Aaron the farms.
			+ "swipe Avery " + Crystal + ";swipe Jessie " + Temple + ";swipe Aaron 197.03 18.08;wait 45;" + Chapter3Tests.Twice("Aaron 192.35 13.84")
			+ "wait 10;" + Chapter3Tests.Twice("Jessie " + Crystal2, "Aaron 201.38 13.64") + "wait 10;swipe " + Temple + " 168 70;"
			+ Chapter3Tests.Twice("Jessie " + FoeTemple, "Aaron 196.66 9.43");
		// Each round five HammerThrowers; Aaron takes the monsters' farms, Jessie takes the east Temple back (its rally point anew).
		string[] farms = { "", "", Chapter3Tests.Twice("Aaron 156.4 87.63", "Jessie " + Temple), "", Chapter3Tests.Twice("Aaron 147.46 87.72")
			+ "swipe " + Temple + " 168 70;", "", Chapter3Tests.Twice("Aaron 152 92.15"), "", Chapter3Tests.Twice("Aaron 147.56 96.67") };
		for (int i = 0; i < 36; i++) s += BattleTests.TrainAt(Temple, "A3", 5) + "wait 12;" + (i < farms.Length ? farms[i] : "");
		// The HammerThrowers go to the monsters by Jessie and Aaron; Avery then goes past z 78 and the dialogue opens.
		s += Hammers("158 82") + "wait 60;" + Hammers("153 84") + "wait 20;swipe Avery 150 40;wait 12;swipe Avery 152 80;wait 25;"
			// Three lines; all cross the bridge before it breaks.
			+ Line + "wait 1;" + Line + "wait 2;" + Line + "wait 3;swipe Avery 300 79;swipe Jessie 298 81;swipe Aaron 298 77;" + Hammers("296 79")
			// Two lines, the boss's line, then Avery and the HammerThrowers fell it; the closing lines.
			+ "wait 50;" + Line + Line + "wait 2;" + Line + "wait 3;swipe Avery EN2Boss;wait 50;" + string.Concat(Enumerable.Repeat(Line, 4)) + "wait 5";
		return s;
	}

	[Fact]
	public void Level28IsWonByHammerThrowersClearingTheFieldAndAveryCrossingTheBridgeToTheBoss()
	{
		using (Play play = Chapter2PlayTests.Geared())
		{
			string[] show = play.Victory(play.Run(Play.ToTheMap + Chapter2Tests.ToLevel(104, -11.5f) + Commands() + ";show;click closeBtn;wait 4"), 4);
			Assert.Equal("== 2-8 ==", show[0]);
			Assert.Equal(new[] { "EN2Boss" }, show.Where(l => l.StartsWith("EN")).Select(l => l.Split(' ')[0]));
		}
	}
}
