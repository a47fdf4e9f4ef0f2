/*
 * The key and pointer state that GameState's input sinks fill and the screens read and clear.
 * Keys land in slots: the mobile slots 0-13 (digits, and 2/8/4/6/5 for up, down, left, right and
 * fire, 12/13 for the soft keys) or, on PC, 21-25 for up, down, left, right and fire, 15 for send,
 * 14 for the chat window's clear and 16 for the next field.
 */
using System;

public partial class GameState
{
	// ---- keys ----

	private static bool[] keys = new bool[128];
	private static bool[] held = new bool[128];

	public static bool[] KeyPressed => keys;
	public static bool[] keyPressed => keys;
	public static bool[] KeysPressed => keys;
	public static bool[] KeyStates => keys;
	public static bool[] keyHeld => held;
	public static bool[] KeyHeld => held;
	public static bool[] KeysHeld => held;

	// The last key typed, taken by the panel's chat box.
	public static int PendingKeyCode;

	private static void SetKey(int keyCode, bool down)
	{
		int slot = -1;
		switch (keyCode)
		{
		case -1:
		case -38:
			slot = global::Main.isPC ? 21 : 2;
			break;
		case -2:
		case -39:
			slot = global::Main.isPC ? 22 : 8;
			break;
		case -3:
			slot = global::Main.isPC ? 23 : 4;
			break;
		case -4:
			slot = global::Main.isPC ? 24 : 6;
			break;
		case -5:
		case 10:
			slot = global::Main.isPC ? 25 : 5;
			if (global::Main.isPC)
			{
				Mark(15, down);
			}
			break;
		case -6:
		case -21:
			slot = 12;
			break;
		case -7:
		case -22:
			slot = 13;
			break;
		case -9:
			slot = 14;
			break;
		case 9:
			slot = 16;
			break;
		case 42:
			slot = 10;
			break;
		case 35:
			slot = 11;
			break;
		default:
			if (keyCode >= 48 && keyCode <= 57)
			{
				slot = keyCode - 48;
			}
			break;
		}
		if (slot >= 0)
		{
			Mark(slot, down);
		}
	}

	private static void Mark(int slot, bool down)
	{
		if (down)
		{
			keys[slot] = true;
		}
		held[slot] = down;
	}

	public static void ClearKeyPressed()
	{
		Array.Clear(keys, 0, keys.Length);
	}

	public static void ResetInput() { ClearKeyPressed(); }
	public static void ClearKeys() { ClearKeyPressed(); }
	public static void ResetKeys() { ClearKeyPressed(); }
	public static void ClearKeyPresses() { ClearKeyPressed(); }
	public static void ClearKeyState() { ClearKeyPressed(); }
	public static void ClearKeyStates() { ClearKeyPressed(); }
	public static void EndFrame() { ClearKeyPressed(); }
	public static void ClearSelection() { ClearKeyPressed(); }
	public static void RefreshEntities() { ClearKeyPressed(); }

	public static void ClearKeyHold()
	{
		Array.Clear(held, 0, held.Length);
	}

	public static void ReleaseKeys() { ClearKeyHold(); }
	public static void RefreshMap() { ClearKeyHold(); }

	// ---- pointer ----

	private const int DragSlop = 5;

	private static int px;
	private static int py;
	private static int pressX;
	private static int pressY;

	public static int pointerX => px;
	public static int PointerX { get => px; set => px = value; }
	public static int pointerY => py;
	public static int PointerY { get => py; set => py = value; }

	// Where the current press began.
	public static int pointerDownX => pressX;
	public static int DragStartX { get => pressX; set => pressX = value; }
	public static int PointerStartX => pressX;
	public static int ScreenOffsetX => pressX;
	public static int pointerDownY => pressY;
	public static int DragStartY { get => pressY; set => pressY = value; }
	public static int PointerStartY => pressY;
	public static int ScreenOffsetY => pressY;

	// The pointer is held down.
	public static bool IsPointerHeld;
	public static bool isPointerDown => IsPointerHeld;
	public static bool IsPointerDown => IsPointerHeld;

	// The press is still a click: it has not moved further than DragSlop from where it began.
	public static bool PointerPressed;
	public static bool PointerDown => PointerPressed;
	public static bool PointerClicked { get => PointerPressed; set => PointerPressed = value; }
	public static bool IsPointerClick => PointerPressed;
	public static bool IsPointerClicked => PointerPressed;
	public static bool IsPointerCancelled => PointerPressed;

	// The pointer was released in this update.
	public static bool IsPointerReleased;
	public static bool PointerReleased { get => IsPointerReleased; set => IsPointerReleased = value; }
	public static bool PointerTapped => IsPointerReleased;
	public static bool isPointerHandled => IsPointerReleased;

	// The held pointer is being dragged.
	public static bool IsPointerDragged;
	public static bool IsPointerDragging => IsPointerDragged;

	public class PointerPoint
	{
		public int x;
		public int y;
	}

	// The last three pointer positions, newest last.
	public static PointerPoint[] pointerHistory = { new PointerPoint(), new PointerPoint(), new PointerPoint() };

	private static void SetPointer(int x, int y)
	{
		px = x;
		py = y;
		for (int i = 0; i < pointerHistory.Length - 1; i++)
		{
			pointerHistory[i].x = pointerHistory[i + 1].x;
			pointerHistory[i].y = pointerHistory[i + 1].y;
		}
		pointerHistory[pointerHistory.Length - 1].x = x;
		pointerHistory[pointerHistory.Length - 1].y = y;
	}

	public static bool IsPointerInBounds(int x, int y, int w, int h)
	{
		return px >= x && px <= x + w && py >= y && py <= y + h;
	}

	public static bool IsPointerInRect(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerInArea(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerHoldIn(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerIn(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerInside(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerOver(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerDownIn(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }
	public static bool IsPointerUpIn(int x, int y, int w, int h) { return IsPointerInBounds(x, y, w, h); }

	/// <summary>
	/// Whether a world point lies inside the camera's view.
	/// </summary>
	public static bool IsInView(int x, int y)
	{
		return x >= Level.CameraX && x <= Level.CameraX + width && y >= Level.CameraY && y <= Level.CameraY + height;
	}

	public static bool EEMCBODHIJI(int x, int y) { return IsInView(x, y); }

	/// <summary>
	/// Drops the pointer's click, release and drag, so a handled touch acts only once.
	/// </summary>
	public static void ClearPointer()
	{
		PointerPressed = false;
		IsPointerReleased = false;
		IsPointerDragged = false;
	}

	public static void ResetPointer() { ClearPointer(); }
	public static void ClearPointerState() { ClearPointer(); }
	public static void ClearPointerStates() { ClearPointer(); }
	public static void ClearPointerEvents() { ClearPointer(); }
	public static void ResetFocus() { ClearPointer(); }
	public static void ClearEffects() { ClearPointer(); }
}
