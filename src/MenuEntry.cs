/// <summary>
/// Shows a framed, word-wrapped message panel near the bottom of the screen, sized to its text,
/// with optional touch buttons and an optional timed close. SetTextUnselected or SetText wraps the
/// text and sets the panel height, and Render draws the panel, centered lines and selection marker.
/// ShowTimedMessage makes this box the active one and sets a deadline that UpdateAnimations checks
/// on every update.
/// </summary>
public class MenuEntry : Actor
{
	public string[] Lines;
	public bool IsSelected;
	int height;
	int margin;
	/// <summary>
	/// A value of -1 means no deadline, so UpdateAnimations never closes the box.
	/// </summary>
	long expireTime = -1;
	public MenuEntry()
	{
		// Side margin depends on screen width: 10 at 176 or narrower, 80 above 320, otherwise 35.
		margin = 35;
		if (GameState.Width <= 176)
		{
			margin = 10;
		}
		if (GameState.Width > 320)
		{
			margin = 80;
		}
	}
	public void SetTextUnselected(string text, MenuButton left, MenuButton center, MenuButton right)
	{
		// Wrap width leaves 10 extra on each side inside the margins; for example, a width of 240
		// with margin 35 gives 240 - 90 = 150.
		this.Lines = TextRenderer.TextMeasure.WrapText(text, GameState.Width - (margin * 2 + 20));
		this.leftAnimation = left;
		this.centerAnimation = center;
		this.rightAnimation = right;
		height = 80;
		// Up to four lines keep a fixed height of 80; five or more grow to line count times line
		// height plus 20.
		if (this.Lines.Length >= 5)
		{
			height = this.Lines.Length * TextRenderer.TextMeasure.GetLineHeight() + 20;
		}
		if (GameState.IsTouchScreen)
		{
			if (left != null)
			{
				// Touch buttons sit 50 above the bottom edge: left starts 73 left of center, right
				// starts 5 right of center, and center starts 35 left of center.
				this.leftAnimation.PositionX = GameState.Width / 2 - 68 - 5;
				this.leftAnimation.PositionY = GameState.Height - 50;
			}
			if (right != null)
			{
				this.rightAnimation.PositionX = GameState.Width / 2 + 5;
				this.rightAnimation.PositionY = GameState.Height - 50;
			}
			if (center != null)
			{
				this.centerAnimation.PositionX = GameState.Width / 2 - 35;
				this.centerAnimation.PositionY = GameState.Height - 50;
			}
		}
		IsSelected = false;
		expireTime = -1;
	}
	public void SetText(string text)
	{
		this.Lines = TextRenderer.TextMeasure.WrapText(text, GameState.Width - (margin * 2 + 20));
		height = 80;
		if (this.Lines.Length >= 5)
		{
			height = this.Lines.Length * TextRenderer.TextMeasure.GetLineHeight() + 20;
		}
	}
	public override void Reset()
	{
		GameState.ActiveMessageBox = this;
		expireTime = -1;
	}
	public override void Render(UiPainter painter)
	{
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
		if (!LoginScreen.IsPaused)
		{
			int num = GameState.Height - height - 38;
			int num2 = GameState.Width - margin * 2;
			GameState.Frame.DrawPanel(margin, num, num2, height, painter);
			// Centers the text block vertically in the panel, raised by 2.
			int num3 = num + (height - Lines.Length * TextRenderer.TextMeasure.GetLineHeight()) / 2 - 2;
			if (IsSelected)
			{
				// When selected, the text moves down 8 and the arrow is drawn 12 above the first
				// line.
				num3 += 8;
				GameState.DrawSelectionArrow(GameState.CenterX, num3 - 12, painter);
			}
			int num4 = 0;
			int num5 = num3;
			for (; num4 < Lines.Length; num4++)
			{
				TextRenderer.GlyphDrawer.DrawString(painter, Lines[num4], GameState.CenterX, num5, 2);
				num5 += TextRenderer.TextMeasure.GetLineHeight();
			}
			base.Render(painter);
		}
	}
	public void ShowTimedMessage()
	{
		SetTextUnselected(GameCommandMenu.PendingMessage, null, null, null);
		GameState.ActiveMessageBox = this;
		expireTime = GameHelper.CurrentUnixMillis() + 5000;
	}
	public override void UpdateAnimations()
	{
		base.UpdateAnimations();
		if (expireTime != -1 && GameHelper.CurrentUnixMillis() > expireTime)
		{
			GameState.CloseMessageBox();
		}
	}
}
