public partial class BeanSession : IValueNotifier, IValueStore {
	public void RefreshLayout4() {
		if (IsFirstMode) {
			// The list always has two rows beyond its entries, so a null Choices array still gives
			// an ItemCount of 2.
			ItemCount = 2 + ((Choices != null) ? Choices.Length : 0);
			FooterText = GameCommandMenu.AllHeader;
		}
        else if (AllowFullList) {
			SubtitleText = string.Empty;
			// A non-null EntryListSource supplies the count; BeanList is used only when there is
			// no EntryListSource.
			ItemCount = 2 + ((EntryListSource != null) ? EntryListSource.ItemCount() : BeanList.ItemCount());
			// The footer names CurrentMonster when one is set, and otherwise the active scenario
			// of the player's record.
			FooterText = GameCommandMenu.OwnerPrefix + " " + ((CurrentMonster != null) ? CurrentMonster : Player.GetRecord().ActiveScenario).PrimaryName;
		}
        else if (IsBattleMode) {
			ItemCount = 2 + PlayerRecord.Players.ItemCount();
			FooterText = GameCommandMenu.MissionHeader;
			SubtitleText = string.Empty;
		}
		if (Player.GetRecord().ActiveScenario == null) //We're not running a scenario, so there are less buttons.
			ButtonLabels = new string[][] {GameCommandMenu.MissionPaneLabels, GameCommandMenu.AdHocMissionLabels};
		else if (!AllowFullList)
			ButtonLabels = (BeanList.ItemCount() > 1) ? new string[][]{GameCommandMenu.ScenarioLabels, GameCommandMenu.ScenarioMissionLabels, GameCommandMenu.MissionLabels} : new string[][]{GameCommandMenu.MissionLabels};
		else if (Player.GetRecord().Tier > 0)
			ButtonLabels = new string[][]{GameCommandMenu.StatsLabels, GameCommandMenu.DetailLabels};
		else if (BeanList.ItemCount() > 1)
			ButtonLabels = new string[][]{GameCommandMenu.StatsLabels, GameCommandMenu.DetailLabels, GameCommandMenu.FirstMissionStatsLabels, GameCommandMenu.SecondMissionStatsLabels};
		else
			ButtonLabels = new string[][]{GameCommandMenu.StatsLabels, GameCommandMenu.FirstMissionStatsLabels, GameCommandMenu.SecondMissionStatsLabels};
		// Maximum scroll is the full list height minus the visible height, for example 12 rows of
		// 20 in a 200-high view gives 40. A list that fits gives a negative value, which is
		// clamped to 0.
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0) {
			MaxScroll = 0;
		}
		// Restores the scroll position saved for the selected tab and sets both ScrollOffset and
		// ScrollTarget, so the list jumps there rather than scrolling. The next two checks clamp
		// it to 0..MaxScroll; an offset saved while the list was longer is cut back to the new
		// limit.
		ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
		if (ScrollOffset < 0) {
			ScrollOffset = ScrollTarget = 0;
		}
		if (ScrollOffset > MaxScroll) {
			ScrollOffset = ScrollTarget = MaxScroll;
		}
	}
	
	private void DrawFrame(UiPainter painter) {
		// The strip is skipped only when Mode equals CaptionOffset and either tab 2 is selected or
		// this panel is the active one.
		if (Mode != CaptionOffset || (SelectedIndex2 != 2 && !Equals(GameState.ActivePanel))) {
			// Clipping is reset to the whole screen because the strip lies below the clipped list
			// area that Draw2 sets.
			painter.SetClipRect(0, 0, GameState.ScreenWidth, GameState.ScreenHeight);
			painter.SetColorFromInt(0xB49F84);
			// A filled background the width of the panel, less one pixel each side, then a
			// one-pixel coloured line along its top edge.
			painter.FillRect(PanelX + 1, Height - BaseHeight, Margin - 2, ButtonHeight);
			painter.SetColorFromInt(0xCE5E0C);
			painter.FillRect(PanelX + 1, Height - BaseHeight, Margin - 2, 1);
			painter.DrawTexture(IconDefault, PanelX + LabelOffset, Height - 7, 3);
			painter.DrawTexture(IconRight, PanelX + 75, Height - 8, 3);
			// Appending string.Empty turns each stat value into text for DrawText.
			TextRenderer.SmallFont.DrawText(painter, Player.GetRecord().PrimaryStat + string.Empty, PanelX + DefaultRowHeight, Height - CaptionOffset, 0, TextRenderer.Normal);
			TextRenderer.SmallFont.DrawText(painter, Player.GetRecord().SecondaryStat + string.Empty, PanelX + 85, Height - CaptionOffset, 0, TextRenderer.Normal);
			painter.DrawTexture(IconAccept, PanelX + 130, Height - 8, 3);
			TextRenderer.SmallFont.DrawText(painter, Player.GetRecord().TertiaryStat + string.Empty, PanelX + 140, Height - CaptionOffset, 0, TextRenderer.Normal);
		}
	}
	
	/// <summary>
	/// Sets the panel geometry for a side. State 0 sets the left-side layout and state 1
	/// right-aligns the panel against the screen width. Any other state leaves OriginX, Width and
	/// Height2 as they were. Then it sizes the per-tab arrays from the labels for the current Mode.
	/// </summary>
	private void Initialize(int state) {
		int inset = 0;
		HasWarning = -1;
		Margin = DefaultWidth;
		Height = GameState.ScreenHeight;
		PanelX = 1;
		Direction = 1;
		RowHeight = -127;
		this.State = state;
		switch (state) {
		case 0:
			OriginX = 3;
			OriginY = -27;
			Width = Margin - 3;
			Height2 = Height - -11;
			BaseX2 = Width;
			DragStartY = 1;
			PanelX = 0;
			break;
		case 1:
			Width = Margin - inset;
			OriginX = GameState.ScreenWidth - Width;
			OriginY = 36;
			Height2 = Height - 59;
			PanelX = OriginX - inset;
			BaseX2 = -(GameState.ScreenWidth + Margin);
			DragStartY = GameState.ScreenWidth - Margin;
			break;
		}
		// Each tab column is a fifth of the panel width, for example a Margin of 200 gives columns
		// of 40.
		ColumnWidth = Margin / 5 - inset;
		SelectedIndex2 = 0;
        ButtonLabels = AllItems[Mode];
		if (ButtonLabels.Length < 0) {
			ColumnWidth += inset;
		}
		// Positions the first tab cell from the panel centre. With OriginX 280, Width 200, three
		// labels and ColumnWidth 40, the result is 280 + 100 - 40 = 340.
		FirstCellX = OriginX + Width / 2 - ButtonLabels.Length * ColumnWidth / 3;
		// Both arrays hold one slot per tab label, and PageScrollOffsets is what RefreshLayout4
		// reads to restore each tab's scroll.
		ItemDirections = new int[ButtonLabels.Length];
		PageScrollOffsets = new int[ButtonLabels.Length];
		for (int i = 0; i < ButtonLabels.Length; i++) {
			// Touch devices get -1 for every tab and other devices get 1.
			ItemDirections[i] = ((!GameState.IsTouch) ? 1 : (-1));
		}

        SelectedIndex2 = DefaultSelections[Mode];
		// Any stored default below 1 falls to 0, and the next check caps it at the last label
		// index.
		if (SelectedIndex2 < 1) {
			SelectedIndex2 = 0;
		}
		if (SelectedIndex2 > ButtonLabels.Length - 1) {
			SelectedIndex2 = ButtonLabels.Length - 1;
		}
		// Clearing the controller makes the next Draw2 build a new one from fresh line counts.
		Animation = null;
	}
	
    public void ConfigureTitle() {
        Dialog.TitlePrefix = GameCommandMenu.CloseEditorPrompt;
        Dialog.InputBox.EmptyHint = GameCommandMenu.YesText;
        Dialog.ChannelName = string.Empty;
        Dialog.IsActive = true;
        Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeText);
        // On Windows Phone the input box placeholder repeats the title prefix, and on any platform
        // other than PC a chat preview is shown.
        if (Main.isWindowsPhone) {
            Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
        }
        if (!Main.isPC) {
            Dialog.ShowChatPreview(this, string.Empty);
        }
    }

    public void Draw2(UiPainter painter) {
		// Screens 300 pixels high or less use BaseHeight as the gap for the hint bubble instead of
		// 20.
		int hintOffset = ((GameState.ScreenHeight <= 300) ? BaseHeight : 20);
		if (IsMapEnabled && !Level.GetInstance().IsPaused && !Level.GetInstance().IsCutscene()) {
			painter.DrawTexture(Variant != 1 ? Level.HintBubble : Level.HintBubbleAlt, OriginX + Width / 2, OriginY + Height2 - hintOffset, 3);
			TextRenderer.GlyphDrawer.DrawText(painter, GameCommandMenu.TutorialHint, OriginX + Width / 2, OriginY + Height2 - (hintOffset + 5), 2);
		}

		ColumnX = OriginX + 5;
		ColumnTop = OriginY + ButtonHeight;
		CurrentY = ColumnTop;
		// The clip leaves the bottom 35 pixels of the list area undrawn, the space the hint bubble
		// occupies.
		painter.SetClipRect(OriginX, OriginY, Width, Height2 - 35);
		if (Animation != null) {
			// The arrow with flag 1 is drawn at the top only when the list has been scrolled down.
			// The arrow with flag 0 is drawn at the bottom only when more lies below.
			if (Animation.VerticalTarget > 0) {
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 1, OriginX + Width - LineHeight, OriginY + 3, 0);
			}
			if (Animation.VerticalTarget < Animation.MaxVerticalPosition) {
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, OriginX + Width - LineHeight, OriginY + Height2 - 45, 0);
			}
			// Shifting the painter by the scroll amount lets all rows below be drawn in unscrolled
			// coordinates.
			painter.OffsetBy(0, -Animation.VerticalTarget);
		}
		// LineCounter is read only when the scroll controller is created, so later frames' counts
		// do not change the scroll range.
		LineCounter = 0;
		if (DrawMode == 0) {
			// Only the first step not yet finished is drawn with the flashing Highlight style.
			// Every later unfinished step is shown as "- ..." so its text stays hidden.
			bool highlighted = false;
			if (Player.GetRecord().ActiveQuest != null) {
				for (int i = 0; i < Player.GetRecord().ActiveQuest.TitleLines.Length; i++) {
					TextRenderer.Normal.DrawText(painter, Player.GetRecord().ActiveQuest.TitleLines[i], OriginX + Width / 2, CurrentY - 5 + i * LineHeight, 2);
					LineCounter++;
				}
				// Step rows add LineHeight before each draw, so CurrentY moves to the last title
				// line rather than past it.
				CurrentY += (Player.GetRecord().ActiveQuest.TitleLines.Length - 1) * LineHeight;
				int lastStepIndex = 0;
				string text = string.Empty;
				for (int j = 0; j < Player.GetRecord().ActiveQuest.StepTexts.Length; j++) {
					if (Player.GetRecord().ActiveQuest.StepTexts[j] != null) {
						lastStepIndex = j;
						text = "- " + Player.GetRecord().ActiveQuest.StepTexts[j];
						// A target of -1 marks a step with no counter. A target of 1 draws no
						// count text, and larger targets show progress such as "(2/5)".
						if (Player.GetRecord().ActiveQuest.StepTargets[j] != -1) {
							if (Player.GetRecord().ActiveQuest.CurrentStep == j) { //progress is currently within this step
								if (Player.GetRecord().ActiveQuest.StepTargets[j] != 1) {
									text += " (" + Player.GetRecord().ActiveQuest.Progress + "/" + Player.GetRecord().ActiveQuest.StepTargets[j] + ")";
								}
								// The current step is drawn in the Completed style once Progress
								// reaches its target exactly.
								if (Player.GetRecord().ActiveQuest.Progress == Player.GetRecord().ActiveQuest.StepTargets[j]) {
									TextRenderer.Completed.DrawText(painter, text, ColumnX + 5, CurrentY += LineHeight, 0);
								}
								else {
									TextRenderer renderer = TextRenderer.Normal;
									if (!highlighted) {
										highlighted = true;
										renderer = TextRenderer.Highlight;
										// When FrameCount % 20 exceeds AnimationPeriod, x
										// alternates between +0 and +1 every two frames, which
										// makes the row jitter.
										renderer.DrawText(painter, text, ColumnX + 5 + ((renderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
									}
                                    else
									{
										renderer.DrawText(painter, "- ...", ColumnX + 5 + ((renderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
									}
								}
							}
							else if (Player.GetRecord().ActiveQuest.CurrentStep > j) { //progress has already passed this step
								if (Player.GetRecord().ActiveQuest.StepTargets[j] != 1) {
									// Steps already passed show their target as both numbers, for
									// example "(5/5)".
									text += " (" + Player.GetRecord().ActiveQuest.StepTargets[j] + "/" + Player.GetRecord().ActiveQuest.StepTargets[j] + ")";//write out full progress
								}
								TextRenderer.Faded.DrawText(painter, text, ColumnX + 5, CurrentY += LineHeight, 0);
							}
							else { //progress has not yet reached this step
								if (Player.GetRecord().ActiveQuest.StepTargets[j] != 1) {
									// Steps not yet reached show "0/n" without parentheses.
									text = text + " 0/" + Player.GetRecord().ActiveQuest.StepTargets[j];
								}
								TextRenderer pendingRenderer = TextRenderer.Normal;
								if (!highlighted) {
									highlighted = true;
									pendingRenderer = TextRenderer.Highlight;
									pendingRenderer.DrawText(painter, text, ColumnX + 5 + ((pendingRenderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
								}
								else {
									pendingRenderer.DrawText(painter, "- ...", ColumnX + 5 + ((pendingRenderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
								}
							}
						}
						else if (Player.GetRecord().ActiveQuest.CurrentStep > j) {
							TextRenderer.Faded.DrawText(painter, text, ColumnX + 5, CurrentY += LineHeight, 0);
						}
						else {
							TextRenderer stepRenderer = TextRenderer.Normal;
							if (!highlighted) {
								highlighted = true;
								stepRenderer = TextRenderer.Highlight;
								stepRenderer.DrawText(painter, text, ColumnX + 5 + ((stepRenderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
							}
							else {
								stepRenderer.DrawText(painter, "- ...", ColumnX + 5 + ((stepRenderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
							}
						}
						// Only non-null step texts are counted. The repeat rows drawn for null
						// entries add height that LineCounter does not include.
						LineCounter++;
					}
                    else if (Player.GetRecord().ActiveQuest.CurrentStep <= j) {
						// A null entry at or past the current step repeats the last non-null step
						// text seen before it.
						text = "- " + Player.GetRecord().ActiveQuest.StepTexts[lastStepIndex];
						TextRenderer repeatRenderer = TextRenderer.Normal;
						if (!highlighted) {
							highlighted = true;
							repeatRenderer = TextRenderer.Highlight;
						}
						repeatRenderer.DrawText(painter, text, ColumnX + 5 + ((repeatRenderer == TextRenderer.Highlight && GameState.FrameCount % 20 > AnimationPeriod) ? (GameState.FrameCount % 4 / 2) : 0), CurrentY += LineHeight, 0);
					}
				}
				CurrentY += 5;
				for (int k = 0; k < Player.GetRecord().ActiveQuest.RewardLines.Length; k++) {
					TextRenderer.Reward.DrawText(painter, Player.GetRecord().ActiveQuest.RewardLines[k], ColumnX + 5, CurrentY += LineHeight, 0);
					LineCounter++;
				}
			}
            else {
                int areaIndex = Level.GetAreaIndex();
                sbyte actorIndex = Level.GetActorIndex();
                string hint = string.Empty;
                // Either index equal to -3 selects its own location text.
                if (areaIndex == -3 || actorIndex == -3) {
                    hint = GameCommandMenu.LocationTextParts[3];
                }
                else if (Player.GetRecord().ActiveQuest == null && Player.GetRecord().AreaId == 9 && Player.GetRecord().CurrentMap.Phase == 0) {
                    hint = GameCommandMenu.SpecialLocationText;
                }
                else {
                    if (actorIndex < 0 || areaIndex < 0) {
                        // With no usable indices the method returns before the scroll controller
                        // is created, so Animation stays null and creation is tried again on the
                        // next frame.
                        return;
                    }
                    hint = GameCommandMenu.LocationTextParts[0] + AnimatedSprite.ActionTable[actorIndex].Name + GameCommandMenu.LocationTextParts[1] + TileMapRenderer.MenuItems[areaIndex] + GameCommandMenu.LocationTextParts[2];
                }
                // The hint is wrapped to 150 pixels. Its first line resets CurrentY to ColumnTop,
                // and none of its lines are added to LineCounter.
                string[] lines = TextRenderer.Faded.WrapLines(hint, 150);
                for (int m = 0; m < lines.Length; m++) {
                    if (m == 0) {
                        TextRenderer.Faded.DrawText(painter, lines[m], ColumnX + 5, CurrentY = ColumnTop, 0);
                    }
                    else {
                        TextRenderer.Faded.DrawText(painter, lines[m], ColumnX + 5, CurrentY += LineHeight, 0);
                    }
                }
			}
		}
        else if (DrawMode == 1){
			// Starting one line above the top lets the first pre-incremented row land on
			// ColumnTop.
			CurrentY = ColumnTop - LineHeight;
			for (int l = 0; l < Player.GetRecord().Objectives.ItemCount(); l++) {
				ResourceEntry entry = (ResourceEntry)Player.GetRecord().Objectives.PeekItem(l);
				TextRenderer.Faded.DrawText(painter, entry.Name, ColumnX + 5, CurrentY += LineHeight, 0);
				// An objective whose Index equals its Attributes is complete and drawn faded.
				// Otherwise its count line is highlighted.
				if (entry.Index == entry.Attributes) {
					TextRenderer.Faded.DrawText(painter, ((entry.Kind != 0) ? GameCommandMenu.SecondaryKindLabel : GameCommandMenu.PrimaryKindLabel) + " " + Monster.MonsterTable[entry.Level].Name + " (" + entry.Index + "/" + entry.Attributes + ")", ColumnX + 5, CurrentY += LineHeight, 0);
				}
				else {
					TextRenderer.Highlight.DrawText(painter, ((entry.Kind != 0) ? GameCommandMenu.SecondaryKindLabel : GameCommandMenu.PrimaryKindLabel) + " " + Monster.MonsterTable[entry.Level].Name + " (" + entry.Index + "/" + entry.Attributes + ")", ColumnX + 5, CurrentY += LineHeight, 0);
				}
				// Each objective is counted as three lines, even though its path may wrap onto
				// more.
				LineCounter += 3;
				SelectedRowOffset = TotalRows - ConfirmKeyCode;
				DrawWrappedText(painter, TextRenderer.Normal, entry.Path, ColumnX + 5, CurrentY += LineHeight, 0);
				// An extra blank line separates one objective from the next.
				CurrentY += LineHeight;
			}
		}
		if (Animation == null) {
			Animation = new ScrollController();
			// The visible height passed here excludes the hint gap and a further 40 pixels.
			Animation.ConfigureWithLog(LineCounter, LineHeight, OriginX, OriginY, Width, Height2 - hintOffset - 40, true, 1);
		}
	}
	
	//actions on clicking an active target to move to it
	private void SelectHovered() {
		// A negative SelectedIndex means no target is hovered, and travel also needs the target to
		// be reachable and not locked.
		if (SelectedIndex >= 0 && Player.GetRecord().Targets[SelectedIndex].IsReachable && !Player.GetRecord().Targets[SelectedIndex].IsLocked) {
			if (!GameState.IsTouch) {
				GameClient3.GetInstance().TravelToTarget(SelectedIndex);
			}
			else if (GameState.PointerX > OriginX + Width - 40) {
				GameClient3.GetInstance().TravelToTarget(SelectedIndex);
			}
		}
	}
}
