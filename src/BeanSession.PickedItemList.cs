/*
 * Paints and drives a paged session panel: DrawZones draws a clipped, scrolled list of queued
 * items, each with a colour tile, a name with upgrade suffix and option text, and ends with an
 * extra load-more row. DrawScoreHeader and DrawItemDetails paint the rank, score and price panel
 * beside the list. RecalculateScroll2 sets the shared scroll state (ScrollOffset, ScrollTarget,
 * MaxScroll, RowHeight) that drawing reads, so it must run after the row count changes and before
 * the next draw. SelectedIndex2 picks the active page and routes actions in HandleStateAction and
 * RunStateUpdate, while SelectedIndex picks the row. ProcessScrollInput and ScrollSelection turn
 * held keys, pointer drags and key presses into clamped cursor, offset and page values, and can
 * pass focus to the secondary session that ResetMenu creates on wide screens.
 */
using System;
using UnityEngine;

public partial class BeanSession : IValueNotifier, IValueStore
{
	private void DrawZones(UiPainter painter)
	{
		painter.SetColorFromInt(16711680);
		// Clipping and shifting by ScrollOffset let rows be laid out in unscrolled list
		// coordinates; rows far outside the clip are still skipped below so they are not drawn at
		// all.
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(0, -ScrollOffset);
		// With no queued items, the ItemIcons lines are drawn as a block centred in the area, one
		// ButtonHeight apart, and the method returns before the scroll markers. For example, 3
		// lines with ButtonHeight 20 start 30 above the centre, plus 5.
		if (this.Dialogs.ItemCount() == 0)
		{
			if (this.ItemIcons != null)
			{
				for (int i = 0; i < this.ItemIcons.Length; i++)
				{
					TextRenderer.GlyphDrawer.DrawText(painter, this.ItemIcons[i], this.OriginX + this.Width / 2, this.OriginY + this.Height2 / 2 - this.ItemIcons.Length * ButtonHeight / 2 + i * ButtonHeight + 5, 2);
				}
			}
			return;
		}
		// Runs one past ItemCount, and that extra index is the load-more button row.
		for (int i = 0; i < this.Dialogs.ItemCount() + 1; i++)
		{
			// Each row has a 34-pixel tile at OriginX and a text area starting 36 pixels in; the
			// one-pixel height reduction leaves a gap between rows.
			int rowX = this.OriginX + 36;
			int rowY = this.OriginY + i * this.RowHeight;
			int rowWidth = this.Width - 36;
			int rowHeight = this.RowHeight - 1;
			int iconX = this.OriginX;
			int iconY = this.OriginY + i * this.RowHeight;
			int iconWidth = 34;
			int iconHeight = this.RowHeight - 1;
			// A row is drawn only if its scrolled top lies between one row above the clip and the
			// clip's bottom. Example: OriginY 40, Height2 200, RowHeight 30, ScrollOffset 60; row
			// 3 at rowY 130 scrolls to 70 and is drawn, row 10 at 340 scrolls to 280, past 240,
			// and is skipped.
			if (rowY - this.ScrollOffset <= this.OriginY + this.Height2 && rowY - this.ScrollOffset >= this.OriginY - this.RowHeight)
			{
				if (i == this.Dialogs.ItemCount())
				{
					if (this.Dialogs.ItemCount() > 0)
					{
						// In key mode the selected load-more row gets a full-width band; the
						// pressed button art shows when the row is selected and PendingAction is
						// 1, or whenever it is selected in key mode.
						if (!GameState.IsTouchMode && i == this.SelectedIndex)
						{
							painter.SetColorFromInt(16383818);
							painter.FillRect(iconX, rowY, this.Width, rowHeight + 2);
						}
						if ((i == this.SelectedIndex && this.PendingAction == 1) || (!GameState.IsTouchMode && i == this.SelectedIndex))
						{
							painter.DrawTexture(Level.ButtonPressedImage, this.OriginX + this.Width / 2, rowY + rowHeight / 2 + 1, RecordKeys.FlagMaskSeven);
							TextRenderer.HighlightDrawer.DrawText(painter, GameCommandMenu.LoadMoreText, this.OriginX + this.Width / 2, rowY + rowHeight / 2 - 4, 2);
						}
						else
						{
							painter.DrawTexture(Level.ButtonImage, this.OriginX + this.Width / 2, rowY + rowHeight / 2 + 1, RecordKeys.FlagMaskSeven);
							TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.LoadMoreText, this.OriginX + this.Width / 2, rowY + rowHeight / 2 - 4, 2);
						}
					}
				}
				else
				{
					// Selected rows use the highlight fill and tile colour pair, other rows the
					// normal pair.
					painter.SetColorFromInt((i == this.SelectedIndex) ? 16383818 : 15196114);
					painter.FillRect(rowX, rowY, rowWidth, rowHeight);
					painter.SetColorFromInt((i == this.SelectedIndex) ? 9541120 : 9993045);
					ItemInstance item = (ItemInstance)this.Dialogs.PeekItem(i);
					if (item != null)
					{
						// An option with template id 72 and a positive Param overrides the tile
						// colour through MapIndexToCode then MapKeyToCode; a result of -1 keeps
						// the colour set above, and the last matching option wins.
						for (int j = 0; j < item.Options.Length; j++)
						{
							if (item.Options[j].Template.Id == 72 && item.Options[j].Param > 0)
							{
								sbyte colorIndex = MapIndexToCode(item.Options[j].Param);
								if (MapKeyToCode(colorIndex) != -1)
								{
									painter.SetColorFromInt((i == this.SelectedIndex) ? MapKeyToCode(colorIndex) : MapKeyToCode(colorIndex));
								}
							}
						}
					}
					painter.FillRect(iconX, iconY, iconWidth, iconHeight);
					if (item != null)
					{
						// Template id 72 also appends the level to the name, so Param 5 gives
						// "Title [+5]"; id 41 with Param 1 to 4 picks a name style through
						// TextStyleFromIndex, and any other value keeps NameDrawer.
						string levelSuffix = string.Empty;
						TextRenderer nameStyle = TextRenderer.NameDrawer;
						if (item.Options != null)
						{
							for (int k = 0; k < item.Options.Length; k++)
							{
								if (item.Options[k].Template.Id == 72)
								{
									levelSuffix = " [+" + item.Options[k].Param.ToString() + "]";
								}
								if (item.Options[k].Template.Id == 41)
								{
									if (item.Options[k].Param == 1)
									{
										nameStyle = TextStyleFromIndex(0);
									}
									else if (item.Options[k].Param == 2)
									{
										nameStyle = TextStyleFromIndex(2);
									}
									else if (item.Options[k].Param == 3)
									{
										nameStyle = TextStyleFromIndex(8);
									}
									else if (item.Options[k].Param == 4)
									{
										nameStyle = TextStyleFromIndex(7);
									}
								}
							}
						}
						nameStyle.DrawText(painter, item.Template.Title + levelSuffix, rowX + 5, rowY + 1, 0);
						string optionsText = string.Empty;
						// Option text joins each option's Describe() output with commas, leaving
						// out null entries and template ids 102 and 107; the first option is added
						// without a leading comma.
						if (item.Options != null && item.Options.Length != 0 && item.Options[0] != null && item.Options[0].Template.Id != 102 && item.Options[0].Template.Id != 107)
						{
							optionsText += item.Options[0].Describe();
						}
						TextRenderer optionStyle = TextRenderer.OptionDrawer;
						// A negative CalculatedValue draws the option text in the warning style,
						// except for templates whose Mode is 5.
						if (item.CalculatedValue < 0 && item.Template.Mode != 5)
						{
							optionStyle = TextRenderer.WarningDrawer;
						}
						if (item.Options != null && item.Options.Length > 1)
						{
							for (int l = 1; l < item.Options.Length; l++)
							{
								if (item.Options[l] != null && item.Options[l].Template.Id != 102 && item.Options[l].Template.Id != 107)
								{
									optionsText = string.Concat(new string[]
									{
										optionsText,
										",",
										item.Options[l].Describe()
									});
								}
							}
						}
						optionStyle.DrawText(painter, optionsText, rowX + 5, rowY + LabelOffset, 0);
						SpriteCache.DrawSlot(painter, (int)item.Template.IconId, iconX + iconWidth / 2, iconY + iconHeight / 2, 0, 3);
						if (item.Options != null)
						{
							// Effects are drawn for every option first and only then is each
							// option passed to HandleCommand, so command drawing lands on top of
							// all effects.
							for (int m = 0; m < item.Options.Length; m++)
							{
								this.HandleCommand(painter, item.Options[m].Template.Id, item.Options[m].Param, iconX, iconY, iconWidth, iconHeight);
							}
							for (int n = 0; n < item.Options.Length; n++)
							{
								this.HandleCommand(painter, item.Options[n].Template.Id, item.Options[n].Param, iconX, iconY, iconWidth, iconHeight);
							}
						}
						// Grades above 1 are drawn right-aligned at the tile's bottom-right
						// corner.
						if (item.Grade > 1)
						{
							TextRenderer.SmallDrawer.DrawText(painter, string.Empty + item.Grade.ToString(), iconX + iconWidth, iconY + iconHeight - TextRenderer.SmallDrawer.GetHeight(), 1);
						}
					}
				}
			}
		}
		this.DrawScrollMarkers(painter);
	}
	/// <summary>
	/// All four header lines centre on PanelX + 45 + (Margin - 50) / 2. The score lines jitter
	/// while FrameCount % 20 exceeds AnimationPeriod, because FrameCount % 4 / 2 cycles 0, 0, 1, 1
	/// and shifts x by up to one pixel.
	/// </summary>
	private void DrawScoreHeader(UiPainter painter)
	{
		TextRenderer.TitleDrawer.DrawText(painter, "Top " + Player.GetStats().Rank.ToString(), this.PanelX + 45 + (this.Margin - 50) / 2, 2, 2);
		TextRenderer.SmallDrawer.DrawText(painter, GameCommandMenu.RankingText, this.PanelX + 45 + (this.Margin - 50) / 2, ButtonHeight, 2);
		TextRenderer.TitleDrawer.DrawText(painter, string.Empty + TextTimeHelpers.FormatThousandsDecimal(Player.GetStats().Score), this.PanelX + ((GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0) + 45 + (this.Margin - 50) / 2, 26, 2);
		TextRenderer.SmallDrawer.DrawText(painter, GameCommandMenu.ScoreLabelText + ": " + TextTimeHelpers.FormatThousandsDecimal(Player.GetStats().BestScore), this.PanelX + ((GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0) + 45 + (this.Margin - 50) / 2, 38, 2);
	}
	/// <summary>
	/// Computes one marker position per FrameXs entry from Heading and Altitude around BaseX and
	/// BaseY. Heading drops by WaveAngleStep after each marker, which spaces the markers apart and
	/// leaves Heading moved on for the next call.
	/// </summary>
	private void UpdateWaves()
	{
		for (int i = 0; i < this.FrameXs.Length; i++)
		{
			// Heading is wrapped into 0..359 before each use by removing or adding a single 360,
			// so it must stay within one turn of that range.
			if (this.Heading >= 360)
			{
				this.Heading -= 360;
			}
			if (this.Heading < 0)
			{
				this.Heading = 360 + this.Heading;
			}
			// Table results are scaled by Altitude, divided by 1024 and made non-negative, and the
			// quadrant of Heading then sets each sign; for Heading 45, FrameYs becomes BaseX +
			// WaveY and FrameHeights becomes BaseY - FrameXs.
			this.FrameXs[i] = MathTables.AbsoluteMagnitude(this.Altitude * MathTables.SinDegrees(this.Heading) / 1024);
			this.WaveY[i] = MathTables.AbsoluteMagnitude(this.Altitude * MathTables.CotDegrees(this.Heading) / 1024);
			if (this.Heading < 90)
			{
				this.FrameYs[i] = this.BaseX + this.WaveY[i];
				this.FrameHeights[i] = this.BaseY - this.FrameXs[i];
			}
			else if (this.Heading >= 90 && this.Heading < 180)
			{
				this.FrameYs[i] = this.BaseX - this.WaveY[i];
				this.FrameHeights[i] = this.BaseY - this.FrameXs[i];
			}
			else if (this.Heading >= 180 && this.Heading < 270)
			{
				this.FrameYs[i] = this.BaseX - this.WaveY[i];
				this.FrameHeights[i] = this.BaseY + this.FrameXs[i];
			}
			else
			{
				this.FrameYs[i] = this.BaseX + this.WaveY[i];
				this.FrameHeights[i] = this.BaseY + this.FrameXs[i];
			}
			this.Heading -= this.WaveAngleStep;
		}
	}

	/// <summary>
	/// Wide screens (more than twice DefaultWidth) get only the main tabs as one page here, while
	/// narrower screens get main and extra tabs as two pages. The page-specific layout is then
	/// rebuilt for page 0 or 1.
	/// </summary>
	public void ResetMenu()
	{
		this.Mode = LineHeight;
		if (GameState.ScreenWidth > 2 * DefaultWidth)
		{
			OptionPages = new string[][]
			{
				GameCommandMenu.MainTabs
			};
		}
		else
		{
			OptionPages = new string[][]
			{
				GameCommandMenu.MainTabs,
				GameCommandMenu.ExtraTabs
			};
		}
		this.AllItems[this.Mode] = OptionPages;
		this.SetupLayout(0);
		if (this.SelectedIndex2 == 0)
		{
			this.UpdateLayout2();
		}
		if (this.SelectedIndex2 == 1)
		{
			this.BuildLayout(true);
		}
		if (GameState.ScreenWidth > 2 * DefaultWidth)
		{
			// A fresh secondary session replaces any earlier one on every call; it receives a
			// single page holding one empty label in AllItems slot 7 before it is opened from the
			// menu and then opened.
			GameState.SecondarySession = new BeanSession();
			GameState.SecondarySession.AllItems[7] = new string[][]
			{
				new string[]
				{
					string.Empty
				}
			};
			GameState.SecondarySession.OpenFromMenu();
			GameState.SecondarySession.Open();
		}
		this.Outcome = -1;
		this.IsComplete = true;
	}
	/// <summary>
	/// Resets row layout for the current page and restores that page's saved scroll offset.
	/// </summary>
	private void RecalculateScroll2()
	{
		// Labels are refreshed first because ItemCount is taken from the OptionLabels length.
		SettingsMenu.GetInstance().RefreshOptionLabels();
		this.ItemCount = OptionLabels.Length;
		this.RowHeight = DefaultRowHeight;
		// Key mode starts on the first row; touch mode starts with no row selected (-1).
		this.SelectedIndex = ((!GameState.IsTouchMode) ? 0 : -1);
		// MaxScroll is total row height minus the visible height, floored at 0; 12 rows of 30 in a
		// 200 area give 160.
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 0)
		{
			this.MaxScroll = 0;
		}
		// The saved offset goes into both ScrollOffset and ScrollTarget and is clamped to
		// 0..MaxScroll, so an offset saved for a longer list cannot overscroll.
		this.ScrollOffset = (this.ScrollTarget = this.PageScrollOffsets[this.SelectedIndex2]);
		if (this.ScrollOffset < 0)
		{
			this.ScrollOffset = (this.ScrollTarget = 0);
		}
		if (this.ScrollOffset > this.MaxScroll)
		{
			this.ScrollOffset = (this.ScrollTarget = this.MaxScroll);
		}
	}

	private void ClearPending()
	{
	}

	public void OpenSelection()
	{
		this.Mode = ButtonOffsetX;
		this.SetupLayout(1);
		this.RecalculateTabScroll();
		// DrawItemDetails reads HasWarning 2 to decide whether to show the page counter.
		this.HasWarning = 2;
		this.SelectedIndex2 = 0;
	}

	/// <summary>
	/// Does nothing while the level is busy or the map is disabled. The cell checks may set the
	/// blocked flag (with a notice) and the pursuing flag before switching to mode 4.
	/// </summary>
	public void ConfirmSelection()
	{
		if (!Level.GetInstance().IsBusy && IsMapEnabled)
		{
			if (MovementController.IsCellEqual(2, 0))
			{
				MovementController.IsBlocked = true;
				Level.Notifier.Show(GameCommandMenu.BlockedMessage, 0);
			}
			if (MovementController.IsCellEqual(3, 0))
			{
				MovementController.IsPursuing = true;
			}
			this.Mode = 4;
			this.ButtonLabels = this.AllItems[this.Mode];
			// Centres the mode's labels; 4 labels of width 40 on a 200-wide area at origin 0 give
			// FirstCellX 100 - 80 = 20.
			this.FirstCellX = this.OriginX + this.Width / 2 - this.ButtonLabels.Length * this.ColumnWidth / 2;
			this.BaseX2 = (this.DragStartY = 0);
			this.RefreshMapView();
		}
	}
	/// <summary>
	/// Builds markup text in which each line begins with a |n| or |n|n| tag that LayoutPopup reads.
	/// The priority line's tag depends on Priority 0, 1 or 2, and any other value keeps the default
	/// tag.
	/// </summary>
	public void ShowRecordDetails(TextLookup record)
	{
		string details = "|0|1|" + record.Title;
		string colorTag = "\n|2|1|";
		if (record.Priority == 0)
		{
			colorTag = "\n|7|1|";
		}
		if (record.Priority == 1)
		{
			colorTag = "\n|1|1|";
		}
		if (record.Priority == 2)
		{
			colorTag = "\n|0|1|";
		}
		string previous = details;
		details = string.Concat(new string[]
		{
			previous,
			colorTag,
			TextLookup.GetLabel26(record.Priority)
		});
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|2|1|",
			GameCommandMenu.LabelCaption,
			": ",
			record.Label
		});
		// A "--" line separates the heading lines from the numeric fields.
		details += "\n--";
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|5|",
			GameCommandMenu.TotalCaption,
			": ",
			record.Total.ToString()
		});
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|5|",
			GameCommandMenu.CodeCaption,
			": ",
			record.Code.ToString()
		});
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|4|",
			GameCommandMenu.OffsetCaption,
			": ",
			record.Offset.ToString(),
			GameCommandMenu.UnitSuffix
		});
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|4|",
			GameCommandMenu.LengthCaption,
			": ",
			record.Length.ToString(),
			GameCommandMenu.UnitSuffix
		});
		previous = details;
		details = string.Concat(new string[]
		{
			previous,
			"\n|6|",
			GameCommandMenu.DescriptionCaption,
			": ",
			record.Description
		});
		// Any previous popup is replaced. BeanStats holds the record's flags, level and mode in
		// that order, and the item and state selections are cleared.
		this.ActivePopup = new MessageDialog();
		this.LayoutPopup(this.ActivePopup, details);
		this.BeanStats = new int[]
		{
			record.Flags,
			record.Level,
			record.Mode
		};
		this.SelectedItem = null;
		this.ActiveState = null;
	}
	private void FlagRefresh()
	{
		// A refresh happens only while a row is selected.
		if (this.SelectedIndex != -1)
		{
			this.IsDirty = true;
			this.UpdateScreen();
		}
	}

	/// <summary>
	/// Checks are separate ifs on SelectedIndex2, so a handler that changes the page can trigger
	/// another branch in the same call.
	/// </summary>
	private void HandleStateAction()
	{
		if (this.SelectedIndex2 == 0)
		{
			// A missing or out-of-range selection leaves the page-0 action doing nothing.
			if (this.SelectedIndex == -1 || this.SelectedIndex > Player.GetStorage().Items.Length - 1)
			{
				return;
			}
			ObjectList menu = new ObjectList(string.Empty);
			ItemInstance item = Player.GetStorage().Items[this.SelectedIndex];
			this.SelectedItem = item;
			if (this.SelectedItem != null)
			{
				menu.JoinEntry(new MenuButton(GameCommandMenu.ViewText, this, 2006, this.SelectedItem));
				// The context menu holds a view entry (command 2006) and opens just below the
				// selected row on screen; SelectedIndex 2, RowHeight 30, ScrollOffset 20 and
				// OriginY 40 give y = 90 - 20 + 40 = 110.
				GameState.Instance.ShowContextMenu(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
				this.ProcessServerMessage(this.SelectedItem);
			}
			else
			{
				this.ActivePopup = null;
			}
		}
		if (this.SelectedIndex2 == 1)
		{
			this.ApplyLevelChoice();
		}
		if (this.SelectedIndex2 == 2)
		{
			this.OpenItemMenu();
		}
	}
	private void ProcessScrollInput()
	{
		// PC builds take key indexes from fields, other builds use the fixed indexes 2, 8, 4 and
		// 6. Each held key moves 5 per call, and the cursor is derived before the clamp, so it
		// follows the unclamped value for that call.
		if (GameState.KeyHeld[Main.isPC ? CancelAction : 2])
		{
			this.ScrollTargetY -= 5;
			this.CursorY = this.ScrollTargetY - (this.OriginY + this.Height2 / 2);
			if (this.ScrollTargetY < this.OriginY)
			{
				this.ScrollTargetY = this.OriginY;
			}
		}
		if (GameState.KeyHeld[Main.isPC ? ArrowOffset : 8])
		{
			this.ScrollTargetY += 5;
			this.CursorY = this.ScrollTargetY - (this.OriginY + this.Height2 / 2);
			// ScrollTargetY is kept within OriginY..OriginY + 200, and OffsetX within
			// FooterY..250.
			if (this.ScrollTargetY > this.OriginY + 200)
			{
				this.ScrollTargetY = this.OriginY + 200;
			}
		}
		if (GameState.KeyHeld[Main.isPC ? ItemTypeSpeed : 4])
		{
			this.OffsetX -= 5;
			this.CursorX = this.OffsetX - this.Width / 2;
			if (this.OffsetX < FooterY)
			{
				this.OffsetX = FooterY;
			}
		}
		if (GameState.KeyHeld[Main.isPC ? DefaultRowHeight : 6])
		{
			this.OffsetX += 5;
			this.CursorX = this.OffsetX - this.Width / 2;
			if (this.OffsetX > 250)
			{
				this.OffsetX = 250;
			}
		}
		if (GameState.IsPointerDown)
		{
			this.IsLocked2 = true;
			// On the first frame of a press the cursor is saved as the drag origin, and later
			// frames add the pointer's travel from its start; an origin of 100 and a 30-pixel move
			// left give 70.
			if (!this.isDragging)
			{
				this.MapLeft = this.CursorX;
				this.MapTop = this.CursorY;
				this.isDragging = true;
			}
			this.CursorX = this.MapLeft + (GameState.PointerX - GameState.PointerStartX);
			this.CursorY = this.MapTop + (GameState.PointerY - GameState.PointerStartY);
		}
		if (GameState.IsPointerReleased)
		{
			this.isDragging = false;
			GameState.PointerX = GameState.PointerStartX;
			GameState.PointerY = GameState.PointerStartY;
			this.AnimFrame2 = GameState.PointerX + this.CursorX;
			this.AnimTimer = GameState.PointerY + this.CursorY;
		}
		if (GameState.IsPointerCancelled)
		{
			this.IsLocked2 = false;
		}
		// The cursor is clamped to 0..MaxCursorX and 0..MaxCursorY last, whatever moved it.
		if (this.CursorX < 0)
		{
			this.CursorX = 0;
		}
		if (this.CursorX > this.MaxCursorX)
		{
			this.CursorX = this.MaxCursorX;
		}
		if (this.CursorY < 0)
		{
			this.CursorY = 0;
		}
		if (this.CursorY > this.MaxCursorY)
		{
			this.CursorY = this.MaxCursorY;
		}
	}
	private void UpdateMenuState()
	{
		this.UpdateScrolling();
		// Page stepping runs only while the first row is selected.
		if (this.SelectedIndex == 0)
		{
			this.ScrollSelection();
		}
	}

	private void DrawOverlay(UiPainter painter)
	{
	}

	/// <summary>
	/// Each queued item is unbound before the queue is emptied, while it can still be reached
	/// through PeekItem.
	/// </summary>
	public void ClearSelections()
	{
		for (int i = 0; i < this.Dialogs.ItemCount(); i++)
		{
			((ItemInstance)this.Dialogs.PeekItem(i)).IsBound = false;
		}
		this.Dialogs.EmptyAll();
	}
	private void OnIdleTick()
	{
	}

	/// <summary>
	/// Left and right presses move CurrentPage within 0..ActionCode - 1, and HasSelection forces
	/// ItemCount to 5 on any step. Stepping below 0 while the secondary session has focus returns
	/// focus to the client at row 0; stepping past the end gives focus to the secondary session if
	/// one exists.
	/// </summary>
	private void ScrollSelection()
	{
		if (this.SelectedIndex < 0)
		{
			return;
		}
		if (GameState.KeyPressed[Main.isPC ? ItemTypeSpeed : 4])
		{
			this.CurrentPage--;
			if (this.HasSelection)
			{
				this.ItemCount = 5;
			}
			if (this.CurrentPage < 0)
			{
				this.CurrentPage = 0;
				if (GameState.IsSecondaryFocused)
				{
					GameState.IsSecondaryFocused = false;
					GameState.Client.SelectedIndex = 0;
					return;
				}
			}
		}
		else if (GameState.KeyPressed[Main.isPC ? DefaultRowHeight : 6])
		{
			this.CurrentPage++;
			if (this.HasSelection)
			{
				this.ItemCount = 5;
			}
			if (this.CurrentPage > this.ActionCode - 1)
			{
				this.CurrentPage = this.ActionCode - 1;
				if (GameState.SecondarySession != null)
				{
					GameState.IsSecondaryFocused = true;
					GameState.SecondarySession.SelectedIndex = 0;
				}
			}
		}
	}
	/// <summary>
	/// Dispatches the confirm action by page through separate ifs, so a handler that changes
	/// SelectedIndex2 can set off another branch in the same call. Page 6 calls ActivateOption only
	/// when there are exactly 8 item groups, and any exception is logged with its stack trace and
	/// then swallowed.
	/// </summary>
	private void RunStateUpdate()
	{
		try
		{
			if (this.SelectedIndex2 == 0)
			{
				this.ConfirmSelection();
			}
			if (this.SelectedIndex2 == 1)
			{
				this.OpenItemMenu();
			}
			if (this.SelectedIndex2 == 2)
			{
				this.HandleSelection2();
			}
			if (this.SelectedIndex2 == 4)
			{
				this.TriggerZoneFire();
			}
			if (this.SelectedIndex2 == 6)
			{
				if (this.ItemGroups.Length == 8)
				{
					this.ActivateOption();
				}
				else
				{
					this.UpdateState2();
				}
			}
			if (this.SelectedIndex2 == 3)
			{
				this.ActivateOption();
			}
		}
		catch (Exception ex)
		{
			MathTables.LogVerbose("You are already in this zone" + ex.StackTrace);
		}
	}

	/// <summary>
	/// On the last tab DrawPanel4 is drawn instead, unless a secondary session exists.
	/// </summary>
	private void DrawItemDetails(UiPainter painter)
	{
		if (this.SelectedIndex2 == this.ButtonLabels.Length - 1 && GameState.SecondarySession == null)
		{
			this.DrawPanel4(painter);
			return;
		}
		// With no row selected, the empty title and last message are shown, plus a page counter
		// when HasWarning is 2; TabSelections 1 with PageCounts 4 shows "2/4".
		if (this.SelectedIndex < 0)
		{
			if (this.HasWarning != 2)
			{
				TextRenderer.TitleDrawer.DrawText(painter, GameCommandMenu.EmptyTitle, this.PanelX + 60, ButtonHeight, 0);
				TextRenderer.TitleDrawer.DrawText(painter, LastMessage, this.PanelX + 60, 26, 0);
				return;
			}
			TextRenderer.TitleDrawer.DrawText(painter, GameCommandMenu.EmptyTitle, this.PanelX + 60, 5, 0);
			TextRenderer.TitleDrawer.DrawText(painter, LastMessage, this.PanelX + 60, ButtonOffsetX, 0);
			TextRenderer.TitleDrawer.DrawText(painter, string.Concat(new string[]
			{
				GameCommandMenu.TextSlot35,
				" ",
				(this.TabSelections[this.SelectedIndex2] + 1).ToString(),
				"/",
				this.PageCounts[this.SelectedIndex2].ToString()
			}), this.PanelX + 60, 29, 0);
			return;
		}
		else
		{
			// Both indexes are checked against ShopItems before the item is read.
			if (this.SelectedIndex2 < 0 || this.SelectedIndex2 > Player.GetStats().ShopItems.Length - 1 || this.SelectedIndex < 0 || this.SelectedIndex > Player.GetStats().ShopItems[this.SelectedIndex2].Length - 1)
			{
				return;
			}
			ItemInstance item = Player.GetStats().ShopItems[this.SelectedIndex2][this.SelectedIndex];
			if (item != null)
			{
				// The header counter appears only when this session is the client, the page is 0
				// to 3 and HasWarning is 2.
				if (object.Equals(GameState.Client, this) && this.SelectedIndex2 <= 3 && this.HasWarning == 2)
				{
					TextRenderer.HeaderDrawer.DrawText(painter, GameCommandMenu.TextSlot35 + " " + (this.TabSelections[this.SelectedIndex2] + 1) + "/" + this.PageCounts[this.SelectedIndex2], this.PanelX + 55, 4, 0);
				}
				TextRenderer.HeaderDrawer.DrawText(painter, item.Template.Title, this.PanelX + 55, DefaultRowHeight, 0);
				string priceText = GameCommandMenu.PriceCaption + " " + MathTables.FormatCountOneDecimal(item.Template.Price);
				// A price above Money uses the small style; an equal or lower price uses the
				// positive style.
				if (item.Template.Price > Player.GetStats().Money)
				{
					TextRenderer.SmallDrawer.DrawText(painter, priceText, this.PanelX + 55, 35, 0);
					return;
				}
				TextRenderer.PositiveDrawer.DrawText(painter, priceText, this.PanelX + 55, 35, 0);
			}
			return;
		}
	}
}
