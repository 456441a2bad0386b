using System;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Chapter 2, each level reached from the map's fight (a profile at LevelUnlock 3): lost by play (the monsters
/// come and the heroes fall), then won in this process, where the monsters fall by a hit the test deals and the game's own
/// code decides the rest.</summary>
public class Chapter2Tests
{
	internal static string ToLevel(float x, float z) { return FormattableString.Invariant($"tap -26 -25;wait 4;tap {x} -25;wait 25;tap {x} {z};wait 5;click fight;wait 8;"); }


	[Theory]
	[InlineData("2-1", 56, -11.5f, 90)]
	[InlineData("2-2", 68, -5.5f, 120)]
	[InlineData("2-3", 80, -11.5f, 90)]
	[InlineData("2-4", 92, -5.5f, 180)]
	public void ALevelIsLostWhenTheHeroesFallAndWonWhenNoMonsterIsLeft(string level, float x, float z, int lost)
	{
		using (Play play = Play.Unlocked(3))
		{
			string seen = play.Run(Play.ToTheMap + ToLevel(x, z) + "wait " + lost + ";show;click loseBtn;wait 5");
			string[] show = Play.LastShow(seen);
			Assert.StartsWith("== " + level, show[0]);
			Assert.Contains(show, l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());

			play.InProcess(ToLevel(x, z), () =>
			{
				Assert.Equal(level, Engine.LoadedScene);
				Assert.True(Play.StrikeUntil("Victor(Clone)", 400));
				play.Won();
			});
		}
	}

	/// <summary>Reads `lines` lines of dialogue: waits for a box whose line has typed out, then taps to go on.</summary>
	static void Talk(int lines)
	{
		for (int i = 0; i < lines; i++)
		{
			for (int t = 0; t < 120; t++)
			{
				Engine.Run(0.5f);
				GameObject box = GameObject.Find("DHK(Clone)");
				if (box != null && box.GetComponentInChildren<TypewriterEffect>() == null) break;
			}
			Device.Execute("tap 0 0");
		}
		Engine.Run(1);
	}

	[Fact]
	public void TheBossOfLevel28FallsBeyondTheBrokenBridgeAndChapter3IsUnlocked()
	{
		using (Play play = Play.Unlocked(3))
			play.InProcess(ToLevel(104, -11.5f), () =>
			{
				Assert.Equal("2-8", Engine.LoadedScene);
				Talk(4);
				Assert.Equal(14, Global.enemy.Count);
				Device.Execute("swipe Avery 150 85");
				Assert.True(Play.StrikeUntil("DHK(Clone)", 200));
				Talk(3);
				Device.Execute("swipe Avery 300 79");
				Engine.Run(55);
				Talk(3);
				// The ice took all but Avery, who crossed the bridge before it broke.
				Assert.Equal(new[] { CharecterEnum.Avery }, Global.myteam.Where(c => c != null && c.HPValue > 0 && c.Chartcer != CharecterEnum.Crystal).Select(c => c.Chartcer));
				Assert.True(Play.StrikeUntil("DHK(Clone)", 20));
				Talk(3);
				Assert.True(Play.StrikeUntil("Victor(Clone)", 10));
				Engine.Run(8);
				Assert.Equal(4, play.Saved("Global.LevelUnlock").GetInt32());
				Assert.True(play.Saved("Global.Coins").GetInt32() > 0);
			});
	}
}
