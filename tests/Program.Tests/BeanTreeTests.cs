using Xunit;

/// <summary>
/// The bean tree of the panel's Stats tab (rows 6 on): the server's nodes come with the skill data,
/// the planted one with the character load, and HandleSkillUpdate moves it a stage and grows it.
/// Its menu offers Grow and Harvest, an unplanted node's offers Plant.
/// </summary>
public class BeanTreeTests
{
	[Fact]
	public void TheServersTreeGrowsAStageAndItsRowsOfferGrowHarvestAndPlant()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite bean 11");
		run.Tell("on RequestMonsterSprite bean 11 500");
		// Row 6 is the planted node: a tap picks it and a second opens its menu; Grow's message is
		// closed and the row below, scrolled into view, offers Plant.
		string screens = ActivityTests.Play(run, ActivityTests.ToMenu, new[] { "click 248 118", "wait 10", "print", "click 230 540", "wait 5", "click 230 540", "wait 30", "print", "click 40 528", "wait 20", "print", "click 480 514", "wait 10", "key DownArrow", "wait 20", "key Return", "wait 20", "print", "click 30 528", "wait 20", "print" });
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("Stage: 2") && printouts[1].Contains("(50%)"), screens + run.Errors);
		Assert.True(printouts[2].Contains("Grow") && printouts[2].Contains("Harvest"), printouts[2]);
		Assert.Contains("The beans are ready.", printouts[3]);
		Assert.Contains("Unlock for 2000 gold", printouts[4]);
		Assert.Contains("Plant", printouts[4]);
		Assert.Contains("Level 2000: Seedling is growing.", printouts[5]);
		Assert.Contains("sub=7 skill data version=1 bean tree nodes=2", run.ServerLog);
		Assert.Contains("-> HandlePacket (2) len=3 b:117 h:11", run.ServerLog);
		Assert.Contains("-> HandlePacket (2) len=6 b:117 h:11 b:0 h:500", run.ServerLog);
	}
}
