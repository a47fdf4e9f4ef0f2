/*
 * Shows a lazily created singleton dialog that lays out a wrapped message and two text fields in a
 * centred panel, then keeps them in step with input each frame. UpdateHover moves focus between
 * the fields from key flags or from a click inside a field's rectangle, HandleDrag passes typed
 * key codes to whichever field is active, and DrawHighlight paints the level, the frame, the
 * message and both fields. The two MenuButtons report back through Notify with ids 1 and 2, and
 * both exits clear Instance, so the next GetInstance builds a fresh screen with its layout
 * recomputed.
 */
using System;
using UnityEngine;

public class MenuScreen2 : MenuItem2, IValueNotifier
{
	/// <summary>
	/// Creates the screen on the first call and returns that same object until
	/// ClearInstanceAfterDelete resets Instance.
	/// </summary>
	public static MenuScreen2 GetInstance()
	{
		if (MenuScreen2.Instance == null)
		{
			MenuScreen2.Instance = new MenuScreen2();
		}
		return MenuScreen2.Instance;
	}

	public static MenuScreen2 GetInstanceJ()
	{
		return GetInstance();
	}

	public static MenuScreen2 GetInstanceD()
	{
		return GetInstance();
	}

	public void ClearInstanceAfterDelete()
	{
		MenuScreen2.Instance = null;
	}

	public void OnRepeatEmpty()
	{
	}

	public override void Enter()
	{
		// Focus restarts on the first field on every entry.
		this.focusIndex = 0;
		base.Enter();
	}

	public override void DrawHighlight(UiPainter painter)
	{
		// The level is drawn first so the frame, message and fields sit on top of it.
		Level.GetInstance().KIFAFNNINJI(painter);
		MenuItem.DrawGridFrame(painter, this.panelX, this.panelY, this.panelWidth, this.panelHeight, -1, true);
		for (int i = 0; i < this.messageLines.Length; i++)
		{
			TextRenderer.IPAMANGHCEM.DrawCaption(painter, this.messageLines[i], GameState.Width / 2, this.panelY + 15 + i * 20, 2);
		}
		this.firstField.DrawInputField(painter);
		this.secondField.DrawInputField(painter);
		base.DrawHighlight(painter);
	}

	public override void UpdateHover()
	{
		// Index 21 is read on PC and index 2 otherwise; this key steps focus back and wraps from 0
		// to 1.
		if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21])
		{
			this.focusIndex--;
			if (this.focusIndex < 0)
			{
				this.focusIndex = 1;
			}
		}
		else if (GameState.KeyPressed[(!Main.isPC) ? 8 : 22])
		{
			// The other key steps forward but stops at 1, so focus 0 goes to 1 and focus 1 stays
			// at 1.
			this.focusIndex++;
			if (this.focusIndex > 1)
			{
				this.focusIndex = 1;
			}
		}
		// Field activation and the Down relay change only on one of these key presses, and Down is
		// left as it was while PointerInputEnabled is set.
		if (GameState.KeyPressed[(!Main.isPC) ? 2 : 21] || GameState.KeyPressed[(!Main.isPC) ? 8 : 22])
		{
			GameState.ResetInput();
			if (this.focusIndex == 1)
			{
				this.firstField.IsActive = false;
				this.secondField.IsActive = true;
				if (!GameState.PointerInputEnabled)
				{
					this.Down = this.secondField.EventRelay;
				}
			}
			else if (this.focusIndex == 0)
			{
				this.firstField.IsActive = true;
				this.secondField.IsActive = false;
				if (!GameState.PointerInputEnabled)
				{
					this.Down = this.firstField.EventRelay;
				}
			}
			else
			{
				this.firstField.IsActive = false;
				this.secondField.IsActive = false;
			}
		}
		if (GameState.IsPointerReleased)
		{
			// The first field is tested first, so it wins where the two rectangles overlap.
			if (GameState.IsPointerInBounds(this.firstField.PosX, this.firstField.PosY, this.firstField.Width, this.firstField.Height))
			{
				this.focusIndex = 0;
			}
			else if (GameState.IsPointerInBounds(this.secondField.PosX, this.secondField.PosY, this.secondField.Width, this.secondField.Height))
			{
				this.focusIndex = 1;
			}
		}
		base.UpdateHover();
		GameState.ResetInput();
	}

	public MenuScreen2()
	{
		// The panel is the screen width minus 20, capped at 320; with PPLAJJLOELD at 400 the width
		// is 320 and panelX is (400 - 320) / 2 = 40.
		this.panelWidth = GameState.Width - 20;
		if (this.panelWidth > 320)
		{
			this.panelWidth = 320;
		}
		this.messageLines = TextRenderer.IPAMANGHCEM.SplitLines(GameCommandMenu.MNLPPEKOONH, this.panelWidth - 20);
		this.panelX = (GameState.Width - this.panelWidth) / 2;
		// Each message line beyond the first raises the panel top by 20 and adds 20 to its height;
		// with 3 lines the panel is 150 tall.
		this.panelY = GameState.Height - 150 - (this.messageLines.Length - 1) * 20;
		this.panelHeight = 110 + (this.messageLines.Length - 1) * 20;
		this.scrollBaseY = this.panelY;
		this.firstField = new TextInputField();
		this.firstField.EmptyHint = GameCommandMenu.KGGOJGMAEGN;
		this.firstField.PosX = this.panelX + 10;
		// The first field sits 35 below the panel top plus 20 per extra line, and the second field
		// sits 35 below the first.
		this.firstField.PosY = this.panelY + 35 + (this.messageLines.Length - 1) * 20;
		this.firstFieldY = this.firstField.PosY;
		this.firstField.Width = this.panelWidth - 20;
		this.firstField.Height = MenuItem2.SelectionIndex + 2;
		// While PointerInputEnabled is set, neither field starts active and Down is not tied to the first
		// field.
		if (GameState.PointerInputEnabled)
		{
			this.firstField.IsActive = false;
		}
		else
		{
			this.firstField.IsActive = true;
		}
		this.firstField.SetInputModeDefaultLength(TextInputField.ModeText);
		if (Main.isWindowsPhone)
		{
			this.firstField.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			this.firstField.CursorBlinkEnabled = false;
		}
		if (!GameState.PointerInputEnabled)
		{
			this.Down = this.firstField.EventRelay;
		}
		this.secondField = new TextInputField();
		this.secondField.EmptyHint = GameCommandMenu.GJIJCELOAJO;
		this.secondField.PosX = this.panelX + 10;
		this.secondField.PosY = this.firstField.PosY + 35;
		this.secondField.Width = this.panelWidth - 20;
		this.secondField.Height = MenuItem2.SelectionIndex + 2;
		this.secondField.IsActive = false;
		this.secondField.SetInputModeDefaultLength(TextInputField.ModeText);
		if (Main.isWindowsPhone)
		{
			this.secondField.UseCustomKeyboard = false;
		}
		if (Main.isIPhone)
		{
			this.secondField.CursorBlinkEnabled = false;
		}
		// Left reports command 1 and Right reports command 2 to Notify through this screen as the
		// IValueNotifier.
		this.Left = new MenuButton(GameCommandMenu.DismissLabel, this, 1, null);
		this.Right = new MenuButton(GameCommandMenu.MCKNKFLMFPB, this, 2, null);
		if (GameState.PointerInputEnabled)
		{
			this.Right.PositionX = GameState.Width / 2 + 18;
			this.Left.PositionX = GameState.Width / 2 - 85;
			this.Right.PositionY = (this.Left.PositionY = (this.panelY + this.panelHeight + 5));
		}
		this.scrollMinY = this.firstField.PosY - (4 * this.firstField.Height - 10);
		this.scrollBaseY = this.firstField.PosY;
	}

	public override void HandleDrag(int keyCode)
	{
		// Each key reaches only one field, and the first field takes it if both are active.
		if (this.firstField.IsActive)
		{
			this.firstField.HandleTextKey(keyCode);
		}
		else if (this.secondField.IsActive)
		{
			this.secondField.HandleTextKey(keyCode);
		}
		base.HandleDrag(keyCode);
	}

	public override void UpdateRadarState()
	{
		Level.GetInstance().IAFFHMGCEJI();
		this.firstField.UpdateTimersSlow();
		this.secondField.UpdateTimersSlow();
		if (Main.isWindowsPhone)
		{
			this.OnRepeatEmpty();
		}
	}

	public void Notify(int commandId, object payload)
	{
		if (commandId == 1)
		{
			Level.CMLJIBMOHIG.Enter();
			this.ClearInstanceAfterDelete();
		}
		if (commandId == 2)
		{
			// A null or empty first field shows its own message and returns, keeping the screen
			// open; the second field is checked only after the first passes.
			if (this.firstField.GetText() == null || this.firstField.GetText().Equals(string.Empty))
			{
				GameState.ShowMessage(GameCommandMenu.IJALEKALCFE);
				return;
			}
			if (this.secondField.GetText() == null || this.secondField.GetText().Equals(string.Empty))
			{
				GameState.ShowMessage(GameCommandMenu.LMNNPMPDJJG);
				return;
			}
			// Both texts go to the client before the level resumes and the instance is cleared.
			GameClient3.GetInstance().SubmitTwoFieldForm(this.firstField.GetText(), this.secondField.GetText());
			Level.CMLJIBMOHIG.Enter();
			this.ClearInstanceAfterDelete();
		}
	}

	public static MenuScreen2 Instance;

	public TextInputField firstField;

	public TextInputField secondField;

	private int panelX;

	private int panelY;

	private int panelWidth;

	private int panelHeight;

	private string[] messageLines;

	private int focusIndex;

	private int firstFieldY;

	private int scrollMinY;

	private int scrollBaseY;

	private int visibleLimitY = GameState.HalfScreenHeight - MenuItem2.SelectionIndex - 5;
}
