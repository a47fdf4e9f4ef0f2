/*
 * What the canvas holds and shows: the current screen and the screens others open through it, the
 * in-game panel and a second panel, the popup menu, the dialogs (message, confirm, yes/no, wait and
 * text entry), the painting helper, image loading and the connect step. Screens and dialogs are
 * made on first use; assigning null lets the next use make a fresh one.
 */
using System;

public partial class GameState
{
	// ---- screens ----

	private static MenuItem2 currentScreen;
	/// <summary>
	/// Of the five aliases for the current screen, only ShownScreen has a setter, so switching
	/// screens goes through it. The other four read the same field and can see null before any
	/// screen has been set.
	/// </summary>
	public static MenuItem2 ShownScreen { get => currentScreen; set => currentScreen = value; }
	public static MenuItem2 CurrentScreen => currentScreen;
	public static MenuItem2 CurrentScene => currentScreen;
	public static MenuItem2 ActiveLevel => currentScreen;
	public static MenuItem2 CurrentLevel => currentScreen;

	// The title menu.
	private static GameMenuScreen titleMenu;
	/// <summary>
	/// The getter builds a GameMenuScreen on first read, so callers never get null from it.
	/// Assigning null drops the old instance and the next read makes a new one with fresh state.
	/// For example, after TitleMenuScreen = null, MainMenu returns a new screen, not the earlier
	/// one.
	/// </summary>
	public static GameMenuScreen TitleMenuScreen { get => titleMenu ??= new GameMenuScreen(); set => titleMenu = value; }
	/// <summary>
	/// The alias setters write the field directly, while their getters go through TitleMenuScreen.
	/// This way every alias shares the same lazy creation and the same instance.
	/// </summary>
	public static GameMenuScreen MenuScreen { get => TitleMenuScreen; set => titleMenu = value; }
	public static GameMenuScreen MenuScreenInstance { get => TitleMenuScreen; set => titleMenu = value; }
	public static GameMenuScreen MainMenu => TitleMenuScreen;
	public static GameMenuScreen ServerScreen => TitleMenuScreen;
	public static GameMenuScreen StartScreen => TitleMenuScreen;
	public static GameMenuScreen MainScreen => TitleMenuScreen;

	// The server grid.
	private static ItemGridScreen serverGrid;
	/// <summary>
	/// The server grid uses the same pattern: it is made on first read through either alias, and
	/// assigning null lets the next read build a new grid.
	/// </summary>
	public static ItemGridScreen ServerGrid { get => serverGrid ??= new ItemGridScreen(); set => serverGrid = value; }
	public static ItemGridScreen ItemGrid { get => ServerGrid; set => serverGrid = value; }

	// The login screen.
	private static global::LoginScreen loginScreen;
	/// <summary>
	/// The type is written global::LoginScreen because this class also has a property named
	/// LoginScreen. Inside the class, the bare name would refer to that property rather than the
	/// type. The login screen is created lazily and can be reset by assigning null.
	/// </summary>
	public static global::LoginScreen SharedLoginScreen { get => loginScreen ??= new global::LoginScreen(); set => loginScreen = value; }
	public static global::LoginScreen LoginScreenInstance { get => SharedLoginScreen; set => loginScreen = value; }
	public static global::LoginScreen LoginView { get => SharedLoginScreen; set => loginScreen = value; }
	public static global::LoginScreen Login => SharedLoginScreen;
	public static global::LoginScreen CurrentLoginScreen => SharedLoginScreen;
	public static global::LoginScreen LoginForm => SharedLoginScreen;
	public static global::LoginScreen LoginPanel => SharedLoginScreen;
	public static global::LoginScreen LoginScreen => SharedLoginScreen;

	// The saved accounts.
	private static AccountsMenu accounts;
	/// <summary>
	/// The saved-accounts menu is also made on first read and can be dropped by assigning null; its
	/// other alias is read-only.
	/// </summary>
	public static AccountsMenu SavedAccountsMenu { get => accounts ??= new AccountsMenu(); set => accounts = value; }
	public static AccountsMenu AccountsScreen => SavedAccountsMenu;

	// ---- the in-game panel and the second panel ----

	private static BeanSession panel;
	/// <summary>
	/// Client has no setter, so the panel it creates on first read cannot be reset to null through
	/// it. Every reader, ShopPanel included, gets that same BeanSession.
	/// </summary>
	public static BeanSession Client => panel ??= new BeanSession();
	public static BeanSession ShopPanel => Client;

	private static BeanSession secondPanel;
	/// <summary>
	/// Unlike the panel above, the second panel is never created here. It stays null until code
	/// assigns one, as the consignment shop does with a new BeanSession, so readers must check for
	/// null. The last six aliases are read-only.
	/// </summary>
	public static BeanSession ActiveSession { get => secondPanel; set => secondPanel = value; }
	public static BeanSession SideSession { get => secondPanel; set => secondPanel = value; }
	public static BeanSession SecondarySession { get => secondPanel; set => secondPanel = value; }
	public static BeanSession ActiveBeanSession { get => secondPanel; set => secondPanel = value; }
	public static BeanSession BeanWindow { get => secondPanel; set => secondPanel = value; }
	public static BeanSession SecondaryPanel { get => secondPanel; set => secondPanel = value; }
	public static BeanSession Remote => secondPanel;
	public static BeanSession ActivePanel => secondPanel;
	public static BeanSession LinkedMenu => secondPanel;
	public static BeanSession ActiveTrade => secondPanel;
	public static BeanSession ActiveEvent => secondPanel;
	public static BeanSession OverrideListener => secondPanel;

	// The second panel holds the focus.
	public static bool FocusLinkedMenu;
	/// <summary>
	/// Both aliases read and write the one FocusLinkedMenu flag.
	/// </summary>
	public static bool IsSecondFocused { get => FocusLinkedMenu; set => FocusLinkedMenu = value; }
	public static bool IsSecondaryFocused { get => FocusLinkedMenu; set => FocusLinkedMenu = value; }

	// ---- the popup menu ----

	private static ItemListMenu menu;
	/// <summary>
	/// The popup menu is made on first read and has no setter, so every caller gets one shared
	/// ItemListMenu.
	/// </summary>
	public static ItemListMenu Instance => menu ??= new ItemListMenu();

	// ---- dialogs ----

	// The open dialog; its buttons take the place of the screen's soft keys.
	private static Actor dialog;
	/// <summary>
	/// A null dialog means none is open, and CloseDialog restores that state. Nothing here creates
	/// a dialog on read; every alias reads and writes the same field.
	/// </summary>
	public static Actor CurrentDialog { get => dialog; set => dialog = value; }
	public static Actor ActiveDialog { get => dialog; set => dialog = value; }
	public static Actor ActiveEntry { get => dialog; set => dialog = value; }
	public static Actor CurrentMenu { get => dialog; set => dialog = value; }
	public static Actor ActiveMessageBox { get => dialog; set => dialog = value; }
	public static Actor CurrentPopup { get => dialog; set => dialog = value; }
	public static Actor ActivePopup { get => dialog; set => dialog = value; }
	public static Actor ActiveBanner { get => dialog; set => dialog = value; }
	public static Actor ActiveScreen { get => dialog; set => dialog = value; }

	// The message box used for messages, questions and waits.
	private static MenuEntry messageBox;
	/// <summary>
	/// A single MenuEntry serves messages, questions and waits alike. Showing a new box overwrites
	/// the previous text and buttons, so only one of them can be up at a time.
	/// </summary>
	public static MenuEntry MessageBox => messageBox ??= new MenuEntry();
	public static MenuEntry MessageEntry => MessageBox;
	public static MenuEntry ConfirmDialog => MessageBox;
	public static MenuEntry Menu => MessageBox;

	// The text-entry dialog.
	private static ListPanel inputBox;
	/// <summary>
	/// The text-entry dialog is a lazily made ListPanel, shared by both aliases.
	/// </summary>
	public static ListPanel Dialog => inputBox ??= new ListPanel();
	public static ListPanel Popup => Dialog;

	/// <summary>
	/// Each box kind below differs only in which of the three slots receive a button; null leaves a
	/// slot empty. A message uses the centre, a question the left and right, and a wait none. Reset
	/// runs after the new text and buttons are in place.
	/// </summary>
	private static void ShowBox(string text, MenuButton left, MenuButton center, MenuButton right)
	{
		MessageBox.SetTextUnselected(text, left, center, right);
		MessageBox.Reset();
	}

	/// <summary>
	/// A message with one button that reports commandId and payload to the canvas.
	/// </summary>
	public static void ShowMessage(string text, int commandId, object payload)
	{
		// The single button sits in the centre slot, labelled GameCommandMenu.CloseLabel. It is
		// built with the static instance as its target, along with commandId and payload, so
		// pressing it reports that pair back.
		ShowBox(text, null, new MenuButton(GameCommandMenu.CloseLabel, instance, commandId, payload), null);
	}

	/// <summary>
	/// Overloads without a command id send 8882 with a null payload. The overloads that take one
	/// pass it on with the given payload, or null where there is none.
	/// </summary>
	public static void ShowMessage(string text) { ShowMessage(text, 8882, null); }
	public static void ShowMessage(string text, bool isError) { ShowMessage(text, 8882, null); }
	public static void ShowMessage(string text, int commandId) { ShowMessage(text, commandId, null); }
	public static void ShowInfo(string text) { ShowMessage(text, 8882, null); }
	public static void ShowInfo(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowOkDialog(string text) { ShowMessage(text, 8882, null); }
	public static void ShowInfoDialog(string text) { ShowMessage(text, 8882, null); }
	public static void ShowNotice(string text) { ShowMessage(text, 8882, null); }
	public static void ShowNotice(string text, int commandId) { ShowMessage(text, commandId, null); }
	public static void ShowNotice(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowAlert(string text) { ShowMessage(text, 8882, null); }
	public static void ShowAlert(string text, int commandId) { ShowMessage(text, commandId, null); }
	public static void ShowAlert(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowPrompt(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowMessageDialog(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowNoticeDialog(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }
	public static void ShowPromptPopup(string text, int commandId, object payload) { ShowMessage(text, commandId, payload); }

	/// <summary>
	/// A question with the caller's yes button on the left and no button on the right.
	/// </summary>
	public static void ShowYesNo(string text, MenuButton yes, MenuButton no)
	{
		// The centre slot stays empty, so the box offers exactly the two caller-made buttons, yes
		// on the left and no on the right.
		ShowBox(text, yes, null, no);
	}

	public static void ShowConfirm(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }
	public static void ShowYesNoDialog(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }
	public static void ShowConfirmation(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }
	public static void ShowQuestion(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }
	public static void ShowYesNoPopup(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }
	public static void ShowConfirmDialog(string text, MenuButton yes, MenuButton no) { ShowYesNo(text, yes, no); }

	/// <summary>
	/// A message without buttons, shown while the game waits for the server.
	/// </summary>
	public static void BPBFBBHMJBL(string text)
	{
		// With all three slots empty, the box has no button to dismiss it. It stays until another
		// box is shown or the dialog is closed.
		ShowBox(text, null, null, null);
	}

	/// <summary>
	/// The parameterless forms show GameCommandMenu.PleaseWaitText; the forms with a string show
	/// that text instead.
	/// </summary>
	public static void BPBFBBHMJBL() { BPBFBBHMJBL(GameCommandMenu.PleaseWaitText); }
	public static void ShowWaitMessage(string text) { BPBFBBHMJBL(text); }
	public static void ShowWaitMessage() { BPBFBBHMJBL(); }
	public static void ShowStatusMessage(string text) { BPBFBBHMJBL(text); }
	public static void ShowWaiting(string text) { BPBFBBHMJBL(text); }
	public static void ShowWaiting() { BPBFBBHMJBL(); }
	public static void ShowBusy(string text) { BPBFBBHMJBL(text); }
	public static void ShowWaitingMessage(string text) { BPBFBBHMJBL(text); }
	public static void ShowLoading(string text) { BPBFBBHMJBL(text); }
	public static void ShowLoading() { BPBFBBHMJBL(); }
	public static void OnConnected() { BPBFBBHMJBL(); }
	public static void EndLoading() { BPBFBBHMJBL(); }
	public static void StartWaitDialog() { BPBFBBHMJBL(); }
	public static void ShowWaitDialog() { BPBFBBHMJBL(); }
	public static void ShowCountdown() { BPBFBBHMJBL(); }
	public static void ParseServerAddress() { BPBFBBHMJBL(); }
	public static void HideWaiting() { BPBFBBHMJBL(); }

	public static void CloseDialog()
	{
		// Only the reference is cleared. The shared MessageBox keeps its last text and buttons
		// until the next ShowBox overwrites them.
		dialog = null;
	}

	public static void EndDialog() { CloseDialog(); }
	public static void ResetScreens() { CloseDialog(); }
	public static void ResetScreen() { CloseDialog(); }
	public static void HideMenu() { CloseDialog(); }
	public static void CloseMenus() { CloseDialog(); }
	public static void CloseDialogs() { CloseDialog(); }
	public static void ClearDialogs() { CloseDialog(); }
	public static void ShowLoginBack() { CloseDialog(); }
	public static void ShowMainLayout() { CloseDialog(); }
	public static void ShowAltLayout() { CloseDialog(); }
	public static void CloseScreen() { CloseDialog(); }
	public static void PopScreen() { CloseDialog(); }
	public static void ReturnToPrevious() { CloseDialog(); }
	public static void CloseMessageBox() { CloseDialog(); }

	// ---- opening the session to the chosen server ----

	public static void OpenServerSession()
	{
		// The address and port are read from GameClient at call time, so a server must be chosen
		// first. Both are handed to the SessionClient instance's ScheduleConnectWithPort.
		SessionClient.GetInstanceG().ScheduleConnectWithPort(GameClient.ServerAddress, GameClient.ServerPort);
	}

	public static void StartConnect() { OpenServerSession(); }
	public static void Connect() { OpenServerSession(); }
	public static void ConnectToServer() { OpenServerSession(); }
	public static void Reconnect() { OpenServerSession(); }
	public static void ShowConnecting() { OpenServerSession(); }
	public static void ShowAutoLogin() { OpenServerSession(); }
	public static void PrepareLogin() { OpenServerSession(); }
	public static void LoadSavedLogin() { OpenServerSession(); }
	public static void ShowWaitScreen() { OpenServerSession(); }

	// The loaded server list ends by applying the saved selection.
	public static void RefreshMenu()
	{
		// The only step is LoadingScreen.ApplySavedSelection.
		LoadingScreen.ApplySavedSelection();
	}

	// ---- painting ----

	private static ScreenRenderer paint;
	/// <summary>
	/// The renderer is made on first read, and all six aliases return that one ScreenRenderer.
	/// </summary>
	public static ScreenRenderer SharedRenderer => paint ??= new ScreenRenderer();
	public static ScreenRenderer CommandBar => SharedRenderer;
	public static ScreenRenderer Frame => SharedRenderer;
	public static ScreenRenderer PanelFrame => SharedRenderer;
	public static ScreenRenderer FrameDrawer => SharedRenderer;
	public static ScreenRenderer Text => SharedRenderer;
	/// <summary>
	/// These two pass through static images held by ScreenRenderer and BeanSession; nothing is
	/// loaded here.
	/// </summary>
	public static PixelImage[] FrameImages => ScreenRenderer.ButtonImages;
	public static PixelImage CancelIcon => BeanSession.IconCancel;

	/// <summary>
	/// Both names return the same SettingsMenu.GetInstance() result.
	/// </summary>
	public static SettingsMenu Profile => SettingsMenu.GetInstance();
	public static SettingsMenu Options => SettingsMenu.GetInstance();

	/// <summary>
	/// Moves the painter back by its current offsets and clips to the whole screen.
	/// </summary>
	public static void ResetTranslate(UiPainter painter)
	{
		// The painter is moved by the negated values it reports, undoing its current offsets. The
		// clip is set only after that move, so it is laid out from (0, 0) and spans width by
		// height.
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, width, height);
	}

	public static void ResetTransform(UiPainter painter) { ResetTranslate(painter); }
	public static void BeginFrame(UiPainter painter) { ResetTranslate(painter); }
	public static void PrepareFrame(UiPainter painter) { ResetTranslate(painter); }

	// The background chosen for a screen: BackgroundKind keeps its kind.
	public static int BackgroundKind;

	public static void SetBackgroundKind(int kind)
	{
		// Only the kind is stored. Every alias below does nothing but this assignment.
		BackgroundKind = kind;
	}

	public static void ResetInput(int kind) { SetBackgroundKind(kind); }
	public static void ReleaseData(int kind) { SetBackgroundKind(kind); }
	public static void SetInputMode(int kind) { SetBackgroundKind(kind); }
	public static void ApplyResourceMode(int kind) { SetBackgroundKind(kind); }
	public static void LoadBackground(int kind) { SetBackgroundKind(kind); }
	public static void SwitchMode(int kind) { SetBackgroundKind(kind); }
	public static void CenterCamera(int kind) { SetBackgroundKind(kind); }

	public static void PaintBackdrop(UiPainter painter)
	{
		// The backdrop is drawn by the shared renderer; all three aliases draw the same thing.
		SharedRenderer.DrawBackdrop(painter);
	}

	public static void PaintBackground(UiPainter painter) { PaintBackdrop(painter); }
	public static void DrawBackground(UiPainter painter) { PaintBackdrop(painter); }
	public static void DrawOverlay(UiPainter painter) { PaintBackdrop(painter); }

	/// <summary>
	/// The two tables give the eight dot offsets, clockwise from straight up in screen coordinates
	/// where y grows downward. Index 0 is (0, -8), 2 is (8, 0), 4 is (0, 8) and 6 is (-8, 0).
	/// </summary>
	private static readonly int[] SpinX = { 0, 6, 8, 6, 0, -6, -8, -6 };
	private static readonly int[] SpinY = { -8, -6, 0, 6, 8, 6, 0, -6 };

	/// <summary>
	/// A ring of eight dots centred on (x, y); the bright dot moves on each update.
	/// </summary>
	public static void DrawSpinner(int x, int y, UiPainter painter)
	{
		for (int i = 0; i < SpinX.Length; i++)
		{
			// (frame / 2) % 8 picks the lit dot, so it advances one place every two frames and
			// wraps after sixteen. For example, frame 5 gives 2 % 8 = 2 and lights the dot at (x +
			// 8, y). The lit dot is white (0xFFFFFF) and the others grey (0x808080).
			painter.SetColorFromInt(i == frame / 2 % SpinX.Length ? 16777215 : 8421504);
			// Each dot is a 3x3 square shifted by -1 on both axes, so its middle pixel lands on
			// the offset point.
			painter.FillRect(x + SpinX[i] - 1, y + SpinY[i] - 1, 3, 3);
		}
	}

	public static void DrawLoadingIndicator(int x, int y, UiPainter painter) { DrawSpinner(x, y, painter); }

	/// <summary>
	/// A small arrow pointing down, its tip at (x, y + 4).
	/// </summary>
	public static void DrawSelectionArrow(int x, int y, UiPainter painter)
	{
		painter.SetColorFromInt(16777215);
		for (int row = 0; row < 5; row++)
		{
			// Row r starts at x - 4 + r and is 9 - 2r pixels wide. Row 0 spans x - 4 to x + 4, row
			// 2 spans x - 2 to x + 2, and row 4 is the single pixel at (x, y + 4).
			painter.FillRect(x - 4 + row, y + row, 9 - 2 * row, 1);
		}
	}

	// ---- images ----

	/// <summary>
	/// Loads "res/x{scale}" + path without its extension from the resources; null where there is
	/// no such picture.
	/// </summary>
	public static PixelImage LoadImage(string path)
	{
		string name = path;
		int dot = name.LastIndexOf('.');
		// An extension is cut only when the last dot comes after the last slash. "/ui/bg.png"
		// becomes "/ui/bg", while "/ui.v/bg" is kept whole. With no dot, -1 is never greater than
		// the slash index, so the name is unchanged.
		if (dot > name.LastIndexOf('/'))
		{
			name = name.Substring(0, dot);
		}
		try
		{
			// The name is appended as is, with no separator added, so it supplies its own leading
			// slash. With Scale 2, "/ui/bg.png" loads Main.res + "/x2/ui/bg".
			return PixelImage.LoadImageFromPath(global::Main.res + "/x" + UiPainter.Scale.ToString() + name);
		}
		catch (Exception)
		{
			// Any exception during loading yields null, so a missing picture and a failed load
			// look the same to callers.
			return null;
		}
	}

	public static PixelImage GetResource(string path) { return LoadImage(path); }
	public static PixelImage LoadBigImage(string path) { return LoadImage(path); }
	public static PixelImage LoadImageFromAssets(string path) { return LoadImage(path); }
	public static PixelImage LoadLabelImage(string path) { return LoadImage(path); }
	public static PixelImage LoadPanelImage(string path) { return LoadImage(path); }
	public static PixelImage LoadIconImage(string path) { return LoadImage(path); }
	public static PixelImage GetTextImage(string path) { return LoadImage(path); }
	public static PixelImage GetNamedImage(string path) { return LoadImage(path); }
	public static PixelImage LoadImageFromCache(string path) { return LoadImage(path); }
	public static PixelImage LoadImageAlt(string path) { return LoadImage(path); }
	public static PixelImage LoadImageRaw(string path) { return LoadImage(path); }
	public static PixelImage LoadImageResource(string path) { return LoadImage(path); }
	public static PixelImage LoadImageAsset(string path) { return LoadImage(path); }
	public static PixelImage LoadTexture(string path) { return LoadImage(path); }
	public static PixelImage CreateImage(string path) { return LoadImage(path); }

	// ---- text ----

	public static string CodeToText(int code) { return code.ToString(); }
	public static string CodeToDescription(int code) { return code.ToString(); }

	/// <summary>
	/// Trace lines written to the log while GameHelper.IsEnabled is set.
	/// </summary>
	public static void Debug(string text, int kind)
	{
		// The text goes to MathTables.LogStatus, the same sink ReadTutorial writes its stage and
		// step to. Every alias below routes here with its text and kind.
		MathTables.LogStatus(text);
	}

	public static void DebugMark(string text, int kind) { Debug(text, kind); }
	public static void DebugPrint(string text, int kind) { Debug(text, kind); }
	public static void DebugTrace(string text, int kind) { Debug(text, kind); }
	public static void Trace(string text, int kind) { Debug(text, kind); }
	public static void TraceDetail(string text, int kind) { Debug(text, kind); }
	public static void TraceItem(string text, int kind) { Debug(text, kind); }
	public static void LogStep(string text, int kind) { Debug(text, kind); }
	public static void LogMessage(string text, int kind) { Debug(text, kind); }
	public static void SetStatus(string text, int kind) { Debug(text, kind); }
	public static void PaintText(string text, int kind) { Debug(text, kind); }
	public static void BeginPaint(string text, int kind) { Debug(text, kind); }
	public static void ShowTitle(string text, int kind) { Debug(text, kind); }
	public static void ShowSubtitle(string text, int kind) { Debug(text, kind); }
	public static void ShowStatus(string text, int kind) { Debug(text, kind); }
	public static void SetClip(string text, int kind) { Debug(text, kind); }
	public static void SetTitle(string text, int kind) { Debug(text, kind); }
	public static void TriggerEvent(string text, int kind) { Debug(text, kind); }
}
