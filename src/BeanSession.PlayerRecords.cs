public partial class BeanSession : IValueNotifier, IValueStore
{
	private void Reset()
	{
	}

	/// <summary>
	/// Rows 0 and 1 are fixed entries, so player records start at row 2: with 5 players, rows 2 to
	/// 6 map to items 0 to 4. Rows below 2 or past the last player return null.
	/// </summary>
	public PlayerRecord GetCurrentItem()
	{
		if (SelectedIndex < 2)
		{
			return null;
		}
		if (SelectedIndex > PlayerRecord.Players.ItemCount() + 1)
		{
			return null;
		}
		return (PlayerRecord)PlayerRecord.Players.PeekItem(SelectedIndex - 2);
	}

	public static string[] ItemLabels = new string[7]
	{
		GameCommandMenu.MenuMapText,
		GameCommandMenu.MenuRadarText,
		GameCommandMenu.MenuStatsText,
		GameCommandMenu.MenuBagText,
		GameCommandMenu.MenuChatText,
		GameCommandMenu.OptionsButtonText,
		GameCommandMenu.PlayButtonText
	};

	/// <summary>
	/// These conditions are evaluated once, during static initialization, so later changes to the
	/// GameState flags or UiPainter.Scale do not change which labels were chosen.
	/// </summary>
	public static string[] OptionLabels = new string[5]
	{
		(!GameState.IsSoundOn) ? GameCommandMenu.SoundOffText : GameCommandMenu.SoundOnText,
		(!GameState.IsMusicOn) ? GameCommandMenu.MusicOffText : GameCommandMenu.MusicOnText,
		GameCommandMenu.ControlsOptionText,
		GameCommandMenu.TextSlot20,
		(UiPainter.Scale <= 1) ? GameCommandMenu.NormalSizeText : GameCommandMenu.LargeSizeText
	};

	public static string[] MenuOptions = new string[5]
	{
		GameCommandMenu.TextSlot21,
		GameCommandMenu.MenuRequestsText,
		GameCommandMenu.MenuSearchText,
		GameCommandMenu.MenuMessagesText,
		GameCommandMenu.TextSlot39
	};

	public static string[] BackLabels = new string[1] { GameCommandMenu.TextSlot03 };

	public static int SelectedMode = 0;

	/// <summary>
	/// Several of these page tables hold the same GameCommandMenu.BoxPage array, so changing an
	/// element through one table also changes it in the others.
	/// </summary>
	private static string[][] HeaderLabels = new string[2][]
	{
		GameCommandMenu.BagPage,
		GameCommandMenu.BoxPage
	};

	private static string[][] OptionPages = new string[2][]
	{
		GameCommandMenu.OptionsPage,
		GameCommandMenu.BoxPage
	};

	private static string[][] ScorePages = new string[1][] { GameCommandMenu.ScorePage };

	private static string[][] TitlePages = new string[1][] { GameCommandMenu.TitlesPage };

	private static string[][] ConfirmPages = new string[3][]
	{
		GameCommandMenu.BoxPage,
		GameCommandMenu.StatsPage,
		GameCommandMenu.SkillsPage
	};

	private static string[][] DefaultPages = GameCommandMenu.DefaultPageTitles;

	private static sbyte ModeIdle = 0;

	private static sbyte ModeMoveUp = 1;

	private static sbyte ModeMoveDown = 2;

	private static sbyte ModeSelect = 3;

	private static sbyte ModePause = 4;

	private static sbyte ModeBonus = 5;

	private static sbyte ModeResult = 6;

	private static sbyte ModeClosing = 7;

	/// <summary>
	/// SpriteIds, PaletteRed and PaletteGreen are parallel: index i in each of the three describes
	/// the same slot.
	/// </summary>
	public static int[] SpriteIds = new int[16]
	{
		21, 0, 1, 2, 24, 3, 4, 5, 6, 27,
		28, 29, 30, 42, 47, 46
	};

	public static int[] PaletteRed = new int[16]
	{
		39, 42, 105, 93, 61, 93, 142, 165, 210, 100,
		165, 220, 233, 10, 125, 125
	};

	public static int[] PaletteGreen = new int[16]
	{
		28, 60, 48, 96, 88, 131, 136, 95, 32, 200,
		189, 167, 120, 110, 20, 20
	};

	public static int[] AltSpriteIds = new int[14]
	{
		22, 7, 8, 9, 25, 11, 12, 13, 10, 31,
		32, 33, 34, 43
	};

	public static int[] AltPaletteRed = new int[14]
	{
		55, 30, 93, 80, 24, 149, 219, 220, 233, 170,
		148, 195, 148, 10
	};

	public static int[] AltPaletteGreen = new int[14]
	{
		136, 84, 69, 34, 25, 42, 32, 110, 192, 70,
		106, 156, 210, 57
	};

	public static int[] ThirdSpriteIds = new int[14]
	{
		23, 14, 15, 16, 26, 17, 18, 20, 19, 35,
		36, 37, 38, 44
	};

	public static int[] ThirdPaletteRed = new int[14]
	{
		90, 95, 144, 234, 231, 122, 176, 158, 205, 54,
		105, 159, 231, 27
	};

	public static int[] ThirdPaletteGreen = new int[14]
	{
		10, 43, 20, 36, 69, 87, 112, 167, 160, 151,
		173, 207, 194, 29
	};

	/// <summary>
	/// Set k takes its ids from SlotIds[k] and its values from SlotXs[k] and SlotYs[k]. Set 0 has
	/// 16 entries and sets 1 and 2 have 14, so the valid index range depends on k.
	/// </summary>
	public static int[][] SlotIds = new int[3][] { SpriteIds, AltSpriteIds, ThirdSpriteIds };

	public static int[][] SlotXs = new int[3][] { PaletteRed, AltPaletteRed, ThirdPaletteRed };

	public static int[][] SlotYs = new int[3][] { PaletteGreen, AltPaletteGreen, ThirdPaletteGreen };

	public static bool IsMuted = false;

	public static int DefaultWidth = 240;

	/// <summary>
	/// The thresholds rise steadily and go past int.MaxValue (5000000000 already does), which is
	/// why they are stored as long.
	/// </summary>
	public static long[] ScoreThresholds = new long[14]
	{
		50000000L,
		250000000L,
		1250000000L,
		5000000000L,
		15000000000L,
		30000000000L,
		45000000000L,
		60000000000L,
		75000000000L,
		90000000000L,
		110000000000L,
		130000000000L,
		150000000000L,
		170000000000L
	};

	public static int[] EffectIconIds = new int[3] { 2327248, 8982199, 16713222 };

	public static int[] AltEffectIconIds = new int[3] { 4583423, 16719103, 16714764 };

	public static string LastMessage = string.Empty;

	public static bool IsMapEnabled = true;

	public static ObjectList BagItems = new ObjectList(string.Empty);

	public static ObjectList BlankLabel = new ObjectList(string.Empty);

	public static int[] ChannelCounts = new int[3] { 2, 1, 1 };

	public static int ZoomFactor = 1;

	/// <summary>
	/// Seven rows, each with six values that decrease from left to right.
	/// </summary>
	public static int[][] GradientPalettes = new int[7][]
	{
		new int[6] { 16777215, 15000805, 13487823, 11711155, 9671828, 7895160 },
		new int[6] { 61952, 58624, 52224, 45824, 39168, 32768 },
		new int[6] { 13500671, 12058853, 10682572, 9371827, 7995545, 6684800 },
		new int[6] { 16744192, 15037184, 13395456, 11753728, 10046464, 8404992 },
		new int[6] { 37119, 33509, 28108, 24499, 21145, 17536 },
		new int[6] { 16776192, 15063040, 12635136, 11776256, 10063872, 8290304 },
		new int[6] { 16711680, 15007744, 13369344, 11730944, 10027008, 8388608 }
	};

	/// <summary>
	/// Returns true only in mode 1, which StartSession sets. After EnterDetailState sets mode 18,
	/// it returns false.
	/// </summary>
	public bool IsActive2()
	{
		if (Mode == 1)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Does nothing until VisibleIndices exists. The key slot checked depends on Main.isPC: slots
	/// 23 and 24 on PC, slots 4 and 6 otherwise.
	/// </summary>
	private void NavigateVertical()
	{
		if (VisibleIndices == null)
		{
			return;
		}
		if (GameState.KeyPressed[(!Main.isPC) ? 4 : 23])
		{
			CurrentItem = GetCurrentItem();
			PreviousRow--;
			// On row 0 the cursor wraps within VisibleIndices. For example, with length 4, moving
			// up from 0 goes to 3.
			if (SelectedIndex == 0 && PreviousRow < 0)
			{
				PreviousRow = VisibleIndices.Length - 1;
			}
			// On a player row in battle mode, the cursor wraps within that record's Notes instead.
			// Row 1, or any case not covered here, has no wrap.
			if (SelectedIndex > 1 && IsBattleMode && CurrentItem.Notes != null && PreviousRow < 0)
			{
				PreviousRow = CurrentItem.Notes.Length - 1;
			}
		}
		else if (GameState.KeyPressed[(!Main.isPC) ? 6 : 24])
		{
			CurrentItem = GetCurrentItem();
			PreviousRow++;
			if (SelectedIndex == 0 && PreviousRow > VisibleIndices.Length - 1)
			{
				PreviousRow = 0;
			}
			if (SelectedIndex > 1 && IsBattleMode && CurrentItem.Notes != null && PreviousRow > CurrentItem.Notes.Length - 1)
			{
				PreviousRow = 0;
			}
		}
	}

	public void InitializeLayout()
	{
		RowHeight = 74;
		ItemCount = ItemList.EntryCount();
		// Scroll range is total row height minus the visible height, floored at zero. For example,
		// 10 rows of 74 with Height2 500 gives 240.
		MaxScroll = ItemCount * RowHeight - Height2;
		if (MaxScroll < 0)
		{
			MaxScroll = 0;
		}
		// The saved offset for the current page is restored, and ScrollOffset and ScrollTarget
		// start equal. A negative offset becomes 1 and is then capped by MaxScroll, so when
		// MaxScroll is 0 it ends at 0.
		ScrollTarget = (ScrollOffset = PageScrollOffsets[SelectedIndex2]);
		if (ScrollOffset < 0)
		{
			ScrollTarget = (ScrollOffset = 1);
		}
		if (ScrollOffset > MaxScroll)
		{
			ScrollTarget = (ScrollOffset = MaxScroll);
		}
		// The selection starts at -1 when GameState.PointerInputEnabled is set and at row 1 otherwise.
		SelectedIndex = ((!GameState.PointerInputEnabled) ? 1 : (-1));
	}

	public void StartSession(int hasWarning)
	{
		Mode = 1;
		SetupLayout(0);
		RecalculateLayout();
		// SelectedIndex2 is reset only after RecalculateLayout has run, so that call still sees
		// the previous page index.
		SelectedIndex2 = 0;
		this.HasWarning = hasWarning;
	}

	public void OpenSelectionPanel()
	{
		// The panel is created once and reused on later calls.
		if (Child == null)
		{
			Child = new SelectionPanel();
		}
		// The input text is copied before Dialog.IsActive is cleared, so the value is taken while
		// the dialog is still active.
		Child.PendingText = Dialog.InputBox.GetText();
		Child.SetLayoutFirst(false);
		Dialog.IsActive = false;
	}

	public void EnterDetailState()
	{
		Mode = 18;
		SetupLayout(0);
		// The detail view uses 24-unit rows instead of the 74 used by InitializeLayout. Its
		// default selection is row 0 rather than row 1.
		RowHeight = 24;
		SelectedIndex = ((!GameState.PointerInputEnabled) ? 0 : (-1));
		RefreshLayout3();
	}

	/// <summary>
	/// Title and order are fixed by the constructor. A new group starts visible with an empty,
	/// non-null Items list.
	/// </summary>
	public class ItemGroup
	{
		public string Title;

		public int Order;

		public bool IsVisible;

		public System.Collections.Generic.List<TextElement> Items = new System.Collections.Generic.List<TextElement>();

		public ItemGroup(string title, int order)
		{
			this.Title = title;
			Order = order;
			IsVisible = true;
		}
	}
}
