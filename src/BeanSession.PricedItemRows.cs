/*
 * Draws a scrollable item list for the page chosen by SelectedIndex2, routes a selection on that
 * page to its handler, and ticks a per-frame reaction animation that ends with a result message.
 * DrawLevel translates the painter by ScrollOffset and draws only the rows near the viewport. It
 * relies on ItemCount, MaxScroll and ScrollOffset, which UpdateLayout or ResetScroll2 must
 * recompute whenever the page or its contents change. UpdateBehaviour moves shared counters
 * (HitStunTimer, PhaseTimer, ExitTimer, Altitude, Sway, Lives) through a running phase, then an
 * exit sequence chosen by Outcome, and finishes by setting Outcome to -1 and IsComplete. All state
 * lives in instance fields of this partial class and in GameState statics.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
    /*
     * vẽ row
     */
    private void DrawLevel(UiPainter painter)
    {
        // Any exception thrown while drawing ends this frame's drawing at that point, scroll
        // markers included, and is not reported.
        try
        {
            // In Mode 1 with the last button selected, no active session and HasWarning other than
            // 2, the summary page is drawn instead of the list. With five ButtonLabels, for
            // example, that is SelectedIndex2 == 4.
            if (Mode == 1 && SelectedIndex2 == ButtonLabels.Length - 1 && GameState.ActiveSession == null && HasWarning != 2)
            {
                DrawPanel4(painter);
                return;
            }
            painter.SetColorFromInt(0xff0000);
            // Everything drawn after this point is clipped to the panel, so rows that are only
            // partly scrolled into view are cut at the edges.
            painter.SetClipRect(OriginX, OriginY, Width, Height2);
            // The static object.Equals is true here only when GameState.Client is null. Overscroll
            // hints and empty-page messages are drawn only in that state with HasWarning 2.
            if (HasWarning == 2 && Equals((object)GameState.Client, (object)null))
            {
                if (SelectedIndex2 <= 3 && GameState.IsTouchInput)
                {
                    // Overscroll feedback for touch on the first four pages. Pulling more than 50
                    // past the top shows the loading indicator, and pulling less than that shows
                    // TextSlot36. The bottom works the same way against MaxScroll. For example,
                    // with MaxScroll 200, an offset of 230 shows TextSlot37 and 260 shows the
                    // indicator.
                    if (ScrollOffset < -50)
                    {
                        GameState.DrawLoadingIndicator(OriginX + Width / 2, OriginY + 30, painter);
                    }
                    else
                    {
                        if (ScrollOffset < 0)
                        {
                            TextRenderer.InfoFont.DrawString(painter, GameCommandMenu.TextSlot36, OriginX + Width / 2, OriginY + BaseHeight, 2);
                        }
                        else if (MaxScroll >= 0)
                        {
                            if (ScrollOffset > MaxScroll + 50)
                            {
                                GameState.DrawLoadingIndicator(OriginX + Width / 2, OriginY + Height2 - 30, painter);
                            }
                            else
                            {
                                if (ScrollOffset > MaxScroll)
                                {
                                    TextRenderer.InfoFont.DrawString(painter, GameCommandMenu.TextSlot37, OriginX + Width / 2, OriginY + Height2 - ConfirmKeyCode, 2);
                                }
                            }
                        }
                    }
                }
                // An empty page shows the TextSlot38 message and stops drawing. This is skipped
                // when Mode equals ButtonOffsetX, because that mode draws page 4 instead, further
                // down.
                if (Player.GetInstance().ShopPages[SelectedIndex2].Length == 0 && Mode != ButtonOffsetX)
                {
                    TextRenderer.InfoFont.DrawString(painter, GameCommandMenu.TextSlot38, OriginX + Width / 2, OriginY + Height2 / 2 - 10, 2);
                    return;
                }
            }
            // Rows are laid out in content coordinates, from OriginY + j * RowHeight. Shifting the
            // painter up by ScrollOffset scrolls the whole list at once. DrawScrollMarkers undoes
            // this shift before it draws the arrows.
            painter.OffsetBy(0, -ScrollOffset);
            ItemInstance[] items = Player.GetInstance().ShopPages[SelectedIndex2];
            // With HasWarning 2, page 4 replaces the page picked above, either when it is selected
            // or when Mode equals ButtonOffsetX. That page gets its own empty-message check.
            if (HasWarning == 2)
            {
                if (SelectedIndex2 == 4 || Mode == ButtonOffsetX)
                {
                    items = Player.GetInstance().ShopPages[4];
                    if (items.Length == 0)
                    {
                        TextRenderer.InfoFont.DrawString(painter, GameCommandMenu.TextSlot38, OriginX + Width / 2, OriginY + Height2 / 2 - 10, 2);
                        return;
                    }
                }
            }

            // i is fixed at the item count and j is the row index, so row j always shows items[j].
            for (int i = items.Length, j = 0; j < i; j++)
            {
                // Each row has an icon cell DefaultRowHeight wide at the left and a text area
                // starting 26 to the right of OriginX. Both heights are RowHeight - 1, which
                // leaves a one-pixel gap between rows.
                int rowX = OriginX + 26;
                int rowY = OriginY + j * RowHeight;
                int rowWidth = Width - 26;
                int rowHeight = RowHeight - 1;
                int iconX = OriginX;
                int iconY = OriginY + j * RowHeight;
                int iconWidth = DefaultRowHeight;
                int iconHeight = RowHeight - 1;
                // Culling: a row is drawn only when its on-screen top, rowY - ScrollOffset, lies
                // between OriginY - RowHeight and OriginY + Height2, so rows partly visible at
                // either edge are still drawn. For example, with OriginY 0, RowHeight 30, Height2
                // 300 and ScrollOffset 100, row 3 (screen top -10) is drawn and row 2 (screen top
                // -40) is skipped.
                if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
                {
                    // The row at SelectedIndex gets different fill colours. On touch input
                    // SelectedIndex starts at -1, so no row is highlighted.
                    painter.SetColorFromInt((j != SelectedIndex) ? 15196114 : 16383818);
                    painter.FillRect(rowX, rowY, rowWidth, rowHeight);
                    painter.SetColorFromInt((j != SelectedIndex) ? 9993045 : 9541120);
                    painter.FillRect(iconX, iconY, iconWidth, iconHeight);
                    ItemInstance item = items[j];
                    if (item != null)
                    {
                        string right = string.Empty;
                        TextRenderer font = TextRenderer.DefaultFont;
                        // Items with nonzero Flags on the first four pages get the highlight font
                        // for their name, but only while a session is active in HasWarning 2 mode.
                        if (item.Flags != 0 && HasWarning == 2 && SelectedIndex2 <= 3 && !Equals((object)GameState.ActiveSession, (object)null))
                        {
                            font = TextRenderer.HighlightFont;
                        }
                        // Every option is scanned, so later options win. The last option with id
                        // 72 sets the " [+value]" suffix. An option with id 41 overrides the font
                        // chosen above: values 1, 2, 3 and 4 map to text styles 0, 2, 8 and 7, and
                        // any other value leaves the font unchanged.
                        if (item.Options != null)
                        {
                            for (int k = 0; k < item.Options.Length; k++)
                            {
                                if (item.Options[k].Definition.Id == 72)
                                {
                                    right = " [+" + item.Options[k].Value + "]";
                                }
                                if (item.Options[k].Definition.Id == 41)
                                {
                                    if (item.Options[k].Value == 1)
                                    {
                                        font = TextStyleFromIndex(0);
                                    }
                                    else if (item.Options[k].Value == 2)
                                    {
                                        font = TextStyleFromIndex(2);
                                    }
                                    else if (item.Options[k].Value == 3)
                                    {
                                        font = TextStyleFromIndex(8);
                                    }
                                    else if (item.Options[k].Value == 4)
                                    {
                                        font = TextStyleFromIndex(7);
                                    }
                                }
                            }
                        }
                        font.DrawString(painter, item.Template.Name + right, rowX + 5, rowY + 1, 0);
                        string inString = string.Empty;
                        // The description line comes only from the first option and is left blank
                        // when that option's id is 102 or 107. It is drawn LabelOffset below the
                        // top of the row.
                        if (item.Options != null && item.Options.Length >= 1)
                        {
                            if (item.Options[0] != null && item.Options[0].Definition.Id != 102 && item.Options[0].Definition.Id != 107)
                            {
                                inString += item.Options[0].GetDescription();
                            }
                            TextRenderer descriptionFont = TextRenderer.DescriptionFont;
                            // A negative CalculatedValue switches the description to the negative
                            // font, except for template category 5.
                            if (item.CalculatedValue < 0 && item.Template.Category != 5)
                            {
                                descriptionFont = TextRenderer.NegativeFont;
                            }
                            if (HasWarning == 2 && item.Options.Length > 1 && item.Phase != -1)
                            {
                                inString += "";
                            }
                            // Outside HasWarning 2 the description is always drawn. In HasWarning
                            // 2 it is hidden for Phase above 1, and those rows show the phase
                            // badge drawn below instead.
                            if (HasWarning != 2 || (HasWarning == 2 && item.Phase <= 1))
                            {
                                descriptionFont.DrawString(painter, inString, rowX + 5, rowY + LabelOffset, 0);
                            }
                        }
                        // Items with charges show a sprite picked by SortKey at the right edge,
                        // with the count formatted to one decimal beside it.
                        if (item.Charges > 0)
                        {
                            SpriteCache.DrawSlot(painter, (int)item.SortKey, rowX + rowWidth - 7, rowY + 9, 0, 3);
                            TextRenderer.CountFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.Charges), rowX + rowWidth - BaseHeight, rowY + 1, 1);
                        }
                        // Bonuses use one of two layouts. When both values are positive they
                        // stack, with the secondary value on a second line lower by LabelOffset or
                        // LineHeight. Otherwise the single positive value takes the first line.
                        // The first block applies only outside HasWarning 2 and when ExpiryTicks
                        // is 0.
                        if (item.PrimaryBonus != 0 || item.SecondaryBonus != 0)
                        {
                            if (HasWarning != 2 && item.ExpiryTicks == 0)
                            {
                                if (item.PrimaryBonus > 0 && item.SecondaryBonus > 0)
                                {
                                    if (item.PrimaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconDefault, rowX + rowWidth - 7, rowY + 7, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - BaseHeight, rowY + 1, 1);
                                    }
                                    if (item.SecondaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconRight, rowX + rowWidth - 7, rowY + 7 + LabelOffset, 3);
                                        TextRenderer.HighlightFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + LineHeight, 1);
                                    }
                                }
                                else
                                {
                                    if (item.PrimaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconDefault, rowX + rowWidth - 7, rowY + 7, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - BaseHeight, rowY + 1, 1);
                                    }

                                    if (item.SecondaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconRight, rowX + rowWidth - 7, rowY + 7, 3);
                                        TextRenderer.HighlightFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + 1, 1);
                                    }
                                }
                            }

                            // Price layout for the first four pages while a session is active. The
                            // primary value uses sprite slot 4028. The secondary value is
                            // formatted without a decimal and switches to the warning font when
                            // Money is below it. For example, Money 500 with SecondaryBonus 800
                            // draws it in the warning font.
                            if (HasWarning == 2 && SelectedIndex2 <= 3 && !Equals((object)GameState.ActiveSession, (object)null))
                            {
                                if (item.PrimaryBonus > 0 && item.SecondaryBonus > 0)
                                {
                                    if (item.PrimaryBonus > 0)
                                    {
                                        SpriteCache.DrawSlot(painter, 4028, rowX + rowWidth - 7, rowY + 7, 0, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - ArrowOffset, rowY + 1, 1);
                                    }
                                    if (item.SecondaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconRight, rowX + rowWidth - 7, rowY + 7 + LabelOffset, 3);
                                        font = Player.GetInstance().Money >= item.SecondaryBonus ? TextRenderer.HighlightFont : TextRenderer.WarningFont;
                                        font.DrawString(painter, MathTables.FormatCount(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + LineHeight, 1);
                                    }
                                }
                                else
                                {
                                    if (item.PrimaryBonus > 0)
                                    {
                                        SpriteCache.DrawSlot(painter, 4028, rowX + rowWidth - AnimationPeriod, rowY + 7, 0, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - ArrowOffset, rowY + 1, 1);
                                    }
                                    if (item.SecondaryBonus > 0)
                                    {
                                        painter.DrawTexture(IconRight, rowX + rowWidth - 7, rowY + 7, 3);
                                        font = Player.GetInstance().Money >= item.SecondaryBonus ? TextRenderer.HighlightFont : TextRenderer.WarningFont;
                                        font.DrawString(painter, MathTables.FormatCount(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + 1, 1);
                                    }
                                    // In the single-line layout the Hint is drawn at the row's
                                    // right edge, one WarningFont line below the price. An
                                    // exception from this block is caught, so the rest of the row,
                                    // such as the icon and grade, is still drawn.
                                    try
                                    {
                                        font = TextRenderer.HighlightFont;
                                        if (!Player.GetInstance().Name.Equals(item.Hint))
                                        {
                                            font = TextRenderer.HighlightFont;
                                        }
                                        font.DrawString(painter, item.Hint, rowX + rowWidth, rowY + 1 + TextRenderer.WarningFont.GetHeight(), 1);
                                    }
                                    catch (System.Exception)
                                    {
                                    }
                                }
                            }
                        }

                        // The item icon is placed at the centre point of the icon cell.
                        SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
                        // The grade number is shown only above 1, at the bottom-right corner of
                        // the icon cell, raised by one SmallFont line height.
                        if (item.Grade > 1)
                        {
                            TextRenderer.SmallFont.DrawString(painter, string.Empty + item.Grade, iconX + iconWidth, iconY + iconHeight - TextRenderer.SmallFont.GetHeight(), 1);
                        }
                        // The marker blinks: FrameCount % 10 > 5 holds on frames 6 to 9 of every
                        // ten, so it is visible four frames out of ten.
                        if (item.IsMarked && GameState.FrameCount % 10 > 5)
                        {
                            painter.DrawTexture(SelectionIcon, iconX + iconWidth / 2, rowY + 19, 3);
                        }
                    }
                    // Phase badges are drawn when no session is active, or always on page 4. Phase
                    // 1 uses label TextSlot31 and Phase 2 uses TextSlot32. Each then shows the
                    // primary value, or else the secondary one, and -1 in either field means that
                    // value is skipped.
                    if (HasWarning == 2)
                    {
                        if (Equals((object)GameState.ActiveSession, (object)null) || SelectedIndex2 == 4)
                        {
                            if (item != null && item.Phase != 0)
                            {
                                if (item.Phase == 1)
                                {
                                    TextRenderer.LabelFont.DrawString(painter, GameCommandMenu.TextSlot31, rowX + rowWidth - 5, rowY + 1, 1);
                                    if (item.PrimaryBonus != -1)
                                    {
                                        SpriteCache.DrawSlot(painter, 4028, rowX + rowWidth - LineHeight, rowY + BadgeOffsetY, 0, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - ConfirmKeyCode, rowY + CaptionOffset, 1);
                                    }
                                    else if (item.SecondaryBonus != -1)
                                    {
                                        painter.DrawTexture(IconAccept, rowX + rowWidth - 7, rowY + ButtonOffsetX, 3);
                                        TextRenderer.WarningFont.DrawString(painter, MathTables.FormatCount(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + LabelOffset, 1);
                                    }
                                }
                                else if (item.Phase == 2)
                                {
                                    TextRenderer.CountFont.DrawString(painter, GameCommandMenu.TextSlot32, rowX + rowWidth - 5, rowY + 1, 1);
                                    if (item.PrimaryBonus != -1)
                                    {
                                        SpriteCache.DrawSlot(painter, 4028, rowX + rowWidth - LineHeight, rowY + ButtonOffsetX, 0, 3);
                                        TextRenderer.PrimaryFont.DrawString(painter, MathTables.FormatCountOneDecimal(item.PrimaryBonus), rowX + rowWidth - ConfirmKeyCode, rowY + LabelOffset, 1);
                                    }
                                    else if (item.SecondaryBonus != -1)
                                    {
                                        painter.DrawTexture(IconAccept, rowX + rowWidth - 7, rowY + ButtonOffsetX, 3);
                                        TextRenderer.WarningFont.DrawString(painter, MathTables.FormatCount(item.SecondaryBonus), rowX + rowWidth - BaseHeight, rowY + LabelOffset, 1);
                                    }

                                }
                            }
                        }
                    }
                }
            }
            // Scroll arrows are drawn after all rows, so they sit on top of the list.
            DrawScrollMarkers(painter);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Recomputes the scroll range for the front or back slot list, counting three rows beyond the
    /// slot count. MaxScroll is the content height minus the viewport height, floored at 0. For
    /// example, ItemCount 13, RowHeight 30 and Height2 300 give 390 - 300 = 90.
    /// </summary>
    public void UpdateLayout(bool useFront)
    {
        ItemCount = (!useFront) ? (BackSlots.ItemCount() + 3) : (FrontSlots.ItemCount() + 3);
        RowHeight = DefaultRowHeight;
        SelectedIndex = (GameState.IsTouchInput ? -1 : 0);
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 0)
        {
            MaxScroll = 0;
        }
        // Restores the offset saved for this page and clamps it into [0, MaxScroll]. ScrollOffset
        // and ScrollTarget are always given the same value here.
        ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
        if (ScrollOffset < 0)
        {
            ScrollOffset = (ScrollTarget = 0);
        }
        if (ScrollOffset > MaxScroll)
        {
            ScrollOffset = (ScrollTarget = MaxScroll);
        }
    }

    private void DrawOverlay2(UiPainter painter)
    {
    }

    /// <summary>
    /// Sends the current selection to a handler chosen by page index. Each test reads
    /// SelectedIndex2 again, so if a handler changes it, a later branch can also run in the same
    /// call.
    /// </summary>
    private void RunStage()
    {
        try
        {
            if (SelectedIndex2 == 0)
            {
                ConfirmSelection();
            }
            if (SelectedIndex2 == 1)
            {
                OpenItemMenu();
            }
            if (SelectedIndex2 == 2)
            {
                BuildActionMenu();
            }
            if (SelectedIndex2 == 3)
            {
                HandleShopSelection();
            }
            if (SelectedIndex2 == 4)
            {
                // Page 4 goes to HandleSelection4 only when there are exactly five item groups,
                // and to ProcessSelection otherwise. Page 5 always uses HandleSelection4.
                if (ItemGroups.Length == 5)
                {
                    HandleSelection4();
                }
                else
                {
                    ProcessSelection();
                }
            }
            if (SelectedIndex2 == 5)
            {
                HandleSelection4();
            }
        }
        catch (System.Exception ex)
        {
            // Failures are only logged with their stack trace, so the caller continues as if the
            // handler had finished.
            MathTables.LogStatus("Throw ex " + ex.StackTrace);
        }
    }

    /// <summary>
    /// Draws the up and down arrows in screen space, after removing the painter's current
    /// translation, so they do not scroll with the rows. Each arrow appears when the offset can
    /// still move toward its limit and items exist. Both are forced on when Client is null,
    /// HasWarning is 2 and the page has more than one entry in PageCounts.
    /// </summary>
    private void DrawScrollMarkers(UiPainter painter, int topLimit, int bottomLimit)
    {
        painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
        if ((ScrollOffset > topLimit && ItemCount > 0) || (Equals((object)GameState.Client, (object)null) && HasWarning == 2 && PageCounts[SelectedIndex2] > 1))
        {
            // Both arrows use the same 9-by-6 region of the shared texture. They differ only in
            // the transform argument (1 for the top arrow, 0 for the bottom) and their vertical
            // position.
            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 1, OriginX + Width - LineHeight, OriginY + 3, 0);
        }
        if ((ScrollOffset < bottomLimit && ItemCount > 0) || (Equals((object)GameState.Client, (object)null) && HasWarning == 2 && PageCounts[SelectedIndex2] > 1))
        {
            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, OriginX + Width - LineHeight, OriginY + Height2 - 8, 0);
        }
    }

    /*
     * cập nhật dialog
     */
    private void UpdateBehaviour()
    {
        // Both timers count down by one per tick and stop at 0. PhaseTimer keeps counting even
        // while the hit-stun return below skips the rest of the tick.
        HitStunTimer--;
        if (HitStunTimer < 0)
        {
            HitStunTimer = 0;
        }
        PhaseTimer--;
        if (PhaseTimer < 0)
        {
            PhaseTimer = 0;
        }
        if (HitStunTimer != 0)
        {
            return;
        }
        // Running phase: it acts only while Lives is positive and Outcome is not -1. When Lives
        // reaches 0, IsFinished is set on the next frame that is a multiple of 20, which hands
        // control to the exit sequences below.
        if (!IsFinished)
        {
            if (Lives > 0)
            {
                if (Outcome != -1)
                {
                    // With AnimFrame 3 the regular cycle is replaced: every tenth frame plays an
                    // animation and costs one life. Starting from 3 lives, this phase therefore
                    // ends after about 30 frames.
                    if (AnimFrame == 3)
                    {
                        if (GameState.FrameCount % 10 == 0) //đếm 10
                        {
                            EntityDispatcher.InsertEntityFront(new AnimationPlayer((short)CancelAction, (BaseX - AnimationPeriod), (BaseY + ConfirmKeyCode), 4, 1, 1));
                            Lives--;
                        }
                    }
                    else
                    {
                        if (GameState.FrameCount % 2 == 0) //đếm 2
                        {
                            // Every other frame Sway moves by 2. It rises up to 40 while IsRising
                            // and falls while it is above AnimationPeriod, which gives a
                            // back-and-forth swing.
                            if (IsRising)
                            {
                                if (Sway < 40)
                                {
                                    Sway += 2;
                                }
                            }
                            else if (Sway > AnimationPeriod)
                            {
                                Sway -= 2;
                            }
                        }
                        // When PhaseTimer is 0, Altitude moves in steps of 5 between 0 and 90.
                        // Going from 90 to 0 takes 18 ticks. At each end the direction flips only
                        // on a frame that is a multiple of 10. Reaching 0 costs a life, sets
                        // PhaseTimer to 5 and arms ExitTimer at AnimationPeriod, which the exit
                        // sequences compare against.
                        if (PhaseTimer == 0)
                        {
                            if (IsRising)
                            {
                                if (Altitude > 0)
                                {
                                    Altitude -= 5;
                                }
                                else if (GameState.FrameCount % 10 == 0)
                                {
                                    IsRising = false;
                                    Lives--;
                                    PhaseTimer = 5;
                                    ExitTimer = AnimationPeriod;
                                }
                            }
                            else if (Altitude < 90)
                            {
                                Altitude += 5;
                            }
                            else if (GameState.FrameCount % 10 == 0)
                            {
                                IsRising = true;
                                PhaseTimer = AnimationPeriod;
                            }
                        }
                        // Heading is BaseHeading minus Sway, wrapped into [0, 360), and it is
                        // written back to BaseHeading so the turn builds up tick by tick. For
                        // example, BaseHeading 10 with Sway 30 gives -20, which wraps to 340.
                        Heading = BaseHeading;
                        Heading -= Sway;
                        if (Heading >= 360)
                        {
                            Heading -= 360;
                        }
                        if (Heading < 0)
                        {
                            Heading = 360 + Heading;
                        }
                        BaseHeading = Heading;
                        UpdateWaves();
                    }
                }
            }
            else if (GameState.FrameCount % 20 == 0)
            {
                IsFinished = true;
            }
            // Every 20th frame before finishing, ambient effects spawn at the base position. The
            // one at BaseY is skipped for AnimFrame 3.
            if (GameState.FrameCount % 20 == 0)
            {
                if (AnimFrame != 3)
                {
                    RouteWalker.SpawnBackwardScaled(132, BaseX, BaseY, 2);
                }
                RouteWalker.SpawnBackwardScaled(114, BaseX, BaseY + 20, 2);
            }
            return;
        }
        // Outcome 1 exit: an animation starts on the tick where ExitTimer still equals its armed
        // value, and ExitTimer then counts down to 0. Altitude grows each tick until it reaches
        // 300, and TextSlot16 is shown on the tick the new Altitude equals exactly 20.
        if (Outcome == 1)
        {
            if (ExitTimer == AnimationPeriod)
            {
                EntityDispatcher.InsertEntityFront(new AnimationPlayer((short)ArrowOffset, (BaseX - 3), (BaseY + ConfirmKeyCode), 4, 1, 1));
            }
            ExitTimer--;
            if (ExitTimer < 0)
            {
                ExitTimer = 0;
            }
            if (Altitude < 300)
            {
                Altitude = MathTables.AbsoluteMagnitude(Altitude + AnimationPeriod);
                if (Altitude == 20)
                {
                    ShowGroupText(ActiveGroup, GameCommandMenu.TextSlot16);
                }
            }
            else if (GameState.FrameCount % 20 == 0) //đếm 20
            {
                // After Altitude reaches 300, the next frame that is a multiple of 20 finishes the
                // sequence. If MistakeCount is above 2 * DefaultWidth, a new session is created
                // with a single message in AllItems[7], then OpenFromMenu and Open are called on
                // it in that order. Setting Outcome to -1 makes every later tick return early.
                if (GameState.MistakeCount > 2 * DefaultWidth)
                {
                    GameState.ActiveSession = new BeanSession();
                    GameState.ActiveSession.AllItems[7] = new string[][]
                    {
                new string[]
                {
                    "No this is not right stuff. You look like you're still immature, you should hang out here more often and improve your soul power before coming here."
                }
                    };
                    GameState.ActiveSession.OpenFromMenu();
                    GameState.ActiveSession.Open();
                }
                Outcome = -1;
                IsComplete = true;
                if (AnimFrame == 4)
                {
                    GameState.Client.RefreshList();
                }
            }
            UpdateWaves();
            return;
        }
        // Only Outcome 0 continues past this point; any other value, including -1 after
        // completion, ends the tick.
        if (Outcome != 0)
        {
            return;
        }
        // Outcome 0 exit: on the armed tick a reaction animation plays (a different one for
        // AnimFrame 2), TextSlot17 is shown and HasOverlay is cleared. While HasOverlay is set on
        // later ticks, the countdown below is paused.
        if (ExitTimer == AnimationPeriod)
        {
            if (AnimFrame == 2)
            {
                EntityDispatcher.InsertEntityFront(new AnimationPlayer((short)20, (BaseX - 3), (BaseY + BaseHeight), 4, 2, 1));
            }
            else
            {
                EntityDispatcher.InsertEntityFront(new AnimationPlayer((short)CancelAction, (BaseX - AnimationPeriod), (BaseY + ConfirmKeyCode), 4, 1, 1));
            }
            ShowGroupText(ActiveGroup, GameCommandMenu.TextSlot17);
            HasOverlay = false;
        }
        if (HasOverlay)
        {
            return;
        }
        // ExitTimer keeps counting below 0 and the exit runs once it passes -50. Armed at
        // AnimationPeriod 10, for example, that takes 61 ticks. This path opens the follow-up
        // message only for AnimFrame below 3, then completes like the Outcome 1 path.
        ExitTimer--;
        if (ExitTimer < -50)
        {
            ExitTimer = -50;
            if (AnimFrame < 3 && GameState.MistakeCount > 2 * DefaultWidth)
            {
                GameState.ActiveSession = new BeanSession();
                GameState.ActiveSession.AllItems[7] = new string[][]
                {
                new string[]
                {
                    "No this is not right stuff. You look like you're still immature, you should hang out here more often and improve your soul power before coming here."
                }
                };
                GameState.ActiveSession.OpenFromMenu();
                GameState.ActiveSession.Open();
            }
            Outcome = -1;
            IsComplete = true;
            if (AnimFrame == 4)
            {
                GameState.Client.RefreshList();
            }
        }
    }

    /// <summary>
    /// Switches to Mode AnimationPeriod, resets the delay and scroll bounds, and only then stores
    /// the player reference.
    /// </summary>
    public void LoadLevel(Player player)
    {

        Mode = AnimationPeriod;
        SetupLayout(0);
        RecalculateScrollBounds();
        GameStateRef = player;
    }

    /// <summary>
    /// Shows the server menu that GameMessageHandler has chained into ItemList: Mode AnimationPeriod
    /// (drawn by DrawItemList) under one empty tab title, laid out by LoadLevel for the current
    /// GameStateRef, then opens the panel.
    /// </summary>
    public void ShowServerMenuList()
    {
        AllItems[AnimationPeriod] = new string[][] { new string[] { string.Empty } };
        LoadLevel(GameStateRef);
        Open();
    }

    /// <summary>
    /// Overwrites the popup's last text line with the progress label followed by "current/total".
    /// For example, (3, 10) gives "&lt;label&gt; 3/10". The popup must already have at least one
    /// line.
    /// </summary>
    public void ReplaceLastLog(int current, int total)
    {
        ActivePopup.TextLines[ActivePopup.TextLines.Length - 1] = GameCommandMenu.ProgressLabel + " " + current + "/" + total;
    }

    /// <summary>
    /// Works like UpdateLayout, but the row count comes straight from the selected fusion page with
    /// no extra rows. The selection is reset last, after the offset has been restored and clamped.
    /// </summary>
    private void ResetScroll2()
    {
        RowHeight = DefaultRowHeight;
        ItemCount = Player.GetInstance().FusionPages[SelectedIndex2].Length;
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
        SelectedIndex = (GameState.IsTouchInput ? -1 : 0);
    }
}
