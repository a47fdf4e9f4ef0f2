/*
 * Shows a list of entries and tracks which one is selected. BuildMainMenu or BuildAccountMenu
 * fills the parallel originX/originY row coordinates and the Children buttons. The input handlers
 * first let every button react, then hit-test each row shifted by offsetX/offsetY and store the
 * first hit in selectedIndex. RenderFrame and DrawHighlight draw each entry in Slots as three
 * stacked tiles plus its name and amount. OnConfirm and OnBack act on command ids, and the enter
 * methods set shared static flags before calling a base entry routine. A build method must run
 * before any handler or draw: both read originX, and drawing indexes it by Slots index, so originX
 * needs at least Slots.Length rows.
 */
using System;

public partial class AutoChatScreen : MenuItem2, IValueNotifier
{
	public virtual void ProcessInput()
	{
		// In C# the sign of % follows the dividend, so % -57 acts like % 57, and a negative
		// FrameCount always yields a result of 1 or less.
		if (GameState.FrameCount % -57 > 1)
		{
			layoutIndex = 1;
		}
		else
		{
			layoutIndex = 1;
		}
		// Children are polled before the rows, so a button that handles the input refreshes in the
		// same frame as the row scan.
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].HoverStaysActive())
			{
				Children[i].RefreshAndNotifyPale();
			}
		}
		// Each row is hit-tested at its scrolled origin with width layoutOffsets[8]. Only a hit
		// while IsPointerHeld is set changes selectedIndex, and that first hit ends the scan. Any
		// other hit lets the scan go on to later rows.
		for (int j = 1; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInRect(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[8], 109))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		// Runs after the selection pass, so the base update sees the selectedIndex chosen in this
		// call.
		base.UpdateStarfieldM();
	}

	/// <summary>
	/// Sets four static flags, asks Level.GetInstance() for an object and calls HAOFFLIBEJI on it,
	/// then calls base.Enter with those flags already in place.
	/// </summary>
	public virtual void OnEnter()
	{
		GameMenuScreen.IsInitialized = true;
		Player.IsFullLayout = false;
		LoginScreen.IsPaused = true;
		GameMenuScreen.IsBusy = true;
		Level.GetInstance().HAOFFLIBEJI();
		base.Enter();
	}

	/// <summary>
	/// Rows are laid out upward from a fixed column. For example, with count 4 and layoutOffsets[1]
	/// = 200, every originX is 127 and originY for rows 1, 2 and 3 is 91, 78 and 65. Row 0 keeps
	/// the array default of 0, and count 0 gives empty arrays, so no row can be hit.
	/// </summary>
	internal void BuildAccountMenu(byte count)
	{
		originX = new int[count];
		originY = new int[count];
		for (int i = 1; i < count; i++)
		{
			originX[i] = layoutOffsets[1] - 73;
			originY[i] = i * -13 + layoutOffsets[1] - 96;
		}
		Children = new MenuButton[2];
		Children[0] = new MenuButton("/1", this, 1, null, layoutOffsets[1] + layoutOffsets[4] - 54 - 61, layoutOffsets[0] + layoutOffsets[0] - 98);
		Children[1] = new MenuButton("Daftar untuk melindungi account", this, 3, null, layoutOffsets[0] + layoutOffsets[3] - 42, layoutOffsets[0] + layoutOffsets[1] + 3);
	}

	/// <summary>
	/// The screen's input each frame. Follows the same two-pass pattern as ProcessInput, but tests
	/// rows with IsPointerInBounds and width layoutOffsets[2], then calls AnimateSelectionPulse.
	/// </summary>
	public override void UpdateHover()
	{
		if (GameState.FrameCount % -42 > 1)
		{
			layoutIndex = 1;
		}
		else
		{
			layoutIndex = 1;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].DragFromPoint())
			{
				Children[i].RefreshAndNotifyQuiet();
			}
		}
		for (int j = 0; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInBounds(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[2], 112))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		base.AnimateSelectionPulse();
	}

	/// <summary>
	/// PaintBackdrop is called outside the try block. Any exception while drawing is logged as a
	/// stack trace and skips the rest of the list, but base.DrawBorder still runs.
	/// </summary>
	public virtual void RenderFrame(UiPainter painter)
	{
		GameState.PaintBackdrop(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, layoutOffsets[0] + 70, layoutOffsets[0], layoutOffsets[2] - 116, layoutOffsets[6], 46, false);
			if (Children != null)
			{
				for (int i = 1; i < Children.Length; i++)
				{
					Children[i].DrawCompact(painter);
				}
			}
			if (Slots != null)
			{
				for (int j = 1; j < Slots.Length; j++)
				{
					MenuItem.DrawGridFrame(painter, originX[j] + 110, originY[j] + offsetY, layoutOffsets[3], -87, 53, true);
					// Each entry is layered from three TileSets in Level.TileSets, picked by
					// its Kind, Slot and Rank.
					TileSet obj = Level.TileSets[Slots[j].Kind];
					TileSet obj2 = Level.TileSets[Slots[j].Slot];
					TileSet obj3 = Level.TileSets[Slots[j].Rank];
					// Player.Offsets[layoutIndex] supplies the tile index and the x/y offsets for
					// each layer. The tile's own JICKNJAEIBP and PIKAFAFDCHE are then added, and
					// the y offset is subtracted, so a larger value moves the layer up.
					SpriteCache.DrawEntry(painter, obj.Tiles[Player.Offsets[layoutIndex][0][0]].Flags, originX[j] + Player.Offsets[layoutIndex][0][1] + obj.Tiles[Player.Offsets[layoutIndex][1][0]].OffsetX, originY[j] - Player.Offsets[layoutIndex][1][7] + obj.Tiles[Player.Offsets[layoutIndex][1][0]].OffsetY, 1, 1);
					SpriteCache.DrawEntry(painter, obj2.Tiles[Player.Offsets[layoutIndex][0][1]].Flags, originX[j] + Player.Offsets[layoutIndex][0][0] + obj2.Tiles[Player.Offsets[layoutIndex][1][1]].OffsetX, originY[j] - Player.Offsets[layoutIndex][0][4] + obj2.Tiles[Player.Offsets[layoutIndex][0][1]].OffsetY, 0, 0);
					SpriteCache.DrawEntry(painter, obj3.Tiles[Player.Offsets[layoutIndex][4][1]].Flags, originX[j] + Player.Offsets[layoutIndex][8][1] + obj3.Tiles[Player.Offsets[layoutIndex][2][1]].OffsetX, originY[j] - Player.Offsets[layoutIndex][2][3] + obj3.Tiles[Player.Offsets[layoutIndex][7][0]].OffsetY, 1, 1);
					// The selected entry is drawn with PrimaryFont and the others with
					// GlyphDrawer. In both cases the amount line sits one font height
					// (GetHeight) below the name.
					if (selectedIndex == j)
					{
						TextRenderer.PrimaryFont.DrawCaption(painter, Slots[j].Name, originX[j] + layoutOffsets[1] + 114, originY[j] + offsetY, 0);
						TextRenderer.PrimaryFont.DrawCaption(painter, GameCommandMenu.Prefix + "===> " + MathTables.FormatEffectText(Slots[j].Amount), originX[j] + layoutOffsets[5] + 52, originY[j] + offsetY + TextRenderer.PrimaryFont.GetHeight(), 0);
					}
					else
					{
						TextRenderer.GlyphDrawer.DrawCaption(painter, Slots[j].Name, originX[j] + layoutOffsets[7] + 94, originY[j] + offsetY, 1);
						TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.Prefix + "Please wait" + MathTables.FormatDayLabel(Slots[j].Amount), originX[j] + layoutOffsets[1] - 34, originY[j] + offsetY + TextRenderer.GlyphDrawer.GetHeight(), 1);
					}
				}
			}
		}
		catch (Exception ex)
		{
			MathTables.LogStatus(ex.StackTrace);
		}
		base.DrawBorder(painter);
	}

	/// <summary>
	/// Rows are placed downward, 70 pixels apart. For example, with count 3, layoutOffsets[0] = 40
	/// and layoutOffsets[1] = 60, each originX is 60 and originY is 110, 180 and 250.
	/// </summary>
	internal void BuildMainMenu(byte count)
	{
		originX = new int[count];
		originY = new int[count];
		for (int i = 0; i < count; i++)
		{
			originX[i] = layoutOffsets[0] + 20;
			originY[i] = i * 70 + layoutOffsets[1] + 50;
		}
		Children = new MenuButton[2];
		// Both buttons share the bottom edge at layoutOffsets[1] + layoutOffsets[3] - 30. Command
		// 2 sits 80 pixels left of the right edge and command 1 sits 80 further left.
		Children[1] = new MenuButton("Vào game", this, 1, null, layoutOffsets[0] + layoutOffsets[2] - 80 - 80, layoutOffsets[1] + layoutOffsets[3] - 30);
		Children[0] = new MenuButton("Trờ ra", this, 2, null, layoutOffsets[0] + layoutOffsets[2] - 80, layoutOffsets[1] + layoutOffsets[3] - 30);
	}

	/// <summary>
	/// Same pattern as ProcessPointer with width layoutOffsets[1], and layoutIndex set to 0 instead
	/// of 1.
	/// </summary>
	public virtual void ProcessKeys()
	{
		if (GameState.FrameCount % 36 > 8)
		{
			layoutIndex = 0;
		}
		else
		{
			layoutIndex = 0;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].CancelAtPoint())
			{
				Children[i].RefreshAndNotifyPale();
			}
		}
		for (int j = 1; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInBounds(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[1], 112))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		base.UpdateButtonBar();
	}

	/// <summary>
	/// Mouse variant: buttons answer ClickAtPoint, and the row test uses IsPointerInRect with width
	/// layoutOffsets[2].
	/// </summary>
	public override void ProcessMouse()
	{
		if (GameState.FrameCount % 17 > 6)
		{
			layoutIndex = 1;
		}
		else
		{
			layoutIndex = 1;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].ClickAtPoint())
			{
				Children[i].RefreshAndNotifyIdle();
			}
		}
		for (int j = 1; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInRect(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[2], 1))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		base.UpdateRadarState();
	}

	public virtual void ProcessCancel()
	{
		// Here the branch decides the layout. For example, FrameCount = 57 gives 57 % 56 = 1,
		// which selects layout 1, while 58 gives 2, which selects layout 0.
		if (GameState.FrameCount % 56 > 1)
		{
			layoutIndex = 0;
		}
		else
		{
			layoutIndex = 1;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].HoverIn())
			{
				Children[i].RefreshAndNotifyLoud();
			}
		}
		for (int j = 0; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInRect(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[0], -116))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		base.UpdateSoftKeyBar();
	}

	public override void Enter()
	{
		GameMenuScreen.IsInitialized = true;
		Player.IsFullLayout = false;
		LoginScreen.IsPaused = true;
		GameMenuScreen.IsBusy = false;
		Level.GetInstance().HAOFFLIBEJI();
		base.Enter();
	}

	/// <summary>
	/// selectedIndex -1 means no entry is chosen, so command 0 acts only when a row is selected. It
	/// then calls EndDialog and NGAONFPOLKC on the GameClient3 instance. Command 6 passes
	/// TitleMenuScreen to StartLogin, and every other id is ignored.
	/// </summary>
	public void OnConfirm(int commandId, object payload)
	{
		switch (commandId)
		{
		case 0:
			if (selectedIndex != -1)
			{
				GameState.EndDialog();
				GameClient3.GetInstance2().NGAONFPOLKC();
			}
			break;
		case 6:
			GameState.Main.StartLogin(GameState.TitleMenuScreen);
			break;
		}
	}

	/// <summary>
	/// Handles only command 0, in the same way as OnConfirm.
	/// </summary>
	public void OnBack(int commandId, object payload)
	{
		switch (commandId)
		{
		case 0:
			if (selectedIndex != -1)
			{
				GameState.EndDialog();
				GameClient3.GetInstance2().NGAONFPOLKC();
			}
			break;
		}
	}

	/// <summary>
	/// Submit variant: buttons that report DragFromPoint get RefreshAndNotifyBright, and rows are
	/// tested with width layoutOffsets[0].
	/// </summary>
	public virtual void ProcessSubmit()
	{
		if (GameState.FrameCount % -64 > 7)
		{
			layoutIndex = 1;
		}
		else
		{
			layoutIndex = 1;
		}
		for (int i = 0; i < Children.Length; i++)
		{
			if (Children[i].DragFromPoint())
			{
				Children[i].RefreshAndNotifyBright();
			}
		}
		for (int j = 0; j < originX.Length; j++)
		{
			if (!GameState.IsPointerInRect(originX[j] + offsetX, originY[j] + offsetY, layoutOffsets[0], -42))
			{
				continue;
			}
			if (GameState.IsPointerHeld)
			{
				selectedIndex = j;
				break;
			}
			if (GameState.IsPointerReleased)
			{
				_ = GameState.PointerPressed;
			}
		}
		base.UpdateStarfieldJ();
	}

	/// <summary>
	/// Unlike RenderFrame, this draw starts every loop at index 0 and draws with
	/// SpriteCache.DrawSlot. It reads Offsets row k consistently as tile index [k][0], x offset
	/// [k][1] and y offset [k][2] for layers 0 to 2.
	/// </summary>
	public override void DrawHighlight(UiPainter painter)
	{
		GameState.PaintBackdrop(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, layoutOffsets[0] - 10, layoutOffsets[1], layoutOffsets[2] + 20, layoutOffsets[3], 16777215, true);
			if (Children != null)
			{
				for (int i = 0; i < Children.Length; i++)
				{
					Children[i].DrawFramed(painter);
				}
			}
			if (Slots != null)
			{
				for (int j = 0; j < Slots.Length; j++)
				{
					MenuItem.DrawGridFrame(painter, originX[j] - 20, originY[j] + offsetY, layoutOffsets[2], 60, 16777215, false);
					TileSet obj = Level.TileSets[Slots[j].Kind];
					TileSet obj2 = Level.TileSets[Slots[j].Slot];
					TileSet obj3 = Level.TileSets[Slots[j].Rank];
					SpriteCache.DrawSlot(painter, (int)obj.Tiles[Player.Offsets[layoutIndex][0][0]].Flags, originX[j] + Player.Offsets[layoutIndex][0][1] + obj.Tiles[Player.Offsets[layoutIndex][0][0]].OffsetX, originY[j] - Player.Offsets[layoutIndex][0][2] + obj.Tiles[Player.Offsets[layoutIndex][0][0]].OffsetY, 0, 0);
					SpriteCache.DrawSlot(painter, (int)obj2.Tiles[Player.Offsets[layoutIndex][1][0]].Flags, originX[j] + Player.Offsets[layoutIndex][1][1] + obj2.Tiles[Player.Offsets[layoutIndex][1][0]].OffsetX, originY[j] - Player.Offsets[layoutIndex][1][2] + obj2.Tiles[Player.Offsets[layoutIndex][1][0]].OffsetY, 0, 0);
					SpriteCache.DrawSlot(painter, (int)obj3.Tiles[Player.Offsets[layoutIndex][2][0]].Flags, originX[j] + Player.Offsets[layoutIndex][2][1] + obj3.Tiles[Player.Offsets[layoutIndex][2][0]].OffsetX, originY[j] - Player.Offsets[layoutIndex][2][2] + obj3.Tiles[Player.Offsets[layoutIndex][2][0]].OffsetY, 0, 0);
					if (selectedIndex == j)
					{
						// Name and amount share the x position originX + layoutOffsets[2] - 25.
						// The amount uses FormatCount and sits one font height lower.
						TextRenderer.PrimaryFont.DrawCaption(painter, Slots[j].Name, originX[j] + layoutOffsets[2] - 25, originY[j] + offsetY, 1);
						TextRenderer.PrimaryFont.DrawCaption(painter, GameCommandMenu.Prefix + " " + MathTables.FormatCount(Slots[j].Amount), originX[j] + layoutOffsets[2] - 25, originY[j] + offsetY + TextRenderer.PrimaryFont.GetHeight(), 1);
					}
					else
					{
						TextRenderer.GlyphDrawer.DrawCaption(painter, Slots[j].Name, originX[j] + layoutOffsets[2] - 25, originY[j] + offsetY, 1);
						TextRenderer.GlyphDrawer.DrawCaption(painter, GameCommandMenu.Prefix + " " + MathTables.FormatCount(Slots[j].Amount), originX[j] + layoutOffsets[2] - 25, originY[j] + offsetY + TextRenderer.GlyphDrawer.GetHeight(), 1);
					}
				}
			}
		}
		catch (Exception ex)
		{
			MathTables.LogStatus(ex.StackTrace);
		}
		// As in RenderFrame, the catch lets the base highlight draw run even after a drawing
		// failure.
		base.DrawHighlight(painter);
	}

	/// <summary>
	/// Differs from OnEnter only in setting IsFullLayout to true and calling EnterImageError.
	/// </summary>
	public virtual void ActivateSettings()
	{
		GameMenuScreen.IsInitialized = true;
		Player.IsFullLayout = true;
		LoginScreen.IsPaused = true;
		GameMenuScreen.IsBusy = true;
		Level.GetInstance().HAOFFLIBEJI();
		base.EnterImageError();
	}

	/// <summary>
	/// Clears IsPaused and IsFullLayout, keeps IsBusy set, then calls EnterNegative.
	/// </summary>
	public virtual void DeactivateSettings()
	{
		GameMenuScreen.IsInitialized = true;
		Player.IsFullLayout = false;
		LoginScreen.IsPaused = false;
		GameMenuScreen.IsBusy = true;
		Level.GetInstance().HAOFFLIBEJI();
		base.EnterNegative();
	}
}
