/*
 * Builds and runs a weekly check-in panel with seven day labels, a row of reward tiles and a row
 * of claim tiles. The constructor loads textures and centres the panel on the screen. It then
 * works out every position in screen pixels and passes each one to a setter, which divides it by
 * UiPainter.Scale and stores it in shared static fields. HandlePointer reads GameState input
 * against those stored positions and sets the press offsets that DrawHighlight uses to shift
 * tiles. Instance creation goes through the lazy static getters, which all share one Instance.
 */
using System.Linq;
using System;
using System.Globalization;
using UnityEngine;

public class AttendancePage : MenuItem2
{
	public static AttendancePage Instance;

	/// <summary>
	/// Textures are static, so every construction reloads them for all users of the class.
	/// </summary>
	private static PixelImage panelImage;

	private static PixelImage headerImage;

	private static PixelImage dayLabelImage;

	private static PixelImage rewardTileImage;

	private static PixelImage claimedImage;

	private static PixelImage claimImage;

	private static PixelImage rewardIconImage;

	private static PixelImage closeImage;

	/// <summary>
	/// Seven draw X positions for the day labels, in scaled-down units, index 0 being WeekStart.
	/// </summary>
	public static int[] WeekDayXs = new int[7];

	public static int PanelTop;

	public static int PanelLeft;

	public static int WeekLabelTop;

	public static int ToolbarTop;

	public static int WeekLabelLeft;

	public static int TileSpacing;

	public static int StatusY;

	public static int StatusX;

	public static int CursorTop;

	public static int CursorLeft;

	/// <summary>
	/// 1 while the close button is flagged by GameState.IsPointerHeld, otherwise 0; it is reset on
	/// release or activation.
	/// </summary>
	public static int CursorState;

	public static int HeaderTop;

	public static int HeaderLeft;

	private CharacterController characterView;

	public static int[] RewardTileXs = new int[7];

	/// <summary>
	/// Per-tile vertical shift (0 or 1) added to RewardRowTop when drawing, set by HandlePointer.
	/// </summary>
	public static int[] RewardTileOffsets = new int[7];

	public static int[] ClaimTileXs = new int[7];

	public static int[] ClaimTileOffsets = new int[7];

	/// <summary>
	/// Per-day claim state read by drawing and ClaimDay: 0 draws the claim tile and allows
	/// ClaimDay, 1 draws the claimed tile and is counted; other values draw nothing.
	/// </summary>
	public static int[] DayStates = new int[7];

	private static int weekDayTop;

	public static int RewardRowTop;

	public static int ClaimRowTop;

	public static DateTime WeekStart;

	public static DateTime WeekEnd;

	private static int[] dayOffsets = new int[]
	{
		-3,
		-2,
		-1,
		0,
		1,
		2,
		3
	};

	private int scrollDelta;

	private int scrollAnchor;

	public AttendancePage()
	{
		AttendancePage.panelImage = GameHelper.GetResource("/diemdanh/0.png");
		AttendancePage.headerImage = GameHelper.GetResource("/diemdanh/1.png");
		AttendancePage.dayLabelImage = GameHelper.GetResource("/diemdanh/2.png");
		AttendancePage.rewardTileImage = GameHelper.GetResource("/diemdanh/3.png");
		AttendancePage.claimedImage = GameHelper.GetResource("/diemdanh/4.png");
		AttendancePage.claimImage = GameHelper.GetResource("/diemdanh/5.png");
		AttendancePage.rewardIconImage = GameHelper.GetResource("/diemdanh/6.png");
		AttendancePage.closeImage = GameHelper.GetResource("/mainimage/myTexture2dbtX.png");
		// Centres the panel in screen pixels; all later positions derive from these two values
		// before being scaled down.
		AttendancePage.PanelTop = (Screen.height - AttendancePage.panelImage.Height) / 2;
		AttendancePage.PanelLeft = (Screen.width - AttendancePage.panelImage.Width) / 2;
		this.SetPanelOrigin(AttendancePage.PanelTop, AttendancePage.PanelLeft);
		// Shifts the close button up by a quarter of its height and places its right edge a
		// quarter of its width past the panel's right edge, so it overhangs the corner.
		this.SetCloseButton(AttendancePage.PanelTop - AttendancePage.closeImage.Height / 4, AttendancePage.PanelLeft + AttendancePage.panelImage.Width - AttendancePage.closeImage.Width * 3 / 4);
		this.SetHeader(AttendancePage.PanelTop + AttendancePage.headerImage.Height / 2, AttendancePage.PanelLeft + (AttendancePage.panelImage.Width - AttendancePage.headerImage.Width) / 2);
		AttendancePage.WeekLabelTop = AttendancePage.PanelTop + (AttendancePage.panelImage.Height - AttendancePage.dayLabelImage.Height) / 2;
		AttendancePage.WeekLabelLeft = AttendancePage.PanelLeft + (AttendancePage.panelImage.Width - AttendancePage.dayLabelImage.Width) / 2;
		// Spacing stays in screen pixels here. The row setters divide it by Scale separately, so
		// it gets its own integer truncation.
		AttendancePage.TileSpacing = AttendancePage.dayLabelImage.Width + this.ScaleUp(3);
		this.SetWeekDayRow(AttendancePage.WeekLabelTop, AttendancePage.WeekLabelLeft, AttendancePage.TileSpacing);
		// Offsets pass through ScaleUp because the setter divides by Scale again. With Scale 2,
		// ScaleUp(20) is 40, which becomes 20 units below the label row.
		this.SetRewardRow(AttendancePage.WeekLabelTop + this.ScaleUp(20), AttendancePage.WeekLabelLeft + this.ScaleUp(10), AttendancePage.TileSpacing);
		this.SetClaimRow(AttendancePage.WeekLabelTop + this.ScaleUp(75), AttendancePage.WeekLabelLeft + this.ScaleUp(10), AttendancePage.TileSpacing);
		DateTime today = DateTime.Now;
		// The week start follows the vi-VN culture's first day, not the device culture.
		DayOfWeek firstDay = new CultureInfo("vi-VN").DateTimeFormat.FirstDayOfWeek;
		// Days elapsed since the culture's first weekday. If that is Monday (1) and today is
		// Sunday (0), this gives -1, which wraps to 6, so WeekStart falls six days back.
		int daysSinceStart = (int)today.DayOfWeek - (int)firstDay;
		if (daysSinceStart < 0)
		{
			daysSinceStart += 7;
		}
		// WeekStart keeps today's time of day; only its dd/MM part is displayed.
		AttendancePage.WeekStart = today.AddDays(-daysSinceStart);
		AttendancePage.WeekEnd = AttendancePage.WeekStart.AddDays(6);
		this.characterView = new CharacterController();
	}

	private void SetPanelOrigin(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		// StatusX receives the scaled top and StatusY the scaled left, and DrawHighlight uses
		// StatusY as the X coordinate.
		AttendancePage.StatusX = top;
		AttendancePage.StatusY = left;
	}

	private void SetCloseButton(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		AttendancePage.CursorTop = top;
		AttendancePage.CursorLeft = left;
		AttendancePage.CursorState = 0;
	}

	private void SetHeader(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		AttendancePage.HeaderTop = top;
		AttendancePage.HeaderLeft = left;
	}

	private void SetWeekDayRow(int top, int center, int spacing)
	{
		top /= UiPainter.Scale;
		center /= UiPainter.Scale;
		spacing /= UiPainter.Scale;
		AttendancePage.weekDayTop = top;
		// Index 3 sits at the passed position and the other days step outward by whole spacings.
		// With center 100 and spacing 30 the Xs are 10, 40, 70, 100, 130, 160 and 190.
		AttendancePage.WeekDayXs = new int[]
		{
			center - 3 * spacing,
			center - 2 * spacing,
			center - spacing,
			center,
			center + spacing,
			center + 2 * spacing,
			center + 3 * spacing
		};
	}

	private void SetRewardRow(int top, int center, int spacing)
	{
		top /= UiPainter.Scale;
		center /= UiPainter.Scale;
		spacing /= UiPainter.Scale;
		AttendancePage.RewardRowTop = top;
		AttendancePage.RewardTileXs = new int[]
		{
			center - 3 * spacing,
			center - 2 * spacing,
			center - spacing,
			center,
			center + spacing,
			center + 2 * spacing,
			center + 3 * spacing
		};
		// Replacing the offset array clears any press shift whenever the row is laid out.
		AttendancePage.RewardTileOffsets = new int[7];
		AttendancePage.dayOffsets = new int[]
		{
			-3,
			-2,
			-1,
			0,
			1,
			2,
			3
		};
	}

	private void SetClaimRow(int top, int center, int spacing)
	{
		top /= UiPainter.Scale;
		center /= UiPainter.Scale;
		spacing /= UiPainter.Scale;
		AttendancePage.ClaimRowTop = top;
		AttendancePage.ClaimTileXs = new int[]
		{
			center - 3 * spacing,
			center - 2 * spacing,
			center - spacing,
			center,
			center + spacing,
			center + 2 * spacing,
			center + 3 * spacing
		};
		AttendancePage.ClaimTileOffsets = new int[7];
	}

	/// <summary>
	/// Only the offsets are divided by Scale; x and y must already be scaled down. Callers
	/// therefore pass offsets through ScaleUp or as raw pixel sizes.
	/// </summary>
	private void DrawText(TextRenderer renderer, UiPainter painter, string text, int x, int xOffset, int y, int yOffset, int align)
	{
		xOffset /= UiPainter.Scale;
		yOffset /= UiPainter.Scale;
		renderer.DrawCaption(painter, text, x + xOffset, y + yOffset, align);
	}

	private int ScaleUp(int value)
	{
		return value * UiPainter.Scale;
	}

	private int ScaleDown(int size)
	{
		// Integer division, so sizes smaller than Scale become 0.
		return size = size / UiPainter.Scale;
	}

	private void ShowReward(int day)
	{
		GameClient3.GetInstance().ViewAttendanceReward(day);
		SettingsMenu.GetInstance().PlayFinalCue();
	}

	/// <summary>
	/// Only days whose state is 0 send the request and play the cue; other states ignore the press.
	/// </summary>
	private void ClaimDay(int day)
	{
		if (DayStates[day] == 0)
		{
			GameClient3.GetInstance().ClaimAttendanceDay(day);
			SettingsMenu.GetInstance().PlayFinalCue();
		}
	}

	private void Close()
	{
		Level.GetInstance().Enter();
		SettingsMenu.GetInstance().PlayFinalCue();
	}

	/// <summary>
	/// This getter and the four below behave identically: they create the page on first call and
	/// then return the same Instance.
	/// </summary>
	public static AttendancePage GetInstance()
	{
		if (AttendancePage.Instance == null)
		{
			AttendancePage.Instance = new AttendancePage();
		}
		return AttendancePage.Instance;
	}

	public static AttendancePage ObtainInstance()
	{
		if (AttendancePage.Instance == null)
		{
			AttendancePage.Instance = new AttendancePage();
		}
		return AttendancePage.Instance;
	}

	public static AttendancePage GetSharedInstance()
	{
		if (AttendancePage.Instance == null)
		{
			AttendancePage.Instance = new AttendancePage();
		}
		return AttendancePage.Instance;
	}

	public static AttendancePage ObtainSharedInstance()
	{
		if (AttendancePage.Instance == null)
		{
			AttendancePage.Instance = new AttendancePage();
		}
		return AttendancePage.Instance;
	}

	public static AttendancePage EnsureInstance()
	{
		if (AttendancePage.Instance == null)
		{
			AttendancePage.Instance = new AttendancePage();
		}
		return AttendancePage.Instance;
	}

	/// <summary>
	/// Reacts to pointer input only while GameState.PointerPressed is true; otherwise every press
	/// offset and CursorState returns to 0.
	/// </summary>
	private void HandlePointer()
	{
		if (GameState.PointerPressed)
		{
			for (int a = 0; a < AttendancePage.RewardTileXs.Length; a++)
			{
				// The tile's draw position and its scaled-down texture size are passed to
				// GameState.IsPointerInBounds. Positions are already in scaled units, so the texture
				// size is scaled down to match.
				if (GameState.IsPointerInBounds(AttendancePage.RewardTileXs[a], AttendancePage.RewardRowTop, this.ScaleDown(AttendancePage.rewardTileImage.Width), this.ScaleDown(AttendancePage.rewardTileImage.Height)))
				{
					if (GameState.IsPointerHeld)
					{
						AttendancePage.RewardTileOffsets[a] = 1;
					}
					// The offset is reset before the action runs, so the tile draws unshifted once
					// activated.
					if (GameState.PointerPressed && GameState.IsPointerReleased)
					{
						AttendancePage.RewardTileOffsets[a] = 0;
						this.ShowReward(a);
					}
				}
			}
			for (int b = 0; b < AttendancePage.ClaimTileXs.Length; b++)
			{
				// Claim tiles are tested against the claimed texture's size for every state,
				// including tiles drawn with the claim texture.
				if (GameState.IsPointerInBounds(AttendancePage.ClaimTileXs[b], AttendancePage.ClaimRowTop, this.ScaleDown(AttendancePage.claimedImage.Width), this.ScaleDown(AttendancePage.claimedImage.Height)))
				{
					if (GameState.IsPointerHeld)
					{
						AttendancePage.ClaimTileOffsets[b] = 1;
					}
					if (GameState.PointerPressed && GameState.IsPointerReleased)
					{
						AttendancePage.ClaimTileOffsets[b] = 0;
						this.ClaimDay(b);
					}
				}
			}
			if (GameState.IsPointerInBounds(AttendancePage.CursorLeft, AttendancePage.CursorTop, this.ScaleDown(AttendancePage.closeImage.Width), this.ScaleDown(AttendancePage.closeImage.Height)))
			{
				if (GameState.IsPointerHeld)
				{
					AttendancePage.CursorState = 1;
				}
				if (GameState.PointerPressed && GameState.IsPointerReleased)
				{
					AttendancePage.CursorState = 0;
					this.Close();
				}
			}
		}
		else
		{
			AttendancePage.CursorState = 0;
			Array.Fill<int>(AttendancePage.RewardTileOffsets, 0);
			Array.Fill<int>(AttendancePage.ClaimTileOffsets, 0);
		}
		// While GameState.IsPointerDragged holds, scrollDelta is the change in GameState.pointerY
		// since the anchor. The anchor then moves to the new value, so each change is measured
		// once.
		if (GameState.IsPointerDragged)
		{
			if (this.scrollAnchor == 0)
			{
				this.scrollAnchor = GameState.pointerY;
			}
			this.scrollDelta = this.scrollAnchor - GameState.pointerY;
			if (this.scrollDelta != 0)
			{
				this.scrollAnchor = GameState.pointerY;
			}
		}
		else
		{
			this.scrollAnchor = 0;
			this.scrollAnchor = 0;
		}
	}

	public override void Enter()
	{
		// Sets Level.FEGDLBHOLPA before the base Enter runs.
		Level.FEGDLBHOLPA = true;
		base.Enter();
	}

	public override void UpdateRadarState()
	{
		Level.GetInstance().IAFFHMGCEJI();
	}

	public override void UpdateHover()
	{
		if (!TextBanner.IsPinned)
		{
			// Pointer handling is skipped while the chat window is active or
			// GameState.Instance.IsOpen is set; the flag clearing below still runs.
			if (GameState.PointerInputEnabled && !ChatWindow.GetPanelInstance().IsActive && !GameState.Instance.IsOpen)
			{
				this.HandlePointer();
			}
			// Slot indices in GameState.KeyPressed depend on Main.isPC (23, 24, 25 versus 4, 6,
			// 5, plus 12); each set slot is reset to false here.
			if (GameState.KeyPressed[Main.isPC ? 23 : 4])
			{
				GameState.KeyPressed[Main.isPC ? 23 : 4] = false;
			}
			if (GameState.KeyPressed[Main.isPC ? 24 : 6])
			{
				GameState.KeyPressed[Main.isPC ? 24 : 6] = false;
			}
			if (GameState.KeyPressed[Main.isPC ? 25 : 5])
			{
				GameState.KeyPressed[Main.isPC ? 25 : 5] = false;
			}
			if (GameState.KeyPressed[12])
			{
				GameState.KeyPressed[12] = false;
			}
			GameState.ResetInput();
		}
	}

	public override void DrawHighlight(UiPainter painter)
	{
		try
		{
			Level.GetInstance().KIFAFNNINJI(painter);
			// Painter offsets are applied before the panel is drawn, so every position below is
			// drawn relative to them.
			painter.OffsetBy(-Level.CameraX, -Level.CameraY);
			painter.OffsetBy(0, GameState.PaintOffsetY);
			Level.ResetView(painter);
			painter.DrawTexture(AttendancePage.panelImage, AttendancePage.StatusY, AttendancePage.StatusX, 0);
			painter.DrawTexture(AttendancePage.closeImage, AttendancePage.CursorLeft, AttendancePage.CursorTop, 0);
			painter.DrawTexture(AttendancePage.headerImage, AttendancePage.HeaderLeft, AttendancePage.HeaderTop, 0);
			for (int day = 0; day < AttendancePage.WeekDayXs.Length; day++)
			{
				painter.DrawTexture(AttendancePage.dayLabelImage, AttendancePage.WeekDayXs[day], AttendancePage.weekDayTop, 0);
				string dateText = AttendancePage.WeekStart.AddDays(day).ToString("dd/MM");
				// Date text is placed at half the label width plus 2 scaled units to the right and
				// 3 units down, using align mode 2.
				this.DrawText(TextRenderer.EffectYellowFont, painter, dateText, AttendancePage.WeekDayXs[day], AttendancePage.dayLabelImage.Width / 2 + this.ScaleUp(2), AttendancePage.weekDayTop, this.ScaleUp(3), 2);
			}
			for (int tile = 0; tile < AttendancePage.RewardTileXs.Length; tile++)
			{
				int tileTop = AttendancePage.RewardRowTop + AttendancePage.RewardTileOffsets[tile];
				painter.DrawTexture(AttendancePage.rewardTileImage, AttendancePage.RewardTileXs[tile], tileTop, 0);
				// Centres the icon in its tile. With tile width 60, icon width 40 and Scale 2, the
				// icon sits (60-40)/2=10 pixels in, which is 5 units.
				int iconX = AttendancePage.RewardTileXs[tile] + this.ScaleDown((AttendancePage.rewardTileImage.Width - AttendancePage.rewardIconImage.Width) / 2);
				int iconY = tileTop + this.ScaleDown((AttendancePage.rewardTileImage.Height - AttendancePage.rewardIconImage.Height) / 2);
				painter.DrawTexture(AttendancePage.rewardIconImage, iconX, iconY, 0);
			}
			for (int g = 0; g < AttendancePage.ClaimTileXs.Length; g++)
			{
				int r = AttendancePage.ClaimRowTop + AttendancePage.ClaimTileOffsets[g];
				if (AttendancePage.DayStates[g] == 0)
				{
					painter.DrawTexture(AttendancePage.claimImage, AttendancePage.ClaimTileXs[g], r, 0);
					this.DrawText(TextRenderer.GlyphDrawer, painter, "Nhận", AttendancePage.ClaimTileXs[g], AttendancePage.claimImage.Width / 2 + this.ScaleUp(1), r, this.ScaleUp(2), 2);
				}
				else if (AttendancePage.DayStates[g] == 1)
				{
					// Claimed tiles are drawn at ClaimRowTop without the press offset added.
					painter.DrawTexture(AttendancePage.claimedImage, AttendancePage.ClaimTileXs[g], AttendancePage.ClaimRowTop, 0);
					this.DrawText(TextRenderer.GlyphDrawer, painter, "Đã nhận", AttendancePage.ClaimTileXs[g], AttendancePage.claimedImage.Width / 2 + this.ScaleUp(1), AttendancePage.ClaimRowTop, this.ScaleUp(2), 2);
				}
			}
			// Counts only days whose state is exactly 1.
			int a = AttendancePage.DayStates.Count((int d) => d == 1);
			this.DrawText(TextRenderer.GlyphDrawer, painter, string.Format("Số ngày đã điểm danh trong tuần này: {0}", a), AttendancePage.StatusY, this.ScaleUp(20), AttendancePage.StatusX, this.ScaleUp(190), 0);
			Level.ResetView(painter);
			this.characterView.DrawBackground(painter);
		}
		catch (Exception ex)
		{
			// Any exception stops the rest of this frame's drawing and is logged instead of being
			// thrown.
			UnityEngine.Debug.LogError("-pnt-diemdanhScr-null: " + ex.ToString());
		}
	}
}
