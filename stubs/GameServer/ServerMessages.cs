/*
 * Part of the stand-in for the game's server, written for this client: short console forms of the
 * messages the client shows (forms, notices, the server list ...), each written out as the `send`
 * line whose fields its reader takes in order, and console lines held until a client's event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class ServerMessages
{
	private delegate List<string> Form(List<string> args);

	private static readonly Dictionary<string, (string Usage, Form Fields)> Forms = new Dictionary<string, (string, Form)>
	{
		// HandleServerMessage 16: the two-field form (MenuScreen2).
		["form2"] = ("form2", a => Words("HandleServerMessage", "b:16")),
		// HandleServerMessage 18: the one-field popup with the request's id.
		["popup"] = ("popup <id>", a => Words("HandleServerMessage", "b:18", "i:" + a[0])),
		// HandleServerMessage 20: the player's rank, shown on the info board.
		["rank"] = ("rank <n>", a => Words("HandleServerMessage", "b:20", "b:" + a[0])),
		// HandleServerMessage 35: one line on the info board.
		["info"] = ("info <text>", a => Words("HandleServerMessage", "b:35", Text(a[0]))),
		// HandleNotice: a notice in the world's guide's speech bubble, with its style.
		["notice"] = ("notice <text> [style]", a => Words("HandleNotice", Text(a[0]), "b:" + Arg(a, 1, "0"))),
		// HandleEmailConfirmation type 2: the server list ("name:host:port:area,...,language,delay"),
		// the mute flag and the index saved with it.
		["servers"] = ("servers <list> [mute] [index]", a => Words("HandleEmailConfirmation", "b:2", Text(a[0]), "b:" + Arg(a, 1, "0"), "b:" + Arg(a, 2, "0"))),
		// SetupAndActivate: the form of N fields (MenuScreen) with its title.
		["form"] = ("form <count> <title>", a => Words("SetupAndActivate", "b:" + a[0], Text(a[1]))),
		// OpenTextDialog: a paged message (MessageDialog); '|' starts a new page; it stays for the
		// ticks given (50 a second).
		["dialog"] = ("dialog <page|page...> [ticks]", a => Words("OpenTextDialog", Text(a[0].Replace('|', '\n')), "i:" + Arg(a, 1, "500"))),
		// HandlePacket 4: the character's counters (gold first, as the world's corner shows it).
		["counters"] = ("counters <gold> [second] [hp] [mp] [third]", a => Words("HandlePacket", "b:4", "l:" + a[0], "i:" + Arg(a, 1, "0"), "l:" + Arg(a, 2, "0"), "l:" + Arg(a, 3, "0"), "i:" + Arg(a, 4, "0"))),
		// HandlePacket 5 and 6: hit points and ki, each change shown as a number rising over the player.
		["hp"] = ("hp <value>", a => Words("HandlePacket", "b:5", "l:" + a[0])),
		["mp"] = ("mp <value>", a => Words("HandlePacket", "b:6", "l:" + a[0])),
		// HandlePacket 15: a player (by id) with its hit points and highest hit points stands at x, y.
		["place"] = ("place <player id> <x> <y> [hp] [max hp]", a => Words("HandlePacket", "b:15", "i:" + a[0], "l:" + Arg(a, 3, "100"), "l:" + Arg(a, 4, "100"), "h:" + a[1], "h:" + a[2])),
		// ReadPlayerInfo: another player of the map, by id, with its name and hit points, at x, y.
		["player"] = ("player <id> <name> <x> <y> [hp]", a => Words("ReadPlayerInfo", "i:" + a[0], "b:0", "b:0", "b:0", "b:0", "b:0", "h:-1", Text(a[1]), "l:" + Arg(a, 4, "100"), "l:" + Arg(a, 4, "100"), "h:-1", "h:-1", "b:0", "b:0", "h:" + a[2], "h:" + a[3], "h:0", "h:0", "b:0")),
		// HandlePacket 35: a player's (by id) flag; another player who shares the local player's
		// non-zero flag becomes its focused player.
		["flag"] = ("flag <player id> <flag>", a => Words("HandlePacket", "b:35", "i:" + a[0], "b:" + a[1])),
		// The world's updates: a monster (by its index on the map) walks to x, y or dies; a
		// player (by id) plays an animation or gets an effect.
		["walk"] = ("walk <monster> <x> <y>", a => Words("HandleMonsterUpdate", "b:10", "b:" + a[0], "h:" + a[1], "h:" + a[2])),
		["kill"] = ("kill <monster>", a => Words("HandleMonsterUpdate", "b:23", "b:" + a[0])),
		["animate"] = ("animate <player id> <animation> [first] [second] [duration] [flag]", a => Words("ReadPlayerAction", "b:0", "i:" + a[0], "h:" + a[1], "b:" + Arg(a, 2, "0"), "b:" + Arg(a, 3, "0"), "h:" + Arg(a, 4, "20"), "b:" + Arg(a, 5, "0"))),
		["effect"] = ("effect <player id> <animation> [dx] [dy] [duration] [layer]", a => Words("ApplyEffectChange", "b:0", "i:" + a[0], "h:" + a[1], "b:" + Arg(a, 2, "0"), "b:" + Arg(a, 3, "0"), "h:" + Arg(a, 4, "20"), "b:" + Arg(a, 5, "0"))),
		// The same messages stop a player's animation or effect of that id, or all of them.
		["stop"] = ("stop <player id> [animation]", a => a.Count > 1 ? Words("ReadPlayerAction", "b:1", "i:" + a[0], "h:" + a[1]) : Words("ReadPlayerAction", "b:2", "i:" + a[0])),
		["uneffect"] = ("uneffect <player id> [animation]", a => a.Count > 1 ? Words("ApplyEffectChange", "b:1", "i:" + a[0], "h:" + a[1]) : Words("ApplyEffectChange", "b:5", "i:" + a[0])),
		// HandlePacket 116: the image of /mainImage/myTexture2dbong.png, drawn under the world's
		// sprites, as a PNG's head of that size.
		["texture"] = ("texture <width> <height>", a => PngHead("/mainImage/myTexture2dbong.png", int.Parse(a[0]), int.Parse(a[1]))),
		// HandlePacket 117, read by HandleSkillUpdate: with a percent (tenths) the growth of the
		// player's panel of that rank, without it the stage of that rank replaces the panel on its node.
		["bean"] = ("bean <rank> [percent]", a => a.Count > 1 ? Words("HandlePacket", "b:117", "h:" + a[0], "b:0", "h:" + a[1]) : Words("HandlePacket", "b:117", "h:" + a[0])),
		// HandlePacket 118: the server's menu list, each entry "caption:hint:id".
		["menu"] = ("menu <caption:hint:id> ...", MenuList),
	};

	private static readonly List<(string Event, string Line)> Held = new List<(string, string)>();

	public static string Usage => string.Join(" | ", Forms.Values.Select(f => f.Usage));

	/// <summary>
	/// The send line of a short form, the words themselves when they are no short form, or null
	/// (after logging why) when a short form lacks its values.
	/// </summary>
	public static List<string> Expand(List<string> words)
	{
		if (words.Count == 0 || !Forms.TryGetValue(words[0], out (string Usage, Form Fields) form))
		{
			return words;
		}
		try
		{
			return form.Fields(words.GetRange(1, words.Count - 1));
		}
		catch (Exception ex) when (ex is ArgumentOutOfRangeException || ex is IndexOutOfRangeException)
		{
			Program.Log("usage: " + form.Usage);
			return null;
		}
	}

	/// <summary>
	/// Keeps a console line until a client sends the named request ("connect": gets its key).
	/// </summary>
	public static void Hold(string name, string line)
	{
		lock (Held)
		{
			Held.Add((name, line));
		}
		Program.Log("held until " + name + ": " + line);
	}

	/// <summary>
	/// Runs, for this client only and once each, the lines held for this event.
	/// </summary>
	public static void Happened(Session session, string name)
	{
		List<string> lines = new List<string>();
		lock (Held)
		{
			for (int i = 0; i < Held.Count; i++)
			{
				if (Held[i].Event == name)
				{
					lines.Add(Held[i].Line);
					Held.RemoveAt(i--);
				}
			}
		}
		foreach (string line in lines)
		{
			Program.Run(line, session);
		}
	}

	private static List<string> MenuList(List<string> entries)
	{
		List<string> words = Words("HandlePacket", "b:118", "b:" + entries.Count);
		foreach (string entry in entries)
		{
			string[] parts = entry.Trim('"').Split(':');
			words.Add(Text(parts[0]));
			words.Add(Text(parts[1]));
			words.Add("h:" + parts[2]);
		}
		return words;
	}

	private static List<string> PngHead(string path, int width, int height)
	{
		byte[] head = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width, (byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height };
		List<string> words = Words("HandlePacket", "b:116", Text(path), "i:" + head.Length);
		words.AddRange(head.Select(b => "b:" + (sbyte)b));
		return words;
	}

	private static List<string> Words(params string[] words)
	{
		List<string> list = new List<string> { "send" };
		list.AddRange(words);
		return list;
	}

	private static string Text(string word)
	{
		return "\"" + word.Trim('"') + "\"";
	}

	private static string Arg(List<string> args, int index, string fallback)
	{
		return index < args.Count ? args[index] : fallback;
	}
}
