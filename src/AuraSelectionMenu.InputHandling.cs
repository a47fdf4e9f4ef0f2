public partial class AuraSelectionMenu : MenuItem2, IValueNotifier {
    public override void HandleDrag(int keyCode) {
        hud.HandleTextKey(keyCode);
    }
    /// <summary>
    /// Held keys that repeat are forwarded to the same text handler as fresh presses, so typing in
    /// the name field behaves the same either way.
    /// </summary>
    public virtual void OnKeyRepeated(int keyCode) {
        hud.HandleTextKey(keyCode);
    }
    public virtual void OnKeypadPressed(int keyCode) {
        hud.HandleKeypadKey(keyCode);
    }
    /// <summary>
    /// Input is read in a fixed order: section changes first, then the actions of whichever section
    /// is now active, then pointer hits, which can override the keyboard result in the same update.
    /// </summary>
    public override void UpdateHover() {
        // The key index depends on Main.isPC; the section index wraps, so stepping back from 0
        // lands on the last entry of SectionLabels.
        if (GameState.KeysPressed[!Main.isPC ? 2 : 21]) {
            ActiveSection--;
            if (ActiveSection < 0) {
                ActiveSection = GameCommandMenu.SectionLabels.Length - 1;
            }
        }
        if (GameState.KeysPressed[!Main.isPC ? 8 : 22]) {
            ActiveSection++;
            if (ActiveSection >= GameCommandMenu.SectionLabels.Length) {
                ActiveSection = 0;
            }
        }
        if (ActiveSection == 0) {
            // Only outside pointer mode does the Down link point at the HUD's relay; the other
            // sections set it to null.
            if (!GameState.IsPointerMode) {
                Down = hud.EventRelay;
            }
            hud.UpdateTimersSlow();
        }
        if (ActiveSection == 1) {
            // Stepping the aura type wraps at both ends of AuraNames and re-applies the aura at
            // once.
            if (GameState.KeysPressed[!Main.isPC ? 4 : 23]) {
                SelectedIndex--;
                if (SelectedIndex < 0) {
                    SelectedIndex = GameCommandMenu.AuraNames.Length - 1;
                }
                EnterStage();
            }
            if (GameState.KeysPressed[!Main.isPC ? 6 : 24]) {
                SelectedIndex++;
                if (SelectedIndex > GameCommandMenu.AuraNames.Length - 1) {
                    SelectedIndex = 0;
                }
                EnterStage();
            }
            Down = null;
        }
        if (ActiveSection == 2) {
            if (GameState.KeysPressed[!Main.isPC ? 4 : 23]) {
                SelectedSubIndex--;
                if (SelectedSubIndex < 0) {
                    // Variant bounds always come from AuraVariantNames[0], whichever aura type is
                    // selected.
                    SelectedSubIndex = GameCommandMenu.AuraVariantNames[0].Length - 1;
                }
                EnterStage();
            }
            if (GameState.KeysPressed[!Main.isPC ? 6 : 24]) {
                SelectedSubIndex++;
                if (SelectedSubIndex > GameCommandMenu.AuraVariantNames[0].Length - 1) {
                    SelectedSubIndex = 0;
                }
                EnterStage();
            }
            Down = null;
        }
        // Hit areas are a three-cell-wide strip centred on the screen; in landscape, rows start
        // higher and are shorter.
        if (GameState.PointerPressed) {
            int rowTop = 110;
            int rowHeight = 60;
            int cellWidth = 78;
            if (GameState.ScreenWidth > GameState.ScreenHeight) {
                rowTop = 100;
                rowHeight = 40;
            }
            if (GameState.IsPointerInRect(GameState.ScreenWidth / 2 - 3 * cellWidth / 2, 15, cellWidth * 3, 80)) {
                ActiveSection = 0;
                hud.IsActive = true;
            }
            if (GameState.IsPointerInRect(GameState.ScreenWidth / 2 - 3 * cellWidth / 2, rowTop - 30, cellWidth * 3, rowHeight + 5)) {
                ActiveSection = 1;
                int previousIndex = SelectedIndex;
                // Integer division picks the cell: with ScreenWidth 800 the strip starts at 400 -
                // 117 = 283, so PointerX 400 gives 117 / 78 = 1.
                SelectedIndex = (GameState.PointerX - (GameState.ScreenWidth / 2 - 3 * cellWidth / 2)) / cellWidth;
                if (SelectedIndex < 0) {
                    SelectedIndex = 0;
                }
                if (SelectedIndex > GameCommandMenu.AuraNames.Length - 1) {
                    SelectedIndex = GameCommandMenu.AuraNames.Length - 1;
                }
                // The aura is only re-applied when the tap actually changed the selection.
                if (previousIndex != SelectedIndex) {
                    EnterStage();
                }
            }
            if (GameState.IsPointerInRect(GameState.ScreenWidth / 2 - 3 * cellWidth / 2, rowTop - 30 + rowHeight + 5, cellWidth * 3, 65)) {
                ActiveSection = 2;
                int previousSubIndex = SelectedSubIndex;
                SelectedSubIndex = (GameState.PointerX - (GameState.ScreenWidth / 2 - 3 * cellWidth / 2)) / cellWidth;
                if (SelectedSubIndex < 0) {
                    SelectedSubIndex = 0;
                }
                if (SelectedSubIndex > GameCommandMenu.AuraVariantNames[0].Length - 1) {
                    SelectedSubIndex = GameCommandMenu.AuraVariantNames[0].Length - 1;
                }
                if (previousSubIndex != SelectedSubIndex) {
                    EnterStage();
                }
            }
        }
        // The base hover logic runs only when keyboard input is not allowed.
        if (!KeyboardHelper.IsKeyboardAllowed) {
            base.UpdateHover();
        }
        // Keys and pointer state are cleared only after every section has read them.
        GameState.ClearKeys();
        GameState.ClearPointer();
    }
}
