using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The in-game panel opened from the world's soft keys: F1 its tabs and menu rows, the bag tab's
/// item menus (use, take off) whose requests the stand-in answers with the reloaded character, and
/// F2 the shop, bought from one at a time and many at a time, the consignment shop (kind 2: on sale, off sale, bought with gems) and the gift box (kind 4).
/// </summary>
public class BagTests
{
	/// <summary>
	/// The same lines as ActivityTests.ToMenu without its last four, so these runs stop in the
	/// world before the panel opens.
	/// </summary>
	private static readonly string[] ToWorld = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "click 500 322", "wait 20", "click 380 282", "wait 5", "type tester1", "click 380 352", "wait 5", "type secret", "click 420 482", "wait 20", "click 500 262", "wait 60", "type hero", "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60" };

	/// <summary>
	/// The given lines run after ToWorld, so every test here starts in the world with the character
	/// chosen.
	/// </summary>
	internal static string Play(GameRun run, params string[] lines)
	{
		return run.Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ToWorld, lines)));
	}

	[Fact]
	public void TheMenuRowsChangeTheZoneAndRefuseChatBelowLevelFive()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, "key F1", "wait 40", "click 410 118", "wait 20", "print", "click 230 412", "wait 30", "print", "key F1", "wait 40", "click 410 118", "wait 20", "click 230 460", "wait 30", "print");
		string[] shown = screens.Split("---- screen");
		Assert.True(shown[1].Contains("Change zone") && shown[1].Contains("Items"), screens + run.Errors);
		Assert.Contains("<- RequestJoin (61) len=0", run.ServerLog);
		Assert.Contains("zone change on Village zone 1", run.ServerLog);
		Assert.True(shown[2].Contains("Zone 1") && !shown[2].Contains("Change zone"), screens);
		Assert.Contains("Your level is too low.", shown[3]);
		Assert.DoesNotContain("<- SendMessage", run.ServerLog);
	}

	[Fact]
	public void UsingAHerbAndTakingOffTrousersChangeTheBagTheStandInSendsBack()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, "key F1", "wait 40", "click 92 118", "wait 20", "click 200 320", "wait 20", "click 42 400", "wait 30", "click 200 270", "wait 20", "click 30 352", "wait 30", "print");
		// [^1] is the printout after the last click, which shows the bag tab after the use and the
		// take-off.
		string bag = screens.Split("---- screen")[^1];
		Assert.Contains("<- SendUseItem (124) len=8 type=0 category=1 index=0", run.ServerLog);
		Assert.Contains("<- RequestItemInfo (57) len=3 mode=5 index=1 isBonus=False", run.ServerLog);
		Assert.Contains("worn=[Cloth shirt] bag=[Herb x4, Cloth trousers]", run.ServerLog);
		// "[  62, 330] 4" is the herb stack's count at x 62, y 330; it has dropped from 5 in the
		// log's starting bag to 4.
		Assert.True(bag.Contains("[  62, 330] 4") && bag.Contains("[  86, 354] Cloth trousers"), screens + run.Errors);
		// The player's own info, sent on entering the world, heads the tab.
		Assert.True(bag.Contains("HP: 150 / 200") && bag.Contains("Defense: 7, Critical: 5%"), bag);
	}

	[Fact]
	public void TheShopSellsForGoldOneOrManyAndRefusesACountThatIsNotANumber()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, "key F2", "wait 60", "click 200 170", "wait 20", "click 42 240", "wait 30", "print", "click 200 170", "wait 20", "click 126 240", "wait 20", "type x", "key Return", "wait 20", "print", "click 480 514", "wait 10", "click 200 170", "wait 20", "click 126 240", "wait 20", "type 2", "key Return", "wait 30");
		// This script has two prints, so shown[^2] is the printout after the single buy and
		// shown[^1] the one after the typed "x".
		string[] shown = screens.Split("---- screen");
		Assert.True(shown[^2].Contains("980 gold") && shown[^2].Contains("Clothes"), screens + run.Errors);
		Assert.Contains("Chỉ Được Nhập Số", shown[^1]);
		Assert.Contains("-> ReadShop (65)", run.ServerLog);
		// Regex.Matches counts the identical shop requests, which Assert.Contains cannot; the test
		// expects exactly three.
		Assert.Equal(3, Regex.Matches(run.ServerLog, @"<- SendShopAction \(118\) len=12 type=0 id=0 value=0").Count);
		// The first buy leaves 980 gold from the 1000 the other shop tests log, and buying two
		// more leaves 940, so each item costs 20.
		Assert.Contains("gold=940", run.ServerLog);
	}

	[Fact]
	public void TheConsignmentShopPutsTwoOfFiveHerbsOnSaleTakesThemOffAndBuysOneWithGems()
	{
		using GameRun run = new GameRun();
		run.Tell("shop 2");
		// The own goods are in the side panel on the right; the main panel's first tab buys.
		string screens = Play(run, "key F2", "wait 60", "click 700 180", "wait 20", "click 584 256", "wait 20", "type 2", "wait 5", "key Return", "wait 40", "type 30", "wait 5", "key Return", "wait 40", "print",
			"click 700 230", "wait 20", "print", "click 584 304", "wait 40", "click 150 118", "wait 20", "click 200 170", "wait 40", "click 294 256", "wait 40", "print");
		string[] shown = screens.Split("---- screen");
		// The first typed number, 2, went out as days and the second, 30, as amount.
		Assert.Contains("<- PutItemOnSale (13) len=20 type=0 durability=0 index=0 amount=30 days=2", run.ServerLog);
		Assert.Contains("bag=[Herb x3] box=[] accessories=[] on sale=[Herb x2]", run.ServerLog);
		// shown[^3] is taken after the sale: 3 herbs left in the bag at y 186, 2 on sale at y 234,
		// and the 30 at x 960.
		Assert.True(shown[^3].Contains("[ 594, 186] 3") && shown[^3].Contains("[ 594, 234] 2") && shown[^3].Contains("[ 960, 210] 30"), screens + run.Errors);
		Assert.True(shown[^2].Contains("Cancel") && shown[^2].Contains("Options"), screens + run.Errors);
		Assert.Contains("<- SendItemUpgrade (95) len=20 type=1 durability=0 index=-1 value=-1 days=-1", run.ServerLog);
		Assert.Contains("Herb x2 taken off sale: gold=1000 gems=100 worn=[Cloth shirt, Cloth trousers] bag=[Herb x5] box=[] accessories=[] on sale=[]", run.ServerLog);
		Assert.Contains("<- SendItemUpgrade (95) len=20 type=3 durability=2 index=1 value=1 days=-1", run.ServerLog);
		Assert.Contains("gems=99", run.ServerLog);
		// Taking the 2 herbs off sale brought the bag back to 5, and one bought with gems (100 to
		// 99) makes 6.
		Assert.Contains("[ 594, 186] 6", shown[^1]);
	}

	[Fact]
	public void TheGiftBoxGivesItsHerbsIntoTheBagAndEmpties()
	{
		using GameRun run = new GameRun();
		run.Tell("shop 4");
		string screens = Play(run, "key F2", "wait 60", "click 200 170", "wait 20", "click 24 256", "wait 40", "print");
		Assert.Contains("<- SendShopAction (118) len=12 type=0 id=0 value=0", run.ServerLog);
		// The bag's 5 herbs plus the box's 3 make the 8.
		Assert.Contains("Herb x3 taken from the gift box: gold=1000 gems=100 worn=[Cloth shirt, Cloth trousers] bag=[Herb x8]", run.ServerLog);
		Assert.DoesNotContain("Herb", screens.Split("---- screen")[^1]);
	}
}
