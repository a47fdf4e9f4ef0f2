using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// What the server sends and the client shows: each family of messages is told to the server
/// stand-in's console, sent when the client makes the named request, and read through the dispatch.
/// </summary>
public class ServerMessageTests
{
	private static readonly string[] ToTitle = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200" };

	// A new account makes its character and enters the world, which sends RequestMonsterSprite.
	private static string[] InWorld(params string[] lines)
	{
		return ToTitle.Concat(new[] { "key Return", "wait 60", "type hero", "key Return", "wait 60", "click 802 150", "wait 5", "click 520 520", "wait 100" }).Concat(lines).ToArray();
	}

	[Fact]
	public void ServerListPushedByTheServerIsTheListOfTheNextStart()
	{
		using GameRun run = new GameRun();
		run.Tell("on connect servers \"Alpha:127.0.0.1:" + run.Port + ":0,Beta:127.0.0.1:" + run.Port + ":1,0,0\"");
		run.Play(ToTitle);
		string screens = run.Play("wait 400", "print");
		Assert.Contains("HandleEmailConfirmation (18)", run.ServerLog);
		Assert.True(screens.Contains("Server: Alpha"), screens + run.Errors);
	}

	[Fact]
	public void AStoredServerPastTheEndOfTheListGivesWayToOneOfTheList()
	{
		using GameRun run = new GameRun();
		// Saving the list adds 5 to its last value, so -6 is kept as the -1 that has a server picked.
		run.Tell("on connect servers \"Alpha:127.0.0.1:" + run.Port + ":0,Beta:127.0.0.1:" + run.Port + ":0,0,-6\"");
		run.Play(ToTitle);
		File.WriteAllBytes(Path.Combine(run.DataPath, "svselect"), new byte[] { 5 });
		string screens = run.Play("wait 400", "print");
		Assert.True(screens.Contains("Server: Alpha") || screens.Contains("Server: Beta"), screens + run.Errors);
	}

	[Fact]
	public void FormsSendWhatWasTypedAndCancelReturnsToTheWorld()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite form2");
		run.Tell("on SubmitTwoFieldForm form 2 \"Name and city\"");
		run.Tell("on SendInputFields form2");
		string[] printouts = run.Play(InWorld("print", "key DownArrow", "wait 2", "type second", "wait 2", "key UpArrow", "wait 2", "type first", "wait 2", "key Return", "wait 20",
			"click 300 370", "wait 3", "type ann", "wait 2", "click 300 440", "wait 3", "type hue", "wait 2", "print", "key Return", "wait 20", "print", "key F1", "wait 10", "print")).Split("---- screen");
		Assert.True(printouts[1].Contains("Please fill in both fields."), string.Join("", printouts) + run.ServerLog);
		Assert.Contains("<- SubmitTwoFieldForm (35) len=15 first=\"first\" second=\"second\"", run.ServerLog);
		Assert.Contains("Name and city", printouts[2]);
		Assert.Contains("<- SendInputFields (93) len=11 count=2 text=\"ann\" text=\"hue\"", run.ServerLog);
		Assert.Contains("Please fill in both fields.", printouts[3]);
		Assert.DoesNotContain("Please fill in both fields.", printouts[4]);
		Assert.Contains("Menu", printouts[4]);
	}

	[Fact]
	public void NoticesShowOnTheBoardAndInPagedDialogs()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite dialog \"First page|Second page\"");
		run.Tell("on RequestMonsterSprite info \"Hello board\"");
		// A step of the player sends its move; the guide's bubble then shows the notice.
		run.Tell("on SendCharacterMove notice \"Boss appears soon\"");
		string[] printouts = run.Play(InWorld("print", "key Return", "wait 15", "print", "key Return", "wait 15", "print", "key RightArrow", "wait 20", "print")).Split("---- screen");
		Assert.True(printouts[1].Contains("First page") && printouts[1].Contains("Hello board"), string.Join("", printouts) + run.Errors);
		Assert.True(printouts[2].Contains("Second page") && !printouts[2].Contains("First page"));
		Assert.DoesNotContain("Second page", printouts[3]);
		Assert.Contains("Boss appears", printouts[4]);
	}

	[Fact]
	public void CharacterCountersShowInTheCorner()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite counters 3000000 0 90 70 0");
		string screens = run.Play(InWorld("key F1", "wait 10", "click 92 118", "wait 10", "print"));
		// The hit points and ki show on the Items tab.
		Assert.True(screens.Contains("3m gold") && screens.Contains("HP: 90 / 200") && screens.Contains("MP: 70 / 0"), screens + run.Errors);
	}

	[Fact]
	public void APlayerPlacedByTheServerMovesInTheWorld()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite place 1 300 432");
		string screens = run.Play(InWorld("print"));
		Assert.True(screens.Contains("[ 490, 212] hero"), screens + run.Errors);
	}

	[Fact]
	public void AnotherPlayerSentByTheServerStandsAndMovesInTheWorld()
	{
		using GameRun run = new GameRun();
		run.Tell("on RequestMonsterSprite player 7 ann 200 432");
		run.Tell("on SendCharacterMove place 7 260 432");
		string[] printouts = run.Play(InWorld("print", "key RightArrow", "wait 20", "print")).Split("---- screen");
		Assert.True(printouts[1].Contains("] ann"), string.Join("", printouts) + run.ServerLog + run.Errors);
		Assert.NotEqual(printouts[1].Split('\n').First(l => l.EndsWith("] ann")), printouts[2].Split('\n').First(l => l.EndsWith("] ann")));
	}

	// Opcodes.ToClient.ReadPlayerAction (the stand-in, also referenced, has a class of that name).
	private const sbyte ReadPlayerAction = 30;

	[Fact]
	public void TheServersStopTakesThePlayersEffectOfThatIdOffTheWorldAndItsClearTakesTheRest()
	{
		Player hero = Player.GetCurrentPlayer();
		Player other = new Player();
		EntityDispatcher.Entities = new ObjectList();
		EntityDispatcher.AddEntity(new AnimationPlayer { Owner = hero, SpriteId = 5 });
		EntityDispatcher.AddEntity(new AnimationPlayer { Owner = hero, SpriteId = 6 });
		EntityDispatcher.AddEntity(new AnimationPlayer { Owner = other, SpriteId = 5 });
		byte[] id = System.BitConverter.GetBytes(hero.Id).Reverse().ToArray();
		// ReadPlayerAction 1 stops the effect of the id that follows, 2 all of the player's.
		GameMessageHandler.GetInstance().Bind(new Frame(ReadPlayerAction, new sbyte[] { 1, (sbyte)id[0], (sbyte)id[1], (sbyte)id[2], (sbyte)id[3], 0, 5 }));
		Assert.Equal(new[] { "6 hero", "5 other" }, Effects(hero));
		GameMessageHandler.GetInstance().Bind(new Frame(ReadPlayerAction, new sbyte[] { 2, (sbyte)id[0], (sbyte)id[1], (sbyte)id[2], (sbyte)id[3] }));
		Assert.Equal(new[] { "5 other" }, Effects(hero));
	}

	private static string[] Effects(Player hero)
	{
		return Enumerable.Range(0, EntityDispatcher.Entities.ItemCount()).Select(i => (AnimationPlayer)EntityDispatcher.Entities.PeekItem(i)).Select(e => e.SpriteId + (e.Owner == hero ? " hero" : " other")).ToArray();
	}

	[Fact]
	public void TheImageTheServerSendsForTheSpritesGroundIsTheOneTheWorldDraws()
	{
		// HandlePacket (2) 116 with the image's path and a PNG's head of 48 by 20.
		sbyte[] path = System.Text.Encoding.UTF8.GetBytes("/mainImage/myTexture2dbong.png").Select(b => (sbyte)b).ToArray();
		sbyte[] png = { -119, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 48, 0, 0, 0, 20 };
		sbyte[] data = new sbyte[] { 116, 0, (sbyte)path.Length }.Concat(path).Concat(new sbyte[] { 0, 0, 0, (sbyte)png.Length }).Concat(png).ToArray();
		GameMessageHandler.GetInstance().Bind(new Frame(2, data));
		Assert.Equal(48, TileMapRenderer.TextureImage.Width);
		Assert.Equal(20, TileMapRenderer.TextureImage.Height);
	}

	[Fact]
	public void TheServersMenuListShowsForTheFocusedPlayerAndARowClosesIt()
	{
		using GameRun run = new GameRun();
		// The other player shares the local player's flag, so it becomes the focused one.
		run.Tell("on RequestMonsterSprite flag 1 5");
		run.Tell("on RequestMonsterSprite player 7 ann 200 432");
		run.Tell("on RequestMonsterSprite flag 7 5");
		run.Tell("on RequestMonsterSprite menu \"Trade:Swap items:11\" \"Duel:Fight:12\"");
		string[] printouts = run.Play(InWorld("print", "key DownArrow", "wait 5", "key Return", "wait 20", "print")).Split("---- screen");
		Assert.True(printouts[1].Contains("Trade") && printouts[1].Contains("Fight"), string.Join("", printouts) + run.Errors);
		Assert.DoesNotContain("Fight", printouts[2]);
		// A row's button (-187, no listener) reaches no handler: only ids above 0 do.
		Assert.DoesNotContain("<- ", run.ServerLog.Substring(run.ServerLog.IndexOf("b:118")));
	}
}
