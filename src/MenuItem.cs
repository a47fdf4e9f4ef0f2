/*
 * Lays out short word-wrapped text bubbles above an anchor point, sizes them up to multiples of
 * ten and pushes them in from the map's side edges, keeping every bubble in one static Registry
 * list. Each tick, RunAllHoverUpdates calls UpdateVisibility on every entry, which sets IsHovered
 * when a bubble leaves the camera or strays from the player, counts down timerTicks and updates
 * IsVisible from the player's target. DrawAllOverlays then draws each shown bubble's translucent
 * background and centred lines, shifted by the vertical scroll. All the Set*Ticks setters write
 * the same timerTicks counter, so the last call wins. LoadTextures fills the static images that
 * DrawGridFrame reads, loading each one only while it is still null.
 */
using UnityEngine;

public class MenuItem
{
	public int MaxTextWidth;

	public int Padding;

	public string[] Lines;

	public int PosX;

	public int PosY;

	public int Width;

	public int Height;

	public static int BorderSize;

	public static int ShadowSize;

	public static int GlowSize;

	public bool CanInteract;

	public int IdleTicks;

	private int timerTicks;

	public MenuButton Callback;

	public bool IsHovered;

	public static PixelImage BackgroundImage;

	public static PixelImage PopupImage;

	public static PixelImage PopupImageAlt;

	public PixelImage HoverImage;

	public PixelImage PressedImage;

	public bool IsVisible = true;

	public static ObjectList Registry = new ObjectList();

	public static void RunAllHoverUpdates()
	{
		for (int i = 0; i < Registry.ItemCount(); i++)
		{
			((MenuItem)Registry.PeekItem(i)).UpdateVisibility();
		}
	}

	public void DrawBackground(UiPainter painter, int x, int y, int width, int height, int state, bool pressed)
	{
		// DrawTextBlock passes state 1 while timerTicks is non-zero, which gives the lighter fill;
		// any other state gets the darker fill.
		if (state == 1)
		{
			painter.FillRectAlpha(x, y, width, height, 16777215, 90);
		}
		else
		{
			painter.FillRectAlpha(x, y, width, height, 0, 77);
		}
	}

	public MenuItem(string text, int x, int y)
	{
		MaxTextWidth = 100;
		// Texts under 10 characters get a 60-wide box, and a 128-wide screen overrides both widths
		// to 128; lines wrap 10 units narrower than the box.
		if (text.Length < 10)
		{
			MaxTextWidth = 60;
		}
		if (GameState.Width == 128)
		{
			MaxTextWidth = 128;
		}
		Lines = TextRenderer.GlyphDrawer.SplitToLines(text, MaxTextWidth - 10);
		Padding = 7;
		PosX = x - MaxTextWidth / 2 - 1;
		// Example with a 20-character text at a normal screen width that wraps to 2 lines: PosX =
		// x - 51, PosY = y - 15 + 7 - 24 - 10 = y - 42, Width = 102 and Height = 37 before
		// rounding.
		PosY = y - 15 + Padding - Lines.Length * 12 - 10;
		Width = MaxTextWidth + 2;
		Height = (Lines.Length + 1) * 12 + 1;
		// Both sizes round up to the next multiple of ten, so 102 becomes 110 and 37 becomes 40.
		while (Width % 10 != 0)
		{
			Width++;
		}
		while (Height % 10 != 0)
		{
			Height++;
		}
		// An anchor in the first 24 units shifts the box right by half its width plus 30, for
		// example +85 when Width is 110. An anchor in the last 24 units of MapWidth * 24 shifts it
		// left by half its width plus 6.
		if (x >= 0 && x <= 24)
		{
			PosX += Width / 2 + 30;
		}
		if (x <= TileMapRenderer.MapWidth * 24 && x >= TileMapRenderer.MapWidth * 24 - 24)
		{
			PosX -= Width / 2 + 6;
		}
		// Nudges the box in steps of 2 until PosX is above 30 and the right edge is below MapWidth
		// * 24 - 30. The right-edge loop runs last, so on a map too narrow for both margins the
		// right margin holds.
		while (PosX <= 30)
		{
			PosX += 2;
		}
		while (PosX + Width >= TileMapRenderer.MapWidth * 24 - 30)
		{
			PosX -= 2;
		}
	}

	public void SetHoldTicks(int ticks)
	{
		timerTicks = ticks;
	}

	/// <summary>
	/// Uses the given lines without wrapping, and the width is the widest measured line plus 20.
	/// Positioning, rounding and edge clamping match the constructor.
	/// </summary>
	public void LayoutSubmenu(string[] lines, int x, int y)
	{
		MaxTextWidth = 0;
		for (int i = 0; i < lines.Length; i++)
		{
			if (MaxTextWidth < TextRenderer.GlyphDrawer.MeasureWidth(lines[i]))
			{
				MaxTextWidth = TextRenderer.GlyphDrawer.MeasureWidth(lines[i]);
			}
		}
		MaxTextWidth += 20;
		Lines = lines;
		Padding = 7;
		PosX = x - MaxTextWidth / 2 - 1;
		PosY = y - 15 + Padding - Lines.Length * 12 - 10;
		Width = MaxTextWidth + 2;
		Height = (Lines.Length + 1) * 12 + 1;
		while (Width % 10 != 0)
		{
			Width++;
		}
		while (Height % 10 != 0)
		{
			Height++;
		}
		if (x >= 0 && x <= 24)
		{
			PosX += Width / 2 + 30;
		}
		if (x <= TileMapRenderer.MapWidth * 24 && x >= TileMapRenderer.MapWidth * 24 - 24)
		{
			PosX -= Width / 2 + 6;
		}
		while (PosX <= 30)
		{
			PosX += 2;
		}
		while (PosX + Width >= TileMapRenderer.MapWidth * 24 - 30)
		{
			PosX -= 2;
		}
	}

	public void SetWaitTicks(int ticks)
	{
		timerTicks = ticks;
	}

	public static void Register(MenuItem item)
	{
		Registry.ExtractItem(item);
	}

	public void SetCooldownTicks(int ticks)
	{
		timerTicks = ticks;
	}

	public static void DrawAllOverlays(UiPainter painter)
	{
		for (int i = 0; i < Registry.ItemCount(); i++)
		{
			((MenuItem)Registry.PeekItem(i)).DrawTextBlock(painter);
		}
	}

	public void SetRepeatTicks(int ticks)
	{
		timerTicks = ticks;
	}

	public static void DrawGridFrame(UiPainter painter, int x, int y, int width, int height, int style, bool useImage)
	{
		if (!useImage)
		{
			painter.SetColorFromInt(0);
			// The black rectangles are one pixel larger than the style-coloured ones drawn next,
			// which leaves a one-pixel outline. The four 7x6 corner sprites use flags 0 to 3.
			painter.FillRect(x + 6, y, width - 14 + 1, height);
			painter.FillRect(x, y + 6, width, height - 12 + 1);
			painter.SetColorFromInt(style);
			painter.FillRect(x + 6, y + 1, width - 12, height - 2);
			painter.FillRect(x + 1, y + 6, width - 2, height - 12);
			painter.RenderTexture(BackgroundImage, 0, 0, 7, 6, 0, x, y, 0);
			painter.RenderTexture(BackgroundImage, 0, 0, 7, 6, 2, x + width - 7, y, 0);
			painter.RenderTexture(BackgroundImage, 0, 0, 7, 6, 1, x, y + height - 6, 0);
			painter.RenderTexture(BackgroundImage, 0, 0, 7, 6, 3, x + width - 7, y + height - 6, 0);
			return;
		}
		PixelImage image = ((style != 1) ? PopupImage : PopupImageAlt);
		// Tiles are 10x10 cuts from one vertical strip: source y 0, 20, 50 and 70 are the corners,
		// 10 the top edge, 30 the left, 60 the bottom and 40 the right.
		painter.RenderTexture(image, 0, 0, 10, 10, 0, x, y, 0);
		painter.RenderTexture(image, 0, 20, 10, 10, 0, x + width - 10, y, 0);
		painter.RenderTexture(image, 0, 50, 10, 10, 0, x, y + height - 10, 0);
		painter.RenderTexture(image, 0, 70, 10, 10, 0, x + width - 10, y + height - 10, 0);
		// Rounds up the inner span in tiles: width 110 gives 9 columns, while width 115 gives 10,
		// so the last tile overlaps the right corner.
		int columns = (((width - 20) % 10 != 0) ? ((width - 20) / 10 + 1) : ((width - 20) / 10));
		int rows = (((height - 20) % 10 != 0) ? ((height - 20) / 10 + 1) : ((height - 20) / 10));
		for (int i = 0; i < columns; i++)
		{
			painter.RenderTexture(image, 0, 10, 10, 10, 0, x + 10 + i * 10, y, 0);
		}
		for (int j = 0; j < rows; j++)
		{
			painter.RenderTexture(image, 0, 30, 10, 10, 0, x, y + 10 + j * 10, 0);
		}
		for (int k = 0; k < columns; k++)
		{
			painter.RenderTexture(image, 0, 60, 10, 10, 0, x + 10 + k * 10, y + height - 10, 0);
		}
		for (int l = 0; l < rows; l++)
		{
			painter.RenderTexture(image, 0, 40, 10, 10, 0, x + width - 10, y + 10 + l * 10, 0);
		}
		painter.SetColorFromInt((style != 1) ? 16770503 : 12052656);
		painter.FillRect(x + 10, y + 10, width - 20, height - 20);
	}

	public static void RegisterOnce(MenuItem item)
	{
		Registry.JoinEntry(item);
	}

	public void DrawTextBlock(UiPainter painter)
	{
		// Nothing is drawn while a MessageDialog is open or while UpdateVisibility has set
		// IsHovered.
		if (IsVisible && Lines != null && MessageDialog.CurrentDialog == null && !IsHovered)
		{
			UiPainter target = painter;
			int drawX = PosX;
			// PosY is kept unscrolled, and GameState.ScrollY is subtracted only at draw time.
			int drawY = PosY - GameState.ScrollY;
			int width = Width;
			int height = Height;
			int state = ((timerTicks != 0) ? 1 : 0);
			DrawBackground(target, drawX, drawY, width, height, state, true);
			for (int i = 0; i < Lines.Length; i++)
			{
				((timerTicks != 0) ? TextRenderer.ActiveFont : TextRenderer.NormalFont).DrawString(painter, Lines[i], PosX + Width / 2, PosY + (Height / 2 - Lines.Length * 12 / 2) + i * 12 - GameState.ScrollY, 2);
			}
		}
	}

	public static void Unregister(MenuItem item)
	{
		Registry.IncludeEntry(item);
	}

	public void SetFadeTicks(int ticks)
	{
		timerTicks = ticks;
	}

	public static void LoadTextures()
	{
		if (BackgroundImage == null)
		{
			BackgroundImage = GameState.LoadImage("/mainImage/myTexture2dbd3.png");
		}
		if (PopupImage == null)
		{
			PopupImage = GameState.LoadImage("/mainImage/myTexture2dimgPopup.png");
		}
		if (PopupImageAlt == null)
		{
			PopupImageAlt = GameState.LoadImage("/mainImage/myTexture2dimgPopup2.png");
		}
	}

	public static void RemoveEntry(MenuItem item)
	{
		Registry.PostEntry(item);
	}

	public static void RegisterNew(int x, int y, string text)
	{
		Registry.JoinEntry(new MenuItem(text, x, y));
	}

	public static void RemoveItem(MenuItem item)
	{
		Registry.PostEntry(item);
	}

	public static void DetachItem(MenuItem item)
	{
		Registry.StrikeItem(item);
	}

	private void UpdateVisibility()
	{
		// Exactly one of the first two tests runs. A target of Kind 0 uses full camera overlap; no
		// target or any other kind requires the bubble's centre to be within 100 of the player's X
		// and to overlap the camera vertically.
		if (Player.GetMyPlayer().Target != null && Player.GetMyPlayer().Target.Kind == 0)
		{
			if (PosX + Width >= Level.CameraX && PosX <= GameState.Width + Level.CameraX && PosY + Height >= Level.CameraY && PosY <= GameState.Height + Level.CameraY)
			{
				IsHovered = false;
			}
			else
			{
				IsHovered = true;
			}
		}
		if (Player.GetMyPlayer().Target == null || (Player.GetMyPlayer().Target != null && Player.GetMyPlayer().Target.Kind != 0))
		{
			if (PosX + Width / 2 >= Player.GetMyPlayer().PosX - 100 && PosX + Width / 2 <= Player.GetMyPlayer().PosX + 100 && PosY + Height >= Level.CameraY && PosY <= GameState.Height + Level.CameraY)
			{
				IsHovered = false;
			}
			else
			{
				IsHovered = true;
			}
		}
		// The Callback is notified once, on the tick the counter falls from 1 to 0.
		if (timerTicks > 0)
		{
			timerTicks--;
			if (timerTicks == 0 && Callback != null)
			{
				Callback.RefreshAndNotifyCalm();
			}
		}
		// Only bubbles with CanInteract change IsVisible.
		if (!CanInteract)
		{
			return;
		}
		if (Player.GetMyPlayer().Target != null)
		{
			if (Player.GetMyPlayer().Target.Kind == 0)
			{
				// For a Kind 0 target, state 0 hides, state 1 shows, states 2 to 5 hide and return
				// early, and other states leave IsVisible unchanged.
				if (Player.GetMyPlayer().Target.State == 0)
				{
					IsVisible = false;
				}
				if (Player.GetMyPlayer().Target.State == 1)
				{
					IsVisible = true;
				}
				if (Player.GetMyPlayer().Target.State > 1 && Player.GetMyPlayer().Target.State < 6)
				{
					IsVisible = false;
					return;
				}
			}
			else if (!IsVisible)
			{
				// This method never resets IdleTicks, so the bubble reappears only on the tick
				// IdleTicks reaches exactly 50.
				IdleTicks++;
				if (IdleTicks == 50)
				{
					IsVisible = true;
					return;
				}
			}
		}
		else if (!IsVisible)
		{
			// With no target, MovementController.IsVisible is cleared while the bubble waits and
			// is restored at the same moment the bubble shows again.
			MovementController.IsVisible = false;
			IdleTicks++;
			if (IdleTicks == 50)
			{
				IsVisible = true;
				MovementController.IsVisible = true;
			}
		}
	}

	/// <summary>
	/// The text comes last here but first in the constructor, and x and y are the anchor point that
	/// the constructor lays the bubble out around.
	/// </summary>
	public static void AddNew(int x, int y, string text)
	{
		Registry.AppendEntry(new MenuItem(text, x, y));
	}
}
