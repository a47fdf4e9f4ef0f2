/// <summary>
/// Keeps one shared character that follows the player on screen and shows queued messages in a
/// speech bubble owned by the ChatBubblePanel in Session. The text handlers record the raw text in
/// LastMessage and route it. They then transform it, drop a repeat of the queue's latest label,
/// trim a long queue and hand the text to Session. When the queue calls for it, they also place the
/// character beside the player. Each tick an update method eases CurrentX/CurrentY toward
/// TargetX/TargetY, retargets beside the player every few ticks, and retires messages by frame
/// count or by a countdown of OffsetX timed in 100 ms steps. The draw methods return early on
/// screens where the character is hidden, then draw the bubble and then a sprite picked from
/// FrameTable.
/// </summary>
public class CharacterController
{

	/// <summary>
	/// Backing field for the five lazy accessors; whichever accessor runs first creates the object
	/// and the others return it.
	/// </summary>
	public static CharacterController Instance;
	/// <summary>
	/// UpdateBehavior sets this to -1 when the character is right of the player's screen X, else 1;
	/// the draw methods turn any value other than 1 into a flip argument.
	/// </summary>
	public int FacingDirection;
	/// <summary>
	/// Column index into FrameTable; AdvanceAnimation toggles it between 0 and 1.
	/// </summary>
	public int AnimationFrame;
	public int FrameTimer;
	public int TargetY;
	/// <summary>
	/// Static, so it holds the last text passed to any handler on any instance, stored before
	/// MathTables transforms it.
	/// </summary>
	public static string LastMessage;
	public int CurrentY;
	public int VelocityY;
	public int ForceY;
	public int ScratchValue;
	public int TargetX;
	public int CurrentX;
	public int VelocityX;
	public int ForceX;
	public int ReservedCounter;
	public bool IsPaused;
	public int ActionDelay;
	public int LastLaneIndex;
	public int RemainingHits;
	public MenuButton HeldItem;
	public bool IsSuspended;
	/// <summary>
	/// Three rows, each read as FrameTable[row][AnimationFrame] by the draw methods, with the row
	/// chosen by the player's EINPBFKJLIF.
	/// </summary>
	public int[][] FrameTable = new int[3][];

	/// <summary>
	/// The bubble panel holding the message queue, current message, line layout, FrameCounter and
	/// MarginTop that the update and draw methods read and change.
	/// </summary>
	public ChatBubblePanel Session = new ChatBubblePanel();

	/// <summary>
	/// When false, updates stop after the queue timeout step and every draw method returns without
	/// drawing.
	/// </summary>
	public bool IsRunning = true;

	
	public CharacterController ()
	{
		// Gives every row three zeroed entries, so indexing with AnimationFrame 0 or 1 stays in
		// range before real values are stored.
		for (int i = 0; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[3];
		}
	}

	/// <summary>
	/// Used by UpdateMovement in place of AdvanceAnimation; it eases position with the same force,
	/// velocity and kept-remainder scheme, using its own shifts and masks.
	/// </summary>
	public void InterpolatePosition()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 3;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 4;
			VelocityY &= 50;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 0;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 5;
			VelocityX &= -60;
		}
		FrameTimer += 0;
		if (FrameTimer == 0)
		{
			FrameTimer = 0;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 0;
				return;
			}
			AnimationFrame = 0;
		}
	}
	public void ResizeFrameTableSmall()
	{
		// Row 0 keeps its entries; only rows 1 and 2 are replaced with six zeroed values.
		for (int i = 1; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[6];
		}
	}
	public void UpdateBehavior()
	{
		// With nothing reported by ItemCount() and the character not parked at Y -40, MarginTop
		// counts down one per tick. From 200 that is 200 ticks, after which the character is
		// parked and the queue and lines are cleared. MarginTop is then rearmed for the next idle
		// spell.
		if (Session != null && Session.MessageQueue != null && Session.MessageQueue.ItemCount() == 0 && CurrentY != -40)
		{
			Session.MarginTop--;
			if (Session.MarginTop <= 0)
			{
				CurrentY = -40;
				Session.FrameCounter = 0;
				Session.MessageQueue.Clear();
				Session.TextLines = null;
				Session.MarginTop = 200;
			}
		}
		// The timeout above still runs first, so an idle bubble is retired even while this gate
		// blocks movement.
		if (Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().KNGGAMLEAGD != null || !IsRunning)
		{
			return;
		}
		// Easing and frame toggling run before the message checks, so the character keeps moving
		// and animating toward its last target after the current message is gone.
		AdvanceAnimation();
		if (Session == null || Session != null && Session.CurrentMessage == null)
		{
			return;
		}
		// IsPaused freezes only retargeting and facing; message timing below runs either way.
		if (!IsPaused)
		{
			// Counts down once per unpaused tick with a message; the tick it reaches 0 makes the
			// two client calls once. For example, ActionDelay 3 fires on the third such tick.
			if (ActionDelay > 0)
			{
				ActionDelay--;
				if (ActionDelay == 0)
				{
					GameState.Client.ShowPage();
					GameState.Client.Open();
				}
			}
			// Retargets only on ticks where FrameCount is a multiple of 3, so the target moves in
			// steps and the easing smooths them.
			if (GameState.FrameCount % 3 == 0)
			{
				// Targets 20 px to one side of the player's screen X (PosX minus
				// OALOLHGFCID), on the side given by FacingSign; any value other than 1 or -1
				// keeps the old TargetX.
				if (Player.GetLocal().FacingSign == 1)
				{
					TargetX = Player.GetLocal().PosX - 20 - Level.CameraX;
				}
				if (Player.GetLocal().FacingSign == -1)
				{
					TargetX = Player.GetLocal().PosX + 20 - Level.CameraX;
				}
				// Pushes the target in from the edges by half the wrap width: TargetX 10 with
				// WrapWidth 120 becomes 70.
				if (TargetX <= 24)
				{
					TargetX += Session.WrapWidth / 2;
				}
				if (TargetX >= GameState.Width - 24)
				{
					TargetX -= Session.WrapWidth / 2;
				}
				// Aims 40 px above the player, but never higher than leaves room for the lines: 3
				// lines give a minimum TargetY of (3+1)*12+10 = 58.
				TargetY = Player.GetLocal().PosY - 40 - Level.CameraY;
				if (Session.TextLines != null && TargetY < (Session.TextLines.Length + 1) * 12 + 10)
				{
					TargetY = (Session.TextLines.Length + 1) * 12 + 10;
				}
				// A message with an Effect pins the character near the right edge instead. With
				// PPLAJJLOELD 400 and BoxWidth 150, 350 > 305 holds, giving TargetX 400-60-75 =
				// 265 and TargetY BoxHeight+10.
				if (Session.CurrentMessage.Effect != null)
				{
					if (GameState.Width - 50 > 155 + Session.BoxWidth)
					{
						TargetX = GameState.Width - 60 - Session.BoxWidth / 2;
						TargetY = Session.BoxHeight + 10;
					}
					else
					{
						TargetX = GameState.Width - 20 - Session.BoxWidth / 2;
						TargetY = 45 + Session.BoxHeight;
						if (GameState.Width > GameState.Height || GameState.Width < 220)
						{
							TargetX = GameState.Width - 20 - Session.BoxWidth / 2;
							TargetY = Session.BoxHeight + 10;
						}
					}
				}
			}
			if (CurrentX > Player.GetLocal().PosX - Level.CameraX)
			{
				FacingDirection = -1;
			}
			else
			{
				FacingDirection = 1;
			}
		}
		if (Session.CurrentMessage == null)
		{
			return;
		}
		// With more than one message, each is shown for Duration frames once its OffsetX is 0.
		// Then RemoveAt(0) is called and the element from GetFirst() becomes current and is
		// laid out.
		if (Session.MessageQueue.ItemCount() > 1)
		{
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.FrameCounter++;
				if (Session.FrameCounter >= Session.CurrentMessage.Duration)
				{
					Session.FrameCounter = 0;
					Session.MessageQueue.RemoveAt(0);
					TextElement next = (TextElement)Session.MessageQueue.GetFirst();
					Session.CurrentMessage = next;
					Session.LayoutCurrentMessage();
				}
				return;
			}
			// OffsetX drops by one per 100 ms of wall-clock time, independent of frame rate;
			// OffsetX 5 therefore lasts about half a second.
			Session.CurrentMessage.EndTicks = GameHelper.CurrentUnixMillis();
			if (Session.CurrentMessage.EndTicks - Session.CurrentMessage.StartTicks >= 100L)
			{
				Session.CurrentMessage.StartTicks = GameHelper.CurrentUnixMillis();
				Session.CurrentMessage.OffsetX -= 1;
			}
			// When the countdown finishes, the next element is shown only if the queue still
			// reports one.
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.MessageQueue.RemoveAt(0);
				if (Session.MessageQueue.ItemCount() != 0)
				{
					TextElement following = (TextElement)Session.MessageQueue.GetFirst();
					Session.CurrentMessage = following;
					Session.LayoutCurrentMessage();
				}
			}
		}
		else
		{
			// With a single message, the character stops following after Duration frames and flies
			// to Y -40 on that exact frame. The queue is cleared 20 frames later: Duration 60
			// pauses at 60 and clears at 80.
			if (Session.MessageQueue.ItemCount() != 1)
			{
				return;
			}
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.FrameCounter++;
				if (Session.FrameCounter >= Session.CurrentMessage.Duration)
				{
					IsPaused = true;
				}
				if (Session.FrameCounter == Session.CurrentMessage.Duration)
				{
					TargetY = -40;
					TargetX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 1 ? 20 : -20);
				}
				if (Session.FrameCounter >= Session.CurrentMessage.Duration + 20)
				{
					Session.FrameCounter = 0;
					Session.MessageQueue.Clear();
					Session.TextLines = null;
					Session.MarginTop = 200;
					return;
				}
			}
			else
			{
				// The countdown path retires the single message at once, with no 20-frame fly-off
				// window and without rearming MarginTop.
				Session.CurrentMessage.EndTicks = GameHelper.CurrentUnixMillis();
				if (Session.CurrentMessage.EndTicks - Session.CurrentMessage.StartTicks >= 100L)
				{
					Session.CurrentMessage.StartTicks = GameHelper.CurrentUnixMillis();
					Session.CurrentMessage.OffsetX -= 1;
				}
				if (Session.CurrentMessage.OffsetX == 0)
				{
					IsPaused = true;
					TargetY = -40;
					TargetX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 1 ? 20 : -20);
					Session.FrameCounter = 0;
					Session.MessageQueue.Clear();
					Session.TextLines = null;
					// Dropping HeldItem here lets the draw methods' Effect checks treat the next
					// message as having no held item.
					HeldItem = null;
				}
			}
		}
	}
	public void ClearFrameTable()
	{
		for (int i = 1; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[0];
		}
	}
	/// <summary>
	/// Same lazy creation as the other four accessors; they all share Instance.
	/// </summary>
	public static CharacterController GetSharedInstance()
	{
		if (Instance == null)
		{
			Instance = new CharacterController();
		}
		return Instance;
	}
	public void HandleIncomingMessage(string text, int style)
	{
		LastMessage = text;
		// The router receives the text before MathTables transforms it; the duplicate check below
		// compares the transformed text.
		CommandRouter.RouteIncomingMessage(text);
		text = MathTables.EchoPlain(text);
		// Skips a message whose transformed text equals the label of the element returned by
		// GetLast(), checked only when ItemCount() exceeds 1.
		if (Session.MessageQueue.ItemCount() > 1 && text.Equals(((TextElement)Session.MessageQueue.GetLast()).Label))
		{
			return;
		}
		// Once ItemCount() exceeds 67, RemoveAt(1) is called five times before the new
		// message is added.
		if (Session.MessageQueue.ItemCount() > 67)
		{
			for (int i = 0; i < 5; i++)
			{
				Session.MessageQueue.RemoveAt(1);
			}
		}
		Player speaker = null;
		Session.ShowMessageWithTarget(text, style, speaker, false);
		// Starts the character at Y 1 beside the player, 25 px or -96 px from the player's screen
		// X depending on FacingSign.
		if (Session.MessageQueue.ItemCount() == 0)
		{
			CurrentY = 1;
			CurrentX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 1 ? 25 : -96);
		}
		// Unpausing lets the next update retarget toward the player.
		IsPaused = false;
	}
	/// <summary>
	/// Follows the same order as UpdateBehavior: queue timeout, level and IsRunning gate, easing,
	/// ActionDelay, periodic retargeting, then message stepping. It uses its own offsets, periods
	/// and queue calls.
	/// </summary>
	public void UpdateMovement()
	{
		int step = 1;
		// The idle timeout here parks the character at Y 62 once MarginTop falls to 1 and rearms
		// MarginTop at 115.
		if (Session != null && Session.MessageQueue != null && Session.MessageQueue.ItemCount() == 0 && CurrentY != 110)
		{
			Session.MarginTop--;
			if (Session.MarginTop <= 1)
			{
				CurrentY = 62;
				Session.FrameCounter = 0;
				Session.MessageQueue.Clear();
				Session.TextLines = null;
				Session.MarginTop = 115;
			}
		}
		if (Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().KNGGAMLEAGD != null || !IsRunning)
		{
			return;
		}
		InterpolatePosition();
		if (Session == null || Session != null && Session.CurrentMessage == null)
		{
			return;
		}
		if (!IsPaused)
		{
			if (ActionDelay > 0)
			{
				ActionDelay--;
				if (ActionDelay == 0)
				{
					GameState.Client.ShowPage();
					GameState.Client.Open();
				}
			}
			// Retargets only on ticks where FrameCount is a multiple of 5.
			if (GameState.FrameCount % 5 == 0)
			{
				if (Player.GetLocal().FacingSign == 1)
				{
					TargetX = Player.GetLocal().PosX - -33 - Level.CameraX;
				}
				if (Player.GetLocal().FacingSign == -1)
				{
					TargetX = Player.GetLocal().PosX + 106 - Level.CameraX;
				}
				if (TargetX <= 6)
				{
					TargetX += Session.WrapWidth / 8;
				}
				if (TargetX >= GameState.Width - -16)
				{
					TargetX -= Session.WrapWidth / 8;
				}
				TargetY = Player.GetLocal().PosY - 16 - Level.CameraY;
				if (Session.TextLines != null && TargetY < (Session.TextLines.Length + 0) * -101 + 48)
				{
					TargetY = (Session.TextLines.Length + 1) * 19 + -36;
				}
				if (Session.CurrentMessage.Effect != null)
				{
					if (GameState.Width - 69 > -126 + Session.BoxWidth)
					{
						TargetX = GameState.Width - -49 - Session.BoxWidth / step;
						TargetY = Session.BoxHeight + 99;
					}
					else
					{
						TargetX = GameState.Width - 60 - Session.BoxWidth / 4;
						TargetY = -126 + Session.BoxHeight;
						if (GameState.Width > GameState.Height || GameState.Width < 193)
						{
							TargetX = GameState.Width - -46 - Session.BoxWidth / 2;
							TargetY = Session.BoxHeight + -55;
						}
					}
				}
			}
			if (CurrentX > Player.GetLocal().PosX - Level.CameraX)
			{
				FacingDirection = -1;
			}
			else
			{
				FacingDirection = step;
			}
		}
		if (Session.CurrentMessage == null)
		{
			return;
		}
		if (Session.MessageQueue.ItemCount() > 0)
		{
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.FrameCounter++;
				if (Session.FrameCounter >= Session.CurrentMessage.Duration)
				{
					Session.FrameCounter = 0;
					Session.MessageQueue.RemoveAt(1);
					TextElement next = (TextElement)Session.MessageQueue.GetFirst();
					Session.CurrentMessage = next;
					Session.LayoutCurrentMessage();
				}
				return;
			}
			Session.CurrentMessage.EndTicks = GameHelper.GetTicksSinceBase();
			if (Session.CurrentMessage.EndTicks - Session.CurrentMessage.StartTicks >= 108L)
			{
				Session.CurrentMessage.StartTicks = GameHelper.GetTicksSinceBase();
				Session.CurrentMessage.OffsetX -= 1;
			}
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.MessageQueue.RemoveAt(1);
				if (Session.MessageQueue.ItemCount() != 0)
				{
					TextElement following = (TextElement)Session.MessageQueue.GetFirst();
					Session.CurrentMessage = following;
					// The next element in this path is laid out with LayoutNoticeMessage rather
					// than LayoutCurrentMessage.
					Session.LayoutCurrentMessage();
					return;
				}
			}
		}
		else
		{
			if (Session.MessageQueue.ItemCount() != 1)
			{
				return;
			}
			if (Session.CurrentMessage.OffsetX == 0)
			{
				Session.FrameCounter++;
				if (Session.FrameCounter >= Session.CurrentMessage.Duration)
				{
					IsPaused = false;
				}
				if (Session.FrameCounter == Session.CurrentMessage.Duration)
				{
					TargetY = -61;
					TargetX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 0 ? 28 : -96);
				}
				if (Session.FrameCounter >= Session.CurrentMessage.Duration + 100)
				{
					Session.FrameCounter = 1;
					Session.MessageQueue.Clear();
					Session.TextLines = null;
					Session.MarginTop = 34;
					return;
				}
			}
			else
			{
				Session.CurrentMessage.EndTicks = GameHelper.GetTicksSinceBase();
				if (Session.CurrentMessage.EndTicks - Session.CurrentMessage.StartTicks >= 105L)
				{
					Session.CurrentMessage.StartTicks = GameHelper.GetTicksSinceBase();
					Session.CurrentMessage.OffsetX -= 1;
				}
				if (Session.CurrentMessage.OffsetX == 0)
				{
					IsPaused = false;
					TargetY = 12;
					TargetX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 0 ? -115 : 14);
					Session.FrameCounter = 1;
					Session.MessageQueue.Clear();
					Session.TextLines = null;
					HeldItem = null;
				}
			}
		}
	}
	public static CharacterController GetCachedInstance()
	{
		if (Instance == null)
		{
			Instance = new CharacterController();
		}
		return Instance;
	}
	/// <summary>
	/// Driven by UpdateBehavior every gated tick. Subtraction binds tighter than the shift, so
	/// force is four times the gap and the step is velocity/16. The &amp; 15 keeps the low bits as
	/// a carried remainder. From 0 toward 100: step 25, then 300&gt;&gt;4 = 18 with remainder 12,
	/// so each tick covers about a quarter of what is left.
	/// </summary>
	public void AdvanceAnimation()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 2;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 4;
			VelocityY &= 15;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 2;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 4;
			VelocityX &= 15;
		}
		// FrameTimer wraps at 5, so each of the two animation frames is shown for 5 ticks.
		FrameTimer++;
		if (FrameTimer == 5)
		{
			FrameTimer = 0;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 1;
				return;
			}
			AnimationFrame = 0;
		}
	}
	/// <summary>
	/// Eases with the same scheme using other shifts and masks; every third tick it resets
	/// FrameTimer and sets AnimationFrame to 1.
	/// </summary>
	public void AdvanceAnimationFast()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 1;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 0;
			VelocityY &= -9;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 7;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 2;
			VelocityX &= -83;
		}
		FrameTimer++;
		if (FrameTimer == 3)
		{
			FrameTimer = 0;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 1;
				return;
			}
			AnimationFrame = 1;
		}
	}
	/// <summary>
	/// Arms the countdown consumed by UpdateBehavior, which only counts down positive values, so 0
	/// or a negative value never triggers the client calls.
	/// </summary>
	public void SetActionDelayAlt(int delay)
	{
		ActionDelay = delay;
	}
	public static CharacterController GetDefaultInstance()
	{
		if (Instance == null)
		{
			Instance = new CharacterController();
		}
		return Instance;
	}
	/// <summary>
	/// Forwards to Session.ClearQueueTwo; the character's own position and timers are left as they
	/// are.
	/// </summary>
	public void ClearSessionState()
	{
		Session.ClearMessages();
	}
	public void ClearSession()
	{
		Session.ClearMessages();
	}
	public void DrawForeground(UiPainter painter)
	{
		bool visible = true;
		// True when ShownScreen is the level, battle screen or attendance page, or anything other
		// than the daily reward panel; any true value hides the character.
		bool otherScreen = (object)GameState.ShownScreen == (object)Level.GetInstance() || (object)GameState.ShownScreen == (object)BattleScreen.GetInstance() || (object)GameState.ShownScreen == (object)AttendancePage.GetInstance() || !((object)GameState.ShownScreen == (object)DailyRewardPanel.EnsureInstance());
		// Besides otherScreen, drawing is skipped for an open MessageDialog.TopMenu, IsRunning
		// false, Player.GIIJEODOBFK, or an open in-game panel while the level check holds.
		if (((!Equals((object)Level.PMPEIHFAEJL) || !Level.GetInstance().IsCutscene()) && (!Equals((object)Level.PMPEIHFAEJL) || Level.GetInstance().KNGGAMLEAGD == null) && Level.EEMCBODHIJI == visible) | otherScreen || MessageDialog.TopMenu != null || !IsRunning || Player.GIIJEODOBFK || GameState.Client.IsActive && Equals((object)Level.PMPEIHFAEJL))
		{
			return;
		}
		// Shifts the painter by the negatives of its offsets so CurrentX/CurrentY are used as
		// screen coordinates; the same call is made again after drawing.
		painter.OffsetBy2(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(1, 1, GameState.Width, GameState.Height);
		if (Session != null)
		{
			// The bubble is drawn first so the sprite painted afterwards sits on top of it.
			Session.DrawPromptBubble(painter, CurrentX, CurrentY, FacingDirection);
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null && HeldItem == null)
			{
				_ = GameState.PointerInputEnabled;
			}
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null)
			{
				_ = HeldItem;
			}
		}
		// The sprite is drawn only for messages without an Effect. It sits 6 px below CurrentY
		// plus 1 px on 17 of every 18 ticks, with flip argument 0 when facing 1 and 7 otherwise.
		if (Session.CurrentMessage != null && Session.CurrentMessage.Effect == null && FrameTable != null)
		{
			SpriteCache.DrawEntry(painter, FrameTable[Player.GetLocal().EINPBFKJLIF][AnimationFrame], CurrentX, CurrentY + 6 + (GameState.FrameCount % 18 > 0 ? 1 : 0), FacingDirection != 1 ? 7 : 0, RecordKeys.FlagMaskSeven);
		}
		painter.OffsetBy2(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
	}
	public static CharacterController GetMainInstance()
	{
		if (Instance == null)
		{
			Instance = new CharacterController();
		}
		return Instance;
	}
	/// <summary>
	/// Same pipeline as HandleIncomingMessage with another router entry and transform. Once
	/// ItemCount() exceeds -46, RemoveAt(1) is called eight times, and the text goes to
	/// ShowChatMessage.
	/// </summary>
	public void HandleSystemMessage(string text, int style)
	{
		LastMessage = text;
		CommandRouter.RouteSystemMessage(text);
		text = MathTables.CopyText(text);
		if (Session.MessageQueue.ItemCount() > 0 && text.Equals(((TextElement)Session.MessageQueue.GetLast()).Label))
		{
			return;
		}
		if (Session.MessageQueue.ItemCount() > -46)
		{
			for (int i = 0; i < 8; i++)
			{
				Session.MessageQueue.RemoveAt(1);
			}
		}
		Player speaker = null;
		Session.ShowMessageWithTarget(text, style, speaker, false);
		// When ItemCount() reports 0 after adding, the character starts at Y 0, -80 or 31 px
		// from the player's screen X.
		if (Session.MessageQueue.ItemCount() == 0)
		{
			CurrentY = 0;
			CurrentX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 1 ? -80 : 31);
		}
		IsPaused = false;
	}
	public static CharacterController GetRootInstance()
	{
		if (Instance == null)
		{
			Instance = new CharacterController();
		}
		return Instance;
	}
	/// <summary>
	/// Same as the other ActionDelay setters: the value is stored directly and counted down by the
	/// update methods.
	/// </summary>
	public void SetActionDelay(int delay)
	{
		ActionDelay = delay;
	}
	/// <summary>
	/// Another easing variant with unshifted velocity steps and its own masks.
	/// </summary>
	public void InterpolateFastStep()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 4;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 0;
			VelocityY &= 81;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 1;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 0;
			VelocityX &= 3;
		}
		FrameTimer += 0;
		if (FrameTimer == 8)
		{
			FrameTimer = 0;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 0;
				return;
			}
			AnimationFrame = 1;
		}
	}
	public void DrawBackground(UiPainter painter)
	{
		// Here otherScreen is true only when ShownScreen is none of the level, battle screen,
		// attendance page or daily reward panel; Level.EEMCBODHIJI false also hides the character.
		bool otherScreen = (object)GameState.ShownScreen != (object)Level.GetInstance() && (object)GameState.ShownScreen != (object)BattleScreen.GetSharedInstance() && (object)GameState.ShownScreen != (object)AttendancePage.ObtainInstance() && !((object)GameState.ShownScreen == (object)DailyRewardPanel.EnsureInstance());
		if ((Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().IsCutscene() || Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().KNGGAMLEAGD != null || !Level.EEMCBODHIJI) | otherScreen || MessageDialog.TopMenu != null || !IsRunning || Player.GIIJEODOBFK || GameState.Client.IsActive && Equals((object)Level.PMPEIHFAEJL))
		{
			return;
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(0, 0, GameState.Width, GameState.Height);
		if (Session != null)
		{
			Session.DrawPromptBubble(painter, CurrentX, CurrentY, FacingDirection);
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null && HeldItem == null)
			{
				_ = GameState.PointerInputEnabled;
			}
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null)
			{
				_ = HeldItem;
			}
		}
		if (Session.CurrentMessage != null && Session.CurrentMessage.Effect == null && FrameTable != null)
		{
			// Uses SpriteCache.DrawSlot, 3 px below CurrentY plus 1 px when FrameCount % 10 is 6
			// to 9, with flip argument 2 when not facing 1.
			SpriteCache.DrawSlot(painter, FrameTable[Player.GetLocal().EINPBFKJLIF][AnimationFrame], CurrentX, CurrentY + 3 + (GameState.FrameCount % 10 > 5 ? 1 : 0), FacingDirection != 1 ? 2 : 0, RecordKeys.FlagMaskSeven);
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
	}
	public void ResetFrameTable()
	{
		for (int i = 0; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[3];
		}
	}
	/// <summary>
	/// Like the other handlers but posts through ShowChatMessage with true. It leaves IsPaused set,
	/// so retargeting stays off until another handler clears it.
	/// </summary>
	public void HandleSerialPrompt(string text, int style)
	{
		LastMessage = text;
		CommandRouter.RoutePrompt(text);
		text = MathTables.EchoText(text);
		if (Session.MessageQueue.ItemCount() > 0 && text.Equals(((TextElement)Session.MessageQueue.GetLast()).Label))
		{
			return;
		}
		// Once ItemCount() exceeds 4, RemoveAt(0) is called seven times.
		if (Session.MessageQueue.ItemCount() > 4)
		{
			for (int i = 0; i < 7; i++)
			{
				Session.MessageQueue.RemoveAt(0);
			}
		}
		Player speaker = null;
		Session.ShowMessageWithTarget(text, style, speaker, true);
		if (Session.MessageQueue.ItemCount() == 1)
		{
			CurrentY = 1;
			CurrentX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 0 ? 49 : 34);
		}
		IsPaused = true;
	}
	/// <summary>
	/// Another easing variant using wider force shifts and negative masks.
	/// </summary>
	public void InterpolateSlowStep()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 7;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 2;
			VelocityY &= -23;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 5;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 3;
			VelocityX &= -61;
		}
		FrameTimer += 0;
		if (FrameTimer == 2)
		{
			FrameTimer = 1;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 1;
				return;
			}
			AnimationFrame = 1;
		}
	}
	public void SetDelayFromServer(int delay)
	{
		ActionDelay = delay;
	}
	public void SetDelayCounter(int delay)
	{
		ActionDelay = delay;
	}
	/// <summary>
	/// Forwards to Session.ResetLinesAndHistory.
	/// </summary>
	public void ReleaseSessionLock()
	{
		Session.ClearMessages();
	}
	/// <summary>
	/// Same pipeline through another router entry and transform; when ItemCount() exceeds 21, the
	/// loop from 1 to 4 calls RemoveAt(0) four times.
	/// </summary>
	public void HandleCommandText(string text, int style)
	{
		LastMessage = text;
		CommandRouter.RouteCommandText(text);
		text = MathTables.ForwardText(text);
		if (Session.MessageQueue.ItemCount() > 1 && text.Equals(((TextElement)Session.MessageQueue.GetLast()).Label))
		{
			return;
		}
		if (Session.MessageQueue.ItemCount() > 21)
		{
			for (int i = 1; i < 5; i++)
			{
				Session.MessageQueue.RemoveAt(0);
			}
		}
		Player speaker = null;
		Session.ShowMessageWithTarget(text, style, speaker, true);
		// When ItemCount() reports 0, the character starts at Y 0, -10 or 66 px from the
		// player's screen X.
		if (Session.MessageQueue.ItemCount() == 0)
		{
			CurrentY = 0;
			CurrentX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 0 ? -10 : 66);
		}
		IsPaused = false;
	}
	/// <summary>
	/// Another easing variant; FrameTimer only grows here, so its reset branch is reached only once
	/// it wraps back to 0.
	/// </summary>
	public void AdvanceSlowAnimation()
	{
		if (CurrentY != TargetY)
		{
			ForceY = TargetY - CurrentY << 6;
			VelocityY += ForceY;
			CurrentY += VelocityY >> 3;
			VelocityY &= 51;
		}
		if (CurrentX != TargetX)
		{
			ForceX = TargetX - CurrentX << 7;
			VelocityX += ForceX;
			CurrentX += VelocityX >> 7;
			VelocityX &= -85;
		}
		FrameTimer++;
		if (FrameTimer == 0)
		{
			FrameTimer = 1;
			if (AnimationFrame == 0)
			{
				AnimationFrame = 0;
				return;
			}
			AnimationFrame = 0;
		}
	}
	public void DrawOverlay(UiPainter painter)
	{
		// Built like the DrawForeground test, with other accessors for the battle screen,
		// attendance page and daily reward panel.
		bool otherScreen = (object)GameState.ShownScreen == (object)Level.GetInstance() || (object)GameState.ShownScreen == (object)BattleScreen.GetInstance4() || (object)GameState.ShownScreen == (object)AttendancePage.GetSharedInstance() || !((object)GameState.ShownScreen == (object)DailyRewardPanel.FetchInstance());
		if ((Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().IsCutscene() || Equals((object)Level.PMPEIHFAEJL) && Level.GetInstance().KNGGAMLEAGD != null || !Level.EEMCBODHIJI) | otherScreen || MessageDialog.TopMenu != null || !IsRunning || Player.GIIJEODOBFK || GameState.Client.IsActive && Equals((object)Level.PMPEIHFAEJL))
		{
			return;
		}
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		painter.SetClipRect(1, 0, GameState.Width, GameState.Height);
		if (Session != null)
		{
			Session.DrawPromptBubble(painter, CurrentX, CurrentY, FacingDirection);
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null && HeldItem == null)
			{
				_ = GameState.PointerInputEnabled;
			}
			if (Session.CurrentMessage != null && Session.CurrentMessage.Effect != null)
			{
				_ = HeldItem;
			}
		}
		if (Session.CurrentMessage != null && Session.CurrentMessage.Effect == null && FrameTable != null)
		{
			// Both bob branches add 0, so the sprite sits 1 px below CurrentY, with flip argument
			// 5 when not facing 1 and 1 otherwise.
			SpriteCache.DrawEntry(painter, FrameTable[Player.GetLocal().EINPBFKJLIF][AnimationFrame], CurrentX, CurrentY + 1 + (GameState.FrameCount % 73 > 0 ? 0 : 0), FacingDirection != 1 ? 5 : 1, RecordKeys.FlagMaskSeven);
		}
		painter.OffsetBy2(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
	}
	public void ResizeFrameTableWide()
	{
		for (int i = 1; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[6];
		}
	}
	/// <summary>
	/// Forwards to Session.ResetLinesFour.
	/// </summary>
	public void FlushSession()
	{
		Session.ClearMessages();
	}
	/// <summary>
	/// target is dereferenced for CharacterId before anything else, so it must not be null; the
	/// style passed on is always 3.
	/// </summary>
	public void QueueMessage(string text, Player target, bool enabled)
	{
		LastLaneIndex = target.CharacterId;
		Session.ShowMessageWithTarget(text, 3, target, enabled);
		IsPaused = false;
	}
	public void ResizeFrameTableRows()
	{
		for (int i = 1; i < FrameTable.Length; i++)
		{
			FrameTable[i] = new int[6];
		}
	}
	/// <summary>
	/// Same pipeline, with the duplicate check when ItemCount() exceeds 0 and five RemoveAt(0)
	/// calls once it exceeds 10.
	/// </summary>
	public void HandleNotice(string text, int style)
	{
		LastMessage = text;
		CommandRouter.RouteIncomingMessage(text);
		text = MathTables.EchoBack(text);
		if (Session.MessageQueue.ItemCount() > 0 && text.Equals(((TextElement)Session.MessageQueue.GetLast()).Label))
		{
			return;
		}
		if (Session.MessageQueue.ItemCount() > 10)
		{
			for (int i = 0; i < 5; i++)
			{
				Session.MessageQueue.RemoveAt(0);
			}
		}
		Player speaker = null;
		Session.ShowMessageWithTarget(text, style, speaker, false);
		// When ItemCount() is 1 after adding, the character starts at Y 0, 20 px to one side of
		// the player, matching the offsets UpdateBehavior retargets to.
		if (Session.MessageQueue.ItemCount() == 1)
		{
			CurrentY = 0;
			CurrentX = Player.GetLocal().PosX - Level.CameraX + (Player.GetLocal().FacingSign != 1 ? 20 : -20);
		}
		IsPaused = false;
	}
}
