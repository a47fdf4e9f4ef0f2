/*
 * Part of the stand-in for the game's server, written for this client: chat, the player lists and
 * clans, for characters in the world. It remembers every character that has been in the world
 * (while the stand-in runs), the session each one last used, the requests (invitations) each has
 * received, friends and enemies, and the clans made, with their members. Its answers are the
 * client's Opcodes.ToClient.ReadChatMessage, ReadPlayerList and ReadClan (read by
 * src/GameMessageHandler.Social.cs) and HandleBattleResult (a line of the clan's message board).
 */
using System.Collections.Generic;
using System.Linq;

public static class Social
{
	private class Clan
	{
		public int Id;
		public string Name;
		public string Notice = string.Empty;
		// The leader first; the rank sent is 0 for the leader, 2 for the others.
		public List<Character> Members = new List<Character>();
	}

	// Every character seen in the world, with the session it last used.
	private static readonly Dictionary<Character, Session> Seen = new Dictionary<Character, Session>();
	private static readonly Dictionary<Character, List<Character>> Requests = new Dictionary<Character, List<Character>>();
	private static readonly List<(Character From, Character To, string Kind)> Relations = new List<(Character, Character, string)>();
	private static readonly List<Clan> Clans = new List<Clan>();
	private static int lastClanId;
	private static int lastRecordId;

	/// <summary>
	/// Answers a request of a character in the world (character is null before one is chosen).
	/// </summary>
	public static void Answer(Session session, Character character, string name, Dictionary<string, object> fields)
	{
		if (character == null)
		{
			return;
		}
		lock (Seen)
		{
			Seen[character] = session;
			Character target = Find(Number(fields, "charId") ?? -1);
			Clan clan = Clans.FirstOrDefault(c => c.Members.Contains(character));
			string text = fields.TryGetValue("text", out object value) ? value as string ?? string.Empty : string.Empty;
			switch (name)
			{
				case "SendWorldChat":
				case "SendMessage":
					// A line said to everyone: the world chat row and the reply to a speech bubble.
					if (text != string.Empty)
					{
						Program.Log(session.Tag + " world chat from \"" + character.Name + "\": \"" + text + "\"");
						foreach (Session other in Seen.Values.Distinct().Where(s => s.Connected))
						{
							SendChat(other, character, text, false);
						}
					}
					break;
				case "SendPrivateChat":
					if (target != null)
					{
						Program.Log(session.Tag + " private chat from \"" + character.Name + "\" to \"" + target.Name + "\": \"" + text + "\"" + (IsOnline(target) ? string.Empty : " (offline)"));
						SendChat(session, character, text, true);
						if (target != character && IsOnline(target))
						{
							SendChat(Seen[target], character, text, true);
						}
					}
					break;
				case "RequestList":
					SendPlayers(session, character);
					break;
				case "SendPlayerAction":
				case "SendPlayerRequest":
				case "SendPlayerCommand":
					if (target != null)
					{
						Relate(session, character, target, name, Number(fields, "action") ?? 0);
					}
					break;
				case "SendRequest":
					// In the world: 0 asks for the requests received, 1 for the clans to join.
					if (Number(fields, "index") == 0)
					{
						SendRequests(session, character);
					}
					else if (Number(fields, "index") == 1)
					{
						SendClan(session, character);
					}
					break;
				case "SetStatusText":
					// The clan tab opens.
					SendClan(session, character);
					break;
				case "CreateClan":
					// A new clan with the typed name, when the player has none.
					if (clan == null && text != string.Empty)
					{
						clan = new Clan { Id = ++lastClanId, Name = text };
						clan.Members.Add(character);
						Clans.Add(clan);
						Program.Log(session.Tag + " clan " + clan.Id + " \"" + clan.Name + "\" made by \"" + character.Name + "\"");
					}
					SendClan(session, character);
					break;
				case "SendOptionRequest":
					// Joining the clan picked in the list.
					Clan joined = Clans.FirstOrDefault(c => c.Id == (Number(fields, "limit") ?? -1));
					if (clan == null && joined != null)
					{
						joined.Members.Add(character);
						Program.Log(session.Tag + " \"" + character.Name + "\" joined clan " + joined.Id + " \"" + joined.Name + "\"");
					}
					SendClan(session, character);
					break;
				case "SendCancel":
					if (clan != null)
					{
						clan.Members.Remove(character);
						Program.Log(session.Tag + " \"" + character.Name + "\" left clan " + clan.Id + " \"" + clan.Name + "\"");
						if (clan.Members.Count == 0)
						{
							Clans.Remove(clan);
						}
					}
					SendClan(session, character);
					break;
				case "SendClanNotice":
					if (clan != null && clan.Members[0] == character)
					{
						clan.Notice = text;
						Program.Log(session.Tag + " clan " + clan.Id + " notice: \"" + text + "\"");
					}
					SendClan(session, character);
					break;
				case "SendClanMessage":
					// A line on the clan's message board, for every member in the world.
					if (clan != null)
					{
						Program.Log(session.Tag + " clan " + clan.Id + " message from \"" + character.Name + "\": \"" + text + "\"");
						PayloadWriter line = new PayloadWriter().SByte(0).SByte(0).Int(++lastRecordId).Int(character.Id).Utf(character.Name).SByte(clan.Members[0] == character ? 0 : 2).Int(0).Utf(text).SByte(0);
						foreach (Character member in clan.Members.Where(IsOnline))
						{
							Seen[member].Send(Opcodes.ToClient.HandleBattleResult, line.ToArray(), "clan message " + lastRecordId + " from \"" + character.Name + "\": \"" + text + "\"");
						}
					}
					break;
			}
		}
	}

	private static int? Number(Dictionary<string, object> fields, string name)
	{
		return fields.TryGetValue(name, out object value) && value is int number ? number : (int?)null;
	}

	private static Character Find(int id)
	{
		return Seen.Keys.FirstOrDefault(c => c.Id == id);
	}

	private static bool IsOnline(Character character)
	{
		return Seen.TryGetValue(character, out Session session) && session.Connected;
	}

	private static void SendChat(Session to, Character from, string text, bool isPrivate)
	{
		PayloadWriter w = new PayloadWriter().Int(from.Id).Utf(from.Name).Utf(text).Bool(isPrivate);
		to.Send(Opcodes.ToClient.ReadChatMessage, w.ToArray(), (isPrivate ? "private" : "world") + " chat from \"" + from.Name + "\": \"" + text + "\"");
	}

	/// <summary>
	/// The players list (panel mode 11): every character that has been in the world, the asker
	/// included, each with what he is to the asker.
	/// </summary>
	private static void SendPlayers(Session session, Character character)
	{
		List<Character> all = Seen.Keys.ToList();
		List<string> labels = all.ConvertAll(c => string.Join(" ", Relations.Where(r => r.From == character && r.To == c).Select(r => r.Kind).Prepend(IsOnline(c) ? "online" : "offline")));
		SendList(session, 11, "Players", all, labels);
	}

	/// <summary>
	/// The requests (panel mode 16): the players who invited this one.
	/// </summary>
	private static void SendRequests(Session session, Character character)
	{
		List<Character> from = Requests.TryGetValue(character, out List<Character> list) ? list : new List<Character>();
		SendList(session, 16, "Requests", from, from.ConvertAll(c => "invites you"));
	}

	private static void SendList(Session session, int mode, string caption, List<Character> rows, List<string> labels)
	{
		PayloadWriter w = new PayloadWriter().SByte(mode).SByte(rows.Count);
		for (int i = 0; i < rows.Count; i++)
		{
			w.Int(rows[i].Id).Utf(rows[i].Name).Utf(labels[i]);
		}
		session.Send(Opcodes.ToClient.ReadPlayerList, w.ToArray(), "list mode=" + mode + " \"" + caption + "\": " + (rows.Count == 0 ? "none" : string.Join(", ", rows.Select((c, i) => "\"" + c.Name + "\" (" + labels[i] + ")"))));
	}

	/// <summary>
	/// 8002/8003 (action 2 friend, 1 enemy), 8004 (an invitation, kept for the invited player and
	/// shown to him at once when he is in the world), 10000/10001 (1 accepts, 2 declines it).
	/// </summary>
	private static void Relate(Session session, Character from, Character to, string name, int action)
	{
		if (name == "SendPlayerAction")
		{
			string kind = action == 2 ? "friend" : "enemy";
			Relations.Add((from, to, kind));
			Program.Log(session.Tag + " \"" + from.Name + "\" marked \"" + to.Name + "\" as " + kind);
		}
		else if (name == "SendPlayerRequest")
		{
			if (!Requests.TryGetValue(to, out List<Character> list))
			{
				Requests[to] = list = new List<Character>();
			}
			list.Remove(from);
			list.Add(from);
			Program.Log(session.Tag + " \"" + from.Name + "\" invited \"" + to.Name + "\"");
			if (IsOnline(to))
			{
				SendRequests(Seen[to], to);
			}
		}
		else if (Requests.TryGetValue(from, out List<Character> list) && list.Remove(to))
		{
			Program.Log(session.Tag + " \"" + from.Name + "\" " + (action == 1 ? "accepted" : "declined") + " the invitation of \"" + to.Name + "\"");
			if (action == 1)
			{
				Relations.Add((from, to, "friend"));
				Relations.Add((to, from, "friend"));
			}
			SendRequests(session, from);
		}
	}

	/// <summary>
	/// The player's clan with its members, or the clans he may join.
	/// </summary>
	private static void SendClan(Session session, Character character)
	{
		Clan clan = Clans.FirstOrDefault(c => c.Members.Contains(character));
		PayloadWriter w = new PayloadWriter();
		if (clan != null)
		{
			w.SByte(1).Int(clan.Id).Utf(clan.Name).Utf(clan.Notice).SByte(clan.Members[0] == character ? 0 : 2).SByte(clan.Members.Count);
			foreach (Character member in clan.Members)
			{
				w.Int(member.Id).Utf(member.Name).SByte(member == clan.Members[0] ? 0 : 2);
			}
			session.Send(Opcodes.ToClient.ReadClan, w.ToArray(), "clan " + clan.Id + " \"" + clan.Name + "\" notice=\"" + clan.Notice + "\" members: " + string.Join(", ", clan.Members.Select(m => "\"" + m.Name + "\"")));
			return;
		}
		w.SByte(0).SByte(Clans.Count);
		foreach (Clan other in Clans)
		{
			w.Int(other.Id).Utf(other.Name).Utf(other.Notice).Int(other.Members.Count);
		}
		session.Send(Opcodes.ToClient.ReadClan, w.ToArray(), "no clan; clans to join: " + (Clans.Count == 0 ? "none" : string.Join(", ", Clans.Select(c => c.Id + " \"" + c.Name + "\""))));
	}
}
