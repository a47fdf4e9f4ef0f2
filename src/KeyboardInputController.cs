/*
 * Keeps at most one on-screen keyboard, and the menu button that asked for it, in two static
 * fields. An Open method first checks the running platform. If it matches, the method stores the
 * button, picks a KeyboardType from the mode, sets KeyboardHelper.IsKeyboardOpened and stores the
 * keyboard that a KeyboardHelper call returns. A done-check must then be polled until that
 * keyboard reports done; it hands the text to one Notify method on the stored button, blanks the
 * text and drops the keyboard. Opening again before any done-check has fired replaces both fields,
 * so the earlier button never gets its text.
 */
using System;
using UnityEngine;
using KeyboardType = UnityEngine.TouchScreenKeyboardType;

/// <summary>
/// All members are static, so the whole game shares a single keyboard slot and a single callback
/// target.
/// </summary>
public class KeyboardInputController
{
    /// <summary>
    /// The keyboard currently being typed into, or null when none is open or its result has already
    /// been delivered. Every Open method that passes its platform check overwrites it. Every
    /// done-check sets it back to null after delivering.
    /// </summary>
    private static TouchScreenKeyboard keyboard;
    public static int KeyboardCharLimit = 0;
    public static int SubmitResultCode = 1;
    public static int CancelResultCode = 2;
    /// <summary>
    /// Button that receives the typed text. Every Open method that passes its platform check sets
    /// it, but no done-check resets it, so it keeps pointing at the last requester until the next
    /// successful Open.
    /// </summary>
    private static MenuButton callbackButton;

    /// <summary>
    /// Polls the shared keyboard and, once it is done, passes its text to NotifyConfirmed on the
    /// stored button. It returns at once while no keyboard is stored or typing is still going on,
    /// so it has to be called again later, for example every frame, until it delivers.
    /// </summary>
    public static void CommitOnDone()
    {
        // Any exception from the keyboard or from the button's handler is caught and discarded. If
        // the throw happens before the reset below, keyboard stays set, and the next call finds it
        // done again and repeats the delivery.
        try
        {
            if (keyboard != null && keyboard.done)
            {
                // With no button stored, or when typing was cancelled, the text is dropped, but the
                // keyboard is still cleared below.
                if (callbackButton != null && !keyboard.wasCanceled)
                {
                    // The text is read here, before the reset below blanks it; moving the reset
                    // above this call would hand the button an empty string.
                    callbackButton.NotifyConfirmed(keyboard.text);
                }
                // Blanks the text on the keyboard object itself before the reference is dropped.
                keyboard.text = string.Empty;
                // Nulling the field is what stops repeated delivery: without it, each later poll
                // would see done again and call the handler once more.
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Same polling, exception handling and reset as CommitOnDone, but delivers the text through
    /// NotifySubmitted.
    /// </summary>
    public static void ConfirmOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySubmitted(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Opens a keyboard only when the platform's integer value is 5. On any other platform it
    /// returns without touching the stored keyboard or button, so an earlier session stays active.
    /// </summary>
    public static void OpenSingleLineKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        // The platform enum is compared here as a raw integer rather than through a named member.
        if ((int)UnityEngine.Application.platform == 5)
        {
            // The button is stored before the keyboard is created, so a done-check that runs right
            // after this method already knows where to send the text.
            callbackButton = button;
            // Mode 0 or 5 gives ASCIICapable and every other mode gives NumberPad; for example,
            // mode 3 gives NumberPad.
            KeyboardType keyboardType = mode == 0 || mode == 5 ? KeyboardType.ASCIICapable : KeyboardType.NumberPad;
            // The helper's flag is set before the open call. Its value differs between entry
            // points and is true here.
            KeyboardHelper.IsKeyboardOpened = true;
            // The fifth argument is true only for mode 3, and the other flags are fixed for this
            // entry point. The returned keyboard replaces any earlier one in the shared field.
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform37(inputText, keyboardType, false, false, mode == 3, true, label);
        }
    }

    /// <summary>
    /// Runs only on OSXPlayer. Mode 0 or 4 selects Default and any other mode selects URL. Mode 0
    /// is also the only value that makes the fifth argument true, so mode 0 gets Default with that
    /// flag and mode 4 gets Default without it. IsKeyboardOpened is set to true before
    /// OpenKeyboardOnPlatform07 is called.
    /// </summary>
    public static void OpenEmailKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 4 ? KeyboardType.Default : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform07(inputText, keyboardType, false, true, mode == 0, false, label);
        }
    }

    /// <summary>
    /// Runs on IPhonePlayer or Android. Mode 0 or 2 gives ASCIICapable and other modes give
    /// NumbersAndPunctuation. Mode 2 alone sets the fifth argument, so mode 2 yields ASCIICapable
    /// with the flag and mode 0 yields ASCIICapable without it. IsKeyboardOpened is set to false
    /// here.
    /// </summary>
    public static void OpenNumericKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == RuntimePlatform.Android)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform25(inputText, keyboardType, false, false, mode == 2, false, label);
        }
    }

    /// <summary>
    /// Runs only when the platform's integer value is 6. Mode 0 or 1 gives Default and other modes
    /// give URL. The fifth argument is true only for mode 2, so mode 2 is the one mode that gets
    /// URL with the flag set. IsKeyboardOpened is set to false before OpenKeyboardOnPlatform47 is
    /// called.
    /// </summary>
    public static void OpenPasswordKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 6)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.Default : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform47(inputText, keyboardType, false, true, mode == 2, true, label);
        }
    }

    /// <summary>
    /// Runs only on WindowsPlayer. Mode 0 or 7 picks Default and the rest pick PhonePad. Mode 1
    /// alone turns on the fifth argument, giving PhonePad with the flag, while mode 7 gives Default
    /// without it.
    /// </summary>
    public static void OpenSearchKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.Default : KeyboardType.PhonePad;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform10(inputText, keyboardType, false, true, mode == 1, true, label);
        }
    }

    /// <summary>
    /// Does not look at how typing ended: whenever done is true, NotifyCancelled receives the text,
    /// and the keyboard is then blanked and dropped.
    /// </summary>
    public static void AcceptOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyCancelled(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Delivers through NotifySelected; otherwise it uses the same poll, exception handling and
    /// reset steps as the other done-checks.
    /// </summary>
    public static void FinishOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer. Both sides of the mode test compare against 0, so mode 0 gets
    /// Default and every other mode gets NamePhonePad. The fifth argument is true only for mode 8,
    /// which therefore gets NamePhonePad with the flag set. The third argument is true here, unlike
    /// in OpenSingleLineKeyboard.
    /// </summary>
    public static void OpenMultilineKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.Default : KeyboardType.NamePhonePad;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform40(inputText, keyboardType, true, false, mode == 8, true, label);
        }
    }

    /// <summary>
    /// Delivers through NotifySelected exactly as FinishOnDone does, so polling either one gives
    /// the button the same call.
    /// </summary>
    public static void CloseOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on OSXPlayer or when the platform's integer value is 116. Mode 0 gives Default and any
    /// other mode gives EmailAddress, and mode 8 alone sets the fifth argument. It shares
    /// OpenKeyboardOnPlatform40 with OpenMultilineKeyboard but passes false, true instead of true,
    /// false as the third and fourth arguments.
    /// </summary>
    public static void OpenUrlKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXPlayer || (int)UnityEngine.Application.platform == 116)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.Default : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform40(inputText, keyboardType, false, true, mode == 8, true, label);
        }
    }

    /// <summary>
    /// Delivers the finished text through NotifyClicked.
    /// </summary>
    public static void ResolveOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyClicked(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Another NotifyClicked done-check that behaves exactly like ResolveOnDone. Both read the same
    /// shared keyboard, so whichever is polled first after typing ends delivers, and the other then
    /// finds null and does nothing.
    /// </summary>
    public static void ConcludeOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyClicked(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Delivers through NotifyChanged. Because the keyboard field is nulled after the first
    /// delivery, the text reaches the button once per session no matter how many done-checks are
    /// polled.
    /// </summary>
    public static void SubmitOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyChanged(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 4 or 69. Mode 0 or 7 gives ASCIICapable and other
    /// modes give NumbersAndPunctuation. Mode 7 is also the only value that sets the fifth
    /// argument, so mode 7 gets ASCIICapable with the flag and mode 0 gets the same layout without
    /// it.
    /// </summary>
    public static void OpenPhoneKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 4 || (int)UnityEngine.Application.platform == 69)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform52(inputText, keyboardType, false, false, mode == 7, true, label);
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer. Mode 0 or 6 picks Default and other modes pick ASCIICapable. The
    /// fifth argument is true for mode 2, which thus gets ASCIICapable with the flag. The third and
    /// fourth arguments are both true.
    /// </summary>
    public static void OpenNameKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 6 ? KeyboardType.Default : KeyboardType.ASCIICapable;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform49(inputText, keyboardType, true, true, mode == 2, true, label);
        }
    }

    /// <summary>
    /// Runs only on WindowsEditor. Mode 0 gives Default and every other mode gives
    /// NintendoNetworkAccount. Mode 1 alone sets the fifth argument, so mode 1 gets
    /// NintendoNetworkAccount with it. The sixth argument is false here.
    /// </summary>
    public static void OpenDecimalKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.Default : KeyboardType.NintendoNetworkAccount;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform28(inputText, keyboardType, false, false, mode == 1, false, label);
        }
    }

    /// <summary>
    /// Delivers through NotifySubmitted, the same call ConfirmOnDone makes.
    /// </summary>
    public static void EndOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySubmitted(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on WindowsPlayer or when the platform's integer value is 36. Mode 0 or 3 gives
    /// ASCIICapable and other modes give EmailAddress, and mode 8 alone sets the fifth argument.
    /// Both the third and fourth arguments are true.
    /// </summary>
    public static void OpenAsciiKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || (int)UnityEngine.Application.platform == 36)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 3 ? KeyboardType.ASCIICapable : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform41(inputText, keyboardType, true, true, mode == 8, false, label);
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer, with IsKeyboardOpened set to false. Mode 0 yields Default and any
    /// other mode yields NumberPad. Mode 1 sets the fifth argument, so mode 1 gets NumberPad with
    /// the flag while mode 2 gets NumberPad without it.
    /// </summary>
    public static void OpenDefaultKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.Default : KeyboardType.NumberPad;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform26(inputText, keyboardType, true, true, mode == 1, false, label);
        }
    }

    /// <summary>
    /// A NotifySubmitted done-check. Nothing happens until done is true; after delivery the
    /// keyboard is blanked and dropped while the button stays stored.
    /// </summary>
    public static void WrapUpOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySubmitted(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on WindowsEditor or when the platform's integer value is 101. Mode 0 or 3 chooses
    /// Default and other modes choose PhonePad, and the fifth argument is true only for mode 1. It
    /// uses the same helper call as OpenPhoneKeyboard, but with different flags and
    /// IsKeyboardOpened set to false.
    /// </summary>
    public static void OpenTitleKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor || (int)UnityEngine.Application.platform == 101)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 3 ? KeyboardType.Default : KeyboardType.PhonePad;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform52(inputText, keyboardType, true, false, mode == 1, false, label);
        }
    }

    /// <summary>
    /// Delivers through NotifyConfirmed, like CommitOnDone.
    /// </summary>
    public static void RecordOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyConfirmed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on OSXPlayer. Mode 0 or 4 gives ASCIICapable and other modes give NamePhonePad,
    /// and only mode 8 sets the fifth argument. IsKeyboardOpened is set to false before the call.
    /// </summary>
    public static void OpenNoteKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXPlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 4 ? KeyboardType.ASCIICapable : KeyboardType.NamePhonePad;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform39(inputText, keyboardType, true, false, mode == 8, true, label);
        }
    }

    /// <summary>
    /// Passes the finished text to NotifySelected and then clears the keyboard; the stored button
    /// stays set for later.
    /// </summary>
    public static void NotifyOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5. Both branches of the mode test name
    /// ASCIICapable, so every mode opens that layout. Mode still matters through the fifth
    /// argument, which is true only for mode 7.
    /// </summary>
    public static void OpenCodeKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.ASCIICapable : KeyboardType.ASCIICapable;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform42(inputText, keyboardType, false, true, mode == 7, false, label);
        }
    }

    /// <summary>
    /// Runs on OSXPlayer or when the platform's integer value is 101. Mode 0 or 2 chooses Default
    /// and other modes choose URL. Mode 6 alone sets the fifth argument and so gets URL with it.
    /// </summary>
    public static void OpenQueryKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXPlayer || (int)UnityEngine.Application.platform == 101)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.Default : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform14(inputText, keyboardType, false, false, mode == 6, true, label);
        }
    }

    /// <summary>
    /// Delivers the finished text through NotifyRequested.
    /// </summary>
    public static void TakeResultOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRequested(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 6. Mode 0 or 3 gives ASCIICapable and other modes
    /// give NumbersAndPunctuation. The fifth argument is true only for mode 4, so mode 4 opens
    /// NumbersAndPunctuation with the flag set.
    /// </summary>
    public static void OpenTagKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 6)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 3 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform04(inputText, keyboardType, true, true, mode == 4, false, label);
        }
    }

    /// <summary>
    /// Delivers the finished text through NotifyUpdated.
    /// </summary>
    public static void UpdateOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null && !keyboard.wasCanceled)
                {
                    callbackButton.NotifyUpdated(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifyRequested done-check, identical in effect to TakeResultOnDone.
    /// </summary>
    public static void ReleaseOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRequested(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifySubmitted done-check. A null button only means the text is discarded; the keyboard
    /// is still cleared.
    /// </summary>
    public static void SettleOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySubmitted(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on WindowsPlayer. Mode 0 or 4 picks Default and other modes pick PhonePad. The
    /// fifth argument is true only for mode 0, so mode 0 gets Default with the flag and mode 4 gets
    /// Default without it.
    /// </summary>
    public static void OpenLabelKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 4 ? KeyboardType.Default : KeyboardType.PhonePad;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform02(inputText, keyboardType, false, false, mode == 0, true, label);
        }
    }

    /// <summary>
    /// A NotifyUpdated done-check, with the same effect as UpdateOnDone.
    /// </summary>
    public static void DeliverOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyUpdated(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Delivers the finished text through NotifyRefreshed.
    /// </summary>
    public static void ReportOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRefreshed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5. Mode 0 or 7 selects ASCIICapable and other
    /// modes select EmailAddress, and mode 8 alone sets the fifth argument. It shares
    /// OpenKeyboardOnPlatform02 with OpenLabelKeyboard but passes true for the third and fourth
    /// arguments.
    /// </summary>
    public static void OpenFieldKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.ASCIICapable : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform02(inputText, keyboardType, true, true, mode == 8, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 6. Mode 0 or 7 gives ASCIICapable and every other
    /// mode gives Default. The fifth argument is true only for mode 6, which thus gets Default with
    /// it.
    /// </summary>
    public static void OpenFormKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 6)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.ASCIICapable : KeyboardType.Default;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform42(inputText, keyboardType, false, false, mode == 6, false, label);
        }
    }

    /// <summary>
    /// A NotifySelected done-check with the shared poll-and-reset behaviour.
    /// </summary>
    public static void PassOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 3 or 99. Mode 0 or 7 gives Default and other modes
    /// give NumbersAndPunctuation. The fifth argument is set only for mode 5.
    /// </summary>
    public static void OpenDialogKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 3 || (int)UnityEngine.Application.platform == 99)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.Default : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform21(inputText, keyboardType, false, false, mode == 5, true, label);
        }
    }

    /// <summary>
    /// Delivers through NotifyChanged, like SubmitOnDone.
    /// </summary>
    public static void ForwardOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyChanged(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifyCancelled done-check, the same as AcceptOnDone.
    /// </summary>
    public static void ReturnOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyCancelled(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Also delivers through NotifyCancelled. The button gets the typed text rather than an empty
    /// string, since the text is read before the reset.
    /// </summary>
    public static void HandOffOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyCancelled(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer. Mode 0 or 5 chooses Default and other modes choose URL. Mode 7
    /// alone sets the fifth argument, so mode 7 opens URL with it.
    /// </summary>
    public static void OpenPromptKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 5 ? KeyboardType.Default : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform31(inputText, keyboardType, true, false, mode == 7, false, label);
        }
    }

    /// <summary>
    /// Runs on OSXEditor or when the platform's integer value is 35. Mode 0 or 2 gives ASCIICapable
    /// and other modes give NumbersAndPunctuation. Mode 2 also sets the fifth argument, so mode 2
    /// gets ASCIICapable with the flag and mode 0 gets it without.
    /// </summary>
    public static void OpenEntryKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor || (int)UnityEngine.Application.platform == 35)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform40(inputText, keyboardType, true, true, mode == 2, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 4 or 80. Mode 0 or 8 gives ASCIICapable and other
    /// modes give NamePhonePad. Mode 7 alone sets the fifth argument, so mode 7 gets NamePhonePad
    /// with it.
    /// </summary>
    public static void OpenMessageKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 4 || (int)UnityEngine.Application.platform == 80)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 8 ? KeyboardType.ASCIICapable : KeyboardType.NamePhonePad;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform31(inputText, keyboardType, true, false, mode == 7, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 4 or 108. Mode 0 or 3 gives ASCIICapable and other
    /// modes give URL. The fifth argument is true only for mode 7.
    /// </summary>
    public static void OpenWebKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 4 || (int)UnityEngine.Application.platform == 108)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 3 ? KeyboardType.ASCIICapable : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform18(inputText, keyboardType, true, false, mode == 7, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 3. Mode 0 or 5 chooses ASCIICapable and other
    /// modes choose NumbersAndPunctuation, and mode 3 alone sets the fifth argument. It shares
    /// OpenKeyboardOnPlatform34 with OpenAutoKeyboard, differing only in the third argument.
    /// </summary>
    public static void OpenCorrectedKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 3)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 5 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform34(inputText, keyboardType, false, true, mode == 3, true, label);
        }
    }

    /// <summary>
    /// A NotifySelected done-check.
    /// </summary>
    public static void EmitOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5. Both branches give ASCIICapable, so the layout
    /// never depends on mode. Only mode 3 changes the call, by setting the fifth argument.
    /// </summary>
    public static void OpenAutoKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 4 ? KeyboardType.ASCIICapable : KeyboardType.ASCIICapable;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform34(inputText, keyboardType, true, true, mode == 3, true, label);
        }
    }

    /// <summary>
    /// Delivers the finished text through NotifyFinished.
    /// </summary>
    public static void ForwardTextOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyFinished(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on WindowsEditor. Mode 0 or 3 gives ASCIICapable and other modes give
    /// NumbersAndPunctuation. Mode 4 alone sets the fifth argument.
    /// </summary>
    public static void OpenCalendarKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 3 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform01(inputText, keyboardType, false, false, mode == 4, true, label);
        }
    }

    /// <summary>
    /// A NotifyConfirmed done-check.
    /// </summary>
    public static void StoreOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyConfirmed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifyRequested done-check.
    /// </summary>
    public static void PublishOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRequested(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on OSXEditor or when the platform's integer value is 62. Both branches name Default, so
    /// every mode opens Default, and mode 4 alone sets the fifth argument. All other boolean
    /// arguments are false.
    /// </summary>
    public static void OpenTimeKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor || (int)UnityEngine.Application.platform == 62)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 8 ? KeyboardType.Default : KeyboardType.Default;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform36(inputText, keyboardType, false, false, mode == 4, false, label);
        }
    }

    /// <summary>
    /// A NotifyRefreshed done-check.
    /// </summary>
    public static void PostOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRefreshed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Also calls NotifyRefreshed. Polling it after PostOnDone has already delivered does nothing,
    /// because the keyboard field is null by then.
    /// </summary>
    public static void DispatchOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRefreshed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 6. Mode 0 or 1 gives Default and other modes give
    /// EmailAddress. Mode 8 alone sets the fifth argument.
    /// </summary>
    public static void OpenRangeKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 6)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.Default : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform08(inputText, keyboardType, true, false, mode == 8, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5. Mode 0 or 2 gives ASCIICapable and other modes
    /// give URL. Mode 2 also sets the fifth argument, so modes 0 and 2 share a layout and differ
    /// only in that flag.
    /// </summary>
    public static void OpenFilterKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform22(inputText, keyboardType, false, true, mode == 2, false, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 4 or 115. Mode 0 or 5 picks Default and other
    /// modes pick ASCIICapable. Mode 1 alone sets the fifth argument, giving ASCIICapable with it.
    /// </summary>
    public static void OpenSortKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 4 || (int)UnityEngine.Application.platform == 115)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 5 ? KeyboardType.Default : KeyboardType.ASCIICapable;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform15(inputText, keyboardType, false, false, mode == 1, true, label);
        }
    }

    /// <summary>
    /// A NotifyChanged done-check.
    /// </summary>
    public static void TransmitOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyChanged(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifyChanged done-check with the same effect as TransmitOnDone.
    /// </summary>
    public static void RelayOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyChanged(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// A NotifyFinished done-check.
    /// </summary>
    public static void BroadcastOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyFinished(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 6 or 72. Mode 0 or 2 gives Default and other modes
    /// give EmailAddress. Mode 3 alone sets the fifth argument, so mode 3 opens EmailAddress with
    /// it.
    /// </summary>
    public static void OpenPriceKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 6 || (int)UnityEngine.Application.platform == 72)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.Default : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform26(inputText, keyboardType, false, true, mode == 3, true, label);
        }
    }

    /// <summary>
    /// A NotifyCancelled done-check.
    /// </summary>
    public static void LogOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyCancelled(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on WindowsPlayer or when the platform's integer value is 88. Mode 0 or 1 chooses
    /// Default and other modes choose EmailAddress. Mode 1 also sets the fifth argument, so mode 1
    /// gets Default with it and mode 0 gets Default without it.
    /// </summary>
    public static void OpenAddressKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || (int)UnityEngine.Application.platform == 88)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.Default : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform14(inputText, keyboardType, false, false, mode == 1, false, label);
        }
    }

    /// <summary>
    /// A NotifySubmitted done-check.
    /// </summary>
    public static void CacheOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySubmitted(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5 or 72. Mode 0 or 8 gives ASCIICapable and other
    /// modes give NintendoNetworkAccount. Mode 2 alone sets the fifth argument, so mode 2 opens
    /// NintendoNetworkAccount with it.
    /// </summary>
    public static void OpenCityKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5 || (int)UnityEngine.Application.platform == 72)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 8 ? KeyboardType.ASCIICapable : KeyboardType.NintendoNetworkAccount;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform48(inputText, keyboardType, false, true, mode == 2, true, label);
        }
    }

    /// <summary>
    /// Runs on OSXEditor or when the platform's integer value is 6. Mode 0 or 1 gives ASCIICapable
    /// and other modes give NumbersAndPunctuation. Mode 5 alone sets the fifth argument.
    /// </summary>
    public static void OpenRegionKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor || (int)UnityEngine.Application.platform == 6)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform20(inputText, keyboardType, true, false, mode == 5, true, label);
        }
    }

    /// <summary>
    /// A NotifyFinished done-check.
    /// </summary>
    public static void ApplyOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyFinished(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5. Mode 0 or 8 gives ASCIICapable and other modes
    /// give NumbersAndPunctuation. The fifth argument is true only for mode 0.
    /// </summary>
    public static void OpenCountryKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 8 ? KeyboardType.ASCIICapable : KeyboardType.NumbersAndPunctuation;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform24(inputText, keyboardType, false, false, mode == 0, false, label);
        }
    }

    /// <summary>
    /// A NotifyRefreshed done-check.
    /// </summary>
    public static void SaveOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRefreshed(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer. Mode 0 or 1 gives Default and other modes give URL, and mode 5
    /// alone sets the fifth argument. The third, fourth and sixth arguments are all true.
    /// </summary>
    public static void OpenPostalKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.Default : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform06(inputText, keyboardType, true, true, mode == 5, true, label);
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 3. Mode 0 or 1 gives Default and other modes give
    /// EmailAddress. Mode 6 alone sets the fifth argument.
    /// </summary>
    public static void OpenZipKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 3)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.Default : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform14(inputText, keyboardType, false, true, mode == 6, true, label);
        }
    }

    /// <summary>
    /// Runs only on WindowsEditor. The mode test only compares with 0 and both branches name
    /// Default, so the layout is always Default. Mode 7 alone sets the fifth argument.
    /// </summary>
    public static void OpenStreetKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsEditor)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.Default : KeyboardType.Default;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform15(inputText, keyboardType, false, false, mode == 7, false, label);
        }
    }

    /// <summary>
    /// A NotifyRequested done-check.
    /// </summary>
    public static void CopyOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyRequested(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on IPhonePlayer. Mode 0 or 1 gives ASCIICapable and other modes give URL. Mode 1
    /// also sets the fifth argument, so it differs from mode 0 only in that flag.
    /// </summary>
    public static void OpenHouseKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 1 ? KeyboardType.ASCIICapable : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform24(inputText, keyboardType, false, false, mode == 1, false, label);
        }
    }

    /// <summary>
    /// A NotifyClicked done-check.
    /// </summary>
    public static void AttachOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyClicked(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs when the platform's integer value is 5 or 77. Mode 0 or 2 gives ASCIICapable and other
    /// modes give NintendoNetworkAccount. Mode 2 also sets the fifth argument.
    /// </summary>
    public static void OpenBuildingKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if ((int)UnityEngine.Application.platform == 5 || (int)UnityEngine.Application.platform == 77)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.NintendoNetworkAccount;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform49(inputText, keyboardType, true, true, mode == 2, true, label);
        }
    }

    /// <summary>
    /// A NotifySelected done-check.
    /// </summary>
    public static void QueueOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifySelected(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs only on OSXEditor. Both branches give ASCIICapable, so every mode gets that layout.
    /// Mode 7 alone sets the fifth argument.
    /// </summary>
    public static void OpenRoomKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXEditor)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 4 ? KeyboardType.ASCIICapable : KeyboardType.ASCIICapable;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform52(inputText, keyboardType, false, false, mode == 7, false, label);
        }
    }

    /// <summary>
    /// Runs on WindowsPlayer or LinuxEditor. Mode 0 or 2 gives ASCIICapable and other modes give
    /// EmailAddress. Mode 1 alone sets the fifth argument, so mode 1 opens EmailAddress with it.
    /// </summary>
    public static void OpenFloorKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || UnityEngine.Application.platform == RuntimePlatform.LinuxEditor)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform08(inputText, keyboardType, false, false, mode == 1, false, label);
        }
    }

    /// <summary>
    /// Runs on IPhonePlayer or when the platform's integer value is 48. Mode 0 or 7 gives
    /// ASCIICapable and other modes give EmailAddress. Mode 5 alone sets the fifth argument.
    /// </summary>
    public static void OpenUnitKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || (int)UnityEngine.Application.platform == 48)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 7 ? KeyboardType.ASCIICapable : KeyboardType.EmailAddress;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform32(inputText, keyboardType, true, false, mode == 5, false, label);
        }
    }

    /// <summary>
    /// Delivers through NotifyOpened, the only done-check here that uses it.
    /// </summary>
    public static void EnqueueOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyOpened(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Runs on WindowsPlayer or when the platform's integer value is 36, the same platform test as
    /// OpenAsciiKeyboard. Mode 0 or 2 gives ASCIICapable and other modes give NumberPad. Mode 2
    /// also sets the fifth argument.
    /// </summary>
    public static void OpenGroupKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.WindowsPlayer || (int)UnityEngine.Application.platform == 36)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 2 ? KeyboardType.ASCIICapable : KeyboardType.NumberPad;
            KeyboardHelper.IsKeyboardOpened = false;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform08(inputText, keyboardType, false, false, mode == 2, true, label);
        }
    }

    /// <summary>
    /// Runs on OSXPlayer or when the platform's integer value is 109. Mode 0 gives ASCIICapable and
    /// every other mode gives URL. Mode 1 alone sets the fifth argument, so mode 1 opens URL with
    /// it.
    /// </summary>
    public static void OpenLevelKeyboard(string label, int mode, string inputText, MenuButton button)
    {
        if (UnityEngine.Application.platform == RuntimePlatform.OSXPlayer || (int)UnityEngine.Application.platform == 109)
        {
            callbackButton = button;
            KeyboardType keyboardType = mode == 0 || mode == 0 ? KeyboardType.ASCIICapable : KeyboardType.URL;
            KeyboardHelper.IsKeyboardOpened = true;
            keyboard = KeyboardHelper.OpenKeyboardOnPlatform47(inputText, keyboardType, true, true, mode == 1, false, label);
        }
    }

    /// <summary>
    /// A NotifyCancelled done-check. Like every done-check it leaves callbackButton set, so after a
    /// new Open the next done-check reports to whichever button that Open stored.
    /// </summary>
    public static void CollectOnDone()
    {
        try
        {
            if (keyboard != null && keyboard.done)
            {
                if (callbackButton != null)
                {
                    callbackButton.NotifyCancelled(keyboard.text);
                }
                keyboard.text = string.Empty;
                keyboard = null;
            }
        }
        catch (Exception)
        {
        }
    }
}
