using Xunit;

/// <summary>
/// The rest of the panel's items and shop: the box (filled by the bag tab's Store, sold from by the
/// shop's bag tab), wearing (also as an accessory), auto use, buying with gems, renting, buying for
/// charges, the shop of kind 8, which buys by row, and the consignment's special
/// price for goods with option 87 and the gold of goods bought.
/// </summary>
public class BoxShopTests
{
	[Fact]
	public void AHerbStoredInTheBoxIsSoldFromTheShopsBagTab()
	{
		using GameRun run = new GameRun();
		// The first half stores the herb from the panel's Items tab and prints, then Escape closes
		// the panel and F2 opens the shop on its bag tab; the ten DownArrow presses added below
		// reach the herb's row before Return and the click that sells it.
		string[] start = { "key F1", "wait 40", "click 92 118", "wait 20", "click 200 320", "wait 20", "click 390 400", "wait 30", "print", "key Escape", "wait 10", "key F2", "wait 60", "click 312 118", "wait 20", "click 200 232", "wait 20" };
		string screens = BagTests.Play(run, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(start, System.Linq.Enumerable.Repeat("key DownArrow", 10)), new[] { "key Return", "wait 20", "click 24 460", "wait 30", "print" })));
		string[] shown = screens.Split("---- screen");
		Assert.Contains("<- SendUseItem (124) len=8 type=1 category=1 index=0", run.ServerLog);
		Assert.Contains("Herb stored in the box: gold=1000 gems=100 worn=[Cloth shirt, Cloth trousers] bag=[] box=[Herb x5]", run.ServerLog);
		Assert.Contains("<- SendSaleAction (114) len=7 type=0 kind=1 id=0", run.ServerLog);
		// Five herbs sold for 50 gold is 10 apiece, taking gold from 1000 to 1050.
		Assert.Contains("Herb x5 sold for 50 gold: gold=1050", run.ServerLog);
		// With two prints, shown[^2] is the panel right after Store, where the bag no longer lists
		// the herb, and shown[^1] is the screen after the sale, where 1050 gold shows as "1,05k
		// gold".
		Assert.True(!shown[^2].Contains("Herb") && shown[^1].Contains("1,05k gold"), screens + run.Errors);
	}

	[Fact]
	public void TrousersTakenOffArePutOnAgainAndThenWornAsAnAccessory()
	{
		using GameRun run = new GameRun();
		// The same clicks run twice and differ only in the last one: 42 448 wears the trousers
		// again and 150 448 wears them as an accessory, with a print after each.
		string screens = BagTests.Play(run, "key F1", "wait 40", "click 92 118", "wait 20", "click 200 270", "wait 20", "click 30 352", "wait 30", "click 200 370", "wait 20", "click 42 448", "wait 30", "print", "click 200 270", "wait 20", "click 30 352", "wait 30", "click 200 370", "wait 20", "click 150 448", "wait 30", "print");
		string[] shown = screens.Split("---- screen");
		Assert.Contains("<- RequestItemInfo (57) len=3 mode=4 index=1 isBonus=False", run.ServerLog);
		Assert.Contains("Cloth trousers worn: gold=1000 gems=100 worn=[Cloth shirt, Cloth trousers] bag=[Herb x5]", run.ServerLog);
		// Only isBonus tells the accessory request apart from the plain wear request above.
		Assert.Contains("<- RequestItemInfo (57) len=3 mode=4 index=1 isBonus=True", run.ServerLog);
		Assert.Contains("worn=[Cloth shirt] bag=[Herb x5] box=[] accessories=[Cloth trousers]", run.ServerLog);
		// After the first pass the trousers are drawn in their slot, and after the second they are
		// drawn nowhere on the screen because they moved to the accessories.
		Assert.True(shown[^2].Contains("[  86, 258] Cloth trousers") && !shown[^1].Contains("Cloth trousers"), screens + run.Errors);
	}

	[Fact]
	public void AutoUseQueuesTheHerbAndStopAutoUseTakesItOff()
	{
		using GameRun run = new GameRun();
		string screens = BagTests.Play(run, "key F1", "wait 40", "click 92 118", "wait 20", "click 200 320", "wait 20", "click 276 400", "wait 20", "click 200 320", "wait 20", "print", "click 276 400", "wait 20", "click 200 320", "wait 20", "print");
		string[] shown = screens.Split("---- screen");
		// After the first Auto, the herb's menu offers the stop label; after the second, the plain
		// Auto button is back at 276, 386.
		Assert.True(shown[^2].Contains("Ngưng Auto") && shown[^1].Contains("[ 276, 386] Auto"), screens + run.Errors);
	}

	[Fact]
	public void TheShopSellsForGemsClosingFirstRentsAndSellsForCharges()
	{
		using GameRun run = new GameRun();
		// The first purchase is made from the row at 200 218 with two RightArrow presses and
		// Return, then the shop is opened again for the rent and the purchase at 42 302.
		string screens = BagTests.Play(run, "key F2", "wait 60", "click 200 218", "wait 20", "key RightArrow", "wait 5", "key RightArrow", "wait 5", "key Return", "wait 30", "print", "key F2", "wait 60", "click 200 266", "wait 20", "click 36 336", "wait 30", "click 210 118", "wait 20", "click 200 218", "wait 20", "click 42 302", "wait 30");
		Assert.DoesNotContain("Clothes", screens.Split("---- screen")[^1]);
		Assert.Contains("<- SendShopAction (118) len=12 type=1 id=1 value=0", run.ServerLog);
		Assert.Contains("<- SendShopAction (118) len=12 type=3 id=2 value=0", run.ServerLog);
		// Gold 1000 less the herb's 3 is 997 and gems 100 less 2 is 98; the bag gains a sixth
		// herb, the bought trousers and the rented pair.
		Assert.Contains("buying Herb for 3 gold: gold=997 gems=98 worn=[Cloth shirt, Cloth trousers] bag=[Herb x6, Cloth trousers, Cloth trousers (rented 7 days)]", run.ServerLog);
	}

	[Fact]
	public void TheShopOfKindEightBuysTheRowWithGems()
	{
		using GameRun run = new GameRun();
		// Told before Play so that the shop the client opens is of kind 8.
		run.Tell("shop 8");
		string screens = BagTests.Play(run, "key F2", "wait 60", "click 200 330", "wait 20", "click 282 386", "wait 30", "key Escape", "wait 10", "key F1", "wait 40", "click 92 118", "wait 20", "print");
		Assert.Contains("<- SendShopAction (118) len=12 type=1 id=3 value=0", run.ServerLog);
		Assert.Contains("buying Herb for 1 gems: gold=1000 gems=99 worn=[Cloth shirt, Cloth trousers] bag=[Herb x6]", run.ServerLog);
		// One gem taken (100 to 99) and five herbs becoming six; the Items tab shows the new count
		// 6 at 62, 330.
		Assert.Contains("[  62, 330] 6", screens.Split("---- screen")[^1]);
	}

	[Fact]
	public void TrousersWithOptionEightySevenGoOnSaleAtTheSpecialPriceAndOnceBoughtTheirGoldIsCollected()
	{
		using GameRun run = new GameRun();
		run.Tell("shop 2");
		run.Tell("on SendItemUpgrade sold");
		// The trousers' row in the side panel of one's own goods, and its Sell; the price typed, the
		// question is answered No (nothing is sent) and then, asked again, Yes.
		string[] sell = { "click 700 230", "wait 20", "click 584 304", "wait 20", "type 40", "wait 5", "key Return", "wait 40" };
		// Prints come in this order: the first question, the screen after No, the shop reopened
		// after Yes, and the shop after Collect, so shown[1] through shown[4] are those screens.
		string screens = BagTests.Play(run, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(new[] { "key F1", "wait 40", "click 92 118", "wait 20", "click 200 270", "wait 20", "click 30 352", "wait 30", "key Escape", "wait 10", "key F2", "wait 60" }, sell),
			System.Linq.Enumerable.Concat(new[] { "print", "click 600 520", "wait 20", "print" }, System.Linq.Enumerable.Concat(sell, new[] { "click 440 520", "wait 40", "key Escape", "wait 10", "key F2", "wait 60", "click 700 230", "wait 20", "print", "click 584 304", "wait 40", "print" })))));
		string[] shown = screens.Split("---- screen");
		Assert.True(shown[1].Contains("Sell price (special): 40?") && shown[1].Contains("Yes") && !shown[2].Contains("Yes"), screens + run.Errors);
		// Exactly one sale frame shows that answering No sent nothing and only Yes did.
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(run.ServerLog, "<- SendItemUpgrade \\(95\\) len=20 type=0"));
		Assert.Contains("<- SendItemUpgrade (95) len=20 type=0 durability=1 index=1 value=40 days=1", run.ServerLog);
		Assert.Contains("Collect", shown[3]);
		// Collecting is type 2 with every other field at -1.
		Assert.Contains("<- SendItemUpgrade (95) len=20 type=2 durability=0 index=-1 value=-1 days=-1", run.ServerLog);
		// The 40 gold of the sold pair takes gold from 1000 to 1040, shown as "1,04k gold".
		Assert.True(run.ServerLog.Contains("Cloth trousers x1 sold, 40 gold collected: gold=1040") && shown[4].Contains("1,04k gold"), screens + run.ServerLog);
	}
}
