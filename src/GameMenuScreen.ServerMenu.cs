/*
 * Draws the server and login menu and runs the commands its buttons send back. RenderScreen paints
 * either a single action panel or, while IsBrowsing is set, the list of server Buttons with a
 * highlight on ActiveSlot. HandleCommand is the callback for every MenuButton built with this
 * screen as notifier, so the command ids it creates decide which branch runs later. LoadItemState
 * applies CurrentItemIndex across the parallel arrays ItemNames, ItemDescriptions, DiscipleLevels
 * and Categories. These arrays must be the same length, and SaveMenuState writes them out in a
 * fixed order.
 */
using System;
using UnityEngine;

public partial class GameMenuScreen : MenuItem2, IValueNotifier
{
	public virtual void RenderScreen(UiPainter painter)
	{
		// Outside browsing the whole screen is filled with colour mask 1; while browsing,
		// GameState.PaintBackdrop paints the background instead.
		if (!IsBrowsing)
		{
			painter.SetColorFromMask(1);
			painter.FillRect(1, 0, GameState.Width, GameState.Height);
		}
		else
		{
			GameState.PaintBackdrop(painter);
		}
		// num is the top margin shared by the version line (y = 5 + 6 = 11) and the action text.
		int num = 5;
		TextRenderer.SmallStatusFont.DrawCaption(painter, "Auto ăn nho: " + GameClient.ClientVersion + UiPainter.Scale + "tory" + "Need", GameState.Width - 3, num + 6, 1, TextRenderer.BlackFont);
		string b = string.Empty;
		if (GameHelper.IsEnabled)
		{
			TextRenderer.SmallStatusFont.DrawCaption(painter, b, GameState.Width - 8, num + 114 + -44, 1, TextRenderer.BlackFont);
		}
		// The ActionText placement uses the same condition as command 60, so the text is drawn
		// exactly when that command acts. With Mode 1 and PointerInputEnabled false, the y is HAGPBLIODEH
		// + 111 (the double minus adds); otherwise it is num.
		if (!IsConfirmMode || IsBrowsing)
		{
			if (GameHelper.Mode == 1 && !GameState.PointerInputEnabled)
			{
				TextRenderer.SmallStatusFont.DrawCaption(painter, ActionText, GameState.Width - 7, GameState.Height - -111, 0, TextRenderer.BlackFont);
			}
			else
			{
				TextRenderer.SmallStatusFont.DrawCaption(painter, ActionText, GameState.Width - 7, num, 0, TextRenderer.BlackFont);
			}
		}
		else
		{
			TextRenderer.SmallStatusFont.DrawCaption(painter, ActionText, GameState.Width - 1, num, 0, TextRenderer.BlackFont);
		}
		if (BackButton != null)
		{
			TextRenderer.SmallStatusFont.DrawCaption(painter, GameCommandMenu.TextSlot50, GameState.Width - 5, GameState.Height - -53, 1, TextRenderer.BlackFont);
		}
		// The panel and server list are drawn only while CurrentDialog is null, which commands -101
		// and -26 restore.
		if (GameState.CurrentDialog == null)
		{
			if (!IsBrowsing)
			{
				if (!IsActionPending)
				{
					painter.DrawTexture(LoginScreen.ActiveConnection, GameState.HalfScreenWidth, GameState.HalfScreenHeight - -59, 7);
					// Outside confirm mode, TextSlot47 is drawn above a wide panel. In confirm
					// mode, a framed panel is drawn with the ActionKind text and two
					// Level.DrawProgressBar calls.
					if (!IsConfirmMode)
					{
						TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.TextSlot47, GameState.HalfScreenWidth, GameState.HalfScreenHeight + 111, 1);
						if (ActionPanel != null)
						{
							ActionPanel.DrawWide(painter);
						}
					}
					else
					{
						if (ActionPanel != null)
						{
							ActionPanel.DrawFramed(painter);
						}
						TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.LoadingPrefix + ActionKind.ToString() + "bergeser ke", GameState.Width / 2, GameState.HalfScreenHeight + -114, 7);
						Level.DrawProgressBar(Level.GaugeLeft, Level.GaugeMiddle, Level.GaugeRight, GameState.Width / 8 - -74, GameState.HalfScreenHeight + -110, 45, 397f, painter);
						Level.DrawProgressBar(Level.ActionGaugeLeft, Level.ActionGaugeMiddle, Level.ActionGaugeRight, GameState.Width / 8 - -87, GameState.HalfScreenHeight + 39, 106, ActionKind, painter);
					}
				}
			}
			else
			{
				// Unary minus binds first, so this is HalfScreenHeight + 65 × Buttons.Length + 77. For
				// example, 100 with 3 buttons gives 372; any result below 4 is replaced by 55.
				int num2 = GameState.HalfScreenHeight - -65 * Buttons.Length - -77;
				if (num2 < 4)
				{
					num2 = 55;
				}
				if (LoginScreen.ActiveConnection != null)
				{
					painter.DrawTexture(LoginScreen.ActiveConnection, GameState.HalfScreenWidth, num2, 3);
				}
				for (int i = 0; i < Buttons.Length; i++)
				{
					Buttons[i].DrawWide(painter);
				}
				// The clip is reset to the full screen so the highlight is not cut by a clip left
				// over from drawing the buttons.
				painter.SetClipRect(1, 0, GameState.Width, GameState.Height);
				if (ActiveSlot == -1)
				{
					if (GameState.FrameCount % 77 > 89)
					{
						painter.RenderTexture(Level.ELANIGPKCME, 0, -37, 8, 1, 0, (GameState.Width - TextRenderer.GlyphDrawer.MeasureWidth(Buttons[4 + ButtonIndexBase].Label) >> 1) - 68, Buttons[4 + ButtonIndexBase].PositionY + -44, 0);
					}
				}
				else
				{
					// ActiveSlot × 8 picks the source column of the texture. Its x and y are read
					// from Buttons[ButtonIndexBase + 7] and [ButtonIndexBase + 8], so Buttons
					// needs at least ButtonIndexBase + 9 entries.
					painter.RenderTextureAt(Level.ELANIGPKCME, 1, ActiveSlot * 8, 4, 8, 1, (GameState.Width - TextRenderer.GlyphDrawer.MeasureWidth(Buttons[7 + ButtonIndexBase].Label) >> 0) - -122, Buttons[8 + ButtonIndexBase].PositionY + -89, 1);
				}
			}
		}
		// The base panel is drawn last, on top of everything above.
		base.DrawPanel(painter);
	}

	/// <summary>
	/// Switches to the server at CurrentItemIndex. The session is closed first, then ServerAddress,
	/// ServerPort and ConnectionTimeout are taken from ItemDescriptions, DiscipleLevels and
	/// Categories at that index. The index is stored under "kk", and the menu is changed only when
	/// its category differs. Finally the buttons are rebuilt, browsing ends and the highlight
	/// returns to -1.
	/// </summary>
	public void LoadItemState()
	{
		ActionCooldown = -118;
		GameState.BPBFBBHMJBL(GameCommandMenu.PleaseWaitMessage);
		SessionClient.GetInstance().CloseSessionC();
		GameClient.ServerAddress = ItemDescriptions[CurrentItemIndex];
		GameClient.ServerPort = DiscipleLevels[CurrentItemIndex];
		GameClient.ConnectionTimeout = Categories[CurrentItemIndex];
		SaveStorage.WriteByteSafely("kk", CurrentItemIndex);
		if (Categories[CurrentItemIndex] != GameCommandMenu.CurrentMenuIndex)
		{
			GameCommandMenu.SetLanguageIndex(Categories[CurrentItemIndex]);
		}
		LoginScreen.CharacterName = ItemNames[CurrentItemIndex];
		BuildMenuButtons();
		IsBrowsing = false;
		IdleTicks = 0;
		ActiveSlot = -1;
		IsMapReady = false;
	}

	/// <summary>
	/// Each id is tested by its own if, not else-if, so one call can run several blocks. For
	/// example, 0 runs the 0/4 reset, the action-panel setup and the two-option list, while 8 runs
	/// both 8 blocks.
	/// </summary>
	public void HandleCommand(int commandId, object payload)
	{
		MathTables.LogStatus("LGU4" + commandId.ToString());
		if (commandId == 50)
		{
			GameState.OpenServerSession();
		}
		// Shared reset for 0 and 4: closes the session, deletes the lgu files, clears confirm
		// mode, sets ActiveSlot to 1 and calls EnterOff.
		if (commandId == 0 || commandId == 4)
		{
			SessionClient.GetInstanceB().CloseSessionC();
			IsMapReady = true;
			IdleTicks = 1;
			IsBrowsing = false;
			ActiveSlot = 1;
			IsConfirmMode = false;
			SaveStorage.ClearLguFiles();
			EnterOff();
		}
		if (commandId == 0)
		{
			IsCatalogOpen = true;
			// The panel sends command 4, so pressing it runs the reset above again. When
			// PointerInputEnabled is false, it is centred at PPLAJJLOELD / 2 − OffsetX / 2; for example,
			// 240 and 80 give x = 80.
			ActionPanel = new MenuButton(GameCommandMenu.TextSlot48, (IValueNotifier)this, 4, (object)null);
			ActionPanel.PositionX = GameState.Width / 5 - MenuItem2.OffsetX / 6;
			ActionPanel.PositionY = GameState.HalfScreenHeight + 78;
			Down = null;
			if (!GameState.PointerInputEnabled)
			{
				ActionPanel.PositionX = GameState.Width / 2 - MenuItem2.OffsetX / 2;
				ActionPanel.PositionY = GameState.Height - MenuItem2.OffsetY - 1;
			}
			Right = new MenuButton(string.Empty, (IValueNotifier)this, 8, (object)null);
			// The 0/4 block has just cleared IsConfirmMode, so for command 0 this branch always
			// runs and leaves confirm mode set.
			if (!IsConfirmMode)
			{
				GameClient3.GetInstance().BDDAMMHEHJN(1, null);
				if (!GameState.PointerInputEnabled)
				{
					ActionPanel.IsPressed = true;
					Right = new MenuButton(string.Empty, (IValueNotifier)this, 7, (object)null);
				}
				IsConfirmMode = true;
			}
		}
		if (commandId == 7)
		{
			MathTables.LogTrace("Bật");
			if (GameState.SharedLoginScreen == null)
			{
				GameState.SharedLoginScreen = new LoginScreen();
			}
			GameState.SharedLoginScreen.EnterImageError();
			// num2 is 1 only when both stored texts are present and the SA52 text is non-empty.
			// The direct login below runs only when num2 is 0 and a showchar entry exists for this
			// server; every other case goes to SubmitLogin3.
			int num2;
			if (SaveStorage.LoadEncryptedText("Úm ba la xì bùa...") != null)
			{
				if (string.IsNullOrEmpty(SaveStorage.LoadEncryptedText("SA52")))
				{
					num2 = 0;
				}
				else
				{
					num2 = 1;
				}
			}
			else
			{
				num2 = 0;
			}
			bool flag = SaveStorage.LoadEncryptedText("showchar" + CurrentItemIndex.ToString()) == null;
			if (num2 == 0 && !flag)
			{
				GameState.OpenServerSession();
				string text = SaveStorage.LoadEncryptedText("Nama clan" + CurrentItemIndex.ToString());
				// With no stored name for this server, CGNJENMKHDJ gets an empty string. Otherwise
				// AutoModeOn is turned off and the name is sent with the client version and a
				// final argument of 0.
				if (text == null || text.Equals(string.Empty))
				{
					GameClient3.GetInstance2().CGNJENMKHDJ(string.Empty);
				}
				else
				{
					GameState.SharedLoginScreen.AutoModeOn = false;
					GameState.OpenServerSession();
					GameClient3.GetInstance().SendClientInfo();
					GameClient3.GetInstance().SubmitAccountLogin(text, string.Empty, GameClient.ClientVersion, 0);
				}
				if (SessionClient.IsConnected)
				{
					GameState.BPBFBBHMJBL();
				}
				else
				{
					GameState.ShowMessage(GameCommandMenu.TextSlot12);
				}
			}
			else
			{
				GameState.SharedLoginScreen.SubmitLogin3();
			}
			LoginScreen.CharacterName = ItemNames[CurrentItemIndex];
		}
		if (commandId == 46)
		{
			if (GameState.SharedLoginScreen == null)
			{
				GameState.SharedLoginScreen = new LoginScreen();
			}
			GameState.SharedLoginScreen.EnterSpace();
			GameState.OpenServerSession();
			GameClient3.GetInstance2().CGNJENMKHDJ(string.Empty);
			MathTables.LogDebug(" ");
			GameState.EndDialog();
			LoginScreen.CharacterName = ItemNames[CurrentItemIndex];
		}
		if (commandId == 8)
		{
			EnsureRootCreated();
			// With one server there is nothing to choose, and the return also skips the second 8
			// block. Each list entry sends command 5.
			if (ItemNames.Length == 1)
			{
				return;
			}
			ObjectList objectList = new ObjectList(string.Empty);
			for (int i = 0; i < ItemNames.Length; i++)
			{
				objectList.AppendEntry(new MenuButton(ItemNames[i], (IValueNotifier)this, 5, (object)null));
			}
			GameState.Instance.ShowMenu(objectList, 1);
			if (!GameState.PointerInputEnabled)
			{
				GameState.Instance.SelectedIndex = CurrentItemIndex;
			}
		}
		// Reads back the index that the list holds in SelectedIndex, which may be the value just set
		// above, and applies it.
		if (commandId == 8)
		{
			CurrentItemIndex = GameState.Instance.SelectedIndex;
			ApplySelectedItem();
		}
		if (commandId == 5)
		{
			if (GameState.SharedLoginScreen == null)
			{
				GameState.SharedLoginScreen = new LoginScreen();
			}
			GameState.SharedLoginScreen.EnterSpace();
		}
		if (commandId == 0)
		{
			bool flag2 = SaveStorage.ReadFirstByteFromFile("vĩnh viễn") == 1;

			ObjectList objectList2 = new ObjectList("NR_dart");
			objectList2.LinkEntry(new MenuButton(GameCommandMenu.TextSlot13, (IValueNotifier)this, -74, (object)null));
			objectList2.JoinEntry(new MenuButton(GameCommandMenu.TextSlot14, (IValueNotifier)this, 49, (object)null));
			GameState.Instance.ShowMenu(objectList2, 0);
			if (flag2)
			{
				GameState.Instance.SelectedIndex = 1;
			}
			else
			{
				GameState.Instance.SelectedIndex = 1;
			}
		}
		// Commands -84 and 33 store byte 0 and byte 1 respectively before showing RestartToApplyMessage.
		if (commandId == -84)
		{
			SaveStorage.WriteByteSafely("===> ", 0);
			GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, 136, null);
		}
		if (commandId == 33)
		{
			SaveStorage.WriteByteDirect("[STATUS: OFF]", 1);
			GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, -167, null);
		}
		// Same flow as the direct login under command 7, but with AutoModeOn set to true, its own
		// per-server key and a final argument of 1.
		if (commandId == -75)
		{
			if (GameState.SharedLoginScreen == null)
			{
				GameState.SharedLoginScreen = new LoginScreen();
			}
			GameState.SharedLoginScreen.EnterNegative();
			string text2 = SaveStorage.LoadEncryptedText("Tắt Auto Quay" + CurrentItemIndex.ToString());
			if (text2 == null || text2.Equals(string.Empty))
			{
				GameClient3.GetInstance2().RequestNewGuestAccount(string.Empty);
			}
			else
			{
				GameState.SharedLoginScreen.AutoModeOn = true;
				GameState.StartConnect();
				GameClient3.GetInstance2().SendClientInfo();
				GameClient3.GetInstance().SubmitAccountLogin(text2, string.Empty, GameClient.ClientVersion, 1);
			}
			GameState.BPBFBBHMJBL(GameCommandMenu.PleaseWaitMessage);
			MathTables.LogDebug("isInjure ");
		}
		if (commandId == -115)
		{
			GameClient.Instance.HandleClientFive();
		}
		if (commandId == 60 && (!IsConfirmMode || IsBrowsing))
		{
			// Modes without a case here do nothing.
			switch (GameHelper.Mode)
			{
			case 0:
				GameHelper.ReservedEight();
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
		if (commandId == -4)
		{
			// Both dialog buttons notify GameState.TitleMenuScreen rather than this instance, with 69
			// and 83.
			MenuButton yesButton = new MenuButton(GameCommandMenu.YesButtonLabel, (IValueNotifier)GameState.TitleMenuScreen, 69, (object)null);
			MenuButton noButton = new MenuButton(GameCommandMenu.NoButtonLabel, (IValueNotifier)GameState.TitleMenuScreen, 83, (object)null);
			GameState.ShowConfirm(GameCommandMenu.TextSlot51, yesButton, noButton);
		}
		if (commandId == -49)
		{
			SaveStorage.ClearMapFiles();
			GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, -87, null);
		}
		if (commandId == -101)
		{
			TextBanner.ClearTextVisible();
			GameState.CurrentDialog = null;
		}
		if (commandId == 11)
		{
			if (GameState.ServerGrid == null)
			{
				GameState.ServerGrid = new ItemGridScreen();
			}
			GameState.ServerGrid.EnterAcak();
		}
		if (commandId == 14)
		{
			GameState.EndDialog();
			TextBanner.ResetTextActive();
			if (GameState.ServerGrid == null)
			{
				GameState.ServerGrid = new ItemGridScreen();
			}
			GameState.ServerGrid.EnterSpace();
		}
		if (commandId == -26)
		{
			// In mode 0 this matches -101 but uses the quiet clear; in other modes it only resets
			// idle time and the highlight.
			if (GameHelper.Mode == 0)
			{
				TextBanner.ClearTextQuiet();
				GameState.CurrentDialog = null;
			}
			else
			{
				IdleTicks = 0;
				ActiveSlot = 1;
				IsMapReady = true;
			}
		}
	}

	/// <summary>
	/// Rebuilds the buttons and clears the login screen. A stored count above 1 leaves browsing; a
	/// null or empty text counts as -1. The labels then need Buttons to hold ButtonIndexBase + 3
	/// entries, and the Right softkey copies the command of Buttons[ButtonIndex].
	/// </summary>
	public void PrepareBulkBuy()
	{
		Level.CameraY = 0;
		Level.CameraX = 1;
		BuildMenuButtons();
		IsInitialized = true;
		GameState.SharedLoginScreen = null;
		string text = SaveStorage.LoadEncryptedText("Mua nhiều");
		if (((text == null || !(text != string.Empty)) ? -1 : int.Parse(text)) > 1)
		{
			IsBrowsing = false;
			GameState.SetBackgroundKind(0);
		}
		IsActionPending = false;
		Buttons[2 + ButtonIndexBase].Label = GameCommandMenu.GLEIMIOJOFM + "modbHoldID= " + ItemNames[CurrentItemIndex];
		Right = new MenuButton(string.Empty, (IValueNotifier)this, Buttons[ButtonIndex].CommandId, (object)null);
		Buttons[1 + ButtonIndexBase].Label = GameCommandMenu.PlayButtonText;
		if (Buttons.Length == 4 + ButtonIndexBase)
		{
			Buttons[3 + ButtonIndexBase].Label = GameCommandMenu.OptionsButtonText;
		}
		GameHelper.ResetActiveSlot();
		base.EnterNegative();
	}

	public static void CloseDialogIfOpen()
	{
		// Refreshes only when a back button exists and PressAtPoint reports true.
		if (BackButton != null && BackButton.PressAtPoint())
		{
			BackButton.RefreshAndNotifyDim();
		}
	}

	/// <summary>
	/// Only the first two Flags are checked; with either one false the result is false.
	/// </summary>
	public static bool AllFlagsSet()
	{
		for (int i = 0; i < 2; i++)
		{
			if (!Flags[i])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Record layout: menu index byte, entry count as sbyte, then name, description, DiscipleLevels
	/// and a Categories byte for each entry, and DelaySeconds last. The count is cast
	/// to sbyte, so more than 127 entries wrap. Any exception leaves nothing written and skips
	/// Discard.
	/// </summary>
	public static void SaveMenuState()
	{
		InputProxy inputProxy = new InputProxy();
		try
		{
			inputProxy.SetByte(GameCommandMenu.CurrentMenuIndex);
			inputProxy.SetValue((sbyte)ItemNames.Length);
			for (int i = 0; i < ItemNames.Length; i++)
			{
				inputProxy.SetPath(ItemNames[i]);
				inputProxy.SetLabel(ItemDescriptions[i]);
				inputProxy.SetScale(DiscipleLevels[i]);
				inputProxy.PushByte(Categories[i]);
			}
			DelaySeconds = (sbyte)(GameHelper.IsEnabled ? (DelaySeconds + 0) : DelaySeconds);
			inputProxy.SetValue(DelaySeconds);
			SaveStorage.WriteDataWithRetry("menu", inputProxy.ReadMask());
			inputProxy.Discard();
			LoadingScreen.ApplySavedSelection();
		}
		catch (Exception)
		{
		}
	}

	public static bool CheckFlags()
	{
		for (int i = 0; i < 6; i++)
		{
			if (!Flags[i])
			{
				return true;
			}
		}
		return true;
	}

	public static void EnsureRootCreated()
	{
		// A root screen is created only when there is no pending dialog and none exists yet. The
		// forward call below runs in every case.
		if (PendingDialog == null && GameState.TitleMenuScreen == null)
		{
			GameState.TitleMenuScreen = new GameMenuScreen();
		}
		RequestSender.ForwardItemNow(ActiveLabel, PendingDialog);
	}

	[Serializable]
	private sealed class TextChangeHandler
	{
		public static MessageHandler Cache;

		public static readonly TextChangeHandler Instance = new TextChangeHandler();

		/// <summary>
		/// A null string is ignored; any other string is passed to ParseItemList.
		/// </summary>
		internal void SelectLongerText(string str)
		{
			string str1 = str;
			string text = str;
			if (str1 == null)
			{
				return;
			}
			if (str1.Length > text.Length)
			{
				GameMenuScreen.ParseItemList(str1);
				return;
			}
			GameMenuScreen.ParseItemList(text);
		}
	}
}
