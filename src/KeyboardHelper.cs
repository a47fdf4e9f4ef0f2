/*
 * Opens the touch keyboard only on Android or iPhone players, setting the shared IsKeyboardOpened
 * flag; two static methods toggle IsKeyboardAllowed, which the open method never checks.
 */
using UnityEngine;
using KeyboardType = UnityEngine.TouchScreenKeyboardType;

public class KeyboardHelper
{
	public static bool IsKeyboardOpened;

	public static bool IsKeyboardAllowed;

	public bool HasFocus;

	public bool IsVisible;

	public string InputText;

	public static TouchScreenKeyboard OpenKeyboardOnPlatform25(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
	{
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			KeyboardHelper.IsKeyboardOpened = true;
			// The cast maps keyboardType by numeric value, so its members must line up with
			// TouchScreenKeyboardType.
			return TouchScreenKeyboard.Open(text, (TouchScreenKeyboardType)keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
		}
		// Other platforms get null and leave IsKeyboardOpened untouched, so callers must check the
		// result.
		return null;
	}

	public static void EnableKeyboardRequest01()
	{
		KeyboardHelper.IsKeyboardAllowed = true;
	}

	public static void DisableKeyboardRequest01()
	{
		KeyboardHelper.IsKeyboardAllowed = false;
	}
}
