/*
 * The server's shop (Opcodes.ToClient.ReadShop), read in the order the server writes it: the kind
 * of shop (the panel's HasWarning: 0 buys with either currency and adds a last tab that sells from
 * the bag, 2 the consignment shop whose last tab holds the player's own goods, 4 offers the three
 * choices 30001-30003, 8 buys by row), then per tab its label (for kind 2 also the page shown and
 * the page count, which the panel's page counter and paging read) and its goods: template id, the
 * two prices, the rent time, the price of goods bought with charges (shown worn, IsEquipped), the
 * consignment phase, the count, the id the consignment requests name it by (Durability) and its
 * options. The goods become the player's ShopTabs and the panel opens on its shop page (mode 1);
 * the consignment shop, on a screen wide enough for two panels, also opens the side panel of the
 * player's own goods (mode 17, the tab at index 4).
 */
public partial class GameMessageHandler : IWidgetControl
{
	public void ReadShop(Frame frame)
	{
		SignedByteReader reader = frame.GetHeader();
		int kind = reader.ReadSByteOrThrow();
		int tabCount = reader.ReadSByteOrThrow();
		ItemInstance[][] tabs = new ItemInstance[tabCount][];
		string[][] labels = new string[kind == 0 ? tabCount + 1 : tabCount][];
		GameState.Client.TabSelections = new int[labels.Length];
		GameState.Client.PageCounts = new int[labels.Length];
		for (int tab = 0; tab < tabCount; tab++)
		{
			labels[tab] = new string[] { reader.ReadStringRaw(), string.Empty };
			if (kind == 2)
			{
				GameState.Client.TabSelections[tab] = reader.ReadSByteOrThrow();
				GameState.Client.PageCounts[tab] = reader.ReadSByteOrThrow();
			}
			tabs[tab] = new ItemInstance[reader.ReadSByteOrThrow()];
			for (int row = 0; row < tabs[tab].Length; row++)
			{
				ItemInstance item = new ItemInstance();
				item.Template = EntityAccessor.QueryEntry(reader.ReadInt16BigEndian());
				item.PrimaryBonus = reader.ReadInt32BigEndian();
				item.SecondaryBonus = reader.ReadInt32BigEndian();
				item.ExpiryTicks = reader.ReadInt64BigEndian();
				item.Charges = reader.ReadInt32BigEndian();
				item.IsEquipped = item.Charges > 0;
				item.Phase = reader.ReadSByteOrThrow();
				item.Grade = reader.ReadInt32BigEndian();
				item.Durability = reader.ReadInt32BigEndian();
				item.Options = new LocalizedStrings[reader.ReadSByteOrThrow()];
				for (int option = 0; option < item.Options.Length; option++)
				{
					item.Options[option] = new LocalizedStrings(reader.ReadInt32BigEndian(), reader.ReadInt32BigEndian());
				}
				item.SlotIndex = row;
				tabs[tab][row] = item;
			}
		}
		if (kind == 0)
		{
			labels[tabCount] = new string[] { GameCommandMenu.BagLabel, string.Empty };
		}
		Player.GetLocal().ShopTabs = tabs;
		TextBanner.ClearTextQuiet();
		GameState.Client.AllItems[1] = labels;
		GameState.Client.StartSession(kind);
		GameState.Client.Open();
		if (kind == 2 && GameState.ScreenWidth > 2 * BeanSession.DefaultWidth)
		{
			GameState.ActiveSession = new BeanSession();
			GameState.ActiveSession.OpenSelection();
			GameState.ActiveSession.Open();
		}
	}
}
