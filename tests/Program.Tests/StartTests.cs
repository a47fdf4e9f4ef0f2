/*
 * Plays a first run through a scripted GameRun and checks each printed screen in turn, then checks
 * that the server log records a connection from the loopback address.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstRunShowsTheServerListThenTheTitleMenuWithTheChosenServer()
	{
		using GameRun run = new GameRun();
		string screens = run.Play("wait 130", "print", "click 400 290", "wait 5", "print", "click 400 290", "wait 30", "print", "wait 50");
		string[] printouts = screens.Split("---- screen");
		Assert.True(printouts[1].Contains("VIỆT NAM"), screens + run.Errors);
		Assert.Contains("Local", printouts[2]);
		Assert.Contains("Server: Local", printouts[3]);
		Assert.Contains("Log in", printouts[3]);
		Assert.Contains("connected from 127.0.0.1", run.ServerLog);
	}
}
