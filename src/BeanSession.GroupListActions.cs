/*
 * Handles taps on a group list screen, draws its tab header, and sets up a wave animation for a
 * display mode. ProcessSelection reads SelectedIndex (the row) and PreviousRow (the sub-choice
 * within the row). It combines them with the mode flags IsFirstMode, AllowFullList and
 * IsBattleMode and with the current player's clan and Tier. From these it opens a popup of
 * MenuButton entries, shows a confirm prompt, switches list mode, or sends a GameClient3 request.
 * Each MenuButton is built with this object, a numeric command code and the record it acts on.
 * DrawPanel draws either one caption for special modes or the row of tabs, and ConfigureMode fills
 * the wave and sprite state from the Dialogs list before calling UpdateWaves.
 */
using System;
public partial class BeanSession : IValueNotifier, IValueStore
{
	private void ProcessSelection()
	{
		try
		{
			// Both are cleared on every call, so any path that returns early still leaves them
			// null.
			BeanStats = null;
			ActiveState = null;
			MathTables.LogStatus("cSelect= " + PreviousRow.ToString());
			// A negative row means nothing is selected; PreviousRow is reset so a later tap cannot
			// reuse an old sub-choice.
			if (SelectedIndex < 0)
			{
				PreviousRow = -1;
				return;
			}
			// Player without a clan: row 0 acts as a header, and PreviousRow picks which of its
			// actions runs.
			if (Player.GetCurrent().Clan == null)
			{
				if (SelectedIndex == 0)
				{
					if (PreviousRow == 0)
					{
						ShowConfirmDialog2();
					}
					else if (PreviousRow == 1)
					{
						TextBanner.ShowDefaultPinned();
						ConfigureTitle();
						GameClient3.GetInstance().SendRequest(1, -1, null);
					}
				}
				else if (SelectedIndex != -1)
				{
					// Row 1 sends an empty text in first mode; otherwise, in the full list, it
					// asks for confirmation about CurrentMonster with yes (4000) and no (4005)
					// buttons.
					if (SelectedIndex == 1)
					{
						if (IsFirstMode)
						{
							GameClient3.GetInstance().SendText(string.Empty);
						}
						else if (AllowFullList && CurrentMonster != null)
						{
							GameState.ShowConfirm(GameCommandMenu.TextConfirmPrefix + CurrentMonster.Title, new MenuButton(GameCommandMenu.TextConfirmYes, this, 4000, CurrentMonster), new MenuButton(GameCommandMenu.TextConfirmNo, this, 4005, CurrentMonster));
						}
					}
					else if (IsFirstMode)
					{
						// Rows from 2 onward pick an option. The popup opens at the bottom edge of
						// the row, for example row 3 with RowHeight 20, ScrollOffset 10 and
						// OriginY 40 gives y = 4*20-10+40 = 110.
						CurrentMonster = GetSelectedOption();
						if (CurrentMonster != null)
						{
							ObjectList menu = new ObjectList();
							menu.JoinEntry(new MenuButton(GameCommandMenu.TextSelect, this, 4000, CurrentMonster));
							menu.JoinEntry(new MenuButton(GameCommandMenu.TextDetails, this, 4001, CurrentMonster));
							GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
							ShowItemInfo(GetSelectedOption());
						}
					}
					else if (AllowFullList)
					{
						// In the full list, a record under the cursor gets an info popup (8000)
						// and its details are shown.
						CurrentBean = GetItemAtCursor();
						if (CurrentBean != null)
						{
							ObjectList menu = new ObjectList();
							menu.JoinEntry(new MenuButton(GameCommandMenu.TextInfo, this, 8000, CurrentBean));
							GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
							ShowRecordDetails(CurrentBean);
						}
					}
				}
			}
			else if (SelectedIndex == 0)
			{
				// Player in a clan: row 0 is again a header whose sub-choices depend on the
				// current list mode.
				if (IsBattleMode)
				{
					if (PreviousRow == 0)
					{
						// With more than one entry a name dialog opens. Otherwise the view
						// switches to the full list, with two extra rows for the header rows 0 and
						// 1, so 1 entry gives ItemCount 3.
						if (BeanList.ItemCount() > 1)
						{
							ShowNameDialog();
						}
						else
						{
							EntryListSource = null;
							IsFirstMode = false;
							AllowFullList = true;
							IsBattleMode = false;
							ItemCount = BeanList.ItemCount() + 2;
							RefreshLayout4();
						}
					}
					// These are separate ifs rather than else-ifs, but PreviousRow is not changed
					// inside them, so at most one runs.
					if (PreviousRow == 1)
					{
						GameClient3.GetInstance().SendQuery(1, null, -1);
					}
					// Same switch to the full list as above, followed by rebuilding the visible
					// indices for the new row count.
					if (PreviousRow == 2)
					{
						EntryListSource = null;
						IsFirstMode = false;
						AllowFullList = true;
						IsBattleMode = false;
						ItemCount = BeanList.ItemCount() + 2;
						RefreshLayout4();
						BuildVisibleIndices();
					}
				}
				else if (AllowFullList)
				{
					// Sub-choice 0 of the full list switches to battle mode, sizing the rows from
					// PlayerRecord.Players plus the two header rows.
					if (PreviousRow == 0)
					{
						IsFirstMode = false;
						AllowFullList = false;
						IsBattleMode = true;
						ItemCount = PlayerRecord.Players.ItemCount() + 2;
						RefreshLayout4();
					}
					if (PreviousRow == 1)
					{
						// The meaning of the sub-choices shifts with the list size. With more than
						// one entry, 1 cancels, 2 opens input and 3 sends request 3. With one or
						// none, 1 opens input and 2 sends request 3.
						if (BeanList.ItemCount() > 1)
						{
							GameClient3.GetInstance().SendCancel();
						}
						else
						{
							OpenInputDialog();
						}
					}
					if (PreviousRow == 2)
					{
						if (BeanList.ItemCount() > 1)
						{
							OpenInputDialog();
						}
						else
						{
							GameClient3.GetInstance().SendRequest(3, -1, null);
						}
					}
					if (PreviousRow == 3)
					{
						GameClient3.GetInstance().SendRequest(3, -1, null);
					}
				}
			}
			else if (SelectedIndex == 1)
			{
				// In a clan, row 1 only acts in first mode.
				if (IsFirstMode)
				{
					GameClient3.GetInstance().SendText(string.Empty);
				}
			}
			else if (IsFirstMode)
			{
				// Unlike the clanless path, a clan member in first mode only gets a details button
				// (4001).
				CurrentMonster = GetSelectedOption();
				if (CurrentMonster != null)
				{
					ObjectList menu = new ObjectList();
					menu.JoinEntry(new MenuButton(GameCommandMenu.TextDetails, this, 4001, CurrentMonster));
					GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
					ShowItemInfo(GetSelectedOption());
				}
			}
			else if (AllowFullList)
			{
				MathTables.LogStatus("TOI DAY 1");
				CurrentBean = GetItemAtCursor();
				if (CurrentBean != null)
				{
					ObjectList menu = new ObjectList();
					MathTables.LogStatus("TOI DAY 2");
					// With an EntryListSource set, the popup holds only an info button with no
					// record attached.
					if (EntryListSource != null)
					{
						menu.JoinEntry(new MenuButton(GameCommandMenu.TextInfo, this, 8000, null));
						MathTables.LogStatus("TOI DAY 3");
					}
					else if (BeanList != null)
					{
						MathTables.LogStatus("TOI DAY 4");
						MathTables.LogStatus("my role= " + Player.GetCurrent().Tier.ToString());
						// The leader of the record, or a Tier 2 player, gets info here. The next
						// block needs Tier below 2 and a player who is not the leader, so info is
						// never added twice.
						if (Player.GetCurrent().Id == CurrentBean.LeaderId || Player.GetCurrent().Tier == 2)
						{
							menu.JoinEntry(new MenuButton(GameCommandMenu.TextInfo, this, 8000, CurrentBean));
						}
						// Example: a Tier 0 player viewing a Tier 1 record they do not lead gets
						// info, 5001 and 5003, and then 5004 below because 0 < 1.
						if (Player.GetCurrent().Tier < 2 && Player.GetCurrent().Id != CurrentBean.LeaderId)
						{
							MathTables.LogStatus("TOI DAY");
							if (CurrentBean.Tier == 0 || CurrentBean.Tier == 1)
							{
								menu.JoinEntry(new MenuButton(GameCommandMenu.TextInfo, this, 8000, CurrentBean));
							}
							if (CurrentBean.Tier == 2)
							{
								menu.JoinEntry(new MenuButton(GameCommandMenu.TextCommand5002, this, 5002, CurrentBean));
							}
							if (Player.GetCurrent().Tier == 0)
							{
								menu.JoinEntry(new MenuButton(GameCommandMenu.TextCommand5001, this, 5001, CurrentBean));
								if (CurrentBean.Tier == 1)
								{
									menu.JoinEntry(new MenuButton(GameCommandMenu.TextCommand5003, this, 5003, CurrentBean));
								}
							}
						}
						// Added whenever the player's Tier number is lower than the record's,
						// independent of the blocks above.
						if (Player.GetCurrent().Tier < CurrentBean.Tier)
						{
							menu.JoinEntry(new MenuButton(GameCommandMenu.TextCommand5004, this, 5004, CurrentBean));
						}
					}
					GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
					ShowRecordDetails(CurrentBean);
				}
			}
			else if (IsBattleMode)
			{
				// In battle mode, the item's Mode decides the action: mode 0 opens an info popup
				// with a tooltip, mode 1 sends a select, and mode 2 answers.
				CurrentItem = GetCurrentItem();
				if (CurrentItem != null)
				{
					if (CurrentItem.Mode == 0)
					{
						ObjectList menu = new ObjectList();
						menu.JoinEntry(new MenuButton(GameCommandMenu.TextInfo, this, 8000, CurrentItem));
						GameState.Instance.OpenMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
						ShowTooltip(CurrentItem);
					}
					else if (CurrentItem.Mode == 1)
					{
						// Mode 1 skips the request when the item's Rank equals the player's Id, or
						// when there is no sub-choice.
						if (CurrentItem.Rank != Player.GetCurrent().Id && PreviousRow != -1)
						{
							GameClient3.GetInstance().SendSelect(CurrentItem.Id);
						}
					}
					else if (CurrentItem.Mode == 2 && CurrentItem.Notes != null)
					{
						// Mode 2 needs Notes; sub-choice 0 answers with 1 and sub-choice 1 answers
						// with 0.
						if (PreviousRow == 0)
						{
							GameClient3.GetInstance().SendAnswer(CurrentItem.Id, 1);
						}
						else if (PreviousRow == 1)
						{
							GameClient3.GetInstance().SendAnswer(CurrentItem.Id, 0);
						}
					}
				}
			}
			// When the game state asks for a reset, both indices are cleared so the next pass
			// starts with no selection.
			if (GameState.ResetPending)
			{
				PreviousRow = -1;
				SelectedIndex = -1;
			}
		}
		catch (Exception)
		{
			throw;
		}
	}

	/// <summary>
	/// Negative values and 0 to 8 give 0, 9 to 13 map to 4, 1, 5, 3 and 2, and anything above 13
	/// gives 6. For example, 11 returns 5.
	/// </summary>
	public static sbyte MapIndexToCode(int index)
	{
		if (index < 0)
		{
			return 0;
		}
		switch (index)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 8:
			return 0;
		case 9:
			return 4;
		case 10:
			return 1;
		case 11:
			return 5;
		case 12:
			return 3;
		case 13:
			return 2;
		default:
			return 6;
		}
	}

	private void DrawPanel(UiPainter painter)
	{
		// Special modes are checked in this order and the first match wins. Each draws a 1-pixel
		// line at y 78 and one caption centred at y 59, then returns without drawing tabs.
		if (Mode == ItemTypeSpeed || Mode == DefaultRowHeight)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeSpeed, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == DetailPanelWidth)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeDetail, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == 20)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode20, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == ArrowOffset)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextSlot04, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == BadgeOffsetY)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeBadge, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == StateResult)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeResult, OriginX + Width / 2, 59, 2);
			return;
		}
		// This mode and the next two only match while a session is active, and otherwise fall
		// through to later checks or to the tabs.
		if (Mode == CaptionOffset && Equals(GameState.ActiveSession))
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeCaption, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == LineHeight && GameState.ActiveSession != null)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeLine, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == LabelOffset)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeLabel, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == FooterY)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeFooter, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == BaseHeight)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			// This mode shows the CustomTitle set elsewhere instead of a fixed menu text.
			TextRenderer.GlyphDrawer.DrawString(painter, CustomTitle, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == 2 && GameState.ActiveSession != null)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode2, OriginX + Width / 2, 59, 2);
			return;
		}
		if (Mode == 9)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode9, OriginX + Width / 2, 59, 2);
			return;
		}
		// From here on, the caption is centred on the first tab cell (FirstCellX + ColumnWidth /
		// 2) rather than on the panel.
		if (Mode == 3)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode3, FirstCellX + ColumnWidth / 2, 59, 2);
			return;
		}
		if (Mode == ButtonHeight)
		{
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeButton, FirstCellX + ColumnWidth / 2, 59, 2);
			return;
		}
		if (Mode == 4)
		{
			// These modes draw the caption before the line; the result is the same caption and
			// line.
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode4, FirstCellX + ColumnWidth / 2, 59, 2);
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			return;
		}
		if (Mode == 7)
		{
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode7, FirstCellX + ColumnWidth / 2, 59, 2);
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			return;
		}
		if (Mode == ButtonOffsetX)
		{
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextSlot24, FirstCellX + ColumnWidth / 2, 59, 2);
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			return;
		}
		if (Mode == 8)
		{
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextMode8, FirstCellX + ColumnWidth / 2, 59, 2);
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			return;
		}
		if (Mode == AnimationPeriod)
		{
			TextRenderer.GlyphDrawer.DrawString(painter, GameCommandMenu.TextModeAnimation, FirstCellX + ColumnWidth / 2, 59, 2);
			painter.SetColorFromInt(13524492);
			painter.FillRect(PanelX + 1, 78, Margin - 2, 1);
			return;
		}
		// With tab 4 selected and a group count other than 5, the painter is shifted left by
		// BaseX2 before the tabs are drawn.
		if (SelectedIndex2 == 4 && ItemGroups.Length != 5)
		{
			painter.OffsetBy(-BaseX2, 0);
		}
		for (int i = 0; i < ButtonLabels.Length; i++)
		{
			// The selected tab gets its own colour, frame flag 1 and the highlight font; other
			// tabs use the normal font.
			painter.SetColorFromInt((i != SelectedIndex2) ? 16773296 : 6805896);
			MenuItem.DrawGridFrame(painter, FirstCellX + i * ColumnWidth, 52, ColumnWidth - 1, ConfirmKeyCode, (i == SelectedIndex2) ? 1 : 0, true);
			if (i == HoverIndex)
			{
				painter.DrawTexture(MapItemSprite.FlareTexture, FirstCellX + i * ColumnWidth + ColumnWidth / 2, 62, 3);
			}
			TextRenderer renderer = (i != SelectedIndex2) ? TextRenderer.NormalFont : TextRenderer.HighlightFont;
			// A non-empty second label part draws two lines at y 53 and 64; otherwise one line is
			// drawn centred at y 59.
			if (!ButtonLabels[i][1].Equals(string.Empty))
			{
				renderer.DrawString(painter, ButtonLabels[i][0], FirstCellX + i * ColumnWidth + ColumnWidth / 2, 53, 2);
				renderer.DrawString(painter, ButtonLabels[i][1], FirstCellX + i * ColumnWidth + ColumnWidth / 2, 64, 2);
			}
			else
			{
				renderer.DrawString(painter, ButtonLabels[i][0], FirstCellX + i * ColumnWidth + ColumnWidth / 2, 59, 2);
			}
			// In mode 0 with five tabs and a pending level, a flare is drawn on the fourth tab
			// (index 3) on every fourth tick, so it blinks.
			if (Mode == 0 && ButtonLabels.Length == 5 && Level.HasPending && GameState.TickCount % 4 == 0)
			{
				painter.DrawTexture(MapItemSprite.FlareTexture, FirstCellX + 3 * ColumnWidth + ColumnWidth / 2, 77, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
		}
		painter.SetColorFromInt(13524492);
		// This closing line starts at x 1, not PanelX + 1 as in the caption modes.
		painter.FillRect(1, 78, Margin - 2, 1);
	}

	public void ConfigureMode(int mode)
	{
		// A mode outside 0 to 4 keeps the previous WaveCount, heading and sprites, and only resets
		// the shared state below.
		AnimFrame = mode;
		Altitude = 90;
		if (AnimFrame == 0)
		{
			WaveCount = 5;
			Heading = (BaseHeading = 90);
			Lives = 2;
			for (int i = 0; i < Dialogs.ItemCount(); i++)
			{
				ItemInstance item = (ItemInstance)Dialogs.PeekItem(i);
				if (item != null)
				{
					// In mode 0, items whose template Mode equals ButtonHeight set the secondary
					// sprite and all others set the primary one; the last match in the list wins.
					if (item.Template.Mode == ButtonHeight)
					{
						SecondarySprite = item.Template.IconId;
					}
					else
					{
						PrimarySprite = item.Template.IconId;
					}
				}
			}
		}
		else if (AnimFrame == 1)
		{
			WaveCount = 2;
			Heading = (BaseHeading = 0);
			Lives = 1;
			for (int j = 0; j < Dialogs.ItemCount(); j++)
			{
				ItemInstance item2 = (ItemInstance)Dialogs.PeekItem(j);
				if (item2 != null)
				{
					// In mode 1, entry 0 gives the primary sprite and every later non-null entry
					// overwrites the secondary one.
					if (j == 0)
					{
						PrimarySprite = item2.Template.IconId;
					}
					else
					{
						SecondarySprite = item2.Template.IconId;
					}
				}
			}
		}
		else if (AnimFrame == 2)
		{
			WaveCount = 7;
			Heading = (BaseHeading = ConfirmKeyCode);
			Lives = 1;
			for (int k = 0; k < Dialogs.ItemCount(); k++)
			{
				ItemInstance item3 = (ItemInstance)Dialogs.PeekItem(k);
				if (item3 != null)
				{
					PrimarySprite = item3.Template.IconId;
				}
			}
		}
		else if (AnimFrame == 3)
		{
			// Mode 3 anchors the animation at the game state's anchor point before setting one
			// wave.
			BaseX = GameState.AnchorX;
			BaseY = GameState.AnchorY;
			WaveCount = 1;
			Heading = (BaseHeading = 1);
			Lives = 4;
			for (int l = 0; l < Dialogs.ItemCount(); l++)
			{
				ItemInstance item4 = (ItemInstance)Dialogs.PeekItem(l);
				if (item4 != null)
				{
					PrimarySprite = item4.Template.IconId;
				}
			}
		}
		else if (AnimFrame == 4)
		{
			// In mode 4 there is one wave per dialog entry. IconIds runs parallel to Dialogs, and
			// a null entry leaves its slot at 0.
			WaveCount = Dialogs.ItemCount();
			IconIds = new short[WaveCount];
			Heading = (BaseHeading = ConfirmKeyCode);
			Lives = 1;
			for (int m = 0; m < Dialogs.ItemCount(); m++)
			{
				ItemInstance item5 = (ItemInstance)Dialogs.PeekItem(m);
				if (item5 != null)
				{
					IconIds[m] = item5.Template.IconId;
				}
			}
		}
		Sway = 1;
		IsRising = true;
		IsComplete = false;
		IsFinished = false;
		// Integer division: 5 waves give 72 degrees and 7 waves give 51.
		WaveAngleStep = 360 / WaveCount;
		// The per-wave arrays are reallocated to the new WaveCount before UpdateWaves runs, so
		// their length always matches WaveCount.
		WaveY = new int[WaveCount];
		FrameXs = new int[WaveCount];
		FrameYs = new int[WaveCount];
		FrameHeights = new int[WaveCount];
		UpdateWaves();
		HasOverlay = true;
		// The timers restart on every call, so calling this again replays the animation from its
		// start.
		HitStunTimer = AnimationPeriod;
		PhaseTimer = 30;
		ExitTimer = AnimationPeriod;
		ShowGroupText(ActiveGroup, GameCommandMenu.TextSlot15);
	}
}
