/*
 * Routes text confirmed in a prompt dialog to an action chosen by the dialog's title prefix, and
 * paints scrollable lists of rows inside a clipped panel. SetValue compares Dialog.TitlePrefix
 * with GameCommandMenu strings, and some prefixes differ only by trailing spaces, so each variant
 * selects its own action. Each handler checks the input, then either shows an error through
 * GameState.ShowMessage or sends a request through GameClient3, and usually closes Dialog. The
 * draw methods share OriginX/OriginY/Width/Height2, RowHeight, ScrollOffset and SelectedIndex:
 * each one clips to the panel, shifts by -ScrollOffset, fills the row backgrounds and ends with
 * DrawScrollMarkers.
 */
using System;

public partial class BeanSession : IValueNotifier, IValueStore
{
	public ObjectList LeftPane = new ObjectList();

	public ObjectList ActionList = new ObjectList();

	public ObjectList FrontSlots;

	public ObjectList ButtonSlots = new ObjectList();

	/// <summary>
	/// The TextSlot28 (special price) branches of SetValue: the typed price is kept in the item's
	/// Cooldown, where the special sale commands read it, and a yes/no question asks to sell: Yes
	/// runs 11000 (a single item, choice 0) or 11001 (the item's ExpiryDays, choice 1), No 11002.
	/// </summary>
	private void SubmitSlotChoice(int choice)
	{
		SelectedItem.Cooldown = int.Parse(Dialog.InputBox.GetText());
		GameState.ShowConfirm(GameCommandMenu.TextSlot28 + ": " + SelectedItem.Cooldown + "?", new MenuButton(GameCommandMenu.YesText, this, 11000 + choice, SelectedItem), new MenuButton(GameCommandMenu.NoText, this, 11002, null));
	}

	/// <summary>
	/// Branches are tested in order and the first matching prefix wins. Equals is exact, so
	/// TextSlot27 and TextSlot27 + " " never match each other.
	/// </summary>
	public void SetValue(string text, string channel)
	{
		// When either the box text or the text argument is null or empty, the dialog just closes
		// and nothing is sent.
		if (Dialog.InputBox.GetText() == null || Dialog.InputBox.GetText().Equals(string.Empty) || text == null || text.Equals(string.Empty))
		{
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.ClanMessageTitle))
		{
			TextBanner.ShowDefaultPinned();
			Dialog.IsActive = false;
			GameClient3.GetInstance().SendClanMessage(text);
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.ClanNameTitle))
		{
			TextBanner.ShowDefaultPinned();
			Dialog.IsActive = false;
			GameClient3.GetInstance().CreateClan(0, text, -1);
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.PlayerSearchTitle))
		{
			if (Dialog.InputBox.GetText() == string.Empty)
			{
				Level.WorldStatus.AddInfoLine(GameCommandMenu.SearchNameRequiredMessage, 0);
				return;
			}
			if (Child == null)
			{
				// Child is created lazily and then reused; PendingText must be set before
				// SetLayoutFirst(false) runs.
				Child = new SelectionPanel();
			}
			Child.PendingText = Dialog.InputBox.GetText();
			Child.SetLayoutFirst(false);
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.ClanNoticeTitle))
		{
			if (Dialog.InputBox.GetText() == string.Empty)
			{
				Level.WorldStatus.AddInfoLine(GameCommandMenu.NameRequiredMessage, 0);
				return;
			}
			GameClient3.GetInstance().SendClanNotice(4, (sbyte)Player.GetLocal().ClanInfo.LMMMEECCPIK, Dialog.InputBox.GetText());
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.TextSlot22))
		{
			try
			{
				// int.Parse throws on non-numeric or out-of-range text; the catch shows
				// HKMBLPBLFPB and leaves the dialog open.
				int code = int.Parse(Dialog.InputBox.GetText());
				// The dialog closes and resets before the length check, so a wrong length still
				// ends the prompt. For example, "12345" parses but has 5 characters and shows
				// IICOMFOFCCJ, while "123456" is sent.
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				UpdateScreen();
				if (Dialog.InputBox.GetText().Length != 6 || Dialog.InputBox.GetText().Equals(string.Empty))
				{
					GameState.ShowMessage(GameCommandMenu.IICOMFOFCCJ);
					return;
				}
				GameClient3.GetInstance().DGMEMELJPPG(code);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				UpdateScreen();
			}
			catch (Exception)
			{
				GameState.ShowMessage(GameCommandMenu.HKMBLPBLFPB);
			}
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.WorldChatTitle))
		{
			// Empty text keeps the dialog open; any other text is sent as typed.
			if (!Dialog.InputBox.GetText().Equals(string.Empty))
			{
				GameClient3.GetInstance().SendWorldChat(Dialog.InputBox.GetText());
				Dialog.IsActive = false;
				UpdateScreen();
			}
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.PrivateChatTitle))
		{
			Dialog.IsActive = false;
			TextElement element = null;
			if (Mode == 8)
			{
				element = (TextElement)LeftPane.PeekItem(PendingIndex);
			}
			else if (Mode == 11)
			{
				element = (TextElement)ActionList.PeekItem(PendingIndex);
			}
			// The request goes out only when the chosen row's effect owner differs from the local
			// player's CharacterId.
			if (element.Effect.CharacterId != Player.GetLocal().CharacterId)
			{
				GameClient3.GetInstance().SendPrivateChat(text, element.Effect.CharacterId);
			}
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.SplitAmountTitle))
		{
			int amount = 0;
			try
			{
				amount = int.Parse(Dialog.InputBox.GetText());
			}
			catch (Exception)
			{
				GameState.ShowMessage(GameCommandMenu.InvalidAmountMessage);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				return;
			}
			// The amount must lie in 1..SelectedItem.Grade. With Grade 10, input 4 creates a new
			// instance with Grade 4; 0 or 11 shows InvalidAmountMessage and closes the dialog.
			if (amount <= 0 || amount > SelectedItem.Grade)
			{
				GameState.ShowMessage(GameCommandMenu.InvalidAmountMessage);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				return;
			}
			// The source item is flagged IsBound, and the split copy takes its template, slot and
			// options before it is joined to SplitStacks and sent with the slot cast to sbyte.
			SelectedItem.IsBound = true;
			ItemInstance splitItem = new ItemInstance();
			splitItem.Template = SelectedItem.Template;
			splitItem.Grade = amount;
			splitItem.SlotIndex = SelectedItem.SlotIndex;
			splitItem.Options = SelectedItem.Options;
			GameState.Client.SplitStacks.JoinEntry(splitItem);
			GameClient3.GetInstance().SendTradeOffer(2, -1, (sbyte)splitItem.SlotIndex, splitItem.Grade);
			Dialog.IsActive = false;
			Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
		}
		else if (Dialog.TitlePrefix == GameCommandMenu.GoldAmountTitle)
		{
			int count = 0;
			try
			{
				count = int.Parse(Dialog.InputBox.GetText());
			}
			catch (Exception)
			{
				GameState.ShowMessage(GameCommandMenu.InvalidGoldAmountMessage);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				return;
			}
			// Only the upper bound, the player's Money, is checked. An accepted count is
			// kept in SecondaryCode and sent with slot -1.
			if (count > Player.GetLocal().Money)
			{
				GameState.ShowMessage(GameCommandMenu.NotEnoughGoldMessage);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
			}
			else
			{
				SecondaryCode = count;
				GameClient3.GetInstance().SendTradeOffer(2, -1, -1, count);
				Dialog.IsActive = false;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
			}
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.TextSlot27))
		{
			// The two TextSlot27 variants send the same request and differ only in the last
			// argument: 1 here, SelectedItem.ExpiryDays for the spaced variant.
			GameClient3.GetInstance().PutItemOnSale(0, SelectedItem.Durability, 0, int.Parse(Dialog.InputBox.GetText()), 1);
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.TextSlot27 + " "))
		{
			GameClient3.GetInstance().PutItemOnSale(0, SelectedItem.Durability, 0, int.Parse(Dialog.InputBox.GetText()), SelectedItem.ExpiryDays);
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.TextSlot28))
		{
			// The TextSlot28 prefix with no trailing spaces submits choice 0, and the two-space
			// variant submits choice 1.
			SubmitSlotChoice(0);
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.TextSlot28 + "  "))
		{
			SubmitSlotChoice(1);
			Dialog.IsActive = false;
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.EnterAmountTitle + " "))
		{
			// The typed value is stored in ExpiryDays before it is compared with Grade, so a
			// rejected value stays stored while the dialog remains open.
			SelectedItem.ExpiryDays = int.Parse(Dialog.InputBox.GetText());
			if (SelectedItem.ExpiryDays > SelectedItem.Grade)
			{
				GameState.ShowMessage(GameCommandMenu.InvalidAmountMessage);
			}
			else
			{
				// The one-space prefix raises IsMessagePending and the two-space prefix raises
				// IsAltMessagePending.
				IsMessagePending = true;
				Dialog.IsActive = false;
			}
		}
		else if (Dialog.TitlePrefix.Equals(GameCommandMenu.EnterAmountTitle + "  "))
		{
			SelectedItem.ExpiryDays = int.Parse(Dialog.InputBox.GetText());
			if (SelectedItem.ExpiryDays > SelectedItem.Grade)
			{
				GameState.ShowMessage(GameCommandMenu.InvalidAmountMessage);
			}
			else
			{
				IsAltMessagePending = true;
				Dialog.IsActive = false;
			}
		}
	}

	private void RefreshPanel()
	{
		UpdateScrolling();
	}

	/// <summary>
	/// Converts a row index to a slot index using 20 rows per page. For example, index 3 on page 1
	/// with 5 items gives 3 - 1 + 20 - 5 = 17.
	/// </summary>
	private int ComputeSlotIndex(int index, int page, ItemInstance[] items)
	{
		return index - 1 + page * 20 - items.Length;
	}

	public void Draw(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		// Rows are laid out at unscrolled positions, and this shift makes them appear scrolled.
		painter.OffsetBy(0, -ScrollOffset);
		painter.SetColorFromInt(0);
		if (ItemCount == 0)
		{
			return;
		}
		// The visible range uses a fixed 24 rather than RowHeight. With ScrollOffset 50, Height2
		// 100 and ItemCount 10, lastRow = max(150/24+1, 100/24+1) = 7 and firstRow = 2, so rows 2
		// to 6 are drawn.
		int lastRow = (ScrollOffset + Height2) / 24 + 1;
		lastRow = Math.Max(lastRow, Height2 / 24 + 1);
		lastRow = Math.Min(lastRow, ItemCount);
		int firstRow = ScrollOffset / 24;
		firstRow = Math.Min(firstRow, lastRow - 1);
		firstRow = Math.Max(firstRow, 0);
		for (int i = firstRow; i < lastRow; i++)
		{
			int iconX = OriginX;
			int iconY = OriginY + i * RowHeight;
			int iconWidth = 24;
			int iconHeight = RowHeight - 1;
			int rowX = OriginX + iconWidth;
			int rowY = OriginY + i * RowHeight;
			int rowWidth = Width - iconWidth;
			int rowHeight = RowHeight - 1;
			// The selected row uses a different colour pair for both the text area and the icon
			// cell.
			painter.SetColorFromInt((i != SelectedIndex) ? 15196114 : 16383818);
			painter.FillRect(rowX, rowY, rowWidth, rowHeight);
			painter.SetColorFromInt((i != SelectedIndex) ? 9993045 : 9541120);
			painter.FillRect(iconX, iconY, iconWidth, iconHeight);
			// ButtonSlots supplies the row data at the same index. SlotIndex -1 means a tile from
			// Level.TileSets[info.Id] is drawn instead, anchored at the bottom and flipped
			// horizontally.
			ImageInfo info = (ImageInfo)ButtonSlots.PeekItem(i);
			if (info.SlotIndex != -1)
			{
				SpriteCache.DrawSlot(painter, info.SlotIndex, iconX, iconY, 0, 0);
			}
			else
			{
				TileSet tileSet = Level.TileSets[info.Id];
				SpriteCache.DrawSlot(painter, tileSet.Tiles[Player.Offsets[0][0][0]].Flags, iconX + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetX, iconY + rowHeight - 1, 0, UiPainter.AnchorBottom | UiPainter.FlagFlipX);
			}
			// The clip is set again with OriginY + ScrollOffset, matching the earlier
			// -ScrollOffset shift, before the text is drawn.
			painter.SetClipRect(OriginX, OriginY + ScrollOffset, Width, Height2);
			// The title font depends on whether info.Width equals the local player's CharacterId.
			// The description is right-aligned 5 pixels from the row's end.
			if (info.Width != Player.GetLocal().CharacterId)
			{
				TextRenderer.RowTitleFont.DrawCaption(painter, info.Title, rowX + 5, rowY, 0);
			}
			else
			{
				TextRenderer.MatchedFont.DrawCaption(painter, info.Title, rowX + 5, rowY, 0);
			}
			TextRenderer.RowDetailFont.DrawCaption(painter, info.Description, rowX + rowWidth - 5, rowY + 11, 1);
			TextRenderer.SubtextFont.DrawCaption(painter, GameCommandMenu.SizeCaption + ": " + info.Height + string.Empty, rowX + 5, rowY + 11, 0);
		}
		DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Unlike Draw, every row is drawn with no culling. An empty list instead shows EmptyListMessage
	/// centred in the panel, raised by half the font height.
	/// </summary>
	private void DrawSlots(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		painter.SetColorFromInt(0);
		if (ItemCount == 0)
		{
			TextRenderer.SubtextFont.DrawCaption(painter, GameCommandMenu.EmptyListMessage, OriginX + Width / 2, OriginY + Height2 / 2 - TextRenderer.WrapMeasureFont.GetHeight() / 2, 2);
			return;
		}
		for (int i = 0; i < ItemCount; i++)
		{
			int iconX = OriginX;
			int iconY = OriginY + i * RowHeight;
			int iconWidth = 24;
			int iconHeight = RowHeight - 1;
			int rowX = OriginX + iconWidth;
			int rowY = OriginY + i * RowHeight;
			int rowWidth = Width - iconWidth;
			int rowHeight = RowHeight - 1;
			painter.SetColorFromInt((i != SelectedIndex) ? 15196114 : 16383818);
			painter.FillRect(rowX, rowY, rowWidth, rowHeight);
			painter.SetColorFromInt((i != SelectedIndex) ? 9993045 : 9541120);
			painter.FillRect(iconX, iconY, iconWidth, iconHeight);
			// ActionList rows supply the effect; HHEAJHEAGBP -1 falls back to a tile drawn 3
			// pixels below the row top plus the tile's own offset.
			TextElement element = (TextElement)ActionList.PeekItem(i);
			if (element.Effect.HHEAJHEAGBP != -1)
			{
				SpriteCache.DrawSlot(painter, element.Effect.HHEAJHEAGBP, iconX, iconY, 0, 0);
			}
			else
			{
				TileSet tileSet = Level.TileSets[element.Effect.AvatarId];
				SpriteCache.DrawSlot(painter, tileSet.Tiles[Player.Offsets[0][0][0]].Flags, iconX + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetX, iconY + 3 + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetY, 0, 0);
			}
			painter.SetClipRect(OriginX, OriginY + ScrollOffset, Width, Height2);
			// Highlighted rows draw the name and label in two distinct fonts; other rows use
			// BlackFont for both.
			if (element.IsHighlighted)
			{
				TextRenderer.RowTitleFont.DrawCaption(painter, element.Effect.Name, rowX + 5, rowY, 0);
				TextRenderer.RowDetailFont.DrawCaption(painter, element.Label, rowX + 5, rowY + 11, 0);
			}
			else
			{
				TextRenderer.BlackFont.DrawCaption(painter, element.Effect.Name, rowX + 5, rowY, 0);
				TextRenderer.BlackFont.DrawCaption(painter, element.Label, rowX + 5, rowY + 11, 0);
			}
		}
		DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Stores the page count in ActionCode, clamps CurrentPage to the last page and returns the row
	/// count plus one. For 45 items there are 3 pages, the last holds 5 rows and the result is 6;
	/// for 40 items the result is 21. For 0 items the page count is 0, so CurrentPage becomes -1
	/// unless it is already below that.
	/// </summary>
	private int ClampPage(int total)
	{
		int rowsOnPage = 20;
		int pageCount = total / 20 + ((total % 20 > 0) ? 1 : 0);
		ActionCode = (sbyte)pageCount;
		if (CurrentPage > pageCount - 1)
		{
			CurrentPage = pageCount - 1;
		}
		if (total % 20 > 0 && CurrentPage == pageCount - 1)
		{
			rowsOnPage = total % 20;
		}
		return rowsOnPage + 1;
	}

	private void DrawLabels(UiPainter painter)
	{
		painter.SetColorFromInt(16711680);
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		// Loops over ItemNames, not ItemCount, and indexes ItemDescriptions in parallel, so
		// ItemDescriptions must be at least as long.
		for (int i = 0; i < ItemNames.Length; i++)
		{
			int rowY = OriginY + i * RowHeight;
			int rowHeight = RowHeight - 1;
			// A row is drawn only when its scrolled top lies between one row above the panel and
			// the panel's bottom edge.
			if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
			{
				painter.SetColorFromInt((i != SelectedIndex) ? 15196114 : 16383818);
				painter.FillRect(OriginX, rowY, Width, rowHeight);
				TextRenderer.ItemListNameFont.DrawCaption(painter, ItemNames[i], OriginX + 5, rowY + 1, 0);
				TextRenderer.BlackFont.DrawCaption(painter, ItemDescriptions[i], OriginX + 5, rowY + 11, 0);
			}
		}
		DrawScrollMarkers(painter);
	}
}
