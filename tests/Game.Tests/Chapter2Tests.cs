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
	static string ToLevel(float x, float z) { return FormattableString.Invariant($"{Play.ToTheMap}tap -26 -25;wait 4;tap {x} -25;wait 25;tap {x} {z};wait 5;click fight;wait 8;"); }

	static Play Unlocked()
	{
		Play play = new Play();
		play.Run("wait 1");
		play.Edit("Global.LevelUnlock", 3);
		return play;
	}

	/// <summary>The map's fight to the level in this process (on the play's data folder), then the test's own acts.</summary>
	static void InLevel(Play play, string level, float x, float z, Action act)
	{
		string was = Settings.DataFolder;
		try
		{
			Settings.DataFolder = play.Data;
			Engine.Output = TextWriter.Null;
			Engine.Reset();
			Program.Register();
			Engine.LoadNow("index");
			foreach (string command in ToLevel(x, z).Split(';')) Device.Execute(command);
			Assert.Equal(level, Engine.LoadedScene);
			act();
		}
		finally { Engine.Quit(); Engine.Reset(); Settings.DataFolder = was; Engine.Output = Console.Out; }
	}
	static bool Seen(string name) { return GameObject.Find(name) != null; }
	/// <summary>Runs up to `seconds`, each second felling every monster left, until `name` shows.</summary>
	static bool FellUntil(string name, float seconds)
	{
		for (float t = 0; t < seconds && !Seen(name); t++)
		{
			foreach (CharecterBaseScript foe in Global.enemy.Where(e => e != null && e.HPValue > 0).ToList()) foe.behit(99999, null);
			Engine.Run(1);
		}
		return Seen(name);
	}

	[Theory]
	[InlineData("2-1", 56, -11.5f, 90)]
	[InlineData("2-2", 68, -5.5f, 120)]
	[InlineData("2-3", 80, -11.5f, 90)]
	[InlineData("2-4", 92, -5.5f, 180)]
	public void ALevelIsLostWhenTheHeroesFallAndWonWhenNoMonsterIsLeft(string level, float x, float z, int lost)
	{
		using (Play play = Unlocked())
		{
			string seen = play.Run(ToLevel(x, z) + "wait " + lost + ";show;click loseBtn;wait 5");
			string[] show = Play.LastShow(seen);
			Assert.StartsWith("== " + level, show[0]);
			Assert.Contains(show, l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());

			InLevel(play, level, x, z, () =>
			{
				Assert.True(FellUntil("Victor(Clone)", 400));
				Engine.Run(8);
				Assert.True(play.Saved("Global.Coins").GetInt32() > 0);
				Device.Execute("click closeBtn");
				Engine.Run(4);
				Assert.Equal("upgrade", Engine.LoadedScene);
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
		using (Play play = Unlocked())
			InLevel(play, "2-8", 104, -11.5f, () =>
			{
				Talk(4);
				Assert.Equal(14, Global.enemy.Count);
				Device.Execute("swipe Avery 150 85");
				Assert.True(FellUntil("DHK(Clone)", 200));
				Talk(3);
				Device.Execute("swipe Avery 300 79");
				Engine.Run(55);
				Talk(3);
				// The ice took all but Avery, who crossed the bridge before it broke.
				Assert.Equal(new[] { CharecterEnum.Avery }, Global.myteam.Where(c => c != null && c.HPValue > 0 && c.Chartcer != CharecterEnum.Crystal).Select(c => c.Chartcer));
				Assert.True(FellUntil("DHK(Clone)", 20));
				Talk(3);
				Assert.True(FellUntil("Victor(Clone)", 10));
				Engine.Run(8);
				Assert.Equal(4, play.Saved("Global.LevelUnlock").GetInt32());
				Assert.True(play.Saved("Global.Coins").GetInt32() > 0);
			});
	}
}
