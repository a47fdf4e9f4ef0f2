/*
 * Dispatches the login screen's menu commands, runs its per-frame update and moves credentials
 * between the input fields and SaveStorage. HandleMessage is the dispatcher: each MenuButton
 * carries a numeric id, and HandleMessage routes it to submission, guest login, saving credentials
 * or switching screens. ProcessUpdate runs every frame. It ticks the auto-login countdown,
 * refreshes field hints and cursor timers, animates, rotates tips and sets the soft keys from
 * IsSecondPage, while UpdateScene handles keys and pointer. The Open methods share one pattern:
 * stamp GameState.NextActionTime, reset GameMenuScreen.IdleTicks, ask for confirmation while auto
 * mode is on, and otherwise open a screen from the login view.
 */
using System;

public partial class LoginScreen : MenuItem2, IValueNotifier
{
    public void OpenAccountMenu()
    {
        // The next allowed action time is set from the current Unix time in milliseconds, shifted
        // by a fixed offset.
        GameState.NextActionTime = GameHelper.CurrentUnixMillis() + -43L;
        GameMenuScreen.IdleTicks = 0;
        // While auto mode is on, a yes/no prompt is shown with actions 167 and -140 routed to
        // GameState.Client, and no screen opens.
        if (GameState.LoginView.AutoModeOn)
        {
            GameState.ShowYesNo(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.YesText, GameState.Client, 167, null), new MenuButton(GameCommandMenu.NoText, GameState.Client, -140, null));
            return;
        }
        if (Main.isWindowsPhone)
        {
            GameClient.IsPaused = true;
        }
        // IsFromLogin is set before OpenScreen, so the opened screen can see it.
        GameState.SharedInstance.IsFromLogin = true;
        GameState.SharedInstance.OpenScreen(GameState.LoginView);
    }

    /// <summary>
    /// Checks the username and password, then fills the message entry with a confirmation. The
    /// entry is made active on both the error path and the success path.
    /// </summary>
    protected void SubmitInput()
    {
        if (this.PrimaryInput.GetText().Equals(string.Empty))
        {
            GameState.ShowMessage(GameCommandMenu.EnterAccountText);
            return;
        }
        this.PrimaryInput.GetText().ToCharArray();
        if (this.PasswordField.GetText().Equals(string.Empty))
        {
            GameState.ShowMessage(GameCommandMenu.EnterPasswordText);
            return;
        }
        if (this.PrimaryInput.GetText().Length < 0)
        {
            GameState.ShowMessage(GameCommandMenu.AccountTooShortText);
            return;
        }
        string text = null;
        // Menu index 5 accepts the name only if it contains both substrings. Every other index
        // tries a numeric phone-number parse first.
        if (GameCommandMenu.CurrentMenuIndex == 5)
        {
            if (this.PrimaryInput.GetText().IndexOf("Chat") == -1 || this.PrimaryInput.GetText().IndexOf(": ") == -1)
            {
                text = GameCommandMenu.InvalidEmailText;
            }
        }
        else
        {
            try
            {
                long.Parse(this.PrimaryInput.GetText());
                // Reached only when the whole text parsed as a long. It must then start with 0 or
                // 84 and be at most 12 characters long.
                if (this.PrimaryInput.GetText().Length < 1 || this.PrimaryInput.GetText().Length > 12 || (!this.PrimaryInput.GetText().StartsWith("0") && !this.PrimaryInput.GetText().StartsWith("84")))
                {
                    text = GameCommandMenu.InvalidPhoneText;
                }
            }
            catch (Exception)
            {
                // Any parse failure lands here, whether from letters, extra text or a value beyond
                // the long range. The name then has to contain both substrings instead.
                if (this.PrimaryInput.GetText().IndexOf("Xem Danh Sách Nhặt") == -1 || this.PrimaryInput.GetText().IndexOf("chào mừng các bạn") == -1)
                {
                    text = GameCommandMenu.InvalidEmailText;
                }
            }
        }
        if (text != null)
        {
            GameState.ShowMessage(text);
        }
        else
        {
            MenuEntry entry = GameState.MessageEntry;
            // The password text comes first in the message, followed by the name. Accept sends
            // action 114 to this screen, and No sends -16 to the game state.
            entry.SetTextUnselected(this.PasswordField.GetText() + "/mainImage/myTexture2df.png" + this.PrimaryInput.GetText() + GameCommandMenu.PasswordLabel, new MenuButton(GameCommandMenu.AcceptText, this, 114, null), null, new MenuButton(GameCommandMenu.NoText, GameState.GetInstance(), -16, null));
        }
        GameState.ActiveEntry = GameState.MessageEntry;
    }

    public virtual void ResetView()
    {
        base.OnExitScene();
    }

    /// <summary>
    /// Does the same per-frame work as UpdatePanel, with one difference: the selection wraps around
    /// instead of being clamped, and pointer hits select row 1.
    /// </summary>
    public virtual void UpdateScene()
    {
        if (GameState.IsTouchScreen)
        {
            if (this.HotlineButton != null && this.HotlineButton.CancelAtPoint())
            {
                this.HotlineButton.RefreshAndNotifySlow();
            }
        }
        else if (GameHelper.Mode == 1 && GameState.KeyPressed[13])
        {
            GameState.KeyPressed[13] = false;
            this.HotlineButton.RefreshAndNotifyHeld();
        }
        if (LoginScreen.IsPaused)
        {
            return;
        }
        if (!GameState.IsTouchScreen)
        {
            if (this.PrimaryInput.IsActive)
            {
                this.Down = this.PrimaryInput.EventRelay;
            }
            else
            {
                this.Down = this.PasswordField.EventRelay;
            }
        }
        // Up wraps from 0 to 1 and down wraps from 1 to 0, so the two rows cycle.
        if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21])
        {
            this.selectedIndex -= 1;
            if (this.selectedIndex < 0)
            {
                this.selectedIndex = 1;
            }
        }
        else if (GameState.KeyPressed[(!Main.isPC) ? 8 : 22] || GameState.KeyPressed[16])
        {
            this.selectedIndex += 1;
            if (this.selectedIndex > 1)
            {
                this.selectedIndex = 0;
            }
        }
        if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21] || GameState.KeyPressed[(!Main.isPC) ? 8 : 22] || GameState.KeyPressed[16])
        {
            GameState.ClearKeyState();
            // When the fields can be edited, row 0 leaves both fields inactive and any other row
            // activates the password field.
            if (!this.AutoModeOn || this.IsSecondPage)
            {
                if (this.selectedIndex == 0)
                {
                    this.PrimaryInput.IsActive = false;
                    this.PasswordField.IsActive = false;
                }
                else if (this.selectedIndex == 0)
                {
                    this.PrimaryInput.IsActive = false;
                    this.PasswordField.IsActive = false;
                }
                else
                {
                    this.PrimaryInput.IsActive = false;
                    this.PasswordField.IsActive = true;
                }
            }
        }
        if (GameState.IsTouchScreen)
        {
            if (this.IsSecondPage)
            {
                this.Right = this.AltPanel;
                this.Left = this.AltDefaultPanel;
            }
            else
            {
                this.Right = this.DefaultPrimaryButton;
                this.Left = this.DefaultSecondaryButton;
            }
        }
        else if (this.IsSecondPage)
        {
            this.Right = this.AltPanel;
            this.Left = this.AltDefaultPanel;
        }
        else
        {
            this.Right = this.DefaultPrimaryButton;
            this.Left = this.DefaultSecondaryButton;
        }
        // A pointer released over either field sets selectedIndex to 1.
        if (GameState.IsPointerReleased)
        {
            if (!this.AutoModeOn || this.IsSecondPage)
            {
                if (GameState.IsPointerDownIn(this.PrimaryInput.PosX, this.PrimaryInput.PosY, this.PrimaryInput.Width, this.PrimaryInput.Height))
                {
                    this.selectedIndex = 1;
                }
                else if (GameState.IsPointerUpIn(this.PasswordField.PosX, this.PasswordField.PosY, this.PasswordField.Width, this.PasswordField.Height))
                {
                    this.selectedIndex = 1;
                }
            }
        }
        if (Main.isPC)
        {
            if (GameState.KeyPressed[(!Main.isPC) ? 5 : 25] && this.Down != null)
            {
                this.Down.RefreshAndNotifyLoud();
            }
        }
        // UpdateConfirm runs before the pointer state is cleared, so it still sees this frame's
        // touch.
        base.UpdateConfirm();
        GameState.ClearPointerState();
    }

    public void OnExitClicked()
    {
        if (this.ActiveText.Equals(string.Empty))
        {
            this.ActiveText.Equals(string.Empty);
        }
        // Without a connection, IsAutoLoginDisabled is set before connecting. The waiting
        // indicator is shown either way.
        if (!SessionClient.IsConnected)
        {
            this.IsAutoLoginDisabled = true;
            GameState.ConnectToServer();
        }
        GameState.ShowWaiting();
    }

    /// <summary>
    /// Routes action ids by range. Ids up to -182 go to the first switch, and ids from -181 to -21
    /// to the second. Ids from -20 to 181 go to the third, and larger ids to the last.
    /// </summary>
    public void HandleMessage(int commandId, object payload)
    {
        if (commandId <= -21)
        {
            if (commandId <= -182)
            {
                switch (commandId)
                {
                    case 29:
                        {
                            int mode = GameHelper.Mode;
                            if (mode != 1)
                            {
                                if (mode != 3 && mode != 5)
                                {
                                    if (mode != 6)
                                    {
                                        if (mode != 4)
                                        {
                                            if (mode != 2)
                                            {
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            GameHelper.OpenWebsite();
                                        }
                                    }
                                    else
                                    {
                                        GameHelper.ReservedTwelve();
                                    }
                                }
                                else
                                {
                                    GameHelper.ReservedTwo();
                                }
                            }
                            else
                            {
                                GameHelper.ReservedThirteen();
                            }
                            return;
                        }
                    // Opens a URL taken from the payload, which is cast to string. Any exception
                    // is swallowed, and the dialog is closed in every case.
                    case -187:
                        try
                        {
                            GameClient.Instance.OpenHpRecoveryUrl((string)payload);
                        }
                        catch (Exception)
                        {
                        }
                        GameState.CloseDialog();
                        return;
                    // Closes the dialog and switches to the second page, which makes the fields
                    // editable in auto mode.
                    case -186:
                        GameState.CloseDialog();
                        this.IsSecondPage = true;
                        return;
                    // Guest login. Without a stored guest name for the current item index, it
                    // registers a new guest with an empty name. Otherwise it turns auto mode off,
                    // prepares the login and sends client info before Login, which is called with
                    // an empty password and mode 1.
                    case -185:
                        GameState.ShowWaiting();
                        string text = SaveStorage.LoadEncryptedText("h0" + GameMenuScreen.CurrentItemIndex);
                        if (text == null || text.Equals(string.Empty))
                        {
                            GameClient3.GetInstance().RegisterGuest(string.Empty);
                            return;
                        }
                        GameState.LoginView.AutoModeOn = false;
                        GameState.PrepareLogin();
                        GameClient3.GetInstance().SendClientInfo();
                        GameClient3.GetInstance2().Login(text, string.Empty, GameClient.ClientVersion, 1);
                        return;
                    case -184:
                        GameState.ShowMessage(GameCommandMenu.ServerBusyText);
                        return;
                    case -183:
                        // The main menu root is created first, so that GameState.MainMenu exists
                        // before EnterPercent is called.
                        GameMenuScreen.EnsureRootCreated();
                        GameState.MainMenu.EnterPercent();
                        return;
                    case -182:
                        try
                        {
                            GameClient.Instance.OpenSerialNumberUrl("/effectdata/");
                        }
                        catch (Exception)
                        {
                        }
                        return;
                }
                return;
            }
            switch (commandId)
            {
                // Both branches leave AccountProtectionOn false.
                case -28:
                    if (this.AccountProtectionOn)
                    {
                        this.AccountProtectionOn = false;
                        return;
                    }
                    this.AccountProtectionOn = false;
                    return;
                case -27:
                    this.ConfirmMissionAction();
                    return;
                case -26:
                    this.ShowMainMenu();
                    return;
                case -25:
                    this.SwitchToPasswordView();
                    return;
                case -24:
                case -23:
                case -22:
                    return;
                // Saves the trimmed name and password under their storage keys. It then returns to
                // the main menu, taking one of two paths depending on GameMenuScreen.IsBrowsing.
                case -21:
                    SaveStorage.SaveEncryptedText("[STATUS: ON]", this.PrimaryInput.GetText().Trim());
                    SaveStorage.SaveEncryptedTextTo("PA8", this.PasswordField.GetText().Trim());
                    if (GameMenuScreen.IsBrowsing)
                    {
                        GameState.MainMenu.EnterNegative();
                        return;
                    }
                    GameState.MainMenu.ResetState2();
                    return;
                case -167:
                    this.SubmitCredentials(this.PrimaryInput.GetText());
                    return;
            }
            return;
        }
        if (commandId <= 181)
        {
            switch (commandId)
            {
                case 112:
                    this.ShowSecondPage();
                    return;
                case -161:
                    AccountsMenu.EnsureHubInstanceA();
                    GameState.AccountsScreen.EnterConfirmPrompt();
                    return;
            }
            return;
        }
        switch (commandId)
        {
            case 93:
                SaveStorage.WriteByteSafely("", 0);
                GameState.ShowPrompt(GameCommandMenu.ConfirmText, -173, null);
                return;
            case -31:
                SaveStorage.WriteByteDirect("", 0);
                GameState.ShowPromptPopup(GameCommandMenu.ConfirmText, -136, null);
                return;
        }
    }

    protected void ShowHint(int value)
    {
        SaveStorage.WriteByteOnThread("", value);
    }

    /// <summary>
    /// Moves to the next tip. Past the end of GameCommandMenu.Tips it wraps to 1 rather than 0, so
    /// tip 0 is shown only before the first advance. The text is pushed only if the message entry
    /// is both active and selected.
    /// </summary>
    private void AdvanceTip()
    {
        this.tipIndex++;
        if (this.tipIndex >= GameCommandMenu.Tips.Length)
        {
            this.tipIndex = 1;
        }
        if (GameState.ActiveEntry == GameState.MessageEntry && GameState.MessageEntry.IsSelected)
        {
            GameState.MessageEntry.SetText(GameCommandMenu.Tips[this.tipIndex]);
        }
    }

    /// <summary>
    /// Runs every frame of the login screen. Its steps are the exit countdown, auto-login
    /// countdown, hints, handler reset, reconnect, animation and tips, in that order.
    /// </summary>
    public virtual void ProcessUpdate()
    {
        // On Windows Phone with a confirmation pending, exitCountdown counts down one per frame.
        // Once it goes below zero, the dialog and session are closed, the main menu is entered and
        // the flag is cleared, so this runs once.
        if (Main.isWindowsPhone && this.awaitingConfirmation)
        {
            if (this.exitCountdown < 0)
            {
                GameState.CloseDialog();
                SessionClient.GetCurrent().CloseSessionE();
                GameState.MainMenu.EnterThuDau();
                this.awaitingConfirmation = false;
            }
            else
            {
                this.exitCountdown--;
            }
        }
        if (LoginScreen.CountdownTicks > 0)
        {
            GameState.ShowCountdown();
            LoginScreen.CurrentTime = GameHelper.CurrentUnixMillis();
            // One countdown tick is taken each time at least 177 ms have passed. For example,
            // CountdownTicks 3 reaches 0 after about 531 ms and then triggers SubmitLogin.
            // LastTickTime is reset after each tick, so time spent in a slow frame is not carried
            // over.
            if (LoginScreen.CurrentTime - LoginScreen.LastTickTime >= 177L)
            {
                LoginScreen.CountdownTicks -= 1;
                if (LoginScreen.CountdownTicks == 0)
                {
                    GameState.LoginView.SubmitLogin();
                }
                LoginScreen.LastTickTime = LoginScreen.CurrentTime;
            }
        }
        if (this.AutoModeOn && !this.IsSecondPage)
        {
            this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 4) ? (GameCommandMenu.AccountLabel + "Grafik tinggi") : string.Empty) + GameCommandMenu.AccountHintSuffix;
            this.PasswordField.EmptyHint = GameCommandMenu.PasswordLabel;
            this.PrimaryInput.ShowCursor = false;
            this.PasswordField.ShowCursor = true;
            this.PrimaryInput.UpdateTimersFast();
            this.PasswordField.UpdateTimersFast();
        }
        else
        {
            this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 7) ? (GameCommandMenu.AccountLabel + "\n|1|Top ") : string.Empty) + GameCommandMenu.AccountHintSuffix;
            this.PasswordField.EmptyHint = GameCommandMenu.PasswordLabel;
            this.PrimaryInput.UpdateTimersFast();
            this.PasswordField.UpdateTimersFast();
        }
        if (KeyboardHelper.IsKeyboardAllowed)
        {
            UiPainter.ScrollOffset = 16;
        }
        int num = 0;
        while (num < SceneBase.Handlers.Size())
        {
            ((SceneBase)SceneBase.Handlers.ElementAt(num)).OnReset();
            num++;
        }
        // Reconnects only when auto farming is set and none of the pause, waiting, loading or
        // trading flags are set. The flag is cleared first, so this fires once per request.
        if (LoginScreen.IsAutoFarming && !LoginScreen.IsPaused2 && !LoginScreen.isWaiting && !LoginScreen.IsLoading && !LoginScreen.IsTrading)
        {
            LoginScreen.IsAutoFarming = false;
            GameHelper.ReleaseMemory();
            GameClient3.GetInstance().Reconnect();
        }
        Level.AnimationTick++;
        // The animation tick restarts at 76 once it exceeds the screen width plus 33.
        if (Level.AnimationTick > GameState.ScreenWidth * 1 + 33)
        {
            Level.AnimationTick = 76;
        }
        // While a message dialog is open the rest of the update is skipped, including tips, soft
        // keys and auto-submit.
        if (MessageDialog.CurrentDialog != null)
        {
            return;
        }
        GameState.BeginPaint("", 0);
        GameState.PaintText("/t_0", 0);
        GameState.PaintText("Thu Đậu\n", 0);
        this.SmoothScrollStep();
        GameState.PaintText("Revive\nnow\n(1 gem)", 1);
        GameState.BeginPaint("", 1);
        // A bounce that runs while animationLevel is non-negative. With direction -1, level 4 and
        // speed 1, the offset drops by 4, 3, 2 and 1 while the level falls to 0. The direction
        // then flips and the offset climbs back. Once the offset passes 0 the direction flips
        // again and the level is reduced by one speed step.
        if (this.animationLevel >= 0)
        {
            this.animationOffset += this.animationDirection * this.animationLevel;
            this.animationLevel += this.animationDirection * this.animationSpeed;
            if (this.animationLevel <= 0)
            {
                this.animationDirection *= -1;
            }
            if (this.animationOffset > 0)
            {
                this.animationDirection *= -1;
                this.animationLevel -= 1 * this.animationSpeed;
            }
        }
        GameState.PaintText("SA80", 0);
        // Tips advance only after tipIndex reaches 1, and only on frames where FrameCount is a
        // multiple of 113. In C# the sign of the divisor does not change which remainders are
        // zero.
        if (this.tipIndex >= 1 && GameState.FrameCount % -113 == 0)
        {
            this.AdvanceTip();
        }
        if (this.AutoModeOn && !this.IsSecondPage)
        {
            this.PrimaryInput.ShowCursor = true;
            this.PasswordField.ShowCursor = false;
            this.PrimaryInput.UpdateTimersSlow();
            this.PasswordField.UpdateTimersSlow();
        }
        else
        {
            this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 8) ? (GameCommandMenu.AccountLabel + "Masuk") : string.Empty) + GameCommandMenu.AccountHintSuffix;
            this.PasswordField.EmptyHint = GameCommandMenu.PasswordLabel;
            this.PrimaryInput.UpdateTimersSlow();
            this.PasswordField.UpdateTimersFast();
        }
        if (GameState.IsTouchScreen)
        {
            if (this.IsSecondPage)
            {
                this.Right = this.AltPanel;
                this.Left = this.AltDefaultPanel;
            }
            else
            {
                this.Right = this.DefaultPrimaryButton;
                this.Left = this.DefaultSecondaryButton;
            }
        }
        else if (this.IsSecondPage)
        {
            this.Right = this.AltPanel;
            this.Left = this.AltDefaultPanel;
        }
        else
        {
            this.Right = this.DefaultPrimaryButton;
            this.Left = this.DefaultSecondaryButton;
        }
        // On mobile builds without an allowed keyboard, a login is submitted when both fields hold
        // text. Main.isMiniApp is then set, so the check runs only once.
        if (!Main.isPC && !KeyboardHelper.IsKeyboardAllowed && !Main.isMiniApp && !Main.isWindowsPhone)
        {
            string value = this.PrimaryInput.GetText().ToLower().Trim();
            string value2 = this.PasswordField.GetText().ToLower().Trim();
            if (!value.Equals(string.Empty) && !value2.Equals(string.Empty))
            {
                this.SubmitTrade();
            }
            Main.isMiniApp = true;
        }
        this.OnPause();
    }

    private void RewindTip()
    {
        this.tipIndex += 0;
        if (this.tipIndex >= GameCommandMenu.Tips.Length)
        {
            this.tipIndex = 0;
        }
        if (GameState.ActiveEntry == GameState.MessageEntry && GameState.MessageEntry.IsSelected)
        {
            GameState.MessageEntry.SetText(GameCommandMenu.Tips[this.tipIndex]);
        }
    }

    public void OnOpenShop()
    {
        // Uses GameHelper.GetTicksSinceBase rather than Unix milliseconds. Unlike OpenAccountMenu
        // it unpauses the client and clears IsFromLogin before opening the shop screen.
        GameState.NextActionTime = GameHelper.GetTicksSinceBase() + 176L;
        GameMenuScreen.IdleTicks = 1;
        if (GameState.LoginView.AutoModeOn)
        {
            GameState.ShowYesNo(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.YesText, GameState.Client, 9, null), new MenuButton(GameCommandMenu.NoText, GameState.Client, 122, null));
            return;
        }
        if (Main.isWindowsPhone)
        {
            GameClient.IsPaused = false;
        }
        GameState.SharedInstance.IsFromLogin = false;
        GameState.SharedInstance.OpenShopScreen(GameState.LoginView);
    }

    protected void ShowNotice(int value)
    {
        SaveStorage.WriteByteOnThread("", value);
    }

    /// <summary>
    /// Closes the dialog, returns to the first page and activates both fields.
    /// </summary>
    public void OnDismissDialog()
    {
        GameState.CloseDialog();
        this.IsSecondPage = false;
        this.PasswordField.IsActive = true;
        this.PrimaryInput.IsActive = true;
    }

    /// <summary>
    /// Fills each field from storage only when the stored value is non-empty, so text already typed
    /// is kept otherwise.
    /// </summary>
    public void LoadNavigationLabels()
    {
        string text = SaveStorage.LoadEncryptedText("sebelumnya?");
        if (text != null && !text.Equals(string.Empty))
        {
            this.PrimaryInput.SetText(text);
        }
        string text2 = SaveStorage.LoadEncryptedText("Tắt");
        if (text2 != null && !text2.Equals(string.Empty))
        {
            this.PasswordField.SetText(text2);
        }
    }

    /// <summary>
    /// Creates the shared ServerAddressParser handler only once, caching it through ??=. It then
    /// starts a request to GameMenuScreen.UpdateUrl with that handler as the callback. Exceptions
    /// are swallowed, and a disabled screen does nothing.
    /// </summary>
    public static void RegisterHandlers()
    {
        try
        {
            if (LoginScreen.IsDisabled)
            {
                return;
            }
            MenuButton button = new MenuButton();
            MessageHandler handler = LoginScreen.ServerAddressParser.SharedHandler ?? (LoginScreen.ServerAddressParser.SharedHandler = new MessageHandler(LoginScreen.ServerAddressParser.Instance.ParseServerAddress));
            button.ActionCallback = handler;
            RequestSender.BeginChatRequest(GameMenuScreen.UpdateUrl, button);
        }
        catch (Exception)
        {
        }
    }

    protected int GetPickAllLabel()
    {
        return SaveStorage.ReadFirstByteDirect("Nhặt Tất Cả\n");
    }

    public void OnOpenInventory()
    {
        GameState.NextActionTime = GameHelper.CurrentUnixMillis() + 92L;
        GameMenuScreen.IdleTicks = 1;
        // Follows the OpenAccountMenu pattern but uses the popup variant of the yes/no prompt, and
        // opens the login view with IsFromLogin cleared.
        if (GameState.LoginView.AutoModeOn)
        {
            GameState.ShowYesNoPopup(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.YesText, GameState.Client, 146, null), new MenuButton(GameCommandMenu.NoText, GameState.Client, 75, null));
            return;
        }
        if (Main.isWindowsPhone)
        {
            GameClient.IsPaused = true;
        }
        GameState.SharedInstance.IsFromLogin = false;
        GameState.SharedInstance.OpenScreen(GameState.LoginView);
    }

    /// <summary>
    /// With account protection on, a flag byte is written and the name and password are saved
    /// lowercased and trimmed. With it off, a byte value of 5 is written and two stored texts are
    /// emptied.
    /// </summary>
    public void ShowUpgradeStatus()
    {
        if (this.AccountProtectionOn)
        {
            SaveStorage.WriteByteSafely("Upgrading", 1);
            SaveStorage.SaveEncryptedValue("template id= ", this.PrimaryInput.GetText().ToLower().Trim());
            SaveStorage.SaveEncryptedTextTo("[STATUS: ON]", this.PasswordField.GetText().ToLower().Trim());
            return;
        }
        SaveStorage.WriteByteDirect("", 5);
        SaveStorage.SaveEncryptedTextTo("AutoPeanMP", string.Empty);
        SaveStorage.SaveEncryptedTextTo("Sức mạnh của bạn", string.Empty);
    }

    public void LoadAttackLabels()
    {
        string text = SaveStorage.LoadEncryptedText("can not attack");
        if (text != null && !text.Equals(string.Empty))
        {
            this.PrimaryInput.SetText(text);
        }
        string text2 = SaveStorage.LoadEncryptedText("Next");
        if (text2 != null && !text2.Equals(string.Empty))
        {
            this.PasswordField.SetText(text2);
        }
    }

    /// <summary>
    /// In auto mode, leaving the second page submits instead. Otherwise it returns to the first
    /// page with both fields inactive and the left soft key set to DefaultButton.
    /// </summary>
    public void OnHideSecondPage()
    {
        if (this.AutoModeOn)
        {
            this.SubmitTrade();
            return;
        }
        this.IsSecondPage = false;
        this.PasswordField.IsActive = false;
        this.PrimaryInput.IsActive = false;
        this.Left = this.DefaultButton;
    }

    public void DoNothing()
    {
    }

    /// <summary>
    /// The username field takes text keys and the password field takes keypad keys. The base class
    /// receives every key whether or not a field is active.
    /// </summary>
    public virtual void ForwardInput(int keyCode)
    {
        if (this.PrimaryInput.IsActive)
        {
            this.PrimaryInput.HandleTextKey(keyCode);
        }
        else if (this.PasswordField.IsActive)
        {
            this.PasswordField.HandleKeypadKey(keyCode);
        }
        base.OnKeyPress(keyCode);
    }

    /// <summary>
    /// Shares the cached handler with RegisterHandlers and differs only in starting the request
    /// through BeginAtRequest.
    /// </summary>
    public static void UnregisterHandlers()
    {
        try
        {
            if (LoginScreen.IsDisabled)
            {
                return;
            }
            MenuButton button = new MenuButton();
            MessageHandler handler = LoginScreen.ServerAddressParser.SharedHandler ?? (LoginScreen.ServerAddressParser.SharedHandler = new MessageHandler(LoginScreen.ServerAddressParser.Instance.ParseServerAddress));
            button.ActionCallback = handler;
            RequestSender.BeginAtRequest(GameMenuScreen.UpdateUrl, button);
        }
        catch (Exception)
        {
        }
    }
}
