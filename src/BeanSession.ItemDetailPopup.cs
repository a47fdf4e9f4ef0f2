/*
 * Draws the panel's scrolling list rows, the map slot picker, and the text of the item detail
 * popup, and resets the list's row count and scroll range. The list drawer treats rows 0 and 1 as
 * a column button strip and a footer, then fills rows from 2 onward from one of three sources
 * picked by mode, reading data index j - 2. The map picker draws the map shifted by CursorX and
 * CursorY, marks the slot of the current map, and names the slot under the pointer or touch point.
 * RecalculateLayout sets ItemCount, MaxScroll and ScrollOffset, and the list drawer reads all
 * three.
 */
using System;

public partial class BeanSession : IValueNotifier, IValueStore
{
	/// <summary>
	/// The painter is clipped to the panel and shifted left by BaseX2 and up by ScrollOffset, so
	/// rows are placed at content coordinates. Rows that fall outside the visible band are skipped.
	/// Scroll markers are drawn last, over the rows.
	/// </summary>
	private void DrawPanel2(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(-BaseX2, -ScrollOffset);
		painter.SetColorFromInt(0);
		// Centers the button strip; for example, with Width 240, three labels and ColumnWidth 60,
		// firstColumnX = OriginX + 120 - 90 = OriginX + 30.
		int firstColumnX = OriginX + Width / 2 - ButtonLabels.Length * ColumnWidth / 2;
		// An ItemCount of 2 means only the two header rows exist, so the subtitle is centered in
		// the space below the first row.
		if (ItemCount == 2)
		{
			TextRenderer.TitleFont.DrawText(painter, SubtitleText, OriginX + Width / 2, OriginY + DefaultRowHeight + Height2 / 2 - TextRenderer.FontImage.ScaledHeight() / 2, 2);
			if (IsBattleMode && BeanList.ItemCount() == 1)
			{
				for (int i = 0; i < GameCommandMenu.EmptyListHint.Length; i++)
				{
					// Stacks the hint lines around the same center; with three lines and
					// LineHeight 12, the first line starts 18 pixels above it.
					TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.EmptyListHint[i], OriginX + Width / 2, OriginY + DefaultRowHeight + Height2 / 2 - GameCommandMenu.EmptyListHint.Length * LineHeight / 2 + i * LineHeight, 2);
				}
			}
		}
		if (IsBattleMode)
		{
			// In battle mode the row count is rebuilt every frame as the player records plus the
			// two header rows. This runs after the empty check above, so that check sees the count
			// from the previous frame.
			ItemCount = PlayerRecord.Players.ItemCount() + 2;
		}
		for (int j = 0; j < ItemCount; j++)
		{
			int iconX = OriginX;
			int iconY = OriginY + j * RowHeight;
			int iconWidth = DefaultRowHeight;
			int iconHeight = RowHeight - 1;
			int rowX = OriginX + iconWidth;
			int rowY = OriginY + j * RowHeight;
			int rowWidth = Width - iconWidth;
			int rowHeight = RowHeight - 1;
			// A row is drawn only if its top, after scrolling, lies between one row above the
			// panel and the panel bottom; with OriginY 40, Height2 200, RowHeight 30 and no
			// scroll, rows with rowY from 10 to 240 are drawn.
			if (rowY - ScrollOffset <= OriginY + Height2 && rowY - ScrollOffset >= OriginY - RowHeight)
			{
				switch (j)
				{
				case 0:
					for (int column = 0; column < ButtonLabels.Length; column++)
					{
						// A column is highlighted only when row 0 is the selected row, with
						// PreviousRow used as the column index inside it.
						painter.SetColorFromInt((column == PreviousRow && j == SelectedIndex) ? 16383818 : 15723751);
						painter.FillRect(firstColumnX + column * ColumnWidth, rowY, ColumnWidth - 1, ItemTypeSpeed);
						for (int k = 0; k < ButtonLabels[column].Length; k++)
						{
							// Row 0 begins at OriginY, so label line k sits k * LabelOffset below
							// the panel top, centered in its column.
							TextRenderer.ShadowFont.DrawText(painter, ButtonLabels[column][k], firstColumnX + column * ColumnWidth + ColumnWidth / 2, OriginY + k * LabelOffset, 2);
						}
					}
					break;
				case 1:
					painter.SetColorFromInt((j == SelectedIndex) ? 16383818 : 15196114);
					painter.FillRect(OriginX, rowY, Width, rowHeight);
					if (FooterText != null)
					{
						TextRenderer.GlyphDrawer.DrawText(painter, FooterText, OriginX + Width / 2, rowY + 6, 2);
					}
					break;
				default:
					// The three sources are tested in order, and the first that holds draws the
					// row: Choices, then lookup entries, then battle player records.
					if (IsFirstMode)
					{
						if (Choices != null && Choices.Length != 0)
						{
							painter.SetColorFromInt((j == SelectedIndex) ? 16383818 : 15196114);
							painter.FillRect(rowX, rowY, rowWidth, rowHeight);
							painter.SetColorFromInt((j == SelectedIndex) ? 9541120 : 9993045);
							painter.FillRect(iconX, iconY, iconWidth, iconHeight);
							// The icon is drawn only once the entity for SecondaryLimit is cached.
							// Otherwise an Entity carrying only that id is registered to be
							// received, so the icon can appear on a later frame.
							if (Entity.HasIdPresentCached(Choices[j - 2].SecondaryLimit))
							{
								if (Entity.GetById((short)Choices[j - 2].SecondaryLimit).Values != null)
								{
									SpriteCache.DrawSlot(painter, Entity.GetById((short)Choices[j - 2].SecondaryLimit).Values[0], iconX + iconWidth / 2, iconY + iconHeight / 2, 0, RecordKeys.FlagMaskSeven);
								}
							}
							else
							{
								Entity entity = new Entity();
								entity.Id = Choices[j - 2].SecondaryLimit;
								if (!Entity.HasIdPresentCached(entity.Id))
								{
									Entity.RegisterEntityForReceive(entity);
								}
							}
							// Names longer than ItemTypeSpeed characters are cut to that length
							// plus "..."; with a limit of 10, "Crystal Sword Plus" becomes
							// "Crystal Sw...".
							string text = (Choices[j - 2].PrimaryName.Length > ItemTypeSpeed) ? (Choices[j - 2].PrimaryName.Substring(0, ItemTypeSpeed) + "...") : Choices[j - 2].PrimaryName;
							TextRenderer.HighlightFont.DrawText(painter, text, rowX + 5, rowY, 0);
							// A narrower clip, shortened by AnimationPeriod, keeps the secondary
							// name clear of the count drawn at the right. The next clip widens the
							// area again, and its Y includes ScrollOffset because the painter is
							// shifted up by that amount.
							painter.SetClipRect(rowX, rowY, rowWidth - AnimationPeriod, rowHeight);
							TextRenderer.SmallFont.DrawText(painter, Choices[j - 2].SecondaryName, rowX + 5, rowY + LabelOffset, 0);
							painter.SetClipRect(OriginX, OriginY + ScrollOffset, Width, Height2);
							// The count is right-aligned at the row's right edge in the form
							// RetryCount/DefaultCapacity.
							TextRenderer.TitleFont.DrawText(painter, Choices[j - 2].RetryCount.ToString() + "/" + Choices[j - 2].DefaultCapacity.ToString(), rowX + rowWidth - 5, rowY, 1);
						}
					}
					else if (AllowFullList)
					{
						painter.SetColorFromInt((j == SelectedIndex) ? 16383818 : 15196114);
						painter.FillRect(rowX, rowY, rowWidth, rowHeight);
						painter.SetColorFromInt((j == SelectedIndex) ? 9541120 : 9993045);
						painter.FillRect(iconX, iconY, iconWidth, iconHeight);
						// EntryListSource takes priority over BeanList whenever it is set.
						TextLookup entry = (EntryListSource != null) ? ((TextLookup)EntryListSource.PeekItem(j - 2)) : ((TextLookup)BeanList.PeekItem(j - 2));
						// A Selection of -1 means the entry has no sprite slot. In that case a
						// tile from the tile set indexed by Flags is drawn, using the first
						// Player.Offsets entry and the tile's own offsets, 3 pixels lower.
						if (entry.Selection != -1)
						{
							SpriteCache.DrawSlot(painter, entry.Selection, iconX, iconY, 0, 0);
						}
						else
						{
							TileSet tileSet = Level.TileSets[entry.Flags];
							SpriteCache.DrawSlot(painter, tileSet.Tiles[Player.Offsets[0][0][0]].SpriteId, iconX + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetX, iconY + 3 + tileSet.Tiles[Player.Offsets[0][0][0]].OffsetY, 0, 0);
						}
						painter.SetClipRect(OriginX, OriginY + ScrollOffset, Width, Height2);
						TextRenderer font = TextRenderer.GlyphDrawer;
						// Priorities 0, 1 and 2 pick a font, and any other value keeps
						// GlyphDrawer.
						if (entry.Priority == 0)
						{
							font = TextRenderer.NormalFont;
						}
						else if (entry.Priority == 1)
						{
							font = TextRenderer.AccentFont;
						}
						else if (entry.Priority == 2)
						{
							font = TextRenderer.HighlightFont;
						}
						font.DrawText(painter, entry.Title, rowX + 5, rowY, 0);
						TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.OwnerCaption + ": " + entry.Label, rowX + 5, rowY + LabelOffset, 0);
						SpriteCache.DrawSlot(painter, 7223, rowX + rowWidth - 7, rowY + LineHeight, 0, 3);
						// The total is right-aligned BaseHeight pixels left of the row's right
						// edge, beside the sprite drawn just before it.
						TextRenderer.SmallFont.DrawText(painter, "" + entry.Total, rowX + rowWidth - BaseHeight, rowY + 6, 1);
					}
					else if (IsBattleMode && PlayerRecord.Players.ItemCount() != 0)
					{
						// A record row is filled with the selected color only when it has no
						// Notes, because rows with notes highlight a single note button instead.
						PlayerRecord record = (PlayerRecord)PlayerRecord.Players.PeekItem(j - 2);
						painter.SetColorFromInt((j == SelectedIndex && record.Notes == null) ? 16383818 : 15196114);
						painter.FillRect(iconX, iconY, rowWidth + iconWidth, rowHeight);
						record.SendStatusLine(painter, iconX, iconY);
						if (record.Notes != null)
						{
							// Note buttons are 40 pixels wide and right-aligned with a 2 pixel
							// margin; three notes with OriginX 0 and Width 240 give notesX 118 and
							// button centers at 138, 178 and 218.
							int notesX = OriginX + Width - 2 - record.Notes.Length * 40;
							for (int l = 0; l < record.Notes.Length; l++)
							{
								if (l == PreviousRow && j == SelectedIndex)
								{
									painter.DrawTexture(Level.SelectedButtonImage, notesX + l * 40 + 20, rowY + rowHeight / 2, RecordKeys.FlagMaskSeven);
									TextRenderer.HighlightFont.DrawText(painter, record.Notes[l], notesX + l * 40 + 20, rowY + 6, 2);
								}
								else
								{
									painter.DrawTexture(Level.ButtonImage, notesX + l * 40 + 20, rowY + rowHeight / 2, RecordKeys.FlagMaskSeven);
									TextRenderer.GlyphDrawer.DrawText(painter, record.Notes[l], notesX + l * 40 + 20, rowY + 6, 2);
								}
							}
						}
					}
					break;
				}
			}
		}
		DrawScrollMarkers(painter);
	}

	/// <summary>
	/// When the radar list is missing or empty, a list request is sent before entering the radar
	/// screen; otherwise the screen is entered directly.
	/// </summary>
	private void RefreshSelection()
	{
		UpdateScreen();
		if (RadarScreen.MainEntries == null || RadarScreen.MainEntries.ItemCount() == 0)
		{
			GameClient3.GetInstance().SendListRequest(0, -1);
			RadarScreen.GetRadarInstance().Enter();
		}
		else
		{
			RadarScreen.GetRadarInstance().Enter();
		}
	}

	/// <summary>
	/// Later steps depend on this order: the overlay and player sprite are drawn first, then the
	/// blinking mark on the current map slot, then the name of the hovered slot. The painter offset
	/// is then removed so the edge arrows are drawn in panel coordinates.
	/// </summary>
	public void DrawMapSlots(UiPainter painter)
	{
		painter.SetClipRect(OriginX, OriginY, Width, Height2);
		painter.OffsetBy(-CursorX, -CursorY);
		painter.DrawTexture(ActiveOverlay, OriginX, OriginY, 0);
		int appearanceIndex = Player.GetCurrent().AppearanceIndex;
		TileSet tileSet = Level.TileSets[appearanceIndex];
		SpriteCache.DrawSlot(painter, tileSet.Tiles[Player.Offsets[0][0][0]].SpriteId, ButtonLeft, ButtonTop + 5, 0, 3);
		// Alignment 2 centers the label, 0 is used near the left edge and 1 near the right, so the
		// label stays inside the panel; the right-edge test runs last and wins.
		int align = 2;
		if (ButtonLeft <= 40)
		{
			align = 0;
		}
		if (ButtonLeft >= 220)
		{
			align = 1;
		}
		TextRenderer.PrimaryFont.DrawText(painter, TileMapRenderer.StatusText, ButtonLeft, ButtonTop - LineHeight, align, TextRenderer.ShadowFont);
		// currentSlot stays -1 when there is no current map, which also turns off the edge arrows
		// at the end.
		int currentSlot = -1;
		if (Level.GetCurrentMapId() != -1)
		{
			for (int i = 0; i < SlotIds[(int)TileMapRenderer.SoundVolume].Length; i++)
			{
				if (SlotIds[(int)TileMapRenderer.SoundVolume][i] == Level.GetCurrentMapId())
				{
					currentSlot = i;
					break;
				}
				currentSlot = 4;
			}
			// The mark is drawn on three frames out of every four, which makes it blink.
			if (GameState.FrameCount % 4 > 0)
			{
				painter.DrawTexture(MapItemSprite.FlareTexture, OriginX + SlotXs[(int)TileMapRenderer.SoundVolume][currentSlot], OriginY + SlotYs[(int)TileMapRenderer.SoundVolume][currentSlot], 3);
			}
		}
		// Without a touch screen, the cursor sprite is drawn at OffsetX, ScrollTargetY, and the
		// first slot whose box contains that point shows its name. When touching without dragging,
		// the point is AnimFrame2, AnimTimer, and the cursor sprite is drawn on the slot itself.
		if (!GameState.IsTouchScreen)
		{
			painter.DrawTexture(CursorSprite, OffsetX, ScrollTargetY, RecordKeys.FlagMaskThree);
			for (int j = 0; j < SlotXs[(int)TileMapRenderer.SoundVolume].Length; j++)
			{
				int slotX = SlotXs[(int)TileMapRenderer.SoundVolume][j] + OriginX;
				int slotY = SlotYs[(int)TileMapRenderer.SoundVolume][j] + OriginY;
				// The hit box is 30 by 30 and starts BaseHeight above and left of the slot; with
				// BaseHeight 15, a slot at (100, 80) is hit from x 85 to 115 and y 65 to 95,
				// bounds included.
				if (MathTables.InsideRectInclusive(slotX - BaseHeight, slotY - BaseHeight, 30, 30, OffsetX, ScrollTargetY))
				{
					align = 2;
					if (slotX <= 20)
					{
						align = 0;
					}
					if (slotX >= 220)
					{
						align = 1;
					}
					TextRenderer.PrimaryFont.DrawText(painter, TileMapRenderer.MenuItems[SlotIds[(int)TileMapRenderer.SoundVolume][j]], slotX, slotY - LineHeight, align, TextRenderer.ShadowFont);
					break;
				}
			}
		}
		else if (!isDragging)
		{
			for (int k = 0; k < SlotXs[(int)TileMapRenderer.SoundVolume].Length; k++)
			{
				int slotX = SlotXs[(int)TileMapRenderer.SoundVolume][k] + OriginX;
				int slotY = SlotYs[(int)TileMapRenderer.SoundVolume][k] + OriginY;
				if (MathTables.InsideRectInclusive(slotX - BaseHeight, slotY - BaseHeight, 30, 30, AnimFrame2, AnimTimer))
				{
					align = 2;
					if (slotX <= 30)
					{
						align = 0;
					}
					if (slotX >= 220)
					{
						align = 1;
					}
					painter.DrawTexture(CursorSprite, slotX, slotY, RecordKeys.FlagMaskThree);
					TextRenderer.PrimaryFont.DrawText(painter, TileMapRenderer.MenuItems[SlotIds[(int)TileMapRenderer.SoundVolume][k]], slotX, slotY - LineHeight, align, TextRenderer.ShadowFont);
					break;
				}
			}
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		if (currentSlot != -1)
		{
			// The four checks are independent, so a current slot beyond a corner of the visible
			// window gets two arrows.
			if (SlotXs[(int)TileMapRenderer.SoundVolume][currentSlot] + OriginX < CursorX)
			{
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 5, OriginX + 5, OriginY + Height2 / 2 - 4, 0);
			}
			if (CursorX + Width < SlotXs[(int)TileMapRenderer.SoundVolume][currentSlot] + OriginX)
			{
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 6, OriginX + Width - 5, OriginY + Height2 / 2 - 4, RecordKeys.FlagMaskThree);
			}
			if (SlotYs[(int)TileMapRenderer.SoundVolume][currentSlot] < CursorY)
			{
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 1, OriginX + Width / 2, OriginY + 5, RecordKeys.FlagMaskOne);
			}
			if (SlotYs[(int)TileMapRenderer.SoundVolume][currentSlot] > CursorY + Height2)
			{
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, OriginX + Width / 2, OriginY + Height2 - 5, RecordKeys.FlagMaskFour);
			}
		}
	}

	/// <summary>
	/// The popup text is one string of lines separated by newlines, each starting with a "|n|1|" or
	/// "|n|" code. It is built in this order: race note, colored name, options, level lines,
	/// separator, description and title. Any exception is caught and its stack trace logged, and
	/// the popup can then be left half built.
	/// </summary>
	public void ProcessServerMessage(ItemInstance item)
	{
		try
		{
			ActivePopup = new MessageDialog();
			string optionText = string.Empty;
			string description = string.Empty;
			// The race line is added only when the requirement differs from the player's race, and
			// requirement values other than 0, 1 and 2 add nothing.
			if (item.Template.RaceRequirement != Player.GetCurrent().Race)
			{
				if (item.Template.RaceRequirement == 0)
				{
					description += "\n|7|1|" + GameCommandMenu.RaceText0;
				}
				else if (item.Template.RaceRequirement == 1)
				{
					description += "\n|7|1|" + GameCommandMenu.RaceText1;
				}
				else if (item.Template.RaceRequirement == 2)
				{
					description += "\n|7|1|" + GameCommandMenu.RaceText2;
				}
			}
			string upgradeSuffix = string.Empty;
			if (item.Options != null)
			{
				for (int i = 0; i < item.Options.Length; i++)
				{
					// Option 72 supplies the upgrade suffix, and the last match wins; a value of 5
					// gives " [+5]".
					if (item.Options[i].Definition.Id == 72)
					{
						upgradeSuffix = " [+" + item.Options[i].Value + "]";
					}
				}
			}
			bool hasColorOption = false;
			if (item.Options != null)
			{
				for (int j = 0; j < item.Options.Length; j++)
				{
					// Option 41 picks the name's code for values 1 to 4. Any other value still
					// sets hasColorOption, so in that case no name line is added.
					if (item.Options[j].Definition.Id == 41)
					{
						hasColorOption = true;
						if (item.Options[j].Value == 1)
						{
							description = description + "|0|1|" + item.Template.Name + upgradeSuffix;
						}
						if (item.Options[j].Value == 2)
						{
							description = description + "|2|1|" + item.Template.Name + upgradeSuffix;
						}
						if (item.Options[j].Value == 3)
						{
							description = description + "|8|1|" + item.Template.Name + upgradeSuffix;
						}
						if (item.Options[j].Value == 4)
						{
							description = description + "|7|1|" + item.Template.Name + upgradeSuffix;
						}
					}
				}
			}
			if (!hasColorOption)
			{
				description = description + "|0|1|" + item.Template.Name + upgradeSuffix;
			}
			if (item.Options != null)
			{
				for (int k = 0; k < item.Options.Length; k++)
				{
					// Options whose definition name starts with "$" are shown only for values 1
					// and 0, each with its own code. The other options skip empty text and option
					// 72, which is already shown in the name.
					if (item.Options[k].Definition.Name.StartsWith("$"))
					{
						optionText = item.Options[k].FormatSpecial();
						if (item.Options[k].Value == 1)
						{
							description = description + "\n|1|1|" + optionText;
						}
						if (item.Options[k].Value == 0)
						{
							description = description + "\n|0|1|" + optionText;
						}
					}
					else
					{
						optionText = item.Options[k].FormatText();
						if (!optionText.Equals(string.Empty) && item.Options[k].Definition.Id != 72)
						{
							// Options 102 and 107 set the popup's left and right icon counts, cast
							// to sbyte, instead of adding a line.
							if (item.Options[k].Definition.Id == 102)
							{
								ActivePopup.LeftIconCount = (sbyte)item.Options[k].Value;
								MathTables.LogStatus("STAR SLOT= " + ActivePopup.LeftIconCount);
							}
							else if (item.Options[k].Definition.Id == 107)
							{
								ActivePopup.RightIconCount = (sbyte)item.Options[k].Value;
								MathTables.LogStatus("STAR SLOT= " + ActivePopup.RightIconCount);
							}
							else
							{
								description += "\n|1|1|" + optionText;
							}
						}
					}
				}
			}
			// The level lines read SelectedItem's template. When the required level is above the
			// player's level, both the required and current levels use code 3. A requirement of 1
			// or less adds an empty code 6 line.
			if (SelectedItem.Template.RequiredLevel > 1)
			{
				string levelText = GameCommandMenu.RequiredLevelCaption + ": " + SelectedItem.Template.RequiredLevel;
				if (SelectedItem.Template.RequiredLevel > Player.GetCurrent().CurrentLevel)
				{
					description = description + "\n|3|1|" + levelText;
					description = description + "\n|3|1|" + GameCommandMenu.CurrentLevelCaption + ": " + Player.GetCurrent().CurrentLevel;
				}
				else
				{
					description = description + "\n|6|1|" + levelText;
				}
			}
			else
			{
				description += "\n|6|1|";
			}
			// The item's CalculatedValue is refreshed here as a side effect of building the text.
			SelectedItem.CalculatedValue = ComputeEntryCost(SelectedItem);
			description += "\n--";
			description = description + "\n|6|" + item.Template.Description;
			// The title gets its own separator only when the template description is not empty.
			if (!item.Title.Equals(string.Empty))
			{
				if (!item.Template.Description.Equals(string.Empty))
				{
					description += "\n--";
				}
				description = description + "\n|2|" + item.Title;
			}
			// Two extra line breaks end the text whenever RightIconCount is positive.
			if (ActivePopup.RightIconCount > 0)
			{
				description += "\n\n";
			}
			// After layout, IconIndex takes the template's icon, and BeanStats and ActiveState are
			// cleared.
			LayoutPopup(ActivePopup, description);
			IconIndex = item.Template.IconId;
			BeanStats = null;
			ActiveState = null;
		}
		catch (Exception ex)
		{
			MathTables.LogStatus("ex " + ex.StackTrace);
		}
	}

	public void ClearPendingMessages()
	{
		// Unbinding starts at index 1, so the item at index 0 keeps its IsBound value before the
		// list is emptied.
		for (int i = 1; i < Dialogs.ItemCount(); i++)
		{
			((ItemInstance)Dialogs.PeekItem(i)).IsBound = false;
		}
		Dialogs.ClearAll();
	}

	public void RecalculateLayout()
	{
		RowHeight = DefaultRowHeight;
		// The last tab, when there is no active trade and HasWarning is not 2, counts inventory
		// and box items together through ClampPage. Every other tab uses that tab's item array
		// length.
		if (SelectedIndex2 == ButtonLabels.Length - 1 && GameState.ActiveTrade == null && HasWarning != 2)
		{
			ItemCount = ClampPage(Player.GetCurrent().InventoryItems.Length + Player.GetCurrent().BoxItems.Length);
		}
		else
		{
			ItemCount = Player.GetCurrent().TabItems[SelectedIndex2].Length;
		}
		// MaxScroll is content height minus visible height, floored at 0; 10 rows of 30 in a
		// 200-pixel view give 100, while 5 rows give -50, which becomes 0.
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		// The tab's saved scroll is restored and clamped to the range 0 to MaxScroll, and
		// ScrollTarget is always kept equal to ScrollOffset.
		ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
		if (ScrollOffset < 0)
		{
			ScrollOffset = (ScrollTarget = 0);
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollOffset = (ScrollTarget = MaxScroll);
		}
		// On touch screens no row starts selected; otherwise the first row is selected.
		SelectedIndex = (GameState.IsTouchScreen ? (-1) : 0);
	}
}
