/*
 * Shows a saved-accounts menu of up to five user-name and password pairs kept as JSON in
 * PlayerPrefs, with one row of select and delete buttons per account. The constructor loads the
 * dictionary, and Enter and every change call RebuildAccountButtons, which lays out the rows and
 * writes the dictionary back. Each button carries a command id and, for rows, its row index;
 * clicks come back through Notify, which either fills and opens the shared login screen or changes
 * the dictionary and rebuilds. Row index i means the i-th entry that ElementAt gives from
 * Accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class AccountsMenu : MenuItem2, IValueNotifier
{
    public const string SavedAccountsKey = "Saved accounts";

    public MenuButton BackButton;

    public MenuButton SaveButton;

    public Dictionary<string, string> Accounts;

    public MenuButton[] AccountButtons = new MenuButton[5];

    public MenuButton[] DeleteButtons = new MenuButton[5];

    /// <summary>
    /// Creates the shared instance on GameState the first time only, so later calls keep the same
    /// menu and its loaded accounts.
    /// </summary>
    public static void EnsureHubInstanceA()
    {
        if (GameState.SavedAccountsMenu == null)
        {
            GameState.SavedAccountsMenu = new AccountsMenu();
        }
    }

    public override void UpdateRadarState()
    {
        // Scrolls the camera one unit per update and wraps it back to 100 once it passes three
        // screen widths plus 100.
        Level.CameraX++;
        if (Level.CameraX > GameState.Width * 3 + 100)
        {
            Level.CameraX = 100;
        }

        // For each pressed button, the pointer press and release flags are cleared and hover reset
        // before the button is refreshed, so one press is consumed by one button.
        if (BackButton != null && IsDownTarget(BackButton))
        {
            GameState.PointerPressed = false;
            HoverDirection = -1;
            GameState.IsPointerReleased = false;
            if (BackButton != null)
            {
                BackButton.RefreshAndNotifyCalm();
            }

            HoverDirection = -1;
        }

        if (SaveButton != null && IsDownTarget(SaveButton))
        {
            GameState.PointerPressed = false;
            HoverDirection = -1;
            GameState.IsPointerReleased = false;
            if (SaveButton != null)
            {
                SaveButton.RefreshAndNotifyCalm();
            }

            HoverDirection = -1;
        }

        // Row arrays can hold null slots after a delete or when fewer than five accounts exist,
        // hence the null checks.
        MenuButton[] buttons = AccountButtons;
        for (int index = 0; index < buttons.Length; index++)
        {
            MenuButton button = buttons[index];
            if (button != null && IsDownTarget(button))
            {
                GameState.PointerPressed = false;
                HoverDirection = -1;
                GameState.IsPointerReleased = false;
                if (button != null)
                {
                    button.RefreshAndNotifyCalm();
                }

                HoverDirection = -1;
            }
        }

        buttons = DeleteButtons;
        for (int index = 0; index < buttons.Length; index++)
        {
            MenuButton button = buttons[index];
            if (button != null && IsDownTarget(button))
            {
                GameState.PointerPressed = false;
                HoverDirection = -1;
                GameState.IsPointerReleased = false;
                if (button != null)
                {
                    button.RefreshAndNotifyCalm();
                }

                HoverDirection = -1;
            }
        }

        GameState.ReleaseKeys();
    }

    /// <summary>
    /// Only slots 0 to Count-1 are overwritten, so any later slots keep what they held; the delete
    /// path nulls and compacts them first.
    /// </summary>
    public void RebuildAccountButtons()
    {
        int margin = 15;
        int spacing = 5;
        // Rows start 75 pixels above centre and step down by button height plus 5. In the 300-wide
        // dialog, account buttons span from 135 left of centre to 45 right of it, and delete
        // buttons from 75 to 135 right, leaving a 15-pixel margin inside each edge.
        int startY = GameState.HalfScreenHeight - 90 + margin;
        for (int i = 0; i < Accounts.Count; i++)
        {
            MenuButton accountButton =
                new MenuButton(Accounts.ElementAt(i).Key, this, 5002, i);
            accountButton.Width = 180;
            accountButton.PositionX =
                GameState.HalfScreenWidth - 150 + margin;
            accountButton.PositionY = startY +
                                      i * (accountButton.Height + spacing);
            AccountButtons[i] = accountButton;
            MenuButton deleteButton = new MenuButton("Xoá", this, 5003, i);
            deleteButton.Width = 60;
            deleteButton.PositionX =
                GameState.HalfScreenWidth + 150 - deleteButton.Width - margin;
            deleteButton.PositionY = startY +
                                     i * (deleteButton.Height + spacing);
            DeleteButtons[i] = deleteButton;
        }

        // Every rebuild also saves the dictionary, so adds and deletes persist without a separate
        // save step.
        string json =
            JsonConvert.SerializeObject(Accounts);
        PlayerPrefs.SetString(SavedAccountsKey,
            json);
    }

    public override void DrawHighlight(UiPainter painter)
    {
        GameState.PaintBackdrop(painter);
        // The 300 by 180 frame is centred on the screen.
        int width = 300;
        int height = 180;
        GameState.SharedRenderer.DrawDialogFrame(GameState.HalfScreenWidth - width / 2,
            GameState.HalfScreenHeight - height / 2, width, height, painter);
        GameState.SharedRenderer.PCHBBIDLNGI(painter, new MenuButton[] { BackButton, SaveButton });
        GameState.SharedRenderer.PCHBBIDLNGI(painter, AccountButtons);
        GameState.SharedRenderer.PCHBBIDLNGI(painter, DeleteButtons);
        base.DrawHighlight(painter);
    }

    public override void Enter()
    {
        // Rows are rebuilt on each entry so they match the current dictionary.
        GameState.SetBackgroundKind(0);
        RebuildAccountButtons();
        base.Enter();
    }

    public AccountsMenu()
    {
        BackButton = new MenuButton("Quay lại", this, 5000, null);
        BackButton.PositionX = GameState.Width / 2 - 84;
        BackButton.PositionY = GameState.HalfScreenHeight + 100;
        SaveButton = new MenuButton("Lưu TK", this, 5001, null);
        SaveButton.PositionX = GameState.Width / 2 + 3;
        SaveButton.PositionY = BackButton.PositionY;
        // Without a saved key the menu starts with an empty dictionary.
        if (PlayerPrefs.HasKey(SavedAccountsKey))
        {
            string json = PlayerPrefs.GetString(SavedAccountsKey);
            Accounts = JsonConvert.DeserializeObject<Dictionary<string, string>>(json);
            return;
        }

        Accounts = new Dictionary<string, string>();
    }

    /// <summary>
    /// Ids 5000 to 5003 are back, save, select row and delete row; for rows the payload is the
    /// boxed int index given to the button. Any exception is logged and swallowed.
    /// </summary>
    public void Notify(int commandId, System.Object payload)
    {
        try
        {
            switch (commandId)
            {
                case 5002:
                    GameState.SharedLoginScreen.PrimaryInput.SetText(
                        Accounts.ElementAt((int)payload).Key);
                    GameState.SharedLoginScreen.PasswordField.SetText(
                        Accounts.ElementAt((int)payload).Value);
                    GameState.SharedLoginScreen.Enter();
                    break;

                case 5000:
                    GameState.SharedLoginScreen.Enter();
                    break;

                case 5001:
                    // The limit is checked before looking up the name, so with five accounts
                    // stored even an existing name is refused.
                    if (Accounts.Count < 5)
                    {
                        string userName = GameState.SharedLoginScreen.PrimaryInput
                            .GetText();
                        string password = GameState.SharedLoginScreen.PasswordField
                            .GetText();
                        // Saving an existing user name replaces its password rather than adding a
                        // duplicate key.
                        if (Accounts.ContainsKey(userName))
                        {
                            Accounts[userName] = password;
                        }
                        else
                        {
                            Accounts.Add(userName, password);
                        }

                        RebuildAccountButtons();
                    }
                    else
                    {
                        GameState.ShowMessage("Tối đa chỉ có thể lưu 5 tài khoản!");
                    }

                    break;

                // Example: with three accounts, deleting row 1 turns [a0, null, a2, null, null]
                // into [a0, a2, null, null, null], because OrderBy is stable and puts non-null
                // slots first. The rebuild then fills slots 0 and 1 and slot 2 stays null, so no
                // old button remains.
                case 5003:
                    Accounts.Remove(Accounts.ElementAt((int)payload).Key);
                    AccountButtons[(int)payload] = null;
                    DeleteButtons[(int)payload] = null;
                    AccountButtons = AccountButtons.OrderBy(
                            i => i == null)
                        .ToArray();
                    DeleteButtons = DeleteButtons.OrderBy(
                            i => i == null)
                        .ToArray();
                    RebuildAccountButtons();
                    break;
            }
        }
        catch (Exception message)
        {
            Debug.Log(message.Message);
        }
    }
}
