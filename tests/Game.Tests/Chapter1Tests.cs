using System.Linq;
using Xunit;

/// <summary>Levels 1-2A, 1-4, 1-5 and 1-8, each reached from the map's enemy (a profile whose first level is won) and
/// played to its end: 1-2A lost and won, 1-4 and 1-5 won (Swordsmen trained at their Temples; 1-5 with
/// well-equipped heroes), 1-8 won by play (well-equipped heroes, HammerThrowers that reach the EN3 on the wall); and 1-2A's
/// group, gathered by a held touch.</summary>
public class Chapter1Tests
{
	const string To12A = "tap -10 -20;wait 5;tap -4 -5.5;wait 5.97;click fight;wait 8";
	const string East = "tap -10 -20;wait 4;tap 10 -20;wait 5;";
	const string To14 = East + "tap 20 -5.5;wait 4.97;click fight;wait 8";
	const string To15 = East + "tap 30 -20;wait 5;tap 32 -11.5;wait 3.97;click fight;wait 8";
	const string To18 = East + "tap 30 -20;wait 5;tap 44 -20;wait 4;tap 44 -5.5;wait 5.97;click fight;wait 8";

	[Fact]
	public void Level12AIsLostWhenTheHeroesFallAndItsButtonGoesBackToTheMap()
	{
		using (Play play = Play.Unlocked(1))
		{
			string seen = play.Run(Play.ToTheMap + To12A + ";show;swipe Avery 0 -5;swipe Jessie -2 -3;swipe Aaron -2 -7;wait 8;"
				+ "swipe Avery 20 -8;swipe Jessie 18 -6;swipe Aaron 18 -10;wait 120;show;click loseBtn;wait 5");
			string[] first = seen.Split("== ")[1].Split('\n');
			Assert.Equal(15, first.Count(l => l.StartsWith("EN1 @") || l.StartsWith("EN2 @")));
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		}
	}


	/// <summary>The dialogue boxes (temple taken, more than five units grouped) ignore orders until dismissed.</summary>
	const string Dismiss = "tap DHK(Clone);tap DHK(Clone);";

	[Fact]
	public void Level12AIsWonByTakingTheWesternFarmsAndTrainingSwordsmenWithoutPauseWhileTheHeroesStayBack()
	{
		string train = Dismiss + BattleTests.TrainAt("-21.56 0.06");
		using (Play play = Play.Unlocked(1))
		{
			// Four farms and the Temple, its rally point ahead of the farms; the Swordsmen meet every raid and the monsters'
			// attacks at home, while the heroes keep to the farms and Jessie to the far south-west corner.
			string seen = play.Run(Play.ToTheMap + To12A + ";wait 1;swipe Avery -20.06 -12.34;swipe Aaron -21.56 0.06;swipe Jessie -24.78 -16.68;wait 10;"
				+ Dismiss + "tap Avery;swipe Avery -15.47 -17.04;tap Jessie;swipe Jessie -20.24 -21.21;wait 8;" + Dismiss
				+ "swipe -21.56 0.06 -20 -4;tap Aaron;swipe Aaron -26 4;" + train + "wait 3;"
				+ "tap Avery;swipe Avery -18 -18;tap Jessie;swipe Jessie -42 -25;tap Aaron;swipe Aaron -26 -20;"
				+ string.Concat(Enumerable.Repeat(train + "wait 4;show;", 28)) + "wait 10;show;click closeBtn;wait 4");
			play.Victory(seen, 1);
		}
	}

	[Fact]
	public void InLevel12AAHeldTouchOnAveryGathersHerGroupADragOrdersItAndTheGroupHintGoesOnceAGroupIsSelected()
	{
		using (Play play = Play.Unlocked(1))
		{
			// The Temple's rally point by Avery's farm, three Swordsmen trained; a tap first, as the farm under Avery is picked
			// every other touch. The group, gathered and idle again, brings up the hint, which a second held touch takes away.
			string seen = play.Run(Play.ToTheMap + To12A + ";swipe Avery -20.06 -12.34;swipe Aaron -21.56 0.06;swipe Jessie -24.78 -16.68;wait 10;"
				+ Dismiss + "wait 8;swipe Aaron -19 -8;swipe -21.56 0.06 -19 -8;" + BattleTests.TrainAt("-21.56 0.06", "A1", 3)
				+ "wait 15;tap Avery;hold Avery 1 -8 -4;wait 8;show;" + Dismiss + "wait 1;hold Avery 1.5;show");
			string[] moved = EquipmentTests.FirstShow(seen);
			Assert.Equal(2, moved.Count(l => l.StartsWith("Swordsman @") && System.Math.Abs(Play.Position(new[] { l }, "Swordsman")[0] + 5) < 3));
			Assert.Contains(moved, l => l.Trim().StartsWith("shoushi2 @"));
			Assert.DoesNotContain(Play.LastShow(seen), l => l.Trim().StartsWith("shoushi2 @"));
		}
	}

	[Fact]
	public void Level14IsWonByTakingItsFarmsAndSendingWaveAfterWaveOfSwordsmenWhileTheHeroesKeepTheBase()
	{
		string train = BattleTests.TrainAt("-36.03 -5.33");
		using (Play play = Play.Unlocked(1))
		{
			// Four farms and the Temple at the base, its rally point ahead of it; the heroes stay home, only the Swordsmen go out.
			string seen = play.Run(Play.ToTheMap + To14 + ";wait 1;swipe Avery -21.54 -12.36;swipe Aaron -36.03 -5.33;swipe Jessie -25.86 -7.96;wait 10;"
				+ "swipe Avery -17 -8.05;swipe Jessie -21.32 -3.65;wait 9;swipe Aaron -28 -2;swipe -36.03 -5.33 -28 -2;"
				+ "swipe Avery -31 -3;swipe Jessie -33 -4;swipe Aaron -30 -6;" + train + "wait 30;" + train + "wait 30;" + train + "wait 30;"
				+ BattleTests.Send(45, "-30 26") + "wait 30;" + train + "wait 30;" + BattleTests.Send(45, "33 -6") + "wait 30;" + train + "wait 30;"
				+ BattleTests.Send(45, "50 0") + "wait 30;" + train + "wait 30;" + BattleTests.Send(45, "36 22") + "wait 30;show;click closeBtn;wait 4");
			play.Victory(seen, 1);
		}
	}

	const string Temple15 = "-25.98 28.5";

	/// <summary>A well-equipped hero, set in the saved profile: each slot's item number, name and upgrade level (within the
	/// item's maxLv; equipping checks no level, and monsters follow the heroes' levels, not their gear).</summary>
	internal static void Wear(Play play, string hero, params (string slot, int ino, string name, int lv)[] items)
	{
		foreach (var i in items)
		{
			play.Edit("Global.Items_" + hero, i.ino.ToString(), i.slot + "INo");
			play.Edit("Global.Items_" + hero, i.name, i.slot + "Name");
			play.Edit("Global.Items_" + hero, i.lv.ToString(), i.slot + "Lv");
		}
	}
	/// <summary>The three heroes in top gear: each one's best weapon and cloth at their maxLv (10, 8 for the Devil Star in
	/// data/Item_cloth.csv), the two Dragon rings, Avery the Dragon heart, Jessie and Aaron the necklaces given.</summary>
	internal static void TopGear(Play play, (int ino, string name) jessieHead, (int ino, string name) aaronHead)
	{
		Wear(play, "Avery", ("weap", 63, "Wp_Colossus_Blade", 10), ("cloth", 65, "co_CloakoftheImmortal", 10),
			("headItem", 70, "Ne_Dragon_heart", 0), ("JewelryL", 69, "Ri_Dragon_Claw", 0), ("JewelryR", 68, "Ri_Dragon_s_Vigor", 0));
		Wear(play, "Jessie", ("weap", 64, "Wp_The_Eye_of_Phoenix", 10), ("cloth", 66, "co_ArmorofHonor", 10),
			("headItem", jessieHead.ino, jessieHead.name, 0), ("JewelryL", 69, "Ri_Dragon_Claw", 0), ("JewelryR", 68, "Ri_Dragon_s_Vigor", 0));
		Wear(play, "Aaron", ("weap", 53, "Wp_Devil_Star", 8), ("cloth", 67, "co_Templararmor", 10),
			("headItem", aaronHead.ino, aaronHead.name, 0), ("JewelryL", 69, "Ri_Dragon_Claw", 0), ("JewelryR", 68, "Ri_Dragon_s_Vigor", 0));
	}

	[Fact]
	public void Level15IsWonByWellEquippedHeroesHoldingTheTempleWhileItsSwordsmenOutlastTheWaves()
	{
		using (Play play = Play.Unlocked(1))
		{
			TopGear(play, (70, "Ne_Dragon_heart"), (70, "Ne_Dragon_heart"));
			// The heroes take the Temple and four farms, the Temple's rally point is set east of it, and the heroes keep
			// together by it; each round the Temple trains ten Swordsmen and the heroes are called back beside it.
			string home = "swipe Avery -18 24;swipe Aaron -18 25;swipe Jessie -19 25;";
			string round = BattleTests.TrainAt(Temple15) + "wait 18;" + home;
			string seen = play.Run(Play.ToTheMap + To15 + ";swipe Avery " + Temple15 + ";swipe Jessie -34.42 21.01;swipe Aaron -39.22 16.76;wait 12;"
				+ "swipe Avery -34.46 29.77;swipe Jessie -39.11 25.43;swipe Aaron -43.65 20.83;wait 12;"
				+ "swipe Avery -38.9 34.25;swipe Jessie -43.55 29.91;wait 12;"
				+ "swipe " + Temple15 + " -18 24;swipe Avery -18 24;swipe Aaron -18 25;swipe Jessie Avery;"
				+ string.Concat(Enumerable.Repeat(round, 18)) + "wait 30;wait 30;wait 30;show;click closeBtn;wait 4");
			play.Victory(seen, 1);
		}
	}

	/// <summary>The five dialogues before the heroes take orders.</summary>
	const string Talk = "wait 3;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 4;tap content;wait 2;";

	[Fact]
	public void Level18IsWonByWellEquippedHeroesOpeningTheGateAndHammerThrowersReachingTheWall()
	{
		using (Play play = Play.Unlocked(1))
		{
			TopGear(play, (61, "Ne_The_Cat_s_Eye"), (49, "Ne_Crescent_Moon"));
			string seen = play.Run(Play.ToTheMap + To18 + ";" + Talk
				// Avery opens the Gate; the dialogue that follows is closed once it shows.
				+ "swipe Avery Gate;wait 22;wait 6;tap content;wait 4;"
				// Avery takes the Temple, Aaron and Jessie the farms around it (their rice pays the training).
				+ "swipe Avery 70.15 22.89;swipe Aaron 58.74 28.03;swipe Jessie 62.91 23.83;wait 25;"
				+ "swipe Aaron 58.55 19.69;swipe Jessie 65.28 34.82;wait 20;swipe Aaron 69.41 30.67;swipe Jessie 64.9 12.05;wait 30;"
				+ BattleTests.TrainAt("70.15 22.89", "A3", 5) + "wait 60;" + BattleTests.TrainAt("70.15 22.89", "A3", 5) + "wait 60;"
				// The HammerThrowers go under the wall, where the EN3 on it is in their reach.
				+ string.Concat(Enumerable.Range(0, 10).Select(i => "swipe HammerThrower#" + i + " 8" + i + " 20;")) + "swipe Aaron 86 19;"
				// The boss fight and the closing dialogues.
				+ string.Concat(Enumerable.Repeat("wait 10;tap content;", 25)) + "show;click closeBtn;wait 4");
			play.Victory(seen, 3);
		}
	}
}
