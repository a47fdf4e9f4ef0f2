/*
 * Drives the title menu through scripted GameRun sessions and checks the printed screens, the
 * files in the run's data folder and the server log. Most tests put ToTitle in front of their own
 * steps through Title, cut the output with Screens, and read saved keys as hex with Saved. Tests
 * that call Play twice read or rewrite the data folder between the calls. Their second script
 * opens with a long wait instead of the server picks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>
/// The title menu's jobs played as a person would, at 1024x600 (scale 2): Play, Log in and Server
/// in the middle column (y 266, 326, 386), and at x 880 Play (New) 106, Options 166, Play now 226,
/// Change server 286, Clear data 346, Exit 406; dialogs answer at y 520 (Yes 440, No 600, Close
/// 500), the popup's rows at y 525 (440, 560).
/// </summary>
public class TitleTests
{
	/// <summary>
	/// The same steps as the first run in StartTests but without prints, so the script ends at the
	/// title with Local chosen.
	/// </summary>
	private static readonly string[] ToTitle = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200" };

	/// <summary>
	/// Split leaves the text before the first marker at index 0; skipping it makes screens[0] the
	/// first print.
	/// </summary>
	private static string[] Screens(string output) => output.Split("---- screen").Skip(1).ToArray();

	private static string[] Title(params string[] lines) => ToTitle.Concat(lines).ToArray();

	/// <summary>
	/// Returns the whole file as hex, so one byte of value 1 reads "01" and two zero bytes read
	/// "0000".
	/// </summary>
	private static string Saved(GameRun run, string key) => Convert.ToHexString(File.ReadAllBytes(Path.Combine(run.DataPath, key)));

	[Fact]
	public void ALaterRunComesToTheTitleByItselfAndExitEndsTheGame()
	{
		using GameRun run = new GameRun();
		run.Play(ToTitle);
		// There are two prints but only one screen is expected, because the print after Exit never
		// appears.
		string[] screens = Screens(run.Play("wait 330", "print", "click 880 406", "wait 10", "print"));
		Assert.True(screens.Length == 1 && screens[0].Contains("Server: Local"), string.Join("", screens) + run.Errors);
	}

	[Fact]
	public void WithoutTheServerTheTitleAsksToRetryAndYesPicksAServerAgain()
	{
		GameRun run = new GameRun();
		run.Dispose();
		try
		{
			// Play runs after Dispose, so the run has no using and its folder is removed in the
			// finally block below.
			string[] screens = Screens(run.Play(Title("wait 200", "print", "click 440 520", "wait 10", "print", "click 400 290", "wait 5", "click 400 290", "wait 60", "print")));
			Assert.Contains("Try again?", screens[0]);
			Assert.Contains("VIỆT NAM", screens[1]);
			Assert.Contains("Connecting...", screens[2]);
		}
		finally
		{
			Directory.Delete(run.DataPath, true);
		}
	}

	[Fact]
	public void ServerSkipsThePopupWithOneServerAndChangeServerOpensTheGrid()
	{
		using GameRun run = new GameRun();
		string[] screens = Screens(run.Play(Title("click 512 386", "wait 20", "print", "click 880 286", "wait 10", "print", "click 400 290", "wait 5", "click 400 290", "wait 60", "print")));
		// Exactly one match means the server popup was skipped with only Local listed.
		Assert.Single(Regex.Matches(screens[0], "Local"));
		Assert.True(File.Exists(Path.Combine(run.DataPath, "NRlink2")));
		Assert.Contains("VIỆT NAM", screens[1]);
		Assert.Contains("Connecting...", screens[2]);
		// The first connection comes from the title setup and the second from picking the server
		// again through the grid.
		Assert.Equal(2, Regex.Matches(run.ServerLog, "connected from").Count);
	}

	[Fact]
	public void LowGraphicsIsSavedAndTheRestartNoticeEndsTheGame()
	{
		using GameRun run = new GameRun();
		string[] screens = Screens(run.Play(Title("click 880 166", "wait 20", "print", "click 440 525", "wait 40", "print", "click 500 520", "wait 10", "print")));
		Assert.Contains("High", screens[0]);
		Assert.Contains("Restart the game", screens[1]);
		// Three prints give only two screens, because the game ends on Close before the last one.
		Assert.Equal(2, screens.Length);
		Assert.Equal("01", Saved(run, "lowGraphic"));
	}

	[Fact]
	public void ClearDataAsksFirstAndYesWipesTheSavedFiles()
	{
		using GameRun run = new GameRun();
		string[] screens = Screens(run.Play(Title("click 880 346", "wait 10", "print", "click 600 520", "wait 10", "print", "click 880 346", "wait 10", "click 440 520", "wait 10", "print")));
		Assert.Contains("Are you sure?", screens[0]);
		Assert.DoesNotContain("Are you sure?", screens[1]);
		Assert.Contains("Restart the game", screens[2]);
		Assert.Empty(Directory.GetFiles(run.DataPath));
	}

	[Fact]
	public void NewGuestAndSavedGuestLogInAsTheCodeSavesThem()
	{
		using GameRun run = new GameRun();
		run.Play(Title("click 880 106", "wait 60"));
		Assert.Contains("RequestNewGuestAccount (26) len=2 text=\"\"", run.ServerLog);
		Assert.Contains("login accepted for \"guest", run.ServerLog);
		// A fresh guest leaves two zero bytes, which is a length of zero in the layout written
		// below.
		Assert.Equal("0000", Saved(run, "userAo0"));
		// A two-byte length of 0,7 followed by the seven characters of guest77; Play now must log
		// in with this account.
		File.WriteAllBytes(Path.Combine(run.DataPath, "userAo0"), new byte[] { 0, 7, (byte)'g', (byte)'u', (byte)'e', (byte)'s', (byte)'t', (byte)'7', (byte)'7' });
		run.Play("wait 330", "click 880 226", "wait 60");
		Assert.Contains("SubmitAccountLogin (3) len=19 account=\"guest77\" password=*** version=\"2.3.7\" type=1", run.ServerLog);
		Assert.Contains("login accepted for \"guest77\"", run.ServerLog);
		Assert.Equal("0000", Saved(run, "acc"));
	}

	/// <summary>
	/// Opens Log in, types alice and pw1 into the two fields, then submits and confirms so the
	/// account is saved.
	/// </summary>
	private static readonly string[] LogInAsAlice = { "click 500 326", "wait 10", "click 450 285", "type alice", "click 450 355", "type pw1", "click 560 485", "wait 10", "click 580 525", "wait 10" };

	[Fact]
	public void SavedAccountsAreSavedPickedAndDeleted()
	{
		using GameRun run = new GameRun();
		// Typing appends, so the field turns alice into alice9. The click at 400 175 picks the
		// first saved row and the click at 720 175 deletes it.
		string[] screens = Screens(run.Play(Title(LogInAsAlice.Concat(new[] { "click 412 525", "wait 10", "click 450 285", "type 9", "print", "click 560 485", "wait 10", "click 400 175", "wait 10", "print", "click 560 485", "wait 10", "click 720 175", "wait 10", "print" }).ToArray())));
		Assert.Contains("alice9", screens[0]);
		Assert.Contains("alice", screens[1]);
		Assert.DoesNotContain("alice9", screens[1]);
		Assert.DoesNotContain("alice", screens[2]);
		Assert.Contains("Lưu TK", screens[2]);
	}

	[Fact]
	public void ASixthSavedAccountIsRefused()
	{
		using GameRun run = new GameRun();
		// Each round appends i to the field, giving alice1, alice12 and so on up to alice12345.
		// Together with alice, that fifth round asks for a sixth saved account.
		string[] more = Enumerable.Range(1, 5).SelectMany(i => new[] { "click 412 525", "wait 10", "click 450 285", "type " + i, "click 560 485", "wait 10", "click 580 525", "wait 10" }).ToArray();
		string[] screens = Screens(run.Play(Title(LogInAsAlice.Concat(more).Append("print").ToArray())));
		Assert.Contains("Tối đa chỉ có thể lưu 5 tài khoản!", screens[0]);
		// alice12345 must not be written to PlayerPrefs.json.
		Assert.DoesNotContain("alice12345", File.ReadAllText(Path.Combine(run.DataPath, "PlayerPrefs.json")));
	}

	// The login screen's Menu (2003), Register in it (2004, the first tap picks the row), the account
	// and password, then the second page's Log in (2002).
	private static string[] Register(string account) => new[] { "click 500 326", "wait 10", "click 940 486", "wait 20", "click 230 525", "wait 10", "click 230 525", "wait 10",
		"click 450 285", "type " + account, "click 450 355", "type pw1", "click 376 485", "wait 10", "print" };

	[Fact]
	public void TheRegisterPageBindsTheSavedGuestToThePhoneNumber()
	{
		using GameRun run = new GameRun();
		run.Play(Title("click 880 106", "wait 60"));
		// A two-byte length of 0,6 followed by guest1, so the register page has a saved guest to
		// bind.
		File.WriteAllBytes(Path.Combine(run.DataPath, "userAo0"), new byte[] { 0, 6, (byte)'g', (byte)'u', (byte)'e', (byte)'s', (byte)'t', (byte)'1' });
		// The wait of 330 reaches the title without server picks; the Yes at 440 520 answers the
		// dialog that comes after Register's print.
		string[] screens = Screens(run.Play(Register("0912345678").Prepend("wait 330").Concat(new[] { "click 440 520", "wait 60" }).ToArray()));
		Assert.True(screens[0].Contains("Phone: 0912345678"), string.Join("", screens) + run.Errors);
		Assert.Contains("<- SendLogin (98) len=34 account=\"0912345678\" password=*** guestUser=\"guest1\" guestPass=*** version=\"2.3.7\"", run.ServerLog);
		Assert.Contains("guest \"guest1\" bound to \"0912345678\"", run.ServerLog);
		Assert.Contains("login accepted for \"0912345678\"", run.ServerLog);
	}

	[Fact]
	public void AnAccountThatIsNeitherPhoneNorEmailIsRefusedAndNothingIsSent()
	{
		using GameRun run = new GameRun();
		string[] screens = Screens(run.Play(Title(Register("abcdef"))));
		Assert.Contains("Invalid email address.", screens[0]);
		Assert.DoesNotContain("SendLogin", run.ServerLog);
	}

	[Fact]
	public void HotlineOpensTheWebsite()
	{
		using GameRun run = new GameRun();
		run.Play(Title("click 940 40", "wait 10"));
		// Polls up to 20 times at 100 ms, about two seconds in all, because the line may reach
		// Errors only after Play has returned.
		for (int i = 0; i < 20 && !run.Errors.Contains("Application.OpenURL: http://www.game-portal.example/"); i++)
		{
			Thread.Sleep(100);
		}
		Assert.Contains("Application.OpenURL: http://www.game-portal.example/", run.Errors);
	}
}
