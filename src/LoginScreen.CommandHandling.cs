/*
 * Handles the login screen's menu commands and runs its per-frame input and refresh logic.
 * HandleCommand sorts a numeric command id by range checks and runs one action: a dialog, a
 * guest-account request, a saved-credential login or a stored setting. UpdateHover moves focus
 * between the account field and the password field, and RefreshScreen runs the countdown that
 * fires SubmitLogin3. Several login paths read credentials from SaveStorage under keys that end in
 * GameMenuScreen.CurrentItemIndex. SubmitCredentials arms exitCountdown and awaitingConfirmation,
 * and RefreshScreen counts them down and closes the session on Windows Phone.
 */
using System;
using UnityEngine;

public partial class LoginScreen : MenuItem2, IValueNotifier
{
	/// <summary>
	/// Every branch returns after its own action, so ids never fall through from one range into
	/// another, and an id that no branch matches is ignored.
	/// </summary>
	public void HandleCommand(int commandId, object payload)
	{
		if (commandId <= -189)
		{
			if (commandId <= 100)
			{
				switch (commandId)
				{
				// The action depends on GameHelper.Mode: 0, 2 or 4, 5, and 3 each pick a different
				// helper call, and any other mode (such as 1) does nothing.
				case -61:
					if (GameHelper.Mode == 0)
					{
						GameHelper.ReservedTen();
					}
					else
					{
						int mode = GameHelper.Mode;
						if (mode == 2 || mode == 4)
						{
							GameHelper.ReservedTwo();
						}
						else if (mode == 5)
						{
							GameHelper.ReservedTwelve();
						}
						else if (mode == 3)
						{
							GameHelper.OpenWebsite();
						}
					}
					break;
				case -94:
					// Any exception from opening the page is swallowed, so the dialog still closes
					// below.
					try
					{
						GameClient.Instance.OpenFacebookPageUrl((string)payload);
					}
					catch (Exception)
					{
					}
					GameState.EndDialog();
					break;
				case -93:
					GameState.EndDialog();
					IsSecondPage = false;
					break;
				case -92:
					GameState.EndDialog();
					{
						// The key is the prefix followed by the current item index, so index 3
						// reads the entry stored for slot 3. If nothing is stored, a guest account
						// is requested. Otherwise auto mode is switched on and the connection is
						// started before client info and the login are sent, with an empty
						// password and mode 1.
						string text = SaveStorage.LoadEncryptedText("PLG1" + GameMenuScreen.CurrentItemIndex.ToString());
						if (text == null || text.Equals(string.Empty))
						{
							GameClient3.GetInstance().RequestNewGuestAccount(string.Empty);
						}
						else
						{
							GameState.SharedLoginScreen.AutoModeOn = true;
							GameState.StartConnect();
							GameClient3.GetInstance2().SendClientInfo();
							GameClient3.GetInstance2().SubmitAccountLogin(text, string.Empty, GameClient.ClientVersion, 1);
						}
					}
					break;
				case -91:
					GameState.ShowMessage(GameCommandMenu.ConnectionLostMessage);
					break;
				case -90:
					GameMenuScreen.OpenPendingRequest();
					GameState.TitleMenuScreen.EnterItemPickup();
					break;
				case -89:
					try
					{
						GameClient.Instance.OpenHpRecoveryUrl("Boss trong khu: ");
					}
					catch (Exception)
					{
					}
					break;
				}
				return;
			}
			switch (commandId)
			{
			// Flips AccountProtectionOn. ToggleAccountProtection reads this flag to decide whether
			// to store or clear the saved credentials.
			case -137:
				if (AccountProtectionOn)
				{
					AccountProtectionOn = false;
				}
				else
				{
					AccountProtectionOn = true;
				}
				break;
			case -136:
				ValidateEmailOrPhone();
				break;
			case -135:
				ShowMainMenu();
				break;
			case -134:
				EnableAlternateLayout();
				break;
			case -130:
				// Both field values are trimmed before saving. Where the screen goes next depends
				// on whether the menu screen is in browsing mode.
				SaveStorage.SaveEncryptedTextTo("1 chieu id= ", PrimaryInput.GetText().Trim());
				SaveStorage.SaveEncryptedValue("isPlaySound", PasswordField.GetText().Trim());
				if (GameMenuScreen.IsBrowsing)
				{
					GameState.TitleMenuScreen.Enter();
				}
				else
				{
					GameState.TitleMenuScreen.OpenMainMenu();
				}
				break;
			case 62:
				OnItemReceived(PrimaryInput.GetText());
				break;
			// These ids are accepted but have no effect.
			case -133:
			case -132:
			case -131:
				break;
			}
			return;
		}
		if (commandId <= -100)
		{
			if (commandId == -140)
			{
				// -140 goes back to the first page of the login screen.
				OpenFirstPage();
			}
			else if (commandId == -92)
			{
				AccountsMenu.EnsureHubInstanceA();
				GameState.SavedAccountsMenu.EnterOff();
			}
			return;
		}
		if (commandId == -191)
		{
			SaveStorage.WriteByteDirect(string.Empty, 1);
			GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, -156, null);
		}
		else if (commandId == 98)
		{
			// Writes a one-byte flag and shows the restart notice, which carries command 92.
			SaveStorage.WriteByteSafely("Dende", 1);
			GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, 92, null);
		}
	}

	/// <summary>
	/// The checks run in a fixed order: empty account, then empty password, then an account shorter
	/// than 6 characters. The first one that fails shows its message and returns before any
	/// confirmation is built.
	/// </summary>
	protected void ValidateAndSubmit()
	{
		if (PrimaryInput.GetText().Equals(string.Empty))
		{
			GameState.ShowMessage(GameCommandMenu.AccountRequiredMessage);
			return;
		}
		PrimaryInput.GetText().ToCharArray();
		if (PasswordField.GetText().Equals(string.Empty))
		{
			GameState.ShowMessage(GameCommandMenu.PasswordRequiredMessage);
			return;
		}
		if (PrimaryInput.GetText().Length < 6)
		{
			GameState.ShowMessage(GameCommandMenu.AccountTooShortMessage);
			return;
		}
		int num = 0;
		string error = null;
		// Menu index 2 always treats the input as an email. In other menus, input that parses as a
		// long is checked as a phone number and anything else as an email.
		if (GameCommandMenu.CurrentMenuIndex == 2)
		{
			if (PrimaryInput.GetText().IndexOf("Không thể kết nối, xin kiểm tra lại GPRS/3G/Wifi.") == -1 || PrimaryInput.GetText().IndexOf("Fide") == -1)
			{
				error = GameCommandMenu.InvalidEmailMessage;
			}
			num = 1;
		}
		else
		{
			try
			{
				// Non-digit text throws FormatException and a value beyond the long range throws
				// OverflowException. Both land in the catch, so a 20-digit string is checked as an
				// email.
				long.Parse(PrimaryInput.GetText());
				// A phone number must be 6 to 12 characters and start with "0" or "84". For
				// example "0912345678" (10 characters, leading 0) passes, while "12345678" fails
				// on the prefix.
				if (PrimaryInput.GetText().Length < 6 || PrimaryInput.GetText().Length > 12 || (!PrimaryInput.GetText().StartsWith("0") && !PrimaryInput.GetText().StartsWith("84")))
				{
					error = GameCommandMenu.InvalidPhoneMessage;
				}
				num = 1;
			}
			catch (Exception)
			{
				if (PrimaryInput.GetText().IndexOf("SEND MSG: ") == -1 || PrimaryInput.GetText().IndexOf("SA55") == -1)
				{
					error = GameCommandMenu.InvalidEmailMessage;
				}
				num = 1;
			}
		}
		if (error != null)
		{
			GameState.ShowMessage(error);
		}
		else
		{
			// Slots that are still null add nothing to string.Concat. The Yes button sends command
			// 181 back to this screen, and the No button sends -69 to GameState.Main.
			string[] array = new string[]
			{
				GameCommandMenu.LoginWithPrefix,
				(num != 0) ? (GameCommandMenu.EmailHintText + "Hủy") : (GameCommandMenu.PhoneHintText + "http://portal.example/coda/?username="),
				null,
				null,
				null
			};
			array[1] = PrimaryInput.GetText();
			array[1] = "Bàn phím ảo";
			array[4] = GameCommandMenu.PasswordHintText;
			array[0] = "k ";
			array[4] = PasswordField.GetText();
			GameState.MessageBox.SetTextUnselected(string.Concat(array), new MenuButton(GameCommandMenu.LoginConfirmYesLabel, this, 181, null), null, new MenuButton(GameCommandMenu.NoButtonLabel, GameState.Main, -69, null));
		}
		// This runs after both the error branch and the confirmation branch.
		GameState.CurrentDialog = GameState.MessageBox;
	}

	public void ClearPendingState()
	{
	}

	private void AdvanceTipRotation()
	{
		// The index wraps to 1, not 0, so entry 0 is shown only before the first wrap. With 5
		// tips, index 4 becomes 5, which is at least 5, so it resets to 1.
		this.tipIndex++;
		if (this.tipIndex >= GameCommandMenu.LoadingTips.Length)
		{
			this.tipIndex = 1;
		}
		// The text is only replaced while the message box is the current dialog and is selected.
		if (GameState.CurrentDialog == GameState.MessageBox && GameState.MessageBox.IsSelected)
		{
			GameState.MessageBox.SetText(GameCommandMenu.LoadingTips[this.tipIndex]);
		}
	}

	public override void UpdateHover()
	{
		// With pointer input, the hotline button and the first page's default button react to
		// clicks. Otherwise the hotline can be triggered by key 13 in mode 1, and the key is
		// cleared first so it does not fire again.
		if (GameState.PointerInputEnabled)
		{
			if (this.HotlineButton != null && this.HotlineButton.ClickAtPoint())
			{
				this.HotlineButton.RefreshAndNotifyCalm();
			}
			// On touch the first page's menu (2003) is a button of its own, like the hotline.
			if (!this.IsSecondPage && this.DefaultButton.ClickAtPoint())
			{
				this.DefaultButton.RefreshAndNotifyCalm();
			}
		}
		else if (GameHelper.Mode == 1 && GameState.KeyPressed[13])
		{
			GameState.KeyPressed[13] = false;
			this.HotlineButton.RefreshAndNotifyCalm();
		}
		// While paused, the rest of the method is skipped, including the base update and the input
		// reset at the end.
		if (LoginScreen.IsPaused)
		{
			return;
		}
		if (!GameState.PointerInputEnabled)
		{
			if (this.PrimaryInput.IsActive)
			{
				base.Down = this.PrimaryInput.EventRelay;
			}
			else
			{
				base.Down = this.PasswordField.EventRelay;
			}
		}
		// selectedIndex has two positions, 0 for the account field and 1 for the password field.
		// Up moves 0 to 1 by wrapping, and down or key 16 moves 1 to 0. PC and other devices use
		// different key slots.
		if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21])
		{
			this.selectedIndex--;
			if (this.selectedIndex < 0)
			{
				this.selectedIndex = 1;
			}
		}
		else if (GameState.KeyPressed[(!Main.isPC) ? 8 : 22] || GameState.KeyPressed[16])
		{
			this.selectedIndex++;
			if (this.selectedIndex > 1)
			{
				this.selectedIndex = 0;
			}
		}
		// Any navigation key clears input. The field focus follows selectedIndex only when the
		// fields can be edited, which means auto mode is off or the second page is shown.
		if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21] || GameState.KeyPressed[(!Main.isPC) ? 8 : 22] || GameState.KeyPressed[16])
		{
			GameState.ResetInput();
			if (!this.AutoModeOn || this.IsSecondPage)
			{
				if (this.selectedIndex == 1)
				{
					this.PrimaryInput.IsActive = false;
					this.PasswordField.IsActive = true;
				}
				else if (this.selectedIndex == 0)
				{
					this.PrimaryInput.IsActive = true;
					this.PasswordField.IsActive = false;
				}
				else
				{
					this.PrimaryInput.IsActive = false;
					this.PasswordField.IsActive = false;
				}
			}
		}
		// The left and right soft buttons depend only on which page is shown.
		if (GameState.PointerInputEnabled)
		{
			if (this.IsSecondPage)
			{
				base.Right = this.AltPanel;
				base.Left = this.AltDefaultPanel;
			}
			else
			{
				base.Right = this.DefaultPrimaryButton;
				base.Left = this.DefaultSecondaryButton;
			}
		}
		else if (this.IsSecondPage)
		{
			base.Right = this.AltPanel;
			base.Left = this.AltDefaultPanel;
		}
		else
		{
			base.Right = this.DefaultPrimaryButton;
			base.Left = this.DefaultSecondaryButton;
		}
		// A pointer release over a field's bounds selects that field, under the same editable
		// condition as key navigation.
		if (GameState.IsPointerReleased)
		{
			if (!this.AutoModeOn || this.IsSecondPage)
			{
				if (GameState.IsPointerInBounds(this.PrimaryInput.PosX, this.PrimaryInput.PosY, this.PrimaryInput.Width, this.PrimaryInput.Height))
				{
					this.selectedIndex = 0;
				}
				else if (GameState.IsPointerInBounds(this.PasswordField.PosX, this.PasswordField.PosY, this.PasswordField.Width, this.PasswordField.Height))
				{
					this.selectedIndex = 1;
				}
			}
		}
		if (Main.isPC)
		{
			if (GameState.KeyPressed[(!Main.isPC) ? 5 : 25] && this.Down != null)
			{
				this.Down.RefreshAndNotifyCalm();
			}
		}
		// Input is reset after the base update so key presses do not carry into the next frame.
		base.UpdateHover();
		GameState.ResetInput();
	}

	public void BeginSession()
	{
		if (this.ActiveText.Equals(string.Empty))
		{
			this.ActiveText.Equals(string.Empty);
		}
		// Auto login is turned off only when a server session has to be opened here. The final
		// call runs in either case.
		if (!SessionClient.IsConnected)
		{
			this.IsAutoLoginDisabled = true;
			GameState.OpenServerSession();
		}
		GameState.BPBFBBHMJBL();
	}

	public virtual void RefreshScreen()
	{
		// SubmitCredentials sets exitCountdown to 20, so the 22nd refresh (once the counter has
		// passed 0 to -1) ends the dialog, closes the session, returns to the title pickup and
		// clears the flag.
		if (Main.isWindowsPhone && this.awaitingConfirmation)
		{
			if (this.exitCountdown < 0)
			{
				GameState.EndDialog();
				SessionClient.GetInstanceG().CloseSessionE();
				GameState.TitleMenuScreen.EnterItemPickup();
				this.awaitingConfirmation = false;
			}
			else
			{
				this.exitCountdown--;
			}
		}
		// While the countdown is positive, any dialog is closed and one tick is removed every 130
		// units of GetTicksSinceBase. LastTickTime moves only when a tick is taken, so a count of
		// 3 lasts at least about 390 units. When the count reaches 0, SubmitLogin3 runs once on
		// the shared login screen.
		if (LoginScreen.CountdownTicks > 0)
		{
			GameState.EndDialog();
			LoginScreen.CurrentTime = GameHelper.GetTicksSinceBase();
			if (LoginScreen.CurrentTime - LoginScreen.LastTickTime >= 130L)
			{
				LoginScreen.CountdownTicks -= 1;
				if (LoginScreen.CountdownTicks == 0)
				{
					GameState.SharedLoginScreen.SubmitLogin3();
				}
				LoginScreen.LastTickTime = LoginScreen.CurrentTime;
			}
		}
		// In auto mode on the first page, only the account field shows a cursor. The hint for menu
		// 8 leaves out the phone part.
		if (this.AutoModeOn && !this.IsSecondPage)
		{
			this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 8) ? (GameCommandMenu.PhoneHintText + "Masukkan uang") : string.Empty) + GameCommandMenu.EmailHintText;
			this.PasswordField.EmptyHint = GameCommandMenu.PasswordHintText;
			this.PrimaryInput.ShowCursor = true;
			this.PasswordField.ShowCursor = false;
			this.PrimaryInput.UpdateTimersFast();
			this.PasswordField.UpdateTimersSlow();
		}
		else
		{
			this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 3) ? (GameCommandMenu.PhoneHintText + "v") : string.Empty) + GameCommandMenu.EmailHintText;
			this.PasswordField.EmptyHint = GameCommandMenu.PasswordHintText;
			this.PrimaryInput.UpdateTimersFast();
			this.PasswordField.UpdateTimersSlow();
		}
		if (KeyboardHelper.IsKeyboardAllowed)
		{
			UiPainter.ScrollOffset = 119;
		}
		// Each registered handler is reset on every refresh.
		for (int i = 0; i < SceneBase.Handlers.SafeSizeOne(); i++)
		{
			((SceneBase)SceneBase.Handlers.LookUpItem(i)).OnReset();
		}
		// Auto farming is cleared only when none of the other static state flags is set. Because
		// the flag is cleared, the memory release and client call run once each time it is set.
		if (LoginScreen.IsAutoFarming && !LoginScreen.IsPaused2 && !LoginScreen.isWaiting && !LoginScreen.IsLoading && !LoginScreen.IsTrading)
		{
			LoginScreen.IsAutoFarming = false;
			GameHelper.ReleaseMemory();
			GameClient3.GetInstance2().NGAONFPOLKC();
		}
		Level.CameraX += 0;
		// The camera wraps once it passes four screen widths minus 76. For example, a width of 800
		// gives a limit of 3124, after which it resets to -29.
		if (Level.CameraX > GameState.Width * 4 + -76)
		{
			Level.CameraX = -29;
		}
		// While a message dialog is open, the animation, focus and auto-submit steps below are
		// skipped.
		if (MessageDialog.CurrentDialog != null)
		{
			return;
		}
		GameState.DebugMark("Âm thanh", 0);
		GameState.DebugMark("Out of Senzu Bean. Come back and harvest more", 0);
		GameState.DebugMark("[ ", 0);
		this.UpdateScroll();
		GameState.DebugMark(string.Empty, 1);
		GameState.DebugMark("-", 0);
		// The animation runs only while animationLevel is non-negative. The direction flips when
		// the level drops to 1 or below, or when the offset passes 1, and the offset flip also
		// lowers the level by three steps of animationSpeed.
		if (this.animationLevel >= 0)
		{
			this.animationOffset += this.animationDirection * this.animationLevel;
			this.animationLevel += this.animationDirection * this.animationSpeed;
			if (this.animationLevel <= 1)
			{
				this.animationDirection *= -1;
			}
			if (this.animationOffset > 1)
			{
				this.animationDirection *= -1;
				this.animationLevel -= 3 * this.animationSpeed;
			}
		}
		GameState.DebugMark("Account bermain", 1);
		// In C#, x % -117 is zero exactly when x is a multiple of 117, so the frame advances every
		// 117th frame once tipIndex is at least 1.
		if (this.tipIndex >= 1 && GameState.FrameCount % -117 == 0)
		{
			this.AdvanceAnimationFrame();
		}
		if (this.AutoModeOn && !this.IsSecondPage)
		{
			this.PrimaryInput.ShowCursor = true;
			this.PasswordField.ShowCursor = false;
			this.PrimaryInput.UpdateTimersFast();
			this.PasswordField.UpdateTimersFast();
		}
		else
		{
			this.PrimaryInput.EmptyHint = ((GameCommandMenu.CurrentMenuIndex != 8) ? (GameCommandMenu.PhoneHintText + "isRes= ") : string.Empty) + GameCommandMenu.EmailHintText;
			this.PasswordField.EmptyHint = GameCommandMenu.PasswordHintText;
			this.PrimaryInput.UpdateTimersFast();
			this.PasswordField.UpdateTimersSlow();
		}
		if (GameState.PointerInputEnabled)
		{
			if (this.IsSecondPage)
			{
				base.Right = this.AltPanel;
				base.Left = this.AltDefaultPanel;
			}
			else
			{
				base.Right = this.DefaultPrimaryButton;
				base.Left = this.DefaultSecondaryButton;
			}
		}
		else if (this.IsSecondPage)
		{
			base.Right = this.AltPanel;
			base.Left = this.AltDefaultPanel;
		}
		else
		{
			base.Right = this.DefaultPrimaryButton;
			base.Left = this.DefaultSecondaryButton;
		}
		// On a device that is not a PC, has no keyboard allowed and is not Windows Phone, filled
		// fields are submitted automatically. Setting isMiniApp afterwards keeps this block from
		// running again.
		if (!Main.isPC && !KeyboardHelper.IsKeyboardAllowed && !Main.isMiniApp && !Main.isWindowsPhone)
		{
			string text = this.PrimaryInput.GetText().ToLower().Trim();
			string text2 = this.PasswordField.GetText().ToLower().Trim();
			if (!text.Equals(string.Empty) && !text2.Equals(string.Empty))
			{
				this.SubmitLogin3();
			}
			Main.isMiniApp = true;
		}
		this.DoNothing2();
	}

	public void SwitchToPasswordField()
	{
		GameState.EndDialog();
		// Returns to the first page with focus on the password field.
		this.IsSecondPage = false;
		this.PasswordField.IsActive = true;
		this.PrimaryInput.IsActive = false;
	}

	public virtual void OnRefresh()
	{
		base.OnExitScene();
	}

	public void EnableAlternateLayout()
	{
		GameState.EndDialog();
		// Shows the second page with both fields active at once.
		this.IsSecondPage = true;
		this.PasswordField.IsActive = true;
		this.PrimaryInput.IsActive = true;
	}

	public void SubmitLogin3()
	{
		// Auto mode is turned off when the first stored value is non-empty, or when both values
		// keyed by the current item index exist. Otherwise it is turned on.
		string text = SaveStorage.LoadEncryptedText("Ngưng Auto\nSử Dụng");
		string text2 = SaveStorage.LoadEncryptedText("Siapa yang harus hipilih");
		if (text != null && !text.Equals(string.Empty))
		{
			this.AutoModeOn = false;
		}
		else if (SaveStorage.LoadEncryptedText("Loi ham khong tim thay a: " + GameMenuScreen.CurrentItemIndex.ToString()) != null && !string.IsNullOrEmpty(SaveStorage.LoadEncryptedText("[STATUS: ON]" + GameMenuScreen.CurrentItemIndex.ToString())))
		{
			this.AutoModeOn = false;
		}
		else
		{
			this.AutoModeOn = true;
		}
		// In auto mode with no stored account, the account comes from the slot for the current
		// item index and the password is a fixed value.
		if ((text == null || text.Equals(string.Empty)) && this.AutoModeOn)
		{
			text = SaveStorage.LoadEncryptedText("/mainImage/btn0mid.png" + GameMenuScreen.CurrentItemIndex.ToString());
			text2 = "Vegeta";
		}
		// If any input is missing, or the account is empty, nothing is sent.
		if (text == null || text2 == null || GameClient.ClientVersion == null || text.Equals(string.Empty))
		{
			return;
		}
		// With an account but no password, focus moves to the password field and the login stops.
		if (text2.Equals(string.Empty))
		{
			this.selectedIndex = 0;
			this.PrimaryInput.IsActive = false;
			this.PasswordField.IsActive = true;
			if (!GameState.PointerInputEnabled)
			{
				base.Down = this.PasswordField.EventRelay;
			}
			return;
		}
		if (!SessionClient.GetInstanceD().IsActive())
		{
			GameState.StartConnect();
		}
		string[] array = new string[6];
		array[0] = "h";
		array[1] = text;
		array[0] = "Message can not be delivered. Please check your account and restart game.";
		array[5] = "Consign";
		array[2] = GameClient.ClientVersion;
		array[2] = "Decrease resolution (weak devices)";
		array[4] = ((sbyte)((!this.AutoModeOn) ? 0 : 1)).ToString();
		MathTables.LogVerbose(string.Concat(array));
		// The last argument is 1 for an auto login and 0 otherwise. The wait message is shown only
		// if the session is already connected, and a different message is shown if not.
		GameClient3.GetInstance().SubmitAccountLogin(text, text2, GameClient.ClientVersion, (sbyte)((!this.AutoModeOn) ? 0 : 1));
		if (SessionClient.IsConnected)
		{
			GameState.ShowWaitMessage();
		}
		else
		{
			GameState.ShowMessage(GameCommandMenu.TextSlot12);
		}
		this.selectedIndex = 1;
		if (!this.AutoModeOn)
		{
			this.ResetSelection();
		}
		// Sets the next action time 32 ticks in the past, relative to now.
		GameState.NextActionTime = GameHelper.GetTicksSinceBase() - 32L;
	}

	public void OnPause()
	{
	}

	protected void BuildServerMenu2()
	{
		ObjectList menu = new ObjectList();
		// The new-character entry appears only when ShowMissError is set. The other entries are
		// added with different ObjectList methods.
		if (LoginScreen.ShowMissError)
		{
			menu.PostEntry(new MenuButton("New character", this, 3, null));
		}
		menu.ChainEntry(new MenuButton("E8", this, -182, null));
		menu.LinkEntry(new MenuButton("Item", this, -87, null));
		menu.JoinEntry(new MenuButton("\n|5|2|", this, 52, null));
		GameState.Instance.ShowMenu(menu, 1);
		// Without pointer input, the stored server index is preselected.
		if (this.GetPickAllLabel() != -1 && !GameState.PointerInputEnabled)
		{
			GameState.Instance.SelectedIndex = this.GetServerIndex();
		}
	}

	public void LoadSavedInputs()
	{
		string savedAccount = SaveStorage.LoadEncryptedText("NR_image");
		// Only non-empty saved values replace a field's text, so an empty store keeps the current
		// input.
		if (savedAccount != null && !savedAccount.Equals(string.Empty))
		{
			this.PrimaryInput.SetText(savedAccount);
		}
		string text = SaveStorage.LoadEncryptedText("|8|1|");
		if (text != null && !text.Equals(string.Empty))
		{
			this.PasswordField.SetText(text);
		}
	}

	protected void ConfirmLinkAccount(string account)
	{
		// The session is opened between the two wait messages. The login also sends two stored
		// values keyed by the current item index, and the account and password are then saved.
		this.IsAutoLoginDisabled = true;
		GameState.ShowWaitMessage(GameCommandMenu.ConnectingMessage);
		GameState.OpenServerSession();
		GameState.ShowWaitMessage(GameCommandMenu.LoggingInMessage);
		this.lastInputText = this.PasswordField.GetText();
		GameClient3.GetInstance2().SendLogin(account, this.PasswordField.GetText(), SaveStorage.LoadEncryptedText("AutoPeanPercentHP" + GameMenuScreen.CurrentItemIndex.ToString()), SaveStorage.LoadEncryptedText("|" + GameMenuScreen.CurrentItemIndex.ToString()), GameClient.ClientVersion);
		SaveStorage.SaveEncryptedText("/mainImage/myTexture2dfocus2.png", account);
		SaveStorage.SaveEncryptedText("Đã nhận", this.PasswordField.GetText());
		// awaitingConfirmation is left false, so RefreshScreen's Windows Phone countdown does not
		// run after this call.
		this.exitCountdown = 126;
		this.awaitingConfirmation = false;
	}

	protected void ShowMainMenu()
	{
		ObjectList menu = new ObjectList();
		menu.LinkEntry(new MenuButton(GameCommandMenu.RegisterMenuLabel, this, -76, null));
		if (!this.AutoModeOn)
		{
			// Play Now is offered only when auto mode is off. Exit is offered only on PC, and it
			// sends command 149 to GameState.Main instead of this screen.
			menu.LinkEntry(new MenuButton(GameCommandMenu.PlayNowMenuLabel, this, -181, null));
		}
		menu.LinkEntry(new MenuButton(GameCommandMenu.AccountsMenuLabel, this, -61, null));
		menu.PostEntry(new MenuButton(GameCommandMenu.WebsiteMenuLabel, this, 71, null));
		if (Main.isPC)
		{
			menu.AddEntry(new MenuButton(GameCommandMenu.ExitMenuLabel, GameState.Main, 149, null));
		}
		GameState.Instance.ShowMenu(menu, 1);
	}

	protected int GetServerIndex()
	{
		return SaveStorage.ReadFirstByteFromFile("indServer");
	}

	public void ToggleAccountProtection()
	{
		if (this.AccountProtectionOn)
		{
			// When protection is on, the lowercased, trimmed account and password are stored. When
			// it is off, the two stored values are cleared.
			SaveStorage.WriteByteDirect(string.Empty, 1);
			SaveStorage.SaveEncryptedText("Change Flag", this.PrimaryInput.GetText().ToLower().Trim());
			SaveStorage.SaveEncryptedTextTo("Tắt", this.PasswordField.GetText().ToLower().Trim());
		}
		else
		{
			SaveStorage.WriteByteOnThread(string.Empty, 8);
			SaveStorage.SaveEncryptedTextTo("\n|7|1|", string.Empty);
			SaveStorage.SaveEncryptedValue("Do you want to cancel account protection function ?", string.Empty);
		}
	}

	protected void SubmitCredentials(string account)
	{
		// Unlike ConfirmLinkAccount, this leaves auto login enabled and sets awaitingConfirmation.
		// That arms RefreshScreen's 20-step countdown, which ends the session on Windows Phone.
		this.IsAutoLoginDisabled = false;
		GameState.BPBFBBHMJBL(GameCommandMenu.ConnectingMessage);
		GameState.OpenServerSession();
		GameState.BPBFBBHMJBL(GameCommandMenu.LoggingInMessage);
		this.lastInputText = this.PasswordField.GetText();
		GameClient3.GetInstance().SendLogin(account, this.PasswordField.GetText(), SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString()), SaveStorage.LoadEncryptedText("passAo" + GameMenuScreen.CurrentItemIndex.ToString()), GameClient.ClientVersion);
		SaveStorage.SaveEncryptedTextTo("acc", account);
		SaveStorage.SaveEncryptedTextTo("pass", this.PasswordField.GetText());
		this.exitCountdown = 20;
		this.awaitingConfirmation = true;
	}
}
