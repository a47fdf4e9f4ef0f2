/*
 * Draws a six-tier reward panel and turns taps on it into claim, gold-bar and return requests. The
 * constructor loads the images and works out every position from the screen size and image sizes.
 * It stores them in static fields already divided by UiPainter.Scale. DrawHighlight paints from
 * those fields each frame. UpdateHover runs HandleInput only when GameState allows it. HandleInput
 * hit-tests the same fields, sets per-item pressed offsets, and on release calls SelectGoldBar,
 * RequestClaim or ReturnToLevel.
 */
using System;
using UnityEngine;

public class DailyRewardPanel : MenuItem2
{
	/// <summary>
	/// Cached by every accessor below, so once set they all return this one object.
	/// </summary>
	public  static DailyRewardPanel Instance;

	/// <summary>
	/// Divides by Scale and stores top in SpentLabelX and left in SpentLabelY. DrawHighlight passes
	/// them as (SpentLabelY, SpentLabelX), so the panel is still drawn at left, top.
	/// </summary>
	private void SetSpentLabelPosition(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		SpentLabelX = top;
		SpentLabelY = left;
	}

	/// <summary>
	/// SetSelectedDay and AssignSelectedDay do the same thing: each overwrites the shared static
	/// selectedDay.
	/// </summary>
	public static void SetSelectedDay(int selectedDay)
	{
		DailyRewardPanel.selectedDay = selectedDay;
	}

	public static void AssignSelectedDay(int selectedDay)
	{
		DailyRewardPanel.selectedDay = selectedDay;
	}

	/// <summary>
	/// Creates the panel on first call. Later calls return the cached Instance without running the
	/// constructor again.
	/// </summary>
	public static DailyRewardPanel EnsureInstance()
    {
        return DailyRewardPanel.Instance ?? (DailyRewardPanel.Instance = new DailyRewardPanel());
    }

    /// <summary>
    /// The images must be loaded before any position is computed, because every position depends on
    /// image width and height. Each new instance rewrites the shared static layout.
    /// </summary>
    public DailyRewardPanel()
    {
        DailyRewardPanel.panelImage = GameHelper.GetResource("/tieuphi/0.png");
        DailyRewardPanel.okButtonImage = GameHelper.GetResource("/tieuphi/1.png");
        DailyRewardPanel.slotImage = GameHelper.GetResource("/tieuphi/2.png");
        DailyRewardPanel.goldBarImage = GameHelper.GetResource("/tieuphi/3.png");
        DailyRewardPanel.claimedImage = GameHelper.GetResource("/tieuphi/4.png");
        DailyRewardPanel.claimImage = GameHelper.GetResource("/tieuphi/5.png");
        DailyRewardPanel.goldBarIconImage = GameHelper.GetResource("/tieuphi/6.png");
        DailyRewardPanel.closeButtonImage = GameHelper.GetResource("/mainimage/myTexture2dbtX.png");

#pragma warning disable CS0618 // Type or member is obsolete
		// Centres the panel. For example, a 1280x720 screen and a 600x400 panel give left
		// (1280-600)/2=340 and top (720-400)/2=160.
		DailyRewardPanel.PanelTop = (UnityEngine.Screen.height - DailyRewardPanel.panelImage.Height) / 2;
        DailyRewardPanel.PanelLeft = (UnityEngine.Screen.width - DailyRewardPanel.panelImage.Width) / 2;
#pragma warning restore CS0618 // Type or member is obsolete

		// The setters receive unscaled values and divide by Scale themselves. With Scale 2, 160
		// and 340 are stored as 80 and 170.
		this.SetSpentLabelPosition(DailyRewardPanel.PanelTop, DailyRewardPanel.PanelLeft);
        // The close button sits a quarter of its height above the panel top, and a quarter of its
        // width past the right edge. For a 40-wide button, 30 pixels lie inside the panel and 10
        // outside.
        this.SetActionButtonPosition(DailyRewardPanel.PanelTop - DailyRewardPanel.closeButtonImage.Height / 4, DailyRewardPanel.PanelLeft + DailyRewardPanel.panelImage.Width - DailyRewardPanel.closeButtonImage.Width * 3 / 4);
        // Places the OK image half its own height below the panel top and centres it horizontally
        // on the panel.
        this.SetOkButtonPosition(DailyRewardPanel.PanelTop + DailyRewardPanel.okButtonImage.Height / 2, DailyRewardPanel.PanelLeft + (DailyRewardPanel.panelImage.Width - DailyRewardPanel.okButtonImage.Width) / 2);
        DailyRewardPanel.RowTop = DailyRewardPanel.PanelTop + (DailyRewardPanel.panelImage.Height - DailyRewardPanel.slotImage.Height) / 2;
        // ScaleUp multiplies so that the later division by Scale leaves the plain margin of 20.
        DailyRewardPanel.RowLeft = DailyRewardPanel.PanelLeft + this.ScaleUp(20);
        // The pitch is the slot width plus an 11-unit gap. Each of the six columns is left +
        // n*pitch.
        DailyRewardPanel.SlotPitch = DailyRewardPanel.slotImage.Width + this.ScaleUp(11);
        this.SetSlotRow(DailyRewardPanel.RowTop, DailyRewardPanel.RowLeft, DailyRewardPanel.SlotPitch);
        // Gold bars and claim buttons share the slot pitch, so they line up under each slot, 10
        // units in and 20 or 75 units down.
        this.SetGoldBarRow(DailyRewardPanel.RowTop + this.ScaleUp(20), DailyRewardPanel.RowLeft + this.ScaleUp(10), DailyRewardPanel.SlotPitch);
        this.SetClaimRow(DailyRewardPanel.RowTop + this.ScaleUp(75), DailyRewardPanel.RowLeft + this.ScaleUp(10), DailyRewardPanel.SlotPitch);
        DailyRewardPanel.Popup = new ObjectList();
        this.characterController = new CharacterController();
    }

	/// <summary>
	/// The drawing order sets the layering: level and offsets first, then the panel and buttons,
	/// then the slots, bars and claims. The label comes next, and DrawBackground is painted last,
	/// on top of everything.
	/// </summary>
	public override void DrawHighlight(UiPainter painter)
	{
		// Any exception is logged and ends the frame's drawing early, so the items after the
		// failing call are not painted.
		try
		{
			Level.GetInstance().KIFAFNNINJI(painter);
			painter.OffsetBy(-Level.CameraX, -Level.CameraY);
			painter.OffsetBy(0, GameState.PaintOffsetY);
			Level.ResetView(painter);
			// Positions are passed as (x, y). The X-named fields hold the top, so x is the Y
			// field.
			painter.DrawTexture(DailyRewardPanel.panelImage, DailyRewardPanel.SpentLabelY, DailyRewardPanel.SpentLabelX, 0);
			painter.DrawTexture(DailyRewardPanel.closeButtonImage, DailyRewardPanel.ActionButtonY, DailyRewardPanel.ActionButtonX, 0);
			painter.DrawTexture(DailyRewardPanel.okButtonImage, DailyRewardPanel.OkButtonY, DailyRewardPanel.OkButtonX, 0);
			int i = 0;
			while (i < DailyRewardPanel.SlotXs.Length)
			{
				painter.DrawTexture(DailyRewardPanel.slotImage, DailyRewardPanel.SlotXs[i], DailyRewardPanel.slotRowY, 0);
				// TierLimits is indexed with the slot index, so it needs at least six entries. Its
				// text offset is half the slot width plus 2, then divided by Scale. For width 80
				// and Scale 2: (40+4)/2=22.
				this.DrawOffsetText(TextRenderer.EffectYellowFont, painter, TierThresholds.TierLimits[i].ToString(), DailyRewardPanel.SlotXs[i], (int)((double)DailyRewardPanel.slotImage.Width / 2.0) + this.ScaleUp(2), DailyRewardPanel.slotRowY, this.ScaleUp(3), 2);
				i++;
			}
			int j = 0;
			while (j < DailyRewardPanel.GoldBarXs.Length)
			{
				// Adding GoldBarStates shifts a pressed bar down by 1; an unpressed bar has 0.
				painter.DrawTexture(DailyRewardPanel.goldBarImage, DailyRewardPanel.GoldBarXs[j], DailyRewardPanel.GoldRowX + DailyRewardPanel.GoldBarStates[j], 0);
				// Centres the icon on the bar. A 60x40 bar with a 20x20 icon gives (20,10) before
				// ScaleDown.
				painter.DrawTexture(DailyRewardPanel.goldBarIconImage, DailyRewardPanel.GoldBarXs[j] + this.ScaleDown((DailyRewardPanel.goldBarImage.Width - DailyRewardPanel.goldBarIconImage.Width) / 2), DailyRewardPanel.GoldRowX + DailyRewardPanel.GoldBarStates[j] + this.ScaleDown((DailyRewardPanel.goldBarImage.Height - DailyRewardPanel.goldBarIconImage.Height) / 2), 0);
				j++;
			}
			int k = 0;
			while (k < DailyRewardPanel.ClaimXs.Length)
			{
				int num = DailyRewardPanel.ClaimRowY + DailyRewardPanel.ClaimStates[k];
				// Status 0 draws the claim button with its pressed offset. Status 1 draws the
				// claimed image at the plain row top. Any other value draws nothing in that
				// column.
				if (DailyRewardPanel.ClaimStatuses[k] == 0)
				{
					painter.DrawTexture(DailyRewardPanel.claimImage, DailyRewardPanel.ClaimXs[k], num, 0);
					this.DrawOffsetText(TextRenderer.GlyphDrawer, painter, "Nhận", DailyRewardPanel.ClaimXs[k], (int)((double)DailyRewardPanel.claimImage.Width / 2.0) + this.ScaleUp(1), num, this.ScaleUp(2), 2);
				}
				else if (DailyRewardPanel.ClaimStatuses[k] == 1)
				{
					painter.DrawTexture(DailyRewardPanel.claimedImage, DailyRewardPanel.ClaimXs[k], DailyRewardPanel.ClaimRowY, 0);
					this.DrawOffsetText(TextRenderer.GlyphDrawer, painter, "Đã nhận", DailyRewardPanel.ClaimXs[k], (int)((double)DailyRewardPanel.claimedImage.Width / 2.0) + this.ScaleUp(1), DailyRewardPanel.ClaimRowY, this.ScaleUp(2), 2);
				}
				k++;
			}
			// DrawOffsetText divides its offsets by Scale, so ScaleUp(30) and ScaleUp(190) come
			// out as 30 and 190. The label shows TierThresholds.CurrentTier.
			this.DrawOffsetText(TextRenderer.GlyphDrawer, painter, string.Format("Số thỏi vàng đã tiêu: {0}", TierThresholds.CurrentTier), DailyRewardPanel.SpentLabelY, this.ScaleUp(30), DailyRewardPanel.SpentLabelX, this.ScaleUp(190), 0);
			Level.ResetView(painter);
			this.characterController.DrawBackground(painter);
		}
		catch (Exception ex)
		{
			// Only the error is logged; the panel keeps running and the next frame tries again.
			UnityEngine.Debug.LogError("-lorralin-diemdanhScr-null: " + ex.ToString());
		}
	}

	/// <summary>
	/// Sends nothing for a tier whose status is not 0, so a tap on a claimed tier is silent.
	/// </summary>
	private void RequestClaim(int index)
	{
		if (DailyRewardPanel.ClaimStatuses[index] == 0)
		{
			GameClient3.GetInstance().ClaimSpendingReward(index);
			SettingsMenu.GetInstance().PlayBrassEffect();
		}
	}

	/// <summary>
	/// Unlike RequestClaim, it sends the index every time, with no status check.
	/// </summary>
	private void SelectGoldBar(int index)
	{
		GameClient3.GetInstance().ViewSpendingReward(index);
		SettingsMenu.GetInstance().PlayBrassEffect();
	}

	private void SetActionButtonPosition(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		DailyRewardPanel.ActionButtonX = top;
		DailyRewardPanel.ActionButtonY = left;
		DailyRewardPanel.ActionButtonState = 0;
	}

	private void SetOkButtonPosition(int top, int left)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		DailyRewardPanel.OkButtonX = top;
		DailyRewardPanel.OkButtonY = left;
	}

	/// <summary>
	/// Each value is divided separately, so truncation can drift. With Scale 2, a pitch of 101
	/// becomes 50, and the sixth column lands 2.5 units left of 5*101/2.
	/// </summary>
	private void SetSlotRow(int top, int left, int pitch)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		pitch /= UiPainter.Scale;
		DailyRewardPanel.slotRowY = top;
		DailyRewardPanel.SlotXs = new int[]
		{
			left,
			left + pitch,
			left + 2 * pitch,
			left + 3 * pitch,
			left + 4 * pitch,
			left + 5 * pitch
		};
	}

	private void SetGoldBarRow(int top, int left, int pitch)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		pitch /= UiPainter.Scale;
		DailyRewardPanel.GoldRowX = top;
		DailyRewardPanel.GoldBarXs = new int[]
		{
			left,
			left + pitch,
			left + 2 * pitch,
			left + 3 * pitch,
			left + 4 * pitch,
			left + 5 * pitch
		};
		// Replacing the array clears any pressed offsets.
		DailyRewardPanel.GoldBarStates = new int[6];
	}

	private void SetClaimRow(int top, int left, int pitch)
	{
		top /= UiPainter.Scale;
		left /= UiPainter.Scale;
		pitch /= UiPainter.Scale;
		DailyRewardPanel.ClaimRowY = top;
		DailyRewardPanel.ClaimXs = new int[]
		{
			left,
			left + pitch,
			left + 2 * pitch,
			left + 3 * pitch,
			left + 4 * pitch,
			left + 5 * pitch
		};
		DailyRewardPanel.ClaimStates = new int[6];
	}

	/// <summary>
	/// Only the offsets are divided by Scale; x and y must already be scaled.
	/// </summary>
	private void DrawOffsetText(TextRenderer font, UiPainter painter, string text, int x, int offsetX, int y, int offsetY, int anchor)
	{
		offsetX /= UiPainter.Scale;
		offsetY /= UiPainter.Scale;
		font.DrawCaption(painter, text, x + offsetX, y + offsetY, anchor);
	}

	/// <summary>
	/// The inverse of ScaleDown. Used so that a later division by Scale gives back the literal
	/// number.
	/// </summary>
	private int ScaleUp(int value)
	{
		return value = value * UiPainter.Scale;
	}

	/// <summary>
	/// Delegates to EnsureInstance. FetchInstanceB, FetchInstance and ObtainInstance repeat the
	/// same lazy creation.
	/// </summary>
	public static DailyRewardPanel ResolveInstance() { return EnsureInstance(); }

	public static DailyRewardPanel FetchInstanceB()
	{
		return DailyRewardPanel.Instance ?? (DailyRewardPanel.Instance = new DailyRewardPanel());
	}

	public static DailyRewardPanel FetchInstance()
	{
		return DailyRewardPanel.Instance ?? (DailyRewardPanel.Instance = new DailyRewardPanel());
	}

	/// <summary>
	/// Input is skipped while TextBanner.IsPinned is set or while the chat panel is active. The
	/// flag indices depend on Main.isPC.
	/// </summary>
	public override void UpdateHover()
	{
		if (!TextBanner.IsPinned)
		{
			if (GameState.PointerInputEnabled && !ChatWindow.GetPanelInstance().IsActive && !GameState.Instance.IsOpen)
			{
				HandleInput();
			}
			// Each listed KeyPressed entry is reset to false whenever this runs, so a set value
			// never lasts past this update.
			if (GameState.KeyPressed[(Main.isPC ? 23 : 4)])
			{
				GameState.KeyPressed[(Main.isPC ? 23 : 4)] = false;
			}
			if (GameState.KeyPressed[(Main.isPC ? 24 : 6)])
			{
				GameState.KeyPressed[(Main.isPC ? 24 : 6)] = false;
			}
			if (GameState.KeyPressed[(Main.isPC ? 25 : 5)])
			{
				GameState.KeyPressed[(Main.isPC ? 25 : 5)] = false;
			}
			if (GameState.KeyPressed[12])
			{
				GameState.KeyPressed[12] = false;
			}
			GameState.ResetInput();
		}
	}

	public virtual void ResetPanelState()
	{
		Level.GetInstance().PFJNDNCLEHO();
	}

	public virtual void RequestPageClose()
	{
		Level.GetInstance().Enter();
	}

	public virtual void RefreshPage()
	{
		Level.GetInstance().UpdateButtonBar();
	}

	public virtual void CloseRewardPage()
	{
		Level.GetInstance().Enter();
	}

	public virtual void OnPageLeave()
	{
		Level.GetInstance().PEGLNHAEGOL();
	}

	private void ReturnToLevel()
	{
		Level.GetInstance().Enter();
		SettingsMenu.GetInstance().PlayBrassEffect();
	}

	/// <summary>
	/// The flag is set before base.Enter, so the base code sees the new value.
	/// </summary>
	public override void Enter()
	{
		Level.FEGDLBHOLPA = true;
		base.Enter();
	}

	/// <summary>
	/// Clears the same flag before the base call that Enter sets.
	/// </summary>
	public override void EnterItemPickup()
	{
		Level.FEGDLBHOLPA = false;
		base.Enter();
	}

	public override void UpdateRadarState()
	{
		Level.GetInstance().IAFFHMGCEJI();
	}

	/// <summary>
	/// Each target follows one pattern: while pressed inside it, the offset is set to 1; on release
	/// inside it, the offset is cleared and the action fires.
	/// </summary>
	private void HandleInput()
	{
		if (GameState.PointerPressed)
		{
			for (int i2 = 0; i2 < DailyRewardPanel.GoldBarXs.Length; i2++)
			{
				// Passes the scaled rectangle of bar i2: column x, row top, and the image size
				// reduced by ScaleDown.
				if (GameState.IsPointerInBounds(DailyRewardPanel.GoldBarXs[i2], DailyRewardPanel.GoldRowX, this.ScaleDown(DailyRewardPanel.goldBarImage.Width), this.ScaleDown(DailyRewardPanel.goldBarImage.Height)))
				{
					if (GameState.IsPointerHeld)
					{
						DailyRewardPanel.GoldBarStates[i2] = 1;
					}
					if (GameState.PointerPressed && GameState.IsPointerReleased)
					{
						DailyRewardPanel.GoldBarStates[i2] = 0;
						this.SelectGoldBar(i2);
					}
				}
			}
			for (int i3 = 0; i3 < DailyRewardPanel.ClaimXs.Length; i3++)
			{
				// Claim buttons use the claimed image size for their rectangle, whatever image is
				// drawn.
				if (GameState.IsPointerInBounds(DailyRewardPanel.ClaimXs[i3], DailyRewardPanel.ClaimRowY, this.ScaleDown(DailyRewardPanel.claimedImage.Width), this.ScaleDown(DailyRewardPanel.claimedImage.Height)))
				{
					if (GameState.IsPointerHeld)
					{
						DailyRewardPanel.ClaimStates[i3] = 1;
					}
					if (GameState.PointerPressed && GameState.IsPointerReleased)
					{
						DailyRewardPanel.ClaimStates[i3] = 0;
						this.RequestClaim(i3);
					}
				}
			}
			// Arguments are (left, top) from ActionButtonY and ActionButtonX, matching how the
			// close button is drawn.
			if (GameState.IsPointerInBounds(DailyRewardPanel.ActionButtonY, DailyRewardPanel.ActionButtonX, this.ScaleDown(DailyRewardPanel.closeButtonImage.Width), this.ScaleDown(DailyRewardPanel.closeButtonImage.Height)))
			{
				if (GameState.IsPointerHeld)
				{
					DailyRewardPanel.ActionButtonState = 1;
				}
				if (GameState.PointerPressed && GameState.IsPointerReleased)
				{
					DailyRewardPanel.ActionButtonState = 0;
					this.ReturnToLevel();
				}
			}
		}
		else
		{
			// With no press active, every pressed offset goes back to 0, so nothing stays shifted.
			DailyRewardPanel.ActionButtonState = 0;
			Array.Fill<int>(DailyRewardPanel.GoldBarStates, 0);
			Array.Fill<int>(DailyRewardPanel.ClaimStates, 0);
		}
		if (GameState.IsPointerDragged)
		{
			// 0 means no recorded position, so a pointer actually at 0 is read again on every
			// update.
			if (this.lastPointerY == 0)
			{
				this.lastPointerY = GameState.pointerY;
			}
			// A positive delta means the pointer moved up since the last update. Any change resets
			// the reference.
			this.pointerDelta = this.lastPointerY - GameState.pointerY;
			if (this.pointerDelta != 0)
			{
				this.lastPointerY = GameState.pointerY;
				return;
			}
		}
		else
		{
			this.lastPointerY = 0;
			this.lastPointerY = 0;
		}
	}

	/// <summary>
	/// Integer division truncates. For example, 45 with Scale 2 gives 22.
	/// </summary>
	private int ScaleDown(int value)
	{
		return value = value / UiPainter.Scale;
	}

    public static DailyRewardPanel ObtainInstance()
    {
        return DailyRewardPanel.Instance ?? (DailyRewardPanel.Instance = new DailyRewardPanel());
    }

    /// <summary>
    /// PanelTop, PanelLeft, RowTop and RowLeft hold unscaled values. The other position fields hold
    /// values divided by Scale.
    /// </summary>
    public static int PanelTop;

    public static int PanelLeft;

    public static int RowTop;

    public static int RowLeft;

    public static int SpareOffset;

    public static int SlotPitch;

    public static int SpentLabelY;

    public static int SpentLabelX;

    /// <summary>
    /// Holds the scaled top, while ActionButtonY holds the scaled left.
    /// </summary>
    public static int ActionButtonX;

    public static int ActionButtonY;

    /// <summary>
    /// Set to 1 while the close button is pressed and back to 0 on release or when no press is
    /// active.
    /// </summary>
    public static int ActionButtonState;

    public static int OkButtonX;

    public static int OkButtonY;

    private static int slotRowY;

    /// <summary>
    /// Holds the scaled top of the gold-bar row.
    /// </summary>
    public static int GoldRowX;

    public static int ClaimRowY;

    private static PixelImage panelImage;

    private static PixelImage okButtonImage;

    private static PixelImage slotImage;

    private static PixelImage goldBarImage;

    private static PixelImage claimedImage;

    private static PixelImage claimImage;

    private static PixelImage goldBarIconImage;

    private static PixelImage closeButtonImage;

    public static ObjectList Popup;

    private static int selectedDay;

    private CharacterController characterController;

    private int pointerDelta;

    private int lastPointerY;

    /// <summary>
    /// Each array has one entry per column, always six, and is rebuilt by the row setters.
    /// </summary>
    public static int[] SlotXs = new int[6];

    public static int[] GoldBarXs = new int[6];

    /// <summary>
    /// Pressed offsets: 1 while pressed, otherwise 0. Added to the drawn Y.
    /// </summary>
    public static int[] GoldBarStates = new int[6];

    public static int[] ClaimXs = new int[6];

    public static int[] ClaimStates = new int[6];

    /// <summary>
    /// 0 shows a claimable button and allows RequestClaim; 1 shows the claimed image.
    /// </summary>
    public static int[] ClaimStatuses = new int[6];
}
