/// <summary>
/// Base for a screen element with optional left, center and right MenuButtons. SetKeyFlags turns a
/// key code into matching entries in GameState.keyHeld and GameState.KeyPressed.
/// UpdateAnimations fires a button when its KeyPressed entry is set or the button is the down
/// target. Calling SetKeyFlags before UpdateAnimations lets a key press fire a button on the same
/// update. Render resets the painter's offset and clip and then draws through
/// GameState.SharedRenderer.
/// </summary>
public abstract class Actor
{
	public MenuButton leftAnimation;
	public MenuButton centerAnimation;
	public MenuButton rightAnimation;
	private int reservedValue;
	public virtual void Render(UiPainter painter)
	{
		// Offsets by the negation of the two painter getters before setting the clip rectangle, so
		// the clip is placed from that shifted origin.
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
		GameState.SharedRenderer.DrawNothing(painter);
		GameState.SharedRenderer.PCHBBIDLNGI(painter, leftAnimation, centerAnimation, rightAnimation);
	}
	public virtual void SetKeyFlags(int keyCode)
	{
		// Each case maps two key codes to one index and sets it in both arrays. Some indexes
		// depend on Main.isPC: for example, -5 or 10 sets index 25 on PC and 5 elsewhere.
		// Unmatched codes change nothing.
		switch (keyCode)
		{
		case -39:
		case -2:
			GameState.keyHeld[((!Main.isPC) ? 8 : 22)] = true;
			GameState.KeyPressed[((!Main.isPC) ? 8 : 22)] = true;
			break;
		case -38:
		case -1:
			GameState.keyHeld[((!Main.isPC) ? 2 : 21)] = true;
			GameState.KeyPressed[((!Main.isPC) ? 2 : 21)] = true;
			break;
		// Indexes 13 and 12 are the same on both platforms and are the entries UpdateAnimations
		// checks for the right and left buttons.
		case -22:
		case -7:
			GameState.keyHeld[13] = true;
			GameState.KeyPressed[13] = true;
			break;
		case -21:
		case -6:
			GameState.keyHeld[12] = true;
			GameState.KeyPressed[12] = true;
			break;
		case -5:
		case 10:
			GameState.keyHeld[((!Main.isPC) ? 5 : 25)] = true;
			GameState.KeyPressed[((!Main.isPC) ? 5 : 25)] = true;
			break;
		}
	}
	public virtual void UpdateAnimations()
	{
		if (centerAnimation != null)
		{
			// The flag is cleared before the button is notified, so a single key press fires it on
			// one update only.
			if (GameState.KeyPressed[((!Main.isPC) ? 5 : 25)] || MenuItem2.IsDownTarget(centerAnimation))
			{
				GameState.KeyPressed[((!Main.isPC) ? 5 : 25)] = false;
				GameState.PointerPressed = false;
				MenuItem2.HoverDirection = -1;
				GameState.IsPointerReleased = false;
				if (centerAnimation != null)
				{
					centerAnimation.RefreshAndNotifyCalm();
				}
				MenuItem2.HoverDirection = -1;
			}
		}
		// When leftAnimation is null, index 12 is never cleared here.
		if (leftAnimation != null && (GameState.KeyPressed[12] || MenuItem2.IsDownTarget(leftAnimation)))
		{
			GameState.KeyPressed[12] = false;
			GameState.PointerPressed = false;
			MenuItem2.HoverDirection = -1;
			GameState.IsPointerReleased = false;
			if (leftAnimation != null)
			{
				leftAnimation.RefreshAndNotifyCalm();
			}
			MenuItem2.HoverDirection = -1;
		}
		if (rightAnimation != null && (GameState.KeyPressed[13] || MenuItem2.IsDownTarget(rightAnimation)))
		{
			GameState.KeyPressed[13] = false;
			GameState.PointerPressed = false;
			GameState.IsPointerReleased = false;
			MenuItem2.HoverDirection = -1;
			if (rightAnimation != null)
			{
				rightAnimation.RefreshAndNotifyCalm();
			}
			MenuItem2.HoverDirection = -1;
		}
		// Runs on every call, whether or not any button fired.
		GameState.ResetInput();
		GameState.ReleaseKeys();
	}
	/// <summary>
	/// Does nothing by default.
	/// </summary>
	public virtual void Reset()
	{
	}
}
