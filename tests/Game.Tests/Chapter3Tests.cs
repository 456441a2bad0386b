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


	[Theory]
	[InlineData("3-1", 116, -5.5f)]
	[InlineData("3-2", 128, -11.5f)]
	[InlineData("3-3", 140, -5.5f)]
	[InlineData("3-4", 152, -11.5f)]
	[InlineData("3-5", 164, -5.5f)]
	public void WhenNoMonsterIsLeftTheLevelIsWon(string level, float x, float z)
	{
		using (Play play = Near(x, z, 4))
			play.InProcess(Route(x, z), () =>
			{
				Assert.Equal(level, Engine.LoadedScene);
				Assert.True(Global.enemy.Count > 15);
				Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(typeof(CrystalScript)));
				Play.StrikeFoes();
				play.Won();
			});
	}

	[Fact]
	public void Level36IsWonWhenTheWavesAreOverAndNoFoeIsLeft()
	{
		using (Play play = Near(176, -11.5f, 4))
			play.InProcess(Route(176, -11.5f), () =>
			{
				Assert.Equal("3-6", Engine.LoadedScene);
				for (int t = 0; t < 220; t += 5) { Engine.Run(5); Play.StrikeFoes(); }
				Assert.False(Play.Shown("Victor(Clone)"));
				for (int t = 0; t < 120 && !Play.Shown("Victor(Clone)"); t++) { Engine.Run(1); Play.StrikeFoes(); }
				play.Won();
			});
	}

	const string Talk = "tap MainContent/content;wait 3;";

	[Fact]
	public void Level38TalksWinsTheLanternsBeatsTheBossUnlocksTheEndingAndLeadsToIt()
	{
		using (Play play = Near(188, -5.5f, 4))
			play.InProcess(Route(188, -5.5f), () =>
			{
				Assert.Equal("3-8", Engine.LoadedScene);
				Play.Do(string.Concat(Enumerable.Repeat(Talk, 7)) + "swipe Avery 63.13 6.3;swipe Jessie 72.47 14.86;swipe Aaron 70.95 -3.27");
				Assert.InRange(Global.lanternTime, 110, 120);
				for (int t = 0; t < 150 && !Play.Shown("DHK(Clone)"); t++) { Engine.Run(1); Play.StrikeFoes(); }
				Assert.True(Global.Lantern[TeamEnum.A] > Global.Lantern[TeamEnum.C]);
				Play.Do(Talk + "wait 4;" + Talk + "wait 3");
				CharecterBaseScript boss = Global.enemy.Single(c => c.Chartcer == CharecterEnum.EN3Boss);
				boss.behit(99999, Global.myteam[0].gameObject);
				Play.Do("wait 66");
				Assert.Equal(5, play.Saved("Global.LevelUnlock").GetInt32());
				Play.Do(string.Concat(Enumerable.Repeat(Talk, 7)));
				play.Won("continu");
				Play.Do("click back;wait 5");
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
