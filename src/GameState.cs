/*
 * The canvas of the game: one instance is made by GameClient (InitCanvas prepares it) and Main
 * drives it each frame. Update ticks the current screen (ShownScreen) and hands the frame's input
 * to the topmost layer: the popup menu, else the open dialog, else the open in-game panel, else the
 * screen itself. Paint draws the screen, the panels, the menu, the dialog and the banner in that
 * order. The input sinks fill the shared key and pointer state that the screens read. Many names
 * below are other names the callers use for the same thing; each group shares one field.
 */
using System;

public partial class GameState : IValueNotifier
{
	private static GameState instance;

	// ---- the instance made by GameClient ----

	public void InitCanvas()
	{
		instance = this;
		IsRunning = true;
		RefreshSize();
		now = GameHelper.CurrentUnixMillis();
		PointerInputEnabled = true;
		// The world's chat window sits where the panel's prompts do and gets its buttons once.
		ChatWindow chat = ChatWindow.GetPanelInstance();
		chat.InputBox.PosY = Height - 35 - chat.InputBox.Height;
		chat.BuildLayout();
		IsLowGraphics = SaveStorage.ReadFirstByteFromFile("lowGraphic") == 1;
		// The cosine and tangent tables the angle lookups read (the lucky-pick's paths among them).
		MathTables.BuildTrigTablesD();
		if (ScaledInputRouter.Instance != null)
		{
			ScaledInputRouter.Instance.SetSink(this);
		}
	}

	public void PrepareCanvas()
	{
		InitCanvas();
	}

	public static GameState GetInstance()
	{
		return instance;
	}

	public static GameState Main => instance;
	public static GameState Current => instance;
	public static GameState SharedInstance => instance;

	public static bool IsRunning;
	public static bool QuitOnPause;

	public static bool ShouldQuitOnPause()
	{
		return QuitOnPause;
	}

	public void Update()
	{
		RefreshSize();
		frame++;
		now = GameHelper.CurrentUnixMillis();
		TextBanner.TickCountdown();
		if (currentScreen != null)
		{
			currentScreen.UpdateRadarState();
		}
		if (Instance.IsOpen)
		{
			Instance.UpdateSelectionWrap();
			Instance.AnimateMenu();
		}
		else if (CurrentDialog != null)
		{
			CurrentDialog.UpdateAnimations();
		}
		else if (secondPanel != null && secondPanel.IsActive && secondPanel.Dialog != null && secondPanel.Dialog.IsActive)
		{
			// The side panel's prompt (a price for its own goods) takes the frame and the typed keys.
			secondPanel.Update();
			secondPanel.UpdateHudButtons();
		}
		else if (Client.IsActive || secondPanel != null && secondPanel.IsActive)
		{
			// A prompt of the shared chat window opened over the panel (the shop's "buy many")
			// takes the frame while it is open.
			if (Client.IsActive && !UpdateSharedChat())
			{
				Client.Update();
				// The panel's prompt takes the typed keys and the soft keys while it is open.
				Client.UpdateHudButtons();
			}
			if (secondPanel != null && secondPanel.IsActive)
			{
				secondPanel.Update();
			}
		}
		else if (currentScreen != null)
		{
			// The world's chat window (opened from a speech bubble) takes the typed keys while open.
			UpdateSharedChat();
			currentScreen.UpdateHover();
		}
		// A release and the click it ends are seen by one update only.
		if (IsPointerReleased)
		{
			IsPointerReleased = false;
			PointerPressed = false;
		}
	}

	/// <summary>
	/// Gives the typed keys to the shared chat window while it is open; false when it is closed.
	/// </summary>
	private static bool UpdateSharedChat()
	{
		ChatWindow chat = ChatWindow.GetPanelInstance();
		if (!chat.IsActive)
		{
			return false;
		}
		chat.UpdateChatInput();
		if (chat.IsActive && PendingKeyCode != 0)
		{
			chat.RefreshSendState(PendingKeyCode);
		}
		PendingKeyCode = 0;
		return true;
	}

	public void Paint(UiPainter painter)
	{
		if (currentScreen != null)
		{
			currentScreen.DrawHighlight(painter);
			ResetTranslate(painter);
			ChatWindow.GetPanelInstance().DrawChat(painter);
		}
		if (Client.IsActive)
		{
			Client.RenderScene(painter);
			ResetTranslate(painter);
			if (Client.Dialog != null)
			{
				Client.Dialog.DrawChat(painter);
			}
		}
		if (secondPanel != null && secondPanel.IsActive)
		{
			secondPanel.RenderScene(painter);
			ResetTranslate(painter);
			if (secondPanel.Dialog != null)
			{
				secondPanel.Dialog.DrawChat(painter);
			}
		}
		ResetTranslate(painter);
		if (Instance.IsOpen)
		{
			Instance.DrawItemsFlat(painter);
		}
		if (CurrentDialog != null)
		{
			CurrentDialog.Render(painter);
		}
		ResetTranslate(painter);
		TextBanner.DrawTextBelow(painter);
	}

	/// <summary>
	/// A typed key sets its slot in the pressed and held tables, is kept as PendingKeyCode for the
	/// panel's chat box, and goes to the open dialog or else to the current screen.
	/// </summary>
	public void OnKeyPressed(int keyCode)
	{
		PendingKeyCode = keyCode;
		SetKey(keyCode, true);
		if (CurrentDialog != null)
		{
			CurrentDialog.SetKeyFlags(keyCode);
		}
		else if (currentScreen != null)
		{
			currentScreen.HandleDrag(keyCode);
		}
	}

	public void KeyReleased(int keyCode)
	{
		SetKey(keyCode, false);
	}

	public void OnPointerPressed(int x, int y)
	{
		SetPointer(x, y);
		pressX = x;
		pressY = y;
		for (int i = 0; i < pointerHistory.Length; i++)
		{
			pointerHistory[i].x = x;
			pointerHistory[i].y = y;
		}
		IsPointerHeld = true;
		PointerPressed = true;
		IsPointerReleased = false;
		IsPointerDragged = false;
	}

	public void PointerDragged(int x, int y)
	{
		SetPointer(x, y);
		if (Math.Abs(x - pressX) > DragSlop || Math.Abs(y - pressY) > DragSlop)
		{
			IsPointerDragged = true;
			PointerPressed = false;
		}
	}

	public void OnPointerReleased(int x, int y)
	{
		SetPointer(x, y);
		IsPointerHeld = false;
		IsPointerDragged = false;
		IsPointerReleased = true;
	}

	public void PointerMoved(int x, int y)
	{
		px = x;
		py = y;
	}

	/// <summary>
	/// The wheel steps the lists the way the up and down keys do.
	/// </summary>
	public void ScrollMouse(int delta)
	{
		if (delta > 0)
		{
			keys[global::Main.isPC ? 21 : 2] = true;
		}
		else if (delta < 0)
		{
			keys[global::Main.isPC ? 22 : 8] = true;
		}
	}

	// ScaledInputRouter relays input to its sink under these names.
	public void ReceiveValueA(int value) { OnKeyPressed(value); }
	public void ReceiveValueB(int value) { KeyReleased(value); }
	public void ReceiveValueC(int value) { ScrollMouse(value); }
	public void ReceiveValueD(int value) { OnKeyPressed(value); }
	public void ReceivePairA(int x, int y) { OnPointerPressed(x, y); }
	public void ReceivePairB(int x, int y) { PointerDragged(x, y); }
	public void ReceivePairC(int x, int y) { OnPointerReleased(x, y); }
	public void ReceivePairD(int x, int y) { PointerMoved(x, y); }
	public void ReceivePainter(UiPainter painter) { Paint(painter); }
	public void ReceivePainterAlt(UiPainter painter) { Paint(painter); }

	/// <summary>
	/// The buttons bound to the canvas sit in its dialogs: any of them closes the dialog, 8885
	/// also leaves the game, and the one-field popup's Accept (88829, 127) sends its id and text.
	/// </summary>
	public void Notify(int commandId, object payload)
	{
		if (commandId == 88829 || commandId == 127)
		{
			GameClient3.GetInstance().SendPopupAnswer((int)payload, Dialog.Layout.GetText());
		}
		CloseDialog();
		if (commandId == 8885)
		{
			global::Main.exit();
		}
	}

	// The callers set a flag and then hand the canvas the screen to open.
	private bool switching;
	public bool IsEnteringGame { get => switching; set => switching = value; }
	public bool IsBusy { get => switching; set => switching = value; }
	public bool IsSwitching { get => switching; set => switching = value; }
	public bool IsFromLogin { get => switching; set => switching = value; }

	public void OpenScreen(MenuItem2 screen)
	{
		CloseDialog();
		screen.Enter();
	}

	public void StartLogin(MenuItem2 screen) { OpenScreen(screen); }
	public void ReturnToScreen(MenuItem2 screen) { OpenScreen(screen); }
	public void SwitchToScreen(MenuItem2 screen) { OpenScreen(screen); }
	public void ShowScreen(MenuItem2 screen) { OpenScreen(screen); }
	public void OpenShopScreen(MenuItem2 screen) { OpenScreen(screen); }

	// ---- screen size, frame counter and clock ----

	private static int width;
	private static int height;

	private static void RefreshSize()
	{
		width = UnityEngine.Screen.width / UiPainter.Scale;
		height = UnityEngine.Screen.height / UiPainter.Scale;
	}

	public static int Width => width;
	public static int ScreenWidth => width;
	public static int screenWidth => width;
	public static int logicalWidth => width;
	public static int MistakeCount => width;
	public static int Height => height;
	public static int ScreenHeight => height;
	public static int screenHeight => height;
	public static int ViewHeight => height;
	public static int viewportHeight => height;
	public static int HalfScreenWidth => width / 2;
	public static int HalfWidth => width / 2;
	public static int CenterX => width / 2;
	public static int ExtraOffset => width / 2;
	public static int OriginX => width / 2;
	public static int AnchorX => width / 2;
	public static int DefaultMode => width / 2;
	public static int HalfScreenHeight => height / 2;
	public static int HalfHeight => height / 2;
	public static int CenterY => height / 2;
	public static int HeaderHeight => height / 2;
	public static int OriginY => height / 2;
	public static int AnchorY => height / 2;
	public static int DefaultTarget => height / 2;

	private static int frame;
	public static int FrameCount => frame;
	public static int FrameCounter => frame;
	public static int GameTick => frame;
	public static int TickCount => frame;

	private static long now;
	public static long CurrentTime => now;

	// One time mark the login screens stamp before they act.
	public static long NextActionTime;
	public static long LastInputTime { get => NextActionTime; set => NextActionTime = value; }
	public static long LoginTimestamp { get => NextActionTime; set => NextActionTime = value; }
	public static long LastLoginTime { get => NextActionTime; set => NextActionTime = value; }
	public static long ConnectDeadline { get => NextActionTime; set => NextActionTime = value; }

	// ---- settings and modes ----

	// Pointer (touch or mouse) input is on.
	public static bool PointerInputEnabled;
	public static bool IsTouch => PointerInputEnabled;
	public static bool IsTouchScreen => PointerInputEnabled;
	public static bool IsTouchMode => PointerInputEnabled;
	public static bool IsTouchDevice => PointerInputEnabled;
	public static bool IsTouchInput => PointerInputEnabled;
	public static bool IsPortrait => PointerInputEnabled;
	public static bool IsLandscape => PointerInputEnabled;
	public static bool IsSmallScreen => PointerInputEnabled;
	public static bool IsCompactLayout => PointerInputEnabled;
	public static bool IsHighRes => PointerInputEnabled;
	public static bool IsHighResolution => PointerInputEnabled;
	public static bool UseAltLayout => PointerInputEnabled;
	public static bool IsPointerMode => PointerInputEnabled;
	public static bool HasPointerEvent => PointerInputEnabled;
	public static bool HasPointerInput => PointerInputEnabled;
	public static bool ChatKeyPressed => PointerInputEnabled;
	public static bool IsLocked => PointerInputEnabled;
	public static bool ResetPending => PointerInputEnabled;
	public static bool IsOfflineMode => PointerInputEnabled;

	// The low-graphics setting, read from the saved "lowGraphic" byte when the canvas starts; the
	// settings menu writes the byte and asks for a restart.
	public static bool IsLowGraphics;
	public static bool IsLowQuality => IsLowGraphics;
	public static bool IsPaused => IsLowGraphics;
	public static bool IsInventoryOpen => IsLowGraphics;
	public static bool LowDetail => IsLowGraphics;
	public static bool HideEntities => IsLowGraphics;
	public static bool SkipAnimations => IsLowGraphics;

	public static bool IsSoundOn = true;
	public static bool IsSoundEnabled => IsSoundOn;
	public static bool IsMusicOn = true;

	public static bool IsLoadingMap;
	public static bool IsPendingLogin { get => IsLoadingMap; set => IsLoadingMap = value; }
	public static bool IsTransitioning { get => IsLoadingMap; set => IsLoadingMap = value; }

	public static bool EffectFlag;
	public static bool PendingConfirm;
	public static int ScrollY;

	// Vertical offset applied when sprites and layers are drawn.
	public static int PaintOffsetY;
	public static int YOffset => PaintOffsetY;
	public static int BounceOffset => PaintOffsetY;
	public static int VerticalShift => PaintOffsetY;
	public static int LayerOffsetY => PaintOffsetY;
	public static int ZoomLevel => PaintOffsetY;
	public static int ShakeOffsetY => PaintOffsetY;
	public static int GroundOffset => PaintOffsetY;
	public static int VerticalOffset => PaintOffsetY;
	public static int ScrollOffsetY => PaintOffsetY;
	public static int BubbleOffset => PaintOffsetY;

	// Positions of the background's drifting clouds (Sprite.BgDepth of them are used).
	public static int[] LabelX = new int[5];
	public static int[] LabelXs => LabelX;
	public static int[] BackgroundX => LabelX;
	public static int[] LabelY = new int[5];
	public static int[] LabelYs => LabelY;
}
