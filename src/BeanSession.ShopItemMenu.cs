/*
 * Builds the shop panel's per-item action menus, lays out tabs and scroll limits, handles the chat
 * dialog's buttons and paints the inventory list. BuildActionMenu3 reads SelectedIndex,
 * SelectedIndex2, Mode and HasWarning to decide where SelectedItem comes from (a shop tab, the
 * bag, the box or tab 4). It then picks which buttons and command codes to offer. ComputeTabLayout
 * and LoadItemList set ItemCount, RowHeight and MaxScroll and keep ScrollOffset inside that range.
 * RenderItems depends on that state to place and clip rows, so the layout methods must run before
 * drawing.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	private void BuildActionMenu3()
	{
		// SelectedItem is cleared first so that a negative index or an empty slot leaves no stale
		// item; the block at the end then hides the popup whenever it stays null.
		SelectedItem = null;
		if (SelectedIndex < 0)
		{
			return;
		}
		ObjectList menuItems = new ObjectList();
		int tabIndex = SelectedIndex2;
		int tabCount = ButtonLabels.Length;
		// With an active trade no tab is reserved; otherwise the last tab is held back for the bag
		// and box view. For example, with 4 labels and no trade, tabs 0 to 2 read ShopTabs and tab
		// 3 falls through to the HasWarning branches.
		int reservedTabs;
		if (GameState.ActiveTrade != null)
		{
			reservedTabs = 0;
		}
		else
		{
			reservedTabs = 1;
		}
		// Mode equal to ButtonOffsetX skips the shop lookup even on a shop tab, so the choice then
		// falls to HasWarning.
		if (tabIndex < tabCount - reservedTabs && Mode != ButtonOffsetX)
		{
			SelectedItem = Player.GetMyPlayer().ShopTabs[SelectedIndex2][SelectedIndex];
			if (SelectedItem != null)
			{
				// An equipped item offers only a charge-priced buy button and a bulk-buy button,
				// and only when Charges is positive; with zero charges the menu is empty but the
				// item stays selected and focused.
				if (SelectedItem.IsEquipped)
				{
					if (SelectedItem.Charges > 0)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.Charges), (IValueNotifier)this, 3005, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.Charges) + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
				}
				else if (HasWarning == 4)
				{
					// HasWarning 4 offers three fixed choices with codes 30001 to 30003 and shows
					// no price.
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.AcceptText, (IValueNotifier)this, 30001, SelectedItem));
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.SecondChoiceText, (IValueNotifier)this, 30002, SelectedItem));
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.ThirdChoiceText, (IValueNotifier)this, 30003, SelectedItem));
				}
				else if (SelectedItem.PrimaryBonus == 0 && SelectedItem.SecondaryBonus == 0)
				{
					// When both bonuses are zero, a nonzero ExpiryTicks gives an expiry-labelled
					// button (code 3004); otherwise it gives a free accept button (code 3000).
					if (SelectedItem.ExpiryTicks != 0L)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.ExpiryText + "\n" + MathTables.FormatCountOneDecimal(SelectedItem.ExpiryTicks) + " \n" + GameCommandMenu.ExpirySuffixText, (IValueNotifier)this, 3004, SelectedItem));
					}
					else
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.AcceptText + "\n" + GameCommandMenu.FreeText, (IValueNotifier)this, 3000, SelectedItem));
					}
				}
				else if (HasWarning == 8)
				{
					// HasWarning 8 sends codes 30001 and 30002 for the primary and secondary
					// price. Each is paired with a bulk-buy button routed to GameActionHandler
					// action 5, which carries its two prompt strings.
					if (SelectedItem.PrimaryBonus > 0)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText, (IValueNotifier)this, 30001, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
					if (SelectedItem.SecondaryBonus > 0)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText, (IValueNotifier)this, 30002, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
				}
				else if (HasWarning != 2)
				{
					// The other HasWarning values, except 2, use codes 3000 and 3001; a bonus of
					// zero or below adds no button for that currency.
					if (SelectedItem.PrimaryBonus > 0)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText, (IValueNotifier)this, 3000, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
					if (SelectedItem.SecondaryBonus > 0)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText, (IValueNotifier)this, 3001, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
				}
				else
				{
					// HasWarning 2 tests against -1 rather than above zero, so a zero price still
					// gets buy buttons (codes 10016 and 10017).
					if (SelectedItem.PrimaryBonus != -1L)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText, (IValueNotifier)this, 10016, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.PrimaryBonus) + "\n" + GameCommandMenu.PrimaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
					if (SelectedItem.SecondaryBonus != -1L)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.BuyText + "\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText, (IValueNotifier)this, 10017, SelectedItem));
						menuItems.JoinEntry(new MenuButton("Mua Nhiều\n" + MathTables.FormatCount(SelectedItem.SecondaryBonus) + "\n" + GameCommandMenu.SecondaryCurrencyText + "/1", GameActionHandler.GetInstance(), 5, new string[] { "Nhập Số Item Cần Mua", "Chỉ Được Nhập Số" }));
					}
				}
			}
		}
		else if (HasWarning == 0)
		{
			// Row 0 of the bag view selects no item and instead scrolls by the combined bag and
			// box count.
			if (SelectedIndex == 0)
			{
				ScrollByHeight(Player.GetMyPlayer().InventoryItems.Length + Player.GetMyPlayer().BoxItems.Length, false);
			}
			else
			{
				SelectedItem = null;
				// IsCardAvailable decides whether the row maps into InventoryItems through
				// ComputeItemIndex or into BoxItems through ComputeSlotIndex; an empty slot leaves
				// SelectedItem null and no menu is shown.
				if (!IsCardAvailable(SelectedIndex, CurrentPage, Player.GetMyPlayer().InventoryItems))
				{
					ItemInstance boxItem = Player.GetMyPlayer().BoxItems[ComputeSlotIndex(SelectedIndex, CurrentPage, Player.GetMyPlayer().InventoryItems)];
					if (boxItem != null)
					{
						SelectedItem = boxItem;
					}
				}
				else
				{
					ItemInstance bagItem = Player.GetMyPlayer().InventoryItems[ComputeItemIndex(SelectedIndex, CurrentPage)];
					if (bagItem != null)
					{
						SelectedItem = bagItem;
					}
				}
				if (SelectedItem != null)
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.SelectText, (IValueNotifier)this, 3002, SelectedItem));
				}
			}
		}
		else
		{
			// Mode ButtonOffsetX always reads fixed tab 4. Phase then picks the buttons: phase 0
			// gives 10013 if option 87 is present and 10012 if not, phase 1 gives two buttons,
			// phase 2 gives one, and any other phase gives an empty menu.
			if (Mode == ButtonOffsetX)
			{
				SelectedItem = Player.GetMyPlayer().ShopTabs[4][SelectedIndex];
			}
			else
			{
				SelectedItem = Player.GetMyPlayer().ShopTabs[SelectedIndex2][SelectedIndex];
			}
			if (SelectedItem?.Phase == 0)
			{
				if (SelectedItem.HasOption(87))
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextSlot26, (IValueNotifier)this, 10013, SelectedItem));
				}
				else
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextSlot25, (IValueNotifier)this, 10012, SelectedItem));
				}
			}
			else if (SelectedItem?.Phase == 1)
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextSlot29, (IValueNotifier)this, 10014, SelectedItem));
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextSlot34, (IValueNotifier)this, 10018, SelectedItem));
			}
			else if (SelectedItem?.Phase == 2)
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextSlot30, (IValueNotifier)this, 10015, SelectedItem));
			}
		}
		if (SelectedItem != null)
		{
			// The menu's y is (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY. For
			// example, with row 2, RowHeight 121, scroll 100 and OriginY 50, it is 3*121 - 100 +
			// 50 = 313, just under the chosen row.
			Player.GetMyPlayer().SetFocusRect(SelectedItem.BoundLeft, SelectedItem.BoundTop, SelectedItem.BoundWidth, SelectedItem.BoundHeight);
			GameState.Instance.ShowMenu(menuItems, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
			ProcessServerMessage(SelectedItem);
		}
		else
		{
			ActivePopup = null;
		}
	}

	/// <summary>
	/// Wraps the selected bag entry's description to Width - 40 and makes one row per line at
	/// FooterY height, then clamps the scroll to [0, MaxScroll]. For example, 10 lines of height 20
	/// with Height2 150 give MaxScroll 50.
	/// </summary>
	private void LoadItemList()
	{
		string description = ((SettingsRecord)BagItems.PeekItem(SelectedSlot)).Description;
		SkillLabels = TextRenderer.Body.SplitToWidth(description, Width - 40);
		ItemCount = SkillLabels.Length;
		RowHeight = FooterY;
		// Touch input starts with no row selected (-1); key input starts on row 0.
		SelectedIndex = GameState.IsTouchInput ? -1 : 0;
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		if (ScrollOffset < 0)
		{
			ScrollOffset = ScrollTarget = 0;
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = ScrollTarget = MaxScroll;
		}
		// Mode must be set before SetupLayout(0), which runs with that value.
		Mode = DefaultRowHeight;
		SetupLayout(0);
	}

	/// <summary>
	/// Returns true only when ActionCode is positive and either there are several tabs with row 0
	/// selected, or there is a single tab with any row selected.
	/// </summary>
	private bool CanNavigatePage()
	{
		if (ActionCode > 0)
		{
			if (ButtonLabels.Length > 1)
			{
				if (SelectedIndex == 0)
				{
					return true;
				}
			}
			else if (SelectedIndex >= 0)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Switches to mode 3, resets scrolling for the item list, and zeroes both drag anchors.
	/// </summary>
	public void ResetView2()
	{
		Mode = 3;
		SetupLayout(0);
		ResetScrollForItems();
		BaseX2 = DragStartY = 0;
	}

	/// <summary>
	/// Only option 102 with a value above MessageDialog.MaxIconRows draws rings; the ring count is
	/// the excess. For example, if MaxIconRows were 7, a value of 10 would draw 3 rings.
	/// </summary>
	public void HandleCommand(UiPainter painter, int optionId, int value, int x, int y, int width, int height)
	{
		if (optionId == 102 && value > MessageDialog.MaxIconRows)
		{
			sbyte markerCode = MapIndexToCode(value);
			int ringCount = value - MessageDialog.MaxIconRows;
			DrawMarkerRings(x, y, width, height, ringCount, markerCode, painter);
		}
	}

	/// <summary>
	/// Anchors the animation at the screen offset plus the cursor, and fills DefaultSelections with
	/// -1 for each entry in AllItems.
	/// </summary>
	public void InitializeLayout4()
	{
		AnimFrame2 = GameState.ScreenOffsetX + CursorX;
		AnimTimer = GameState.ScreenOffsetY + CursorY;
		DefaultSelections = new int[AllItems.Length];
		for (int i = 0; i < DefaultSelections.Length; i++)
		{
			DefaultSelections[i] = -1;
		}
	}

	/// <summary>
	/// On tab 0 PendingAction is reset to -1 on every call. It becomes 1 only when the selected row
	/// equals Dialogs.ItemCount() while PendingConfirm is set, and that flag is consumed at the
	/// same time.
	/// </summary>
	private void UpdateTabPage()
	{
		if (SelectedIndex2 == 0)
		{
			UpdateScrolling();
			PendingAction = -1;
			if (SelectedIndex == Dialogs.ItemCount() && GameState.PendingConfirm)
			{
				GameState.PendingConfirm = false;
				PendingAction = 1;
			}
		}
		if (SelectedIndex2 == 1)
		{
			UpdateScrolling();
		}
	}

	/// <summary>
	/// Each dialog button fires on its key or on a pointer-down over it. A pending key code is
	/// passed on once and then zeroed. Key presses and pointer state are then cleared, which
	/// consumes this frame's input while the dialog is active.
	/// </summary>
	public void UpdateHudButtons()
	{
		if (Dialog != null && Dialog.IsActive)
		{
			if (Dialog.SendButton != null)
			{
				if (GameState.KeyPressed[LineHeight] || MenuItem2.IsDownTarget(Dialog.SendButton))
				{
					if (Dialog.SendButton != null)
					{
						Dialog.SendButton.RefreshAndNotifyCalm();
					}
				}
			}
			if (Dialog.ClearButton != null)
			{
				if (GameState.KeyPressed[CaptionOffset] || MenuItem2.IsDownTarget(Dialog.ClearButton))
				{
					if (Dialog.ClearButton != null)
					{
						Dialog.ClearButton.RefreshAndNotifyCalm();
					}
				}
			}
			if (Dialog.CloseButton != null)
			{
				// Off PC, the close button listens on key index 5 instead of ConfirmKeyCode.
				if (GameState.KeyPressed[(!Main.isPC) ? 5 : ConfirmKeyCode] || MenuItem2.IsDownTarget(Dialog.CloseButton))
				{
					if (Dialog.CloseButton != null)
					{
						Dialog.CloseButton.RefreshAndNotifyCalm();
					}
				}
			}
			if (Dialog.IsActive && GameState.PendingKeyCode != 0)
			{
				Dialog.RefreshSendState(GameState.PendingKeyCode);
				GameState.PendingKeyCode = 0;
			}
			GameState.ClearKeyPresses();
			GameState.ClearPointerState();
		}
	}

	/// <summary>
	/// Rows here have a fixed height of 121. The last tab, outside a trade and with HasWarning not
	/// 1, counts bag plus box through ClampPage; any other tab counts its shop list. For example, 5
	/// rows with Height2 400 give MaxScroll 605 - 400 = 205, with a floor of 1.
	/// </summary>
	public void ComputeTabLayout()
	{
		RowHeight = 121;
		if (SelectedIndex2 == ButtonLabels.Length - 1 && GameState.ActiveTrade == null && HasWarning != 1)
		{
			ItemCount = ClampPage(Player.GetMyPlayer().InventoryItems.Length + Player.GetLocalPlayer().BoxItems.Length);
		}
		else
		{
			ItemCount = Player.GetLocalPlayer().ShopTabs[SelectedIndex2].Length;
		}
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 1)
		{
			MaxScroll = 1;
		}
		// Restores the scroll position saved for this tab in PageScrollOffsets, then clamps it to
		// the range.
		ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
		if (ScrollOffset < 0)
		{
			ScrollOffset = ScrollTarget = 1;
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = ScrollTarget = MaxScroll;
		}
		SelectedIndex = GameState.IsTouchInput ? -1 : 0;
	}

	public void OnHide()
	{
	}

	/// <summary>
	/// The clip rect and the offset of -ScrollOffset let rows be placed in content coordinates.
	/// Inventory items come first, followed by bean-tree entries.
	/// </summary>
	private void RenderItems(UiPainter painter)
	{
		painter.SetColorFromInt(16711680);
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		ItemInstance[] items = Player.GetMainPlayer().InventoryItems;
		BeanTreePanel[] beanTrees = Player.GetMainPlayer().BeanTrees;
		for (int rowIndex = 0; rowIndex < items.Length + beanTrees.Length; rowIndex++)
		{
			bool isItemRow = rowIndex < items.Length;
			int itemIndex = rowIndex;
			int treeIndex = rowIndex - items.Length;
			int textX = OriginX + 36;
			int rowY = OriginY + rowIndex * RowHeight;
			int infoWidth = Width - 36;
			int rowFillHeight = RowHeight - 1;
			int iconX = OriginX;
			int iconY = OriginY + rowIndex * RowHeight;
			int iconWidth = 34;
			int iconHeight = RowHeight - 1;
			// Only rows that overlap the visible band are drawn: those whose scrolled y lies
			// between OriginY - RowHeight and OriginY + Height2.
			if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
			{
				ItemInstance item = (!isItemRow) ? null : items[itemIndex];
				// The text background colour depends on whether the row is selected, and whether
				// it is a bean tree or an item.
				painter.SetColorFromInt((rowIndex == SelectedIndex) ? 16383818 : ((!isItemRow) ? 15723751 : 15196114));
				painter.FillRect(textX, rowY, infoWidth, rowFillHeight);
				painter.SetColorFromInt((rowIndex == SelectedIndex) ? 9541120 : ((!isItemRow) ? 11837316 : 9993045));
				// An option 72 with a positive value can recolour the icon background through
				// MapIndexToCode and MapKeyToCode; a result of -1 keeps the colour already set.
				if (item != null && item.Options != null)
				{
					for (int optionIndex = 0; optionIndex < item.Options.Length; optionIndex++)
					{
						if (item.Options[optionIndex].Template.Id == 72 && item.Options[optionIndex].Value > 0)
						{
							sbyte markerCode = MapIndexToCode(item.Options[optionIndex].Value);
							if (MapKeyToCode(markerCode) != -1)
							{
								painter.SetColorFromInt((rowIndex != SelectedIndex) ? MapKeyToCode(markerCode) : MapKeyToCode(markerCode));
							}
						}
					}
				}
				painter.FillRect(iconX, iconY, iconWidth, iconHeight);
				// A bound item repaints the icon background only when the client Mode equals
				// LineHeight.
				if (item != null && item.IsBound && GameState.Client.Mode == LineHeight)
				{
					painter.SetColorFromInt((rowIndex != SelectedIndex) ? 6047789 : 7040779);
					painter.FillRect(iconX, iconY, iconWidth, iconHeight);
				}
				if (item != null)
				{
					string enchantSuffix = string.Empty;
					TextRenderer nameStyle = TextRenderer.Title;
					string optionText;
					if (item.Options != null)
					{
						// Option 72 adds a " [+n]" suffix and option 41 with values 1 to 4 picks
						// the name style; when several match, the later option wins.
						for (int j = 0; j < item.Options.Length; j++)
						{
							if (item.Options[j].Template.Id == 72)
							{
								enchantSuffix = " [+" + item.Options[j].Value.ToString() + "]";
							}
							if (item.Options[j].Template.Id == 41)
							{
								if (item.Options[j].Value == 1)
								{
									nameStyle = TextStyleFromIndex(0);
								}
								else if (item.Options[j].Value == 2)
								{
									nameStyle = TextStyleFromIndex(2);
								}
								else if (item.Options[j].Value == 3)
								{
									nameStyle = TextStyleFromIndex(8);
								}
								else if (item.Options[j].Value == 4)
								{
									nameStyle = TextStyleFromIndex(7);
								}
							}
						}
					}
					nameStyle.DrawString(painter, item.Template.Name + enchantSuffix, textX + 5, rowY + 1, 0);
					TextRenderer.Accent.DrawString(painter, AutoAttackRunner.FormatPrice(item), infoWidth + BaseHeight, iconY + 1, 0);
					optionText = string.Empty;
					if (item.Options != null)
					{
						// The option line uses only options 0 and 1 and skips ids 102 and 107.
						// When option 0 is skipped, the text starts with the comma before option
						// 1.
						if (item.Options.Length != 0 && item.Options[0] != null && item.Options[0].Template.Id != 102 && item.Options[0].Template.Id != 107)
						{
							optionText += item.Options[0].Describe();
						}
						TextRenderer optionStyle = TextRenderer.Detail;
						// A negative CalculatedValue shows the options in the warning style,
						// except for template type 5.
						if (item.CalculatedValue < 0 && item.Template.Type != 5)
						{
							optionStyle = TextRenderer.Warning;
						}
						if (item.Options.Length > 1)
						{
							for (int extraIndex = 1; extraIndex < 2; extraIndex++)
							{
								if (item.Options[extraIndex] != null && item.Options[extraIndex].Template.Id != 102 && item.Options[extraIndex].Template.Id != 107)
								{
									optionText = optionText + "," + item.Options[extraIndex].Describe();
								}
							}
						}
						optionStyle.DrawString(painter, optionText, textX + 5, rowY + LabelOffset, 0);
					}
					SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
					if (item.Options != null)
					{
						// Badges for every option are drawn first; HandleCommand then adds the
						// ring markers on top over the icon.
						for (int badgeIndex = 0; badgeIndex < item.Options.Length; badgeIndex++)
						{
							HandleCommand(painter, item.Options[badgeIndex].Template.Id, item.Options[badgeIndex].Value, iconX, iconY, iconWidth, iconHeight);
						}
						for (int markerIndex = 0; markerIndex < item.Options.Length; markerIndex++)
						{
							HandleCommand(painter, item.Options[markerIndex].Template.Id, item.Options[markerIndex].Value, iconX, iconY, iconWidth, iconHeight);
						}
					}
					// A Grade above 1 is printed at the icon's right edge, one small-text height
					// above its bottom.
					if (item.Grade > 1)
					{
						TextRenderer.Small.DrawString(painter, string.Empty + item.Grade.ToString(), iconX + iconWidth, iconY + iconHeight - TextRenderer.Small.GetHeight(), 1);
					}
				}
				else if (!isItemRow)
				{
					// A bean-tree row with a Context shows its name and uses Offset as the
					// quantity. Without a Context it shows Label and the first frame icon of
					// ItemTemplates[98].
					BeanTreePanel beanTree = beanTrees[treeIndex];
					painter.DrawTexture(Level.SlotFrameTexture, iconX + iconWidth / 2, iconY + iconHeight / 2, 3);
					if (beanTree.Context != null)
					{
						TextRenderer.Detail.DrawString(painter, beanTree.Context.Name, textX + 5, rowY + 1, 0);
						TextRenderer.Title.DrawString(painter, GameCommandMenu.QuantityText + ": " + beanTree.Offset.ToString() + string.Empty, textX + 5, rowY + LabelOffset, 0);
						SpriteCache.DrawSlot(painter, beanTree.Context.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
					}
					else
					{
						TextRenderer.Title.DrawString(painter, beanTree.Label, textX + 5, rowY + 5, 0);
						SpriteCache.DrawSlot(painter, Level.ItemTemplates[98].Frames[0].IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
					}
				}
			}
		}
		// Scroll markers are drawn after the row loop, once every row is done.
		DrawScrollMarkers(painter);
	}
}
