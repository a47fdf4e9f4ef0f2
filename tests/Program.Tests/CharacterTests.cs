using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// A new account (the title menu's Play) has no character: the create screen opens; its name, main
/// choice and sub-choice make the character, the choose screen lists it, and entering takes the
/// player into the world with it.
/// </summary>
public class CharacterTests
{
	private static readonly string[] ToCreateScreen = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "key Return", "wait 60" };

	private static string[] Then(params string[] lines)
	{
		string[] all = new string[ToCreateScreen.Length + lines.Length];
		ToCreateScreen.CopyTo(all, 0);
		lines.CopyTo(all, ToCreateScreen.Length);
		return all;
	}

	[Fact]
	public void TheCreateScreenRefusesAnEmptyNameThenSendsTheTypedNameAndChoices()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Then("print", "key Return", "wait 5", "print", "key Return", "wait 5",
			"type hero", "key DownArrow", "wait 2", "key RightArrow", "wait 2", "key DownArrow", "wait 2", "key RightArrow", "wait 2", "key Return", "wait 30"));
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("Race"), screens + run.Errors);
		Assert.Contains("Please enter a name.", printouts[2]);
		// The screen starts on a random sub-choice; the stand-in keeps the head it gives.
		int hair = int.Parse(Regex.Match(run.ServerLog, "<- CreateCharacter .* name=\"hero\" race=2 hair=(\\d)").Groups[1].Value);
		Assert.Contains("-> ReadCharacterList (25) len=25 characters of \"guest1\": \"hero\" (head " + 3 * hair + " body 7 legs 8)", run.ServerLog);
		Assert.Single(Regex.Matches(run.ServerLog, "<- CreateCharacter"));
	}

	[Fact]
	public void TheChooseScreenListsTheNewCharacterAndEntersTheWorldWithIt()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Then("type hero", "key Return", "wait 30", "print", "click 802 150", "wait 5", "click 520 520", "wait 60", "print"));
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("hero") && printouts[1].Contains("Vào game"), screens + run.Errors);
		Assert.Contains("<- SendRequest (111) len=4 index=0", run.ServerLog);
		Assert.Matches("-> HandlePacket .* name=\"hero\"", run.ServerLog);
		Assert.True(printouts[2].Contains("hero") && !printouts[2].Contains("Vào game"), screens);
	}

	[Fact]
	public void TheChooseScreensBackReturnsToTheTitleMenu()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Then("type hero", "key Return", "wait 30", "click 690 520", "wait 30", "print"));
		Assert.True(screens.Contains("Log in") && !screens.Contains("Vào game"), screens + run.Errors);
	}
}
