using Xunit;

/// <summary>
/// The in-game panel's activities: the attendance and daily reward pages of the activities list,
/// the task list of the menu's second row, the six-digit code prompt of the list the menu's eighth
/// row opens, the Stats tab's buy rows and the lucky-pick screen a server table opens, whose start key keeps it during its icon sequence. Each is
/// played in the world and checked in its printout and in the stand-in's log.
/// </summary>
public class ActivityTests
{
	// Log in, make and choose the character, open the panel (F1) on its menu tab (the last one).
	internal static readonly string[] ToMenu = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "click 500 322", "wait 20", "click 380 282", "wait 5", "type tester1", "click 380 352", "wait 5", "type secret", "click 420 482", "wait 20", "click 500 262", "wait 60", "type hero", "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60", "key F1", "wait 40", "key LeftArrow", "wait 5" };

	// A tap picks a row and a second tap on it runs it; rows are 48 pixels apart from y 178.
	internal static string[] Row(int row)
	{
		string tap = "click 230 " + (178 + 48 * row);
		return new[] { tap, "wait 5", tap, "wait 30" };
	}

	internal static string Play(GameRun run, params string[][] parts)
	{
		return run.Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p)));
	}

	[Fact]
	public void AttendanceClaimsADayAndShowsItsReward()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, ToMenu, Row(2), Row(0), new[] { "print", "click 374 445", "wait 20", "click 374 360", "wait 20", "print" });
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("trong tuần này: 0") && !printouts[1].Contains("Đã nhận"), screens + run.Errors);
		Assert.Contains("trong tuần này: 1", printouts[2]);
		Assert.Contains("Đã nhận", printouts[2]);
		Assert.Contains("Phần thưởng ngày 3", printouts[2]);
		Assert.Contains("<- ClaimAttendanceDay (25) len=4 day=2", run.ServerLog);
		Assert.Contains("attendance days=0,0,1,0,0,0,0", run.ServerLog);
		Assert.Contains("<- ViewAttendanceReward (27) len=4 day=2", run.ServerLog);
		Assert.Contains("counters after day 3 claimed: gold=1300", run.ServerLog);
	}

	[Fact]
	public void DailyRewardClaimsATierAndPicksAGoldBar()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, ToMenu, Row(2), Row(1), new[] { "print", "click 262 445", "wait 20", "click 262 360", "wait 20" });
		Assert.True(screens.Contains("Số thỏi vàng đã tiêu: 0") && screens.Contains("2000"), screens + run.Errors);
		Assert.Contains("<- ClaimSpendingReward (32) len=4 index=1", run.ServerLog);
		Assert.Contains("<- ViewSpendingReward (18) len=4 index=1", run.ServerLog);
	}

	[Fact]
	public void TheTaskListPagesByFiveUsesAnEntryAndShowsTheOwnedOnes()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, ToMenu, Row(1), new[] { "print", "key RightArrow", "key RightArrow", "key RightArrow", "wait 10", "print", "key Return", "wait 20", "key F1", "wait 10", "print" });
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("Lv.1 Task 3"), screens + run.Errors);
		Assert.Contains("Lv.1 Task 6", printouts[2]);
		Assert.Contains("Lv.1 Task 2", printouts[3]);
		Assert.Contains("<- SendListRequest (97) len=8 type=0 id=-1", run.ServerLog);
		Assert.Contains("<- SendListEntryAction (22) len=8 type=1 id=6", run.ServerLog);
	}

	// A task as the server's task lists carry it: id, index, category, stages, the monster it asks
	// for (form 0, template 0), caption, description, level, status and no items.
	private static string Task(int id, int level)
	{
		return "h:" + id + " h:0 b:0 b:0 b:1 b:0 h:0 s:Hunt" + id + " s:Far b:" + level + " b:0 b:0";
	}

	[Fact]
	public void TheServersTaskRecordsOpenTheTaskList()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite send ReadEntityRecords b:0 h:3 " + Task(1, 1) + " " + Task(2, 1) + " " + Task(3, 1));
		string screens = Play(run, ToMenu[..^4], new[] { "wait 10", "print" });
		Assert.True(screens.Contains("Lv.1 Hunt3"), screens + run.Errors);
	}

	[Fact]
	public void TheServersLevelChangeReachesTheFirstTask()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite send ApplyWorldSnapshot b:0 h:3 " + Task(1, 0) + " " + Task(2, 0) + " " + Task(3, 0));
		run.Tell("on RequestMonsterSprite send ApplyWorldSnapshot b:1 h:1 b:4");
		string screens = Play(run, ToMenu[..^4], new[] { "wait 10", "key LeftArrow", "key LeftArrow", "wait 10", "print" });
		Assert.True(screens.Contains("Lv.4 Hunt1"), screens + run.Errors);
	}

	[Fact]
	public void TheStatsTreeOffersOneTenOrAHundredAndBuysAHundredWithTheGoldItShows()
	{
		using GameRun run = new GameRun();
		run.Tell("on CreateCharacter gold hero 3000000");
		string screens = Play(run, ToMenu, new[] { "click 248 118", "wait 10" }, Row(0), new[] { "print", "click 282 260", "wait 30", "print" });
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("HP Level: 0") && printouts[1].Contains("-1000") && printouts[1].Contains("-10,9k") && printouts[1].Contains("-199k"), screens + run.Errors);
		Assert.Contains("<- SendAmountRequest (81) len=12 index=0 amount=100", run.ServerLog);
		Assert.True(printouts[2].Contains("HP Level: 2.000") && printouts[2].Contains("3.000 gold") && printouts[2].Contains("2,8m gold") && !printouts[2].Contains("Please wait"), screens);
	}

	[Fact]
	public void TheLuckyPickOpensFromTheServersTableAndCloses()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite send ApplyShortTable b:0 b:4 h:10 h:11 h:12 h:13 b:0 i:1 h:5");
		string screens = Play(run, ToMenu[..^4], new[] { "wait 10", "print", "key F2", "wait 20", "print" });
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("Hủy1") && printouts[1].Contains("Bật0"), screens + run.Errors);
		Assert.DoesNotContain("Hủy1", printouts[2]);
		Assert.Contains("-> ApplyShortTable (50)", run.ServerLog);
	}

	[Fact]
	public void TheLuckyPicksStartKeyDuringItsIconSequenceKeepsTheScreen()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite send ApplyShortTable b:0 b:4 h:10 h:11 h:12 h:13 b:0 i:1 h:5");
		run.Tell("on RequestMonsterSprite send ApplyShortTable b:1 b:2 h:7 h:8");
		string screens = Play(run, ToMenu[..^4], new[] { "wait 30", "key F1", "wait 30", "print" });
		Assert.True(screens.Contains("1000") && !screens.Contains("Shop"), screens + run.Errors);
		Assert.DoesNotContain("DivideByZeroException", run.Errors);
		Assert.Contains("-> ApplyShortTable (50) len=6 b:1 b:2 h:7 h:8", run.ServerLog);
	}

	[Fact]
	public void TheCodePromptSendsOnlySixDigits()
	{
		using GameRun run = new GameRun();
		string screens = Play(run, ToMenu, Row(7), Row(0), new[] { "print", "type 12345", "key Return", "wait 20", "key Return", "wait 10" }, Row(7), Row(0), new[] { "type 123456", "key Return", "wait 20" });
		Assert.True(screens.Contains("Enter the 6-digit code"), screens + run.Errors);
		Assert.DoesNotContain("code=12345\n", run.ServerLog);
		Assert.Contains("<- DGMEMELJPPG (12) len=4 code=123456", run.ServerLog);
	}
}
