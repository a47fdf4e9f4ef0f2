/*
 * Base for a screen that owns a bottom bar of Left, Right and Down buttons; its many empty virtual
 * hooks are defaults for subclasses to override. Enter closes the screen held in
 * GameState.ShownScreen and stores itself there, and the other static methods read that field.
 * DrawHighlight hands the three buttons to the bar painter. Each frame, UpdateHover asks
 * IsDownTarget whether a button's strip is pressed, or checks its key flag. It then fires that
 * button once and clears the shared flags so the same press does not fire again.
 */
using UnityEngine;
public class MenuItem2 {
    public MenuButton Left;
    public MenuButton Right;
    public MenuButton Down;
    public MenuButton Up;
    public static int ItemWidth = 100;
    public virtual void RouteInputSecondAlt(int keyCode) {
    }
    public virtual void UpdateSelectionFinal() {
    }
    public virtual void UpdateStarfieldM() {
    }
    /// <summary>
    /// OffsetX is the width of each bottom strip, and strip height is OffsetY + 10.
    /// </summary>
    public static int OffsetX = 68;
    public static int OffsetY = 26;
    /// <summary>
    /// Which strip was last hit: 0 is left, 1 is centre, 2 is right, and -1 means none after
    /// UpdateHover fires a button.
    /// </summary>
    public static int HoverDirection = -1;
    public static int PendingDirection = -1;
    public static int SelectionIndex;
    /// <summary>
    /// The order matters: OnClosed runs on the previous screen before the field is replaced. If the
    /// field were assigned first, this screen would close itself.
    /// </summary>
    public virtual void Enter() {
        EnterScreen();
    }
    /// <summary>
    /// Enter's work, which the renamed entry hooks below share. Subclasses reach it through any of
    /// them, so an override of one hook does not run when another is called.
    /// </summary>
    private void EnterScreen() {
        GameState.ResetInput();
        GameState.ReleaseKeys();
        if (GameState.ShownScreen != null) {
            GameState.ShownScreen.OnClosed();
        }
        GameState.ShownScreen = this;
        SharedStateSyncer.SyncSharedSlot045("cur Screen: " + GameState.ShownScreen?.ToString());
    }
    public virtual void DrawHighlight(UiPainter painter) {
        DrawSoftKeys(painter);
    }
    private void DrawSoftKeys(UiPainter painter) {
        // Moves the painter back by its current offsets and clips to the full area, so the bar is
        // placed in absolute coordinates.
        painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
        painter.SetClipRect(0, 0, GameState.Width, GameState.Height + 1);
        // On PC an active chat panel hides the bar; on other platforms the bar is always
        // considered.
        if (!ChatWindow.GetPanelInstance().IsActive || !Main.isPC) {
            if (GameState.CurrentDialog == null && !GameState.Instance.IsOpen) {
                GameState.SharedRenderer.PCHBBIDLNGI(painter, Left, Right, Down);
            }
        }
    }
    public virtual void OnClosed() {
    }
    public virtual void UpdateRadarPanel() {
    }
    public virtual void UpdateStarfieldF() {
    }
    /// <summary>
    /// A button with its own position (PositionX &gt;= 0 and PositionY != 0) uses its ClickAtPoint.
    /// Otherwise three strips along the bottom are tested. For example, with PPLAJJLOELD 240 and
    /// HAGPBLIODEH 320, the strips start at x 0, (240-68)&gt;&gt;1 = 86 and 172, each spanning y
    /// 289 to 325.
    /// </summary>
    public static bool IsDownTarget(MenuButton button) {
        if (button == null) {
            return false;
        }
        if (button.PositionX >= 0 && button.PositionY != 0) {
            return button.ClickAtPoint();
        }
        // While CurrentDialog is set, its buttons replace the screen's own. HoverDirection is set
        // whenever a strip accepts, even if the button asked about is a different one.
        if (GameState.CurrentDialog != null) {
            if (GameState.CurrentDialog.centerAnimation != null && GameState.IsPointerInBounds(GameState.Width - OffsetX >> 1, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                HoverDirection = 1;
                if ((object)button == (object)GameState.CurrentDialog.centerAnimation && GameState.PointerPressed && GameState.IsPointerReleased) {
                    return true;
                }
            }
            if (GameState.CurrentDialog.leftAnimation != null && GameState.IsPointerInBounds(0, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                HoverDirection = 0;
                if ((object)button == (object)GameState.CurrentDialog.leftAnimation && GameState.PointerPressed && GameState.IsPointerReleased) {
                    return true;
                }
            }
            if (GameState.CurrentDialog.rightAnimation != null && GameState.IsPointerInBounds(GameState.Width - OffsetX, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                HoverDirection = 2;
                // The right strip also fires the chat panel's ClearButton.
                if (((object)button == (object)GameState.CurrentDialog.rightAnimation || (object)button == (object)ChatWindow.GetPanelInstance().ClearButton) && (GameState.PointerPressed && GameState.IsPointerReleased)) {
                    return true;
                }
            }
        } else {
            if ((object)button == (object)GameState.ShownScreen.Left && GameState.IsPointerInBounds(0, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                HoverDirection = 0;
                if (GameState.PointerPressed && GameState.IsPointerReleased) {
                    return true;
                }
            }
            if ((object)button == (object)GameState.ShownScreen.Down && GameState.IsPointerInBounds(GameState.Width - OffsetX, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                HoverDirection = 2;
                if (GameState.PointerPressed && GameState.IsPointerReleased) {
                    return true;
                }
            }
            // While a MessageDialog is open, the centre strip accepts any button passed in, not
            // only Right.
            if ((object)button == (object)GameState.ShownScreen.Right || MessageDialog.CurrentDialog != null) {
                if (GameState.IsPointerInBounds(GameState.Width - OffsetX >> 1, GameState.Height - OffsetY - 5, OffsetX, OffsetY + 10)) {
                    HoverDirection = 1;
                    if (GameState.PointerPressed && GameState.IsPointerReleased) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    public virtual void ProcessMouse() {
    }
    public virtual void RouteInputFromSecond(int keyCode) {
    }
    public virtual void UpdateStarfieldJ() {
    }
    public virtual void UpdateLayout() {
    }
    public virtual void UpdateFrame() {
    }
    public virtual void UpdateRadarState() {
    }
    public virtual void AnimateSelectionPulse() {
    }
    public virtual void UpdateHover() {
        UpdateSoftKeys();
    }
    private void UpdateSoftKeys() {
        // Index 25 is read on PC and index 5 elsewhere. Clearing the flag and IsPointerReleased consumes
        // the press, because IsDownTarget needs IsPointerReleased to return true.
        if (GameState.KeyPressed[!Main.isPC ? 5 : 25] || IsDownTarget(GameState.ShownScreen.Right)) {
            GameState.KeyPressed[!Main.isPC ? 5 : 25] = false;
            HoverDirection = -1;
            GameState.IsPointerReleased = false;
            if (Right != null) {
                Right.RefreshAndNotifyCalm();
            }
        }
        if (GameState.KeyPressed[12] || IsDownTarget(GameState.ShownScreen.Left)) {
            GameState.KeyPressed[12] = false;
            HoverDirection = -1;
            GameState.IsPointerReleased = false;
            // When the chat panel is active, the left action goes to its SendButton instead of
            // Left.
            if (ChatWindow.GetPanelInstance().IsActive) {
                if (ChatWindow.GetPanelInstance().SendButton != null) {
                    ChatWindow.GetPanelInstance().SendButton.RefreshAndNotifyCalm();
                }
            } else if (Left != null) {
                Left.RefreshAndNotifyCalm();
            }
        }
        // The down/right-strip action comes last and returns early when neither its flag nor its
        // strip is pressed. When chat is active it goes to ClearButton.
        if (!GameState.KeyPressed[13] && !IsDownTarget(GameState.ShownScreen.Down)) {
            return;
        }
        GameState.KeyPressed[13] = false;
        HoverDirection = -1;
        GameState.IsPointerReleased = false;
        if (ChatWindow.GetPanelInstance().IsActive) {
            if (ChatWindow.GetPanelInstance().ClearButton != null) {
                ChatWindow.GetPanelInstance().ClearButton.RefreshAndNotifyCalm();
                return;
            }
        } else if (Down != null) {
            Down.RefreshAndNotifyCalm();
        }
    }
    public virtual void OnEnterScene() {
    }
    public virtual void RouteInputSecondDispatch(int keyCode) {
    }
    public virtual void UpdateZoneLoad() {
    }
    public virtual void HandleDrag(int keyCode) {
    }
    public virtual void HandleInputKey(int keyCode) {
    }
    public virtual void OnExitScene() {
    }
    // Renamed entry, draw and update hooks that subclasses call on the base or on a screen held in
    // GameState. Each does the work of Enter, DrawHighlight or UpdateHover; the key and scene hooks
    // are empty, like RouteInputSecondAlt and OnEnterScene.
    public virtual void EnterAcak() { EnterScreen(); }
    public virtual void EnterAttack() { EnterScreen(); }
    public virtual void EnterConfirmPrompt() { EnterScreen(); }
    public virtual void EnterImageError() { EnterScreen(); }
    public virtual void EnterItemPickup() { EnterScreen(); }
    public virtual void EnterNegative() { EnterScreen(); }
    public virtual void EnterOff() { EnterScreen(); }
    public virtual void EnterPercent() { EnterScreen(); }
    public virtual void EnterPng() { EnterScreen(); }
    public virtual void EnterSA81() { EnterScreen(); }
    public virtual void EnterSpace() { EnterScreen(); }
    public virtual void EnterThuDau() { EnterScreen(); }
    public virtual void Show() { EnterScreen(); }
    public virtual void DrawBorder(UiPainter painter) { DrawSoftKeys(painter); }
    public virtual void DrawCursor(UiPainter painter) { DrawSoftKeys(painter); }
    public virtual void DrawPanel(UiPainter painter) { DrawSoftKeys(painter); }
    public virtual void DrawShadow(UiPainter painter) { DrawSoftKeys(painter); }
    public virtual void UpdateActivate() { UpdateSoftKeys(); }
    public virtual void UpdateCancel() { UpdateSoftKeys(); }
    public virtual void UpdateConfirm() { UpdateSoftKeys(); }
    public virtual void UpdateMenu() { UpdateSoftKeys(); }
    public virtual void UpdatePageNext() { UpdateSoftKeys(); }
    public virtual void UpdateState() { UpdateSoftKeys(); }
    public virtual void UpdateUpInput() { UpdateSoftKeys(); }
    public virtual void UpdateButtonBar() { UpdateSoftKeys(); }
    public virtual void UpdateSoftKeyBar() { UpdateSoftKeys(); }
    public virtual void HandleKeyInput(int keyCode) {
    }
    public virtual void OnKeyPress(int keyCode) {
    }
    public virtual void GoBack() {
    }
    public virtual void JFHGJMPFENO() {
    }
    public virtual void JAACAALBDAE() {
    }
}
