/*
 * Shows pop-up message boxes. OpenTextDialog and QueueTextDialog split text into pages, and the
 * 8000 command in Notify steps through them; OpenMenuDialog builds one scrollable page driven by
 * the static LoadingProgress controller. CreateDialog sizes every instance and registers it in
 * SceneBase.Handlers. OnReset moves it into place each tick and removes it once its delay runs out
 * or another dialog takes Player.ActiveDialog, while OnDraw paints the frame, styled lines, icon
 * rows and command bar. Static fields hold the single current dialog, the menu, one queued message
 * and the countdown clock, and HandleMenuInput turns keys and touches into scrolling and button
 * presses.
 */
using System;

public class MessageDialog : SceneBase, IValueNotifier {
public int ShowDelay;
public int ScrollOffset;
public int Width = 100;
public string[] TextLines;
public int DrawX;
public int DrawY;
public int ContentHeight;
public int LayoutPadding;
public int BarOffset;
public int MaxScrollValue;
public AnimatedSprite TargetNpc;
/// <summary>
/// Clock shared by every countdown line: both are set to the current time when a dialog is created,
/// and LastTick moves forward only when a one-second step is taken.
/// </summary>
public static long CurrentTick;
public static long LastTick;
/// <summary>
/// Index into pages of the page this instance shows; only the instance held in CurrentDialog is
/// read when advancing.
/// </summary>
private int pageIndex;
private string[] pages;
public MenuButton PrimaryButton;
public MenuButton SecondaryButton;
public MenuButton TertiaryButton;
public static MessageDialog CurrentDialog;
public static MessageDialog TopMenu;
public static string PendingText;
public static AnimatedSprite PendingNpc;
public bool IsFocused;
public sbyte LeftIconCount;
public sbyte RightIconCount;
/// <summary>
/// Non-null only while a menu from OpenMenuDialog is open; command 1001 clears it.
/// </summary>
public static ScrollController LoadingProgress;
public static bool IsNpcDialog;
public int TopMargin;
/// <summary>
/// Static tick counter, set to 10 by each create call and decremented in OnReset; while above zero,
/// page-advance presses in Notify are ignored.
/// </summary>
public static int OpenDelay;
public int ExtraSpacing;
public int BottomMargin;
/// <summary>
/// Value shown by countdown lines; 0 means the start value has not yet been read from the line
/// text.
/// </summary>
public int RemainingCount;
private int secondRowCount;
private int firstRowCount;
private int extraRowCount;
private PixelImage iconImage;
/// <summary>
/// Pixels subtracted from each text line's y: 5 when buttons or level arrows sit below the box,
/// otherwise 0.
/// </summary>
public int LayoutMode;
private int iconId;
public bool HasScrollBar;
/// <summary>
/// Static pixel offset of the scrolled text, kept between 0 and MaxScrollValue by ScrollBy and the
/// drag code.
/// </summary>
public static int ScrollPosition;
/// <summary>
/// Icon slots at or past this combined index are drawn with IconC instead of IconA.
/// </summary>
public static int MaxIconRows = 7;
private int dragDelta;
/// <summary>
/// Pointer y at the last drag step; 0 means no drag is in progress.
/// </summary>
private int dragStartY;
public static void OpenTextDialog(string text, int delay, AnimatedSprite npc) {
// Each newline-separated piece becomes one page, and only the first page is laid out now. Later
// pages are built one at a time by Notify.
string[] pageTexts = MathTables.SplitAllHead(text, "\n", 0);
		Player.IsDialogOpen = true;
		CurrentDialog = CreateDialog(pageTexts[0], delay, npc);
		CurrentDialog.pageIndex = 0;
		CurrentDialog.pages = pageTexts;
		string label = GameCommandMenu.NextLabel;
		// A one-page message gets the close label straight away; otherwise the button reads "next"
		// and keeps that label on later pages, because Notify reuses the same button.
		if (pageTexts.Length == 1) label = GameCommandMenu.CloseLabel;
		// The listener is this first dialog, so command 8000 reaches its Notify, which then works
		// through the static CurrentDialog rather than through itself.
		CurrentDialog.PrimaryButton = new MenuButton(label, CurrentDialog, 8000, null);
		CurrentDialog.PrimaryButton.PositionX = GameState.ScreenWidth / 2 - 35;
		CurrentDialog.PrimaryButton.PositionY = GameState.ScreenHeight - 35;
		SettingsMenu.GetInstance().PlayHornEffect();
}
public static void OpenMenuDialog(string text, int delay, AnimatedSprite npc) {
string[] pageTexts = new string[] {text};
		// An NpcId of 5 marks NPC dialogs (see CreateDialog); for any other NPC, a busy level info
		// board stops updating while the menu is open.
		if (npc.NpcId != 5 && Level.Info.IsBusy) Level.Info.IsUpdating = false;
		Player.IsDialogOpen = true;
		TopMenu = CreateDialog(pageTexts[0], delay, npc);
		TopMenu.LayoutMode = 5;
		TopMenu.DrawX = GameState.ScreenWidth / 2 - TopMenu.Width / 2 - 1;
		TopMenu.DrawY = GameState.ScreenHeight - 20 - TopMenu.ContentHeight;
		TopMenu.pageIndex = 0;
		TopMenu.pages = pageTexts;
		LoadingProgress = new ScrollController();
		int lineCount = TopMenu.TextLines.Length;
		// The controller gets one 12-pixel row per wrapped line, and its viewport starts just
		// below the box top with 25 pixels of height taken off for the footer.
		LoadingProgress.ConfigureWithLog(lineCount, 12, TopMenu.DrawX, TopMenu.DrawY - TopMenu.LayoutMode + 12, TopMenu.Width + 2, TopMenu.ContentHeight - 25, true, 1);
		SettingsMenu.GetInstance().PlayHornEffect();
}
/// <summary>
/// Moves one 12-pixel text row per step and clamps the result. For example, 30 with direction -1
/// gives 18, and 6 with -1 gives -6, which is clamped to 0.
/// </summary>
private void ScrollBy(int direction) {
ScrollPosition += 12 * direction;
		if (ScrollPosition < 0) {
			ScrollPosition = 0;
		}
		if (ScrollPosition > MaxScrollValue) {
			ScrollPosition = MaxScrollValue;
		}
}
/// <summary>
/// Holds a single pending message, so a second call made before the current dialog closes
/// overwrites the first. If nothing is showing, the message opens at once and the slot is cleared.
/// </summary>
public static void QueueTextDialog(string text, AnimatedSprite npc) {
PendingText = text;
		PendingNpc = npc;
		if (CurrentDialog == null) {
			OpenTextDialog(PendingText, 100000, PendingNpc);
			PendingText = null;
			PendingNpc = null;
		}
}
public MessageDialog() {
}
/// <summary>
/// Same sizing and registration as CreateDialog, but it also stores an icon that OnDraw draws at
/// the bottom centre. It then adds 15 pixels of height after the screen cap, so the result can be
/// up to 15 pixels taller than that cap.
/// </summary>
public static MessageDialog CreateClanDialog(string text, int delay, AnimatedSprite npc, int iconIndex) {
OpenDelay = 10;
		MessageDialog dialog = new MessageDialog();
		dialog.Width = GameState.ScreenWidth - 30 - (GameState.Instance.IsPanelVisible ? GameState.Instance.PanelWidth : 0);
		if (dialog.Width > 320) {
			dialog.Width = 320;
		}
		if (text.Length < 10) {
			dialog.Width = 64;
		}
		if (GameState.ScreenWidth == 128) {
			dialog.Width = 128;
		}
		dialog.TextLines = TextRenderer.WrapFont.SplitToLines(text, dialog.Width - 10);
		dialog.ShowDelay = delay;
		dialog.TargetNpc = npc;
		dialog.iconId = iconIndex;
		Player.ActiveDialog = dialog;
		dialog.ContentHeight = 15 - dialog.ScrollOffset + dialog.TextLines.Length * 12 + 10;
		if (dialog.ContentHeight > GameState.ScreenHeight - 80) {
			dialog.ContentHeight = GameState.ScreenHeight - 80;
		}
		dialog.TopMargin = 10;
		if (GameState.Instance.IsPanelVisible) {
			dialog.TopMargin = 0;
		}
		SceneBase.Handlers.Add(dialog);
		IsNpcDialog = false;
		if (npc != null && npc.NpcId == 5) {
			IsNpcDialog = true;
			Level.Info.AddInfo(string.Empty, 1);
		}
		CurrentTick = LastTick = GameHelper.CurrentUnixMillis();
		dialog.ContentHeight += 15;
		return dialog;
}
/// <summary>
/// Width starts at the screen width minus 30 and minus the side panel when the panel is shown, for
/// example 480 - 30 = 450, capped to 320. Text under 10 characters forces a width of 64, and a
/// 128-pixel screen forces 128 over both rules.
/// </summary>
public static MessageDialog CreateDialog(string text, int delay, AnimatedSprite npc) {
OpenDelay = 10;
		MessageDialog dialog = new MessageDialog();
		dialog.Width = GameState.ScreenWidth - 30 - (GameState.Instance.IsPanelVisible ? GameState.Instance.PanelWidth : 0);
		if (dialog.Width > 320) {
			dialog.Width = 320;
		}
		if (text.Length < 10) {
			dialog.Width = 64;
		}
		if (GameState.ScreenWidth == 128) {
			dialog.Width = 128;
		}
		dialog.TextLines = TextRenderer.WrapFont.SplitToLines(text, dialog.Width - 10);
		dialog.ShowDelay = delay;
		dialog.TargetNpc = npc;
		Player.ActiveDialog = dialog;
		// ScrollOffset is still 0 on a new instance, so three wrapped lines give 15 + 36 + 10 = 61
		// pixels, capped at the screen height minus 80.
		dialog.ContentHeight = 15 - dialog.ScrollOffset + dialog.TextLines.Length * 12 + 10;
		if (dialog.ContentHeight > GameState.ScreenHeight - 80) {
			dialog.ContentHeight = GameState.ScreenHeight - 80;
		}
		dialog.TopMargin = 10;
		if (GameState.Instance.IsPanelVisible) {
			dialog.TopMargin = 0;
		}
		// Registering here makes OnReset and OnDraw run every tick until OnReset removes the
		// dialog again.
		SceneBase.Handlers.Add(dialog);
		IsNpcDialog = false;
		if (npc != null && npc.NpcId == 5) {
			IsNpcDialog = true;
			Level.Info.AddInfo(string.Empty, 1);
		}
		CurrentTick = LastTick = GameHelper.CurrentUnixMillis();
		return dialog;
}
public void DrawOverlayB(UiPainter painter) {
// Moves the painter back by its current offsets and clips to the full screen, so the command bar
// is drawn in screen coordinates whatever scrolling the text used.
painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, GameState.ScreenWidth, GameState.ScreenHeight);
		GameState.CommandBar.PaintBackground(painter);
		if (PrimaryButton != null) {
			// The primary button takes the centre slot, and the secondary and tertiary buttons
			// take the side slots.
			GameState.CommandBar.PaintCommands(painter, null, PrimaryButton, null);
		}
		if (SecondaryButton != null) {
			GameState.CommandBar.PaintCommands(painter, SecondaryButton, null, TertiaryButton);
		}
}
public override void OnDraw(UiPainter painter) {
// When the position is not yet positive, as happens before the first OnReset, drawing is skipped
// unless the client is active.
if (Level.GetInstance().IsPaused && Level.GetInstance().IsHidden) return;
		GameState.ResetTranslate(painter);
		int left = DrawX;
		int top = DrawY;
		int width = Width + 2;
		int height = ContentHeight;
		if (left <= 0 || top <= 0) {
			if (!GameState.Client.IsActive) {
				return;
			}
		}
		MenuItem.DrawGridFrame(painter, left, top, width, height, 16777215, false);
		int bounce = 0;
		if (TargetNpc != null) {
			// The frame counter modulo 10 is 0 to 2 on three of every ten frames, which shifts the
			// avatar down one pixel and makes it bob.
			bounce = GameState.FrameCount % 10 > 2 ? 0 : 1;
			SpriteCache.DrawSlot(painter, TargetNpc.AvatarId, DrawX + 14, DrawY + bounce, 0, RecordKeys.FlagMaskFive);
		}
		if (iconId != 0) {
			bounce = GameState.FrameCount % 10 > 2 ? 0 : 1;
			SpriteCache.DrawSlot(painter, iconId, DrawX + width / 2, DrawY + ContentHeight - 15 + bounce, 0, RecordKeys.FlagMaskSeven);
		}
		if (LoadingProgress != null) {
			// A menu clips off the bottom 16 pixels for the footer and shifts the text up by the
			// controller's current scroll target.
			painter.SetClipRect(left, top, width, height - 16);
			painter.OffsetBy(0, -LoadingProgress.VerticalTarget);
		}
		int savedX = 0;
		int savedY = 0;
		if (HasScrollBar) {
			// The current offsets are saved so that the block after the text loop can restore them
			// after scrolling.
			savedX = painter.GetOffsetYScaled();
			savedY = painter.GetOffsetY();
			painter.SetClipRect(left, top + 1, width, height - 17);
			painter.OffsetBy(0, -ScrollPosition);
		}
		int lastStyle = -1;
		for (int i = 0; i < TextLines.Length; i++) {
			// A line starting with "--" becomes a one-pixel rule across the middle of its 12-pixel
			// row, inset 10 pixels on each side.
			if (TextLines[i].StartsWith("--")) {
				painter.SetColorFromInt(0);
				painter.FillRect(left + 10, DrawY + ScrollOffset + i * 12 + 6, width - 20, 1);
			} else {
				TextRenderer font = TextRenderer.DefaultFont;
				int align = 2;
				string text = TextLines[i];
				int style = 0;
				// A "|" line carries a style in parts[1] and, when there are four parts, an
				// alignment in parts[2]; the last part is the text. The style carries over to the
				// following unprefixed lines, and int.Parse throws FormatException on a
				// non-numeric field.
				if (TextLines[i].StartsWith("|")) {
					string[] parts = MathTables.SplitAllHead(TextLines[i], "|", 0);
					if (parts.Length == 3) text = parts[2];
					if (parts.Length == 4) {
						text = parts[3];
						align = int.Parse(parts[2]);
					}
					style = int.Parse(parts[1]);
					lastStyle = style;
				} else {
					style = lastStyle;
				}
				// Styles without a case here, such as 6 or 9, keep DefaultFont.
				switch (style) {
				case -1:
					font = TextRenderer.DefaultFont;
					break;
				case 0:
					font = TextRenderer.GlyphDrawer;
					break;
				case 1:
					font = TextRenderer.HighlightFont;
					break;
				case 2:
					font = TextRenderer.AccentFont;
					break;
				case 3:
					font = TextRenderer.WrapFont;
					break;
				case 4:
					font = TextRenderer.InfoFont;
					break;
				case 5:
					font = TextRenderer.WarningFont;
					break;
				case 7:
					font = TextRenderer.ErrorFont;
					break;
				case 8:
					font = TextRenderer.PrimaryFont;
					break;
				}
				// A "<" line is a countdown. The first frame loads the start number from
				// countdown[1], and after that the number drops by one each time at least 1000 ms
				// have passed on the shared clock. It is drawn centred, followed by the label from
				// countdown[2].
				if (TextLines[i].StartsWith("<")) {
					string[] countdown = MathTables.SplitAllHead(MathTables.SplitAllHead(TextLines[i], "<", 0)[1], ">", 1);
					if (RemainingCount == 0) {
						RemainingCount = int.Parse(countdown[1]);
					} else {
						CurrentTick = GameHelper.CurrentUnixMillis();
						if (CurrentTick - LastTick >= 1000L) {
							LastTick = CurrentTick;
							RemainingCount--;
						}
					}
					text = RemainingCount.ToString() + " " + countdown[2];
					font.DrawString(painter, text, DrawX + Width / 2, DrawY + ScrollOffset + i * 12 - LayoutMode + 12, align);
				} else {
					// Alignment 2 centres the text on the box and 1 anchors it 5 pixels from the
					// right edge; any other value draws nothing for that line.
					if (align == 2) {
						font.DrawString(painter, text, DrawX + Width / 2, DrawY + ScrollOffset + i * 12 - LayoutMode + 12, align);
					}
					if (align == 1) {
						font.DrawString(painter, text, DrawX + Width - 5, DrawY + ScrollOffset + i * 12 - LayoutMode + 12, align);
					}
				}
			}
		}
		if (HasScrollBar) {
			GameState.ResetTranslate(painter);
			painter.OffsetBy(savedX, savedY);
		}
		// More than four icons are split into two centred rows, with the first row taking the
		// extra one: 7 icons give rows of 4 and 3, each slot 20 pixels wide.
		if (RightIconCount > 4) {
			firstRowCount = (RightIconCount + 1) / 2;
			secondRowCount = RightIconCount - firstRowCount;
			for (int i = 0; i < firstRowCount; i++) {
				painter.DrawTexture(BeanSession.IconB, left + width / 2 - firstRowCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(BeanSession.IconB), top + height - 17, 3);
			}
			for (int i = 0; i < secondRowCount; i++) {
				painter.DrawTexture(BeanSession.IconB, left + width / 2 - secondRowCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(BeanSession.IconB), top + height - 8, 3);
			}
			// IconA icons are drawn over the IconB slots, filling the first row before the second.
			// With 9 and 8 icons, the rows are 5 and 4, and the second row gets 3 IconA: its slots
			// at combined index 5 and 6 use IconA, and index 7 reaches MaxIconRows and switches to
			// IconC for the rest of that frame.
			if (LeftIconCount > 0) {
				iconImage = BeanSession.IconA;
				if (LeftIconCount >= firstRowCount) {
					extraRowCount = LeftIconCount - firstRowCount;
					for (int i = 0; i < firstRowCount; i++) {
						painter.DrawTexture(iconImage, left + width / 2 - firstRowCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(iconImage), top + height - 17, 3);
					}
					for (int i = 0; i < extraRowCount; i++) {
						if (i + firstRowCount >= MaxIconRows) iconImage = BeanSession.IconC;
						painter.DrawTexture(iconImage, left + width / 2 - secondRowCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(iconImage), top + height - 8, 3);
					}
				} else {
					for (int i = 0; i < LeftIconCount; i++) {
						painter.DrawTexture(iconImage, left + width / 2 - firstRowCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(iconImage), top + height - 17, 3);
					}
				}
			}
		} else {
			// With four or fewer icons there is one row, 13 pixels above the bottom, and IconA
			// covers the first LeftIconCount slots of the IconB row.
			for (int i = 0; i < RightIconCount; i++) {
				painter.DrawTexture(BeanSession.IconB, left + width / 2 - RightIconCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(BeanSession.IconB), top + height - 13, 3);
			}
			if (LeftIconCount > 0) {
				for (int i = 0; i < LeftIconCount; i++) {
					painter.DrawTexture(BeanSession.IconA, left + width / 2 - RightIconCount * 20 / 2 + i * 20 + UiPainter.GetAssetMode(BeanSession.IconA), top + height - 13, 3);
				}
			}
		}
		DrawOverlayB(painter);
}
public override void OnReset() {
// The level info board is paused while a menu is scrolling and resumes otherwise; this runs every
// tick.
if (LoadingProgress != null) {
			Level.Info.IsUpdating = false;
			LoadingProgress.ApplySmoothFling();
		} else {
			Level.Info.IsUpdating = true;
		}
		if (GameState.Instance.IsPanelVisible) {
			LayoutMode = 0;
			DrawX = GameState.ScreenWidth / 2 - Width / 2 - 1;
			DrawY = GameState.Instance.PanelTop - ContentHeight;
		} else {
			LayoutMode = 0;
			// Level arrows or dialog buttons below the box lift it to 20 pixels above the screen
			// bottom and shift the text by 5; otherwise the box sits 5 pixels above the bottom.
			if (Level.GetInstance().Down != null || Level.GetInstance().Left != null || Level.GetInstance().Right != null || PrimaryButton != null || SecondaryButton != null) {
				LayoutMode = 5;
				DrawX = GameState.ScreenWidth / 2 - Width / 2 - 1;
				DrawY = GameState.ScreenHeight - 20 - ContentHeight;
			} else {
				DrawX = GameState.ScreenWidth / 2 - Width / 2 - 1;
				DrawY = GameState.ScreenHeight - 5 - ContentHeight;
			}
		}
		if (ShowDelay > 0) {
			ShowDelay--;
		}
		// Once OpenDelay reaches zero, the board timer is reset each tick and every pending board
		// item except those with duration 70 gets a duration of 10.
		if (OpenDelay > 0) {
			OpenDelay--;
		} else {
			Level.Info.Board.Time = 0;
			for (int i = 0; i < Level.Info.Board.PendingItems.Size(); i++) {
				if (((TextElement)Level.Info.Board.PendingItems.ElementAt(i)).Duration != 70) {
					((TextElement)Level.Info.Board.PendingItems.ElementAt(i)).Duration = 10;
				}
			}
		}
		if (ScrollOffset > 1) {
			ScrollOffset--;
		}
		// Removal happens when this dialog has an NPC and either another dialog has taken
		// ActiveDialog or there is no active dialog, or, for any dialog, when ShowDelay has run
		// down to zero.
		if (TargetNpc != null && Player.ActiveDialog != null && (object)Player.ActiveDialog != (object)this || (TargetNpc != null && Player.ActiveDialog == null || ShowDelay <= 0)) {
			SceneBase.SceneTimers.Remove(this);
			SceneBase.Handlers.Remove(this);
		}
}
public void Notify(int commandId, object payload) {
// Command 1000 opens a platform request with the payload string, and any exception from that call
// is discarded. Non-PC builds then close the application, while PC builds go on to the 1001 close
// handling below.
if (commandId == 1000) {
			try {
				GameClient.Instance.OpenPlatformRequestUrl((string)payload);
			} catch (System.Exception) {
			}
			if (!Main.isPC) {
				GameClient.Instance.CloseApplication();
			} else {
				commandId = 1001;
			}
			GameState.ResetKeys();
		}
		// Command 1001 closes the menu: it clears the static menu state and restarts the level
		// info board. NPC dialogs also cut the current board item short.
		if (commandId == 1001) {
			LoadingProgress = null;
			Player.ActiveDialog = null;
			TopMenu = null;
			Level.Info.IsUpdating = true;
			Player.IsDialogOpen = false;
			if (IsNpcDialog) {
				Level.Info.Board.Time = 0;
				Level.Info.Board.CurrentItem.Duration = 10;
			}
		}
		// Page advance is ignored during the first ten OnReset ticks after any dialog is created.
		if (commandId != 8000 || OpenDelay > 0) {
			return;
		}
int nextPage = CurrentDialog.pageIndex;
		nextPage++;
		// After the last page, the queued message opens if there is one. Otherwise NPC dialogs
		// release the board items that hold a duration of 10000000 by setting them to 10.
		if (nextPage >= CurrentDialog.pages.Length) {
			Player.ActiveDialog = null;
			CurrentDialog = null;
			Level.Info.IsUpdating = true;
			Player.IsDialogOpen = false;
			if (PendingText != null) {
				OpenTextDialog(PendingText, 100000, PendingNpc);
				PendingText = null;
				PendingNpc = null;
				return;
			}
			if (!IsNpcDialog) {
				return;
			}
			Level.Info.Board.Time = 0;
			for (int i = 0; i < Level.Info.Board.PendingItems.Size(); i++) {
				if (((TextElement)Level.Info.Board.PendingItems.ElementAt(i)).Duration == 10000000) {
					((TextElement)Level.Info.Board.PendingItems.ElementAt(i)).Duration = 10;
				}
			}
			return;
		}
		// The next page is a new instance that keeps the delay, NPC, page list and button. If the
		// previous page has an NPC, its own OnReset drops it once ActiveDialog points here.
		MessageDialog next = CreateDialog(CurrentDialog.pages[nextPage], CurrentDialog.ShowDelay, CurrentDialog.TargetNpc);
		next.pageIndex = nextPage;
		next.pages = CurrentDialog.pages;
		next.PrimaryButton = CurrentDialog.PrimaryButton;
		CurrentDialog = next;
}
/// <summary>
/// Draws only the text lines, using a smaller font set, with no frame, icons or buttons; the
/// caller's scrollY is applied. The painter offsets are saved first and restored after the lines
/// are drawn.
/// </summary>
public void RenderSimpleList(UiPainter painter, int scrollY) {
int left = DrawX;
		int top = DrawY;
		int width = Width;
		int savedX = 0;
		int savedY = 0;
		savedX = painter.GetOffsetYScaled();
		savedY = painter.GetOffsetY();
		painter.OffsetBy(0, -scrollY);
		if (left <= 0 || top <= 0) {
			if (!GameState.Client.IsActive) {
				return;
			}
		}
		int lastStyle = -1;
		for (int i = 0; i < TextLines.Length; i++) {
			if (TextLines[i].StartsWith("--")) {
				painter.SetColorFromInt(16777215);
				// Rules sit 6 pixels above the row origin here, and text has no +12 shift, unlike
				// OnDraw.
				painter.FillRect(left + 10, DrawY + ScrollOffset + i * 12 - 6, width - 20, 1);
			} else {
				TextRenderer font = TextRenderer.SmallFont;
				int align = 2;
				string text = TextLines[i];
				int style = 0;
				if (TextLines[i].StartsWith("|")) {
					string[] parts = MathTables.SplitAllHead(TextLines[i], "|", 0);
					if (parts.Length == 3) text = parts[2];
					if (parts.Length == 4) {
						text = parts[3];
						align = int.Parse(parts[2]);
					}
					style = int.Parse(parts[1]);
					lastStyle = style;
				} else {
					style = lastStyle;
				}
				switch (style) {
				case -1:
					font = TextRenderer.SmallFont;
					break;
				case 0:
					font = TextRenderer.SmallAltFont;
					break;
				case 1:
					font = TextRenderer.HighlightFont;
					break;
				case 2:
					font = TextRenderer.ErrorFont;
					break;
				}
				if (TextLines[i].StartsWith("<")) {
					string[] countdown = MathTables.SplitAllHead(MathTables.SplitAllHead(TextLines[i], "<", 0)[1], ">", 1);
					if (RemainingCount == 0) {
						RemainingCount = int.Parse(countdown[1]);
					} else {
						CurrentTick = GameHelper.CurrentUnixMillis();
						if (CurrentTick - LastTick >= 1000L) {
							LastTick = CurrentTick;
							RemainingCount--;
						}
					}
					text = RemainingCount.ToString() + " " + countdown[2];
					font.DrawString(painter, text, DrawX + Width / 2, DrawY + ScrollOffset + i * 12 - LayoutMode, align);
				} else {
					if (align == 2) {
						font.DrawString(painter, text, DrawX + Width / 2, DrawY + ScrollOffset + i * 12 - LayoutMode, align);
					}
					if (align == 1) {
						font.DrawString(painter, text, DrawX + Width - 5, DrawY + ScrollOffset + i * 12 - LayoutMode, align);
					}
				}
			}
		}
		GameState.ResetTranslate(painter);
		painter.OffsetBy(savedX, savedY);
}
public void HandleMenuInput() {
if (HasScrollBar) {
			// Key indices differ between PC and other builds. Each press is cleared after it is
			// read, so one press scrolls exactly one 12-pixel row.
			if (GameState.KeyPressed[!Main.isPC ? 8 : 22]) {
				GameState.KeyPressed[!Main.isPC ? 8 : 22] = false;
				ScrollBy(1);
			}
			if (GameState.KeyPressed[!Main.isPC ? 2 : 21]) {
				GameState.KeyPressed[!Main.isPC ? 2 : 21] = false;
				ScrollBy(-1);
			}
			// The touch area spans the dialog's columns from the screen top down to ContentHeight.
			// Dragging the pointer up by 10 pixels raises ScrollPosition by 10, and releasing the
			// pointer resets the drag start.
			if (GameState.IsPointerInRect(DrawX, 0, Width + 2, ContentHeight)) {
				if (GameState.IsPointerDown) {
					if (dragStartY == 0) {
						dragStartY = GameState.PointerY;
					}
					dragDelta = dragStartY - GameState.PointerY;
					if (dragDelta != 0) {
						ScrollPosition += dragDelta;
						dragStartY = GameState.PointerY;
					}
					if (ScrollPosition < 0) {
						ScrollPosition = 0;
					}
					if (ScrollPosition > MaxScrollValue) {
						ScrollPosition = MaxScrollValue;
					}
				} else {
					dragStartY = 0;
				}
			}
		}
		if (LoadingProgress != null) {
			if (GameState.HasPointerInput) {
				LoadingProgress.StepScroll();
			}
			// Held keys move the menu controller 12 pixels per call, clamped between 0 and its
			// maximum.
			if (GameState.KeyHeld[!Main.isPC ? 2 : 21]) {
				LoadingProgress.VerticalPosition -= 12;
				if (LoadingProgress.VerticalPosition < 0) {
					LoadingProgress.VerticalPosition = 0;
				}
			}
			if (GameState.KeyHeld[!Main.isPC ? 8 : 22]) {
				GameState.KeyPressed[!Main.isPC ? 8 : 22] = false;
				LoadingProgress.VerticalPosition += 12;
				if (LoadingProgress.VerticalPosition > LoadingProgress.MaxVerticalPosition) {
					LoadingProgress.VerticalPosition = LoadingProgress.MaxVerticalPosition;
				}
			}
		}
		// The confirm key, or a touch on the current screen's right command, fires the first
		// button that exists, checking primary, then secondary, then tertiary.
		if (GameState.KeyPressed[!Main.isPC ? 5 : 25] || MenuItem2.IsDownTarget(GameState.CurrentScreen.Right)) {
			GameState.KeyPressed[!Main.isPC ? 5 : 25] = false;
			MenuItem2.HoverDirection = -1;
			if (PrimaryButton != null) {
				PrimaryButton.RefreshAndNotifyCalm();
			} else if (SecondaryButton != null) {
				SecondaryButton.RefreshAndNotifyCalm();
			} else if (TertiaryButton != null) {
				TertiaryButton.RefreshAndNotifyCalm();
			}
		}
		// The side buttons are not triggered while the menu is being dragged, so a scroll gesture
		// cannot press them.
		if (LoadingProgress == null || !LoadingProgress.IsDragging) {
			if (SecondaryButton != null) {
				if (GameState.KeyPressed[12] || GameState.KeyPressed[!Main.isPC ? 5 : 25] || MenuItem2.IsDownTarget(SecondaryButton)) {
					GameState.KeyPressed[12] = false;
					GameState.KeyPressed[!Main.isPC ? 5 : 25] = false;
					// The pointer flags are cleared so the same touch is not read again after this
					// handler.
					GameState.PointerPressed = false;
					GameState.PointerReleased = false;
					SecondaryButton.RefreshAndNotifyCalm();
					MenuItem2.HoverDirection = -1;
				}
			}
			if (TertiaryButton != null) {
				if (GameState.KeyPressed[13] || MenuItem2.IsDownTarget(TertiaryButton)) {
					GameState.KeyPressed[13] = false;
					GameState.PointerPressed = false;
					GameState.PointerReleased = false;
					TertiaryButton.RefreshAndNotifyCalm();
					MenuItem2.HoverDirection = -1;
				}
			}
		}
}
}
