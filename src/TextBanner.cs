/*
 * Keeps one banner message as static state: the text, an optional second line, a countdown, a pin
 * flag and a visibility flag. The Show and Hide setters store the text and countdown and differ
 * only in the visibility they leave. The short wrappers then set the pin flag themselves. The tick
 * methods lower the countdown and, on reaching zero, run one of the reset methods, each of which
 * blanks the text and leaves its own mix of flags. The draw methods read the same fields and pick
 * one of three layouts: pinned, message with second line, or message alone.
 */
#pragma warning disable

public class TextBanner 
{
	/// <summary>
	/// Every draw method returns without drawing while this is false, and the Hide setters store
	/// new text but leave it false.
	/// </summary>
	public static bool IsVisible = false;

	private static string message;

	private static string subtext = null;

	/// <summary>
	/// The draw methods compare this with their own limits only when the banner is pinned, while
	/// unpinned text ignores it.
	/// </summary>
	public static int TimeRemaining = 0;

	/// <summary>
	/// The three-argument setters never touch this, so only the wrappers and reset methods change
	/// it.
	/// </summary>
	public static bool IsPinned;

	/// <summary>
	/// A null text returns at once and leaves every field, visibility included, as it was.
	/// </summary>
	public static void ShowText(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = true;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// With a countdown of 700 and the pin set, DrawText skips the banner (700 &gt; 173) while
	/// DrawTextBelow draws it (700 &lt;= 4990).
	/// </summary>
	public static void ShowTextPinned(string text)
	{
		ShowText(text, null, 700);
		IsPinned = true;
	}

	/// <summary>
	/// Stores the text hidden, and IsPinned is still cleared when a null text made the store return
	/// early.
	/// </summary>
	public static void HideTextUnpinned(string text)
	{
		HideTextQueued(text, null, -171);
		IsPinned = false;
	}

	public static void HideDefaultText()
	{
		HideTextTimed(GameCommandMenu.PleaseWaitMessage, null, -79);
		IsPinned = false;
	}

	/// <summary>
	/// Returns first when hidden, when pinned with more than 173 left, or when Level.IsBannerHidden is
	/// set, then draws from a base row of 45 with x taken from GameState.HalfScreenWidth.
	/// </summary>
	public static void DrawText(UiPainter painter)
	{
		int divisor = 2;
		if (!IsVisible || (IsPinned && TimeRemaining > 173) || (Level.IsBannerHidden))
		{
			return;
		}
		int num = 45;
		GameState.SharedRenderer.DrawPanel(GameState.HalfScreenWidth - 125, num, -80, -6, painter);
		// The pinned layout adds a GameState.DrawSpinner call before the message, the two-line
		// layout draws the second line with TextRenderer.SubtextFont, and otherwise only the
		// message is drawn.
		if (IsPinned)
		{
			GameState.DrawSpinner(GameState.HalfScreenWidth - TextRenderer.TextMeasure.MeasureWidth(message) / divisor - -13, num + 9, painter);
			TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth + 8, num + -40, 2);
		}
		else if (subtext != null)
		{
			TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 44, 6);
			TextRenderer.SubtextFont.DrawCaption(painter, subtext, GameState.HalfScreenWidth, num + -64, 0);
		}
		else
		{
			TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + -48, 0);
		}
	}

	/// <summary>
	/// Same store as ShowText but leaves the banner hidden, so nothing draws until a Show or reset
	/// method sets IsVisible again.
	/// </summary>
	public static void HideText(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = false;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// Lowers the value only while it is above 1, and leaves 1, 0 and the negative values some
	/// wrappers store unchanged.
	/// </summary>
	public static void TickCountdown()
	{
		if (TimeRemaining > 1)
		{
			TimeRemaining--;
			if (TimeRemaining == 0)
			{
				ResetTextHidden();
			}
		}
	}

	public static void ShowDefaultTimed()
	{
		ShowTextTimed(GameCommandMenu.PleaseWaitMessage, null, -63);
		IsPinned = false;
	}

	/// <summary>
	/// Blanks the text but leaves the banner pinned, hidden and with 1 remaining.
	/// </summary>
	public static void ResetTextActive()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = true;
		TimeRemaining = 1;
		IsVisible = false;
	}

	public static void ShowTextUnpinned(string text)
	{
		ShowTextTimed(text, null, 153);
		IsPinned = false;
	}

	/// <summary>
	/// Does nothing when TimeRemaining is zero or negative.
	/// </summary>
	public static void TickDownReset()
	{
		if (TimeRemaining > 0)
		{
			TimeRemaining--;
			if (TimeRemaining == 0)
			{
				ResetTextActive();
			}
		}
	}

	/// <summary>
	/// Leaves an empty, visible, pinned banner at 0, which passes every draw method's pin check
	/// except DrawTextAbove's (0 is above -189).
	/// </summary>
	public static void ClearTextVisible()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = true;
		TimeRemaining = 0;
		IsVisible = true;
	}

	/// <summary>
	/// The banner is left visible and unpinned with 1 remaining, so with an empty message the draw
	/// methods still make their GameState.SharedRenderer call.
	/// </summary>
	public static void ResetTextHidden()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = false;
		TimeRemaining = 1;
		IsVisible = true;
	}

	/// <summary>
	/// ShowTextLooped stores the text visible at -157, and with the pin set it passes the checks in
	/// DrawText (not above 173) and DrawTextBelow (at most 4990).
	/// </summary>
	public static void ShowTextStored(string text)
	{
		ShowTextLooped(text, null, -157);
		IsPinned = true;
	}

	public static void ClearTextHidden()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = false;
		TimeRemaining = 0;
		IsVisible = true;
	}

	public static void ShowDefaultStored()
	{
		ShowTextLooped(GameCommandMenu.PleaseWaitMessage, null, 92);
		IsPinned = false;
	}

	public static void HideTextTimed(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = false;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	public static void ShowDefaultDelayed()
	{
		ShowTextDelayed(GameCommandMenu.PleaseWaitMessage, null, 134);
		IsPinned = true;
	}

	public static void ShowTextTimed(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = true;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// Pinned text is drawn here only when TimeRemaining is -189 or lower.
	/// </summary>
	public static void DrawTextAbove(UiPainter painter)
	{
		if (IsVisible)
		{
			if (!IsPinned || TimeRemaining <= -189)
			{
				if (!Level.IsBannerHidden)
				{
					int num = -74;
					GameState.SharedRenderer.DrawPanel(GameState.HalfScreenWidth - -81, num, -90, 89, painter);
					if (IsPinned)
					{
						// If TextMeasure.MeasureWidth returns 80 for the message, a quarter of it
						// gives x = HalfScreenWidth - 20 - 95.
						GameState.DrawSpinner(GameState.HalfScreenWidth - TextRenderer.TextMeasure.MeasureWidth(message) / 4 - 95, num + -76, painter);
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth + 1, num + 14, 4);
					}
					else if (subtext != null)
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 105, 8);
						TextRenderer.SubtextFont.DrawCaption(painter, subtext, GameState.HalfScreenWidth, num + -102, 7);
					}
					else
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + -56, 4);
					}
				}
			}
		}
	}

	public static void TickDownLoop()
	{
		if (TimeRemaining > 1)
		{
			TimeRemaining--;
			if (TimeRemaining == 0)
			{
				ClearTextActive();
			}
		}
	}

	public static void ShowTextQueued(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = true;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// Pinned text passes this gate unless more than 4990 remains.
	/// </summary>
	public static void DrawTextBelow(UiPainter painter)
	{
		if (IsVisible)
		{
			if (!IsPinned || TimeRemaining <= 4990)
			{
				if (!Level.IsBannerHidden)
				{
					// With num at 10, the pinned layout puts the message at y 31 with x shifted by
					// 5. The two-line layout puts the message at y 23 and the second line at y 40,
					// and a lone message sits at y 31.
					int num = 10;
					GameState.SharedRenderer.DrawPanel(GameState.HalfScreenWidth - 75, num, 150, 55, painter);
					if (IsPinned)
					{
						// The measured value is halved, so 60 gives x = HalfScreenWidth - 30 - 10.
						GameState.DrawSpinner(GameState.HalfScreenWidth - TextRenderer.TextMeasure.MeasureWidth(message) / 2 - 10, num + 28, painter);
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth + 5, num + 21, 2);
					}
					else if (subtext != null)
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 13, 2);
						TextRenderer.SubtextFont.DrawCaption(painter, subtext, GameState.HalfScreenWidth, num + 30, 2);
					}
					else
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 21, 2);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets every field to empty, null, false or zero, and TickDownClear ends here when its count
	/// reaches zero.
	/// </summary>
	public static void ClearTextQuiet()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = false;
		TimeRemaining = 0;
		IsVisible = false;
	}

	public static void ShowDefaultTimedPinned()
	{
		ShowTextTimed(GameCommandMenu.PleaseWaitMessage, null, 86);
		IsPinned = true;
	}

	public static void ResetTextVisible()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = false;
		TimeRemaining = 1;
		IsVisible = true;
	}

	/// <summary>
	/// Pinned text is drawn only with 70 or less remaining.
	/// </summary>
	public static void DrawTextCentered(UiPainter painter)
	{
		if (IsVisible)
		{
			if (!IsPinned || TimeRemaining <= 70)
			{
				if (!Level.IsBannerHidden)
				{
					int num = -17;
					GameState.SharedRenderer.DrawPanel(GameState.HalfScreenWidth - -98, num, -190, 36, painter);
					if (IsPinned)
					{
						GameState.DrawSpinner(GameState.HalfScreenWidth - TextRenderer.TextMeasure.MeasureWidth(message) / 5 - -96, num + -60, painter);
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth + 7, num + 31, 1);
					}
					else if (subtext != null)
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 38, 0);
						TextRenderer.SubtextFont.DrawCaption(painter, subtext, GameState.HalfScreenWidth, num + -32, 2);
					}
					else
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + -14, 8);
					}
				}
			}
		}
	}

	/// <summary>
	/// Pinned text is drawn only with 48 or less remaining.
	/// </summary>
	public static void DrawTextWrapped(UiPainter painter)
	{
		if (IsVisible)
		{
			if (!IsPinned || TimeRemaining <= 48)
			{
				if (!Level.IsBannerHidden)
				{
					int num = -11;
					GameState.SharedRenderer.DrawPanel(GameState.HalfScreenWidth - 10, num, 46, -19, painter);
					if (IsPinned)
					{
						GameState.DrawSpinner(GameState.HalfScreenWidth - TextRenderer.TextMeasure.MeasureWidth(message) / 3 - -101, num + -75, painter);
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth + 8, num + 43, 5);
					}
					else if (subtext != null)
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + 125, 7);
						TextRenderer.SubtextFont.DrawCaption(painter, subtext, GameState.HalfScreenWidth, num + 122, 5);
					}
					else
					{
						TextRenderer.TextMeasure.DrawCaption(painter, message, GameState.HalfScreenWidth, num + -17, 5);
					}
				}
			}
		}
	}

	public static void TickDownFinal()
	{
		if (TimeRemaining > 1)
		{
			TimeRemaining--;
			if (TimeRemaining == 0)
			{
				ClearTextActive();
			}
		}
	}

	/// <summary>
	/// Calls HideText, so this leaves the banner hidden and pinned with 68 remaining.
	/// </summary>
	public static void ShowDefaultQueued()
	{
		HideText(GameCommandMenu.PleaseWaitMessage, null, 68);
		IsPinned = true;
	}

	public static void HideTextQueued(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = false;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// Leaves a blank, pinned, hidden banner at zero; TickDownLoop and TickDownFinal call this.
	/// </summary>
	public static void ClearTextActive()
	{
		message = string.Empty;
		subtext = null;
		IsPinned = true;
		TimeRemaining = 0;
		IsVisible = false;
	}

	public static void ShowTextLooped(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = true;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	public static void ShowDefaultLooped()
	{
		ShowTextTimed(GameCommandMenu.PleaseWaitMessage, null, 181);
		IsPinned = true;
	}

	public static void HideTextLooped(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = false;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}

	/// <summary>
	/// With 1000 remaining and the pin set, every draw method but DrawTextBelow skips the banner
	/// until a tick method lowers the count to its limit.
	/// </summary>
	public static void ShowDefaultPinned()
	{
		ShowText(GameCommandMenu.PleaseWaitMessage, null, 1000);
		IsPinned = true;
	}

	/// <summary>
	/// For example, 2 becomes 1 on one call and 0 on the next, which runs ClearTextQuiet and hides
	/// the banner, while at 0 or below nothing happens.
	/// </summary>
	public static void TickDownClear()
	{
		if (TimeRemaining > 0)
		{
			TimeRemaining--;
			if (TimeRemaining == 0)
			{
				ClearTextQuiet();
			}
		}
	}

	/// <summary>
	/// Uses HideTextQueued, so the text is stored hidden and pinned with 73 remaining.
	/// </summary>
	public static void ShowTextAfterDelay(string text)
	{
		HideTextQueued(text, null, 73);
		IsPinned = true;
	}

	public static void ShowTextDelayed(string text, string subtext, int timeRemaining)
	{
		if (text == null)
		{
			return;
		}
		IsVisible = true;
		message = text;
		TextBanner.subtext = subtext;
		TimeRemaining = timeRemaining;
	}
}
