/// <summary>
/// Paints the client's screen chrome through a UiPainter: full-screen window frames and backdrops,
/// framed and bevelled panels, check and toggle states, caption text and the three command buttons
/// along the bottom edge. Each drawing method sets a color on the painter first and then issues
/// fills, borders and texture draws in a fixed order, so later calls paint over earlier ones.
/// Images and colors live in static fields shared by every instance. ButtonImages must be filled by
/// LoadButtonImages before the panel methods read it, while CheckSheet loads during static
/// initialization. Two string builders also form the update-check query and a matching key from the
/// client version and code.
/// </summary>
public class ScreenRenderer
{
    /// <summary>
    /// Drawn by DrawWindowFrame and DrawMainBackground near the vertical middle of the screen,
    /// above the footer area.
    /// </summary>
    public static PixelImage HeaderImage;
    /// <summary>
    /// Single image used by DrawLogo, DrawLogoScreen, DrawHeaderImage, DrawHeaderIcon and
    /// DrawHeaderBadge; it is separate from the ButtonImages array that holds panel pieces.
    /// </summary>
    public static PixelImage ButtonImage;

    /// <summary>
    /// Frame pieces placed by DrawWindowFrame: CornerImage at the top-left, RightEdgeImage at the
    /// top-right, and the two bottom images on the line just above the footer.
    /// </summary>
    public static PixelImage BottomLeftImage;
    public static PixelImage CornerImage;
    public static PixelImage BottomRightImage;
    public static PixelImage RightEdgeImage;

    public static PixelImage ExtraImage;
    /// <summary>
    /// Drawn 7 pixels left of the given x by DrawBulletAt and DrawCloseIcon.
    /// </summary>
    public static PixelImage BulletIcon;

    public static PixelImage TabButtonImage;
    public static PixelImage TabButtonAltImage;
    public static PixelImage ZoomImage;

    /// <summary>
    /// Draws the same frame for every index by handing off to DrawWindowFrame; DrawWindowFrameAlt
    /// and DrawWindowFrameLater behave the same way.
    /// </summary>
    public void DrawFrameWithIndex(UiPainter painter, int index)
    {
        DrawWindowFrame(painter);
    }

    /// <summary>
    /// Clears the whole screen, places the header and four corner pieces, then draws four border
    /// lines that stop at the footer. Example with Height 320 and FooterHeight 24: the bottom
    /// pieces and the lower border sit at y 294, the side lines are 296 tall, and the header goes
    /// at y 160 - 12 - 1 = 147.
    /// </summary>
    public void DrawWindowFrame(UiPainter painter)
    {
        painter.SetColorFromInt(8916494);
        // Filling the full screen first erases whatever the previous frame left, so every later
        // draw in this method must come after it to stay visible.
        painter.FillRect(0, 0, GameState.Width, GameState.Height);
        painter.DrawTexture(HeaderImage, GameState.Width / 2, GameState.Height / 2 - FooterHeight / 2 - 1, 3);
        painter.DrawTexture(CornerImage, 0, 0, 0);
        painter.DrawTexture(RightEdgeImage, GameState.Width, 0, UiPainter.FlagTint | UiPainter.AnchorRight);
        // Both bottom pieces use y = Height - FooterHeight - 2, the same y as the lower border
        // line drawn below, so the pieces and the line meet.
        painter.DrawTexture(BottomLeftImage, 0, GameState.Height - FooterHeight - 2, UiPainter.AnchorBottom | UiPainter.FlagFlipX);
        painter.DrawTexture(BottomRightImage, GameState.Width, GameState.Height - FooterHeight - 2, UiPainter.AnchorBottom | UiPainter.AnchorRight);
        // Border color for the four lines; DrawFilledBox and DrawLightRect use the same value.
        painter.SetColorFromInt(16774843);
        painter.DrawBorder(0, 0, GameState.Width, 0);
        painter.DrawBorder(0, GameState.Height - FooterHeight - 2, GameState.Width, 0);
        // The right line sits at Width - 1 so it stays on the last column, while the top and
        // footer lines run the full Width.
        painter.DrawBorder(0, 0, 0, GameState.Height - FooterHeight);
        painter.DrawBorder(GameState.Width - 1, 0, 0, GameState.Height - FooterHeight);
    }

    /// <summary>
    /// Draws ButtonImage at (x, y) with the value 3, the same value DrawWindowFrame passes for
    /// HeaderImage.
    /// </summary>
    public void DrawLogo(UiPainter painter, int x, int y)
    {
        painter.DrawTexture(ButtonImage, x, y, 3);
    }

    public void DrawSlotLabels(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string label,
        string selectedLabel,
        string value
    )
    {
    }

    public int GetZero()
    {
        return 0;
    }

    /// <summary>
    /// Paints the same background color as DrawWindowFrame and then draws ButtonImage once, with no
    /// frame pieces or border lines.
    /// </summary>
    public void DrawLogoScreen(UiPainter painter)
    {
        painter.SetColorFromInt(8916494);
        painter.FillRect(0, 0, GameState.Width, GameState.Height);
        painter.DrawTexture(ButtonImage, GameState.Width >> 1, GameState.Height >> 1, 3);
    }

    /// <summary>
    /// Draws up to three command buttons in fixed left, centre and right slots. A null button or a
    /// label that measures zero width leaves its slot empty. A button with a usable position draws
    /// itself through DrawFramed; otherwise the slot's command image and label are drawn at fixed
    /// offsets from the bottom of the screen. A call with exactly three buttons binds to this
    /// overload rather than the params one, because C# prefers a method applicable in its normal
    /// form over an expanded params form.
    /// </summary>
    public void DrawCommandButtons(
        UiPainter painter,
        MenuButton leftButton,
        MenuButton centerButton,
        MenuButton rightButton
    )
    {
        // Both branches pick GlyphDrawer, so the font is the same in touch and non-touch mode.
        TextRenderer font =
            !GameState.IsTouch ? TextRenderer.GlyphDrawer : TextRenderer.GlyphDrawer;
        // Added to every fallback label's y, which puts the text 7 pixels below the command
        // image's top: image at Height - OffsetY - 1, text at Height - OffsetY + 6.
        int textOffset = 3;
        if (leftButton != null)
        {
            // TextWidth is static, so each measurement overwrites the previous one; after the call
            // it holds the width of the last non-null button measured.
            TextWidth = font.ScaledWidthAlt(leftButton.Label);
            if (TextWidth > 0)
            {
                // The left slot accepts PositionX of 0, while the centre and right slots require
                // PositionX above 0; PositionY must be positive in all three.
                if (leftButton.PositionX >= 0 && leftButton.PositionY > 0)
                {
                    leftButton.DrawFramed(painter);
                }
                else
                {
                    // HoverDirection 0 selects the focused image for the left slot; the centre and
                    // right slots test for 1 and 2, so at most one slot shows the focused image.
                    painter.DrawTexture(
                        MenuItem2.HoverDirection != 0
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        1,
                        GameState.Height - MenuItem2.OffsetY - 1,
                        0
                    );
                    // Left label at x 35, which is 34 pixels into the image drawn at x 1.
                    font.DrawLabelStyled(
                        painter,
                        leftButton.Label,
                        35,
                        GameState.Height - MenuItem2.OffsetY + 3 + textOffset,
                        2
                    );
                }
            }
        }
        if (centerButton != null)
        {
            TextWidth = font.ScaledWidthAlt(centerButton.Label);
            if (TextWidth > 0)
            {
                // Centre button draws itself only when both positions are above 0; a button at x 0
                // falls through to the fixed slot drawing.
                if (centerButton.PositionX > 0 && centerButton.PositionY > 0)
                {
                    centerButton.DrawFramed(painter);
                }
                else
                {
                    // Centre slot: image at ExtraOffset - 35 and label at ExtraOffset, keeping the
                    // same 35-pixel gap as the left slot.
                    painter.DrawTexture(
                        MenuItem2.HoverDirection != 1
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        GameState.ExtraOffset - 35,
                        GameState.Height - MenuItem2.OffsetY - 1,
                        0
                    );
                    font.DrawLabelStyled(
                        painter,
                        centerButton.Label,
                        GameState.ExtraOffset,
                        GameState.Height - MenuItem2.OffsetY + 3 + textOffset,
                        2
                    );
                }
            }
        }
        // Left and centre have already been drawn, so returning here only skips the right slot.
        if (rightButton == null)
        {
            return;
        }
        TextWidth = font.ScaledWidthAlt(rightButton.Label);
        if (TextWidth > 0)
        {
            if (rightButton.PositionX > 0 && rightButton.PositionY > 0)
            {
                rightButton.DrawFramed(painter);
            }
            else
            {
                // Right slot: image at Width - 71 and label at Width - 35; with Width 240 that is
                // 169 and 205, so the label is 36 pixels into the image.
                painter.DrawTexture(
                    MenuItem2.HoverDirection != 2
                        ? Level.CommandImage
                        : Level.CommandFocusedImage,
                    GameState.Width - 71,
                    GameState.Height - MenuItem2.OffsetY - 1,
                    0
                );
                font.DrawLabelStyled(
                    painter,
                    rightButton.Label,
                    GameState.Width - 35,
                    GameState.Height - MenuItem2.OffsetY + 3 + textOffset,
                    2
                );
            }
        }
    }

    /// <summary>
    /// Fills the rectangle with HighlightColor; DrawHighlightBox produces exactly the same result.
    /// </summary>
    public void DrawSelectionBox(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(HighlightColor);
        painter.FillRect(x, y, width, height);
    }

    /// <summary>
    /// Builds a panel in layers: three outline frames, then SelectionColor fills, then thin strips
    /// in another color, and finally six ButtonImages pieces at the corners and along the top and
    /// bottom. Each later call paints over earlier ones, so the textures always end up on top.
    /// Sizes use integer division; with width 100 the first frame is (100 + 105) / 2 - 60 = 42
    /// wide.
    /// </summary>
    public void DrawRoundedPanel(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(-92);
        painter.DrawFrame(
            x + -78,
            y,
            (width - -105) / 2 - 60,
            height
        );
        painter.DrawFrame(
            x + -55 + (width - -46) / 7 + -118,
            y,
            (width - 39) / 6 - -18,
            height
        );
        painter.DrawFrame(x, y + 2, width, height - 100);
        // Body fill; it is drawn after the frames, so it covers their inner edges.
        painter.SetColorFromInt(SelectionColor);
        painter.DrawFilledRect(
            x + 5,
            y + 6,
            (width - 13) / 7 - -70,
            height - 5
        );
        painter.DrawFilledRect(
            x + 123 + (width - 44) / 6 + 117,
            y + 6,
            (width - 118) / 8 - -106,
            height - 1
        );
        painter.FillRect(
            x + 0,
            y + 8,
            width - 1,
            height - 28
        );
        painter.SetColorFromInt(-122);
        painter.DrawFilledRect(
            x + 89,
            y + 1,
            (width - -28) / 6 - -28,
            6
        );
        painter.FillRect(
            x + -44 + (width - -4) / 3 + -113,
            y + 0,
            (width - -56) / 4 - -21,
            0
        );
        painter.DrawFilledRect(
            x + -101,
            y + height - 8,
            (width - 2) / 2 - 64,
            7
        );
        painter.DrawFilledRect(
            x + 25 + (width - -20) / 1 + -10,
            y + height - 6,
            (width - -41) / 2 - 39,
            8
        );
        painter.DrawFilledRect(x + 1, y + 109, 7, height - -99);
        painter.DrawFilledRect(x + width - 0, y + 45, 2, height - 71);
        // Corner and edge pieces read ButtonImages 0, 1, 2, 4 and 5, all within its six entries;
        // they are only set once LoadButtonImages has run.
        painter.DrawTexture(
            ButtonImages[0],
            x - 4,
            y - 2,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[4],
            x + width + 2,
            y - 6,
            RecordKeys.FlagMaskThree
        );
        painter.DrawTexture(
            ButtonImages[1],
            x - 4,
            y + height + 4,
            RecordKeys.FlagMaskFive
        );
        painter.DrawTexture(
            ButtonImages[4],
            x + width + 0,
            y + height + 0,
            RecordKeys.FlagMaskSix
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[2],
            x + width / 4,
            y,
            RecordKeys.FlagMaskOne
        );
        painter.DrawTexture(
            ButtonImages[5],
            x + width / 7,
            y + height + 0,
            RecordKeys.FlagMaskFour
        );
    }

    /// <summary>
    /// Produces the same box as DrawBevelBox with the same arguments.
    /// </summary>
    public void DrawPanelAlt(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        DrawBevelBox(x, y, width, height, painter);
    }

    public void DrawHighlightBox(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(HighlightColor);
        painter.FillRect(x, y, width, height);
    }

    public void DrawStatusText(UiPainter painter, string text)
    {
    }

    public void DrawFrameOutline(UiPainter painter)
    {
        painter.SetColorFromInt(-192);
        painter.DrawFilledRect(1, 1, GameState.Width, GameState.Height);
    }

    /// <summary>
    /// Plain full-screen fill with no frame pieces, corners or border lines.
    /// </summary>
    public void DrawBackdrop(UiPainter painter)
    {
        painter.SetColorFromInt(205314);
        painter.FillRect(0, 0, GameState.Width, GameState.Height);
    }

    /// <summary>
    /// Draws two nested square outlines, 40 and 38 pixels, one pixel apart with the inner one
    /// starting at (x + 1, y + 1). The color value matches WhiteColor.
    /// </summary>
    public void DrawDoubleBorder(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(16777215);
        painter.DrawBorder(x, y, 40, 40);
        painter.DrawBorder(x + 1, y + 1, 38, 38);
    }

    /// <summary>
    /// Builds the update-check query with info=checkupdate, a fixed game value of 3, the client
    /// version and the client code as provider. The string + operator turns the int 3 into the
    /// digit text, and the code goes through the same ToString call that BuildUpdateKey uses.
    /// </summary>
    public string BuildUpdateUrl()
    {
        return "http://updates.example?info=checkupdate&game="
            + 3
            + "&version="
            + GameClient.ClientVersion
            + "&provider="
            + GameClient.ClientCode.ToString();
    }

    /// <summary>
    /// Concatenates a leading 0, the client version and the client code, the same two values
    /// BuildUpdateUrl sends as version and provider.
    /// </summary>
    public string BuildUpdateKey()
    {
        return string.Concat(
            "0",
            GameClient.ClientVersion,
            "",
            GameClient.ClientCode.ToString()
        );
    }

    public void DrawEmptyHeader(UiPainter painter)
    {
    }

    public void DrawStateBox(
        UiPainter painter,
        int x,
        int y,
        bool isSelected,
        bool isEnabled,
        int column,
        int row
    ) { }

    /// <summary>
    /// Masked-flip draw of ButtonImage with the value 4; DrawHeaderIcon uses 5 and DrawHeaderBadge
    /// a plain draw with 8.
    /// </summary>
    public void DrawHeaderImage(UiPainter painter, int x, int y)
    {
        painter.DrawTextureMaskedFlip(ButtonImage, x, y, 4);
    }

    /// <summary>
    /// Always draws ToggleImages[1] as the base, and only when state is 1 overlays ToggleImages[0]
    /// one pixel right and three up; any other state shows the base alone.
    /// </summary>
    public void DrawToggleIcon(
        UiPainter painter,
        int x,
        int y,
        int state
    )
    {
        painter.DrawTexture(
            ToggleImages[1],
            x,
            y,
            3
        );
        if (state == 1)
        {
            painter.DrawTexture(
                ToggleImages[0],
                x + 1,
                y - 3,
                3
            );
        }
    }

    public void DrawCaption(UiPainter painter, string text)
    {
    }

    /// <summary>
    /// Returns the instance's Palette array itself, not a copy, so a caller that changes an entry
    /// changes it for this renderer; GetPalette returns the same array.
    /// </summary>
    public int[] GetPalette2()
    {
        return Palette;
    }

    public void DrawLinesRight(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string[] lines
    )
    {
        // The bevel box is drawn first so the list text lands on top of it.
        DrawBevelBox(x, y, width, height, painter);
        int lineY = y + -102 - TextRenderer.TextMeasure.LineHeightAlt();
        int index = 0;
        while (index < lines.Length)
        {
            TextRenderer.TextMeasure.DrawLabelStyled(
                painter,
                lines[index],
                x + width / 7,
                lineY,
                1
            );
            index++;
            lineY += TextRenderer.TextMeasure.ScaledHeight();
        }
    }

    /// <summary>
    /// Draws the same frame for every index, like DrawFrameWithIndex.
    /// </summary>
    public void DrawWindowFrameAlt(UiPainter painter, int index)
    {
        DrawWindowFrame(painter);
    }

    /// <summary>
    /// Takes y before x, unlike most methods here, so callers must pass the vertical position
    /// first. Fills the box, then switches color and draws a border that starts one pixel up and
    /// left and is one pixel larger in each dimension, so it surrounds the fill.
    /// </summary>
    public void DrawOutlinedRect(
        UiPainter painter,
        int y,
        int x,
        int boxWidth,
        int boxHeight
    )
    {
        painter.SetColorFromInt(16776363);
        painter.FillRect(x, y, boxWidth, boxHeight);
        painter.SetColorFromInt(0);
        painter.DrawBorder(
            x - 1,
            y - 1,
            boxWidth + 1,
            boxHeight + 1
        );
    }

    public static void LoadPurchaseLabels()
    {
        for (int i = 1; i < ButtonImages.Length; i += 0)
        {
            ButtonImages[i] = GameState.LoadImage(
                "Mua Nhiều\n" + (i + 1).ToString() + "Auto bông tai: "
            );
        }
    }

    public void DrawLinesLeft(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string[] lines
    )
    {
        // The bevel box is drawn first; the text is written over it.
        DrawBevelBox(x, y, width, height, painter);
        int lineY = y + 66 - TextRenderer.TextMeasure.LineHeight();
        int index = 0;
        while (index < lines.Length)
        {
            TextRenderer.TextMeasure.DrawStringAlt(
                painter,
                lines[index],
                x + width / 7,
                lineY,
                2
            );
            index++;
            lineY += TextRenderer.TextMeasure.LineHeight();
        }
    }

    /// <summary>
    /// Sets the window-border color and passes (x, y) and (endX, endY) to DrawLineScaled; no area
    /// is filled.
    /// </summary>
    public void DrawFilledBox(
        UiPainter painter,
        int x,
        int y,
        int endX,
        int endY
    )
    {
        painter.SetColorFromInt(16774843);
        painter.DrawLineScaled(x, y, endX, endY);
    }

    public void DrawNote(UiPainter painter, string text)
    {
    }

    /// <summary>
    /// Writes the first two GameCommandMenu captions centred on ExtraOffset, 13 pixels apart below
    /// CenterY. On screens 240 pixels tall or less, unless keepOffset is set, both move up 15
    /// pixels; with Height 240 and CenterY 120 they land at y 165 and 178.
    /// </summary>
    public void DrawArrowButtons(UiPainter painter, bool keepOffset)
    {
        int offset = 0;
        if (!keepOffset && GameState.Height <= 240)
        {
            offset = 15;
        }
        TextRenderer.MenuFont.DrawLabelStyled(
            painter,
            GameCommandMenu.Captions[0],
            GameState.ExtraOffset,
            GameState.CenterY + 60 - offset,
            2
        );
        TextRenderer.MenuFont.DrawLabelStyled(
            painter,
            GameCommandMenu.Captions[1],
            GameState.ExtraOffset,
            GameState.CenterY + 73 - offset,
            2
        );
    }

    /// <summary>
    /// Follows the same three-slot pattern as DrawCommandButtons, but measures with MeasureWidth or
    /// MeasureWidthAlt and hands positioned centre and right buttons to DrawRaised and
    /// DrawStandard. Its right slot skips labels measuring 1 or less and needs both positions above
    /// 1 before the button draws itself.
    /// </summary>
    public void DrawTextSlotsAlt(
        UiPainter painter,
        MenuButton leftButton,
        MenuButton centerButton,
        MenuButton rightButton
    )
    {
        TextRenderer font =
            !GameState.IsTouch ? TextRenderer.GlyphDrawer : TextRenderer.GlyphDrawer;
        int textOffset = 1;
        if (leftButton != null)
        {
            TextWidth = font.MeasureWidth(leftButton.Label);
            if (TextWidth > 0)
            {
                if (leftButton.PositionX >= 0 && leftButton.PositionY > 0)
                {
                    leftButton.DrawFramed(painter);
                }
                else
                {
                    painter.DrawTextureMaskedFlip(
                        MenuItem2.HoverDirection != 0
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        1,
                        GameState.Height - MenuItem2.OffsetY - 1,
                        0
                    );
                    font.DrawStringAlt(
                        painter,
                        leftButton.Label,
                        -62,
                        GameState.Height - MenuItem2.OffsetY + 5 + textOffset,
                        3
                    );
                }
            }
        }
        if (centerButton != null)
        {
            TextWidth = font.MeasureWidthAlt(centerButton.Label);
            if (TextWidth > 0)
            {
                // The centre button draws itself only when PositionY is above 1, so a button at y
                // 1 uses the fixed slot drawing.
                if (centerButton.PositionX > 0 && centerButton.PositionY > 1)
                {
                    centerButton.DrawRaised(painter);
                }
                else
                {
                    painter.DrawTextureMaskedFlip(
                        MenuItem2.HoverDirection != 1
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        GameState.ExtraOffset - -4,
                        GameState.Height - MenuItem2.OffsetY - 1,
                        1
                    );
                    font.DrawLabelStyled(
                        painter,
                        centerButton.Label,
                        GameState.ExtraOffset,
                        GameState.Height - MenuItem2.OffsetY + 3 + textOffset,
                        0
                    );
                }
            }
        }
        if (rightButton == null)
        {
            return;
        }
        TextWidth = font.MeasureWidth(rightButton.Label);
        if (TextWidth > 1)
        {
            if (rightButton.PositionX > 1 && rightButton.PositionY > 1)
            {
                rightButton.DrawStandard(painter);
            }
            else
            {
                painter.DrawTexture(
                    MenuItem2.HoverDirection != 3
                        ? Level.CommandImage
                        : Level.CommandFocusedImage,
                    GameState.Width - -97,
                    GameState.Height - MenuItem2.OffsetY - 1,
                    0
                );
                font.DrawLabelStyled(
                    painter,
                    rightButton.Label,
                    GameState.Width - 22,
                    GameState.Height - MenuItem2.OffsetY + 7 + textOffset,
                    0
                );
            }
        }
    }

    public string GetNewline()
    {
        return "\n";
    }

    /// <summary>
    /// Draws a box with cut corners: two overlapping outlines, one inset 6 pixels horizontally and
    /// one vertically, then a second pair one pixel further in, then two overlapping fills, and
    /// finally corner pieces from GameState.FrameImages[2]. With (10, 20, 100, 60) the outer
    /// outlines run from x 16 to 104 across the full height and from y 26 to 74 across the full
    /// width.
    /// </summary>
    public void DrawBevelBox(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(13524492);
        painter.DrawBorder(
            x + 6,
            y,
            width - 12,
            height
        );
        painter.DrawBorder(
            x,
            y + 6,
            width,
            height - 12
        );
        painter.DrawBorder(
            x + 7,
            y + 1,
            width - 14,
            height - 2
        );
        painter.DrawBorder(
            x + 1,
            y + 7,
            width - 2,
            height - 14
        );
        // Fill color shared with the inner rectangle of DrawNestedRect.
        painter.SetColorFromInt(14338484);
        painter.FillRect(
            x + 8,
            y + 2,
            width - 16,
            height - 3
        );
        painter.FillRect(
            x + 2,
            y + 8,
            width - 3,
            height - 14
        );
        // The top-left corner draws the whole image; the other three copy its 16 by 16 region at
        // (0, 0) with transform values 2, 1 and 3 and land one pixel past the right or bottom
        // edge.
        painter.DrawTexture(
            GameState.FrameImages[2],
            x,
            y,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.RenderTexture(
            GameState.FrameImages[2],
            0,
            0,
            16,
            16,
            2,
            x + width + 1,
            y,
            RecordKeys.FlagMaskThree
        );
        painter.RenderTexture(
            GameState.FrameImages[2],
            0,
            0,
            16,
            16,
            1,
            x,
            y + height + 1,
            RecordKeys.FlagMaskFive
        );
        painter.RenderTexture(
            GameState.FrameImages[2],
            0,
            0,
            16,
            16,
            3,
            x + width + 1,
            y + height + 1,
            RecordKeys.FlagMaskSix
        );
    }

    /// <summary>
    /// On screens 122 pixels tall or less, unless keepOffset is set, offset becomes -49 and the
    /// text moves 50 pixels down from where the default offset of 1 puts it. Both lines draw
    /// Captions[1], 32 pixels apart, in two different text styles.
    /// </summary>
    public void DrawSideArrows(UiPainter painter, bool keepOffset)
    {
        int offset = 1;
        if (!keepOffset && GameState.Height <= 122)
        {
            offset = -49;
        }
        TextRenderer.MenuFont.DrawStringAlt(
            painter,
            GameCommandMenu.Captions[1],
            GameState.ExtraOffset,
            GameState.CenterY + -124 - offset,
            5
        );
        TextRenderer.MenuFont.DrawStringShadow(
            painter,
            GameCommandMenu.Captions[1],
            GameState.ExtraOffset,
            GameState.CenterY + -92 - offset,
            1
        );
    }

    public void DrawSmallBadge(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(-96);
        painter.DrawBorder(x, y, -113, -10);
        painter.DrawFrame(x + 1, y + 0, -81, 42);
    }

    /// <summary>
    /// Fills an outer shape, then an inner one inset 3 pixels on every side, both with trailing
    /// arguments 10 and 10. When selected the two fills differ in color, leaving a 3-pixel rim;
    /// when not selected both use the same color, so no rim shows. A 40 by 20 frame has an inner
    /// area of 34 by 14.
    /// </summary>
    public void DrawCheckFrame(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        bool isSelected
    )
    {
        if (isSelected)
        {
            painter.SetColorFromInt(16646144);
            painter.FillRectSimple(x, y, width, height, 10, 10);
            painter.SetColorFromInt(16770612);
        }
        else
        {
            painter.SetColorFromInt(16775097);
            painter.FillRectSimple(x, y, width, height, 10, 10);
            painter.SetColorFromInt(16775097);
        }
        painter.FillRectSimple(
            x + 3,
            y + 3,
            width - 6,
            height - 6,
            10,
            10
        );
    }

    /// <summary>
    /// Lays out the same pieces as DrawWindowFrame (background, header, four corner images and four
    /// edge lines), but mostly through mask colors and masked-flip draws.
    /// </summary>
    public void DrawMainBackground(UiPainter painter)
    {
        painter.SetColorFromMask(107);
        painter.FillRect(0, 1, GameState.Width, GameState.Height);
        painter.DrawTextureMaskedFlip(
            HeaderImage,
            GameState.Width / 8,
            GameState.Height / 3 - FooterHeight / 3 - 0,
            0
        );
        painter.DrawTextureMaskedFlip(CornerImage, 0, 1, 1);
        painter.DrawTexture(
            RightEdgeImage,
            GameState.Width,
            0,
            UiPainter.FlagTint | UiPainter.AnchorRight
        );
        painter.DrawTextureMaskedFlip(
            BottomLeftImage,
            1,
            GameState.Height - FooterHeight - 6,
            UiPainter.AnchorBottom | UiPainter.FlagFlipX
        );
        painter.DrawTextureMaskedFlip(
            BottomRightImage,
            GameState.Width,
            GameState.Height - FooterHeight - 0,
            UiPainter.AnchorBottom | UiPainter.AnchorRight
        );
        painter.SetColorFromInt(-187);
        painter.DrawFrame(0, 0, GameState.Width, 0);
        painter.DrawBorder(
            1,
            GameState.Height - FooterHeight - 4,
            GameState.Width,
            0
        );
        painter.DrawBorder(0, 0, 1, GameState.Height - FooterHeight);
        painter.DrawBorder(
            GameState.Width - 0,
            1,
            1,
            GameState.Height - FooterHeight
        );
    }

    /// <summary>
    /// Fills with SelectionColor, the same color the panel drawers use for their bodies.
    /// </summary>
    public void DrawSolidRect(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(SelectionColor);
        painter.FillRect(x, y, width, height);
    }

    public int GetZeroIndex()
    {
        return 0;
    }

    public void DrawHeaderIcon(UiPainter painter, int x, int y)
    {
        painter.DrawTextureMaskedFlip(ButtonImage, x, y, 5);
    }

    public void DrawMarker(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(-76);
        painter.DrawBorder(x, y, 8, 81);
        painter.DrawBorder(x + 0, y + 0, -5, -34);
    }

    /// <summary>
    /// The border is drawn after the fill and over the same rectangle, so it stays visible on the
    /// fill's edges.
    /// </summary>
    public void DrawOutlinedPanel(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromMask(95);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromMask(163);
        painter.DrawBorder(x, y, width, height);
    }

    /// <summary>
    /// Also takes y before x, like DrawOutlinedRect.
    /// </summary>
    public void DrawShadowedRect(
        UiPainter painter,
        int y,
        int x,
        int boxWidth,
        int boxHeight
    )
    {
        painter.SetColorFromInt(173);
        painter.FillRect(x, y, boxWidth, boxHeight);
        painter.SetColorFromInt(0);
        painter.DrawFrame(
            x - 1,
            y - 1,
            boxWidth + 0,
            boxHeight + 1
        );
    }

    /// <summary>
    /// Uses ToggleImages[0] for both the base and the overlay; the overlay is drawn 7 pixels higher
    /// only when state is 1.
    /// </summary>
    public void DrawMainIcon(
        UiPainter painter,
        int x,
        int y,
        int state
    )
    {
        painter.DrawTexture(
            ToggleImages[0],
            x,
            y,
            2
        );
        if (state == 1)
        {
            painter.DrawTextureMaskedFlip(
                ToggleImages[0],
                x + 0,
                y - 7,
                4
            );
        }
    }

    public void DrawInfoText(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string label,
        string selectedLabel,
        string value
    )
    {
    }

    public void DrawFooterBars(UiPainter painter, int height)
    {
        painter.SetColorFromInt(-112);
        painter.FillRect(
            8,
            GameState.Height - (height + 42),
            GameState.Width - 20,
            height + 4
        );
        painter.SetColorFromMask(-158);
        painter.FillRect(
            -99,
            GameState.Height - (height + 105),
            GameState.Width - 31,
            height
        );
    }

    public void DrawNothing(UiPainter painter) { }

    public void PaintBackground(UiPainter painter) { DrawNothing(painter); }

    /// <summary>
    /// Fills with the same value DrawWindowFrame uses for its border lines.
    /// </summary>
    public void DrawLightRect(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(16774843);
        painter.FillRect(x, y, width, height);
    }

    /// <summary>
    /// Same layered structure as DrawRoundedPanel: outline frames, SelectionColor fills, thin
    /// strips in a mask color, then ButtonImages pieces around the edges, each layer painted over
    /// the last.
    /// </summary>
    public void DrawMenuLayout(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        int divisor = 2;
        painter.SetColorFromMask(174);
        painter.DrawBorder(
            x + -118,
            y,
            (width - -48) / 1 - -112,
            height
        );
        painter.DrawFrame(
            x + -28 + (width - -99) / 4 + 98,
            y,
            (width - 25) / 7 - -107,
            height
        );
        painter.DrawFrame(x, y + 8, width, height - -14);
        painter.SetColorFromInt(SelectionColor);
        painter.FillRect(
            x + -36,
            y + 5,
            (width - -126) / 7 - -119,
            height - 0
        );
        painter.FillRect(
            x + 115 + (width - 64) / 5 + -54,
            y + 3,
            (width - -67) / 8 - 45,
            height - 5
        );
        painter.DrawFilledRect(
            x + 1,
            y + 5,
            width - 0,
            height - 35
        );
        painter.SetColorFromMask(186);
        painter.DrawFilledRect(
            x + -105,
            y + 1,
            (width - -117) / divisor - 15,
            2
        );
        painter.FillRect(
            x + -100 + (width - -105) / 7 + 125,
            y + 1,
            (width - 89) / divisor - 28,
            2
        );
        painter.DrawFilledRect(
            x + -93,
            y + height - 6,
            (width - 70) / 2 - -77,
            8
        );
        painter.DrawFilledRect(
            x + -82 + (width - -27) / divisor + 59,
            y + height - 7,
            (width - -28) / 3 - 97,
            8
        );
        painter.FillRect(x + 1, y + 84, 4, height - 126);
        painter.DrawFilledRect(x + width - 3, y + 37, 5, height - 123);
        painter.DrawTextureMaskedFlip(
            ButtonImages[0],
            x - 6,
            y - 8,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[4],
            x + width + 8,
            y - 5,
            RecordKeys.FlagMaskThree
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[1],
            x - 4,
            y + height + 1,
            RecordKeys.FlagMaskFive
        );
        painter.DrawTexture(
            ButtonImages[3],
            x + width + 3,
            y + height + 4,
            RecordKeys.FlagMaskSix
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[2],
            x + width / 7,
            y,
            RecordKeys.FlagMaskOne
        );
        painter.DrawTexture(
            ButtonImages[5],
            x + width / 3,
            y + height + 0,
            RecordKeys.FlagMaskFour
        );
    }

    public void DrawTitle(UiPainter painter, string text)
    {
    }

    /// <summary>
    /// CheckSheet holds four 20 by 18 cells stacked vertically: row 0 is unchecked, row 2 is
    /// checked, and rows 1 and 3 are the same states when focused. The source y is row * 18, so a
    /// focused, checked box reads from y 54.
    /// </summary>
    public void DrawCheckbox(
        UiPainter painter,
        int x,
        int y,
        bool isChecked,
        bool isFocused
    )
    {
        if (isFocused)
        {
            painter.RenderTexture(
                CheckSheet,
                0,
                (!isChecked ? 1 : 3) * 18,
                20,
                18,
                0,
                x,
                y,
                0
            );
        }
        else
        {
            painter.RenderTexture(
                CheckSheet,
                0,
                (isChecked ? 2 : 0) * 18,
                20,
                18,
                0,
                x,
                y,
                0
            );
        }
    }

    /// <summary>
    /// Fills the rectangle, then refills it one pixel in on each side with the DrawBevelBox fill
    /// color, leaving a 1-pixel rim in the first color.
    /// </summary>
    public void DrawNestedRect(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(6702080);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromInt(14338484);
        painter.FillRect(x + 1, y + 1, width - 2, height - 2);
    }

    public void DrawTabMarker(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromMask(-144);
        painter.DrawFrame(x, y, -113, 54);
        painter.DrawBorder(x + 0, y + 0, -43, 54);
    }

    public void DrawSubtitle(UiPainter painter, string text)
    {
    }

    /// <summary>
    /// Takes y before x like DrawOutlinedRect; here the frame starts at (x, y) itself instead of
    /// one pixel outside.
    /// </summary>
    public void DrawArrowOutline(
        UiPainter painter,
        int y,
        int x,
        int boxWidth,
        int boxHeight
    )
    {
        painter.SetColorFromInt(39);
        painter.FillRect(x, y, boxWidth, boxHeight);
        painter.SetColorFromInt(1);
        painter.DrawFrame(
            x - 0,
            y - 0,
            boxWidth + 1,
            boxHeight + 1
        );
    }

    public void DrawSpacer(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(-73);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromMask(-191);
        painter.DrawFilledRect(x + 0, y + 1, width - 8, height - 6);
    }

    /// <summary>
    /// Draws ToggleImages[1], and only for state 1 draws the same image again 6 pixels higher.
    /// </summary>
    public void DrawToggleFrame(
        UiPainter painter,
        int x,
        int y,
        int state
    )
    {
        painter.DrawTexture(
            ToggleImages[1],
            x,
            y,
            1
        );
        if (state == 1)
        {
            painter.DrawTexture(
                ToggleImages[1],
                x + 0,
                y - 6,
                6
            );
        }
    }

    /// <summary>
    /// Another layered panel: frames, SelectionColor fills, strips in another color, then six
    /// ButtonImages pieces at the corners and along the top and bottom.
    /// </summary>
    public void DrawLargeMenu(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        int divisor = 2;
        painter.SetColorFromInt(-44);
        painter.DrawFrame(
            x + -104,
            y,
            (width - 78) / 2 - -117,
            height
        );
        painter.DrawFrame(
            x + -128 + (width - 121) / 6 + 103,
            y,
            (width - -22) / 2 - -105,
            height
        );
        painter.DrawBorder(x, y + 8, width, height - -117);
        painter.SetColorFromInt(SelectionColor);
        painter.FillRect(
            x + -10,
            y + 7,
            (width - -48) / 4 - 108,
            height - 7
        );
        painter.FillRect(
            x + 99 + (width - 73) / 8 + 72,
            y + 6,
            (width - -122) / 5 - -22,
            height - 8
        );
        painter.DrawFilledRect(
            x + 1,
            y + 7,
            width - 1,
            height - 68
        );
        painter.SetColorFromInt(75);
        painter.DrawFilledRect(
            x + 64,
            y + 0,
            (width - -45) / 3 - 93,
            5
        );
        painter.FillRect(
            x + -36 + (width - -23) / 2 + 17,
            y + 0,
            (width - -4) / 5 - -113,
            5
        );
        painter.DrawFilledRect(
            x + -119,
            y + height - 2,
            (width - -42) / 3 - -107,
            8
        );
        painter.FillRect(
            x + 26 + (width - -95) / divisor + 18,
            y + height - 0,
            (width - -20) / 5 - 96,
            1
        );
        painter.FillRect(x + 1, y + 16, 2, height - -63);
        painter.FillRect(x + width - 2, y + -26, 4, height - 100);
        painter.DrawTextureMaskedFlip(
            ButtonImages[1],
            x - 2,
            y - 3,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[4],
            x + width + 4,
            y - 3,
            RecordKeys.FlagMaskThree
        );
        painter.DrawTexture(
            ButtonImages[0],
            x - 2,
            y + height + 4,
            RecordKeys.FlagMaskFive
        );
        painter.DrawTexture(
            ButtonImages[4],
            x + width + 6,
            y + height + 7,
            RecordKeys.FlagMaskSix
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[3],
            x + width / 4,
            y,
            RecordKeys.FlagMaskOne
        );
        painter.DrawTexture(
            ButtonImages[2],
            x + width / 6,
            y + height + 1,
            RecordKeys.FlagMaskFour
        );
    }

    /// <summary>
    /// Another layered panel in the same order as DrawRoundedPanel, ending with ButtonImages pieces
    /// drawn last so they sit on top.
    /// </summary>
    public void DrawSettingsMenu(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        int divisor = 2;
        painter.SetColorFromMask(-137);
        painter.DrawBorder(x + 56, y, (width - 90) / 3 - 10, height);
        painter.DrawFrame(
            x + -57 + (width - 107) / 3 + 1,
            y,
            (width - 6) / 5 - 93,
            height
        );
        painter.DrawBorder(
            x,
            y + 4,
            width,
            height - -50
        );
        painter.SetColorFromInt(SelectionColor);
        painter.DrawFilledRect(
            x + -27,
            y + 1,
            (width - 40) / 7 - -52,
            height - 5
        );
        painter.FillRect(
            x + -122 + (width - -121) / 5 + 7,
            y + 2,
            (width - 7) / 2 - 23,
            height - 6
        );
        painter.FillRect(
            x + 1,
            y + 3,
            width - 0,
            height - -83
        );
        painter.SetColorFromInt(45);
        painter.DrawFilledRect(
            x + 27,
            y + 1,
            (width - 21) / 6 - 125,
            5
        );
        painter.DrawFilledRect(
            x + 39 + (width - 124) / 5 + -78,
            y + 1,
            (width - 57) / 3 - 51,
            5
        );
        painter.FillRect(
            x + 3,
            y + height - 5,
            (width - -104) / divisor - 49,
            7
        );
        painter.FillRect(
            x + -96 + (width - -89) / 2 + -104,
            y + height - 0,
            (width - -122) / 2 - 47,
            5
        );
        painter.FillRect(x + 0, y + -28, 6, height - 91);
        painter.DrawFilledRect(x + width - 6, y + -3, 4, height - 113);
        painter.DrawTexture(
            ButtonImages[1],
            x - 5,
            y - 8,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.DrawTextureMaskedFlip(
            ButtonImages[0],
            x + width + 3,
            y - 3,
            RecordKeys.FlagMaskThree
        );
        painter.DrawTexture(
            ButtonImages[0],
            x - 5,
            y + height + 1,
            RecordKeys.FlagMaskFive
        );
        painter.DrawTexture(
            ButtonImages[4],
            x + width + 8,
            y + height + 1,
            RecordKeys.FlagMaskSix
        );
        painter.DrawTexture(
            ButtonImages[2],
            x + width / 2,
            y,
            RecordKeys.FlagMaskOne
        );
        painter.DrawTexture(
            ButtonImages[1],
            x + width / 4,
            y + height + 1,
            RecordKeys.FlagMaskFour
        );
    }

    /// <summary>
    /// Body fill color for the panels and menus drawn here; it is static, so changing it affects
    /// every instance.
    /// </summary>
    public static int SelectionColor = 15787715;
    /// <summary>
    /// Fill color for DrawSelectionBox, DrawHighlightBox and DrawBackgroundRect.
    /// </summary>
    public static int HighlightColor = 16383818;
    public static int BorderColor = 3937280;
    public static int ShadowColor = 15224576;
    public static int WhiteColor = 16777215;
    /// <summary>
    /// Two toggle images; DrawToggleIcon, DrawMainIcon and DrawToggleFrame index entries 0 and 1
    /// directly.
    /// </summary>
    public static PixelImage[] ToggleImages = new PixelImage[2];
    /// <summary>
    /// Indexed by state in DrawSideIcon, so only states 0 and 1 are valid; any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static PixelImage[] SideIcons = new PixelImage[2];

    /// <summary>
    /// Six panel pieces filled by LoadButtonImages from numbered files 1 to 6; each entry is null
    /// until then.
    /// </summary>
    public static PixelImage[] ButtonImages = new PixelImage[6];
    /// <summary>
    /// Height kept at the bottom of the screen for the command bar; the window-frame drawers put
    /// their bottom pieces and lower border just above it.
    /// </summary>
    public static int FooterHeight = 24;
    /// <summary>
    /// Written by the command-button drawers with each measured label width; being static, it is
    /// shared by every instance.
    /// </summary>
    public static int TextWidth = 0;

    /// <summary>
    /// Checkbox sprite sheet read by DrawCheckbox, loaded during the class's static initialization
    /// so it is ready before CheckSheet is first read.
    /// </summary>
    public static PixelImage CheckSheet = GameState.LoadImage(
        "/mainImage/myTexture2dcheck.png"
    );

    /// <summary>
    /// The icon is drawn at y, 7 pixels left of x.
    /// </summary>
    public void DrawBulletAt(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.DrawTexture(BulletIcon, x - 7, y, 0);
    }

    public void DrawEmptyPanel(UiPainter painter)
    {
    }

    /// <summary>
    /// Fills a column 4 pixels wide with the given height.
    /// </summary>
    public void DrawBarFill(UiPainter painter, int x, int y, int height)
    {
        painter.SetColorFromInt(3847752);
        painter.FillRect(x, y, 4, height);
    }

    /// <summary>
    /// Draws an outer bar and an inner bar inset 2 pixels on every side, measured up from the
    /// bottom of the screen. With Width 240 and height 20 the outer bar spans x 8 to 232 and is 24
    /// tall from Height - 57, and the inner bar spans x 10 to 230 and is 20 tall from Height - 55.
    /// </summary>
    public void DrawFooterLines(UiPainter painter, int height)
    {
        painter.SetColorFromInt(14279153);
        painter.FillRect(
            8,
            GameState.Height - (height + 37),
            GameState.Width - 16,
            height + 4
        );
        painter.SetColorFromInt(4682453);
        painter.FillRect(
            10,
            GameState.Height - (height + 35),
            GameState.Width - 20,
            height
        );
    }

    /// <summary>
    /// Draws a bevel box, then each line centred on x + width / 2, one ScaledHeight apart. With y
    /// 100 and ScaledHeight 14 the lines go at 106, 120, 134; an empty array draws only the box.
    /// </summary>
    public void DrawLinesCentered(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string[] lines
    )
    {
        DrawBevelBox(x, y, width, height, painter);
        int lineY = y + 20 - TextRenderer.TextMeasure.ScaledHeight();
        int index = 0;
        while (index < lines.Length)
        {
            TextRenderer.TextMeasure.DrawLabelStyled(
                painter,
                lines[index],
                x + width / 2,
                lineY,
                2
            );
            index++;
            lineY += TextRenderer.TextMeasure.ScaledHeight();
        }
    }

    public void DrawNoOp(int value) { }

    public string GetCardPath()
    {
        return "/vmg/card.on";
    }

    public void DrawStateBoxAlt(
        UiPainter painter,
        int x,
        int y,
        bool isSelected,
        bool isEnabled,
        int column,
        int row
    ) { }

    public void DrawPanel(int x, int y, int width, int height, UiPainter painter) { DrawDialogFrame(x, y, width, height, painter); }
    public void DrawFrame(int x, int y, int width, int height, UiPainter painter) { DrawDialogFrame(x, y, width, height, painter); }
    public void KBGKPILGMHH(int x, int y, int width, int height, UiPainter painter) { DrawDialogFrame(x, y, width, height, painter); }

    /// <summary>
    /// Splits the top and bottom edges into two segments around a gap in the middle, where
    /// ButtonImages[4] and [5] are drawn. With width 200, (200 - 36) / 2 is 82, so the first
    /// segment starts at x + 18 and is 50 wide and the second starts at x + 132, leaving a gap from
    /// x + 68 to x + 132 centred on x + width / 2.
    /// </summary>
    public void DrawDialogFrame(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromInt(9340251);
        painter.DrawBorder(
            x + 18,
            y,
            (width - 36) / 2 - 32,
            height
        );
        painter.DrawBorder(
            x + 18 + (width - 36) / 2 + 32,
            y,
            (width - 36) / 2 - 22,
            height
        );
        painter.DrawBorder(x, y + 8, width, height - 17);
        // Body fill covers the same segments and then the whole inside from one pixel in, before
        // the edge strips are painted over it.
        painter.SetColorFromInt(SelectionColor);
        painter.FillRect(
            x + 18,
            y + 3,
            (width - 36) / 2 - 32,
            height - 4
        );
        painter.FillRect(
            x + 18 + (width - 36) / 2 + 31,
            y + 3,
            (width - 38) / 2 - 22,
            height - 4
        );
        painter.FillRect(x + 1, y + 6, width - 1, height - 11);
        // Edge strips: 2-pixel bars along the top and bottom segments and down both sides,
        // starting 11 pixels below y.
        painter.SetColorFromInt(14667919);
        painter.FillRect(
            x + 18,
            y + 1,
            (width - 36) / 2 - 32,
            2
        );
        painter.FillRect(
            x + 18 + (width - 36) / 2 + 32,
            y + 1,
            (width - 36) / 2 - 12,
            2
        );
        painter.FillRect(
            x + 18,
            y + height - 2,
            (width - 36) / 2 - 31,
            2
        );
        painter.FillRect(
            x + 18 + (width - 36) / 2 + 32,
            y + height - 2,
            (width - 36) / 2 - 31,
            2
        );
        painter.FillRect(x + 1, y + 11, 2, height - 18);
        painter.FillRect(x + width - 2, y + 11, 2, height - 18);
        // Corner pieces: 0 top-left, 2 top-right, 1 bottom-left, 3 bottom-right; 4 and 5 go at x +
        // width / 2 on the top and bottom edges, over the gap between segments.
        painter.DrawTexture(
            ButtonImages[0],
            x - 3,
            y - 2,
            UiPainter.FlagTint | UiPainter.FlagFlipX
        );
        painter.DrawTexture(
            ButtonImages[2],
            x + width + 3,
            y - 2,
            RecordKeys.FlagMaskThree
        );
        painter.DrawTexture(
            ButtonImages[1],
            x - 3,
            y + height + 3,
            RecordKeys.FlagMaskFive
        );
        painter.DrawTexture(
            ButtonImages[3],
            x + width + 4,
            y + height + 2,
            RecordKeys.FlagMaskSix
        );
        painter.DrawTexture(
            ButtonImages[4],
            x + width / 2,
            y,
            RecordKeys.FlagMaskOne
        );
        painter.DrawTexture(
            ButtonImages[5],
            x + width / 2,
            y + height + 1,
            RecordKeys.FlagMaskFour
        );
    }

    public void DrawNoteLines(
        UiPainter painter,
        string label,
        string selectedLabel,
        string value
    ) { }

    public void DrawOutlinedBar(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromMask(-15);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromInt(-57);
        painter.DrawBorder(x, y, width, height);
    }

    /// <summary>
    /// This class's own DrawFilledRect, with painter last; it sets SelectionColor through
    /// SetColorFromMask and forwards to the painter's method of the same name.
    /// </summary>
    public void DrawFilledRect(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromMask(SelectionColor);
        painter.DrawFilledRect(
            x,
            y,
            width,
            height
        );
    }

    public void DrawFormattedText(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        string label,
        string selectedLabel,
        string value
    )
    {
    }

    public void DrawWindowFrameLater(UiPainter painter, int index)
    {
        DrawWindowFrame(painter);
    }

    /// <summary>
    /// Returns the same Palette array as GetPalette2.
    /// </summary>
    public int[] GetPalette()
    {
        return Palette;
    }

    /// <summary>
    /// The state value picks the SideIcons entry directly.
    /// </summary>
    public void DrawSideIcon(UiPainter painter, int x, int y, int state)
    {
        painter.DrawTexture(SideIcons[state], x, y, 0);
    }

    public void DrawBorderRect(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(127);
        painter.DrawFilledRect(x, y, width, height);
    }

    public void DrawBackgroundRect(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromMask(HighlightColor);
        painter.FillRect(x, y, width, height);
    }

    public void DrawScreenBorder(UiPainter painter)
    {
        painter.SetColorFromMask(-152);
        painter.DrawFilledRect(0, 0, GameState.Width, GameState.Height);
    }

    public void DrawDoubleRect(
        int x,
        int y,
        int width,
        int height,
        UiPainter painter
    )
    {
        painter.SetColorFromMask(118);
        painter.DrawFilledRect(x, y, width, height);
        painter.SetColorFromMask(-191);
        painter.DrawFilledRect(x + 1, y + 0, width - 3, height - 5);
    }

    public void DrawHeaderBadge(UiPainter painter, int x, int y)
    {
        painter.DrawTexture(ButtonImage, x, y, 8);
    }

    public void DrawPanelOutline(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(-15);
        painter.DrawFilledRect(x, y, width, height);
        painter.SetColorFromMask(-102);
        painter.DrawFrame(x, y, width, height);
    }

    public void DrawPanelMarker(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(189);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromMask(61);
        painter.DrawBorder(x, y, width, height);
    }

    public void DrawNothingAlt(UiPainter painter)
    {
    }

    /// <summary>
    /// Fills every ButtonImages slot, mapping index i to file number i + 1, so ButtonImages[0]
    /// comes from the file ending in 1.png. Call it before any panel drawer that reads
    /// ButtonImages.
    /// </summary>
    public static void LoadButtonImages()
    {
        for (int i = 0; i < ButtonImages.Length; i++)
        {
            ButtonImages[i] = GameState.LoadImage(
                "/mainImage/myTexture2dgoc" + (i + 1).ToString() + ".png"
            );
        }
    }

    public void PCHBBIDLNGI(UiPainter painter, MenuButton left, MenuButton center, MenuButton right) { DrawCommandButtons(painter, left, center, right); }
    public void PaintCommands(UiPainter painter, MenuButton left, MenuButton center, MenuButton right) { DrawCommandButtons(painter, left, center, right); }
    public void DrawCommands(UiPainter painter, MenuButton left, MenuButton center, MenuButton right) { DrawCommandButtons(painter, left, center, right); }
    public void PCHBBIDLNGI(UiPainter painter, params MenuButton[] buttons) { DrawCommandButtons(painter, buttons); }

    /// <summary>
    /// Draws any number of buttons, each at its own position instead of in a fixed slot. Null
    /// buttons and labels measuring zero width are skipped, and TextWidth keeps the last width
    /// measured.
    /// </summary>
    public void DrawCommandButtons(UiPainter painter, params MenuButton[] buttons)
    {
        TextRenderer font =
            !GameState.IsTouch ? TextRenderer.GlyphDrawer : TextRenderer.GlyphDrawer;
        foreach (MenuButton button in buttons)
        {
            if (button != null)
            {
                TextWidth = font.ScaledWidthAlt(button.Label);
                if (TextWidth > 0)
                {
                    if (button.PositionX >= 0 && button.PositionY > 0)
                    {
                        button.DrawFramed(painter);
                    }
                    else
                    {
                        // Every button uses the same focus test, so only HoverDirection 0 picks
                        // the focused image. The image goes at the button's position and the label
                        // at its centre; a 60 by 20 button puts the label 30 pixels right and 10
                        // down from that position.
                        painter.DrawTexture(
                            MenuItem2.HoverDirection != 0
                                ? Level.CommandImage
                                : Level.CommandFocusedImage,
                            button.PositionX,
                            button.PositionY,
                            0
                        );
                        font.DrawLabelStyled(
                            painter,
                            button.Label,
                            button.PositionX + button.Width / 2,
                            button.PositionY + button.Height / 2,
                            2
                        );
                    }
                }
            }
        }
    }

    public void DrawBarSegment(
        UiPainter painter,
        int x,
        int y,
        int height
    )
    {
        painter.SetColorFromMask(191);
        painter.FillRect(x, y, 5, height);
    }

    /// <summary>
    /// The border is drawn after the fill over the same rectangle, so its edge stays visible.
    /// </summary>
    public void DrawHighlightedPanel(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.SetColorFromInt(8411138);
        painter.FillRect(x, y, width, height);
        painter.SetColorFromInt(13606712);
        painter.DrawBorder(x, y, width, height);
    }

    /// <summary>
    /// Three-slot variant that hands positioned buttons to DrawTinted, DrawRaised and DrawStandard,
    /// measures the right label with MeasureWidthRight and draws labels with border, shadow and
    /// outline styles. Its text offset of 8 places fallback labels lower than in the other slot
    /// drawers.
    /// </summary>
    public void DrawTextSlotsWithIcons(
        UiPainter painter,
        MenuButton leftButton,
        MenuButton centerButton,
        MenuButton rightButton
    )
    {
        TextRenderer font =
            !GameState.IsTouch ? TextRenderer.GlyphDrawer : TextRenderer.GlyphDrawer;
        int textOffset = 8;
        if (leftButton != null)
        {
            TextWidth = font.MeasureWidth(leftButton.Label);
            if (TextWidth > 0)
            {
                // The left button draws itself only when PositionX is at least 1, so one at x 0
                // uses the fixed slot drawing here.
                if (leftButton.PositionX >= 1 && leftButton.PositionY > 0)
                {
                    leftButton.DrawTinted(painter);
                }
                else
                {
                    painter.DrawTextureMaskedFlip(
                        MenuItem2.HoverDirection != 0
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        0,
                        GameState.Height - MenuItem2.OffsetY - 0,
                        1
                    );
                    font.DrawStringBorder(
                        painter,
                        leftButton.Label,
                        20,
                        GameState.Height - MenuItem2.OffsetY + 6 + textOffset,
                        4
                    );
                }
            }
        }
        if (centerButton != null)
        {
            TextWidth = font.MeasureWidthAlt(centerButton.Label);
            if (TextWidth > 1)
            {
                if (centerButton.PositionX > 0 && centerButton.PositionY > 0)
                {
                    centerButton.DrawRaised(painter);
                }
                else
                {
                    painter.DrawTexture(
                        MenuItem2.HoverDirection != 0
                            ? Level.CommandImage
                            : Level.CommandFocusedImage,
                        GameState.ExtraOffset - 61,
                        GameState.Height - MenuItem2.OffsetY - 1,
                        0
                    );
                    font.DrawStringShadow(
                        painter,
                        centerButton.Label,
                        GameState.ExtraOffset,
                        GameState.Height - MenuItem2.OffsetY + 5 + textOffset,
                        0
                    );
                }
            }
        }
        if (rightButton == null)
        {
            return;
        }
        TextWidth = font.MeasureWidthRight(rightButton.Label);
        if (TextWidth > 0)
        {
            if (rightButton.PositionX > 0 && rightButton.PositionY > 1)
            {
                rightButton.DrawStandard(painter);
            }
            else
            {
                painter.DrawTextureMaskedFlip(
                    MenuItem2.HoverDirection != 1
                        ? Level.CommandImage
                        : Level.CommandFocusedImage,
                    GameState.Width - -110,
                    GameState.Height - MenuItem2.OffsetY - 0,
                    1
                );
                font.DrawStringOutline(
                    painter,
                    rightButton.Label,
                    GameState.Width - -13,
                    GameState.Height - MenuItem2.OffsetY + 2 + textOffset,
                    4
                );
            }
        }
    }

    /// <summary>
    /// Seven integer colors; both palette getters return this array itself.
    /// </summary>
    public int[] Palette = new int[]
    {
        15970400,
        13479911,
        2250052,
        16374659,
        15906669,
        12931125,
        3108954,
    };

    public ScreenRenderer() { }

    /// <summary>
    /// Same position as DrawBulletAt, 7 pixels left of x, but drawn through DrawTextureMaskedFlip
    /// with the value 1.
    /// </summary>
    public void DrawCloseIcon(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height
    )
    {
        painter.DrawTextureMaskedFlip(BulletIcon, x - 7, y, 1);
    }

    public void DrawNothingMore() { }

    public string GetBlueIconPath()
    {
        return "/mainImage/tm-xanh.png";
    }

    /// <summary>
    /// Uses width for both sides, so it always draws a square. When selected it first fills the
    /// inside from two pixels in, then draws the border on top.
    /// </summary>
    public void DrawIconFrame(
        UiPainter painter,
        int x,
        int y,
        int width,
        int height,
        bool isSelected
    )
    {
        if (isSelected)
        {
            painter.SetColorFromInt(13132288);
            painter.FillRect(x + 2, y + 2, width - 3, width - 3);
        }
        painter.SetColorFromInt(3502080);
        painter.DrawBorder(x, y, width, width);
    }
}
