public partial class BeanSession : IValueNotifier, IValueStore
{
    /// <summary>
    /// Draws one frame of the inventory in one of two modes chosen by HasSelection. With a
    /// selection it draws the tab strip, a 5-by-4 bag grid for pages above 0 or the equipped layout
    /// for page 0, then a detail panel for CurrentItem2. Without one it draws a scrolling list with
    /// one row per item. Both modes read EquippedItems and BagItems from Player.GetInstance() on
    /// every call.
    /// </summary>
    private void DrawInventory(UiPainter painter)
    {
        if (HasSelection)
        {
            ItemInstance[] equipped = Player.GetInstance().EquippedItems;
            ItemInstance[] bag = Player.GetInstance().BagItems;
            painter.SetColorFromInt(16711680);
            int total = equipped.Length + bag.Length;
            // Pages hold 20 items each, and one tab is added on top of the rounded-up page count.
            // For example, 45 items give 2 + 1 + 1 = 4 tabs, and ColumnWidth2 becomes Width / 4.
            int tabCount = total / 20 + (total % 20 > 0 ? 1 : 0) + 1;
            ColumnWidth2 = Width / tabCount;
            for (int tab = 0; tab < tabCount; tab++)
            {
                // The current tab moves up one pixel only while no list row is selected and
                // FrameCount % AnimationPeriod is below 7, which makes it bob periodically.
                int lift = tab == CurrentPage && SelectedIndex == 0 && GameState.FrameCount % AnimationPeriod < 7 ? -1 : 0;
                painter.SetColorFromInt(tab != CurrentPage ? 15723751 : 16383818);
                // The tab strip sits at y = 89 - AnimationPeriod, is CancelAction tall, and leaves
                // a one-pixel gap between tabs.
                painter.FillRect(OriginX + tab * ColumnWidth2, 89 + lift - AnimationPeriod, ColumnWidth2 - 1, CancelAction);
                if (tab == CurrentPage)
                {
                    painter.SetColorFromInt(13524492);
                    int markX = OriginX + tab * ColumnWidth2;
                    int markY = 89 + lift - AnimationPeriod + CancelAction;
                    // The three-pixel bar sits along the bottom edge of the current tab, ending at
                    // the strip's lower edge.
                    painter.FillRect(markX, markY - 3, ColumnWidth2 - 1, 3);
                }
                // The x passed here is the tab's midpoint, and tab labels are 1-based.
                TextRenderer.TabFont.DrawString(painter, (tab + 1).ToString(), OriginX + tab * ColumnWidth2 + ColumnWidth2 / 2, 91 + lift - AnimationPeriod, 2);
            }
            int slotX;
            int slotY;
            int slotW = 34;
            int slotH = RowHeight - 1;
            // Page 0 is the equipped layout, so bag page p starts at bag index (p - 1) * 20.
            if (CurrentPage > 0)
            {
                int pageStart = (CurrentPage - 1) * 20;
                for (int row = 0; row < 4; row++)
                {
                    slotY = OriginY + (row + 1) * RowHeight;
                    for (int column = 0; column < 5; column++)
                    {
                        // Slots are row-major with five per row. For example, on page 2 the slot
                        // at row 1, column 3 reads bag index 5 + 3 + 20 = 28.
                        int index = row * 5 + column + pageStart;
                        if (index >= bag.Length)
                        {
                            // The break leaves only this row; every later row then also stops at
                            // its first column because its indices are even higher.
                            break;
                        }
                        ItemInstance item = bag[index];
                        slotX = OriginX + slotW * column;
                        painter.SetColorFromInt(15196114);
                        painter.DrawBorder(slotX, slotY, slotW, slotH);
                        // HoldCounter is decoded the same row-major way (7 gives row 1, column 2),
                        // and it only counts while SelectedIndex > 0.
                        if (row == HoldCounter / 5 && column == HoldCounter % 5 && SelectedIndex > 0)
                        {
                            painter.SetColorFromInt(16383818);
                            // Setting CurrentItem2 here is what feeds the detail panel drawn after
                            // the grid. This method never clears it, so if no slot matches, the
                            // earlier value remains.
                            CurrentItem2 = item;
                        }
                        // The fill sits two pixels inside the border. It uses the highlight colour
                        // when this slot is held and otherwise reuses the border colour set above.
                        painter.FillRect(slotX + 2, slotY + 2, slotW - 3, slotH - 3);
                        if (item != null)
                        {
                            // The marker is placed half the selection icon's scaled width to the
                            // right of the slot's left edge.
                            int markerX = slotX + SelectionIcon.ScaledWidthAlt() / 2;
                            SpriteCache.DrawSlot(painter, (int)item.Template.IconId, slotX + slotW / 2, slotY + slotH / 2, 0, 3);
                            if (item.Grade > 1)
                            {
                                TextRenderer.CountFont.DrawString(painter, item.Grade.ToString(), slotX, slotY - TextRenderer.CountFont.GetHeight(), 1);
                            }
                            // Marked items show their marker only while FrameCount %
                            // AnimationPeriod is above 5, so the marker blinks.
                            if (item.IsMarked && GameState.FrameCount % AnimationPeriod > 5)
                            {
                                painter.DrawTexture(SelectionIcon, markerX, slotY, 3);
                            }
                            for (int option = 0; option < item.Options.Length; option++)
                            {
                                // Every option of the item goes through HandleCommand, drawn
                                // relative to the marker position and slot size.
                                HandleCommand(painter, item.Options[option].Definition.Id, item.Options[option].Value, markerX, slotY, slotW, slotH);
                            }
                        }
                    }
                }
            }
            // The detail panel sits below the bag grid at five rows plus 5 pixels. Page 0 replaces
            // this with its own position further down.
            int infoY = OriginY + (CurrentPage != 0 ? 5 : 3) * RowHeight + 5;
            if (CurrentPage == 0)
            {
                painter.SetColorFromInt(15196114);
                // LoopLength is copied from AnimationPeriod, which also bounds the equipped-slot
                // loop below.
                LoopLength = AnimationPeriod;
                if (Effect != null)
                {
                    // The effect is drawn before its position is updated, so the new PosX and PosY
                    // take effect on the next frame.
                    Effect.DrawLayer(painter);
                    Effect.PosX = OriginX + 34 + 34;
                    Effect.PosY = OriginY + 3 * RowHeight + slotH - ConfirmKeyCode;
                }
                // Equipped slots 0 to 4 fill the left column in rows 1 to 5. Slots from 5 on move
                // to x = OriginX + 4 * 34 with row = slot - 5. For example, slot 7 lands in row 2
                // at OriginX + 136.
                for (int slot = 0; slot < AnimationPeriod; slot++)
                {
                    ItemInstance item = equipped[slot];
                    int row = slot < 5 ? slot : slot - 5;
                    slotX = slot < 5 ? OriginX : OriginX + 4 * slotW;
                    slotY = OriginY + (row + 1) * RowHeight;
                    painter.SetColorFromInt(15196114);
                    painter.DrawBorder(slotX, slotY, slotW, slotH);
                    // Here HoldCounter is compared directly with the slot number rather than
                    // decoded as row and column as in the bag grid.
                    if (HoldCounter == slot)
                    {
                        CurrentItem2 = item;
                        painter.SetColorFromInt(16383818);
                    }
                    else
                    {
                        painter.SetColorFromInt(9993045);
                    }
                    painter.FillRect(slotX + 2, slotY + 2, slotW - 3, slotH - 3);
                    if (item == null)
                    {
                        // An empty equipped slot shows a CardBack tile picked by slot number,
                        // drawn 8 pixels left of and above the slot centre with the tint and
                        // flip-X flags.
                        CardBack.CopyTilesPrimaryTail(slot, slotX + slotW / 2 - 8, slotY + slotH / 2 - 8, 0, UiPainter.FlagTint | UiPainter.FlagFlipX, painter);
                    }
                    else
                    {
                        SpriteCache.DrawSlot(painter, (int)item.Template.IconId, slotX + slotW / 2, slotY + slotH / 2, 0, 3);
                        if (item.Grade > 1)
                        {
                            TextRenderer.CountFont.DrawString(painter, item.Grade.ToString(), slotX, slotY - TextRenderer.CountFont.GetHeight(), 1);
                        }
                    }
                }
                // The avatar is drawn two slot widths in from OriginX plus ButtonOffsetX, aligned
                // with the effect position set above.
                Player.GetInstance().DrawAvatar(painter, OriginX + 34 + 34 + ButtonOffsetX, OriginY + RowHeight + 4 * (RowHeight - 1) - ConfirmKeyCode, 1, 0, true);
                // The stats box starts after the left column (OriginX + 34) and is 102 pixels
                // wide, three slot widths. It ends exactly where the right column begins at
                // OriginX + 136.
                int statsX = OriginX + 34;
                int statsY = OriginY + 4 * RowHeight - 1;
                int statsW = 102;
                int statsH = RowHeight * 2;
                painter.SetColorFromInt(15196114);
                painter.DrawBorder(statsX, statsY, statsW, statsH);
                painter.SetColorFromInt(9993045);
                painter.FillRect(statsX + 1, statsY + 1, statsW - 2, statsH - 2);
                DrawPlayerStats(painter, statsX + 3, statsY - 2);
                // On page 0 the detail panel is a white bar one row tall and the full Width wide,
                // at six rows down.
                infoY = OriginY + 6 * RowHeight;
                painter.SetColorFromInt(15196114);
                painter.DrawBorder(OriginX, infoY, Width, RowHeight);
                painter.SetColorFromInt(16777215);
                painter.FillRect(OriginX + 1, infoY + 1, Width - 2, RowHeight - 2);
            }
            // The detail text requires Options to be non-null and is drawn at infoY from whichever
            // layout ran above.
            if (CurrentItem2 != null && CurrentItem2.Options != null)
            {
                string bonus = string.Empty;
                TextRenderer titleFont = TextRenderer.DefaultFont;
                for (int option = 0; option < CurrentItem2.Options.Length; option++)
                {
                    // Option id 72 supplies the " [+N]" suffix. If several id-72 options are
                    // present, the last one wins.
                    if (CurrentItem2.Options[option].Definition.Id == 72)
                    {
                        bonus = " [+" + CurrentItem2.Options[option].Value.ToString() + "]";
                    }
                    // Option id 41 with values 1 to 4 selects text styles 0, 2, 8 and 7. Any other
                    // value keeps the default font, and a later id-41 option overrides an earlier
                    // one.
                    if (CurrentItem2.Options[option].Definition.Id == 41)
                    {
                        if (CurrentItem2.Options[option].Value == 1)
                        {
                            titleFont = TextStyleFromIndex(0);
                        }
                        else if (CurrentItem2.Options[option].Value == 2)
                        {
                            titleFont = TextStyleFromIndex(2);
                        }
                        else if (CurrentItem2.Options[option].Value == 3)
                        {
                            titleFont = TextStyleFromIndex(8);
                        }
                        else if (CurrentItem2.Options[option].Value == 4)
                        {
                            titleFont = TextStyleFromIndex(7);
                        }
                    }
                }
                titleFont.DrawString(painter, CurrentItem2.Template.Title + bonus, OriginX + 5, infoY + 1, 0);
                string description = string.Empty;
                // Only the first two options are described, and ids 102 and 107 are skipped. If
                // option 0 is skipped but option 1 is not, the text starts with a comma.
                if (CurrentItem2.Options.Length != 0 && CurrentItem2.Options[0] != null && CurrentItem2.Options[0].Definition.Id != 102 && CurrentItem2.Options[0].Definition.Id != 107)
                {
                    description += CurrentItem2.Options[0].Describe();
                }
                TextRenderer descriptionFont = TextRenderer.InfoFont;
                // A negative CalculatedValue switches to the warning font unless the template's
                // CurrentLevel is 5.
                if (CurrentItem2.CalculatedValue < 0 && CurrentItem2.Template.CurrentLevel != 5)
                {
                    descriptionFont = TextRenderer.WarningFont;
                }
                if (CurrentItem2.Options.Length > 1 && CurrentItem2.Options[1] != null && CurrentItem2.Options[1].Definition.Id != 102 && CurrentItem2.Options[1].Definition.Id != 107)
                {
                    description = description + "," + CurrentItem2.Options[1].Describe();
                }
                try
                {
                    // Text wider than Width is cut to the first line that SplitToWidth returns.
                    // Any exception from measuring or splitting leaves the full text unchanged.
                    if (descriptionFont.GetWidth(description) > Width)
                    {
                        description = descriptionFont.SplitToWidth(description, Width)[0];
                    }
                }
                catch (System.Exception)
                {
                }
                descriptionFont.DrawString(painter, description, OriginX + 5, infoY + LabelOffset, 0);
            }
            // The return keeps the list mode below from also drawing in the same frame.
            return;
        }
        painter.SetColorFromInt(16711680);
        ItemInstance[] equippedItems = Player.GetInstance().EquippedItems;
        ItemInstance[] bagItems = Player.GetInstance().BagItems;
        // ClampPage turns the total item count into the ItemCount that bounds the list rows.
        ItemCount = ClampPage(equippedItems.Length + bagItems.Length);
        // In list mode the tab count has no extra tab. For example, 45 items give 2 + 1 = 3 tabs.
        int pageCount = (equippedItems.Length + bagItems.Length) / 20 + ((equippedItems.Length + bagItems.Length) % 20 > 0 ? 1 : 0);
        ColumnWidth2 = Width / pageCount;
        for (int tab = 0; tab < pageCount; tab++)
        {
            int lift = tab == CurrentPage && SelectedIndex == 0 && GameState.FrameCount % AnimationPeriod < 7 ? -1 : 0;
            painter.SetColorFromInt(tab != CurrentPage ? 15723751 : 16383818);
            painter.FillRect(OriginX + tab * ColumnWidth2, 89 + lift - AnimationPeriod, ColumnWidth2 - 1, CancelAction);
            if (tab == CurrentPage)
            {
                painter.SetColorFromInt(13524492);
                int markX = OriginX + tab * ColumnWidth2;
                int markY = 89 + lift - AnimationPeriod + CancelAction;
                painter.FillRect(markX, markY - 3, ColumnWidth2 - 1, 3);
            }
            TextRenderer.TabFont.DrawString(painter, (tab + 1).ToString(), OriginX + tab * ColumnWidth2 + ColumnWidth2 / 2, 91 + lift - AnimationPeriod, 2);
        }
        // Clipping starts below the tab strip (CancelAction tall), so scrolled rows never draw
        // over the tabs.
        painter.SetClipRect(OriginX, OriginY + CancelAction, Width, Height2 - CancelAction);
        // After shifting by -ScrollOffset, rows can be drawn at their unscrolled y while appearing
        // scrolled.
        painter.OffsetBy(0, -ScrollOffset);
        try
        {
            // Row indices start at 1, so row 0 is never drawn, and row i sits at OriginY + i *
            // RowHeight.
            for (int index = 1; index < ItemCount; index++)
            {
                int textX = OriginX + 36;
                int rowY = OriginY + index * RowHeight;
                int textW = Width - 36;
                int rowH = RowHeight - 1;
                int iconX = OriginX;
                int iconW = 34;
                // Rows whose scrolled y is below the clip's bottom, or more than one row above the
                // top, are skipped without drawing.
                if (rowY - ScrollOffset > OriginY + Height2 || rowY - ScrollOffset < OriginY - RowHeight)
                {
                    continue;
                }
                // IsCardAvailable decides whether this row shows an equipped item. The matching
                // index into the chosen array comes from ComputeItemIndex for equipped rows and
                // from ComputeSlotIndex for bag rows.
                bool equippedRow = IsCardAvailable(index, CurrentPage, Player.GetInstance().EquippedItems);
                int equippedIndex = ComputeItemIndex(index, CurrentPage);
                int bagIndex = ComputeSlotIndex(index, CurrentPage, Player.GetInstance().EquippedItems);
                bool selected = index == SelectedIndex;
                // The text area colour depends on selected, then bag, then equipped. The next
                // colour set starts the icon cell background and may be replaced below.
                painter.SetColorFromInt(selected ? 16383818 : !equippedRow ? 15723751 : 15196114);
                painter.FillRect(textX, rowY, textW, rowH);
                painter.SetColorFromInt(selected ? 9541120 : !equippedRow ? 11837316 : 9993045);
                ItemInstance item = !equippedRow ? bagItems[bagIndex] : equippedItems[equippedIndex];
                if (item != null)
                {
                    for (int option = 0; option < item.Options.Length; option++)
                    {
                        if (item.Options[option].Definition.Id == 72 && item.Options[option].Value > 0)
                        {
                            // A positive id-72 value is mapped to a code and then to a colour. A
                            // result of -1 means no colour, so the previous one stays.
                            byte code = (byte)MapIndexToCode(item.Options[option].Value);
                            if (MapKeyToCode(code) != -1)
                            {
                                painter.SetColorFromInt(MapKeyToCode(code));
                            }
                        }
                    }
                }
                // The rule lists are checked in aura, buff, colour order, and each match only
                // replaces the current colour. The last match across all three therefore decides
                // the icon background.
                foreach (AutoAttackRunner.AuraRule rule in AutoAttackRunner.AuraRules)
                {
                    // Aura and buff rules must match all six of caption, level, id, title, quality
                    // and tier. Colour rules compare only Id and IconId.
                    if (item != null && item.Caption == rule.Caption && item.Template.CurrentLevel == rule.CurrentLevel && item.Template.Id == rule.Id && item.Template.Title == rule.Title && item.GetQuality() == rule.Quality && item.GetTier() == rule.Tier)
                    {
                        // Selected rows take their colour from AltEffectIconIds, others from
                        // EffectIconIds. Aura rules use entry 2, buff rules entry 0 and colour
                        // rules entry 1.
                        painter.SetColorFromInt(selected ? AltEffectIconIds[2] : EffectIconIds[2]);
                    }
                }
                foreach (AutoAttackRunner.BuffRule rule in AutoAttackRunner.BuffRules)
                {
                    if (item != null && item.Caption == rule.Caption && item.Template.CurrentLevel == rule.CurrentLevel && item.Template.Id == rule.Id && item.Template.Title == rule.Title && item.GetQuality() == rule.Quality && item.GetTier() == rule.Tier)
                    {
                        painter.SetColorFromInt(selected ? AltEffectIconIds[0] : EffectIconIds[0]);
                    }
                }
                foreach (AutoAttackRunner.ColorRule rule in AutoAttackRunner.ColorRules)
                {
                    if (item != null && item.Template.Id == rule.Id && item.Template.IconId == rule.IconId)
                    {
                        painter.SetColorFromInt(selected ? AltEffectIconIds[1] : EffectIconIds[1]);
                    }
                }
                painter.FillRect(iconX, rowY, iconW, rowH);
                // A bound item gets a second fill over the icon background only while the client's
                // CurrentLevel equals LineHeight.
                if (item != null && item.IsBound && GameState.Client.CurrentLevel == LineHeight)
                {
                    painter.SetColorFromInt(selected ? 7040779 : 6047789);
                    painter.FillRect(iconX, rowY, iconW, rowH);
                }
                if (item != null)
                {
                    string bonus = string.Empty;
                    TextRenderer titleFont = TextRenderer.DefaultFont;
                    if (item.Options != null)
                    {
                        for (int option = 0; option < item.Options.Length; option++)
                        {
                            if (item.Options[option].Definition.Id == 72)
                            {
                                bonus = " [+" + item.Options[option].Value.ToString() + "]";
                            }
                            if (item.Options[option].Definition.Id == 41)
                            {
                                if (item.Options[option].Value == 1)
                                {
                                    titleFont = TextStyleFromIndex(0);
                                }
                                else if (item.Options[option].Value == 2)
                                {
                                    titleFont = TextStyleFromIndex(2);
                                }
                                else if (item.Options[option].Value == 3)
                                {
                                    titleFont = TextStyleFromIndex(8);
                                }
                                else if (item.Options[option].Value == 4)
                                {
                                    titleFont = TextStyleFromIndex(7);
                                }
                            }
                        }
                    }
                    // The label from GetItemLabel is drawn at x = textW + BaseHeight, measured
                    // from the left edge rather than from textX.
                    TextRenderer.RuleFont.DrawString(painter, AutoAttackRunner.GetItemLabel(item), textW + BaseHeight, rowY + 1, 0);
                    titleFont.DrawString(painter, item.Template.Title + bonus, textX + 5, rowY + 1, 0);
                    string description = string.Empty;
                    if (item.Options != null)
                    {
                        if (item.Options.Length != 0 && item.Options[0] != null && item.Options[0].Definition.Id != 102 && item.Options[0].Definition.Id != 107)
                        {
                            description += item.Options[0].Describe();
                        }
                        TextRenderer descriptionFont = TextRenderer.InfoFont;
                        if (item.CalculatedValue < 0 && item.Template.CurrentLevel != 5)
                        {
                            descriptionFont = TextRenderer.WarningFont;
                        }
                        if (item.Options.Length > 1 && item.Options[1] != null && item.Options[1].Definition.Id != 102 && item.Options[1].Definition.Id != 107)
                        {
                            description = description + "," + item.Options[1].Describe();
                        }
                        // The description here is drawn without the width truncation that the
                        // detail panel applies.
                        descriptionFont.DrawString(painter, description, textX + 5, rowY + LabelOffset, 0);
                    }
                    SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconW / 2, rowY + rowH / 2, 0, 3);
                    if (item.Options != null)
                    {
                        // All option frames are drawn in one pass before any HandleCommand call,
                        // so everything from the second pass lies on top of every frame.
                        for (int option = 0; option < item.Options.Length; option++)
                        {
                            HandleCommand(painter, item.Options[option].Definition.Id, item.Options[option].Value, iconX, rowY, iconW, rowH);
                        }
                        for (int option = 0; option < item.Options.Length; option++)
                        {
                            HandleCommand(painter, item.Options[option].Definition.Id, item.Options[option].Value, iconX, rowY, iconW, rowH);
                        }
                    }
                    if (item.Grade > 1)
                    {
                        // The grade is drawn at the icon cell's right edge, resting on the bottom
                        // of the row.
                        TextRenderer.CountFont.DrawString(painter, item.Grade.ToString(), iconX + iconW, rowY + rowH - TextRenderer.CountFont.GetHeight(), 1);
                    }
                }
            }
        }
        catch (System.Exception)
        {
        }
        // The scroll indicator is drawn whether or not the row loop threw.
        DrawScrollMarkers(painter);
    }
    /// <summary>
    /// Calls ShowText on every sprite in Level.Sprites whose State.GroupId equals groupId. A group
    /// with no sprites changes nothing.
    /// </summary>
    public void ShowGroupText(int groupId, string text)
    {
        // The text is dropped entirely once AnimFrame reaches 3.
        if (AnimFrame >= 3)
        {
            return;
        }
        for (int i = 0; i < Level.Sprites.Size(); i++)
        {
            // Each element is cast to AnimatedSprite, so an element of another type throws
            // InvalidCastException and stops the loop.
            AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.ElementAt(i);
            if (sprite.State.GroupId == groupId)
            {
                sprite.ShowText(text);
            }
        }
    }
}
