/*
 * The game's fonts and its text drawing. Each static field names one font the screens draw with;
 * names that parallel copies of the same drawing code use for one role share an instance. A font
 * has a pixel height and a colour, and every glyph is half its height wide, so widths, line splits
 * and alignment follow from the string's length. Drawing goes through UiPainter.DrawLabelStyled,
 * which scales and offsets the position and hands the text to GUI.Label. The align argument is 0
 * for left, 1 for right and 2 for centre of x; a second font, when given, draws the same text one
 * pixel down and right first as its shadow. The int fields are the kind codes that Level's floating
 * effects carry and GameHelper matches to a font.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Measures, wraps and paints strings for the screens, with one static instance per role. Every
/// Draw name ends in DrawString, which shifts x by the measured width for the chosen alignment,
/// paints the optional shadow and then paints the text with a style built once per instance. Every
/// measuring, height and wrapping name ends in MeasureWidth, GetHeight or SplitLines. Those work in
/// unscaled pixels; only the style's font size follows UiPainter.Scale at draw time. The static
/// fields are initialised from top to bottom, and the alias fields further down rely on that order.
/// </summary>
public class TextRenderer
{
	/// <summary>
	/// Each of these fields is a separate instance, even where two share a size and colour, so each
	/// builds and keeps its own style on first draw. Only the alias fields further down share an
	/// instance with another name.
	/// </summary>
	public static TextRenderer GlyphDrawer = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer PrimaryFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer SecondaryFont = new TextRenderer(12, 0xCCCCCC);
	public static TextRenderer TextMeasure = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer BodyFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer NormalFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer Normal = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer DefaultFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer LabelFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer MenuFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer ButtonFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer NameFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer BoldFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer MediumFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer Tahoma7 = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer WrapFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer Body = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer BaseFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer FontImage = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer CenterFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer CenteredFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer FooterFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer NoticeFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer OutlineFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer PopupFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer PlainFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer TabFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer ButtonLabelFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer SubtextFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer IPAMANGHCEM = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer WrapMeasureFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer RowTitleFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer RowDetailFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer ItemListNameFont = new TextRenderer(12, 0xFFFFFF);
	/// <summary>
	/// At a height of 10 a glyph is 5 pixels wide, so a 6-character string measures 30 pixels here
	/// against 36 in the height-12 fonts above.
	/// </summary>
	public static TextRenderer SmallFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer TinyFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer Small = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer SmallText = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer SmallDrawer = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer SmallAltFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer MetricsFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer CountFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer CounterFont = new TextRenderer(10, 0xFFFFFF);
	public static TextRenderer SmallStatusFont = new TextRenderer(10, 0xFFFFFF);
	/// <summary>
	/// At a height of 14 a glyph is 7 pixels wide, so the same 6 characters measure 42 pixels, and
	/// a wrap width of 140 holds 20 characters per line.
	/// </summary>
	public static TextRenderer TitleFont = new TextRenderer(14, 0xFFFF00);
	public static TextRenderer TitleDrawer = new TextRenderer(14, 0xFFFF00);
	public static TextRenderer HeaderFont = new TextRenderer(14, 0xFFFF00);
	public static TextRenderer HeaderDrawer = new TextRenderer(14, 0xFFFF00);
	public static TextRenderer HighlightFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer Highlight = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer HighlightDrawer = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer HighlightLabelFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer HighlightTitleFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer SelectedFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer ActiveFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer MainFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer NumberFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer ValueFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer AccentFont = new TextRenderer(12, 0xFF8800);
	public static TextRenderer Accent = new TextRenderer(12, 0xFF8800);
	public static TextRenderer InfoFont = new TextRenderer(12, 0x66CCFF);
	public static TextRenderer WarningFont = new TextRenderer(12, 0xFF3333);
	public static TextRenderer ErrorFont = new TextRenderer(12, 0xFF3333);
	public static TextRenderer Completed = new TextRenderer(12, 0x33FF33);
	public static TextRenderer Reward = new TextRenderer(12, 0x33FF33);
	public static TextRenderer EnabledFont = new TextRenderer(12, 0x33FF33);
	public static TextRenderer PositiveFont = new TextRenderer(12, 0x33FF33);
	public static TextRenderer PositiveDrawer = new TextRenderer(12, 0x33FF33);
	public static TextRenderer FoundFont = new TextRenderer(12, 0x33FF33);
	public static TextRenderer CurrentMapFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer MutedFont = new TextRenderer(12, 0x999999);
	public static TextRenderer Faded = new TextRenderer(12, 0x999999);
	public static TextRenderer HintFont = new TextRenderer(12, 0x999999);
	public static TextRenderer HintDrawer = new TextRenderer(12, 0x999999);
	public static TextRenderer CaptionFont = new TextRenderer(12, 0x999999);
	public static TextRenderer DisabledFont = new TextRenderer(12, 0x999999);
	public static TextRenderer UnfocusedHintFont = new TextRenderer(12, 0x999999);
	public static TextRenderer FocusedHintFont = new TextRenderer(12, 0x999999);

	// Shadow fonts, passed as the last argument of the draw calls.
	public static TextRenderer OutlineDrawer = new TextRenderer(12, 0x000000);
	/// <summary>
	/// Each of these is drawn one pixel down and right of the main text, before it, so the main
	/// text covers most of it and only the offset edge shows.
	/// </summary>
	public static TextRenderer DefaultColor = new TextRenderer(12, 0x000000);
	public static TextRenderer ShadowFont = new TextRenderer(12, 0x000000);
	public static TextRenderer EffectShadowFont = new TextRenderer(12, 0x000000);
	public static TextRenderer LeftAlign = new TextRenderer(12, 0x000000);
	public static TextRenderer InfoShadow = new TextRenderer(12, 0x000000);
	public static TextRenderer PlainText = new TextRenderer(12, 0x000000);
	public static TextRenderer OutlineStyle = new TextRenderer(12, 0x000000);
	public static TextRenderer DefaultDrawer = new TextRenderer(12, 0x000000);

	// Item description lines: the name, the option lines, the negative option lines and the price
	// label, one role each in every copy of that drawing code.
	public static TextRenderer Title = new TextRenderer(12, 0xFFFFFF);
	/// <summary>
	/// InfoText, DetailFont, Info, OptionDrawer and DescriptionFont below are this same object, so
	/// all of them share one style.
	/// </summary>
	public static TextRenderer Detail = new TextRenderer(12, 0x66CCFF);
	public static TextRenderer Warning = new TextRenderer(12, 0xFF3333);
	public static TextRenderer Label = new TextRenderer(12, 0xFFFF00);

	// Colour sets chosen by index: BeanSession.GetPaintSet, ChatBubblePanel's styles and the
	// floating effects that GameHelper draws by kind.
	public static TextRenderer PlainFont0 = new TextRenderer(12, 0xFFFFFF);
	/// <summary>
	/// Callers pick from this block by index, so the numeric suffixes are part of how a font is
	/// found and should not be renumbered.
	/// </summary>
	public static TextRenderer PlainFont1 = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer PlainFont3 = new TextRenderer(12, 0x33FF33);
	public static TextRenderer PlainFont4 = new TextRenderer(12, 0x66CCFF);
	public static TextRenderer PlainFont5 = new TextRenderer(12, 0xFF8800);
	public static TextRenderer PlainFont6 = new TextRenderer(12, 0xCC66FF);
	public static TextRenderer StyledFont3 = new TextRenderer(12, 0x33FF33);
	public static TextRenderer StyledFont6 = new TextRenderer(12, 0xCC66FF);
	public static TextRenderer FontStyle1 = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer FontStyle2 = new TextRenderer(12, 0xFF3333);
	public static TextRenderer FontStyle3 = new TextRenderer(12, 0x33FF33);
	public static TextRenderer FontStyle4 = new TextRenderer(12, 0x66CCFF);
	public static TextRenderer FontStyle5 = new TextRenderer(12, 0xFF8800);
	public static TextRenderer FontStyle7 = new TextRenderer(12, 0xCC66FF);
	public static TextRenderer EffectWhiteFont = new TextRenderer(12, 0xFFFFFF);
	public static TextRenderer EffectYellowFont = new TextRenderer(12, 0xFFFF00);
	public static TextRenderer EffectRedFont = new TextRenderer(12, 0xFF3333);
	public static TextRenderer EffectGreenFont = new TextRenderer(12, 0x33FF33);
	public static TextRenderer EffectBlueFont = new TextRenderer(12, 0x66CCFF);
	public static TextRenderer EffectOrangeFont = new TextRenderer(12, 0xFF8800);

	// Other names for the fonts above, where copies of one piece of drawing code use different
	// names for the same font.
	public static TextRenderer PlainDrawer = OutlineDrawer;
	/// <summary>
	/// Static initialisers run in textual order, so each alias copies a font that already exists.
	/// Moving an alias above its target would leave the alias null, and a draw through it would
	/// then fail.
	/// </summary>
	public static TextRenderer DefaultStyle = OutlineDrawer;
	public static TextRenderer OutlineColor = OutlineDrawer;
	public static TextRenderer DefaultMode = DefaultColor;
	public static TextRenderer Default = DefaultFont;
	public static TextRenderer OtherMapFont = DefaultFont;
	/// <summary>
	/// SameMapFont and MatchedFont point at CurrentMapFont and FoundFont, and any code that tests
	/// those names for equality sees one object.
	/// </summary>
	public static TextRenderer SameMapFont = CurrentMapFont;
	public static TextRenderer MatchedFont = FoundFont;
	public static TextRenderer BorderFont = ShadowFont;
	public static TextRenderer ShadowDrawer = ShadowFont;
	public static TextRenderer BlackFont = ShadowFont;
	public static TextRenderer TitleText = Title;
	public static TextRenderer ItemNameFont = Title;
	public static TextRenderer NameDrawer = Title;
	public static TextRenderer InfoText = Detail;
	public static TextRenderer DetailFont = Detail;
	public static TextRenderer Info = Detail;
	public static TextRenderer OptionDrawer = Detail;
	public static TextRenderer DescriptionFont = Detail;
	public static TextRenderer WarningText = Warning;
	public static TextRenderer WarningDrawer = Warning;
	public static TextRenderer NegativeFont = Warning;
	public static TextRenderer RuleFont = Label;
	public static TextRenderer ValueText = Label;

	// Kind codes of Level's floating effects, in the order GameHelper tests them.
	public static int DefaultEffectKind = 0;
	/// <summary>
	/// These are mutable static ints, not constants. The values run from 0 to 10 in declaration
	/// order, and a caller that changes one changes the code it is matched against.
	/// </summary>
	public static int JPGDGMDDFAE = 1;
	public static int FEEEJEFPMFG = 2;
	public static int PAMGIJCOAFI = 3;
	public static int LNPILPHBKPL = 4;
	public static int BKJEJHPOMDJ = 5;
	public static int DHLIHFKFNFE = 6;
	public static int CMPKJOLNPEE = 7;
	public static int EMFGMJBNLJH = 8;
	public static int JMCJOCGGGCI = 9;
	public static int MpEffectKind = 10;

	/// <summary>
	/// Glyph height in unscaled pixels; a glyph is half as wide.
	/// </summary>
	private readonly int size;
	/// <summary>
	/// Packed colour as 0xRRGGBB. Only GetStyle reads it, when it first builds the style.
	/// </summary>
	private readonly int rgb;
	/// <summary>
	/// Stays null until the first draw. After that it is reused, and only its font size is
	/// rewritten on each call.
	/// </summary>
	private GUIStyle style;

	/// <summary>
	/// Nothing is checked here. A size below 2 makes size / 2 zero, so MeasureWidth returns 0 for
	/// every string and SplitLines divides by zero.
	/// </summary>
	public TextRenderer(int size, int rgb)
	{
		this.size = size;
		this.rgb = rgb;
	}

	public int GetHeight()
	{
		// Returns the unscaled glyph height, with no added leading. Text stacked every GetHeight()
		// pixels therefore sits line against line.
		return size;
	}

	public int MeasureWidth(string text)
	{
		// Width is characters times half the height, rounded down per glyph. "Gold" at size 12
		// gives 4 * 6 = 24, and at an odd size 13 the glyph is still 6 wide. Null gives 0.
		return text == null ? 0 : text.Length * (size / 2);
	}

	/// <summary>
	/// Breaks text at its newlines and then between words so that each line is at most width wide;
	/// a word wider than that is cut into pieces that fit.
	/// </summary>
	public string[] SplitLines(string text, int width)
	{
		List<string> lines = new List<string>();
		// Characters per line. Width 100 at size 12 gives 100 / 6 = 16. Math.Max keeps at least
		// one character per line when width is smaller than a glyph, zero or negative, so the
		// chopping loop below always shortens the text and ends.
		int perLine = Math.Max(1, width / (size / 2));
		// A null text is treated as empty, which gives an array with a single empty line, not an
		// empty array.
		foreach (string paragraph in (text ?? string.Empty).Split('\n'))
		{
			string line = string.Empty;
			// Consecutive spaces produce empty words. Each one adds a space when joined, so runs
			// of spaces are kept inside a line.
			foreach (string word in paragraph.Split(' '))
			{
				string joined = line.Length == 0 ? word : line + " " + word;
				// The line.Length check stops a long first word from flushing an empty line ahead
				// of it. Only a non-empty line is closed before the word starts a fresh one.
				if (line.Length > 0 && joined.Length > perLine)
				{
					lines.Add(line);
					joined = word;
				}
				// Chops a word that is too long on its own. With 16 per line, a 40-character word
				// yields two lines of 16, and its last 8 characters carry on as the open line, so
				// the next word can join them.
				while (joined.Length > perLine)
				{
					lines.Add(joined.Substring(0, perLine));
					joined = joined.Substring(perLine);
				}
				line = joined;
			}
			// Every paragraph adds its last line even when it is empty. "a\n\nb" gives three
			// lines, and a trailing newline gives a trailing empty line.
			lines.Add(line);
		}
		return lines.ToArray();
	}

	/// <summary>
	/// Draws text with its top at y; align 1 ends it at x, align 2 centres it on x and any other
	/// value starts it at x. A shadow font draws the text one pixel down and right first.
	/// </summary>
	public void DrawString(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null)
	{
		// Alignment is applied in unscaled coordinates before anything is drawn, so the shadow and
		// the main text get the same shift.
		if (align == 1)
		{
			// Right alignment: "Gold" at x = 100 with size 12 starts at 100 - 24 = 76 and ends at
			// 100.
			x -= MeasureWidth(text);
		}
		else if (align == 2)
		{
			// Centre: a 5-character string at size 12 is 30 wide, so x moves left by 15. An odd
			// width rounds the half down, leaving the text a pixel to the right.
			x -= MeasureWidth(text) / 2;
		}
		if (shadow != null)
		{
			// The shadow is painted first so the main text lands on top. It uses the shadow font's
			// own style, so its colour and scaled size come from that instance.
			painter.DrawLabelStyled(text, x + 1, y + 1, shadow.GetStyle());
		}
		// Positions stay unscaled here; DrawLabelStyled scales them, while the font size was
		// already scaled in GetStyle.
		painter.DrawLabelStyled(text, x, y, GetStyle());
	}

	/// <summary>
	/// The style is made on first use and its font size follows UiPainter.Scale, as positions do.
	/// </summary>
	private GUIStyle GetStyle()
	{
		if (style == null)
		{
			style = new GUIStyle();
			// Each byte of rgb becomes a 0-1 channel. For 0xFF8800, red is 255 / 255 = 1, green is
			// 136 / 255 ≈ 0.53 and blue is 0. Unity's three-argument Color sets alpha to 1.
			style.normal.textColor = new Color((rgb >> 16 & 0xFF) / 255f, (rgb >> 8 & 0xFF) / 255f, (rgb & 0xFF) / 255f);
		}
		// Set on every call, not just on creation, so a change of UiPainter.Scale between frames
		// takes effect at once. Size 12 at scale 2 gives a 24-point font.
		style.fontSize = size * UiPainter.Scale;
		return style;
	}

	/// <summary>
	/// Every Draw name from here down forwards unchanged to DrawString. None of them adds its own
	/// style, clipping, wrapping or outline, so a change to DrawString changes all of them.
	/// </summary>
	public void DrawCaption(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawCentered(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawLabel(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawLabelStyled(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawNote(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawOutlined(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawPlain(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawShadowed(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawSmallText(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringAligned(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringAlt(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringBold(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringBorder(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringCentered(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringDimmed(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringHighlighted(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringLeft(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringOutline(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringOutlined(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringRight(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringSelected(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringShadow(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringShadowed(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringStyleB(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawStringStyleC(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawText(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextAligned(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextAlt(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextBold(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextBorder(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextBordered(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextCentered(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextClipped(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextFaded(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextLeft(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextLine(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextOutlined(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextPlain(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextRight(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextShadow(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextShadowed(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextSmall(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextSoft(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextWithShadow(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawTextWrapped(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawUnderlined(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);
	public void DrawWithShadow(UiPainter painter, string text, int x, int y, int align, TextRenderer shadow = null) => DrawString(painter, text, x, y, align, shadow);

	/// <summary>
	/// All four return the unscaled MeasureWidth result, so callers mixing them with GetHeight stay
	/// in the same coordinate space.
	/// </summary>
	public int MeasureWidthAlt(string text) => MeasureWidth(text);
	public int MeasureWidthRight(string text) => MeasureWidth(text);
	public int GetWidth(string text) => MeasureWidth(text);
	public int ScaledWidthAlt(string text) => MeasureWidth(text);

	/// <summary>
	/// Line height, ascent, baseline and spacing all return the same glyph height. Code laying out
	/// text from any of them gets identical numbers.
	/// </summary>
	public int GetLineHeight() => GetHeight();
	public int GetAscent() => GetHeight();
	public int GetBaseline() => GetHeight();
	public int GetCharHeight() => GetHeight();
	public int GetLineSpacing() => GetHeight();
	public int LineHeight() => GetHeight();
	public int LineHeightAlt() => GetHeight();
	public int ScaledHeight() => GetHeight();

	/// <summary>
	/// Each forwards to SplitLines with the same rules: newlines first, then words, with overlong
	/// words cut to the per-line character count.
	/// </summary>
	public string[] SplitToLines(string text, int width) => SplitLines(text, width);
	public string[] SplitToWidth(string text, int width) => SplitLines(text, width);
	public string[] WrapLines(string text, int width) => SplitLines(text, width);
	public string[] WrapText(string text, int width) => SplitLines(text, width);
	public string[] WrapToWidth(string text, int width) => SplitLines(text, width);
	public string[] BreakToWidth(string text, int width) => SplitLines(text, width);
	public string[] FitToWidth(string text, int width) => SplitLines(text, width);
}
