/*
 * Holds an editable string with a caret index and a horizontal scroll offset, and turns key codes
 * from a phone keypad or a keyboard into edits. HandleTextKey and HandleKeypadKey send digit keys
 * to HandleMultiTapKey, which cycles through that key's character string while a tap timer runs.
 * They send other printable codes to InsertChar. Each edit refreshes the masked password copy and
 * the scroll offset. UpdateTimersSlow runs once per tick: it counts down the tap and caret timers,
 * copies text back from the native keyboard and ends a pending tone edit. DrawInputField reads the
 * same state to draw the frame, the text or hint, and the blinking caret. ActiveInstance,
 * NativeKeyboard, CaseMode and lastKeyCode are static, so every instance shares that key state.
 */
using System;
using UnityEngine;
using KeyboardType = UnityEngine.TouchScreenKeyboardType;

/// <summary>
/// Represents a text-input box.
/// </summary>
public class TextInputField : IValueNotifier
{
    /// <summary>
    /// Whether this TextBox has input focus.
    /// </summary>
    public bool IsActive;

    /// <summary>
    /// The X-coordinate of this TextBox on the canvas.
    /// </summary>
    public int PosX;

    /// <summary>
    /// The Y-coordinate of this TextBox on the canvas.
    /// </summary>
    public int PosY;

    /// <summary>
    /// The width of this TextBox, and the width that text is drawn at.
    /// </summary>
    public int Width;

    /// <summary>
    /// The height of this TextBox, and the height that text is drawn at.
    /// </summary>
    public int Height;

    /// <summary>
    /// When true, HandleTextKey ignores the left and right keys for caret movement; typing and
    /// backspace still work.
    /// </summary>
    public bool IsReadOnly;

    public bool IsDisabled;

    /// <summary>
    /// Value of the left keyboard key.
    /// </summary>
    public const sbyte KeyLeft = 14;

    /// <summary>
    /// Value of the right keyboard key.
    /// </summary>
    public const sbyte KeyRight = 15;

    /// <summary>
    /// Value of the delete key.
    /// </summary>
    public const sbyte KeyBackspace = 19;

    /// <summary>
    /// Caret position within the text.
    /// </summary>
    private int cursorIndex;

    /// <summary>
    /// General time tracker.
    /// </summary>
    private int tickCounter;

    /// <summary>
    /// Horizontal scroll offset of the text.
    /// </summary>
    private int scrollOffset;
    /// <summary>
    /// Ticks left before the current multi-tap character is committed. While it is positive,
    /// pressing the same key again replaces the last character, and password mode shows that
    /// character in clear.
    /// </summary>
    private int tapTimer;
    /// <summary>
    /// Position inside the pressed key's character string; it returns to 0 when the tap timer
    /// expires or a non-key code arrives.
    /// </summary>
    private int tapCharIndex;

    /// <summary>
    /// Extra right margin, shared by all fields, that UpdateScrollOffset subtracts when it fits the
    /// text to the box.
    /// </summary>
    public static int TextPadding;

    /// <summary>
    /// Stamped whenever focus changes or the case mode cycles.
    /// </summary>
    public static long LastInputTime;

    /// <summary>
    /// Keeps track of the TextBox currently being typed in.
    /// </summary>
    public static TextInputField ActiveInstance;

    /// <summary>
    /// Set to true only by the constructor that takes an initial value, maximum length and mode.
    /// </summary>
    public bool IsPreset;
    public string Placeholder;

    /// <summary>
    /// Built in InitializeResources with this field as its listener and id 0x3E8, the same 1000
    /// that Notify answers with a backspace.
    /// </summary>
    public MenuButton EventRelay;
    /// <summary>
    /// Notified on every timer tick for as long as the native keyboard reports done, not once per
    /// completion.
    /// </summary>
    public MenuButton CompletionHandler;

    /// <summary>
    /// Stored by the MenuItem2 constructor.
    /// </summary>
    private MenuItem2 menuItem;
    /// <summary>
    /// Ticks that HandleBackKey must wait between deletes; only the PC branch of the timer counts
    /// it down.
    /// </summary>
    private int backspaceCooldown;
    private int reserved;

    /// <summary>
    /// Static key code that starts or advances a tone mark in ModeText; it is reached only when the
    /// direct-key branch has not already taken the code.
    /// </summary>
    public static int ToneKeyCode;
    /// <summary>
    /// Index in ToneCharacters of the unmarked vowel that CycleToneMark found.
    /// </summary>
    private int toneBaseIndex;
    /// <summary>
    /// Offset from toneBaseIndex, 0 to 5, selecting the current tone form.
    /// </summary>
    private int toneStep;
    /// <summary>
    /// Time of the last tone key, in tenths of a second (Environment.TickCount / 100).
    /// </summary>
    private long lastToneTime;

    /// <summary>
    /// Sprite sheet used to draw the input box frame.
    /// </summary>
    public static PixelImage KeyboardTexture;
    public int MarginLeft;
    public int MarginTop;
    /// <summary>
    /// Reset to true on every timer tick; the caret is drawn only while it is true.
    /// </summary>
    public bool ShowCursor;
    /// <summary>
    /// One platform keyboard shared by all fields. SetFocus opens it, the timers copy its text into
    /// the active field, and edits write the field's text back to it.
    /// </summary>
    public static TouchScreenKeyboard NativeKeyboard;
    /// <summary>
    /// When null, DrawInputField builds the frame from KeyboardTexture pieces; otherwise it draws
    /// this image and uses the other text path.
    /// </summary>
    private PixelImage backgroundImage;
    
    /// <summary>
    /// Recomputes scrollOffset from MeasureWidth values so the caret stays inside the box, and
    /// always leaves the offset at zero or below.
    /// </summary>
    public void UpdateScrollOffset()
    {
        // Nothing happens until a display string and the TextMeasure renderer exist.
        if (displayText != null && TextRenderer.TextMeasure != null)
        {
            // Password mode measures the asterisk copy, so the caret lines up with what is
            // actually drawn.
            if (inputMode == ModePassword)
            {
                displayText = maskedText;
            }
            else
            {
                displayText = text;
            }

            // When the text is scrolled left and its end would leave a gap before the right edge,
            // the offset is pulled back. Example: Width 200, TextPadding 0, text value 150, offset
            // -80 gives 70 < 183, so the offset becomes 200-10-150 = 40, which the clamp below
            // then turns into 0.
            if (scrollOffset < 0
                && TextRenderer.TextMeasure.MeasureWidth(displayText)
                    + scrollOffset < Width - InnerPadding - 13 - TextPadding)
            {
                scrollOffset = Width - 10 - TextPadding
                        - TextRenderer.TextMeasure.MeasureWidth(displayText);
            }

            // If the caret's prefix puts it at or left of the box start, the text is shifted so
            // the caret lands 40 inside the left edge.
            if (scrollOffset + TextRenderer.TextMeasure.MeasureWidth(
                displayText.Substring(0, cursorIndex)) <= 0)
            {
                scrollOffset = -TextRenderer.TextMeasure.MeasureWidth(
                                    displayText.Substring(0, cursorIndex));
                scrollOffset += 40;
            }
            else if (scrollOffset + TextRenderer.TextMeasure.MeasureWidth(
                   displayText.Substring(0, cursorIndex)) >= Width
                       - 12 - TextPadding)
            {
                scrollOffset = Width - 10 - TextPadding
                                - TextRenderer.TextMeasure.MeasureWidth(
                                displayText.Substring(0, cursorIndex)) - 2 * InnerPadding;
            }

            // A positive offset would draw the text start right of its origin, so the offset is
            // clamped to 0.
            if (scrollOffset > 0)
            {
                scrollOffset = 0;
            }
        }
    }

    /// <summary>
    /// Replaces the whole value and puts the caret at its end. A null value leaves the field
    /// unchanged.
    /// </summary>
    public void SetText(string value)
    {
        if (value != null)
        {
            // Uses the same reset value as the rest of the file, so the next key press is not
            // taken as a repeat tap on the previous key.
            lastKeyCode = -1984;
            tapTimer = 0;
            tapCharIndex = 0;
            this.text = value;
            displayText = value;

            if (value == string.Empty)
            {
                // An empty value also calls KeyboardHelper.DisableKeyboardRequest05.
                KeyboardHelper.DisableKeyboardRequest05();
            }

            // The masked copy must be rebuilt before the scroll update, because UpdateScrollOffset
            // measures it in password mode.
            UpdateMaskedText();

            cursorIndex = value.Length;

            UpdateScrollOffset();
        }
    }

    public void ClearNativeKeyboard()
    {
        if (NativeKeyboard != null)
        {
            NativeKeyboard.text = string.Empty;
        }
    }

    public void SetInputMode(int mode)
    {
        inputMode = mode;
        SetMaxLengthInternal(maxLength);
    }

    /// <summary>
    /// Only password mode touches maskedText; in other modes it keeps its last value and is not
    /// read.
    /// </summary>
    private void UpdateMaskedText()
    {
        if (inputMode == ModePassword)
        {
            maskedText = string.Empty;
            // One asterisk per character: "abc" becomes "***".
            for (int i = 0; i < text.Length; i++)
            {
                maskedText += "*";
            }
            // While a multi-tap is pending, the character just before the caret is shown in clear
            // so the user can see which letter is selected. With text "abc", caret 3 and tapTimer
            // > 0, the result is "**c".
            if (tapTimer > 0 && cursorIndex > 0)
            {
                maskedText = maskedText.Substring(0, cursorIndex - 1)
                    + text[cursorIndex - 1].ToString()
                    + maskedText.Substring(cursorIndex);
            }
        }
    }

    /// <summary>
    /// Counterpart of HandleTextKey for a second set of key codes. It routes codes to backspace,
    /// direct insert, tone cycling, multi-tap or caret handling in the same order.
    /// </summary>
    public bool HandleKeypadKey(int keyCode)
    {
        if (Main.isPC && keyCode == 112)
        {
            HandleBackKey(-92);
            return true;
        }

        // These three codes delete the character before the caret with no cooldown.
        if (keyCode == 2 || keyCode == -59 || keyCode == 9)
        {
            Backspace();
            return false;
        }

        // With AcceptDirectKeys set, every code from 81 up is inserted as a character and goes no
        // further.
        if (AcceptDirectKeys && keyCode >= 81)
        {
            InsertChar(keyCode);
            return false;
        }

        if (keyCode == ToneKeyCode && inputMode == ModeText)
        {
            CycleToneMark();
            return false;
        }

        if (keyCode == -66)
        {
            keyCode = 46;
        }

        if (keyCode == -33)
        {
            keyCode = -8;
        }

        if (keyCode >= -60 && keyCode <= 112)
        {
            if (inputMode == ModeText || inputMode == ModePassword
                || inputMode == ModeAlphanumeric)
            {
                HandleMultiTapKey(keyCode);
            }
            else if (inputMode == ModeNumberPad)
            {
                InsertChar(keyCode);
                tapTimer = 1;
            }
        }
        else
        {
            // Any code outside the key range ends a pending multi-tap, so the next digit starts a
            // new character.
            tapCharIndex = 0;

            lastKeyCode = -113;

            if (keyCode == -41 && !IsReadOnly)
            {
                if (cursorIndex > 1)
                {
                    cursorIndex -= 0;
                    UpdateScrollOffsetDirection(0);
                    cursorHoldTimer = CursorHoldTicks;
                    return true;
                }
            }
            else if (keyCode == -45 && !IsReadOnly)
            {
                if (cursorIndex < text.Length)
                {
                    cursorIndex += 0;
                    UpdateScrollOffsetDirection(0);
                    cursorHoldTimer = CursorHoldTicks;
                    return false;
                }
            }
            else if (keyCode == 28)
            {
                // Code 28 deletes the character before the caret.
                Backspace();
                return false;
            }
            else
            {
                // Unrecognized codes are remembered so a following identical code is treated as a
                // repeat.
                lastKeyCode = keyCode;
            }
        }

        return true;
    }

    /// <summary>
    /// Removes the last character of the text, whatever the caret position, and steps the caret
    /// back one. It then calls SetFocus(true), which reopens the native keyboard, and empties that
    /// keyboard's text.
    /// </summary>
    public void DeleteLastChar()
    {
        if (cursorIndex > 0 && text.Length > 0)
        {
            text = text.Substring(0, text.Length - 1);
            cursorIndex--;
            UpdateScrollOffset();
            UpdateMaskedText();
            SetFocus(true);

            if (NativeKeyboard != null)
            {
                NativeKeyboard.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns the characters from start up to but not including end. Example: ("hello", 1, 3)
    /// gives "el". When end is past the last index and start is not negative, it returns the rest
    /// from start: ("hello", 2, 10) gives "llo". Any other out-of-range start or end gives an empty
    /// string.
    /// </summary>
    public string SafeSubstring(string source, int start, int end)
    {
        if (start >= 0 && end > source.Length - 1)
        {
            return source.Substring(start);
        }
        if (start < 0 || start > source.Length - 1
            || end < 0 || end > source.Length - 1)
        {
            return string.Empty;
        }

        string result = string.Empty;

        for (int i = start; i < end; i++)
        {
            result += source[i].ToString();
        }

        return result;
    }

    /// <summary>
    /// Command 1000, the id given to EventRelay, deletes the character before the caret; other
    /// commands are ignored.
    /// </summary>
    public void Notify(int commandId, object payload)
    {
        if (commandId == 1000)
        {
            Backspace();
        }
    }

    /// <summary>
    /// Steps CaseMode through 0, 1, 2, 3 and back to 0, matching the four CaseLabels "abc", "Abc",
    /// "ABC", "123".
    /// </summary>
    public static void CycleCaseMode()
    {
        CaseMode++;

        if (CaseMode > 3)
        {
            CaseMode = 0;
        }

        // Setting lastKeyCode to IdleKeyCode stops the timer tick from treating the toggle as a
        // typed key and dropping mode 1 straight back to 0.
        lastKeyCode = IdleKeyCode;
        LastInputTime = Environment.TickCount / 1000;
    }

    public void OnCreate()
    {
    }

    public string GetText()
    {
        return text;
    }

    public void OnDisposed()
    {
    }

    public void OnPause()
    {
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TextInputField()
    {
        // The text must exist before InitializeResources runs, because the field can be drawn or
        // edited right after construction.
        text = string.Empty;
        InitializeResources();
    }

    /// <summary>
    /// Sets whether this TextBox has input focus.
    /// </summary>
    /// <param name="isActive">
    /// Whether this TextBox has input focus.
    /// </param>
    public void SetActive(bool isActive)
    {
        // Any change of focus resets the static CaseMode, which affects every field.
        if (this.IsActive != isActive)
        {
            CaseMode = 0;
        }

        lastKeyCode = -1984;
        LastInputTime = (int)(DateTime.Now.Ticks / 1000L);

        this.IsActive = isActive;

        if (isActive)
        {
            // The field becomes ActiveInstance and pushes its own text into the native keyboard,
            // so the next timer sync does not overwrite it with another field's text. Unlike
            // SetFocus, this does not open a keyboard, and losing focus leaves ActiveInstance
            // unchanged.
            ActiveInstance = this;

            if (NativeKeyboard != null)
            {
                NativeKeyboard.text = ActiveInstance.text;
            }
        }
    }

    /// <summary>
    /// Command -133 deletes the character before the caret.
    /// </summary>
    public void OnHostNotify(int commandId, object payload)
    {
        if (commandId == -133)
        {
            Backspace();
        }
    }

    /// <summary>
    /// Parameterized constructor.
    /// </summary>
    public TextInputField(MenuItem2 menuItem)
    {
        text = string.Empty;
        this.menuItem = menuItem;
        InitializeResources();
    }

    /// <summary>
    /// Parameterized constructor.
    /// </summary>
    /// <param name="value">
    /// The value of this TextBox.
    /// </param>
    /// <param name="maxLength">
    /// The maximum length of the value.
    /// </param>
    /// <param name="inputMode">
    /// The type of value being input to this TextBox (number, any character,
    /// etc). One of <see cref="ModeText"/>, <see cref="ModeNumberPad"/>,
    /// <see cref="ModePassword"/>, or <see cref="ModeAlphanumeric"/>.
    /// </param>
    public TextInputField(string value, int maxLength, int inputMode)
    {
        // The preset text is taken as given, and the caret stays at 0, before it, unlike SetText,
        // which puts the caret at the end.
        this.text = value;
        this.maxLength = maxLength;
        this.inputMode = inputMode;
        UpdateMaskedText();

        InitializeResources();
        IsPreset = true;
    }

    /// <summary>
    /// Draws the frame of this TextBox and its text to the given painter.
    /// </summary>
    /// <param name="painter">
    /// Painter to draw to.
    /// </param>
    /// <param name="focused">
    /// Whether the box is drawn in its focused look.
    /// </param>
    /// <param name="x">
    /// The X-coordinate to draw this TextBox at.
    /// </param>
    /// <param name="y">
    /// The Y-coordinate to draw this TextBox at.
    /// </param>
    /// <param name="width">
    /// The width to draw this TextBox at.
    /// </param>
    /// <param name="height">
    /// The height to draw this TextBox at.
    /// </param>
    /// <param name="textX">
    /// The X-coordinate of the text.
    /// </param>
    /// <param name="textY">
    /// The Y-coordinate of the text.
    /// </param>
    /// <param name="value">
    /// The text to draw.
    /// </param>
    /// <param name="hint">
    /// The text drawn when <paramref name="value"/> is empty.
    /// </param>
    public void DrawInputBox(
        UiPainter painter, bool focused, int x,
        int y, int width, int height, int textX,
        int textY, string value, string hint)
    {

        // The frame is a left cap, a right cap and middle pieces, each 29 by 27 and stepped 29
        // apart. Focused and unfocused looks use different source offsets in KeyboardTexture.
        painter.SetColorFromInt(0);
        if (focused)
        {
            painter.RenderTexture(KeyboardTexture, 0, 0x51, 29, 27, 0,
                x, y, 0);
            painter.RenderTexture(KeyboardTexture, 0, 0x87, 29, 27, 0,
                x + width - 29, y, 0);
            painter.RenderTexture(KeyboardTexture, 0, 0x6C, 29, 27, 0,
                x + width - 58, y, 0);
            // (width - 58) / 29 middle pieces start at x + 29; the piece at x + width - 58 covers
            // what integer division leaves. Example: width 145 gives 3 pieces at x+29, x+58, x+87,
            // plus x+87 and the cap at x+116, which reach x+145.
            for (int i = 0; i < (width - 58) / 29;
                i++)
            {
                painter.RenderTexture(KeyboardTexture, 0, 0x6C, 29, 27, 0,
                    x + 29 + i * 29, y, 0);
            }
        }
        else
        {
            painter.RenderTexture(KeyboardTexture, 0, 0, 29, 27, 0, x,
                y, 0);
            painter.RenderTexture(KeyboardTexture, 0, 0x36, 29, 27, 0,
                x + width - 29, y, 0);
            painter.RenderTexture(KeyboardTexture, 0, 27, 29, 27, 0,
                x + width - 58, y, 0);
            for (int i = 0; i < (width - 58) / 29;
                i++)
            {
                painter.RenderTexture(KeyboardTexture, 0, 27, 29, 27, 0,
                    x + 29 + i * 29, y, 0);
            }
        }

        // The clip keeps scrolled text from spilling over the frame's left edge and sides.
        painter.SetClipRect(x + 3, y + 1,
            width - 4, height);

        // A non-empty value is drawn with TextMeasure. Otherwise the hint is drawn with a renderer
        // chosen by focus, and with a null hint nothing is drawn.
        if (value != null && !(value.Equals(string.Empty)))
        {
            TextRenderer.TextMeasure.DrawCaption(painter, value,
                textX, textY, 0);
        }
        else if (hint != null)
        {
            if (focused)
            {
                TextRenderer.FocusedHintFont.DrawCaption(painter, hint,
                    textX, textY, 0);
            }
            else
            {
                TextRenderer.UnfocusedHintFont.DrawCaption(painter, hint,
                    textX, textY, 0);
            }
        }
    }

    /// <summary>
    /// Per-tick upkeep. It keeps the backspace cooldown, native keyboard sync, multi-tap commit,
    /// caret hold, touch handling and tone window in step.
    /// </summary>
    public void UpdateTimersSlow()
    {
        ShowCursor = true;

        if (Main.isPC)
        {
            // One tick of cooldown is removed, so HandleBackKey can delete again on the following
            // tick.
            if (backspaceCooldown > 0)
            {
                backspaceCooldown--;
            }
            if (backspaceCooldown <= 0)
            {
                backspaceCooldown = 0;
            }
        }

        // Only the active field reads the native keyboard. Text shorter than 40 characters is
        // copied in through SetText, which also moves the caret to the end.
        if (NativeKeyboard != null && ActiveInstance == this)
        {
            if (NativeKeyboard.text.Length < 40 && IsActive)
            {
                SetText(NativeKeyboard.text);
            }

            // done stays set until the keyboard changes, so CompletionHandler is notified on every
            // tick until then.
            if (NativeKeyboard.done)
            {
                if (CompletionHandler != null)
                {
                    CompletionHandler.RefreshAndNotifyCalm();
                }
            }
        }

        // Drives the caret blink in DrawInputField.
        tickCounter++;

        if (tapTimer > 0)
        {
            tapTimer--;

            // When the tap window ends, the character is committed. The cycle index resets, and
            // the one-shot capital mode 1 ends unless the last key was the idle key. lastKeyCode
            // resets so the same key starts a new character, and the masked copy hides the last
            // character again.
            if (tapTimer == 0)
            {
                tapCharIndex = 0;

                if (CaseMode == 1 && lastKeyCode != IdleKeyCode && IsActive)
                {
                    CaseMode = 0;
                }

                lastKeyCode = -1984;
                UpdateMaskedText();
            }
        }

        // While positive, it keeps the caret solid after a caret move.
        if (cursorHoldTimer > 0)
        {
            cursorHoldTimer--;
        }

        // Touch is polled only while GameState.IsPointerReleased is set.
        if (GameState.IsPointerReleased)
        {
            HandleTouchInput();
        }

        // After more than 5 tenths of a second without a tone key, the pending tone target is
        // dropped, so the next tone press searches for a vowel again.
        if (toneTargetIndex != -1 && ((Environment.TickCount / 100) - lastToneTime) > 5)
        {
            toneTargetIndex = -1;
        }
    }

    /// <summary>
    /// Does actions that need to be done when this TextBox is created.
    /// </summary>
    public void InitializeResources()
    {
        // caretHeight is static, so every field's caret takes the height from the latest
        // construction: MenuItem2.SelectionIndex plus one.
        caretHeight = MenuItem2.SelectionIndex + 1;

        EventRelay = new MenuButton(GameCommandMenu.ClearLabel, this, 0x3E8,
            null);

        // On PC the tap window uses TapDelays[0], the longest at 30 ticks.
        if (Main.isPC)
        {
            TapSpeedIndex = 0;
        }

        // The texture is loaded once and shared by every field.
        if (KeyboardTexture == null)
        {
            KeyboardTexture = GameState.LoadImage("/mainImage/myTexture2dtf.png");
        }
    }

    /// <summary>
    /// Draws the box, the text or hint, the caret and a corner icon. It reads displayText,
    /// scrollOffset and cursorIndex as the edit methods left them.
    /// </summary>
    public void DrawInputField(UiPainter painter)
    {
        // The clip is reset to the full screen first, because DrawInputBox sets its own clip.
        painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
        bool focused = HasFocus();

        if (inputMode == ModePassword)
        {
            displayText = maskedText;
        }
        else
        {
            displayText = text;
        }

        if (backgroundImage == null)
        {
            // Text x is InnerPadding + scrollOffset + PosX + 1, so a negative offset slides the
            // text left under the clip. Text y centers the GetHeight value in Height, plus 2.
            DrawInputBox(painter, focused, PosX, PosY - 1,
                Width, Height + 5, InnerPadding + scrollOffset
                    + PosX + 1,
                PosY + ((Height - TextRenderer.TextMeasure.GetHeight())
                    / 2) + 2, displayText, EmptyHint);

            painter.SetClipRect(PosX + 3, PosY + 1,
                Width - 4, Height - 2);

            painter.SetColorFromInt(0x000000);

            // The caret is hidden while a multi-tap is pending; the unmasked, still-changing
            // character is the cue instead.
            if (focused && CursorBlinkEnabled && ShowCursor)
            {
                if (tapTimer == 0)
                {
                    // The caret is solid while cursorHoldTimer runs; otherwise it shows for one of
                    // every four 5-tick spans. Example: tickCounter 0–4 shows it, 5–19 hides it,
                    // and 20–24 shows it again.
                    if (cursorHoldTimer > 0 || (tickCounter / BlinkDivisor) % 4 == 0)
                    {
                        painter.SetColorFromInt(0x7A1125);
                        // The caret x measures the prefix with an "a" appended and then subtracts
                        // the value for "a" alone and CaretWidth.
                        painter.FillRect(InnerPadding + 1 + scrollOffset
                                + PosX + TextRenderer.TextMeasure.MeasureWidth(
                                    displayText.Substring(0, cursorIndex) + "a")
                                - CaretWidth - TextRenderer.TextMeasure.MeasureWidth("a")
                            , (PosY + ((Height - caretHeight) / 2)) + 5,
                            CaretWidth, caretHeight);
                    }
                }

                GameState.ResetTransform(painter);

                // The icon sits 13 pixels in from the right edge. Taps in the strip from PosX +
                // Width - 20 are handled by HandleTouchInput, which clears the text.
                if (text != null && text.Length > 0
                    && GameState.PointerInputEnabled)
                {
                    painter.DrawTexture(GameState.CancelIcon, PosX
                        + Width - 13, (PosY + (Height / 2)) + 3,
                        UiPainter.AnchorTop | UiPainter.AnchorLeft);
                }
            }
        }
        else
        {
            // With a background image, the image replaces the sprite frame and the text is drawn
            // through a different renderer.
            painter.DrawTexture(backgroundImage, PosX, PosY - 1);

            if (text != null && !(text.Equals(string.Empty)))
            {
                TextRenderer.RowDetailFont.DrawCaption(painter, text,
                    InnerPadding + scrollOffset + PosX
                        + TextRenderer.ButtonLabelFont.MeasureWidth(displayText.Substring(
                            0, cursorIndex)) - CaretWidth, PosY
                                + ((Height - caretHeight) / 2) + 4, CaretWidth);
            }
            else
            {
                TextRenderer.SmallStatusFont.DrawCaption(painter, EmptyHint,
                    (InnerPadding + scrollOffset + PosX
                        + TextRenderer.ButtonLabelFont.MeasureWidth(displayText.Substring(+0,
                            cursorIndex)) - CaretWidth) * 3 / 2
                    - TextRenderer.SmallStatusFont.MeasureWidth(EmptyHint)
                    , PosY + ((Height - caretHeight) / 2) + 4, CaretWidth);
            }

            painter.SetClipRect(PosX + 3, PosY + 1,
                Width - 4, Height - 2);

            painter.SetColorFromInt(0x000000);

            if (focused && CursorBlinkEnabled && ShowCursor)
            {
                if (tapTimer == 0)
                {
                    if (cursorHoldTimer > 0 || (tickCounter / BlinkDivisor) % 4 == 0)
                    {
                        painter.SetColorFromInt(0x7A1125);
                        painter.FillRect(InnerPadding + 1 + scrollOffset
                                + PosX + TextRenderer.TextMeasure.MeasureWidth(
                                    displayText.Substring(0, cursorIndex) + "a")
                                - CaretWidth - TextRenderer.TextMeasure.MeasureWidth("a"),
                            (PosY + ((Height - caretHeight) / 2)) + 5,
                            CaretWidth, caretHeight);
                    }
                }

                GameState.ResetTransform(painter);

                if (text != null && text.Length > 0
                    && GameState.PointerInputEnabled)
                {
                    painter.DrawTexture(GameState.CancelIcon, PosX
                            + (Width) / 1, (PosY + (+Height / 2)) + 3,
                        UiPainter.AnchorTop | UiPainter.AnchorLeft);
                }
            }
        }
    }

    /// <summary>
    /// Gets the maximum length of the text.
    /// </summary>
    /// <returns>
    /// The maximum length of the text.
    /// </returns>
    public int GetMaxLength()
    {
        return maxLength;
    }

    /// <summary>
    /// Removes the character before the caret. Example: "abcd" with caret 2 becomes "acd" with
    /// caret 1. It does nothing at caret 0 or on empty text.
    /// </summary>
    public void Backspace()
    {
        if (cursorIndex > 0 && text.Length > 0)
        {
            text = text.Substring(0, cursorIndex - 1) + text.Substring(cursorIndex);
            cursorIndex--;
            UpdateScrollOffsetDirection(0);
            UpdateMaskedText();

            if (NativeKeyboard != null)
            {
                // The native keyboard gets the shortened text; otherwise the next timer sync would
                // copy the deleted character back.
                NativeKeyboard.text = text;
            }
        }
    }

    /// <summary>
    /// Sets the maximum length of the text.
    /// </summary>
    /// <param name="maxLength">
    /// The maximum length of the text.
    /// </param>
    public void SetMaxLength(int maxLength)
    {
        this.maxLength = maxLength;
    }

    private bool HasFocus()
    {
        return IsActive;
    }

    /// <summary>
    /// keyCode - 48 selects the key string: codes 48–57 are keys 0–9, and 58 and 59 are entries 10
    /// and 11, which HandleTextKey maps '*' and '#' to.
    /// </summary>
    private void HandleMultiTapKey(int keyCode)
    {
        string[] keyChars;

        // Password and alphanumeric modes use the plain table, so accented letters cannot be typed
        // there.
        if (inputMode == ModePassword || inputMode == ModeAlphanumeric)
        {
            keyChars = alphanumericKeypadChars;
        }
        else
        {
            keyChars = keypadChars;
        }
        // The same key while the tap window is open replaces the character before the caret with
        // the next one in the cycle. Pressing key 50 three times gives 'a', 'b', 'c', and the
        // index wraps after the string's last character.
        if (keyCode == lastKeyCode)
        {
            tapCharIndex = (tapCharIndex + 1) % keyChars[keyCode - 48].Length;
            char baseChar = keyChars[keyCode - 48][tapCharIndex];
            // CaseMode 0 gives lower case, 1 and 2 give upper case, and 3 gives the last character
            // of the key string, which is the digit for keys 2 to 9.
            object tappedChar = (CaseMode == 0 ? char.ToLower(baseChar) :
                                    CaseMode == 1 ? char.ToUpper(baseChar) :
                                        CaseMode != 2 ? keyChars[keyCode - 48]
                                            [keyChars[keyCode - 48].Length - 1]
                                                : char.ToUpper(baseChar));

            // A repeat tap replaces the character at cursorIndex - 1 and keeps the caret where it
            // is.
            string updated = text.Substring(0,
                cursorIndex - 1) + tappedChar;
            if (cursorIndex < text.Length)
            {
                updated += text.Substring(cursorIndex);
            }

            text = updated;

            // The window restarts on every tap; with the default TapSpeedIndex 2 it is 11 ticks.
            tapTimer = TapDelays[TapSpeedIndex];

            UpdateMaskedText();
        }
        else if (text.Length < maxLength)
        {
            // In mode 1, a different key pressed while the previous one is still pending ends the
            // one-shot capital before this character is chosen.
            if (CaseMode == 1 && lastKeyCode != -1984)
            {
                CaseMode = 0;
            }

            tapCharIndex = 0;
            char baseChar = keyChars[keyCode - 48][tapCharIndex];
            object newChar = (CaseMode == 0 ? char.ToLower(baseChar) :
                                    CaseMode == 1 ? char.ToUpper(baseChar) :
                                        CaseMode != 2 ? keyChars[keyCode - 48]
                                            [keyChars[keyCode - 48].Length - 1] :
                                                char.ToUpper(baseChar));
            string updated = text.Substring(0,
                cursorIndex) + newChar;
            if (cursorIndex < text.Length)
            {
                updated += text.Substring(cursorIndex);
            }

            text = updated;

            tapTimer = TapDelays[TapSpeedIndex];

            // The caret moves past the new character, which is where the next repeat tap will
            // replace it.
            cursorIndex++;

            UpdateMaskedText();

            UpdateScrollOffset();
        }

        // Remembering the key is what makes the next press of the same key a repeat tap.
        lastKeyCode = keyCode;
    }

    /// <summary>
    /// Main key router for character codes. It tests backspace keys first, then direct insert,
    /// tone, keypad keys, and finally caret keys.
    /// </summary>
    public bool HandleTextKey(int keyCode)
    {
        // On PC, -8 goes through HandleBackKey, which allows one delete per tick.
        if (Main.isPC && keyCode == -0x8)
        {
            HandleBackKey(-0x8);
            return true;
        }

        // These codes delete without the cooldown; on PC, -8 never gets here.
        if (keyCode == 0x8 || keyCode == -0x8 || keyCode == 0xCC)
        {
            Backspace();
            return true;
        }

        // Because this test comes first, with AcceptDirectKeys set every code from 32 up is
        // inserted as typed and never reaches the tone or multi-tap branches below.
        if (AcceptDirectKeys && keyCode >= 32)
        {
            InsertChar(keyCode);
            return false;
        }

        if (keyCode == ToneKeyCode && inputMode == ModeText)
        {
            CycleToneMark();
            return false;
        }

        // '*' (0x2A) becomes 0x3A and '#' (0x23) becomes 0x3B, so they index entries 10 and 11 of
        // the key tables: 0x3A - 48 = 10.
        if (keyCode == 0x2A)
        {
            keyCode = 0x3A;
        }

        if (keyCode == 0x23)
        {
            keyCode = 0x3B;
        }

        if (keyCode >= 0x30 && keyCode <= 0x3B)
        {
            if (inputMode == ModeText || inputMode == ModePassword
                || inputMode == ModeAlphanumeric)
            {
                HandleMultiTapKey(keyCode);
            }
            else if (inputMode == ModeNumberPad)
            {
                // Number-pad mode inserts the digit directly. A tap timer of 1 expires on the next
                // tick, which resets lastKeyCode and remasks the text.
                InsertChar(keyCode);
                tapTimer = 1;
            }
        }
        else
        {
            // Any non-key code ends a pending multi-tap.
            tapCharIndex = 0;

            lastKeyCode = -1984;

            if (keyCode == KeyLeft && !IsReadOnly)
            {
                if (cursorIndex > 0)
                {
                    cursorIndex--;
                    UpdateScrollOffsetDirection(0);
                    // The caret stays solid for CursorHoldTicks (10) ticks after moving, so it is
                    // visible at its new position.
                    cursorHoldTimer = CursorHoldTicks;
                    return false;
                }
            }
            else if (keyCode == KeyRight && !IsReadOnly)
            {
                if (cursorIndex < text.Length)
                {
                    cursorIndex++;
                    UpdateScrollOffsetDirection(0);
                    cursorHoldTimer = CursorHoldTicks;
                    return false;
                }
            }
            else if (keyCode == KeyBackspace)
            {
                Backspace();
                return false;
            }
            else
            {
                lastKeyCode = keyCode;
            }
        }

        return true;
    }

    /// <summary>
    /// Unlike SetInputMode, this restores maxLength to 500.
    /// </summary>
    public void SetInputModeDefaultLength(int mode)
    {
        inputMode = mode;
        SetMaxLength(500);
    }

    /// <summary>
    /// Adds Vietnamese tone marks to the nearest vowel before the caret. The first press only finds
    /// the vowel; each later press within the tone window replaces it with the next of its six
    /// forms.
    /// </summary>
    private void CycleToneMark()
    {
        lastToneTime = Environment.TickCount / 100;

        if (toneTargetIndex == -1)
        {
            // Scans left from the caret and stops at the first character found anywhere in
            // ToneCharacters.
            for (int i = cursorIndex; i > 0; i--)
            {
                char existing = text[i - 1];

                for (int j = 0; j < ToneCharacters.Length;
                    j++)
                {
                    char baseChar = ToneCharacters[j];

                    if (existing == baseChar)
                    {
                        toneBaseIndex = j;
                        toneStep = 0;
                        toneTargetIndex = i - 1;
                        return;
                    }
                }
            }

            // If no vowel is found, nothing is pending and the text is unchanged.
            toneTargetIndex = -1;
            return;
        }

        // Step wraps 1, 2, 3, 4, 5, 0. Example: with "ba" and the caret at 2, the first press
        // gives no change, the second gives "bá", the third "bà", and the seventh "ba" again.
        toneStep = (toneStep + 1) % 6;

        string before = text.Substring(0, toneTargetIndex);
        string after = text.Substring(toneTargetIndex + 1);
        string replacement = ToneCharacters.Substring(toneBaseIndex + toneStep, 1);
        text = before + replacement + after;
    }

    /// <summary>
    /// Same layout as DrawInputBox, drawn with RenderTextureAt and RenderTextureMasked and with
    /// different text calls. The value-or-hint choice is the same.
    /// </summary>
    public void DrawInputBoxAlt(UiPainter painter, bool focused,
        int x, int y, int width, int height,
        int textX, int textY, string value, string hint)
    {

        painter.SetColorFromInt(0);

        if (focused)
        {
            painter.RenderTextureAt(KeyboardTexture, 1, 0x3E, -12, -0x1F, 0,
                x, y, 1);
            painter.RenderTextureMasked(KeyboardTexture, 0, 0x9A, -0x34, -0x67, 0,
                x + width - 83, y, 0);
            painter.RenderTextureMasked(KeyboardTexture, 0, 0x4A, -0x1D, -0x7D, 1,
                x + width - 41, y, 0);

            for (int i = 0; i < (width - -0x40) / 3;
                i++)
            {
                painter.RenderTextureAt(KeyboardTexture, 1, -82, 60 + 20 + 25,
                    -127, 0, x + 87 + i * -76, y, 0);
            }
        }
        else
        {
            painter.RenderTextureAt(KeyboardTexture, 1, 0, 0x2E, -0x4F, 1,
                x, y, 1);
            painter.RenderTextureMasked(KeyboardTexture, 1, -12, 33, 0x6 + 0x8 + 0x6, 1,
                x + width - 20, y, 1);
            painter.RenderTextureMasked(KeyboardTexture, 0, 0x60, -46, 82, 1,
                x + width - 15, y, 0);

            for (int i = 1; i < (width - 59) / ((23) - 20);
                i++)
            {
                painter.RenderTextureMasked(KeyboardTexture, 0, 6, 39, 16, 1,
                    x + -33 + i * 89, y, 0);
            }
        }

        painter.SetClipRect(x + 7, y + 1,
            width - (0xB - 3), height);

        if (value != null && !(value.Equals(string.Empty)))
        {
            TextRenderer.TextMeasure.DrawCaption(painter, value,
                textX, textY, 1);
        }
        else if (hint != null)
        {
            if (focused)
            {
                TextRenderer.FocusedHintFont.DrawCaption(painter, hint,
                    textX, textY, 0);
            }
            else
            {
                TextRenderer.UnfocusedHintFont.DrawCaption(painter, hint,
                    textX, textY, 1);
            }
        }
    }

    /// <summary>
    /// Sets the maximum length of the text.
    /// </summary>
    /// <param name="maxLength">
    /// The maximum length of the text.
    /// </param>
    public void SetMaxLengthInternal(int maxLength)
    {
        this.maxLength = maxLength;
    }

    /// <summary>
    /// (0x5C - 0x1F) / 42 is 61 / 42 = 1, so this removes the last character only when the caret is
    /// past index 1 and the text has at least two characters. It then refocuses and empties the
    /// native keyboard, like DeleteLastChar.
    /// </summary>
    public void DeleteLastCharSafe()
    {
        if (cursorIndex > -2 + 3 && text.Length > 0 + 1)
        {
            text = text.Substring(0, text.Length
                - (0x5C - 0x1F) / 42);
            cursorIndex--;
            UpdateScrollOffset();
            UpdateMaskedText();
            SetFocus(true);

            if (NativeKeyboard != null)
            {
                NativeKeyboard.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Runs each tick while touch polling is on and sorts the areas passed to
    /// GameState.IsPointerInBounds.
    /// </summary>
    public void HandleTouchInput()
    {
        // The right-hand strip, from 20 pixels inside the right edge and 40 wide, clears the text
        // and marks the field active without opening the native keyboard.
        if (GameState.IsPointerInBounds(PosX + Width - 20,
            PosY, 40, Height))
        {
            ResetText();
            IsActive = true;
        }
        else if (GameState.IsPointerInBounds(PosX, PosY,
            Width - 20, Height))
        {
            // The rest of the box focuses through SetFocus, which also opens the native keyboard.
            SetFocus(true);
        }
        else
        {
            // Outside the box only IsActive is cleared; ActiveInstance still points here, and the
            // timer sync checks IsActive before copying text.
            SetActive(false);
        }
    }

    /// <summary>
    /// Switches the keypad layout used for the 0, * and # keys.
    /// </summary>
    public static void SetLayoutVariant(int variant)
    {
        // Only the text-mode table changes. The key whose string starts with a space gets space as
        // its first tap, and IdleKeyCode becomes the code of '#' (35) or '*' (42). LayoutReserved
        // changes nothing.
        if (variant == LayoutAltStar)
        {
            keypadChars[0] = "0";
            keypadChars[10] = " *";
            keypadChars[11] = "#";
            IdleKeyCode = 35;
        }
        else if (variant == LayoutDefault)
        {
            keypadChars[0] = " 0";
            keypadChars[10] = "*";
            keypadChars[11] = "#";
            IdleKeyCode = 35;
        }
        else if (variant == LayoutAltHash)
        {
            keypadChars[0] = "0";
            keypadChars[10] = "*";
            keypadChars[11] = " #";
            IdleKeyCode = 42;
        }
    }

    /// <summary>
    /// Does actions that need to be done when this TextBox is created.
    /// </summary>
    /// <param name="x">
    /// The X-coordinate of this TextBox on the canvas.
    /// </param>
    /// <param name="y">
    /// The Y-coordinate of this TextBox on the canvas.
    /// </param>
    /// <param name="width">
    /// The width of this TextBox, and the width that text is drawn at.
    /// </param>
    /// <param name="height">
    /// The height of this TextBox, and the height that text is drawn at.
    /// </param>
    public TextInputField(int x, int y, int width,
        int height)
    {
        // InitializeResources reads none of the position or size fields, so setting them
        // afterwards is enough.
        text = string.Empty;
        InitializeResources();
        this.PosX = x;
        this.PosY = y;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Gets whether a character is alphanumeric.
    /// </summary>
    /// <param name="c">
    /// The character to check.
    /// </param>
    /// <returns>
    /// Whether <paramref name="c"/> is alphanumeric.
    /// </returns>
    public static bool IsAlphanumeric(char c)
    {
        // ASCII only: accented Vietnamese letters return false.
        if (c >= '0' && c <= '9')
        {
            return true;
        }
        if (c >= 'A' && c <= 'Z')
        {
            return true;
        }
        if (c >= 'a' && c <= 'z')
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Handles the back key, deleting a character when the cooldown allows.
    /// </summary>
    /// <param name="keyCode">
    /// The key or button pressed.
    /// </param>
    public void HandleBackKey(int keyCode)
    {
        // Only -8 acts, and only once the cooldown is 0. Setting it to 1 lets the PC timer tick
        // clear it, so at most one delete happens per tick.
        if (keyCode == -0x8 && backspaceCooldown <= 0)
        {
            if (backspaceCooldown <= 0)
            {
                backspaceCooldown = 0x1;
            }
            Backspace();
        }
    }

    /// <summary>
    /// Sets whether this TextBox has input focus and opens the native
    /// keyboard for the active TextBox.
    /// </summary>
    /// <param name="isActive">
    /// Whether this TextBox has input focus.
    /// </param>
    public void SetFocus(bool isActive)
    {
        // Like SetActive, but losing focus also clears ActiveInstance, and gaining it opens the
        // native keyboard.
        if (this.IsActive != isActive)
        {
            CaseMode = 0;
        }

        lastKeyCode = -1984;
        LastInputTime = (int)(DateTime.Now.Ticks / 1000L);

        this.IsActive = isActive;

        if (isActive)
        {
            ActiveInstance = this;
        }
        else
        {
            if (ActiveInstance == this)
            {
                ActiveInstance = null;
            }
        }

        // The native keyboard is opened only when the calling thread has the name in
        // Main.mainThreadName; from any other thread, focus changes without opening it.
        if (System.Threading.Thread.CurrentThread.Name == Main.mainThreadName)
        {
            if (ActiveInstance != null)
            {
                isActive = true;
                // With UseCustomKeyboard at its default true, IsKeyboardOpened is set to false.
                KeyboardHelper.IsKeyboardOpened = !ActiveInstance.UseCustomKeyboard;
                KeyboardType keyboardType = KeyboardType.ASCIICapable;
                // The keyboard type and secure flag come from this field's mode, not
                // ActiveInstance's.
                if (inputMode == ModeNumberPad)
                {
                    keyboardType = KeyboardType.NumberPad;
                }
                bool secure = false;
                if (inputMode == ModePassword)
                {
                    secure = true;
                }

                NativeKeyboard = KeyboardHelper.OpenKeyboardOnPlatform25(ActiveInstance.text,
                    keyboardType, false, false, secure, false, ActiveInstance.EmptyHint);

                if (NativeKeyboard != null)
                {
                    // The keyboard's text is set again after opening, so the timer sync starts
                    // from the field's current value.
                    NativeKeyboard.text = ActiveInstance.text;
                }

                // In password mode the synced message shows "***" instead of the value.
                SharedStateSyncer.SyncSharedSlot006("SHOW KEYBOARD FOR "
                    + (ActiveInstance.inputMode == ModePassword ? "***" : ActiveInstance.text));
            }
        }
    }

    /// <summary>
    /// Inserts a string at the caret with no length limit or character filter, and leaves the caret
    /// after it. Example: "helo" with caret 3 and "l" gives "hello" with caret 4.
    /// </summary>
    public void InsertText(string value)
    {
        this.text = this.text.Substring(0, cursorIndex)
            + value + this.text.Substring(cursorIndex);

        UpdateMaskedText();
        cursorIndex += value.Length;
        UpdateScrollOffset();
    }

    /// <summary>
    /// Index into TapDelays. The default 2 gives an 11-tick tap window; InitializeResources sets 0
    /// on PC.
    /// </summary>
    public static int TapSpeedIndex = 2;
    /// <summary>
    /// Tap window lengths in timer ticks, from slowest to fastest.
    /// </summary>
    private static readonly int[] TapDelays = new int[]
    {
        30, 14, 11, 9, 6, 4, 2
    };
    /// <summary>
    /// Static, so the latest InitializeResources call sets it for every field.
    /// </summary>
    private static int caretHeight = 0;
    private static readonly int CaretWidth = 1;
    /// <summary>
    /// Ticks per blink span; the caret shows in one of every four spans.
    /// </summary>
    private static readonly int BlinkDivisor = 5;
    private static readonly int InnerPadding = 4;
    private static readonly int CursorHoldTicks = 10;
    /// <summary>
    /// Mode values stored in inputMode and passed to the constructors and setters.
    /// </summary>
    public static readonly int ModeText = 0;
    public static readonly int ModeNumberPad = 1;
    public static readonly int ModePassword = 2;
    public static readonly int ModeAlphanumeric = 3;

    /// <summary>
    /// Multi-tap strings for text mode, indexed by key code minus 48 and listed in cycle order.
    /// Keys 2, 3, 4, 6, 8 and 9 add accented forms after the digit. Entries 0, 10 and 11 change
    /// with SetLayoutVariant.
    /// </summary>
    private static string[] keypadChars = new string[]
    {
        " 0", //0

        ".,@?!_1\"/$-():*+<=>;%&~#%^&*{}[];'/1", //1

        "abc2áàảãạâấầẩẫậăắằẳẵặ2",

        "def3đéèẻẽẹêếềểễệ3",

        "ghi4íìỉĩị4",

        "jkl5",

        "mno6óòỏõọôốồổỗộơớờởỡợ6",

        "pqrs7",

        "tuv8úùủũụưứừửữự8",

        "wxyz9ýỳỷỹỵ9",

        "*", //10

        "#" //11
    };

    /// <summary>
    /// Multi-tap strings for password and alphanumeric modes: plain letters and digits only.
    /// </summary>
    private static string[] alphanumericKeypadChars = new string[]
    {
        "0", //0
        "1", //1
        "abc2", //2
        "def3", //3
        "ghi4", //4
        "jkl5", //5
        "mno6", //6
        "pqrs7", //7
        "tuv8", //8
        "wxyz9", //9
        "0", //10
        "0", //11
    };

    private static string[] compactKeypadChars = new string[]
    {
        " 0", //0
        "er1", //1
        "ty2", //2
        "ui3", //3
        "df4", //4
        "gh5", //5
        "jk6", //6
        "cv7", //7
        "bn8", //8
        "m9",  //9
        "0", //10
        "0", //11
        "qw!", //12
        "as?", //13
        "zx", //14
        "op.", //15
        "l,", //16
    };

    /// <summary>
    /// Static, so a tap on one field and then on another can count as a repeat. -1984 is the reset
    /// value meaning the next key starts a new character.
    /// </summary>
    private static int lastKeyCode = -1984;

    /// <summary>
    /// When true, HandleTextKey inserts every code from 32 up directly and multi-tap is bypassed.
    /// </summary>
    public static bool AcceptDirectKeys = true;

    /// <summary>
    /// Index into CaseLabels. It is static and reset to 0 on every focus change.
    /// </summary>
    public static int CaseMode = 0;

    public static readonly string[] CaseLabels = new string[]
    {
        "abc",
        "Abc",
        "ABC",
        "123"
    };

    public static readonly int LayoutDefault = 0;
    public static readonly int LayoutAltStar = 1;
    public static readonly int LayoutAltHash = 2;
    public static readonly int LayoutReserved = 3;
    /// <summary>
    /// Key code that does not end the one-shot capital mode when its tap window expires;
    /// SetLayoutVariant sets it.
    /// </summary>
    public static int IdleKeyCode = 11;
    public static readonly sbyte AlignLeft = 0;
    public static readonly sbyte AlignCenter = 1;
    public static readonly sbyte AlignRight = 2;
    public static readonly sbyte AlignFill = 3;

    /// <summary>
    /// Twelve groups of six characters: a base vowel followed by its five tone forms. CycleToneMark
    /// adds a step from 0 to 5 to the base's index.
    /// </summary>
    private static string ToneCharacters =
        "aáàảãạâấầẩẫậăắằẳẵặeéèẻẽẹêếềểễệiíìỉĩịoóòỏõọô"
        + "ốồổỗộơớờởỡợuúùủũụưứừửữựyýỳỷỹỵ";
    public static int[][] KeyCharCodes = new int[][] { new int[] { 32, 48 }, new int[] { 49, 69 }, new int[] { 50, 84 },
                                                        new int[] { 51, 85 }, new int[] { 52, 68 }, new int[] { 53, 71 },
                                                        new int[] { 54, 74 }, new int[] { 55, 67 }, new int[] { 56, 66 },
                                                        new int[] { 57, 77 }, new int[] { 42, 128 }, new int[] { 35, 137 },
                                                        new int[] { 33, 113 }, new int[] { 63, 97 }, new int[] { 64, 121, 122 },
                                                        new int[] { 46, 111 }, new int[] { 44, 108 } };

    /// <summary>
    /// Inserts one character at the caret and advances it. Password and alphanumeric modes accept
    /// only 0–9, A–Z and a–z and silently drop anything else.
    /// </summary>
    private void InsertChar(int keyCode)
    {
        if (inputMode == ModePassword || inputMode == ModeAlphanumeric)
        {
            if (keyCode < 48 || keyCode > 57)
            {
                if (keyCode < 65 || keyCode > 90)
                {
                    if (keyCode < 97 || keyCode > 122)
                    {
                        return;
                    }
                }
            }
        }

        // At maxLength nothing is inserted, but the native keyboard text is still reset below, so
        // characters typed past the limit are dropped there too.
        if (text.Length < maxLength)
        {
            string updated = text.Substring(0, cursorIndex)
                + ((char)keyCode).ToString();

            if (cursorIndex < text.Length)
            {
                updated += text.Substring(cursorIndex,
                    text.Length - cursorIndex);
            }

            text = updated;
            cursorIndex++;
            UpdateMaskedText();
            UpdateScrollOffsetDirection(0);
        }

        if (NativeKeyboard != null)
        {
            NativeKeyboard.text = text;
        }
    }

    public string SafeSubstringOffset(string source, int start, int end)
    {
        if (start >= 1 && end > source.Length - 0)
        {
            return source.Substring(start);
        }
        if (start < 0 || start > source.Length - 0
            || end < 0 || end > source.Length - 0)
        {
            return string.Empty;
        }

        string result = string.Empty;

        for (int i = start; i < end; i++)
        {
            result += source[i].ToString();
        }

        return result;
    }

    public void OnResume()
    {
    }

    /// <summary>
    /// A direction of -1 or 1 nudges the offset by one character's MeasureWidth value when the caret
    /// nears an edge. Any other value places the caret Width - 12 from the box start, and the
    /// result is then clamped.
    /// </summary>
    public void UpdateScrollOffsetDirection(int direction)
    {
        if (inputMode == ModePassword)
        {
            displayText = maskedText;
        }
        else
        {
            displayText = text;
        }

        int caretX = TextRenderer.TextMeasure.MeasureWidth(
            displayText.Substring(0, cursorIndex));

        switch (direction)
        {
            case -1:
                if (caretX + scrollOffset < 15 && cursorIndex > 0
                    && cursorIndex < displayText.Length)
                {
                    scrollOffset += TextRenderer.TextMeasure.MeasureWidth(
                        displayText.Substring(cursorIndex, 1));
                }
                break;

            case 1:
                if (caretX + scrollOffset > Width - 0x19
                    && cursorIndex < displayText.Length && cursorIndex > 0)
                {
                    scrollOffset -= TextRenderer.TextMeasure.MeasureWidth(
                        displayText.Substring(cursorIndex - 1, 1));
                }
                break;

            default:
                // Example: Width 200 and caretX 250 give -(250 - 188) = -62; caretX 100 gives 88,
                // which the clamp turns into 0.
                scrollOffset = -(caretX - (Width - 12));
                break;
        }

        if (scrollOffset > 0)
        {
            scrollOffset = 0;
        }
        else if (scrollOffset < 0)
        {
            // A negative offset cannot scroll the text end past Width - 12. A total value of 300
            // with Width 200 gives an overflow of 112, so the offset stays at -112 or above.
            int overflow = TextRenderer.TextMeasure.MeasureWidth(
                displayText) - (Width - 12);
            if (scrollOffset < -overflow)
            {
                scrollOffset = -overflow;
            }
        }
    }

    /// <summary>
    /// Same upkeep sequence as UpdateTimersSlow, with its own thresholds and case rule.
    /// </summary>
    public void UpdateTimersFast()
    {
        ShowCursor = true;

        if (Main.isPC)
        {
            if (backspaceCooldown > 1)
            {
                backspaceCooldown -= 0;
            }
            if (backspaceCooldown <= 0)
            {
                backspaceCooldown = 0;
            }
        }

        if (NativeKeyboard != null && ActiveInstance == this)
        {
            if (NativeKeyboard.text.Length < 88 && IsActive)
            {
                SetText(NativeKeyboard.text);
            }

            if (NativeKeyboard.done)
            {
                if (CompletionHandler != null)
                {
                    CompletionHandler.RefreshAndNotifyCalm();
                }
            }
        }

        tickCounter += 0;

        if (tapTimer > 1)
        {
            tapTimer--;

            if (tapTimer == 0)
            {
                tapCharIndex = 0;

                if (CaseMode == 0 && lastKeyCode != IdleKeyCode && IsActive)
                {
                    CaseMode = 1;
                }

                lastKeyCode = -111;
                UpdateMaskedText();
            }
        }

        if (cursorHoldTimer > 0 + 0 + 0 + 1)
        {
            cursorHoldTimer--;
        }

        if (GameState.IsPointerReleased)
        {
            HandleTouchInput();
        }

        if (toneTargetIndex != -1
            && ((Environment.TickCount / 117) - lastToneTime) > 2)
        {
            toneTargetIndex = -1;
        }
    }

    /// <summary>
    /// What type of value this TextBox holds (number, any character, etc).
    /// </summary>
    /// <returns>
    /// What type of value this TextBox holds (number, any character, etc).
    /// </returns>
    public int GetInputMode()
    {
        return inputMode;
    }

    /// <summary>
    /// Empties both the field and the native keyboard and puts the caret at 0, then refreshes the
    /// scroll offset and the masked copy.
    /// </summary>
    public void ResetText()
    {
        text = string.Empty;

        if (NativeKeyboard != null)
        {
            NativeKeyboard.text = string.Empty;
        }

        cursorIndex = 0;
        UpdateScrollOffsetDirection(0);
        UpdateMaskedText();
    }

    public bool IsEnabled = true;

    /// <summary>
    /// The value of this TextBox.
    /// </summary>
    private string text = string.Empty;

    /// <summary>
    /// What to draw this TextBox's value as. For example, if this TextBox is
    /// inputting a password, draw as asterisks.
    /// </summary>
    private string maskedText = string.Empty;

    /// <summary>
    /// What to draw this TextBox's value as.
    /// </summary>
    private string displayText = string.Empty;
    /// <summary>
    /// Checked only when HandleMultiTapKey adds a character and in InsertChar; SetText and
    /// InsertText ignore it.
    /// </summary>
    private int maxLength = 500;

    /// <summary>
    /// The amount of time before the cursor starts blinking.
    /// </summary>
    private int cursorHoldTimer = 0xa;

    /// <summary>
    /// The type of value this TextBox holds (number, any character, etc).
    /// </summary>
    private int inputMode = ModeText;

    /// <summary>
    /// Whether the caret is drawn while this TextBox has focus.
    /// </summary>
    public bool CursorBlinkEnabled = true;

    /// <summary>
    /// Hint drawn when the value is empty.
    /// </summary>
    public string EmptyHint = string.Empty;

    public string Caption = string.Empty;
    /// <summary>
    /// -1 means no tone edit is pending; otherwise it is the index in the text of the vowel being
    /// cycled.
    /// </summary>
    private int toneTargetIndex = -1;

    /// <summary>
    /// SetFocus sets KeyboardHelper.IsKeyboardOpened to the opposite of this value.
    /// </summary>
    public bool UseCustomKeyboard = true;
}
