// A stand-in for the Unity engine: input answers what the host program feeds it, as the player's devices would.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Reads the state that the host sets for the current frame: the mouse position in screen pixels
	/// (x right, y up from the bottom left, as the engine gives it), the buttons held, pressed and released
	/// this frame, the keys held, and the axes.
	/// </summary>
	public static class Input
	{
		/// <summary>Stand-in only: mouse buttons (0 left, 1 right, 2 middle) held down now.</summary>
		public static readonly bool[] MouseButtonsHeld = new bool[3];

		/// <summary>Stand-in only: mouse buttons pressed during this frame.</summary>
		public static readonly bool[] MouseButtonsPressed = new bool[3];

		/// <summary>Stand-in only: mouse buttons released during this frame.</summary>
		public static readonly bool[] MouseButtonsReleased = new bool[3];

		/// <summary>Stand-in only: keys held down now.</summary>
		public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();

		/// <summary>Stand-in only: axis values by name (e.g. "Mouse ScrollWheel"); a missing axis reads 0.</summary>
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();

		public static Vector3 mousePosition { get; set; }

		public static bool anyKeyDown { get; set; }

		public static bool GetMouseButton(int button) => MouseButtonsHeld[button];

		public static bool GetMouseButtonDown(int button) => MouseButtonsPressed[button];

		public static bool GetMouseButtonUp(int button) => MouseButtonsReleased[button];

		public static bool GetKey(KeyCode key) => KeysHeld.Contains(key);

		public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float value) ? value : 0f;
	}

	public class Event
	{
		/// <summary>The event being handled; the host sets it before each OnGUI call.</summary>
		public static Event current { get; set; }

		public EventType type { get; set; }

		public KeyCode keyCode { get; set; }
	}

	public enum EventType
	{
		KeyDown = 4,
		KeyUp = 5,
		Repaint = 7,
	}

	/// <summary>The keys a person types on a PC keyboard, with the engine's values.</summary>
	public enum KeyCode
	{
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Minus = 45,
		Period = 46,
		Delete = 127,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F2 = 283,
		RightShift = 303,
		LeftShift = 304,
	}

	public enum TouchScreenKeyboardType
	{
		Default = 0,
		ASCIICapable = 1,
		NumbersAndPunctuation = 2,
		URL = 3,
		NumberPad = 4,
		PhonePad = 5,
		NamePhonePad = 6,
		EmailAddress = 7,
		NintendoNetworkAccount = 8,
	}

	/// <summary>
	/// The on-screen keyboard of a phone: it shows nothing; the host types into text and sets done when
	/// the person finishes.
	/// </summary>
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			return new TouchScreenKeyboard { text = text ?? string.Empty, active = true };
		}

		public string text { get; set; }

		public bool active { get; set; }

		public bool done { get; set; }

		public bool wasCanceled { get; set; }
	}
}
