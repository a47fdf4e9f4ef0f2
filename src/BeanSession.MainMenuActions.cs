/*
 * Draws and drives a scrolling in-game panel: bag, box and card item rows, a text list, group or
 * monster details, and the menu that appears when a row is picked. Scroll moves ScrollTarget.
 * UpdateLayout and RefreshItemCount set ItemCount, MaxScroll and the clamped ScrollOffset that
 * every draw method reads. HandleSelection4 maps a selected menu row to an action.
 * BuildActionMenu2 turns a selected item into a popup of MenuButton entries whose numeric codes
 * identify the chosen action. ComputeEntryCost compares an item's first option amount with the
 * same-kind equipped item and records the outcome in LastCostAffordable.
 */
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	/// <summary>
	/// Rows are laid out in content coordinates and shifted up by ScrollOffset through OffsetBy, so
	/// the visibility test subtracts ScrollOffset to get each row's on-screen y. Example with
	/// RowHeight 39, OriginY 0 and ScrollOffset 100: row 1 lands at -61 and is skipped, while row 2
	/// lands at -22 and is drawn because it is still within one row of the top.
	/// </summary>
	private void DrawItemList3(UiPainter painter)
	{
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(0, -this.ScrollOffset);
		painter.SetColorFromInt(0);
		for (int i = 0; i < this.ItemCount; i++)
		{
			int x = this.OriginX + 26;
			int y = this.OriginY + i * this.RowHeight;
			int w = this.Width - 26;
			int h = this.RowHeight - 1;
			int iconX = this.OriginX;
			int iconY = this.OriginY + i * this.RowHeight;
			int iconW = BeanSession.DefaultRowHeight;
			int iconH = this.RowHeight - 1;
			if (y - this.ScrollOffset <= this.OriginY + this.Height2 && y - this.ScrollOffset >= this.OriginY - this.RowHeight)
			{
				// Each row has a 26-pixel icon strip on the left and a text area to its right; the
				// selected row gets different fill colours for both parts.
				painter.SetColorFromInt((i != this.SelectedIndex) ? 15196114 : 16383818);
				painter.FillRect(x, y, w, h);
				painter.SetColorFromInt((i != this.SelectedIndex) ? 9993045 : 9541120);
				painter.FillRect(iconX, iconY, iconW, iconH);
				ItemInstance item = (ItemInstance)this.ItemSource.PeekItem(i);
				if (item != null)
				{
					TextRenderer.NameFont.DrawText(painter, item.Template.Name, x + 5, y + 1, 0);
					string text = string.Empty;
					// The detail line and the icon are drawn only when the item has at least one
					// option, so an item without options shows just its name.
					if (item.Options != null && item.Options.Length >= 1)
					{
						// Options whose record type is 102 or 107 add no text, leaving the detail
						// line empty.
						if (item.Options[0] != null && item.Options[0].Record.TypeId != 102 && item.Options[0].Record.TypeId != 107)
						{
							text += item.Options[0].HashText();
						}
						TextRenderer.DetailFont.DrawText(painter, text, x + 5, y + 11, 0);
						SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconW / 2, iconY + iconH / 2, 0, 3);
					}
				}
			}
		}
		this.DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Input to the right of the panel's width is ignored. The step count starts from the selected
	/// index the first time (-1 marks it unset), and a positive step moves it toward the top.
	/// Example: count 5 and steps 2 give 3, so the target becomes 3 * LineHeight, clamped to
	/// 0..MaxScroll. Only ScrollTarget changes here; ScrollOffset is left as it is.
	/// </summary>
	public void Scroll(int steps)
	{
		bool changed = false;
		if (GameState.PointerX > this.Width)
		{
			return;
		}
		if (this.ScrollStepCount == -1)
		{
			this.ScrollStepCount = this.SelectedIndex;
		}
		if (steps > 0)
		{
			this.ScrollStepCount -= steps;
			changed = true;
		}
		else if (steps < 0)
		{
			this.ScrollStepCount += -steps;
			changed = true;
		}
		if (this.ScrollStepCount < 0)
		{
			this.ScrollStepCount = 0;
		}
		if (changed)
		{
			this.ScrollTarget = this.ScrollStepCount * BeanSession.LineHeight;
			if (this.ScrollTarget > this.MaxScroll)
			{
				this.ScrollTarget = this.MaxScroll;
			}
			if (this.ScrollTarget < 0)
			{
				this.ScrollTarget = 0;
			}
		}
	}

	/// <summary>
	/// Chooses among three layouts: no group, where only a centred notice is shown; restricted
	/// view, with group leader and min/max item limits; and full view, where CurrentMonster takes
	/// priority over the player's group and a members count is shown as RetryCount/DefaultCapacity.
	/// </summary>
	private void DrawDetails(UiPainter painter)
	{
		if (Player.GetLocal().Group == null)
		{
			SpriteCache.DrawSlot(painter, Player.GetLocal().GetAvatarId(), BeanSession.ConfirmKeyCode, 50, 0, 33);
			// The x value is the midpoint of the area to the right of the 50-pixel avatar column.
			TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.NoGroupText, (this.Width - 50) / 2 + 50, 20, 2);
			return;
		}
		if (!this.AllowFullList)
		{
			ClientOptions group = Player.GetLocal().Group;
			if (group != null)
			{
				SpriteCache.DrawSlot(painter, Player.GetLocal().GetAvatarId(), BeanSession.ConfirmKeyCode, 50, 0, 33);
				TextRenderer.TitleFont.DrawText(painter, group.PrimaryName, 60, 4, 0, TextRenderer.GlyphDrawer);
				TextRenderer.InfoFont.DrawText(painter, GameCommandMenu.LeaderLabel + ": " + group.PrimaryLabel, 60, BeanSession.FooterY, 0, TextRenderer.InfoShadow);
				TextRenderer.InfoFont.DrawText(painter, GameCommandMenu.MinLabel + ": " + group.MinItems.ToString(), 60, 27, 0, TextRenderer.InfoShadow);
				TextRenderer.InfoFont.DrawText(painter, GameCommandMenu.MaxLabel + ": " + group.MaxItems.ToString(), 60, 38, 0, TextRenderer.InfoShadow);
				PulseAnimator.DrawScrolling(painter, group.SecondaryName, 60, 38, this.Width - BeanSession.DetailPanelWidth, this.RowHeight, TextRenderer.InfoFont);
				return;
			}
		}
		else
		{
			// The group is known to be non-null here, because a null group already returned above.
			ClientOptions options = (this.CurrentMonster == null) ? Player.GetLocal().Group : this.CurrentMonster;
			SpriteCache.DrawSlot(painter, Player.GetLocal().GetAvatarId(), BeanSession.ConfirmKeyCode, 50, 0, 33);
			TextRenderer.TitleFont.DrawText(painter, options.PrimaryName, 60, 4, 0, TextRenderer.GlyphDrawer);
			TextRenderer.InfoFont.DrawText(painter, GameCommandMenu.MembersLabel + ": " + options.RetryCount.ToString() + "/" + options.DefaultCapacity.ToString(), 60, BeanSession.FooterY, 0, TextRenderer.InfoShadow);
			TextRenderer.InfoFont.DrawText(painter, GameCommandMenu.NoticeLabel + ": " + options.SecondaryLabel, 60, 27, 0, TextRenderer.InfoShadow);
			PulseAnimator.DrawScrolling(painter, options.SecondaryName, 60, 38, this.Width - BeanSession.DetailPanelWidth, this.RowHeight, TextRenderer.InfoFont);
		}
	}

	/// <summary>
	/// Uses the same clip, offset and visibility test as DrawItemList3, but rows span the full
	/// width and the names are placed at the horizontal middle of the panel.
	/// </summary>
	private void DrawTextList(UiPainter painter)
	{
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(0, -this.ScrollOffset);
		for (int i = 0; i < this.ClassNames.Length; i++)
		{
			int x = this.OriginX;
			int y = this.OriginY + i * this.RowHeight;
			int w = this.Width - 1;
			int h = this.RowHeight - 1;
			if (y - this.ScrollOffset <= this.OriginY + this.Height2 && y - this.ScrollOffset >= this.OriginY - this.RowHeight)
			{
				painter.SetColorFromInt((i != this.SelectedIndex) ? 15196114 : 16383818);
				painter.FillRect(x, y, w, h);
				TextRenderer.GlyphDrawer.DrawText(painter, this.ClassNames[i], this.OriginX + this.Width / 2, y + 6, 2);
			}
		}
		this.DrawScrollMarkers(painter);
	}

	/// <summary>
	/// Puts the panel in mode 20 on tab 0 and rebuilds the option list. BaseX2 and DragStartY are
	/// cleared so that no earlier drag carries over.
	/// </summary>
	public void ResetSelection()
	{
		this.Mode = 20;
		this.SetupLayout(0);
		this.BuildMenuOptions();
		this.BaseX2 = (this.DragStartY = 0);
	}

	/// <summary>
	/// Requires Dialog to exist already; unlike the chat branches of HandleSelection4, it never
	/// creates one.
	/// </summary>
	private void ShowConfirmDialog2()
	{
		this.Dialog.TitlePrefix = GameCommandMenu.InputTitle;
		this.Dialog.InputBox.EmptyHint = GameCommandMenu.InputHint;
		this.Dialog.ChannelName = string.Empty;
		this.Dialog.IsActive = true;
		this.Dialog.InputBox.IsActive = true;
		this.Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
		// On Windows Phone the title is copied into the placeholder. On any non-PC platform the
		// preview is opened in place of the inline input.
		if (Main.isWindowsPhone)
		{
			this.Dialog.InputBox.Placeholder = this.Dialog.TitlePrefix;
		}
		if (!Main.isPC)
		{
			this.Dialog.ShowChatPreview(this, string.Empty);
		}
	}

	/// <summary>
	/// The default selection is row 1 with keys and none (-1) in touch mode. MaxScroll is held at 1
	/// or more, and ScrollOffset is clamped to 1..MaxScroll. Example: 10 items * 39 - Height2 300
	/// gives 90.
	/// </summary>
	public void UpdateLayout()
	{
		this.ItemCount = this.ItemsByName.Count;
		this.RowHeight = 39;
		this.SelectedIndex = ((!GameState.IsTouchMode) ? 1 : -1);
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 1)
		{
			this.MaxScroll = 1;
		}
		if (this.ScrollOffset < 1)
		{
			this.ScrollOffset = (this.ScrollTarget = 1);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
		}
	}

	/// <summary>
	/// ItemInstance's name for ComputeEntryCost.
	/// </summary>

	/// <summary>
	/// Returns -1 for a null item or a tradable item without options, and 0 for any non-tradable
	/// item; in these cases LastCostAffordable is not set.
	/// </summary>
	public int ComputeEntryCost(ItemInstance item)
	{
		if (item == null)
		{
			return -1;
		}
		if (item.IsTradable())
		{
			if (item.Options == null || item.Options.Length == 0 || item.Options[0] == null)
			{
				return -1;
			}
			LocalizedStrings option = item.Options[0];
			// Options of the ArrowOffset and ItemTypeSpeed types are switched to records 6 and 7,
			// and their amount is multiplied by 1000.
			if (option.Record.TypeId == BeanSession.ArrowOffset)
			{
				option.Record = Level.GetInstance().Records[6];
				option.Amount *= 1000;
			}
			if (option.Record.TypeId == BeanSession.ItemTypeSpeed)
			{
				option.Record = Level.GetInstance().Records[7];
				option.Amount *= 1000;
			}
			ItemInstance equipped = null;
			for (int i = 0; i < Player.GetLocal().EquippedItems.Length; i++)
			{
				ItemInstance candidate = Player.GetLocal().EquippedItems[i];
				LocalizedStrings equippedOption = (candidate != null && candidate.Options != null && candidate.Template.Kind == item.Template.Kind) ? candidate.Options[0] : null;
				if (equippedOption != null && equippedOption.Record.TypeId == BeanSession.ArrowOffset)
				{
					equippedOption.Record = Level.GetInstance().Records[6];
					equippedOption.Amount *= 1000;
				}
				if (equippedOption != null && equippedOption.Record.TypeId == BeanSession.ItemTypeSpeed)
				{
					equippedOption.Record = Level.GetInstance().Records[7];
					equippedOption.Amount *= 1000;
				}
				// The first equipped item of the same Template.Kind that has options is used as
				// the comparison item.
				if (candidate != null && candidate.Options != null && candidate.Template.Kind == item.Template.Kind)
				{
					equipped = candidate;
					break;
				}
			}
			// When nothing of that kind is equipped, the full option amount is the cost and counts
			// as affordable.
			if (equipped == null)
			{
				this.LastCostAffordable = true;
				return option.Amount;
			}
			// Example: option amount 50 against an equipped amount of 80 gives -30, so
			// LastCostAffordable becomes false and -30 is returned.
			int cost = (equipped == null || equipped.Options == null) ? option.Amount : (option.Amount - equipped.Options[0].Amount);
			if (cost < 0)
			{
				this.LastCostAffordable = false;
				return cost;
			}
			this.LastCostAffordable = true;
			return cost;
		}
		else
		{
			int result = 0;
			return result;
		}
	}

	private void DrawStatusPanel(UiPainter painter)
	{
		this.DrawEntryDetails(painter, Player.GetLocal());
	}

	/// <summary>
	/// The extra-item row, when enabled, is always the last label and is checked before the index
	/// switch. With HasExtraOption, an ApplyGoldReward entry sits at index 4 and every later action
	/// moves down one index, which is why there are two parallel switches.
	/// </summary>
	private void HandleSelection4()
	{
		if (this.SelectedIndex < 0)
		{
			return;
		}
		if (SettingsMenu.ExtraItemEnabled && this.SelectedIndex == BeanSession.ItemLabels.Length - 1)
		{
			GameClient3.GetInstance().RequestExtraItem();
			return;
		}
		if (!Player.GetLocal().HasExtraOption)
		{
			switch (this.SelectedIndex)
			{
			case 0:
				Level.Open();
				return;
			case 1:
				this.RefreshSelection();
				return;
			case 2:
				this.ComputeLayout();
				return;
			case 3:
				this.SetupBagMode();
				return;
			case 4:
				GameClient3.GetInstance().RequestList(0, -1);
				TextBanner.ShowDefaultPinned();
				return;
			case 5:
				// The join request is refused with a message when LevelState equals ButtonHeight.
				if (Player.GetLocal().LevelState == BeanSession.ButtonHeight)
				{
					GameState.ShowMessage(GameCommandMenu.UnavailableText);
					return;
				}
				GameClient3.GetInstance().RequestJoin();
				return;
			case 6:
				// Chat needs level 5 or higher. The dialog is created lazily once, placed 35
				// pixels above the bottom edge minus the shared chat panel's input height, and its
				// input goes to GameState.Client.
				GameState.CloseMenus();
				if (Player.GetLocal().GetLevel() < 5)
				{
					GameState.ShowMessage(GameCommandMenu.LevelTooLowText);
					return;
				}
				if (this.Dialog == null)
				{
					this.Dialog = new ChatWindow();
					this.Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
					this.Dialog.BuildLayout();
					this.Dialog.Listener = GameState.Client;
				}
				this.Dialog.TitlePrefix = GameCommandMenu.ChatTitle;
				this.Dialog.InputBox.EmptyHint = GameCommandMenu.ChatHint;
				this.Dialog.ChannelName = string.Empty;
				this.Dialog.IsActive = true;
				this.Dialog.InputBox.IsActive = true;
				this.Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
				if (Main.isWindowsPhone)
				{
					this.Dialog.InputBox.Placeholder = this.Dialog.TitlePrefix;
				}
				// Non-PC platforms show the preview; a PC in touch mode calls OnPause on the input
				// box; a PC without touch leaves the inline input active.
				if (!Main.isPC)
				{
					this.Dialog.ShowChatPreview(this, string.Empty);
					return;
				}
				if (GameState.IsTouchMode)
				{
					this.Dialog.InputBox.OnPause();
					return;
				}
				break;
			case 7:
				this.ResetSelection();
				return;
			case 8:
				this.ShowDetails();
				return;
			case 9:
				GameState.Profile.ReloadProfile();
				return;
			case 10:
				// The profile reloads only when CanReload allows it; otherwise the selection has
				// no effect.
				if (GameState.Profile.CanReload)
				{
					SettingsMenu.GetInstance().ReloadProfile();
				}
				break;
			default:
				return;
			}
			return;
		}
		switch (this.SelectedIndex)
		{
		case 0:
			Level.Open();
			return;
		case 1:
			this.RefreshSelection();
			return;
		case 2:
			this.ComputeLayout();
			return;
		case 3:
			this.SetupBagMode();
			return;
		case 4:
			this.ApplyGoldReward();
			return;
		case 5:
			GameClient3.GetInstance().RequestList(0, -1);
			TextBanner.ShowDefaultPinned();
			return;
		case 6:
			if (Player.GetLocal().LevelState == BeanSession.ButtonHeight)
			{
				GameState.ShowMessage(GameCommandMenu.UnavailableText);
				return;
			}
			GameClient3.GetInstance().RequestJoin();
			return;
		case 7:
			GameState.CloseMenus();
			if (Player.GetLocal().GetLevel() < 5)
			{
				GameState.ShowMessage(GameCommandMenu.LevelTooLowText);
				return;
			}
			if (this.Dialog == null)
			{
				this.Dialog = new ChatWindow();
				this.Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
				this.Dialog.BuildLayout();
				this.Dialog.Listener = GameState.Client;
			}
			this.Dialog.TitlePrefix = GameCommandMenu.ChatTitle;
			this.Dialog.InputBox.EmptyHint = GameCommandMenu.ChatHint;
			this.Dialog.ChannelName = string.Empty;
			this.Dialog.IsActive = true;
			this.Dialog.InputBox.IsActive = true;
			this.Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
			if (Main.isWindowsPhone)
			{
				this.Dialog.InputBox.Placeholder = this.Dialog.TitlePrefix;
			}
			if (!Main.isPC)
			{
				this.Dialog.ShowChatPreview(this, string.Empty);
				return;
			}
			if (GameState.IsTouchMode)
			{
				this.Dialog.InputBox.OnPause();
				return;
			}
			break;
		case 8:
			this.ResetSelection();
			return;
		case 9:
			this.ShowDetails();
			return;
		case 10:
			GameState.Profile.ReloadProfile();
			return;
		case 11:
			if (GameState.Profile.CanReload)
			{
				SettingsMenu.GetInstance().ReloadProfile();
			}
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Tab 0 shows the bag, unless Equals(GameState.CurrentScreen) holds, in which case it is
	/// handled like tab 1 (box and cards). Row 0 of each tab is a header that scrolls by the number
	/// of slots rather than selecting an item.
	/// </summary>
	private void BuildActionMenu2()
	{
		if (this.SelectedIndex < 0)
		{
			return;
		}
		this.SelectedItem = null;
		ObjectList menu = new ObjectList();
		if (this.SelectedIndex2 == 0 && !Equals(GameState.CurrentScreen))
		{
			if (this.SelectedIndex == 0)
			{
				this.ScrollByHeight(Player.GetLocal().BagItems.Length, false);
			}
			else
			{
				// The list row and current page are mapped to a bag slot through ComputeItemIndex.
				sbyte slot = (sbyte)this.ComputeItemIndex(this.SelectedIndex, this.CurrentPage);
				ItemInstance bagItem = Player.GetLocal().BagItems[(int)slot];
				if (bagItem != null)
				{
					if (this.IsAlternate)
					{
						menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 1000, bagItem));
						menu.JoinEntry(new MenuButton(GameCommandMenu.MoveText, this, 2010, bagItem));
					}
					else if (bagItem.IsTradable())
					{
						menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 1000, bagItem));
					}
					else
					{
						menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 1000, bagItem));
					}
					this.SelectedItem = bagItem;
				}
			}
		}
		if (this.SelectedIndex2 == 1 || Equals(GameState.CurrentScreen))
		{
			if (this.SelectedIndex == 0)
			{
				this.ScrollByHeight(Player.GetLocal().EquippedItems.Length + Player.GetLocal().BoxItems.Length, true);
			}
			else
			{
				ItemInstance[] cardItems = Player.GetLocal().CardItems;
				// On this tab a row refers to a box item when IsCardAvailable is false and to a
				// card otherwise, and each case uses its own index mapping.
				if (!this.IsCardAvailable(this.SelectedIndex, this.CurrentPage, cardItems))
				{
					sbyte boxSlot = (sbyte)this.ComputeSlotIndex(this.SelectedIndex, this.CurrentPage, cardItems);
					ItemInstance boxItem = Player.GetLocal().BoxItems[(int)boxSlot];
					if (boxItem != null)
					{
						// Code 1001 takes the item out; the move code is 2000 for tradable items
						// and 2001 for the rest.
						menu.JoinEntry(new MenuButton(GameCommandMenu.TakeText, this, 1001, boxItem));
						if (boxItem.IsTradable())
						{
							menu.JoinEntry(new MenuButton(GameCommandMenu.MoveText, this, 2000, boxItem));
						}
						else
						{
							menu.JoinEntry(new MenuButton(GameCommandMenu.MoveText, this, 2001, boxItem));
						}
						this.SelectedItem = boxItem;
					}
				}
				else
				{
					ItemInstance cardItem = Player.GetLocal().CardItems[this.ComputeItemIndex(this.SelectedIndex, this.CurrentPage)];
					if (cardItem != null)
					{
						menu.JoinEntry(new MenuButton(GameCommandMenu.ViewText, this, 1002, cardItem));
						this.SelectedItem = cardItem;
					}
				}
			}
		}
		if (this.SelectedItem != null)
		{
			// The selected item's bounds are highlighted. The menu opens at the bottom edge of the
			// selected row on screen. Example: index 2, RowHeight 39, ScrollOffset 20 and OriginY
			// 10 give y = 107.
			Player.GetLocal().SetHighlight(this.SelectedItem.BoundLeft, this.SelectedItem.BoundTop, this.SelectedItem.BoundWidth, this.SelectedItem.BoundHeight);
			if (this.IsAlternate)
			{
				menu.JoinEntry(new MenuButton(GameCommandMenu.SellText, this, 2011, this.SelectedItem));
			}
			GameState.Instance.OpenMenu(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
			this.ProcessServerMessage(this.SelectedItem);
		}
		else
		{
			// Without a selected item no menu opens, and any existing popup is dropped.
			this.ActivePopup = null;
		}
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
	}

	/// <summary>
	/// The popup text is the effect's display name, followed by blank and separator lines and then
	/// the third "|"-separated field of the element's label.
	/// </summary>
	private void ShowServerMessage(TextElement element)
	{
		string text = "|0|1|" + element.Effect.DisplayName;
		text += "\n";
		text += "\n--";
		text = text + "\n|5|" + MathTables.SplitAllHead(element.Label, "|", 0)[2];
		this.ActivePopup = new MessageDialog();
		this.LayoutPopup(this.ActivePopup, text);
		// The effect is stored as ActiveState and the item selection is cleared, so this popup
		// replaces any item menu.
		this.ActiveState = element.Effect;
		this.SelectedItem = null;
	}

	/// <summary>
	/// MaxScroll is floored at 0 here, where UpdateLayout floors it at 1. Scroll position is
	/// restored from the value saved for the current tab (SelectedIndex2) and clamped to
	/// 0..MaxScroll.
	/// </summary>
	public void RefreshItemCount()
	{
		this.ItemCount = this.ActionList.ItemCount();
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
		}
		// The selection is pulled back to the last row; an empty list leaves it at -1.
		if (this.SelectedIndex > this.ItemCount - 1)
		{
			this.SelectedIndex = this.ItemCount - 1;
		}
		this.BaseX2 = (this.DragStartY = 0);
	}
}
