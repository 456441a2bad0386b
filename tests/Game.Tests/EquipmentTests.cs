using System;
using System.Linq;
using Xunit;

/// <summary>The map's equipment and bag panel (right-hand button 1), from the start command.</summary>
public class EquipmentTests
{
	internal const string Open = Play.ToTheMap + "click RightBtns1;wait 1;";

	/// <summary>The line `show` printed for the nth object of that name, or the line some rows below it (its children).</summary>
	internal static string Line(string[] show, string name, int n = 0, int below = 0)
	{
		int i = -1;
		for (int k = 0; k <= n; k++) i = Array.FindIndex(show, i + 1, l => l.TrimStart().StartsWith(name + " @"));
		Assert.True(i >= 0, name + " is not shown");
		return show[i + below];
	}
	/// <summary>The show before the last one.</summary>
	internal static string[] FirstShow(string seen) { return Play.LastShow(seen.Substring(0, seen.LastIndexOf("== "))); }

	[Fact]
	public void OpeningShowsEachHerosEquipmentAndStatsAndTheHeadButtonsSwitchHeroes()
	{
		using (Play play = new Play())
		{
			string seen = play.Run(Open + "show;click HeadBtn2;wait 1;show");
			string[] avery = FirstShow(seen), jessie = Play.LastShow(seen);
			Assert.Contains("'Avery'", Line(avery, "name"));
			Assert.Contains("'7-9'", Line(avery, "atk"));
			Assert.Contains("sprite Wp_WoodenSword", Line(avery, "WeaponSlot", 0, 1));
			Assert.Contains("sprite ClothNone", Line(avery, "ClothSlot", 0, 1));
			Assert.Contains("'Jessie'", Line(jessie, "name"));
			Assert.Contains("sprite Wp_Oakwood_Staff", Line(jessie, "WeaponSlot", 0, 1));
		}
	}

	[Fact]
	public void ItemsAreEquippedAndUnequippedByDragButTheWrongHerosItemIsRefused()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			play.Edit("Global.Items", "2,0", "0");
			play.Edit("Global.Items", "3,0", "1");
			string seen = play.Run(Open + "drag ItemSlot(Clone)#1;drop WeaponSlot;wait 0.5;drag ItemSlot(Clone)#0;drop WeaponSlot;wait 0.5;"
				+ "click ItemSlot(Clone)#0;wait 0.5;show;click Back;wait 1;show");
			string[] open = FirstShow(seen);
			// Jessie's staff is red for Avery and stays in the bag; Avery's sword swaps with the one he held, and a click on
			// its cell then shows it and leaves both where they are.
			Assert.Contains("'Wp_WoodenSword'", Line(open, "itemName"));
			Assert.Contains("sprite Wp_Oakwood_Staff RGBA(1.000, 0.000, 0.000", Line(open, "ItemSlot(Clone)", 1, 1));
			Assert.Contains("sprite Wp_Longsword", Line(open, "WeaponSlot", 0, 1));
			Assert.Contains("sprite Wp_WoodenSword", Line(open, "ItemSlot(Clone)", 0, 2));
			Assert.Equal("2", play.Saved("Global.Items_Avery").GetProperty("weapINo").GetString());
			Assert.Equal("85,0", play.Saved("Global.Items").GetProperty("0").GetString());
			Assert.Equal("3,0", play.Saved("Global.Items").GetProperty("1").GetString());
			// Closing the panel dresses the map's hero again.
			Assert.StartsWith("Wp_Longsword(Clone)", Line(Play.LastShow(seen), "wuqi", 0, 1).Trim());

			string[] off = Play.LastShow(play.Run(Open + "drag WeaponSlot;drop ItemSlot(Clone)#4;wait 0.5;show"));
			Assert.Contains("sprite WeaponNone", Line(off, "WeaponSlot", 0, 1));
			Assert.Equal("0", play.Saved("Global.Items_Avery").GetProperty("weapINo").GetString());
			Assert.Equal("2,0", play.Saved("Global.Items").GetProperty("2").GetString());

			// Worn again from the bag onto the empty slot: the cell it leaves is saved as free.
			play.Run(Open + "drag ItemSlot(Clone)#2;drop WeaponSlot;wait 0.5");
			Assert.Equal("2", play.Saved("Global.Items_Avery").GetProperty("weapINo").GetString());
			Assert.Equal("", play.Saved("Global.Items").GetProperty("2").GetString());
		}
	}

	[Fact]
	public void SelectingAnItemShowsItsNameColourStatsAndPrice()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			play.Edit("Global.Items", "1,0", "0");
			string seen = play.Run(Play.ToTheMap + "click RightBtns2;wait 1;click ItemSlot(Clone)#0;wait 0.5;show;click WeaponSlot;wait 0.5;show");
			string[] show = FirstShow(seen);
			Assert.Contains("ItemSelectedBg", Line(show, "ItemSlot(Clone)", 0, 1));
			Assert.Contains("'co_ParkourJacket' RGBA(0.498, 0.498, 0.498", Line(show, "itemName"));
			Assert.Contains("'co_ParkourJacketGray'", Line(show, "txt"));
			Assert.Contains("'+10'", Line(show, "_HP"));
			Assert.Contains("'1'", Line(show, "DEFVAL"));
			Assert.Contains("'10'", Line(show, "MON"));
			Assert.Contains("'sell'", Line(show, "BuyorSellorUpgradeButton", 0, 1));
			// A hero's worn item shows its details with no buy or sell button.
			Assert.Contains("'Wp_WoodenSword'", Line(Play.LastShow(seen), "itemName"));
			Assert.DoesNotContain(Play.LastShow(seen), l => l.Contains("BuyorSellorUpgradeButton"));
		}
	}

	[Fact]
	public void ALockedBagPageIsUnlockedFor10000CoinsAndRefusedWithFewer()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			play.Edit("Global.Coins", 9999);
			string[] show = Play.LastShow(play.Run(Open + "click PackageBtn2;wait 1;click UnlockYes;wait 1;show"));
			Assert.Contains(show, l => l.StartsWith("TitNOmoney(Clone)"));
			Assert.Equal(1, play.Saved("Global.ItemsUnLock").GetInt32());

			play.Edit("Global.Coins", 10050);
			show = Play.LastShow(play.Run(Open + "click PackageBtn2;wait 1;click UnlockYes;wait 1;click PackageBtn2;wait 1;show"));
			Assert.Equal(2, play.Saved("Global.ItemsUnLock").GetInt32());
			Assert.Equal(50, play.Saved("Global.Coins").GetInt32());
			Assert.Equal(-682.1f, Play.Position(show, "PackageStorage")[0], 1);
		}
	}

	[Fact]
	public void BackClosesThePanelAndGivesTheInputBackToTheMap()
	{
		using (Play play = new Play())
		{
			string seen = play.Run(Open + "click RightBtns3;click Back;wait 1;show;click RightBtns1;wait 1;show");
			Assert.Contains("no input: UICamera UI Root is disabled", seen.Substring(0, seen.IndexOf("== ")));
			Assert.Equal(7000, Play.Position(FirstShow(seen), "pn")[0]);
			Assert.DoesNotContain("no input", seen.Substring(seen.IndexOf("== ")));
			Assert.Equal(-70, Play.Position(Play.LastShow(seen), "pn")[0]);
		}
	}
}
