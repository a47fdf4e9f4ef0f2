/// <summary>
/// A singleton dialog that lays out a wrapped title and a column of text fields above a Cancel and
/// an OK button, then draws itself over the level. SetupAndActivate must run first: it sets the
/// field count, builds the fields and buttons, and resets focus. Key and touch input move the
/// single active field. The buttons report back through Notify, which returns to the level or sends
/// every field's text to GameClient3 once none is empty.
/// </summary>
public class MenuScreen : MenuItem2, IValueNotifier {
    /// <summary>
    /// Shared instance created lazily by GetInstance and cleared by EraseInstance.
    /// </summary>
    public static MenuScreen Instance;

    public TextInputField[] Items;
    private int posX;
    private int posY;
    private int width;
    private int height;
    private string[] titleLines;
    /// <summary>
    /// Index of the field that holds focus; wraps around at both ends of Items.
    /// </summary>
    private int focusIndex;
    private int fieldCount;

    /// <summary>
    /// Only the first active field receives the key, then the base class also handles it.
    /// </summary>
    public override void HandleDrag(int keyCode) {
        for (int a = 0; a < Items.Length; a++) {
            if (Items[a].IsActive) {
                Items[a].HandleTextKey(keyCode);
                break;
            }
        }

        base.HandleDrag(keyCode);
    }

    public static MenuScreen GetInstance() {
        if (Instance == null) {
            Instance = new MenuScreen();
        }

        return Instance;
    }

    /// <summary>
    /// Key 2 moves focus back and key 8 moves it forward, wrapping, so with three fields, moving
    /// back from 0 lands on 2.
    /// </summary>
    public override void UpdateHover() {
        if (GameState.KeyPressed[2]) {
            focusIndex--;
            if (focusIndex < 0) {
                focusIndex = Items.Length - 1;
            }
        } else if (GameState.KeyPressed[8]) {
            focusIndex++;
            if (focusIndex > Items.Length - 1) {
                focusIndex = 0;
            }
        }

        // A pointer press inside a field's rectangle moves focus to that field.
        bool tapped = false;
        for (int a = 0; a < Items.Length; a++) {
            if (GameState.IsPointerDown && GameState.IsPointerInRect(Items[a].PosX, Items[a].PosY, Items[a].Width, Items[a].Height)) {
                focusIndex = a;
                tapped = true;
                break;
            }
        }

        // Only on those keys or a tap is the active flag reassigned, so exactly one field is
        // active afterwards.
        if (GameState.KeyPressed[2] || GameState.KeyPressed[8] || tapped) {
            GameState.ClearKeyPressed();

            for (int a = 0; a < Items.Length; a++) {
                if (focusIndex == a) {
                    Items[a].IsActive = true;
                    if (!GameState.IsTouchScreen) {
                        Down = Items[a].EventRelay;
                    }
                }
                else {
                    Items[a].IsActive = false;
                }
            }
        }

        base.UpdateHover();

        // Key presses are cleared after the base update as well, so none carry into the next
        // frame.
        GameState.ClearKeyPressed();
    }

    public override void Enter() {
        focusIndex = 0;
        base.Enter();
    }

    /// <summary>
    /// Must run after fieldCount is set, since it sizes Items from it.
    /// </summary>
    private void BuildLayout(string title) {
        width = GameState.ScreenWidth - 20;
        // The width is capped at 320, so on a 480-wide screen width is 320 and posX is 80.
        if (width > 320) {
            width = 320;
        }

        MathTables.LogStatus("title= " + title);
        titleLines = TextRenderer.GlyphDrawer.SplitLines(title, width - 20);

        posX = (GameState.ScreenWidth - width) / 2;

        Items = new TextInputField[fieldCount];

        height = Items.Length * 35 + (titleLines.Length - 1) * 20 + 40;
        // The box sits 40 px above the bottom edge, raised again by the extra title height.
        posY = GameState.ScreenHeight - height - 40 - (titleLines.Length - 1) * 20;

        for (int a = 0; a < Items.Length; a++) {
            Items[a] = new TextInputField();
            Items[a].EmptyHint = string.Empty;
            Items[a].PosX = posX + 10;
            Items[a].PosY = posY + 35 + (titleLines.Length - 1) * 20 + a * 35;
            Items[a].Width = width - 20;
            Items[a].Height = MenuItem2.SelectionIndex + 2;
            if (GameState.IsTouchScreen) {
                Items[0].IsActive = false;
            }
            else {
                Items[0].IsActive = true;
            }

            if (!GameState.IsTouchScreen) {
                Down = Items[0].EventRelay;
            }
        }

        // Cancel notifies id 1 and OK notifies id 2; Notify dispatches on these ids.
        Left = new MenuButton(GameCommandMenu.CancelText, (IValueNotifier)this, 1, (object)null);
        Right = new MenuButton(GameCommandMenu.OkText, (IValueNotifier)this, 2, (object)null);

        // On touch screens the two buttons are centred side by side just below the box.
        if (GameState.IsTouchScreen) {
            Right.PositionX = GameState.ScreenWidth / 2 + 18;
            Left.PositionX = GameState.ScreenWidth / 2 - 85;
            Right.PositionY = Left.PositionY = posY + height + 5;
        }
    }

    public MenuScreen() {
    }

    public override void UpdateRadarState() {
        Level.GetInstance().UpdateRadarState();
        for (int a = 0; a < Items.Length; a++) {
            Items[a].UpdateTimersSlow();
        }
    }

    /// <summary>
    /// Id 1 returns to the level and drops the shared instance. For id 2, any null or empty field
    /// shows a message and sends nothing; otherwise all fields are sent.
    /// </summary>
    public void Notify(int commandId, object payload) {
        if (commandId == 1) {
            Level.Instance.Enter();
            EraseInstance();
        }

        if (commandId != 2) {
            return;
        }

        for (int a = 0; a < Items.Length; a++) {
            if (Items[a].GetText() == null || Items[a].GetText().Equals(string.Empty)) {
                GameState.ShowMessage(GameCommandMenu.TextSlot54);
                return;
            }
        }

        GameClient3.GetInstance().SendInputFields(Items);

        Level.Instance.Enter();
    }

    public void EraseInstance() {
        Instance = null;
    }

    /// <summary>
    /// The level is drawn first so the dialog appears on top of it.
    /// </summary>
    public override void DrawHighlight(UiPainter painter) {
        Level.GetInstance().DrawHighlight(painter);
        MenuItem.DrawGridFrame(painter, posX, posY, width, height, -1, true);

        for (int a = 0; a < titleLines.Length; a++) {
            TextRenderer.DefaultFont.DrawString(painter, titleLines[a], GameState.ScreenWidth / 2, posY + 15 + a * 20, 2);
        }

        for (int b = 0; b < Items.Length; b++) {
            Items[b].DrawInputField(painter);
        }

        base.DrawHighlight(painter);
    }

    /// <summary>
    /// Sets the field count, rebuilds the layout for the title, then enters the screen with focus
    /// on the first field.
    /// </summary>
    public void SetupAndActivate(int fieldCount, string title) {
        this.fieldCount = fieldCount;
        BuildLayout(title);

        Enter();
    }
}
