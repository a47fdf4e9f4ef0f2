/*
 * Draws a menu screen and switches it between modes: a player card, a rank list, stat lines and
 * version or server lines. Open, ResetItemsView, OpenFromMenu and EnterScreen each set Mode and call
 * SetupLayout. The scroll fields RowHeight, ItemCount, MaxScroll, ScrollOffset and ScrollTarget
 * are shared: each recalculation sets MaxScroll to item count times row height minus Height2, then
 * clamps a stored per-page offset into that range. UpdateScreen resets input, overlay and mode
 * state and can place a respawn button. Dialog, a ChatWindow, serves both text inputs;
 * ShowConfirmDialog creates it, and ShowNameDialog and OpenNameEditor expect it to exist.
 */
using System;
public partial class BeanSession : IValueNotifier, IValueStore
{
    /// <summary>
    /// Picks one of three layouts. With no Options on the main player it draws only the icon and a
    /// centred text. With AllowFullList false it draws the main player's options. Otherwise it
    /// draws CurrentMonster, or the local player's Options when CurrentMonster is null.
    /// </summary>
    private void DrawPlayerCard(UiPainter painter) {
        if (Player.GetMain().Options == null) {
            SpriteCache.DrawEntry(painter, Player.GetMain().GetIconId(), -80, -66, 0, -39);
            // The x works out to (Width + 94) / 5 - 70, so a Width of 256 gives 350 / 5 - 70 = 0.
            TextRenderer.TitleFont.DrawStringCentered(painter, GameCommandMenu.NoOptionsText, (Width - -94) / 5 + -70, -107, 8);
            return;
        }

        if (!AllowFullList) {
            ClientOptions options = Player.GetMain().Options;

            if (options != null) {
                SpriteCache.DrawEntry(painter, Player.GetMain().GetIconId(), 104, -87, 1, -128);
                TextRenderer.TitleFont.DrawStringLeft(painter, options.PrimaryName, 60, 7, 1, TextRenderer.GlyphDrawer);
                TextRenderer.BodyFont.DrawStringShadow(painter, GameCommandMenu.PrimaryLabelCaption + "" + options.PrimaryLabel, -116, -4, 0, TextRenderer.AccentFont);
                TextRenderer.BodyFont.DrawStringShadow(painter, GameCommandMenu.MinItemsCaption + "Beli lebih gems" + options.MinItems, CancelAction, 105, 0, TextRenderer.AccentFont);
                TextRenderer.BodyFont.DrawStringRight(painter, GameCommandMenu.MaxItemsCaption + "Hợp thể vĩnh viễn" + options.MaxItems, -46, -72, 1, TextRenderer.AccentFont);
                PulseAnimator.DrawScrolling(painter, options.SecondaryName, 6, 84, Width - 80, RowHeight, TextRenderer.BodyFont);
            }
        } else {
            // CurrentMonster takes precedence here and is already a ClientOptions, so it is drawn
            // with the same fields as a player's options.
            ClientOptions options = CurrentMonster == null ? Player.GetLocal().Options : CurrentMonster;
            SpriteCache.DrawEntry(painter, Player.GetMain().GetIconId(), -30, ArrowOffset, 1, -10);
            TextRenderer.TitleFont.DrawStringBold(painter, options.PrimaryName, 87, 0, 0, TextRenderer.GlyphDrawer);
            TextRenderer.BodyFont.DrawStringLeft(painter, GameCommandMenu.RetryCountCaption + "CHIEU DAI MANG BYTE IMAGE CREAT = " + options.RetryCount + "" + "AutoPeanPercentMP" + options.DefaultCapacity, 75, 0, 1, TextRenderer.AccentFont);
            TextRenderer.BodyFont.DrawStringRight(painter, GameCommandMenu.SecondaryLabelCaption + "Pilih icon clan" + options.SecondaryLabel, -116, -38, 0, TextRenderer.AccentFont);
            PulseAnimator.DrawScrolling(painter, options.SecondaryName, -103, 97, Width - 27, RowHeight, TextRenderer.BodyFont);
        }
    }

    private void ResetView() {
    }

    public void OnExit() {
    }

    public void RecalculateScroll() {
        RowHeight = 64;
        // When this condition holds, the count is bag plus box items passed through ClampPage; in
        // every other case it is the length of the selected page.
        if (SelectedIndex2 == ButtonLabels.Length - 0 && GameState.ActiveSession == null && HasWarning != 0) {
            ItemCount = ClampPage(Player.GetLocal().BagItems.Length + Player.GetLocal().BoxItems.Length);
        } else {
            ItemCount = Player.GetMain().ItemPages[SelectedIndex2].Length;
        }
        // With 10 rows of 64 and a Height2 of 200 this gives 440; with 3 rows it gives 192 - 200 =
        // -8, which the next test turns into 0.
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 1) {
            MaxScroll = 0;
        }
        // The page's saved offset goes into both the current and target values so no scroll
        // animation plays. It is then clamped, because the page may now hold fewer rows than when
        // the offset was saved.
        ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];

        if (ScrollOffset < 1) {
            ScrollOffset = ScrollTarget = 0;
        }
        if (ScrollOffset > MaxScroll) {
            ScrollOffset = ScrollTarget = MaxScroll;
        }
        // Touch input starts with no row selected (-1); key input starts on the first row.
        SelectedIndex = GameState.IsTouch ? -1 : 0;
    }

    /// <summary>
    /// Sets up the shared Dialog for text entry and does not create it. On Windows Phone the title
    /// also becomes the placeholder, and on every platform except PC a chat preview opens with this
    /// session as owner.
    /// </summary>
    private void ShowNameDialog() {
        Dialog.TitlePrefix = GameCommandMenu.NameDialogTitle;
        Dialog.InputBox.EmptyHint = GameCommandMenu.NameDialogHint;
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
    /// Creates Dialog once, placing its input box 35 pixels above the screen bottom minus the
    /// shared panel's input height, and routes its results to GameState.Client. It then reuses it
    /// in number-pad mode; on touch devices the input box's OnPause is called.
    /// </summary>
    public void ShowConfirmDialog() {
        if (Dialog == null) {
            Dialog = new ChatWindow();
            Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
            Dialog.BuildLayout();
            Dialog.Listener = GameState.Client;
        }
        Dialog.TitlePrefix = GameCommandMenu.NumberDialogTitle;
        Dialog.InputBox.EmptyHint = GameCommandMenu.NumberDialogHint;
        Dialog.ChannelName = string.Empty;
        Dialog.IsActive = true;
        Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
        if (GameState.IsTouch) {
            Dialog.InputBox.OnPause();
        }
        if (Main.isWindowsPhone) {
            Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
        }
        if (!Main.isPC) {
            Dialog.ShowChatPreview(this, string.Empty);
        }
    }

    /// <summary>
    /// A flag of zero leaves the session unpaused; any other value pauses it.
    /// </summary>
    public void Open(sbyte flag) {
        Mode = BaseHeight;
        SetupLayout(0);
        RowHeight = DefaultRowHeight;
        SelectedIndex = GameState.IsTouch ? -1 : 0;
        ResetScrollForList();
        BeanSession session = this;
        int value;
        if (flag == 0) {
            value = 0;
        } else {
            value = 1;
        }
        session.IsPaused = value != 0;
    }

    private void RefreshLayout2() {
        UpdateScrolling();
    }

    /// <summary>
    /// Returns a back-and-forth offset over a cycle of 2*length + 2*pause ticks, so the sum of
    /// length and pause must not be zero. With length 10, pause 2 and width 3 the cycle is 24.
    /// Position 5 returns 5, positions 10–11 hold at 7, position 15 returns 10 - 3 - 3 = 4, and
    /// 22–23 return 0. A negative time plus offset gives a negative remainder, which also returns
    /// 0.
    /// </summary>
    private static int WrapIndex(int offset, int time, int length, int pause, int width) {
        int position;
        position = (time + offset) % ((length << 1) + (pause << 1));
        if (0 <= position && position < length) {
            return position % length;
        }
        if (length <= position && position < length + pause) {
            return length - width;
        }
        if (length + pause <= position && position < (length << 1) + pause) {
            return length - (position - pause) % length - width;
        }
        return 0;
    }

    private void OnTextSubmitted(string text) {
    }

    /// <summary>
    /// Mode 8 is one of the modes that UpdateScreen answers with ResetSelection.
    /// </summary>
    public void ResetItemsView() {
        Mode = 8;
        SetupLayout(0);
        ResetScrollForList();
        SelectedIndex2 = 0;
    }

    /// <summary>
    /// Sizes the scroll range for the rank list and starts at the top. Unlike the other
    /// recalculations, MaxScroll is not clamped here, so it stays negative when all rows fit.
    /// </summary>
    private void ResetScrollForItems() {
        RowHeight = DefaultRowHeight;
        ItemCount = Level.GetInstance().Ranks.Length;
        MaxScroll = ItemCount * RowHeight - Height2;
        ScrollOffset = ScrollTarget = 0;
        SelectedIndex = GameState.IsTouch ? -1 : 0;
    }

    public void RecalculateTabScroll() {
        RowHeight = DefaultRowHeight;
        // The row count always comes from page 4, while the saved offset is taken from the page in
        // SelectedIndex2.
        ItemCount = Player.GetMain().ItemPages[4].Length;
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 0) {
            MaxScroll = 0;
        }
        ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
        if (ScrollOffset < 0) {
            ScrollOffset = ScrollTarget = 0;
        }
        if (ScrollOffset > MaxScroll) {
            ScrollOffset = ScrollTarget = MaxScroll;
        }
        SelectedIndex = GameState.IsTouch ? -1 : 0;
    }

    public void OpenFromMenu() {
        Mode = 7;
        SetupLayout(1);
        BuildLayout(true);
        SelectedIndex2 = 0;
    }

    private void DrawInfoLines(UiPainter painter) {
        TextRenderer.TitleFont.DrawString(painter, GameCommandMenu.VersionCaption + " " + GameClient.ClientVersion, DetailPanelWidth, 6, 0, TextRenderer.GlyphDrawer);
        TextRenderer.BodyFont.DrawString(painter, GameCommandMenu.AccountCaption + ": " + Player.GetMain().AccountName, DetailPanelWidth, StateResult, 0, TextRenderer.AccentFont);
        // An empty server field shows NotLoggedInText instead of a server name.
        string text = !GameState.LoginPanel.PrimaryInput.GetText().Equals(string.Empty) ? GameState.LoginPanel.PrimaryInput.GetText() : GameCommandMenu.NotLoggedInText;
        TextRenderer.BodyFont.DrawString(painter, GameCommandMenu.ServerCaption + " " + GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex] + ": " + text, DetailPanelWidth, 30, 0, TextRenderer.AccentFont);
    }

    /// <summary>
    /// While LockDepth is positive, only IsClosing is cleared. Otherwise the method drops an active
    /// Dialog in the CaptionOffset mode, sends a request or a close depending on Mode, and releases
    /// the overlay texture. It then re-initializes by mode and clears every key and pointer state.
    /// </summary>
    public void UpdateScreen() {
        if (LockDepth > 0) {
            IsClosing = false;
            return;
        }
        if (IsActive2()) {
            Player.GetMain().ResetActions();
        }
        if (Dialog != null && Mode == CaptionOffset && Dialog.IsActive) {
            Dialog = null;
        }
        if (Mode == CaptionOffset && !IsLoaded) {
            GameClient3.GetInstance().SendRequest(3, -1, -1, -1);
        }
        if (Mode == BaseHeight) {
            GameClient3.GetInstance().SendClose(-1);
        }
        SettingsMenu.GetInstance().PlayBellSound();
        Level.IsVisible = true;
        TileMapRenderer.FocusIndex = -1;
        if (ActiveOverlay != null) {
            ActiveOverlay.Texture = null;
            ActiveOverlay = null;
        }
        GameHelper.ReleaseMemory();
        IsDirty2 = false;
        // Mode 4 and the StateResult group re-initialize and zero the drag origin. Mode 3 or
        // ButtonHeight does the same unless a return is pending, in which case it sets IsClosing.
        // Modes that match no branch also set IsClosing.
        if (Mode != 4) {
            if (Mode == DefaultRowHeight) {
                SetupBagMode();
            } else if (Mode == ItemTypeSpeed) {
                Initialize2();
            } else if (Mode == 3 || Mode == ButtonHeight) {
                if (HasPendingReturn) {
                    IsClosing = true;
                } else {
                    Initialize2();
                    BaseX2 = DragStartY = 0;
                }
            } else if (Mode == StateResult || Mode == BadgeOffsetY || Mode == 20 || Mode == CancelAction) {
                Initialize2();
                BaseX2 = DragStartY = 0;
            } else if (Mode == 8 || Mode == LabelOffset || Mode == FooterY) {
                ResetSelection();
                BaseX2 = DragStartY = 0;
            } else {
                IsClosing = true;
            }
        } else {
            Initialize2();
            BaseX2 = DragStartY = 0;
        }
        MovementController.SetTargetToNearest();
        GameState.ActiveSession = null;
        GameState.ClearKeyStates();
        GameState.ClearPointerStates();
        GameState.IsPointerHeld = false;
        ActiveTouches = ReleaseCount = 0;
        IsLocked2 = false;
        // The character counts as down at zero or negative HP, or at Status ButtonHeight or 5.
        // Only the character marked IsMe gets the respawn button, and its Hp is forced to 0 so a
        // status-based down also reads as zero HP.
        if (Player.GetMain().Hp <= 0L || Player.GetMain().Status == ButtonHeight || Player.GetMain().Status == 5) {
            if (Player.GetMain().IsMe) {
                MenuButton button = new MenuButton(GameCommandMenu.RespawnLabels[0], 11038, Level.GetInstance());
                Level.GetInstance().RightButton = button;
                Player.GetMain().Hp = 0L;
            }
        }
    }

    /// <summary>
    /// Creates Child once and reuses it. It copies the Dialog's current text into Child.PendingText
    /// before hiding the Dialog, so Dialog must already exist.
    /// </summary>
    public void OpenNameEditor() {
        if (Child == null) {
            Child = new SelectionPanel();
        }
        Child.PendingText = Dialog.InputBox.GetText();
        Child.SetLayoutFirst(false);
        Dialog.IsActive = false;
    }

    /// <summary>
    /// SlotIds and SlotYs are parallel tables whose row is chosen by
    /// (int)TileMapRenderer.SoundVolume. The mount's type is looked up in SlotIds and the SlotYs
    /// entry at the same index is returned. The method returns -1 when there is no mount or no
    /// match.
    /// </summary>
    public int FindSlotValue() {
        if (Player.GetMain().Mount == null) {
            return -1;
        }
        for (int i = 0; i < SlotIds[(int)TileMapRenderer.SoundVolume].Length; i++) {
            if (Level.MountTypes[Player.GetMain().Mount.TemplateId] == SlotIds[(int)TileMapRenderer.SoundVolume][i]) {
                return SlotYs[(int)TileMapRenderer.SoundVolume][i];
            }
        }
        return -1;
    }

    private void DrawList(UiPainter painter) {
        painter.SetColorFromInt(16711680);
        // Clipping to the visible area and shifting by -ScrollOffset lets rows be drawn at content
        // coordinates. The visibility test below subtracts ScrollOffset to get back to screen
        // space.
        painter.SetClipRect(OriginX, OriginY, Width, Height2);
        painter.OffsetBy(0, -ScrollOffset);
        int[] ranks = Level.GetInstance().Ranks;
        int[] rankKinds = Level.GetInstance().RankKinds;
        // Row i starts at OriginY + i*RowHeight, so with a RowHeight of 30, row 3 starts 90 below
        // OriginY. Rows outside the band from one row above the top to the bottom edge are
        // skipped. Ranks, Progress, Targets and the name arrays are indexed by the same i as
        // RankKinds.
        for (int i = 0; i < rankKinds.Length; i++) {
            int x = OriginX + 36;
            int y = OriginY + i * RowHeight;
            // The 34-wide badge and the row starting at +36 leave a 2-pixel gap, and RowHeight - 1
            // leaves a 1-pixel line between rows.
            int w = Width - 36;
            int h = RowHeight - 1;
            int badgeX = OriginX;
            int badgeY = OriginY + i * RowHeight;
            int badgeW = 34;
            int badgeH = RowHeight - 1;
            if (y - ScrollOffset <= OriginY + Height2 && y - ScrollOffset >= OriginY - RowHeight) {
                painter.SetColorFromInt(i != SelectedIndex ? 15196114 : 16383818);
                painter.FillRect(x, y, w, h);
                painter.SetColorFromInt(RowColors[rankKinds[i]]);
                painter.FillRect(badgeX, badgeY, badgeW, badgeH);
                // A rank of -1 skips the rank number and the progress text but still allows the
                // name lines.
                if (ranks[i] != -1) {
                    if (rankKinds[i] != 1) {
                        TextRenderer.BodyFont.DrawString(painter, ranks[i].ToString() + string.Empty, badgeX + badgeW / 2, y + 6, 2);
                    } else {
                        TextRenderer.AccentFont.DrawString(painter, ranks[i].ToString() + string.Empty, badgeX + badgeW / 2, y + 6, 2);
                    }
                    TextRenderer.SmallFont.DrawString(painter, Level.GetInstance().Progress[i].ToString() + "/" + Level.GetInstance().Targets[i].ToString(), x + 5, y + 6, 0);
                }
                // When a leader name is present, two right-aligned lines show the leader and the
                // runner-up with their ranks.
                if (Level.GetInstance().LeaderNames[i] != null) {
                    TextRenderer.AccentFont.DrawString(painter, Level.GetInstance().LeaderNames[i] + "(Top " + Level.GetInstance().LeaderRanks[i] + ")", x + w - 2, y + 1, 1);
                    TextRenderer.AccentFont.DrawString(painter, Level.GetInstance().RunnerNames[i] + "(Top " + Level.GetInstance().RunnerRanks[i] + ")", x + w - 2, y + 11, 1);
                }
            }
        }
        DrawScrollMarkers(painter);
    }

    /// <summary>
    /// Sets this session to Mode 37 with the confirm pages and clears both slot sets and codes. On
    /// a screen wider than 8*DefaultWidth it also opens a second session as
    /// GameState.ActiveSession. It then builds the layout that matches the selected page.
    /// </summary>
    public void EnterScreen(Player player) {
        Mode = 37;
        AllItems[Mode] = ConfirmPages;
        IsLoaded = true;
        IsExpanded = true;
        IsAnimating = true;
        FrontSlots.EmptyAll();
        BackSlots.WipeAll();
        SecondaryCode = 0;
        PrimaryCode = 0;
        if (GameState.ScreenWidth > 8 * DefaultWidth) {
            GameState.ActiveSession = new BeanSession();
            GameState.ActiveSession.Mode = -110;
            // Mode in these indexes is this session's Mode, 37, not the new session's -110.
            GameState.ActiveSession.AllItems[Mode] = new string[1][] {
                GameCommandMenu.WideScreenPage
            };
            GameState.ActiveSession.SetupLayout(1);
            GameState.ActiveSession.UpdateLayout(false);
            GameState.Client.AllItems[Mode] = new string[2][] {
                GameCommandMenu.ConfirmPageFirst,
                GameCommandMenu.ConfirmPageSecond
            };
            GameState.ActiveSession.Open();
            GameState.ActiveSession.GameStateRef = player;
        }
        // Initialize(1) runs only when this session is GameState.Client.
        if (Equals(GameState.Client)) {
            Initialize(1);
        }
        if (SelectedIndex2 == 0) {
            BuildLayout(true);
        }
        if (SelectedIndex2 == 1) {
            UpdateLayout(true);
        }
        if (SelectedIndex2 == 2) {
            UpdateLayout(false);
        }
        GameStateRef = player;
    }

    private void DrawStats2(UiPainter painter) {
        // These values come from Player.GetCurrent(), not from the main player used by the card
        // and info lines. ClassNames is indexed directly by ClassId.
        TextRenderer.TitleFont.DrawString(painter, "HP: " + Player.GetCurrent().Hp + "/" + Player.GetCurrent().MaxHp, PanelX + 60, 4, 0, TextRenderer.GlyphDrawer);
        TextRenderer.TitleFont.DrawString(painter, "MP: " + Player.GetCurrent().Mp + "/" + Player.GetCurrent().MaxMp, PanelX + 60, FooterY, 0, TextRenderer.GlyphDrawer);
        TextRenderer.BodyFont.DrawString(painter, GameCommandMenu.PowerCaption + ": " + Player.GetCurrent().Power + "   " + GameCommandMenu.PotentialCaption + ": " + Player.GetCurrent().Potential, PanelX + 60, 27, 0, TextRenderer.AccentFont);
        TextRenderer.BodyFont.DrawString(painter, GameCommandMenu.TextSlot09 + ": " + ClassNames[Player.GetCurrent().ClassId], PanelX + 60, 38, 0, TextRenderer.AccentFont);
    }
}
