using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Levels 1-2A, 1-4, 1-5 and 1-8, each reached from the map's enemy (a profile whose first level is won) and
/// played to its end: 1-2A lost and won by play, 1-4 won by play (Swordsmen trained at their Temples); the other victories
/// in this process, where the foes that level-1 heroes cannot beat are struck down and the levels' own scripts decide the rest.</summary>
public class Chapter1Tests
{
	const string To12A = "tap -10 -20;wait 5;tap -4 -5.5;wait 6;click fight;wait 8";
	const string East = "tap -10 -20;wait 4;tap 10 -20;wait 5;";
	const string To14 = East + "tap 20 -5.5;wait 5;click fight;wait 8";
	const string To15 = East + "tap 30 -20;wait 5;tap 32 -11.5;wait 4;click fight;wait 8";
	const string To18 = East + "tap 30 -20;wait 5;tap 44 -20;wait 4;tap 44 -5.5;wait 6;click fight;wait 8";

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


	/// <summary>The line the dialogue box shows.</summary>
	static void Says(string key) { Assert.Contains(Device.Show().Split('\n'), l => l.Contains("content @") && l.Contains("'" + key + "'")); }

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

	[Fact]
	public void Level15IsWonWhenTheWavesAreOverAndNoFoeIsLeft()
	{
		using (Play play = Play.Unlocked(1))
			play.InProcess(To15, () =>
			{
				Assert.Equal("1-5", Engine.LoadedScene);
				for (int t = 0; t < 250; t += 5)
				{
					Engine.Run(5);
					Play.StrikeFoes();
					Assert.False(Play.Shown("Victor(Clone)"));
				}
				for (int t = 0; t < 20 && !Play.Shown("Victor(Clone)"); t++) { Engine.Run(1); Play.StrikeFoes(); }
				play.Won();
			});
	}

	[Fact]
	public void Level18OpensTheGateBeatsTheWavesAndTheBossAndUnlocksChapter2()
	{
		using (Play play = Play.Unlocked(1))
			play.InProcess(To18, () =>
			{
				Assert.Equal("1-8", Engine.LoadedScene);
				Play.Do("wait 3;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 4");
				Says("level1_8_5");
				Play.Do("tap content;wait 2");
				Assert.Equal(4, Global.enemy.Count);
				Play.StrikeFoes();
				Play.Do("swipe Avery Gate;wait 22");
				Assert.False(Play.Shown("Gate"));
				Says("level1_8_6");
				Play.Do("tap content;wait 2");
				for (int t = 0; t < 300 && !Play.Shown("DHK(Clone)"); t += 2) { Engine.Run(2); Play.StrikeFoes(); }
				Says("level1_8_7");
				Play.Do("tap content;wait 3;tap content;wait 3");
				Assert.Equal(1, play.Saved("Global.LevelUnlock").GetInt32());
				foreach (CharecterBaseScript boss in Global.enemy.Where(c => c.Chartcer == CharecterEnum.EN1Boss).ToList()) boss.behit(99999, Global.myteam[0].gameObject);
				Play.Do("wait 6");
				Says("level1_8_9");
				Play.Do("tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content");
				Assert.Equal(3, play.Saved("Global.LevelUnlock").GetInt32());
				play.Won();
			});
	}
}
