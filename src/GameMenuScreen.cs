/*
 * Holds the menu screen's static item tables and its command handling. LoadItemTable parses those
 * tables from text and LoadCatalog reads them from saved bytes; both fill ItemNames,
 * ItemDescriptions, DiscipleLevels and Categories side by side and count entries per category in
 * AreaTypeCounts. The page setup methods rebuild the buttons and label the server button with
 * ItemNames[CurrentItemIndex], so a table must be loaded first. HandleCommand3 maps button command
 * ids to actions, and CurrentItemIndex is the shared selection that the list commands write and
 * the login commands read.
 */
using System;

public partial class GameMenuScreen : MenuItem2, IValueNotifier
{
	/// <summary>
	/// Splits the trimmed text into segments and treats each of the first Length-3 segments as one
	/// item row. Each row is split again into fields: field 1 is the name, 0 the description, 3 the
	/// level and 6 the category. Settings come from the trailing segments. Saving and refreshing
	/// run only after every array has been replaced.
	/// </summary>
	public static void LoadItemTable(string data)
	{
		// Recreated on every load so counts from an earlier table do not add up; category values
		// index it directly, so here they must be 0 or 1.
		AreaTypeCounts = new int[2];
		string[] array = MathTables.SplitAllHead(data.Trim(), "Inventory", 1);
		MathTables.LogDebug("PA9" + array.Length);
		// The sixth-from-last segment is parsed as an sbyte and applied before any item row is
		// read.
		GameCommandMenu.SetLanguageIndex(sbyte.Parse(array[array.Length - 6]));
		ItemNames = new string[array.Length - 2];
		ItemDescriptions = new string[array.Length - 3];
		DiscipleLevels = new short[array.Length - 3];
		Categories = new sbyte[array.Length - 3];
		Flags = new bool[4];
		// Example: a text that splits into 10 segments gives 7 item rows, indices 0 to 6.
		for (int i = 0; i < array.Length - 3; i++)
		{
			string text = array[i].Trim();
			// Every field goes through Trim or Parse, so a row with fewer than seven fields throws
			// here.
			string[] parts = MathTables.SplitAllTail(text, " 0123456789+-*='_?.,<>/[]{}!@#$%^&*():aáàảãạâấầẩẫậăắằẳẵặbcdđeéèẻẽẹêếềểễệfghiíìỉĩịjklmnoóòỏõọôốồổỗộơớờởỡợpqrstuúùủũụưứừửữựvxyýỳỷỹỵzwAÁÀẢÃẠĂẰẮẲẴẶÂẤẦẨẪẬBCDĐEÉÈẺẼẸÊẾỀỂỄỆFGHIÍÌỈĨỊJKLMNOÓÒỎÕỌÔỐỒỔỖỘƠỚỜỞỠỢPQRSTUÚÙỦŨỤƯỨỪỬỮỰVXYÝỲỶỸỴZW", 0);
			ItemNames[i] = parts[1];
			ItemDescriptions[i] = parts[0];
			DiscipleLevels[i] = short.Parse(parts[3]);
			Categories[i] = sbyte.Parse(parts[6].Trim());
			// Categories[i] is used as the index, so a category outside the array's range throws.
			AreaTypeCounts[Categories[i]]++;
		}
		DelaySeconds = sbyte.Parse(array[array.Length - 1]);
		SaveMenuState();
		GameState.RefreshMenu();
	}

	/// <summary>
	/// Creates the shared BackButton once; later calls do nothing while it is set. A menu screen is
	/// created first when none exists, because the button's target is GameState.MenuScreen.
	/// </summary>
	public static void EnsureBackButton()
	{
		if (BackButton == null)
		{
			if (GameState.MenuScreen == null)
			{
				GameState.MenuScreen = new GameMenuScreen();
			}
			BackButton = new MenuButton(string.Empty, GameState.MenuScreen, -102);
			BackButton.PositionX = GameState.ScreenWidth - 119;
			BackButton.PositionY = GameState.ScreenHeight - 119;
		}
	}

	public void ClearPendingState()
	{
	}

	/// <summary>
	/// Forwards ActiveLabel, which SelectLabelForTier sets, together with PendingDialog; a menu
	/// screen is created only when neither it nor a dialog exists.
	/// </summary>
	public static void PublishSelection()
	{
		if (PendingDialog == null && GameState.MenuScreen == null)
		{
			GameState.MenuScreen = new GameMenuScreen();
		}
		RequestSender.ForwardPowerNow(ActiveLabel, PendingDialog);
	}

	/// <summary>
	/// Returns null when nothing is stored. Otherwise it reads a discarded leading sbyte, a count
	/// b, then per entry a name, description, level and category, and finally DelaySeconds. Any
	/// exception during reading is swallowed, and the array filled so far is returned.
	/// </summary>
	public static string[] LoadCatalog()
	{
		string[] array = null;
		sbyte[] bytes = SaveStorage.LoadBytesSafely("AutoMapIsUseCsb");
		if (bytes == null)
		{
			return null;
		}
		ResourceLoader loader = new ResourceLoader(bytes);
		if (loader == null)
		{
			return null;
		}
		try
		{
			// Four category slots here, so categories 0 to 3 can be counted.
			AreaTypeCounts = new int[4];
			loader.ReadSByteValue();
			sbyte b = loader.ReadSByteLength();
			ItemNames = new string[b];
			ItemDescriptions = new string[b];
			DiscipleLevels = new short[b];
			Categories = new sbyte[b];
			array = new string[b];
			MathTables.LogVerbose("Belum dipelajari" + b);
			// The loop starts at 0, as the save writers write the entries.
			for (int i = 0; i < b; i++)
			{
				ItemNames[i] = loader.ReadStringTrail();
				ItemDescriptions[i] = loader.ReadStringAlt();
				DiscipleLevels[i] = loader.ReadShortPair();
				Categories[i] = loader.ReadSByteSize();
				AreaTypeCounts[Categories[i]]++;
				// Builds one display line per entry from the name, level, category and
				// description, joined by fixed literals.
				array[i] = ItemNames[i] + "Daftarkan account\nbaru\n" + DiscipleLevels[i] + "Fusion dance" + Categories[i] + " " + ItemDescriptions[i] + " trước";
			}
			DelaySeconds = loader.ReadSByteOffset();
			loader.SkipSection();
		}
		catch (Exception)
		{
		}
		return array;
	}

	/// <summary>
	/// Puts the screen in mode 1 with a waiting status and pending action, then builds the action
	/// panel before entering the base screen.
	/// </summary>
	public void InitializeScreen()
	{
		Level.ScreenMode = 1;
		Level.SubScreen = 0;
		BuildMenuButtons();
		IsBrowsing = true;
		ActionKind = 0;
		IsActionPending = true;
		IsConfirmMode = true;
		PendingAction = 0;
		DisplayMode = 1;
		CurrentStatusText = GameCommandMenu.TextPleaseWait;
		Player.IsFullLayout = false;
		SetupActionPanel();
		base.EnterPng();
	}

	public virtual void ShowPaintAuraPage()
	{
		SceneLayers.MaintainAllLayers();
		Level.SubScreen = 0;
		Level.ScreenMode = 1;
		BuildMenuButtons();
		IsInitialized = false;
		GameState.LoginView = null;
		// Any non-empty stored value must be numeric, since it goes through int.Parse; a positive
		// value stops browsing and applies resource mode 1.
		string text = SaveStorage.LoadEncryptedText("\n\n");
		if (text != null && text != string.Empty && int.Parse(text) > 0)
		{
			IsBrowsing = false;
			GameState.ApplyResourceMode(1);
		}
		IsActionPending = false;
		Buttons[2 + ButtonIndexBase].Label = GameCommandMenu.TextServer + "isPaintAura" + ItemNames[CurrentItemIndex];
		// The soft key reuses the command id of Buttons[ButtonIndex], so pressing it acts like
		// that button.
		Right = new MenuButton(string.Empty, this, Buttons[ButtonIndex].CommandId);
		Buttons[0 + ButtonIndexBase].Label = GameCommandMenu.TextPlay;
		if (Buttons.Length == 4 + ButtonIndexBase)
		{
			Buttons[3 + ButtonIndexBase].Label = GameCommandMenu.TextOptions;
		}
		Player.IsFullLayout = false;
		GameHelper.ResetActiveSlot();
		base.EnterNegative();
	}

	/// <summary>
	/// Each command is tested with a separate if rather than else-if. Id 0 therefore runs the reset
	/// block, then the login block, then the later EnterNegative block, in that order; id 3 runs
	/// the reset block and then opens the catalog panel.
	/// </summary>
	public void HandleCommand3(int commandId, object payload)
	{
		MathTables.LogTrace("." + commandId);
		if (commandId == -55)
		{
			GameState.ShowWaitScreen();
		}
		// Closes the session, resets the map state and clears map files before either logging in
		// or opening the catalog.
		if (commandId == 0 || commandId == 3)
		{
			SessionClient.GetInstanceB().CloseSessionC();
			IsMapReady = false;
			IdleTicks = 0;
			IsBrowsing = false;
			ActiveSlot = 1;
			IsConfirmMode = false;
			SaveStorage.ClearMapFiles();
			EnterThuDau();
		}
		if (commandId == 3)
		{
			IsCatalogOpen = true;
			ActionPanel = new MenuButton(GameCommandMenu.TextSlot48, this, 0);
			ActionPanel.PositionX = GameState.ScreenWidth / 4 - MenuItem2.OffsetX / 8;
			ActionPanel.PositionY = GameState.HeaderHeight + 4;
			Down = null;
			if (!GameState.IsTouchScreen)
			{
				// Without touch input the panel moves from the top area to the bottom centre.
				ActionPanel.PositionX = GameState.ScreenWidth / 2 - MenuItem2.OffsetX / 4;
				ActionPanel.PositionY = GameState.ScreenHeight - MenuItem2.OffsetY - 1;
			}
			Right = new MenuButton(string.Empty, this, 5);
			// The reset block above has already set IsConfirmMode to false for id 3, so this
			// branch always runs for id 3.
			if (!IsConfirmMode)
			{
				GameClient3.GetInstance().SendRequest(1, null);
				if (!GameState.IsTouchScreen)
				{
					ActionPanel.IsPressed = false;
					Right = new MenuButton(string.Empty, this, 3);
				}
				IsConfirmMode = false;
			}
		}
		if (commandId == 0)
		{
			MathTables.LogStatus("s");
			if (GameState.LoginView == null)
			{
				GameState.LoginView = new LoginScreen();
			}
			GameState.LoginView.EnterOff();
			GameState.LoginView.SubmitLogin();
			LoginScreen.CharacterName = ItemNames[CurrentItemIndex];
		}
		if (commandId == -38)
		{
			if (GameState.LoginView == null)
			{
				GameState.LoginView = new LoginScreen();
			}
			GameState.LoginView.EnterNegative();
			GameState.ShowWaitScreen();
			GameClient3.GetInstance2().RequestGuestLogin(string.Empty);
			MathTables.LogDebug("Upgrade");
			GameState.ShowLoading();
			LoginScreen.CharacterName = ItemNames[CurrentItemIndex];
		}
		// The list is shown only when there is more than one entry, and entries start at 1.
		// Example: 4 names give three buttons, all sending command 3.
		if (commandId == 4)
		{
			PublishSelection();
			if (ItemNames.Length == 1)
			{
				return;
			}
			ObjectList serverList = new ObjectList(string.Empty);
			for (int j = 1; j < ItemNames.Length; j++)
			{
				serverList.AppendEntry(new MenuButton(ItemNames[j], this, 3));
			}
			GameState.Instance.ShowList(serverList, 1);
			if (!GameState.IsTouchScreen)
			{
				GameState.Instance.SelectedIndex = CurrentItemIndex;
			}
		}
		if (commandId == 8)
		{
			// Takes the list's highlighted position as the new current entry, then enters the
			// game.
			CurrentItemIndex = GameState.Instance.SelectedIndex;
			EnterGame();
		}
		if (commandId == 0)
		{
			if (GameState.LoginView == null)
			{
				GameState.LoginView = new LoginScreen();
			}
			GameState.LoginView.EnterNegative();
		}
		if (commandId == 5)
		{
			bool flag2 = SaveStorage.ReadFirstByteFromFile("/myfont/tahoma_7b") == 1;
			// Offers two choices that send commands 94 and -35.
			ObjectList choiceList = new ObjectList("potential points, kamu bisa meng-upgrade dengan gratis");
			choiceList.LinkEntry(new MenuButton(GameCommandMenu.TextSlot13, this, 94));
			choiceList.PostEntry(new MenuButton(GameCommandMenu.TextSlot14, this, -35));
			GameState.Instance.ShowMenuList(choiceList, 1);
			if (flag2)
			{
				GameState.Instance.SelectedIndex = 0;
			}
			else
			{
				GameState.Instance.SelectedIndex = 0;
			}
		}
		if (commandId == -62)
		{
			// Writes a flag byte and asks for a restart, so the change takes effect on the next
			// start.
			SaveStorage.WriteByteSafely("/mainImage/starE.png", 1);
			GameState.ShowNotice(GameCommandMenu.TextRestartRequired, 84);
		}
		if (commandId == -27)
		{
			SaveStorage.WriteByteDirect("KI", 0);
			GameState.ShowNotice(GameCommandMenu.TextRestartRequired, 162);
		}
		if (commandId == 44)
		{
			if (GameState.LoginView == null)
			{
				GameState.LoginView = new LoginScreen();
			}
			GameState.LoginView.EnterNegative();
			// A login text stored for the current entry is looked up. If none is found, the client
			// logs in as a guest; otherwise it sends client info and auto-logs in with that text
			// and the client version.
			string text2 = SaveStorage.LoadEncryptedText("\n|0|1|" + CurrentItemIndex);
			if (text2 == null || text2.Equals(string.Empty))
			{
				GameClient3.GetInstance().RequestGuestLogin(string.Empty);
			}
			else
			{
				GameState.LoginView.AutoModeOn = true;
				GameState.ShowAutoLogin();
				GameClient3.GetInstance().SendClientInfo();
				GameClient3.GetInstance().Login(text2, string.Empty, GameClient.ClientVersion, 1);
			}
			GameState.ShowLoading(GameCommandMenu.TextPleaseWait);
			MathTables.LogDebug(" ] [ ");
		}
		if (commandId == 117)
		{
			GameClient.Instance.HandleClientFourAlt();
		}
		if (commandId == -116)
		{
			// Runs only when not confirming or while browsing; GameHelper.Mode picks the action,
			// and modes 1 or above 5 do nothing.
			if (!IsConfirmMode || IsBrowsing)
			{
				switch (GameHelper.Mode)
				{
				case 0:
					GameHelper.ReservedTen();
					break;
				case 2:
				case 4:
					GameHelper.ReservedTwo();
					break;
				case 5:
					GameHelper.ReservedTwelve();
					break;
				case 3:
					GameHelper.OpenWebsite();
					break;
				}
			}
		}
		if (commandId == 100)
		{
			// Yes sends -3 and No sends 53, both to the shared menu screen.
			MenuButton yesButton = new MenuButton(GameCommandMenu.TextYes, GameState.MenuScreen, -3);
			MenuButton noButton = new MenuButton(GameCommandMenu.TextNo, GameState.MenuScreen, 53);
			GameState.ShowConfirm(GameCommandMenu.TextSlot51, yesButton, noButton);
		}
		if (commandId == -22)
		{
			SaveStorage.ClearUnregisteredFiles();
			GameState.ShowAlert(GameCommandMenu.TextRestartRequired, 66);
		}
		if (commandId == 91)
		{
			TextBanner.ClearTextQuiet();
			GameState.ActiveBanner = null;
		}
		if (commandId == 22)
		{
			if (GameState.ItemGrid == null)
			{
				GameState.ItemGrid = new ItemGridScreen();
			}
			GameState.ItemGrid.EnterAcak();
		}
		if (commandId == -37)
		{
			GameState.ResetScreens();
			TextBanner.ClearTextVisible();
			if (GameState.ItemGrid == null)
			{
				GameState.ItemGrid = new ItemGridScreen();
			}
			GameState.ItemGrid.EnterThuDau();
		}
		if (commandId == -48)
		{
			// Mode 0 clears the banner; any other mode marks the map ready with one idle tick.
			if (GameHelper.Mode == 0)
			{
				TextBanner.ResetTextVisible();
				GameState.ActiveBanner = null;
			}
			else
			{
				IdleTicks = 1;
				ActiveSlot = 1;
				IsMapReady = true;
			}
		}
	}

	/// <summary>
	/// Same as EnsureBackButton but with command -76 and other offsets; both share BackButton, so
	/// whichever runs first decides the button.
	/// </summary>
	public static void EnsureCloseButton()
	{
		if (BackButton == null)
		{
			if (GameState.MenuScreen == null)
			{
				GameState.MenuScreen = new GameMenuScreen();
			}
			BackButton = new MenuButton(string.Empty, GameState.MenuScreen, -76);
			BackButton.PositionX = GameState.ScreenWidth - 11;
			BackButton.PositionY = GameState.ScreenHeight - 24;
		}
	}

	/// <summary>
	/// Example: tier 1 with mode 2 picks AdvancedLabel. Tier 6 picks between the two backup
	/// addresses by mode, and any other tier picks DefaultLabel only in mode 1.
	/// </summary>
	public void SelectLabelForTier(sbyte tier)
	{
		if (tier == 6)
		{
			if (GameHelper.Mode == 0)
			{
				ActiveLabel = BackupServerAddressB;
			}
			else
			{
				ActiveLabel = BackupServerAddressA;
			}
		}
		else if (tier == 1)
		{
			ActiveLabel = BackupServerAddressD;
			if (GameHelper.Mode == 0)
			{
				ActiveLabel = BackupServerAddressD;
			}
			else
			{
				ActiveLabel = AdvancedLabel;
			}
		}
		else
		{
			ActiveLabel = DefaultLabel;
			if (GameHelper.Mode == 1)
			{
				ActiveLabel = DefaultLabel;
			}
			else
			{
				ActiveLabel = FallbackLabel;
			}
		}
		GameHelper.ReservedSixteen();
	}

	/// <summary>
	/// Indexed in step with ItemDescriptions, DiscipleLevels and Categories; one index is one
	/// entry.
	/// </summary>
	public static string[] ItemNames;

	public static string[] ItemDescriptions;

	public static sbyte DelaySeconds;

	public static bool[] Flags;

	public static short[] DiscipleLevels;

	public static int ButtonIndex;

	public static bool IsInitialized;

	public static MenuButton PendingDialog;

	public static sbyte[] Categories;

	private MenuButton[] Buttons;

	private MenuButton HeaderLabel;

	/// <summary>
	/// Offset added to every button index, so labels land on the right buttons.
	/// </summary>
	private int ButtonIndexBase;

	public static MenuButton BackButton;

	private int ScrollOffset;

	public const sbyte PageSizeLimit = 2;

	private int SelectionIndex2;

	public static bool IsCatalogOpen;

	public static int IdleTicks;

	public static bool IsBusy;

	public static bool IsBusy2;

	public static bool IsLocked;

	public static int CountdownTicks;

	/// <summary>
	/// Selected entry, used for the server label, CharacterName and the stored login lookup.
	/// </summary>
	public static int CurrentItemIndex;

	public static int ActionCooldown;

	public static bool IsActionPending;

	public static int ActionKind;

	public static string CurrentStatusText;

	public static int TotalPoints;

	public static int BonusPoints;

	public static int DisplayMode;

	public static int SkipCounter;

	public static MenuButton ActionPanel;

	private MenuButton TitleButton;

	public string StatusText;

	/// <summary>
	/// Mode 0 variant of ShowPaintAuraPage: a positive stored version turns browsing on and applies
	/// resource mode 0. The Options label is set only when exactly four buttons follow the base.
	/// </summary>
	public void ShowVersionPage()
	{
		Level.SubScreen = 0;
		Level.ScreenMode = 0;
		BuildMenuButtons();
		IsInitialized = false;
		GameState.LoginView = null;
		string text = SaveStorage.LoadEncryptedText("ResVersion");
		if (text != null && text != string.Empty && int.Parse(text) > 0)
		{
			IsBrowsing = true;
			GameState.ApplyResourceMode(0);
		}
		IsActionPending = true;
		Buttons[2 + ButtonIndexBase].Label = GameCommandMenu.TextServer + ": " + ItemNames[CurrentItemIndex];
		Right = new MenuButton(string.Empty, this, Buttons[ButtonIndex].CommandId);
		Buttons[1 + ButtonIndexBase].Label = GameCommandMenu.TextPlay;
		if (Buttons.Length == 4 + ButtonIndexBase)
		{
			Buttons[3 + ButtonIndexBase].Label = GameCommandMenu.TextOptions;
		}
		GameHelper.ResetActiveSlot();
		base.Enter();
	}

	public static int PendingAction;

	public static bool IsBrowsing;
}
