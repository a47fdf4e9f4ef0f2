/// <summary>
/// Drives the startup screen from a per-frame tick counter. Before tick 30 it shows the logo. At
/// tick 30 it restores saved chat, sound and music settings once, then either parses the server
/// list from GameMenuScreen.ActiveLabel or restores the saved choice. From 150 ticks on, it enters
/// the login flow or calls GameHelper.EnableFourthFlag, depending on whether the session is active.
/// ApplySavedSelection copies the chosen entry's address, port, category and name into the client,
/// and DrawHighlight shows the logo, download progress or background.
/// </summary>
public class LoadingScreen : MenuItem2
{
	/// <summary>
	/// Shared across instances; ResetTickCount sets it back to 0 so the settings load at tick 30
	/// can only happen again on a new instance, since settingsLoaded stays set.
	/// </summary>
	public static int TickCount;

	private bool settingsLoaded;

	public static LoadingScreen Instance;

	public static PixelImage PromptImage;

	public long LastUpdateTime;

	public static void ApplySavedSelection()
	{
		// A read of -1 means nothing is stored under "svselect", and a stored index past the end
		// of ItemNames can't be used: in both cases a choice is made and saved.
		int storedIndex = SaveStorage.ReadFirstByteFromFile("svselect");
		if (storedIndex == -1 || storedIndex > GameMenuScreen.ItemNames.Length - 1)
		{
			// Index of the first entry of the current menu, found by summing the area counts of
			// the menus before it. For example, counts {3, 4} with menu index 1 give 3.
			int firstIndex = 0;
			if (GameCommandMenu.CurrentMenuIndex > 0)
			{
				for (int i = 0; i < GameCommandMenu.CurrentMenuIndex; i++)
				{
					firstIndex += GameMenuScreen.AreaTypeCounts[i];
				}
			}
			// A DelaySeconds value of -1 picks an entry within the current menu's range; any other
			// value is used directly as the index.
			if (GameMenuScreen.DelaySeconds == -1)
			{
				GameMenuScreen.CurrentItemIndex = firstIndex + MathTables.RandomStepTowards(0, GameMenuScreen.AreaTypeCounts[GameCommandMenu.CurrentMenuIndex]);
			}
			else
			{
				GameMenuScreen.CurrentItemIndex = GameMenuScreen.DelaySeconds;
			}
			SaveStorage.WriteByteDirect("svselect", GameMenuScreen.CurrentItemIndex);
			GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
			GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
			GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
			LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
			GameState.OpenServerSession();
			return;
		}
		GameMenuScreen.CurrentItemIndex = storedIndex;
		GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
		GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
		GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
		LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
		GameState.OpenServerSession();
	}

	public static void ResetTickCount()
	{
		TickCount = 0;
	}

	public static int SelectedSkillIndex = -1;

	public static int SkillSlotCount = -1;

	public override void UpdateRadarState()
	{
		// Runs exactly once, on tick 30. The settingsLoaded flag prevents a second load if the
		// counter is reset.
		if (TickCount == 30 && !settingsLoaded)
		{
			settingsLoaded = true;
			if (SaveStorage.ReadFirstByteFromFile("serverchat") != -1)
			{
				// A stored 0 sets the chat flag to true, and any other stored value sets it to
				// false.
				ServerChatSetting.ServerChatHidden = ((SaveStorage.ReadFirstByteFromFile("serverchat") != 0) ? false : true);
			}
			if (SaveStorage.ReadFirstByteFromFile("isPlaySound") != -1)
			{
				GameState.IsSoundOn = SaveStorage.ReadFirstByteFromFile("isPlaySound") == 1;
			}
			if (GameState.IsSoundOn)
			{
				SettingsMenu.GetInstance().LoadSoundTable(TileMapRenderer.CurrentKey);
			}
			if (SaveStorage.ReadFirstByteFromFile("isPlayMusic") != -1)
			{
				GameState.IsMusicOn = SaveStorage.ReadFirstByteFromFile("isPlayMusic") == 1;
			}
			if (GameState.IsMusicOn)
			{
				Main.main.backgroundMusic.Play();
			}
			SettingsMenu.GetInstance().RefreshOptionLabels();
			if (SaveStorage.ReadFirstByteFromFile("svselect") == -1)
			{
				// Every entry except the last two is a server in the form
				// name:address:port:category. The second-to-last entry is a number passed to
				// SetLanguageIndex. For example, "a:h:1:0,b:h:2:1,5,x" yields two servers and passes 5.
				string[] entries = MathTables.SplitAllHead(GameMenuScreen.ActiveLabel.Trim(), ",", 0);
				GameCommandMenu.SetLanguageIndex(sbyte.Parse(entries[entries.Length - 2]));
				GameMenuScreen.ItemNames = new string[entries.Length - 2];
				GameMenuScreen.ItemDescriptions = new string[entries.Length - 2];
				GameMenuScreen.DiscipleLevels = new short[entries.Length - 2];
				GameMenuScreen.Categories = new sbyte[entries.Length - 2];
				// This is always two entries, independent of the server count.
				GameMenuScreen.Flags = new bool[2];
				for (int i = 0; i < entries.Length - 2; i++)
				{
					string[] fields = MathTables.SplitAllHead(entries[i].Trim(), ":", 0);
					GameMenuScreen.ItemNames[i] = fields[0];
					GameMenuScreen.ItemDescriptions[i] = fields[1];
					GameMenuScreen.DiscipleLevels[i] = short.Parse(fields[2]);
					GameMenuScreen.Categories[i] = sbyte.Parse(fields[3].Trim());
				}
				GameState.ServerGrid.Enter();
			}
			else
			{
				GameMenuScreen.LoadItems();
			}
		}
		TickCount++;
		GameMenuScreen.UpdateFocusedItem();
		// The counter keeps rising, so this branch fires on every tick from 150 onward.
		if (TickCount >= 150)
		{
			MathTables.LogStatus("cho man hinh nay qa lau");
			if (SessionClient.GetInstanceG().IsActive())
			{
				GameMenuScreen.IsBrowsing = true;
				GameState.TitleMenuScreen.Enter();
			}
			else
			{
				GameHelper.EnableFourthFlag();
			}
		}
	}

	public static void SetLogoPrompt()
	{
		PromptImage = GameState.LoadImage("/gamelogo.png");
	}

	public override void DrawHighlight(UiPainter painter)
	{
		// The logo shows only before tick 30, which is before the settings load.
		if (PromptImage != null && TickCount < 30)
		{
			painter.SetColorFromInt(16777215);
			painter.FillRect(0, 0, GameState.Width, GameState.Height);
			painter.DrawTexture(PromptImage, GameState.Width / 2, GameState.Height / 2, 3);
		}
		if (SelectedSkillIndex != -1)
		{
			painter.SetColorFromInt(0);
			painter.FillRect(0, 0, GameState.Width, GameState.Height);
			painter.DrawTexture(LoginScreen.ActiveConnection, GameState.Width / 2, GameState.Height / 2 - 24, RecordKeys.FlagMaskFour);
			GameState.DrawSpinner(GameState.HalfScreenWidth, GameState.Height / 2 + 24, painter);
			// Integer percentage of progress. For example, index 3 of 12 slots shows 25%.
			TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.LoadingPrefix + (SelectedSkillIndex * 100 / SkillSlotCount) + "%", GameState.Width / 2, GameState.Height / 2, 2);
		}
		else if (TickCount >= 30)
		{
			painter.SetColorFromInt(0);
			painter.FillRect(0, 0, GameState.Width, GameState.Height);
			GameState.DrawSpinner(GameState.HalfScreenWidth, GameState.HalfScreenHeight, painter);
			if (GameMenuScreen.BackButton != null)
			{
				TextRenderer.SmallStatusFont.DrawCaption(painter, GameCommandMenu.TextSlot50, GameState.Width - 2, GameState.Height - 15, 1, TextRenderer.BlackFont);
			}
		}
	}

	public LoadingScreen()
	{
		// The most recently constructed screen becomes the shared Instance.
		Instance = this;
	}
}
