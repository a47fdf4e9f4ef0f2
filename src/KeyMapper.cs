/*
 * Turns the engine's key codes into the game's key codes. A letter gives its lower-case character
 * code and a digit, space or punctuation key the code of the character it types, as the text fields
 * expect. The other keys give the codes that the layout in ControlKeys assigns
 * (PcInputLayouts.ApplyPcLayout45 fills it); a key with no code gives 0, which Main ignores.
 */
using System.Collections.Generic;
using UnityEngine;

public static class KeyMapper
{
	public static readonly Dictionary<KeyCode, int> ControlKeys = new Dictionary<KeyCode, int>();

	public static int MapKey(KeyCode key)
	{
		if (key >= KeyCode.A && key <= KeyCode.Z)
		{
			return 'a' + (key - KeyCode.A);
		}
		if (key >= KeyCode.Alpha0 && key <= KeyCode.Alpha9)
		{
			return '0' + (key - KeyCode.Alpha0);
		}
		switch (key)
		{
		case KeyCode.Space:
			return ' ';
		case KeyCode.Minus:
			return '-';
		case KeyCode.Period:
			return '.';
		}
		int code;
		return ControlKeys.TryGetValue(key, out code) ? code : 0;
	}
}
