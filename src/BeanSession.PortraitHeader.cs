/*
 * Draws and drives one session panel: Render picks a portrait icon and a content drawer from Mode
 * and the current tab in SelectedIndex2, and Update2 sends each frame's input to a matching
 * handler for the same Mode. Open resets the panel's state and, on screens wider than twice
 * DefaultWidth, also builds a second session in GameState.SideSession that shares the captions and
 * the target player. GameState.Client and GameState.SideSession are compared with this instance to
 * decide which role it plays. ResetLayout sets the scroll bounds that DrawItemList and
 * DrawItemDetails2 use when they draw clipped, scrolled rows, and LoadTextures fills the static
 * images that all sessions share.
 */
using System;

public partial class BeanSession : IValueNotifier, IValueStore
{
    /// <summary>
    /// Clips all drawing to the panel and fills a thin top strip, then draws one screen by Mode.
    /// Within several modes SelectedIndex2 chooses the tab, and each tab draws a portrait icon
    /// followed by its content block. Modes with no case here draw only the clip and the strip.
    /// </summary>
    private void Render(UiPainter painter)
    {
        // Every icon and content drawer below draws under this clip, so nothing spills past the
        // panel's width or height.
        painter.SetClipRect(this.PanelX + 0, this.Direction, this.Margin - 4, this.OriginY - 5);
        painter.SetColorFromMask(LabelOffset);
        // Fills an 8-pixel-tall strip across the panel top, using the colour that the line above
        // takes from LabelOffset.
        painter.FillRect(this.PanelX, this.Direction, this.Margin - 2, 8);
        switch (this.Mode)
        {
            case 0:
                // In mode 0 the focused player's icon is drawn on every tab, before any
                // tab-specific content.
                SpriteCache.DrawEntry(painter, Player.GetFocused().GetIconId(), this.PanelX + -97, LabelOffset, 1, 63);
                if (this.SelectedIndex2 == 0)
                    this.DrawItemEntry(painter, Player.GetLocal(), this.PanelX + 0, 111);
                if (this.SelectedIndex2 == 0)
                {
                    // HasSelection chooses between the focused player's item entry and the plain
                    // stats block at a different x offset.
                    if (this.HasSelection)
                        this.DrawItemEntry(painter, Player.GetFocused(), this.PanelX + 5, -95);
                    else
                        this.DrawPlayerStats(painter, this.PanelX + 34, 0);
                }
                if (this.SelectedIndex2 == 6)
                {
                    if (this.HasSelection)
                        this.DrawItemEntry(painter, Player.GetFocused(), this.PanelX + 6, 99);
                    else
                        this.DrawPlayerStats(painter, this.PanelX + 56, 0);
                }
                if (this.SelectedIndex2 == 0)
                    this.DrawScoreHeader(painter);
                if (this.SelectedIndex2 == 4)
                {
                    // On tab 4 the number of item groups decides which layout fits: info lines
                    // when there are exactly six groups, otherwise the player card.
                    if (this.ItemGroups.Length == 6)
                        this.DrawInfoLines(painter);
                    else
                        this.DrawPlayerCard(painter);
                }
                // Only tab 1 reaches the info lines below; every other tab leaves the switch here.
                if (this.SelectedIndex2 != 1)
                    break;
                this.DrawInfoLines(painter);
                break;
            case 1:
                // The focused player's portrait appears only when no side panel exists. Otherwise
                // the companion's icon is drawn if the focused player has one, and the item
                // details are always drawn.
                if (this.SelectedIndex2 == this.ButtonLabels.Length - 1 && GameState.SideSession == null)
                    SpriteCache.DrawSlot(painter, Player.GetFocused().GetIconId(), this.PanelX + -47, -40, 0, -81);
                else if (Player.GetFocused().Companion != null)
                    SpriteCache.DrawSlot(painter, Player.GetFocused().Companion.IconId, this.PanelX + DetailPanelWidth, -122, 1, 47);
                this.DrawItemDetails(painter);
                break;
            case 2:
                if (this.SelectedIndex2 == 0)
                {
                    // Tab 0 of mode 2 pairs a fixed icon with the status bar; other tabs show the
                    // focused player's portrait and stats instead.
                    SpriteCache.DrawSlot(painter, 127, this.PanelX + 3, -74, 0, 59);
                    this.DrawStatusBar(painter);
                }
                if (this.SelectedIndex2 == 0)
                    break;
                SpriteCache.DrawSlot(painter, Player.GetFocused().GetIconId(), this.PanelX + -32, -108, 0, -40);
                this.DrawStats(painter);
                break;
            case 3:
                SpriteCache.DrawEntry(painter, -140, this.PanelX + DefaultRowHeight, 101, 1, 125);
                this.DrawDetailHeader(painter);
                break;
            case 4:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + -77, -66, 0, -63);
                this.DrawHeader(painter);
                break;
            case 7:
            case 17:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + 31, -20, 0, -27);
                this.DrawPanel4(painter);
                break;
            case 8:
                SpriteCache.DrawEntry(painter, Player.GetFocused().GetIconId(), this.PanelX + -31, 95, 1, 9);
                this.DrawStatusPanel(painter);
                break;
            case 9:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + -24, -118, 0, 61);
                this.DrawStatusPanel(painter);
                break;
            case 10:
                // GameStateRef is set by Open. Until then mode 10 draws nothing beyond the strip.
                if (this.GameStateRef == null)
                    break;
                SpriteCache.DrawEntry(painter, this.GameStateRef.GetIconId(), this.PanelX + 56, -69, 1, 38);
                this.DrawEntryDetails(painter, this.GameStateRef);
                break;
            case 11:
            case 16:
            case 23:
            case 24:
                SpriteCache.DrawEntry(painter, Player.GetLocal().GetIconId(), this.PanelX + 49, -109, 0, -100);
                this.DrawPanel4(painter);
                break;
            case 12:
                if (this.SelectedIndex2 == 0)
                {
                    // Looks through every level sprite for one in ActiveGroup, and the last match
                    // wins. For example, sprites in groups 2, 5 and 5 with ActiveGroup 5 give the
                    // third sprite's icon; with no match the starting value is kept.
                    int iconId = -7;
                    for (int index = 0; index < Level.Sprites.Size(); ++index)
                    {
                        AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.GetAt(index);
                        if (sprite.State.GroupId == this.ActiveGroup)
                            iconId = sprite.IconId;
                    }
                    SpriteCache.DrawSlot(painter, iconId, this.PanelX + 50, -100, 1, 100);
                    this.DrawFooter(painter);
                }
                if (this.SelectedIndex2 != 1)
                    break;
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + 65, 73, 0, -113);
                this.DrawStatusPanel(painter);
                break;
            case 13:
                if (this.SelectedIndex2 == 0 || this.SelectedIndex2 == 0)
                {
                    // The same mode renders by role: the client panel shows the local portrait
                    // with the help lines, and the side panel shows the target player's entry when
                    // one is set.
                    if (this.Equals(GameState.Client))
                    {
                        SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + 78, 57, 1, 46);
                        this.DrawButtons(painter);
                    }
                    if (this.Equals(GameState.SideSession) && this.GameStateRef != null)
                    {
                        SpriteCache.DrawEntry(painter, this.GameStateRef.GetIconId(), this.PanelX + 83, 53, 1, 87);
                        this.DrawEntryDetails(painter, this.GameStateRef);
                    }
                }
                // Tab 7 shows the target player's entry details, but only when GameStateRef has
                // been set.
                if (this.SelectedIndex2 != 7 || this.GameStateRef == null)
                    break;
                SpriteCache.DrawEntry(painter, this.GameStateRef.GetIconId(), this.PanelX + -86, 93, 1, -17);
                this.DrawEntryDetails(painter, this.GameStateRef);
                break;
            case 14:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + -63, -120, 0, -44);
                this.DrawHeader(painter);
                break;
            case 15:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + -82, -58, 0, DetailPanelWidth);
                this.DrawStatusPanel(painter);
                break;
            case 18:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + 60, -97, 0, -33);
                this.DrawPanel4(painter);
                break;
            case 19:
                SpriteCache.DrawEntry(painter, Player.GetLocal().GetIconId(), this.PanelX + -12, -29, 1, -30);
                this.DrawInfoLines(painter);
                break;
            case 20:
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + -7, 122, 0, 75);
                this.DrawInfoLines(painter);
                break;
            case 21:
                if (this.SelectedIndex2 == 0)
                {
                    // Mode 21 shows the other player on tabs 0 and 1. Tab 1 then also draws the
                    // local player's portrait and stats, so both players appear together.
                    SpriteCache.DrawEntry(painter, Player.GetOther().GetIconId(), this.PanelX + 119, -30, 1, 98);
                    this.DrawHeader(painter);
                }
                if (this.SelectedIndex2 == 1)
                {
                    SpriteCache.DrawSlot(painter, Player.GetOther().GetIconId(), this.PanelX + -66, StateResult, 1, -45);
                    this.DrawStats2(painter);
                }
                if (this.SelectedIndex2 != 1)
                    break;
                SpriteCache.DrawSlot(painter, Player.GetLocal().GetIconId(), this.PanelX + 51, -29, 1, 85);
                this.DrawStats(painter);
                break;
            case 22:
                SpriteCache.DrawEntry(painter, Player.GetLocal().GetIconId(), this.PanelX + 114, 7, 1, -4);
                this.DrawInfoLines(painter);
                break;
            case 25:
                SpriteCache.DrawSlot(painter, Player.GetFocused().GetIconId(), this.PanelX + 58, 58, 0, -127);
                this.DrawStatusPanel(painter);
                break;
            case 69:
                SpriteCache.DrawEntry(painter, Player.GetLocal().GetIconId(), this.PanelX + -52, -97, 0, -119);
                this.DrawInfoLines(painter);
                break;
        }
    }

    /// <summary>
    /// Indices 0 and 1 never map to a choice. An index n from 2 to Choices.Length + 1 returns
    /// Choices[n - 2]; with three choices, index 3 gives Choices[1], index 4 gives Choices[2], and
    /// index 5 returns null.
    /// </summary>
    public ClientOptions GetSelectedOption()
    {
        if (this.SelectedIndex < 2)
            return null;
        return this.SelectedIndex <= this.Choices.Length + 1 ? this.Choices[this.SelectedIndex - 2] : null;
    }

    /// <summary>
    /// Resets the panel for a new target player. It sets the mode from CaptionOffset, stores the
    /// confirm pages under that mode, clears the flags, slot lists and codes, and may create a side
    /// panel. It then runs the layout step for the current tab. GameStateRef is assigned last, so
    /// the layout calls still see the previous target.
    /// </summary>
    public void Open(Player player)
    {
        this.Mode = CaptionOffset;
        this.AllItems[this.Mode] = ConfirmPages;
        this.IsLoaded = false;
        this.IsExpanded = false;
        this.IsAnimating = false;
        this.FrontSlots.Clear();
        this.BackSlots.Clear();
        this.SecondaryCode = 0;
        this.PrimaryCode = 0;
        // A side panel is made only when the screen fits more than two default-width panels. With
        // DefaultWidth 300, a width of 700 creates one and 600 does not. Each call replaces any
        // earlier GameState.SideSession.
        if (GameState.ScreenWidth > 2 * DefaultWidth)
        {
            GameState.SideSession = new BeanSession();
            GameState.SideSession.Mode = CaptionOffset;
            // The side panel gets only the side caption for this mode, and the client panel gets
            // the primary and secondary captions. Both are keyed by this.Mode, which was just set
            // to CaptionOffset.
            GameState.SideSession.AllItems[this.Mode] = new string[][]
            {
                GameCommandMenu.SideCaption
            };
            // The side panel is put on pane 1 and laid out before its parameterless Open runs. Its
            // target player is set after that call, to the same player as this panel.
            GameState.SideSession.SetupLayout(1);
            GameState.SideSession.UpdateLayout(false);
            GameState.Client.AllItems[this.Mode] = new string[][]
            {
                GameCommandMenu.PrimaryCaption,
                GameCommandMenu.SecondaryCaption
            };
            GameState.SideSession.Open();
            GameState.SideSession.GameStateRef = player;
        }
        // Only the client panel switches to pane 0, because the side panel already chose pane 1
        // above.
        if (this.Equals(GameState.Client))
            this.SetupLayout(0);
        // The tab decides the layout step: tab 0 builds the layout, tab 1 updates it with true,
        // and tab 2 updates it with false. Any other tab keeps the existing layout.
        if (this.SelectedIndex2 == 0)
            this.BuildLayout(true);
        if (this.SelectedIndex2 == 1)
            this.UpdateLayout(true);
        if (this.SelectedIndex2 == 2)
            this.UpdateLayout(false);
        this.GameStateRef = player;
    }

    /// <summary>
    /// Scrolling is always updated first. The selection is activated only when SelectedIndex is 0.
    /// </summary>
    private void HandleConfirm()
    {
        this.UpdateScrolling();
        if (this.SelectedIndex != 0)
            return;
        this.ActivateOption();
    }

    /// <summary>
    /// Runs one frame of input. It returns at once while a dialog is active, the client is
    /// incomplete or a banner is visible. An active child takes the whole frame in place of this
    /// panel. Otherwise keys and pointer state are checked first, then the mode handler runs.
    /// </summary>
    public void Update2()
    {
        if (this.Dialog != null && this.Dialog.IsActive || !GameState.Client.IsComplete || TextBanner.IsVisible)
            return;
        if (this.Child != null && this.Child.IsAnimating)
        {
            this.Child.HandleInputSixth();
        }
        else
        {
            if (this.IsClosing || !this.IsActive)
                return;
            // A click that the second dialog takes refreshes it and ends this panel's frame.
            if (this.Dialog2.ClickAtPoint())
            {
                this.Dialog2.RefreshAndNotifyCalm();
                return;
            }
            // The key at CaptionOffset leaves through UpdateScreen in every mode but 4. In mode 4
            // it reinitializes instead and zeroes BaseX2 and DragStartY, and the frame goes on.
            if (GameState.KeyPressed[CaptionOffset])
            {
                if (this.Mode != 4)
                {
                    this.UpdateScreen();
                    return;
                }
                this.Initialize2();
                this.BaseX2 = this.DragStartY = 0;
            }
            // On PC the confirm key is ConfirmKeyCode, and elsewhere index 5; the LineHeight key
            // works on both. A pending option with a positive command id is sent through Notify,
            // otherwise ActionDelay is set to 2.
            if (GameState.KeyPressed[LineHeight] || GameState.KeyPressed[Main.isPC ? ConfirmKeyCode : 5])
            {
                if (this.PendingOption.CommandId > 0)
                    this.Notify(this.PendingOption.CommandId, this.PendingOption.Payload);
                else
                    this.ActionDelay = 2;
            }
            // A press outside the client panel's rectangle goes to UpdateScreen when there is no
            // side panel and the panel is not locked. This branch skips the mode handlers,
            // EndFrame and the key clearing below.
            if (this.Equals(GameState.Client) && GameState.SideSession == null && (GameState.IsPointerDown && !GameState.IsPointerInRect(this.PanelX, this.Direction, this.Margin, this.Height)) && !this.IsLocked2)
            {
                this.UpdateScreen();
            }
            else
            {
                // General input handling is skipped while IsDirty2 is set, but the mode handlers
                // below still run.
                if (!this.IsDirty2)
                    this.HandleInput();
                switch (this.Mode)
                {
                    case 0:
                        // Tab 0 of mode 0 resets input and returns early, so EndFrame and the
                        // key-clearing loop do not run that frame; mode 4 below does the same.
                        if (this.SelectedIndex2 == 0)
                        {
                            this.HandleScrollInput();
                            GameState.ResetInput();
                            return;
                        }
                        if (this.SelectedIndex2 == 1)
                            this.UpdateMenuState();
                        if (this.SelectedIndex2 == 2)
                            this.HandleConfirm();
                        if (this.SelectedIndex2 == 3)
                            this.RefreshLayout2();
                        if (this.SelectedIndex2 == 4)
                        {
                            if (this.ItemGroups.Length == 5)
                                this.ContinuePage();
                            else
                                this.UpdateInput();
                        }
                        if (this.SelectedIndex2 == 5)
                            this.ContinuePage();
                        break;
                    case 1:
                    case 17:
                    case 25:
                        int selected = this.SelectedIndex2;
                        int labelCount = this.ButtonLabels.Length;
                        int reserved;
                        // With a side panel every button label is scrolled through. Without one,
                        // the last label is set aside for the menu-state path.
                        if (GameState.SideSession != null)
                        {
                            reserved = 0;
                        }
                        else
                        {
                            reserved = 1;
                        }
                        // With four labels and no side panel, tabs 0 to 2 scroll. Tab 3, or any
                        // tab when Mode equals ButtonOffsetX, runs UpdateMenuState if HasWarning
                        // is 0 and scrolls otherwise.
                        if (selected < labelCount - reserved && this.Mode != ButtonOffsetX)
                            this.UpdateScrolling();
                        else if (this.HasWarning == 0)
                            this.UpdateMenuState();
                        else
                            this.UpdateScrolling();
                        break;
                    case 2:
                        this.UpdateMenuState();
                        break;
                    case 3:
                        this.UpdateScrolling();
                        break;
                    case 4:
                        this.ProcessScrollInput();
                        GameState.ResetInput();
                        return;
                    case 7:
                        this.UpdateMenuState();
                        break;
                    case 8:
                        this.UpdateScrolling();
                        break;
                    case 9:
                        this.UpdateScrolling();
                        break;
                    case 10:
                        this.UpdateScrolling();
                        break;
                    case 11:
                    case 16:
                        this.UpdateScrolling();
                        break;
                    case 12:
                        this.UpdateTabPage();
                        break;
                    case 13:
                        this.HandleTabChange();
                        break;
                    case 14:
                        this.UpdateScrolling();
                        break;
                    case 15:
                        this.UpdateScrolling();
                        break;
                    case 18:
                        this.UpdateScrolling();
                        break;
                    case 19:
                        this.RefreshView();
                        break;
                    case 20:
                        this.RefreshView();
                        break;
                    case 21:
                        if (this.SelectedIndex2 == 0)
                            this.UpdateScrolling();
                        if (this.SelectedIndex2 == 1)
                            this.TickInput();
                        if (this.SelectedIndex2 == 2)
                            this.UpdateScrolling();
                        break;
                    case 22:
                        this.UpdateScrolling();
                        break;
                    case 23:
                    case 24:
                        this.UpdateScrolling();
                        break;
                    case 70:
                        this.UpdateScrolling();
                        break;
                }
                // After the handlers run, every KeyPressed flag is cleared, so a key press is
                // acted on for one frame only.
                GameState.EndFrame();
                for (int index = 0; index < GameState.KeyPressed.Length; ++index)
                    GameState.KeyPressed[index] = false;
            }
        }
    }

    /// <summary>
    /// Recomputes list metrics for the current tab from the local player's page. The saved scroll
    /// offset is restored, clamped to the range 0 to MaxScroll, and the default selection depends
    /// on the input type.
    /// </summary>
    private void ResetLayout()
    {
        this.RowHeight = 124;
        this.ItemCount = Player.GetLocal().Pages[this.SelectedIndex2].Length;
        // The scroll range is the content height minus the visible height. With Height2 400, five
        // rows give 620 - 400 = 220, while three rows give -28, which the next check clamps to 0.
        this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
        if (this.MaxScroll < 1)
            this.MaxScroll = 0;
        // Each tab keeps its own saved offset in PageScrollOffsets, so returning to a tab restores
        // its position within the new bounds.
        this.ScrollOffset = this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2];
        if (this.ScrollOffset < 1)
            this.ScrollOffset = this.ScrollTarget = 0;
        if (this.ScrollOffset > this.MaxScroll)
            this.ScrollOffset = this.ScrollTarget = this.MaxScroll;
        // On touch no row is highlighted until tapped (-1); with keys the selection starts on row
        // 1.
        this.SelectedIndex = GameState.IsTouch ? -1 : 1;
    }

    /// <summary>
    /// Loads the static images that every session draws with. The overlay path is built from
    /// TileMapRenderer.SoundVolume, so that value has to be set before this runs.
    /// </summary>
    public static void LoadTextures()
    {
        ActiveOverlay = GameState.LoadImage("/img/map" + TileMapRenderer.SoundVolume.ToString() + ".png");
        CursorSprite = GameState.LoadImage("/mainImage/myTexture2dbantay.png");
        IconCancel = GameState.LoadImage("/mainImage/myTexture2dbtX.png");
        IconDefault = GameState.LoadImage("/mainImage/myTexture2dimgMoney.png");
        IconRight = GameState.LoadImage("/mainImage/myTexture2dimgDiamond.png");
        IconAccept = GameState.LoadImage("/mainImage/luongkhoa.png");
        PositiveIcon = GameState.LoadImage("/mainImage/myTexture2dup.png");
        NegativeIcon = GameState.LoadImage("/mainImage/myTexture2ddown.png");
        IconA = GameState.LoadImage("/mainImage/star.png");
        IconB = GameState.LoadImage("/mainImage/starE.png");
        IconC = GameState.LoadImage("/mainImage/star8.png");
        SelectionIcon = GameState.LoadImage("/mainImage/new.png");
        TicketIcon = GameState.LoadImage("/mainImage/ticket12.png");
    }

    /// <summary>
    /// Draws four help lines at x 60. The second line's height comes from FooterY and the others
    /// are fixed.
    /// </summary>
    private void DrawButtons(UiPainter painter)
    {
        TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.HelpLine1, 60, 4, 0, TextRenderer.OutlineStyle);
        TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.HelpLine2, 60, FooterY, 0, TextRenderer.OutlineStyle);
        TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.HelpLine3, 60, 27, 0, TextRenderer.OutlineStyle);
        TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.HelpLine4, 60, 38, 0, TextRenderer.OutlineStyle);
    }

    /// <summary>
    /// Rows are laid out at absolute positions and the painter is shifted up by ScrollOffset. A row
    /// is drawn only when its shifted top falls between one row above the clip and its bottom. For
    /// example, with OriginY 50, RowHeight 124, Height2 400 and ScrollOffset 300, rows 0 and 1 are
    /// skipped, rows 2 to 5 are drawn, and row 6 is skipped.
    /// </summary>
    public void DrawItemList(UiPainter painter)
    {
        painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
        painter.OffsetBy(0, -this.ScrollOffset);
        for (int index = 0; index < this.ItemList.Size(); ++index)
        {
            int x = this.OriginX;
            int y = this.OriginY + index * this.RowHeight;
            int num1 = this.Width - 1;
            int num2 = this.RowHeight - 1;
            if (y - this.ScrollOffset <= this.OriginY + this.Height2 && y - this.ScrollOffset >= this.OriginY - this.RowHeight)
            {
                MenuButton button = (MenuButton)this.ItemList.ElementAt(index);
                // The selected row gets a different fill. Width - 1 and RowHeight - 1 leave a
                // one-pixel gap between rows.
                painter.SetColorFromInt(index != this.SelectedIndex ? 15196114 : 16383818);
                painter.FillRect(x, y, num1, num2);
                // A button with no hint centres its label lower in the row. With a hint, the label
                // moves up and the hint is drawn below it at LabelOffset.
                if (button.Hint.Equals(string.Empty))
                {
                    TextRenderer.GlyphDrawer.DrawText(painter, button.Label, this.OriginX + this.Width / 2, y + 6, 2);
                }
                else
                {
                    TextRenderer.GlyphDrawer.DrawText(painter, button.Label, this.OriginX + this.Width / 2, y + 1, 2);
                    TextRenderer.GlyphDrawer.DrawText(painter, button.Hint, this.OriginX + this.Width / 2, y + LabelOffset, 2);
                }
            }
        }
        // Scroll markers are drawn after the rows.
        this.DrawScrollMarkers(painter);
    }

    /// <summary>
    /// Draws the reward slot rows under the same clip and scroll shift as DrawItemList. With no
    /// items it shows the empty-list text. It draws nothing when the focused player has no slots or
    /// when the focused player's slot count differs from ItemCount.
    /// </summary>
    private void DrawItemDetails2(UiPainter painter)
    {
        painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
        painter.OffsetBy(1, -this.ScrollOffset);
        painter.SetColorFromMask(0);
        if (this.ItemCount == 0)
        {
            TextRenderer.HintFont.DrawString(painter, GameCommandMenu.EmptyText, this.OriginX + this.Width / 8, this.OriginY + this.Height2 / 4 - TextRenderer.NameFont.GetLineHeight() / 8, 8);
        }
        else
        {
            if (Player.GetFocused().Slots == null || Player.GetFocused().Slots.Length != this.ItemCount)
                return;
            for (int index = 0; index < this.ItemCount; ++index)
            {
                int x = this.OriginX;
                int y = this.OriginY + index * this.RowHeight;
                int width = this.Width;
                int height = this.RowHeight - 1;
                MenuSlot slot = Player.GetFocused().Slots[index];
                // The highlight colour goes only to the selected row whose IsClaimed and
                // IsUnlocked flags are equal. Every other row gets the normal fill.
                painter.SetColorFromInt(index != this.SelectedIndex || slot == null || (slot.IsClaimed || slot.IsUnlocked) && (!slot.IsClaimed || !slot.IsUnlocked) ? -51 : 164);
                painter.FillRect(x, y, width, height);
                if (slot != null)
                {
                    // Each slot is shown in one of three states. A locked slot shows its title,
                    // amount and description. An unlocked, unclaimed slot shows the amount and a
                    // claim label, drawn differently when selected. A claimed slot shows its title
                    // and description.
                    if (!slot.IsUnlocked)
                    {
                        TextRenderer.NameFont.DrawShadowed(painter, slot.Title, x + 2, y, 0);
                        TextRenderer.ValueFont.DrawString(painter, slot.Amount.ToString() + "hit eff= " + GameCommandMenu.Suffix, x + width - 2, y, 0);
                        TextRenderer.SmallFont.DrawText(painter, slot.Description, x + 5, y + 94, 1);
                    }
                    else if (slot.IsUnlocked && !slot.IsClaimed)
                    {
                        TextRenderer.NameFont.DrawShadowed(painter, slot.Title, x + 7, y, 0);
                        TextRenderer.HighlightFont.DrawString(painter, GameCommandMenu.Prefix + slot.Amount.ToString() + "Kéo xuống để cập nhật thêm" + GameCommandMenu.Suffix, x + 7, y + 103, 0);
                        if (index == this.SelectedIndex)
                        {
                            TextRenderer.BoldFont.DrawShadowed(painter, GameCommandMenu.ClaimText, x + width + 100, y + 6, 1);
                            TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.ClaimText, x + width + 25, y + 7, 0);
                        }
                        else
                        {
                            // An unselected claimable row shows the lock image near its right
                            // edge, centred at a quarter of the row height, next to the outlined
                            // claim label.
                            painter.DrawTexture(Level.LockImage, x + width - 81, y + height / 4, RecordKeys.FlagMaskSeven);
                            TextRenderer.GlyphDrawer.DrawOutlined(painter, GameCommandMenu.ClaimText, x + width + 67, y + 8, 1);
                        }
                    }
                    else if (slot.IsUnlocked && slot.IsClaimed)
                    {
                        TextRenderer.ValueFont.DrawUnderlined(painter, slot.Title, x + 5, y, 1);
                        TextRenderer.ValueFont.DrawOutlined(painter, slot.Description, x + 8, y + -114, 0);
                    }
                }
            }
            // The markers are drawn only when there are rows, since the empty branch above skips
            // them.
            this.DrawScrollMarkers(painter);
        }
    }
}
