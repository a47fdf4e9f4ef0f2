/*
 * Draws one row per local inventory item inside a clipped, scrolled area, layering a row
 * background, an icon-cell fill, the name, the options, the icon sprite and the grade. Row colours
 * are set in a fixed order, so a later match overrides an earlier one. The layout methods
 * recompute the row count and scroll bounds from a list size, then restore the current tab's saved
 * scroll offset, clamped into range. HandleSelection acts on SelectedIndex to open the chat input,
 * send requests, close the view or open another menu, and AddMessage caps the left pane at 20
 * entries.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	private void DrawCards(UiPainter painter)
	{
		painter.SetColorFromInt(16711680);
		ItemInstance[] items = Player.GetLocal().InventoryItems;
		// Rows start at index 1, so ItemCount is one more than the number of items. For example, 5
		// items give ItemCount 6 and rows 1 to 5.
		ItemCount = items.Length + 1;
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		// Everything drawn afterwards is shifted up by the scroll amount, and the visibility test
		// below subtracts the same offset.
		painter.OffsetBy(0, -ScrollOffset);
		try
		{
			for (int i = 1; i < ItemCount; i++)
			{
				int x = OriginX + 36;
				int rowY = OriginY + i * RowHeight;
				int rowWidth = Width - 36;
				int y = RowHeight - 1;
				int iconX = OriginX;
				int iconY = OriginY + i * RowHeight;
				int width = 34;
				int height = RowHeight - 1;
				// Skips rows wholly outside the window but keeps rows that are partly visible at
				// the top. With OriginY 0, RowHeight 30 and ScrollOffset 100, row 3 sits at y 90
				// and gives -10, which is not below -30, so the row is drawn.
				if (rowY - ScrollOffset > OriginY + Height2 || rowY - ScrollOffset < OriginY - RowHeight)
				{
					continue;
				}
				bool isAvailable = IsCardAvailable(i, CurrentPage, Player.GetLocal().InventoryItems);
				int itemIndex = ComputeItemIndex(i, CurrentPage);
				ComputeSlotIndex(i, CurrentPage, Player.GetLocal().InventoryItems);
				painter.SetColorFromInt((i != SelectedIndex) ? ((!isAvailable) ? 15723751 : 15196114) : 16383818);
				painter.FillRect(x, rowY, rowWidth, y);
				// Sets the default icon-cell colour. Each check below only calls SetColorFromInt,
				// so the last matching rule decides the colour.
				painter.SetColorFromInt((i != SelectedIndex) ? ((!isAvailable) ? 11837316 : 9993045) : 9541120);
				// A null slot still gets its background and icon cell, but skips all text further
				// down.
				ItemInstance item = items[itemIndex];
				if (item != null)
				{
					for (int j = 0; j < item.Options.Length; j++)
					{
						// An option 72 with a positive value picks a colour through MapIndexToCode
						// and MapKeyToCode. A result of -1 leaves the colour unchanged.
						if (item.Options[j].Info.Id == 72 && item.Options[j].Value > 0)
						{
							byte code = (byte)MapIndexToCode(item.Options[j].Value);
							if (MapKeyToCode(code) != -1)
							{
								painter.SetColorFromInt((i != SelectedIndex) ? MapKeyToCode(code) : MapKeyToCode(code));
							}
						}
					}
				}
				foreach (AutoAttackRunner.AuraRule auraRule in AutoAttackRunner.AuraRules)
				{
					// An aura rule must match caption, template type, id, name, level and stars.
					if (item != null && item.Caption == auraRule.Caption && item.Template.Type == auraRule.Type && item.Template.Id == auraRule.Id && item.Template.Name == auraRule.Name && item.GetLevel() == auraRule.Level && item.GetStars() == auraRule.Stars)
					{
						painter.SetColorFromInt((i != SelectedIndex) ? EffectIconIds[2] : AltEffectIconIds[2]);
					}
				}
				foreach (AutoAttackRunner.BuffRule buffRule in AutoAttackRunner.BuffRules)
				{
					if (item != null && item.Caption == buffRule.Caption && item.Template.Type == buffRule.Type && item.Template.Id == buffRule.Id && item.Template.Name == buffRule.Name && item.GetLevel() == buffRule.Level && item.GetStars() == buffRule.Stars)
					{
						painter.SetColorFromInt((i != SelectedIndex) ? EffectIconIds[0] : AltEffectIconIds[0]);
					}
				}
				foreach (AutoAttackRunner.ColorRule colorRule in AutoAttackRunner.ColorRules)
				{
					// Colour rules compare only the template id and icon id.
					if (item != null && item.Template.Id == colorRule.Id && item.Template.IconId == colorRule.IconId)
					{
						painter.SetColorFromInt((i != SelectedIndex) ? EffectIconIds[1] : AltEffectIconIds[1]);
					}
				}
				painter.FillRect(iconX, iconY, width, height);
				// Bound items get a second fill over the icon cell, but only while the client mode
				// equals LineHeight.
				if (item != null && item.IsBound && GameState.Client.Mode == LineHeight)
				{
					painter.SetColorFromInt((i != SelectedIndex) ? 6047789 : 7040779);
					painter.FillRect(iconX, iconY, width, height);
				}
				if (item == null)
				{
					continue;
				}
				// Option 72 supplies the upgrade suffix, so value 5 gives " [+5]". If several such
				// options exist, the last one wins.
				string upgradeText = string.Empty;
				TextRenderer nameStyle = TextRenderer.Normal;
				if (item.Options != null)
				{
					for (int k = 0; k < item.Options.Length; k++)
					{
						if (item.Options[k].Info.Id == 72)
						{
							upgradeText = " [+" + item.Options[k].Value + "]";
						}
						// Option 41 values 1 to 4 select text styles 0, 2, 8 and 7. Any other
						// value keeps the Normal style.
						if (item.Options[k].Info.Id == 41)
						{
							if (item.Options[k].Value == 1)
							{
								nameStyle = TextStyleFromIndex(0);
							}
							else if (item.Options[k].Value == 2)
							{
								nameStyle = TextStyleFromIndex(2);
							}
							else if (item.Options[k].Value == 3)
							{
								nameStyle = TextStyleFromIndex(8);
							}
							else if (item.Options[k].Value == 4)
							{
								nameStyle = TextStyleFromIndex(7);
							}
						}
					}
				}
				TextRenderer.Label.DrawString(painter, AutoAttackRunner.GetItemLabel(item), rowWidth + BaseHeight, iconY + 1, 0);
				nameStyle.DrawString(painter, item.Template.Name + upgradeText, x + 5, rowY + 1, 0);
				string optionText = string.Empty;
				if (item.Options != null)
				{
					// Only options 0 and 1 can contribute to the option text, and ids 102 and 107
					// are skipped.
					if (item.Options.Length != 0 && item.Options[0] != null && item.Options[0].Info.Id != 102 && item.Options[0].Info.Id != 107)
					{
						optionText += item.Options[0].GetDescription();
					}
					TextRenderer optionStyle = TextRenderer.Info;
					// A negative CalculatedValue switches to the Warning style, except for
					// template type 5.
					if (item.CalculatedValue < 0 && item.Template.Type != 5)
					{
						optionStyle = TextRenderer.Warning;
					}
					if (item.Options.Length > 1)
					{
						for (int l = 1; l < 2; l++)
						{
							if (item.Options[l] != null && item.Options[l].Info.Id != 102 && item.Options[l].Info.Id != 107)
							{
								optionText = optionText + "," + item.Options[l].GetDescription();
							}
						}
					}
					optionStyle.DrawString(painter, optionText, x + 5, rowY + LabelOffset, 0);
				}
				SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + width / 2, iconY + height / 2, 0, 3);
				if (item.Options != null)
				{
					for (int m = 0; m < item.Options.Length; m++)
					{
						// Two separate passes draw every option effect before any HandleCommand
						// call, so HandleCommand output lands on top.
						HandleCommand(painter, item.Options[m].Info.Id, item.Options[m].Value, iconX, iconY, width, height);
					}
					for (int n = 0; n < item.Options.Length; n++)
					{
						HandleCommand(painter, item.Options[n].Info.Id, item.Options[n].Value, iconX, iconY, width, height);
					}
				}
				if (item.Grade > 1)
				{
					// The grade appears only when above 1, drawn with anchor 1 at the cell's
					// bottom-right corner.
					TextRenderer.Small.DrawString(painter, string.Empty + item.Grade, iconX + width, iconY + height - TextRenderer.Small.GetHeight(), 1);
				}
			}
		}
		catch (Exception)
		{
		}
		// Runs after the loop, so the markers are drawn even if a row threw.
		DrawScrollMarkers(painter, 0, MaxScroll);
	}

	/// <summary>
	/// ChatBubblePanel's name for AddMessage: a player's chat line goes to the message pane.
	/// </summary>
	public void RecordChat(TextElement message)
	{
		AddMessage(message);
	}

	public void AddMessage(TextElement message)
	{
		// The newest message goes to index 0. Once the pane exceeds 20 entries, the last one is
		// removed, leaving at most 20.
		LeftPane.EmbedAt(message, 0);
		if (LeftPane.ItemCount() > 20)
		{
			LeftPane.UnlinkAt(LeftPane.ItemCount() - 1);
		}
	}

	private void InitializeLayout3()
	{
		ItemCount = ClampPage(Player.GetLocal().BoxItems.Length);
		RowHeight = DefaultRowHeight;
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 9;
		}
		// Restores the tab's saved offset and clamps it into 0..MaxScroll, keeping ScrollTarget
		// equal to ScrollOffset.
		ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
		if (ScrollOffset < 0)
		{
			ScrollOffset = (ScrollTarget = 0);
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = (ScrollTarget = MaxScroll);
		}
		// Touch screens start with no row selected (-1), while other devices start on the first
		// row.
		SelectedIndex = (GameState.IsTouchScreen ? -1 : 0);
	}

	private void HandleSelection()
	{
		if (SelectedIndex >= 0)
		{
			switch (SelectedIndex)
			{
			case 0:
				GameState.ResetKeys();
				// The chat window is created once and then reused. Later calls only reset its
				// text, title, hint and channel.
				if (Dialog == null)
				{
					Dialog = new ChatWindow();
					// Places the input box 35 pixels plus its own height above the bottom of the
					// screen.
					Dialog.InputBox.PosY = GameState.Height - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
					Dialog.BuildLayout();
					Dialog.Listener = GameState.Client;
				}
				Dialog.InputBox.SetText(string.Empty);
				Dialog.TitlePrefix = GameCommandMenu.TextSlot22;
				Dialog.InputBox.EmptyHint = GameCommandMenu.TextSlot22;
				Dialog.ChannelName = string.Empty;
				Dialog.IsActive = true;
				Dialog.InputBox.IsActive = true;
				Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
				if (GameState.IsTouchScreen)
				{
					Dialog.InputBox.OnPause();
				}
				if (!Main.isPC)
				{
					Dialog.ShowChatPreview(this, string.Empty);
				}
				if (Main.isWindowsPhone)
				{
					Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
				}
				break;
			case 1:
				// Cases 1 and 2 send a request or a confirmation with arguments 0 and -1, then
				// show the pinned banner.
				GameClient3.GetInstance().SendRequest(0, -1);
				TextBanner.ShowDefaultPinned();
				break;
			case 2:
				GameClient3.GetInstance().SendConfirm(0, -1);
				TextBanner.ShowDefaultPinned();
				break;
			case 3:
				// Closes the view and makes sure the chat window exists, without activating it.
				Close();
				if (Dialog == null)
				{
					Dialog = new ChatWindow();
					Dialog.InputBox.PosY = GameState.Height - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
					Dialog.BuildLayout();
					Dialog.Listener = GameState.Client;
				}
				break;
			case 4:
				// At menu index 2, a platform URL is built from the login username and opened.
				// Otherwise, players at or below level AnimationPeriod get a message instead of
				// entering MenuScreen2.
				if (GameCommandMenu.CurrentMenuIndex == 2)
				{
					string url = "http://shop.example/coda/?username=" + GameState.LoginScreen.PrimaryInput.GetText();
					Close();
					try
					{
						GameClient.Instance.OpenPlatformRequestUrl(url);
					}
					catch (Exception ex)
					{
						ex.StackTrace.ToString();
					}
				}
				else
				{
					Close();
					if (Player.GetLocal().Profile.Level <= AnimationPeriod)
					{
						GameState.ShowMessage(GameCommandMenu.TextSlot40);
					}
					else
					{
						MenuScreen2.GetInstance().Enter();
					}
				}
				break;
			case 5:
				EnterClosingState();
				break;
			}
		}
	}

	public void UpdateLayout2()
	{
		// The row count is the dialog count plus one, and the scroll clamping matches
		// InitializeLayout3.
		ItemCount = Dialogs.ItemCount() + 1;
		RowHeight = DefaultRowHeight;
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 9;
		}
		ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
		if (ScrollOffset < 0)
		{
			ScrollOffset = (ScrollTarget = 0);
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = (ScrollTarget = MaxScroll);
		}
		SelectedIndex = (GameState.IsTouchScreen ? -1 : 0);
	}

	private void HandleTabChange()
	{
		// Tab 0 refreshes depending on whether this object is the client or the current screen.
		// Tabs 1 and 2 always refresh.
		if (SelectedIndex2 == 0)
		{
			if (Equals(GameState.Client))
			{
				UpdateMenuState();
			}
			if (Equals(GameState.CurrentScreen))
			{
				RefreshLayout();
			}
		}
		if (SelectedIndex2 == 1 || SelectedIndex2 == 2)
		{
			RefreshLayout();
		}
	}

	/// <summary>
	/// Mode 8's row action: the ShowActionMenu menu for a row of the message pane (LeftPane), whose
	/// buttons carry that row's TextElement.
	/// </summary>
	private void RunEighthAction()
	{
		if (SelectedIndex >= 0 && SelectedIndex < LeftPane.ItemCount())
		{
			ObjectList menu = new ObjectList();
			PendingIndex = SelectedIndex;
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlotA, this, 8001, (TextElement)LeftPane.PeekItem(PendingIndex)));
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlotB, this, 8002, (TextElement)LeftPane.PeekItem(PendingIndex)));
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlot60, this, 8004, (TextElement)LeftPane.PeekItem(PendingIndex)));
			GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
		}
	}

	private void ShowActionMenu()
	{
		if (SelectedIndex >= 0 && ActionList.ItemCount() != 0)
		{
			ObjectList menu = new ObjectList();
			// PendingIndex keeps the chosen index so that buttons 8001, 8002 and 8004 all act on
			// the same entry, which each button also carries.
			PendingIndex = SelectedIndex;
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlotA, this, 8001, (TextElement)ActionList.PeekItem(PendingIndex)));
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlotB, this, 8002, (TextElement)ActionList.PeekItem(PendingIndex)));
			menu.JoinEntry(new MenuButton(GameCommandMenu.TextSlot60, this, 8004, (TextElement)ActionList.PeekItem(PendingIndex)));
			// Positions the menu just below the selected row in screen coordinates, removing the
			// scroll offset.
			GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
			ShowAnnouncement((TextElement)ActionList.PeekItem(SelectedIndex));
		}
	}

	private bool IsCardAvailable(int row, int page, ItemInstance[] items)
	{
		// Only page 0 can be available. On page 0, row 1 maps to index 0, so with 3 items rows 1
		// to 3 are available and row 4 is not.
		int index = row - 1 + page * 20;
		return page == 0 && index < items.Length;
	}

	private void ResetState()
	{
		// Clears the texture before the overlay reference is dropped.
		if (ActiveOverlay != null)
		{
			ActiveOverlay.Texture = null;
			ActiveOverlay = null;
		}
		TileMapRenderer.FocusIndex = -1;
		GameHelper.ReleaseMemory();
		SpriteCache.InitBigImages();
		Initialize2();
		BaseX2 = (DragStartY = 0);
	}

	public void DrawWrappedText(UiPainter painter, TextRenderer style, string text, int x, int y, int anchor)
	{
		// The margin is AnimationPeriod unless the device is a touch screen at least 320 pixels
		// wide, in which case it is 20.
		int margin = ((!GameState.IsTouchScreen || GameState.Width < 320) ? AnimationPeriod : 20);
		string[] lines = style.SplitLines(text, SelectedRowOffset - margin);
		for (int i = 0; i < lines.Length; i++)
		{
			// The first line is always drawn at y, and it advances neither CurrentY nor
			// LineCounter.
			if (i == 0)
			{
				style.DrawString(painter, lines[i], x, y, anchor);
			}
			else
			{
				// Later lines are drawn only when their index is strictly within BaseHeight of
				// ScrollPivot. y still advances for skipped lines, so later lines keep their
				// positions.
				if (i < ScrollPivot + BaseHeight && i > ScrollPivot - BaseHeight)
				{
					style.DrawString(painter, lines[i], x, y += LineHeight, anchor);
				}
				else
				{
					y += LineHeight;
				}
				// CurrentY and LineCounter count every line after the first, whether or not it was
				// drawn.
				CurrentY += LineHeight;
				LineCounter++;
			}
		}
	}
}
