public partial class BeanSession : IValueNotifier, IValueStore
{
	/// <summary>
	/// Builds and opens the context menu for the row at SelectedIndex. A value of -1 does nothing,
	/// and row 0 scrolls instead of opening a menu. Otherwise one branch takes SelectedItem from
	/// CurrentItem2, from BagItems or from Equipment, and adds the buttons that fit the page and
	/// client mode. The menu opens only when an item was found; otherwise ActivePopup is cleared.
	/// </summary>
	private void HandleSelection2()
	{
		MathTables.LogTrace("userAo");
		// A status of -15 blocks every action on this list, so the alert is shown before the
		// selection is even looked at.
		if (Player.GetSelf().Status == -15)
		{
			GameState.ShowAlert(GameCommandMenu.ActionBlockedText);
			return;
		}
		if (SelectedIndex == -1)
		{
			return;
		}
		if (SelectedIndex == 0)
		{
			// Row 0 is the toggle header drawn by DrawItemList2, so choosing it scrolls by the
			// equipment length instead of picking an item.
			ScrollByHeight(Player.GetSelf().Equipment.Length, true);
			return;
		}
		// Cleared first so the null check at the end tells whether any branch found an item;
		// otherwise an earlier item would get the menu.
		SelectedItem = null;
		ObjectList menu = new ObjectList();
		if (HasSelection && HasSelection)
		{
			SelectedItem = CurrentItem2;
			// Page 0 offers only the use action; on other pages the client mode is checked for
			// sell or deposit before the tradeable test.
			if (CurrentPage == 0)
			{
				menu.LinkEntry(new MenuButton(GameCommandMenu.CommandUse, this, ButtonOffsetX, SelectedItem));
			}
			else if (GameState.Client.Mode == -4)
			{
				menu.PushEntry(new MenuButton(GameCommandMenu.CommandSell, this, 125, SelectedItem));
			}
			else if (GameState.Client.Mode == -60)
			{
				menu.LinkEntry(new MenuButton(GameCommandMenu.CommandDeposit, this, -159, SelectedItem));
			}
			else if (SelectedItem.IsTradeable())
			{
				menu.AttachEntry(new MenuButton(GameCommandMenu.CommandSelect, this, -124, SelectedItem));
				if (Player.GetSelf().CanDrop)
				{
					menu.ChainEntry(new MenuButton(GameCommandMenu.CommandDrop, this, 127, SelectedItem));
				}
			}
			else
			{
				menu.AppendEntry(new MenuButton(GameCommandMenu.CommandSelect, this, -73, SelectedItem));
			}
		}
		else if (!IsCardAvailable(SelectedIndex, CurrentPage, Player.GetLocal().Equipment))
		{
			ItemInstance item = Player.GetSelf().BagItems[ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetSelf().Equipment)];
			// An empty bag slot leaves SelectedItem null, so no menu opens for it.
			if (item != null)
			{
				SelectedItem = item;
				if (GameState.Client.Mode == 100)
				{
					menu.PostEntry(new MenuButton(GameCommandMenu.CommandSell, this, -56, SelectedItem));
				}
				else if (GameState.Client.Mode == -83)
				{
					menu.AttachEntry(new MenuButton(GameCommandMenu.CommandDeposit, this, 168, SelectedItem));
				}
				else if (item.IsConsumable())
				{
					menu.ChainEntry(new MenuButton(GameCommandMenu.CommandSelect, this, -193, SelectedItem));
					if (Player.GetLocal().CanDrop)
					{
						menu.LinkEntry(new MenuButton(GameCommandMenu.CommandDrop, this, -71, SelectedItem));
					}
				}
				else
				{
					menu.AppendEntry(new MenuButton(GameCommandMenu.CommandSelect, this, -38, SelectedItem));
					// Extra entries depend on the template id, and the scheduler check chooses
					// between the two scheduled-action buttons.
					bool isSpecialTemplate = ((SelectedItem.Template.Id == -141) ? true : false);
					bool isDirectTemplate = SelectedItem.Template.Id == 195;
					if (isSpecialTemplate)
					{
						if (isDirectTemplate)
						{
							menu.PostEntry(new MenuButton("_0", this, -96, SelectedItem));
						}
						else if (GameActionScheduler.CheckQueuedIdNever(SelectedItem.Template.Id))
						{
							menu.AddEntry(new MenuButton(".png", GameActionScheduler.GetSharedControllerEight(), 6, SelectedItem.Template.Id));
						}
						else
						{
							// The slot index is narrowed to sbyte before it is widened to short,
							// so slots outside -128..127 wrap around.
							menu.ChainEntry(new MenuButton("Tên nhân vật", GameActionScheduler.GetSharedControllerSix(), 1, new GameActionScheduler.ScheduledAction(SelectedItem.Template.Id, SelectedItem.Template.Name, (short)(sbyte)SelectedItem.SlotIndex)));
						}
					}
				}
			}
		}
		else
		{
			ItemInstance equippedItem = Player.GetLocal().Equipment[ComputeItemIndex(SelectedIndex, CurrentPage)];
			if (equippedItem != null)
			{
				SelectedItem = equippedItem;
				menu.AddEntry(new MenuButton(GameCommandMenu.CommandUse, this, CancelAction, SelectedItem));
			}
		}
		// The menu opens just below the chosen row: y = (SelectedIndex+1)*RowHeight - ScrollOffset
		// + OriginY. For example, row 2 with RowHeight 30, scroll 20 and origin 50 gives
		// 3*30-20+50 = 120.
		if (SelectedItem != null)
		{
			Player.GetLocal().Highlight(SelectedItem.BoundLeft, SelectedItem.BoundTop, SelectedItem.BoundWidth, SelectedItem.BoundHeight);
			GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
			ProcessServerMessage(SelectedItem);
		}
		else
		{
			ActivePopup = null;
		}
	}

	private void OnDetailClick(UiPainter painter)
	{
	}

	/// <summary>
	/// Draws the level text followed by PreviousKey, the status text under it, and PreviousKey
	/// alone, each at fixed offsets.
	/// </summary>
	private void DrawDetailHeader(UiPainter painter)
	{
		TextRenderer.HeaderFont.DrawString(painter, GameCommandMenu.LevelText + " " + TileMapRenderer.PreviousKey, 60, 4, 0, TextRenderer.GlyphDrawer);
		TextRenderer.SmallFont.DrawString(painter, TileMapRenderer.StatusText, 60, 16, 0, TextRenderer.HintFont);
		TextRenderer.HeaderFont.DrawString(painter, TileMapRenderer.PreviousKey + string.Empty, 25, 27, 2);
	}

	/// <summary>
	/// Sets the clip to the list area, then shifts the painter up by ScrollOffset so rows can be
	/// placed at OriginY + i*RowHeight without applying the scroll. Row 0 is a full-width toggle
	/// header. Row i shows LeftPane item i-1, which is why ResetScrollForList counts one row more
	/// than LeftPane holds.
	/// </summary>
	private void DrawItemList2(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		painter.SetColorFromInt(0);
		// When LeftPane is empty, only the header row remains and a centred empty-list message is
		// drawn in the middle of the visible area.
		if (LeftPane.ItemCount() == 0)
		{
			TextRenderer.CenterFont.DrawString(painter, GameCommandMenu.EmptyListText, OriginX + Width / 2, OriginY + Height2 / 2 - TextRenderer.BaseFont.ScaledHeight() / 2 + 24, 2);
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
			if (i == 0)
			{
				painter.SetColorFromInt(15196114);
				painter.FillRect(iconX, rowY, Width, rowHeight);
				// The arrow texture and the font switch when the header row is selected; the
				// toggle text and hint follow IsEquipped.
				painter.DrawTexture((i == SelectedIndex) ? Level.ArrowSelected : Level.Arrow, OriginX + Width - 5, rowY + 2, RecordKeys.FlagMaskThree);
				(((i != SelectedIndex) ? TextRenderer.GlyphDrawer : TextRenderer.HighlightFont)).DrawString(painter, (IsEquipped ? GameCommandMenu.ToggleOnText : GameCommandMenu.ToggleOffText), OriginX + Width - 22, rowY + 7, 2);
				TextRenderer.HintFont.DrawString(painter, (IsEquipped ? GameCommandMenu.ToggleOnHint : GameCommandMenu.ToggleOffHint), OriginX + 5, rowY + rowHeight / 2 - 4, 0);
			}
			else
			{
				painter.SetColorFromInt((i == SelectedIndex) ? 16383818 : 15196114);
				painter.FillRect(rowX, rowY, rowWidth, rowHeight);
				painter.SetColorFromInt((i == SelectedIndex) ? 9541120 : 9993045);
				painter.FillRect(iconX, iconY, iconWidth, iconHeight);
				TextElement element = (TextElement)LeftPane.PeekItem(i - 1);
				// A Selection other than -1 is drawn directly as a sprite slot. Otherwise the icon
				// comes from the tile set at index Flags, using the tile picked by
				// Player.Offsets[0][0][0] together with that tile's own offsets.
				if (element.Effect.Selection != -1)
				{
					SpriteCache.DrawSlot(painter, element.Effect.Selection, iconX, iconY, 0, 0);
				}
				else
				{
					TileSet tileSet = Level.TileSets[element.Effect.Flags];
					SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[0][0][0]].Id, iconX + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetX, iconY + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetY, 0, 0);
				}
				// The clip is set again with ScrollOffset added to its top, which matches the
				// painter offset applied at the start of the method.
				painter.SetClipRect(OriginX, OriginY + ScrollOffset, Width, Height2);
				TextRenderer.HighlightFont.DrawString(painter, element.Effect.DisplayName, rowX + 5, rowY, 0);
				if (!element.IsEnabled)
				{
					// The label is split on "|" and the third piece is shown, so a label needs at
					// least two separators. The font depends on IsEnabled.
					TextRenderer.DisabledFont.DrawString(painter, MathTables.SplitAllHead(element.Label, "|", 0)[2], rowX + 5, rowY + 11, 0);
				}
				else
				{
					TextRenderer.EnabledFont.DrawString(painter, MathTables.SplitAllHead(element.Label, "|", 0)[2], rowX + 5, rowY + 11, 0);
				}
			}
		}
		DrawScrollMarkers(painter);
	}

	/// <summary>
	/// True only for two pairings: Mode 0 on the second tab, or Mode 7 on the first tab.
	/// </summary>
	private bool IsPageActive()
	{
		if ((Mode == 0 && SelectedIndex2 == 1) || (Mode == 7 && SelectedIndex2 == 0))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Builds the tooltip text line by line, each line starting with a "|n|" marker. The first
	/// BeanList entry whose Index equals record.Rank adds four stat lines and sets BeanStats. If no
	/// entry matches, no stat lines are added and BeanStats keeps its old value. Then come a "--"
	/// line, every label, and a progress line such as "3/10" when record.Mode is 1.
	/// </summary>
	public void ShowTooltip(PlayerRecord record)
	{
		ActivePopup = new MessageDialog();
		string tooltip = "|0|" + record.Name;
		tooltip = tooltip + "\n|1|" + TextLookup.GetLabel26(record.Tier);
		for (int i = 0; i < BeanList.ItemCount(); i++)
		{
			TextLookup entry = (TextLookup)BeanList.PeekItem(i);
			if (record.Rank == entry.Index)
			{
				string prefix = tooltip;
				tooltip = prefix + "\n|5|" + GameCommandMenu.StatTotalText + ": " + entry.Total.ToString();
				prefix = tooltip;
				tooltip = prefix + "\n|5|" + GameCommandMenu.StatCodeText + ": " + entry.Code.ToString();
				prefix = tooltip;
				tooltip = prefix + "\n|4|" + GameCommandMenu.StatOffsetText + ": " + entry.Offset.ToString() + GameCommandMenu.SuffixText;
				prefix = tooltip;
				tooltip = prefix + "\n|4|" + GameCommandMenu.StatLengthText + ": " + entry.Length.ToString() + GameCommandMenu.SuffixText;
				BeanStats = new int[3] { entry.Flags, entry.Level, entry.Mode };
				// Stops at the first match, so later entries with the same Index are ignored.
				break;
			}
		}
		tooltip += "\n--";
		for (int j = 0; j < record.Labels.Length; j++)
		{
			tooltip = tooltip + "\n" + record.Labels[j];
		}
		if (record.Mode == 1)
		{
			string prefix = tooltip;
			tooltip = prefix + "\n|6|" + GameCommandMenu.ProgressText + " " + record.Current + "/" + record.MaxCount;
		}
		LayoutPopup(ActivePopup, tooltip);
		// ActiveState is cleared only after the popup has been laid out.
		ActiveState = null;
	}

	private bool IsLocked(string title)
	{
		return false;
	}

	/// <summary>
	/// Draws the background and window, then a flare on frames where FrameCount is a multiple of 4
	/// (0, 4, 8, ...). Sprites follow AnimFrame 0 to 4; any other value draws only the flare.
	/// HasOverlay chooses between the single sprite and multi-part drawing. FrameYs and
	/// FrameHeights give the x and y positions, and they must be at least as long as FrameXs, or
	/// IconIds for frame 4.
	/// </summary>
	public void Draw4(UiPainter painter)
	{
		Level.GetInstance().DrawBackground(painter);
		DrawWindow(painter);
		if (GameState.FrameCount % 4 == 0)
		{
			painter.DrawTexture(MapItemSprite.FlareTexture, BaseX, BaseY + 15, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		if (AnimFrame == 0)
		{
			for (int i = 0; i < FrameXs.Length; i++)
			{
				SpriteCache.DrawSlot(painter, (int)PrimarySprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				if (HasOverlay)
				{
					SpriteCache.DrawSlot(painter, (int)SecondarySprite, FrameYs[i], FrameHeights[i], 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
			}
		}
		else
		{
			if (AnimFrame == 1)
			{
				if (!HasOverlay)
				{
					SpriteCache.DrawSlot(painter, (int)SingleSprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
					return;
				}
				for (int j = 0; j < FrameXs.Length; j++)
				{
					// Frame 1 always uses positions 0 and 1, so FrameYs and FrameHeights need at
					// least two entries.
					SpriteCache.DrawSlot(painter, (int)PrimarySprite, FrameYs[0], FrameHeights[0], 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
					SpriteCache.DrawSlot(painter, (int)SecondarySprite, FrameYs[1], FrameHeights[1], 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
				return;
			}
			if (AnimFrame == 2)
			{
				if (!HasOverlay)
				{
					SpriteCache.DrawSlot(painter, (int)SingleSprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
					return;
				}
				for (int k = 0; k < FrameXs.Length; k++)
				{
					SpriteCache.DrawSlot(painter, (int)PrimarySprite, FrameYs[k], FrameHeights[k], 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
				return;
			}
			if (AnimFrame == 3)
			{
				if (!HasOverlay)
				{
					SpriteCache.DrawSlot(painter, (int)SingleSprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
				else
				{
					SpriteCache.DrawSlot(painter, (int)PrimarySprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
				return;
			}
			if (AnimFrame != 4)
			{
				return;
			}
			if (!HasOverlay)
			{
				// In frame 4 without overlay, a SingleSprite of -1 means nothing is drawn.
				if (SingleSprite != -1)
				{
					SpriteCache.DrawSlot(painter, (int)SingleSprite, BaseX, BaseY, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
				}
				return;
			}
			for (int l = 0; l < IconIds.Length; l++)
			{
				SpriteCache.DrawSlot(painter, (int)IconIds[l], FrameYs[l], FrameHeights[l], 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
			}
		}
	}

	/// <summary>
	/// Skips rows outside the visible window. A row is drawn only if its scrolled top lies between
	/// OriginY - RowHeight and OriginY + Height2. For example, with RowHeight 30, OriginY 50,
	/// Height2 200 and scroll 100: row 1 gives 80-100 = -20, below 20, so it is skipped; row 3
	/// gives 40, so it is drawn. Disabled records blink their icon on frames 11 to 19 of every 20.
	/// </summary>
	private void DrawSlots2(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		for (int i = 0; i < BlankLabel.ItemCount(); i++)
		{
			DataRecord record = (DataRecord)BlankLabel.PeekItem(i);
			int rowX = OriginX;
			int rowY = OriginY + i * RowHeight;
			int rowWidth = Width - 1;
			int y = RowHeight - 1;
			if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
			{
				painter.SetColorFromInt((i == SelectedIndex) ? 16383818 : 15196114);
				painter.FillRect(rowX, rowY, rowWidth, y);
				TextRenderer.GlyphDrawer.DrawString(painter, record.Label, OriginX + Width / 2, rowY + 6, 2);
				if (!record.IsEnabled && GameState.FrameCount % 20 > 10)
				{
					painter.DrawTexture(SelectionIcon, rowX + 10, rowY + 10, 3);
				}
			}
		}
		DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Recomputes the count and scroll limit from ActionList. It then restores the saved offset for
	/// the current tab, clamps it into 0..MaxScroll, and pulls SelectedIndex back onto the last
	/// row. For example, 10 rows of 30 with Height2 200 give MaxScroll 100, so a saved 150 becomes
	/// 100. With no items SelectedIndex becomes -1. BaseX2 and DragStartY are set to 1 here, where
	/// the other reset methods use 0.
	/// </summary>
	public void RefreshPageCount()
	{
		ItemCount = ActionList.NumItems();
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 1)
		{
			MaxScroll = 0;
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
		if (SelectedIndex > ItemCount - 1)
		{
			SelectedIndex = ItemCount - 1;
		}
		BaseX2 = (DragStartY = 1);
	}

	/// <summary>
	/// Screens wider than twice DefaultWidth get one tab and a second BeanSession opened as a side
	/// window; narrower screens get two tabs. HeaderLabels is stored in AllItems[2] before
	/// SetupLayout(0), and the tab at SelectedIndex2 is then built.
	/// </summary>
	public void Initialize3()
	{
		Mode = 2;
		if (GameState.Width > 2 * DefaultWidth)
		{
			HeaderLabels = new string[1][] { GameCommandMenu.FirstTabTitles };
		}
		else
		{
			HeaderLabels = new string[2][]
			{
				GameCommandMenu.FirstTabTitles,
				GameCommandMenu.SecondTabTitles
			};
		}
		AllItems[2] = HeaderLabels;
		SetupLayout(0);
		if (SelectedIndex2 == 0)
		{
			InitializeLayout3();
		}
		if (SelectedIndex2 == 1)
		{
			BuildLayout(resetSelection: true);
		}
		if (GameState.Width > 2 * DefaultWidth)
		{
			GameState.BeanWindow = new BeanSession();
			// The side window gets a single empty title set before OpenFromMenu and Open are
			// called.
			GameState.BeanWindow.AllItems[7] = new string[1][] { new string[1] { string.Empty } };
			GameState.BeanWindow.OpenFromMenu();
			GameState.BeanWindow.Open();
		}
	}

	public void ResetScrollForList()
	{
		// The extra row is the header that DrawItemList2 draws at row 0. Unlike the other reset
		// methods, this one leaves SelectedIndex as it is.
		ItemCount = LeftPane.ItemCount() + 1;
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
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
		BaseX2 = (DragStartY = 0);
	}

	private void RefreshLayout()
	{
		UpdateScrolling();
	}

	/// <summary>
	/// With HasSelection, ActionCode becomes the number of 20-slot pages rounded up: 45 slots give
	/// 2+1 = 3, and 40 give 2. It returns without touching the scroll values. Otherwise the row
	/// height and scroll are reset for the combined ExtraItems and BagItems count.
	/// </summary>
	private void BuildLayout(bool resetSelection)
	{
		if (HasSelection)
		{
			int total = Player.GetSelf().ExtraItems.Length + Player.GetSelf().BagItems.Length;
			ItemCount = ClampPage(total);
			ItemCount = 3;
			CurrentPage = 0;
			ActionCode = (sbyte)(total / 20 + ((total % 20 > 0) ? 1 : 0));
			MathTables.LogStatus("sizeTab = " + ActionCode);
			return;
		}
		ItemCount = ClampPage(Player.GetSelf().ExtraItems.Length + Player.GetSelf().BagItems.Length);
		RowHeight = DefaultRowHeight;
		MaxScroll = ItemCount * RowHeight - Height2;
		ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		if (ScrollOffset < 0)
		{
			ScrollOffset = (ScrollTarget = 0);
		}
		// Here an offset beyond MaxScroll restarts at the top instead of the bottom.
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = (ScrollTarget = 0);
		}
		if (resetSelection)
		{
			// Touch devices start at -1, which HandleSelection2 treats as no selection; other
			// devices start on row 0.
			SelectedIndex = ((!GameState.IsTouch) ? 0 : (-1));
		}
	}

	private void RefreshView()
	{
		UpdateScrolling();
	}

	/// <summary>
	/// Rows 0 and 1 are not entries; row n maps to entry n-2 of EntryListSource when it is set,
	/// otherwise of BeanList. With 5 entries, rows 2 to 6 are valid and row 6 returns entry 4.
	/// </summary>
	public TextLookup GetItemAtCursor()
	{
		if (SelectedIndex < 2)
		{
			return null;
		}
		if (SelectedIndex > ((EntryListSource == null) ? BeanList.ItemCount() : EntryListSource.ItemCount()) + 1)
		{
			return null;
		}
		object result;
		if (EntryListSource != null)
		{
			TextLookup entry = (TextLookup)EntryListSource.PeekItem(SelectedIndex - 2);
			result = entry;
		}
		else
		{
			TextLookup entry = (TextLookup)BeanList.PeekItem(SelectedIndex - 2);
			result = entry;
		}
		return (TextLookup)result;
	}

	/// <summary>
	/// Same as RefreshPageCount, but it counts with ItemCount() and resets the drag values to 0.
	/// </summary>
	public void ResetScrollForPane()
	{
		ItemCount = ActionList.ItemCount();
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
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
		if (SelectedIndex > ItemCount - 1)
		{
			SelectedIndex = ItemCount - 1;
		}
		BaseX2 = (DragStartY = 0);
	}

	public void ShowSettings()
	{
		Mode = 8;
		SetupLayout(0);
		ResetScrollForList();
		// The tab is reset only after ResetScrollForList, so ResetScrollForList still sees the previous
		// SelectedIndex2.
		SelectedIndex2 = 0;
	}
}
