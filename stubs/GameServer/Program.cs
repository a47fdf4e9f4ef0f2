/*
 * A stand-in for the game's server, written for this client (the scripts under src/); it is not
 * the game's own server. It listens on 127.0.0.1 only, on the port in GAME_SERVER_PORT (default
 * 14447), serves any number of clients at once, speaks the client's framing (src/Opcodes.cs) and
 * answers the login, the data the client asks for and the entry into the world from what each
 * request carries (Session.cs). Every frame in and out is logged in one line on standard output.
 * A line typed on standard input sends a message to every connected client:
 *   send <ToClient name> [b:sbyte B:byte z:bool h:short i:int l:long s:text "text"] ...
 * e.g. `send HandleServerMessage b:35 "Hello"`, or a short form of it (ServerMessages.cs), e.g.
 * `info "Hello"`; `on <request name or connect> <line>` holds the line until a client sends that
 * request (or gets its key) and then sends it to that client; `exp <name> <amount>` and
 * `gold <name> <amount>` give the characters of that name experience or gold, sent when they
 * enter the world; `shop <kind>` sets the kind
 * of the shop the client is sent (Bag.cs).
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class Program
{
	private static readonly List<Session> Sessions = new List<Session>();

	public static void Main()
	{
		string setting = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
		int port = string.IsNullOrEmpty(setting) ? 14447 : int.Parse(setting);
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Log("listening on 127.0.0.1:" + port);
		new Thread(ReadConsole) { IsBackground = true }.Start();
		int count = 0;
		while (true)
		{
			Session session = new Session(listener.AcceptTcpClient(), ++count);
			lock (Sessions)
			{
				Sessions.Add(session);
			}
			new Thread(() =>
			{
				session.Run();
				lock (Sessions)
				{
					Sessions.Remove(session);
				}
			}) { IsBackground = true }.Start();
		}
	}

	public static void Log(string line)
	{
		Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
	}

	/// <summary>
	/// Reads typed lines until standard input ends; the server keeps serving after that.
	/// </summary>
	private static void ReadConsole()
	{
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line, null);
		}
	}

	/// <summary>
	/// Runs one console line: a send to every client (or to the one given), a short form of one
	/// (ServerMessages.Expand), or `on <event> <line>`, held until a client's event.
	/// </summary>
	public static void Run(string line, Session only)
	{
		List<string> words = Split(line);
		if (words.Count > 2 && words[0] == "on")
		{
			ServerMessages.Hold(words[1], string.Join(" ", words.GetRange(2, words.Count - 2)));
			return;
		}
		if (words.Count == 3 && words[0] == "exp" && long.TryParse(words[2], out long exp))
		{
			Log("experience " + exp + " given to " + Accounts.Change(words[1].Trim('"'), c => c.Exp = exp) + " character(s) named " + words[1]);
			return;
		}
		if (words.Count == 3 && words[0] == "gold" && long.TryParse(words[2], out long gold))
		{
			Log("gold " + gold + " given to " + Accounts.Change(words[1].Trim('"'), c => Bag.Of(c).Gold = gold) + " character(s) named " + words[1]);
			return;
		}
		if (words.Count == 2 && words[0] == "shop" && sbyte.TryParse(words[1], out sbyte kind))
		{
			Bag.ShopKind = kind;
			Log("the shop is now of kind " + kind);
			return;
		}
		if (words.Count == 1 && words[0] == "sold")
		{
			Log(Bag.SellAll() + " goods on sale bought");
			return;
		}
		words = ServerMessages.Expand(words);
		if (words == null)
		{
			return;
		}
		if (words.Count < 2 || words[0] != "send")
		{
			Log("usage: send <ToClient name> [b:1 B:200 z:1 h:2 i:3 l:4 s:text \"some text\"] ... | " + ServerMessages.Usage + " | on <request name or connect> <line>");
			return;
		}
		if (!OpcodeNames.TryFindToClient(words[1], out sbyte opcode))
		{
			Log("no message named " + words[1] + " in Opcodes.ToClient");
			return;
		}
		PayloadWriter payload = new PayloadWriter();
		string bad = null;
		for (int i = 2; i < words.Count && bad == null; i++)
		{
			if (!Append(payload, words[i]))
			{
				bad = words[i];
			}
		}
		if (bad != null)
		{
			Log("cannot read the value " + bad);
			return;
		}
		Session[] targets;
		lock (Sessions)
		{
			targets = only != null ? new[] { only } : Sessions.ToArray();
		}
		int sent = 0;
		foreach (Session session in targets)
		{
			if (session.HasKey)
			{
				session.Send(opcode, payload.ToArray(), string.Join(" ", words.GetRange(2, words.Count - 2)).Replace("\n", "\\n"));
				sent++;
			}
		}
		if (sent == 0)
		{
			Log("no client connected");
		}
	}

	/// <summary>
	/// Splits on spaces, keeping a double-quoted part (quotes included) in one word.
	/// </summary>
	private static List<string> Split(string line)
	{
		List<string> words = new List<string>();
		string word = string.Empty;
		bool quoted = false;
		foreach (char c in line)
		{
			if (c == '"')
			{
				quoted = !quoted;
			}
			if (c == ' ' && !quoted)
			{
				if (word.Length > 0)
				{
					words.Add(word);
				}
				word = string.Empty;
			}
			else
			{
				word += c;
			}
		}
		if (word.Length > 0)
		{
			words.Add(word);
		}
		return words;
	}

	private static bool Append(PayloadWriter payload, string word)
	{
		if (word.StartsWith("\""))
		{
			payload.Utf(word.Trim('"'));
			return true;
		}
		int colon = word.IndexOf(':');
		if (colon != 1)
		{
			return false;
		}
		string value = word.Substring(2);
		switch (word[0])
		{
			case 's':
				payload.Utf(value.Trim('"'));
				return true;
			case 'z':
				payload.Bool(value == "1" || value == "true");
				return true;
			case 'b':
			case 'B':
			case 'h':
			case 'i':
			case 'l':
				if (!long.TryParse(value, out long number))
				{
					return false;
				}
				if (word[0] == 'h')
				{
					payload.Short((int)number);
				}
				else if (word[0] == 'i')
				{
					payload.Int((int)number);
				}
				else if (word[0] == 'l')
				{
					payload.Long(number);
				}
				else
				{
					payload.SByte((int)number);
				}
				return true;
		}
		return false;
	}
}
