/// <summary>
/// Shows a row of command buttons along the bottom of the screen, slides them up into place and
/// back down, and lets the player pick one by key, tap or long press. LoadItemsPlain (directly or
/// through the open methods) resets state and lays out the row. Each frame, UpdateSelectionWrap
/// reads input, AnimateMenu moves the buttons and counts down selectDelay, and DrawItemsFlat paints
/// them shifted left by CurrentScroll. Scrolling is split: drags and flings set TargetScroll, and
/// CurrentScroll eases toward it. When the slide-out ends, CloseMenu either just clears dialog
/// state or runs the selected command, depending on which flag was set. The offset and scroll
/// fields are static, so all instances share them.
/// </summary>
public class ItemListMenu
{
	public bool IsOpen;
	public ObjectList Items;
	public int SelectedIndex;
	public int OriginX;
	public int ScrollY;
	public int ItemHeight;
	public int BottomMargin;
	/// <summary>
	/// Vertical position of each button. It starts at GameState.Height (below the screen), settles
	/// at ScrollY after opening, and returns to Height on closing.
	/// </summary>
	public static int[] ItemOffsets;
	public static int TargetScroll;
	public static int CurrentScroll;
	public static int IdleFrames;
	public static int HoldThreshold;
	/// <summary>
	/// Furthest scroll, clamped at 0. For example, 8 items of width 60 on a 320-wide screen give
	/// 480 - 320 = 160.
	/// </summary>
	public static int MaxScroll;
	public static int ScrollMomentum;
	private MenuButton centerButton;
	public static PixelImage NormalLabel;
	public static PixelImage SelectedLabel;
	private bool closeDisabled;
	public int FrameCounter;
	public int ViewWidth;
	private int holdFrames;
	private int pressX;
	private bool Panning;
	private bool wasFlinging;
	private bool overscrolledLeft;
	/// <summary>
	/// Frames left before AnimateMenu acts on SelectedIndex; 0 means no pending selection.
	/// </summary>
	private int selectDelay;
	/// <summary>
	/// Fling velocity in hundredths of a pixel per frame, so 1000 moves TargetScroll by 10 each
	/// frame.
	/// </summary>
	private int flingSpeed;
	private bool performOnClose;
	private bool closeRequested;
	private int scrollDelta;
	/// <summary>
	/// Holds the fractional sixteenths of the eased scroll step carried between frames.
	/// </summary>
	private int scrollRemainder;
	private bool isClosing;
	public bool[] ItemEnabled;
	/// <summary>
	/// True while a slide is unfinished: opening until the last button reaches ScrollY, or closing
	/// until it reaches the screen bottom. The last button is checked because the stagger in
	/// AnimateMenu moves it last.
	/// </summary>
	public bool IsOutOfBounds()
	{
		if (!isClosing && ItemOffsets[ItemOffsets.Length - 1] > ScrollY || isClosing && ItemOffsets[ItemOffsets.Length - 1] < GameState.Height)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Sets closeDisabled after loading, because LoadItemsPlain resets it to false. This blocks the
	/// close key and the tap-outside close.
	/// </summary>
	public void OpenSubmenu(ObjectList items, int position)
	{
		LoadItemsPlain(items, position);
		closeDisabled = true;
	}
	public void DrawItemsFlat(UiPainter painter)
	{
		if (Level.GetInstance().IsPaused && Level.GetInstance().IsInputLocked)
		{
			return;
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
		// Shifting by CurrentScroll moves the whole row together as it scrolls.
		painter.OffsetBy(-CurrentScroll, 0);
		for (int i = 0; i < Items.ItemCount(); i++)
		{
			if (i == SelectedIndex)
			{
				// ItemHeight doubles as button width: with OriginX 70, button 2 is drawn at x = 70
				// + 120 + 1 = 191.
				painter.DrawTexture(SelectedLabel, OriginX + i * ItemHeight + 1, ItemOffsets[i], 0);
			}
			else
			{
				painter.DrawTexture(NormalLabel, OriginX + i * ItemHeight + 1, ItemOffsets[i], 0);
			}
			MenuButton item = (MenuButton)Items.PeekItem(i);
			string[] lines = item.Options;
			if (lines == null)
			{
				lines = new string[]{((MenuButton)Items.PeekItem(i)).Label};
			}
			// Centres the wrapped lines in the 60-pixel band using 14-pixel line spacing. Two
			// lines give (60 - 28) / 2 + 1 = 17 below the button top.
			int textY = ItemOffsets[i] + (BottomMargin - lines.Length * 14) / 2 + 1;
			for (int j = 0; j < lines.Length; j++)
			{
				if (i == SelectedIndex)
				{
					TextRenderer.MenuFont.DrawString(painter, lines[j], OriginX + i * ItemHeight + ItemHeight / 2, textY + j * 14, 2);
				}
				else if (item.IsHighlighted)
				{
					TextRenderer.MenuFont.DrawString(painter, lines[j], OriginX + i * ItemHeight + ItemHeight / 2, textY + j * 14, 2);
				}
				else
				{
					TextRenderer.MenuFont.DrawString(painter, lines[j], OriginX + i * ItemHeight + ItemHeight / 2, textY + j * 14, 2);
				}
			}
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
	}
	public void OpenChildMenu(ObjectList items, int position)
	{
		LoadItemsPlain(items, position);
		closeDisabled = true;
	}
	/// <summary>
	/// Runs when the closing slide finishes. closeRequested only dismisses the menu and clears
	/// dialogs. Without it, performOnClose also runs the selected item. With neither flag set, only
	/// the menu state is cleared.
	/// </summary>
	public void CloseMenu()
	{
		MathTables.LogStatus("CLOSE MENU");
		isClosing = false;
		IsOpen = false;
		TextBanner.ClearTextQuiet();
		if (closeRequested)
		{
			GameState.Client.ActivePopup = null;
			Player.ActiveCommand = null;
			if (GameState.Remote != null && GameState.Remote.ActivePopup != null)
			{
				GameState.Remote.ActivePopup = null;
				return;
			}
		}
		else
		{
			if (!performOnClose)
			{
				return;
			}
			GameState.Client.ActivePopup = null;
			if (GameState.Remote != null && GameState.Remote.ActivePopup != null)
			{
				GameState.Remote.ActivePopup = null;
			}
			if (SelectedIndex >= 0)
			{
				MenuButton item = (MenuButton)Items.PeekItem(SelectedIndex);
				if (item != null)
				{
					SettingsMenu.GetInstance().PlayBellSound();
					item.RefreshAndNotifyCalm();
				}
			}
		}
	}
	/// <summary>
	/// Moves the menu up in 2-pixel steps until its bottom edge fits on screen. For y = 275, a
	/// 60-pixel band and a height of 320, it stops at 259.
	/// </summary>
	public void OpenMenuAtBase(ObjectList items, int x, int y)
	{
		LoadItemsPlain(items, 0);
		OriginX = x;
		ScrollY = y;
		while (ScrollY + BottomMargin > GameState.Height)
		{
			ScrollY -= 2;
		}
	}
	private MenuButton selectButton = new MenuButton(GameCommandMenu.SelectLabel, 0);
	/// <summary>
	/// Placed near the bottom-right corner from GameState values read when the menu is constructed.
	/// </summary>
	private MenuButton closeButton = new MenuButton(GameCommandMenu.CloseLabel, 0, GameState.Width - 71, GameState.Height - MenuItem2.OffsetY + 1);
	/// <summary>
	/// The last three pointer X samples, newest at index 0. They give the drag delta and the fling
	/// estimate.
	/// </summary>
	private int[] pointerHistory = new int[3];
	public ItemListMenu()
	{
	}
	/// <summary>
	/// Does nothing while the menu is open, so a new list cannot replace the items mid-use.
	/// </summary>
	public void LoadItemsPlain(ObjectList items, int position)
	{
		if (IsOpen)
		{
			return;
		}
		isClosing = false;
		performOnClose = false;
		closeRequested = false;
		FrameCounter = 0;
		// A lone DirectLabel item runs at once, and the menu never opens.
		if (items.ItemCount() == 1)
		{
			SelectedIndex = 0;
			MenuButton onlyItem = (MenuButton)items.PeekItem(0);
			if (onlyItem != null && onlyItem.Label.Equals(GameCommandMenu.DirectLabel))
			{
				onlyItem.RefreshAndNotifyCalm();
				IsOpen = false;
				TextBanner.ShowDefaultPinned();
				return;
			}
		}
		SettingsMenu.GetInstance().PlayPadEffect();
		// Every entry starts false. AnimateMenu treats a selected item that is not enabled as
		// "close first, then run".
		ItemEnabled = new bool[items.ItemCount()];
		for (int i = 0; i < ItemEnabled.Length; i++)
		{
			ItemEnabled[i] = false;
		}
		closeDisabled = false;
		MessageDialog.CurrentDialog = null;
		SceneBase.Handlers.EmptyAll();
		SceneBase.SceneTimers.EmptyAll();
		TextBanner.ClearTextQuiet();
		// With no items, the menu stays closed and the earlier Items and layout are kept.
		if (items.ItemCount() != 0)
		{
			Items = items;
			ItemHeight = 60;
			BottomMargin = 60;
			for (int i = 0; i < items.ItemCount(); i++)
			{
				MenuButton item = (MenuButton)items.PeekItem(i);
				item.IsVisible = false;
				TextRenderer.SmallFont.MeasureWidth(item.Label);
				// Wraps each label to fit the button width minus 10 (50 px). DrawItemsFlat draws
				// these lines.
				item.Options = TextRenderer.SmallFont.SplitToLines(item.Label, ItemHeight - 10);
			}
			ItemOffsets = new int[items.ItemCount()];
			// Centres the row. Three items on a 320 screen give (320 - 180) / 2 = 70. A row wider
			// than the screen is clamped to 1 and relies on scrolling.
			OriginX = (GameState.Width - items.ItemCount() * ItemHeight) / 2;
			if (OriginX < 1)
			{
				OriginX = 1;
			}
			ScrollY = GameState.Height - BottomMargin - (ScreenRenderer.FooterHeight + 1) - 1;
			if (GameState.IsTouchScreen)
			{
				ScrollY -= 3;
			}
			ScrollY += 27;
			for (int i = 0; i < ItemOffsets.Length; i++)
			{
				// Starting every button below the screen lets AnimateMenu slide them up.
				ItemOffsets[i] = GameState.Height;
			}
			IsOpen = true;
			SelectedIndex = 0;
			MaxScroll = Items.ItemCount() * ItemHeight - GameState.Width;
			if (MaxScroll < 0)
			{
				MaxScroll = 0;
			}
			TargetScroll = 0;
			CurrentScroll = 0;
			ScrollMomentum = 50;
			// Width of the tap area used by the pointer tests: the row width minus 1, capped to
			// fit the screen.
			ViewWidth = items.ItemCount() * ItemHeight - 1;
			if (ViewWidth > GameState.Width - 2)
			{
				ViewWidth = GameState.Width - 2;
			}
			// Touch devices other than PC start with nothing selected until the player taps.
			if (GameState.IsTouchScreen && !Main.isPC)
			{
				SelectedIndex = -1;
			}
		}
	}
	public void SelectAndActivate()
	{
		TextBanner.ClearTextQuiet();
		if (SelectedIndex >= 0)
		{
			MenuButton item = (MenuButton)Items.PeekItem(SelectedIndex);
			if (item != null)
			{
				item.RefreshAndNotifyCalm();
			}
		}
	}
	public void AnimateMenu()
	{
		ApplyScrollMomentum();
		if (!isClosing)
		{
			FrameCounter++;
			for (int i = 0; i < ItemOffsets.Length; i++)
			{
				if (ItemOffsets[i] > ScrollY)
				{
					// Each button closes half its remaining gap per frame, at least 1 px. Button i
					// waits until FrameCounter exceeds i, so buttons rise one after another. A gap
					// of 33 steps 16, then 8, and so on.
					int step = ItemOffsets[i] - ScrollY >> 1;
					if (step < 1)
					{
						step = 1;
					}
					if (FrameCounter > i)
					{
						ItemOffsets[i] -= step;
					}
				}
			}
			if (ItemOffsets[ItemOffsets.Length - 1] <= ScrollY)
			{
				FrameCounter = 0;
			}
		}
		else
		{
			FrameCounter++;
			for (int i = 0; i < ItemOffsets.Length; i++)
			{
				if (ItemOffsets[i] < GameState.Height)
				{
					// Closing steps half the distance already fallen plus 2, so buttons speed up
					// as they drop. From 33 px up the first step is 18.
					int step = (GameState.Height - ItemOffsets[i] >> 1) + 2;
					if (step < 1)
					{
						step = 1;
					}
					if (FrameCounter > i)
					{
						ItemOffsets[i] += step;
					}
				}
			}
			if (ItemOffsets[ItemOffsets.Length - 1] >= GameState.Height)
			{
				FrameCounter = 0;
				// The menu only finishes closing here, once the last button is fully off screen.
				CloseMenu();
			}
		}
		if (ScrollMomentum != 0)
		{
			ScrollMomentum >>= 1;
			if (ScrollMomentum < 0)
			{
				ScrollMomentum = 0;
			}
		}
		// Pending selections wait until any slide has finished.
		if (IsOutOfBounds() || selectDelay <= 0)
		{
			return;
		}
		selectDelay--;
		if (selectDelay == 0)
		{
			// An item that is not enabled is run by CloseMenu after the slide-out through
			// performOnClose. An enabled one runs immediately and the menu stays open.
			if (SelectedIndex >= 0 && !ItemEnabled[SelectedIndex])
			{
				isClosing = true;
				performOnClose = true;
				GameState.Client.ActivePopup = null;
				return;
			}
			SelectAndActivate();
		}
	}
	public void ApplyScrollMomentum()
	{
		if (flingSpeed != 0 && !Panning)
		{
			// While TargetScroll is inside the range, CurrentScroll jumps with it. The speed then
			// decays by 10% per frame and stops below one pixel per frame.
			TargetScroll += flingSpeed / 100;
			if (TargetScroll < 0)
			{
				TargetScroll = 0;
			}
			else if (TargetScroll > MaxScroll)
			{
				TargetScroll = MaxScroll;
			}
			else
			{
				CurrentScroll = TargetScroll;
			}
			flingSpeed = flingSpeed * 9 / 10;
			if (flingSpeed < 100 && flingSpeed > -100)
			{
				flingSpeed = 0;
			}
		}
		if (CurrentScroll != TargetScroll && !Panning)
		{
			// Moves CurrentScroll a quarter of the gap per frame, using sixteenths. For a gap of
			// 10: 40 is added, 2 px are moved and 8 carry over.
			scrollDelta = TargetScroll - CurrentScroll << 2;
			scrollRemainder += scrollDelta;
			CurrentScroll += scrollRemainder >> 4;
			scrollRemainder &= 15;
		}
	}
	public void OnOpenEntry(int commandId, object payload)
	{
	}
	public void UpdateSelectionWrap()
	{
		if (Level.GetInstance().IsPaused && Level.GetInstance().IsInputLocked || (!IsOpen || IsOutOfBounds()))
		{
			return;
		}
		bool moved = false;
		// The key indexes depend on Main.isPC. The first pair steps back with wraparound; the next
		// pair steps forward.
		if (GameState.KeyPressed[!Main.isPC ? 2 : 21] || GameState.KeyPressed[!Main.isPC ? 4 : 23])
		{
			moved = true;
			SelectedIndex--;
			if (SelectedIndex < 0)
			{
				SelectedIndex = Items.ItemCount() - 1;
			}
		}
		else if (GameState.KeyPressed[!Main.isPC ? 8 : 22] || GameState.KeyPressed[!Main.isPC ? 6 : 24])
		{
			moved = true;
			SelectedIndex++;
			if (SelectedIndex > Items.ItemCount() - 1)
			{
				SelectedIndex = 0;
			}
		}
		else if (GameState.KeyPressed[!Main.isPC ? 5 : 25])
		{
			if (centerButton != null)
			{
				if (centerButton.CommandId > 0)
				{
					if ((object)centerButton.Listener == (object)Level.GetInstance())
					{
						Level.GetInstance().PerformAction(centerButton.CommandId, centerButton.Payload);
					}
					else
					{
						OnOpenEntry(centerButton.CommandId, centerButton.Payload);
					}
				}
			}
			else
			{
				// Schedules selection two frames later through AnimateMenu.
				selectDelay = 2;
			}
		}
		else if (GameState.KeyPressed[12] && !Level.GetInstance().IsChatFocused())
		{
			if (IsOutOfBounds())
			{
				return;
			}
			if (selectButton.CommandId > 0)
			{
				OnOpenEntry(selectButton.CommandId, selectButton.Payload);
			}
			else
			{
				selectDelay = 2;
			}
			SettingsMenu.GetInstance().PlayBellSound();
		}
		else if (!Level.GetInstance().IsChatFocused() && !closeDisabled)
		{
			// Blocked while closeDisabled is set or chat has focus. The menu closes through the
			// slide-out without running any item.
			if (GameState.KeyPressed[13] || MenuItem2.IsDownTarget(closeButton))
			{
				if (IsOutOfBounds())
				{
					return;
				}
				if (!closeRequested)
				{
					closeRequested = true;
				}
				isClosing = true;
				SettingsMenu.GetInstance().PlayBellSound();
			}
		}
		if (moved)
		{
			// Scrolls so the selected button's right edge sits at mid-screen. Index 4 on a 320
			// screen gives 300 - 160 = 140. A wrap to either end jumps there at once.
			TargetScroll = SelectedIndex * ItemHeight + ItemHeight - GameState.Width / 2;
			if (TargetScroll > MaxScroll)
			{
				TargetScroll = MaxScroll;
			}
			if (TargetScroll < 0)
			{
				TargetScroll = 0;
			}
			if (SelectedIndex == Items.ItemCount() - 1 || SelectedIndex == 0)
			{
				CurrentScroll = TargetScroll;
			}
		}
		bool pointerOutsideDialog = true;
		if (GameState.Client.ActivePopup != null && GameState.Client.ActivePopup.HasScrollBar)
		{
			if (!GameState.IsPointerHoldIn(GameState.Client.ActivePopup.DrawX, 0, GameState.Client.ActivePopup.Width + 2, GameState.Client.ActivePopup.ContentHeight))
			{
				pointerOutsideDialog = true;
			}
			else
			{
				pointerOutsideDialog = false;
				GameState.Client.ActivePopup.HandleMenuInput();
			}
		}
		// A release outside the row, and outside any scrolling dialog under the pointer, closes
		// the menu without running an item.
		if ((!closeDisabled && GameState.IsPointerReleased && !GameState.IsPointerInRect(OriginX, ScrollY, ViewWidth, BottomMargin) && !Panning && !Level.GetInstance().IsChatFocused()) & pointerOutsideDialog)
		{
			if (!IsOutOfBounds())
			{
				holdFrames = pressX = 0;
				Panning = false;
				GameState.ClearPointerEvents();
				MathTables.LogStatus("menu select= " + SelectedIndex.ToString());
				isClosing = true;
				closeRequested = true;
				SettingsMenu.GetInstance().PlayBellSound();
			}
			return;
		}
		if (GameState.IsPointerDown)
		{
			// A press inside the row starts panning. It records whether a fling was running, so a
			// touch that stops a fling does not select.
			if (!Panning && GameState.IsPointerInRect(OriginX, ScrollY, ViewWidth, BottomMargin))
			{
				for (int i = 0; i < pointerHistory.Length; i++)
				{
					pointerHistory[i] = GameState.PointerX;
				}
				pressX = GameState.PointerX;
				Panning = true;
				wasFlinging = flingSpeed != 0;
				flingSpeed = 0;
			}
			else if (Panning)
			{
				holdFrames++;
				// A hold of more than 5 frames without moving selects the button under the
				// pointer. Setting pressX to -1000 prevents a repeat and fails the tap test on
				// release. With scroll 100, pointer 130 and origin 1, the index is 229 / 60 = 3.
				if (holdFrames > 5 && pressX == GameState.PointerX && !wasFlinging)
				{
					pressX = -1000;
					SelectedIndex = (TargetScroll + GameState.PointerX - OriginX) / ItemHeight;
				}
				int deltaX = GameState.PointerX - pointerHistory[0];
				if (deltaX != 0 && SelectedIndex != -1)
				{
					SelectedIndex = -1;
				}
				for (int i = pointerHistory.Length - 1; i > 0; i--)
				{
					pointerHistory[i] = pointerHistory[i - 1];
				}

				pointerHistory[0] = GameState.PointerX;
				// TargetScroll stays clamped, but CurrentScroll follows the finger past the ends
				// at half speed. After release, ApplyScrollMomentum eases it back.
				TargetScroll -= deltaX;
				if (TargetScroll < 0)
				{
					TargetScroll = 0;
				}
				if (TargetScroll > MaxScroll)
				{
					TargetScroll = MaxScroll;
				}
				if (CurrentScroll < 0 || CurrentScroll > MaxScroll)
				{
					deltaX /= 2;
				}
				CurrentScroll -= deltaX;
				if (CurrentScroll < -(GameState.Height / 3))
				{
					overscrolledLeft = true;
				}
				else
				{
					overscrolledLeft = false;
				}
			}
		}
		if (GameState.IsPointerReleased && Panning)
		{
			int moveX = GameState.PointerX - pointerHistory[0];
			GameState.IsPointerReleased = false;
			// A tap is under 20 px of movement that did not stop a fling. It selects the button
			// under the pointer and runs it 10 frames later.
			if (MathTables.AbsoluteMagnitude(moveX) < 20 && MathTables.AbsoluteMagnitude(GameState.PointerX - pressX) < 20 && !wasFlinging)
			{
				flingSpeed = 0;
				TargetScroll = CurrentScroll;
				if (TargetScroll < 0)
				{
					TargetScroll = 0;
				}
				else if (TargetScroll > MaxScroll)
				{
					TargetScroll = MaxScroll;
				}
				pressX = -1000;
				SelectedIndex = (TargetScroll + GameState.PointerX - OriginX) / ItemHeight;
				holdFrames = 0;
				selectDelay = 10;
			}
			else if (SelectedIndex != -1 && holdFrames > 5)
			{
				holdFrames = 0;
				selectDelay = 1;
			}
			else if (SelectedIndex == -1 && !wasFlinging)
			{
				if (CurrentScroll < 0)
				{
					TargetScroll = 0;
				}
				else if (CurrentScroll > MaxScroll)
				{
					TargetScroll = MaxScroll;
				}
				else
				{
					// Adds the last three deltas, which equals PointerX minus the oldest sample.
					// Only moves beyond 10 px produce a fling, fixed at 1000 in the opposite
					// direction.
					int swipe = GameState.PointerX - pointerHistory[0] + (pointerHistory[0] - pointerHistory[1]) + (pointerHistory[1] - pointerHistory[2]);
					swipe = swipe > 10 ? 10 : swipe < -10 ? -10 : 0;
					flingSpeed = -swipe * 100;
				}
			}
			Panning = false;
			holdFrames = 0;
			GameState.IsPointerReleased = false;
		}
		// Input is consumed every frame, so keys are not reused next frame.
		GameState.ClearKeyPressed();
		GameState.ClearKeyHold();
	}
	/// <summary>
	/// Must run before DrawItemsFlat, which draws with these two textures.
	/// </summary>
	public static void SetMenuTextureLabels()
	{
		NormalLabel = GameState.LoadImage("/mainImage/myTexture2dbtMenu1.png");
		SelectedLabel = GameState.LoadImage("/mainImage/myTexture2dbtMenu2.png");
	}

	// The callers' names for the members above.
	public bool IsTouch => IsOpen;
	public bool IsTouchMode => IsOpen;
	public bool ShowHints => IsOpen;
	public bool IsGuideEnabled => IsOpen;
	public bool IsHintMode => IsOpen;
	public bool IsPaused => IsOpen;
	public bool IsInputLocked => IsOpen;
	public bool IsPanelVisible => IsOpen;
	// Only set (AuraSelectionMenu.Enter2), never read: a plain field, not IsOpen.
	public bool IsMenuOpen;
	public int IdleTicks => FrameCounter;
	public int TransitionTicks => FrameCounter;
	public int PopupCount => FrameCounter;
	public int TickCount => FrameCounter;
	public int PendingActions => FrameCounter;
	public int PanelTop => ScrollY;
	public int ScreenHeight => ScrollY;
	public int PopupAnchorY { get => ScrollY; set => ScrollY = value; }
	public int PanelWidth => ViewWidth;
	public void ShowMenu(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void OpenMenu(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void ShowPopupMenu(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void ShowContextMenu(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void ShowMenuAt(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void ShowMenuBelow(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void PlaceMenu(ObjectList items, int x, int y) { OpenMenuAtBase(items, x, y); }
	public void ShowMenu(ObjectList items, int position) { LoadItemsPlain(items, position); }
	public void OpenMenu(ObjectList items, int position) { LoadItemsPlain(items, position); }
	public void OpenList(ObjectList items, int position) { LoadItemsPlain(items, position); }
	public void ShowList(ObjectList items, int position) { LoadItemsPlain(items, position); }
	public void ShowMenuList(ObjectList items, int position) { LoadItemsPlain(items, position); }
}
