/*
 * Runs the game's login screen. The constructor sizes and places the username and password fields
 * and the soft-key buttons from the screen dimensions, and loads an animated background. Each
 * frame, an update pass ticks the fields, fires a pending reconnect once every loading flag is
 * clear, scrolls and eases the background and panel, and picks the soft-key pair. The input passes
 * move a shared focusIndex between the two fields by key or tap. The draw pass lays the panel out
 * again and paints it. Buttons carry integer command ids that the dispatch methods switch on to
 * validate and send logins, open menus, toggle settings or open web pages, and much of the state,
 * such as the retry and loading flags, is static and shared with the rest of the client.
 */
using System;


/// <summary>
/// The command ids given to buttons built with this instance as their target (2001, 2002, 2003,
/// 2008, 1003, 10021 and the menu ids) match the cases in Notify.
/// </summary>
public class LoginScreen2 : MenuItem2, IValueNotifier
{
	/// <summary>
	/// A mode of 1 pre-fills both fields with a fixed value; any other mode leaves them empty.
	/// Whatever the touch layout chooses for the soft keys, the constructor ends with confirmButton
	/// on the right and exitButton on the left.
	/// </summary>
	public LoginScreen2(sbyte mode)
	{
		panelY = GameState.HalfHeight - 30;
		// Takes the millisecond clock modulo 9, giving 0 to 8 for a non-negative clock. Values 5
		// and 6 are folded to 4, so a clock ending in 1014 gives 1014 % 9 = 6, which becomes 4.
		TileMapRenderer.PlayerX = (sbyte)(GameHelper.CurrentUnixMillis() % 9L);
		if (TileMapRenderer.PlayerX == 5 || TileMapRenderer.PlayerX == 6)
		{
			TileMapRenderer.PlayerX = 4;
		}
		Level.LoadBackground(true, -1, -1);
		// A ScrollX of 100 is also the value the update pass wraps back to, so the background
		// starts where each loop restarts.
		Level.ScrollX = 100;
		Level.ScrollY = 200;
		// The panel's eased offset targets 80 px above mid-height on screens taller than 200 and
		// 65 px above it otherwise. ResetScrollOffset then starts the offset at -50, so
		// SmoothScroll glides it into place over the first frames.
		if (GameState.Height > 200)
		{
			scrollTarget = GameState.HalfHeight - 80;
		}
		else
		{
			scrollTarget = GameState.HalfHeight - 65;
		}
		ResetScrollOffset();
		// Fields are 160 px wide on screens at least 200 wide and 140 px wide on narrower ones.
		fieldWidth = ((GameState.Width >= 200) ? 0xA0 : 0x8C);
		inputTop = GameState.HalfHeight - MenuItem2.SelectionIndex - 5;
		// On screens 160 px tall or less, inputTop is pinned to 20 before the +35 below is added.
		if (GameState.Height <= 160)
		{
			inputTop = 20;
		}
		usernameField = new TextInputField();
		usernameField.PosY = GameState.HalfHeight - MenuItem2.SelectionIndex - 9;
		usernameField.Width = fieldWidth;
		usernameField.Height = MenuItem2.SelectionIndex + 2;
		usernameField.IsActive = true;
		usernameField.SetInputModeDefaultLength(TextInputField.ModeText);
		// When CurrentMenuIndex is 2, the hint shows only the email label, matching
		// ValidateContactAndSend, which then accepts only email. Otherwise the hint shows the
		// phone and email labels joined by a slash.
		usernameField.EmptyHint = ((GameCommandMenu.CurrentMenuIndex == 2) ? string.Empty : (GameCommandMenu.PhoneLabel + "/")) + GameCommandMenu.EmailLabel;
		if (mode == 1)
		{
			usernameField.SetText("123456");
		}
		passwordField = new TextInputField();
		passwordField.PosY = GameState.HalfHeight - 4;
		passwordField.Width = fieldWidth;
		passwordField.Height = MenuItem2.SelectionIndex + 2;
		passwordField.SetInputModeDefaultLength(TextInputField.ModePassword);
		passwordField.EmptyHint = GameCommandMenu.PasswordLabel;
		if (mode == 1)
		{
			passwordField.SetText("123456");
		}
		inputTop += 35;
		rememberLogin = true;
		focusIndex = 0;
		// The server button targets GameState.Main rather than this screen, so its command id is
		// handled there. It uses the long label only on screens wider than 200.
		serverButton = new MenuButton((GameState.Width > 200) ? GameCommandMenu.ServerLabelLong : GameCommandMenu.ServerLabelShort, GameState.Main, 888393, null);
		rememberButton = new MenuButton(GameCommandMenu.RememberLabel, this, 2001, null);
		loginButton = new MenuButton(GameCommandMenu.LoginLabel, this, 2002, null);
		backButton = new MenuButton(GameCommandMenu.BackLabel, this, 10021, null);
		// menuButton is kept because ShowAlternateMenu and ReturnToDefaultMenu put it back on the
		// left key. Left is overwritten again at the end of the constructor.
		Left = (menuButton = new MenuButton(GameCommandMenu.MenuLabel, this, 2003, null));
		// On touch screens the buttons sit either side of the centre line. Server and menu buttons
		// get a Y position only when the height is at least 200, and loginButton copies whatever Y
		// menuButton has.
		if (GameState.IsTouch)
		{
			serverButton.PositionX = GameState.Width / 2 + 8;
			menuButton.PositionX = GameState.Width / 2 - MenuItem2.OffsetX - 8;
			if (GameState.Height >= 200)
			{
				serverButton.PositionY = panelY + 110;
				menuButton.PositionY = panelY + 110;
			}
			backButton.PositionX = GameState.Width / 2 + 3;
			backButton.PositionY = panelY + 110;
			loginButton.PositionX = GameState.Width / 2 - 84;
			loginButton.PositionY = menuButton.PositionY;
		}
		panelWidth = 170;
		// The alternate menu gets a 110 px panel; otherwise the panel is 100 px tall.
		panelHeight = ((!useAlternateMenu) ? 100 : 110);
		panelLeft = GameState.HalfWidth - panelWidth / 2;
		titleY = usernameField.PosY - 15;
		int columns = 4;
		// A row is columns * 32 + 56 px: 184 for four columns, or 152 for three if the screen is
		// 184 px wide or less. panelX centres the row, so a 240 px screen gives 120 - 92 = 28.
		// DrawHighlight repeats this calculation every frame.
		int rowWidth = columns * 32 + 23 + 33;
		if (rowWidth >= GameState.Width)
		{
			columns--;
			rowWidth = columns * 32 + 23 + 33;
		}
		panelX = GameState.Width / 2 - rowWidth / 2;
		panelY = GameState.HalfHeight - 30;
		bannerY = ((GameState.Width < 200) ? (usernameField.PosY - 30) : (panelY - 30));
		usernameField.PosX = panelX + 10;
		// These replace the earlier username position, so the field's final place hangs off panelY
		// rather than off SelectionIndex.
		usernameField.PosY = panelY + 20;
		// Id 2008 makes Notify check both fields and send the login. Id 1003 detaches the session
		// and opens the server screen. Both buttons take their Y from serverButton, so on
		// non-touch screens they keep whatever default position that button has.
		confirmButton = new MenuButton(GameCommandMenu.LoginLabel, this, 2008, null);
		confirmButton.PositionX = GameState.Width / 2 - 84;
		confirmButton.PositionY = serverButton.PositionY;
		exitButton = new MenuButton("Thoát", this, 1003, null);
		exitButton.PositionX = GameState.Width / 2 + 3;
		exitButton.PositionY = serverButton.PositionY;
		// Screens under 250 px wide pull both buttons toward the centre and pin them 25 px above
		// the bottom edge.
		if (GameState.Width < 250)
		{
			confirmButton.PositionX = GameState.Width / 2 - 80;
			exitButton.PositionX = GameState.Width / 2 + 10;
			exitButton.PositionY = (confirmButton.PositionY = GameState.Height - 25);
		}
		Right = confirmButton;
		Left = exitButton;
	}

	
	/// <summary>
	/// Per-frame update. The field timers, handler resets, reconnect check and background scroll
	/// run even while a message dialog is open. Easing, the bounce, tip rotation and soft-key
	/// choice pause until the dialog closes.
	/// </summary>
	public override void UpdateRadarState()
	{
		usernameField.UpdateTimersSlow();
		passwordField.UpdateTimersSlow();
		for (int i = 0; i < SceneBase.Handlers.ItemCount(); i++)
		{
			((SceneBase)SceneBase.Handlers.PeekItem(i)).OnReset();
		}
		// The reconnect waits until the loading, patch, download and client-update flags are all
		// false. The request flag is cleared first, so one request triggers exactly one
		// RetryConnect, and memory is released before reconnecting.
		if (isRetryPending && !isLoadingData && !isPatchPending && !isDownloadingData && !isUpdatingClient)
		{
			isRetryPending = false;
			GameHelper.ReleaseMemory();
			GameClient3.GetInstance().RetryConnect();
		}
		// The background advances one pixel per frame and wraps back to 100 once it passes three
		// screen widths plus 100, for example past 820 on a 240 px screen.
		Level.ScrollX++;
		if (Level.ScrollX > GameState.Width * 3 + 100)
		{
			Level.ScrollX = 100;
		}
		if (MessageDialog.CurrentDialog != null)
		{
			return;
		}
		GameState.Debug("LGU1", 0);
		GameState.Debug("LGU2", 0);
		GameState.Debug("LGU3", 0);
		SmoothScroll();
		GameState.Debug("LGU4", 0);
		GameState.Debug("LGU5", 0);
		// This is a damped drop for bounceOffset. Starting at -40 with speed 0 and step 2, the
		// speed grows by 2 per frame until the offset rises above 0. Each time that happens the
		// direction flips and the speed loses two steps, and a speed of zero flips it back. Traced
		// through, the low points go -40, -28, -18, so the motion dies out. Once the speed ends
		// below zero, the block stops running.
		if (bounceSpeed >= 0)
		{
			bounceOffset += bounceDirection * bounceSpeed;
			bounceSpeed += bounceDirection * bounceStep;
			if (bounceSpeed <= 0)
			{
				bounceDirection *= -1;
			}
			if (bounceOffset > 0)
			{
				bounceDirection *= -1;
				bounceSpeed -= 2 * bounceStep;
			}
		}
		GameState.Debug("LGU6", 0);
		// Tip rotation stays off while tipIndex holds its initial -1. Once enabled, it advances
		// every 100 ticks.
		if (tipIndex >= 0 && GameState.GameTick % 100 == 0)
		{
			ShowNextTip();
		}
		// Touch and non-touch devices choose the same pair: login and back in the alternate menu,
		// confirm and exit otherwise. Running this every frame means a change to useAlternateMenu
		// shows on the soft keys by the next update.
		if (GameState.IsTouch)
		{
			if (useAlternateMenu)
			{
				Right = loginButton;
				Left = backButton;
			}
			else
			{
				Right = confirmButton;
				Left = exitButton;
			}
		}
		else if (useAlternateMenu)
		{
			Right = loginButton;
			Left = backButton;
		}
		else
		{
			Right = confirmButton;
			Left = exitButton;
		}
	}

	
	/// <summary>
	/// Follows the same sequence as UpdateRadarState, with these differences: the password field
	/// ticks with UpdateTimersFast, handler resets start from index 1, the bounce thresholds are 1,
	/// the tips period is 82 ticks, and the scroll wraps to -56.
	/// </summary>
	public virtual void UpdateLoginScreen()
	{
		usernameField.UpdateTimersSlow();
		passwordField.UpdateTimersFast();
		for (int i = 1; i < SceneBase.Handlers.Total(); i++)
		{
			((SceneBase)SceneBase.Handlers.SelectItem(i)).OnReset();
		}
		if (isRetryPending && !isLoadingData && !isPatchPending && !isDownloadingData && !isUpdatingClient)
		{
			isRetryPending = false;
			GameHelper.ReleaseMemory();
			GameClient3.GetInstance().RetryConnect();
		}
		Level.ScrollX += 0;
		if (Level.ScrollX > GameState.Width * 1 + 0)
		{
			Level.ScrollX = -56;
		}
		if (MessageDialog.CurrentDialog != null)
		{
			return;
		}
		GameState.DebugTrace("Harap download data untuk main", 1);
		GameState.Debug("/tWater/wtsN2.png", 0);
		GameState.DebugMark("[STATUS: ON]", 1);
		SmoothScroll();
		GameState.DebugTrace("[STATUS: ON]", 1);
		GameState.DebugTrace("Bật", 0);
		if (bounceSpeed >= 1)
		{
			bounceOffset += bounceDirection * bounceSpeed;
			bounceSpeed += bounceDirection * bounceStep;
			if (bounceSpeed <= 0)
			{
				bounceDirection *= -1;
			}
			if (bounceOffset > 1)
			{
				bounceDirection *= -1;
				bounceSpeed -= 0 * bounceStep;
			}
		}
		GameState.DebugTrace("Loi ham readSkill: ", 0);
		if (tipIndex >= 1 && GameState.GameTick % 82 == 0)
		{
			ShowNextTip();
		}
		if (GameState.IsTouch)
		{
			if (useAlternateMenu)
			{
				Right = loginButton;
				Left = backButton;
			}
			else
			{
				Right = confirmButton;
				Left = exitButton;
			}
		}
		else if (useAlternateMenu)
		{
			Right = loginButton;
			Left = backButton;
		}
		else
		{
			Right = confirmButton;
			Left = exitButton;
		}
	}

	
	/// <summary>
	/// Draw order: background, version and info text, action text, then the login panel and finally
	/// the base menu. An open message dialog or top menu returns early, skipping both the panel and
	/// base.DrawHighlight. Any other active dialog skips only the panel.
	/// </summary>
	public override void DrawHighlight(UiPainter painter)
	{
		GameState.Debug("PLG1", 1);
		GameState.PaintBackground(painter);
		GameState.Debug("PLG2", 2);
		// The logo sits 70 px above the username field, which is at panelY + 20. On a 240 px tall
		// screen, panelY is 120 - 30 = 90, the field is at 110 and the logo at 40. Screens 220 px
		// tall or less move it 5 px lower.
		int logoY = usernameField.PosY - 70;
		if (GameState.Height <= 220)
		{
			logoY += 5;
		}
		TextRenderer.SmallFont.DrawString(painter, "v" + GameClient.ClientVersion + "(" + UiPainter.CurrentId.ToString() + ")", GameState.Width - 2, 17, 1, TextRenderer.ShadowDrawer);
		TextRenderer.TinyFont.DrawString(painter, "Dưới 18 tuổi chỉ có thể chơi", 5, 2, 0, TextRenderer.GlyphDrawer);
		TextRenderer.TinyFont.DrawString(painter, "180p 1 ngày", 5, 17, 0, TextRenderer.GlyphDrawer);
		// The action text moves to the bottom-right corner only when GameHelper.Mode is 1 on a
		// non-touch device. Otherwise it is drawn along the top.
		if (GameHelper.Mode == 1 && !GameState.IsTouch)
		{
			TextRenderer.SmallFont.DrawString(painter, GameMenuScreen.ActionText, GameState.Width - 2, GameState.Height - 15, 1, TextRenderer.ShadowDrawer);
		}
		else
		{
			TextRenderer.SmallFont.DrawString(painter, GameMenuScreen.ActionText, GameState.Width - 2, 2, 1, TextRenderer.ShadowDrawer);
		}
		if (MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null)
		{
			return;
		}
		if (GameState.ActiveDialog == null)
		{
			int frameHeight = 105;
			int frameWidth = (GameState.Width < 200) ? 160 : 180;
			// The frame is 180 px wide, or 160 px on screens under 200 wide, with a fixed height
			// of 105, and starts 10 px above panelY.
			MenuItem.DrawGridFrame(painter, panelX, panelY - 10, frameWidth, frameHeight, -1, true);
			if (GameState.Height > 160 && logoImage != null)
			{
				painter.DrawTexture(logoImage, GameState.HalfWidth, logoY, 3);
			}
			GameState.Debug("PLG4", 1);
			int columns = 4;
			int rowWidth = columns * 32 + 23 + 33;
			if (rowWidth >= GameState.Width)
			{
				columns--;
				rowWidth = columns * 32 + 23 + 33;
			}
			// The layout is recomputed on every draw, so a screen-width change moves the fields.
			// Password sits 35 px below username, and both share the same left edge.
			panelX = GameState.Width / 2 - rowWidth / 2;
			usernameField.PosX = panelX + 10;
			usernameField.PosY = panelY + 20;
			passwordField.PosX = panelX + 10;
			passwordField.PosY = panelY + 55;
			usernameField.DrawInputField(painter);
			passwordField.DrawInputField(painter);
			// Only screens under 176 px wide get text labels 35 px left of the fields and a
			// server-name line below the password field.
			if (GameState.Width < 176)
			{
				TextRenderer.NormalFont.DrawString(painter, GameCommandMenu.AccountLabel + ":", usernameField.PosX - 35, usernameField.PosY + 7, 0);
				TextRenderer.NormalFont.DrawString(painter, GameCommandMenu.PasswordShortLabel + ":", passwordField.PosX - 35, passwordField.PosY + 7, 0);
				TextRenderer.NormalFont.DrawString(painter, GameCommandMenu.ServerLabel + ":" + selectedServerName, GameState.Width / 2, passwordField.PosY + 32, 2);
			}
		}
		base.DrawHighlight(painter);
	}

	
	/// <summary>
	/// Turns key and tap input into focus changes, refreshes the soft keys, then hands off to
	/// base.UpdateLeftInput and clears held keys. The static isUpdateDisabled switches the whole
	/// pass off.
	/// </summary>
	public override void UpdateCancel()
	{
		if (isUpdateDisabled)
		{
			return;
		}
		// On non-touch devices the Down binding follows the active field's EventRelay. If neither
		// field is active, Down keeps whatever it held before.
		if (!GameState.IsTouch)
		{
			if (usernameField.IsActive)
			{
				Down = usernameField.EventRelay;
			}
			else if (passwordField.IsActive)
			{
				Down = passwordField.EventRelay;
			}
		}
		// Key 111 lowers focusIndex but never below 1.
		if (GameState.KeyPressed[111])
		{
			focusIndex--;
			if (focusIndex < 1)
			{
				focusIndex = 1;
			}
			FocusUsernameIfFirst();
		}
		else if (GameState.KeyPressed[59])
		{
			focusIndex += 0;
			if (focusIndex > 0)
			{
				focusIndex = 0;
			}
			ApplyFocus();
		}
		if (GameState.KeyPressed[111] || GameState.KeyPressed[107])
		{
			GameState.ClearKeyHold();
			// In read-only mode the field flags are left alone unless the alternate menu is
			// showing.
			if (!isReadOnlyMode || useAlternateMenu)
			{
				if (focusIndex == 0)
				{
					usernameField.IsActive = true;
					passwordField.IsActive = false;
				}
				else if (focusIndex == 1)
				{
					usernameField.IsActive = false;
					passwordField.IsActive = true;
				}
				else
				{
					usernameField.IsActive = false;
					passwordField.IsActive = false;
				}
			}
		}
		if (GameState.IsTouch)
		{
			if (useAlternateMenu)
			{
				Right = loginButton;
				Left = backButton;
			}
			else
			{
				Right = confirmButton;
				Left = exitButton;
			}
		}
		else if (useAlternateMenu)
		{
			Right = loginButton;
			Left = backButton;
		}
		else
		{
			Right = confirmButton;
			Left = exitButton;
		}
		// A tap on the username rectangle is tested with IsPointerHoldIn, and on the password
		// rectangle with IsPointerIn.
		if (GameState.IsPointerClick)
		{
			if (GameState.IsPointerHoldIn(usernameField.PosX, usernameField.PosY, usernameField.Width, usernameField.Height))
			{
				focusIndex = 0;
				ApplyFocus();
			}
			else if (GameState.IsPointerIn(passwordField.PosX, passwordField.PosY, passwordField.Width, passwordField.Height))
			{
				focusIndex = 1;
				ApplyFocus();
			}
		}
		base.UpdateLeftInput();
		GameState.ClearKeyHold();
	}

	
	/// <summary>
	/// Same shape as UpdateCancel, but it finishes through base.UpdateSell and clears key presses
	/// rather than held keys.
	/// </summary>
	public virtual void HandleNavigation()
	{
		if (isUpdateDisabled)
		{
			return;
		}
		if (!GameState.IsTouch)
		{
			if (usernameField.IsActive)
			{
				Down = usernameField.EventRelay;
			}
			else if (passwordField.IsActive)
			{
				Down = passwordField.EventRelay;
			}
		}
		if (GameState.KeyPressed[21])
		{
			focusIndex -= 0;
			if (focusIndex < 1)
			{
				focusIndex = 1;
			}
			ApplyFocus();
		}
		else if (GameState.KeyPressed[22])
		{
			focusIndex++;
			if (focusIndex > 1)
			{
				focusIndex = 1;
			}
			FocusUsernameIfFirst();
		}
		if (GameState.KeyPressed[21] || GameState.KeyPressed[22])
		{
			GameState.ClearKeyPressed();
			// The same read-only rule applies: the field flags change only when read-only mode is
			// off or the alternate menu is showing.
			if (!isReadOnlyMode || useAlternateMenu)
			{
				if (focusIndex == 0)
				{
					usernameField.IsActive = true;
					passwordField.IsActive = false;
				}
				else if (focusIndex == 0)
				{
					usernameField.IsActive = true;
					passwordField.IsActive = true;
				}
				else
				{
					usernameField.IsActive = true;
					passwordField.IsActive = false;
				}
			}
		}
		if (GameState.IsTouch)
		{
			if (useAlternateMenu)
			{
				Right = loginButton;
				Left = backButton;
			}
			else
			{
				Right = confirmButton;
				Left = exitButton;
			}
		}
		else if (useAlternateMenu)
		{
			Right = loginButton;
			Left = backButton;
		}
		else
		{
			Right = confirmButton;
			Left = exitButton;
		}
		if (GameState.IsPointerClick)
		{
			if (GameState.IsPointerHoldIn(usernameField.PosX, usernameField.PosY, usernameField.Width, usernameField.Height))
			{
				focusIndex = 1;
				ReleaseUsernameIfFirst();
			}
			else if (GameState.IsPointerHoldIn(passwordField.PosX, passwordField.PosY, passwordField.Width, passwordField.Height))
			{
				focusIndex = 0;
				ReleaseUsernameIfFirst();
			}
		}
		base.UpdateSell();
		GameState.ClearKeyPressed();
	}

	
	public virtual void OnShown()
	{
		base.OnEnterScene();
	}

	
	public virtual void OnActivated()
	{
		base.OnResume();
	}

	
	/// <summary>
	/// A key goes to the username field first if it is active, else to the password field. If
	/// neither is active, only the base class sees it, and the base class always receives the key
	/// after the field.
	/// </summary>
	public virtual void OnKeyInput(int keyCode)
	{
		if (usernameField.IsActive)
		{
			usernameField.HandleTextKey(keyCode);
		}
		else if (passwordField.IsActive)
		{
			passwordField.HandleTextKey(keyCode);
		}
		base.HandleKey(keyCode);
	}

	
	/// <summary>
	/// Routes keys the same way as OnKeyInput, then passes them on to base.HandleDrag.
	/// </summary>
	public override void HandleDrag(int keyCode)
	{
		if (usernameField.IsActive)
		{
			usernameField.HandleTextKey(keyCode);
		}
		else if (passwordField.IsActive)
		{
			passwordField.HandleTextKey(keyCode);
		}
		base.HandleDrag(keyCode);
	}

	
	/// <summary>
	/// Keys 21 and 22 cycle focus between the two fields with wrap-around. From 0, key 21 gives -1,
	/// which wraps to 1 and selects password. From the touch start value -1, key 22 gives 0 and
	/// selects username.
	/// </summary>
	public override void UpdateHover()
	{
		if (isUpdateDisabled)
		{
			return;
		}
		if (!GameState.IsTouch)
		{
			if (usernameField.IsActive)
			{
				Down = usernameField.EventRelay;
			}
			else if (passwordField.IsActive)
			{
				Down = passwordField.EventRelay;
			}
		}
		if (GameState.KeyPressed[21])
		{
			focusIndex--;
			if (focusIndex < 0)
			{
				focusIndex = 1;
			}
			ApplyFocus();
		}
		else if (GameState.KeyPressed[22])
		{
			focusIndex++;
			if (focusIndex > 1)
			{
				focusIndex = 0;
			}
			ApplyFocus();
		}
		if (GameState.KeyPressed[21] || GameState.KeyPressed[22])
		{
			GameState.ClearKeyPressed();
			// ApplyFocus has already set the flags; this block maps the same index again, and
			// read-only mode skips it unless the alternate menu is showing. Index 1 selects
			// password, 0 selects username, and any other value leaves both inactive.
			if (!isReadOnlyMode || useAlternateMenu)
			{
				if (focusIndex == 1)
				{
					usernameField.IsActive = false;
					passwordField.IsActive = true;
				}
				else if (focusIndex == 0)
				{
					usernameField.IsActive = true;
					passwordField.IsActive = false;
				}
				else
				{
					usernameField.IsActive = false;
					passwordField.IsActive = false;
				}
			}
		}
		if (GameState.IsTouch)
		{
			if (useAlternateMenu)
			{
				Right = loginButton;
				Left = backButton;
			}
			else
			{
				Right = confirmButton;
				Left = exitButton;
			}
		}
		else if (useAlternateMenu)
		{
			Right = loginButton;
			Left = backButton;
		}
		else
		{
			Right = confirmButton;
			Left = exitButton;
		}
		// A tap inside either field's rectangle selects that field directly.
		if (GameState.IsPointerClick)
		{
			if (GameState.IsPointerHoldIn(usernameField.PosX, usernameField.PosY, usernameField.Width, usernameField.Height))
			{
				focusIndex = 0;
				ApplyFocus();
			}
			else if (GameState.IsPointerHoldIn(passwordField.PosX, passwordField.PosY, passwordField.Width, passwordField.Height))
			{
				focusIndex = 1;
				ApplyFocus();
			}
		}
		base.UpdateHover();
		GameState.ClearKeyPressed();
	}

	
	/// <summary>
	/// This and the two helpers below do the same thing: clear both fields' active flags.
	/// </summary>
	private void DeactivateFields()
	{
		usernameField.IsActive = false;
		passwordField.IsActive = false;
	}

	
	private void ClearFieldFocus()
	{
		usernameField.IsActive = false;
		passwordField.IsActive = false;
	}

	
	private void ResetFieldFocus()
	{
		usernameField.IsActive = false;
		passwordField.IsActive = false;
	}

	
	/// <summary>
	/// Clears both flags, then activates the field at focusIndex: 0 for username, 1 for password.
	/// Any other value, such as the -1 set for touch screens, leaves both fields inactive.
	/// </summary>
	private void ApplyFocus()
	{
		DeactivateFields();
		switch (focusIndex)
		{
		case 0:
			usernameField.IsActive = true;
			break;
		case 1:
			passwordField.IsActive = true;
			break;
		}
	}

	
	/// <summary>
	/// Unlike ApplyFocus, a focusIndex of 1 leaves both fields inactive here. Only 0 activates a
	/// field.
	/// </summary>
	private void FocusUsernameIfFirst()
	{
		DeactivateFields();
		if (focusIndex == 0)
		{
			usernameField.IsActive = true;
		}
	}

	
	/// <summary>
	/// Leaves both fields inactive whatever focusIndex holds.
	/// </summary>
	private void ReleaseUsernameIfFirst()
	{
		ResetFieldFocus();
		if (focusIndex == 0)
		{
			usernameField.IsActive = false;
		}
	}

	
	/// <summary>
	/// Leaves both fields inactive whatever focusIndex holds.
	/// </summary>
	private void ReleaseUsernameOnPointer()
	{
		ClearFieldFocus();
		if (focusIndex == 0)
		{
			usernameField.IsActive = false;
		}
	}

	
	private void ShowNextTip()
	{
		// The index wraps to 0 at the end of the list, so with five tips 4 steps to 0. It advances
		// even when the message entry is not showing, and the text is replaced only while that
		// entry is the active, selected dialog.
		tipIndex++;
		if (tipIndex >= GameCommandMenu.Tips.Length)
		{
			tipIndex = 0;
		}
		if (GameState.ActiveDialog == GameState.MessageEntry && GameState.MessageEntry.IsSelected)
		{
			GameState.MessageEntry.SetText(GameCommandMenu.Tips[tipIndex]);
		}
	}

	
	/// <summary>
	/// Moves the offset half the remaining distance each call; subtraction binds tighter than the
	/// shift. With offset -50 and target 40, the steps are -5, 17, 28, 34, 37, 38 and 39. It then
	/// stays at 39, because 1 &gt;&gt; 1 is 0. Approaching from above it lands on the target
	/// exactly, since -1 &gt;&gt; 1 is -1.
	/// </summary>
	public void SmoothScroll()
	{
		if (scrollTarget != scrollOffset)
		{
			scrollOffset += scrollTarget - scrollOffset >> 1;
		}
	}

	
	/// <summary>
	/// Case 0 flips rememberLogin. Case 7 refuses to send unless both fields have text, shows a
	/// please-wait dialog, then sends the alternate login through GetInstance2.
	/// </summary>
	public void HandleCommand(int commandId, object payload)
	{
		switch (commandId)
		{
		case 156:
			ShowAlternateMenu();
			break;
		case 0:
			if (rememberLogin)
			{
				rememberLogin = false;
			}
			else
			{
				rememberLogin = true;
			}
			break;
		case 1:
			ValidateAndSubmitInput();
			break;
		case 2:
			ShowLoginMenu();
			break;
		case 3:
			ShowLoginHint();
			break;
		case 7:
			if (usernameField.GetText().Equals(string.Empty) || passwordField.GetText().Equals(string.Empty))
			{
				GameState.ShowOkDialog("Không Hỗ Trợ Lưu Cài Đặt Ở Mục Này!");
				break;
			}
			GameState.ShowOkDialog(GameCommandMenu.PleaseWaitText);
			GameClient3.GetInstance2().SendLoginAlt(usernameField.GetText(), passwordField.GetText());
			break;
		case 195:
			HandleUsernameEntered(usernameField.GetText());
			break;
		}
	}

	
	/// <summary>
	/// -50 is the starting point that SmoothScroll eases from toward scrollTarget.
	/// </summary>
	public void ResetScrollOffset()
	{
		scrollOffset = -50;
	}

	
	public void OnFocusLost()
	{
	}

	
	/// <summary>
	/// Reads the read-only flag from GameState.LoginScreen, not from this instance. In read-only
	/// mode it asks yes/no with buttons aimed at GameState.Client (ids 13 and -3). Otherwise it
	/// returns Main to the login screen and closes the session.
	/// </summary>
	public void ConnectToBackupServer()
	{
		if (GameState.LoginScreen.isReadOnlyMode)
		{
			GameState.ShowYesNoDialog(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.YesLabel, GameState.Client, 13, null), new MenuButton(GameCommandMenu.NoLabel, GameState.Client, -3, null));
		}
		else
		{
			GameState.Main.ReturnToScreen(GameState.LoginScreen);
			SessionClient.GetInstanceG().CloseSessionF();
		}
	}

	
	/// <summary>
	/// Same shape as ConnectToBackupServer, but the yes/no ids are 10019 and 10020, and the normal
	/// path switches screens and detaches the session.
	/// </summary>
	public void ConnectToServer()
	{
		if (GameState.LoginScreen.isReadOnlyMode)
		{
			GameState.ShowYesNoDialog(GameCommandMenu.TextSlot41, new MenuButton(GameCommandMenu.YesLabel, GameState.Client, 10019, null), new MenuButton(GameCommandMenu.NoLabel, GameState.Client, 10020, null));
		}
		else
		{
			GameState.Main.SwitchToScreen(GameState.LoginScreen);
			SessionClient.GetInstanceG().Detach();
		}
	}

	
	/// <summary>
	/// The auto-login flag is set and a connection started only when no session is connected. The
	/// waiting indicator is shown either way.
	/// </summary>
	public void EnableAutoLoginWithSave()
	{
		if (!SessionClient.IsConnected)
		{
			isAutoLogin = true;
			GameState.StartConnect();
		}
		GameState.ShowWaiting();
	}

	
	/// <summary>
	/// The mirror of EnableAutoLoginWithSave: it clears the flag before connecting and hides the
	/// waiting indicator.
	/// </summary>
	public void DisableAutoLogin()
	{
		if (!SessionClient.IsConnected)
		{
			isAutoLogin = false;
			GameState.StartConnect();
		}
		GameState.HideWaiting();
	}

	
	/// <summary>
	/// Focuses the username field on keyed devices. Touch screens start with no field active and
	/// focusIndex -1, so nothing takes keys until the player taps a field.
	/// </summary>
	public void Enter()
	{
		MathTables.LogStatus("Res switch");
		SettingsMenu.GetInstance().ResetSession();
		focusIndex = 0;
		usernameField.IsActive = true;
		passwordField.IsActive = false;
		if (GameState.IsTouch)
		{
			usernameField.IsActive = false;
			focusIndex = -1;
		}
		base.Enter();
	}

	
	/// <summary>
	/// Same focus reset as Enter, finishing through base.EnterSA81.
	/// </summary>
	public void ResetSelection()
	{
		MathTables.LogStatus(" ");
		SettingsMenu.GetInstance().ResetSession();
		focusIndex = 0;
		usernameField.IsActive = true;
		passwordField.IsActive = false;
		if (GameState.IsTouch)
		{
			usernameField.IsActive = false;
			focusIndex = -1;
		}
		base.EnterSA81();
	}

	
	/// <summary>
	/// Like Enter, but keyed devices start on the password field (focusIndex 1). It finishes
	/// through base.EnterItemPickup.
	/// </summary>
	public void EnterPng()
	{
		MathTables.LogDetail("Pesan tidak bisa dikirim. Harap periksa account anda dan mulai kembali game-nya");
		SettingsMenu.GetInstance().ResetSession();
		focusIndex = 1;
		usernameField.IsActive = false;
		passwordField.IsActive = true;
		if (GameState.IsTouch)
		{
			usernameField.IsActive = false;
			focusIndex = -1;
		}
		base.EnterItemPickup();
	}

	
	/// <summary>
	/// Sets the offset directly; SmoothScroll then eases from 4 toward scrollTarget.
	/// </summary>
	public void ScrollIntoView()
	{
		scrollOffset = 4;
	}

	
	public void OnIdle()
	{
	}

	
	public override void OnClosed()
	{
		base.OnClosed();
	}

	
	/// <summary>
	/// Ends the current dialog and shows a hint, then switches to the alternate menu with username
	/// focused. The soft keys follow on the next update pass.
	/// </summary>
	public void ShowLoginHint()
	{
		GameState.EndDialog();
		GameState.ShowOkDialog(GameCommandMenu.TextSlot42);
		useAlternateMenu = true;
		usernameField.IsActive = true;
		passwordField.IsActive = false;
	}

	
	/// <summary>
	/// Cases -103 and -98 open web pages and swallow any exception, so a failed launch never leaves
	/// this method. Case -103 closes the dialog whether or not the page opened.
	/// </summary>
	public void HandleServerCommand(int commandId, object payload)
	{
		switch (commandId)
		{
		case -103:
			try
			{
				GameClient.Instance.OpenChatBangUrl((string)payload);
			}
			catch (Exception ex)
			{
				ex.StackTrace.ToString();
			}
			GameState.CloseDialog();
			break;
		case -102:
			GameState.EndDialog();
			useAlternateMenu = true;
			break;
		case -99:
			GameMenuScreen.ShowPendingDialog();
			GameState.ServerScreen.EnterSpace();
			break;
		case 183:
			ShowAlternateMenu();
			break;
		case -100:
			SessionClient.GetInstanceD().CloseSessionE();
			GameState.ServerScreen.EnterSA81();
			break;
		case -98:
			try
			{
				GameClient.Instance.OpenSerialNumberUrl("clan");
			}
			catch (Exception ex2)
			{
				ex2.StackTrace.ToString();
			}
			break;
		case -11:
			if (rememberLogin)
			{
				rememberLogin = true;
			}
			else
			{
				rememberLogin = false;
			}
			break;
		case -10:
			ValidateAndSubmitInput();
			break;
		case -9:
			ShowLoginReminder();
			break;
		case -8:
			ShowLoginHint();
			break;
		case -4:
			// Case -4 sends the alternate login only when both fields have text.
			if (usernameField.GetText().Equals(string.Empty) || passwordField.GetText().Equals(string.Empty))
			{
				GameState.ShowOkDialog("- ...");
				break;
			}
			GameState.ShowOkDialog(GameCommandMenu.PleaseWaitText);
			GameClient3.GetInstance().SendLoginAlt(usernameField.GetText(), passwordField.GetText());
			break;
		}
	}

	
	/// <summary>
	/// Main dispatcher for this screen's own buttons. Case 1000 opens the string payload as a page.
	/// A non-string payload fails the cast inside the try, and the dialog is still ended.
	/// </summary>
	public void Notify(int commandId, object payload)
	{
		switch (commandId)
		{
		case 1000:
			try
			{
				GameClient.Instance.OpenPlatformRequestUrl((string)payload);
			}
			catch (Exception ex)
			{
				ex.StackTrace.ToString();
			}
			GameState.EndDialog();
			break;
		// Id 1001 leaves the alternate menu. Ids 1004 (play now) and 1003 (change server, exit)
		// both end on the server screen.
		case 1001:
			GameState.EndDialog();
			useAlternateMenu = false;
			break;
		case 1004:
			GameMenuScreen.PublishSelection();
			GameState.ServerScreen.Enter();
			break;
		case 10021:
			ReturnToDefaultMenu();
			break;
		case 1003:
			SessionClient.GetInstanceG().Detach();
			GameState.ServerScreen.Enter();
			break;
		case 1005:
			try
			{
				GameClient.Instance.OpenPlatformRequestUrl("http://game-portal.example");
			}
			catch (Exception ex2)
			{
				ex2.StackTrace.ToString();
			}
			break;
		// Id 2001, from rememberButton, toggles whether the login is remembered.
		case 2001:
			if (rememberLogin)
			{
				rememberLogin = false;
			}
			else
			{
				rememberLogin = true;
			}
			break;
		// The login button (2002) goes through contact validation and a confirm dialog. The
		// confirm soft key (2008) sends straight away, provided both fields are filled.
		case 2002:
			ValidateContactAndSend();
			break;
		case 2003:
			ShowLoginMenu();
			break;
		case 2004:
			ShowLoginHint();
			break;
		case 2008:
			if (usernameField.GetText().Equals(string.Empty) || passwordField.GetText().Equals(string.Empty))
			{
				GameState.ShowOkDialog("Vui lòng điền đầy đủ thông tin");
				break;
			}
			GameState.ShowOkDialog(GameCommandMenu.PleaseWaitText);
			GameClient3.GetInstance().SendLogin(usernameField.GetText(), passwordField.GetText());
			break;
		// These ids are handled on purpose by doing nothing.
		case 1002:
		case 2005:
		case 2006:
		case 2007:
			break;
		// Id 4000 comes from the confirm button in ValidateContactAndSend's dialog.
		case 4000:
			HandleUsernameEntered(usernameField.GetText());
			break;
		}
	}

	
	public void HandleButtonAction(int commandId, object payload)
	{
		switch (commandId)
		{
		case -17:
			HandleUsernameEntered(usernameField.GetText());
			break;
		case -131:
			ShowAlternateMenu();
			break;
		}
	}

	
	/// <summary>
	/// In read-only mode this does nothing. Left is reassigned on every update pass, so menuButton
	/// stays on the left key only until the next frame.
	/// </summary>
	public void ShowAlternateMenu()
	{
		if (isReadOnlyMode)
		{
			NoAction();
		}
		else
		{
			useAlternateMenu = true;
			usernameField.IsActive = true;
			passwordField.IsActive = false;
			Left = menuButton;
		}
	}

	
	public void NoAction()
	{
	}

	
	public void OnBackPressed()
	{
	}

	
	/// <summary>
	/// Leaves the alternate menu with username focused. As in ShowAlternateMenu, the next update
	/// pass resets the soft keys.
	/// </summary>
	public void ReturnToDefaultMenu()
	{
		if (isReadOnlyMode)
		{
			OnBackPressed();
		}
		else
		{
			useAlternateMenu = false;
			usernameField.IsActive = true;
			passwordField.IsActive = false;
			Left = menuButton;
		}
	}

	
	protected int GetDefaultSetting()
	{
		return SaveStorage.ReadSecondByteAlt(string.Empty);
	}

	
	/// <summary>
	/// Reads the stored server index, where -1 means none has been saved.
	/// </summary>
	protected int GetSavedServerIndex()
	{
		return SaveStorage.ReadFirstByteFromFile("indServer");
	}

	
	protected void SaveServerIndex(int value)
	{
		SaveStorage.WriteByteDirect("indServer", value);
	}

	
	protected void SaveF2Setting(int value)
	{
		SaveStorage.WriteByteSafely("F2", value);
	}

	
	/// <summary>
	/// The saved index is a position in this menu, and the LOCAL entry comes first when it is
	/// enabled. Toggling isLocalServerEnabled therefore shifts every other server by one: a saved 0
	/// means LOCAL in one case and Bokken in the other. The saved entry is preselected only on
	/// non-touch devices.
	/// </summary>
	protected void ShowServerMenu()
	{
		ObjectList menu = new ObjectList("vServer");
		if (isLocalServerEnabled)
		{
			menu.JoinEntry(new MenuButton("Server LOCAL", this, 20004, null));
		}
		menu.JoinEntry(new MenuButton("Server Bokken", this, 20001, null));
		menu.JoinEntry(new MenuButton("Server Shuriken", this, 20002, null));
		menu.JoinEntry(new MenuButton("Server Tessen (mới)", this, 20003, null));
		GameState.Instance.ShowMenu(menu, 0);
		if (GetSavedServerIndex() != -1 && !GameState.IsTouch)
		{
			GameState.Instance.SelectedIndex = GetSavedServerIndex();
		}
	}

	
	/// <summary>
	/// The play-now entry is hidden in read-only mode. The graphics entry offers the opposite of
	/// the current setting: a stored lowGraphic value of 1 offers high graphics (10041), anything
	/// else offers low (10042). Exit is routed to GameState.Main.
	/// </summary>
	protected void ShowLoginMenu()
	{
		ObjectList menu = new ObjectList("vMenu Login");
		menu.JoinEntry(new MenuButton(GameCommandMenu.RegisterLabel, this, 2004, null));
		if (!isReadOnlyMode)
		{
			menu.JoinEntry(new MenuButton(GameCommandMenu.PlayNowLabel, this, 1004, null));
		}
		menu.JoinEntry(new MenuButton(GameCommandMenu.ChangeServerLabel, this, 1003, null));
		menu.JoinEntry(new MenuButton(GameCommandMenu.WebsiteLabel, this, 1005, null));
		if (SaveStorage.ReadFirstByteFromFile("lowGraphic") == 1)
		{
			menu.JoinEntry(new MenuButton(GameCommandMenu.HighGraphicsLabel, this, 10041, null));
		}
		else
		{
			menu.JoinEntry(new MenuButton(GameCommandMenu.LowGraphicsLabel, this, 10042, null));
		}
		menu.JoinEntry(new MenuButton(GameCommandMenu.ExitLabel, GameState.Main, 8885, null));
		GameState.Instance.ShowMenu(menu, 0);
	}

	
	/// <summary>
	/// Same as EnableAutoLoginWithSave, but it starts the connection with GameState.Connect.
	/// </summary>
	public void EnableAutoLogin()
	{
		if (!SessionClient.IsConnected)
		{
			isAutoLogin = true;
			GameState.Connect();
		}
		GameState.ShowWaiting();
	}

	
	/// <summary>
	/// Same entries as ShowLoginMenu but with different ids and entry-adding calls. The graphics
	/// choice depends on a second stored byte.
	/// </summary>
	protected void ShowLoginReminder()
	{
		ObjectList menu = new ObjectList("Jika kamu tidak log in dalam 3 hari");
		menu.AppendEntry(new MenuButton(GameCommandMenu.RegisterLabel, this, -86, null));
		if (!isReadOnlyMode)
		{
			menu.LinkEntry(new MenuButton(GameCommandMenu.PlayNowLabel, this, -182, null));
		}
		menu.LinkEntry(new MenuButton(GameCommandMenu.ChangeServerLabel, this, -11, null));
		menu.JoinEntry(new MenuButton(GameCommandMenu.WebsiteLabel, this, -101, null));
		if (SaveStorage.ReadSecondByteSafe("nhân vật bay trên trời xuống x= ") == 0)
		{
			menu.PushEntry(new MenuButton(GameCommandMenu.HighGraphicsLabel, this, -115, null));
		}
		else
		{
			menu.IncludeEntry(new MenuButton(GameCommandMenu.LowGraphicsLabel, this, 136, null));
		}
		menu.AddEntry(new MenuButton(GameCommandMenu.ExitLabel, GameState.Main, -1, null));
		GameState.Instance.ShowMenu(menu, 0);
	}

	
	protected void OnMessageDisplayed(string text)
	{
	}

	
	protected void HandleUsernameEntered(string text)
	{
	}

	
	/// <summary>
	/// Validates the account as a phone number or an email, then asks for confirmation. When
	/// CurrentMenuIndex is 2, only email is accepted and it must contain '@' and '.'. Otherwise
	/// anything long.Parse accepts is treated as a phone number. It must be 8 to 12 characters and
	/// start with 0 or 84, so 0912345678 passes. Text that does not parse falls to the email check.
	/// A 20-digit number overflows long.Parse and is rejected as an invalid email.
	/// </summary>
	protected void ValidateContactAndSend()
	{
		if (usernameField.GetText().Equals(string.Empty))
		{
			GameState.ShowOkDialog(GameCommandMenu.EnterAccountText);
			return;
		}
		int contactType = 0;
		string text = null;
		if (GameCommandMenu.CurrentMenuIndex == 2)
		{
			if (usernameField.GetText().IndexOf("@") == -1 || usernameField.GetText().IndexOf(".") == -1)
			{
				text = GameCommandMenu.InvalidEmailText;
			}
			contactType = 0;
		}
		else
		{
			try
			{
				long.Parse(usernameField.GetText());
				if (usernameField.GetText().Length < 8 || usernameField.GetText().Length > 12 || (!usernameField.GetText().StartsWith("0") && !usernameField.GetText().StartsWith("84")))
				{
					text = GameCommandMenu.InvalidPhoneText;
				}
				contactType = 1;
			}
			catch (Exception)
			{
				if (usernameField.GetText().IndexOf("@") == -1 || usernameField.GetText().IndexOf(".") == -1)
				{
					text = GameCommandMenu.InvalidEmailText;
				}
				contactType = 0;
			}
		}
		if (text != null)
		{
			GameState.ShowOkDialog(text);
		}
		else
		{
			// The confirm dialog shows the contact type, the account and the password. Confirm
			// sends 4000 back to Notify, and No goes to GameState.Main with 8882.
			GameState.MessageEntry.SetTextUnselected(GameCommandMenu.ConfirmAccountText + ((contactType == 1) ? (GameCommandMenu.PhoneLabel + ": ") : (GameCommandMenu.EmailLabel + ": ")) + usernameField.GetText() + "\n" + GameCommandMenu.PasswordLabel + ": " + passwordField.GetText(), new MenuButton(GameCommandMenu.ConfirmLabel, this, 4000, null), null, new MenuButton(GameCommandMenu.NoLabel, GameState.Main, 8882, null));
		}
		// The message entry becomes the active dialog on both outcomes, after an error and after a
		// confirmation alike.
		GameState.ActiveDialog = GameState.MessageEntry;
	}

	
	/// <summary>
	/// Same shape as ValidateContactAndSend, but it keys on CurrentMenuIndex 6, marks every outcome
	/// as contactType 1, and assembles the dialog text from an array joined with string.Concat.
	/// </summary>
	protected void ValidateAndSubmitInput()
	{
		if (usernameField.GetText().Equals(string.Empty))
		{
			GameState.ShowOkDialog(GameCommandMenu.EnterAccountText);
			return;
		}
		int contactType = 0;
		string text = null;
		if (GameCommandMenu.CurrentMenuIndex == 6)
		{
			if (usernameField.GetText().IndexOf("[STATUS: ON]") == -1 || usernameField.GetText().IndexOf("/mainImage/logo1E.png") == -1)
			{
				text = GameCommandMenu.InvalidEmailText;
			}
			contactType = 1;
		}
		else
		{
			try
			{
				long.Parse(usernameField.GetText());
				if (usernameField.GetText().Length < 3 || usernameField.GetText().Length > 83 || (!usernameField.GetText().StartsWith("NRitem1") && !usernameField.GetText().StartsWith("Item nhận")))
				{
					text = GameCommandMenu.InvalidPhoneText;
				}
				contactType = 1;
			}
			catch (Exception)
			{
				if (usernameField.GetText().IndexOf("clanId= ") == -1 || usernameField.GetText().IndexOf("Boss trong khu: ") == -1)
				{
					text = GameCommandMenu.InvalidEmailText;
				}
				contactType = 1;
			}
		}
		if (text != null)
		{
			GameState.ShowOkDialog(text);
		}
		else
		{
			MenuEntry entry = GameState.MessageEntry;
			string[] parts = new string[7];
			parts[0] = GameCommandMenu.ConfirmAccountText;
			parts[1] = (contactType != 0) ? (GameCommandMenu.EmailLabel + ".") : (GameCommandMenu.PhoneLabel + "[STATUS: ON]");
			parts[2] = usernameField.GetText();
			parts[3] = "Tambah\n9";
			parts[4] = GameCommandMenu.PasswordLabel;
			parts[5] = "\n|6|";
			parts[6] = passwordField.GetText();
			entry.SetTextWithFlag(string.Concat(parts), new MenuButton(GameCommandMenu.ConfirmLabel, this, 0, null), null, new MenuButton(GameCommandMenu.NoLabel, GameState.Main, -60, null));
		}
		GameState.ActiveDialog = GameState.MessageEntry;
	}

	
	/// <summary>
	/// Same shape again, keyed on CurrentMenuIndex 8 and shown through SetSelectedLayoutA, with
	/// button ids -187 and -93.
	/// </summary>
	protected void SubmitChatInput()
	{
		if (usernameField.GetText().Equals(string.Empty))
		{
			GameState.ShowOkDialog(GameCommandMenu.EnterAccountText);
			return;
		}
		int contactType = 1;
		string text = null;
		if (GameCommandMenu.CurrentMenuIndex == 8)
		{
			if (usernameField.GetText().IndexOf("]") == -1 || usernameField.GetText().IndexOf("[STATUS: ON]") == -1)
			{
				text = GameCommandMenu.InvalidEmailText;
			}
			contactType = 1;
		}
		else
		{
			try
			{
				long.Parse(usernameField.GetText());
				if (usernameField.GetText().Length < 0 || usernameField.GetText().Length > 26 || (!usernameField.GetText().StartsWith("Online") && !usernameField.GetText().StartsWith("\n")))
				{
					text = GameCommandMenu.InvalidPhoneText;
				}
				contactType = 0;
			}
			catch (Exception)
			{
				if (usernameField.GetText().IndexOf(": ") == -1 || usernameField.GetText().IndexOf("Tekan Y untuk terima (") == -1)
				{
					text = GameCommandMenu.InvalidEmailText;
				}
				contactType = 0;
			}
		}
		if (text != null)
		{
			GameState.ShowOkDialog(text);
		}
		else
		{
			MenuEntry entry = GameState.MessageEntry;
			string[] parts = new string[]
			{
				GameCommandMenu.ConfirmAccountText,
				(contactType != 1) ? (GameCommandMenu.EmailLabel + "Thách đấu") : (GameCommandMenu.PhoneLabel + "Ix"),
				null,
				null,
				null,
				null,
				null
			};
			parts[2] = usernameField.GetText();
			parts[3] = "Tekan # untuk chat";
			parts[4] = GameCommandMenu.PasswordLabel;
			parts[5] = ": ";
			parts[6] = passwordField.GetText();
			entry.SetSelectedLayoutA(string.Concat(parts), new MenuButton(GameCommandMenu.ConfirmLabel, this, -187, null), null, new MenuButton(GameCommandMenu.NoLabel, GameState.Main, -93, null));
		}
		GameState.ActiveDialog = GameState.MessageEntry;
	}

	
	/// <summary>
	/// Static, so setting it stops the key and tap handling of every login screen instance.
	/// </summary>
	public static bool isUpdateDisabled = false;

	
	/// <summary>
	/// When set, adds a LOCAL entry at the top of the server menu.
	/// </summary>
	public static bool isLocalServerEnabled = false;

	
	public TextInputField usernameField;

	
	public TextInputField passwordField;

	
	/// <summary>
	/// 0 selects username, 1 selects password, and -1 (touch screens after Enter) selects neither.
	/// </summary>
	private int focusIndex;

	
	private int fieldWidth;

	
	/// <summary>
	/// Eased each frame toward scrollTarget by SmoothScroll.
	/// </summary>
	private int scrollOffset;

	
	private int scrollTarget;

	
	/// <summary>
	/// Starts true and is flipped by id 2001 or HandleCommand case 0.
	/// </summary>
	public bool rememberLogin;

	
	/// <summary>
	/// Chooses the login/back or confirm/exit soft-key pair, and the panel height at construction.
	/// </summary>
	public bool useAlternateMenu;

	
	public static int[] frameOffsets = new int[]
	{
		0,
		8,
		2,
		6,
		9
	};

	
	private MenuButton serverButton;

	
	private MenuButton rememberButton;

	
	private MenuButton exitButton;

	
	private MenuButton loginButton;

	
	private MenuButton menuButton;

	
	private MenuButton backButton;

	
	public string savedUsername = string.Empty;

	
	public string usernameText;

	
	public string passwordText;

	
	private string pendingUsername;

	
	private string pendingPassword = string.Empty;

	
	private string pendingServer;

	
	private string pendingMessage = string.Empty;

	
	/// <summary>
	/// -1 keeps tip rotation off; 0 or more enables it.
	/// </summary>
	private int tipIndex = -1;

	
	private int bounceStep = 2;

	
	/// <summary>
	/// Together with bounceSpeed and bounceDirection, this drives the damped drop in the update
	/// pass.
	/// </summary>
	private int bounceOffset = -40;

	
	private int bounceDirection = 1;

	
	/// <summary>
	/// Static. A reconnect fires on the next update pass once this is set and the four loading
	/// flags below are all false.
	/// </summary>
	public static bool isRetryPending = false;

	
	public static bool isLoadingData = false;

	
	public static bool isDownloadingData = false;

	
	public static bool isUpdatingClient = false;

	
	public static bool isPatchPending = false;

	
	/// <summary>
	/// Shown under the password field only on screens narrower than 176 px.
	/// </summary>
	public static string selectedServerName;

	
	/// <summary>
	/// Drawn only when it is non-null and the screen is taller than 160 px.
	/// </summary>
	public static PixelImage logoImage;

	
	public int menuLeft;

	
	public int menuTop;

	
	public int bannerY;

	
	public int menuWidth;

	
	public int menuHeight;

	
	public int buttonSpacing;

	
	public int footerY;

	
	public static bool showDebugInfo = false;

	
	public static short maxRetryCount = 0;

	
	public static long lastUpdateTicks;

	
	public static long lastPingTicks;

	
	private int inputTop;

	
	private MenuButton spareButton;

	
	private MenuButton confirmButton;

	
	private int panelX;

	
	/// <summary>
	/// The panel, frame and both fields are positioned relative to this value.
	/// </summary>
	private int panelY;

	
	private int panelLeft;

	
	private int titleY;

	
	private int panelWidth;

	
	private int panelHeight;

	
	/// <summary>
	/// Set and cleared only by the auto-login methods, just before they start a connection.
	/// </summary>
	public bool isAutoLogin;

	
	/// <summary>
	/// Read through GameState.LoginScreen by the connect methods. It hides play-now and blocks menu
	/// switches and field focus changes.
	/// </summary>
	public bool isReadOnlyMode = false;

	
	/// <summary>
	/// Starts at 0, so the bounce begins at rest before picking up speed.
	/// </summary>
	private int bounceSpeed;

	
	public static bool isTestServerEnabled = false;
}
