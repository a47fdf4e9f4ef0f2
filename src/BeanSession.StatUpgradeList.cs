/*
 * Draws the rows of a scrollable panel and opens menus and popups for them. The rows are the
 * player's stat upgrades, bean tree node progress, settings slots and labelled items. The list
 * painters share one layout: they clip to the OriginX/OriginY/Width/Height2 box, shift by
 * ScrollOffset, skip rows outside the view and call DrawScrollMarkers last. ComputeLayout and
 * EnterLoadedState set RowHeight, SelectedIndex and the scroll bounds that those painters and
 * OpenRowMenu read. Each mode switch writes Mode and then calls SetupLayout(0).
 */
using System;

public partial class BeanSession : IValueNotifier, IValueStore {
	private void DrawRows(UiPainter painter) {
		painter.SetColorFromInt(16711680);
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(0, -1 * this.ScrollOffset);
		int entryCount = Player.Current().BeanTree.Nodes.Length;
		// The first six rows are fixed: four stats, the bonus, then the server row. Each bean tree
		// node follows as row 6 onward.
		for (int row = 0; row < entryCount + 6; row++) {
			int textX = this.OriginX + 30;
			int rowY = this.OriginY + row * this.RowHeight;
			int textWidth = this.Width - 30;
			int fillHeight = this.RowHeight - 1;
			int iconX = this.OriginX;
			int iconY = this.OriginY + row * this.RowHeight;
			// A row is drawn only if its scrolled top lies between one row above the view and the
			// view's bottom. With OriginY 40, RowHeight 24, Height2 200 and ScrollOffset 48, row 0
			// gives 40-48=-8, which is below 16, so it is skipped. Row 2 gives 40, so it is drawn.
			if (rowY - this.ScrollOffset <= this.OriginY + this.Height2 && rowY - this.ScrollOffset >= this.OriginY - this.RowHeight) {
				painter.SetColorFromInt((row == this.SelectedIndex) ? 16383818 : 15196114);
				// The server row uses its own pair of fill colours and still follows the same
				// selected/unselected choice.
				if (row == 5) {
					painter.SetColorFromInt((row == this.SelectedIndex) ? 16776068 : 16765060);
				}
				painter.FillRect(textX, rowY, textWidth, fillHeight);
				painter.DrawTexture(Level.RowFrame, iconX, iconY, 0);
				if (row == 0) {
					SpriteCache.DrawSlot(painter, 567, iconX + 4, iconY + 4, 0, 0);
					string title = GameCommandMenu.FirstStatName + " " + GameCommandMenu.LevelText + ": " + TextTimeHelpers.FormatThousandsDecimal(Player.Current().FirstStatLevel);
					TextRenderer.TitleFont.DrawText(painter, title, textX + 5, rowY + 3, 0);
					// The next cost of the first stat is its level plus 1000. For level 250 that
					// is 1250.
					TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
					{
						TextTimeHelpers.FormatThousandsDecimal(Player.Current().FirstStatLevel + 1000L),
						" ",
						GameCommandMenu.CurrencyText,
						": ",
						GameCommandMenu.UpgradesText,
						" ",
						Player.Current().FirstStatUpgrades
					}), textX + 5, rowY + BaseHeight, 0);
				}
				if (row == 1) {
					SpriteCache.DrawSlot(painter, 569, iconX + 4, iconY + 4, 0, 0);
					string title2 = GameCommandMenu.SecondStatName + " " + GameCommandMenu.LevelText + ": " + TextTimeHelpers.FormatThousandsDecimal(Player.Current().SecondStatLevel);
					TextRenderer.TitleFont.DrawText(painter, title2, textX + 5, rowY + 3, 0);
					TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
					{
						TextTimeHelpers.FormatThousandsDecimal(Player.Current().SecondStatLevel + 1000L),
						" ",
						GameCommandMenu.CurrencyText,
						": ",
						GameCommandMenu.UpgradesText,
						" ",
						Player.Current().SecondStatUpgrades
					}), textX + 5, rowY + BaseHeight, 0);
				}
				if (row == 2) {
					SpriteCache.DrawSlot(painter, 568, iconX + 4, iconY + 4, 0, 0);
					string title3 = GameCommandMenu.ThirdStatName + " " + GameCommandMenu.LevelText + ": " + TextTimeHelpers.FormatThousandsDecimal(Player.Current().ThirdStatLevel);
					TextRenderer.TitleFont.DrawText(painter, title3, textX + 5, rowY + 3, 0);
					// The third stat's cost grows linearly: level times 100.
					TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
					{
						TextTimeHelpers.FormatThousandsDecimal(Player.Current().ThirdStatLevel * 100L),
						" ",
						GameCommandMenu.CurrencyText,
						": ",
						GameCommandMenu.UpgradesText,
						" ",
						Player.Current().ThirdStatUpgrades
					}), textX + 5, rowY + BaseHeight, 0);
				}
				if (row == 3) {
					SpriteCache.DrawSlot(painter, 721, iconX + 4, iconY + 4, 0, 0);
					string title4 = GameCommandMenu.FourthStatName + " " + GameCommandMenu.LevelText + ": " + TextTimeHelpers.FormatThousandsDecimal(Player.Current().FourthStatLevel);
					TextRenderer.TitleFont.DrawText(painter, title4, textX + 5, rowY + 3, 0);
					// The fourth stat costs 500000 plus 100000 per level, so level 3 shows 800000.
					TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
					{
						TextTimeHelpers.FormatThousandsDecimal(500000 + Player.Current().FourthStatLevel * 100000),
						" ",
						GameCommandMenu.CurrencyText,
						": ",
						GameCommandMenu.UpgradesText,
						" ",
						Player.Current().FourthStatUpgrades
					}), textX + 5, rowY + BaseHeight, 0);
				}
				if (row == 4) {
					SpriteCache.DrawSlot(painter, 719, iconX + 4, iconY + 4, 0, 0);
					string title5 = GameCommandMenu.BonusName + " " + GameCommandMenu.LevelText + ": " + Player.Current().BonusPercent + "%";
					// BonusPercent indexes ScoreThresholds directly. Values past the end are held
					// at the last entry, so with 10 thresholds a bonus of 15 reads index 9.
					int bonusIndex = Player.Current().BonusPercent;
					if (bonusIndex > BeanSession.ScoreThresholds.Length - 1) {
						bonusIndex = BeanSession.ScoreThresholds.Length - 1;
					}
					long nextCost = BeanSession.ScoreThresholds[bonusIndex];
					TextRenderer.TitleFont.DrawText(painter, title5, textX + 5, rowY + 3, 0);
					TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
					{
						MathTables.FormatCount(nextCost),
						" ",
						GameCommandMenu.CurrencyText,
						": ",
						GameCommandMenu.UpgradesText,
						" ",
						Player.Current().BonusUpgrades
					}), textX + 5, rowY + BaseHeight, 0);
				}
				if (row == 5) {
					if (BeanSession.ServerName != null) {
						SpriteCache.DrawSlot(painter, (int)BeanSession.Version, iconX + 4, iconY + 4, 0, 0);
						// The server text is wrapped to 120 pixels with NoticeFont's metrics but
						// drawn with BodyFont, one line per LineHeight.
						string[] lines = TextRenderer.NoticeFont.WrapLines(BeanSession.ServerName, 120);
						for (int i = 0; i < lines.Length; i++) {
							TextRenderer.BodyFont.DrawText(painter, lines[i], textX + 5, rowY + 3 + i * LineHeight, 0);
						}
					} else {
						TextRenderer.BodyFont.DrawText(painter, string.Empty, textX + 5, rowY + 9, 0);
					}
				}
				if (row >= 6) {
					// Node rows start after the six fixed rows, so row 6 maps to Nodes[0].
					int nodeIndex = row - 6;
					StateChecker node = Player.Current().BeanTree.Nodes[nodeIndex];
					SpriteCache.DrawSlot(painter, node.Depth, iconX + 4, iconY + 4, 0, 0);
					BeanTreePanel progress = Player.Current().FindProgress(node);
					// A null progress means the node is still locked. The else branch then shows
					// the muted title and the unlock cost of Records[0].
					if (progress != null) {
						TextRenderer.TitleFont.DrawText(painter, node.Title, textX + 5, rowY + 3, 0);
						TextRenderer.AccentFont.DrawText(painter, GameCommandMenu.StageText + ": " + progress.Offset, textX + textWidth - 5, rowY + 3, 1);
						// Offset is the number of stages reached. It equals node.Width only when
						// every stage is done.
						if (progress.Offset == node.Width) {
							TextRenderer.BodyFont.DrawText(painter, GameCommandMenu.CompletedText, textX + 5, rowY + BaseHeight, 0);
						} else if (progress.Context.IsState4Alt2()) {
							string progressLabel = GameCommandMenu.ProgressText + ": ";
							int barX = TextRenderer.BodyFont.MeasureWidth(progressLabel) + textX + 5;
							int barY = rowY + BaseHeight;
							TextRenderer.BodyFont.DrawText(painter, progressLabel, textX + 5, barY, 0);
							TextRenderer.BodyFont.DrawText(painter, "(" + progress.FormatPercentValue() + ")", textX + textWidth - 5, barY, 1);
							barY += 4;
							painter.SetColorFromInt(7169134);
							painter.FillRect(barX, barY, 50, 5);
							// Percent is on a 0–1000 scale, mapped onto the 50-pixel bar. A value
							// of 500 fills 25 pixels.
							int fillWidth = progress.Percent * 50 / 1000;
							painter.SetColorFromInt(11992374);
							painter.FillRect(barX, barY, fillWidth, 5);
						} else {
							// Records[Offset] is the next stage, which the label shows one-based
							// as Offset+1.
							BeanTreePanel nextRecord = node.Records[progress.Offset];
							TextRenderer.BodyFont.DrawText(painter, string.Concat(new string[]
							{
								GameCommandMenu.StageText,
								" ",
								(progress.Offset + 1).ToString(),
								" ",
								GameCommandMenu.CostText,
								" ",
								MathTables.FormatCount(nextRecord.Anchor),
								" ",
								GameCommandMenu.CurrencyText
							}), textX + 5, rowY + BaseHeight, 0);
						}
					} else {
						BeanTreePanel firstRecord = node.Records[0];
						TextRenderer.MutedFont.DrawText(painter, node.Title, textX + 5, rowY + 3, 0);
						TextRenderer.BodyFont.DrawText(painter, string.Concat(new object[]
						{
							GameCommandMenu.UnlockText,
							" ",
							MathTables.FormatCount(firstRecord.Anchor),
							" ",
							GameCommandMenu.UnlockSuffixText
						}), textX + 5, rowY + BaseHeight, 0);
					}
				}
			}
		}
		// Markers are drawn after the rows so they sit on top of the scrolled content.
		this.DrawScrollMarkers(painter);
	}
	public void Flush() {
		this.Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
	}
	private void ComputeLayout() {
		this.ItemCount = BeanSession.BlankLabel.ItemCount();
		this.RowHeight = 24;
		// In touch mode -1 matches no row, so nothing is highlighted and OpenRowMenu does nothing
		// until a row is picked.
		this.SelectedIndex = (GameState.IsTouchMode ? -1 : 0);
		// MaxScroll is the content height minus the view height: 10 items of 24 against a height
		// of 200 gives 40. Shorter content is held at 0.
		this.MaxScroll = this.ItemCount * this.RowHeight - this.Height2;
		if (this.MaxScroll < 0) {
			this.MaxScroll = 0;
		}
		// ScrollOffset is pulled back into [0, MaxScroll]. ScrollTarget is set to the same value
		// so both agree.
		if (this.ScrollOffset < 0) {
			this.ScrollTarget = (this.ScrollOffset = 0);
		}
		if (this.ScrollOffset > this.MaxScroll) {
			this.ScrollTarget = (this.ScrollOffset = this.MaxScroll);
		}
		this.Mode = 70;
		// The page's one tab is the menu row that opened it.
		this.AllItems[70] = new string[][] { new string[] { BeanSession.ItemLabels[2], string.Empty } };
		this.SetupLayout(0);
	}
	public void ShowDetails() {
		this.Mode = 19;
		this.SetupLayout(0);
		this.RecalculateScroll2();
		// Clears the horizontal base and the drag start for the new mode.
		this.BaseX2 = (this.DragStartY = 0);
	}
	public static void DrawMarkerRings(int x, int y, int radiusX, int radiusY, int count, int palette, UiPainter painter) {
		try {
			// The markers are spread evenly along the perimeter 2·radiusX + 2·radiusY. A count of
			// 0 throws on division, which the empty catch swallows, so nothing is drawn.
			int step = (radiusX * 2 + radiusY * 2) / count;
			// One layer is drawn per ChannelCounts entry, but only two layers when more than four
			// markers are requested.
			BeanSession.ZoomFactor = BeanSession.ChannelCounts.Length;
			if (count > 4) {
				BeanSession.ZoomFactor = 2;
			}
			for (int i = 0; i < count; i++) {
				for (int j = 0; j < BeanSession.ZoomFactor; j++) {
					// The half size is 1 for sizes up to 1, otherwise size/2+1. A size of 6 gives
					// 4.
					int half = (BeanSession.ChannelCounts[j] <= 1) ? 1 : (BeanSession.ChannelCounts[j] / 2 + 1);
					// Each layer j is positioned 4 frames behind the layer before it. This makes
					// the layers trail one another as FrameCount advances.
					int markerX = x + BeanSession.WrapIndex(step * i, GameState.FrameCount - j * 4 * 1, radiusX, radiusY, half);
					int markerY = y + BeanSession.WrapIndex(step * i, GameState.FrameCount - j * 4 * 1, radiusX, radiusY, half);
					painter.SetColorFromInt(BeanSession.GradientPalettes[palette][j]);
					painter.FillRect(markerX, markerY, BeanSession.ChannelCounts[j], BeanSession.ChannelCounts[j]);
				}
			}
		} catch (System.Exception) {
		}
	}
	private void DrawEntryDetails(UiPainter painter, Player player) {
		// In badge mode 1 the name is prefixed with seven spaces, leaving room for the badge
		// sprite drawn at PanelX+55.
		TextRenderer.HeaderFont.DrawText(painter, ((Level.BadgeMode == 1) ? "       " : string.Empty) + player.DisplayName, this.PanelX + 60, 4, 0, TextRenderer.GlyphDrawer);
		if (Level.BadgeMode == 1) {
			SpriteCache.DrawSlot(painter, 5427, this.PanelX + 55, 4, 0, 0);
		}
		if (player.ExperienceMax > 0) {
			TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.ExperienceText, this.PanelX + 60, 16, 0, TextRenderer.ShadowFont);
			painter.DrawTexture(Level.BarBackground, this.PanelX + 95, 19, 0);
			// The fill width is Experience times the value GetAssetMode gives for the fill
			// texture, divided by ExperienceMax. For example, 30 × 100 / 60 = 50. The
			// ExperienceMax > 0 check keeps this division from running with a zero divisor.
			int fillWidth = player.Experience * UiPainter.GetAssetMode(Level.BarFill) / player.ExperienceMax;
			painter.SetClipRect(this.PanelX + 95, 19, fillWidth, 20);
			painter.DrawTexture(Level.BarFill, this.PanelX + 95, 19, 0);
		}
		// The full-screen clip is restored for the text below, including when no experience bar
		// was drawn.
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
		if (player.Score > 0L) {
			// A status line appears only for a positive score. FormatStatus is used when
			// HasStatusFormat is set, otherwise the raw StatusText.
			TextRenderer.SmallFont.DrawText(painter, (!player.HasStatusFormat) ? player.StatusText : player.FormatStatus(), this.PanelX + 60, 27, 0, TextRenderer.ShadowFont);
		}
		TextRenderer.SmallFont.DrawText(painter, GameCommandMenu.ScoreText + ": " + TextTimeHelpers.FormatThousandsDecimal(player.Score), this.PanelX + 60, 38, 0, TextRenderer.ShadowFont);
	}
	private void DrawLabelRows(UiPainter painter) {
		painter.SetColorFromInt(87);
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(1, -1 * this.ScrollOffset);
		for (int i = 0; i < this.ItemNames.Length; i++) {
			int rowY = this.OriginY + i * this.RowHeight;
			int fillHeight = this.RowHeight - 1;
			if (rowY - this.ScrollOffset <= this.OriginY + this.Height2 && rowY - this.ScrollOffset >= this.OriginY - this.RowHeight) {
				painter.SetColorFromMask((i == this.SelectedIndex) ? -15 : -108);
				painter.DrawFilledRect(this.OriginX, rowY, this.Width, fillHeight);
				TextRenderer.TitleFont.DrawCaption(painter, this.ItemNames[i], 4, rowY + 1, 1);
				TextRenderer.ShadowFont.DrawNote(painter, this.ItemDescriptions[i], 4, rowY + -109, 0);
			}
		}
		this.DrawScrollMarkers(painter);
	}
	public void ResetToOverview() {
		this.Mode = 6;
		// BaseX2 is set to the panel width, while DragStartY is cleared.
		this.BaseX2 = this.Width;
		this.DragStartY = 0;
	}
	private void DrawFooter(UiPainter painter) {
		// With no footer lines nothing is drawn. Otherwise each line is spaced by ButtonHeight and
		// centred by alignment 2 within the margin.
		if (this.footerLines != null) {
			for (int i = 0; i < this.footerLines.Length; i++) {
				TextRenderer.FooterFont.DrawText(painter, this.footerLines[i], this.PanelX + 45 + (this.Margin - 50) / 2, 5 + i * ButtonHeight, 2);
			}
		}
	}
	private void OpenRowMenu() {
		// A menu opens only when a row is selected and the list is non-empty.
		if (this.SelectedIndex >= 0 && this.ActionList.ItemCount() != 0) {
			ObjectList menu = new ObjectList();
			// PendingIndex records the row the menu was opened for. Both buttons, with ids 10000
			// and 10001, carry that row's item.
			this.PendingIndex = this.SelectedIndex;
			menu.JoinEntry(new MenuButton(GameCommandMenu.PrimaryActionText, this, 10000, this.ActionList.PeekItem(this.PendingIndex)));
			menu.JoinEntry(new MenuButton(GameCommandMenu.SecondaryActionText, this, 10001, this.ActionList.PeekItem(this.PendingIndex)));
			// The menu is placed at the selected row's bottom edge in screen space. Index 2, row
			// height 24, scroll 10 and origin 40 give 72-10+40=102.
			GameState.Instance.ShowContextMenu(menu, this.PanelX, (this.SelectedIndex + 1) * this.RowHeight - this.ScrollOffset + this.OriginY);
			// The selected item is cast to TextElement for the announcement.
			this.ShowAnnouncement((TextElement)this.ActionList.PeekItem(this.SelectedIndex));
		}
	}
	private void DrawPlaceholder(UiPainter painter) {
	}
	public void ShowItemInfo(ClientOptions options) {
		try {
			// The popup text is a series of lines, each with a "|n|" prefix, joined by newlines. A
			// "--" line separates the description from the stats.
			string info = "|0|" + options.PrimaryName;
			// The secondary name is wrapped to the panel width less 60 pixels. Each wrapped line
			// gets its own "|2|" prefix.
			string[] lines = TextRenderer.PopupFont.WrapLines(options.SecondaryName, this.Width - 60);
			foreach (string line in lines) {
				info += "\n|2|" + line;
			}
			info += "\n--";
			string current = info;
			info = string.Concat(new string[]
			{
				current,
				"\n|7|",
				GameCommandMenu.TypeText,
				": ",
				options.SecondaryLabel.ToString()
			});
			current = info;
			info = string.Concat(new string[]
			{
				current,
				"\n|1|",
				GameCommandMenu.Prefix,
				": ",
				options.PrimaryLabel.ToString()
			});
			current = info;
			info = string.Concat(new string[]
			{
				current,
				"\n|4|",
				GameCommandMenu.CapacityText,
				": ",
				options.RetryCount.ToString(),
				"/",
				options.DefaultCapacity.ToString()
			});
			current = info;
			info = string.Concat(new string[]
			{
				current,
				"\n|4|",
				GameCommandMenu.StageText,
				": ",
				options.MaxItems.ToString()
			});
			current = info;
			info = string.Concat(new string[]
			{
				current,
				"\n|4|",
				GameCommandMenu.DateText,
				": ",
				TextTimeHelpers.FormatUnixDateA(options.TertiaryLimit)
			});
			// The popup is created only after the whole text is built. An exception earlier, or
			// during layout or the icon lookup, is logged with its stack trace instead of being
			// raised.
			this.ActivePopup = new MessageDialog();
			this.LayoutPopup(this.ActivePopup, info);
			// The icon comes from the first value of the entity found by SecondaryLimit, cast to
			// short.
			this.IconIndex = Entity.Find((short)options.SecondaryLimit).Values[0];
			this.SelectedItem = null;
		} catch (Exception ex) {
			MathTables.LogStatus("Throw  exception " + ex.StackTrace);
		}
	}
	public static TextRenderer GetPaintSet(int index, int style) {
		// Style 0 picks from the plain font set, and any other style picks from the styled set.
		// Index 2 and unknown indexes fall back to the index-0 font.
		if (style == 0) {
			switch (index) {
				case 0:
					return TextRenderer.PlainFont0;
				case 1:
					return TextRenderer.PlainFont1;
				default:
					switch (index) {
						case 3:
							return TextRenderer.PlainFont3;
						case 4:
							return TextRenderer.PlainFont4;
						case 5:
							return TextRenderer.PlainFont5;
						case 6:
							return TextRenderer.PlainFont6;
						default:
							return TextRenderer.PlainFont0;
					}
			}
		} else {
			switch (index) {
				case 0:
					return TextRenderer.HeaderFont;
				case 1:
					return TextRenderer.MutedFont;
				default:
					switch (index) {
						case 3:
							return TextRenderer.StyledFont3;
						case 4:
							return TextRenderer.TitleFont;
						case 5:
							return TextRenderer.PrimaryFont;
						case 6:
							return TextRenderer.StyledFont6;
						// Index 7 exists only in the styled set. In the plain set it falls back to
						// PlainFont0.
						case 7:
							return TextRenderer.GlyphDrawer;
						default:
							return TextRenderer.HeaderFont;
					}
			}
		}
	}
	public void EnterLoadedState() {
		this.Mode = 11;
		this.SetupLayout(0);
		this.RowHeight = 24;
		// Uses the same touch-mode rule as ComputeLayout: no selection in touch mode, the first
		// row otherwise.
		this.SelectedIndex = (GameState.IsTouchMode ? -1 : 0);
		this.ResetScrollForPane();
	}
	private void DrawSlotList(UiPainter painter) {
		painter.SetClipRect(this.OriginX, this.OriginY, this.Width, this.Height2);
		painter.OffsetBy(0, -1 * this.ScrollOffset);
		for (int i = 0; i < BeanSession.BagItems.ItemCount(); i++) {
			// Every entry of BagItems is cast to SettingsRecord.
			SettingsRecord record = (SettingsRecord)BeanSession.BagItems.PeekItem(i);
			int rowX = this.OriginX;
			int rowY = this.OriginY + i * this.RowHeight;
			int rowWidth = this.Width - 1;
			int fillHeight = this.RowHeight - 1;
			if (rowY - this.ScrollOffset <= this.OriginY + this.Height2 && rowY - this.ScrollOffset >= this.OriginY - this.RowHeight) {
				painter.SetColorFromInt((i == this.SelectedIndex) ? 16383818 : 15196114);
				painter.FillRect(rowX, rowY, rowWidth, fillHeight);
				// The label is centred on the row by alignment 2 at the panel's midpoint.
				TextRenderer.GlyphDrawer.DrawText(painter, record.Label, this.OriginX + this.Width / 2, rowY + 6, 2);
				// Disabled records blink their icon: it shows on frames 11–19 of every 20-frame
				// cycle.
				if (!record.IsEnabled && GameState.FrameCount % 20 > 10) {
					painter.DrawTexture(BeanSession.SelectionIcon, rowX + 10, rowY + 10, 3);
				}
			}
		}
		this.DrawScrollMarkers(painter);
	}
}
