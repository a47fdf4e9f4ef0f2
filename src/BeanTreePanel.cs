/*
 * Formats a tenths-based percent and a thousands-scaled Duration as short text, and draws a slot
 * with an overlay that shrinks as the time since StartTime nears Duration. Drawing reads the clock
 * each call and clears Completed once time runs out.
 */
#pragma warning disable 1587

public class BeanTreePanel
{
	public const sbyte StateIdle = 0;
	public const sbyte StateActive = 1;
	public const sbyte FrameNormal = 0;
	public const sbyte FrameHover = 1;
	public const sbyte FramePressed = 2;
	public const sbyte FrameDisabled = 3;
	public const sbyte FrameSelected = 4;
	public StateChecker Context;
	public short Rank;
	public int Offset;
	public long Anchor;
	public int Duration;
	public long StartTime;
	public int Column;
	public int Row;
	public int Padding;
	public int Spacing;
	public ClientTextCache[] Items;
	public bool Completed;
	public short Cooldown;
	public string Label;
	public short Stock;
	public short Percent;

	public string FormatPercentValue()
	{
		// Percent counts tenths, so 1000 or more shows MAX and 125 shows 12.5%.
		if (Percent / 10 >= 100)
		{
			return "MAX";
		}
		if (Percent % 10 == 0)
		{
			return ((Percent / 10).ToString() + "%");
		}
		int input = Percent % 10;
		return ((Percent / 10).ToString() + "." + (input % 10).ToString() + "%");
	}

	public void DrawCountdownPanelF(int x, int y, UiPainter painter)
	{
		SpriteCache.DrawSlot(painter, Context.Depth, x, y, 0, RecordKeys.FlagMaskSeven);
		long num = GameHelper.CurrentUnixMillis() - StartTime;
		if (num < (long)Duration)
		{
			painter.SetColorFromIntAlpha(2721889, 0.7f);
			// While Completed, the colour switches on three of every six frames, which makes the
			// overlay blink.
			if (Completed && GameState.FrameCount % 6 > 2)
			{
				painter.SetColorFromInt(876862);
			}
			// The overlay's top moves down with the elapsed share; at half of Duration this gives
			// 10, leaving the lower 10 pixels covered.
			int num2 = (int)(num * 20L / Duration);
			painter.FillRect(x - 10, y - 10 + num2, 20, 20 - num2);
		}
		else
		{
			Completed = false;
		}
	}

	public BeanTreePanel()
	{
	}

	public string FormatThousandsValue()
	{
		// 3000 gives 3, while 2500 takes the last return and gives 2.5.
		if (Duration % 1000 == 0)
		{
			return (Duration / 1000).ToString() + string.Empty;
		}
		int input = Duration % 1000;
		return ((Duration / 1000).ToString() + "." + ((input % 100 != 0 ? input / 10 : input / 100)).ToString());
	}
}
