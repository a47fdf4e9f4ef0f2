using System.IO;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Chat, the player lists and the clan, in the world: the menu's chat row and a speech bubble's
/// chat button send the typed line (an empty one stays home), a list's rows send their requests
/// with the player, and the clan tab makes a clan the stand-in keeps and shows.
/// </summary>
public class SocialTests
{
	// A new guest (the title's Play) makes the character named and enters the world; F1 opens the
	// panel, whose Menu tab lists the rows that Down and F1 pick.
	private static string[] Enter(string name, params string[] then)
	{
		// The title's Play makes a guest, the typed name goes through the create screen, the
		// choose screen enters the world, and F1 opens the panel.
		string[] start = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "key Return", "wait 60", "type " + name, "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60", "key F1", "wait 40" };
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(start, then));
	}

	/// <summary>
	/// Presses DownArrow row + 1 times, so MenuRow(4) presses it five times; F1 then picks the row
	/// reached.
	/// </summary>
	private static string[] MenuRow(int row)
	{
		string[] keys = { "click 410 118", "wait 10" };
		for (int i = 0; i <= row; i++)
		{
			// Append returns a new sequence, so the array is rebuilt on each pass.
			keys = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Append(keys, "key DownArrow"));
		}
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(keys, new[] { "wait 5", "key F1", "wait 30" }));
	}

	private static string[] Then(params string[][] parts)
	{
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p));
	}

	[Fact]
	public void ChatLinesLeaveWithTheirTextAndThePlayerAndComeBackAsSpeechBubbles()
	{
		using GameRun run = new GameRun();
		// The first game makes "ann"; wiping the saved data afterwards makes the next start a
		// different guest.
		run.Play(Enter("ann"));
		Directory.Delete(run.DataPath, true);
		Directory.CreateDirectory(run.DataPath);
		run.Tell("on CreateCharacter exp hero 1500");
		// MenuRow(6) is the chat row. After "hello all", the click at 690 76 opens the speech
		// bubble's chat, where "yo" is deleted so an empty line is sent before "again"; MenuRow(4)
		// then opens the player list for the private "psst".
		string screens = run.Play(Enter("hero", Then(MenuRow(6),
			new[] { "print", "key Return", "type hello all", "key Return", "wait 40", "print", "click 690 76", "wait 5", "type yo", "key Delete", "key Delete", "key Return", "type again", "key Return", "wait 20", "key Delete", "key F1", "wait 40" },
			MenuRow(4), new[] { "key DownArrow", "wait 3", "key F1", "wait 10", "key F1", "wait 10", "print", "type psst", "key Return", "wait 10" })));
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("Chat") && printouts[1].Contains("Type a message"), screens + run.Errors);
		Assert.Contains("hello all", printouts[2]);
		Assert.Contains("Chat with ann", printouts[3]);
		Assert.Single(Regex.Matches(run.ServerLog, "<- SendWorldChat"));
		Assert.Contains("<- SendWorldChat (16) len=11 text=\"hello all\"", run.ServerLog);
		Assert.Contains("-> ReadChatMessage (60) len=22 world chat from \"hero\": \"hello all\"", run.ServerLog);
		Assert.Single(Regex.Matches(run.ServerLog, "<- SendMessage .* text=\"again\""));
		// Neither the deleted "yo" nor the empty line reached the server.
		Assert.DoesNotMatch("<- SendMessage .*\"(yo|)\"", run.ServerLog);
		Assert.Matches("<- SendPrivateChat .* text=\"psst\" charId=1", run.ServerLog);
	}

	[Fact]
	public void PlayerListRowsSendTheirRequestsWithThePlayer()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Enter("hero", Then(MenuRow(4),
			new[] { "print", "key DownArrow", "wait 3", "key F1", "wait 10", "key RightArrow", "key F1", "wait 20" },
			new[] { "key F1", "wait 10", "key RightArrow", "key RightArrow", "key F1", "wait 30", "key DownArrow", "wait 3", "key F1", "wait 10", "print", "key F1", "wait 30" })));
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("hero") && printouts[1].Contains("online"), screens + run.Errors);
		Assert.True(printouts[2].Contains("invites you") && printouts[2].Contains("Accept"), screens);
		Assert.Contains("<- SendPlayerAction (104) len=8 action=2 charId=1", run.ServerLog);
		Assert.Contains("<- SendPlayerRequest (107) len=4 charId=1", run.ServerLog);
		Assert.Contains("<- SendPlayerCommand (105) len=8 action=1 charId=1", run.ServerLog);
		Assert.Contains("\"hero\" accepted the invitation of \"hero\"", run.ServerLog);
	}

	[Fact]
	public void TheClanTabMakesAClanTheStandInKeepsAndItsInfoButtonShowsAMember()
	{
		using GameRun run = new GameRun();
		// The clan tab, then the row that asks for a clan name, "knights" typed, then the info
		// button of its member row.
		string screens = run.Play(Enter("hero",
			"click 332 118", "wait 20", "print", "key DownArrow", "wait 3", "key F1", "wait 10", "print", "type knights", "key Return", "wait 30",
			"key DownArrow", "wait 3", "key F1", "wait 10", "key DownArrow", "wait 2", "key DownArrow", "wait 2", "key DownArrow", "wait 3", "key F1", "wait 10", "key F1", "wait 10", "print"));
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("You are not in a clan") && printouts[1].Contains("clans"), screens + run.Errors);
		Assert.Contains("Clan name", printouts[2]);
		Assert.True(printouts[3].Contains("knights") && printouts[3].Contains("Members: 1/50") && printouts[3].Contains("Total: 0"), screens);
		Assert.Contains("-> ReadClan (62) len=2 no clan; clans to join: none", run.ServerLog);
		Assert.Contains("<- CreateClan (15) len=17 type=0 text=\"knights\" value=-1", run.ServerLog);
		Assert.Contains("clan 1 \"knights\" notice=\"\" members: \"hero\"", run.ServerLog);
	}

	[Fact]
	public void TheClanBoardOffersToWaitOnlyOnTheRequestsOfOtherMembers()
	{
		using GameRun run = new GameRun();
		// Both frames are told for CreateClan, so they arrive after the clan is made: one names
		// hero and the other names ann.
		run.Tell("on CreateClan send HandleBattleResult b:0 b:1 i:7 i:1 s:hero b:0 i:0 b:1 b:5 b:1");
		run.Tell("on CreateClan send HandleBattleResult b:0 b:1 i:8 i:2 s:ann b:2 i:0 b:2 b:5 b:1");
		string screens = run.Play(Enter("hero", "click 332 118", "wait 20", "key DownArrow", "wait 3", "key F1", "wait 10", "type knights", "key Return", "wait 40", "print"));
		string shown = screens.Split("---- screen")[^1];
		Assert.True(shown.Contains("ann") && shown.Contains("Waiting"), screens + run.Errors);
		// A single "Waiting" means ann's row offers it and hero's own row does not.
		Assert.Single(Regex.Matches(shown, "Waiting"));
	}
}
