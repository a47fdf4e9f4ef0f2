using System.Linq;
using Xunit;

/// <summary>
/// Notices and the one-field popup of HandleServerMessage, sent when the player takes a step in
/// the world and shown on the next frames; the popup's Accept sends back what was typed.
/// </summary>
public class ServerNoticeTests
{
	private static readonly string[] ToWorld = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "key Return", "wait 60", "type hero", "key Return", "wait 60", "click 802 150", "wait 5", "click 520 520", "wait 100" };

	[Fact]
	public void TheRankNoticeShowsAndThePopupsAcceptSendsTheTypedTextAndReturnsToTheWorld()
	{
		using GameRun run = new GameRun();
		run.Tell("on SendCharacterMove rank 3");
		run.Tell("on SendCharacterMove popup 7");
		string[] printouts = run.Play(ToWorld.Concat(new[] { "key RightArrow", "wait 8", "type abc", "wait 3", "print", "key Return", "wait 10", "print" }).ToArray()).Split("---- screen");
		Assert.True(printouts[1].Contains("Rank 3") && printouts[1].Contains("Notice") && printouts[1].Contains("] abc"), string.Join("", printouts) + run.ServerLog + run.Errors);
		Assert.Contains("Accept", printouts[1]);
		Assert.DoesNotContain("Notice", printouts[2]);
		Assert.Contains("Menu", printouts[2]);
		Assert.Contains("<- SendPopupAnswer (-2) len=9 id=7 text=\"abc\"", run.ServerLog);
	}
}
