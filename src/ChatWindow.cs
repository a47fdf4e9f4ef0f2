/*
 * Holds one shared chat input window that collects a line of text and hands it, with the current
 * channel name, to an IValueStore listener. The Show and Open methods set the channel or title,
 * choose per-platform keyboard settings, and decide whether the window becomes active. On non-PC
 * platforms most of them open a native keyboard whose ConfirmButton or CancelButton callback later
 * delivers the text. BuildLayout must run before any method that reads ClearButton, ConfirmButton
 * or CancelButton, because the constructor leaves them null. While active, UpdateChatInput runs
 * each frame, DrawChat paints the window, and button presses arrive through Notify as 8000 (send)
 * or 8001 (clear or close).
 */
using System;

public class ChatWindow : IValueNotifier
{
	/// <summary>
	/// The single shared object, created on first use by any of the Get...Instance accessors; every
	/// accessor returns this same object.
	/// </summary>
	private static ChatWindow instance;

	public TextInputField InputBox;

	/// <summary>
	/// Window-level switch that gates UpdateChatInput and DrawChat; it is separate from
	/// InputBox.IsActive, and some Show methods set the two differently.
	/// </summary>
	public bool IsActive;

	/// <summary>
	/// Receives each message through SetValue(text, ChannelName). Notify 8001 calls Flush on it
	/// without a null check, so a listener must be set before a clear press on an empty box.
	/// </summary>
	public IValueStore Listener;

	/// <summary>
	/// Unix milliseconds of the last accepted 8000 send; it starts at 0, so the first send passes
	/// the 1000 ms check.
	/// </summary>
	private long lastSendTime;

	public MenuButton SendButton;

	/// <summary>
	/// ConfirmButton and CancelButton are never positioned or drawn; they only carry the
	/// OnConfirmText and OnCancelText callbacks that native keyboards invoke.
	/// </summary>
	public MenuButton ConfirmButton;

	public MenuButton ClearButton;

	public MenuButton CloseButton;

	/// <summary>
	/// Frame rectangle computed by BuildLayout and read by DrawChat.
	/// </summary>
	private int x;

	private int y;

	private int width;

	private int height;

	private bool inputChanged;

	public MenuButton CancelButton;

	public int SavedY;

	public int SavedX;

	/// <summary>
	/// Subtracted from the frame top in DrawChat on every platform except Windows Phone.
	/// </summary>
	public int BottomMargin;

	public string ChannelName;

	/// <summary>
	/// Used as the native keyboard title and drawn before ChannelName on PC. ShowChatHidden,
	/// ShowChatWithPrefix and ShowChatWithTitle replace it.
	/// </summary>
	public string TitlePrefix = "Chat ";

	public ChatWindow()
	{
		InputBox = new TextInputField();
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		InputBox.EmptyHint = "chat";
		if (Main.isWindowsPhone)
		{
			InputBox.Placeholder = InputBox.EmptyHint;
		}
		// The box spans GameState.Width minus 6, capped at 250 on PC, and PosX centres it.
		// For example, with 800 on PC the width becomes 250 and PosX is 400 - 125 = 275.
		InputBox.Width = GameState.Width - 6;
		if (Main.isPC && InputBox.Width > 250)
		{
			InputBox.Width = 250;
		}
		InputBox.Height = MenuItem2.SelectionIndex + 2;
		InputBox.PosX = GameState.Width / 2 - InputBox.Width / 2;
		InputBox.IsActive = true;
		// Messages are limited to 80 characters.
		InputBox.SetMaxLength(80);
	}

	public static ChatWindow GetInstance()
	{
		if (instance == null)
		{
			return instance = new ChatWindow();
		}
		return instance;
	}

	public void OnFocusLost()
	{
	}

	public static ChatWindow GetSharedInstance()
	{
		if (instance == null)
		{
			return instance = new ChatWindow();
		}
		return instance;
	}

	public void OnPhoneRefresh()
	{
	}

	/// <summary>
	/// Feeds firstKey into the box first. It stores the listener and activates the window only if
	/// that key produced text and GameState.CurrentDialog is null; otherwise the typed key stays in
	/// the box and nothing else changes.
	/// </summary>
	public void OpenChatTab(int firstKey, IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = true;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		InputBox.HandleTextKey(firstKey);
		if (!InputBox.GetText().Equals("") && GameState.CurrentDialog == null)
		{
			Listener = listener;
			IsActive = true;
		}
	}

	public void ActivateChat()
	{
		InputBox.SetText("");
		IsActive = true;
	}

	public void DeactivateChat()
	{
		InputBox.SetText("");
		IsActive = false;
	}

	/// <summary>
	/// Stores the listener unconditionally. On non-PC it opens a numeric keyboard bound to
	/// CancelButton, so the entered text goes through OnCancelText, which sends it and closes the
	/// window.
	/// </summary>
	public void ShowChatPreview(IValueStore listener, string channelName)
	{
		InputBox.SetFocus(true);
		ChannelName = channelName;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = true;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenNumericKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", CancelButton);
				InputBox.SetFocus(true);
			}
		}
		// The text always ends empty, whether or not the window was activated.
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	/// <summary>
	/// Native-keyboard result bound to ConfirmButton. It sends the text without the 1000 ms
	/// throttle and leaves IsActive unchanged, so the window stays open; Listener must be set.
	/// </summary>
	private void OnConfirmText(string text)
	{
		InputBox.IsDisabled = false;
		InputBox.SetText(text);
		Listener.SetValue(text, ChannelName);
		InputBox.SetText("");
		ClearButton.Label = GameCommandMenu.DismissLabel;
	}

	/// <summary>
	/// Same flow as OpenChatTab, except both keyboard flags are turned off.
	/// </summary>
	public void OpenChat(int firstKey, IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		InputBox.HandleTextKey(firstKey);
		if (!InputBox.GetText().Equals("") && GameState.CurrentDialog == null)
		{
			Listener = listener;
			IsActive = true;
		}
	}

	/// <summary>
	/// Replaces the title and hint but leaves the window inactive. On non-PC the text arrives only
	/// through the keyboard's CancelButton callback.
	/// </summary>
	public void ShowChatHidden(IValueStore listener, string title, string hint)
	{
		InputBox.SetFocus(true);
		TitlePrefix = title;
		InputBox.EmptyHint = hint;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = false;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenSortKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", CancelButton);
				InputBox.SetFocus(false);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	public void OnPhoneUpdate()
	{
	}

	/// <summary>
	/// Keeps the existing TitlePrefix; only the channel and listener change.
	/// </summary>
	public void ShowChatNoTitle(IValueStore listener, string channelName)
	{
		InputBox.SetFocus(false);
		ChannelName = channelName;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = true;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = false;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenBuildingKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", CancelButton);
				InputBox.SetFocus(false);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	public void OnChatClosed()
	{
	}

	public void OnChatOpened()
	{
	}

	/// <summary>
	/// Stores the listener when the key produced text, but sets IsActive to false rather than true.
	/// </summary>
	public void OpenChatTabIdle(int firstKey, IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = true;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		InputBox.HandleTextKey(firstKey);
		if (!InputBox.GetText().Equals("") && GameState.CurrentDialog == null)
		{
			Listener = listener;
			IsActive = false;
		}
	}

	/// <summary>
	/// Activates the window while turning InputBox.IsActive off. The keyboard is bound to
	/// ConfirmButton, so text goes through OnConfirmText and the window stays open. Listener is
	/// left as previously set.
	/// </summary>
	public void OpenChatPaused(IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = true;
			InputBox.IsActive = false;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenStreetKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", ConfirmButton);
				InputBox.SetFocus(true);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastCharSafe();
		inputChanged = false;
	}

	/// <summary>
	/// Command ids match those given to SendButton (8000) and ClearButton (8001) in BuildLayout.
	/// </summary>
	public void Notify(int commandId, object payload)
	{
		switch (commandId)
		{
		case 8000:
			SharedStateSyncer.SyncSharedSlot048("perform chat 8000");
			if (Listener != null)
			{
				long now = GameHelper.CurrentUnixMillis();
				// Presses within 1000 ms of the last send are dropped, and the text stays in the
				// box. For example, a send at 10 000 followed by a press at 10 600 is ignored (600
				// < 1000); a press at 11 000 is accepted and becomes the new lastSendTime.
				if (now - lastSendTime >= 1000)
				{
					lastSendTime = now;
					Listener.SetValue(InputBox.GetText(), ChannelName);
					InputBox.SetText("");
					ClearButton.Label = GameCommandMenu.DismissLabel;
					InputBox.ClearNativeKeyboard();
				}
			}
			break;
		case 8001:
			SharedStateSyncer.SyncSharedSlot048("perform chat 8001");
			// An empty box closes the window and flushes the listener. Backspace then runs in
			// either case, so with text present the press only edits it.
			if (InputBox.GetText().Equals(""))
			{
				IsActive = false;
				Listener.Flush();
			}
			InputBox.Backspace();
			break;
		}
	}

	public static ChatWindow GetWindowInstance()
	{
		if (instance == null)
		{
			return instance = new ChatWindow();
		}
		return instance;
	}

	/// <summary>
	/// Buttons are created with this window as their notifier, which routes their presses to
	/// Notify. The frame is 20 wider and 26 taller than the box, starts 18 above it and is centred
	/// horizontally. Any later width cap keeps x, so the frame stays left-anchored.
	/// </summary>
	public void BuildLayout()
	{
		SendButton = new MenuButton(GameCommandMenu.SendLabel, this, 8000, null, 1, GameState.Height - MenuItem2.OffsetY + 1);
		ClearButton = new MenuButton(GameCommandMenu.ClearLabel, this, 8001, null, GameState.Width - 70, GameState.Height - MenuItem2.OffsetY + 1);
		CloseButton = null;
		width = InputBox.Width + 20;
		height = InputBox.Height + 26;
		x = GameState.Width / 2 - width / 2;
		y = InputBox.PosY - 18;
		if (Main.isPC && width > 320)
		{
			width = 320;
		}
		SendButton.PositionX = x;
		// Places Clear 68 in from the frame's right edge, with Send at its left edge.
		ClearButton.PositionX = x + width - 68;
		// When GameState.PointerInputEnabled is set, the box moves up 5, the frame grows 20 upward and 30
		// taller, and both buttons sit side by side around the horizontal centre, 5 apart, at
		// GameState.Height - 30.
		if (GameState.PointerInputEnabled)
		{
			InputBox.PosY -= 5;
			y -= 20;
			height += 30;
			SendButton.PositionX = GameState.Width / 2 - 68 - 5;
			ClearButton.PositionX = GameState.Width / 2 + 5;
			SendButton.PositionY = GameState.Height - 30;
			ClearButton.PositionY = GameState.Height - 30;
		}
		// New callback buttons are built on every call, so a keyboard opened before a rebuild
		// still holds the old button objects.
		ConfirmButton = new MenuButton();
		MessageHandler confirmHandler = new MessageHandler(OnConfirmText);
		ConfirmButton.ActionCallback = confirmHandler;
		CancelButton = new MenuButton();
		CancelButton.ActionCallback = new MessageHandler(OnCancelText);
		SavedY = InputBox.PosY;
		SavedX = GameState.Height / 2 - 2 * InputBox.Height;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
	}

	/// <summary>
	/// Runs every frame but returns at once when inactive. InputBox.IsDisabled acts as a submit
	/// signal: the text is sent without the throttle and the box is cleared, so Listener must be
	/// set.
	/// </summary>
	public void UpdateChatInput()
	{
		if (!IsActive)
		{
			return;
		}
		InputBox.UpdateTimersSlow();
		if (Main.isWindowsPhone)
		{
			OnPhoneRefresh();
		}
		if (InputBox.IsDisabled)
		{
			InputBox.IsDisabled = false;
			Listener.SetValue(InputBox.GetText(), ChannelName);
			InputBox.SetText("");
			ClearButton.Label = GameCommandMenu.DismissLabel;
		}
		// Key flags are read only on PC. Because non-PC already returned, the ternary below always
		// clears index 25.
		if (!Main.isPC)
		{
			return;
		}
		// Flag 15 presses Send only when there is text, and flag 14 presses Clear. Each flag is
		// reset after handling, so one raised flag acts once.
		if (GameState.KeyPressed[15])
		{
			if (SendButton != null && InputBox.GetText() != "")
			{
				SendButton.RefreshAndNotifyCalm();
			}
			GameState.KeyPressed[15] = false;
			GameState.KeyPressed[(!Main.isPC) ? 5 : 25] = false;
		}
		if (GameState.KeyPressed[14])
		{
			if (ClearButton != null)
			{
				ClearButton.RefreshAndNotifyCalm();
			}
			GameState.KeyPressed[14] = false;
		}
	}

	/// <summary>
	/// The window stays inactive while InputBox is active, and the keyboard is bound to
	/// ConfirmButton. This is the only method that sets inputChanged to true. Listener is left
	/// unchanged.
	/// </summary>
	public void ShowChatPersistent(IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = true;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = false;
			InputBox.IsActive = true;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenCorrectedKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", ConfirmButton);
				InputBox.SetFocus(false);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = true;
	}

	public void ClearAndDeactivate()
	{
		InputBox.SetText("");
		IsActive = false;
	}

	public static ChatWindow GetPanelInstance()
	{
		if (instance == null)
		{
			return instance = new ChatWindow();
		}
		return instance;
	}

	/// <summary>
	/// Unlike the other Show methods, this one opens the note keyboard only when Main.isPC is true.
	/// </summary>
	public void ShowChatWithPrefix(IValueStore listener, string title, string hint)
	{
		bool expected = true;
		InputBox.SetFocus(false);
		TitlePrefix = title;
		InputBox.EmptyHint = hint;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = true;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = false;
			if (Main.isPC == expected)
			{
				KeyboardInputController.OpenNoteKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", CancelButton);
				InputBox.SetFocus(false);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	/// <summary>
	/// Keys are typed only while active, but the Clear label is refreshed every call: DismissLabel
	/// for an empty box, ClearLabel when it has text.
	/// </summary>
	public void RefreshSendState(int keyCode)
	{
		if (IsActive)
		{
			InputBox.HandleTextKey(keyCode);
		}
		if (InputBox.GetText().Equals(""))
		{
			ClearButton.Label = GameCommandMenu.DismissLabel;
		}
		else
		{
			ClearButton.Label = GameCommandMenu.ClearLabel;
		}
	}

	public static ChatWindow GetChatInstance()
	{
		if (instance == null)
		{
			return instance = new ChatWindow();
		}
		return instance;
	}

	/// <summary>
	/// Nothing is drawn on iPhone or while inactive. Windows Phone gets a full-width frame starting
	/// 5 above the box; other platforms use the BuildLayout rectangle moved up by BottomMargin. The
	/// title and buttons appear only on PC, with the title 12 above the box, or 17 when PointerInputEnabled
	/// is set.
	/// </summary>
	public void DrawChat(UiPainter painter)
	{
		if (IsActive && !Main.isIPhone)
		{
			int frameY = ((!Main.isWindowsPhone) ? (y - BottomMargin) : (InputBox.PosY - 5));
			int frameX = ((!Main.isWindowsPhone) ? x : 0);
			int frameWidth = ((!Main.isWindowsPhone) ? width : GameState.Width);
			MenuItem.DrawGridFrame(painter, frameX, frameY, frameWidth, height, -1, true);
			if (Main.isPC)
			{
				TextRenderer.IPAMANGHCEM.DrawCaption(painter, TitlePrefix + ChannelName, InputBox.PosX, InputBox.PosY - ((!GameState.PointerInputEnabled) ? 12 : 17), 0);
				GameState.SharedRenderer.PCHBBIDLNGI(painter, SendButton, CloseButton, ClearButton);
			}
			InputBox.DrawInputField(painter);
		}
	}

	/// <summary>
	/// Same as OpenChatPaused but opens a decimal keyboard and turns off cursor blink. Listener is
	/// left unchanged.
	/// </summary>
	public void ShowChatDefault(IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = true;
			InputBox.IsActive = false;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenDecimalKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", ConfirmButton);
				InputBox.SetFocus(false);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	/// <summary>
	/// Same flow as ShowChatPreview, but it also replaces the title and the empty hint.
	/// </summary>
	public void ShowChatWithTitle(IValueStore listener, string title, string hint)
	{
		InputBox.SetFocus(true);
		TitlePrefix = title;
		InputBox.EmptyHint = hint;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = true;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenNumericKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", CancelButton);
				InputBox.SetFocus(true);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}

	public void OnChatRefresh()
	{
	}

	/// <summary>
	/// Sends the text when a listener exists, then always closes the window, even when no listener
	/// is set.
	/// </summary>
	private void OnCancelText(string text)
	{
		InputBox.IsDisabled = false;
		if (Listener != null)
		{
			InputBox.SetText(text);
			Listener.SetValue(text, ChannelName);
			InputBox.SetText("");
			InputBox.ClearNativeKeyboard();
			if (ClearButton != null)
			{
				ClearButton.RefreshAndNotifyCalm();
			}
		}
		IsActive = false;
	}

	/// <summary>
	/// Activates both the window and the box, with the given listener and channel.
	/// </summary>
	public void OpenChat(IValueStore listener, string channelName)
	{
		ClearButton.Label = GameCommandMenu.DismissLabel;
		ChannelName = channelName;
		Listener = listener;
		if (Main.isWindowsPhone)
		{
			InputBox.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			InputBox.CursorBlinkEnabled = false;
		}
		if (GameState.CurrentDialog == null)
		{
			IsActive = true;
			InputBox.IsActive = true;
			if (!Main.isPC)
			{
				KeyboardInputController.OpenNumericKeyboard(TitlePrefix, KeyboardInputController.KeyboardCharLimit, "", ConfirmButton);
				InputBox.SetFocus(true);
			}
		}
		InputBox.SetText("");
		InputBox.DeleteLastChar();
		inputChanged = false;
	}
}
