/*
 * Drives the game through scripted commands from the start and checks the store, weapon upgrades,
 * the ShenBin unit upgrades and the coin shop. Checks use both what a show dump prints and the
 * values read back from the save. Most tests open a Play, seed the save with Edit where a case
 * needs coins, items or levels, run a script, then compare labels, sprites and saved values. The
 * paid-purchase test instead drives Engine and Device directly over a temporary data folder. Line
 * and FirstShow come from EquipmentTests through the static using.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using Xunit;
using static EquipmentTests;

/// <summary>The store in the equipment panel, item and ShenBin upgrades and the coin shop, from the start command.</summary>
public class StoreTests
{
	/// <summary>
	/// Shared script prefix: reach the map, open the store panel with RightBtns2 and give it a
	/// second to appear.
	/// </summary>
	const string Store = Play.ToTheMap + "click RightBtns2;wait 1;";
	/// <summary>
	/// Returns the text between the first two single quotes, so "MON [label '120']" gives 120; a
	/// line with no quote throws IndexOutOfRangeException.
	/// </summary>
	static string Text(string line) { return line.Split('\'')[1]; }
	/// <summary>
	/// Takes what follows "[sprite " (eight characters) and trims trailing brackets, so "...
	/// [sprite Wp_Longsword]" gives Wp_Longsword.
	/// </summary>
	static string Sprite(string line) { return line.Substring(line.IndexOf("[sprite ") + 8).TrimEnd(']'); }

	[Fact]
	public void TheStoreListsItemsForTheHeroesLevelsAndRefreshesFor100Coins()
	{
		using (Play play = new Play())
		{
			// One show before the refresh and one after it, so the offer and the refusal can both
			// be read.
			string seen = play.Run(Store + "show;click RefreashBtn;wait 1;show");
			string[] store = FirstShow(seen);
			string[] levelOne = { "co_ParkourJacket", "Wp_Longsword", "Wp_Oakwood_Staff", "co_RoseElvenDress", "co_CottonCoat", "Ri_Ring_of_Protection", "Ne_Beast_bone_necklace",
				"Ne_Iron_Necklace", "Wp_Obsidian", "Ri_Ceremonial_Ring", "Ri_Ring_of_Speed", "Ne_Necklace_of_Life", "co_FlowerFairyDress", "Wp_WoodenSword" };
			// Reads the sprite of each of the twelve store cells from the first show and drops
			// blackBg, the look of an empty cell, leaving only the items on offer.
			string[] items = Enumerable.Range(0, 12).Select(i => Sprite(Line(store, "StoreSlot(Clone)", i, 1))).Where(s => s != "blackBg").ToArray();
			// Between ten and twelve cells may be filled, and every item must come from the pool
			// listed above.
			Assert.InRange(items.Length, 10, 12);
			Assert.All(items, s => Assert.Contains(s, levelOne));
			// With zero coins the refresh raises TitNOmoney and takes nothing from the save.
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("TitNOmoney(Clone)"));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());

			// More items match than the store has cells; each draw fills the cells without going past them.
			play.Edit("Global.Coins", 550);
			// Five refreshes at 100 each take 550 down to 50.
			seen = play.Run(Store + string.Concat(Enumerable.Repeat("click RefreashBtn;wait 0.5;", 5)));
			Assert.DoesNotContain("ArgumentOutOfRange", seen);
			Assert.Equal(50, play.Saved("Global.Coins").GetInt32());
		}
	}

	[Fact]
	public void BuyingPutsTheItemInTheFirstFreeCellForItsPriceAndIsRefusedWithoutCoinsOrRoom()
	{
		using (Play play = new Play())
		{
			// The first short run creates the profile, so the save exists before Edit seeds it.
			play.Run("wait 1");
			// Filling cell 0 makes cell 1 the first free one, where a bought item must land.
			play.Edit("Global.Items", "2,0", "0");
			// Picks the first store cell, shows its price, buys and confirms, then shows the bag.
			const string buy = Store + "click StoreSlot(Clone)#0;wait 0.5;show;click BuyorSellorUpgradeButton;wait 1;click BuyYes;wait 1;show";
			string[] none = Play.LastShow(play.Run(buy));
			// With no coins the buy is refused and cell 1 stays empty.
			Assert.Contains(none, l => l.StartsWith("TitNOmoney(Clone)"));
			Assert.Equal("", play.Saved("Global.Items").GetProperty("1").GetString());

			play.Edit("Global.Coins", 1000);
			string seen = play.Run(buy);
			string[] picked = FirstShow(seen);
			string item = Sprite(Line(picked, "StoreSlot(Clone)", 0, 1));
			// The price comes from the MON label of the first show, so a shown 120 must leave 880
			// in the save.
			Assert.Equal(1000 - int.Parse(Text(Line(picked, "MON"))), play.Saved("Global.Coins").GetInt32());
			Assert.Contains("sprite " + item, Line(Play.LastShow(seen), "ItemSlot(Clone)", 1, 1));
			// The new entry's second field is 0, like the seeded "2,0".
			Assert.EndsWith(",0", play.Saved("Global.Items").GetProperty("1").GetString());

			// With three rows unlocked and all 45 cells seeded, there is no room, so the buy ends
			// in the NomorePackage alert.
			play.Edit("Global.ItemsUnLock", 3);
			play.Edit("Global.Items", Enumerable.Range(0, 45).ToDictionary(i => i.ToString(), i => "1,0"));
			string[] full = Play.LastShow(play.Run(buy));
			Assert.Contains("'NomorePackage'", Line(full, "TitAlert(Clone)", 0, 3));
		}
	}

	[Fact]
	public void SellingEmptiesTheCellForATenthOfWhatTheItemCost()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			// Seeds cell 0 with "2,1"; because coins start at 0, the whole 37 after selling is the
			// sale price.
			play.Edit("Global.Items", "2,1", "0");
			string[] show = Play.LastShow(play.Run(Store + "click ItemSlot(Clone)#0;wait 0.5;click BuyorSellorUpgradeButton;wait 1;click BuyYes;wait 1;show"));
			Assert.Equal(37, play.Saved("Global.Coins").GetInt32());
			Assert.Equal("", play.Saved("Global.Items").GetProperty("0").GetString());
			// The emptied cell goes back to the blackBg sprite.
			Assert.Contains("sprite blackBg", Line(show, "ItemSlot(Clone)", 0, 1));
		}
	}

	[Fact]
	public void AnItemIsUpgradedForTheNextLevelsPriceAndRefusedAtItsMaxLevelOrWithoutCoins()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			// Thirty coins cover one upgrade at 25 and leave 5, too few for a second one.
			play.Edit("Global.Coins", 30);
			// Opens the equipment panel, picks the weapon, asks to upgrade, shows the offer,
			// confirms and shows again.
			const string up = EquipmentTests.Open + "click WeaponSlot;wait 0.5;click UpgradeBtn;wait 1;show;click UpgradeYes;wait 1;show";
			string[] tit = FirstShow(play.Run(up));
			// The offer compares attack now (2-4) with attack after (3-5) and prices the next
			// level at 25.
			Assert.Contains("'2-4'", Line(tit, "ATKOrigin"));
			Assert.Contains("'3-5'", Line(tit, "ATKUpgraded"));
			Assert.Contains("'25'", Line(tit, "money"));
			Assert.Equal("1", play.Saved("Global.Items_Avery").GetProperty("weapLv").GetString());
			Assert.Equal(5, play.Saved("Global.Coins").GetInt32());

			// Rerunning with 5 coins is refused, and weapLv stays at 1.
			Assert.Contains(Play.LastShow(play.Run(up)), l => l.StartsWith("TitNOmoney(Clone)"));
			Assert.Equal("1", play.Saved("Global.Items_Avery").GetProperty("weapLv").GetString());

			// At weapon level 3 the panel has no UpgradeBtn at all, so the click finds nothing by
			// that name.
			play.Edit("Global.Items_Avery", "3", "weapLv");
			Assert.Contains("nothing named UpgradeBtn", play.Run(up));
		}
	}

	[Fact]
	public void AUnitsWeaponIsUpgradedOnceItsHeroIsStrongEnoughAndRefusedWithoutCoins()
	{
		using (Play play = new Play())
		{
			play.Run("wait 1");
			// Avery's entry "4,100,0" lets Swordsman's upgrade through, while Cavalry's button has
			// no enabled collider and takes no click.
			play.Edit("Global.HeroInfo", "4,100,0", "Avery");
			const string up = Play.ToTheMap + "click RightBtns3;wait 1;click Cavalry/ShenBinUpBtn;click Swordsman/ShenBinUpBtn;wait 1;show;click ShenBinYes;wait 1;show";
			string seen = play.Run(up);
			Assert.Contains("no input: ShenBinUpBtn has no enabled collider", seen);
			Assert.Contains("'4'", Line(FirstShow(seen), "unlockLv"));
			// The first show reads unlock level 4 and cost 99 for the Swordsman upgrade.
			Assert.Contains("'99'", Line(FirstShow(seen), "costLabel"));
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("TitNOmoney(Clone)"));
			// With zero coins the upgrade is refused, and Swordsman keeps "1,100,0".
			Assert.Equal("1,100,0", play.Saved("Global.HeroInfo").GetProperty("Swordsman").GetString());

			play.Edit("Global.Coins", 100);
			seen = play.Run(up);
			Assert.Equal("2,100,0", play.Saved("Global.HeroInfo").GetProperty("Swordsman").GetString());
			// One hundred coins pay the 99 cost and leave 1, and Swordsman's first field goes from
			// 1 to 2.
			Assert.Equal(1, play.Saved("Global.Coins").GetInt32());
			Assert.Contains("'2'", Line(Play.LastShow(seen), "Swordsman", 0, 1));
		}
	}

	[Fact]
	public void TheCoinShopAsksTheStoreAndAnUnpaidPurchaseOrAnEmptyRestoreAddsNothing()
	{
		using (Play play = new Play())
		{
			// One run buys and restores in the coin shop, shows, goes back, refreshes the store
			// with no coins and follows NoMoneyShop to the shop.
			string seen = play.Run(Play.ToTheMap + "click RightBtns4;wait 1;click Buy20000;wait 1;click RestoreBtn;wait 1;show;click ShopBack;wait 1;click RightBtns2;wait 1;click RefreashBtn;wait 1;click NoMoneyShop;wait 1;show");
			// The platform calls are only logged here, so coins stay at 0.
			Assert.Contains("AndroidPurchases: PurchaseItem 20000", seen);
			Assert.Contains("StoreKit: restoreCompletedTransactions", seen);
			// No loading overlay may remain after the buy and restore calls.
			Assert.DoesNotContain(FirstShow(seen), l => l.Contains("loadingbg"));
			Assert.Contains(Play.LastShow(seen), l => l.StartsWith("Shop(Clone)"));
			Assert.Equal(0, play.Saved("Global.Coins").GetInt32());
		}
	}

	[Fact]
	public void APaidPurchaseAddsItsCoinsAndSavesThem()
	{
		// Runs without Play: the data folder and output writer are saved and swapped for a unique
		// temporary folder and a null writer, then put back in finally.
		string was = Settings.DataFolder;
		TextWriter output = Engine.Output;
		Settings.DataFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		try
		{
			Engine.Reset();
			Engine.Output = TextWriter.Null;
			// Registers the program and loads the index scene before any command runs.
			Program.Register();
			Engine.LoadNow("index");
			// With this flag the Android purchase answers as paid; it is static, so finally clears
			// it before other tests run.
			AndroidPurchases.answerPaidForTest = true;
			// Each script step goes to Device.Execute one at a time.
			foreach (string command in (Play.ToTheMap + "click RightBtns4;wait 1;click Buy50000;wait 3").Split(';')) Device.Execute(command);
			// Reads the coins straight from the save through ES2 with Global.JiaMisettings.
			Assert.Equal(50000, ES2.Load<int>("Global.Coins", Global.JiaMisettings));
			Assert.DoesNotContain("Shop(Clone)", Device.Show());
		}
		finally
		{
			AndroidPurchases.answerPaidForTest = false;
			// The engine is quit and reset before the temporary folder is deleted and the old
			// settings restored.
			Engine.Quit();
			Engine.Reset();
			Engine.Output = output;
			Directory.Delete(Settings.DataFolder, true);
			Settings.DataFolder = was;
		}
	}

	[Fact]
	public void ARestoredPurchaseAddsItsCoinsAndSavesThem()
	{
		using (Play play = new Play())
		{
			// Queues one restore of 250000; the static list is cleared in finally so it cannot
			// reach other tests.
			StoreKitBinding.restoreForTest.Add("250000");
			try
			{
				// The assertions are handed to InProcess together with the script.
				play.InProcess("click RightBtns4;wait 1;click RestoreBtn;wait 3", () =>
				{
					Assert.Equal(250000, ES2.Load<int>("Global.Coins", Global.JiaMisettings));
					Assert.DoesNotContain("Shop(Clone)", Device.Show());
				});
			}
			finally { StoreKitBinding.restoreForTest.Clear(); }
		}
	}
}
