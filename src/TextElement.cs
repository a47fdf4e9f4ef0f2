/*
 * Holds one text element's label, renderer, offsets, tick range, duration and flags.
 */
#pragma warning disable

public class TextElement
{
	public string Label;

	private TextRenderer renderer;

	public Player Effect;

	public bool IsEnabled;

	public bool IsHighlighted;

	public int OffsetX;

	public int OffsetY;

	public int Duration = 70;

	public long StartTicks;

	public long EndTicks;

	public TextElement(string label)
	{
		renderer = TextRenderer.SubtextFont;
		this.Label = label;
		// The label-only constructor uses TextRenderer.SubtextFont and a duration of 20, replacing
		// the field's 70.
		Duration = 20;
	}

	public TextElement(string label, TextRenderer renderer, int duration)
	{
		this.renderer = renderer;
		this.Label = label;
		this.Duration = duration;
	}
}
