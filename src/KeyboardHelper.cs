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

	// Further names callers use for the two methods above.
	public static TouchScreenKeyboard OpenKeyboardOnPlatform01(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform02(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform04(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform06(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform07(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform08(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform10(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform14(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform15(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform18(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform20(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform21(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform22(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform24(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform26(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform28(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform31(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform32(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform34(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform36(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform37(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform39(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform40(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform41(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform42(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform47(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform48(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform49(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static TouchScreenKeyboard OpenKeyboardOnPlatform52(string text, KeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder) => OpenKeyboardOnPlatform25(text, keyboardType, autocorrection, multiline, secure, alert, textPlaceholder);
	public static void DisableKeyboardRequest05() => DisableKeyboardRequest01();
}
