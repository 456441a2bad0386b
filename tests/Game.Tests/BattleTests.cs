using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Level 1-3, reached from the title through the map's fight (a profile whose first level is won), and its
/// common part: orders, fight, enemy AI, buildings, camera, defeat; then victory, the damage rules and Victor's level-up
/// in this process.</summary>
public class BattleTests
{
	const string Route = "tap -10 -20;wait 5;tap 8 -11.5;wait 5.97;click fight;wait 8;", ToBattle = Play.ToTheMap + Route;

	/// <summary>The `show` blocks of a run, in order.</summary>
	static string[][] Shows(string output) { return output.Split("== ").Skip(1).Select(s => s.Split('\n').Select(l => l.TrimEnd()).ToArray()).ToArray(); }
	/// <summary>The line of an object at (x, z) and the lines under it.</summary>
	static string[] Under(string[] show, string name, float x, float z)
	{
		int at = Array.FindIndex(show, l => l.TrimStart().StartsWith(name + " @") && Near(Pos(l), x, z, 0.5f));
		int depth = show[at].Length - show[at].TrimStart().Length;
		return show.Skip(at).TakeWhile((l, i) => i == 0 || l.Length - l.TrimStart().Length > depth).ToArray();
	}
	static float[] Pos(string line) { return Play.Position(new[] { line }, line.TrimStart().Split(' ')[0]); }
	static bool Near(float[] p, float x, float z, float d) { return Math.Abs(p[0] - x) <= d && Math.Abs(p[2] - z) <= d; }
	static int Count(string[] show, string name) { return show.Count(l => l.StartsWith(name + " @")); }
	/// <summary>The icon the order marker shows after a drag: the first line under the last marker's container.</summary>
	static string Order(string[] show) { return show[Array.FindLastIndex(show, l => l.StartsWith("container")) + 1].Trim().Split(' ')[0]; }

	[Fact]
	public void TappingAHeroShowsItsPanelAndDragsOrderItToOccupyAndToMove()
	{
		using (Play play = Play.Unlocked(1))
		{
			string[][] shows = Shows(play.Run(ToBattle + "tap Avery;show;swipe Avery -29.11 5.07;show;swipe Aaron -20 22;show;wait 6;show"));
			Assert.Contains(shows[0], l => l.Contains("name @") && l.Contains("label 'Avery'"));
			Assert.Contains(shows[0], l => l.Contains("HP @") && l.Contains("label '78/78'"));
			Assert.Equal("occupy", Order(shows[1]));
			Assert.Equal("horse", Order(shows[2]));
			Assert.True(Near(Play.Position(shows[3], "Aaron"), -20, 22, 1.5f));
			Assert.Contains(Under(shows[3], "Farm", -29.11f, 5.07f), l => l.Trim().StartsWith("part @"));
		}
	}

	[Fact]
	public void HeroesLedToTheMonstersAttackThemAndKillThem()
	{
		using (Play play = Play.Unlocked(1))
		{
			string[][] shows = Shows(play.Run(ToBattle + "show;swipe Avery 7 -12;swipe Aaron 1 -10;swipe Jessie -1 -14;wait 11;swipe Aaron EN2;show;wait 20;show"));
			Assert.Equal(19, Count(shows[0], "EN1") + Count(shows[0], "EN2"));
			Assert.Equal("attack", Order(shows[1]));
			Assert.Equal(4, Count(shows[2], "EN2"));
			Assert.True(Count(shows[2], "EN1") < 14);
			Assert.DoesNotContain(shows[2], l => l.StartsWith("Lose"));
		}
	}

	[Fact]
	public void TheEnemyOccupiesTrainsSoldiersForItsRallyPointsAndComesToAttack()
	{
		using (Play play = Play.Unlocked(1))
		{
			string[][] shows = Shows(play.Run(ToBattle + "wait 10;show;wait 50;show;wait 40;show"));
			Assert.Contains(Under(shows[0], "Temple", 45.22f, 0.58f), l => l.Trim().StartsWith("part @"));
			Assert.Contains(shows[1], l => l.StartsWith("Swordsman @") && (Near(Pos(l), 30, -2, 4) || Near(Pos(l), 58, 2, 4)));
			Assert.Contains(shows[2], l => (l.StartsWith("EN1 @") || l.StartsWith("EN2 @")) && Pos(l)[0] < -15);
		}
	}

	[Fact]
	public void AnOccupiedFarmYieldsRiceThatTheTempleTrainsASoldierWithWhoGoesToTheRallyPoint()
	{
		using (Play play = Play.Unlocked(1))
		{
			string[][] shows = Shows(play.Run(ToBattle + "swipe Avery -29.11 5.07;swipe Aaron -32.92 22.25;wait 7;swipe Aaron -26 26;wait 16;show;"
				+ "swipe -32.92 22.25 -22 32;tap -32.92 22.25;wait 1;tap A1/zhanghuanBtn;wait 6;show;wait 6;show"));
			Assert.Contains(shows[0], l => l.Contains("maisui @") && l.Contains("label '20'"));
			Assert.Contains(shows[1], l => l.Contains("maisui @") && l.Contains("label '0'"));
			Assert.Contains(shows[1], l => l.StartsWith("Swordsman @") && Pos(l)[0] < -15);
			Assert.Contains(shows[2], l => l.StartsWith("Swordsman @") && Near(Pos(l), -22, 32, 4.5f));
		}
	}

	[Fact]
	public void DraggingAnOrderToTheScreensEdgePansTheCameraUpToTheLevelsLimit()
	{
		using (Play play = Play.Unlocked(1))
		{
			string[] show = Play.LastShow(play.Run(ToBattle + "swipe Avery -120 15.88 2;show"));
			Assert.Equal(-45.63f, Play.Position(show, "MainCamera")[0], 1);
		}
	}

	[Fact]
	public void WhenTheHeroesAreDownTheLevelIsLostAndItsButtonGoesBackToTheMapWithNothingSaved()
	{
		using (Play play = Play.Unlocked(1))
		{
			string seen = play.Run(ToBattle + "wait 150;show;click loseBtn;wait 5;show");
			Assert.Contains(Shows(seen).Last(s => s[0].StartsWith("1-3")), l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
			Assert.DoesNotContain(Play.LastShow(seen), l => l.Contains("ENEMYCamera"));
			Assert.Equal("1,100,0", play.Saved("Global.HeroInfo").GetProperty("Avery").GetString());
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());
		}
	}

	/// <summary>Level 1-3 reached through the map's fight in this process; then act, with its Avery.</summary>
	static void InBattle(Play play, Action<CharecterBaseScript> act)
	{
		play.InProcess(Route, () => act(Global.myteam.First(c => c.Chartcer == CharecterEnum.Avery)));
	}

	/// <summary>The Temple at the point (x z) trains n of a unit (A1 Swordsmen, A2 Cavalry, A3 HammerThrowers).</summary>
	internal static string TrainAt(string temple, string unit = "A1", int n = 10)
	{
		return "tap " + temple + ";wait 1;" + string.Concat(Enumerable.Repeat("tap " + unit + "/zhanghuanBtn;", n)) + "wait 1;tap CloseButton;wait 1;";
	}
	/// <summary>The Temple at the base trains ten Swordsmen.</summary>
	static readonly string Train = TrainAt("-32.92 22.25");
	/// <summary>Every Swordsman (up to n) goes to the point.</summary>
	internal static string Send(int n, string point)
	{
		return string.Concat(Enumerable.Range(0, n).Select(i => "swipe Swordsman#" + i + " " + point + ";"));
	}
	/// <summary>Every Swordsman (up to n) and Avery charge the point, Aaron beside them, Jessie following Avery to heal her.</summary>
	static string Charge(int n, string point, string aaron)
	{
		return Send(n, point) + "swipe Avery " + point + ";swipe Aaron " + aaron + ";swipe Jessie Avery;";
	}

	[Fact]
	public void TakingTheFarmsAndTrainingAnArmyWinsTheLevelAndVictorSavesTheRewardsAndLevelsTheHeroesUp()
	{
		using (Play play = Play.Unlocked(1))
		{
			string seen = play.Run(ToBattle + "wait 1;swipe Avery -29.11 5.07;swipe Aaron -32.92 22.25;swipe Jessie -33.65 9.75;wait 9;"
				+ "swipe Avery -38.52 5.46;swipe Jessie -38.07 14.37;wait 9;swipe Aaron -30 12;swipe -32.92 22.25 -30 12;"
				+ Train + "wait 40;" + Train + "wait 40;" + Charge(18, "5 -20", "3 -18") + "wait 30;" + Train + "wait 30;"
				+ Charge(41, "45 12", "43 10") + "wait 60;" + Charge(41, "8 48", "6 46") + "wait 90;show;click closeBtn;wait 4");
			string[] show = play.Victory(seen, 1);
			int exp = int.Parse(show.First(l => l.Contains("AddExp @")).Split('\'')[1].TrimStart('+'));
			Assert.True(exp >= 77);
			// Level 1 holds 77 experience: the rest is carried into level 2.
			Assert.Equal("2,0," + (exp - 77), play.Saved("Global.HeroInfo").GetProperty("Avery").GetString());
			Assert.Contains(show, l => l.Trim().StartsWith("Lv @") && l.Contains("label '2'"));
		}
	}

	/// <summary>A level-up in battle starts the next level's experience afresh and puts the gear's resist and speed on once.</summary>
	[Fact]
	public void ALevelUpInBattleStartsTheNextLevelsExperienceAfreshAndAppliesTheGearOnce()
	{
		using (Play play = Play.Unlocked(1))
		{
			play.Edit("Global.Items_Avery", "26", "clothINo");
			InBattle(play, avery =>
			{
				float resist = avery.PhysicalResist, speed = avery.NavAge.speed;
				avery.addExp(50, avery.Lv);
				avery.addExp(avery.ExpBase, avery.Lv);
				int lv = avery.Lv;
				avery.addExp(avery.ExpBase - 10, avery.Lv);
				Assert.Equal(2, lv);
				Assert.Equal(lv, avery.Lv);
				Assert.Equal(resist, avery.PhysicalResist);
				Assert.Equal(speed, avery.NavAge.speed);
			});
		}
	}

	[Fact]
	public void AHitLosesTheDefenceAndTheResistOfItsKindAndACriticalDoublesIt()
	{
		using (Play play = Play.Unlocked(1))
			InBattle(play, avery =>
			{
				CharecterBaseScript foe = Global.enemy[0];
				foe.HPValue = foe.HPValueBase = 1000;
				foe.defenseValue = 3;
				foe.PhysicalResist = 2;
				foe.MagicResist = 5;
				foe.behit(20, avery.gameObject);
				Assert.Equal(985, foe.HPValue);
				foe.behit(20, avery.gameObject, null, Resist.Magic);
				Assert.Equal(973, foe.HPValue);
				foe.behit(4, avery.gameObject);
				Assert.InRange(973 - foe.HPValue, 2, 5);

				foe.defenseValue = foe.PhysicalResist = 0;
				foe.HPValue = 1000;
				avery.attackValueL = avery.attackValueH = 10;
				avery.damage = avery.damageLv = 0;
				avery.attackObject = foe.gameObject;
				avery.criticalTep = -1;
				avery.doAttack();
				Assert.Equal(990, foe.HPValue);
				avery.criticalTep = 100;
				avery.doAttack();
				Assert.InRange(990 - foe.HPValue, 20, 25);
			});
	}
}
