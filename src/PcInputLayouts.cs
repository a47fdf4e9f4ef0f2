/*
 * The keyboard layout of the PC client: the codes its arrow, enter, back and soft keys send. The
 * arrows and fire keys use the negative codes that Actor.SetKeyFlags reads (-1 up, -2 down, -3 left,
 * -4 right, -5 fire, -6 and -7 the left and right soft keys); backspace sends -8, which
 * TextInputField deletes with on PC, delete -9, the chat window's clear key, and tab its character
 * code 9.
 */
using UnityEngine;

public static class PcInputLayouts
{
	public static void ApplyPcLayout45()
	{
		KeyMapper.ControlKeys[KeyCode.UpArrow] = -1;
		KeyMapper.ControlKeys[KeyCode.DownArrow] = -2;
		KeyMapper.ControlKeys[KeyCode.LeftArrow] = -3;
		KeyMapper.ControlKeys[KeyCode.RightArrow] = -4;
		KeyMapper.ControlKeys[KeyCode.Return] = -5;
		KeyMapper.ControlKeys[KeyCode.F1] = -6;
		KeyMapper.ControlKeys[KeyCode.F2] = -7;
		KeyMapper.ControlKeys[KeyCode.Escape] = -7;
		KeyMapper.ControlKeys[KeyCode.Backspace] = -8;
		KeyMapper.ControlKeys[KeyCode.Delete] = -9;
		KeyMapper.ControlKeys[KeyCode.Tab] = 9;
	}
}
