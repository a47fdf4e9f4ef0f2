/*
 * Part of the stand-in for the game's server, written for this client: the accounts it keeps (in
 * memory, while it runs), and the messages it builds, each in the order and widths the client's
 * reader takes them (GameMessageHandler.HandleServerMessage, ReadGameData, ReadItemBlock,
 * ReadNetworkResources, HandlePacket, LoadMapInfo). The content is two small maps with a ground,
 * joined by a gateway at the edge of each (the village, with two NPCs and one monster, and the
 * forest, with one NPC), three items and the versions the login announces.
 */
using System.Collections.Generic;

public class Character
{
	public int Id;
	public string Name;
	public short X;
	public short Y;
	// The main choice and sub-choice the create screen sent, and the parts they give: the head
	// by the hair, the body and legs by the race (part sets of kind 0, 1 and 2, Content.Parts).
	public sbyte Race;
	public sbyte Hair;
	public short Head => (short)(3 * Hair);
	public short Body => (short)(1 + 3 * Race);
	public short Legs => (short)(2 + 3 * Race);
	// Hit points, ki, defense and the critical chance (a percent), and the stats tree's levels
	// (Stats.cs).
	public long Hp = 150;
	public long MaxHp = 200;
	public long Mp = 100;
	public short Defense = 7;
	public short Crit = 5;
	public readonly long[] Stats = new long[5];
	// The map the character is on (Content.MapNames) and its zone there.
	public sbyte Map;
	public sbyte Zone;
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
	/// Changes the characters of that name (the console's `exp <name> <amount>` and
	/// `gold <name> <amount>`); returns how many there are.
	/// </summary>
	public static int Change(string name, System.Action<Character> change)
	{
		lock (ByName)
		{
			int count = 0;
			foreach (Account account in ByName.Values)
			{
				foreach (Character character in account.Characters.FindAll(c => c.Name == name))
				{
					change(character);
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

	// The village's gateway, at its right end, three tiles high on the ground; the forest's is at
	// its left end. A character comes out beside the gateway of the map it enters.
	public const short GateLeft = 29 * 24;
	public const short GateTop = (GroundRow - 3) * 24;
	public const short GateRight = 31 * 24;
	public const short GateBottom = GroundRow * 24;
	public static readonly string[] MapNames = { "Village", "Forest" };
	private static readonly short[] GateLefts = { GateLeft, 0 };
	private static readonly short[] GateRights = { GateRight, 2 * 24 };
	private static readonly short[] Arrivals = { GateLeft - 2 * 24, 3 * 24 };

	// The zones of each map, which the menu's "Change zone" steps through.
	public const int Zones = 3;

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
	/// NR_part: the part sets 0-14 (the ones the stand-in's characters, items and NPCs wear), each
	/// of kind id % 3 (0 has 3 tiles, 1 has 17, 2 has 14), every tile image 0 at no offset; then two
	/// poses (standing and its second frame), each head, legs and body as tile, x and y offset.
	/// </summary>
	private static byte[] Parts()
	{
		int[] tileCounts = { 3, 17, 14 };
		PayloadWriter w = new PayloadWriter().Short(15);
		for (int id = 0; id < 15; id++)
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
		w.SByte(MapNames.Length).Utf(MapNames[0]).Utf(MapNames[1]);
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
	/// ReadCharacterList: per character its id, name, the three part sets its row draws (its head,
	/// body and legs) and the amount under its name.
	/// </summary>
	public static byte[] CharacterList(Account account)
	{
		PayloadWriter w = new PayloadWriter().SByte(account.Characters.Count);
		foreach (Character c in account.Characters)
		{
			w.Int(c.Id).Utf(c.Name).Short(c.Head).Short(c.Body).Short(c.Legs).Long(0);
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
		w.Int(c.Id).SByte(0).SByte(c.Race).Short(c.Head).Utf(c.Name);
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
	/// HandlePacket sub-command 7, the player's own info: its id, an int the client tests for -49,
	/// then what ReadPlayerInfo reads (kind, a flag, the PK type, the rank, the class, the head,
	/// the name, hit points and their most, body and legs, the bag, a skipped byte, the position,
	/// defense, the critical chance and no effects), and two shorts read after it.
	/// </summary>
	public static byte[] PlayerInfo(Character c)
	{
		PayloadWriter w = new PayloadWriter().SByte(7).Int(c.Id).Int(0);
		w.SByte(0).Bool(false).SByte(0).SByte(0).SByte(0).Short(c.Head).Utf(c.Name).Long(c.Hp).Long(c.MaxHp);
		w.Short(c.Body).Short(c.Legs).SByte(0).SByte(0).Short(c.X).Short(c.Y).Short(c.Defense).Short(c.Crit).SByte(0);
		return w.Short(0).Short(0).ToArray();
	}

	/// <summary>
	/// True when the character stands in the gateway of its map (the bounds taken inclusively).
	/// </summary>
	public static bool InGateway(Character c)
	{
		return c.X >= GateLefts[c.Map] && c.X <= GateRights[c.Map] && c.Y >= GateTop && c.Y <= GateBottom;
	}

	/// <summary>
	/// Takes the character through its map's gateway into the other map, beside that map's own.
	/// </summary>
	public static void ChangeMap(Character c)
	{
		c.Map = (sbyte)(1 - c.Map);
		c.X = Arrivals[c.Map];
		c.Y = StartY;
	}

	/// <summary>
	/// The map-info frame: its head (Level.ReadMapHead: the map, its zone, tile set 1, whose tile 1
	/// is floor and tile 2 solid ground), then what LoadMapInfo reads (kept by the client until the
	/// map template comes): the player's position, one gateway (its bounds, not static, not silent,
	/// the other map's name as its caption), the village's monster, a skipped byte, the NPCs (two
	/// in the village, one in the forest), no dropped items, no decorations, no names, the PlayerY
	/// byte, the scene type, and the menu byte read afterwards.
	/// </summary>
	public static byte[] MapInfo(Character c)
	{
		PayloadWriter w = new PayloadWriter().SByte(c.Map).SByte(c.Zone).SByte(1).SByte(2).Int(0x2).SByte(1).SByte(1).Int(0x20).SByte(1).SByte(2);
		w.Short(c.X).Short(c.Y);
		w.SByte(1);
		w.Short(GateLefts[c.Map]).Short(GateTop).Short(GateRights[c.Map]).Short(GateBottom).Bool(false).Bool(false).Utf(MapNames[1 - c.Map]);
		w.SByte(1 - c.Map);
		if (c.Map == 0)
		{
			w.Bool(false).Bool(false).Bool(false).Bool(false).Bool(false);
			w.SByte(0).SByte(1).Long(100).SByte(0).Long(100).Short(15 * 24).Short(StartY).SByte(2).SByte(0).Bool(false);
		}
		w.SByte(0);
		w.SByte(2 - c.Map);
		w.SByte(0).Short(2 * 24 + 10 * 24 * c.Map).Short(StartY).SByte(0).Short(0);
		if (c.Map == 0)
		{
			w.SByte(0).Short(9 * 24).Short(StartY).SByte(1).Short(0);
		}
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
