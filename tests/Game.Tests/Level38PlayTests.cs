using System.Linq;
using Xunit;

/// <summary>Level 3-8 won by play from the map, heroes in top gear (level 1): the dialogues, the lantern contest against
/// team C (the heroes hold together while the attackers and EN5s come, then take all seven lanterns), and the boss
/// EN3Boss, which the heroes strike down while it lies frozen after its arrival; the ending "continu" follows.</summary>
public class Level38PlayTests
{
	const string Talk = "tap MainContent/content;wait 3;";

	[Fact]
	public void Level38IsWonByTakingAllLanternsAndStrikingTheFrozenBossThenTheEndingLeadsToTheMap()
	{
		using (Play play = Chapter3Tests.Near(188, -5.5f, 4))
		{
			Chapter1Tests.TopGear(play, (61, "Ne_The_Cat_s_Eye"), (49, "Ne_Crescent_Moon"));
			string talks = string.Concat(Enumerable.Repeat(Talk, 7));
			string seen = play.Run(Play.ToTheMap + Chapter3Tests.Route(188, -5.5f) + ";" + talks
				// Together by the south-west lantern the heroes beat EN2, EN3 and the EN5s; then they take the lanterns.
				+ "swipe Avery 70.95 -3.27;swipe Jessie 68 -1;swipe Aaron 67 -4;wait 30;"
				+ Chapter3Tests.Twice("Jessie 63.13 6.3", "Aaron 79.46 4.99", "Avery 86.91 -3.22") + "wait 12;"
				+ Chapter3Tests.Twice("Jessie 72.47 14.86", "Aaron 86.81 13.49", "Avery 95.47 6.3") + "wait 10;"
				// Jessie revives Aaron (EN7 downs him), and the three wait where the boss will land, to strike it while frozen.
				+ Chapter3Tests.Twice("Jessie Aaron") + "wait 10;"
				+ Chapter3Tests.Twice("Avery 224 23", "Jessie 224 21", "Aaron 220 25") + "wait 60;show;" + Talk + "wait 4;" + Talk
				+ "wait 80;" + talks + "wait 10;show;click closeBtn;wait 4;click back;wait 5");
			Assert.Contains("green @0,0,0 [label '7']", seen);
			string[] show = play.Victory(seen, 5);
			Assert.Equal("== 3-8 ==", show[0]);
			Assert.DoesNotContain(show, l => l.StartsWith("EN") && !l.StartsWith("EN3Boss @"));
			Assert.Contains("-- scene continu", seen.Substring(seen.LastIndexOf("Victor(Clone)")));
		}
	}
}
