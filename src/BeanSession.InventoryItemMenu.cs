/*
 * Holds the action menu, scroll setup, dialog, tooltip and drawing code for one panel, all sharing
 * the panel's scroll fields (RowHeight, ItemCount, MaxScroll, ScrollOffset, ScrollTarget) and its
 * SelectedIndex. Each list-setup method sets the row count and height first, then derives
 * MaxScroll, then clamps the offset, so the clamp always sees the new bounds. BuildActionMenu
 * turns the chosen row into an item and a list of MenuButton entries, opens that menu next to the
 * row and passes the item to ProcessServerMessage. The drawing methods read the local player and
 * the level's static state, and RefreshMapView works out the map cursor, marker and button
 * positions.
 */
using System;

using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	/// <summary>
	/// Finds the item under SelectedIndex from one of three places: the current selection, the
	/// inventory, or the equipped list. It then fills menuItems with buttons whose numeric codes go
	/// back to this panel, or to the scheduler controller for the auto-use toggle.
	/// </summary>
	private void BuildActionMenu()
	{
		MathTables.LogStatus("fire subset");
		// A player in state 14 only gets the blocked message and no menu.
		if (Player.GetMyPlayer().State == 14)
		{
			GameState.ShowMessage(GameCommandMenu.TextBlockedMessage);
			return;
		}
		// -1 means no row is chosen, which is the starting value on touch screens.
		if (this.SelectedIndex == -1)
		{
			return;
		}
		// Row 0 builds no menu; it calls ScrollByHeight with the equipped item count instead.
		if (this.SelectedIndex == 0)
		{
			this.ScrollByHeight(Player.GetMyPlayer().EquippedItems.Length, true);
			return;
		}
		// SelectedItem is cleared here so the check near the end can tell whether any branch found
		// an item.
		this.SelectedItem = null;
		ObjectList menuItems = new ObjectList();
		if (this.HasSelection && this.HasSelection)
		{
			this.SelectedItem = this.CurrentItem2;
			// On page 0 the only option is take-off; otherwise client mode 12 or 13 replaces the
			// use options with store or trade.
			if (this.CurrentPage == 0)
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextTakeOff, this, 25102004, this.SelectedItem));
			}
			else if (GameState.Client.Mode == 12)
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextStore, this, 6000, this.SelectedItem));
			}
			else if (GameState.Client.Mode == 13)
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextTrade, this, 7000, this.SelectedItem));
			}
			else if (this.SelectedItem.IsWearable())
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUse, this, 2000, this.SelectedItem));
				if (Player.GetMyPlayer().HasExtraOption)
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUseExtra, this, 2005, this.SelectedItem));
				}
			}
			else
			{
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUse, this, 2001, this.SelectedItem));
			}
		}
		else if (!this.IsCardAvailable(this.SelectedIndex, this.CurrentPage, Player.GetMyPlayer().EquippedItems))
		{
			// The inventory slot comes from the row, the page and the equipped list together,
			// through ComputeSlotIndex.
			ItemInstance slotItem = Player.GetMyPlayer().InventoryItems[this.ComputeSlotIndex(this.SelectedIndex, this.CurrentPage, Player.GetMyPlayer().EquippedItems)];
			if (slotItem != null)
			{
				this.SelectedItem = slotItem;
				if (GameState.Client.Mode == 12)
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextStore, this, 6000, this.SelectedItem));
				}
				else if (GameState.Client.Mode == 13)
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextTrade, this, 7000, this.SelectedItem));
				}
				else if (slotItem.IsWearable())
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUse, this, 2000, this.SelectedItem));
					if (Player.GetMyPlayer().HasExtraOption)
					{
						menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUseExtra, this, 2005, this.SelectedItem));
					}
				}
				else
				{
					menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextUse, this, 2001, this.SelectedItem));
					// Template 457 gets no extra entry, and template 1275 gets the "Chi tiết"
					// entry instead of the auto-use toggle.
					bool allowAuto		= this.SelectedItem.Template.Id != 457;
					bool isDetailItem		= this.SelectedItem.Template.Id == 1275;
					if (allowAuto)
					{
						if (isDetailItem)
						{
							menuItems.JoinEntry(new MenuButton("Chi tiết", this, 12751, this.SelectedItem));
						}
						else if (GameActionScheduler.CheckQueuedIdPresent(this.SelectedItem.Template.Id))
						{
							// This button targets the scheduler's shared controller, not this
							// panel: code 2 takes the template id, and code 1 takes a
							// ScheduledAction.
							menuItems.JoinEntry(new MenuButton("Ngưng Auto\nSử Dụng", GameActionScheduler.GetSharedControllerThree(), 2, this.SelectedItem.Template.Id));
						}
						else
						{
							// The slot index passes through sbyte before widening to short, so a
							// value such as 200 becomes -56.
							menuItems.JoinEntry(new MenuButton("Auto\nSử Dụng", GameActionScheduler.GetSharedControllerThree(), 1, new GameActionScheduler.ScheduledAction(this.SelectedItem.Template.Id, this.SelectedItem.Template.IconId, (short)((sbyte)this.SelectedItem.SlotIndex))));
						}
					}
				}
			}
		}
		else
		{
			// Equipped rows map through ComputeItemIndex, so row 1 on page 0 is equipped index 0.
			ItemInstance bodyItem = Player.GetMyPlayer().EquippedItems[this.ComputeItemIndex(this.SelectedIndex, this.CurrentPage)];
			if (bodyItem != null)
			{
				this.SelectedItem = bodyItem;
				menuItems.JoinEntry(new MenuButton(GameCommandMenu.TextTakeOff, this, 25102004, this.SelectedItem));
			}
		}
		if (this.SelectedItem != null)
		{
			Player.GetMyPlayer().SetFocusRect(this.SelectedItem.BoundLeft, this.SelectedItem.BoundTop, this.SelectedItem.BoundWidth, this.SelectedItem.BoundHeight);
			// The menu's y position is the row's bottom edge in screen space, for example (2 + 1)
			// * 24 - 10 + 50 = 112 for row 2, scroll 10 and origin 50.
			GameState.Instance.ShowMenu(menuItems, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
			this.ProcessServerMessage(this.SelectedItem);
			return;
		}
		// If no item was found, no menu opens and any active popup is dropped.
		this.ActivePopup = null;
	}

	/// <summary>
	/// Prepares the shared dialog for free text entry, with a title, an empty-field hint and no
	/// channel, and marks it active.
	/// </summary>
	public void ShowConfirmDialog3()
	{
		this.Dialog.TitlePrefix = GameCommandMenu.TextInputTitle;
		this.Dialog.InputBox.EmptyHint = GameCommandMenu.TextInputHint;
		this.Dialog.ChannelName = string.Empty;
		this.Dialog.IsActive = true;
		this.Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
		if (Main.isWindowsPhone)
		{
			// On Windows Phone the title is also used as the input box placeholder.
			this.Dialog.InputBox.Placeholder = this.Dialog.TitlePrefix;
		}
		if (!Main.isPC)
		{
			// Non-PC platforms open the chat preview with an empty starting string.
			this.Dialog.ShowChatPreview(this, string.Empty);
		}
	}

	public void RecalculateScrollBounds()
	{
		// MaxScroll is the list height beyond the viewport, for example 10 rows * 24 - 200 = 40,
		// and it is floored at 0 when the list fits.
		this.RowHeight = 24;
		this.ItemCount = this.ItemList.ItemCount();
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		// The saved offset for the current tab (PageScrollOffsets[SelectedIndex2]) is restored,
		// then clamped into 0..MaxScroll.
		this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
		}
		// Keyboard input starts on row 0, while touch input starts with no row chosen.
		this.SelectedIndex = ((!GameState.IsTouchScreen) ? 0 : -1);
	}

	private void DrawItemEntry(UiPainter painter, Player player, int x, int y)
	{
		// When IconMode is 1, the name gets leading spaces so the sprite drawn at x + 55 does not
		// overlap it.
		TextRenderer.BoldFont.DrawText(painter, ((Level.IconMode != 1) ? string.Empty : "       ") + player.Name, x + 60, y + 4, 0, TextRenderer.GlyphDrawer);
		if (Level.IconMode == 1)
		{
			SpriteCache.DrawSlot(painter, 5427, x + 55, y + 4, 0, 0);
		}
		// The stamina label and bar appear only when MaxValue is positive; the background and fill
		// textures are drawn at the same spot.
		if (player.MaxValue > 0)
		{
			TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextStamina, x + 60, y + 16, 0, TextRenderer.DefaultDrawer);
			painter.DrawTexture(Level.BarBackground, x + 95, y + 19, 0);
			painter.DrawTexture(Level.BarFill, x + 95, y + 19, 0);
		}
		if (player.Power > 0L)
		{
			// The title line appears only when Power is positive, and uses the alternate title
			// when UseAltTitle is set.
			TextRenderer.SmallFont.DrawText(painter, (!player.UseAltTitle) ? player.TitleText : player.GetAltTitle(), x + 60, y + 27, 0, TextRenderer.DefaultDrawer);
		}
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextPower + ": " + TextTimeHelpers.FormatThousandsDecimal(player.Power), x + 60, y + 38, 0, TextRenderer.DefaultDrawer);
	}

	/// <summary>
	/// Picks the menu labels by platform: iPhone builds have four, or five with the extra menu, and
	/// other builds have five, or six with the extra menu. The row count and scroll bounds are then
	/// derived from the chosen array.
	/// </summary>
	private void BuildMenuOptions()
	{
		if (Main.IphoneVersionApp)
		{
			BeanSession.MenuOptions = new string[]
			{
				GameCommandMenu.TextSlot21,
				GameCommandMenu.TextMenuItem2,
				GameCommandMenu.TextMenuItem3,
				GameCommandMenu.TextMenuItem4
			};
			if (Level.HasExtraMenu)
			{
				BeanSession.MenuOptions = new string[]
				{
					GameCommandMenu.TextSlot21,
					GameCommandMenu.TextMenuItem2,
					GameCommandMenu.TextMenuItem3,
					GameCommandMenu.TextMenuItem4,
					GameCommandMenu.TextSlot04
				};
			}
		}
		else
		{
			BeanSession.MenuOptions = new string[]
			{
				GameCommandMenu.TextSlot21,
				GameCommandMenu.TextMenuItem2,
				GameCommandMenu.TextMenuItem3,
				GameCommandMenu.TextMenuItem4,
				GameCommandMenu.TextSlot39
			};
			if (Level.HasExtraMenu)
			{
				BeanSession.MenuOptions = new string[]
				{
					GameCommandMenu.TextSlot21,
					GameCommandMenu.TextMenuItem2,
					GameCommandMenu.TextMenuItem3,
					GameCommandMenu.TextMenuItem4,
					GameCommandMenu.TextSlot39,
					GameCommandMenu.TextSlot04
				};
			}
			if (GameHelper.Mode == 2 || GameHelper.Mode == 7)
			{
				// In helper modes 2 and 7 the lists are rebuilt unless CurrentMenuIndex is 2, and
				// they match the lists set just above.
				if (GameCommandMenu.CurrentMenuIndex != 2)
				{
					BeanSession.MenuOptions = new string[]
					{
						GameCommandMenu.TextSlot21,
						GameCommandMenu.TextMenuItem2,
						GameCommandMenu.TextMenuItem3,
						GameCommandMenu.TextMenuItem4,
						GameCommandMenu.TextSlot39
					};
					if (Level.HasExtraMenu)
					{
						BeanSession.MenuOptions = new string[]
						{
							GameCommandMenu.TextSlot21,
							GameCommandMenu.TextMenuItem2,
							GameCommandMenu.TextMenuItem3,
							GameCommandMenu.TextMenuItem4,
							GameCommandMenu.TextSlot39,
							GameCommandMenu.TextSlot04
						};
					}
				}
			}
		}
		this.ItemCount = BeanSession.MenuOptions.Length;
		this.RowHeight = 24;
		this.SelectedIndex = ((!GameState.IsTouchScreen) ? 0 : -1);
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
	}

	private void HandleNoop()
	{
	}

	private void RecalculateLabelScroll()
	{
		// Same scroll setup as the other lists, with one row per class name.
		this.ItemCount = this.ClassNames.Length;
		this.RowHeight = 24;
		this.SelectedIndex = ((!GameState.IsTouchScreen) ? 0 : -1);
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
	}

	/// <summary>
	/// Unlike the other setups, this keeps the current ScrollOffset instead of restoring the
	/// per-tab offset, and only clamps it. It then switches to mode 23 and selects tab 0.
	/// </summary>
	private void SetupBagMode()
	{
		this.ItemCount = BeanSession.BagItems.ItemCount();
		this.RowHeight = 24;
		this.SelectedIndex = ((!GameState.IsTouchScreen) ? 0 : -1);
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
		}
		this.Mode = 23;
		this.SetupLayout(0);
	}

	public void InitTooltip(MessageDialog dialog, string[] lines)
	{
		// Anchors a 160-pixel-wide tooltip to the bottom of the screen. For 3 lines, the height is
		// 15 - 7 + 36 + 10 = 54 and DrawY is ScreenHeight - 54.
		dialog.Width = 160;
		dialog.DrawX = 3 + this.PanelX;
		dialog.TextLines = lines;
		// The very large delay keeps the tooltip up until something else replaces it.
		dialog.ShowDelay = 10000000;
		dialog.TargetNpc = null;
		dialog.ScrollOffset = 7;
		dialog.ContentHeight = 15 - dialog.ScrollOffset + dialog.TextLines.Length * 12 + 10;
		dialog.DrawY = GameState.Instance.ScreenHeight - dialog.ContentHeight;
		dialog.TopMargin = 0;
		dialog.LayoutMode = 10;
	}

	/// <summary>
	/// Remembers the chosen bag row, flags its record as enabled and stores byte 1 under the
	/// record's Level as a key. It then reloads the list so the change shows.
	/// </summary>
	private void MarkItemSelected()
	{
		if (this.SelectedIndex != -1)
		{
			this.SelectedSlot = this.SelectedIndex;
			((SettingsRecord)BeanSession.BagItems.PeekItem(this.SelectedSlot)).IsEnabled = true;
			SaveStorage.WriteByteDirect(((SettingsRecord)BeanSession.BagItems.PeekItem(this.SelectedSlot)).Level.ToString() + string.Empty, 1);
			this.LoadItemList();
		}
	}

	private void TriggerZoneFire()
	{
		if (this.SelectedIndex != -1)
		{
			// Only sets the pending-return flag and asks the client to update the screen; nothing
			// is built here.
			MathTables.LogStatus("FIRE ZONE");
			this.HasPendingReturn = true;
			GameState.Client.UpdateScreen();
		}
	}

	private void UpdateListScroll()
	{
		// Companion rows are 30 pixels high and cover both companion items and tree panels.
		this.RowHeight = 30;
		ItemInstance[] companionItems = Player.GetCompanion().CompanionItems;
		BeanTreePanel[] treePanels = Player.GetCompanion().BeanTreePanels;
		this.ItemCount = companionItems.Length + treePanels.Length;
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		// An offset past the end goes back to the top, not to MaxScroll.
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		this.SelectedIndex = ((!GameState.IsTouchScreen) ? 0 : -1);
	}

	private void DrawPlayerStats(UiPainter painter, int x, int y)
	{
		// Four stat lines are drawn at 12-pixel steps from y + 2, all values taken from the local
		// player.
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextHp + ": " + Player.GetMyPlayer().Hp.ToString() + " / " + Player.GetMyPlayer().MaxHp.ToString(), x, y + 2, 0, TextRenderer.DefaultDrawer);
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextMp + ": " + Player.GetMyPlayer().Mp.ToString() + " / " + Player.GetMyPlayer().MaxMp.ToString(), x, y + 14, 0, TextRenderer.DefaultDrawer);
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextDamage + ": " + Player.GetMyPlayer().Damage.ToString(), x, y + 26, 0, TextRenderer.DefaultDrawer);
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.TextDefense + ": " + Player.GetMyPlayer().Defense.ToString() + ", " + GameCommandMenu.TextCrit + ": " + Player.GetMyPlayer().CritPercent.ToString() + "%", x, y + 38, 0, TextRenderer.DefaultDrawer);
	}

	private void RefreshMapView()
	{
		// Does nothing unless the map is enabled.
		if (!BeanSession.IsMapEnabled)
		{
			return;
		}
		// The map image loads only when the cached index differs from the current one, so repeated
		// calls on the same map reuse the overlay.
		if (TileMapRenderer.FocusIndex != TileMapRenderer.SoundVolume)
		{
			MathTables.LogStatus("LOAD TAM HINH");
			BeanSession.ActiveOverlay = GameState.LoadImage("/img/map" + TileMapRenderer.SoundVolume.ToString() + ".png");
			TileMapRenderer.FocusIndex = TileMapRenderer.SoundVolume;
		}
		// The cursor is offset by half the viewport so the player's map position lands near the
		// centre.
		this.CursorX = this.GetDisplayIndex() - this.Width / 2;
		this.CursorY = this.FindItemCode() + this.OriginY - (this.OriginY + this.Height2 / 2);
		this.MapLeft = this.CursorX;
		this.MapTop = this.CursorY;
		// The map area is treated as 250 by 220 pixels, so the maximum cursor is that size minus
		// the viewport, floored at 0.
		this.MaxCursorX = 250 - this.Width;
		this.MaxCursorY = 220 - this.Height2;
		if (this.MaxCursorX < 0)
		{
			this.MaxCursorX = 0;
		}
		if (this.MaxCursorY < 0)
		{
			this.MaxCursorY = 0;
		}
		// Finds the entry for CurrentKey in the current map's id table and takes the marker
		// position from the matching x and y tables; the loop stops at the first match.
		for (int i = 0; i < BeanSession.SlotIds[(int)TileMapRenderer.SoundVolume].Length; i++)
		{
			if (TileMapRenderer.CurrentKey == BeanSession.SlotIds[(int)TileMapRenderer.SoundVolume][i])
			{
				this.OffsetX = BeanSession.SlotXs[(int)TileMapRenderer.SoundVolume][i] + this.OriginX;
				this.ScrollTargetY = BeanSession.SlotYs[(int)TileMapRenderer.SoundVolume][i] + this.OriginY + 5;
				break;
			}
		}
		this.ButtonLeft = this.GetDisplayIndex() + this.OriginX;
		this.ButtonTop = this.FindItemCode() + this.OriginY;
		this.TooltipLeft = this.GetDisplayIndex() + this.OriginX;
		this.TooltipTop = this.FindSlotValue() + this.OriginY;
		// After a possible new image load, unused assets are released and a garbage collection is
		// forced.
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}

	private int ComputeItemIndex(int index, int page)
	{
		// Twenty rows per page, with row 0 excluded: row 3 on page 1 gives 3 - 1 + 20 = 22.
		return index - 1 + page * 20;
	}

	/// <summary>
	/// Switches to mode 22 on tab 0, clears the selection and zeroes both drag values.
	/// </summary>
	public void EnterClosingState()
	{
		this.Mode = 22;
		this.SetupLayout(0);
		this.ClearSelections();
		this.BaseX2 = (this.DragStartY = 0);
	}

	public void DrawWindow(UiPainter painter)
	{
		// Sprites are drawn in world space by shifting the painter against the camera.
		// ResetTransform later undoes this before screen-space drawing.
		painter.OffsetBy(-Level.CameraX, -Level.CameraY);
		if (this.AnimFrame < 3)
		{
			// Sprites and their bubbles are drawn only while AnimFrame is below 3, and only those
			// in the active group.
			for (int i = 0; i < Level.Sprites.ItemCount(); i++)
			{
				AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.PeekItem(i);
				if (sprite.State.GroupId == this.ActiveGroup)
				{
					sprite.Draw3(painter);
					if (sprite.Bubble != null)
					{
						sprite.Bubble.DrawAt(painter, sprite.X, sprite.Y - sprite.Height - GameState.BubbleOffset, sprite.Facing);
					}
				}
			}
		}
		GameState.ResetTransform(painter);
		// The three flare textures show on every fourth frame, which gives a blinking effect.
		if (GameState.FrameCount % 4 == 0)
		{
			painter.DrawTexture(MapItemSprite.FlareTexture, this.BaseX - 5, this.BaseY + 15, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			painter.DrawTexture(MapItemSprite.FlareTexture, this.BaseX + 5, this.BaseY + 15, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			painter.DrawTexture(MapItemSprite.FlareTexture, this.BaseX, this.BaseY + 15, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		// Each registered scene listener draws last, on top of everything else.
		for (int i = 0; i < SceneBase.Listeners.ItemCount(); i++)
		{
			((SceneBase)SceneBase.Listeners.PeekItem(i)).OnDraw(painter);
		}
	}
}
