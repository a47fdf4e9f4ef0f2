/// <summary>
/// A centred selection window that slides in from the side, lists entries with a level or score
/// badge and an icon, and shows a detail box for the row under the cursor. Each opening call sets a
/// mode flag and calls BuildFirstPage, which sizes the panels, resets the slide and creates both
/// scroll controllers. Every frame, HandleInputSixth moves the cursor, AnimateScrollSixth advances
/// the slide and flings, and DispatchDrawThird paints. The buttons report back through Notify,
/// which slides the window out and, on confirm, sends the chosen entry's Id to GameClient3.
/// </summary>
public class SelectionPanel : IValueNotifier {
    private int panelX, panelY, panelWidth, panelHeight, detailX, detailY, detailWidth, detailHeight;
    private MenuButton leftButton, rightButton, centerButton;
    public int ItemCount;
    public static ScrollController ListScrollBar, SideScrollBar;
    /// <summary>
    /// CurrentScroll is the horizontal shift subtracted from everything drawn, so 0 means the panel
    /// is fully in place; ScrollVelocity carries the leftover remainder between animation steps.
    /// </summary>
    public int TargetScroll, CurrentScroll, ScrollDelta, ScrollVelocity;
    public bool IsAnimating, IsCompactLayout;
    public string PendingText;
    private bool showSkills, hasTarget;
    /// <summary>
    /// cursorIndex follows keys or touch and picks the detail box; selectedIndex copies it once it
    /// is not -1 and drives the highlight and the confirm action.
    /// </summary>
    private int sourceId, cursorIndex, selectedIndex;
    private int rowHeight = 24;
    private int headerHeight = 50;
    public ObjectList Skills = new ObjectList();

    public SelectionPanel() {
        leftButton = new MenuButton(GameCommandMenu.SelectText, this, 1, null);
        rightButton = new MenuButton(GameCommandMenu.CloseText, this, 2, null);
    }

    /// <summary>
    /// With GameState.Width 320, panelX is 160 - 85 = 75, so CurrentScroll starts at 75 and
    /// TargetScroll at 0, and the window slides into place. The list controller covers only the
    /// area below the header, and the side controller is always set up for 5 rows.
    /// </summary>
    public void BuildFirstPage() { if (IsCompactLayout) { panelWidth = 170; panelHeight = 118; panelX = GameState.Width / 2 - panelWidth / 2; panelY = GameState.Height / 2 - panelHeight / 2; } else { panelWidth = 170; panelHeight = 170; panelX = GameState.Width / 2 - panelWidth / 2; panelY = GameState.Height / 2 - panelHeight / 2; if (GameState.Height < 240) panelY -= 10; } detailX = panelX + panelWidth + 10; detailY = panelY; detailWidth = 140; detailHeight = 170; CurrentScroll = panelX; TargetScroll = 0; if (!showSkills) ItemCount = Entity.Entries.ItemCount(); else ItemCount = Skills.ItemCount(); if (GameState.IsTouchScreen) { leftButton.PositionX = panelX; leftButton.PositionY = panelY + panelHeight + 5; rightButton.PositionX = panelX + panelWidth - 68; rightButton.PositionY = panelY + panelHeight + 5; } ListScrollBar = new ScrollController(); ListScrollBar.ConfigureWithLog(ItemCount, rowHeight, panelX, panelY + headerHeight, panelWidth, panelHeight - headerHeight, true, 1); SideScrollBar = new ScrollController(); SideScrollBar.ConfigureWithLog(5, rowHeight, panelX + panelWidth, panelY, panelWidth, panelHeight, true, 1); }
    /// <summary>
    /// Rows are tested against the scrolled band, so only rows overlapping the visible area are
    /// drawn. Level wins over Score when both are positive. The final OffsetBy cancels only the
    /// vertical list offset.
    /// </summary>
    public void DrawPageThird(UiPainter painter) { DrawDetailPanel(painter); painter.OffsetBy(-CurrentScroll, 0); MenuItem.DrawGridFrame(painter, panelX, panelY - 17, panelWidth, panelHeight + 17, -1, true); TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TitleText, panelX + panelWidth / 2, panelY - 7, 2); if (selectedIndex >= 0 && selectedIndex <= Entity.Entries.ItemCount() - 1) { Entity selected = (Entity)Entity.Entries.PeekItem(selectedIndex); if (selected.Values != null) Player.GetLocal().DrawItemPreview(painter, selected.Values, GameState.Width / 2, panelY + 45, 1, false); } Player.GetLocal().DrawCurrency(painter, GameState.Width / 2, panelY + 45, 1, Player.GetLocal().Currency, false); painter.SetClipRect(panelX, panelY + headerHeight, panelWidth, panelHeight - headerHeight - 10); if (ListScrollBar != null) painter.OffsetBy(0, -ListScrollBar.VerticalTarget); for (int i = 0; i < ItemCount; i++) { int rowX = panelX + 10, rowY = panelY + i * rowHeight + headerHeight; if (rowY + rowHeight - (ListScrollBar != null ? ListScrollBar.VerticalTarget : 0) >= panelY + headerHeight) if (rowY - (ListScrollBar != null ? ListScrollBar.VerticalTarget : 0) <= panelY + headerHeight + panelHeight) { Entity entry = (Entity)Entity.Entries.PeekItem(i); TextRenderer font = TextRenderer.NormalFont; if (i == selectedIndex) font = TextRenderer.HighlightFont; if (entry.Label != null) font.DrawString(painter, entry.Label, rowX + 20, rowY, 0); if (entry.Level > 0) { font.DrawString(painter, entry.Level.ToString() + " ", rowX + panelWidth - 20 - 12 * UiPainter.Scale, rowY, 1); SpriteCache.DrawSlot(painter, 4028, rowX + panelWidth - 20, rowY, 0, 8); } else if (entry.Score > 0) { font.DrawString(painter, entry.Score.ToString() + " ", rowX + panelWidth - 20 - 12 * UiPainter.Scale, rowY, 1); SpriteCache.DrawSlot(painter, 932, rowX + panelWidth - 20, rowY, 0, 8); } if (entry.Values != null) SpriteCache.DrawSlot(painter, (int)entry.Values[0], rowX, rowY, 0, 0); } } painter.OffsetBy(0, -painter.GetOffsetY()); painter.SetClipRect(0, 0, GameState.Width, GameState.Height); GameState.CommandBar.DrawCommands(painter, leftButton, centerButton, rightButton); }
    public void Notify(int commandId, object payload) {
        // Command 2 only slides the window out. Confirm acts only outside the compact layout and
        // with a row selected: action 2 with PendingText when the local player has no target,
        // otherwise action 4 with an empty string.
        if (commandId == 2) ScrollToEndSixth(); if (commandId != 1 || IsCompactLayout) return; if (!showSkills) { if (selectedIndex >= 0 && selectedIndex <= Entity.Entries.ItemCount() - 1) { ScrollToEndSixth(); if (Player.GetLocal().Target == null) { GameClient3.GetInstance().RequestAction(2, ((Entity)Entity.Entries.PeekItem(selectedIndex)).Id, PendingText); return; } GameClient3.GetInstance().RequestAction(4, ((Entity)Entity.Entries.PeekItem(selectedIndex)).Id, string.Empty); return; } } else if (selectedIndex >= 0) { _ = (ItemInstance)Skills.PeekItem(cursorIndex); }
    }
    /// <summary>
    /// Callers must call this or SetLayoutFirst before drawing or input, because the scroll
    /// controllers are created in BuildFirstPage.
    /// </summary>
    public void OpenFirstPageSkills(int sourceId) { IsAnimating = true; showSkills = true; this.sourceId = sourceId; BuildFirstPage(); }
    /// <summary>
    /// Returns early unless cursorIndex is a valid index into Entity.Entries and that entry has
    /// children. Each child is written 14 pixels below the previous one, inside a clip that leaves
    /// 20 pixels at the top and bottom.
    /// </summary>
    private void DrawDetailPanel(UiPainter painter) { if (cursorIndex < 0 || cursorIndex > Entity.Entries.ItemCount() - 1) return; Entity entry = (Entity)Entity.Entries.PeekItem(cursorIndex); if (entry != null && entry.Children.Length != 0) { MenuItem.DrawGridFrame(painter, detailX, detailY, detailWidth, detailHeight, -1, true); TextRenderer.GlyphDrawer.DrawString(painter, "Chỉ số tăng thêm", detailX + detailWidth / 2, detailY + 7, 2); painter.SetClipRect(detailX, detailY + 20, detailWidth, detailHeight - 40); if (SideScrollBar != null) painter.OffsetBy(0, -SideScrollBar.VerticalTarget); for (int i = 0; i < entry.Children.Length; i++) TextRenderer.SmallFont.DrawString(painter, entry.Children[i].Describe(), detailX + 10, detailY + 20 + 14 * i, 0); painter.SetClipRect(0, 0, GameState.Width, GameState.Height); painter.OffsetBy(0, -painter.GetOffsetY()); } }
    public void EmptyDrawSecond(UiPainter painter) { }
    public void SetLayoutFirst(bool isCompactLayout) { if (Player.GetLocal().Target != null) hasTarget = true; IsAnimating = true; showSkills = false; IsCompactLayout = isCompactLayout; BuildFirstPage(); }
    /// <summary>
    /// Worked from CurrentScroll 75 toward 0: the step is (-75) &lt;&lt; 2 = -300, and -300
    /// &gt;&gt; 3 moves the panel to 37, keeping -300 &amp; 15 = 4 as the remainder. The next step
    /// reaches 19, then 9, and the under-10 snap sets it to 0. IsAnimating turns false only once
    /// both values are at or past panelX + panelWidth - 10.
    /// </summary>
    public void AnimateScrollSixth() { if (ListScrollBar != null) ListScrollBar.ApplySmoothFling(); if (SideScrollBar != null) SideScrollBar.ApplySmoothFling(); if (CurrentScroll != TargetScroll) { ScrollDelta = TargetScroll - CurrentScroll << 2; ScrollVelocity += ScrollDelta; CurrentScroll += ScrollVelocity >> 3; ScrollVelocity &= 15; } if (MathUtil.Abs(TargetScroll - CurrentScroll) < 10) CurrentScroll = TargetScroll; if (CurrentScroll >= panelX + panelWidth - 10 && TargetScroll >= panelX + panelWidth - 10) IsAnimating = false; }
    /// <summary>
    /// Pushes the target one full panel width past panelX, so the window slides out rather than
    /// closing at once.
    /// </summary>
    public void ScrollToEndSixth() { TargetScroll = panelX + panelWidth; SpriteCache.OnSceneExit(); }
    public void HandleInputSixth() {
        // Each arrow key flag is cleared after use so one press moves one row, and the cursor
        // wraps: with 5 items, moving up from row 0 gives row 4 and a scroll offset of 4 *
        // ItemSize. On touch screens the cursor follows the list controller's TargetIndex instead.
        // All key state is cleared at the end, even in the compact layout.
        if (leftButton != null) { if (GameState.KeyPressed[12] || MenuItem2.IsDownTarget(leftButton)) leftButton.RefreshAndNotifyCalm(); } if (rightButton != null) { if (GameState.KeyPressed[13] || MenuItem2.IsDownTarget(rightButton)) rightButton.RefreshAndNotifyCalm(); } if (centerButton != null) { if (GameState.KeyPressed[!Main.isPC ? 5 : 25] || MenuItem2.IsDownTarget(centerButton)) centerButton.RefreshAndNotifyCalm(); } if (!IsCompactLayout) { if (ListScrollBar == null) return; if (GameState.IsTouchScreen) { ListScrollBar.StepScroll(); cursorIndex = ListScrollBar.TargetIndex; SideScrollBar.StepScroll(); } if (GameState.KeyPressed[!Main.isPC ? 2 : 21]) { GameState.KeyPressed[!Main.isPC ? 2 : 21] = false; cursorIndex--; if (cursorIndex < 0) cursorIndex = ItemCount - 1; ListScrollBar.SetScrollOffset(cursorIndex * ListScrollBar.ItemSize); } if (GameState.KeyPressed[!Main.isPC ? 8 : 22]) { GameState.KeyPressed[!Main.isPC ? 8 : 22] = false; cursorIndex++; if (cursorIndex > ItemCount - 1) cursorIndex = 0; ListScrollBar.SetScrollOffset(cursorIndex * ListScrollBar.ItemSize); } if (cursorIndex != -1) selectedIndex = cursorIndex; } GameState.ClearKeyPressed(); GameState.ClearKeyHold();
    }
    public void DispatchDrawThird(UiPainter painter) {
        // In skills mode nothing is drawn, because EmptyDrawSecond is empty.
        if (!showSkills) { DrawPageThird(painter); return; } EmptyDrawSecond(painter);
    }
}
