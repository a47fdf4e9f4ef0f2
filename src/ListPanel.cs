/// <summary>
/// Runs a message-and-entry screen: the constructor builds one TextInputField sized from the screen
/// width. The loading methods then wrap a message into Lines, clear and configure the field, set a
/// Back soft key on the left and the caller's button in the centre, and make this the active
/// screen. The paint methods draw Lines, then the field, then the base actor. The key methods hand
/// each code to the field before the base, and the update methods tick the field's timers before
/// the base animations. Lines stays null until a loading method has run.
/// </summary>
public class ListPanel : Actor {

	/// <summary>
	/// Wrapped message rows; assigned only by the loading methods, so every paint method passes
	/// null until one of them has run.
	/// </summary>
	protected string[] Lines;
	/// <summary>
	/// Entry box owned by this screen; created once in the constructor and shared by every paint,
	/// key and update method.
	/// </summary>
	public TextInputField Layout;
	/// <summary>
	/// Horizontal inset, fixed at construction: 40, or 10 on screens 176 wide or less.
	/// </summary>
	private int margin;

	public virtual void RefreshLayout() {
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	public virtual void MakeActive() {
		GameState.ActiveScreen = this;
	}

	public virtual void PaintHeader(UiPainter painter) {
		GameState.Text.DrawLinesLeft(painter, margin, GameState.ScreenHeight - 21 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 8, -121, Lines);
		// Drawing order is text, then field, then inherited rendering; every paint method keeps
		// this order.
		Layout.DrawInputField(painter);
		// base.Render, not this.Render, because the Render override would draw the text and field
		// a second time.
		base.Render(painter);
	}

	public void DismissPanel() {
		// DismissPanel, HideView, CloseWindow, CloseDetails and CollapseView all make this same
		// CloseScreen call.
		GameState.CloseScreen();
	}

	public virtual void ShowPanel() {
		GameState.ActiveScreen = this;
	}

	public void ExitView() {
		// ExitView and CloseView are the two methods that use PopScreen.
		GameState.PopScreen();
	}

	public virtual void ResetView() {
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	public void LoadTextPage(string text, MenuButton button, int mode) {
		// Clears any entry left over from the previous message before the new mode is set.
		Layout.SetText(string.Empty);
		Layout.SetInputMode(mode);
		// Wrap width is the screen width less four margins: a 240-wide screen gives 240 - 160 =
		// 80, and a 176-wide one gives 176 - 40 = 136.
		this.Lines = TextRenderer.TextMeasure.WrapLines(text, GameState.ScreenWidth - margin * 4);
		// The left soft key is always a new Back button bound to the GameState instance, and it
		// replaces whatever was there.
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), -61, null);
		// The centre soft key is the caller's button as given; the right soft key stays the field
		// relay set in the constructor.
		centerAnimation = button;
		// Reset is overridden to make this the active screen, so the page is shown as soon as it
		// is loaded.
		Reset();
	}

	public virtual void OpenView() {
		GameState.ActiveScreen = this;
	}

	public void LoadTextItem(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		// Unlike LoadTextPage, this uses the field's default-length mode setter.
		Layout.SetInputModeDefaultLength(mode);
		// Six margins: a 176-wide screen gives 176 - 60 = 116.
		this.Lines = TextRenderer.TextMeasure.SplitToWidth(text, GameState.ScreenWidth - margin * 6);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 1, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void PaintFooter(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - 8 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 3, -58, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public void CloseView() {
		GameState.PopScreen();
	}

	public override void UpdateAnimations() {
		// Ticks the field, then the inherited animations. The other timer methods call
		// base.UpdateAnimations directly, so the field is ticked once per call, not twice.
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	/// <summary>
	/// Keys arriving through the inherited path go to the field's text handler first. The other key
	/// methods call base.SetKeyFlags, so the field does not see one key twice.
	/// </summary>
	public override void SetKeyFlags(int keyCode) {
		Layout.HandleTextKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void SetRowOffset(int keyCode) {
		// Uses the keypad handler instead of the text handler and is otherwise the same two steps;
		// several key methods below share this form.
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void SetColumnOffset(int keyCode) {
		Layout.HandleTextKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void ClearSelection() {
		// Fast-timer variant; it differs from the slow-timer methods only in this call.
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public virtual void FocusView() {
		GameState.ActiveScreen = this;
	}

	public virtual void PaintSelection(UiPainter painter) {
		GameState.Text.DrawLinesLeft(painter, margin, GameState.ScreenHeight - -86 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 3, 73, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void PaintCursor(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - -91 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 3, 74, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void SelectView() {
		GameState.ActiveScreen = this;
	}

	public virtual void ReloadLayout() {
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	public override void Render(UiPainter painter) {
		// Main render override draws centred text two margins narrower than the screen, so a
		// 240-wide screen gives 160.
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - 77 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 2, 69, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void SetLineIndex(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void EnterView() {
		GameState.ActiveScreen = this;
	}

	public void SetStatusText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputMode(mode);
		// Full screen width is passed to the line breaker here.
		this.Lines = TextRenderer.TextMeasure.BreakToWidth(text, GameState.ScreenWidth - margin * 0);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 53, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void ResetSelection() {
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public void ReturnHome() {
		// Same ReturnToPrevious call as GoBack, GoHome, ReturnToMenu, ExitToStart, ReturnToParent
		// and ReturnToRoot.
		GameState.ReturnToPrevious();
	}

	public virtual void ActivateList() {
		GameState.ActiveScreen = this;
	}

	public virtual void UpdateLayout() {
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	public virtual void RebuildLayout() {
		Layout.UpdateTimersSlow();
		base.UpdateAnimations();
	}

	public ListPanel() {
		// Default inset, which narrow screens of 176 or less replace with 10.
		margin = 40;
		if (GameState.ScreenWidth <= 176) {
			margin = 10;
		}
		Layout = new TextInputField();
		// The field sits 10 inside the margin on each side. At 240 wide, PosX = 50 and Width = 240
		// - 2 * 50 = 140; at 176 wide, PosX = 20 and Width = 136.
		Layout.PosX = margin + 10;
		// Top is SelectionIndex + 43 above the screen bottom and height is SelectionIndex + 2, so
		// the field's bottom edge always lands 41 above the screen bottom.
		Layout.PosY = GameState.ScreenHeight - MenuItem2.SelectionIndex - 43;
		Layout.Width = GameState.ScreenWidth - 2 * (margin + 10);
		Layout.Height = MenuItem2.SelectionIndex + 2;
		// Active from the start; nothing in this class turns it off.
		Layout.IsActive = true;
		// The right soft key is the field's relay, wired once here. The loading methods set only
		// the left and centre keys, so they never replace it.
		rightAnimation = Layout.EventRelay;
	}

	public virtual void SetPageIndex(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void PaintBorder(UiPainter painter) {
		// Right-aligned variant; its width is the screen width less one margin.
		GameState.Text.DrawLinesRight(painter, margin, GameState.ScreenHeight - 80 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 1, 104, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void HighlightView() {
		GameState.ActiveScreen = this;
	}

	public virtual void ClearHighlight() {
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public void SetTitleText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputMode(mode);
		this.Lines = TextRenderer.TextMeasure.WrapToWidth(text, GameState.ScreenWidth - margin * 4);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 25, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void PaintScrollbar(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - 49 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 5, 83, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public override void Reset() {
		// Only makes this the active screen; the many activation methods in this class do exactly
		// the same.
		GameState.ActiveScreen = this;
	}

	public void GoBack() {
		GameState.ReturnToPrevious();
	}

	public void GoHome() {
		GameState.ReturnToPrevious();
	}

	public void ShowText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputModeDefaultLength(mode);
		// Two margins: a 240-wide screen gives 160 and a 176-wide one gives 156.
		this.Lines = TextRenderer.TextMeasure.WrapToWidth(text, GameState.ScreenWidth - margin * 2);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 8882, null);
		centerAnimation = button;
		Reset();
	}

	public void Show(string text, MenuButton button, int mode) { ShowText(text, button, mode); }

	public virtual void SetMarkerIndex(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public void HideView() {
		GameState.CloseScreen();
	}

	public virtual void PaintHighlight(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - -126 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 4, -13, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void PaintTitle(UiPainter painter) {
		GameState.Text.DrawLinesLeft(painter, margin, GameState.ScreenHeight - 47 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 8, 79, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public void SetFooterText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputModeDefaultLength(mode);
		// Same splitter and six-margin width as LoadTextItem.
		this.Lines = TextRenderer.TextMeasure.SplitToWidth(text, GameState.ScreenWidth - margin * 6);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), -107, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void ReloadAll() {
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public void ReturnToMenu() {
		GameState.ReturnToPrevious();
	}

	public virtual void SetViewportX(int keyCode) {
		Layout.HandleTextKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void SetViewportY(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public void ExitToStart() {
		GameState.ReturnToPrevious();
	}

	public virtual void ShowMenu() {
		GameState.ActiveScreen = this;
	}

	public virtual void ShowDialog() {
		GameState.ActiveScreen = this;
	}

	public virtual void SetCursorRow(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void ActivateSubview() {
		GameState.ActiveScreen = this;
	}

	public virtual void ActivateHelp() {
		GameState.ActiveScreen = this;
	}

	public virtual void PaintNotice(UiPainter painter) {
		GameState.Text.DrawLinesLeft(painter, margin, GameState.ScreenHeight - 101 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 3, -125, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void PaintStatus(UiPainter painter) {
		GameState.Text.DrawLinesLeft(painter, margin, GameState.ScreenHeight - -73 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 1, -69, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void PaintDivider(UiPainter painter) {
		GameState.Text.DrawLinesRight(painter, margin, GameState.ScreenHeight - -77 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 3, -38, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void ClearContent() {
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public virtual void SetHorizontalOffset(int keyCode) {
		Layout.HandleTextKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public void SetHeaderText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputModeDefaultLength(mode);
		// Five margins: a 240-wide screen gives 40 and a 176-wide one gives 126.
		this.Lines = TextRenderer.TextMeasure.SplitToWidth(text, GameState.ScreenWidth - margin * 5);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), -74, null);
		centerAnimation = button;
		Reset();
	}

	public void CloseWindow() {
		GameState.CloseScreen();
	}

	public void ReturnToParent() {
		GameState.ReturnToPrevious();
	}

	public virtual void SetDepth(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void OpenDetails() {
		GameState.ActiveScreen = this;
	}

	public void SetDescription(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputModeDefaultLength(mode);
		this.Lines = TextRenderer.TextMeasure.WrapLines(text, GameState.ScreenWidth - margin * 5);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 14, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void SetSelectedRow(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void OpenSearch() {
		GameState.ActiveScreen = this;
	}

	public virtual void OpenOptions() {
		GameState.ActiveScreen = this;
	}

	public void CollapseView() {
		GameState.CloseScreen();
	}

	public virtual void PaintMarker(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - -106 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 8, 71, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public virtual void SetLeftMargin(int keyCode) {
		Layout.HandleTextKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public void SetCaption(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		Layout.SetInputModeDefaultLength(mode);
		// FitToWidth receives the full screen width.
		this.Lines = TextRenderer.TextMeasure.FitToWidth(text, GameState.ScreenWidth - margin * 0);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), 195, null);
		centerAnimation = button;
		Reset();
	}

	public void CloseDetails() {
		GameState.CloseScreen();
	}

	public virtual void ResetContent() {
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

	public virtual void OpenSettings() {
		GameState.ActiveScreen = this;
	}

	public virtual void OpenFilter() {
		GameState.ActiveScreen = this;
	}

	public virtual void OpenResults() {
		GameState.ActiveScreen = this;
	}

	public virtual void PaintOverlay(UiPainter painter) {
		GameState.Text.DrawLinesCentered(painter, margin, GameState.ScreenHeight - 67 - MenuItem2.OffsetY, GameState.ScreenWidth - margin * 8, -122, Lines);
		Layout.DrawInputField(painter);
		base.Render(painter);
	}

	public void ReturnToRoot() {
		GameState.ReturnToPrevious();
	}

	public void SetSubtitleText(string text, MenuButton button, int mode) {
		Layout.SetText(string.Empty);
		// Uses the plain mode setter, as LoadTextPage and SetTitleText do.
		Layout.SetInputMode(mode);
		this.Lines = TextRenderer.TextMeasure.WrapToWidth(text, GameState.ScreenWidth - margin * 2);
		leftAnimation = new MenuButton(GameCommandMenu.Back, (IValueNotifier)GameState.GetInstance(), -195, null);
		centerAnimation = button;
		Reset();
	}

	public virtual void SetPageOffset(int keyCode) {
		Layout.HandleKeypadKey(keyCode);
		base.SetKeyFlags(keyCode);
	}

	public virtual void ClearPage() {
		// Fast timers, then inherited animations, as in ClearSelection.
		Layout.UpdateTimersFast();
		base.UpdateAnimations();
	}

}
