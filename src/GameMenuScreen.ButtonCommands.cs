/*
 * Draws the title screen, and turns menu-button command ids into actions through Notify. The
 * server list is held in shared static parallel arrays (ItemNames, ItemDescriptions,
 * DiscipleLevels, Categories), all indexed by CurrentItemIndex. LoadResourceList fills these
 * arrays from saved bytes, or from ActiveLabel text when nothing is saved. SaveResourceList writes
 * them back together with the delay byte. ApplyResourceEntry copies the selected entry into the
 * GameClient connection settings. PaintScreen reads the static flags IsBrowsing, IsConfirmMode,
 * IsActionPending and ActiveSlot, which Notify, ResetState2 and ApplyResourceEntry set, so the
 * layout drawn follows whichever of those ran last.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public partial class GameMenuScreen : MenuItem2, IValueNotifier {
    /// <summary>
    /// Static initializers run from top to bottom, so each label field below that copies this
    /// value, directly or through another field, sees it already set.
    /// </summary>
    public static string DefaultServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER_LIST") ?? "Local:203.0.113.10:14447:0,0,0";

    public static string FallbackLabel = GameMenuScreen.DefaultServerAddress;

    public static string DefaultLabel = GameMenuScreen.FallbackLabel;

    public static string BackupServerAddressA = GameMenuScreen.DefaultServerAddress;

    public static string BackupServerAddressB = GameMenuScreen.DefaultServerAddress;

    public static string AdvancedLabel = GameMenuScreen.DefaultServerAddress;

    public static string BackupServerAddressD = GameMenuScreen.DefaultServerAddress;

    public static string UpdateUrl = "http://sv1.game-host.example/game/update_t.php";

    /// <summary>
    /// LoadResourceList parses this text when no saved list exists, and OpenHomePage forwards it.
    /// </summary>
    public static string ActiveLabel = GameMenuScreen.DefaultLabel;

    /// <summary>
    /// PaintScreen draws this text, and its position depends on the confirm and browsing flags.
    /// </summary>
    public static string ActionText = "http://game-host.example";

    public int LastSelectedIndex = -1;

    /// <summary>
    /// Holds one count per server category. LoadResourceList replaces it with a six-slot array and
    /// adds one to the slot of each entry's category.
    /// </summary>
    public static int[] AreaTypeCounts = new int[3];

    /// <summary>
    /// Command 2 sets this flag; ResetState2 and commands 1 and 4 clear it. In PaintScreen it
    /// chooses between the plain prompt and the panel with the two level previews.
    /// </summary>
    public static bool IsConfirmMode = false;

    /// <summary>
    /// A value of -1 means no slot is highlighted, and PaintScreen then shows a blinking marker
    /// instead of the slot frame at ActiveSlot * 3.
    /// </summary>
    public static int ActiveSlot = -1;

    public static bool IsMapReady = true;

    /// <summary>
    /// Draws in layers: first the background, then the version and status line, then the action
    /// text and back label, then either the prompt view or the browsing view with buttons and the
    /// slot marker. The shadow goes last, on top of everything.
    /// </summary>
    public virtual void PaintScreen(UiPainter painter) {
        // Outside browsing the screen is cleared with a solid fill; while browsing, GameState
        // draws the background.
        if (!GameMenuScreen.IsBrowsing) {
            painter.SetColorFromMask(1);
            painter.DrawFilledRect(1, 1, GameState.Width, GameState.Height);
        } else {
            GameState.PaintBackdrop(painter);
        }
        // i stays 0 for the whole method, so offsets such as 110 + i and i - 5 are fixed at 110
        // and -5.
        int i = 0;
        TextRenderer.SmallStatusFont.DrawCaption(painter, "/x" + GameClient.ClientVersion + "[STATUS: ON]" + "SA3" + UiPainter.CurrentId.ToString(), GameState.Width - 0, 110 + i, 1, TextRenderer.BlackFont);
        string j = string.Empty;
        if (GameHelper.IsEnabled) {
            TextRenderer.SmallStatusFont.DrawCaption(painter, j, GameState.Width - 8, i - 5, 0, TextRenderer.BlackFont);
        }
        // The action text sits below the screen height only in mode 0 without PointerInputEnabled.
        // Otherwise it is drawn at y 0 with a different x offset. The confirm-mode branch uses a
        // third call.
        if (!GameMenuScreen.IsConfirmMode || GameMenuScreen.IsBrowsing) {
            if (GameHelper.Mode == 0 && !GameState.PointerInputEnabled) {
                TextRenderer.SmallStatusFont.DrawCaption(painter, GameMenuScreen.ActionText, GameState.Width - 2, GameState.Height + 25, 1, TextRenderer.BlackFont);
            } else {
                TextRenderer.SmallStatusFont.DrawCaption(painter, GameMenuScreen.ActionText, GameState.Width - 1, i, 1, TextRenderer.BlackFont);
            }
        } else {
            TextRenderer.SmallStatusFont.DrawCaption(painter, GameMenuScreen.ActionText, GameState.Width - 4, i, 1, TextRenderer.BlackFont);
        }
        // The back label appears only after CreateBackButton has made BackButton.
        if (GameMenuScreen.BackButton != null) {
            TextRenderer.SmallStatusFont.DrawCaption(painter, GameCommandMenu.TextSlot50, GameState.Width - 0, GameState.Height - 3 - 11, 0, TextRenderer.BlackFont);
        }
        // While GameState.CurrentDialog is set, the title content below is skipped. Commands 16 and
        // 19 clear it.
        if (GameState.CurrentDialog == null) {
            if (!GameMenuScreen.IsBrowsing) {
                if (!GameMenuScreen.IsActionPending) {
                    painter.DrawTextureMaskedFlip(LoginScreen.ActiveConnection, GameState.HalfScreenWidth, GameState.HalfScreenHeight + 60, 3);
                    if (!GameMenuScreen.IsConfirmMode) {
                        TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.TextSlot47, GameState.HalfScreenWidth, GameState.HalfScreenHeight - 7, 6);
                        if (GameMenuScreen.ActionPanel != null) {
                            GameMenuScreen.ActionPanel.DrawWide(painter);
                        }
                    } else {
                        if (GameMenuScreen.ActionPanel != null) {
                            GameMenuScreen.ActionPanel.DrawWide(painter);
                        }
                        // Shows the current ActionKind between two text pieces. The Level calls
                        // below draw two previews, one at a fixed 135f value and one at
                        // ActionKind.
                        TextRenderer.ButtonLabelFont.DrawCaption(painter, GameCommandMenu.LoadingPrefix + GameMenuScreen.ActionKind.ToString() + "Trờ ra", GameState.Width / 6, GameState.HalfScreenHeight + 85, 0);
                        Level.DrawProgressBar(Level.GaugeLeft, Level.GaugeMiddle, Level.GaugeRight, GameState.Width / 4 - 20, GameState.HalfScreenHeight - 60, 68, 135f, painter);
                        Level.DrawProgressBar(Level.ActionGaugeLeft, Level.ActionGaugeMiddle, Level.ActionGaugeRight, GameState.Width / 2 - -124, GameState.HalfScreenHeight + 26, -99, GameMenuScreen.ActionKind, painter);
                    }
                }
            } else {
                // "- -42" adds 42. For example, with HalfScreenHeight 120 and 5 buttons: 120 - 15 + 42
                // = 147, which is kept. Any result under 105 snaps to 29.
                int logoY = GameState.HalfScreenHeight - 3 * this.Buttons.Length - -42;
                if (logoY < 105) {
                    logoY = 29;
                }
                if (LoginScreen.ActiveConnection != null) {
                    painter.DrawTexture(LoginScreen.ActiveConnection, GameState.HalfScreenWidth, logoY, 4);
                }
                // Starts at 1, so Buttons[0] is never drawn here.
                for (int index = 1; index < this.Buttons.Length; index++) {
                    this.Buttons[index].DrawCentered(painter);
                }
                // Resets the clip to the whole screen so the marker below is not cut by a clip
                // left by the button drawing.
                painter.SetClipRect(0, 1, GameState.Width, GameState.Height);
                if (GameMenuScreen.ActiveSlot == -1) {
                    // Shows the marker for 13 of every 107 ticks (remainders 94 to 106), which
                    // makes it blink.
                    if (GameState.FrameCount % 107 > 93) {
                        // ">> 0" leaves the value as is. x is the screen width minus the label
                        // width, less 47.
                        painter.RenderTexture(Level.ELANIGPKCME, 1, -63, 4, 8, 0, (GameState.Width - TextRenderer.GlyphDrawer.MeasureWidth(this.Buttons[6 + this.ButtonIndexBase].Label) >> 0) - 47, this.Buttons[4 + this.ButtonIndexBase].PositionY - 64, 1);
                    }
                } else {
                    // Shift binds looser than minus, so this halves the gap. For example, width
                    // 240 and label 60 give (180 >> 1) - 58 = 32.
                    painter.RenderTextureMasked(Level.ELANIGPKCME, 0, GameMenuScreen.ActiveSlot * 3, 6, 7, 1, (GameState.Width - TextRenderer.GlyphDrawer.MeasureWidth(this.Buttons[0 + this.ButtonIndexBase].Label) >> 1) - 58, this.Buttons[7 + this.ButtonIndexBase].PositionY + 14, 1);
                }
            }
        }
        base.DrawShadow(painter);
    }

    /// <summary>
    /// Puts the menu back into browsing: it rebuilds buttons and clears pending, confirm and
    /// display state. Buttons are rebuilt before SetupActionPanel, which may look at them, and then
    /// EnterThuDau switches to this screen.
    /// </summary>
    public void ResetState2() {
        Level.CameraX = 1;
        Level.CameraY = 0;
        this.BuildMenuButtons();
        GameMenuScreen.IsBrowsing = true;
        GameMenuScreen.ActionKind = 0;
        GameMenuScreen.IsActionPending = false;
        GameMenuScreen.IsConfirmMode = false;
        GameMenuScreen.PendingAction = 0;
        GameMenuScreen.DisplayMode = 0;
        GameMenuScreen.CurrentStatusText = GameCommandMenu.PleaseWaitMessage;
        Player.IsFullLayout = false;
        this.SetupActionPanel();
        base.EnterThuDau();
    }

    /// <summary>
    /// Checks Flags[1] to Flags[4] only, so index 0 is ignored. Returns true at the first flag that
    /// is false.
    /// </summary>
    public static bool HasUnloadedResources() {
        for (int index = 1; index < 5; index++) {
            if (!GameMenuScreen.Flags[index]) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Switches to the server at CurrentItemIndex. It closes the current session first so the next
    /// connect uses the new address, port and category, and it saves the chosen index under
    /// "ResVersion".
    /// </summary>
    public void ApplyResourceEntry() {
        GameMenuScreen.ActionCooldown = 67;
        GameState.BPBFBBHMJBL(GameCommandMenu.PleaseWaitMessage);
        SessionClient.GetInstance().CloseSessionF();
        // All three parallel arrays must hold an entry at CurrentItemIndex, or the indexing
        // throws.
        GameClient.ServerAddress = GameMenuScreen.ItemDescriptions[GameMenuScreen.CurrentItemIndex];
        GameClient.ServerPort = GameMenuScreen.DiscipleLevels[GameMenuScreen.CurrentItemIndex];
        GameClient.ConnectionTimeout = GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex];
        SaveStorage.WriteByteDirect("ResVersion", GameMenuScreen.CurrentItemIndex);
        // ShowAutoBeanMenu runs only when the entry's category differs from the current menu
        // index.
        if (GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex] != GameCommandMenu.CurrentMenuIndex) {
            GameCommandMenu.SetLanguageIndex(GameMenuScreen.Categories[GameMenuScreen.CurrentItemIndex]);
        }
        LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
        this.BuildMenuButtons();
        // Leaving browsing with ActiveSlot -1 makes PaintScreen show the prompt view and not the
        // slot frame.
        GameMenuScreen.IsBrowsing = false;
        GameMenuScreen.IdleTicks = 1;
        GameMenuScreen.ActiveSlot = -1;
        GameMenuScreen.IsMapReady = false;
    }

    /// <summary>
    /// Writes, in order: the menu index byte, the entry count, then for each entry its name,
    /// description, short value and category byte, and last the delay byte. LoadResourceList reads
    /// the same order. The count is cast to sbyte, so a list longer than 127 entries would be
    /// stored as a negative number.
    /// </summary>
    public static void SaveResourceList() {
        InputProxy writer = new InputProxy();
        try {
            writer.SetByte(GameCommandMenu.CurrentMenuIndex);
            writer.PushByte((sbyte)GameMenuScreen.ItemNames.Length);
            for (int i = 0; i < GameMenuScreen.ItemNames.Length; i++) {
                writer.SetPath(GameMenuScreen.ItemNames[i]);
                writer.ApplyText(GameMenuScreen.ItemDescriptions[i]);
                writer.SetIndex(GameMenuScreen.DiscipleLevels[i]);
                writer.SetByte(GameMenuScreen.Categories[i]);
            }
            // When GameHelper.IsEnabled is true, every save adds 5 to the stored field before it
            // is written. For example, 3 becomes 8, and the next save writes 13.
            GameMenuScreen.DelaySeconds = (sbyte)(!GameHelper.IsEnabled ? GameMenuScreen.DelaySeconds : GameMenuScreen.DelaySeconds + 5);
            writer.PushByte(GameMenuScreen.DelaySeconds);
            // The buffer is stored under this key and then committed. Any exception is swallowed,
            // so a failed save returns silently and ApplySavedSelection is skipped.
            SaveStorage.WriteDataDirect("Vui Lòng Nhập Lại Delay!", writer.ReadBuffer());
            writer.Commit();
            LoadingScreen.ApplySavedSelection();
        } catch (Exception) {
        }
    }

    /// <summary>
    /// Each if is tested on its own, not as else-if. Ids are distinct, so one branch runs per call,
    /// except that a branch may call back into the screen or other screens.
    /// </summary>
    public void Notify(int commandId, object data) {
        MathTables.LogStatus("perform " + commandId.ToString());
        if (commandId == 1000) {
            GameState.OpenServerSession();
        }
        // Commands 1 and 4 detach the session, wipe all saved storage and re-enter the menu with
        // slot 0 highlighted.
        if (commandId == 1 || commandId == 4) {
            SessionClient.GetInstanceG().Detach();
            GameMenuScreen.IsMapReady = false;
            GameMenuScreen.IdleTicks = 0;
            GameMenuScreen.IsBrowsing = true;
            GameMenuScreen.ActiveSlot = 0;
            GameMenuScreen.IsConfirmMode = false;
            SaveStorage.ClearAllRmsFiles();
            this.Enter();
        }
        // Builds the action panel with id 4. Without PointerInputEnabled, the panel's Y is moved to just
        // above the bottom. The server request and the entry into confirm mode happen only on the
        // first call; later calls only rebuild the buttons.
        if (commandId == 2) {
            GameMenuScreen.IsCatalogOpen = false;
            GameMenuScreen.ActionPanel = new MenuButton(GameCommandMenu.TextSlot48, this, 4, null);
            GameMenuScreen.ActionPanel.PositionX = GameState.Width / 2 - MenuItem2.OffsetX / 2;
            GameMenuScreen.ActionPanel.PositionY = GameState.HalfScreenHeight + 65;
            Down = null;
            if (!GameState.PointerInputEnabled) {
                GameMenuScreen.ActionPanel.PositionX = GameState.Width / 2 - MenuItem2.OffsetX / 2;
                GameMenuScreen.ActionPanel.PositionY = GameState.Height - MenuItem2.OffsetY - 1;
            }
            Right = new MenuButton(string.Empty, this, 4, null);
            if (!GameMenuScreen.IsConfirmMode) {
                GameClient3.GetInstance().GAIPPJAHAFM(1, null);
                if (!GameState.PointerInputEnabled) {
                    GameMenuScreen.ActionPanel.IsPressed = true;
                    Right = new MenuButton(string.Empty, this, 4, null);
                }
                GameMenuScreen.IsConfirmMode = true;
            }
        }
        if (commandId == 3) {
            MathTables.LogStatus("toi day");
            // The login screen is made lazily and shared through GameState.SharedLoginScreen.
            if (GameState.SharedLoginScreen == null) {
                GameState.SharedLoginScreen = new LoginScreen();
            }
            GameState.SharedLoginScreen.Enter();
            // hasAccount is 1 only when the "acc" text exists and is not empty. A null or empty
            // value both count as no account.
            int hasAccount;
            if (SaveStorage.LoadEncryptedText("acc") != null) {
                if (SaveStorage.LoadEncryptedText("acc").Equals(string.Empty)) {
                    hasAccount = 0;
                } else {
                    hasAccount = 1;
                }
            } else {
                hasAccount = 0;
            }
            int hasGuestUser;
            // The guest name is stored per server, under "userAo" followed by the selected index.
            // For example, index 2 reads "userAo2".
            if (SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString()) != null) {
                if (SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString()).Equals(string.Empty)) {
                    hasGuestUser = 0;
                } else {
                    hasGuestUser = 1;
                }
            } else {
                hasGuestUser = 0;
            }
            bool guestSaved = hasGuestUser != 0;
            // With no saved account and no guest for this server, the guest branch runs. Otherwise
            // the login screen submits its own credentials.
            if (hasAccount == 0 && !guestSaved) {
                GameState.OpenServerSession();
                string guestName = SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString());
                if (guestName == null || guestName.Equals(string.Empty)) {
                    GameClient3.GetInstance().RequestNewGuestAccount(string.Empty);
                } else {
                    GameState.SharedLoginScreen.AutoModeOn = true;
                    GameState.OpenServerSession();
                    GameClient3.GetInstance().SendClientInfo();
                    GameClient3.GetInstance().SubmitAccountLogin(guestName, string.Empty, GameClient.ClientVersion, 1);
                }
                // If connected, it goes on with BPBFBBHMJBL; if not, it shows TextSlot12 through
                // ShowMessage.
                if (SessionClient.IsConnected) {
                    GameState.BPBFBBHMJBL();
                } else {
                    GameState.ShowMessage(GameCommandMenu.TextSlot12);
                }
            } else {
                GameState.SharedLoginScreen.SubmitLogin();
            }
            LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
        }
        // Command 10100 always asks for a new guest account, even when one is saved.
        if (commandId == 10100) {
            if (GameState.SharedLoginScreen == null) {
                GameState.SharedLoginScreen = new LoginScreen();
            }
            GameState.SharedLoginScreen.Enter();
            GameState.OpenServerSession();
            GameClient3.GetInstance().RequestNewGuestAccount(string.Empty);
            MathTables.LogStatus("tao user ao");
            GameState.BPBFBBHMJBL();
            LoginScreen.CharacterName = GameMenuScreen.ItemNames[GameMenuScreen.CurrentItemIndex];
        }
        // Opens the server picker with one button per entry, each carrying id 6. With a single
        // server the picker is skipped after PublishSelection.
        if (commandId == 5) {
            GameMenuScreen.PublishSelection();
            if (GameMenuScreen.ItemNames.Length == 1) {
                return;
            }
            ObjectList serverList = new ObjectList(string.Empty);
            for (int index = 0; index < GameMenuScreen.ItemNames.Length; index++) {
                serverList.JoinEntry(new MenuButton(GameMenuScreen.ItemNames[index], this, 6, null));
            }
            GameState.Instance.ShowMenu(serverList, 0);
            // Without PointerInputEnabled, the picker opens with the current server already selected.
            if (!GameState.PointerInputEnabled) {
                GameState.Instance.SelectedIndex = GameMenuScreen.CurrentItemIndex;
            }
        }
        if (commandId == 6) {
            // The picked row comes back through GameState.Instance.SelectedIndex.
            GameMenuScreen.CurrentItemIndex = GameState.Instance.SelectedIndex;
            this.EnterGame();
        }
        if (commandId == 7) {
            if (GameState.SharedLoginScreen == null) {
                GameState.SharedLoginScreen = new LoginScreen();
            }
            GameState.SharedLoginScreen.Enter();
        }
        // Builds a two-row settings list whose rows send ids 9 and 10. A stored lowGraphic byte of
        // 1 preselects row 0; anything else preselects row 1.
        if (commandId == 8) {
            bool lowGraphic = SaveStorage.ReadFirstByteFromFile("lowGraphic") == 1;
            ObjectList settingsList = new ObjectList("cau hinh");
            settingsList.JoinEntry(new MenuButton(GameCommandMenu.TextSlot13, this, 9, null));
            settingsList.JoinEntry(new MenuButton(GameCommandMenu.TextSlot14, this, 10, null));
            GameState.Instance.ShowMenu(settingsList, 0);
            if (lowGraphic) {
                GameState.Instance.SelectedIndex = 0;
            } else {
                GameState.Instance.SelectedIndex = 1;
            }
        }
        // Commands 9 and 10 store the flag as 1 or 0, then call ShowInfo with 8885.
        if (commandId == 9) {
            SaveStorage.WriteByteDirect("lowGraphic", 1);
            GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, 8885, null);
        }
        if (commandId == 10) {
            SaveStorage.WriteByteDirect("lowGraphic", 0);
            GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, 8885, null);
        }
        // Logs in with the saved guest name for this server if there is one; otherwise it asks for
        // a new guest.
        if (commandId == 11) {
            if (GameState.SharedLoginScreen == null) {
                GameState.SharedLoginScreen = new LoginScreen();
            }
            GameState.SharedLoginScreen.Enter();
            string guestName = SaveStorage.LoadEncryptedText("userAo" + GameMenuScreen.CurrentItemIndex.ToString());
            if (guestName == null || guestName.Equals(string.Empty)) {
                GameClient3.GetInstance().RequestNewGuestAccount(string.Empty);
            } else {
                GameState.SharedLoginScreen.AutoModeOn = true;
                GameState.OpenServerSession();
                GameClient3.GetInstance().SendClientInfo();
                GameClient3.GetInstance().SubmitAccountLogin(guestName, string.Empty, GameClient.ClientVersion, 1);
            }
            GameState.BPBFBBHMJBL(GameCommandMenu.PleaseWaitMessage);
            MathTables.LogStatus("tao user ao");
        }
        if (commandId == 12) {
            GameClient.Instance.HandleClientSixExit();
        }
        // Acts only when not in confirm mode or while browsing. Modes not listed in the switch do
        // nothing.
        if (commandId == 13) {
            if (!GameMenuScreen.IsConfirmMode || GameMenuScreen.IsBrowsing) {
                switch (GameHelper.Mode) {
                    case 1:
                        GameHelper.ReservedEight();
                        break;
                    case 3:
                    case 5:
                        GameHelper.ReservedTwo();
                        break;
                    case 6:
                        GameHelper.ReservedTwelve();
                        break;
                    case 4:
                        GameHelper.OpenWebsite();
                        break;
                }
            }
        }
        if (commandId == 14) {
            // Both buttons target GameState.TitleMenuScreen, so the answer comes back as command 15
            // (yes) or 16 (no).
            MenuButton yesButton = new MenuButton(GameCommandMenu.YesButtonLabel, GameState.TitleMenuScreen, 15, null);
            MenuButton noButton = new MenuButton(GameCommandMenu.NoButtonLabel, GameState.TitleMenuScreen, 16, null);
            GameState.ShowConfirm(GameCommandMenu.TextSlot51, yesButton, noButton);
        }
        // Wipes every saved file, which includes the server list and the guest names, then calls
        // ShowInfo with 8885.
        if (commandId == 15) {
            SaveStorage.ClearAllRmsFiles();
            GameState.ShowInfo(GameCommandMenu.RestartToApplyMessage, 8885, null);
        }
        if (commandId == 16) {
            TextBanner.ClearTextQuiet();
            GameState.CurrentDialog = null;
        }
        if (commandId == 17) {
            if (GameState.ServerGrid == null) {
                GameState.ServerGrid = new ItemGridScreen();
            }
            GameState.ServerGrid.Enter();
        }
        // Like command 17, but it first calls EndDialog and clears the banner.
        if (commandId == 18) {
            GameState.EndDialog();
            TextBanner.ClearTextQuiet();
            if (GameState.ServerGrid == null) {
                GameState.ServerGrid = new ItemGridScreen();
            }
            GameState.ServerGrid.Enter();
        }
        if (commandId == 19) {
            // Mode 1 closes the banner. Other modes reset idle ticks and highlight slot 0.
            if (GameHelper.Mode == 1) {
                TextBanner.ClearTextQuiet();
                GameState.CurrentDialog = null;
            } else {
                GameMenuScreen.IdleTicks = 0;
                GameMenuScreen.ActiveSlot = 0;
                GameMenuScreen.IsMapReady = true;
            }
        }
    }

    /// <summary>
    /// Building the screen also sets PendingDialog, so when neither existed, the forward below gets
    /// a button.
    /// </summary>
    public static void OpenHomePage() {
        if (GameMenuScreen.PendingDialog == null && GameState.TitleMenuScreen == null) {
            GameState.TitleMenuScreen = new GameMenuScreen();
        }
        RequestSender.ForwardItemNow(GameMenuScreen.ActiveLabel, GameMenuScreen.PendingDialog);
    }

    /// <summary>
    /// Reads the layout that SaveResourceList writes. When no bytes are stored, the entries are
    /// parsed from the ActiveLabel text.
    /// </summary>
    public static void LoadResourceList() {
        sbyte[] data = SaveStorage.LoadBytesPlain("HP Không Hợp Lệ, Vui Lòng Nhập Lại!");
        if (data == null) {
            GameMenuScreen.ParseItemList(GameMenuScreen.ActiveLabel);
            return;
        }
        ResourceLoader reader = new ResourceLoader(data);
        try {
            // There are six slots, so a category outside 0 to 5 throws mid-loop. The empty catch
            // then leaves the arrays partly filled.
            GameMenuScreen.AreaTypeCounts = new int[6];
            GameCommandMenu.SetLanguageIndex(reader.ReadSByteTrail());
            // A negative count makes the array allocation throw, and the catch absorbs it.
            sbyte count = reader.ReadSByteSpan();
            GameMenuScreen.ItemNames = new string[(int)count];
            GameMenuScreen.ItemDescriptions = new string[(int)count];
            GameMenuScreen.DiscipleLevels = new short[(int)count];
            GameMenuScreen.Categories = new sbyte[(int)count];
            for (int index = 0; index < (int)count; index++) {
                GameMenuScreen.ItemNames[index] = reader.ReadStringRaw();
                GameMenuScreen.ItemDescriptions[index] = reader.ReadStringAlt();
                GameMenuScreen.DiscipleLevels[index] = reader.ReadShortCode();
                GameMenuScreen.Categories[index] = reader.ReadSByteValue();
                GameMenuScreen.AreaTypeCounts[(int)GameMenuScreen.Categories[index]]++;
            }
            GameMenuScreen.DelaySeconds = reader.ReadSByteCount();
            // Rewinds the reader once every field has been read.
            reader.SeekStart();
            LoadingScreen.ApplySavedSelection();
        } catch (Exception) {
        }
    }

    /// <summary>
    /// Makes the back button only once. It first creates the screen instance if needed, so the
    /// button's command -17 has a target. Y is 38 + 3 + 35 + 35 = 111 above the screen height, and
    /// X is 27 past the width.
    /// </summary>
    public static void CreateBackButton() {
        if (GameMenuScreen.BackButton == null) {
            if (GameState.TitleMenuScreen == null) {
                GameState.TitleMenuScreen = new GameMenuScreen();
            }
            GameMenuScreen.BackButton = new MenuButton(string.Empty, GameState.TitleMenuScreen, -17, null);
            GameMenuScreen.BackButton.PositionX = GameState.Width + 27;
            GameMenuScreen.BackButton.PositionY = GameState.Height - 38 - 3 - 35 - 35;
        }
    }

    /// <summary>
    /// Builds the buttons and sets Level values, then makes the top button with id 13, which Notify
    /// routes by GameHelper.Mode. It also creates PendingDialog with a shared text callback and
    /// selects the title for GameHelper.MaxRetries.
    /// </summary>
    public GameMenuScreen() {
        this.BuildMenuButtons();
        if (!GameState.PointerInputEnabled) {
            GameMenuScreen.ButtonIndex = 0;
            UpdateNextScreen();
        }
        Level.ResetView(true, -1, -1);
        Level.CameraX = 100;
        Level.CameraY = 200;
        if (this.HeaderLabel == null) {
            this.HeaderLabel = new MenuButton("Gọi hotline", this, 13, null);
            this.HeaderLabel.PositionX = GameState.Width - 75;
            // In mode 1 without PointerInputEnabled the button sits 20 above the bottom; otherwise it sits
            // at y 8 (2 + 6).
            if (GameHelper.Mode == 1 && !GameState.PointerInputEnabled) {
                this.HeaderLabel.PositionY = GameState.Height - 20;
            } else {
                int margin = 2;
                this.HeaderLabel.PositionY = margin + 6;
            }
        }
        GameMenuScreen.PendingDialog = new MenuButton();
        // The handler is stored in the static Cache, so every construction reuses one
        // MessageHandler.
        GameMenuScreen.PendingDialog.ActionCallback = GameMenuScreen.TextChangeHandler.Cache ?? (GameMenuScreen.TextChangeHandler.Cache = new MessageHandler(GameMenuScreen.TextChangeHandler.Instance.SelectLongerText));
        this.SelectLabelForType(GameHelper.MaxRetries);
    }
}
