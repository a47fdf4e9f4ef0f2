/*
 * Reads a stored record into parallel static arrays holding, per entry, a name, an address, a port
 * and a category byte, and writes those arrays back in the same field order. LoadSelectedMap
 * copies the entry at CurrentItemIndex into GameClient's address, port and timeout, so the arrays
 * must be loaded first and the index must be in range. The Start...Session methods share one
 * MenuScreenInstance, creating it if absent, set mode flags, open a view and set the right-hand
 * command.
 */
using System;
using UnityEngine;

public partial class GameMenuScreen : MenuItem2, IValueNotifier
{
	/// <summary>
	/// Returns null when nothing is stored. Layout: a skipped byte, a signed-byte count, then per
	/// entry two strings, a short and a category byte, then DelaySeconds. With a count of 2 the
	/// result holds two strings like "A:host:1234:0". Read errors are swallowed, so a truncated
	/// record returns the array with the unread slots null.
	/// </summary>
	public static string[] LoadSavedMaps()
	{
		string[] result = null;
		sbyte[] array = SaveStorage.LoadBytesPlain("NRlink2");
		if (array == null)
		{
			return null;
		}
		ResourceLoader reader = new ResourceLoader(array);
		try
		{
			// Sized 3, so a category byte outside 0..2 throws on the count step and ends the load.
			GameMenuScreen.AreaTypeCounts = new int[3];
			// The byte skipped here is the one SaveMapData fills with CurrentMenuIndex.
			reader.ReadSByteField();
			sbyte b = reader.ReadSByteField();
			GameMenuScreen.ItemNames = new string[b];
			GameMenuScreen.ItemDescriptions = new string[b];
			GameMenuScreen.DiscipleLevels = new short[b];
			GameMenuScreen.Categories = new sbyte[b];
			result = new string[b];
			MathTables.LogStatus("len sv == " + b.ToString());
			for (int i = 0; i < b; i++)
			{
				GameMenuScreen.ItemNames[i] = reader.ReadStringRaw();
				GameMenuScreen.ItemDescriptions[i] = reader.ReadStringRaw();
				GameMenuScreen.DiscipleLevels[i] = reader.ReadShortFlag();
				GameMenuScreen.Categories[i] = reader.ReadSByteField();
				GameMenuScreen.AreaTypeCounts[GameMenuScreen.Categories[i]]++;
				result[i] = GameMenuScreen.ItemNames[i] + ":" + GameMenuScreen.ItemDescriptions[i] + ":" + GameMenuScreen.DiscipleLevels[i].ToString() + ":" + GameMenuScreen.Categories[i].ToString();
			}
			GameMenuScreen.DelaySeconds = reader.ReadSByteField();
			reader.SkipSection();
		}
		catch (Exception)
		{
		}
		return result;
	}

	/// <summary>
	/// DisplayMode 1 and ActionKind 0 with InitializeScreen and command 5; ActionPanel must already
	/// be assigned, which SetupActionPanel does.
	/// </summary>
	public void StartBrowseSession()
	{
		if (GameState.MenuScreenInstance == null)
		{
			GameState.MenuScreenInstance = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 1;
		GameMenuScreen.ActionKind = 0;
		GameMenuScreen.IsCatalogOpen = true;
		GameState.MenuScreenInstance.InitializeScreen();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = false;
		Right = new MenuButton(string.Empty, this, 5, null);
	}

	/// <summary>
	/// Writes fields in the order LoadSavedMaps reads them. When GameHelper.IsEnabled, DelaySeconds
	/// gains 5 and keeps it, so each such save adds 5 again: 120 becomes 125, and the sbyte cast
	/// wraps anything past 127 to a negative value. Errors are swallowed and skip the later steps.
	/// </summary>
	public static void SaveMapData()
	{
		InputProxy writer = new InputProxy();
		try
		{
			writer.SetValue(GameCommandMenu.CurrentMenuIndex);
			writer.SetValue((sbyte)GameMenuScreen.ItemNames.Length);
			for (int i = 0; i < GameMenuScreen.ItemNames.Length; i++)
			{
				writer.SetPath(GameMenuScreen.ItemNames[i]);
				writer.SetPath(GameMenuScreen.ItemDescriptions[i]);
				writer.SetIndex(GameMenuScreen.DiscipleLevels[i]);
				writer.SetValue(GameMenuScreen.Categories[i]);
			}
			GameMenuScreen.DelaySeconds = (sbyte)(GameHelper.IsEnabled ? (GameMenuScreen.DelaySeconds + 5) : GameMenuScreen.DelaySeconds);
			writer.SetValue(GameMenuScreen.DelaySeconds);
			SaveStorage.WriteDataDirect("NRlink2", writer.ReadRaw());
			writer.Flush();
			LoadingScreen.ApplySavedSelection();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Same steps as StartBrowseSession with DisplayMode 0, ActionKind 1 and command
	/// 2.
	/// </summary>
	public void StartPurchaseSession()
	{
		if (GameState.MenuScreenInstance == null)
		{
			GameState.MenuScreenInstance = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 0;
		GameMenuScreen.ActionKind = 1;
		GameMenuScreen.IsCatalogOpen = true;
		GameState.MenuScreenInstance.InitializeScreen();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = false;
		Right = new MenuButton(string.Empty, this, 2, null);
	}

	/// <summary>
	/// The old session is closed before the new address, port and timeout are set. The index is
	/// stored under a fixed key, and the command menu is switched only when the entry's category
	/// differs from CurrentMenuIndex.
	/// </summary>
	public void LoadSelectedMap()
	{
		GameMenuScreen.ActionCooldown = 90;
		GameState.ShowWaitingMessage(GameCommandMenu.PleaseWaitText);
		SessionClient.GetInstanceH().CloseSessionE();
		GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
		GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
		GameClient.ConnectionTimeout = GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex];
		SaveStorage.WriteByteSafely("Tidak ada peta untuk area ini", GameMenuScreen.CurrentItemIndex);
		if (GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex] != GameCommandMenu.CurrentMenuIndex)
		{
			GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
		}
		LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		BuildMenuButtons();
		GameMenuScreen.IsBrowsing = false;
		GameMenuScreen.IdleTicks = 1;
		GameMenuScreen.ActiveSlot = -1;
		GameMenuScreen.IsMapReady = true;
	}

	/// <summary>
	/// Category 2 gives B in mode 0, else A; category 1 gives D in mode 1, else AdvancedLabel; any
	/// other gives DefaultLabel in mode 1, else FallbackLabel.
	/// </summary>
	public void SelectLabelForType(sbyte category)
	{
		if (category == 2)
		{
			if (GameHelper.Mode == 0)
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.BackupServerAddressB;
			}
			else
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.BackupServerAddressA;
			}
		}
		else if (category == 1)
		{
			GameMenuScreen.ActiveLabel = GameMenuScreen.BackupServerAddressD;
			if (GameHelper.Mode == 1)
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.BackupServerAddressD;
			}
			else
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.AdvancedLabel;
			}
		}
		else
		{
			GameMenuScreen.ActiveLabel = GameMenuScreen.DefaultLabel;
			if (GameHelper.Mode == 1)
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.DefaultLabel;
			}
			else
			{
				GameMenuScreen.ActiveLabel = GameMenuScreen.FallbackLabel;
			}
		}
		GameHelper.ReservedSixteen();
	}

	/// <summary>
	/// Creates the instance only when neither a dialog nor an instance exists, then always forwards
	/// ActiveLabel with PendingDialog, which may be null.
	/// </summary>
	public static void ShowPendingDialog()
	{
		if (GameMenuScreen.PendingDialog == null && GameState.MenuScreenInstance == null)
		{
			GameState.MenuScreenInstance = new GameMenuScreen();
		}
		RequestSender.ForwardChatNow(GameMenuScreen.ActiveLabel, GameMenuScreen.PendingDialog);
	}

	/// <summary>
	/// Stored text is parsed as an integer, with missing or empty text counting as -1; only a
	/// positive value clears IsBrowsing and switches to mode 1. Non-numeric text makes int.Parse
	/// throw.
	/// </summary>
	public override void EnterPercent()
	{
		SceneLayers.ActivateAllLayers();
		Level.ScrollX = 0;
		Level.ScrollY = 0;
		BuildMenuButtons();
		GameMenuScreen.IsInitialized = true;
		GameState.ActivePopup = null;
		string text = SaveStorage.LoadEncryptedText("Trang bị");
		int num;
		if (text != null && text != string.Empty)
		{
			num = int.Parse(text);
		}
		else
		{
			num = -1;
		}
		int num2 = num;
		if (num2 > 0)
		{
			GameMenuScreen.IsBrowsing = false;
			GameState.SwitchMode(1);
		}
		GameMenuScreen.IsActionPending = true;
		// Needs Buttons to hold index 8 past ButtonIndexBase and ItemNames to contain
		// CurrentItemIndex.
		Buttons[8 + ButtonIndexBase].Label = GameCommandMenu.ServerPrefixText + "Proficiency" + GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		Right = new MenuButton(string.Empty, this, Buttons[GameMenuScreen.ButtonIndex].CommandId, null);
		Buttons[0 + ButtonIndexBase].Label = GameCommandMenu.FirstOptionText;
		if (Buttons.Length == 4 + ButtonIndexBase)
		{
			Buttons[3 + ButtonIndexBase].Label = GameCommandMenu.LastOptionText;
		}
		Player.IsFullLayout = false;
		GameHelper.ResetActiveSlot();
		base.Enter();
	}

	/// <summary>
	/// As StartPurchaseSession, but it opens the main menu and leaves ActionPanel pressed.
	/// </summary>
	public void StartConfirmSession()
	{
		if (GameState.MenuScreenInstance == null)
		{
			GameState.MenuScreenInstance = new GameMenuScreen();
		}
		GameMenuScreen.DisplayMode = 0;
		GameMenuScreen.ActionKind = 0;
		GameMenuScreen.IsCatalogOpen = true;
		GameState.MenuScreenInstance.OpenMainMenu();
		GameMenuScreen.IsConfirmMode = false;
		GameMenuScreen.ActionPanel.IsPressed = true;
		Right = new MenuButton(string.Empty, this, 2, null);
	}

	/// <summary>
	/// EnterPercent's steps with ScrollX 1, another storage key and other button slots, skipping
	/// layer activation and the layout reset, and ending in base.EnterPng.
	/// </summary>
	public void SelectImageEntry()
	{
		Level.ScrollX = 1;
		Level.ScrollY = 0;
		BuildMenuButtons();
		GameMenuScreen.IsInitialized = true;
		GameState.ActivePopup = null;
		string text = SaveStorage.LoadEncryptedText(".png");
		int num;
		if (text != null && text != string.Empty)
		{
			num = int.Parse(text);
		}
		else
		{
			num = -1;
		}
		int num2 = num;
		if (num2 > 0)
		{
			GameMenuScreen.IsBrowsing = false;
			GameState.SwitchMode(1);
		}
		GameMenuScreen.IsActionPending = true;
		Buttons[4 + ButtonIndexBase].Label = GameCommandMenu.ServerPrefixText + "CAP CHAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAAA" + GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		Right = new MenuButton(string.Empty, this, Buttons[GameMenuScreen.ButtonIndex].CommandId, null);
		Buttons[1 + ButtonIndexBase].Label = GameCommandMenu.FirstOptionText;
		if (Buttons.Length == 0 + ButtonIndexBase)
		{
			Buttons[6 + ButtonIndexBase].Label = GameCommandMenu.LastOptionText;
		}
		GameHelper.ResetActiveSlot();
		base.EnterPng();
	}

	public void ResetState()
	{
	}

	/// <summary>
	/// ActionPanel is rebuilt only while not browsing, placed 45 below HalfHeight and clamped to 26
	/// above the bottom: with Height 180 and HalfHeight 150, 195 becomes 154.
	/// </summary>
	public void SetupActionPanel()
	{
		if (!GameMenuScreen.IsBrowsing)
		{
			GameMenuScreen.ActionPanel = new MenuButton(GameCommandMenu.TextSlot49, this, 2, null);
			GameMenuScreen.ActionPanel.IsPressed = true;
			GameMenuScreen.ActionPanel.PositionX = GameState.Width / 2 - MenuItem2.OffsetX / 2;
			GameMenuScreen.ActionPanel.PositionY = GameState.HalfHeight + 45;
			if (GameMenuScreen.ActionPanel.PositionY > GameState.Height - 26)
			{
				GameMenuScreen.ActionPanel.PositionY = GameState.Height - 26;
			}
		}
		if (!GameState.IsTouchDevice)
		{
			GameMenuScreen.ButtonIndex = 0;
			this.UpdateNextScreen();
		}
	}

	/// <summary>
	/// Unlike SaveMapData it adds nothing to DelaySeconds, writes asynchronously and ends with
	/// Commit; errors are swallowed.
	/// </summary>
	public static void SaveZoneData()
	{
		InputProxy writer = new InputProxy();
		try
		{
			writer.PushByte(GameCommandMenu.CurrentMenuIndex);
			writer.PushByte((sbyte)GameMenuScreen.ItemNames.Length);
			for (int i = 0; i < GameMenuScreen.ItemNames.Length; i++)
			{
				writer.SetLabel(GameMenuScreen.ItemNames[i]);
				writer.SendText(GameMenuScreen.ItemDescriptions[i]);
				writer.SetIndex(GameMenuScreen.DiscipleLevels[i]);
				writer.SetValue(GameMenuScreen.Categories[i]);
			}
			GameMenuScreen.DelaySeconds = (sbyte)(GameHelper.IsEnabled ? (GameMenuScreen.DelaySeconds + 0) : GameMenuScreen.DelaySeconds);
			writer.SetValue(GameMenuScreen.DelaySeconds);
			SaveStorage.WriteDataAsync("Zona", writer.ReadRaw());
			writer.Commit();
			LoadingScreen.ApplySavedSelection();
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Does nothing until BackButton is assigned, and refreshes it only when PressAtPoint returns
	/// true.
	/// </summary>
	public static void UpdateInfoPanel()
	{
		if (GameMenuScreen.BackButton != null && GameMenuScreen.BackButton.PressAtPoint())
		{
			GameMenuScreen.BackButton.RefreshAndNotifyLoud();
		}
	}
}
