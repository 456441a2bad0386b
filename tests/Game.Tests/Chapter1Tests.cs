using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Levels 1-2A, 1-4, 1-5 and 1-8, each reached from the map's enemy (a profile whose first level is won) and
/// played to its end: 1-2A lost by play; the victories in this process, where the foes that level-1 heroes cannot beat
/// are struck down and the levels' own scripts decide the rest.</summary>
public class Chapter1Tests
{
	const string To12A = "tap -10 -20;wait 5;tap -4 -5.5;wait 6;click fight;wait 8";
	const string East = "tap -10 -20;wait 4;tap 10 -20;wait 5;";
	const string To14 = East + "tap 20 -5.5;wait 5;click fight;wait 8";
	const string To15 = East + "tap 30 -20;wait 5;tap 32 -11.5;wait 4;click fight;wait 8";
	const string To18 = East + "tap 30 -20;wait 5;tap 44 -20;wait 4;tap 44 -5.5;wait 6;click fight;wait 8";

	static Play Unlocked()
	{
		Play play = new Play();
		play.Run("wait 1");
		play.Edit("Global.LevelUnlock", 1);
		return play;
	}

	[Fact]
	public void Level12AIsLostWhenTheHeroesFallAndItsButtonGoesBackToTheMap()
	{
		using (Play play = Unlocked())
		{
			string seen = play.Run(Play.ToTheMap + To12A + ";show;swipe Avery 0 -5;swipe Jessie -2 -3;swipe Aaron -2 -7;wait 8;"
				+ "swipe Avery 20 -8;swipe Jessie 18 -6;swipe Aaron 18 -10;wait 120;show;click loseBtn;wait 5");
			string[] first = seen.Split("== ")[1].Split('\n');
			Assert.Equal(15, first.Count(l => l.StartsWith("EN1 @") || l.StartsWith("EN2 @")));
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		}
	}

	/// <summary>The title, the map and the commands in this process; then act, in the level reached.</summary>
	static void InProcess(Play play, string commands, Action act)
	{
		string was = Settings.DataFolder;
		try
		{
			Settings.DataFolder = play.Data;
			Engine.Output = TextWriter.Null;
			Engine.Reset();
			Program.Register();
			Engine.LoadNow("index");
			Do(Play.ToTheMap + commands);
			act();
		}
		finally { Engine.Quit(); Engine.Reset(); Settings.DataFolder = was; Engine.Output = Console.Out; }
	}
	static void Do(string commands) { foreach (string c in commands.Split(';')) Device.Execute(c); }
	/// <summary>Strikes down every foe (a hero's blow), as a stronger team would.</summary>
	static void StrikeFoes()
	{
		CharecterBaseScript hero = Global.myteam.First(c => c.HPValue > 0);
		foreach (CharecterBaseScript foe in Global.enemy.ToList()) foe.behit(99999, hero.gameObject);
	}
	/// <summary>The line the dialogue box shows.</summary>
	static void Says(string key) { Assert.Contains(Device.Show().Split('\n'), l => l.Contains("content @") && l.Contains("'" + key + "'")); }
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>Victor shows, its money is saved, and its button goes back to the map.</summary>
	static void Won(Play play)
	{
		Engine.Run(12);
		Assert.True(Shown("Victor(Clone)"));
		int money = int.Parse(Device.Show().Split('\n').First(l => l.Contains("Money @")).Split('\'')[1]);
		Assert.True(money > 0);
		Assert.Equal(money, play.Saved("Global.Coins").GetInt32());
		Device.Execute("click closeBtn");
		Engine.Run(4);
		Assert.Equal("upgrade", Engine.LoadedScene);
	}

	[Theory]
	[InlineData("1-2A", To12A)]
	[InlineData("1-4", To14)]
	public void WhenNoMonsterIsLeftTheLevelIsWon(string level, string route)
	{
		using (Play play = Unlocked())
			InProcess(play, route, () =>
			{
				Assert.Equal(level, Engine.LoadedScene);
				Assert.True(Global.enemy.Count >= 14);
				StrikeFoes();
				Won(play);
			});
	}

	[Fact]
	public void Level15IsWonWhenTheWavesAreOverAndNoFoeIsLeft()
	{
		using (Play play = Unlocked())
			InProcess(play, To15, () =>
			{
				Assert.Equal("1-5", Engine.LoadedScene);
				for (int t = 0; t < 250; t += 5)
				{
					Engine.Run(5);
					StrikeFoes();
					Assert.False(Shown("Victor(Clone)"));
				}
				for (int t = 0; t < 20 && !Shown("Victor(Clone)"); t++) { Engine.Run(1); StrikeFoes(); }
				Won(play);
			});
	}

	[Fact]
	public void Level18OpensTheGateBeatsTheWavesAndTheBossAndUnlocksChapter2()
	{
		using (Play play = Unlocked())
			InProcess(play, To18, () =>
			{
				Assert.Equal("1-8", Engine.LoadedScene);
				Do("wait 3;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 4");
				Says("level1_8_5");
				Do("tap content;wait 2");
				Assert.Equal(4, Global.enemy.Count);
				StrikeFoes();
				Do("swipe Avery Gate;wait 22");
				Assert.False(Shown("Gate"));
				Says("level1_8_6");
				Do("tap content;wait 2");
				for (int t = 0; t < 300 && !Shown("DHK(Clone)"); t += 2) { Engine.Run(2); StrikeFoes(); }
				Says("level1_8_7");
				Do("tap content;wait 3;tap content;wait 3");
				Assert.Equal(1, play.Saved("Global.LevelUnlock").GetInt32());
				foreach (CharecterBaseScript boss in Global.enemy.Where(c => c.Chartcer == CharecterEnum.EN1Boss).ToList()) boss.behit(99999, Global.myteam[0].gameObject);
				Do("wait 6");
				Says("level1_8_9");
				Do("tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content;wait 2;tap content");
				Assert.Equal(3, play.Saved("Global.LevelUnlock").GetInt32());
				Won(play);
			});
	}
}
