/*
 * Sets up one client object that installs itself in static slots, creates the input router and a
 * fresh GameState, attaches the shared GameMessageHandler to both network clients, and prepares
 * the loading screen. The constructor always takes the InitializeServicesZeta path. Each
 * Initialize variant follows the same order and differs only in its accessors, handler setters,
 * error-reporting flag, GameState setup call and loading-screen steps. The HandleClient methods
 * branch on Main.typeClient: they either run a GameHelper routine, or they set a GameState flag,
 * release memory and leave through Main.exit or Main.RequestAutoQuit.
 */
using UnityEngine;

public class GameClient
{
	/// <summary>
	/// Construction runs the full InitializeServicesZeta setup, so creating a GameClient
	/// immediately overwrites Instance and Session and replaces GameState.ShownScreen.
	/// </summary>
	public GameClient()
	{
		this.InitializeServicesZeta();
	}

	/// <summary>
	/// Order matters here: Session must hold the new GameState before InitCanvas is called on it,
	/// and the static LoadingScreen steps run before a new LoadingScreen is stored in
	/// GameState.ShownScreen. Calling this again replaces the router, Session and loading screen
	/// with new objects.
	/// </summary>
	public void InitializeCoreServices()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetSharedInstance().SetHandlerC(GameMessageHandler.GetInstance());
		GameClient2.GetDefaultClient().AttachHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.InitCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	/// <summary>
	/// Follows the same sequence through GetInstanceG, SetHandler and RegisterHandler, with the
	/// logo prompt and ResetTickCount; this is the path the constructor takes.
	/// </summary>
	public void InitializeServicesZeta()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceG().SetHandler(GameMessageHandler.GetInstance());
		GameClient2.GetSharedClient().RegisterHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.InitCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	/// <summary>
	/// One of only two variants that turn GameClient2.ReportErrors on. It also prepares the session
	/// with PrepareCanvas instead of InitCanvas.
	/// </summary>
	public void InitializeServicesWithFlag()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceG().SetHandlerE(GameMessageHandler.GetInstance());
		GameClient2.GetGlobalClient().BindHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = true;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.PrepareCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	/// <summary>
	/// Reaches both clients through GetInstance and registers the handler as a listener, leaving
	/// error reporting off.
	/// </summary>
	public void InitializeServicesBeta()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstance().SetHandlerB(GameMessageHandler.GetInstance());
		GameClient2.GetInstance().SetListener(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.InitCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	public void InitializeServicesDelta()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceG().SetHandler2(GameMessageHandler.GetInstance());
		GameClient2.GetGlobalClient().SetListener(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.PrepareCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	/// <summary>
	/// The other variant that enables ReportErrors. Its loading screen starts through
	/// StartAtTickOne.
	/// </summary>
	public void InitializeServicesEpsilon()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceB().SetHandlerB(GameMessageHandler.GetInstance());
		GameClient2.GetSession().AttachHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = true;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.PrepareCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	public void InitializeServicesTheta()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceB().SetHandlerC(GameMessageHandler.GetInstance());
		GameClient2.GetMainClient().AttachHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.PrepareCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	public void InitializeServicesEta()
	{
		GameClient.Instance = this;
		ScaledInputRouter.Instance = new ScaledInputRouter();
		SessionClient.GetInstanceG().SetHandlerC(GameMessageHandler.GetInstance());
		GameClient2.GetGlobalClient().AttachHandler(GameMessageHandler.GetInstance());
		GameClient2.ReportErrors = false;
		GameClient.Instance = this;
		GameClient.Session = new GameState();
		GameClient.Session.PrepareCanvas();
		LoadingScreen.SetLogoPrompt();
		LoadingScreen.ResetTickCount();
		GameState.ShownScreen = new LoadingScreen();
	}

	/// <summary>
	/// When Main.typeClient is 6, only GameHelper.ReservedNine runs and nothing else changes. For
	/// any other value, for example 3, QuitOnPause is cleared, memory is released and
	/// CloseApplication ends through Main.exit.
	/// </summary>
	public void HandleClientSixExit()
	{
		if (Main.typeClient == 6)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = false;
		GameHelper.ReleaseMemory();
		this.CloseApplication();
	}

	/// <summary>
	/// Has the same shape keyed on type 4, but the flag is set to true before leaving through
	/// QuitFromPanel. HandleClientFourAlt below repeats it step for step.
	/// </summary>
	public void HandleClientFour()
	{
		if (Main.typeClient == 4)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.QuitFromPanel();
	}

	public void HandleClientFourAlt()
	{
		if (Main.typeClient == 4)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.QuitFromPanel();
	}

	/// <summary>
	/// For type 0, ReservedNine runs. Otherwise the flag is set and control goes to
	/// ShowMainPanelBeta, which requests an automatic quit rather than calling Main.exit.
	/// </summary>
	public void HandleClientZeroAlt()
	{
		if (Main.typeClient == 0)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.ShowMainPanelBeta();
	}

	/// <summary>
	/// All six panel and screen methods here make the same single call, so picking one over another
	/// does not change behaviour.
	/// </summary>
	public void ShowMainPanel()
	{
		Main.RequestAutoQuit();
	}

	public void RetryMainDefault()
	{
		Main.RequestAutoQuit();
	}

	public void ShowMainScreen()
	{
		Main.RequestAutoQuit();
	}

	public void InvokeMainDefault()
	{
		Main.RequestAutoQuit();
	}

	public void ShowMainPanelBeta()
	{
		Main.RequestAutoQuit();
	}

	public void ShowMainPanelAlt()
	{
		Main.RequestAutoQuit();
	}

	/// <summary>
	/// Every Quit and Close method below likewise makes the same call to Main.exit.
	/// </summary>
	public void QuitGame()
	{
		Main.exit();
	}

	public void QuitFromMenu()
	{
		Main.exit();
	}

	public void QuitFromPanel()
	{
		Main.exit();
	}

	public void QuitFromDialog()
	{
		Main.exit();
	}

	public void CloseApplication()
	{
		Main.exit();
	}

	public void QuitFromHelp()
	{
		Main.exit();
	}

	/// <summary>
	/// Type 6 here runs ReservedNineteen, not the ReservedNine used by HandleClientSixExit. Other
	/// types clear the flag and request an auto quit instead of exiting.
	/// </summary>
	public void HandleClientSix()
	{
		if (Main.typeClient == 6)
		{
			GameHelper.ReservedNineteen();
			return;
		}
		GameState.QuitOnPause = false;
		GameHelper.ReleaseMemory();
		this.ShowMainPanelBeta();
	}

	public void HandleClientTwoLobby()
	{
		if (Main.typeClient == 2)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.ShowMainScreen();
	}

	/// <summary>
	/// Type 7 runs ReservedTwenty. Any other type sets the flag, releases memory and requests an
	/// auto quit through RetryMainDefault.
	/// </summary>
	public void HandleClientSeven()
	{
		if (Main.typeClient == 7)
		{
			GameHelper.ReservedTwenty();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.RetryMainDefault();
	}

	/// <summary>
	/// Type 5 runs ReservedNineteen. Otherwise the flag is cleared before the auto quit through
	/// InvokeMainDefault.
	/// </summary>
	public void HandleClientFive()
	{
		if (Main.typeClient == 5)
		{
			GameHelper.ReservedNineteen();
			return;
		}
		GameState.QuitOnPause = false;
		GameHelper.ReleaseMemory();
		this.InvokeMainDefault();
	}

	/// <summary>
	/// The message passed to SharedStateSyncer is the fixed prefix joined directly to the url with
	/// no separator. It is sent before the link is opened.
	/// </summary>
	public void OpenSa77Url(string url)
	{
		SharedStateSyncer.SyncSharedSlot006("SA77" + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Unlike the Open methods, the methods with MenuButton parameters only pass a fixed string to
	/// SharedStateSyncer and open no link.
	/// </summary>
	public static void LogHpInfo(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot102("HP : ");
	}

	/// <summary>
	/// Static, so it can run before any GameClient exists. The logged text is a font asset path
	/// with the url appended.
	/// </summary>
	public static void OpenFontAssetUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot062("/myfont/tahoma_7b_focus.png" + url);
		Application.OpenURL(url);
	}

	public static void OpenRegistrationUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot006("Đang đăng ký" + url);
		Application.OpenURL(url);
	}

	public static void LogSlashEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot105("/");
	}

	public static void LogEmptyEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot039("");
	}

	public static void LogStoryEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot039("tory");
	}

	public static void LogNewGameEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot039("New game");
	}

	public static void LogSendSmsEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot008("SEND SMS");
	}

	public static void LogPassEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot034("pass");
	}

	public static void LogAnalogEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot094("Nyalakan analog");
	}

	public static void LogMemoEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot042("Nhớ");
	}

	public void OpenChatBangUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot006("Chat bang" + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// The url is appended to a fixed profile address only for the logged text; OpenURL receives
	/// the bare url argument.
	/// </summary>
	public void OpenFacebookPageUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot078("https://www.facebook.com/sample.player/" + url);
		Application.OpenURL(url);
	}

	public void OpenAccountHelpUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot041("Didn't have account? Please" + url);
		Application.OpenURL(url);
	}

	public void OpenHpRecoveryUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot001("Hợp Thể Khi HP Dưới: " + url);
		Application.OpenURL(url);
	}

	public static void OpenPngUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot127(".png" + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Builds the same message in the same slot as OpenPlatformRequestUrl. This static form needs
	/// no Instance.
	/// </summary>
	public static void OpenPlatformUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot006("PLATFORM REQUEST: " + url);
		Application.OpenURL(url);
	}

	public void OpenPlatformRequestUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot006("PLATFORM REQUEST: " + url);
		Application.OpenURL(url);
	}

	public static void OpenAutoPeanUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot062("AutoPeanIsAutoSendPean" + url);
		Application.OpenURL(url);
	}

	public static void LogStarSlotEvent(string title, string message, MenuButton okButton, MenuButton cancelButton)
	{
		SharedStateSyncer.SyncSharedSlot094("STAR SLOT= ");
	}

	public void OpenSerialNumberUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot030("Serial number" + url);
		Application.OpenURL(url);
	}

	public static void OpenDoneInUrl(string url)
	{
		SharedStateSyncer.SyncSharedSlot029(" done in " + url);
		Application.OpenURL(url);
	}

	/// <summary>
	/// Type 2 runs ReservedNine. Other types set the flag and exit through QuitFromMenu, whereas
	/// HandleClientTwoLobby requests an auto quit instead.
	/// </summary>
	public void HandleClientTwo()
	{
		if (Main.typeClient == 2)
		{
			GameHelper.ReservedNine();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.QuitFromMenu();
	}

	/// <summary>
	/// Type 0 runs ReservedTwenty here, where HandleClientZeroAlt runs ReservedNine. Other types
	/// exit the application through QuitFromHelp.
	/// </summary>
	public void HandleClientZero()
	{
		if (Main.typeClient == 0)
		{
			GameHelper.ReservedTwenty();
			return;
		}
		GameState.QuitOnPause = true;
		GameHelper.ReleaseMemory();
		this.QuitFromHelp();
	}

	/// <summary>
	/// Static connection settings shared by every instance and fixed when the class loads; no
	/// method in this class assigns them.
	/// </summary>
	public static string ServerAddress = "203.0.113.23";

	public static string StatusText;

	public static int ServerPort = 14445;

	public static int RetryCount;

	public static string ClientVersion = "2.3.7";

	public static int ClientBuild = 237;

	public static sbyte ClientCode;

	public static int ConnectionTimeout;

	/// <summary>
	/// Every Initialize call assigns a new GameState here, so any reference taken to an earlier
	/// Session keeps pointing to the old object.
	/// </summary>
	public static GameState Session;

	/// <summary>
	/// Holds whichever GameClient ran an Initialize method most recently.
	/// </summary>
	public static GameClient Instance;

	public static bool IsOnline;

	public static bool IsPaused;
}
