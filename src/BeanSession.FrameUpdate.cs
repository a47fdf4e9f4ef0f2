public partial class BeanSession : IValueNotifier, IValueStore {
    public void Update() {
        // The slide in or out and the scroll ease on every frame the panel is up.
        UpdateScroll();
        // While the chat dialog is active it takes the whole frame, so pending prompts, scrolling,
        // input, delayed actions and the per-player sync all wait until it closes.
        if (Dialog != null && Dialog.IsActive) {
            Dialog.UpdateChatInput();
            return;
        }
        // A pending message opens a number-entry prompt after a wait of AnimationPeriod frames.
        // The return keeps the rest of the screen frozen during the wait. For example, with
        // AnimationPeriod 10 the prompt opens on the tenth Update after the flag is set.
        if (IsMessagePending) {
            TextTimer++;
            // The timer fires only when it equals AnimationPeriod exactly. It is reset to zero
            // here so the next prompt starts its wait from the beginning.
            if (TextTimer == AnimationPeriod) {
                TextTimer = 0;
                IsMessagePending = false;
                // The old text is cleared before the dialog is reconfigured and shown, so the
                // prompt always opens empty.
                Dialog.InputBox.SetText(string.Empty);
                Dialog.TitlePrefix = GameCommandMenu.TextSlot27 + " ";
                Dialog.InputBox.EmptyHint = GameCommandMenu.EnterAmountHint;
                Dialog.ChannelName = string.Empty;
                Dialog.IsActive = true;
                Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
                // The same AnimationPeriod value that sets the delay also caps how many digits can
                // be typed.
                Dialog.InputBox.SetMaxLength(AnimationPeriod);
                // In touch mode, OnPause is called on the input box only after it has been fully
                // configured.
                if (GameState.IsTouchMode) {
                    Dialog.InputBox.OnPause();
                }
                if (Main.isWindowsPhone) {
                    Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
                }
                // On every platform except PC, a chat preview is shown for this session with empty
                // text.
                if (!Main.isPC) {
                    Dialog.ShowChatPreview(this, string.Empty);
                }
            }
            return;
        }
        // This is the same prompt flow with TextSlot28 as the title. Because the first flag is
        // checked earlier and the open dialog returns early, this prompt waits until the first one
        // has been handled and closed.
        if (IsAltMessagePending) {
            TextTimer++;
            if (TextTimer == AnimationPeriod) {
                TextTimer = 0;
                IsAltMessagePending = false;
                Dialog.InputBox.SetText(string.Empty);
                Dialog.TitlePrefix = GameCommandMenu.TextSlot28 + "  ";
                Dialog.InputBox.EmptyHint = GameCommandMenu.EnterAmountHint;
                Dialog.ChannelName = string.Empty;
                Dialog.IsActive = true;
                Dialog.InputBox.SetInputModeDefaultLength(TextInputField.ModeNumberPad);
                Dialog.InputBox.SetMaxLength(AnimationPeriod);
                if (GameState.IsTouchMode) {
                    Dialog.InputBox.OnPause();
                }
                if (Main.isWindowsPhone) {
                    Dialog.InputBox.Placeholder = Dialog.TitlePrefix;
                }
                if (!Main.isPC) {
                    Dialog.ShowChatPreview(this, string.Empty);
                }
            }
            return;
        }
        // Fling smoothing runs on every frame that gets this far, even while a child scroll
        // animation is blocking input.
        if (Animation != null) {
            Animation.ApplySmoothFling();
        }
        // A child scroll animation takes the rest of the frame, so input and the delayed-action
        // countdown pause until it finishes.
        if (Child != null && Child.IsAnimating) {
            Child.AnimateScrollSixth();
            return;
        }
        // The frame's input step: keys, pointer, tabs and the mode's row handler.
        Update2();
        // The selection effect is created once, the first time a page is active with a selection.
        // After that it is reused and only stepped.
        if (IsPageActive() && HasSelection) {
            if (Effect == null) {
                Effect = new AnimationPlayer(205, 0, 0, 3, AnimationPeriod, -1);
                Effect.Behavior = 2;
            }
            if (Effect != null) {
                Effect.StepAnimationGrounded();
            }
        }
        // ActionDelay counts the frames that reach this point, not wall-clock frames. A value of 3
        // becomes 2, 1 and then 0, and the mode's action runs on that third counted frame.
        if (ActionDelay > 0) {
            ActionDelay--;
            if (ActionDelay == 0) {
                // The current row is saved for this page before the action runs, so Enter can
                // restore it later through ItemDirections[SelectedIndex2].
                ItemDirections[SelectedIndex2] = SelectedIndex;
                // Mode selects the action. Modes that are not listed only save the row. Modes 3
                // and 14 both end in TriggerZoneFire, and modes 1 and 17 share BuildActionMenu3.
                switch (Mode) {
                case 23:
                    MarkItemSelected();
                    break;
                case 21:
                    HandleStateAction();
                    break;
                case 0:
                    RunStage();
                    break;
                case 2:
                    BuildActionMenu2();
                    break;
                case 3:
                    TriggerZoneFire();
                    break;
                case 1:
                case 17:
                    BuildActionMenu3();
                    break;
                case 25:
                    PushOptionMenu();
                    break;
                case 4:
                    ResetState();
                    break;
                case 14:
                    OpenPageThree();
                    break;
                case 7:
                    // If this session is the global active one and the client is in mode 2, mode 7
                    // behaves like mode 2. The return then skips the player sync and
                    // UpdateBehaviour for this frame.
                    if (Equals(GameState.ActiveBeanSession) && GameState.Client.Mode == 2) {
                        BuildActionMenu2();
                        return;
                    }
                    OpenItemMenu();
                    break;
                case 8:
                    RunEighthAction();
                    break;
                case 9:
                    SelectHovered();
                    break;
                case 10:
                    FlagRefresh();
                    break;
                case 11:
                    ShowActionMenu();
                    break;
                case 16:
                    OpenRowMenu();
                    break;
                case 15:
                    OpenSelectedItemMenu();
                    break;
                case 12:
                    HandleSelection3();
                    break;
                case 13:
                    UpdateState();
                    break;
                case 18:
                    RunEighteenthAction();
                    break;
                case 19:
                    RunSelectedAction();
                    break;
                case 20:
                    HandleSelection();
                    break;
                case 22:
                    ClearPending();
                    break;
                case 70:
                    DispatchActivity();
                    break;
                }
            }
        }
        // Every player record is synced once on each frame that reaches the end of Update.
        for (int b = 0; b < PlayerRecord.Players.Size(); b++) {
            ((PlayerRecord)PlayerRecord.Players.ElementAt(b)).SyncCooldownPass16();
        }
        UpdateBehaviour();
    }

    /// <summary>
    /// Enter prepares the screen each time it is shown. It chooses battle or solo flags depending
    /// on whether the current player has an opponent, and it sizes the list to match.
    /// </summary>
    public void Enter() {
        Level.InputLocked = false;
        RowHeight = DefaultRowHeight;
        // A stored direction of 0 in slot 3 is turned into -1. This happens only when the array
        // exists.
        if (ItemDirections != null && ItemDirections[3] == 0) {
            ItemDirections[3] = -1;
        }
        // Solo play always has two rows. With an opponent there is one row per player record plus
        // those two.
        ItemCount = 2;
        if (Player.GetCurrent().Opponent != null) {
            IsBattleMode = true;
            AllowFullList = false;
            IsFirstMode = false;
        } else {
            IsBattleMode = false;
            AllowFullList = false;
            IsFirstMode = true;
        }
        if (Player.GetCurrent().Opponent != null) {
            ItemCount = PlayerRecord.Players.Size() + 2;
        }
        RefreshLayout4();
        PreviousRow = -1;
        // The chat window is built only once and reused on later entries. Its input box sits 35
        // pixels plus the panel's input height above the bottom edge, so with a screen height of
        // 480 and an input height of 30 it lands at 415.
        if (Dialog == null) {
            Dialog = new ChatWindow();
            Dialog.InputBox.PosY = GameState.ScreenHeight - 35 - ChatWindow.GetPanelInstance().InputBox.Height;
            Dialog.BuildLayout();
            Dialog.Listener = GameState.Client;
        }
        if (Player.GetCurrent().Opponent == null) {
            SubtitleText = GameCommandMenu.SoloModeText;
            GameClient3.GetInstance().SetStatusText(string.Empty);
        }
        // This restores the row that the delayed-action step saved for the current page.
        SelectedIndex = ItemDirections[SelectedIndex2];

        // Touch mode starts with no highlighted row.
        if (GameState.IsTouchMode) {
            SelectedIndex = -1;
        }
    }

    /// <summary>
    /// Initialize2 always resets Mode and the tab. It then rebuilds content according to the page
    /// index: values 1 through 5 each get their own setup, and any other value gets only the reset.
    /// </summary>
    public void Initialize2() {
        Mode = 0;
        SetupLayout(0);
        if (SelectedIndex2 == 1) {
            BuildLayout(true);
        }
        if (SelectedIndex2 == 2) {
            BuildLayout(true);
        }
        if (SelectedIndex2 == 3) {
            PrepareScroll();
        }
        if (SelectedIndex2 == 4) {
            // Page 4 reloads its data only when there are exactly five item groups. Otherwise it
            // runs the full Enter setup.
            if (ItemGroups.Length == 5) {
                ReloadData();
            } else {
                Enter();
            }
        }
        if (SelectedIndex2 == 5) {
            ReloadData();
        }
    }

    /// <summary>
    /// This gives page three the same action as delayed mode 3.
    /// </summary>
    private void OpenPageThree() {
        TriggerZoneFire();
    }

    private void ContinuePage() {
        UpdateScrolling();
    }

    /// <summary>
    /// When the screen is wider than twice DefaultWidth, a fresh session replaces the active one,
    /// seeded with a single empty entry in slot 7. For example, with DefaultWidth 320, a width of
    /// 800 takes this branch and 600 does not. Narrower screens put RewardLabels into the client's
    /// list instead. Both paths then show and open the client, pin the banner, request a save and
    /// set LockDepth to 20.
    /// </summary>
    private void ApplyGoldReward() {
        if (GameState.ScreenWidth > 2 * DefaultWidth) {
            // From here on, GameState refers only to the new session, not to the previous one.
            GameState.ActiveBeanSession = new BeanSession();
            GameState.ActiveBeanSession.AllItems[7] = new string[][]{new string[]{string.Empty}};
            GameState.ActiveBeanSession.OpenFromMenu();
            GameState.ActiveBeanSession.Open();
            GameState.Client.ShowPage();
            GameState.Client.Open();
        } else {
            GameState.Client.AllItems[CancelAction] = GameCommandMenu.RewardLabels;
            GameState.Client.ShowPage();
            GameState.Client.Open();
        }
        TextBanner.ShowDefaultPinned();
        GameClient3.GetInstance().RequestSave();
        LockDepth = 20;
    }

    public void Draw3(UiPainter painter) {
        // Nothing is drawn unless a popup with text lines exists.
        if (ActivePopup == null || ActivePopup.TextLines == null) {
            return;
        }
        ActivePopup.OnDraw(painter);
        int lenaInitial = ActivePopup.DrawX + CaptionOffset;
        int eagbInitial = ActivePopup.DrawY + LabelOffset;

        int drawCursorX = lenaInitial;
        int drawCursorY = eagbInitial;

        // When Mode equals BaseHeight, the cursor moves 5 right and 26 down.
        if (Mode == BaseHeight) {
            drawCursorX += 5;
            drawCursorY += 26;
        }
        // On page 3 in mode 0, first mode nudges the cursor 5 left. Otherwise, if stats or a state
        // is present, the earlier offsets are replaced by an absolute position.
        if (Mode == 0 && SelectedIndex2 == 3) {
            if (IsFirstMode) {
                drawCursorX -= 5;
            } else if (BeanStats != null || ActiveState != null) {
                drawCursorX = ActivePopup.DrawX + CancelAction;
                drawCursorY = ActivePopup.DrawY + 40;
            }
        }

        // Only one picture is drawn, in this order of priority: three stat tiles, then a portrait,
        // then a plain icon when IconIndex is not -1.
        if (BeanStats != null) {
            TileSet card1 = Level.TileSets[BeanStats[0]];
            TileSet card2 = Level.TileSets[BeanStats[1]];
            TileSet card3 = Level.TileSets[BeanStats[2]];
            // For tile n, Player.Offsets[0][n] gives the tile index in entry 0, an x shift added
            // in entry 1, and a y shift subtracted in entry 2. Each tile's own offsets are then
            // added on top.
            SpriteCache.DrawSlot(painter, (int)card1.Tiles[Player.Offsets[0][0][0]].SpriteId, drawCursorX + Player.Offsets[0][0][1] + card1.Tiles[Player.Offsets[0][0][0]].OffsetX, drawCursorY - Player.Offsets[0][0][2] + card1.Tiles[Player.Offsets[0][0][0]].OffsetY, 0, 0);
            SpriteCache.DrawSlot(painter, (int)card2.Tiles[Player.Offsets[0][1][0]].SpriteId, drawCursorX + Player.Offsets[0][1][1] + card2.Tiles[Player.Offsets[0][1][0]].OffsetX, drawCursorY - Player.Offsets[0][1][2] + card2.Tiles[Player.Offsets[0][1][0]].OffsetY, 0, 0);
            SpriteCache.DrawSlot(painter, (int)card3.Tiles[Player.Offsets[0][2][0]].SpriteId, drawCursorX + Player.Offsets[0][2][1] + card3.Tiles[Player.Offsets[0][2][0]].OffsetX, drawCursorY - Player.Offsets[0][2][2] + card3.Tiles[Player.Offsets[0][2][0]].OffsetY, 0, 0);
        } else if (ActiveState != null) {
            ActiveState.DrawPortrait(painter, drawCursorX + 5, drawCursorY + ConfirmKeyCode, 1, 0, true);
        } else if (IconIndex != -1) {
            SpriteCache.DrawSlot(painter, IconIndex, drawCursorX, drawCursorY, 0, 3);
        }

        // A value change is shown for any item whose template kind is not 5. Zero draws nothing,
        // and so does -1. A value of -4 draws "4" with the negative icon and font.
        if (SelectedItem != null && SelectedItem.Template.Kind != 5) {
            if (SelectedItem.CalculatedValue > 0) {
                painter.DrawTexture(PositiveIcon, drawCursorX - 7, drawCursorY + CaptionOffset, 3);
                // Only the magnitude is printed; the icon and font carry the sign.
                TextRenderer.PositiveFont.DrawString(painter, MathTables.AbsoluteMagnitude(SelectedItem.CalculatedValue).ToString() + string.Empty, drawCursorX + 1, drawCursorY + 8, 0);
            } else if (SelectedItem.CalculatedValue < 0 && SelectedItem.CalculatedValue != -1) {
                painter.DrawTexture(NegativeIcon, drawCursorX - 7, drawCursorY + CaptionOffset, 3);
                TextRenderer.NegativeFont.DrawString(painter, MathTables.AbsoluteMagnitude(SelectedItem.CalculatedValue).ToString() + string.Empty, drawCursorX + 1, drawCursorY + 8, 0);
            }
        }
    }

    /// <summary>
    /// Rows here are 30 pixels tall, one per inventory entry plus six. With 10 entries that gives
    /// 16 rows, or 480 pixels, so a Height2 of 300 leaves a MaxScroll of 180. MaxScroll never goes
    /// below 0.
    /// </summary>
    private void PrepareScroll() {
        RowHeight = 30;
        ItemCount = Player.GetCurrent().Inventory.Entries.Length + 6;
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 0) {
            MaxScroll = 0;
        }
        // The page's saved offset is restored. A negative value becomes 0, and a value past
        // MaxScroll is limited to MaxScroll.
        ScrollOffset = ScrollTarget = PageScrollOffsets[SelectedIndex2];
        if (ScrollOffset < 0) {
            ScrollOffset = ScrollTarget = 0;
        }
        if (ScrollOffset > MaxScroll) {
            ScrollOffset = MaxScroll;
        }
        // Touch mode starts with no highlighted row; other modes start on row 0.
        SelectedIndex = GameState.IsTouchMode ? -1 : 0;
    }

    private void DrawList3(UiPainter painter) {
        // Rows are clipped to the list area and laid out at unscrolled positions. The painter's
        // origin shift then moves them up by ScrollOffset.
        painter.SetClipRect(OriginX, OriginY, Width, Height2);

        painter.OffsetBy(0, -ScrollOffset); // Shifts the drawing origin by the scroll offset
        painter.SetColorFromInt(0);

        if (ItemCount == 0) {
            return;
        }
        // The end row covers everything down to the bottom of the view plus one extra row, is
        // never less than one screenful, and is limited to ItemCount. With ScrollOffset 90,
        // Height2 300 and a row height of 30, the end row is 13.
        int numFramesToDraw = (ScrollOffset + Height2) / DefaultRowHeight + 1;
        if (numFramesToDraw < Height2 / DefaultRowHeight + 1) {
            numFramesToDraw = Height2 / DefaultRowHeight + 1;
        }
        if (numFramesToDraw > ItemCount) { // Cannot draw more than total available
            numFramesToDraw = ItemCount;
        }

        // Rows scrolled wholly off the top are skipped. The start row is kept inside the range
        // from 0 to the end row minus one.
        int firstFrameIndex = ScrollOffset / DefaultRowHeight;
        if (firstFrameIndex >= numFramesToDraw) {
             firstFrameIndex = numFramesToDraw -1;
        }
        if (firstFrameIndex < 0) {firstFrameIndex = 0;} // Clamp at 0

        for (int i = firstFrameIndex; i < numFramesToDraw; i++) {
            int frameX = OriginX;
            int frameY = OriginY + i * RowHeight;
            // Each row has a square frame on the left and a text panel filling the rest of the
            // width. Using RowHeight minus one leaves a one-pixel gap between rows.
            int frameWidth = DefaultRowHeight;
            int frameHeight = RowHeight -1;
            int textX = OriginX + frameWidth;
            int textY = OriginY + i * RowHeight;
            int textWidth = Width - frameWidth;
            int textHeight = RowHeight - 1;

            // The selected row uses a second pair of fill colours for both the panel and the
            // frame.
            painter.SetColorFromInt(i != SelectedIndex ? 0xE7DFD2 : 0xF9FF4A);

            painter.FillRect(textX, textY, textWidth, textHeight);
            painter.SetColorFromInt(i != SelectedIndex ? 0x987B55 : 0x919600);

            painter.FillRect(frameX, frameY, frameWidth, frameHeight);

            // The icon comes from the current player's PageIcons for this page and is centred in
            // the frame.
            SpriteCache.DrawSlot(painter, (int)Player.GetCurrent().PageIcons[SelectedIndex2][i], frameX + frameWidth / 2, frameY + frameHeight / 2, 0, 3);

            // The text is wrapped to 140 pixels, and its lines are spaced LabelOffset apart inside
            // the panel.
            string[] frameDescLines = TextRenderer.DefaultFont.WrapText(Player.GetCurrent().PageTexts[SelectedIndex2][i], 140); // Wrap text to 140 width
            for (int k = 0; k < frameDescLines.Length; k++) {
                TextRenderer.DefaultFont.DrawString(painter, frameDescLines[k], textX + 5, textY + 1 + k * LabelOffset, 0);
            }
        }
        // Scroll markers are drawn last, so they sit above the rows within the same clip and
        // offset.
        DrawScrollMarkers(painter);
    }
}
