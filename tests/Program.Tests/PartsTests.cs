using Xunit;

/// <summary>
/// Parts the world joins: the gateways between the stand-in's two maps; the tutorial hand, which points at the target of the player's tutorial
/// step and moves on when the stand-in says the step is done, with the map captions it points at;
/// and the on-screen joystick of touch devices.
/// </summary>
public class PartsTests
{
	// Log in with a new account, make the character and enter the world (as LoginTests does).
	private static readonly string[] ToTheWorld = { "wait 130", "click 400 290", "wait 5", "click 400 290", "wait 200", "click 500 322", "wait 20", "click 380 282", "wait 5", "type tester1", "click 380 352", "wait 5", "type secret", "click 420 482", "wait 20", "click 500 262", "wait 60", "type hero", "key Return", "wait 30", "click 802 150", "wait 5", "click 520 520", "wait 60" };

	[Fact]
	public void TheGatewayLeadsToTheForestWhoseOwnGatewayLeadsBack()
	{
		using GameRun run = new GameRun();
		// The script walks and taps, then prints after each of its three legs, so the printouts
		// belong in order to Forest, its caption tap and the return.
		string screens = run.Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ToTheWorld, new[] { "click 1000 420", "wait 100", "click 812 420", "wait 100", "print", "click 888 84", "wait 150", "print", "click 10 420", "wait 150", "print" })));
		// shown[0] is the text before the first "---- screen" marker, so the printouts start at
		// index 1.
		string[] shown = screens.Split("---- screen");
		Assert.True(shown[1].Contains("[ 852,  78] Forest") && !shown[1].Contains("Zone"), screens + run.Errors);
		Assert.Contains("map change from Village to Forest zone 0: player x=72", run.ServerLog);
		Assert.True(shown[2].Contains("] Forest") && shown[2].Contains("] Village") && shown[2].Contains("Zone 0"), screens);
		Assert.Contains("map change from Forest to Village zone 0: player x=648", run.ServerLog);
		Assert.Contains("[ 470,  46] Village", shown[3]);
	}

	[Fact]
	public void TheTutorialHandPointsAtTheGatewayThenAtItsCaptionOnceTheWalkThereIsDone()
	{
		using GameRun run = new GameRun();
		string screens = run.Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ToTheWorld, new[] { "click 1000 420", "wait 100", "click 812 420", "wait 100", "print" })));
		Assert.Contains("-> ReadTutorial (70) len=2 stage=0 step=0", run.ServerLog);
		Assert.Contains("-> ReadTutorial (70) len=2 stage=0 step=1", run.ServerLog);
		string errors = run.Errors;
		// The hand's positions appear only in the error stream, the engine's log.
		int first = errors.IndexOf("tutorial hand at 596,400 on the map");
		// Searching from the first match checks that the second position was logged after it.
		Assert.True(first >= 0 && errors.IndexOf("tutorial hand at 695,336 on the map", first) > first, errors);
		Assert.Contains("] Forest", screens.Split("---- screen")[^1]);
	}

	[Fact]
	public void InTheSecondStageOfTheTutorialALivingPlayersHandPointsAtTheMonster()
	{
		using GameRun run = new GameRun();
		run.Tell("on SendCharacterMove send ReadTutorial b:2 b:0");
		run.Play(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(ToTheWorld, new[] { "click 600 420", "wait 60" })));
		Assert.Contains("tutorial stage 2 step 0", run.Errors);
		Assert.Contains("tutorial hand at 360,437 on the map", run.Errors);
	}

	[Fact]
	public void TheJoystickHoldsTheKeyOfTheDragDirectionOnlyWhileTheAnalogSettingIsOn()
	{
		// This test runs in-process without GameRun's own folder, so saved files go to a fixed
		// temporary folder.
		System.Environment.SetEnvironmentVariable(UnityEngine.Application.PersistentDataPathVariable, System.IO.Path.Combine(System.IO.Path.GetTempPath(), "program-tests-parts"));
		GameState state = new GameState();
		state.InitCanvas();
		MathTables.BuildTrigTablesD();
		TouchAimController stick = new TouchAimController();
		// The index of the key that a rightward drag holds depends on the platform: 24 on PC, 6
		// elsewhere.
		int right = !Main.isPC ? 6 : 24;
		// Press 100 pixels above the bottom edge, then drag 30 pixels to the right.
		int y = GameState.screenHeight - 100;
		state.OnPointerPressed(100, y);
		state.PointerDragged(130, y);
		stick.UpdateAimTargetLow();
		// While touchControls is still 0, the drag holds no key.
		Assert.False(GameState.keyHeld[right]);
		Level.touchControls = 1;
		stick.UpdateAimTargetLow();
		Assert.True(GameState.keyHeld[right]);
		state.OnPointerReleased(130, y);
		stick.UpdateAimTargetLow();
		Assert.False(GameState.keyHeld[right]);
		// Level.touchControls is static, so later code in this process would otherwise see it
		// still on.
		Level.touchControls = 0;
	}
}
