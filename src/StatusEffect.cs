/// <summary>
/// Counts a timed effect down: each call to TickDown checks whether a real second has passed, and
/// if so lowers the minute-and-seconds clock and the remaining-seconds total by one. A constructor
/// or LoadOwnedBuff sets the clock and records the start time, and the reset methods restart it.
/// When minutes go negative, TickDown removes the entry from Player.ActiveEffects, or from
/// Level.TimedNotices if it is a non-permanent notice. Static helpers find entries in either list
/// by id, and the draw methods show the icon with the time left, or a text label.
/// </summary>
public class StatusEffect
{
	public short EffectId;

	public int Seconds;

	public int Minutes;

	private long currentMillis;

	private long lastTickMillis;

	private bool isNotice;

	private bool isPermanent;

	private string text;

	private bool showProgressBar;

	public int TotalSeconds;

	public int RemainingSeconds;

	public void LoadOwnedBuff(sbyte id, string text, int totalSeconds)
	{
		// A total of -1 marks a permanent notice. It starts at Minutes 0 and Seconds -1, TickDown
		// never removes it, and its label shows no time.
		if (totalSeconds == -1)
		{
			isPermanent = true;
		}
		else
		{
			isPermanent = false;
		}
		isNotice = true;
		Minutes = totalSeconds / 60;
		Seconds = totalSeconds % 60;
		EffectId = id;
		TotalSeconds = totalSeconds;
		RemainingSeconds = totalSeconds;
		this.text = text;
		currentMillis = (lastTickMillis = GameHelper.CurrentUnixMillis());
		showProgressBar = EffectId == 14;
	}

	/// <summary>
	/// Leaves TotalSeconds as it was, so the percentage is still measured against the earlier
	/// total.
	/// </summary>
	public void ResetTimer(int totalSeconds)
	{
		Minutes = totalSeconds / 60;
		Seconds = totalSeconds % 60;
		RemainingSeconds = totalSeconds;
		currentMillis = (lastTickMillis = GameHelper.CurrentUnixMillis());
	}

	/// <summary>
	/// Unlike ResetTimer, this also replaces the total and the notice flag, which decides the list
	/// TickDown removes from. isPermanent stays as it was.
	/// </summary>
	public void ResetTimerFlagged(int totalSeconds, bool isNotice)
	{
		Minutes = totalSeconds / 60;
		Seconds = totalSeconds % 60;
		TotalSeconds = totalSeconds;
		RemainingSeconds = totalSeconds;
		this.isNotice = isNotice;
		currentMillis = (lastTickMillis = GameHelper.CurrentUnixMillis());
	}

	public static bool ExistsInBuffList(int id)
	{
		for (int i = 0; i < Player.ActiveEffects.Size(); i++)
		{
			if (((StatusEffect)Player.ActiveEffects.ElementAt(i)).EffectId == id)
			{
				return true;
			}
		}
		return false;
	}

	private int percent = 100;

	public StatusEffect(short effectId, int seconds)
	{
		EffectId = effectId;
		Minutes = seconds / 60;
		Seconds = seconds % 60;
		TotalSeconds = seconds;
		RemainingSeconds = seconds;
		currentMillis = (lastTickMillis = GameHelper.CurrentUnixMillis());
		showProgressBar = EffectId == 14;
	}

	public void TickDown()
	{
		currentMillis = GameHelper.CurrentUnixMillis();
		// Only one second is counted per call, and the timestamp is reset to now, so any extra
		// elapsed time is dropped.
		if (currentMillis - lastTickMillis >= 1000)
		{
			lastTickMillis = GameHelper.CurrentUnixMillis();
			Seconds--;
			RemainingSeconds--;
			// Example: 90 seconds starts as 1 minute 30. After 30 ticks, Seconds wraps to 60 and
			// Minutes becomes 0. After 60 more, Minutes becomes -1 and the entry expires.
			if (Seconds <= 0)
			{
				Seconds = 60;
				Minutes--;
			}
			if (TotalSeconds > 0)
			{
				// Skipped when the total is zero to avoid division by zero. With 45 of 90 seconds
				// left, this gives 50.
				percent = RemainingSeconds * 100 / TotalSeconds;
			}
		}
		if (Minutes < 0 && !isNotice)
		{
			Player.ActiveEffects.RemoveElement(this);
		}
		if (Minutes < 0 && isNotice && !isPermanent)
		{
			Level.TimedNotices.RemoveElement(this);
		}
	}

	public void DrawSecondsText(UiPainter painter, int x, int y)
	{
		SpriteCache.DrawSlot(painter, EffectId, x, y, 0, 3);
		string text = string.Empty;
		text = Minutes + "'";
		if (Minutes == 0)
		{
			text = Seconds + "s";
		}
		TextRenderer.MainFont.DrawString(painter, text, x, y + 15, 2, TextRenderer.GlyphDrawer);
	}

	public static bool ContainsInOwnedList(int id)
	{
		for (int i = 0; i < Level.TimedNotices.Size(); i++)
		{
			if (((StatusEffect)Level.TimedNotices.ElementAt(i)).EffectId == id)
			{
				return true;
			}
		}
		return false;
	}

	public static StatusEffect FindInMainListThird(int id)
	{
		for (int i = 0; i < Level.TimedNotices.Size(); i++)
		{
			StatusEffect statusEffect = (StatusEffect)Level.TimedNotices.ElementAt(i);
			if (statusEffect.EffectId == id)
			{
				return statusEffect;
			}
		}
		return null;
	}

	public void DrawLabelWithValue(UiPainter painter, int x, int y)
	{
		if (showProgressBar)
		{
			if (Player.GetLocal() != null)
			{
				// The bar is 80 wide, centred, 80 above the screen bottom and 2 high. The full
				// strip is filled first, then the filled part over it, so 50 percent gives 40.
				int num = 80;
				int num2 = GameState.ScreenWidth / 2 - num / 2;
				int num3 = GameState.ScreenHeight - 80;
				painter.SetColorFromInt(8421504);
				painter.FillRect(num2, num3, num, 2);
				painter.SetColorFromInt(16777215);
				if (percent > 0)
				{
					painter.FillRect(num2, num3, num * percent / 100, 2);
				}
			}
			return;
		}
		// Shows whole minutes with an apostrophe, seconds with "s" under one minute, and nothing
		// once expired or permanent.
		string str = string.Empty;
		str = Minutes + "'";
		if (Minutes < 1)
		{
			str = Seconds + "s";
		}
		if (Minutes < 0)
		{
			str = string.Empty;
		}
		if (isPermanent)
		{
			str = string.Empty;
		}
		TextRenderer.MainFont.DrawString(painter, text + " " + str, x, y, 0, TextRenderer.GlyphDrawer);
	}

	public static StatusEffect FindInBuffListSecond(int id)
	{
		for (int i = 0; i < Player.ActiveEffects.Size(); i++)
		{
			StatusEffect statusEffect = (StatusEffect)Player.ActiveEffects.ElementAt(i);
			if (statusEffect.EffectId == id)
			{
				return statusEffect;
			}
		}
		return null;
	}

	public StatusEffect()
	{
	}
}
