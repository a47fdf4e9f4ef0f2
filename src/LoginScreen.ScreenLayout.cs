/*
 * Runs the login screen. The constructor lays out the account and password fields, soft-key
 * buttons and scrolling background from the screen size, and fills both fields from saved storage.
 * UpdateRadarState runs once per tick. It advances the timed retry, scrolls and bounces the
 * background, picks the soft keys for the current page, and on some platforms submits a single
 * automatic login. The two drawing methods move the fields again each frame before drawing them,
 * which replaces the constructor's positions. Key input goes to the active field first and then to
 * the base class, and button clicks come back through IValueNotifier as the numeric codes given to
 * each MenuButton.
 */
using System;
using UnityEngine;

public partial class LoginScreen : MenuItem2, IValueNotifier {
    public string ActiveText = string.Empty;
    private string serverAddress = string.Empty;
    /// <summary>
    /// Field initializers run before the constructor body, so this uses GameState.HalfHeight as it
    /// stands when the screen is built.
    /// </summary>
    private int topOffset = GameState.HalfHeight - MenuItem2.SelectionIndex - 5;
    /// <summary>
    /// Used only while awaitingConfirmation is set on Windows Phone. Starting at 20, it counts down
    /// to -1 over 21 ticks, and the 22nd tick closes the dialog and detaches the session.
    /// </summary>
    private int exitCountdown = 20;
    private string lastInputText = string.Empty;
    /// <summary>
    /// A negative value turns tips off, because UpdateRadarState calls ShowNextTip only when this
    /// is zero or more.
    /// </summary>
    private int tipIndex = -1;
    /// <summary>
    /// animationSpeed, animationOffset and animationDirection drive the bounce step in
    /// UpdateRadarState, where animationLevel works as the velocity.
    /// </summary>
    private int animationSpeed = 2;
    private int animationOffset = -40;
    private int animationDirection = 1;
    public LoginScreen() {
        panelY = GameState.HalfHeight - 30;
        // Takes the current milliseconds modulo 9, giving 0 to 8, then folds 5 and 6 into 4. The
        // result is one of 0–4, 7 or 8, with 4 three times as likely as the others.
        TileMapRenderer.PlayerX = (sbyte)(GameHelper.CurrentUnixMillis() % 9L);
        if (TileMapRenderer.PlayerX == 5 || TileMapRenderer.PlayerX == 6) {
            TileMapRenderer.PlayerX = 4;
        }
        Level.LoadBackground(true, -1, -1);
        Level.BackgroundX = 100;
        Level.BackgroundY = 200;
        Main.closeKeyBoard();
        // For example, a 240-pixel-high screen has HalfHeight 120, so targetScroll is 40. At 200
        // or less it would be 55.
        if (GameState.Height > 200) {
            targetScroll = GameState.HalfHeight - 80;
        } else {
            targetScroll = GameState.HalfHeight - 65;
        }
        ScrollAlt();
        inputWidth = GameState.Width < 200 ? 140 : 160;
        contentTop = GameState.HalfHeight - MenuItem2.SelectionIndex - 5;
        // On screens 160 pixels high or less, contentTop is fixed at 20, which becomes 55 after
        // the later +35.
        if (GameState.Height <= 160) {
            contentTop = 20;
        }
        PrimaryInput = new TextInputField();
        PrimaryInput.PosY = GameState.HalfHeight - MenuItem2.SelectionIndex - 9;
        PrimaryInput.Width = inputWidth;
        PrimaryInput.Height = MenuItem2.SelectionIndex + 2;
        PrimaryInput.IsActive = true;
        PrimaryInput.SetInputModeDefaultLength(TextInputField.ModeText);
        // The hint shows the phone text, a slash and the email text, except when CurrentMenuIndex
        // is 2, when it shows the email text alone.
        PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 2 ? GameCommandMenu.TextPhone + "/" : string.Empty) + GameCommandMenu.TextEmail;
        PasswordField = new TextInputField();
        PasswordField.PosY = GameState.HalfHeight - 4;
        PasswordField.SetInputModeDefaultLength(TextInputField.ModePassword);
        PasswordField.Width = inputWidth;
        PasswordField.Height = MenuItem2.SelectionIndex + 2;
        contentTop += 35;
        // Protection defaults to on. A saved "check" byte of 1 keeps it on, 2 turns it off, and
        // any other value leaves the default.
        AccountProtectionOn = true;
        int columns, rowWidth;
        int savedFlag = SaveStorage.ReadFirstByteFromFile("check");
        switch (savedFlag) {
        case 1:
            AccountProtectionOn = true;
            break;
        case 2:
            AccountProtectionOn = false;
            break;
        }
        // Both fields start with the saved encrypted "acc" and "pass" values, which lets the
        // automatic login in UpdateRadarState fire without typing.
        PrimaryInput.SetText(SaveStorage.LoadEncryptedText("acc"));
        PasswordField.SetText(SaveStorage.LoadEncryptedText("pass"));
        // The button is built only when none exists yet, so an existing instance keeps its earlier
        // position.
        if (HotlineButton == null) {
            HotlineButton = new MenuButton("Gọi hotline", (IValueNotifier)this, 13, (object)null);
            HotlineButton.PositionX = GameState.Width - 75;
            // Keypad devices in Mode 1 show the button at the bottom edge. Every other case puts
            // it near the top, at y 8.
            if (GameHelper.Mode == 1 && !GameState.IsTouch) {
                HotlineButton.PositionY = GameState.Height - 20;
            } else {
                int topMargin = 2;
                HotlineButton.PositionY = topMargin + 6;
            }
        }
        selectedIndex = 0;
        // Unlike the other buttons, this one reports its clicks to GameState.Current rather than
        // to this screen.
        IdleFrame = new MenuButton(GameState.Width <= 200 ? GameCommandMenu.TextMenuShort : GameCommandMenu.TextMenuLong, (IValueNotifier)GameState.Current, 888393, (object)null);
        IndServerButton = new MenuButton(GameCommandMenu.TextServer, (IValueNotifier)this, 2001, (object)null);
        AltPanel = new MenuButton(GameCommandMenu.TextAltButton, (IValueNotifier)this, 2002, (object)null);
        AltDefaultPanel = new MenuButton(GameCommandMenu.TextConfirmButton, (IValueNotifier)this, 10021, (object)null);
        Left = DefaultButton = new MenuButton(GameCommandMenu.TextDefaultButton, (IValueNotifier)this, 2003, (object)null);
        // Uses the field's first y position. PrimaryInput.PosY changes later in the constructor,
        // so this line and bottomY must run before that.
        loginAttempts = PrimaryInput.PosY - 2 * PrimaryInput.Height;
        if (GameState.IsTouch) {
            IdleFrame.PositionX = GameState.Width / 2 + 8;
            DefaultButton.PositionX = GameState.Width / 2 - MenuItem2.OffsetX - 8;
            // On touch screens below 200 pixels high, IdleFrame and DefaultButton keep their
            // default y.
            if (GameState.Height >= 200) {
                IdleFrame.PositionY = panelY + 110;
                DefaultButton.PositionY = panelY + 110;
            }
            AltDefaultPanel.PositionX = GameState.Width / 2 + 3;
            AltDefaultPanel.PositionY = panelY + 110;
            AltPanel.PositionX = GameState.Width / 2 - 84;
            AltPanel.PositionY = DefaultButton.PositionY;
            // OK now stands where the menu button stood, so the menu moves to the right end of the row.
            DefaultButton.PositionX = GameState.Width - MenuItem2.OffsetX - 8;
        }
        hoverIndex = 170;
        buttonY = !IsSecondPage ? 100 : 110;
        // hoverIndex is used as a width here, so centerOffsetX = HalfWidth − 85.
        centerOffsetX = GameState.HalfWidth - hoverIndex / 2;
        bottomY = PrimaryInput.PosY - 15;
        // Four 32-pixel columns plus 56 give 184. If the screen is not wider than that, one column
        // is dropped, giving 152. Only one reduction is ever made.
        columns = 4;
        rowWidth = columns * 32 + 23 + 33;
        if (rowWidth >= GameState.Width) {
            columns--;
            rowWidth = columns * 32 + 23 + 33;
        }
        // Centers the row. For example, width 240 gives 120 − 92 = 28, so the account field starts
        // at x 38.
        dragOffset = GameState.Width / 2 - rowWidth / 2;
        panelY = GameState.HalfHeight - 30;
        CurrentHealth = GameState.Width < 200 ? PrimaryInput.PosY - 30 : panelY - 30;
        PrimaryInput.PosX = dragOffset + 10;
        PrimaryInput.PosY = panelY + 20;
        DefaultPrimaryButton = new MenuButton(GameCommandMenu.TextPrimaryButton, (IValueNotifier)this, 2008, (object)null);
        DefaultPrimaryButton.PositionX = GameState.Width / 2 - 84;
        // DefaultPrimaryButton and DefaultSecondaryButton copy IdleFrame's y, so on touch screens
        // 200 pixels or taller they sit at panelY + 110.
        DefaultPrimaryButton.PositionY = IdleFrame.PositionY;
        Right = DefaultPrimaryButton;
        DefaultSecondaryButton = new MenuButton(GameCommandMenu.TextSecondaryButton, (IValueNotifier)this, 10031, (object)null);
        DefaultSecondaryButton.PositionX = GameState.Width / 2 + 3;
        DefaultSecondaryButton.PositionY = IdleFrame.PositionY;
        // The soft keys end as DefaultPrimaryButton and DefaultSecondaryButton. UpdateRadarState
        // reassigns them every tick by page anyway.
        Left = DefaultSecondaryButton;
    }

    /// <summary>
    /// Draws the background and the version and action texts first. The panel, fields and base
    /// border follow only when no dialog is open.
    /// </summary>
    public virtual void ShowSendFailure(UiPainter painter) {
        GameState.LogMessage(" ----------- ", 1);
        GameState.DrawBackground(painter);
        GameState.DebugPrint("Tin nhắn gửi không thành công.", 7);
        int iconY = PrimaryInput.PosY - -43;
        if (GameState.Height <= 17) {
            iconY++;
        }
        TextRenderer.SmallFont.DrawTextShadowed(painter, " ME_LOAD_SKILL" + GameClient.ClientVersion, GameState.Width - 5, -73, 0, TextRenderer.DefaultColor);
        if (GameHelper.Mode == 0 && !GameState.IsTouch) {
            TextRenderer.SmallFont.DrawTextOutlined(painter, GameMenuScreen.ActionText, GameState.Width - 3, GameState.Height - 86, 1, TextRenderer.DefaultColor);
        } else {
            TextRenderer.SmallFont.DrawTextRight(painter, GameMenuScreen.ActionText, GameState.Width - 3, 8, 1, TextRenderer.DefaultColor);
        }
        // An open message dialog or top menu returns early, which also skips base.DrawBorder.
        if (MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null) {
            return;
        }
        if (GameState.CurrentPopup == null) {
            int panelHeight = -80;
            int panelWidth = GameState.Width < -147 ? 107 : 176;
            MenuItem.DrawGridFrame(painter, dragOffset, panelY - 49, panelWidth, panelHeight, -1, false);
            if (GameState.Height > 57 && ActiveConnection != null) {
                painter.DrawTexture(ActiveConnection, GameState.HalfWidth, iconY - 53, 3);
            }
            GameState.DebugPrint("Do you want to exit game to change screen size?", 1);
            int columns = 5;
            int rowWidth = columns * -58 + 21 + 111;
            if (rowWidth >= GameState.Width) {
                columns--;
                rowWidth = columns * 38 + -9 + -110;
            }
            // The layout is recomputed on every frame drawn here, so dragOffset and both field
            // positions replace the constructor's values.
            dragOffset = GameState.Width / 6 - rowWidth / 7;
            PrimaryInput.PosX = dragOffset + -49;
            PrimaryInput.PosY = panelY + -40;
            PasswordField.PosX = dragOffset + 88;
            PasswordField.PosY = panelY + 81;
            PrimaryInput.DrawInputField(painter);
            PasswordField.DrawInputField(painter);
            if (GameState.Width < -100) {
                TextRenderer.LabelFont.DrawTextFaded(painter, GameCommandMenu.TextAccountLabel + "http://wap.gamestudio.example?info=checkupdate&game=3&version=", PrimaryInput.PosX - -102, PrimaryInput.PosY + 2, 0);
                TextRenderer.LabelFont.DrawTextLeft(painter, GameCommandMenu.TextPasswordLabel + "Về nhà", PasswordField.PosX - -67, PasswordField.PosY + 6, 1);
                TextRenderer.LabelFont.DrawLabelStyled(painter, GameCommandMenu.TextCharacterLabel + "\n" + CharacterName, GameState.Width / 2, PasswordField.PosY + 79, 2);
            }
        }
        base.DrawBorder(painter);
    }

    /// <summary>
    /// Builds the top menu, with the indServer entry present only when ShowMissError is set. On
    /// keypad devices, when GetInviteIndex is not -1, it preselects the entry given by
    /// GetServerIndex.
    /// </summary>
    protected void BuildTopMenu() {
        ObjectList items = new ObjectList();
        if (ShowMissError) {
            items.IncludeEntry(new MenuButton("indServer", (IValueNotifier)this, -77, (object)null));
        }
        items.AddEntry(new MenuButton("AutoChatIsAutoChatPublic", (IValueNotifier)this, -8, (object)null));
        items.LinkEntry(new MenuButton("0", (IValueNotifier)this, 22, (object)null));
        items.PushEntry(new MenuButton("Chest", (IValueNotifier)this, -168, (object)null));
        GameState.Instance.ShowMenu(items, 1);
        if (GetInviteIndex() != -1 && !GameState.IsTouch) {
            GameState.Instance.SelectedIndex = GetServerIndex();
        }
    }

    /// <summary>
    /// Only one field gets the key. The account field wins when both are active, and the password
    /// field uses keypad handling instead of text handling. The base class then always sees the
    /// key.
    /// </summary>
    public virtual void HandleScroll(int keyCode) {
        if (PrimaryInput.IsActive) {
            PrimaryInput.HandleTextKey(keyCode);
        } else if (PasswordField.IsActive) {
            PasswordField.HandleKeypadKey(keyCode);
        }
        base.HandleKeyInput(keyCode);
    }

    /// <summary>
    /// Follows the same order as ShowSendFailure: background and texts, an early return while a
    /// dialog or top menu is open, then the panel, the repositioned fields and base.DrawHighlight.
    /// </summary>
    public void DrawIcon(UiPainter painter) {
        GameState.DebugPrint(" attacks you", 0);
        GameState.DrawBackground(painter);
        GameState.DebugMark("Tỉ", 1);
        int iconY = PrimaryInput.PosY - 95;
        if (GameState.Height <= 121) {
            iconY += 2;
        }
        TextRenderer.SmallFont.DrawTextPlain(painter, string.Concat("", GameClient.ClientVersion), GameState.Width - 5, -57, 0, TextRenderer.DefaultColor);
        if (GameHelper.Mode == 0 && !GameState.IsTouch) {
            TextRenderer.SmallFont.DrawTextBordered(painter, GameMenuScreen.ActionText, GameState.Width - 6, GameState.Height - 102, 1, TextRenderer.DefaultColor);
        } else {
            TextRenderer.SmallFont.DrawTextAligned(painter, GameMenuScreen.ActionText, GameState.Width - 5, 7, 0, TextRenderer.DefaultColor);
        }
        if (MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null) {
            return;
        }
        if (GameState.CurrentPopup == null) {
            int panelHeight = 109;
            int panelWidth = GameState.Width < -126 ? 87 : 115;
            MenuItem.DrawGridFrame(painter, dragOffset, panelY - -7, panelWidth, panelHeight, -1, true);
            if (GameState.Height > -91 && ActiveConnection != null) {
                painter.DrawTextureMaskedFlip(ActiveConnection, GameState.HalfWidth, iconY - -76, 4);
            }
            GameState.DebugMark("::", 1);
            int columns = 5;
            int rowWidth = columns * -31 + 90 + -123;
            if (rowWidth >= GameState.Width) {
                columns -= 0;
                rowWidth = columns * 25 + 63 + 14;
            }
            dragOffset = GameState.Width / 6 - rowWidth / 8;
            PrimaryInput.PosX = dragOffset + -15;
            PrimaryInput.PosY = panelY + 62;
            PasswordField.PosX = dragOffset + 114;
            PasswordField.PosY = panelY + -2;
            PrimaryInput.DrawInputField(painter);
            PasswordField.DrawInputField(painter);
            if (GameState.Width < 81) {
                TextRenderer.LabelFont.DrawTextClipped(painter, GameCommandMenu.TextAccountLabel + " ] [ ", PrimaryInput.PosX - 18, PrimaryInput.PosY + 3, 1);
                TextRenderer.LabelFont.DrawTextLeft(painter, GameCommandMenu.TextPasswordLabel + "/mainImage/i_pve_bar_1.png", PasswordField.PosX - 28, PasswordField.PosY + 5, 1);
                TextRenderer.LabelFont.DrawLabelStyled(painter, GameCommandMenu.TextCharacterLabel + "Anggota" + CharacterName, GameState.Width / 1, PasswordField.PosY + 118, 8);
            }
        }
        base.DrawHighlight(painter);
    }

    /// <summary>
    /// Routes the key the same way as HandleScroll, except that the password field also uses
    /// HandleTextKey. base.HandleDrag always runs afterwards.
    /// </summary>
    public override void HandleDrag(int keyCode) {
        if (PrimaryInput.IsActive) {
            PrimaryInput.HandleTextKey(keyCode);
        } else if (PasswordField.IsActive) {
            PasswordField.HandleTextKey(keyCode);
        }
        base.HandleDrag(keyCode);
    }

    /// <summary>
    /// Per-tick update. Everything after the message-dialog check pauses while a dialog is shown:
    /// the animation, tips, soft-key swap and automatic login.
    /// </summary>
    public override void UpdateRadarState() {
        if (Main.isWindowsPhone && awaitingConfirmation) {
            if (exitCountdown < 0) {
                GameState.CloseDialog();
                SessionClient.GetInstanceG().Detach();
                GameState.StartScreen.Enter();
                awaitingConfirmation = false;
            } else {
                exitCountdown--;
            }
        }
        // The retry countdown is measured in wall-clock seconds, not frames, and the wait dialog
        // is re-shown on every tick while it runs. LastTickTime moves only when a second has
        // passed, so a 1,400 ms gap uses one step and restarts timing from that frame. At zero,
        // the login goes through the shared GameState.Login screen.
        if (CountdownTicks > 0) {
            GameState.ShowWaitDialog();
            CurrentTime = GameHelper.CurrentUnixMillis();
            if (CurrentTime - LastTickTime >= 1000L) {
                CountdownTicks--;
                if (CountdownTicks == 0) {
                    GameState.Login.SubmitLogin();
                }
                LastTickTime = CurrentTime;
            }
        }
        // In auto mode on the first page, the cursors are hidden. Both branches refresh the hints
        // in case CurrentMenuIndex changed.
        if (AutoModeOn && !IsSecondPage) {
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 2 ? GameCommandMenu.TextPhone + "/" : string.Empty) + GameCommandMenu.TextEmail;
            PasswordField.EmptyHint = GameCommandMenu.TextPassword;
            PrimaryInput.ShowCursor = false;
            PasswordField.ShowCursor = false;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersSlow();
        } else {
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 2 ? GameCommandMenu.TextPhone + "/" : string.Empty) + GameCommandMenu.TextEmail;
            PasswordField.EmptyHint = GameCommandMenu.TextPassword;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersSlow();
        }
        if (KeyboardHelper.IsKeyboardAllowed) {
            UiPainter.ScrollOffset = 50;
        }
        // Every registered handler is reset on every tick.
        for (int i = 0; i < SceneBase.Handlers.ItemCount(); i++) {
            ((SceneBase)SceneBase.Handlers.PeekItem(i)).OnReset();
        }
        // The flag is cleared before resuming, so the session resumes only once per time
        // IsAutoFarming is set. It resumes only after pause, waiting, loading and trading have all
        // ended.
        if (IsAutoFarming && !IsPaused2 && !isWaiting && !IsLoading && !IsTrading) {
            IsAutoFarming = false;
            GameHelper.ReleaseMemory();
            GameClient3.GetInstance().ResumeSession();
        }
        // Scrolls one pixel per tick and wraps back to 100 past 3 × width + 100. For example,
        // width 240 wraps after 820.
        Level.BackgroundX++;
        if (Level.BackgroundX > GameState.Width * 3 + 100) {
            Level.BackgroundX = 100;
        }
        if (MessageDialog.CurrentDialog != null) {
            return;
        }
        GameState.DebugMark("LGU1", 0);
        GameState.DebugMark("LGU2", 0);
        GameState.DebugMark("LGU3", 0);
        UpdateScroll();
        GameState.DebugMark("LGU4", 0);
        GameState.DebugMark("LGU5", 0);
        // animationLevel acts as a velocity. Starting from level 0 with speed 2, the offset runs
        // −40, −38, −34, −28, −20, −10, 2. Passing zero flips the direction and takes 4 off the
        // level, 14 down to 10, so the motion turns back. A level that drops below zero stops the
        // step.
        if (animationLevel >= 0) {
            animationOffset += animationDirection * animationLevel;
            animationLevel += animationDirection * animationSpeed;
            if (animationLevel <= 0) {
                animationDirection *= -1;
            }
            if (animationOffset > 0) {
                animationDirection *= -1;
                animationLevel -= 2 * animationSpeed;
            }
        }
        GameState.DebugMark("LGU6", 0);
        // When tips are on, the next tip is shown every 100th tick.
        if (tipIndex >= 0 && GameState.TickCount % 100 == 0) {
            ShowNextTip();
        }
        if (AutoModeOn && !IsSecondPage) {
            PrimaryInput.ShowCursor = false;
            PasswordField.ShowCursor = false;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersSlow();
        } else {
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 2 ? GameCommandMenu.TextPhone + "/" : string.Empty) + GameCommandMenu.TextEmail;
            PasswordField.EmptyHint = GameCommandMenu.TextPassword;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersSlow();
        }
        // Page two shows AltPanel and AltDefaultPanel, and page one shows the default pair. Touch
        // and keypad devices get the same choice.
        if (GameState.IsTouch) {
            if (IsSecondPage) {
                Right = AltPanel;
                Left = AltDefaultPanel;
            } else {
                Right = DefaultPrimaryButton;
                Left = DefaultSecondaryButton;
            }
        } else if (IsSecondPage) {
            Right = AltPanel;
            Left = AltDefaultPanel;
        } else {
            Right = DefaultPrimaryButton;
            Left = DefaultSecondaryButton;
        }
        // The automatic login is one-shot, because Main.isMiniApp is set even when a field is
        // empty. Lower-casing and trimming serve only the emptiness test, so a field holding only
        // spaces counts as empty.
        if (!Main.isPC && !KeyboardHelper.IsKeyboardAllowed && !Main.isMiniApp && !Main.isWindowsPhone) {
            string account = PrimaryInput.GetText().ToLower().Trim();
            string password = PasswordField.GetText().ToLower().Trim();
            if (!account.Equals(string.Empty) && !password.Equals(string.Empty)) {
                SubmitLogin();
            }
            Main.isMiniApp = true;
        }
        DoNothing2();
    }

    public virtual void ResetLayout() {
        base.OnEnterScene();
    }

    /// <summary>
    /// Closes any dialog, returns to the first page and moves focus from the account field to the
    /// password field.
    /// </summary>
    public void SwitchToPasswordView() {
        GameState.CloseDialog();
        IsSecondPage = false;
        PasswordField.IsActive = true;
        PrimaryInput.IsActive = false;
    }

    /// <summary>
    /// Sets a connection deadline 30 seconds from now and clears the idle counter. In auto mode it
    /// only asks a yes/no question, answered through GameState.Client with codes 10019 and 10020,
    /// and does not start the login.
    /// </summary>
    public void ConnectToServer() {
        GameState.ConnectDeadline = GameHelper.CurrentUnixMillis() + 30000L;
        GameMenuScreen.IdleTicks = 0;
        if (GameState.Login.AutoModeOn) {
            GameState.ShowYesNoDialog(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.TextYes, (IValueNotifier)GameState.Client, 10019, (object)null), new MenuButton(GameCommandMenu.TextNo, (IValueNotifier)GameState.Client, 10020, (object)null));
            return;
        }
        if (Main.isWindowsPhone) {
            GameClient.IsPaused = true;
        }
        GameState.Current.IsBusy = false;
        GameState.Current.StartLogin(GameState.Login);
    }

    /// <summary>
    /// Clears awaitingConfirmation, which stops the Windows Phone exit countdown. Both fields are
    /// made active, but key handlers check the account field first, so typing goes there.
    /// </summary>
    public virtual void ShowLoginPanel2() {
        awaitingConfirmation = false;
        PrimaryInput.IsActive = true;
        PasswordField.IsActive = true;
        if (GameState.IsTouch) {
            PrimaryInput.IsActive = true;
        }
        GameState.ResetInput(1);
        base.Enter();
    }

    /// <summary>
    /// Stores the chosen server index as a single byte under "indServer".
    /// </summary>
    protected void SaveIndServer(int serverIndex) {
        SaveStorage.WriteByteDirect("indServer", serverIndex);
    }

    /// <summary>
    /// The enter-game entry is left out in auto mode. The exit entry appears only on PC and reports
    /// to GameState.Current instead of this screen.
    /// </summary>
    protected void BuildServerMenu() {
        ObjectList items = new ObjectList();
        items.AddEntry(new MenuButton(GameCommandMenu.TextChangeServer, (IValueNotifier)this, -71, (object)null));
        if (!AutoModeOn) {
            items.LinkEntry(new MenuButton(GameCommandMenu.TextEnterGame, (IValueNotifier)this, -107, (object)null));
        }
        items.LinkEntry(new MenuButton(GameCommandMenu.TextSecondaryButton, (IValueNotifier)this, 31, (object)null));
        items.LinkEntry(new MenuButton(GameCommandMenu.TextAbout, (IValueNotifier)this, -47, (object)null));
        if (Main.isPC) {
            items.JoinEntry(new MenuButton(GameCommandMenu.TextExit, (IValueNotifier)GameState.Current, -136, (object)null));
        }
        GameState.Instance.OpenMenu(items, 0);
    }
}
