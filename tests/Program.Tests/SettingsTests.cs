using System.IO;
using Xunit;

/// <summary>
/// The in-game menu's settings (its row 8, mode 19): each toggle is saved as one byte and its
/// label redrawn; on PC the screen-size row asks first, No (4005) leaves things as they are, Yes
/// (170391) keeps only the new size and quits, and the next start opens at that size. The row
/// after it logs out to the title, where a new guest's create screen draws.
/// </summary>
public class SettingsTests
{
	// A new guest's character "hero" in the world, then F1 opens the panel and its Menu tab.
	private static readonly string[] ToMenu = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "key Return", "wait 60",
		"type hero", "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60", "key F1", "wait 20", "click 420 120", "wait 20" };

	private static string[] Then(params string[] lines)
	{
		string[] all = new string[ToMenu.Length + lines.Length];
		ToMenu.CopyTo(all, 0);
		lines.CopyTo(all, ToMenu.Length);
		return all;
	}

	private static int Saved(GameRun run, string name)
	{
		return File.ReadAllBytes(Path.Combine(run.DataPath, name))[0];
	}

	[Fact]
	public void EachToggleIsSavedAndShownAndNoLeavesTheScreenSize()
	{
		using GameRun run = new GameRun();
		// Details (row 8), the four toggles, then the screen-size row and No (the right soft key).
		string screens = run.Play(Then("click 200 556", "wait 20", "click 100 172", "wait 10", "click 100 220", "wait 10", "click 100 268", "wait 10",
			"click 100 316", "wait 10", "click 100 364", "wait 10", "key F2", "wait 10", "print"));
		string settings = screens.Split("---- screen")[^1];
		foreach (string label in new[] { "[x]   Show aura", "[x]   Show second aura", "[  ]   Sound", "[  ]   Music", "[x]   Large display" })
		{
			Assert.True(settings.Contains(label), label + screens + run.Errors);
		}
		Assert.Equal(new[] { 1, 1, 0, 0 }, new[] { Saved(run, "isPaintAura"), Saved(run, "isPaintAura2"), Saved(run, "isPlaySound"), Saved(run, "isPlayMusic") });
		Assert.False(File.Exists(Path.Combine(run.DataPath, "levelScreenKN")));
	}

	[Fact]
	public void YesKeepsOnlyTheOtherScreenSizeQuitsAndTheNextStartUsesIt()
	{
		using GameRun run = new GameRun();
		run.Play(Then("click 200 556", "wait 20", "click 100 364", "wait 10", "key F1", "wait 20"));
		Assert.Equal(new[] { "levelScreenKN" }, System.Array.ConvertAll(Directory.GetFiles(run.DataPath), Path.GetFileName));
		Assert.Equal(1, Saved(run, "levelScreenKN"));
		Assert.StartsWith(" 720x320", run.Play("wait 5", "print").Split("---- screen")[1]);
	}

	[Fact]
	public void TheRowAfterSettingsLogsOutToTheTitleWhichConnectsAgainForANewLogin()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(Then("key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow", "key DownArrow",
			"key DownArrow", "key DownArrow", "key DownArrow", "wait 5", "key Return", "wait 200", "print", "key Return", "wait 60", "print"));
		string title = screens.Split("---- screen")[^2];
		Assert.True(title.Contains("Server: Local") && !title.Contains("hero"), screens + run.Errors);
		Assert.Contains("#1 closed", run.ServerLog);
		Assert.Contains("#2 -> HandleServerMessage (1) len=47 sub=4 login accepted for \"guest2\"", run.ServerLog);
		Assert.Contains("Race 1", screens.Split("---- screen")[^1]);
	}
}
