using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Chapter 3 (3-1 ... 3-6, 3-8) and the ending, each reached from its enemy on the map (a profile at chapter 3,
/// Avery saved a few steps from that enemy). The victories run in this process: the foes that level-1 heroes cannot beat
/// are struck down and the levels' own scripts decide the rest; 3-8's dialogues and lanterns are played.</summary>
public class Chapter3Tests
{
	static Play Near(float x, float z, int unlock)
	{
		Play play = new Play();
		play.Run("wait 1");
		play.Edit("Global.LevelUnlock", unlock);
		play.Edit("Global.heroVec3", new { x = x - 5, y = 3.25, z });
		play.Edit("Global.CamVec3", new { x = x + 0.52, y = 65, z = z - 54.91 });
		return play;
	}
	static string Route(float x, float z) { return FormattableString.Invariant($"tap {x} {z};wait 3;click fight;wait 8"); }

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
	static void StrikeFoes()
	{
		CharecterBaseScript hero = Global.myteam.First(c => c.HPValue > 0);
		foreach (CharecterBaseScript foe in Global.enemy.ToList()) foe.behit(99999, hero.gameObject);
	}
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>Victor shows, its money is saved, and its button leads on (to the map, or after 3-8 to the ending).</summary>
	static void Won(Play play, string next = "upgrade")
	{
		for (int t = 0; t < 30 && !Shown("closeBtn"); t++) Engine.Run(1);
		Assert.True(Shown("Victor(Clone)"));
		int money = int.Parse(Device.Show().Split('\n').First(l => l.Contains("Money @")).Split('\'')[1]);
		Assert.True(money > 0);
		Assert.Equal(money, play.Saved("Global.Coins").GetInt32());
		Do("click closeBtn;wait 4");
		Assert.Equal(next, Engine.LoadedScene);
	}

	[Theory]
	[InlineData("3-1", 116, -5.5f)]
	[InlineData("3-2", 128, -11.5f)]
	[InlineData("3-3", 140, -5.5f)]
	[InlineData("3-4", 152, -11.5f)]
	[InlineData("3-5", 164, -5.5f)]
	public void WhenNoMonsterIsLeftTheLevelIsWon(string level, float x, float z)
	{
		using (Play play = Near(x, z, 4))
			InProcess(play, Route(x, z), () =>
			{
				Assert.Equal(level, Engine.LoadedScene);
				Assert.True(Global.enemy.Count > 15);
				Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(CrystalScript)));
				StrikeFoes();
				Won(play);
			});
	}

	[Fact]
	public void Level36IsWonWhenTheWavesAreOverAndNoFoeIsLeft()
	{
		using (Play play = Near(176, -11.5f, 4))
			InProcess(play, Route(176, -11.5f), () =>
			{
				Assert.Equal("3-6", Engine.LoadedScene);
				for (int t = 0; t < 220; t += 5) { Engine.Run(5); StrikeFoes(); }
				Assert.False(Shown("Victor(Clone)"));
				for (int t = 0; t < 120 && !Shown("Victor(Clone)"); t++) { Engine.Run(1); StrikeFoes(); }
				Won(play);
			});
	}

	const string Talk = "tap MainContent/content;wait 3;";

	[Fact]
	public void Level38TalksWinsTheLanternsBeatsTheBossUnlocksTheEndingAndLeadsToIt()
	{
		using (Play play = Near(188, -5.5f, 4))
			InProcess(play, Route(188, -5.5f), () =>
			{
				Assert.Equal("3-8", Engine.LoadedScene);
				Do(string.Concat(Enumerable.Repeat(Talk, 7)) + "swipe Avery 63.13 6.3;swipe Jessie 72.47 14.86;swipe Aaron 70.95 -3.27");
				Assert.InRange(Global.lanternTime, 110, 120);
				for (int t = 0; t < 150 && !Shown("DHK(Clone)"); t++) { Engine.Run(1); StrikeFoes(); }
				Assert.True(Global.Lantern[TeamEnum.A] > Global.Lantern[TeamEnum.C]);
				Do(Talk + "wait 4;" + Talk + "wait 3");
				CharecterBaseScript boss = Global.enemy.Single(c => c.Chartcer == CharecterEnum.EN3Boss);
				boss.behit(99999, Global.myteam[0].gameObject);
				Do("wait 66");
				Assert.Equal(5, play.Saved("Global.LevelUnlock").GetInt32());
				Do(string.Concat(Enumerable.Repeat(Talk, 7)));
				Won(play, "continu");
				Do("click back;wait 5");
				Assert.False(ContineCam.iscontine);
				Assert.Equal("upgrade", Engine.LoadedScene);
			});
	}

	[Fact]
	public void AfterThe38BossTheMapsFightOpensTheEndingWhichRatesAndGoesBack()
	{
		using (Play play = Near(188, -5.5f, 5))
		{
			string seen = play.Run(Play.ToTheMap + Route(188, -5.5f) + ";show;click rate;click back;wait 6");
			string[] ending = Play.LastShow(seen);
			Assert.Equal("== continu ==", ending[0]);
			Assert.Equal(7, ending.Count(l => l.StartsWith("Lantern @")));
			Assert.DoesNotContain(ending, l => l.StartsWith("Avery @") || l.StartsWith("EN7 @"));
			Assert.Contains("open url: itms-apps://", seen);
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
		}
	}
}
