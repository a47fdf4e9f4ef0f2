/*
 * Draws and runs the title screen. BuildMenuButtons lays out the list, Enter and OpenMainMenu
 * reset state and rebuild it, and DrawHighlight paints either the browsing list with logo and
 * arrow or the centred status, action panel and progress bar. IsBrowsing chooses between these two
 * modes, both when drawing and when setting the Right command. Button indices are offsets from
 * ButtonIndexBase, so Log in, Server and Options sit 1, 2 and 3 past it. LoadItems fills the
 * static server lists, and the Server label reads them through CurrentItemIndex.
 */
using System;

public partial class GameMenuScreen : MenuItem2, IValueNotifier
{
    public override void DrawHighlight(UiPainter painter)
    {
        // Outside browsing the screen is cleared to colour 0 instead of painting the loaded
        // background.
        if (!IsBrowsing)
        {
            painter.SetColorFromInt(0);
            painter.FillRect(0, 0, GameState.Width, GameState.Height);
        }
        else
        {
            GameState.PaintBackground(painter);
        }
        int top = 2;
        // Text here is drawn with its right edge at Width - 2, so it hugs the right margin; the
        // scale is shown in brackets after the version.
        TextRenderer.TinyFont.DrawString(painter, "v" + GameClient.ClientVersion + "(" + UiPainter.Scale.ToString() + ")", GameState.Width - 2, top + 15, 1, TextRenderer.ShadowFont);
        string extraText = string.Empty;
        if (GameHelper.IsEnabled)
        {
            TextRenderer.TinyFont.DrawString(painter, extraText, GameState.Width - 2, top + 15 + 15, 1, TextRenderer.ShadowFont);
        }
        if (!IsConfirmMode || IsBrowsing)
        {
            // ActionText moves to the bottom corner only in mode 1 without touch input, and only
            // while browsing or not confirming; every other case keeps it at the top.
            if (GameHelper.Mode == 1 && !GameState.IsTouchMode)
            {
                TextRenderer.TinyFont.DrawString(painter, ActionText, GameState.Width - 2, GameState.Height - 15, 1, TextRenderer.ShadowFont);
            }
            else
            {
                TextRenderer.TinyFont.DrawString(painter, ActionText, GameState.Width - 2, top, 1, TextRenderer.ShadowFont);
            }
        }
        else
        {
            TextRenderer.TinyFont.DrawString(painter, ActionText, GameState.Width - 2, top, 1, TextRenderer.ShadowFont);
        }
        if (BackButton != null)
        {
            TextRenderer.TinyFont.DrawString(painter, GameCommandMenu.TextSlot50, GameState.Width - 2, GameState.Height - 15, 1, TextRenderer.ShadowFont);
        }
        // An open dialog suppresses the logo, list and progress drawing; the corner texts above
        // are still painted.
        if (GameState.CurrentDialog == null)
        {
            if (!IsBrowsing)
            {
                // While an action is pending, nothing centred is drawn here beyond the corner
                // texts.
                if (!IsActionPending)
                {
                    painter.DrawTexture(LoginScreen.ActiveConnection, GameState.HalfWidth, GameState.HalfHeight - 32, 3);
                    if (!IsConfirmMode)
                    {
                        TextRenderer.MediumFont.DrawString(painter, GameCommandMenu.TextSlot47, GameState.HalfWidth, GameState.HalfHeight + 24, 2);
                        if (ActionPanel != null)
                        {
                            ActionPanel.DrawFramed(painter);
                        }
                    }
                    else
                    {
                        if (ActionPanel != null)
                        {
                            ActionPanel.DrawFramed(painter);
                        }
                        // ActionKind is shown as a percentage. The back bar is drawn full (100 of
                        // 100) and the fill bar over it at the same 100-pixel span, so ActionKind
                        // 40 fills 40 pixels.
                        TextRenderer.MediumFont.DrawString(painter, GameCommandMenu.ProgressText + ActionKind.ToString() + "%", GameState.Width / 2, GameState.HalfHeight + 24, 2);
                        Level.DrawProgressBar(Level.BarBackLeft, Level.BarBackMiddle, Level.BarBackRight, GameState.Width / 2 - 50, GameState.HalfHeight + 45, 100, 100f, painter);
                        Level.DrawProgressBar(Level.BarFillLeft, Level.BarFillMiddle, Level.BarFillRight, GameState.Width / 2 - 50, GameState.HalfHeight + 45, 100, ActionKind, painter);
                    }
                }
            }
            else
            {
                // Places the logo above the button column and clamps it at 25. For example,
                // HalfHeight 160 with 5 buttons gives 160 - 75 - 15 = 70; with 9 buttons it gives
                // 10, clamped to 25. Buttons.Length includes any tap-only buttons.
                int logoY = GameState.HalfHeight - 15 * Buttons.Length - 15;
                if (logoY < 25)
                {
                    logoY = 25;
                }
                if (LoginScreen.ActiveConnection != null)
                {
                    painter.DrawTexture(LoginScreen.ActiveConnection, GameState.HalfWidth, logoY, 3);
                }
                for (int i = 0; i < Buttons.Length; i++)
                {
                    Buttons[i].DrawFramed(painter);
                }
                // Resets the clip to the whole screen before the arrow is drawn.
                painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
                if (ActiveSlot == -1)
                {
                    // With no active slot the arrow blinks, shown on ticks 11 to 19 of each
                    // 20-tick cycle, using the sprite row at y 14.
                    if (GameState.TickCount % 20 > 10)
                    {
                        // The arrow sits 10 pixels left of the Server button's centred label:
                        // (Width - labelWidth) / 2 - 10, because >> binds looser than the
                        // subtraction.
                        painter.RenderTexture(Level.ArrowImage, 0, 14, 7, 7, 0, (GameState.Width - TextRenderer.GlyphDrawer.GetWidth(Buttons[2 + ButtonIndexBase].Label) >> 1) - 10, Buttons[2 + ButtonIndexBase].PositionY + 10, 0);
                    }
                }
                else
                {
                    painter.RenderTexture(Level.ArrowImage, 0, ActiveSlot * 7, 7, 7, 0, (GameState.Width - TextRenderer.GlyphDrawer.GetWidth(Buttons[2 + ButtonIndexBase].Label) >> 1) - 10, Buttons[2 + ButtonIndexBase].PositionY + 9, 0);
                }
            }
        }
        base.DrawHighlight(painter);
    }

    /// <summary>
    /// While browsing, Right becomes a fresh button carrying the focused entry's command id;
    /// otherwise it is the action panel.
    /// </summary>
    private void UpdateNextScreen()
    {
        if (IsBrowsing)
        {
            Right = new MenuButton(string.Empty, this, Buttons[ButtonIndex].CommandId, null);
        }
        else
        {
            Right = ActionPanel;
        }
    }

    /// <summary>
    /// Builds the title list, one centred button under another below the logo. Keypad screens at
    /// Scale 1 get five entries (up and down in UpdateHover cycle through indices 0 to 4) and larger
    /// ones three (0 to 2); ButtonIndexBase is where Play starts, and Enter relabels Log in, Server and,
    /// when present, Options from there. With pointer input, the title's other commands that no
    /// other screen carries follow in a column at the right edge, reached by tapping only.
    /// </summary>
    private void BuildMenuButtons()
    {
        // Scale 1 adds New play before Play, so ButtonIndexBase 1 keeps Play, Log in, Server and
        // Options at the same base-relative offsets as the three-entry list.
        if (UiPainter.Scale <= 1)
        {
            ButtonIndexBase = 1;
            Buttons = new MenuButton[]
            {
                new MenuButton(GameCommandMenu.TextPlay + " " + GameCommandMenu.TextNewTag, this, 10100),
                new MenuButton(GameCommandMenu.TextPlay, this, 3),
                new MenuButton(GameCommandMenu.LoginText, this, 7),
                new MenuButton(GameCommandMenu.ServerText + ": " + ItemNames[CurrentItemIndex], this, 5),
                new MenuButton(GameCommandMenu.OptionText, this, 8)
            };
        }
        else
        {
            ButtonIndexBase = 0;
            Buttons = new MenuButton[]
            {
                new MenuButton(GameCommandMenu.TextPlay, this, 3),
                new MenuButton(GameCommandMenu.LoginText, this, 7),
                new MenuButton(GameCommandMenu.ServerText + ": " + ItemNames[CurrentItemIndex], this, 5)
            };
        }
        int count = Buttons.Length;
        for (int i = 0; i < count; i++)
        {
            Buttons[i].Width = 2 * MenuItem2.OffsetX;
            Buttons[i].PositionX = GameState.HalfWidth - Buttons[i].Width / 2;
            // Centres the column vertically on HalfHeight. For example, HalfHeight 160 and three
            // buttons give 130, 160 and 190, so the middle button sits at the centre.
            Buttons[i].PositionY = GameState.HalfHeight - 15 * count + 15 + 30 * i;
        }
        if (!GameState.PointerInputEnabled)
        {
            return;
        }
        System.Collections.Generic.List<MenuButton> taps = new System.Collections.Generic.List<MenuButton>(Buttons);
        // The three-entry list lacks New play and Options, so pointer users get them in the
        // right-hand column.
        if (ButtonIndexBase == 0)
        {
            taps.Add(new MenuButton(GameCommandMenu.TextPlay + " " + GameCommandMenu.TextNewTag, this, 10100));
            taps.Add(new MenuButton(GameCommandMenu.OptionText, this, 8));
        }
        taps.Add(new MenuButton(GameCommandMenu.PlayNowLabel, this, 11));
        taps.Add(new MenuButton(GameCommandMenu.TextChangeServer, this, 17));
        taps.Add(new MenuButton("Clear data", this, 14));
        taps.Add(new MenuButton(GameCommandMenu.TextExit, this, 12));
        // Only the appended buttons are repositioned: right-aligned with a 4-pixel margin,
        // starting at y 40 and spaced 30 apart, leaving the centred list untouched.
        for (int i = count; i < taps.Count; i++)
        {
            taps[i].Width = 2 * MenuItem2.OffsetX;
            taps[i].PositionX = GameState.Width - taps[i].Width - 4;
            taps[i].PositionY = 40 + 30 * (i - count);
        }
        Buttons = taps.ToArray();
    }

    public override void Enter()
    {
        SceneLayers.MaintainAllLayers();
        Level.ScrollX = 0;
        Level.ScrollY = 0;
        BuildMenuButtons();
        // The rebuilt buttons replace any earlier set, so IsInitialized is cleared here.
        IsInitialized = false;
        GameState.CurrentPopup = null;
        string text = SaveStorage.LoadEncryptedText("ResVersion");
        // A missing or empty ResVersion counts as -1; only a value above 0 switches to browsing
        // and loads background 0. int.Parse throws on non-numeric text.
        if (((text == null || !(text != string.Empty)) ? (-1) : int.Parse(text)) > 0)
        {
            IsBrowsing = true;
            GameState.LoadBackground(0);
        }
        IsActionPending = true;
        Buttons[2 + ButtonIndexBase].Label = GameCommandMenu.ServerText + ": " + ItemNames[CurrentItemIndex];
        // Right is set directly here rather than through UpdateNextScreen, and it uses ButtonIndex
        // whether or not browsing was enabled.
        Right = new MenuButton(string.Empty, this, Buttons[ButtonIndex].CommandId, null);
        Buttons[1 + ButtonIndexBase].Label = GameCommandMenu.LoginText;
        // This length holds only for the five-entry Scale 1 list with no tap buttons appended, so
        // Options is relabelled just in that case.
        if (Buttons.Length == 4 + ButtonIndexBase)
        {
            Buttons[3 + ButtonIndexBase].Label = GameCommandMenu.OptionText;
        }
        Player.IsFullLayout = false;
        GameHelper.ResetActiveSlot();
        base.Enter();
    }

    public static void LoadItems()
    {
        // Without saved server data, the list is parsed from ActiveLabel instead.
        sbyte[] array = SaveStorage.LoadBytesPlain("NRlink2");
        if (array == null)
        {
            ParseItemList(ActiveLabel);
            return;
        }
        ResourceLoader loader = new ResourceLoader(array);
        try
        {
            // Each category value indexes this three-slot tally, so a category outside 0 to 2
            // throws, is caught below, and leaves the arrays partly filled.
            AreaTypeCounts = new int[3];
            GameCommandMenu.SetLanguageIndex(loader.ReadSByteField());
            // Fields are read in a fixed order: language index, item count, then name,
            // description, short value and category for each item, then DelaySeconds and one
            // skipped section.
            sbyte count = loader.ReadSByteField();
            ItemNames = new string[(int)count];
            ItemDescriptions = new string[(int)count];
            DiscipleLevels = new short[(int)count];
            Categories = new sbyte[(int)count];
            for (int i = 0; i < count; i++)
            {
                ItemNames[i] = loader.ReadStringRaw();
                ItemDescriptions[i] = loader.ReadStringRaw();
                DiscipleLevels[i] = loader.ReadShortFlag();
                Categories[i] = loader.ReadSByteField();
                AreaTypeCounts[(int)Categories[i]]++;
            }
            DelaySeconds = loader.ReadSByteField();
            loader.SkipSection();
            // Reached only when the whole record parsed; any failure is swallowed and skips
            // applying the saved selection.
            LoadingScreen.ApplySavedSelection();
        }
        catch (Exception)
        {
        }
    }

    public void OpenMainMenu()
    {
        Level.ScrollY = 0;
        Level.ScrollX = 0;
        BuildMenuButtons();
        IsBrowsing = false;
        ActionKind = 0;
        IsActionPending = false;
        IsConfirmMode = false;
        PendingAction = 0;
        DisplayMode = 0;
        CurrentStatusText = GameCommandMenu.DefaultStatusText;
        Player.IsFullLayout = false;
        SetupActionPanel();
        // Calls base.Enter directly, so this path skips the ResVersion check and the relabelling
        // in Enter, and it always leaves browsing off with progress at zero.
        base.Enter();
    }

    private void RefreshNextScreen()
    {
        if (IsBrowsing)
        {
            Right = new MenuButton(string.Empty, this, Buttons[ButtonIndex].CommandId, null);
        }
        else
        {
            Right = ActionPanel;
        }
    }

    public static void UpdateFocusedItem()
    {
        // The back button is refreshed only when it exists and the current point hits it.
        if (BackButton != null && BackButton.ClickAtPoint())
        {
            BackButton.RefreshAndNotifyCalm();
        }
    }
}
