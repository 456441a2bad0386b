using Xunit;

public class MapTests
{
	[Fact]
	public void AveryWalksWhereTheGroundIsTappedAndARestartPutsHimBack()
	{
		using (Play play = new Play())
		{
			string seen = play.Run(Play.ToTheMap + "tap -30 -20;wait 5;show;tap -20 -5;wait 5;show");
			float[] first = Play.Position(Play.LastShow(seen.Substring(0, seen.LastIndexOf("== upgrade"))), "Avery");
			float[] second = Play.Position(Play.LastShow(seen), "Avery");
			Assert.InRange(first[0], -31.5f, -28.5f);
			Assert.InRange(first[2], -21.5f, -18.5f);
			Assert.InRange(second[0], -21.5f, -18.5f);
			Assert.InRange(second[2], -6.5f, -3.5f);
			float[] back = Play.Position(Play.LastShow(play.Run(Play.ToTheMap + "show")), "Avery");
			Assert.Equal(second[0], back[0], 1);
			Assert.Equal(second[2], back[2], 1);
		}
	}
}
