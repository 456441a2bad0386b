/*
 * Drives the map through the game process: taps walk Avery to the tapped ground and his spot
 * carries into a new run, chests put an item in the bag unless it is full, and an enemy offers
 * flee or fight.
 */
using System.Linq;
using Xunit;

public class MapTests
{
	[Fact]
	public void AveryWalksWhereTheGroundIsTappedAndARestartPutsHimBack()
	{
		using (Play play = new Play())
		{
			string seen = play.Run(Play.ToTheMap + "tap -30 -20;wait 5;show;tap -20 -5;wait 5;show");
			// The output holds two shows; cutting at the last '== upgrade' header leaves the first
			// one last.
			float[] first = Play.Position(Play.LastShow(seen.Substring(0, seen.LastIndexOf("== upgrade"))), "Avery");
			float[] second = Play.Position(Play.LastShow(seen), "Avery");
			Assert.InRange(first[0], -31.5f, -28.5f);
			Assert.InRange(first[2], -21.5f, -18.5f);
			Assert.InRange(second[0], -21.5f, -18.5f);
			Assert.InRange(second[2], -6.5f, -3.5f);
			// A new run on the same data folder starts Avery where the last run left him, to one
			// decimal place.
			float[] back = Play.Position(Play.LastShow(play.Run(Play.ToTheMap + "show")), "Avery");
			Assert.Equal(second[0], back[0], 1);
			Assert.Equal(second[2], back[2], 1);
		}
	}

	[Fact]
	public void WalkingIntoAChestPutsAnItemInTheFirstFreeCellAndAFullBagRefuses()
	{
		using (Play play = new Play())
		{
			string seen = play.Run(Play.ToTheMap + "tap -24 -30;wait 8;show");
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("GetItemTit(Clone)"));
			// Value 2 is absent from the saved Global.boxes after the chest, and bag cell 0 holds
			// an entry shaped 'number,0'.
			Assert.DoesNotContain(2, play.Saved("Global.boxes").EnumerateArray().Select(e => e.GetInt32()));
			Assert.Matches("^[0-9]+,0$", play.Saved("Global.Items").GetProperty("0").GetString());

			// Cells 0 to 14 are filled so the second chest finds no free cell: it shows
			// NomorePackage and 3 stays in Global.boxes.
			for (int i = 0; i < 15; i++) play.Edit("Global.Items", "1,0", i.ToString());
			seen = play.Run(Play.ToTheMap + "tap -16 -30;wait 8;show");
			Assert.Contains("NomorePackage", seen);
			Assert.Contains(3, play.Saved("Global.boxes").EnumerateArray().Select(e => e.GetInt32()));
		}
	}

	[Fact]
	public void MeetingAnEnemyOffersFleeOrFightAndFightLoadsItsLevel()
	{
		using (Play play = new Play())
		{
			string[] first = Play.LastShow(play.Run(Play.ToTheMap + "show"));
			Assert.Contains(first, l => l.StartsWith("1-1 @"));
			Assert.DoesNotContain(first, l => l.StartsWith("1-3 @"));
			play.Edit("Global.LevelUnlock", 1);
			// Flee closes the pop-up; walking off and back onto the enemy, then fight, loads level
			// 1-3 after the loading scene.
			string seen = play.Run(Play.ToTheMap + "tap 8 -11.5;wait 5;show;click flee;wait 1;tap -6 -11.5;wait 4;show;tap 8 -11.5;wait 4;click fight;wait 6");
			string[] met = Play.LastShow(seen.Substring(0, seen.LastIndexOf("== upgrade")));
			Assert.Contains(met, l => l.Contains("mlv") && l.Contains("'1'"));
			Assert.Contains(met, l => l.Contains("bossormonster") && l.Contains("'EnemuesEncountered'"));
			Assert.DoesNotContain(Play.LastShow(seen), l => l.Contains("ENEMYCamera"));
			Assert.True(seen.LastIndexOf("-- scene loadingSense") < seen.LastIndexOf("-- scene 1-3"));
			// Back on the map, Avery stands where he met the enemy, with no pop-up until he walks off and onto it again.
			seen = play.Run(Play.ToTheMap + "show;tap -6 -11.5;wait 4;tap 8 -11.5;wait 4;show");
			string[] back = EquipmentTests.FirstShow(seen);
			Assert.InRange(Play.Position(back, "Avery")[0], 6f, 10f);
			Assert.DoesNotContain(back, l => l.Contains("ENEMYCamera"));
			Assert.Contains(Play.LastShow(seen), l => l.Contains("ENEMYCamera"));
		}
	}
}
