/*
 * Checks the title screen from a fresh profile: what the first start writes to the save and how a
 * second start reads it back. Also checks the options pop-up and its saved music and sound
 * switches, the language taken from Settings.Language, and the start button's path through the
 * intro and loading to the map. Most tests run scripts through Play and read the save; the
 * language test calls Global.setLanguage directly and restores the setting in finally.
 */
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void FirstStartMakesTheProfileAndTheNextStartReadsIt()
	{
		using (Play play = new Play())
		{
			string first = play.Run("wait 1");
			// The first start logs this marker and writes the default profile, and the second
			// start logs a different one.
			Assert.Contains("ddddddd---", first);
			Assert.Equal("1,100,0", play.Saved("Global.HeroInfo").GetProperty("Cavalry").GetString());
			Assert.Equal("85", play.Saved("Global.Items_Avery").GetProperty("weapINo").GetString());
			Assert.Equal("3", play.Saved("Global.Items_Jessie").GetProperty("weapINo").GetString());
			Assert.Equal("9", play.Saved("Global.Items_Aaron").GetProperty("weapINo").GetString());
			// All 45 bag cells start empty.
			Assert.Equal(45, play.Saved("Global.Items").EnumerateObject().Count(p => p.Value.GetString() == ""));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());

			string second = play.Run("wait 1");
			Assert.Contains("nnnnnnnnnnnnoooddddddd---", second);
		}
	}

	[Fact]
	public void OptionsTurnTheMusicAndSoundOffAndKeepItAfterARestart()
	{
		using (Play play = new Play())
		{
			// Turns both switches off and waits for the volume to settle before the show.
			string seen = play.Run("wait 1;click OptinsBtn;wait 1;click music;click sound;wait 2;show");
			string[] show = Play.LastShow(seen);
			Assert.Contains(show, l => l.Contains("music") && l.Contains("checkbox unchecked"));
			Assert.Contains(show, l => l.StartsWith("Bgsound(Clone)") && l.Contains("volume 0.00"));
			Assert.False(play.Saved("Global.MusicEff").GetBoolean());
			Assert.False(play.Saved("Global.SoundEff").GetBoolean());
			// While the pop-up is open the title takes no input.
			Assert.Contains("no input: UICamera UI Root is disabled", play.Run("wait 1;click OptinsBtn;wait 1;click StartBtn"));

			// A new run that reopens options still shows sound unchecked, so the switch survived
			// the restart.
			show = Play.LastShow(play.Run("wait 1;click OptinsBtn;wait 1;show"));
			Assert.Contains(show, l => l.Contains("sound") && l.Contains("checkbox unchecked"));
			// Turns music back on, closes the pop-up, then presses MoreBtn, which calls
			// ChartBoost.
			string back = play.Run("wait 1;click OptinsBtn;wait 1;click music;wait 2;click CloseBtn;wait 1;click MoreBtn;wait 1;show");
			Assert.True(play.Saved("Global.MusicEff").GetBoolean());
			Assert.Contains("ChartBoost: showMoreApps", back);
			Assert.DoesNotContain(Play.LastShow(back), l => l.Contains("OptionsTit"));
		}
	}

	[Fact]
	public void TheSystemLanguagePicksTheLocalizationLanguage()
	{
		string was = Settings.Language;
		try
		{
			// Chinese maps to Chinese, while French gives English.
			Settings.Language = "Chinese";
			Global.setLanguage();
			Assert.Equal("Chinese", Localization.instance.currentLanguage);
			Settings.Language = "French";
			Global.setLanguage();
			Assert.Equal("English", Localization.instance.currentLanguage);
		}
		finally { Settings.Language = was; }
	}

	[Fact]
	public void TheStartButtonPlaysTheIntroAndGoesThroughLoadingToTheMap()
	{
		using (Play play = new Play())
		{
			string seen = play.Run("wait 1;click StartBtn;wait 3;show;wait 12");
			// The intro line xumu must be on screen in the last show before the loading scene
			// starts, and the loading scene must come before the upgrade scene.
			Assert.Contains(Play.LastShow(seen.Substring(0, seen.IndexOf("-- scene loadingSense"))), l => l.Trim().StartsWith("xumu"));
			Assert.True(seen.IndexOf("-- scene loadingSense") < seen.IndexOf("-- scene upgrade"));
		}
	}
}
