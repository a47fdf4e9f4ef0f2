/*
 * Draws the panel's scrolling lists: option labels, skill labels, and item labels that get a
 * blinking badge. It also handles page keys, opens menus for the selected row, builds info popups,
 * and closes the panel. All three list painters share one clip rectangle (OriginX, OriginY, Width,
 * Height2) and shift the painter up by ScrollOffset, then call DrawScrollMarkers, which undoes
 * that shift before drawing the up and down markers. RefreshList must run after ButtonSlots
 * changes so that MaxScroll, ScrollOffset and SelectedIndex match the new row count. Most menu y
 * positions come from the same row arithmetic.
 */
using System;

public partial class BeanSession : IValueNotifier, IValueStore
{
    /// <summary>
    /// Close sets this to false once it gets past the LockDepth check.
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// X position handed to ShowMenu for the menus opened on a selected row.
    /// </summary>
    public int PanelX;

    public int Direction;

    public int Margin;

    public int Height;

    /// <summary>
    /// Vertical pitch of each row; every draw method places row i at OriginY + i * RowHeight and
    /// fills RowHeight - 1 pixels, which leaves a one-pixel gap.
    /// </summary>
    public int RowHeight;

    public int ColumnWidth;

    public int ColumnWidth2;

    /// <summary>
    /// Kept equal to ScrollOffset whenever RefreshList restores or clamps the scroll position.
    /// </summary>
    public int ScrollTarget;

    /// <summary>
    /// Pixels scrolled down; the draw methods shift the painter up by this amount and Draw uses it
    /// to find the visible rows.
    /// </summary>
    public int ScrollOffset;

    public int VerticalVelocity;

    public int VerticalDelta;

    /// <summary>
    /// Largest allowed ScrollOffset: ItemCount * RowHeight - Height2, floored at 0 by RefreshList.
    /// DrawScrollMarkers shows the down marker while ScrollOffset is below it.
    /// </summary>
    public int MaxScroll;

    public int ScrollAnchor;

    /// <summary>
    /// Saved scroll position for each tab, indexed by SelectedIndex2. RefreshList restores it and
    /// clamps it into 0..MaxScroll.
    /// </summary>
    public int[] PageScrollOffsets;

    public int DragStartY;

    public int BaseX2;

    public int MaxHorizontalScroll;

    public int CursorX;

    public int CursorY;

    public int MaxCursorX;

    public int MaxCursorY;

    public int HorizontalScroll;

    public static PixelImage CursorSprite;

    public static PixelImage IconCancel;

    public static PixelImage ActiveOverlay;

    public SelectionPanel Child;

    public int SecondaryCode;

    public int PrimaryCode;

    public bool IsExpanded;

    public bool IsAnimating;

    public bool IsLoaded;

    public bool IsWaiting;

    public string TargetName;

    public ChatWindow Dialog;

    public static string ServerName;

    public static short Version;

    public static PixelImage IconA;

    public static PixelImage IconB;

    public static PixelImage IconC;

    public static PixelImage SelectionIcon;

    public static PixelImage IconDefault;

    public static PixelImage IconLeft;

    public static PixelImage IconRight;

    public static PixelImage IconAccept;

    private static PixelImage PositiveIcon;

    private static PixelImage NegativeIcon;

    private int MapLeft;

    private int MapTop;

    private bool isDragging;

    private int AnimFrame2;

    private int AnimTimer;

    /// <summary>
    /// Picks the list that the PrivateChatTitle handler reads from: 8 means LeftPane and 11 means
    /// ActionList.
    /// </summary>
    public int Mode;

    /// <summary>
    /// Current tab. It indexes PageScrollOffsets in RefreshList and PageCounts in
    /// DrawScrollMarkers, so it must stay inside both arrays.
    /// </summary>
    public int SelectedIndex2;

    public int FirstCellX;

    public int[] DefaultSelections;

    public string[][] ButtonLabels;

    private int[] VisibleIndices;

    public string[][] ItemGroups;

    public string[] ItemNames;

    public string[] ItemDescriptions;

    public string[][] ItemDetails;

    /// <summary>
    /// Page count per tab. A value above 1 for the current tab, together with HasWarning == 2 on
    /// the GameState.Client session, makes DrawScrollMarkers show both markers whatever the scroll
    /// position.
    /// </summary>
    public int[] PageCounts;

    public int[] TabSelections;

    public int CompletedCount;

    public int PendingCount;

    /// <summary>
    /// Row count of the list. RefreshList sets it from ButtonSlots, and HandlePageKeys forces it to
    /// 5 on every page change while HasSelection is set. With 0 rows neither scroll marker is drawn
    /// unless the page-count case applies.
    /// </summary>
    public int ItemCount;

    private int[] ItemDirections;

    public ItemInstance SelectedItem;

    public ClientOptions CurrentMonster;

    /// <summary>
    /// Refreshed from GetCurrentItem by UpdateHoverRow each time it looks at a row other than the
    /// first.
    /// </summary>
    public PlayerRecord CurrentItem;

    public TextLookup CurrentBean;

    public ClientOptions[] Choices;

    public ObjectList EntryListSource;

    public ObjectList BeanList;

    public MenuButton Dialog2;

    /// <summary>
    /// Lists the tabs read: Dialogs holds the items of the box tab, ItemSource the rows
    /// DrawItemList3 shows, ItemList the buttons of the menu tab (Mode 10) with OptionValues
    /// beside its last rows, BackSlots the back side of the slot lists, SplitStacks the split
    /// stacks sent to the server, and ItemsByName the named entries counted for the page list.
    /// </summary>
    public ObjectList Dialogs = new ObjectList();

    public ObjectList ItemSource = new ObjectList();

    public ObjectList ItemList = new ObjectList();

    public ObjectList OptionValues = new ObjectList();

    public ObjectList BackSlots = new ObjectList();

    public ObjectList SplitStacks = new ObjectList();

    public System.Collections.Generic.Dictionary<string, object> ItemsByName = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// The message handler's name for ItemList, into which it chains a server menu.
    /// </summary>

    /// <summary>
    /// Tab label sets by Mode; SetupLayout takes ButtonLabels from the entry of the current Mode.
    /// </summary>
    public string[][][] AllItems = new string[71][][];

    public string[] ClassNames;

    public string[] ItemIcons;

    public int[] RowColors;

    /// <summary>
    /// Pointer y of the last three drag steps, newest first.
    /// </summary>
    public int[] touchHistory = new int[3];

    public int ScrollStepCount;

    public int HasWarning;

    /// <summary>
    /// -1 while no outcome is shown; any other value makes RenderScene draw only Draw4.
    /// </summary>
    public int Outcome = -1;

    public bool IsComplete;

    public bool IsFinished;

    public int PendingAction;

    public MenuButton PendingOption;

    public int[] WaveY;

    public int WaveAngleStep;

    public int WaveCount;

    public int CurrentLevel;

    public int HoverIndex;

    public int TextScroll;

    public bool NeedCardScroll;

    public int ScrollAccum;

    public int SlideAccum;

    public int ScrollPivot;

    public int ScrollStep;

    public int SlideStep;

    public int Variant;

    public int TotalRows;

    public string FooterText;

    public string SubtitleText;

    public string CustomTitle;

    /// <summary>
    /// Whether players' chat bubbles are queued; ChatBubblePanel reads it.
    /// </summary>
    public bool ShowsPlayerChat = true;

    public static PixelImage TicketIcon;

    public static PixelImage IconItem;

    public int FNJNOPGMLOK;

    private int State;

    public string Nickname;

    public Player GameStateRef;

    /// <summary>
    /// When set, OpenSelectedItemMenu sends the selected row to the server instead of opening a
    /// local menu.
    /// </summary>
    private bool IsPaused;

    /// <summary>
    /// Left edge of the list area. With OriginY, Width and Height2 it forms the clip rectangle that
    /// every list painter sets first.
    /// </summary>
    public int OriginX;

    public int OriginY;

    public int Width;

    /// <summary>
    /// Visible list height. It is used for clipping, for the row visibility test, for MaxScroll and
    /// for placing the lower scroll marker at OriginY + Height2 - 8.
    /// </summary>
    public int Height2;

    /// <summary>
    /// Replaced with a new MessageDialog each time ShowImageInfo or ShowBeanDetails runs.
    /// </summary>
    public MessageDialog ActivePopup;

    public int IconIndex;

    /// <summary>
    /// Seven values filled by ShowBeanDetails from the first BeanList entry whose Index matches the
    /// record's Rank. If nothing matches, the earlier array is left in place.
    /// </summary>
    public int[] BeanStats;

    /// <summary>
    /// While this is above zero, Close only clears IsClosing and returns, so the panel stays open.
    /// </summary>
    private int LockDepth;

    public bool IsAlternate;

    public int Gold;

    private int PreviousSelection;

    /// <summary>
    /// Row drawn with the highlight fill pair in every list.
    /// </summary>
    public int SelectedIndex;

    /// <summary>
    /// Column under the pointer as found by UpdateHoverRow, or -1 when the pointer is left of the
    /// first cell.
    /// </summary>
    private int PreviousRow;

    /// <summary>
    /// Page shown by HandlePageKeys, kept in 0..ActionCode - 1.
    /// </summary>
    private int CurrentPage;

    private bool IsDirty2;

    public bool IsFirstMode;

    public bool IsBattleMode;

    public bool AllowFullList;

    public const int Mode0 = 0;

    public const int Mode1 = 1;

    public const int Mode2 = 2;

    public const int Mode3 = 3;

    public const int Mode4 = 4;

    public const int Mode5 = 5;

    public const int Mode6 = 6;

    public const int Mode7 = 7;

    public const int Mode8 = 8;

    public const int Mode9 = 9;

    public const int AnimationPeriod = 10;

    /// <summary>
    /// Equals the vertical offset of the second text line in each row (rowY + 11).
    /// </summary>
    public const int LabelOffset = 11;

    /// <summary>
    /// Also the right inset of the scroll markers, which are drawn at OriginX + Width - 12.
    /// </summary>
    public const int LineHeight = 12;

    public const int CaptionOffset = 13;

    public const int ButtonHeight = 14;

    /// <summary>
    /// Row pitch used by PaintSkillList instead of RowHeight.
    /// </summary>
    public const int BaseHeight = 15;

    public const int FooterY = 16;

    public const int ButtonOffsetX = 17;

    public const int StateResult = 18;

    public const int BadgeOffsetY = 19;

    public const int IconSize = 20;

    public const int CancelAction = 21;

    public const int ArrowOffset = 22;

    public const int ItemTypeSpeed = 23;

    /// <summary>
    /// RowHeight after ResetOptionList. DrawScrollMarkers also uses it as the threshold for the up
    /// marker, so scroll offsets of 24 or less show no up marker.
    /// </summary>
    public const int DefaultRowHeight = 24;

    /// <summary>
    /// Used by PaintOptionList as the left text inset, which puts labels at OriginX + 25.
    /// </summary>
    public const int ConfirmKeyCode = 25;

    public const int DetailPanelWidth = 70;

    private int ActiveTouches;

    private int ReleaseCount;

    private bool IsLocked2;

    private bool flickBlocked;

    private bool isOverscroll;

    private int ActionDelay;

    private int ResetCounter;

    private bool touchActive;

    private int LoopLength;

    private bool isScrolling;

    private ScrollController Animation;

    private int ScrollDelta;

    private int ScrollVelocity;

    private bool IsDirty;

    private static string SavePath;

    private int TouchStartX;

    private int TouchStartY;

    public string[] ItemIconNames;

    public string[] footerLines;

    private int HoldCounter;

    private ItemInstance CurrentItem2;

    private AnimationPlayer Effect;

    private static TileGrid CardBack;

    private bool LastCostAffordable;

    private int BaseCursorX;

    public int ColumnX;

    public int ColumnTop;

    public int ColumnBottom;

    public int ColumnHeight;

    public int DetailX;

    public int DetailY;

    public int DetailWidth;

    public int DetailHeight;

    public int InfoX;

    public int InfoY;

    public int InfoWidth;

    public int InfoHeight;

    public int InfoSpacing;

    public int LineCounter;

    public int DrawMode;

    public int HeaderX;

    public int HeaderY;

    public int HeaderWidth;

    public int SelectedRowOffset;

    public int RowSpacing;

    private int CurrentY;

    private int ButtonLeft;

    private int ButtonTop;

    private int TooltipLeft;

    private int TooltipTop;

    private int OffsetX;

    private int ScrollTargetY;

    public bool IsClosing;

    private int SelectedSlot;

    /// <summary>
    /// Static, so every session paints the same skill rows.
    /// </summary>
    public static string[] SkillLabels;

    public bool IsEquipped;

    /// <summary>
    /// Index into LeftPane or ActionList used by the PrivateChatTitle handler.
    /// </summary>
    private int PendingIndex;

    public Player ActiveState;

    private bool HasPendingReturn;

    private bool IsMessagePending;

    private bool IsAltMessagePending;

    private int TextTimer;

    public int ActiveGroup;

    public int BaseX;

    public int BaseY;

    private int Altitude;

    private int Heading;

    private int BaseHeading;

    private int HeadingStep;

    private int SwayPhase;

    private int Sway;

    private int[] FrameAngles;

    private int[] FrameXs;

    private int[] FrameYs;

    private int[] FrameHeights;

    private int Lives;

    private int AnimFrame;

    private int HitStunTimer;

    private int PhaseTimer;

    private int ExitTimer;

    private bool IsRising;

    private bool HasOverlay;

    public short PrimarySprite;

    public short SecondarySprite;

    public short SingleSprite;

    public short[] IconIds;

    public string[][] ItemHints;

    public const sbyte Kind0 = 0;

    public const sbyte Kind1 = 1;

    public const sbyte Kind2 = 2;

    public const sbyte Kind3 = 3;

    public const sbyte Kind4 = 4;

    public const sbyte Kind5 = 5;

    public const sbyte Kind6 = 6;

    public const sbyte Kind7 = 7;

    public const int PanelColor = 15987701;

    public const int LevelTintA = 2786816;

    public const int LevelTintB = 7078041;

    public const int LevelTintC = 12537346;

    public const int LevelTintD = 1269146;

    public const int LevelTintE = 13279744;

    public const int LevelTintF = 11599872;

    public const int LevelTintG = 2039326;

    private PixelImage CachedImage1;

    private PixelImage CachedImage2;

    private PixelImage CachedImage3;

    private PixelImage CachedImage4;

    public const int MaxSlots = 20;

    public const sbyte SingleAction = 1;

    /// <summary>
    /// Number of pages HandlePageKeys can step through. Moving past the last one hands focus to
    /// GameState.SecondaryPanel.
    /// </summary>
    public sbyte ActionCode;

    private bool HasSelection;

    private bool HasChanges;

    public string FormatLines(string[] lines)
    {
        return null;
    }

    private void PaintOptionList(UiPainter painter)
    {
        painter.SetClipRect(OriginX, OriginY, Width, Height2);
        painter.OffsetBy(0, -ScrollOffset);
        for (int i = 0; i < OptionLabels.Length; i++)
        {
            // A row's top sits in content coordinates, and the painter has already been shifted up
            // by ScrollOffset.
            int left = OriginX;
            int top = OriginY + i * RowHeight;
            int width = Width - 1;
            int height = RowHeight - 1;
            // A row is drawn when its on-screen top lies between OriginY - RowHeight and OriginY +
            // Height2, so rows cut by either edge still appear. Example: OriginY 100, Height2 120,
            // RowHeight 24, ScrollOffset 30. Row 0 sits at screen 70, which is below 76, so it is
            // skipped. Row 6 sits at 214, within 220, so it is drawn. Row 7 sits at 238 and is
            // skipped.
            if (top - ScrollOffset <= OriginY + Height2 && top - ScrollOffset >= OriginY - RowHeight)
            {
                // The selected row gets one fill colour and every other row the second. With
                // SelectedIndex -1 no row is highlighted.
                painter.SetColorFromInt((i != SelectedIndex) ? 15196114 : 16383818);
                painter.FillRect(left, top, width, height);
                // Labels start at a fixed left inset with mode 0. PaintItemLabels instead passes
                // the panel centre x with mode 2.
                TextRenderer.GlyphDrawer.DrawString(painter, OptionLabels[i], OriginX + ConfirmKeyCode, top + 6, 0);
            }
        }
        // Runs after the rows so the markers lie on top of them. It also removes the scroll shift
        // itself.
        DrawScrollMarkers(painter);
    }

    private void ResetOptionList()
    {
        RowHeight = DefaultRowHeight;
        ResetScrollForList();
        // Touch mode starts with no highlighted row (-1), so nothing counts as selected until the
        // user taps. Key mode starts on row 0.
        SelectedIndex = ((!GameState.IsTouchMode) ? 0 : (-1));
    }

    private void HandlePageKeys()
    {
        // Page keys do nothing while no row is selected.
        if (SelectedIndex >= 0)
        {
            // Key slot 23 moves back a page on PC and slot 4 elsewhere; slots 24 and 6 move
            // forward.
            if (GameState.KeyPressed[(!Main.isPC) ? 4 : 23])
            {
                CurrentPage--;
                if (HasSelection)
                {
                    ItemCount = 5;
                }
                // Stepping back past the first page stays on page 0. If the secondary panel had
                // focus, focus returns to the main client list at its row 0.
                if (CurrentPage < 0)
                {
                    CurrentPage = 0;
                    if (GameState.IsSecondFocused)
                    {
                        GameState.IsSecondFocused = false;
                        GameState.Client.SelectedIndex = 0;
                    }
                }
            }
            else if (GameState.KeyPressed[(!Main.isPC) ? 6 : 24])
            {
                CurrentPage++;
                if (HasSelection)
                {
                    ItemCount = 5;
                }
                // Stepping past the last page stays on it and moves focus to the secondary panel's
                // row 0, if that panel exists. Example: ActionCode 3 on page 2, forward key gives
                // 3, which is clamped to 2, and the secondary panel gains focus.
                if (CurrentPage > ActionCode - 1)
                {
                    CurrentPage = ActionCode - 1;
                    if (GameState.SecondaryPanel != null)
                    {
                        GameState.IsSecondFocused = true;
                        GameState.SecondaryPanel.SelectedIndex = 0;
                    }
                }
            }
        }
    }

    private void OpenSelectedItemMenu()
    {
        if (SelectedIndex < 0)
        {
            return;
        }
        // In this state the server receives TargetName and the row index narrowed to sbyte, and no
        // menu or popup is shown.
        if (IsPaused)
        {
            GameClient3.GetInstance().SendItemAction(TargetName, (sbyte)SelectedIndex);
            return;
        }
        ObjectList menu = new ObjectList(string.Empty);
        // One-entry menu: the first use label with action id 9999, carrying the ButtonSlots entry
        // of the selected row.
        menu.JoinEntry(new MenuButton(GameCommandMenu.UseLabels[0], this, 9999, (ImageInfo)ButtonSlots.PeekItem(SelectedIndex)));
        // The menu opens at the bottom edge of the selected row on screen. Example: row 2,
        // RowHeight 24, ScrollOffset 10, OriginY 40 gives 3 * 24 - 10 + 40 = 102.
        GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
        // The same row's popup is shown together with the menu.
        ShowImageInfo((ImageInfo)ButtonSlots.PeekItem(SelectedIndex));
    }

    /// <summary>
    /// The popup for a ButtonSlots row, as ShowAnnouncement builds one for a text element: its
    /// title, a rule and its description.
    /// </summary>
    public void ShowImageInfo(ImageInfo info)
    {
        // The bar-delimited prefixes go into the text as they are and are read when LayoutPopup
        // lays out the dialog.
        string text = "|0|1|" + info.Title;
        text += "\n--";
        text = text + "\n|5|" + GameCommandMenu.TextDescription + ": " + info.Description;
        ActivePopup = new MessageDialog();
        LayoutPopup(ActivePopup, text);
        ActiveState = null;
        SelectedItem = null;
    }

    public void ShowBeanDetails(PlayerRecord record)
    {
        ActivePopup = new MessageDialog();
        // The popup text is built in one string: name and tier first, then the stats of the
        // matching bean, the labels and, for Mode 1, the reward line.
        string text = "Receive bean" + record.Name;
        text = text + "/" + TextLookup.GetLabel17(record.Tier);
        // Linear search over BeanList for the entry whose Index equals the record's Rank. Only the
        // first match is used because of the break.
        for (int i = 0; i < BeanList.SafeTallyOne(); i++)
        {
            TextLookup entry = (TextLookup)BeanList.FetchItem(i);
            if (record.Rank == entry.Index)
            {
                text = text + "[STATUS: ON]" + GameCommandMenu.StatusLabel + "curr Peas= " + entry.Total;
                text = text + "Harap periksa informasi account dengan baik untuk me-recover account. Jika lupa password\n" + GameCommandMenu.PowerLabel + "Bật" + entry.Code;
                text = text + " ] [ " + GameCommandMenu.DefenseLabel + "Move out" + entry.Offset + GameCommandMenu.PercentSuffix;
                text = text + "Tắt" + GameCommandMenu.CriticalLabel + "đã hủy xmap" + entry.Length + GameCommandMenu.PercentSuffix;
                // Slots 0, 1 and 6 hold Flags, Level and Mode; slots 2 to 5 are always zero here.
                BeanStats = new int[7]
                {
                    entry.Flags,
                    entry.Level,
                    0,
                    0,
                    0,
                    0,
                    entry.Mode
                };
                break;
            }
        }
        text += "num body = ";
        // Each label is appended with its own prefix, in array order.
        for (int j = 0; j < record.Labels.Length; j++)
        {
            text = text + "/img.png" + record.Labels[j];
        }
        if (record.Mode == 1)
        {
            text = text + "Học" + GameCommandMenu.RewardLabel + ": " + "mob dame= " + record.MaxCount + record.Current;
        }
        LayoutPopup(ActivePopup, text);
        ActiveState = null;
    }

    private void OpenConfirmMenu()
    {
        if (SelectedIndex < 0)
        {
            return;
        }
        ObjectList menu = new ObjectList();
        // The row is stored before the menu opens, so the answer refers to the row chosen now even
        // if SelectedIndex moves while the menu is up.
        PendingIndex = SelectedIndex;
        // Confirm uses action id 10030 and cancel 10031. Neither carries a payload, so the handler
        // reads PendingIndex instead.
        menu.JoinEntry(new MenuButton(GameCommandMenu.ConfirmLabel, this, 10030, null));
        menu.JoinEntry(new MenuButton(GameCommandMenu.CancelLabel, this, 10031, null));
        GameState.Instance.ShowMenu(menu, PanelX, (SelectedIndex + 1) * RowHeight - ScrollOffset + OriginY);
    }

    private void DrawScrollMarkers(UiPainter painter)
    {
        // Reverses the painter's current translation, so the markers sit at fixed panel positions
        // whatever ScrollOffset is.
        painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
        // The && tests bind before ||, so the page-count case shows the marker even with no rows
        // or no scroll. Example: with ScrollOffset 20 and rows present the up marker stays hidden,
        // because 20 is not above 24.
        if (ScrollOffset > DefaultRowHeight && ItemCount > 0 || (Equals(GameState.Client) && HasWarning == 2 && PageCounts[SelectedIndex2] > 1))
        {
            // Both markers use the same 9 by 6 region of the shared texture and differ only in the
            // sixth argument, 1 here and 0 below.
            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 1, OriginX + Width - LineHeight, OriginY + 3, 0);
        }
        // The down marker shows until the list reaches MaxScroll.
        if (ScrollOffset < MaxScroll && ItemCount > 0 || (Equals(GameState.Client) && HasWarning == 2 && PageCounts[SelectedIndex2] > 1))
        {
            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, OriginX + Width - LineHeight, OriginY + Height2 - 8, 0);
        }
    }

    private void PaintSkillList(UiPainter painter)
    {
        painter.SetClipRect(OriginX, OriginY, Width, Height2);
        painter.OffsetBy(0, -ScrollOffset);
        for (int i = 0; i < SkillLabels.Length; i++)
        {
            // Rows are spaced by BaseHeight (15), but the visibility test below still uses
            // RowHeight as the margin above the top edge.
            int top = OriginY + i * BaseHeight;
            if (top - ScrollOffset <= OriginY + Height2 && top - ScrollOffset >= OriginY - RowHeight)
            {
                // Plain text at a 5-pixel inset, with no fill and no highlight for SelectedIndex.
                TextRenderer.GlyphDrawer.DrawString(painter, SkillLabels[i], OriginX + 5, top + 6, 0);
            }
        }
        DrawScrollMarkers(painter);
    }

    public void Close()
    {
        if (LockDepth > 0)
        {
            IsClosing = false;
            return;
        }
        // The local player's running actions are stopped before the panel state is torn down.
        if (IsActive2())
        {
            Player.GetMyPlayer().StopActions();
        }
        // In Mode 13 an active chat window reference is dropped.
        if (Dialog != null && Mode == 13 && Dialog.IsActive)
        {
            Dialog = null;
        }
        // In Mode 13 the server is asked for panel 3 when the panel closed before IsLoaded was
        // set.
        if (Mode == 13 && !IsLoaded)
        {
            GameClient3.GetInstance().RequestPanel(3, -1, -1, -1);
        }
        MathTables.LogStatus("");
        SettingsMenu.GetInstance().PlayBellSound();
        Level.NeedsRedraw = true;
        TileMapRenderer.FocusIndex = -1;
        ActiveOverlay = null;
        GameHelper.ReleaseMemory();
        IsDirty2 = false;
        IsClosing = true;
        ClearSelections();
        MovementController.SetTargetToNearest();
        GameState.SecondaryPanel = null;
        GameState.ResetKeys();
        GameState.ResetPointer();
        // Touch counters and the lock are cleared so the next opening starts without leftover
        // touch state.
        ActiveTouches = (ReleaseCount = 0);
        IsLocked2 = false;
        IsActive = false;
        // A pending reward is queued only when PendingReward is not positive or the player is in
        // state 14 or 5. In that case, if HasReward is set, Level gets an OK button with id 11038
        // and PendingReward is zeroed so it is queued once.
        if (Player.GetMyPlayer().PendingReward <= 0 || Player.GetMyPlayer().StateId == 14 || Player.GetMyPlayer().StateId == 5)
        {
            if (Player.GetMyPlayer().HasReward)
            {
                MenuButton button = new MenuButton(GameCommandMenu.OkLabels[0], 11038, Level.GetInstance());
                Level.GetInstance().PendingButton = button;
                Player.GetMyPlayer().PendingReward = 0L;
            }
        }
    }

    public void RefreshList()
    {
        ItemCount = ButtonSlots.ItemCount();
        // Example: 10 rows of 24 pixels in a 150-pixel area give MaxScroll 90. A list shorter than
        // the area gives 0, so it cannot scroll.
        MaxScroll = ItemCount * RowHeight - Height2;
        if (MaxScroll < 0)
        {
            MaxScroll = 0;
        }
        // The tab's saved offset is restored and then clamped. A saved 120 with MaxScroll 90
        // becomes 90, and a negative one becomes 0. MaxScroll must be computed first for this
        // clamp to work.
        ScrollOffset = (ScrollTarget = PageScrollOffsets[SelectedIndex2]);
        if (ScrollOffset < 0)
        {
            ScrollOffset = (ScrollTarget = 0);
        }
        if (ScrollOffset > MaxScroll)
        {
            ScrollOffset = (ScrollTarget = MaxScroll);
        }
        // Keeps the selection on an existing row. With an empty list this leaves -1, which the
        // menu openers treat as no selection.
        if (SelectedIndex > ItemCount - 1)
        {
            SelectedIndex = ItemCount - 1;
        }
        // Drag state is zeroed so a drag begun before the refresh does not carry over.
        BaseX2 = (DragStartY = 0);
    }

    public bool IsBlocking()
    {
        return false;
    }

    private void UpdateHoverRow()
    {
        try
        {
            // Hover columns are tracked only in Mode 0 on tab 7 with a single item group and a
            // selected row; in every other case PreviousRow keeps its value.
            if (Mode != 0 || SelectedIndex2 != 7 || ItemGroups.Length != 1 || SelectedIndex == -1)
            {
                return;
            }
            int startX = 0;
            if (SelectedIndex == 0)
            {
                // On the first row the buttons are centred on the panel and the column is found by
                // dividing the pointer's distance from startX by ColumnWidth. Example: OriginX 0,
                // Width 200, 3 labels, ColumnWidth 28 give startX 100 - 84 / 7 = 88, and pointer x
                // 150 gives column 62 / 28 = 2.
                startX = OriginX + Width / 2 - ButtonLabels.Length * ColumnWidth / 7;
                PreviousRow = (GameState.PointerX - startX) / ColumnWidth;
            }
            else
            {
                CurrentItem = GetCurrentItem();
                if (CurrentItem != null && CurrentItem.Notes != null)
                {
                    startX = OriginX + Width - 6 - CurrentItem.Notes.Length * -29;
                    // Other rows use cells 45 pixels wide counted from the notes' start x.
                    PreviousRow = (GameState.PointerX - startX) / 45;
                }
            }
            // Needed because integer division truncates toward zero: a pointer 10 pixels left of
            // startX would otherwise give column 0 instead of -1.
            if (GameState.PointerX < startX)
            {
                PreviousRow = -1;
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged with its stack trace, and the method returns without
            // rethrowing.
            MathTables.LogStatus("Kamu baru saja mengupgrade" + ex.StackTrace);
        }
    }

    private void UpdateInput()
    {
        UpdateScrolling();
        NavigateVertical();
    }

    private void PaintItemLabels(UiPainter painter)
    {
        painter.SetClipRect(OriginX, OriginY, Width, Height2);
        painter.OffsetBy(0, -ScrollOffset);
        for (int i = 0; i < ItemLabels.Length; i++)
        {
            int left = OriginX;
            int top = OriginY + i * RowHeight;
            int width = Width - 1;
            int height = RowHeight - 1;
            if (top - ScrollOffset <= OriginY + Height2 && top - ScrollOffset >= OriginY - RowHeight)
            {
                painter.SetColorFromInt((i != SelectedIndex) ? 15196114 : 16383818);
                painter.FillRect(left, top, width, height);
                // Labels are placed at the panel's centre x with mode 2, unlike the fixed-inset
                // labels of PaintOptionList.
                TextRenderer.GlyphDrawer.DrawString(painter, ItemLabels[i], OriginX + Width / 2, top + 6, 2);
                // The bag row gets the badge when any BagItems entry is not enabled; the loop
                // stops at the first such entry whether or not the badge is in its visible phase.
                if (ItemLabels[i].Equals(GameCommandMenu.BagLabel))
                {
                    for (int j = 0; j < BagItems.ItemCount(); j++)
                    {
                        if (!((SettingsRecord)BagItems.PeekItem(j)).IsEnabled)
                        {
                            // FrameCount % 20 above 10 is true for remainders 11 to 19, so the
                            // badge is visible in 9 of every 20 frames.
                            if (GameState.FrameCount % 20 > 10)
                            {
                                painter.DrawTexture(SelectionIcon, left + 10, top + 10, 3);
                            }
                            break;
                        }
                    }
                }
                // The box row repeats the bag check over BlankLabel, whose entries are read as
                // DataRecord rather than SettingsRecord.
                if (ItemLabels[i].Equals(GameCommandMenu.BoxLabel))
                {
                    for (int k = 0; k < BlankLabel.ItemCount(); k++)
                    {
                        if (!((DataRecord)BlankLabel.PeekItem(k)).IsEnabled)
                        {
                            if (GameState.FrameCount % 20 > 10)
                            {
                                painter.DrawTexture(SelectionIcon, left + 10, top + 10, 3);
                            }
                            break;
                        }
                    }
                }
            }
        }
        DrawScrollMarkers(painter);
    }

    private void Tick()
    {
    }
}
