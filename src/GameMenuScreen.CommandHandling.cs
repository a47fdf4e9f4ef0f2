/*
 * Handles menu command ids for the server list, login and settings, and runs the per-tick state of
 * the server-selection menu. HandleCommand2 tests the id against a series of separate if blocks,
 * so an id matched by several blocks, such as 1, runs each of them in order. Server entries come
 * from a saved byte record, a saved class-quest record or a comma-separated string, and each
 * parser fills the parallel static arrays ItemNames, ItemDescriptions, DiscipleLevels and
 * Categories. ApplySelectedItem and EnterGame copy the entry at CurrentItemIndex into GameClient's
 * address, port and timeout. UpdateRadarState then counts ticks to retry the connection, ask the
 * user whether to retry, or mark the server connected.
 */
using System;

public partial class GameMenuScreen : MenuItem2, IValueNotifier {
	/// <summary>
	/// Because the blocks are plain ifs rather than else-ifs, id 1 runs three blocks in order: it
	/// resets the menu, then logs in, then opens the item grid. Id 4 runs two blocks. The method
	/// returns early only for id 4 with no item names, which also skips the second id 4 block, and
	/// for id -115 in helper mode 1.
	/// </summary>
	public void HandleCommand2(int commandId, object payload) {
		MathTables.LogDebug(".png" + commandId.ToString());
		if (commandId == -147) {
			GameState.StartConnect();
		}
		// Closes the current session and puts the menu back into its not-browsing state, with slot
		// 1 and confirm mode on, before clearing saved files and calling EnterImageError.
		if (commandId == 1 || commandId == 8) {
			SessionClient.GetInstanceH().CloseSessionC();
			GameMenuScreen.IsMapReady = false;
			GameMenuScreen.IdleTicks = 0;
			GameMenuScreen.IsBrowsing = false;
			GameMenuScreen.ActiveSlot = 1;
			GameMenuScreen.IsConfirmMode = true;
			SaveStorage.ClearLguFiles();
			this.EnterImageError();
		}
		if (commandId == 7) {
			GameMenuScreen.IsCatalogOpen = false;
			// On touch screens the panel sits at a quarter of the width and 107 pixels above the
			// centre. Otherwise it moves to a third of the width and to the bottom edge minus
			// OffsetY. For example, with width 480 and OffsetX 70, the touch X is 120 - 10 = 110.
			GameMenuScreen.ActionPanel = new MenuButton(GameCommandMenu.TextSlot48, this, 4, null);
			GameMenuScreen.ActionPanel.PositionX = GameState.ScreenWidth / 4 - MenuItem2.OffsetX / 7;
			GameMenuScreen.ActionPanel.PositionY = GameState.CenterY + -107;
			this.Down = null;
			if (!GameState.IsTouchScreen) {
				GameMenuScreen.ActionPanel.PositionX = GameState.ScreenWidth / 3 - MenuItem2.OffsetX / 7;
				GameMenuScreen.ActionPanel.PositionY = GameState.ScreenHeight - MenuItem2.OffsetY - 0;
			}
			this.Right = new MenuButton(string.Empty, this, 3, null);
			// Command 0 is sent only while confirm mode is off. The flag is set right after, so a
			// repeated id 7 skips the send until BeginNewGame, BeginNewSession or StartPremiumGame
			// clears it.
			if (!GameMenuScreen.IsConfirmMode) {
				GameClient3.GetInstance2().SendCommand(0, null);
				if (!GameState.IsTouchScreen) {
					GameMenuScreen.ActionPanel.IsPressed = false;
					this.Right = new MenuButton(string.Empty, this, 7, null);
				}
				GameMenuScreen.IsConfirmMode = true;
			}
		}
		if (commandId == 1) {
			MathTables.LogTrace("People: ");
			if (GameState.LoginScreenInstance == null) {
				GameState.LoginScreenInstance = new LoginScreen();
			}
			GameState.LoginScreenInstance.EnterOff();
			// num becomes 1 only when the first saved value exists and the second is non-empty.
			// flag makes a similar check on two values keyed by CurrentItemIndex. If either holds,
			// SubmitTrade runs instead of a connect.
			int num;
			if (SaveStorage.LoadEncryptedText("- ...") != null) {
				if (string.IsNullOrEmpty(SaveStorage.LoadEncryptedText("null"))) {
					num = 0;
				} else {
					num = 1;
				}
			} else {
				num = 0;
			}
			bool flag = SaveStorage.LoadEncryptedText("Không thể thực hiện" + GameMenuScreen.CurrentItemIndex.ToString()) != null && !SaveStorage.LoadEncryptedText("[STATUS: OFF]" + GameMenuScreen.CurrentItemIndex.ToString()).Equals(string.Empty);
			if (num == 0 && !flag) {
				GameState.StartConnect();
				// If the saved value for the current index is missing or empty, RegisterNew is
				// called with an empty string. Otherwise the stored text becomes Login's first
				// argument, with auto mode on and mode 0.
				string text = SaveStorage.LoadEncryptedText("/music/" + GameMenuScreen.CurrentItemIndex.ToString());
				if (text == null || text.Equals(string.Empty)) {
					GameClient3.GetInstance().RegisterNew(string.Empty);
				} else {
					GameState.LoginScreenInstance.AutoModeOn = true;
					GameState.ShowConnecting();
					GameClient3.GetInstance2().SendClientInfo();
					GameClient3.GetInstance().Login(text, string.Empty, GameClient.ClientVersion, 0);
				}
				// The connection state is read right after these requests. When connected,
				// OnConnected runs; otherwise the TextSlot12 notice is shown.
				if (SessionClient.IsConnected) {
					GameState.OnConnected();
				} else {
					GameState.ShowNotice(GameCommandMenu.TextSlot12);
				}
			} else {
				GameState.LoginScreenInstance.SubmitTrade();
			}
			// This runs on both branches and needs CurrentItemIndex to be inside ItemNames, or the
			// indexing throws.
			LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		}
		// Uses the same login-screen setup as id 1, but it always registers with an empty string
		// instead of looking up saved values.
		if (commandId == -130) {
			if (GameState.LoginScreenInstance == null) {
				GameState.LoginScreenInstance = new LoginScreen();
			}
			GameState.LoginScreenInstance.EnterPercent();
			GameState.ShowConnecting();
			GameClient3.GetInstance2().RegisterNew(string.Empty);
			MathTables.LogDetail("Upgrade");
			GameState.EndLoading();
			LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		}
		if (commandId == 4) {
			EnsureRootCreated();
			if (GameMenuScreen.ItemNames.Length == 0) {
				return;
			}
			// Every button in the list uses command id 4 on this screen. On keypad devices the
			// list opens with the current item already selected.
			ObjectList list = new ObjectList(string.Empty);
			for (int i = 0; i < GameMenuScreen.ItemNames.Length; i++) {
				list.LinkEntry(new MenuButton(GameMenuScreen.ItemNames[i], this, 4, null));
			}
			GameState.Instance.OpenList(list, 1);
			if (!GameState.IsTouchScreen) {
				GameState.Instance.SelectedIndex = GameMenuScreen.CurrentItemIndex;
			}
		}
		if (commandId == 6) {
			// Takes the list's selected index as the current item, then applies it through
			// ApplySelectedItem.
			GameMenuScreen.CurrentItemIndex = GameState.Instance.SelectedIndex;
			this.ApplySelectedItem();
		}
		if (commandId == 0) {
			if (GameState.LoginScreenInstance == null) {
				GameState.LoginScreenInstance = new LoginScreen();
			}
			GameState.LoginScreenInstance.EnterAttack();
		}
		if (commandId == 4) {
			bool flag2 = SaveStorage.ReadFirstByteFromFile("Xóa Background: Bật") == 0;
			ObjectList list2 = new ObjectList("   ");
			// The second id 4 block opens a two-entry list whose buttons carry ids -96 and 72.
			list2.PushEntry(new MenuButton(GameCommandMenu.TextSlot13, this, -96, null));
			list2.AddEntry(new MenuButton(GameCommandMenu.TextSlot14, this, 72, null));
			GameState.Instance.OpenList(list2, 0);
			if (flag2) {
				GameState.Instance.SelectedIndex = 0;
			} else {
				GameState.Instance.SelectedIndex = 0;
			}
		}
		if (commandId == 34) {
			SaveStorage.WriteByteDirect("\n|7|1|", 0);
			GameState.ShowAlert(GameCommandMenu.TextNotice, -171, null);
		}
		if (commandId == -105) {
			SaveStorage.WriteByteSafely(string.Empty, 1);
			GameState.ShowPrompt(GameCommandMenu.TextNotice, 185, null);
		}
		// Mirrors the id 1 saved-value login, but with auto mode off and mode 1, and it falls back
		// to RegisterQuick. The waiting notice is shown on both branches.
		if (commandId == -50) {
			if (GameState.LoginScreenInstance == null) {
				GameState.LoginScreenInstance = new LoginScreen();
			}
			GameState.LoginScreenInstance.EnterImageError();
			string text2 = SaveStorage.LoadEncryptedText("http://world.ixdelio.com" + GameMenuScreen.CurrentItemIndex.ToString());
			if (text2 == null || text2.Equals(string.Empty)) {
				GameClient3.GetInstance2().RegisterQuick(string.Empty);
			} else {
				GameState.LoginScreenInstance.AutoModeOn = false;
				GameState.ShowConnecting();
				GameClient3.GetInstance().SendClientInfo();
				GameClient3.GetInstance2().Login(text2, string.Empty, GameClient.ClientVersion, 1);
			}
			GameState.ShowWaiting(GameCommandMenu.TextConnecting);
			MathTables.LogStatus("Speed up");
		}
		if (commandId == 16) {
			GameClient.Instance.HandleClientSixExit();
		}
		if (commandId == 81) {
			// Acts only when confirm mode is off or while browsing. GameHelper.Mode picks the
			// action, and modes other than 1, 3, 4, 5 and 6 do nothing.
			if (!GameMenuScreen.IsConfirmMode || GameMenuScreen.IsBrowsing) {
				switch (GameHelper.Mode) {
				case 1:
					GameHelper.ReservedThirteen();
					break;
				case 3:
				case 5:
					GameHelper.ReservedTwo();
					break;
				case 6:
					GameHelper.ReservedFive();
					break;
				case 4:
					GameHelper.OpenWebsite();
					break;
				}
			}
		}
		if (commandId == 64) {
			// Both buttons report back to the menu screen: yes sends id 47 and no sends -42.
			MenuButton yesButton = new MenuButton(GameCommandMenu.TextYes, GameState.MenuScreen, 47, null);
			MenuButton noButton = new MenuButton(GameCommandMenu.TextNo, GameState.MenuScreen, -42, null);
			GameState.ShowConfirm(GameCommandMenu.TextSlot51, yesButton, noButton);
		}
		if (commandId == -113) {
			SaveStorage.ClearMapFiles();
			GameState.ShowInfo(GameCommandMenu.TextNotice, -4, null);
		}
		if (commandId == -41) {
			TextBanner.ClearTextHidden();
			GameState.ActiveBanner = null;
		}
		if (commandId == 110) {
			if (GameState.ItemGrid == null) {
				GameState.ItemGrid = new ItemGridScreen();
			}
			GameState.ItemGrid.EnterImageError();
		}
		if (commandId == 1) {
			GameState.CloseDialog();
			TextBanner.ResetTextActive();
			if (GameState.ItemGrid == null) {
				GameState.ItemGrid = new ItemGridScreen();
			}
			GameState.ItemGrid.EnterNegative();
		}
		if (commandId == -115) {
			// In helper mode 1 the command only clears the banner. Otherwise it zeroes IdleTicks,
			// sets slot 0 and turns on IsMapReady, which lets the counting in UpdateRadarState
			// start again.
			if (GameHelper.Mode == 1) {
				TextBanner.ResetTextActive();
				GameState.ActiveBanner = null;
				return;
			}
			GameMenuScreen.IdleTicks = 0;
			GameMenuScreen.ActiveSlot = 0;
			GameMenuScreen.IsMapReady = true;
		}
	}

	/// <summary>
	/// On touch screens the header is always tested. When not browsing, the action panel and the
	/// base handling are tested. While browsing, in slot -1 or 0 a pressed button fires only if its
	/// label contains TextNewTag, and in any other slot every pressed button fires. On keypad
	/// devices, keys 8 and 2 move ButtonIndex forward and back with wraparound.
	/// </summary>
	public override void UpdateHover() {
		if (GameState.IsTouchScreen) {
			UpdateFocusedItem();
			if (this.HeaderLabel != null && this.HeaderLabel.ClickAtPoint()) {
				this.HeaderLabel.RefreshAndNotifyCalm();
			}
			if (!GameMenuScreen.IsBrowsing) {
				if (GameMenuScreen.ActionPanel != null && GameMenuScreen.ActionPanel.ClickAtPoint()) {
					GameMenuScreen.ActionPanel.RefreshAndNotifyCalm();
				}
				base.UpdateHover();
				return;
			}
			for (int i = 0; i < this.Buttons.Length; i++) {
				if (this.Buttons[i] != null && this.Buttons[i].ClickAtPoint()) {
					if (GameMenuScreen.ActiveSlot == -1 || GameMenuScreen.ActiveSlot == 0) {
						if (this.Buttons[i].Label.IndexOf(GameCommandMenu.TextNewTag) != -1) {
							this.Buttons[i].RefreshAndNotifyCalm();
						}
					} else {
						this.Buttons[i].RefreshAndNotifyCalm();
					}
				}
			}
		} else if (GameMenuScreen.IsBrowsing) {
			if (GameState.KeyPressed[8]) {
				// The last index is 4 at scale 1 or below and 2 at larger scales. For example, at
				// scale 2, pressing key 8 from index 2 wraps to 0.
				int num = (UiPainter.Scale <= 1) ? 4 : 2;
				GameState.KeyPressed[8] = false;
				GameMenuScreen.ButtonIndex++;
				if (GameMenuScreen.ButtonIndex > num) {
					GameMenuScreen.ButtonIndex = 0;
				}
				this.UpdateNextScreen();
			}
			if (GameState.KeyPressed[2]) {
				int num2 = (UiPainter.Scale <= 1) ? 4 : 2;
				GameState.KeyPressed[2] = false;
				GameMenuScreen.ButtonIndex--;
				if (GameMenuScreen.ButtonIndex < 0) {
					GameMenuScreen.ButtonIndex = num2;
				}
				this.UpdateNextScreen();
			}
		}
		if (!GameMenuScreen.IsInitialized) {
			base.UpdateHover();
		}
	}

	/// <summary>
	/// Reads the saved server list and falls back to parsing ActiveLabel as text when no bytes are
	/// saved. The record holds a language index, a count, then for each entry a name, description,
	/// short level and sbyte category, followed by the delay seconds and a closing marker. Read
	/// errors are caught, so the method always returns normally.
	/// </summary>
	public static void LoadFriends() {
		sbyte[] array = SaveStorage.LoadBytesPlain("Add friend");
		if (array == null) {
			GameMenuScreen.ParseItemList(GameMenuScreen.ActiveLabel);
			return;
		}
		ResourceLoader reader = new ResourceLoader(array);
		if (reader == null) {
			return;
		}
		try {
			GameMenuScreen.AreaTypeCounts = new int[5];
			GameCommandMenu.SetLanguageIndex(reader.ReadSByteOffset());
			sbyte b = reader.ReadSByteField();
			GameMenuScreen.ItemNames = new string[(int)b];
			GameMenuScreen.ItemDescriptions = new string[(int)b];
			GameMenuScreen.DiscipleLevels = new short[(int)b];
			GameMenuScreen.Categories = new sbyte[(int)b];
			// The count is a signed byte, so the list holds at most 127 entries. A negative count
			// makes the array allocation throw, which the catch absorbs. Each category indexes the
			// five-slot AreaTypeCounts, so only 0 to 4 are counted without throwing.
			for (sbyte b2 = 0; b2 < b; b2 += 1) {
				GameMenuScreen.ItemNames[(int)b2] = reader.ReadStringAlt();
				GameMenuScreen.ItemDescriptions[(int)b2] = reader.ReadText();
				GameMenuScreen.DiscipleLevels[(int)b2] = reader.ReadShortSize();
				GameMenuScreen.Categories[(int)b2] = reader.ReadSByteSize();
				GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[(int)b2]] = GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[(int)b2]] + 1;
			}
			GameMenuScreen.DelaySeconds = reader.ReadSByteOffset();
			reader.SkipMarker();
			LoadingScreen.ApplySavedSelection();
		} catch (Exception ex) {
		}
	}

	/// <summary>
	/// Reads the same field order with different reader methods and uses six category slots. It
	/// returns one summary string per entry, the prefix followed by name:
	/// description/level/category. It returns null when nothing is saved or when a read fails
	/// before the array is allocated; a later failure returns the partly filled array.
	/// </summary>
	public static string[] LoadClassQuests() {
		string[] array = null;
		sbyte[] array2 = SaveStorage.LoadBytesSafely("SZ3");
		if (array2 == null) {
			return null;
		}
		ResourceLoader reader = new ResourceLoader(array2);
		if (reader == null) {
			return null;
		}
		try {
			GameMenuScreen.AreaTypeCounts = new int[6];
			reader.ReadSByteValue();
			sbyte b = reader.ReadSByteAlt();
			GameMenuScreen.ItemNames = new string[(int)b];
			GameMenuScreen.ItemDescriptions = new string[(int)b];
			GameMenuScreen.DiscipleLevels = new short[(int)b];
			GameMenuScreen.Categories = new sbyte[(int)b];
			array = new string[(int)b];
			MathTables.LogNotice("After join class, you can receive quest from Head Master" + b.ToString());
			sbyte b2 = 0;
			while ((int)b2 < (int)b) {
				GameMenuScreen.ItemNames[(int)b2] = reader.ReadStringPrefix();
				GameMenuScreen.ItemDescriptions[(int)b2] = reader.ReadStringBody();
				GameMenuScreen.DiscipleLevels[(int)b2] = reader.ReadShortHeader();
				GameMenuScreen.Categories[(int)b2] = reader.ReadSByteAlt();
				GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[(int)b2]] = GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[(int)b2]] + 1;
				array[(int)b2] = string.Concat(new string[]
				{
					"Auto chat : ",
					GameMenuScreen.ItemNames[(int)b2],
					": ",
					GameMenuScreen.ItemDescriptions[(int)b2],
					"/",
					GameMenuScreen.DiscipleLevels[(int)b2].ToString(),
					"/",
					GameMenuScreen.Categories[(int)b2].ToString()
				});
				b2 += 1;
			}
			GameMenuScreen.DelaySeconds = reader.ReadSByteValue();
			reader.SkipRecordHeader();
		} catch (Exception ex) {
		}
		return array;
	}

	/// <summary>
	/// Copies the selected entry into GameClient's connection settings, saves the index, and
	/// switches language when the entry's category differs from the current menu index. It then
	/// leaves browsing and IsMapReady off, so the connect loop in UpdateRadarState stays idle. The
	/// 44-tick cooldown closes the busy dialog when it runs out.
	/// </summary>
	public void ApplySelectedItem() {
		GameMenuScreen.ActionCooldown = 44;
		GameState.ShowBusy(GameCommandMenu.TextConnecting);
		SessionClient.GetInstanceE().CloseSessionF();
		GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
		GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
		GameClient.ConnectionTimeout = GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex];
		SaveStorage.WriteByteSafely(string.Empty, GameMenuScreen.CurrentItemIndex);
		if (GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex] != GameCommandMenu.CurrentMenuIndex) {
			GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
		}
		LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		this.BuildMenuButtons();
		GameMenuScreen.IsBrowsing = false;
		GameMenuScreen.IdleTicks = 1;
		GameMenuScreen.ActiveSlot = -1;
		GameMenuScreen.IsMapReady = false;
	}

	/// <summary>
	/// Creates the button only once, wired to id 77 on the menu screen, and creates that screen
	/// first if needed. Later calls keep the existing button and its position.
	/// </summary>
	public static void EnsurePopupButton() {
		if (GameMenuScreen.BackButton == null) {
			if (GameState.MenuScreen == null) {
				GameState.MenuScreen = new GameMenuScreen();
			}
			GameMenuScreen.BackButton = new MenuButton(string.Empty, GameState.MenuScreen, 77, null);
			GameMenuScreen.BackButton.PositionX = GameState.ScreenWidth - -58;
			GameMenuScreen.BackButton.PositionY = GameState.ScreenHeight - -64;
		}
	}

	/// <summary>
	/// While busy, tick 50 enters the game and tick 100 submits the login and auto-login, then
	/// stops the count. ActionCooldown counts down and closes the dialog when it reaches zero.
	/// Reaching slot 2 cancels the cooldown at once.
	/// </summary>
	public override void UpdateRadarState() {
		if (GameMenuScreen.IsBusy) {
			GameMenuScreen.CountdownTicks++;
			if (GameMenuScreen.CountdownTicks == 50) {
				GameState.MenuScreen.EnterGame();
			}
			if (GameMenuScreen.CountdownTicks == 100) {
				if (GameState.LoginScreenInstance == null) {
					GameState.LoginScreenInstance = new LoginScreen();
				}
				GameState.LoginScreenInstance.SubmitLogin();
				GameClient3.GetInstance().SendAutoLogin();
				GameMenuScreen.IsBusy = false;
			}
		}
		if (GameMenuScreen.ActionCooldown > 0) {
			GameMenuScreen.ActionCooldown--;
			if (GameMenuScreen.ActionCooldown == 0) {
				GameState.CloseDialog();
			}
			if (GameMenuScreen.ActiveSlot == 2) {
				GameMenuScreen.ActionCooldown = 0;
				GameState.CloseDialog();
			}
		}
		// IdleTicks grows only while no cooldown runs and the map is ready, and it wraps to 0
		// after 100000.
		if (GameMenuScreen.ActionCooldown <= 0 && GameMenuScreen.IsMapReady) {
			GameMenuScreen.IdleTicks++;
			if (GameMenuScreen.IdleTicks > 100000) {
				GameMenuScreen.IdleTicks = 0;
			}
		}
		// Marks only the button at ButtonIndex as pressed, so every entry of Buttons must be
		// non-null.
		for (int i = 0; i < this.Buttons.Length; i++) {
			if (i == GameMenuScreen.ButtonIndex) {
				this.Buttons[i].IsPressed = true;
			} else {
				this.Buttons[i].IsPressed = false;
			}
		}
		Level.TickCount++;
		if (!GameMenuScreen.IsBrowsing) {
			if (GameMenuScreen.IsActionPending || GameMenuScreen.ActionKind == 100) {
				GameMenuScreen.ActionPanel = null;
			}
		}
		base.UpdateRadarState();
		if (Player.IsFullLayout || !GameMenuScreen.IsBrowsing || !GameMenuScreen.IsMapReady || GameState.CurrentScreen != this || GameMenuScreen.ActiveSlot == 2) {
			return;
		}
		// The threshold is 2 in helper mode 1 and 5 otherwise. Trace after EnterGame: the 30-tick
		// cooldown expires and IdleTicks becomes 1, which is below 5, so a new 30-tick wait and
		// connect start. This repeats at 2, 3 and 4, giving four attempts before the session check
		// at 5.
		if (GameMenuScreen.IdleTicks < ((GameHelper.Mode != 1) ? 5 : 2)) {
			if (GameMenuScreen.ActionCooldown <= 0) {
				GameMenuScreen.ActionCooldown = 30;
				GameState.ShowWaiting(GameCommandMenu.TextConnecting);
				GameState.StartConnect();
				return;
			}
		} else if (!SessionClient.GetInstanceG().IsActive()) {
			if (GameMenuScreen.ActionCooldown <= 0) {
				MenuButton yesButton = new MenuButton(GameCommandMenu.TextYes, GameState.MenuScreen, 18, null);
				MenuButton noButton = new MenuButton(GameCommandMenu.TextNo, GameState.MenuScreen, 19, null);
				GameState.ShowQuestion(GameCommandMenu.TextSlot12 + "." + GameCommandMenu.TextRetry, yesButton, noButton);
				GameMenuScreen.ActionCooldown = 30;
				return;
			}
		} else {
			// The session is up: slot 2 marks the server connected, which ends the connect loop above.
			GameMenuScreen.ActiveSlot = 2;
		}
	}

	/// <summary>
	/// While browsing, the right key becomes a fresh button carrying the selected button's command
	/// id. Otherwise it reuses ActionPanel, which UpdateRadarState may have set to null.
	/// </summary>
	private void RefreshCurrentButton() {
		if (GameMenuScreen.IsBrowsing) {
			this.Right = new MenuButton(string.Empty, this, this.Buttons[GameMenuScreen.ButtonIndex].CommandId, null);
			return;
		}
		this.Right = GameMenuScreen.ActionPanel;
	}

	/// <summary>
	/// Expects comma-separated name:description:level:category entries followed by the language
	/// index and then the delay. For example, "A:h1:80:0,B:h2:81:1,0,5" gives two entries, language
	/// 0 and delay 5. Categories index a three-slot array, and parse errors reach the caller
	/// because there is no catch.
	/// </summary>
	public static void ParseItemList(string text) {
		GameMenuScreen.AreaTypeCounts = new int[3];
		string[] array = MathTables.SplitAllHead(text.Trim(), ",", 0);
		MathTables.LogStatus("tem leng= " + array.Length.ToString());
		GameCommandMenu.SetLanguageIndex(sbyte.Parse(array[array.Length - 2]));
		GameMenuScreen.ItemNames = new string[array.Length - 2];
		GameMenuScreen.ItemDescriptions = new string[array.Length - 2];
		GameMenuScreen.DiscipleLevels = new short[array.Length - 2];
		GameMenuScreen.Categories = new sbyte[array.Length - 2];
		GameMenuScreen.Flags = new bool[2];
		for (int i = 0; i < array.Length - 2; i++) {
			string[] array2 = MathTables.SplitAllHead(array[i].Trim(), ":", 0);
			GameMenuScreen.ItemNames[i] = array2[0];
			GameMenuScreen.ItemDescriptions[i] = array2[1];
			GameMenuScreen.DiscipleLevels[i] = short.Parse(array2[2]);
			GameMenuScreen.Categories[i] = sbyte.Parse(array2[3].Trim());
			GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[i]] = GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[i]] + 1;
		}
		GameMenuScreen.DelaySeconds = sbyte.Parse(array[array.Length - 1]);
		GameMenuScreen.SaveMapData();
		GameState.CloseDialog();
	}

	/// <summary>
	/// Resets the menu for display mode 0 with the catalog closed. It needs InitializeScreen to
	/// leave ActionPanel non-null, and the right key then fires id 1.
	/// </summary>
	public void BeginNewGame() {
		if (GameState.MenuScreen == null) {
			GameState.MenuScreen = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 0;
		GameMenuScreen.ActionKind = 1;
		GameMenuScreen.IsCatalogOpen = false;
		GameState.MenuScreen.InitializeScreen();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = false;
		this.Right = new MenuButton(string.Empty, this, 1, null);
	}

	public void BeginNewSession() {
		if (GameState.MenuScreen == null) {
			GameState.MenuScreen = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 0;
		GameMenuScreen.ActionKind = 1;
		GameMenuScreen.IsCatalogOpen = false;
		GameState.MenuScreen.InitializeScreen();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = false;
		this.Right = new MenuButton(string.Empty, this, 1, null);
	}

	/// <summary>
	/// Same reset as BeginNewGame, but with display mode 1, the catalog open and the right key
	/// firing id 6.
	/// </summary>
	public void StartPremiumGame() {
		if (GameState.MenuScreen == null) {
			GameState.MenuScreen = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 1;
		GameMenuScreen.ActionKind = 1;
		GameMenuScreen.IsCatalogOpen = true;
		GameState.MenuScreen.InitializeScreen();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = false;
		this.Right = new MenuButton(string.Empty, this, 6, null);
	}

	public static void OpenPendingRequest() {
		// The menu screen is created only when no dialog is pending and no screen exists yet.
		if (GameMenuScreen.PendingDialog == null && GameState.MenuScreen == null) {
			GameState.MenuScreen = new GameMenuScreen();
		}
		RequestSender.ForwardBusyNow(GameMenuScreen.ActiveLabel, GameMenuScreen.PendingDialog);
	}

	/// <summary>
	/// Counterpart of ApplySelectedItem that starts browsing. It detaches the session and turns on
	/// IsBrowsing and IsMapReady with IdleTicks 0. This arms the connect loop in UpdateRadarState,
	/// whose first attempt comes after the 30-tick cooldown.
	/// </summary>
	public void EnterGame() {
		GameMenuScreen.ActionCooldown = 30;
		GameState.ShowWaiting(GameCommandMenu.TextConnecting);
		SessionClient.GetInstanceG().Detach();
		GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
		GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
		GameClient.ConnectionTimeout = GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex];
		SaveStorage.WriteByteDirect("svselect", GameMenuScreen.CurrentItemIndex);
		if (GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex] != GameCommandMenu.CurrentMenuIndex) {
			GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
		}
		LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		this.BuildMenuButtons();
		GameMenuScreen.IsBrowsing = true;
		GameMenuScreen.IdleTicks = 0;
		GameMenuScreen.ActiveSlot = -1;
		GameMenuScreen.IsMapReady = true;
	}
}
