/*
 * Draws a list of entries from the shared static Slots array in four visual variants. Each variant
 * draws a background frame, then the child items, then for each entry a row frame, three tile
 * sprites and two text lines for its name and amount. Rows are placed using the parallel originX
 * and originY arrays, shifted by offsetY, and sprite offsets are looked up in Player.Offsets by
 * layoutIndex. UpdateSelection2 sets selectedIndex from a pointer click inside a row; the paint
 * methods draw that row in PrimaryFont, and HandleCommand acts on it. Every paint method catches
 * drawing exceptions and logs the stack trace, so the base-class call after the try still runs.
 */
using System;
using UnityEngine;

public partial class AutoChatScreen : MenuItem2, IValueNotifier
{
	/// <summary>
	/// Entries listed, one row each: Kind, Slot and Rank pick the three tile layers, Name and Amount
	/// the two text lines.
	/// </summary>
	public static ItemInfo[] Slots;

	/// <summary>
	/// Buttons made by BuildMainMenu or BuildAccountMenu; they report to Notify.
	/// </summary>
	public MenuButton[] Children;

	/// <summary>
	/// Row origins filled by the build methods, one per row.
	/// </summary>
	public int[] originX;

	public int[] originY;

	/// <summary>
	/// Scroll shift added to every row origin when hit-testing and drawing.
	/// </summary>
	public int offsetX;

	public int offsetY;

	/// <summary>
	/// Panel geometry: 0 and 1 are its left and top, 2 and 3 its width and height; the later
	/// entries are the row widths and text offsets the input and paint variants read.
	/// </summary>
	public int[] layoutOffsets = new int[9];

	/// <summary>
	/// Row of Player.Offsets used for the three sprite layers.
	/// </summary>
	public int layoutIndex;

	/// <summary>
	/// Row the pointer last picked, or -1 for none.
	/// </summary>
	public int selectedIndex = -1;

	/// <summary>
	/// Button presses ("Vào game" is command 1) go to HandleCommand.
	/// </summary>
	public void Notify(int commandId, object payload)
	{
		HandleCommand(commandId, payload);
	}

	/// <summary>
	/// Both loops here start at index 1, so the first child and the first entry are never drawn by
	/// this variant.
	/// </summary>
	public virtual void PaintDefault(UiPainter painter)
	{
		// Called before the try block, so an exception thrown here is not caught by the handler
		// below.
		GameState.PrepareFrame(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, this.layoutOffsets[0] + 104, this.layoutOffsets[1], this.layoutOffsets[1] - 114, this.layoutOffsets[4], 55, false);
			if (this.Children != null)
			{
				for (int i = 1; i < this.Children.Length; i++)
				{
					this.Children[i].DrawTinted(painter);
				}
			}
			// Slots is static and shared by every paint variant. originX and originY must have at
			// least as many elements as Slots, or indexing throws and the catch block ends drawing
			// for this frame.
			if (AutoChatScreen.Slots != null)
			{
				for (int j = 1; j < AutoChatScreen.Slots.Length; j++)
				{
					MenuItem.DrawGridFrame(painter, this.originX[j] + 106, this.originY[j] + this.offsetY, this.layoutOffsets[8], 122, 27, true);
					// Kind, Slot and Rank are cast to int and used directly as TileSets indices.
					// An out-of-range value throws, is logged, and skips every remaining row for
					// this frame.
					TileSet kindTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Kind];
					TileSet slotTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Slot];
					TileSet rankTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Rank];
					// The image id and the X/Y offsets are read from tiles whose indices come from
					// Player.Offsets[layoutIndex], so changing layoutIndex changes which tiles are
					// drawn.
					SpriteCache.DrawEntry(painter, kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][0] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][1][3] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetY, 0, 0);
					SpriteCache.DrawEntry(painter, slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][0] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][1][3] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetY, 0, 1);
					SpriteCache.DrawEntry(painter, rankTiles.Tiles[Player.Offsets[this.layoutIndex][8][0]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][0] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][6][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][4][4] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].OffsetY, 1, 1);
					// When selectedIndex is -1 no row matches, so every row is drawn with
					// GlyphDrawer.
					if (this.selectedIndex == j)
					{
						TextRenderer.PrimaryFont.DrawString(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[6] - 83, this.originY[j] + this.offsetY, 1);
						// The amount line sits one PrimaryFont line height below the name. The
						// unselected branch uses GlyphDrawer's line height instead, so the gap
						// differs between the two fonts.
						TextRenderer.PrimaryFont.DrawStringAligned(painter, GameCommandMenu.Prefix + ")" + MathTables.FormatEffectText(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[5] - 15, this.originY[j] + this.offsetY + TextRenderer.PrimaryFont.GetLineHeight(), 1);
					}
					else
					{
						TextRenderer.GlyphDrawer.DrawLabel(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[7] + 103, this.originY[j] + this.offsetY, 0);
						TextRenderer.GlyphDrawer.DrawLabel(painter, GameCommandMenu.Prefix + "dp: " + MathTables.FormatCount(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[5] - 48, this.originY[j] + this.offsetY + TextRenderer.GlyphDrawer.GetLineHeight(), 1);
					}
				}
			}
		}
		catch (Exception e)
		{
			// Only the stack trace is logged, not the exception message.
			MathTables.LogDebug(e.StackTrace);
		}
		// Runs after the try/catch, so the cursor is drawn even when row drawing failed.
		base.DrawCursor(painter);
	}

	/// <summary>
	/// Differs from PaintDefault in its loop ranges: children start at 0 and are drawn with
	/// DrawWide, while entries still start at 1. Sprites go through DrawSlot, which takes the
	/// ImageId cast to int, and the method ends with DrawPanel.
	/// </summary>
	public virtual void PaintAlternate(UiPainter painter)
	{
		GameState.PrepareFrame(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, this.layoutOffsets[0] + 126, this.layoutOffsets[1], this.layoutOffsets[1] - 86, this.layoutOffsets[1], 47, false);
			if (this.Children != null)
			{
				for (int i = 0; i < this.Children.Length; i++)
				{
					this.Children[i].DrawWide(painter);
				}
			}
			if (AutoChatScreen.Slots != null)
			{
				for (int j = 1; j < AutoChatScreen.Slots.Length; j++)
				{
					MenuItem.DrawGridFrame(painter, this.originX[j] - 50, this.originY[j] + this.offsetY, this.layoutOffsets[2], 45, 187, false);
					TileSet kindTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Kind];
					TileSet slotTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Slot];
					TileSet rankTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Rank];
					SpriteCache.DrawSlot(painter, (int)kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][1] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][8] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetY, 0, 1);
					SpriteCache.DrawSlot(painter, (int)slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][0] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][2] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetY, 0, 1);
					SpriteCache.DrawSlot(painter, (int)rankTiles.Tiles[Player.Offsets[this.layoutIndex][4][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][5][1] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][7][1]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][5][7] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][7][0]].OffsetY, 1, 1);
					if (this.selectedIndex == j)
					{
						TextRenderer.PrimaryFont.DrawStringAligned(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[3] - 76, this.originY[j] + this.offsetY, 0);
						TextRenderer.PrimaryFont.DrawStringAligned(painter, GameCommandMenu.Prefix + " [+" + MathTables.FormatCount(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[4] - 71, this.originY[j] + this.offsetY + TextRenderer.PrimaryFont.GetHeight(), 1);
					}
					else
					{
						TextRenderer.GlyphDrawer.DrawStringAligned(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[6] - 115, this.originY[j] + this.offsetY, 1);
						TextRenderer.GlyphDrawer.DrawLabel(painter, GameCommandMenu.Prefix + "Level" + MathTables.FormatDayLabel(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[7] + 22, this.originY[j] + this.offsetY + TextRenderer.GlyphDrawer.GetHeight(), 1);
					}
				}
			}
		}
		catch (Exception e)
		{
			MathTables.LogDebug(e.StackTrace);
		}
		// Like the other variants, this base call is outside the try block and runs on every
		// frame.
		base.DrawPanel(painter);
	}

	/// <summary>
	/// Command 1 acts only when a row is selected; with selectedIndex at -1 it reaches the break
	/// and does nothing. Command 5 always shows the main screen, and any other id returns without
	/// effect.
	/// </summary>
	public void HandleCommand(int commandId, object payload)
	{
		switch (commandId)
		{
		case 1:
			if (this.selectedIndex != -1)
			{
				// The dialog is closed before the request is sent.
				GameState.CloseDialog();
				GameClient3.GetInstance2().SendRequest(this.selectedIndex);
				return;
			}
			break;
		case 2:
			GameState.SharedInstance.ShowScreen(GameState.MainScreen);
			break;
		default:
			return;
		}
	}

	/// <summary>
	/// Both loops start at 0, so every child and every entry is drawn, including the first. Errors
	/// are logged through LogVerbose, and the method finishes with DrawShadow.
	/// </summary>
	public virtual void PaintErrorState(UiPainter painter)
	{
		GameState.PrepareFrame(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, this.layoutOffsets[0] + 25, this.layoutOffsets[1], this.layoutOffsets[0] - 36, this.layoutOffsets[3], 165, true);
			if (this.Children != null)
			{
				for (int i = 0; i < this.Children.Length; i++)
				{
					this.Children[i].DrawCentered(painter);
				}
			}
			if (AutoChatScreen.Slots != null)
			{
				for (int j = 0; j < AutoChatScreen.Slots.Length; j++)
				{
					// The row frame's width is layoutOffsets[0], and the last three arguments are
					// constants.
					MenuItem.DrawGridFrame(painter, this.originX[j] - 99, this.originY[j] + this.offsetY, this.layoutOffsets[0], -94, -154, false);
					TileSet kindTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Kind];
					TileSet slotTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Slot];
					TileSet rankTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Rank];
					SpriteCache.DrawEntry(painter, kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][1][1] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][6] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetY, 0, 1);
					SpriteCache.DrawSlot(painter, (int)slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][0] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][3] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][1][1]].OffsetY, 0, 1);
					SpriteCache.DrawEntry(painter, rankTiles.Tiles[Player.Offsets[this.layoutIndex][6][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][5][1] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][6][1]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][5][7] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][3][1]].OffsetY, 0, 0);
					if (this.selectedIndex == j)
					{
						TextRenderer.PrimaryFont.DrawStringShadowed(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[5] - 51, this.originY[j] + this.offsetY, 0);
						TextRenderer.PrimaryFont.DrawStringShadowed(painter, GameCommandMenu.Prefix + " err= " + MathTables.FormatEffectText(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[1] - 95, this.originY[j] + this.offsetY + TextRenderer.PrimaryFont.GetHeight(), 1);
					}
					else
					{
						// The unselected name starts at layoutOffsets[8] + 111 from the row
						// origin, while the selected one uses layoutOffsets[5] - 51, so the two
						// names are not aligned.
						TextRenderer.GlyphDrawer.DrawString(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[8] + 111, this.originY[j] + this.offsetY, 0);
						TextRenderer.GlyphDrawer.DrawStringAligned(painter, GameCommandMenu.Prefix + "gốc" + MathTables.FormatRequestText(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[7] + 113, this.originY[j] + this.offsetY + TextRenderer.GlyphDrawer.GetLineSpacing(), 1);
					}
				}
			}
		}
		catch (Exception e)
		{
			MathTables.LogVerbose(e.StackTrace);
		}
		base.DrawShadow(painter);
	}

	/// <summary>
	/// Children start at index 1 and are drawn with DrawFramed, while entries start at 0. Errors
	/// are logged through LogTrace, and the method ends with DrawBorder.
	/// </summary>
	public virtual void PaintSubsetView(UiPainter painter)
	{
		GameState.PrepareFrame(painter);
		try
		{
			MenuItem.DrawGridFrame(painter, this.layoutOffsets[0] - 89, this.layoutOffsets[1], this.layoutOffsets[2] + 40, this.layoutOffsets[0], -124, false);
			if (this.Children != null)
			{
				for (int i = 1; i < this.Children.Length; i++)
				{
					this.Children[i].DrawFramed(painter);
				}
			}
			if (AutoChatScreen.Slots != null)
			{
				for (int j = 0; j < AutoChatScreen.Slots.Length; j++)
				{
					// The last argument here is true, unlike the row frames in the other variants.
					MenuItem.DrawGridFrame(painter, this.originX[j] - 27, this.originY[j] + this.offsetY, this.layoutOffsets[7], -14, -149, true);
					TileSet kindTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Kind];
					TileSet slotTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Slot];
					TileSet rankTiles = Level.TileSets[(int)AutoChatScreen.Slots[j].Rank];
					SpriteCache.DrawSlot(painter, (int)kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][1][0] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][6] + kindTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetY, 0, 0);
					SpriteCache.DrawEntry(painter, slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][1]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][0][1] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][1][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][0][3] + slotTiles.Tiles[Player.Offsets[this.layoutIndex][0][0]].OffsetY, 1, 1);
					SpriteCache.DrawSlot(painter, (int)rankTiles.Tiles[Player.Offsets[this.layoutIndex][2][0]].ImageId, this.originX[j] + Player.Offsets[this.layoutIndex][6][1] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][5][0]].OffsetX, this.originY[j] - Player.Offsets[this.layoutIndex][1][8] + rankTiles.Tiles[Player.Offsets[this.layoutIndex][6][1]].OffsetY, 1, 1);
					if (this.selectedIndex == j)
					{
						TextRenderer.PrimaryFont.DrawLabel(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[7] - 32, this.originY[j] + this.offsetY, 1);
						TextRenderer.PrimaryFont.DrawString(painter, GameCommandMenu.Prefix + "Youtube\nMinh Tran" + MathTables.FormatDayLabel(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[4] - 104, this.originY[j] + this.offsetY + TextRenderer.PrimaryFont.GetHeight(), 0);
					}
					else
					{
						TextRenderer.GlyphDrawer.DrawStringShadowed(painter, AutoChatScreen.Slots[j].Name, this.originX[j] + this.layoutOffsets[2] - 71, this.originY[j] + this.offsetY, 1);
						TextRenderer.GlyphDrawer.DrawStringAligned(painter, GameCommandMenu.Prefix + "Subset" + MathTables.FormatRequestText(AutoChatScreen.Slots[j].Amount), this.originX[j] + this.layoutOffsets[8] + 70, this.originY[j] + this.offsetY + TextRenderer.GlyphDrawer.GetLineSpacing(), 0);
					}
				}
			}
		}
		catch (Exception e)
		{
			MathTables.LogTrace(e.StackTrace);
		}
		base.DrawBorder(painter);
	}

	/// <summary>
	/// Both branches assign 1, so layoutIndex is 1 after every call. For example, FrameCount 10
	/// gives 10 % 8 = 2, the else branch runs, and the value is still 1.
	/// </summary>
	public virtual void UpdateSelection2()
	{
		if (GameState.FrameCount % 8 > 2)
		{
			this.layoutIndex = 1;
		}
		else
		{
			this.layoutIndex = 1;
		}
		// Children is read without a null check here, unlike in the paint methods, so it must be
		// set before this method runs. The loop starts at 1, so child 0 is never polled.
		for (int i = 1; i < this.Children.Length; i++)
		{
			// Only a child that reports a release at the pointer is refreshed, through its fast
			// refresh-and-notify call.
			if (this.Children[i].ReleaseAtPoint())
			{
				this.Children[i].RefreshAndNotifyFast();
			}
		}
		// The loop is bounded by originX rather than Slots, so selectedIndex can be set to a row
		// position that has no matching entry. The hit rectangle starts at the row origin shifted
		// by offsetX and offsetY, with width layoutOffsets[1] and height -63.
		for (int j = 0; j < this.originX.Length; j++)
		{
			if (GameState.IsPointerInRect(this.originX[j] + this.offsetX, this.originY[j] + this.offsetY, this.layoutOffsets[1], -63))
			{
				if (GameState.PointerClicked)
				{
					// The first clicked row wins and the break stops the scan. Without a click the
					// previous selection is kept.
					this.selectedIndex = j;
					break;
				}
			}
		}
		// The base state update runs after the selection has been settled.
		base.UpdateState();
	}

	/// <summary>
	/// Sets four shared static flags first, then resets the Level instance, and only then enters
	/// item pickup through the base class, so the flags are already in place when those calls run.
	/// </summary>
	public virtual void InitializeSession()
	{
		GameMenuScreen.IsBusy2 = true;
		Player.IsFullLayout = true;
		LoginScreen.IsInteractive = false;
		GameMenuScreen.IsLocked = true;
		Level.GetInstance().ResetState();
		base.EnterItemPickup();
	}
}
