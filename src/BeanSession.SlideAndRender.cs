/*
 * Runs one scrolling menu panel of the session. UpdateScroll runs every frame: it eases the
 * horizontal slide (BaseX2 toward DragStartY) and the vertical scroll (ScrollOffset toward
 * ScrollTarget), applies fling momentum, and asks GameClient3 for an adjacent page when the list
 * is pulled more than 50 past either end. When the panel has slid out to Width, it sends any
 * pending selection and empties ItemList. RenderScene shifts the painter by the slide and the
 * panel origin, then chooses a draw routine by Mode and SelectedIndex2. The layout methods restore
 * each tab's scroll from PageScrollOffsets, which UpdateScroll writes back every frame.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	public void OnMenuAction(MenuButton button)
	{
		ItemList.JoinEntry(button);
	}

	public void UpdateScroll()
	{
		// LockDepth counts down by one per frame and stops at zero.
		if (LockDepth > 0)
		{
			LockDepth--;
		}
		// Paging needs all of these: an active touch, this session being the client's current one,
		// HasWarning equal to 2, and more than one page on the current tab.
		if (touchActive && Equals(GameState.Client) && HasWarning == 2 && PageCounts[SelectedIndex2] > 1)
		{
			// A pull above the top requests the previous page and wraps to the last page from page
			// 0. With 3 pages on page 0 it requests page 2. Clearing touchActive means one pull
			// sends one request.
			if (ScrollOffset < -50)
			{
				TextBanner.ShowDefaultPinned();
				touchActive = false;
				if (TabSelections[SelectedIndex2] <= 0)
				{
					GameClient3.GetInstance().SendPageRequest(4, -1, (sbyte)SelectedIndex2, PageCounts[SelectedIndex2] - 1, -1);
				}
				else
				{
					GameClient3.GetInstance().SendPageRequest(4, -1, (sbyte)SelectedIndex2, TabSelections[SelectedIndex2] - 1, -1);
				}
			}
			else if (ScrollOffset > MaxScroll + 50)
			{
				touchActive = false;
				TextBanner.ShowDefaultPinned();
				if (TabSelections[SelectedIndex2] >= PageCounts[SelectedIndex2] - 1)
				{
					GameClient3.GetInstance().SendPageRequest(4, -1, (sbyte)SelectedIndex2, 0, -1);
				}
				else
				{
					GameClient3.GetInstance().SendPageRequest(4, -1, (sbyte)SelectedIndex2, TabSelections[SelectedIndex2] + 1, -1);
				}
			}
		}
		if (BaseX2 != DragStartY && !IsLocked2)
		{
			// The difference is multiplied by 4 and accumulated, and an eighth of the accumulator
			// is applied. For a gap of 100 that is a step of 400, so BaseX2 moves 50, about half
			// the gap. The accumulator is then masked with BaseHeight before the next frame.
			SlideStep = DragStartY - BaseX2 << 2;
			SlideAccum += SlideStep;
			BaseX2 += SlideAccum >> 3;
			SlideAccum &= BaseHeight;
		}
		// Snapping within AnimationPeriod keeps the integer easing from creeping toward the target
		// without ever landing on it.
		if (MathUtil.Abs(DragStartY - BaseX2) < AnimationPeriod)
		{
			BaseX2 = DragStartY;
		}
		// IsClosing acts once: it retargets the slide to Width, which starts the slide-out that
		// the next block detects.
		if (IsClosing)
		{
			IsClosing = false;
			DragStartY = Width;
		}
		if (DragStartY >= Width - AnimationPeriod && BaseX2 >= Width - AnimationPeriod && State == 0)
		{
			IsActive = false;
			ClearSelections();
			if (HasPendingReturn)
			{
				HasPendingReturn = false;
				// A pending return is sent only for a positive AccountId and a StatusCode other
				// than ButtonHeight. Mode 3 sends SendSelectItem to the server; Mode equal to
				// ButtonHeight routes locally through CommandRouter.
				if (Player.GetMyPlayer().AccountId > 0L && Player.GetMyPlayer().StatusCode != ButtonHeight)
				{
					TextBanner.ShowDefaultPinned();
					if (Mode == 3)
					{
						GameClient3.GetInstance().SendSelectItem(SelectedIndex, -1);
					}
					else if (Mode == ButtonHeight)
					{
						CommandRouter.Route(SelectedIndex);
					}
				}
			}
			if (IsDirty)
			{
				IsDirty = false;
				// The first offset entries of ItemList have no string in OptionValues. For
				// example, with 5 items and 3 values, offset is 2: SelectedIndex 1 stores 1, and
				// SelectedIndex 3 parses OptionValues[1]. short.Parse throws on a non-numeric
				// value.
				int offset = ItemList.ItemCount() - OptionValues.ItemCount();
				if (Player.GetMyPlayer().ActiveItem != null)
				{
					if (SelectedIndex - offset < 0)
					{
						Player.GetMyPlayer().ActiveItem.OptionValue = SelectedIndex;
					}
					else
					{
						Player.GetMyPlayer().ActiveItem.OptionValue = short.Parse((string)OptionValues.PeekItem(SelectedIndex - offset));
					}
				}
				((MenuButton)ItemList.PeekItem(SelectedIndex)).RefreshAndNotifyCalm();
			}

			// This runs after the selected MenuButton has been peeked and refreshed, because
			// PeekItem needs the entries still present.
			ItemList.EmptyAll();
			GameStateRef = null;
		}
		if (ResetCounter != 0 && !IsLocked2)
		{
			// ResetCounter is a fling velocity in hundredths per frame, clamped to 0..MaxScroll.
			// ScrollOffset is set directly only when the target is in range; at the ends the
			// easing below carries it.
			ScrollTarget += ResetCounter / 100;
			if (ScrollTarget < 0)
			{
				ScrollTarget = 0;
			}
			else if (ScrollTarget > MaxScroll)
			{
				ScrollTarget = MaxScroll;
			}
			else
			{
				ScrollOffset = ScrollTarget;
			}
			// Decay multiplies by 9/AnimationPeriod each frame. With a period of 10, 1000 becomes
			// 900 and then 810. Momentum stops once its magnitude is under 100.
			ResetCounter = ResetCounter * 9 / AnimationPeriod;
			if (ResetCounter < 100 && ResetCounter > -100)
			{
				ResetCounter = 0;
			}
		}
		if (ScrollOffset != ScrollTarget && !IsLocked2)
		{
			// This is the same easing as the slide but applies a sixteenth of the accumulator,
			// about a quarter of the gap per frame. A gap of 80 gives a step of 320 and a move of
			// 20.
			ScrollStep = ScrollTarget - ScrollOffset << 2;
			ScrollAccum += ScrollStep;
			ScrollOffset += ScrollAccum >> 4;
			ScrollAccum &= BaseHeight;
		}
		// The position is saved per tab so that RefreshLayout3 and ReloadData can restore it.
		PageScrollOffsets[SelectedIndex2] = ScrollOffset;
	}

	private void DrawItems2(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);

		// Rows are laid out at OriginY + i*RowHeight in list space; moving the painter up by
		// ScrollOffset makes them scroll.
		painter.OffsetBy(1, -ScrollOffset);
		
		painter.SetColorFromInt(0);
		for(int i=0; i<ItemCount; i++) {
			int x = OriginX - 9;
			int y = OriginY + i * RowHeight;
			int w = Width - 18 - 60;
			int h = RowHeight - 0;
			
			int x2 =OriginX ;
			int y2 =OriginY + i * RowHeight ;
			int w2 =-58 ;
			int h2 =RowHeight - 1 ;
			
			// y - ScrollOffset is the row's screen position. Only rows between one row above the
			// top and the bottom edge are drawn.
			if(y - ScrollOffset <= OriginY + Height2 && y - ScrollOffset >= OriginY - RowHeight) {

				painter.SetColorFromInt(i != SelectedIndex? 185 : 78);//nền
				painter.DrawFilledRect(x, y, w, h);  
				
				// A second rectangle at the row's left edge, colored by whether the row is
				// selected.
				painter.SetColorFromInt(i != SelectedIndex? 67 : 123);
				painter.FillRect(x2, y2, w2, h2);
				
				
				// A null item leaves the row with only its background rectangles.
				ItemInstance item = (ItemInstance)ItemSource.FetchItem(i);
				if(item != null) {
					TextRenderer.TitleFont.DrawOutlined(painter, item.Template.Name, x + 3, y + 0, 1);
					
					string text = string.Empty;
					if(item.Options != null && item.Options.Length >= 0) {
					
					// The second option's text is added only when the first option exists, the
					// second option's definition id is not -37, and the first option's id is not
					// -26.
					if(item.Options.Length > 1 && item.Options[0] != null && (item.Options[1].Definition.Id != -37 && item.Options[0].Definition.Id != -26 )) {
							text += item.Options[1].GetText();
						}
						
						TextRenderer.SmallFont.DrawTextLine(painter, text, x + 5, y + 94, 1);
						
						// The icon is placed a fifth of w2 across and a seventh of h2 down from
						// the second rectangle.
						SpriteCache.DrawEntry(painter, item.Template.IconId, x2 + w2/5, y2 + h2/7, 1,1);
					}
				}
			}
		}
		DrawScrollMarkers(painter);
	}
	
	public void RefreshLayout3() {		
		int count = ItemSource.ItemCount();
		ItemCount = count;
		
		// For example, 10 rows of 30 in a Height2 of 200 give MaxScroll 100. If the rows fit,
		// MaxScroll is clamped to 0.
		MaxScroll = ItemCount * RowHeight - Height2;
		if(MaxScroll < 0) {
			MaxScroll = 0;
		}

		// The tab's saved offset is restored, then clamped into 0..MaxScroll, because the item
		// count may have shrunk since it was saved.
		ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];

		if(ScrollOffset < 0) {
			ScrollOffset = ScrollTarget = 0;
		}
		if(ScrollOffset > MaxScroll) {
			ScrollOffset = ScrollTarget = MaxScroll;
		}
		// With zero items this sets SelectedIndex to -1.
		if(SelectedIndex > ItemCount - 1) {
			SelectedIndex = ItemCount - 1;
		}
        // Setting both slide values to 0 shows the panel in place with no easing.
        BaseX2 = DragStartY = 0;

	}

	private void InitializeLayout2() {
		RowHeight = DefaultRowHeight;
		
		ItemCount = ItemNames.Length;
		
		MaxScroll = ItemCount * RowHeight - Height2;
		
		ScrollOffset = ScrollTarget = 0;
		
		// Touch devices start with no row selected (-1) until a tap; other devices start on row 0.
		SelectedIndex = GameState.IsTouchDevice ? -1 : 0;
	}

	private void PushOptionMenu() {
		ObjectList context = new ObjectList();
		// The one-entry menu's button notifies the automation controller with code 4 and carries
		// the item at the current tab and row.
		context.JoinEntry(new MenuButton("Mở max", (IValueNotifier)AutomationController2.GetPeanController(), 4, Player.GetMyPlayer().ItemsByTab[SelectedIndex2] [SelectedIndex]));
		
		GameState.Instance.OpenMenu(context, 3);
	}
	
	public void NoOpHandler() {
		
	}

	private void HandleScrollInput() {
		// The key indices depend on the platform, and each press scrolls 5.
		if (GameState.KeysPressed[Main.isPC ? CancelAction: 2]) {
			TextScroll -= 5;
		}
		if (GameState.KeysPressed[Main.isPC ? ArrowOffset: 8]) {
			TextScroll += 5;
		}
		if(TextScroll < 0) {
			TextScroll = 0;
		}
		// The upper limit is the text height minus the area left after 60 is reserved. For
		// example, 20 lines of 15 with Height2 200 give 300 - 140 = 160.
		int heightPath = LineCounter * LineHeight - (Height2- 60);
		if(heightPath < 0) {
			heightPath = 0;
		}
		if(TextScroll > heightPath) {
			TextScroll = heightPath;
		}

		// On touch devices the animation keeps its own scroll; on other devices it follows
		// TextScroll.
		if(Animation != null) {
			if(!GameState.IsTouchDevice) {
				Animation.ScrollOffset = TextScroll;
			}
			Animation.Update();
		}
		int buttonX = OriginX + Width / 2 - 35;
		// On screens 300 tall or less the button sits BaseHeight plus BaseHeight above the bottom;
		// otherwise 20 plus BaseHeight. The hit area is 30 tall.
		int topY = GameState.ScreenHeight <= 300 ? BaseHeight : 20;
		int button_bounds = OriginY + Height2 - topY - BaseHeight;

		int touchX = GameState.PointerX;
		int touchY = GameState.PointerY;

		// Variant returns to -1 every frame and is 1 only while the pointer is on the button and
		// the animation is not panning.
		Variant = -1;
		if (IsMapEnabled && !Level.GetInstance().IsBusy && touchX >= buttonX && touchX <= buttonX + DetailPanelWidth
			&& touchY >= button_bounds && touchY <= button_bounds + 30
		) {
			if (Animation == null || !Animation.Panning) {
				Variant = 1;	
				if(GameState.PointerReleased) {
					SettingsMenu.GetInstance().PlayCueSound();
					
					// Clearing the pointer keeps this release from also reaching other controls in
					// the same frame.
					ActionDelay = 2;
					
					GameState.ClearPointer();
				}
			}
		}
	}

	public static TextRenderer TextStyleFromIndex(int index)
	{
		// Index 6 and any index not listed fall back to DefaultFont.
		TextRenderer result = TextRenderer.DefaultFont;
		switch (index)
		{
		case -1:
			result = TextRenderer.DefaultFont;
			break;
		case 0:
			result = TextRenderer.GlyphDrawer;
			break;
		case 1:
			result = TextRenderer.HighlightFont;
			break;
		case 2:
			result = TextRenderer.AccentFont;
			break;
		case 3:
			result = TextRenderer.SecondaryFont;
			break;
		case 4:
			result = TextRenderer.MutedFont;
			break;
		case 5:
			result = TextRenderer.SmallFont;
			break;
		case 7:
			result = TextRenderer.WarningFont;
			break;
		case 8:
			result = TextRenderer.PrimaryFont;
			break;
		}
		return result;
	}

	private void DispatchActivity()
	{
		UnityEngine.Debug.Log("activity: " + SelectedIndex);
		// A negative selection means nothing is chosen, as on touch before a tap.
		if (SelectedIndex < 0)
		{
			return;
		}
		UpdateScreen();
		// Only rows 0 (attendance) and 1 (daily reward) open a page; other rows do nothing after
		// UpdateScreen.
		switch (SelectedIndex)
		{
		case 0:
			AttendancePage.ObtainInstance().Enter();
			break;
		case 1:
			DailyRewardPanel.EnsureInstance().Enter();
			break;
		}
	}

	public void BroadcastMessage(int ownerId, string message)
	{
		// Chat bubbles are skipped once AnimFrame reaches 7.
		if (AnimFrame >= 7)
		{
			return;
		}
		// The loop starts at 1, so the actor at index 0 is never checked. Every actor with a
		// matching owner shows the message, not only the first one.
		for (int i = 1; i < Level.Actors.Size(); i++)
		{
			AnimatedSprite sprite = (AnimatedSprite)Level.Actors.InspectItem(i);
			if (sprite.State.OwnerId == ownerId)
			{
				sprite.ShowChat(message);
			}
		}
	}

	public void ResetState2()
	{
		Mode = ConfirmKeyCode;
		SetupLayout(0);
		ResetScroll2();
		// The tab index is cleared after SetupLayout(0) and ResetScroll2 have run.
		SelectedIndex2 = 0;
	}

	private void ResetScroll()
	{
		TextScroll = 0;
	}

	public void RenderScene(UiPainter painter)
	{
		// The painter's current offset is cancelled and the global UiPainter.ScrollOffset is
		// added. Then the slide (-BaseX2) and the panel origin are applied.
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY() + UiPainter.ScrollOffset);
		painter.OffsetBy(-BaseX2, 0);
		painter.OffsetBy(PanelX, Direction);
		// While the client has an outcome other than -1, only Draw4 runs, and only for this
		// session.
		if (GameState.Client.Outcome != -1)
		{
			if (Equals(GameState.Client))
			{
				Draw4(painter);
			}
			return;
		}
		GameState.FrameDrawer.DrawFrame(PanelX, Direction, Margin, Height, painter);
		DrawPanel3(painter);
		DrawFrame(painter);
		DrawPanel(painter);
		// Mode picks the screen and SelectedIndex2 picks the tab within it. Modes 5, 6 and any
		// unlisted mode draw only the common frame and the overlays.
		switch (Mode)
		{
		case 9:
			DrawEntries(painter);
			break;
		case 21:
			if (SelectedIndex2 == 0)
			{
				RenderItems(painter);
			}
			if (SelectedIndex2 == 1)
			{
				DrawTextList(painter);
			}
			if (SelectedIndex2 == 2)
			{
				DrawInventoryPages(painter);
			}
			break;
		case 24:
			PaintSkillList(painter);
			break;
		case 23:
			DrawSlotList(painter);
			break;
		case 0:
			if (SelectedIndex2 == 0)
			{
				Draw2(painter);
			}
			if (SelectedIndex2 == 1)
			{
				// Drawing tab 1 arms NeedCardScroll, so the next time tab 2 is drawn,
				// ScrollByHeight runs once with the card count.
				NeedCardScroll = true;
				DrawInventoryPages(painter);
			}
			if (SelectedIndex2 == 2)
			{
				if (NeedCardScroll)
				{
					ScrollByHeight(Player.GetMyPlayer().Cards.Length, true);
					NeedCardScroll = false;
				}
				DrawCards(painter);
			}
			if (SelectedIndex2 == 3)
			{
				DrawRows(painter);
			}
			if (SelectedIndex2 == 4)
			{
				// Tab 4 uses group tabs only when there are exactly five groups.
				if (ItemGroups.Length == 5)
				{
					PaintItemLabels(painter);
				}
				else
				{
					DrawPanel2(painter);
				}
			}
			if (SelectedIndex2 == 5)
			{
				PaintItemLabels(painter);
			}
			break;
		case 2:
			if (SelectedIndex2 == 0)
			{
				DrawInventory(painter);
			}
			if (SelectedIndex2 == 1)
			{
				DrawInventoryPages(painter);
			}
			break;
		case 3:
			DrawList(painter);
			break;
		case 1:
			DrawLevel(painter);
			break;
		case 25:
			DrawList3(painter);
			break;
		case 4:
			DrawMapSlots(painter);
			break;
		case 7:
			DrawInventoryPages(painter);
			break;
		case 17:
			DrawLevel(painter);
			break;
		case 8:
			DrawItemList2(painter);
			break;
		case 10:
			DrawItemList(painter);
			break;
		case 11:
			DrawSlots(painter);
			break;
		case 16:
			DrawItems3(painter);
			break;
		case 15:
			Draw(painter);
			break;
		case 12:
			if (SelectedIndex2 == 0)
			{
				DrawZones(painter);
			}
			if (SelectedIndex2 == 1)
			{
				DrawInventoryPages(painter);
			}
			break;
		case 13:
			if (SelectedIndex2 == 0)
			{
				if (Equals(GameState.Client))
				{
					DrawInventoryPages(painter);
				}
				else
				{
					DrawSlot(painter, false);
				}
			}
			if (SelectedIndex2 == 1)
			{
				DrawSlot(painter, true);
			}
			if (SelectedIndex2 == 2)
			{
				DrawSlot(painter, false);
			}
			break;
		case 14:
			DrawLabels(painter);
			break;
		case 18:
			DrawItemList3(painter);
			break;
		case 19:
			PaintOptionList(painter);
			break;
		case 20:
			DrawList2(painter);
			break;
		case 22:
			OnDetailClick(painter);
			break;
		case 70:
			DrawSlots2(painter);
			break;
		case 5:
		case 6:
			break;
		}
		Level.DrawEffects(painter);
		Draw3(painter);
		// The dialog is drawn only when the slide has settled on its target.
		if (BaseX2 == DragStartY)
		{
			Dialog2.DrawStandard(painter);
		}
		if (Child != null && Child.IsAnimating)
		{
			Child.DispatchDrawThird(painter);
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.OffsetBy(PanelX, Direction);
		painter.OffsetBy(-BaseX2, 0);
	}

	public void DrawWrappedText(UiPainter painter, TextRenderer font, string[] lines, string text, int x, int y, int align)
	{
		for (int i = 0; i < lines.Length; i++)
		{
			string line = lines[i];
			// A line starting with c0, c1 or c2 switches the font and drops that prefix. The new
			// font stays for the following lines too. Any other line starting with "c" is drawn
			// unchanged.
			if (line.StartsWith("c"))
			{
				if (line.StartsWith("c0"))
				{
					line = line.Substring(2);
					font = TextRenderer.GlyphDrawer;
				}
				else if (line.StartsWith("c1"))
				{
					line = line.Substring(2);
					font = TextRenderer.PrimaryFont;
				}
				else if (line.StartsWith("c2"))
				{
					line = line.Substring(2);
					font = TextRenderer.HighlightFont;
				}
			}
			if (i == 0)
			{
				font.DrawString(painter, line, x, y, align);
				continue;
			}
			// Only lines within 30 of ScrollPivot are drawn, but skipped lines still advance y so
			// later lines keep their positions.
			if (i < ScrollPivot + 30 && i > ScrollPivot - 30)
			{
				font.DrawString(painter, line, x, y += LineHeight, align);
			}
			else
			{
				y += LineHeight;
			}
			// Lines after the first add to CurrentY and LineCounter, and HandleScrollInput uses
			// LineCounter for its scroll limit.
			CurrentY += LineHeight;
			LineCounter++;
		}
	}

	public int GetDisplayIndex()
	{
		if (Player.GetMyPlayer().CurrentMap == null)
		{
			return -1;
		}
		// The row of SlotIds and SlotXs is chosen by TileMapRenderer.SoundVolume. For example, if
		// that row of SlotIds is [5, 9] and the map's region is 9, the result is SlotXs[row][1].
		// The method returns -1 when there is no map or no match.
		for (int i = 0; i < SlotIds[(int)TileMapRenderer.SoundVolume].Length; i++)
		{
			if (Level.MapRegions[Player.GetMyPlayer().CurrentMap.MapId] == SlotIds[(int)TileMapRenderer.SoundVolume][i])
			{
				return SlotXs[(int)TileMapRenderer.SoundVolume][i];
			}
		}
		return -1;
	}

	private void ReloadData()
	{
		SettingsMenu.GetInstance().BuildOptionKeys();
		// This uses the same clamping as RefreshLayout3 but counts ItemLabels and also resets the
		// selection.
		ItemCount = ItemLabels.Length;
		RowHeight = DefaultRowHeight;
		SelectedIndex = (GameState.IsTouchDevice ? (-1) : 0);
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
		if (ScrollOffset < 0)
		{
			ScrollOffset = ScrollTarget = 0;
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = ScrollTarget = MaxScroll;
		}
	}

	private void DrawEntries(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		painter.SetColorFromInt(0);
		// An empty list shows TextNoItems centered in the list area.
		if (ItemCount == 0)
		{
			TextRenderer.TitleFont.DrawString(painter, GameCommandMenu.TextNoItems, OriginX + Width / 2, OriginY + Height2 / 2 - TextRenderer.DefaultFont.GetHeight() / 2, 2);
			return;
		}
		// Nothing is drawn until MenuSlots matches ItemCount in length.
		if (Player.GetMyPlayer().MenuSlots == null || Player.GetMyPlayer().MenuSlots.Length != ItemCount)
		{
			return;
		}
		for (int i = 0; i < ItemCount; i++)
		{
			int x = OriginX;
			int y = OriginY + i * RowHeight;
			int w = Width;
			int h = RowHeight - 1;
			MenuSlot slot = Player.GetMyPlayer().MenuSlots[i];
			// The highlight color is used only for the selected row when the slot is both reached
			// and claimed, or neither.
			painter.SetColorFromInt((i != SelectedIndex || slot == null || ((slot.IsClaimed || slot.IsReached) && (!slot.IsClaimed || !slot.IsReached))) ? 15196114 : 16383818);
			painter.FillRect(x, y, w, h);
			if (slot == null)
			{
				continue;
			}
			// A slot has three states. Not reached shows title, reward and description. Reached
			// but unclaimed shows the reward and a claim label. Reached and claimed is drawn
			// muted.
			if (!slot.IsReached)
			{
				TextRenderer.DefaultFont.DrawString(painter, slot.Title, x + 5, y, 0);
				TextRenderer.MutedFont.DrawString(painter, slot.Reward + " " + GameCommandMenu.TextCurrency, x + w - 5, y, 1);
				TextRenderer.SecondaryFont.DrawString(painter, slot.Description, x + 5, y + LabelOffset, 0);
			}
			else if (slot.IsReached && !slot.IsClaimed)
			{
				TextRenderer.DefaultFont.DrawString(painter, slot.Title, x + 5, y, 0);
				TextRenderer.SmallFont.DrawString(painter, GameCommandMenu.TextRewardPrefix + slot.Reward + " " + GameCommandMenu.TextCurrency, x + 5, y + LabelOffset, 0);
				// The selected row shows outlined claim text and skips the button texture.
				if (i == SelectedIndex)
				{
					TextRenderer.OutlineFont.DrawString(painter, GameCommandMenu.TextClaim, x + w - 20, y + 6, 2);
					TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextClaim, x + w - 20, y + 6, 2);
					continue;
				}
				painter.DrawTexture(Level.ButtonTexture, x + w - 20, y + h / 2, RecordKeys.FlagMaskSeven);
				TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextClaim, x + w - 20, y + 6, 2);
			}
			else if (slot.IsReached && slot.IsClaimed)
			{
				TextRenderer.MutedFont.DrawString(painter, slot.Title, x + 5, y, 0);
				TextRenderer.MutedFont.DrawString(painter, slot.Description, x + 5, y + LabelOffset, 0);
			}
		}
		DrawScrollMarkers(painter);
	}

	public void ShowPopup(string title, string hint)
	{
		// The dialog is created once and reused. Its input box sits 35 plus the shared panel's
		// input height above the bottom, and it reports to GameState.Client.
		if (Dialog == null)
		{
			Dialog = new ChatWindow();
			Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
			Dialog.BuildLayout();
			Dialog.Listener = GameState.Client;
		}
		Dialog.TitlePrefix = title;
		Dialog.InputBox.EmptyHint = hint;
		Dialog.ChannelName=string.Empty;
		Dialog.IsActive = true;
		// Every call resets the title, hint and channel and sets numeric input of at most 9
		// characters.
		Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
		Dialog.InputBox.SetMaxLength(9);
		if (GameState.IsTouchDevice)
		{
			Dialog.InputBox.OnPause();
		}
		if (Main.isWindowsPhone)
		{
			Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
		}
		if (!Main.isPC)
		{
			Dialog.ShowChatPreview(this, string.Empty);
		}
	}
}
