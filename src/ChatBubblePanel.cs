/*
 * Shows queued text messages one at a time as a framed bubble over the scene. New messages enter
 * through ShowMessageWithTarget or EnqueueMessage. The head of MessageQueue is always the one
 * shown as CurrentMessage. LayoutCurrentMessage turns it into wrapped lines and a box,
 * DrawPromptBubble paints that box each frame, and AdvanceIncomingQueue counts frames until the
 * head times out and then promotes the next entry. A touch-mode button tied to a player message
 * sends command 1000 back through Notify to open a chat.
 */
using System;
using UnityEngine;

public class ChatBubblePanel : IValueNotifier
{
	public void LayoutCurrentMessage()
	{
		// Wrap width is 100, or 128 on a 128-pixel-wide screen; text is split 10 narrower than the
		// box, so 100 gives 90.
		this.WrapWidth = 100;
		if (GameState.ScreenWidth == 128)
		{
			this.WrapWidth = 128;
		}
		// A message with a sender keeps its label as one line, because its text is drawn later as
		// a wrapped text box.
		if (this.CurrentMessage.Effect != null)
		{
			this.TextLines = new string[]
			{
				this.CurrentMessage.Label
			};
		}
		else
		{
			this.TextLines = TextRenderer.FontStyle3.SplitToLines(this.CurrentMessage.Label, this.WrapWidth - 10);
		}
		this.LineSpacing = 7;
		this.TextX = this.AnchorX - this.WrapWidth / 2 - 1;
		// Lines stack upward from the anchor: with AnchorY 200, no scroll and 3 lines, TextY = 200
		// - 15 + 7 - 36 - 15 = 141.
		this.TextY = this.AnchorY - this.ScrollPosition - 15 + this.LineSpacing - this.TextLines.Length * 12 - 15;
		// A sender bubble is 30 wider and 5 taller, leaving room for the head portrait; 3 plain
		// lines give 102 by 49.
		this.BoxWidth = this.WrapWidth + 2 + ((this.CurrentMessage.Effect != null) ? 30 : 0);
		this.BoxHeight = (this.TextLines.Length + 1) * 12 + 1 + ((this.CurrentMessage.Effect != null) ? 5 : 0);
	}

	public void OnHidden()
	{
	}

	public void DrawPromptBubble(UiPainter painter, int x, int y, int direction)
	{
		if (this.MessageQueue.ItemCount() == 0)
		{
			return;
		}
		painter.OffsetBy(x, y);
		// DisplayMode 1 never draws text, and empty layout draws nothing either; x and y are
		// undone after drawing.
		if (this.TextLines != null && this.TextLines.Length != 0 && this.DisplayMode != 1)
		{
			int anchorX = this.AnchorX;
			int anchorY = this.AnchorY;
			if (this.IsCompactLayout)
			{
				// Compact layout turns the anchor into camera-relative coordinates and shifts it
				// 35 down.
				anchorX -= Level.CameraX;
				anchorY -= Level.CameraY;
				anchorY += 35;
			}
			if (this.CurrentMessage.Effect == null)
			{
				MenuItem.DrawGridFrame(painter, this.TextX, this.TextY, this.BoxWidth, this.BoxHeight, 16777215, false);
			}
			else
			{
				MenuItem.DrawGridFrame(painter, this.TextX - 13, this.TextY, this.BoxWidth + 13, this.BoxHeight + ((!GameState.IsTouchMode) ? 14 : 0) + 15, 16777215, false);
			}
			if (this.CurrentMessage.Effect == null)
			{
				// The tail is placed 15 left of the anchor when direction is 1 and 20 right with
				// transform 2 otherwise.
				painter.RenderTexture(ChatBubblePanel.BubbleImage, 0, 0, 9, 8, ((direction != 1) ? 2 : 0), anchorX - 3 + ((direction != 1) ? 20 : -15), anchorY - this.ScrollPosition - 20 + this.LineSpacing + 2, UiPainter.FlagTint | UiPainter.AnchorLeft);
			}
			int num = -1;
			for (int i = 0; i < this.TextLines.Length; i++)
			{
				TextRenderer font = TextRenderer.FontStyle2;
				string text = this.TextLines[i];
				int num2 = 0;
				// A line starting with a bar carries a style number in its second field and its
				// text in the last field. The style sticks to later lines without a bar, and style
				// -1 is the default font before any bar appears.
				if (this.TextLines[i].StartsWith("|"))
				{
					string[] array = MathTables.SplitAllHead(this.TextLines[i], "|", 0);
					if (array.Length == 3)
					{
						text = array[2];
					}
					if (array.Length == 4)
					{
						text = array[3];
						int.Parse(array[2]);
					}
					num2 = int.Parse(array[1]);
					num = num2;
				}
				else
				{
					num2 = num;
				}
				// Styles not listed here keep FontStyle2 from above.
				switch (num2)
				{
				case -1:
					font = TextRenderer.DefaultFont;
					break;
				case 0:
					font = TextRenderer.GlyphDrawer;
					break;
				case 1:
					font = TextRenderer.FontStyle1;
					break;
				case 2:
					font = TextRenderer.FontStyle2;
					break;
				case 3:
					font = TextRenderer.FontStyle3;
					break;
				case 4:
					font = TextRenderer.FontStyle4;
					break;
				case 5:
					font = TextRenderer.FontStyle5;
					break;
				case 7:
					font = TextRenderer.FontStyle7;
					break;
				}
				if (this.CurrentMessage.Effect == null)
				{
					// Each line drops 12 pixels, so the block ends just above the anchor.
					font.DrawString(painter, text, anchorX, anchorY - this.ScrollPosition - 15 + this.LineSpacing + i * 12 - this.TextLines.Length * 12 - 9, 2);
				}
				else
				{
					// OffsetX is drawn as a counter in the top-right corner; at zero the sender
					// bubble stops after that counter.
					TextRenderer.CounterFont.DrawString(painter, this.CurrentMessage.OffsetX.ToString() + string.Empty, this.TextX + this.BoxWidth - 5 - 5, this.TextY + 5 + 3, 1);
					if (this.CurrentMessage.OffsetX == 0)
					{
						break;
					}
					this.CurrentMessage.Effect.DrawHead(painter, this.TextX + 5, this.TextY + this.BoxHeight + 10, 1, 0, true);
					((!this.CurrentMessage.IsEnabled) ? TextRenderer.FontStyle1 : TextRenderer.FontStyle7).DrawString(painter, this.CurrentMessage.Effect.Name, this.TextX + 15 + this.BoxWidth / 2, this.TextY + 3 + 5, 2);
					if (!GameState.IsTouchMode)
					{
						if (!TextInputField.AcceptDirectKeys)
						{
							TextRenderer.HintFont.DrawString(painter, "Nhấn # để chat", this.TextX + this.BoxWidth / 2 + 15, this.TextY + this.BoxHeight - 8, 2);
						}
						else
						{
							TextRenderer.HintFont.DrawString(painter, "Nhấn Y để chat", this.TextX + this.BoxWidth / 2 + 15, this.TextY + this.BoxHeight - 8, 2);
						}
					}
					PulseAnimator.DrawScrolling(painter, text, this.TextX + 34 - 10, this.TextY + this.BoxHeight / 2 + 2 + 5, this.BoxWidth - 36, this.BoxHeight, TextRenderer.FontStyle5);
				}
			}
		}
		painter.OffsetBy(-x, -y);
	}

	public void AdvanceIncomingQueue()
	{
		// A message whose OffsetX is nonzero never times out here, so it stays at the head.
		if (this.MessageQueue.ItemCount() == 0 || this.CurrentMessage.OffsetX != 0)
		{
			return;
		}
		this.FrameCounter++;
		if (this.FrameCounter >= this.CurrentMessage.Duration)
		{
			this.FrameCounter = 0;
			// The head is CurrentMessage, so removing index 0 retires it before the next one is
			// laid out.
			this.MessageQueue.UnlinkAt(0);
			if (this.MessageQueue.ItemCount() != 0)
			{
				TextElement message = (TextElement)this.MessageQueue.GetFirst();
				this.CurrentMessage = message;
				this.LayoutCurrentMessage();
			}
		}
	}

	public void ClearMessages()
	{
		this.TextLines = null;
		this.MessageQueue.WipeAll();
	}

	public void Notify(int commandId, object payload)
	{
		if (commandId == 1000)
		{
			ChatWindow.GetPanelInstance().OpenChat((IValueStore)Level.GetInstance(), GameCommandMenu.ChatPlayerLabel);
		}
	}

	public bool IsInputIdle()
	{
		// Idle needs ChatState still at 5 and no message waiting or showing.
		return this.ChatState == 5 && this.MessageQueue.ItemCount() == 0;
	}

	public void OnTickIdle()
	{
	}

	public ObjectList MessageQueue = new ObjectList();

	public int ChatState = 5;

	public int TargetState = 2;

	public int MaxHistory = 20;

	public int WrapWidth = 100;

	public TextElement CurrentMessage;

	public int BubbleWidth;

	public int OriginX;

	public int OffsetX;

	public int OffsetY;

	public int ContentHeight;

	public int ContentWidth;

	public int MarginTop;

	public int LineSpacing;

	public string[] TextLines;

	public int AnchorX;

	public int AnchorY;

	public int ScrollPosition;

	public bool IsCompactLayout;

	public int PageIndex;

	public int SelectedIndex;

	public PixelImage BackdropImage;

	public int FrameCounter;

	public int DisplayMode;

	public int TextX;

	public int TextY;

	public int BoxWidth;

	public int BoxHeight;

	public static PixelImage BubbleImage = GameState.LoadImage("/mainImage/myTexture2dgocnhon.png");

	public void ShowMessageWithTarget(string text, int mode, Player sender, bool isServerChat)
	{
		this.DisplayMode = mode;
		if (GameState.ScreenWidth == 128)
		{
			this.TargetState = 1;
		}
		// Over 10 entries drops the oldest before adding, so these paths keep at most 11.
		if (this.MessageQueue.ItemCount() > 10)
		{
			this.MessageQueue.UnlinkAt(0);
		}
		// A duplicate is rejected only when it matches the newest queued label.
		if (this.MessageQueue.ItemCount() > 0 && text.Equals(((TextElement)this.MessageQueue.GetLast()).Label))
		{
			MathTables.LogStatus("return");
			return;
		}
		TextElement message = new TextElement(text);
		// In mode 0 each character lasts one tick, with a floor of 70, so 25 characters last 70
		// and 120 last 120. In mode 3 the counter is half the length, with a floor of 30, so 80
		// characters give 40.
		if (this.DisplayMode == 0)
		{
			message.Duration = text.Length;
		}
		if (message.Duration < 70)
		{
			message.Duration = 70;
		}
		if (this.DisplayMode == 1)
		{
			message.Duration = 10000000;
		}
		if (this.DisplayMode == 3)
		{
			message.Duration = 100;
			message.StartTicks = GameHelper.CurrentUnixMillis();
			message.OffsetX = text.Length / 2;
			if (message.OffsetX < 30)
			{
				message.OffsetX = 30;
			}
		}
		if (sender != null)
		{
			message.Effect = sender;
			message.IsEnabled = isServerChat;
			// Player chat is recorded even when player chat display is off; it is only queued when
			// shown.
			GameState.Client.RecordChat(message);
			if (GameState.IsTouchMode && GameState.Client.ShowsPlayerChat)
			{
				Level.ChatPanel.ConfirmButton = new MenuButton(GameCommandMenu.ChatLabel, this, 1000, message);
			}
		}
		if ((sender != null && GameState.Client.ShowsPlayerChat) || sender == null)
		{
			this.MessageQueue.IncludeEntry(message);
		}
		// A count of one means the queue was empty, so this message is shown at once.
		if (this.MessageQueue.ItemCount() == 1)
		{
			this.CurrentMessage = (TextElement)this.MessageQueue.GetFirst();
			this.LayoutCurrentMessage();
		}
		// The button moves beside the bubble only if it fits: width 400 and box 132 give 350 >
		// 287, so X is 218.
		if (GameState.IsTouchMode && sender != null && GameState.Client.ShowsPlayerChat && GameState.ScreenWidth - 50 > 155 + this.BoxWidth)
		{
			Level.ChatPanel.ConfirmButton.PositionX = GameState.ScreenWidth - this.BoxWidth - 50;
			Level.ChatPanel.ConfirmButton.PositionY = 35;
		}
	}

	public void EnqueueMessage(string text, int duration, TextRenderer font)
	{
		if (GameState.ScreenWidth == 128)
		{
			this.TargetState = 1;
		}
		if (this.MessageQueue.ItemCount() > 10)
		{
			this.MessageQueue.UnlinkAt(0);
		}
		// Unlike ShowMessageWithTarget, this does not skip duplicates.
		this.MessageQueue.IncludeEntry(new TextElement(text, font, duration));
		if (this.MessageQueue.ItemCount() == 1)
		{
			this.CurrentMessage = (TextElement)this.MessageQueue.GetFirst();
			this.LayoutCurrentMessage();
		}
	}
}
