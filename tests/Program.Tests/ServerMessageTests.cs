using Xunit;

/// <summary>
/// What the server sends and the client shows: each family of messages told to the server
/// stand-in's console, sent when the client reaches the named request, read through the dispatch.
/// </summary>
public class ServerMessageTests
{
	private static readonly string[] ToTitle = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200" };

	[Fact]
	public void ServerListPushedByTheServerIsTheListOfTheNextStart()
	{
		using GameRun run = new GameRun();
		run.Tell("on connect servers \"Alpha:127.0.0.1:" + run.Port + ":0,Beta:127.0.0.1:" + run.Port + ":1,0,0\"");
		run.Play(ToTitle);
		string screens = run.Play("wait 400", "print");
		Assert.Contains("HandleEmailConfirmation (18)", run.ServerLog);
		Assert.True(screens.Contains("Server: Alpha"), screens + GameRun.Errors);
	}
}
