using System;
using System.Linq;
using Xunit;

/// <summary>Chapter 2, each level reached from the map's fight (a profile at LevelUnlock 3) and lost by play: the monsters
/// come and the heroes fall (the victories are played in Chapter2PlayTests, Level24PlayTests and Level28PlayTests).</summary>
public class Chapter2Tests
{
	internal static string ToLevel(float x, float z) { return FormattableString.Invariant($"tap -26 -25;wait 4;tap {x} -25;wait 25;tap {x} {z};wait 4.97;click fight;wait 8;"); }

	[Theory]
	[InlineData("2-1", 56, -11.5f, 90)]
	[InlineData("2-2", 68, -5.5f, 120)]
	[InlineData("2-3", 80, -11.5f, 90)]
	[InlineData("2-4", 92, -5.5f, 180)]
	public void ALevelIsLostWhenTheHeroesFall(string level, float x, float z, int lost)
	{
		using (Play play = Play.Unlocked(3))
		{
			string seen = play.Run(Play.ToTheMap + ToLevel(x, z) + "wait " + lost + ";show;click loseBtn;wait 5");
			string[] show = Play.LastShow(seen);
			Assert.StartsWith("== " + level, show[0]);
			Assert.Contains(show, l => l.StartsWith("Lose(Clone)"));
			Assert.EndsWith("-- scene upgrade", seen.Trim().Split('\n').Last(l => l.StartsWith("-- scene")));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());
		}
	}
}
