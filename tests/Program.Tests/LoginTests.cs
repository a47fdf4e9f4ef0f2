using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The title menu's Log in: the account and password typed on the login screen and saved (OK),
/// then Play sends the login; the stand-in's answers take the player into the world, and a later
/// start logs in from the saved data.
/// </summary>
public class LoginTests
{
	private static readonly string[] ToLoginScreen = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "click 500 322", "wait 20", "click 380 282", "wait 5", "type tester1" };

	// The password, OK (save and back to the title), Play; then the new account's character is made
	// and chosen on the character screens.
	private static readonly string[] LogInAndEnter = { "click 380 352", "wait 5", "type secret", "click 420 482", "wait 20", "click 500 262", "wait 60", "type hero", "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60" };

	private static string[] Script(params string[][] parts)
	{
		return System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(parts, p => p));
	}

	[Fact]
	public void AnEmptyPasswordIsNotSentAndTheTypedOneLeavesWithTheAccountAndVersion()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Script(ToLoginScreen, new[] { "click 420 482", "wait 20", "click 500 262", "wait 30", "print", "type secret", "click 420 482", "wait 20", "click 500 262", "wait 30" }));
		Assert.True(screens.Contains("tester1") && screens.Contains("Password"), screens + run.Errors);
		Assert.Single(Regex.Matches(run.ServerLog, "<- SubmitAccountLogin"));
		Assert.Contains("<- SubmitAccountLogin (3) len=25 account=\"tester1\" password=*** version=\"2.3.7\" type=0", run.ServerLog);
		Assert.Contains("login accepted for \"tester1\"", run.ServerLog);
	}

	[Fact]
	public void TheWorldIsEnteredFromTheStandInsAnswersAndTheArrowKeysSendMoves()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Script(ToLoginScreen, LogInAndEnter, new[] { "print", "key RightArrow", "key RightArrow", "wait 10" }));
		string world = screens.Split("---- screen")[^1];
		Assert.True(world.Contains("[  10,  36] hero") && world.Contains("1k gold"), screens + run.Errors);
		Assert.Contains("-> LoadMapInfo (3) len=97 entering Village zone 0: player x=120 y=432", run.ServerLog);
		Assert.Contains("<- SendCharacterMove (85) len=4 x=124 y=432", run.ServerLog);
		Assert.Contains("<- SendCharacterMove (85) len=4 x=128 y=432", run.ServerLog);
	}

	[Fact]
	public void ASecondLoginUsesTheSavedDataInsteadOfAskingForIt()
	{
		using GameRun run = new GameRun();
		run.Play(Script(ToLoginScreen, LogInAndEnter));
		run.Play("wait 400", "key Return", "wait 60");
		string second = run.ServerLog.Substring(run.ServerLog.LastIndexOf("<- SubmitAccountLogin"));
		Assert.Contains("account=\"tester1\"", second);
		Assert.DoesNotContain("Update", second);
		Assert.Contains("<- ConfirmClientReady", second);
		Assert.Equal(4, Regex.Matches(run.ServerLog, "<- Request(Data|Map|Skill|Item)Update").Count);
	}
}
