/*
 * Receives each chat, system, prompt and command line before CharacterController shows it, and
 * the row picked in a session list whose selection is routed locally. The code shows no reaction
 * to either, so the routes change nothing.
 */
public class CommandRouter
{
	public static void Route(int index)
	{
	}

	public static void RouteIncomingMessage(string text)
	{
	}

	public static void RouteSystemMessage(string text)
	{
	}

	public static void RoutePrompt(string text)
	{
	}

	public static void RouteCommandText(string text)
	{
	}
}
