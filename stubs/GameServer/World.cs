/*
 * Part of the stand-in for the game's server, written for this client: the accounts it keeps (in
 * memory, while it runs), and the messages it builds, each in the order and widths the client's
 * reader takes them (GameMessageHandler.HandleServerMessage, ReadGameData, ReadItemBlock,
 * ReadNetworkResources, HandlePacket, LoadMapInfo). The content is one small map with a ground,
 * two NPCs, one monster, three items and the versions the login announces.
 */
using System.Collections.Generic;

public class Character
{
	public int Id;
	public string Name;
	public short X;
	public short Y;
	// The main choice and sub-choice the create screen sent.
	public sbyte Race;
	public sbyte Hair;
	// Experience, sent with the character (the client works its level out from the login's table).
	public long Exp;
}

public class Account
{
	public string Name;
	public string Password;
	public List<Character> Characters = new List<Character>();
}

public static class Accounts
{
	private static readonly Dictionary<string, Account> ByName = new Dictionary<string, Account>();
	private static int lastCharacterId;
	private static int lastGuest;

	/// <summary>
	/// The account with this name, made (with no character yet) when it is new. Returns null when
	/// the password does not match and check is set.
	/// </summary>
	public static Account LogIn(string name, string password, bool check)
	{
		lock (ByName)
		{
			if (!ByName.TryGetValue(name, out Account account))
			{
				account = new Account { Name = name, Password = password };
				ByName[name] = account;
			}
			else if (check && account.Password != password)
			{
				return null;
			}
			return account;
		}
	}

	/// <summary>
	/// Adds a character to the account, standing at the map's start.
	/// </summary>
	public static Character Create(Account account, string name, sbyte race, sbyte hair)
	{
		lock (ByName)
		{
			Character character = new Character { Id = ++lastCharacterId, Name = name, Race = race, Hair = hair, X = Content.StartX, Y = Content.StartY };
			account.Characters.Add(character);
			return character;
		}
	}

	/// <summary>
	/// Gives the guest's account the new name and password, when the guest is known and the name
	/// is free.
	/// </summary>
	public static bool Bind(string guest, string name, string password)
	{
		lock (ByName)
		{
			if (guest == string.Empty || name == string.Empty || !ByName.TryGetValue(guest, out Account account) || ByName.ContainsKey(name))
			{
				return false;
			}
			ByName.Remove(guest);
			account.Name = name;
			account.Password = password;
			ByName[name] = account;
			return true;
		}
	}

	/// <summary>
	/// Gives the characters of that name the experience (the console's `exp <name> <amount>`).
	/// </summary>
	public static int SetExp(string name, long exp)
	{
		lock (ByName)
		{
			int count = 0;
			foreach (Account account in ByName.Values)
			{
				foreach (Character character in account.Characters.FindAll(c => c.Name == name))
				{
					character.Exp = exp;
					count++;
				}
			}
			return count;
		}
	}

	public static string NewGuestName()
	{
		lock (ByName)
		{
			return "guest" + ++lastGuest;
		}
	}
}

public static class Content
{
	public const sbyte DataVersion = 1;
	public const sbyte MapVersion = 1;
	public const sbyte SkillVersion = 1;
	public const sbyte ItemVersion = 1;

	public const int MapWidth = 32;
	public const int MapHeight = 24;
	public const int GroundRow = 18;
	public const short StartX = 5 * 24;
	public const short StartY = GroundRow * 24;

	// The map's one gateway, at its right end, three tiles high on the ground.
	public const short GateLeft = 29 * 24;
	public const short GateTop = (GroundRow - 3) * 24;
	public const short GateRight = 31 * 24;
	public const short GateBottom = GroundRow * 24;

	private static readonly long[] ExpThresholds = { 100, 300, 700, 1500, 3100 };

	/// <summary>
	/// HandleServerMessage sub-command 4: the login is accepted; the data, map, skill and item
	/// versions, a byte the client skips, and the experience table.
	/// </summary>
	public static byte[] LoginAccepted()
	{
		PayloadWriter w = new PayloadWriter().SByte(4).SByte(DataVersion).SByte(MapVersion).SByte(SkillVersion).SByte(ItemVersion).SByte(0);
		w.SByte(ExpThresholds.Length);
		foreach (long exp in ExpThresholds)
		{
			w.Long(exp);
		}
		return w.ToArray();
	}

	/// <summary>
	/// ReadNetworkResources: the data version and six tables, each an int length and its bytes.
	/// NR_image (a short row count) and NR_part (Level.LoadDataCache) have readers in the client;
	/// the others are sent empty.
	/// </summary>
	public static byte[] DataUpdate()
	{
		PayloadWriter w = new PayloadWriter().SByte(DataVersion);
		w.Int(0);
		w.Int(0);
		w.Int(0);
		w.Int(2).Short(0);
		byte[] parts = Parts();
		w.Int(parts.Length).Bytes(parts);
		w.Int(0);
		return w.ToArray();
	}

	/// <summary>
	/// NR_part: the part sets 0-6 (the ones the stand-in's characters, items and NPCs wear), each
	/// of kind id % 3 (0 has 3 tiles, 1 has 17, 2 has 14), every tile image 0 at no offset; then two
	/// poses (standing and its second frame), each head, legs and body as tile, x and y offset.
	/// </summary>
	private static byte[] Parts()
	{
		int[] tileCounts = { 3, 17, 14 };
		PayloadWriter w = new PayloadWriter().Short(7);
		for (int id = 0; id < 7; id++)
		{
			w.SByte(id % 3);
			for (int tile = 0; tile < tileCounts[id % 3]; tile++)
			{
				w.Short(0).SByte(0).SByte(0);
			}
		}
		w.SByte(2);
		for (int pose = 0; pose < 2; pose++)
		{
			w.SByte(pose).SByte(0).SByte(24);
			w.SByte(pose).SByte(0).SByte(0);
			w.SByte(pose).SByte(0).SByte(12);
		}
		return w.ToArray();
	}

	/// <summary>
	/// HandleServerMessage sub-command 6, read by ReadGameData: version, map names, NPC templates
	/// (sprite name, head, leg and body part, rows of menu captions), monster templates.
	/// </summary>
	public static byte[] MapUpdate()
	{
		PayloadWriter w = new PayloadWriter().SByte(6).SByte(MapVersion);
		w.SByte(1).Utf("Village");
		w.SByte(2);
		w.Utf("Elder").Short(1).Short(3).Short(2).SByte(1).SByte(1).Utf("Talk");
		w.Utf("Shopkeeper").Short(4).Short(6).Short(5).SByte(1).SByte(2).Utf("Shop").Utf("Talk");
		w.SByte(1);
		w.SByte(0).Utf("Training dummy").Int(100).SByte(0).SByte(0).SByte(0);
		return w.ToArray();
	}

	/// <summary>
	/// HandleServerMessage sub-command 7: the skill version and the bean tree (BeanTree.cs).
	/// </summary>
	public static byte[] SkillUpdate()
	{
		PayloadWriter w = new PayloadWriter().SByte(7).SByte(SkillVersion);
		BeanTree.Write(w);
		return w.ToArray();
	}

	/// <summary>
	/// HandleServerMessage sub-command 8, one ReadItemBlock each: option templates (0, up to the
	/// trousers' 87), items 0-1 (1), the range of item files (99), the item table (100), and item
	/// file 2 with item 2 (2), last because it completes the item update.
	/// </summary>
	public static List<byte[]> ItemUpdates()
	{
		List<byte[]> blocks = new List<byte[]>();
		PayloadWriter w = Block(0).SByte(88);
		w.Utf("Attack +#").SByte(0);
		w.Utf("Defense +#").SByte(0);
		w.Utf("Health +#").SByte(0);
		for (int i = 3; i < 88; i++)
		{
			w.Utf("Option " + i + " +#").SByte(0);
		}
		blocks.Add(w.ToArray());
		w = Block(1).Short(2);
		Item(w, 0, "Cloth shirt", "A plain shirt.", 1);
		Item(w, 1, "Cloth trousers", "Plain trousers.", 2);
		blocks.Add(w.ToArray());
		blocks.Add(Block(99).SByte(2).SByte(2).ToArray());
		blocks.Add(Block(100).Short(1).SByte(2).Short(0).Short(1).ToArray());
		w = Block(2).Short(2).Short(3);
		Item(w, 6, "Herb", "Restores a little health.", 0);
		blocks.Add(w.SByte(2).ToArray());
		return blocks;
	}

	private static PayloadWriter Block(int type)
	{
		return new PayloadWriter().SByte(8).SByte(ItemVersion).SByte(type);
	}

	// Tier, gender, name, description, level, value, icon, part (the sprite part an equipped item
	// shows), tradable.
	private static void Item(PayloadWriter w, int tier, string name, string description, int part)
	{
		w.SByte(tier).SByte(3).Utf(name).Utf(description).SByte(1).Int(10).Short(0).Short(part).Bool(true);
	}

	/// <summary>
	/// ReadCharacterList: per character its id, name, the three part sets its row draws (head 0,
	/// body 1, legs 2, the ones the stand-in's characters wear) and the amount under its name.
	/// </summary>
	public static byte[] CharacterList(Account account)
	{
		PayloadWriter w = new PayloadWriter().SByte(account.Characters.Count);
		foreach (Character c in account.Characters)
		{
			w.Int(c.Id).Utf(c.Name).Short(0).Short(1).Short(2).Long(0);
		}
		return w.ToArray();
	}

	/// <summary>
	/// HandlePacket sub-command 0, the full load of the player's own character: two equipped
	/// items, and a bag of two slots, a herb and an empty one.
	/// </summary>
	public static byte[] CharacterLoad(Character c)
	{
		PayloadWriter w = new PayloadWriter().SByte(0);
		// Id, a byte, the race the create screen chose, the head part, the name.
		w.Int(c.Id).SByte(0).SByte(c.Race).Short(0).Utf(c.Name);
		w.SByte(0).SByte(0).Long(c.Exp).Short(0).Short(0).SByte(0);
		BeanTree.WriteLoad(w);
		// The money, the worn equipment, bag, box and accessories, as the character keeps them.
		Bag.WriteLoad(w, c);
		w.Short(0);
		w.Short(0).Short(0).Short(0);
		w.SByte(0).Int(0).SByte(0);
		w.Short(0).Short(0).Short(0);
		return w.ToArray();
	}

	/// <summary>
	/// The map-info frame: its head (Level.ReadMapHead: tile set 1, whose tile 1 is floor and tile
	/// 2 solid ground), then what LoadMapInfo reads (kept by the client until the map template
	/// comes): the player's position, one gateway (its bounds, not static, not silent, its
	/// caption), one monster, a skipped byte, two NPCs, no dropped items, no decorations, no names,
	/// the PlayerY byte, the scene type, and the menu byte read afterwards.
	/// </summary>
	public static byte[] MapInfo(Character c)
	{
		PayloadWriter w = new PayloadWriter().SByte(1).SByte(2).Int(0x2).SByte(1).SByte(1).Int(0x20).SByte(1).SByte(2);
		w.Short(c.X).Short(c.Y);
		w.SByte(1);
		w.Short(GateLeft).Short(GateTop).Short(GateRight).Short(GateBottom).Bool(false).Bool(false).Utf("Forest");
		w.SByte(1);
		w.Bool(false).Bool(false).Bool(false).Bool(false).Bool(false);
		w.SByte(0).SByte(1).Long(100).SByte(0).Long(100).Short(15 * 24).Short(StartY).SByte(2).SByte(0).Bool(false);
		w.SByte(0);
		w.SByte(2);
		w.SByte(0).Short(2 * 24).Short(StartY).SByte(0).Short(0);
		w.SByte(0).Short(9 * 24).Short(StartY).SByte(1).Short(0);
		w.SByte(0);
		w.Short(0);
		w.Short(0);
		w.SByte(0).SByte(0);
		w.SByte(0);
		return w.ToArray();
	}

	/// <summary>
	/// HandleServerMessage sub-command 10: width, height and one tile id per cell (0 is empty;
	/// the ground row is tile 1, the rows under it tile 2).
	/// </summary>
	public static byte[] MapTemplate()
	{
		PayloadWriter w = new PayloadWriter().SByte(10).SByte(MapWidth).SByte(MapHeight);
		for (int row = 0; row < MapHeight; row++)
		{
			for (int column = 0; column < MapWidth; column++)
			{
				w.SByte(row < GroundRow ? 0 : row == GroundRow ? 1 : 2);
			}
		}
		return w.ToArray();
	}
}
