/// <summary>
/// A paged selection screen with a single shared instance from GetInstance. OpenOwnedList stores
/// the full list in AllItems, and BuildActiveFilter copies the entries with Status 1 into
/// ActiveItems; IsOwnedView picks which of the two lists is shown. RebuildPageItems copies the ids
/// of the current page's five entries into slotIds. UpdateRadarState then resolves the selected
/// entry from slotIds each update and works out the bar fill sizes. DrawHighlight paints from that
/// state, while UpdateHover and HandlePointer turn input into paging, selection and button actions.
/// Any change to currentPage or IsOwnedView must be followed by RebuildPageItems, or slotIds keeps
/// showing the old page.
/// </summary>
public class RadarScreen2 : MenuItem2
{
    public const sbyte Option0 = 0;
    public const sbyte Option1 = 1;
    public const sbyte Option2 = 2;
    public const sbyte Option3 = 3;
    public const sbyte Option4 = 4;
    /// <summary>
    /// Created on the first GetInstance call; the constructor itself never assigns it.
    /// </summary>
    public static RadarScreen2 Instance;
    /// <summary>
    /// True shows every entry in AllItems; false shows only ActiveItems. It is static, so it
    /// outlives the instance and is set back to true by the constructor and OpenOwnedList.
    /// </summary>
    public static bool IsOwnedView;
    /// <summary>
    /// SmallButton frames are picked by item.Category, with frame 7 drawn over the selected slot
    /// and frame 8 over entries whose Status is 1. EmptySlot uses frame 1 for the selected empty
    /// slot and 0 otherwise.
    /// </summary>
    public static TileGrid SmallButton;
    public static TileGrid EmptySlot;
    public static TileGrid TinyMarker;
    private static PixelImage backgroundImage;
    private static PixelImage textFrameImage;
    private static PixelImage prevPageImage;
    private static PixelImage nextPageImage;
    private static PixelImage selectionArrowImage;
    private static PixelImage lockedImage;
    private static PixelImage buttonImage1;
    private static PixelImage buttonIconImage;
    private static PixelImage buttonImage2;
    private static PixelImage buttonImage0;
    private static PixelImage progressBackImage;
    private static PixelImage progressFillImage;
    private static PixelImage capacityBarBack;
    private static PixelImage capacityBarFill;
    /// <summary>
    /// Seven icons loaded from files 7 to 13 and indexed by item.Category. A category outside 0..6
    /// throws inside DrawHighlight, where the catch logs it.
    /// </summary>
    private static PixelImage[] categoryIcons;
    public static System.Int32 PanelLeft;
    public static System.Int32 PanelTop;
    public static System.Int32 PanelWidth;
    public static System.Int32 PanelHeight;
    public static System.Int32 previewX;
    public static System.Int32 previewY;
    public static System.Int32 textX;
    public static System.Int32 textY;
    public static System.Int32 textWidth;
    /// <summary>
    /// Vertical scroll of the description text in pixels. It is kept between 0 and
    /// selectedItem.Layout.INLAFKNBACM, and reset to 0 whenever the page is rebuilt or the
    /// selection moves.
    /// </summary>
    public static System.Int32 listOffset;
    /// <summary>
    /// Visible height of the text box. It grows by 4 per UpdateRadarState up to 80, so setting it
    /// to 0 replays the unfold over 20 updates.
    /// </summary>
    public static System.Int32 animFrame;
    public static System.Int32 tabY;
    /// <summary>
    /// Entry 0 is the previous-page button and entry 2 is the next-page button; both are hit-tested
    /// with a 20-pixel box starting 5 pixels up and left.
    /// </summary>
    private static System.Int32[][] pageButtonPositions;
    /// <summary>
    /// Top-left corners of the five slots in an arc: the middle slot (2) sits highest at
    /// bottom-102, slots 1 and 3 at bottom-62, and the outer slots at bottom-82.
    /// </summary>
    private static System.Int32[][] slotPositions;
    private System.Int32 bounceOffset;
    /// <summary>
    /// Index 0 is for previous, 1 for next; a value of 1 while pressed draws the arrow one pixel
    /// lower.
    /// </summary>
    private System.Int32[] pageButtonPress;
    /// <summary>
    /// One-based page number; page n covers list indices (n-1)*5 to (n-1)*5+4.
    /// </summary>
    private System.Int32 currentPage;
    private System.Int32 pageCount;
    /// <summary>
    /// Index 0..4 into slotIds and slotPositions.
    /// </summary>
    private System.Int32 selectedSlot;
    public static ObjectList AllItems;
    public static ObjectList ActiveItems;
    private static System.Int32 collectedCount;
    private static System.Int32 maxCount;
    /// <summary>
    /// Re-resolved from slotIds on every UpdateRadarState; null when the selected slot holds -1 or
    /// no entry matches.
    /// </summary>
    private GameDialog selectedItem;
    /// <summary>
    /// A nonzero dragStartY means a drag is in progress; 0 means the next pressed update starts a
    /// new drag.
    /// </summary>
    private System.Int32 dragDelta;
    private System.Int32 dragStartY;
    /// <summary>
    /// Pixel widths and heights of the bar fills, derived in UpdateRadarState and used as clip
    /// sizes in DrawHighlight.
    /// </summary>
    private System.Int32 capacityFillWidth;
    private System.Int32 progressBottom;
    private System.Int32 progressFillHeight;
    public static void SetSize(System.Int32 collectedCount, System.Int32 maxCount)
    {
        RadarScreen2.collectedCount = collectedCount;
        RadarScreen2.maxCount = maxCount;
    }
    
    public static RadarScreen2 GetInstance()
    {
        if (Instance == null)
        {
            Instance = new RadarScreen2();
        }
        return Instance;
    }
    
    /// <summary>
    /// Resets to page 1 with the middle slot selected and rebuilds the filtered list. Page count is
    /// ceil(count / 5): 12 entries give 12/5 = 2 plus 1 for the remainder of 2, so 3 pages, while
    /// 10 entries give exactly 2.
    /// </summary>
    public void OpenOwnedList(ObjectList AllItems, System.Int32 collectedCount, System.Int32 maxCount)
    {
        RadarScreen2.AllItems = AllItems;
        SetSize(collectedCount, maxCount);
        currentPage = 1;
        selectedSlot = 2;
        IsOwnedView = true;
        BuildActiveFilter();
        RebuildPageItems();
        // IsOwnedView was set to true above, so this branch is always taken here.
        if (IsOwnedView)
        {
            pageCount = AllItems.ItemCount() / 5 + ((AllItems.ItemCount() % 5 > 0) ? 1 : 0);
            return;
        }
        pageCount = ActiveItems.ItemCount() / 5 + ((ActiveItems.ItemCount() % 5 > 0) ? 1 : 0);
    }
    
    /// <summary>
    /// Runs only when UpdateHover's gate conditions hold. A slot is selected only when
    /// GameState.PointerPressed and GameState.IsPointerReleased are both set over it and it is not already
    /// selected. GameState.IsPointerHeld only raises the pressed offset; the action itself waits for
    /// the other two flags.
    /// </summary>
    private void HandlePointer()
    {
        if (GameState.PointerPressed)
        {
            for (System.Int32 i = 0; i < 5; i++)
            {
                if (GameState.IsPointerInBounds(slotPositions[i][0], slotPositions[i][1], 30, 30) && GameState.PointerPressed && GameState.IsPointerReleased && i != selectedSlot)
                {
                    SelectSlot(i);
                }
            }
            if (GameState.IsPointerInBounds(pageButtonPositions[0][0] - 5, pageButtonPositions[0][1] - 5, 20, 20))
            {
                if (GameState.IsPointerHeld)
                {
                    pageButtonPress[0] = 1;
                }
                if (GameState.PointerPressed && GameState.IsPointerReleased)
                {
                    ChangePage(0);
                    pageButtonPress[0] = 0;
                }
            }
            if (GameState.IsPointerInBounds(pageButtonPositions[2][0] - 5, pageButtonPositions[2][1] - 5, 20, 20))
            {
                if (GameState.IsPointerHeld)
                {
                    pageButtonPress[1] = 1;
                }
                if (GameState.PointerPressed && GameState.IsPointerReleased)
                {
                    ChangePage(1);
                    pageButtonPress[1] = 0;
                }
            }
            // Tab 0 toggles the view, tab 1 acts on the selected entry and tab 2 calls into Level,
            // as laid out in HandleButton.
            for (System.Int32 j = 0; j < TabXs.Length; j++)
            {
                if (GameState.IsPointerInBounds(TabXs[j] - 5, tabY - 5, 20, 20))
                {
                    if (GameState.IsPointerHeld)
                    {
                        TabFrames[j] = 1;
                    }
                    if (GameState.PointerPressed && GameState.IsPointerReleased)
                    {
                        HandleButton(j);
                        TabFrames[j] = 0;
                    }
                }
            }
        }
        else
        {
            // When GameState.PointerPressed is false, every pressed offset is cleared so no button
            // stays drawn lowered.
            TabFrames[0] = 0;
            TabFrames[1] = 0;
            TabFrames[2] = 0;
            pageButtonPress[0] = 0;
            pageButtonPress[1] = 0;
        }
        // Drag scrolling only applies inside the text column, from the screen top down to textY
        // plus the current reveal height.
        if (!GameState.IsPointerInBounds(textX, 0, textWidth, textY + animFrame))
        {
            return;
        }
        if (GameState.IsPointerDragged)
        {
            // The first pressed update records the start y; later updates add the difference and
            // move the start. For example, start 100 and pointer at 94 give dragDelta 6, so
            // listOffset grows by 6 and the start becomes 94: moving up scrolls the text further
            // down.
            if (dragStartY == 0)
            {
                dragStartY = GameState.pointerY;
            }
            dragDelta = dragStartY - GameState.pointerY;
            if (dragDelta != 0)
            {
                listOffset += dragDelta;
                dragStartY = GameState.pointerY;
            }
            if (listOffset < 0)
            {
                listOffset = 0;
            }
            // Same upper clamp as ScrollText, so dragging cannot scroll past the end of the
            // laid-out text.
            if (selectedItem != null && selectedItem.Layout != null && listOffset > selectedItem.Layout.INLAFKNBACM)
            {
                listOffset = selectedItem.Layout.INLAFKNBACM;
                return;
            }
        }
        else
        {
            dragStartY = 0;
            dragStartY = 0;
        }
    }
    
    /// <summary>
    /// Flips the view and starts again at page 1, slot 0. Page count is worked out for the list
    /// that is now shown, before the rebuild reads it.
    /// </summary>
    private void ToggleView()
    {
        IsOwnedView = !IsOwnedView;
        currentPage = 1;
        selectedSlot = 0;
        if (IsOwnedView)
        {
            pageCount = AllItems.ItemCount() / 5 + ((AllItems.ItemCount() % 5 > 0) ? 1 : 0);
        }
        else
        {
            pageCount = ActiveItems.ItemCount() / 5 + ((ActiveItems.ItemCount() % 5 > 0) ? 1 : 0);
        }
        RebuildPageItems();
    }
    
    /// <summary>
    /// Fills slotIds for the current page. For example, page 3 of a 12-entry list starts at index
    /// 10: slots 0 and 1 get the ids of entries 10 and 11, and slots 2 to 4 get -1. It also resets
    /// the scroll and the reveal, and plays a sound on every call.
    /// </summary>
    public void RebuildPageItems()
    {
        ObjectList list = ActiveItems;
        if (IsOwnedView)
        {
            list = AllItems;
        }
        System.Int32 start = (currentPage - 1) * 5;
        for (System.Int32 end = start + 5, j = start; j < end; j++)
        {
            if (j >= list.ItemCount())
            {
                slotIds[j - start] = -1;
            }
            else
            {
                GameDialog item = (GameDialog) list.PeekItem(j);

                if (item != null)
                {
                    slotIds[j - start] = item.Id;
                }
            }
        }
        listOffset = 0;
        animFrame = 0;
        SettingsMenu.GetInstance().PlayEchoSound();
    }
    
    public override void UpdateRadarState()
    {
        try
        {
            // Grows the reveal by 4 per update and caps it at 80.
            if (animFrame < 80)
            {
                animFrame += 4;
                if (animFrame > 80)
                {
                    animFrame = 80;
                }
            }
            // Resolved against the filtered list first, then replaced by the lookup in AllItems
            // when the owned view is showing.
            selectedItem = GameDialog.FindDialog(ActiveItems, slotIds[selectedSlot]);
            if (IsOwnedView)
            {
                selectedItem = GameDialog.FindDialog(AllItems, slotIds[selectedSlot]);
            }
            Level.GetInstance().IAFFHMGCEJI();
            // Per GameState.FrameCount value: remainders 0, 2 and 4 step the offset to -1, -2 and
            // -3, and remainders 6 to 9 reset it to 0. The selected slot therefore rises by up to
            // three pixels, then drops back.
            if (GameState.FrameCount % 10 < 6)
            {
                if (GameState.FrameCount % 2 == 0)
                {
                    bounceOffset--;
                }
            }
            else
            {
                bounceOffset = 0;
            }
            if (selectedItem != null)
            {
                // For example, StartStage 3 and EndStage 12 give 25, so the fill is a quarter of
                // the image's scaled height. An EndStage of 0 throws and is logged by the catch
                // below.
                System.Int32 stagePercent = selectedItem.StartStage * 100 / selectedItem.EndStage;
                progressFillHeight = stagePercent * progressFillImage.ScaledHeight() / 100;
                // Capacity share is collectedCount over the number of entries in AllItems: 6 of 24
                // gives 25 percent of capacityBarFill's scaled width.
                System.Int32 capacityPercent = collectedCount * 100 / AllItems.ItemCount();
                capacityFillWidth = capacityPercent * capacityBarFill.ScaledWidthAlt() / 100;
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("-upd-radaScr-null: " + e.ToString());
        }
    }
    
    public override void EnterOff()
    {
        // Clears the Level flag that Enter sets.
        Level.FEGDLBHOLPA = false;
        base.EnterNegative();
    }
    
    /// <summary>
    /// Three tab x positions, each 80 pixels apart. The constructor replaces this empty array, so
    /// HandlePointer and DrawHighlight need an instance to exist before they run.
    /// </summary>
    public static System.Int32[] TabXs = new System.Int32[0];
    
    public static System.Int32[] TabFrames = new System.Int32[0];
    
    /// <summary>
    /// Ids shown in the five slots, with -1 marking an empty slot. RebuildPageItems overwrites
    /// these starting values.
    /// </summary>
    private static System.Int32[] slotIds = new System.Int32[]
    {
        -2,
        -1,
        0,
        1,
        2
    };
    
    /// <summary>
    /// Loads the images and lays everything out relative to PanelLeft and PanelTop. textFrameImage
    /// is assigned twice, and the later file 18 is the one kept.
    /// </summary>
    public RadarScreen2()
    {
        IsOwnedView = true;
        PixelImage slotSheet = GameHelper.GetResource("/radar/17.png");
        PixelImage emptySheet = GameHelper.GetResource("/radar/3.png");
        PixelImage markerSheet = GameHelper.GetResource("/radar/23.png");
        SmallButton = new TileGrid(slotSheet, 28, 28);
        EmptySlot = new TileGrid(emptySheet, 30, 30);
        TinyMarker = new TileGrid(markerSheet, 11, 11);
        backgroundImage = GameHelper.GetResource("/radar/0.png");
        prevPageImage = GameHelper.GetResource("/radar/1.png");
        nextPageImage = GameHelper.GetResource("/radar/2.png");
        textFrameImage = GameHelper.GetResource("/radar/17.png");
        selectionArrowImage = GameHelper.GetResource("/radar/4.png");
        lockedImage = GameHelper.GetResource("/radar/5.png");
        buttonImage1 = GameHelper.GetResource("/radar/6.png");
        categoryIcons = new PixelImage[7];
        for (System.Int32 k = 0; k < categoryIcons.Length; k++)
        {
            categoryIcons[k] = GameHelper.GetResource("/radar/" + (k + 7).ToString() + ".png");
        }
        buttonIconImage = GameHelper.GetResource("/radar/14.png");
        buttonImage2 = GameHelper.GetResource("/radar/15.png");
        buttonImage0 = GameHelper.GetResource("/radar/16.png");
        textFrameImage = GameHelper.GetResource("/radar/18.png");
        progressFillImage = GameHelper.GetResource("/radar/19.png");
        capacityBarBack = GameHelper.GetResource("/radar/20.png");
        capacityBarFill = GameHelper.GetResource("/radar/21.png");
        progressBackImage = GameHelper.GetResource("/radar/22.png");
        PanelWidth = 200;
        PanelHeight = 219;
        // Centers a panel 40 pixels wider than PanelWidth: with GameState.HalfScreenWidth at 240,
        // PanelLeft is 240 - 120 = 120.
        PanelLeft = GameState.HalfScreenWidth - (PanelWidth + 40) / 2;
        PanelTop = GameState.HalfScreenHeight - PanelHeight / 2;
        textX = PanelLeft + PanelWidth - 81;
        textY = PanelTop + 29;
        textWidth = 120;
        animFrame = 80;
        System.Int32 bottom = PanelTop + PanelHeight;
        pageButtonPositions = new System.Int32[][]
        {
            new System.Int32[] { PanelLeft + 34, bottom - 42 },
            new System.Int32[] { PanelLeft + PanelWidth / 2 - selectionArrowImage.ScaledWidthAlt() / 2, PanelTop + PanelHeight / 2 + 33 },
            new System.Int32[] { PanelLeft + PanelWidth - 41, bottom - 42 }
        };
        slotPositions = new System.Int32[][]
        {
            new System.Int32[] { PanelLeft + 25, bottom - 82 },
            new System.Int32[] { PanelLeft + 57, bottom - 62 },
            new System.Int32[] { PanelLeft + PanelWidth / 2 - 14, bottom - 102 },
            new System.Int32[] { PanelLeft + PanelWidth - 57 - 28, bottom - 62 },
            new System.Int32[] { PanelLeft + PanelWidth - 25 - 28, bottom - 82 }
        };
        pageButtonPress = new System.Int32[2];
        bounceOffset = 0;
        previewX = PanelLeft + 73;
        previewY = PanelTop + PanelHeight / 2 + 5;
        tabY = bottom - 22;
        // The middle tab is centered by subtracting 8 from the panel's center x; the other two sit
        // 80 pixels to each side.
        System.Int32 tabCenter = PanelLeft + PanelWidth / 2 - 8;
        TabXs = new System.Int32[] { tabCenter - 80, tabCenter, tabCenter + 80 };
        TabFrames = new System.Int32[3];
        // Bottom edge of the progress fill. DrawHighlight clips from progressFillHeight above this
        // line, so the fill rises from the bottom as the stage grows.
        progressBottom = textY + 10 + 70;
        progressFillHeight = 0;
        AllItems = new ObjectList();
        ActiveItems = new ObjectList();
        currentPage = 1;
        // Placeholder count used until OpenOwnedList or a toggle works out the real one.
        pageCount = 2;
    }
    
    /// <summary>
    /// Rebuilds ActiveItems as a new list holding the Status 1 entries of AllItems in their
    /// original order. It must run again after AllItems changes, or the filtered view goes stale.
    /// </summary>
    public static void BuildActiveFilter()
    {
        ActiveItems = new ObjectList(string.Empty);
        for (System.Int32 i = 0; i < AllItems.ItemCount(); i++)
        {
            GameDialog item = (GameDialog) AllItems.PeekItem(i);

            if (item != null && item.Status == 1)
            {
                ActiveItems.JoinEntry(item);
            }
        }
    }
    
    /// <summary>
    /// All input is ignored while TextBanner.IsPinned is set. Each key index differs between PC and
    /// other builds. A handled key flag is cleared so one press acts once, but index 13 is not
    /// cleared here, so HandleButton(2) runs on every update while it stays set.
    /// </summary>
    public override void UpdateHover()
    {
        if (!TextBanner.IsPinned)
        {
            if (GameState.PointerInputEnabled && !ChatWindow.GetPanelInstance().IsActive && !GameState.Instance.IsOpen)
            {
                HandlePointer();
            }
            if (GameState.KeyPressed[!Main.isPC ? 8 : 22])
            {
                GameState.KeyPressed[!Main.isPC ? 8 : 22] = false;
                ScrollText(1);
            }
            if (GameState.KeyPressed[!Main.isPC ? 2 : 21])
            {
                GameState.KeyPressed[!Main.isPC ? 2 : 21] = false;
                ScrollText(-1);
            }
            if (GameState.KeyPressed[!Main.isPC ? 4 : 23])
            {
                GameState.KeyPressed[!Main.isPC ? 4 : 23] = false;
                MoveSelection(1);
            }
            if (GameState.KeyPressed[!Main.isPC ? 6 : 24])
            {
                GameState.KeyPressed[!Main.isPC ? 6 : 24] = false;
                MoveSelection(0);
            }
            if (GameState.KeyPressed[!Main.isPC ? 5 : 25])
            {
                GameState.KeyPressed[!Main.isPC ? 5 : 25] = false;
                HandleButton(1);
            }
            if (GameState.KeyPressed[13])
            {
                HandleButton(2);
            }
            if (GameState.KeyPressed[12])
            {
                GameState.KeyPressed[12] = false;
                HandleButton(0);
            }
            GameState.ResetInput();
        }
    }
    
    public override void Enter()
    {
        Level.FEGDLBHOLPA = true;
        base.Enter();
    }
    
    /// <summary>
    /// Direction 0 moves to the next slot and any other value to the previous one, crossing page
    /// edges. For example, on page 1 of 3, moving next from slot 4 gives slot 5, which wraps to
    /// slot 0 of page 2. On the last page, slot 4 stays put. Empty slots can be selected.
    /// </summary>
    private void MoveSelection(System.Int32 direction)
    {
        System.Int32 slot = selectedSlot;
        System.Int32 page = currentPage;
        slot = ((direction != 0) ? (slot - 1) : (slot + 1));
        if (slot >= slotIds.Length)
        {
            if (currentPage < pageCount)
            {
                slot = 0;
                page++;
            }
            else
            {
                slot = slotIds.Length - 1;
            }
        }
        if (slot < 0)
        {
            if (currentPage > 1)
            {
                slot = slotIds.Length - 1;
                page--;
            }
            else
            {
                slot = 0;
            }
        }
        // A new selection restarts the text at the top and replays the reveal.
        if (slot != selectedSlot)
        {
            selectedSlot = slot;
            listOffset = 0;
            animFrame = 0;
        }
        if (page != currentPage)
        {
            currentPage = page;
            RebuildPageItems();
        }
    }
    
    /// <summary>
    /// Rebuilding here also resets the scroll and the reveal and plays the page sound, even though
    /// the page does not change.
    /// </summary>
    private void SelectSlot(System.Int32 slot)
    {
        selectedSlot = slot;
        RebuildPageItems();
    }
    
    private void ScrollText(System.Int32 direction)
    {
        // Moves 12 pixels per step; positive values scroll toward the end of the text.
        listOffset += 12 * direction;
        if (listOffset < 0)
        {
            listOffset = 0;
        }
        if (selectedItem != null && selectedItem.Layout != null && listOffset > selectedItem.Layout.INLAFKNBACM)
        {
            listOffset = selectedItem.Layout.INLAFKNBACM;
        }
    }
    
    /// <summary>
    /// Paints the background and capacity bar first, then the tabs, then the selected entry's
    /// preview and details. The text box, page arrows and slots come last, so the slots sit on top.
    /// Any exception is logged, and the frame is left partly drawn.
    /// </summary>
    public override void DrawHighlight(UiPainter painter)
    {
        try
        {
            Level.GetInstance().KIFAFNNINJI(painter);
            painter.OffsetBy(-Level.CameraX, -Level.CameraY);
            painter.OffsetBy(0, GameState.PaintOffsetY);
            Level.ResetView(painter);
            painter.DrawTexture(backgroundImage, PanelLeft, PanelTop, 0);
            painter.DrawTexture(capacityBarBack, PanelLeft + PanelWidth / 2 - capacityBarBack.ScaledWidthAlt() / 2, PanelTop - capacityBarBack.ScaledHeight() / 2 - 2, 0);
            // Clipping to capacityFillWidth shows only that share of the fill image, 13 pixels in
            // from the bar's left edge.
            painter.SetClipRect(PanelLeft + PanelWidth / 2 - capacityBarBack.ScaledWidthAlt() / 2 + 13, PanelTop - capacityBarBack.ScaledHeight() / 2 + 3, capacityFillWidth, capacityBarBack.ScaledHeight());
            painter.DrawTexture(capacityBarFill, PanelLeft + PanelWidth / 2 - capacityBarBack.ScaledWidthAlt() / 2 + 13, PanelTop - capacityBarBack.ScaledHeight() / 2 + 3, 0);
            Level.ResetView(painter);
            painter.DrawTexture(buttonImage0, TabXs[0], tabY + TabFrames[0], 0);
            painter.DrawTexture(buttonImage1, TabXs[1], tabY + TabFrames[1], 0);
            painter.DrawTexture(buttonImage2, TabXs[2], tabY + TabFrames[2], 0);
            // Frame 0 of the icon marks the owned view and frame 1 the filtered view.
            if (IsOwnedView)
            {
                painter.RenderTexture(buttonIconImage, 0, 0, 17, 17, 0, TabXs[1], tabY + TabFrames[1], 0);
            }
            else
            {
                painter.RenderTexture(buttonIconImage, 0, 0, 17, 17, 1, TabXs[1], tabY + TabFrames[1], 0);
            }
            if (selectedItem != null)
            {
                painter.SetClipRect(PanelLeft + 30, PanelTop + 13, PanelWidth - 60, PanelHeight / 2);
                selectedItem.PlayAnimationFrame9(painter, previewX, previewY);
                Level.ResetView(painter);
                // The "Lv.N " prefix appears only when Level is above 0; otherwise a single space
                // comes before the caption.
                TextRenderer.PrimaryFont.DrawCaption(painter, ((selectedItem.Level <= 0) ? " " : ("Lv." + selectedItem.Level.ToString() + " ")) + selectedItem.Caption, PanelLeft + PanelWidth / 2, PanelTop + 15, 2);
                TextRenderer.SmallStatusFont.DrawCaption(painter, "no." + selectedItem.Left.ToString(), PanelLeft + 30, textY - 2, 0);
                painter.DrawTexture(progressBackImage, PanelLeft + 36, textY + 10, 0);
                painter.SetClipRect(PanelLeft + 36, progressBottom - progressFillHeight, 7, progressFillHeight);
                painter.DrawTexture(progressFillImage, PanelLeft + 36, textY + 10, 0);
                Level.ResetView(painter);
                painter.DrawTexture(categoryIcons[selectedItem.Category], PanelLeft + 39 - 5 + 14, textY + 12, 0);
            }
            // The clip height follows animFrame, so the frame and the text unfold downward while
            // the reveal grows.
            painter.SetClipRect(textX, textY, textWidth + 5, animFrame + 8);
            if (selectedItem != null)
            {
                painter.DrawTexture(textFrameImage, textX, textY, 0);
            }
            Level.ResetView(painter);
            painter.SetClipRect(textX, textY + 1, textWidth, animFrame + 5);
            if (selectedItem != null && selectedItem.Layout != null)
            {
                // Returning here also skips the page arrows and slots for this frame.
                if (selectedItem.Layout.LENGONLHEHO == null)
                {
                    return;
                }
                selectedItem.Layout.EMKDPGHEHCM(painter, listOffset);
            }
            Level.ResetView(painter);
            // Arrows always show in the owned view, but in the filtered view only when there is
            // more than one page of entries.
            if (!IsOwnedView && ActiveItems.ItemCount() > 5 || IsOwnedView)
            {
                if (currentPage > 1)
                {
                    painter.DrawTexture(prevPageImage, pageButtonPositions[0][0], pageButtonPositions[0][1] + pageButtonPress[0], 0);
                }
                if (currentPage < pageCount)
                {
                    painter.DrawTexture(nextPageImage, pageButtonPositions[2][0], pageButtonPositions[2][1] + pageButtonPress[1], 0);
                }
            }
            for (System.Int32 i = 0 ; i < slotIds.Length ; i++)
            {
                System.Int32 bounce = 0;
                System.Int32 lift = 0;
                System.Int32 emptyFrame = 0;
                // The selected slot is lifted 10 pixels, follows bounceOffset and gets the arrow
                // drawn under it.
                if (i == selectedSlot)
                {
                    bounce = bounceOffset;
                    lift = -10;
                    emptyFrame = 1;
                    painter.DrawTexture(selectionArrowImage, slotPositions[i][0] + 10, slotPositions[i][1] + bounceOffset + 29 + lift, 0);
                }
                GameDialog item = GameDialog.FindDialog(ActiveItems, slotIds[i]);
                if (IsOwnedView)
                {
                    item = GameDialog.FindDialog(AllItems, slotIds[i]);
                }
                if (item != null)
                {
                    SmallButton.CopyTilesPrimaryTail(item.Category, slotPositions[i][0], slotPositions[i][1] + bounce + lift, 0, 0, painter);
                    SpriteCache.DrawSlot(painter, item.Top, slotPositions[i][0] + 14, slotPositions[i][1] + 14 + bounce + lift, 0, RecordKeys.FlagMaskSeven);
                    item.UpdateEffects5(painter, slotPositions[i][0], slotPositions[i][1] + bounce + lift);
                    // Level 0 adds the locked overlay; Status 1 adds frame 8, the same condition
                    // BuildActiveFilter uses.
                    if (item.Level == 0)
                    {
                        painter.DrawTexture(lockedImage, slotPositions[i][0], slotPositions[i][1] + bounce + lift, 0);
                    }
                    if (i == selectedSlot)
                    {
                        SmallButton.CopyTilesPrimaryTail(7, slotPositions[i][0], slotPositions[i][1] + bounce + lift, 0, 0, painter);
                    }
                    if (item.Status == 1)
                    {
                        SmallButton.CopyTilesPrimaryTail(8, slotPositions[i][0], slotPositions[i][1] + bounce + lift, 0, 0, painter);
                    }
                }
                else
                {
                    EmptySlot.CopyTilesPrimaryTail(emptyFrame, slotPositions[i][0] - 1, slotPositions[i][1] - 1 + bounce + lift, 0, 0, painter);
                }
            }
        }
        catch (System.Exception e)
        {
            UnityEngine.Debug.LogError("-pnt-radaScr-null: " + e.ToString());
        }
    }
    
    /// <summary>
    /// Button 1 does nothing without a selected entry, but the sound at the end plays for every
    /// button value.
    /// </summary>
    private void HandleButton(System.Int32 button)
    {
        switch (button)
        {
            case 0:
                ToggleView();
                break;

            case 1:
                if (selectedItem != null)
                {
                    GameClient3.GetInstance().SendListEntryAction(1, selectedItem.Id);
                }
                break;

            case 2:
                Level.GetInstance().Enter();
                break;
        }
        SettingsMenu.GetInstance().PlayAmbientHit();
    }
    
    /// <summary>
    /// Page count is worked out again first, so a list that changed since the last rebuild still
    /// bounds the paging. forward 0 goes back. With 3 pages and page 3 showing, a forward request
    /// returns at once.
    /// </summary>
    private void ChangePage(System.Int32 forward)
    {
        if (IsOwnedView)
        {
            pageCount = AllItems.ItemCount() / 5 + ((AllItems.ItemCount() % 5 > 0) ? 1 : 0);
        }
        else
        {
            pageCount = ActiveItems.ItemCount() / 5 + ((ActiveItems.ItemCount() % 5 > 0) ? 1 : 0);
        }
        System.Int32 page = currentPage;
        if (forward == 0)
        {
            if (currentPage == 1)
            {
                return;
            }
            page--;
            if (page < 1)
            {
                page = 1;
            }
        }
        else
        {
            if (currentPage >= pageCount)
            {
                return;
            }
            page++;
            if (page > pageCount)
            {
                page = pageCount;
            }
        }
        if (page != currentPage)
        {
            currentPage = page;
            RebuildPageItems();
        }
    }
}
