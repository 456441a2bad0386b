using System;
using System.Linq;
using Xunit;

/// <summary>Chapter 2 levels won by play (typed commands) from a profile at LevelUnlock 3: heroes in top gear (monsters follow
/// the heroes' levels, not their gear), level-15 Swordsmen and HammerThrowers trained at a taken Temple.</summary>
public class Chapter2PlayTests
{
	/// <summary>The heroes in top gear (data/Item_cloth.csv: maxLv 10, 8 for the Devil Star); Swordsmen and HammerThrowers at level 15.</summary>
	internal static Play Geared()
	{
		Play play = Play.Unlocked(3);
		Chapter1Tests.TopGear(play, (70, "Ne_Dragon_heart"), (70, "Ne_Dragon_heart"));
		play.Edit("Global.HeroInfo", "15,100,0", "Swordsman");
		play.Edit("Global.HeroInfo", "15,100,0", "HammerThrower");
		return play;
	}

	/// <summary>Every HammerThrower (up to n) goes to the point.</summary>
	internal static string SendHammers(int n, string point)
	{
		return string.Concat(Enumerable.Range(0, n).Select(i => "swipe HammerThrower#" + i + " " + point + ";"));
	}

	const string Temple21 = "60.97 38.27";

	[Fact]
	public void Level21IsWonByGearedHeroesAtTheLeftTempleAndHammerThrowersReachingTheMonstersOnTheHeights()
	{
		using (Play play = Geared())
		{
			// Avery takes the left Temple, Jessie and Aaron farms; the Temple's rally point is set east of it.
			string seen = play.Run(Play.ToTheMap + Chapter2Tests.ToLevel(56, -11.5f) + "swipe Avery " + Temple21 + ";swipe Jessie 60.98 26.68;swipe Aaron 65.6 30.88;wait 10;"
				+ "tap DHK(Clone);tap DHK(Clone);swipe Jessie 65.39 22.1;swipe Aaron 60.82 17.84;wait 8;tap DHK(Clone);swipe " + Temple21 + " 66 34;"
				// Each round ten Swordsmen, the heroes called back together by the rally point; the ground's monsters fall.
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(Temple21) + "swipe Avery 66 34;swipe Jessie 65 33;swipe Aaron 67 33;wait 8;", 11))
				// The heroes take the farms in the middle; the HammerThrowers go under the heights, where the EN3 and the boss are in reach.
				+ "swipe Avery 74.22 30.88;swipe Jessie 70.01 26.29;swipe Aaron 78.5 26.43;wait 12;tap DHK(Clone);"
				+ "swipe Avery 74.33 21.88;swipe Jessie 69.85 17.35;swipe Aaron 78.59 17.35;wait 12;tap DHK(Clone);"
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(Temple21, "A3", 5) + SendHammers(15, "76 30") + "wait 10;", 8))
				+ SendHammers(15, "86 30") + "wait 30;" + SendHammers(15, "76 30") + "wait 30;show;click closeBtn;wait 4");
			play.Victory(seen, 3);
		}
	}
	const string Temple23 = "3.42 27.72", Temple23B = "1.5 1.54";

	/// <summary>Each hero is picked (tapped) and sent to the point, beside the others.</summary>
	static string Group(string avery, string jessie, string aaron)
	{
		return "tap Avery;swipe Avery " + avery + ";tap Jessie;swipe Jessie " + jessie + ";tap Aaron;swipe Aaron " + aaron + ";";
	}

	[Fact]
	public void Level23IsWonByGearedHeroesHoldingBothTemplesWhileSwordsmenMeetTheAttackAndThenHuntingTheTwoBosses()
	{
		using (Play play = Geared())
		{
			// Avery and Aaron take the two Temples, then with Jessie the farms around them; the rally points are set east.
			string seen = play.Run(Play.ToTheMap + Chapter2Tests.ToLevel(80, -11.5f) + "swipe Avery " + Temple23 + ";swipe Jessie 15.16 23.93;swipe Aaron " + Temple23B + ";wait 12;"
				+ "tap DHK(Clone);tap DHK(Clone);swipe Jessie 10.99 28.57;swipe Avery 15.16 33.16;swipe Aaron 8.73 -2.6;wait 10;"
				+ "tap DHK(Clone);tap DHK(Clone);swipe Jessie 19.22 28.58;swipe Avery 19.41 19.64;swipe Aaron 17.04 -2.6;wait 10;"
				+ "tap DHK(Clone);swipe Aaron 13.01 -7.18;swipe Jessie 8.73 -11.82;wait 10;tap DHK(Clone);swipe Aaron 17.36 -11.7;swipe Jessie 4.47 -7.39;wait 10;"
				+ "tap DHK(Clone);swipe " + Temple23 + " 24 14;swipe " + Temple23B + " 24 10;"
				// Each round both Temples train ten Swordsmen and the heroes are called back east of the farms; the attack falls.
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(Temple23) + BattleTests.TrainAt(Temple23B) + "swipe Avery 22 14;swipe Jessie 21 13;swipe Aaron 22 12;wait 8;", 20))
				// The two EN1Boss2 stop on the way (about (40, 9) and (55, 6)); the heroes go to each.
				+ Group("38 9", "38 8", "37 9") + "wait 10;" + Group("38 9", "38 8", "37 9") + "wait 10;"
				+ string.Concat(Enumerable.Repeat(Group("52 6", "52 5", "51 6") + "wait 10;", 3)) + "show;click closeBtn;wait 4");
			play.Victory(seen, 3);
		}
	}
	const string Temple22 = "16.85 10.9";

	[Fact]
	public void Level22IsWonByGearedHeroesHoldingTheBaseFarmsWhileSwordsmenMeetTheAttackAndThenTheLastEN3()
	{
		using (Play play = Geared())
		{
			// Avery takes the Temple, Jessie and Aaron the farms, then all three the rest; the rally point is set east of the farms.
			string seen = play.Run(Play.ToTheMap + Chapter2Tests.ToLevel(68, -5.5f) + "swipe Avery " + Temple22 + ";swipe Jessie 25.62 -3.2;swipe Aaron 30.17 1.04;wait 12;"
				+ "tap DHK(Clone);tap DHK(Clone);swipe Jessie 31.4 -6.41;swipe Avery 26.98 -10.72;swipe Aaron 35.71 -2.23;wait 10;"
				+ "tap DHK(Clone);tap DHK(Clone);swipe Jessie 37.76 -9.03;swipe Avery 43.99 -11.8;swipe Aaron 42.08 -4.74;wait 10;tap DHK(Clone);swipe " + Temple22 + " 36 4;"
				// Each round ten Swordsmen and the heroes called back by the rally point; the monsters' attack falls.
				+ string.Concat(Enumerable.Repeat(BattleTests.TrainAt(Temple22) + "swipe Avery 36 4;swipe Jessie 35 3;swipe Aaron 36 2;wait 8;", 13))
				// The last EN3 stays by the south-east farm; the heroes and the Swordsmen go there.
				+ Group("45 -11", "45 -10", "44 -11") + BattleTests.Send(41, "45 -12") + "wait 10;" + Group("45 -11", "45 -10", "44 -11") + "wait 20;show;click closeBtn;wait 4");
			play.Victory(seen, 3);
		}
	}
}
