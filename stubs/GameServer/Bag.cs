/*
 * Part of the stand-in for the game's server, written for this client: what a character carries
 * (its worn equipment, bag, box and accessories, and its gold, gems and third currency), kept per
 * character while the server runs, the shop it sells from, and the requests of the in-game panel
 * that change them (src/BeanSession.MenuCommands.cs Notify and the shop's ShowStore). Index and category
 * are as the panel sends them: for item use category 0 the worn equipment, 1 the bag, 2 the bag
 * seen from the box screen; for a sale from the shop's bag tab 0 the bag, 1 the box. The only reader that fills the client's bag, equipment and box is the character
 * load (HandlePacket sub-command 0), so every change is answered with it; its reader also empties
 * the map's lists (GameMessageHandler.CharacterProfile.cs), which the client fills again only on entering a map.
 * The shop goes out as GameMessageHandler.ReadShop reads it, of the kind set on the console
 * (`shop <kind>`, 0 by default; kind 8 lists every offer in one tab, as it buys by row); the
 * consignment shop (kind 2) adds, at the tab index 4 the client reads (after empty tabs up to it), a
 * tab of the character's own goods: the bag's (phase 0) and those it put on sale (phase 1,
 * PutItemOnSale, or SendItemUpgrade 0 at the special price); kind 4 is the
 * gift box instead of goods, whose rows the panel's three choices take into the bag one at a time,
 * throw away, or take all (SendShopAction 0/1/2 with the row); the own goods' menu takes goods off
 * sale, and once bought (the console's `sold`, phase 2) collects their gold, and the goods tabs buy
 * (SendItemUpgrade 1, 2 and 3). What is refused,
 * or has no reader (item details), is answered with a line on the info board (HandleServerMessage 35).
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class Bag
{
	private class Template
	{
		public short Id;
		public string Name;
		public string Description;
		// The equipment slot it is worn in, or -1 when it is used up instead.
		public int Slot;
		public int Price;
		// Its one option: the option template (World.cs ItemUpdates block 0) and its amount.
		public int Option;
		public int Amount;
	}

	// The item templates the item data (World.cs ItemUpdates) announces. The trousers' option 87 is
	// the one the consignment shop sells at its special price (BeanSession 10013).
	private static readonly Template[] Templates =
	{
		new Template { Id = 0, Name = "Cloth shirt", Description = "A plain shirt.", Slot = 0, Price = 10, Option = 1, Amount = 2 },
		new Template { Id = 1, Name = "Cloth trousers", Description = "Plain trousers.", Slot = 1, Price = 10, Option = 87, Amount = 1 },
		new Template { Id = 2, Name = "Herb", Description = "Restores a little health.", Slot = -1, Price = 10, Option = 2, Amount = 10 },
	};

	public class Stack
	{
		public short Id;
		public int Count;
		public string Caption = string.Empty;
	}

	public class Belongings
	{
		public readonly Stack[] Worn = new Stack[2];
		public readonly Stack[] Bag = new Stack[10];
		public readonly Stack[] Box = new Stack[6];
		public readonly Stack[] Accessories = new Stack[2];
		// What the character put on sale in the consignment shop, and the price of each.
		public readonly List<(Stack Goods, int Price)> OnSale = new List<(Stack, int)>();
		// What of it was bought (the console's `sold`), until the character collects its gold.
		public readonly List<(Stack Goods, int Price)> Sold = new List<(Stack, int)>();
		// The gift box (shop kind 4): what waits for the character, a welcome gift at first.
		public readonly List<Stack> Gifts = new List<Stack> { new Stack { Id = 2, Count = 3 } };
		public long Gold = 1000;
		public int Gems = 100;
		public int Third;
	}

	/// <summary>
	/// One row of the shop: its template, its prices in gold and gems, the rent time (ticks), and
	/// the price of the charge-bought (worn) goods.
	/// </summary>
	private class Offer
	{
		public short Id;
		public int Gold;
		public int Gems;
		public long Rent;
		public int Charges;
	}

	public static sbyte ShopKind = 0;

	// Two tabs of goods; the client adds the tab that sells from the bag.
	private static readonly (string Label, Offer[] Offers)[] Shop =
	{
		("Clothes", new[] { new Offer { Id = 0, Gold = 20 }, new Offer { Id = 1, Gold = 30, Gems = 2 }, new Offer { Id = 1, Rent = 7 } }),
		("Goods", new[] { new Offer { Id = 2, Gold = 5, Gems = 1 }, new Offer { Id = 2, Charges = 3 } }),
	};

	// The shop of kind 8, which buys by row (SendShopAction with the row): every offer in one tab.
	private static readonly Offer[] ByRow = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.SelectMany(Shop, tab => tab.Offers));

	private static readonly ConditionalWeakTable<Character, Belongings> All = new ConditionalWeakTable<Character, Belongings>();

	/// <summary>
	/// The console's `sold`: every character's goods on sale are bought, as another player would.
	/// </summary>
	public static int SellAll()
	{
		int count = 0;
		foreach (KeyValuePair<Character, Belongings> entry in All)
		{
			count += entry.Value.OnSale.Count;
			entry.Value.Sold.AddRange(entry.Value.OnSale);
			entry.Value.OnSale.Clear();
		}
		return count;
	}

	public static Belongings Of(Character c)
	{
		return All.GetValue(c, _ =>
		{
			Belongings b = new Belongings();
			b.Worn[0] = new Stack { Id = 0, Count = 1 };
			b.Worn[1] = new Stack { Id = 1, Count = 1 };
			b.Bag[0] = new Stack { Id = 2, Count = 5 };
			return b;
		});
	}

	/// <summary>
	/// The money and the four item arrays of the character load, in the order and widths its
	/// reader takes them.
	/// </summary>
	public static void WriteLoad(PayloadWriter w, Character c)
	{
		Belongings b = Of(c);
		w.Long(b.Gold).Int(b.Gems).Int(b.Third);
		WriteSlots(w, b.Worn, false);
		WriteSlots(w, b.Bag, false);
		WriteSlots(w, b.Box, true);
		WriteSlots(w, b.Accessories, true);
	}

	// Each slot: the template id (-1 empty), the count, caption, description, the option count
	// (an sbyte in the box and accessory arrays, an int in the others) and its one option.
	private static void WriteSlots(PayloadWriter w, Stack[] slots, bool byteOptionCount)
	{
		w.SByte(slots.Length);
		foreach (Stack s in slots)
		{
			if (s == null)
			{
				w.Short(-1);
				continue;
			}
			w.Short(s.Id).Int(s.Count).Utf(s.Caption).Utf(Find(s.Id).Description);
			if (byteOptionCount)
			{
				w.SByte(1);
			}
			else
			{
				w.Int(1);
			}
			w.Int(Find(s.Id).Option).Int(Find(s.Id).Amount);
		}
	}

	private static Template Find(short id)
	{
		foreach (Template t in Templates)
		{
			if (t.Id == id)
			{
				return t;
			}
		}
		return null;
	}

	public static void Answer(Session session, Character c, string name, Dictionary<string, object> f)
	{
		if (c == null)
		{
			return;
		}
		Belongings b = Of(c);
		string done = null;
		switch (name)
		{
			case "RequestItemInfo":
				done = ItemInfo(session, b, (sbyte)f["mode"], (sbyte)f["index"], (bool)f["isBonus"]);
				break;
			case "SendUseItem":
				done = UseItem(session, b, (sbyte)f["type"], (sbyte)f["category"], (sbyte)f["index"]);
				break;
			case "SendSaleAction":
				if ((int)f["type"] == 0)
				{
					done = Sell(session, b, (sbyte)f["kind"] == 0 ? b.Bag : b.Box, (short)f["id"]);
				}
				else if (b.OnSale.Count == 0)
				{
					Info(session, "Nothing of yours is on sale.");
				}
				else
				{
					// Sale action 1 names goods of the character's on sale (no button of the
					// client sends it: BeanSession 3003 has no caller): they are taken off sale.
					done = Consign(session, b, 1, (short)f["id"], 0);
				}
				break;
			case "SendShopAction":
				done = ShopKind == 4 ? Gift(session, b, (int)f["type"], (int)f["id"]) : Buy(session, b, (int)f["type"], (int)f["id"]);
				if (done != null && ShopKind == 4)
				{
					SendShop(session, b);
				}
				break;
			case "ShowStore":
				SendShop(session, b);
				break;
			case "PutItemOnSale":
				done = PutOnSale(session, b, (int)f["durability"], (int)f["amount"], (int)f["days"]);
				if (done != null)
				{
					SendShop(session, b);
				}
				break;
			case "SendItemUpgrade":
				done = (int)f["type"] == 0 ? PutOnSale(session, b, (int)f["durability"], (int)f["value"], (int)f["days"]) : Consign(session, b, (int)f["type"], (int)f["durability"], (int)f["index"]);
				SendShop(session, b);
				break;
			case "SendRefresh":
				done = "refreshed";
				break;
		}
		if (done != null)
		{
			session.Send(Opcodes.ToClient.HandlePacket, Content.CharacterLoad(c), "sub=0 character after " + done + ": " + Describe(b));
		}
	}

	private static string ItemInfo(Session session, Belongings b, sbyte mode, sbyte index, bool isBonus)
	{
		switch (mode)
		{
			case 1:
				// Take out of the box.
				return Move(session, b.Box, index, b.Bag, "taken out of the box");
			case 4:
				return Wear(session, b, index, isBonus);
			case 5:
				return Move(session, isBonus ? b.Accessories : b.Worn, index, b.Bag, "taken off");
			default:
				// 0 a bag item, 3 a worn one, 6 the upgrade of a bag item, 7 a row of the worn
				// equipment and bag listed together: its details.
				Stack[] from = mode == 3 || mode == 7 && index < b.Worn.Length ? b.Worn : b.Bag;
				index -= (sbyte)(mode == 7 && index >= b.Worn.Length ? b.Worn.Length : 0);
				Stack s = index >= 0 && index < from.Length ? from[index] : null;
				Info(session, s == null ? "That slot is empty." : Find(s.Id).Name + " x" + s.Count + ": " + Find(s.Id).Description + " Worth " + Find(s.Id).Price + " gold.");
				return null;
		}
	}

	private static string Wear(Session session, Belongings b, int index, bool asAccessory)
	{
		Stack s = index >= 0 && index < b.Bag.Length ? b.Bag[index] : null;
		if (s == null || Find(s.Id).Slot < 0)
		{
			Info(session, s == null ? "That slot is empty." : Find(s.Id).Name + " cannot be worn.");
			return null;
		}
		Stack[] worn = asAccessory ? b.Accessories : b.Worn;
		int slot = Find(s.Id).Slot;
		b.Bag[index] = worn[slot];
		worn[slot] = s;
		return Find(s.Id).Name + (asAccessory ? " worn as an accessory" : " worn");
	}

	private static string UseItem(Session session, Belongings b, sbyte type, sbyte category, sbyte index)
	{
		Stack[] from = category == 0 ? b.Worn : b.Bag;
		if (type == 1 && category != 2)
		{
			return Move(session, from, index, b.Box, "stored in the box");
		}
		if (type == 0 && category == 2)
		{
			return Move(session, b.Bag, index, b.Box, "moved to the box");
		}
		if (type == 1)
		{
			return Sell(session, b, b.Bag, index);
		}
		Stack s = index >= 0 && index < from.Length ? from[index] : null;
		if (type != 0 || s == null || Find(s.Id).Slot >= 0)
		{
			Info(session, s == null ? "That slot is empty." : Find(s.Id).Name + " cannot be used up.");
			return null;
		}
		s.Count--;
		if (s.Count == 0)
		{
			from[index] = null;
		}
		return "using " + Find(s.Id).Name;
	}

	private static string Move(Session session, Stack[] from, int index, Stack[] to, string what)
	{
		Stack s = index >= 0 && index < from.Length ? from[index] : null;
		if (s == null)
		{
			Info(session, "That slot is empty.");
			return null;
		}
		if (!Put(to, s))
		{
			Info(session, "There is no room for " + Find(s.Id).Name + ".");
			return null;
		}
		from[index] = null;
		return Find(s.Id).Name + " " + what;
	}

	// Adds to a stack of the same kind (not worn goods), else to the first empty slot.
	private static bool Put(Stack[] to, Stack s)
	{
		for (int i = 0; i < to.Length; i++)
		{
			if (to[i] != null && to[i].Id == s.Id && Find(s.Id).Slot < 0 && to[i].Caption == s.Caption)
			{
				to[i].Count += s.Count;
				return true;
			}
		}
		for (int i = 0; i < to.Length; i++)
		{
			if (to[i] == null)
			{
				to[i] = s;
				return true;
			}
		}
		return false;
	}

	private static string Sell(Session session, Belongings b, Stack[] from, int index)
	{
		Stack s = index >= 0 && index < from.Length ? from[index] : null;
		if (s == null)
		{
			Info(session, "That slot is empty.");
			return null;
		}
		from[index] = null;
		b.Gold += (long)Find(s.Id).Price * s.Count;
		return Find(s.Id).Name + " x" + s.Count + " sold for " + Find(s.Id).Price * s.Count + " gold";
	}

	/// <summary>
	/// Shop action 0 buys with gold, 1 with gems, 2 with the third currency, 3 buys the charge-priced
	/// goods or rents; the id is the template (the shop kind sent by ShowStore names goods by it),
	/// or in the shop of kind 8 the row.
	/// </summary>
	private static string Buy(Session session, Belongings b, int type, int id)
	{
		Offer offer = null;
		foreach (var tab in Shop)
		{
			foreach (Offer o in tab.Offers)
			{
				bool fits = type == 3 ? o.Rent > 0 || o.Charges > 0 : (type == 0 ? o.Gold : type == 1 ? o.Gems : 0) > 0;
				if ((ShopKind == 8 ? System.Array.IndexOf(ByRow, o) == id : o.Id == id) && fits && offer == null)
				{
					offer = o;
				}
			}
		}
		if (offer == null)
		{
			Info(session, "That is not sold here.");
			return null;
		}
		long price = type == 0 ? offer.Gold : type == 1 ? offer.Gems : type == 3 ? offer.Charges : 0;
		long funds = type == 0 || type == 3 ? b.Gold : type == 1 ? b.Gems : b.Third;
		if (funds < price)
		{
			Info(session, "Not enough " + (type == 1 ? "gems" : type == 2 ? "coins" : "gold") + " for " + Find(offer.Id).Name + ".");
			return null;
		}
		Stack s = new Stack { Id = offer.Id, Count = 1, Caption = offer.Rent > 0 && type == 3 ? "rented " + offer.Rent + " days" : string.Empty };
		if (!Put(b.Bag, s))
		{
			Info(session, "The bag is full.");
			return null;
		}
		if (type == 0 || type == 3)
		{
			b.Gold -= price;
		}
		else if (type == 1)
		{
			b.Gems -= (int)price;
		}
		else
		{
			b.Third -= (int)price;
		}
		return (s.Caption != string.Empty ? "renting " : "buying ") + Find(offer.Id).Name + " for " + price + (type == 1 ? " gems" : type == 2 ? " coins" : " gold");
	}

	/// <summary>
	/// The gift box: type 0 takes the row into the bag, 1 throws it away, 2 takes every gift.
	/// </summary>
	private static string Gift(Session session, Belongings b, int type, int row)
	{
		if (type == 2)
		{
			while (b.Gifts.Count > 0 && Gift(session, b, 0, 0) != null)
			{
			}
			return b.Gifts.Count == 0 ? "every gift taken" : null;
		}
		if (row < 0 || row >= b.Gifts.Count)
		{
			Info(session, "There is no such gift.");
			return null;
		}
		Stack s = b.Gifts[row];
		if (type == 0 && !Put(b.Bag, s))
		{
			Info(session, "There is no room for " + Find(s.Id).Name + ".");
			return null;
		}
		b.Gifts.RemoveAt(row);
		return Find(s.Id).Name + " x" + s.Count + (type == 0 ? " taken from the gift box" : " thrown away");
	}

	/// <summary>
	/// The consignment shop's "sell" (the amount and price prompts of the panel's own-goods tab):
	/// the count (days) of the bag slot (durability) goes on sale at the price (amount).
	/// </summary>
	private static string PutOnSale(Session session, Belongings b, int index, int price, int count)
	{
		Stack s = index >= 0 && index < b.Bag.Length ? b.Bag[index] : null;
		if (s == null || count < 1 || count > s.Count || price < 1)
		{
			Info(session, s == null ? "That slot is empty." : "You cannot sell " + count + " " + Find(s.Id).Name + " for " + price + " gold.");
			return null;
		}
		s.Count -= count;
		if (s.Count == 0)
		{
			b.Bag[index] = null;
		}
		b.OnSale.Add((new Stack { Id = s.Id, Count = count, Caption = s.Caption }, price));
		return Find(s.Id).Name + " x" + count + " put on sale for " + price + " gold";
	}

	/// <summary>
	/// The consignment shop's item requests (SendItemUpgrade, named by the row's id): 1 takes goods
	/// off sale back into the bag, 3 buys goods of a goods tab with gold (index 0) or gems (1), 2
	/// collects the gold of goods sold; other types but 0 (PutOnSale's) are only logged. The shop goes
	/// back after each.
	/// </summary>
	private static string Consign(Session session, Belongings b, int type, int id, int index)
	{
		if (type == 3)
		{
			return Buy(session, b, index, id);
		}
		if (type == 2 && id >= 0 && id < b.Sold.Count)
		{
			(Stack goods, int price) = b.Sold[id];
			b.Sold.RemoveAt(id);
			b.Gold += price;
			return Find(goods.Id).Name + " x" + goods.Count + " sold, " + price + " gold collected";
		}
		if (type != 1 || id < 0 || id >= b.OnSale.Count)
		{
			if (type == 1 || type == 2)
			{
				Info(session, type == 2 ? "Nothing of yours has been sold." : "That is not on sale.");
			}
			return null;
		}
		Stack s = b.OnSale[id].Goods;
		if (!Put(b.Bag, s))
		{
			Info(session, "There is no room for " + Find(s.Id).Name + ".");
			return null;
		}
		b.OnSale.RemoveAt(id);
		return Find(s.Id).Name + " x" + s.Count + " taken off sale";
	}

	/// <summary>
	/// ReadShop: the kind (the panel's HasWarning), the tab count, and per tab its label (for
	/// kind 2 the page shown and the page count) and goods: template id, gold and gem price, rent
	/// time, charge price, consignment phase, count, the id requests name it by and its option.
	/// </summary>
	private static void SendShop(Session session, Belongings b)
	{
		List<(string Label, List<(Offer Offer, sbyte Phase, int Count, int Id)> Rows)> tabs = new List<(string, List<(Offer, sbyte, int, int)>)>();
		foreach (var tab in ShopKind == 4 ? new (string Label, Offer[] Offers)[0] : ShopKind == 8 ? new[] { (Label: "Goods", Offers: ByRow) } : Shop)
		{
			List<(Offer, sbyte, int, int)> rows = new List<(Offer, sbyte, int, int)>();
			foreach (Offer o in tab.Offers)
			{
				rows.Add((o, -1, 1, o.Id));
			}
			tabs.Add((tab.Label, rows));
		}
		if (ShopKind == 2)
		{
			List<(Offer, sbyte, int, int)> own = new List<(Offer, sbyte, int, int)>();
			for (int i = 0; i < b.Bag.Length; i++)
			{
				if (b.Bag[i] != null)
				{
					own.Add((new Offer { Id = b.Bag[i].Id }, 0, b.Bag[i].Count, i));
				}
			}
			for (int i = 0; i < b.OnSale.Count; i++)
			{
				own.Add((new Offer { Id = b.OnSale[i].Goods.Id, Gold = b.OnSale[i].Price }, 1, b.OnSale[i].Goods.Count, i));
			}
			for (int i = 0; i < b.Sold.Count; i++)
			{
				own.Add((new Offer { Id = b.Sold[i].Goods.Id, Gold = b.Sold[i].Price }, 2, b.Sold[i].Goods.Count, i));
			}
			while (tabs.Count < 4)
			{
				tabs.Add(("More", new List<(Offer, sbyte, int, int)>()));
			}
			tabs.Add(("Yours", own));
		}
		if (ShopKind == 4)
		{
			// The gifts, and the panel's last tab, which shows the character (no goods).
			tabs.Add(("Gifts", b.Gifts.ConvertAll(g => (new Offer { Id = g.Id }, (sbyte)-1, g.Count, 0))));
			tabs.Add(("Bag", new List<(Offer, sbyte, int, int)>()));
		}
		if (ShopKind == 8)
		{
			tabs.Add(("Bag", new List<(Offer, sbyte, int, int)>()));
		}
		PayloadWriter w = new PayloadWriter().SByte(ShopKind).SByte(tabs.Count);
		List<string> shown = new List<string>();
		foreach (var tab in tabs)
		{
			w.Utf(tab.Label);
			if (ShopKind == 2)
			{
				w.SByte(0).SByte(1);
			}
			w.SByte(tab.Rows.Count);
			foreach (var (o, phase, count, id) in tab.Rows)
			{
				w.Short(o.Id).Int(o.Gold).Int(o.Gems).Long(o.Rent).Int(o.Charges).SByte(phase).Int(count).Int(id);
				w.SByte(1).Int(Find(o.Id).Option).Int(Find(o.Id).Amount);
			}
			shown.Add("\"" + tab.Label + "\" (" + tab.Rows.Count + ")");
		}
		session.Send(Opcodes.ToClient.ReadShop, w.ToArray(), "shop kind=" + ShopKind + " tabs: " + string.Join(", ", shown));
	}

	private static string Describe(Belongings b)
	{
		return "gold=" + b.Gold + " gems=" + b.Gems + " worn=" + List(b.Worn) + " bag=" + List(b.Bag) + " box=" + List(b.Box) + " accessories=" + List(b.Accessories) + " on sale=" + List(b.OnSale.ConvertAll(s => s.Goods).ToArray());
	}

	private static string List(Stack[] slots)
	{
		List<string> names = new List<string>();
		foreach (Stack s in slots)
		{
			if (s != null)
			{
				names.Add(Find(s.Id).Name + (s.Count > 1 ? " x" + s.Count : string.Empty) + (s.Caption != string.Empty ? " (" + s.Caption + ")" : string.Empty));
			}
		}
		return "[" + string.Join(", ", names) + "]";
	}

	public static void Info(Session session, string text)
	{
		session.Send(Opcodes.ToClient.HandleServerMessage, new PayloadWriter().SByte(35).Utf(text).ToArray(), "sub=35 info \"" + text + "\"");
	}
}
