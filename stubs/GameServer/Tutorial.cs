/*
 * Part of the stand-in for the game's server, written for this client: the tutorial (the main task
 * line) of each character, a stage and the step in it (GameMessageHandler.ReadTutorial). A new
 * character starts at stage 0 step 0, whose hand points at the walk up to the map's gateway; a move
 * that ends there is that step done, and the character is sent step 1 (the gateway's caption). The
 * stand-in judges no later step; the console can send one (`send ReadTutorial b:0 b:2`). The
 * progress is kept per character while the server runs.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class TutorialSteps
{
	private class Progress
	{
		public sbyte Stage;
		public sbyte Step;
	}

	private static readonly ConditionalWeakTable<Character, Progress> Of = new ConditionalWeakTable<Character, Progress>();

	/// <summary>
	/// Sent on entering the world, before the map info, whose NPC list the client filters by it.
	/// </summary>
	public static void Enter(Session session, Character character)
	{
		Send(session, Of.GetOrCreateValue(character));
	}

	public static void Answer(Session session, Character character, string name, Dictionary<string, object> fields)
	{
		if (character == null || name != "SendCharacterMove" || !fields.TryGetValue("x", out object x) || !Of.TryGetValue(character, out Progress progress))
		{
			return;
		}
		// Stage 0 step 0 points 100 to the left of the gateway.
		if (progress.Stage == 0 && progress.Step == 0 && (short)x >= Content.GateLeft - 100)
		{
			progress.Step = 1;
			Send(session, progress);
		}
	}

	private static void Send(Session session, Progress progress)
	{
		session.Send(Opcodes.ToClient.ReadTutorial, new PayloadWriter().SByte(progress.Stage).SByte(progress.Step).ToArray(), "stage=" + progress.Stage + " step=" + progress.Step);
	}
}
