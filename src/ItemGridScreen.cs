/// <summary>
/// Shows a centred grid of menu buttons and turns a choice into a stored index before entering
/// GameState.TitleMenuScreen. It opens with a single button carrying command 98, which rebuilds the
/// grid from GameMenuScreen.ItemNames. Command 97 keeps entries with a non-zero category and
/// command 98 keeps those with category zero. Each entry's command is 100 plus its index in
/// ItemNames, so Notify can map it back. UpdateHover moves selectedIndex on the direction flags,
/// and UpdateRadarState makes the selected button blink and rebuilds Right so it fires that
/// button's command.
/// </summary>
public class ItemGridScreen : MenuItem2, IValueNotifier
{
    private int selectedIndex;

    private MenuButton selectCommand;

    private int buttonWidth;

    private int buttonHeight;

    private int spacing;

    private int columns;

    private int rows;

    private MenuButton languageButton;

    public ItemGridScreen()
    {
        // The remainder of the time divided by 9 lies in 0..8, and 5 and 6 are turned into 4, so
        // the result is one of 0–4, 7 or 8.
        TileMapRenderer.PlayerX = (byte)(GameHelper.CurrentUnixMillis() % 9L);
        if (TileMapRenderer.PlayerX == 5 || TileMapRenderer.PlayerX == 6)
        {
            TileMapRenderer.PlayerX = 4;
        }
        Level.ResetView(true, -1, -1);
        // Starts the counter at ItemCommandBase, the same value UpdateRadarState wraps it back to.
        Level.CameraX = ItemCommandBase;
        Level.CameraY = 200;
    }

    public override void Enter()
    {
        SettingsMenu.GetInstance().ResetSession();
        base.Enter();
        languageButton = new MenuButton("VIỆT NAM", (IValueNotifier)this, 98, null);
        languageButton.PositionX = 0;
        languageButton.PositionY = 0;
        buttons = new ObjectList();
        buttons.JoinEntry(languageButton);
        LayoutButtons();
    }

    public override void DrawHighlight(UiPainter painter)
    {
        GameState.PaintBackdrop(painter);
        for (int i = 0; i < buttons.ItemCount(); i++)
        {
            if (buttons.PeekItem(i) != null)
            {
                ((MenuButton)buttons.PeekItem(i)).DrawFramed(painter);
            }
        }
        base.DrawHighlight(painter);
    }

    private ObjectList buttons = new ObjectList();

    public const int ItemCommandBase = 100;

    public override void UpdateHover()
    {
        base.UpdateHover();
        // Row and column are taken before the move. With 3 columns, index 4 is column 1 of row 1.
        int column = selectedIndex % columns;
        int row = selectedIndex / columns;
        // The else-if chain handles one direction per call. Each flag is cleared once read, so a
        // flag moves the selection one cell only.
        if (GameState.KeyPressed[4])
        {
            if (column > 0)
            {
                selectedIndex--;
            }
            GameState.KeyPressed[4] = false;
        }
        else if (GameState.KeyPressed[6])
        {
            if (column < columns - 1)
            {
                selectedIndex++;
            }
            GameState.KeyPressed[6] = false;
        }
        else if (GameState.KeyPressed[2])
        {
            if (row > 0)
            {
                selectedIndex -= columns;
            }
            GameState.KeyPressed[2] = false;
        }
        else if (GameState.KeyPressed[8])
        {
            if (row < rows - 1)
            {
                selectedIndex += columns;
            }
            GameState.KeyPressed[8] = false;
        }
        // A move down from a part-filled last row can overshoot. With 5 buttons in 3 columns,
        // index 2 moves down to 5, which is clamped to 4.
        if (selectedIndex < 0)
        {
            selectedIndex = 0;
        }
        if (selectedIndex >= buttons.ItemCount())
        {
            selectedIndex = buttons.ItemCount() - 1;
        }
        // Flag 5 activates whichever button the clamped index points at.
        if (GameState.KeyPressed[5])
        {
            if (selectedIndex >= 0)
            {
                ((MenuButton)buttons.PeekItem(selectedIndex)).RefreshAndNotifyCalm();
            }
            GameState.KeyPressed[5] = false;
        }
        GameState.ResetInput();
    }

    private void LayoutButtons()
    {
        // Restores the last stored index, which may lie beyond a shorter list until UpdateHover
        // clamps it.
        selectedIndex = GameMenuScreen.CurrentItemIndex;
        spacing = 5;
        buttonWidth = 76;
        buttonHeight = MenuItem2.OffsetY;
        columns = 2;
        // Three columns are used only when GameState.Width exceeds 3 × (76 + 5) = 243.
        if (GameState.Width > 3 * (buttonWidth + spacing))
        {
            columns = 3;
        }
        if (buttons.ItemCount() < 3)
        {
            columns = 2;
        }
        ItemGridScreen screen = this;
        // rows is the count divided by columns, rounded up. For example, 7 buttons in 3 columns
        // gives 2 + 1 = 3.
        int fullRows = buttons.ItemCount() / columns;
        int extraRow;
        if (buttons.ItemCount() % columns == 0)
        {
            extraRow = 0;
        }
        else
        {
            extraRow = 1;
        }
        screen.rows = fullRows + extraRow;
        for (int i = 0; i < buttons.ItemCount(); i++)
        {
            MenuButton button = (MenuButton)buttons.PeekItem(i);
            if (button != null)
            {
                // Centres the grid on HalfScreenWidth. With 3 columns the total width is 243, so
                // column 0 starts 121 to the left and each later column starts 81 further right. y
                // is centred on HalfScreenHeight the same way.
                int x = GameState.HalfScreenWidth - columns * (buttonWidth + spacing) / 2 + i % columns * (buttonWidth + spacing);
                int y = GameState.HalfScreenHeight - rows * (buttonHeight + spacing) / 2 + i / columns * (buttonHeight + spacing);
                button.PositionX = x;
                button.PositionY = y;
            }
        }
    }

    public void Notify(int commandId, object payload)
    {
        switch (commandId)
        {
            // Any command other than 97–99 comes from a grid button. commandId − 100 is its
            // position in the full ItemNames array, not in the filtered grid.
            default:
                SessionClient.GetInstanceG().CloseSession();
                GameMenuScreen.CurrentItemIndex = commandId - ItemCommandBase;
                MathTables.LogStatus("Default:    ServerListScreen.ipSelect " + GameMenuScreen.CurrentItemIndex.ToString());
                GameState.TitleMenuScreen.EnterGame();
                GameState.TitleMenuScreen.Enter();
                return;
            // The new buttons keep their original ItemNames index in their command id. The region
            // button is dropped by EmptyAll.
            case 97:
                buttons.EmptyAll();
                for (int i = 0; i < GameMenuScreen.ItemNames.Length; i++)
                {
                    if (GameMenuScreen.Categories[i] != 0)
                    {
                        buttons.JoinEntry(new MenuButton(GameMenuScreen.ItemNames[i], (IValueNotifier)this, ItemCommandBase + i, null));
                    }
                }
                // Layout has to be redone because both the count and the column choice depend on
                // the new list.
                LayoutButtons();
                return;
            case 98:
                buttons.EmptyAll();
                for (int j = 0; j < GameMenuScreen.ItemNames.Length; j++)
                {
                    if (GameMenuScreen.Categories[j] == 0)
                    {
                        buttons.JoinEntry(new MenuButton(GameMenuScreen.ItemNames[j], (IValueNotifier)this, ItemCommandBase + j, null));
                    }
                }
                LayoutButtons();
                return;
            case 99:
                SessionClient.GetInstanceG().CloseSession();
                // Unlike the default case, this stores selectedIndex, which is a position in the
                // grid.
                GameMenuScreen.CurrentItemIndex = selectedIndex;
                GameState.TitleMenuScreen.EnterGame();
                GameState.TitleMenuScreen.Enter();
                return;
        }
    }

    public override void UpdateRadarState()
    {
        // The counter advances once per call and returns to 100 once it passes 3 × PPLAJJLOELD +
        // 100.
        Level.CameraX++;
        if (Level.CameraX > GameState.Width * 3 + ItemCommandBase)
        {
            Level.CameraX = ItemCommandBase;
        }
        for (int i = 0; i < buttons.ItemCount(); i++)
        {
            MenuButton button = (MenuButton)buttons.PeekItem(i);
            // When PointerInputEnabled is false, buttons follow the key selection. Otherwise each button
            // is checked for a touch with ClickAtPoint.
            if (!GameState.PointerInputEnabled)
            {
                if (i == selectedIndex)
                {
                    // The selected button shows as pressed while FrameCount % 10 is 0–3, and as
                    // released for 4–9, which gives a blink.
                    if (GameState.FrameCount % 10 < 4)
                    {
                        button.IsPressed = true;
                    }
                    else
                    {
                        button.IsPressed = false;
                    }
                    // Right is rebuilt on every call with the selected button's CommandId, so
                    // triggering it goes through the default case of Notify.
                    selectCommand = new MenuButton(GameCommandMenu.SelectButtonLabel, (IValueNotifier)this, button.CommandId, null);
                    Right = selectCommand;
                }
                else
                {
                    button.IsPressed = false;
                }
            }
            else if (button != null && button.ClickAtPoint())
            {
                button.RefreshAndNotifyCalm();
            }
        }
    }
}
