/*
 * Plays level 1-1 end to end in one script and checks it by its output: the order of the dialogue
 * lines and pointer arrows, then the victory screen and the save. The script alternates T (a show,
 * then a tap on the dialogue) with the moves each line asks for, waiting long enough for units to
 * arrive. Regexes then pull dialogue labels and arrow names out of the shows.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Level 1-1, the tutorial, played from the title through the map's first enemy: every dialogue taken in turn
/// (a touch closes a line), every move it asks for made, to the victory that saves its rewards and opens level 1.</summary>
public class TutorialTests
{
	/// <summary>A look, then a touch that takes the dialogue's line away.</summary>
	const string T = "show;tap DHK(Clone);";

	[Fact]
	public void TheTutorialPlayedThroughItsStepsIsWonWithItsRewardsAndOpensLevelOne()
	{
		using (Play play = new Play())
		{
			// Taps the level on the map and starts the fight, then alternates T with swipes (a
			// unit to a point, a unit or a named target) and taps. The waits let each move or
			// fight end before the next line.
			string seen = play.Run(Play.ToTheMap + "tap -16 -11.5;wait 2.97;click fight;wait 8;"
				+ T + "wait 1;show;swipe Avery -22 -12;wait 2;" + T + "wait 1;" + T + "wait 1;show;swipe Jessie -24 -6;wait 2;show;swipe Aaron -24 -16;wait 2;"
				+ T + "wait 1;show;swipe Avery 40 -8 0.5;wait 5;" + T + "wait 1;show;swipe Avery -3 -3;wait 3;swipe Avery EN1;wait 10;"
				+ T + "wait 1;show;swipe Jessie Avery;wait 15;show;swipe Jessie Aaron;wait 15;" + T + "wait 4;" + T + "wait 30;" + T + "wait 3;"
				+ T + "wait 1;show;swipe Avery 15 14;swipe Aaron 12 11;swipe Jessie 12 14;wait 25;swipe Avery 25 29;swipe Aaron 22 26;swipe Jessie 21 25;wait 25;"
				+ T + "wait 8;" + T + "wait 1;" + T + "wait 1;show;swipe Avery farm;wait 6;" + T + "wait 1;" + T + "wait 3;" + T + "wait 3;" + T + "wait 1;"
				+ T + "wait 1;show;swipe Aaron teleport1;wait 5;" + T + "wait 2;" + T + "wait 3;show;tap 54.5 43.3;wait 1;tap A1/zhanghuanBtn;wait 7;show;tap CloseButton;wait 3;"
				+ T + "wait 2;" + T + "wait 20;" + T + "wait 2;" + T + "wait 40;" + T + "wait 2;" + T + "wait 2;show;swipe Avery Aaron;wait 12;"
				+ T + "wait 6;" + T + "wait 3;" + T + "wait 3;" + T + "wait 2;show;swipe 54.5 46.5 58 22;wait 2;"
				+ T + "wait 2;swipe Avery 58 22;swipe Aaron 55 24;swipe Jessie 57 25;wait 40;swipe Avery 57 15;swipe Jessie 56 18;wait 70;show;click closeBtn;wait 5");

			// Collects every level1_1_ label in print order, so a skipped, reordered or repeated
			// line fails the comparison.
			string[] lines = Regex.Matches(seen, @"content @\S+ \[label '(level1_1_[0-9_]+)'\]").Select(m => m.Groups[1].Value).ToArray();
			string[] expected = "1 2 3 4 5 6 7 8 9 91 92 10 11 12 13 14 15 16 17 18_0_1 18 18_1 19 19_1 20 21 22 23 24 25 26".Split(' ').Select(n => "level1_1_" + n).ToArray();
			Assert.Equal(expected, lines);
			// Arrows repeat across shows, so Distinct keeps each first appearance and the order in
			// which they first appeared is compared.
			string[] arrows = Regex.Matches(seen, @"\n *(shoushi[0-9_]+) @").Select(m => m.Groups[1].Value).Distinct().ToArray();
			Assert.Equal("shoushi1 shoushi1_2 shoushi1_3 shoushi4 shoushi2 shoushi4_1 shoushi4_2 shoushi911 shoushi5 shoushi6 shoushi7 shoushi8 shoushi9 shoushi10".Split(' '), arrows);

			string[] victor = Play.LastShow(seen);
			// The victory screen shows five reward icons, matching the five filled bag cells.
			Assert.Equal(5, victor.Count(l => l.Trim().StartsWith("icon @")));
			// The last scene change must lead to upgrade.
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
			Assert.Equal(1, play.Saved("Global.LevelUnlock").GetInt32());
			// Rewards fill cells 0 to 4 in order and cell 5 stays empty.
			Assert.Equal(new[] { "1,0", "10,0", "2,0", "27,0", "23,0", "" }, Enumerable.Range(0, 6).Select(i => play.Saved("Global.Items").GetProperty(i.ToString()).GetString()));
			Assert.Equal(200, play.Saved("Global.Coins").GetInt32());
		}
	}
}
