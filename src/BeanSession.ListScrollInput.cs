/*
 * Drives one list panel of the inventory and settings screen: it turns key and pointer input into
 * a selected row and a scroll position, then acts on that row. TickInput hands each frame to
 * UpdateScrolling, which moves SelectedIndex, ScrollTarget and ScrollOffset, and on a tap resolves
 * the column under the pointer through UpdateHoverIndex. OpenItemMenu builds a context menu of
 * MenuButtons whose numeric codes target this object, and RunSelectedAction maps a settings row to
 * a SettingsMenu toggle. ShowPage and InitializePage fill the page lists and clamp the stored
 * scroll position, and DrawItems3 paints the rows at the current ScrollOffset. RowHeight,
 * ItemCount and MaxScroll are shared by all of these, so they must be set before scrolling or
 * drawing.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
    private void OpenItemMenu()
    {
        MathTables.LogStatus("fire inventory");
        // Status code 14 blocks the whole menu; the player only sees a notice and no item is
        // selected.
        if (Player.GetLocal().StatusCode == 14)
        {
            GameState.ShowNotice(GameCommandMenu.InventoryLockedText);
            return;
        }
        if (this.SelectedIndex == -1)
        {
            return;
        }
        // Row 0 is not an item row: instead of a menu it passes the combined equipped and bag item
        // count to ScrollByHeight.
        if (this.SelectedIndex == 0)
        {
            this.ScrollByHeight(Player.GetLocal().EquippedItems.Length + Player.GetLocal().BagItems.Length, false);
            return;
        }
        // Cleared first so that if no branch finds an item, the check at the end clears
        // ActivePopup instead of showing an empty menu.
        this.SelectedItem = null;
        ObjectList menu = new ObjectList();
        if (this.HasSelection && this.HasSelection)
        {
            // In grid selection mode the item comes straight from CurrentItem2; page 0 offers only
            // the unequip entry (code 2002).
            this.SelectedItem = this.CurrentItem2;
            if (this.CurrentPage == 0)
            {
                menu.JoinEntry(new MenuButton(GameCommandMenu.UnequipText, this, 2002, this.SelectedItem));
            }
            else if (GameState.Client.Mode == 12)
            {
                menu.JoinEntry(new MenuButton(GameCommandMenu.PickText, this, 6000, this.SelectedItem));
            }
            else if (GameState.Client.Mode == 13)
            {
                menu.JoinEntry(new MenuButton(GameCommandMenu.PlaceText, this, 7000, this.SelectedItem));
            }
            else if (this.SelectedItem.IsWearable())
            {
                // Client modes 12 and 13 are tested before wearability, so in those modes the menu
                // holds a single Pick (6000) or Place (7000) entry. Wearable items use code 2000
                // and other items 2001, and both also get a second Use entry with code 25102003.
                // Upgrade (2005) is added only when the local player's CanUpgrade is true.
                menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 2000, this.SelectedItem));
                menu.JoinEntry(new MenuButton(GameCommandMenu.UseText + "\nĐồ phụ", this, 25102003, this.SelectedItem));
                if (Player.GetLocal().CanUpgrade)
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.UpgradeText, this, 2005, this.SelectedItem));
                }
            }
            else
            {
                menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 2001, this.SelectedItem));
                menu.JoinEntry(new MenuButton(GameCommandMenu.UseText + "\nĐồ phụ", this, 25102003, this.SelectedItem));
            }
        }
        else if (!this.IsCardAvailable(this.SelectedIndex, this.CurrentPage, Player.GetLocal().EquippedItems))
        {
            // Rows that are not cards map into BagItems through ComputeSlotIndex, which also takes
            // the equipped array; an empty slot leaves SelectedItem null, so no menu opens.
            ItemInstance bagItem = Player.GetLocal().BagItems[this.ComputeSlotIndex(this.SelectedIndex, this.CurrentPage, Player.GetLocal().EquippedItems)];
            if (bagItem != null)
            {
                this.SelectedItem = bagItem;
                if (GameState.Client.Mode == 12)
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.PickText, this, 6000, this.SelectedItem));
                }
                else if (GameState.Client.Mode == 13)
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.PlaceText, this, 7000, this.SelectedItem));
                }
                else if (bagItem.IsWearable())
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 2000, this.SelectedItem));
                    menu.JoinEntry(new MenuButton(GameCommandMenu.UseText + "\nĐồ phụ", this, 25102003, this.SelectedItem));
                    if (Player.GetLocal().CanUpgrade)
                    {
                        menu.JoinEntry(new MenuButton(GameCommandMenu.UpgradeText, this, 2005, this.SelectedItem));
                    }
                }
                else
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 2001, this.SelectedItem));
                    menu.JoinEntry(new MenuButton(GameCommandMenu.UseText + "\nĐồ phụ", this, 25102003, this.SelectedItem));
                    // Template 457 gets no extra entry and 1275 gets a details entry (code 12751).
                    // Every other item gets an auto-use toggle aimed at GameActionScheduler's
                    // shared controller: code 2 with the template id when the id is already
                    // queued, otherwise code 1 with a new ScheduledAction.
                    if (this.SelectedItem.Template.Id != 457)
                    {
                        if (this.SelectedItem.Template.Id == 1275)
                        {
                            menu.JoinEntry(new MenuButton("Chi tiết", this, 12751, this.SelectedItem));
                        }
                        else if (GameActionScheduler.CheckQueuedIdPresent(this.SelectedItem.Template.Id))
                        {
                            menu.JoinEntry(new MenuButton("Ngưng Auto\nSử Dụng", GameActionScheduler.GetSharedControllerThree(), 2, this.SelectedItem.Template.Id));
                        }
                        else
                        {
                            // The slot index is cast through sbyte before short, so values above
                            // 127 wrap negative; for example 200 becomes -56.
                            menu.JoinEntry(new MenuButton("Auto\nSử Dụng", GameActionScheduler.GetSharedControllerThree(), 1, new GameActionScheduler.ScheduledAction(this.SelectedItem.Template.Id, this.SelectedItem.Template.Name, (short)((sbyte)this.SelectedItem.SlotIndex))));
                        }
                    }
                }
            }
        }
        else
        {
            // Card rows index EquippedItems through ComputeItemIndex, and an equipped item only
            // ever offers unequip.
            ItemInstance equippedItem = Player.GetLocal().EquippedItems[this.ComputeItemIndex(this.SelectedIndex, this.CurrentPage)];
            if (equippedItem != null)
            {
                this.SelectedItem = equippedItem;
                menu.JoinEntry(new MenuButton(GameCommandMenu.UnequipText, this, 2002, this.SelectedItem));
            }
        }
        if (this.SelectedItem != null)
        {
            // Store (2003) and TakeOut (3002) depend on State being 0 or 1 and are never added in
            // client modes 12 and 13.
            Player.GetLocal().HighlightArea(this.SelectedItem.BoundLeft, this.SelectedItem.BoundTop, this.SelectedItem.BoundWidth, this.SelectedItem.BoundHeight);
            if (GameState.Client.Mode != 12 && GameState.Client.Mode != 13)
            {
                if (this.State == 0)
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.StoreText, this, 2003, this.SelectedItem));
                }
                if (this.State == 1)
                {
                    menu.JoinEntry(new MenuButton(GameCommandMenu.TakeOutText, this, 3002, this.SelectedItem));
                }
            }
            // The menu opens at the bottom edge of the selected row in screen space: with
            // SelectedIndex 2, RowHeight 60, ScrollOffset 30 and OriginY 100 that gives
            // 3*60-30+100 = 250.
            GameState.Instance.ShowContextMenu(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
            this.ProcessServerMessage(this.SelectedItem);
            return;
        }
        this.ActivePopup = null;
    }

    private void UpdateScrolling()
    {
        // An empty list ignores every key and touch, so the scroll and touch fields keep their old
        // values.
        if (this.ItemCount <= 0)
        {
            return;
        }
        bool moved = false;
        // The first key (index 21 on PC, 2 otherwise) moves the selection back; the branch below
        // mirrors it going forward.
        if (GameState.KeysPressed[(!Main.isPC) ? 2 : 21])
        {
            moved = true;
            if (this.IsPageActive() && this.HasSelection)
            {
                // In grid selection mode a key only steps while HoldCounter is 0 and never goes
                // below row 0.
                if (this.SelectedIndex > 0 && this.HoldCounter == 0)
                {
                    this.SelectedIndex--;
                }
            }
            else
            {
                this.SelectedIndex--;
                // Mode 24 moves three rows per press (the decrement plus 2) and clamps at row 0
                // without wrapping.
                if (this.Mode == 24)
                {
                    this.SelectedIndex -= 2;
                    if (this.SelectedIndex < 0)
                    {
                        this.SelectedIndex = 0;
                    }
                }
                else if (this.SelectedIndex < 0)
                {
                    // Stepping past the first row of the client's tab list, when that tab has
                    // several pages, asks the server for the previous page and wraps from the
                    // first page to the last. For example, with PageCounts 3 and TabSelections 0
                    // it requests page 2; the early return leaves the selection as it was.
                    if (this.Equals(GameState.Client) && this.HasWarning == 2 && this.SelectedIndex2 <= 3 && this.PageCounts[this.SelectedIndex2] > 1)
                    {
                        TextBanner.ShowDefaultPinned();
                        if (this.TabSelections[this.SelectedIndex2] <= 0)
                        {
                            GameClient3.GetInstance().RequestTabPage(4, -1, (sbyte)this.SelectedIndex2, this.PageCounts[this.SelectedIndex2] - 1, -1);
                        }
                        else
                        {
                            GameClient3.GetInstance().RequestTabPage(4, -1, (sbyte)this.SelectedIndex2, this.TabSelections[this.SelectedIndex2] - 1, -1);
                        }
                        return;
                    }
                    // Otherwise the selection wraps to the last row, unless IsDirty2 or a positive
                    // ActionCode is set, in which case nothing stays selected.
                    this.SelectedIndex = this.ItemCount - 1;
                    if (this.IsDirty2)
                    {
                        this.SelectedIndex = -1;
                    }
                    if (this.ActionCode > 0)
                    {
                        this.SelectedIndex = -1;
                    }
                }
                // Stores the row for the current tab, resets PreviousRow and rebuilds the visible
                // indices so the list matches the new selection.
                this.ItemDirections[this.SelectedIndex2] = this.SelectedIndex;
                this.PreviousRow = 0;
                this.BuildVisibleIndices();
            }
        }
        else if (GameState.KeysPressed[(!Main.isPC) ? 8 : 22])
        {
            moved = true;
            if (this.IsPageActive() && this.HasSelection)
            {
                if (this.SelectedIndex < 1 && this.HoldCounter == 0)
                {
                    this.SelectedIndex++;
                }
            }
            else
            {
                this.SelectedIndex++;
                if (this.Mode == 24)
                {
                    // Mode 24 jumps three rows forward and clamps at the last row.
                    this.SelectedIndex += 2;
                    if (this.SelectedIndex > this.ItemCount - 1)
                    {
                        this.SelectedIndex = this.ItemCount - 1;
                    }
                }
                else if (this.SelectedIndex > this.ItemCount - 1)
                {
                    if (this.Equals(GameState.Client) && this.HasWarning == 2 && this.SelectedIndex2 <= 3 && this.PageCounts[this.SelectedIndex2] > 1)
                    {
                        TextBanner.ShowDefaultPinned();
                        // The last page wraps back to page 0: with PageCounts 3 and TabSelections
                        // 2 it requests page 0, otherwise the next page.
                        if (this.TabSelections[this.SelectedIndex2] >= this.PageCounts[this.SelectedIndex2] - 1)
                        {
                            GameClient3.GetInstance().RequestTabPage(4, -1, (sbyte)this.SelectedIndex2, 0, -1);
                        }
                        else
                        {
                            GameClient3.GetInstance().RequestTabPage(4, -1, (sbyte)this.SelectedIndex2, this.TabSelections[this.SelectedIndex2] + 1, -1);
                        }
                        return;
                    }
                    // Moving past the last row wraps to row 0.
                    this.SelectedIndex = 0;
                }
                this.ItemDirections[this.SelectedIndex2] = this.SelectedIndex;
                this.PreviousRow = 0;
                this.BuildVisibleIndices();
            }
        }
        if (this.HasSelection && GameState.KeysPressed[5] && this.CurrentItem2 != null)
        {
            this.ActiveTouches = 0;
            this.ActionDelay = 2;
        }
        if (moved)
        {
            // Centres the selected row, then clamps to [0, MaxScroll], and the offset snaps there
            // with no animation. For example, row 10 with RowHeight 60 and Height2 300 gives
            // 600-150 = 450.
            this.ScrollTarget = this.SelectedIndex * this.RowHeight - this.Height2 / 2;
            if (this.ScrollTarget > this.MaxScroll)
            {
                this.ScrollTarget = this.MaxScroll;
            }
            if (this.ScrollTarget < 0)
            {
                this.ScrollTarget = 0;
            }
            this.ScrollOffset = this.ScrollTarget;
        }
        if (GameState.IsPointerDown)
        {
            this.touchActive = false;
            // On the first press inside the panel, filling the history with the current Y makes
            // the first drag delta 0. ReleaseCount keeps the press Y. flickBlocked is set when a
            // fling (ResetCounter) was still running, so that press only stops the fling and
            // cannot select a row.
            if (!this.IsLocked2 && GameState.IsPointerInRect(this.OriginX, this.OriginY, this.Width, this.Height2))
            {
                for (int i = 0; i < this.touchHistory.Length; i++)
                {
                    this.touchHistory[i] = GameState.PointerY;
                }
                this.ReleaseCount = GameState.PointerY;
                this.IsLocked2 = true;
                this.flickBlocked = (this.ResetCounter != 0);
                this.ResetCounter = 0;
            }
            else if (this.IsLocked2)
            {
                this.ActiveTouches++;
                // Held for more than 5 frames at exactly the press Y counts as a long press, and
                // the row under the pointer is selected. ReleaseCount -1000 makes it fire only
                // once. For example, ScrollTarget 120, PointerY 250, OriginY 100 and RowHeight 60
                // give 270/60 = row 4; rows past the end become -1.
                if (this.ActiveTouches > 5 && this.ReleaseCount == GameState.PointerY && !this.flickBlocked)
                {
                    this.ReleaseCount = -1000;
                    this.SelectedIndex = (this.ScrollTarget + GameState.PointerY - this.OriginY) / this.RowHeight;
                    if (this.SelectedIndex >= this.ItemCount)
                    {
                        this.SelectedIndex = -1;
                    }
                    this.UpdateHoverIndex();
                }
                else
                {
                    this.ScrollStepCount = -1;
                }
                // Any movement since the last frame drops the selection and PreviousRow, so a drag
                // never ends on a selected row.
                int delta = GameState.PointerY - this.touchHistory[0];
                if (delta != 0 && this.SelectedIndex != -1)
                {
                    this.SelectedIndex = -1;
                    this.PreviousRow = -1;
                }
                // Shifts the history so index 0 is the newest sample; the older samples feed the
                // release velocity.
                for (int j = this.touchHistory.Length - 1; j > 0; j--)
                {
                    this.touchHistory[j] = this.touchHistory[j - 1];
                }
                this.touchHistory[0] = GameState.PointerY;
                // ScrollTarget is always clamped, but ScrollOffset may go past the bounds. Once it
                // is past them the delta is halved, which gives the overscroll its resistance.
                this.ScrollTarget -= delta;
                if (this.ScrollTarget < 0)
                {
                    this.ScrollTarget = 0;
                }
                if (this.ScrollTarget > this.MaxScroll)
                {
                    this.ScrollTarget = this.MaxScroll;
                }
                if (this.ScrollOffset < 0 || this.ScrollOffset > this.MaxScroll)
                {
                    delta /= 2;
                }
                this.ScrollOffset -= delta;
                // isOverscroll is set only when the list is pulled more than a third of the screen
                // height above the top.
                if (this.ScrollOffset < -(GameState.ScreenHeight / 3))
                {
                    this.isOverscroll = true;
                }
                else
                {
                    this.isOverscroll = false;
                }
                if (this.HasSelection)
                {
                    int relX = GameState.PointerX - this.OriginX;
                    int relY = GameState.PointerY - this.OriginY;
                    // Grid cell from 34-pixel cells, five per row: relX 80 and relY 40 give 1*5+2
                    // = 7.
                    this.HoldCounter = relY / 34 * 5 + relX / 34;
                }
            }
        }
        if (GameState.IsPointerReleased && this.IsLocked2)
        {
            this.touchActive = true;
            int dragDistance = GameState.PointerY - this.touchHistory[0];
            GameState.IsPointerReleased = false;
            // A tap ends within 20 pixels of both the last sample and the press point, with no
            // fling running. It selects the row under the pointer the same way as the long press,
            // and sets ActionDelay to 10, or to -1 in grid mode.
            if (MathTables.AbsoluteMagnitude(dragDistance) < 20 && MathTables.AbsoluteMagnitude(GameState.PointerY - this.ReleaseCount) < 20 && !this.flickBlocked)
            {
                this.ResetCounter = 0;
                this.ScrollTarget = this.ScrollOffset;
                this.ReleaseCount = -1000;
                this.SelectedIndex = (this.ScrollTarget + GameState.PointerY - this.OriginY) / this.RowHeight;
                if (this.SelectedIndex >= this.ItemCount)
                {
                    this.SelectedIndex = -1;
                }
                this.UpdateHoverIndex();
                this.ActiveTouches = 0;
                this.ActionDelay = 10;
                if (this.HasSelection)
                {
                    this.ActionDelay = -1;
                }
                SettingsMenu.GetInstance().PlayRewardSound();
            }
            else if (this.SelectedIndex != -1 && this.ActiveTouches > 5)
            {
                this.ActiveTouches = 0;
                this.ActionDelay = 1;
            }
            else if (this.SelectedIndex == -1 && !this.flickBlocked)
            {
                if (this.ScrollOffset < 0)
                {
                    this.ScrollTarget = 0;
                }
                else if (this.ScrollOffset > this.MaxScroll)
                {
                    this.ScrollTarget = this.MaxScroll;
                }
                else
                {
                    // The three frame deltas add up to PointerY minus touchHistory[2]. The sum is
                    // reduced to -10, 0 or 10 and turned into a fling of -velocity*100, so a
                    // downward sum of 25 gives ResetCounter -1000. Only ±1000 or 0 are possible.
                    int velocity = GameState.PointerY - this.touchHistory[0] + (this.touchHistory[0] - this.touchHistory[1]) + (this.touchHistory[1] - this.touchHistory[2]);
                    velocity = ((velocity <= 10) ? ((velocity >= -10) ? 0 : -10) : 10);
                    this.ResetCounter = -velocity * 100;
                }
            }
            if (this.IsPageActive() || this.Mode == 13)
            {
                // Releasing in the top 21 pixels of the panel on an active page, or in Mode 13,
                // always selects row 0 and scrolls to it.
                if (GameState.PointerY < this.OriginY + 21)
                {
                    this.SelectedIndex = 0;
                    this.ScrollSelection();
                }
            }
            // Ends the drag; releasing IsLocked2 lets the next press start a fresh history.
            this.IsLocked2 = false;
            this.ActiveTouches = 0;
            GameState.IsPointerReleased = false;
        }
    }

    private void OnIdle()
    {
    }

    /// <summary>
    /// Per-frame input hook; all key and pointer handling lives in UpdateScrolling.
    /// </summary>
    private void TickInput()
    {
        this.UpdateScrolling();
    }

    /// <summary>
    /// Maps the settings row to its toggle: rows 0–3 are fixed, and rows 4 and 5 on PC open a
    /// restart confirmation (Yes 170391, No 4005) in place of the low-graphics and device toggles.
    /// Row 6 always calls the device toggle, and any other index does nothing.
    /// </summary>
    private void RunSelectedAction()
    {
        if (this.SelectedIndex < 0)
        {
            return;
        }
        switch (this.SelectedIndex)
        {
            case 0:
                SettingsMenu.GetInstance().ToggleAuraOne();
                break;
            case 1:
                SettingsMenu.GetInstance().ToggleAuraTwo();
                break;
            case 2:
                SettingsMenu.GetInstance().ToggleSoundEffects();
                break;
            case 3:
                SettingsMenu.GetInstance().ToggleMusic();
                break;
            case 4:
                if (Main.isPC)
                {
                    GameState.ShowConfirm(GameCommandMenu.RestartPromptText, new MenuButton(GameCommandMenu.YesText, this, 170391, null), new MenuButton(GameCommandMenu.NoText, this, 4005, null));
                }
                else
                {
                    SettingsMenu.GetInstance().ToggleLowGraphics();
                }
                break;
            case 5:
                if (Main.isPC)
                {
                    GameState.ShowConfirm(GameCommandMenu.RestartPromptText, new MenuButton(GameCommandMenu.YesText, this, 170391, null), new MenuButton(GameCommandMenu.NoText, this, 4005, null));
                }
                else
                {
                    SettingsMenu.GetInstance().HandleDeviceToggle();
                }
                break;
            case 6:
                SettingsMenu.GetInstance().HandleDeviceToggle();
                break;
        }
    }

    private void UpdateHoverIndex()
    {
        try
        {
            // Works only in Mode 0 on tab 4 with exactly six item groups and a selected row;
            // otherwise PreviousRow is left untouched.
            if (this.Mode == 0 && this.SelectedIndex2 == 4 && this.ItemGroups.Length == 6 && this.SelectedIndex != -1)
            {
                int startX = 0;
                if (this.SelectedIndex == 0)
                {
                    // Row 0 buttons are centred, so the column is the pointer's offset from the
                    // centred start. For example, OriginX 0, Width 400, 4 labels and ColumnWidth
                    // 50 give startX 100, and PointerX 260 gives column 3.
                    startX = this.OriginX + this.Width / 2 - this.ButtonLabels.Length * this.ColumnWidth / 2;
                    this.PreviousRow = (GameState.PointerX - startX) / this.ColumnWidth;
                }
                else
                {
                    this.CurrentItem = this.GetCurrentItem();
                    if (this.CurrentItem != null && this.CurrentItem.Notes != null)
                    {
                        // Other rows place their notes right-aligned, 40 pixels each with a
                        // 2-pixel margin, and the column is counted from that start.
                        startX = this.OriginX + this.Width - 2 - this.CurrentItem.Notes.Length * 40;
                        this.PreviousRow = (GameState.PointerX - startX) / 40;
                    }
                }
                // Integer division truncates toward zero, so -30/50 would report column 0; a
                // pointer left of the start is therefore forced to -1.
                if (GameState.PointerX < startX)
                {
                    this.PreviousRow = -1;
                }
            }
        }
        catch (Exception ex)
        {
            // Any exception is only logged, and PreviousRow keeps whatever value was set before
            // it.
            MathTables.LogStatus("Throw err " + ex.StackTrace);
        }
    }

    private void InitializePage()
    {
        SettingsMenu.GetSharedInstance().BuildOptionKeys();
        // The row count comes from the static ItemLabels, with fixed 60-pixel rows. Key input
        // starts on row 1, while touch devices start with nothing selected.
        this.ItemCount = BeanSession.ItemLabels.Length;
        this.RowHeight = 60;
        this.SelectedIndex = ((!GameState.IsTouchMode) ? 1 : -1);
        // MaxScroll is the content height minus the visible height, floored at 0; for example
        // 8*60-300 = 180.
        this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
        if (this.MaxScroll < 0)
        {
            this.MaxScroll = 0;
        }
        // Restores the tab's saved offset and clamps it to [1, MaxScroll]. When MaxScroll is 0 the
        // upper clamp runs last and the result is 0.
        this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
        if (this.ScrollOffset < 1)
        {
            this.ScrollOffset = (this.ScrollTarget = 1);
        }
        if (this.ScrollOffset > this.MaxScroll)
        {
            this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
        }
    }

    public void ShowPage()
    {
        this.Mode = 21;
        if (GameState.ActiveEvent != null)
        {
            // The page list depends on whether an event is active and is stored under slot 21 of
            // AllItems, matching Mode 21.
            BeanSession.DefaultPages = GameCommandMenu.EventPages;
        }
        else
        {
            BeanSession.DefaultPages = GameCommandMenu.StandardPages;
        }
        this.AllItems[21] = BeanSession.DefaultPages;
        if (Player.GetLocal().ClassType == 1)
        {
            // Class type 1 gets a sixth class name; every other class gets five.
            this.ClassNames = new string[]
            {
                GameCommandMenu.TextSlot08,
                GameCommandMenu.TextSlot07,
                GameCommandMenu.TextSlot06,
                GameCommandMenu.TextSlot10,
                GameCommandMenu.TextSlot56,
                GameCommandMenu.TextSlot58
            };
        }
        else
        {
            this.ClassNames = new string[]
            {
                GameCommandMenu.TextSlot08,
                GameCommandMenu.TextSlot07,
                GameCommandMenu.TextSlot06,
                GameCommandMenu.TextSlot10,
                GameCommandMenu.TextSlot56
            };
        }
        // Applies layout 2, then refreshes only the content of tabs 0, 1 and 2; other tabs keep
        // their state.
        this.SetupLayout(2);
        if (this.SelectedIndex2 == 0)
        {
            this.UpdateListScroll();
        }
        if (this.SelectedIndex2 == 1)
        {
            this.RecalculateLabelScroll();
        }
        if (this.SelectedIndex2 == 2)
        {
            this.BuildLayout(true);
        }
    }

    private void DrawItems3(UiPainter painter)
    {
        // Clips to the panel, then translates by -ScrollOffset so rows are drawn in list
        // coordinates.
        painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
        painter.OffsetBy(0, -this.ScrollOffset);
        painter.SetColorFromInt(0);
        if (this.ItemCount == 0)
        {
            // An empty list draws only the centred empty text and skips the scroll markers.
            TextRenderer.CenteredFont.DrawText(painter, GameCommandMenu.EmptyListText, this.OriginX + this.Width / 2, this.OriginY + this.Height2 / 2 - TextRenderer.SmallFont.GetHeight() / 2, 2);
            return;
        }
        for (int i = 0; i < this.ItemCount; i++)
        {
            int iconX = this.OriginX;
            int iconY = this.OriginY + i * this.RowHeight;
            int iconWidth = BeanSession.DefaultRowHeight;
            // Both fills use RowHeight-1, leaving a 1-pixel gap between rows; the icon column is
            // DefaultRowHeight wide and the text takes the rest of the width. The selected row
            // uses a second pair of colours.
            int iconHeight = this.RowHeight - 1;
            int textX = this.OriginX + iconWidth;
            int textY = this.OriginY + i * this.RowHeight;
            int textWidth = this.Width - iconWidth;
            int textHeight = this.RowHeight - 1;
            painter.SetColorFromInt((i != this.SelectedIndex) ? 15196114 : 16383818);
            painter.FillRect(textX, textY, textWidth, textHeight);
            painter.SetColorFromInt((i != this.SelectedIndex) ? 9993045 : 9541120);
            painter.FillRect(iconX, iconY, iconWidth, iconHeight);
            // Every ActionList entry must be a TextElement, or the cast throws
            // InvalidCastException.
            TextElement element = (TextElement)this.ActionList.PeekItem(i);
            if (element.Effect.IconId != -1)
            {
                SpriteCache.DrawSlot(painter, element.Effect.IconId, iconX, iconY, 0, 0);
            }
            else
            {
                // Without an IconId the icon comes from the tile set entry picked by
                // Player.Offsets[0][0][0], moved by the tile's own offsets plus 3 pixels down.
                TileSet tileSet = Level.TileSets[element.Effect.TileSetIndex];
                SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[(int)Player.Offsets[0][0][0]].Id, iconX + tileSet.Tiles[(int)Player.Offsets[0][0][0]].OffsetX, iconY + 3 + tileSet.Tiles[(int)Player.Offsets[0][0][0]].OffsetY, 0, 0);
            }
            // The painter is translated, so adding ScrollOffset keeps this clip over the visible
            // panel.
            painter.SetClipRect(this.OriginX, this.OriginY + this.ScrollOffset, this.Width, this.Height2);
            if (element.IsHighlighted)
            {
                // Highlighted rows use their own title and label fonts, and the label sits
                // LabelOffset below the name.
                TextRenderer.HighlightTitleFont.DrawText(painter, element.Effect.Name, textX + 5, textY, 0);
                TextRenderer.HighlightLabelFont.DrawText(painter, element.Label, textX + 5, textY + LabelOffset, 0);
            }
            else
            {
                TextRenderer.PlainFont.DrawText(painter, element.Effect.Name, textX + 5, textY, 0);
                TextRenderer.PlainFont.DrawText(painter, element.Label, textX + 5, textY + LabelOffset, 0);
            }
        }
        // Scroll markers are drawn after all rows so they sit on top.
        this.DrawScrollMarkers(painter);
    }
}
