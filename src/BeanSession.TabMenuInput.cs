/*
 * Runs one tabbed menu screen: key and pointer input move a tab index (SelectedIndex2) and a row
 * index (SelectedIndex), and a change of tab plays a sound and triggers the layout rebuild for the
 * current Mode. Drawing methods paint the scrolled item rows and the player's stat lines. Action
 * methods turn the selected row into a popup menu, a server request, a chat input window or a
 * level choice. All of them share the selection indexes, the scroll fields (ScrollOffset,
 * ScrollTarget, MaxScroll) and Mode, so any method that recomputes MaxScroll clamps ScrollOffset
 * back into 0..MaxScroll afterwards.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore {

    /// <summary>
    /// Handles one frame of navigation and returns at once while the animation is dragging or
    /// IsLocked2 is set. Keys take one of two routes. When the page is active and has a selection,
    /// arrows move tabs from the tab strip or step HoldCounter from a row. Otherwise, when page
    /// navigation is not possible, platform-dependent keys move tabs. Pointer clicks on the tab
    /// strip are checked after that, and only an actual change of tab runs the per-mode rebuild.
    /// </summary>
    private void HandleInput() {
        if (Animation != null && Animation.IsDragging || IsLocked2) {
            return;
        }
        // Kept so the end of the method can tell whether keys or pointer changed the tab this
        // frame.
        int previousIndex = SelectedIndex2;
        if (IsPageActive() && HasSelection) {
            // A row index of -1 means focus sits on the tab strip and not on a list row.
            if (SelectedIndex == -1) {
                if (GameState.KeyPressed[6]) { // Right Arrow
                    SelectedIndex2++;
                    // Stepping past the last tab either hands focus to the linked menu and stays
                    // on the last tab, or wraps to tab 0. Example with 3 labels: index 2 becomes
                    // 3, then goes back to 2 with FocusLinkedMenu set if a linked menu exists, or
                    // becomes 0 if none does.
                    if (SelectedIndex2 >= ButtonLabels.Length) {
                        if (GameState.LinkedMenu != null) {
                            SelectedIndex2 = ButtonLabels.Length - 1;
                            GameState.FocusLinkedMenu = true;
                        } else {
                            SelectedIndex2 = 0;
                        }
                    }
                    // ItemDirections gives the starting row for each tab, and DefaultSelections
                    // remembers the chosen tab per Mode.
                    SelectedIndex = ItemDirections[SelectedIndex2];
                    DefaultSelections[Mode] = SelectedIndex2;
                }
                if (GameState.KeyPressed[4]) { // Left Arrow
                    SelectedIndex2--;
                    if (SelectedIndex2 < 0) {
                        SelectedIndex2 = ButtonLabels.Length - 1;
                    }
                    // Any move to the left always takes focus back from the linked menu.
                    if (GameState.FocusLinkedMenu) {
                        GameState.FocusLinkedMenu = false;
                    }
                    SelectedIndex = ItemDirections[SelectedIndex2];
                    DefaultSelections[Mode] = SelectedIndex2;
                }
            } else if (SelectedIndex > 0) {
                // On page 0, up and down step by 1 while left and right step by 5; on other pages
                // the steps are swapped. Example: HoldCounter 3 on page 0 with Right pressed
                // becomes 8.
                if (GameState.KeyPressed[8]) { // Up Arrow
                    if (CurrentPage == 0) {
                        HoldCounter++;
                    } else {
                        HoldCounter += 5;
                    }
                } else if (GameState.KeyPressed[2]) { // Down Arrow
                    if (CurrentPage == 0) {
                        HoldCounter--;
                    } else {
                        HoldCounter -= 5;
                    }
                } else if (GameState.KeyPressed[4]) { // Left Arrow
                    if (CurrentPage == 0) {
                        HoldCounter -= 5;
                    } else {
                        HoldCounter--;
                    }
                } else if (GameState.KeyPressed[6]) { // Right Arrow
                    if (CurrentPage == 0) {
                        HoldCounter += 5;
                    } else {
                        HoldCounter++;
                    }
                }
            }
            // HoldCounter goes back to 0 when it lands exactly on LoopLength.
            if (HoldCounter == LoopLength) {
                HoldCounter = 0;
            }
        } else if (!CanNavigatePage()) {
            // Off PC the forward key is the Right Arrow slot; on PC the key slot index is taken
            // from DefaultRowHeight.
            if (GameState.KeyPressed[!Main.isPC ? 6 : DefaultRowHeight]) {
                if (IsPageActive()) {
                    // When a row is selected, the forward key scrolls the selection instead of
                    // changing tab.
                    if (SelectedIndex >= 0) {
                        ScrollSelection();
                    } else {
                        SelectedIndex2++;
                        if (SelectedIndex2 >= ButtonLabels.Length) {
                            if (GameState.LinkedMenu != null) {
                                SelectedIndex2 = ButtonLabels.Length - 1;
                                GameState.FocusLinkedMenu = true;
                            } else {
                                SelectedIndex2 = 0;
                            }
                        }
                        SelectedIndex = ItemDirections[SelectedIndex2];
                        DefaultSelections[Mode] = SelectedIndex2;
                    }
                } else {
                    SelectedIndex2++;
                    if (SelectedIndex2 >= ButtonLabels.Length) {
                        if (GameState.LinkedMenu != null) {
                            SelectedIndex2 = ButtonLabels.Length - 1;
                            GameState.FocusLinkedMenu = true;
                        } else {
                            SelectedIndex2 = 0;
                        }
                    }
                    SelectedIndex = ItemDirections[SelectedIndex2];
                    DefaultSelections[Mode] = SelectedIndex2;
                }
            }
            // Off PC the backward key is the Left Arrow slot; on PC the slot index is taken from
            // ItemTypeSpeed.
            if (GameState.KeyPressed[!Main.isPC ? 4 : ItemTypeSpeed]) {
                SelectedIndex2--;
                if (SelectedIndex2 < 0) {
                    SelectedIndex2 = ButtonLabels.Length - 1;
                }
                if (GameState.FocusLinkedMenu) {
                    GameState.FocusLinkedMenu = false;
                }
                SelectedIndex = ItemDirections[SelectedIndex2];
                DefaultSelections[Mode] = SelectedIndex2;
            }
        }

        // Hover is cleared each frame and set again only if the pointer is over a tab cell. Cells
        // sit at y 52, are ColumnWidth - 1 wide, which leaves a one-pixel gap between them, and
        // are ConfirmKeyCode tall.
        HoverIndex = -1;
        for (int tab = 0; tab < ButtonLabels.Length; tab++) {
            if (GameState.IsPointerIn(FirstCellX + tab * ColumnWidth, 52, ColumnWidth - 1, ConfirmKeyCode)) {
                HoverIndex = tab;
                if (GameState.PointerClicked) {
                    SelectedIndex2 = tab;
                    DefaultSelections[Mode] = tab;
                    // The click is consumed so later handlers in the same frame do not act on it
                    // again.
                    GameState.PointerClicked = false;
                    SelectedIndex = ItemDirections[SelectedIndex2];
                    // Clicking a different tab, or any tab while ResetCounter is nonzero, only
                    // switches. Clicking the current tab again with ResetCounter at 0 scrolls to
                    // the top and resets the row to -1 on touch screens or 0 elsewhere.
                    if (previousIndex != SelectedIndex2 || ResetCounter != 0) {
                        break;
                    }
                    ScrollTarget = 0;
                    SelectedIndex = GameState.IsTouchScreen ? -1 : 0;
                    break;
                }
            }
        }
        // The rebuild below runs only when the tab index actually changed.
        if (previousIndex == SelectedIndex2) {
            return;
        }

        this.ActionCode = 0;
        SettingsMenu.GetInstance().PlayRewardSound();
        // Mode selects which rebuild each tab index triggers. Tabs not listed for a mode, and
        // modes not listed at all, rebuild nothing.
        switch (Mode) {
        case 21:
            
            if (SelectedIndex2 == 0) {
                this.UpdateListScroll();
            }
            if (SelectedIndex2 == 1) {
                this.RecalculateLabelScroll();
            }
            if (SelectedIndex2 == 2) {
                this.BuildLayout(true);
            }
            
            break;
        case 0:
            
            if (SelectedIndex2 == 0) {
                this.ResetScroll();
            }
            if (SelectedIndex2 == 1) {
                this.BuildLayout(true);
            }
            if (SelectedIndex2 == 2) {
                this.BuildLayout(true);
            }
            if (SelectedIndex2 == 3) {
                this.PrepareScroll();
            }
            if (SelectedIndex2 == 4) {
                // In mode 0, tab 4 reloads data when there are exactly five item groups and calls
                // Enter otherwise; tab 5 always reloads.
                if (this.ItemGroups.Length == 5) {
                    this.ReloadData();
                } else {
                    this.Enter();
                }
            }
            if (SelectedIndex2 == 5) {
                this.ReloadData();
            }
            
            break;
        case 2:
            
            if (SelectedIndex2 == 0) {
                this.InitializeLayout3();
            }
            if (SelectedIndex2 == 1) {
                this.BuildLayout(true);
            }
            
            break;
        case 3:
            
            this.ResetScrollForItems();
            
            break;
        case 1:
            
            this.RecalculateLayout();
            
            break;
        case 25:
            
            ResetScroll2();
            
            break;
        case 12:
            
            if (SelectedIndex2 == 0) {
                this.UpdateLayout2();
            }
            if (SelectedIndex2 == 1) {
                this.BuildLayout(true);
            }
            
            break;
        case 13:
            
            if (SelectedIndex2 == 0) {
                // Tab 0 rebuilds the main layout when this session is the client itself, and does
                // a non-full update when it is the linked menu.
                if (Equals(GameState.Client)) {
                    this.BuildLayout(true);
                } else if (this.Equals(GameState.LinkedMenu)) {
                    this.UpdateLayout(false);
                }
            }
            if (SelectedIndex2 == 1) {
                this.UpdateLayout(true);
            }
            if (SelectedIndex2 == 2) {
                this.UpdateLayout(false);
            }
            
            break;
        }

        // The row index is set again from ItemDirections after the rebuild, so the starting row of
        // the new tab is what remains selected.
        SelectedIndex = ItemDirections[SelectedIndex2];
    }

    /// <summary>
    /// Fills VisibleIndices only in mode 0 with six item groups on tab 4; in every other case it
    /// just clears IsDirty2. On row 0 it lists every ButtonLabels index and marks the list dirty
    /// unless AllowFullList is set. Row 1 keeps the current list. Other positive rows, when
    /// IsFirstMode is off, reduce the list to the single entry 0 and mark it dirty. Row -1 changes
    /// nothing.
    /// </summary>
    private void BuildVisibleIndices() {
        IsDirty2 = false;
        if (Mode != 0 || ItemGroups.Length != 6 || SelectedIndex2 != 4) {
            return;
        }
        IsDirty2 = false;
        if (SelectedIndex == 0) {
            VisibleIndices = new int[ButtonLabels.Length];
            for (int i = 0; i < VisibleIndices.Length; i++) {
                VisibleIndices[i] = i;
            }
            if (!AllowFullList) {
                IsDirty2 = true;
            }
        }
        if (SelectedIndex == 1) {
            return;
        }
        if (!IsFirstMode && SelectedIndex > 0) {
            VisibleIndices = new int[1];
            for (int i = 0; i < VisibleIndices.Length; i++) {
                VisibleIndices[i] = i;
            }
            IsDirty2 = true;
        }
    }

    /// <summary>
    /// Clips to the panel and shifts drawing up by ScrollOffset, so rows are laid out at their
    /// unscrolled positions. Only rows inside the visible band are painted. Example with OriginY 0,
    /// RowHeight 30, Height2 100 and ScrollOffset 60: row 1 sits at 30 - 60 = -30, which is not
    /// below -30, so it is drawn; row 6 sits at 180 - 60 = 120, which is past 100, so it is
    /// skipped. ItemDescriptions must be at least as long as ItemNames.
    /// </summary>
    private void DrawItems(UiPainter painter) {
        painter.SetColorFromInt(-84);
        painter.SetClipRect(OriginX, OriginY, Width, Height2);
        painter.OffsetBy(0, -ScrollOffset);
        for (int i = 0; i < ItemNames.Length; i++) {
            int rowY = OriginY + i * RowHeight; 
            // One pixel less than the row pitch, which leaves a visible line between rows.
            int rowInnerHeight = RowHeight - 1; 
            if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight) {
                // The selected row gets its own fill color; every other row shares one color.
                painter.SetColorFromMask(i != SelectedIndex ? -128 : -29);
                painter.FillRect(OriginX, rowY, Width, rowInnerHeight);
                TextRenderer.TitleFont.DrawText(painter, ItemNames[i], 3, rowY + 1, 1);
                TextRenderer.SmallFont.DrawSmallText(painter, ItemDescriptions[i], 2, rowY + 55, 1);
            }
        }
        // Scroll markers are drawn after the rows, on top of the list.
        DrawScrollMarkers(painter);
    }

    /// <summary>
    /// Draws four shadowed text lines for HP, MP, damage, and defense with crit, all at PanelX +
    /// 60. Their y positions are 2, ButtonHeight, 26 and 38. Player.GetCurrent() is called again
    /// for each value.
    /// </summary>
    private void DrawStats(UiPainter painter) {
        TextRenderer.LabelFont.DrawTextWithShadow(
            painter, 
            GameCommandMenu.HpText + ": " + Player.GetCurrent().Hp.ToString() + " / " + Player.GetCurrent().MaxHp.ToString(),
            PanelX + 60, 
            2, 
            0, 
            TextRenderer.SmallFont
        );
        TextRenderer.LabelFont.DrawTextWithShadow(
            painter, 
            GameCommandMenu.MpText + ": " + Player.GetCurrent().Mp.ToString() + " / " + Player.GetCurrent().MaxMp.ToString(),
            PanelX + 60,
            ButtonHeight,
            0,
            TextRenderer.SmallFont
        );
        TextRenderer.LabelFont.DrawTextWithShadow(
            painter, 
            GameCommandMenu.DamageText + ": " + Player.GetCurrent().Damage.ToString(),
            PanelX + 60,
            26, 
            0,
            TextRenderer.SmallFont
        );
        TextRenderer.LabelFont.DrawTextWithShadow(
            painter, 
            GameCommandMenu.DefenseText + ": " + Player.GetCurrent().Defense.ToString() + ", " + GameCommandMenu.CritText + ": " + Player.GetCurrent().CritChance.ToString() + "%",
            PanelX + 60,
            38, 
            0,
            TextRenderer.SmallFont
        );
    }

    /// <summary>
    /// Mode 18's row action: the one-entry Use menu of HandleSelection3 for a row of ItemSource,
    /// the list DrawItemList3 shows.
    /// </summary>
    private void RunEighteenthAction() {
        if (SelectedIndex < 0 || SelectedIndex > ItemSource.ItemCount() - 1) {
            return;
        }
        SelectedItem = (ItemInstance)ItemSource.PeekItem(SelectedIndex);
        ObjectList menu = new ObjectList();
        menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 6001, SelectedItem));
        if (SelectedItem != null) {
            GameState.Instance.ShowPopupMenu(menu, PanelX, ((SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY));
            ProcessServerMessage(SelectedItem);
            return;
        }
        ActivePopup = null;
    }

    /// <summary>
    /// On tab 0 the rows are the dialog list plus one extra row just past the last entry; on tab 1
    /// the item menu opens instead. Row -1 or an empty list does nothing. The extra row at index
    /// ItemCount() clears PendingAction, resets the selection and requests dialogs again. Rows past
    /// that are ignored.
    /// </summary>
    private void HandleSelection3() {
        if (SelectedIndex2 == 0) {
            if (SelectedIndex == -1 || Dialogs.ItemCount() == 0) {
                return;
            }
            if (SelectedIndex == Dialogs.ItemCount()) {
                PendingAction = -1;
                SelectedIndex = GameState.IsTouchScreen ? -1 : 0;
                TextBanner.ShowDefaultPinned();
                GameClient3.GetInstance().RequestDialogs(1, Dialogs);
                return;
            }
            if (SelectedIndex > Dialogs.ItemCount() - 1) {
                return;
            }
            // A normal row builds a one-entry Use menu and shows it just below the row. Example
            // with RowHeight 20, row 2, ScrollOffset 10 and OriginY 50: y = 3 * 20 - 10 + 50 =
            // 100.
            SelectedItem = (ItemInstance)GameState.Client.Dialogs.PeekItem(SelectedIndex);
            ObjectList menu = new ObjectList();
            menu.JoinEntry(new MenuButton(GameCommandMenu.UseText, this, 6001, SelectedItem));
            if (SelectedItem != null) {
                GameState.Instance.ShowPopupMenu(menu, PanelX, ((SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY));
                ProcessServerMessage(SelectedItem);
                return;
            }
            // With no item at that row, no menu is shown and ActivePopup is cleared.
            ActivePopup = null;
            return;
        }
        if (SelectedIndex2 == 1) {
            OpenItemMenu();
        }
    }

    /// <summary>
    /// On touch screens the secondary dialog is placed at a fixed spot; elsewhere it is inset by
    /// BadgeOffsetY from the bottom-right corner. Then it is hidden, any message dialog and banner
    /// text are cleared, and the screen is marked active with LockDepth 20. Stats are refreshed
    /// only when IsActive2 holds.
    /// </summary>
    public void Open() {
        if (GameState.IsTouchScreen) {
            Dialog2.PositionX = 190; 
            Dialog2.PositionY = 3;
        } else {
            Dialog2.PositionX = GameState.ScreenWidth - BadgeOffsetY; 
            Dialog2.PositionY = GameState.ScreenHeight - BadgeOffsetY;
        }
        Dialog2.IsVisible = false;
        MessageDialog.CurrentDialog = null;
        TextBanner.ClearTextQuiet();
        LockDepth = 20;
        IsActive = true;
        IsClosing = false;
        SettingsMenu.GetInstance().PlayHarpEffect();
        if (this.IsActive2()) {
            Player.GetCurrent().RefreshStats();
        }
    }

    /// <summary>
    /// Runs the command for the selected row and ignores row -1. When the extra item is enabled,
    /// its row sits at index ItemLabels.Length and is checked before everything else. Two row
    /// layouts exist, chosen by HasAltMenu. The alt layout has a gold reward row at 4, so every
    /// later command moves down by one and its map check, chat level and settings action differ.
    /// </summary>
    private void ActivateOption() {
        if (SelectedIndex < 0) {
            return;
        }
        if (SettingsMenu.ExtraItemEnabled && SelectedIndex == BeanSession.ItemLabels.Length) {
            GameClient3.GetInstance2().RequestExtraItem();
            return;
        }
        if (!Player.GetCurrent().HasAltMenu) {
            switch (SelectedIndex) {
            default:
                return;
            case 0:
                Level.Show();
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
                GameClient3.GetInstance2().RequestAction(0, -1);
                TextBanner.ShowDefaultStored();
                return;
            case 5:
                // On this one map id the map change is refused with a message.
                if (Player.GetCurrent().MapId == 121) {
                    GameState.ShowMessage(GameCommandMenu.NotAllowedText);
                    return;
                }
                GameClient3.GetInstance().RequestMapChange();
                return;
            // Opens chat only from level 7 up. The ChatWindow is created once and reused
            // afterwards, but its title, hint, channel and input mode are reset on every open.
            case 6:
                GameState.ClearKeys();
                if (Player.GetCurrent().GetLevel() < 7) {
                    GameState.ShowMessage(GameCommandMenu.LevelTooLowText);
                    return;
                }
                if (Dialog == null) {
                    Dialog = new ChatWindow();
                    // The input box is placed 31 pixels above the screen bottom, less the height
                    // of the shared chat window's input box.
                    Dialog.InputBox.PosY = GameState.ScreenHeight - 31 - ChatWindow.GetChatInstance().InputBox.Height;
                    Dialog.BuildLayout();
                    Dialog.Listener = GameState.Client;
                }
                Dialog.TitlePrefix = GameCommandMenu.ChatTitleText;
                Dialog.InputBox.EmptyHint = GameCommandMenu.ChatHintText;
                Dialog.ChannelName = string.Empty;
                Dialog.IsActive = false;
                Dialog.InputBox.IsActive = false;
                Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
                if (Main.isWindowsPhone) {
                    Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
                }
                // Off PC a chat preview is shown; on touch PC the input box is paused; on other
                // PCs the window is left as configured.
                if (!Main.isPC) {
                    Dialog.ShowChatPreview(this, string.Empty);
                    return;
                }
                if (GameState.IsTouchScreen) {
                    Dialog.InputBox.OnPause();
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
                GameState.Options.ShowMenu();
                return;
            case 10:
                // Local save reset runs only when the options are unlocked.
                if (GameState.Options.IsUnlocked) {
                    SettingsMenu.GetSharedInstance().ResetLocalSave();
                    return;
                }
                break;
            }
            return;
        }
        // Alt-menu layout: the same commands as above, shifted by the gold reward row.
        switch (SelectedIndex) {
        default:
            return;
        case 0:
            Level.Show();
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
            GameClient3.GetInstance2().RequestAction(1, -1);
            TextBanner.ShowDefaultPinned();
            return;
        case 6:
            if (Player.GetCurrent().MapId == ButtonHeight) {
                GameState.ShowMessage(GameCommandMenu.NotAllowedText);
                return;
            }
            GameClient3.GetInstance().RequestMapChange();
            return;
        // Clears the pointer instead of the keys, and requires level 5, read from
        // Player.GetLocal().
        case 7:
            GameState.ClearPointer();
            if (Player.GetLocal().GetLevel() < 5) {
                GameState.ShowMessage(GameCommandMenu.LevelTooLowText);
                return;
            }
            if (Dialog == null) {
                Dialog = new ChatWindow();
                // Placed 62 pixels above the bottom here, and laid out with the full layout rather
                // than the compact one.
                Dialog.InputBox.PosY = GameState.ScreenHeight - 62 - ChatWindow.GetInstance().InputBox.Height;
                Dialog.BuildLayout();
                Dialog.Listener = GameState.Client;
            }
            Dialog.TitlePrefix = GameCommandMenu.ChatTitleText;
            Dialog.InputBox.EmptyHint = GameCommandMenu.ChatHintText;
            Dialog.ChannelName = string.Empty;
            Dialog.IsActive = true;
            Dialog.InputBox.IsActive = false;
            Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
            if (Main.isWindowsPhone) {
                Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
            }
            if (!Main.isPC) {
                Dialog.ShowChatPreview(this, string.Empty);
                return;
            }
            // Touch screens dispose of the input box's state here, where the other layout pauses
            // it.
            if (GameState.IsTouchScreen) {
                Dialog.InputBox.OnDisposed();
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
            GameState.Options.ShowAltMenu();
            return;
        case 11:
            if (GameState.Options.IsUnlocked) {
                SettingsMenu.GetSharedInstance().ApplyDefaults();
            }
            return;
        }
    }

    private void DrawPanel4(UiPainter painter) {
        this.DrawEntryDetails(painter, Player.GetCurrent());
    }

    /// <summary>
    /// Expects Dialog to exist already, because it is only created in ActivateOption's chat branch.
    /// Uses the input title as both the title and the empty-box hint, and activates both the window
    /// and its input box, unlike the chat branch. A preview is shown only off PC.
    /// </summary>
    public void OpenInputDialog() {
        Dialog.TitlePrefix = GameCommandMenu.InputTitleText;
        Dialog.InputBox.EmptyHint = GameCommandMenu.InputTitleText;
        Dialog.ChannelName = string.Empty;
        Dialog.IsActive = true;
        Dialog.InputBox.IsActive = true;
        Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
        if (Main.isWindowsPhone) {
            Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
        }
        if (!Main.isPC) {
            Dialog.ShowChatPreview(this, string.Empty);
        }
    }

    /// <summary>
    /// Page count is total divided by 20, rounded up. The page is chosen from the pointer's x
    /// offset in ColumnWidth2 steps. Example: total 45 gives 3 pages; with ColumnWidth2 100, a
    /// pointer 250 past OriginX picks page 2, and one 400 past is clamped to page 2. With total 0
    /// the clamp gives -1 for any pointer at or right of OriginX.
    /// </summary>
    private void ScrollByHeight(int total, bool keepSelection) {
        int pageCount = total / 20 + (total % 20 > 0 ? 1 : 0);
        int left = OriginX;
        CurrentPage = (GameState.PointerX - left) / ColumnWidth2;
        if (CurrentPage > pageCount - 1) {
            CurrentPage = pageCount - 1;
        }
        // A pointer left of OriginX always means page 0, even though the division above may give a
        // nonpositive value.
        if (GameState.PointerX < left) {
            CurrentPage = 0;
        }
        this.BuildLayout(keepSelection);
    }

    /// <summary>
    /// SlotIds and SlotYs are parallel arrays indexed by SoundVolume. Returns the SlotYs entry at
    /// the first position where the SlotIds entry equals CurrentKey, or -1 if no entry matches.
    /// </summary>
    public int FindItemCode() {
        for (int i = 0; i < BeanSession.SlotIds[(int) TileMapRenderer.SoundVolume].Length; i++) {
            if (TileMapRenderer.CurrentKey == BeanSession.SlotIds[(int) TileMapRenderer.SoundVolume][i]) {
                return BeanSession.SlotYs[(int) TileMapRenderer.SoundVolume][i];
            }
        }
        return -1;
    }

    /// <summary>
    /// Maps the pointer's x offset to a page the same way ScrollByHeight does, but with its own
    /// page-count arithmetic, then rebuilds the layout.
    /// </summary>
    private void ScrollByItemCount(int total, bool keepSelection) {
        int pageCount = total / 121 + (total % 92 > 1 ? 1 : 0);
        int left = OriginX; 
        CurrentPage = (GameState.PointerX - left) / ColumnWidth2; 
        if (CurrentPage > pageCount - 1) {
            CurrentPage = pageCount - 1;
        }
        if (GameState.PointerX < left) {
            CurrentPage = 0;
        }
        BuildLayout(keepSelection);
    }

    /// <summary>
    /// Maps keys 1 to 6 onto LevelTintA to LevelTintF in order; any other key gives -1.
    /// </summary>
    public static int MapKeyToCode(int key) {
        switch (key) {
        case 4:
            return BeanSession.LevelTintD;
        case 1:
            return BeanSession.LevelTintA;
        case 5:
            return BeanSession.LevelTintE;
        case 3:
            return BeanSession.LevelTintC;
        case 2:
            return BeanSession.LevelTintB;
        case 6:
            return BeanSession.LevelTintF;
        default:
            return -1;
        }
    }

    /// <summary>
    /// Row 5 asks for confirmation instead of sending anything. Every other row is sent to the
    /// server as an sbyte. Only rows 0 to 3 are also stored locally in AutoAttackRunner and the
    /// profile; row 4 is sent but not stored.
    /// </summary>
    private void ApplyLevelChoice() {
        if (SelectedIndex == -1) {
            return;
        }
        if (SelectedIndex == 5) {
            GameState.ShowConfirm(
                GameCommandMenu.TextSlot57,
                new MenuButton(GameCommandMenu.ConfirmText, 888351),
                new MenuButton(GameCommandMenu.CancelText, 2001)
            );
            return;
        }
        GameClient3.GetInstance().SendLevelChoice((sbyte)SelectedIndex);
        if (SelectedIndex < 4) {
            AutoAttackRunner.LevelChoice = (sbyte)SelectedIndex;
            Player.GetProfile().LevelChoice = (sbyte)SelectedIndex;
        }
    }

    /// <summary>
    /// Row count comes from the player's pages. MaxScroll is row count times RowHeight minus
    /// Height2, floored at 0. Example: 10 pages, RowHeight 30 and Height2 200 give MaxScroll 100.
    /// </summary>
    public void OnEnterPages() {
        ItemCount = Player.GetCurrent().Pages.Length;
        SetupLayout(0);
        Mode = 9;
        MaxScroll = ItemCount * RowHeight - Height2;
        // Restores the saved offset for the current tab. Saved offsets that are negative or above
        // MaxScroll reset to 0, so in the example a saved 150 becomes 0.
        ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
        if (MaxScroll < 0) {
            MaxScroll = 0;
        }
        if (ScrollOffset < 0) {
            ScrollOffset = ScrollTarget = 0;
        }
        if (ScrollOffset > MaxScroll) {
            ScrollOffset = ScrollTarget = 0;
        }
        SelectedIndex = GameState.IsTouchScreen ? -1 : 0;
    }

    /// <summary>
    /// Row count comes from ItemsByName, and RowHeight falls back to DefaultRowHeight. Unlike
    /// OnEnterPages, an offset past MaxScroll is clamped to MaxScroll rather than 0. Example: 5
    /// items, row 40 and Height2 300 give -100, floored to 0, so any positive offset becomes 0.
    /// </summary>
    public void ResetLayout2() {
        ItemCount = ItemsByName.Count;
        RowHeight = DefaultRowHeight;
        SelectedIndex = GameState.IsTouchScreen ? -1 : 0;
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 0) {
            MaxScroll = 0;
        }
        if (ScrollOffset < 0) {
            ScrollOffset = ScrollTarget = 0;
        }
        if (ScrollOffset > MaxScroll) {
            ScrollOffset = ScrollTarget = MaxScroll;
        }
    }
}
