/*
 * Validates the account and password fields, builds a confirmation prompt before a login is sent,
 * and runs a per-frame update that refreshes field hints, a tick countdown, a bobbing animation,
 * tip cycling and the soft-key bindings. Drawing centers the two input fields in a frame sized
 * from the screen width and writes the client version and an action line. Notify receives numeric
 * command ids from menu buttons and routes them to links, graphics settings, saved-credential
 * logins and other screens. IsSecondPage, AutoModeOn, selectedIndex and each field's IsActive flag
 * are shared state that the input handler, the page-switch methods and OnEnter all set.
 */
using System;

public partial class LoginScreen : MenuItem2, IValueNotifier
{
    /// <summary>
    /// Checks run in a fixed order and stop at the first failure: empty account, then empty
    /// password, then an account shorter than four characters. For example, account "abc" with any
    /// password shows InvalidUsername and builds no prompt.
    /// </summary>
    protected void LoginAction()
    {
        if (PrimaryInput.GetText().Equals(string.Empty))
        {
            GameState.ShowMessage(GameCommandMenu.EnterUsername);
            return;
        }

        if (PasswordField.GetText().Equals(string.Empty))
        {
            GameState.ShowMessage(GameCommandMenu.EnterPassword);
            return;
        }

        if (PrimaryInput.GetText().Length < 4)
        {
            GameState.ShowMessage(GameCommandMenu.InvalidUsername);
            return;
        }

        // Starts true. The menu-index-0 path and a successful numeric parse set it to false, and a
        // failed parse sets it to true. Its only use is choosing the status text in actions[1].
        var invalid = true;
        string text = null;
        // At menu index 0 the account text must contain both marker substrings. If either is
        // missing, the error text is set, but invalid is still cleared.
        if (GameCommandMenu.CurrentMenuIndex == 0)
        {
            if (PrimaryInput.GetText().IndexOf("request resource action= ") == -1
                || PrimaryInput.GetText().IndexOf("\n|5|2|") == -1)
            {
                text = GameCommandMenu.ErrorText;
            }

            invalid = false;
        }
        else
        {
            try
            {
                // The parsed value is discarded, so the parse serves only as a numeric test. Text
                // that is not a whole number, or is out of long range, throws and is handled by
                // the catch branch.
                long.Parse(PrimaryInput.GetText());
                // A numeric account passes only if it is 6 to 120 characters long and starts with
                // one of the two fixed prefixes. For example, "12345678" passes the length check,
                // so the prefix test alone decides.
                if (PrimaryInput.GetText().Length < 6 || PrimaryInput.GetText().Length > 120 ||
                    (!PrimaryInput.GetText().StartsWith("Không đủ KI để sử dụng") &&
                     !PrimaryInput.GetText().StartsWith("/myfont/tahoma_7")))
                {
                    text = GameCommandMenu.InvalidNumber;
                }

                invalid = false;
            }
            catch (Exception)
            {
                // A non-numeric account must contain both substrings, or the error text is set.
                if (PrimaryInput.GetText().IndexOf("\n|5|2|") == -1
                    || PrimaryInput.GetText().IndexOf("Dende") == -1)
                {
                    text = GameCommandMenu.ErrorText;
                }

                invalid = true;
            }
        }

        // Any error text chosen above replaces the prompt entirely; nothing is sent from this
        // method.
        if (text != null)
        {
            GameState.ShowMessage(text);
        }
        else
        {
            var menu = GameState.Menu;
            // string.Concat joins the nine slots in index order and skips the null slots 2, 3 and
            // 6. Slot 0 is assigned twice, so only LoginRequestText remains in the result.
            var actions = new string[9];
            actions[0] = GameCommandMenu.LoginPrompt;
            actions[1] = invalid
                ? GameCommandMenu.ColorOn + "[STATUS: ON]"
                : GameCommandMenu.ColorOff + "Critical";
            actions[7] = PrimaryInput.GetText();
            actions[8] = "AutoChatIsAutoChatPublic";
            actions[0] = GameCommandMenu.LoginRequestText;
            actions[4] = "do ";
            actions[5] = PasswordField.GetText();
            // The Yes button notifies this screen with id -24, and the exit button notifies
            // GameState.GetInstance() with id 37.
            menu.SetTextUnselected(string.Concat(actions), new MenuButton(GameCommandMenu.YesText, this, -24, null),
                null, new MenuButton(GameCommandMenu.ExitText, (IValueNotifier) GameState.GetInstance(), 37, null));
        }

        // Runs on both the message path and the prompt path, so the shared menu becomes current
        // either way.
        GameState.CurrentMenu = GameState.Menu;
    }

    public virtual void UpdateFrame()
    {
        // On Windows Phone, once a confirmation is pending, exitCountdown drops by one each frame.
        // When it falls below 1, the screen returns to the login background, detaches the session
        // and leaves the menu screen. The flag is then cleared so this happens only once.
        if (Main.isWindowsPhone && awaitingConfirmation)
        {
            if (exitCountdown < 1)
            {
                GameState.ShowLoginBack();
                SessionClient.GetInstance().Detach();
                GameState.MenuScreen.EnterOff();
                awaitingConfirmation = false;
            }
            else
            {
                exitCountdown--;
            }
        }

        // While the countdown is positive, keys are cleared every frame, so no input is acted on.
        if (CountdownTicks > 0)
        {
            GameState.ClearKeys();
            CurrentTime = GameHelper.GetTicksSinceBase();
            // A decrement happens whenever the elapsed ticks since LastTickTime are at least -176,
            // and LastTickTime moves forward each time. SubmitLogin3 runs only on the decrement
            // that reaches exactly zero.
            if (CurrentTime - LastTickTime >= -176L)
            {
                CountdownTicks--;
                if (CountdownTicks == 0)
                {
                    GameState.LoginScreenInstance.SubmitLogin3();
                }

                LastTickTime = CurrentTime;
            }
        }

        // In auto mode on the first page, the account hint shows a colored fixed text unless
        // CurrentMenuIndex is 7; ColorOff is always appended.
        if (AutoModeOn && !IsSecondPage)
        {
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 7
                ? GameCommandMenu.ColorOn + "World chat"
                : string.Empty) + GameCommandMenu.ColorOff;
            PasswordField.EmptyHint = GameCommandMenu.LoginRequestText;
            PrimaryInput.ShowCursor = true;
            PasswordField.ShowCursor = true;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersFast();
        }
        else
        {
            // The same hint rule applies here, but the colored text is suppressed at menu index 4
            // instead.
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 4
                ? GameCommandMenu.ColorOn +
                  "Khi nào hết ngọc, bạn hãy đến chỗ Bò Mộng"
                : string.Empty) + GameCommandMenu.ColorOff;
            PasswordField.EmptyHint = GameCommandMenu.LoginRequestText;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersFast();
        }

        if (KeyboardHelper.IsKeyboardAllowed)
        {
            UiPainter.ScrollOffset = 108;
        }

        // The loop starts at 1, so the handler at index 0 is never reset here.
        for (var i = 1; i < SceneBase.Handlers.Size(); i++)
        {
            ((SceneBase) SceneBase.Handlers.ElementAt(i)).OnReset();
        }

        // The flag is cleared before memory is released and the session reset. This makes the
        // cleanup run once, and only on a frame where none of the busy flags are set.
        if (IsAutoFarming && !IsPaused2 && !isWaiting && !IsLoading && !IsTrading)
        {
            IsAutoFarming = false;
            GameHelper.ReleaseMemory();
            GameClient3.GetInstance().ResetSession();
        }

        Level.EffectY += 0;
        // EffectY wraps back to 24 once it passes twice the screen width plus 97. For example, at
        // width 240 it wraps when above 577.
        if (Level.EffectY > GameState.Width * 2 + 97)
        {
            Level.EffectY = 24;
        }

        // While a message dialog is open, the rest of the frame is skipped: layout, animation,
        // tips and soft-key binding.
        if (MessageDialog.CurrentDialog != null)
        {
            return;
        }

        GameState.Trace("-", 0);
        GameState.TraceDetail("BOSS", 0);
        GameState.TraceDetail("mapTable : ", 0);
        UpdateLayout();
        GameState.Trace(": ", 1);
        GameState.TraceItem("Inventory", 1);
        // This runs only while animationLevel is at least 1. The offset moves by direction times
        // level, and the level by direction times speed. Direction flips when the level drops to 1
        // or below, or when the offset exceeds 1; the offset flip also cuts the level by seven
        // speed steps.
        if (animationLevel >= 1)
        {
            animationOffset += animationDirection * animationLevel;
            animationLevel += animationDirection * animationSpeed;
            if (animationLevel <= 1)
            {
                animationDirection *= -1;
            }

            if (animationOffset > 1)
            {
                animationDirection *= -1;
                animationLevel -= 7 * animationSpeed;
            }
        }

        GameState.Trace("TOO LONG FOR CREATE IMAGE(w,h)", 0);
        // Tips advance every 91 frames, for example at frame counts 91 and 182, but only once
        // tipIndex is at least 1.
        if (tipIndex >= 1 && GameState.FrameCount % 91 == 0)
        {
            AdvanceTip();
        }

        // In auto mode on the first page both cursors are hidden. Otherwise the hints are rebuilt,
        // with the colored text suppressed at menu index 1.
        if (AutoModeOn && !IsSecondPage)
        {
            PrimaryInput.ShowCursor = false;
            PasswordField.ShowCursor = false;
            PrimaryInput.UpdateTimersSlow();
            PasswordField.UpdateTimersFast();
        }
        else
        {
            PrimaryInput.EmptyHint = (GameCommandMenu.CurrentMenuIndex != 1
                ? GameCommandMenu.ColorOn +
                  "Anda membeli banyak permata hari ini. Mari kita coba lagi besok!"
                : string.Empty) + GameCommandMenu.ColorOff;
            PasswordField.EmptyHint = GameCommandMenu.LoginRequestText;
            PrimaryInput.UpdateTimersFast();
            PasswordField.UpdateTimersFast();
        }

        // The second page binds AltPanel and AltDefaultPanel as the right and left soft keys; the
        // first page binds the default buttons.
        if (GameState.UseAltLayout)
        {
            if (IsSecondPage)
            {
                Right = AltPanel;
                Left = AltDefaultPanel;
            }
            else
            {
                Right = DefaultPrimaryButton;
                Left = DefaultSecondaryButton;
            }
        }
        else if (IsSecondPage)
        {
            Right = AltPanel;
            Left = AltDefaultPanel;
        }
        else
        {
            Right = DefaultPrimaryButton;
            Left = DefaultSecondaryButton;
        }

        // This applies only on touch builds without a keyboard that are neither mini apps nor
        // Windows Phone. Setting isMiniApp to true afterwards makes the condition false, so the
        // block runs at most once.
        if (!Main.isPC && !KeyboardHelper.IsKeyboardAllowed && !Main.isMiniApp && !Main.isWindowsPhone)
        {
            // The values are lowercased and trimmed only to test for emptiness; the field text
            // itself is not changed.
            string user = PrimaryInput.GetText().ToLower().Trim();
            string pass = PasswordField.GetText().ToLower().Trim();
            if (!user.Equals(string.Empty) && !pass.Equals(string.Empty))
            {
                UpdateContinueState();
            }

            Main.isMiniApp = true;
        }

        DoNothing();
    }

    public override void OnClosed()
    {
        base.OnClosed();
    }

    /// <summary>
    /// Draws the background first, then the version at the top right; alignment 1 is anchored at
    /// two pixels from the right edge.
    /// </summary>
    public override void DrawHighlight(UiPainter painter)
    {
        GameState.Trace("PLG1", 1);
        GameState.PaintBackground(painter);
        GameState.Trace("PLG2", 2);
        // dy uses the account field's position from the previous layout, because the fields are
        // repositioned further down. Screens 220 pixels tall or shorter shift it 5 pixels lower.
        var dy = PrimaryInput.PosY - 50;
        if (GameState.Height <= 220)
        {
            dy += 5;
        }

        TextRenderer.SmallFont.DrawString(painter, "v" + GameClient.ClientVersion, GameState.Width - 2, 17, 1,
            TextRenderer.BorderFont);
        // In mode 1 without the alternate layout, the action text sits at the bottom edge; in
        // every other case it sits at the top.
        if (GameHelper.Mode == 1 && !GameState.UseAltLayout)
        {
            TextRenderer.SmallFont.DrawString(painter, GameMenuScreen.ActionText, GameState.Width - 2,
                GameState.Height - 15, 1, TextRenderer.BorderFont);
        }
        else
        {
            TextRenderer.SmallFont.DrawString(painter, GameMenuScreen.ActionText, GameState.Width - 2, 2, 1,
                TextRenderer.BorderFont);
        }

        // An open dialog or top menu returns before base.DrawHighlight, so the base drawing is
        // skipped as well.
        if (MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null)
        {
            return;
        }

        // The login frame is drawn only when no menu is current.
        if (GameState.CurrentMenu == null)
        {
            int frameHeight = 105;
            // Screens narrower than 200 pixels get a 160-pixel frame. The frame uses the
            // dragOffset stored on the previous draw, because dragOffset is recomputed below.
            int frameWidth = GameState.Width < 200 ? 160 : 180;
            MenuItem.DrawGridFrame(painter, dragOffset, panelY - 10, frameWidth, frameHeight, -1, true);
            if (GameState.Height > 160 && ActiveConnection != null)
            {
                painter.DrawTexture(ActiveConnection, GameState.HalfWidth, dy - 22, 3);
            }

            GameState.Trace("PLG4", 1);
            // Four columns give 4*32+23+33 = 184 pixels. If that reaches the screen width, three
            // columns give 152. For example, at width 176 the result is 152, and dragOffset
            // becomes 88-76 = 12.
            int columns = 4;
            int panelWidth = columns * 32 + 23 + 33;
            if (panelWidth >= GameState.Width)
            {
                columns--;
                panelWidth = columns * 32 + 23 + 33;
            }

            dragOffset = GameState.Width / 2 - panelWidth / 2;
            // Both fields sit 10 pixels inside the panel's left edge, 35 pixels apart vertically,
            // below panelY.
            PrimaryInput.PosX = dragOffset + 10;
            PrimaryInput.PosY = panelY + 20;
            PasswordField.PosX = dragOffset + 10;
            PasswordField.PosY = panelY + 55;
            PrimaryInput.DrawInputField(painter);
            PasswordField.DrawInputField(painter);
            if (GameState.IsTouch && !IsSecondPage)
            {
                DefaultButton.DrawFramed(painter);
            }
            // Field labels are drawn only on screens narrower than 176 pixels, placed 35 pixels
            // left of each field, with the character line centered under the password field.
            if (GameState.Width < 176)
            {
                TextRenderer.Tahoma7.DrawString(painter,
                    GameCommandMenu.AccountLabel + ":", PrimaryInput.PosX - 35, PrimaryInput.PosY + 7, 0);
                TextRenderer.Tahoma7.DrawString(painter,
                    GameCommandMenu.PasswordLabel + ":", PasswordField.PosX - 35, PasswordField.PosY + 7, 0);
                TextRenderer.Tahoma7.DrawString(painter,
                    GameCommandMenu.CharacterLabel + ":" + CharacterName, GameState.Width / 2,
                    PasswordField.PosY + 32, 2);
            }
        }

        base.DrawHighlight(painter);
    }

    public void StartLogin()
    {
        // LastInputTime is set 120 below the current millisecond count, and the idle counter is
        // reset before the screen opens.
        GameState.LastInputTime = GameHelper.CurrentUnixMillis() - 120L;
        GameMenuScreen.IdleTicks = 0;
        // In auto mode the screen is not opened. A confirm dialog appears instead, with buttons
        // that notify GameState.Client using ids 132 and 178.
        if (GameState.LoginScreenInstance.AutoModeOn)
        {
            GameState.ShowConfirm(GameCommandMenu.TextSlot41,
                new MenuButton(GameCommandMenu.AgreeText, (IValueNotifier) GameState.Client, 132, null),
                new MenuButton(GameCommandMenu.ExitText, (IValueNotifier) GameState.Client, 178, null));
            return;
        }

        if (Main.isWindowsPhone)
        {
            GameClient.IsPaused = true;
        }

        // IsSwitching is set before OpenScreen is called.
        GameState.SharedInstance.IsSwitching = true;
        GameState.SharedInstance.OpenScreen(GameState.LoginScreenInstance);
    }

    /// <summary>
    /// The index wraps to 1, not 0, so Tips[0] is never reached by cycling. For example, with five
    /// tips, index 4 becomes 5 and then wraps to 1.
    /// </summary>
    private void CycleTip()
    {
        tipIndex++;
        if (tipIndex >= GameCommandMenu.Tips.Length)
        {
            tipIndex = 1;
        }

        // The new tip is written only when the shared menu is the current one and is selected.
        if (ReferenceEquals(GameState.CurrentMenu, GameState.Menu) && GameState.Menu.IsSelected)
        {
            GameState.Menu.SetText(GameCommandMenu.Tips[tipIndex]);
        }
    }

    public void ShowFirstPage()
    {
        // In auto mode SubmitTrade replaces the page switch. Otherwise both fields are deactivated
        // and the left key is reset.
        if (AutoModeOn)
        {
            SubmitTrade();
            return;
        }

        IsSecondPage = false;
        PasswordField.IsActive = false;
        PrimaryInput.IsActive = false;
        Left = DefaultButton;
    }

    public void TryAutoLogin()
    {
        // A saved login is loaded only when no session is connected; the server address is parsed
        // in every case.
        if (!SessionClient.IsConnected)
        {
            IsAutoLoginDisabled = true;
            GameState.LoadSavedLogin();
        }

        GameState.ParseServerAddress();
    }

    public void ScrollWait()
    {
        // Sets a fixed scroll position; ScrollAlt below uses -50 instead.
        currentScroll = -40;
    }

    public void ShowSecondPage()
    {
        if (AutoModeOn)
        {
            SubmitTrade();
            return;
        }

        // Unlike OpenSecondPage, this activates both fields at once.
        IsSecondPage = true;
        PasswordField.IsActive = true;
        PrimaryInput.IsActive = true;
        Left = DefaultButton;
    }

    public void ScrollAlt()
    {
        currentScroll = -50;
    }

    public void Reserved()
    {
    }

    public void LoadStoredUser()
    {
        // Each stored value replaces the field text only when it is non-null and non-empty, so the
        // current text is kept otherwise.
        var temp = SaveStorage.LoadEncryptedText("+");
        if (temp != null && !temp.Equals(string.Empty))
        {
            PrimaryInput.SetText(temp);
        }

        string temp1 = SaveStorage.LoadEncryptedText("Not enough KI to use");
        if (temp1 != null && !temp1.Equals(string.Empty))
        {
            PasswordField.SetText(temp1);
        }
    }

    public void Notify(int commandId, object payload)
    {
        // Ids arrive from MenuButton instances that name this screen as their notifier. Unknown
        // ids fall through with no effect.
        switch (commandId)
        {
            case 13:
            {
                // Only modes 1, 3, 4, 5 and 6 have an action; any other mode returns without
                // effect.
                switch (GameHelper.Mode)
                {
                    case 1:
                        GameHelper.ReservedEight();
                        return;
                    case 3:
                    case 5:
                        GameHelper.ReservedTwo();
                        return;
                    case 6:
                        GameHelper.ReservedTwelve();
                        return;
                    case 4:
                        GameHelper.OpenWebsite();
                        return;
                }

                return;
            }
            case 1000:
                // The payload is cast to string inside the try, so a wrong payload type is
                // swallowed too. Dialogs close whether or not the call succeeded.
                try
                {
                    GameClient.Instance.OpenPlatformRequestUrl((string) payload);
                }
                catch (Exception)
                {
                }

                GameState.CloseDialogs();
                return;
            case 1001:
            {
                GameState.CloseDialogs();
                IsSecondPage = false;
                return;
            }
            case 1002:
            {
                // The waiting indicator is shown before the lookup. The key is "userAo" followed
                // by the current item index, for example "userAo2".
                GameState.ShowWaiting();
                var temp = SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString());
                // With no stored value, an empty message is sent and the method returns, without
                // clearing the waiting indicator.
                if (temp == null || temp.Equals(string.Empty))
                {
                    GameClient3.GetInstance().SendMessage(string.Empty);
                    return;
                }

                // Auto mode is set before the saved login loads. Client info is sent before the
                // login, which uses the stored text, an empty password, the client version and 1.
                GameState.LoginScreenInstance.AutoModeOn = true;
                GameState.LoadSavedLogin();
                GameClient3.GetInstance().SendClientInfo();
                GameClient3.GetInstance().Login(temp, string.Empty, GameClient.ClientVersion, 1);
                return;
            }
            case 1004:
                GameMenuScreen.PublishSelection();
                GameState.MenuScreen.Enter();
                return;
            case 10021:
                OpenFirstPage();
                return;
            case 1003:
                GameState.ShowMessage(GameCommandMenu.SavedText);
                return;
            case 10031:
                AccountsMenu.EnsureHubInstanceA();
                GameState.AccountsScreen.Enter();
                return;
            case 1005:
            {
                try
                {
                    GameClient.Instance.OpenPlatformRequestUrl("http://portal.example");
                }
                catch (Exception)
                {
                }

                return;
            }
            case 10041:
                // Stores the low-graphics byte as 0 here and 1 in the next case, then shows a
                // notice with id 8885.
                SaveStorage.WriteByteDirect("lowGraphic", 0);
                GameState.ShowNotice(GameCommandMenu.LoginTitle, 8885, null);
                return;
            case 10042:
                SaveStorage.WriteByteDirect("lowGraphic", 1);
                GameState.ShowNotice(GameCommandMenu.LoginTitle, 8885, null);
                return;
            case 2001:
                // Toggles AccountProtectionOn, which SaveRememberedLogin reads to decide between
                // storing and clearing the credentials.
                if (AccountProtectionOn)
                {
                    AccountProtectionOn = false;
                    break;
                }

                AccountProtectionOn = true;
                break;
            case 2002:
                ValidateEmailOrPhone();
                break;
            case 2003:
                ShowOptionsMenu();
                break;
            case 2004:
                OpenSecondPage();
                break;
            case 2008:
                // Stores both fields trimmed but with their case kept, unlike SaveRememberedLogin,
                // which lowercases them.
                SaveStorage.SaveEncryptedTextTo("acc", PrimaryInput.GetText().Trim());
                SaveStorage.SaveEncryptedTextTo("pass", PasswordField.GetText().Trim());
                if (GameMenuScreen.IsBrowsing)
                {
                    GameState.MenuScreen.Enter();
                    break;
                }

                GameState.MenuScreen.OpenMainMenu();
                break;
            case 4000:
            {
                SubmitCredentials(PrimaryInput.GetText());
                break;
            }
            // These ids are accepted and do nothing.
            case 2005:
            case 2006:
            case 2007:
                break;
        }
    }

    public virtual void UpdateInput()
    {
        if (GameState.UseAltLayout)
        {
            if (HotlineButton != null && HotlineButton.ClickStateCheck())
            {
                HotlineButton.RefreshAndNotifyHeld();
            }
        }
        else if (GameHelper.Mode == 0 && GameState.KeyPressed[13])
        {
            GameState.KeyPressed[13] = false;
            HotlineButton.RefreshAndNotifyMuted();
        }

        // While paused, all later handling is skipped, including base.UpdateMenu and the final
        // input reset.
        if (IsPaused)
        {
            return;
        }

        // Without the alternate layout, the down soft key is bound to whichever field's relay is
        // active.
        if (!GameState.UseAltLayout)
        {
            if (PrimaryInput.IsActive)
            {
                Down = PrimaryInput.EventRelay;
            }
            else
            {
                Down = PasswordField.EventRelay;
            }
        }

        // Key indexes differ between PC and other builds. After the up key, selectedIndex is at
        // least 1; after the down keys, any value above 1 becomes 0.
        if (GameState.KeyPressed[!Main.isPC ? 2 : 21])
        {
            selectedIndex -= 1;
            if (selectedIndex < 1)
            {
                selectedIndex = 1;
            }
        }
        else if (GameState.KeyPressed[!Main.isPC ? 8 : 22] || GameState.KeyPressed[16])
        {
            selectedIndex += 1;
            if (selectedIndex > 1)
            {
                selectedIndex = 0;
            }
        }

        // The up, down and next-field keys activate the field chosen by selectedIndex: 1 activates
        // the password field, 0 the account field, and any other value both. This happens only
        // when not in first-page auto mode.
        if (GameState.KeyPressed[!Main.isPC ? 2 : 21] ||
            (GameState.KeyPressed[!Main.isPC ? 8 : 22] || GameState.KeyPressed[16]))
        {
            GameState.ResetInput();
            if (!AutoModeOn || IsSecondPage)
            {
                if (selectedIndex == 1)
                {
                    PrimaryInput.IsActive = false;
                    PasswordField.IsActive = true;
                }
                else if (selectedIndex == 0)
                {
                    PrimaryInput.IsActive = true;
                    PasswordField.IsActive = false;
                }
                else
                {
                    PrimaryInput.IsActive = true;
                    PasswordField.IsActive = true;
                }
            }
        }

        if (GameState.UseAltLayout)
        {
            if (IsSecondPage)
            {
                Right = AltPanel;
                Left = AltDefaultPanel;
            }
            else
            {
                Right = DefaultPrimaryButton;
                Left = DefaultSecondaryButton;
            }
        }
        else if (IsSecondPage)
        {
            Right = AltPanel;
            Left = AltDefaultPanel;
        }
        else
        {
            Right = DefaultPrimaryButton;
            Left = DefaultSecondaryButton;
        }

        // A pointer press only records selectedIndex, 0 for the account field and 1 for the
        // password field. The fields are activated on the next up, down or next-field key press.
        if (GameState.IsPointerDown)
        {
            if (!AutoModeOn || IsSecondPage)
            {
                if (GameState.IsPointerInside(PrimaryInput.PosX, PrimaryInput.PosY, PrimaryInput.Width,
                    PrimaryInput.Height))
                {
                    selectedIndex = 0;
                }
                else if (GameState.IsPointerOver(PasswordField.PosX, PasswordField.PosY, PasswordField.Width,
                    PasswordField.Height))
                {
                    selectedIndex = 1;
                }
            }
        }

        // On PC, the key triggers the bound down relay, if one exists.
        if (Main.isPC)
        {
            if (GameState.KeyPressed[!Main.isPC ? 5 : 25] && Down != null)
            {
                Down.RefreshAndNotifyLoud();
            }
        }

        // The input reset runs after the base menu update, so key states do not carry into the
        // next frame.
        base.UpdateMenu();
        GameState.ResetInput();
    }

    public void Idle()
    {
    }

    public virtual void OnEnter()
    {
        // On entry the account field is active and the password field inactive. The alternate
        // layout starts with neither active.
        awaitingConfirmation = false;
        PrimaryInput.IsActive = true;
        PasswordField.IsActive = false;
        if (GameState.UseAltLayout)
        {
            PrimaryInput.IsActive = false;
        }

        GameState.ReleaseData(0);
        base.EnterItemPickup();
    }

    /// <summary>
    /// Closes dialogs and moves to the second page with only the account field active.
    /// </summary>
    public void OpenSecondPage()
    {
        GameState.CloseDialogs();
        IsSecondPage = true;
        PasswordField.IsActive = false;
        PrimaryInput.IsActive = true;
    }

    public void LoadSavedAccount()
    {
        // Follows the same non-empty rule as LoadStoredUser. The account key is the one written by
        // command 2008 and SaveRememberedLogin.
        var temp = SaveStorage.LoadEncryptedText("acc");
        if (temp != null && !temp.Equals(string.Empty))
        {
            PrimaryInput.SetText(temp);
        }

        string temp1 = SaveStorage.LoadEncryptedText(" ");
        if (temp1 != null && !temp1.Equals(string.Empty))
        {
            PasswordField.SetText(temp1);
        }
    }

    public void StartLoginAlt()
    {
        // Unlike StartLogin, this uses offset 177, idle count 1, a question dialog with ids 27 and
        // 74, clears the Windows Phone pause, and calls ShowScreen.
        GameState.LastInputTime = GameHelper.CurrentUnixMillis() - 177L;
        GameMenuScreen.IdleTicks = 1;
        if (GameState.LoginScreenInstance.AutoModeOn)
        {
            GameState.ShowQuestion(GameCommandMenu.TextSlot41,
                new MenuButton(GameCommandMenu.AgreeText, (IValueNotifier) GameState.Client, 27, null),
                new MenuButton(GameCommandMenu.ExitText, (IValueNotifier) GameState.Client, 74, null));
            return;
        }

        if (Main.isWindowsPhone)
        {
            GameClient.IsPaused = false;
        }

        GameState.SharedInstance.IsSwitching = true;
        GameState.SharedInstance.ShowScreen(GameState.LoginScreenInstance);
    }

    public void ContinueOrShowSecondPage()
    {
        // In auto mode the continue state is updated instead. Otherwise this matches
        // ShowSecondPage.
        if (AutoModeOn)
        {
            UpdateContinueState();
            return;
        }

        IsSecondPage = true;
        PasswordField.IsActive = true;
        PrimaryInput.IsActive = true;
        Left = DefaultButton;
    }

    public void SaveRememberedLogin()
    {
        // With protection on, the check byte becomes 1 and both fields are stored lowercased and
        // trimmed; for example, "  Hero " is stored as "hero".
        if (AccountProtectionOn)
        {
            SaveStorage.WriteByteDirect("check", 1);
            SaveStorage.SaveEncryptedTextTo("acc", PrimaryInput.GetText().ToLower().Trim());
            SaveStorage.SaveEncryptedTextTo("pass", PasswordField.GetText().ToLower().Trim());
            return;
        }

        // With protection off, the check byte becomes 2 and both stored values are overwritten
        // with empty strings, which the loaders above then ignore.
        SaveStorage.WriteByteDirect("check", 2);
        SaveStorage.SaveEncryptedTextTo("acc", string.Empty);
        SaveStorage.SaveEncryptedTextTo("pass", string.Empty);
    }
}
