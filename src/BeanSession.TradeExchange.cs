public partial class BeanSession : IValueNotifier, IValueStore     {

    /// <summary>
    /// Draws one side of the exchange as a vertical list clipped to the panel and shifted up by
    /// ScrollOffset. Rows before the last three are the side's items, ItemCount-3 is the currency
    /// amount, ItemCount-2 is the lock row and ItemCount-1 is the confirm row. Rows are painted at
    /// their unscrolled rowY because the painter offset applies the scroll.
    /// </summary>
    void DrawSlot(UiPainter painter, bool isFront) {
	    painter.SetColorFromInt(16711680);
	    painter.SetClipRect(OriginX, OriginY, Width, Height2);
	    painter.OffsetBy(0, -ScrollOffset);
	    // isFront picks FrontSlots, otherwise BackSlots; this choice decides which side's items
	    // the item rows show.
	    ObjectList slots = !isFront ? BackSlots : FrontSlots;
	    for (int row = 0; row < ItemCount; row++)
	    {
		    int textX = OriginX + 36;
		    int rowY = OriginY + row * RowHeight;
		    int textWidth = Width - 36;
		    int innerHeight = RowHeight - 1;
		    int iconX = OriginX;
		    int iconY = OriginY + row * RowHeight;
		    int iconWidth = 34;
		    int iconHeight = RowHeight - 1;
		    // Skips rows whose scrolled top lies outside OriginY-RowHeight..OriginY+Height2. For
		    // example, with OriginY 50, RowHeight 40 and ScrollOffset 80, row 0 gives 50-80=-30,
		    // below 10, so it is skipped, while row 1 gives 10 and is drawn.
		    if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
		    {
			    if (row == ItemCount - 1)
			    {
				    // Only the front side draws the confirm row; on the back side this row stays
				    // empty.
				    if (isFront)
				    {
					    painter.SetColorFromInt(15196114);
					    painter.FillRect(iconX, rowY, Width, innerHeight);
					    // The confirm row shows a pressable key only when both IsExpanded and
					    // IsAnimating are set; the other state combinations just print a pending
					    // or done caption.
					    if (!IsExpanded)
					    {
						    if (!IsAnimating)
						    {
							    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextConfirm + GameCommandMenu.TextPending, OriginX + Width / 2, rowY + innerHeight / 2 - 4, 2);
						    }
						    else
						    {
							    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextConfirm + GameCommandMenu.TextDone, OriginX + Width / 2, rowY + innerHeight / 2 - 4, 2);
						    }
					    }
					    else if (IsAnimating)
					    {
						    painter.SetColorFromInt(15196114);
						    painter.FillRect(iconX, rowY, Width, innerHeight);
						    painter.DrawTexture((row != SelectedIndex) ? Level.ButtonImage : Level.ButtonImageFocused, OriginX + Width - 5, rowY + 2, RecordKeys.FlagMaskThree);
						    ((row != SelectedIndex) ? TextRenderer.NormalFont : TextRenderer.SelectedFont).DrawText(painter, GameCommandMenu.TextConfirmKey, OriginX + Width - ArrowOffset, rowY + 7, 2);
						    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextConfirm + GameCommandMenu.TextDone, OriginX + 5, rowY + innerHeight / 2 - 4, 0);
					    }
					    else
					    {
						    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextConfirm + GameCommandMenu.TextPending, OriginX + Width / 2, rowY + innerHeight / 2 - 4, 2);
					    }
				    }
			    }
			    else if (row == ItemCount - 2)
			    {
				    if (isFront)
				    {
					    painter.SetColorFromInt(15196114);
					    painter.FillRect(iconX, rowY, Width, innerHeight);
					    // While IsLoaded is set the front lock row draws only its background, with
					    // no key or caption.
					    if (!IsLoaded)
					    {
						    // IsExpanded switches the key between the lock and unlock labels and
						    // the caption between pending and done.
						    if (!IsExpanded)
						    {
							    painter.DrawTexture((row != SelectedIndex) ? Level.ButtonImage : Level.ButtonImageFocused, OriginX + Width - 5, rowY + 2, RecordKeys.FlagMaskThree);
							    ((row != SelectedIndex) ? TextRenderer.NormalFont : TextRenderer.SelectedFont).DrawText(painter, GameCommandMenu.TextLockKey, OriginX + Width - ArrowOffset, rowY + 7, 2);
							    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextLock + GameCommandMenu.TextPending, OriginX + 5, rowY + innerHeight / 2 - 4, 0);
						    }
						    else
						    {
							    painter.DrawTexture((row != SelectedIndex) ? Level.ButtonImage : Level.ButtonImageFocused, OriginX + Width - 5, rowY + 2, RecordKeys.FlagMaskThree);
							    ((row != SelectedIndex) ? TextRenderer.NormalFont : TextRenderer.SelectedFont).DrawText(painter, GameCommandMenu.TextUnlockKey, OriginX + Width - ArrowOffset, rowY + 7, 2);
							    TextRenderer.ButtonFont.DrawText(painter, GameCommandMenu.TextLock + GameCommandMenu.TextDone, OriginX + 5, rowY + innerHeight / 2 - 4, 0);
						    }
					    }
				    }
				    else if (!IsAnimating)
				    {
					    TextRenderer.NormalFont.DrawText(painter, GameCommandMenu.TextNotLocked, OriginX + Width / 2, rowY + innerHeight / 2 - 4, 2);
				    }
				    else
				    {
					    TextRenderer.NormalFont.DrawText(painter, GameCommandMenu.TextLocked, OriginX + Width / 2, rowY + innerHeight / 2 - 4, 2);
				    }
			    }
			    else if (row == ItemCount - 3)
			    {
				    // The amount row is drawn in one flat colour while IsExpanded is set, and
				    // otherwise highlights when selected.
				    if (IsExpanded)
				    {
					    painter.SetColorFromInt(13748667);
				    }
				    else
				    {
					    painter.SetColorFromInt((row != SelectedIndex) ? 15196114 : 16383818);
				    }
				    painter.FillRect(textX, rowY, textWidth, innerHeight);
				    if (IsExpanded)
				    {
					    painter.SetColorFromInt(13748667);
				    }
				    else
				    {
					    painter.SetColorFromInt((row != SelectedIndex) ? 9993045 : 7300181);
				    }
				    painter.FillRect(iconX, iconY, iconWidth, iconHeight);
				    painter.DrawTexture(IconDefault, iconX + iconWidth / 2, iconY + iconHeight / 2, 3);
				    // The front side shows SecondaryCode and the back side shows PrimaryCode,
				    // formatted with thousands separators and followed by the currency label.
				    TextRenderer.ItemNameFont.DrawText(painter, TextTimeHelpers.FormatThousandsDecimal((!isFront) ? PrimaryCode : SecondaryCode) + " " + GameCommandMenu.TextCurrency, textX + 5, rowY + LabelOffset, 0);
				    TextRenderer.CaptionFont.DrawText(painter, GameCommandMenu.TextAmountCaption, textX + 5, rowY, 0);
			    }
			    else
			    {
				    if (slots.ItemCount() == 0)
				    {
					    // Skips only this row, so later rows and the scroll markers are still
					    // drawn when this side's list is empty.
					    continue;
				    }
				    if (IsExpanded)
				    {
					    painter.SetColorFromInt(13748667);
				    }
				    else
				    {
					    painter.SetColorFromInt((row != SelectedIndex) ? 15196114 : 16383818);
				    }
				    painter.FillRect(textX, rowY, textWidth, innerHeight);
				    if (IsExpanded)
				    {
					    painter.SetColorFromInt(13748667);
				    }
				    else
				    {
					    painter.SetColorFromInt((row != SelectedIndex) ? 9993045 : 9541120);
				    }
				    ItemInstance item = (ItemInstance)slots.PeekItem(row);
				    if (item != null)
				    {
					    // An option with id 72 and a positive Param can replace the icon
					    // background colour when MapKeyToCode of the mapped value is not -1; if
					    // several options qualify, the last one wins.
					    for (int i = 0; i < item.Options.Length; i++)
					    {
						    if (item.Options[i].OptionTemplate.Id == 72 && item.Options[i].Param > 0)
						    {
							    sbyte levelCode = MapIndexToCode(item.Options[i].Param);
							    if (MapKeyToCode(levelCode) != -1)
							    {
								    if (IsExpanded)
								    {
									    painter.SetColorFromInt(13748667);
								    }
								    else
								    {
									    painter.SetColorFromInt((row != SelectedIndex) ? MapKeyToCode(levelCode) : MapKeyToCode(levelCode));
								    }
							    }
						    }
					    }
				    }
				    painter.FillRect(iconX, iconY, iconWidth, iconHeight);
				    if (item != null)
				    {
					    string upgradeSuffix = string.Empty;
					    TextRenderer nameFont = TextRenderer.ItemNameFont;
					    if (item.Options != null)
					    {
						    // Option 72 adds its Param as a " [+n]" suffix to the name, and option
						    // 41 with Param 1 to 4 picks the name font; in both cases the last
						    // matching option wins.
						    for (int i = 0; i < item.Options.Length; i++)
						    {
							    if (item.Options[i].OptionTemplate.Id == 72)
							    {
								    upgradeSuffix = " [+" + item.Options[i].Param.ToString() + "]";
							    }
							    if (item.Options[i].OptionTemplate.Id == 41)
							    {
								    if (item.Options[i].Param == 1)
								    {
									    nameFont = TextStyleFromIndex(0);
								    }
								    else if (item.Options[i].Param == 2)
								    {
									    nameFont = TextStyleFromIndex(2);
								    }
								    else if (item.Options[i].Param == 3)
								    {
									    nameFont = TextStyleFromIndex(8);
								    }
								    else if (item.Options[i].Param == 4)
								    {
									    nameFont = TextStyleFromIndex(7);
								    }
							    }
						    }
					    }
					    nameFont.DrawText(painter, item.Template.Title + upgradeSuffix, textX + 5, rowY + 1, 0);
					    string optionsText = string.Empty;
					    if (item.Options != null)
					    {
						    // The first option is always described, while later options with id
						    // 102 or 107 are left out; the descriptions are joined with commas.
						    if (item.Options.Length != 0 && item.Options[0] != null)
						    {
							    optionsText += item.Options[0].GetDescription();
						    }
						    TextRenderer optionsFont = TextRenderer.DetailFont;
						    // A negative CalculatedValue switches the option text to the warning
						    // font, except for templates of Type 5.
						    if (item.CalculatedValue < 0 && item.Template.Type != 5)
						    {
							    optionsFont = TextRenderer.WarningFont;
						    }
						    if (item.Options.Length > 1)
						    {
							    for (int i = 1; i < item.Options.Length; i++)
							    {
								    if (item.Options[i] != null && item.Options[i].OptionTemplate.Id != 102 && item.Options[i].OptionTemplate.Id != 107)
								    {
									    optionsText = optionsText + "," + item.Options[i].GetDescription();
								    }
							    }
						    }
						    optionsFont.DrawText(painter, optionsText, textX + 5, rowY + LabelOffset, 0);
					    }
					    SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
					    if (item.Options != null)
					    {
						    // Every option gets two drawing passes over the icon: all
						    // HandleCommand calls finish before any HandleCommand call.
						    for (int i = 0; i < item.Options.Length; i++)
						    {
							    HandleCommand(painter, item.Options[i].OptionTemplate.Id, item.Options[i].Param, iconX, iconY, iconWidth, iconHeight);
						    }
						    for (int i = 0; i < item.Options.Length; i++)
						    {
							    HandleCommand(painter, item.Options[i].OptionTemplate.Id, item.Options[i].Param, iconX, iconY, iconWidth, iconHeight);
						    }
					    }
					    // The grade number is drawn at the icon's lower right corner and only when
					    // it is above 1.
					    if (item.Grade > 1)
					    {
						    TextRenderer.SmallFont.DrawText(painter, string.Empty + item.Grade.ToString(), iconX + iconWidth, iconY + iconHeight - TextRenderer.SmallFont.GetHeight(), 1);
					    }
				    }
			    }
		    }
	    }
	    DrawScrollMarkers(painter);
    }

    void Initialize()
    {
    }

    void DrawStatusBar(UiPainter painter)
    {
	    // The count is CompletedCount against the local player's inventory length, in the form
	    // "label: n/total unit".
	    string status = GameCommandMenu.TextInventory + ": " + CompletedCount.ToString() + "/" + Player.GetLocalPlayer().Inventory.Length.ToString() + " " + GameCommandMenu.TextSlotsUnit;
	    TextRenderer.TitleFont.DrawText(painter, GameCommandMenu.TextTradeTitle, 60, 4, 0);
	    TextRenderer.SmallFont.DrawText(painter, status, 60, FooterY, 0);
    }

    /// <summary>
    /// Acts on the selected row. SelectedIndex2 picks the column: column 0 opens the item menu for
    /// the client session, column 1 handles the front rows, and column 2 (or column 0 for the
    /// remote session) shows a view menu for a back-side item.
    /// </summary>
    void UpdateState()
    {
	    if (SelectedIndex2 == 0 && Equals(GameState.Client))
	    {
		    OpenItemMenu();
		    return;
	    }
	    // Reached for column 1, or for column 0 when this session is neither client nor remote;
	    // the else branch handles column 2 and column 0 for the remote session.
	    if ((SelectedIndex2 != 0 || !Equals(GameState.Remote)) && SelectedIndex2 != 2)
	    {
		    if (SelectedIndex2 == 1)
		    {
			    if (SelectedIndex == ItemCount - 3)
			    {
				    if (IsExpanded)
				    {
					    return;
				    }
				    OpenInputDialog();
			    }
			    else if (SelectedIndex == ItemCount - 2)
			    {
				    // While IsLoaded is set, pressing lock only clears that flag. Otherwise it
				    // toggles IsExpanded, sends trade action 5 when turning it on, and when
				    // turning it off refreshes the screen and banner and then sends action 3.
				    if (!IsLoaded)
				    {
					    IsExpanded = !IsExpanded;
					    if (IsExpanded)
					    {
						    GameClient3.GetInstance().SendTradeAction(5, -1, -1, -1);
					    }
					    else
					    {
						    UpdateScreen();
						    TextBanner.ShowDefaultPinned();
						    GameClient3.GetInstance().SendTradeAction(3, -1, -1, -1);
					    }
				    }
				    else
				    {
					    IsLoaded = false;
				    }
			    }
			    else if (SelectedIndex == ItemCount - 1)
			    {
				    // The confirmation dialog opens only when IsExpanded and IsAnimating are set
				    // and IsLoaded is clear; its buttons carry commands 7002 and 4005.
				    if (IsExpanded && !IsLoaded && IsAnimating)
				    {
					    GameState.ShowConfirmDialog(GameCommandMenu.TextConfirmTradeQuestion, new MenuButton(GameCommandMenu.TextYes, this, 7002, null), new MenuButton(GameCommandMenu.TextNo, this, 4005, null));
				    }
			    }
			    else
			    {
				    if (IsExpanded)
				    {
					    return;
				    }
				    // Front items are always read from the client session's FrontSlots, whichever
				    // session this is.
				    SelectedItem = (ItemInstance)GameState.Client.FrontSlots.PeekItem(SelectedIndex);
				    ObjectList menu = new ObjectList();
				    menu.JoinEntry(new MenuButton(GameCommandMenu.TextView, this, 8000, SelectedItem));
				    if (SelectedItem != null)
				    {
					    // The menu opens at the bottom edge of the selected row; for example,
					    // SelectedIndex 2, RowHeight 40, ScrollOffset 0 and OriginY 50 give y =
					    // 3*40 - 0 + 50 = 170.
					    GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
					    ProcessServerMessage(SelectedItem);
				    }
				    else
				    {
					    ActivePopup = null;
				    }
			    }
		    }
	    }
	    else
	    {
		    if (Equals(GameState.Remote))
		    {
			    SelectedItem = (ItemInstance)GameState.Remote.BackSlots.PeekItem(SelectedIndex);
		    }
		    else
		    {
			    SelectedItem = (ItemInstance)GameState.Client.BackSlots.PeekItem(SelectedIndex);
		    }
		    MathTables.DiscardSignal("toi day select= " + SelectedIndex);
		    ObjectList menu = new ObjectList();
		    menu.JoinEntry(new MenuButton(GameCommandMenu.TextView, this, 8000, SelectedItem));
		    if (SelectedItem != null)
		    {
			    GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
			    ProcessServerMessage(SelectedItem);
		    }
		    else
		    {
			    ActivePopup = null;
		    }
	    }
	    // On touch screens the selection is cleared after the action; the early returns above
	    // leave it in place.
	    if (GameState.IsTouchScreen)
	    {
		    SelectedIndex = -1;
	    }
    }

    /// <summary>
    /// Remembers the shop row a buy popup was opened for, as the other row menus keep it in
    /// PendingIndex.
    /// </summary>
    private void MarkSelected(int index)
    {
        PendingIndex = index;
    }

    /// <summary>
    /// Builds a popup for a text element: its effect name, an active or inactive line, a separator,
    /// and the element's label as the description.
    /// </summary>
    void ShowAnnouncement(TextElement element)
    {
	    string text = "|0|1|" + element.Effect.Name;
	    text += "\n";
	    text = ((!element.IsHighlighted) ? (text + "|3|1|" + GameCommandMenu.TextInactive) : (text + "|4|1|" + GameCommandMenu.TextActive));
	    text += "\n--";
	    string prefix = text;
	    text = prefix + "\n|5|" + GameCommandMenu.TextDescription + ": " + element.Label;
	    ActivePopup = new MessageDialog();
	    LayoutPopup(ActivePopup, text);
	    // The popup refers to the element's effect, so SelectedItem is cleared and no item stays
	    // linked to it.
	    ActiveState = element.Effect;
	    SelectedItem = null;
    }

    /// <summary>
    /// Sizes and places a message popup, clamping its height to the screen and moving it down until
    /// it fits. It also changes the shared GameState.Instance.PopupAnchorY and, when the text needs
    /// scrolling, the static MessageDialog.ScrollPosition.
    /// </summary>
    public void LayoutPopup(MessageDialog popup, string text)
    {
	    popup.HasScrollBar = false;
	    popup.Width = 180;
	    // With PanelX 0 the popup sits at x 3. Otherwise it is moved left by |Width - Margin| + 8;
	    // for example, PanelX 200 and Margin 100 give 3 + 200 - 88 = 115.
	    popup.DrawX = 3 + PanelX - ((PanelX != 0) ? (MathTables.AbsoluteMagnitude(popup.Width - Margin) + 8) : 0);
	    popup.TextLines = TextRenderer.WarningFont.SplitLines(text, popup.Width - AnimationPeriod);
	    popup.ShowDelay = 10000000;
	    popup.TargetNpc = null;
	    popup.ScrollOffset = 7;
	    popup.ContentHeight = BaseHeight - popup.ScrollOffset + popup.TextLines.Length * LineHeight + AnimationPeriod;
	    // Text taller than the screen minus 80 is clamped to that height, and the scroll range
	    // covers the overflow; the range never goes below zero.
	    if (popup.ContentHeight > GameState.Height - 80)
	    {
		    popup.ContentHeight = GameState.Height - 80;
		    popup.MaxScrollValue = popup.TextLines.Length * LineHeight - popup.ContentHeight + ButtonOffsetX;
		    if (popup.MaxScrollValue < 0)
		    {
			    popup.MaxScrollValue = 0;
		    }
		    MessageDialog.ScrollPosition = 0;
		    popup.HasScrollBar = true;
	    }
	    popup.DrawY = GameState.Instance.PopupAnchorY - popup.ContentHeight;
	    // DrawY starts at the anchor minus the content height, so tall content can start above the
	    // top. Each step moves the popup and the shared anchor down by one together until DrawY
	    // reaches AnimationPeriod.
	    while (popup.DrawY < AnimationPeriod)
	    {
		    popup.DrawY++;
		    GameState.Instance.PopupAnchorY++;
	    }
	    popup.TopMargin = 0;
	    popup.LayoutMode = AnimationPeriod;
    }
}
