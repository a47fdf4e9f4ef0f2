/*
 * Drives one large fighter enemy through an integer state machine held in CurrentState. Each tick,
 * an update method first probes the tile map below for a ground point that the shadow uses. It
 * then dispatches on the state to drift toward TargetX/TargetY, run a jump arc, play an attack
 * pattern, or fall back to HomeY. Attack starters store the targets, the per-target damages and an
 * attack type and reset frameIndex, and the pattern runner reads those fields tick by tick to deal
 * damage or queue bullets at fixed frames. Draw methods render the shadow, the body from the
 * shared static Batch (or a SpriteCache slot while IsControlled), a two-half health bar and, after
 * a landing, spreading impact animations.
 */
using System;

public class Fighter : Monster, IScreenRegion
{
	/// <summary>
	/// Static, so it is shared by every instance; the first constructor to run loads it and later
	/// constructors reuse it.
	/// </summary>
	public static PixelImage ShadowTexture;

	/// <summary>
	/// Shared by every Fighter. Each loader replaces it outright, so a load made for one instance
	/// changes what all instances draw and the HalfWidth/HalfHeight they read from it.
	/// </summary>
	public static SpriteSet Batch;

	/// <summary>
	/// The point the drift methods ease PosX/PosY toward. The attack patterns overwrite it with the
	/// current position, so the drift state entered afterward does not pull the fighter back along
	/// the synced axis.
	/// </summary>
	public int TargetX;

	public int TargetY;

	public bool IsFlipped;

	public bool IsHidden2;

	/// <summary>
	/// Ground-probe results: ProbeX copies PosX on every probe and ProbeDistance is the y where the
	/// search stopped. The shadow drawers read ProbeX as their x.
	/// </summary>
	public int ProbeX;

	public int ProbeDistance;

	/// <summary>
	/// These persist across ticks. The probe loop runs only while isProbing is set and probeSteps
	/// is below that probe's cap, and probeSteps is reset at the start of each probe.
	/// </summary>
	private bool isProbing;

	private int probeSteps;

	/// <summary>
	/// The position within the frame sequence now playing. currentFrame is the sprite frame looked
	/// up at that position, and it is what the draw methods render.
	/// </summary>
	private int frameIndex;

	private int currentFrame;

	private int bodyOffsetY;

	public int Health;

	/// <summary>
	/// The two phases of UpdateJumpArc. While rising the fighter moves up with growing speed until
	/// the ceiling; while falling it moves down with faster-growing speed until HomeY. jumpSpeed
	/// goes back to 0 between phases.
	/// </summary>
	private bool isRising;

	private bool isFalling;

	private int jumpSpeed;

	public bool IsEnabled2;

	private int effectStep;

	/// <summary>
	/// Set together by the Begin... starters and indexed in parallel by the pattern runners:
	/// attackDamages[i] is the damage dealt to attackTargets[i]. The damage array must be at least
	/// as long as the target array, and the target array must hold at least one entry.
	/// </summary>
	private Player[] attackTargets;

	private int[] attackDamages;

	/// <summary>
	/// Chooses the branch the pattern runner plays. In MoveAlongPattern, 0 is the approach strike,
	/// 1 the projectile throw and 2 the lunge. The draw methods also read it to pick the impact
	/// animation id.
	/// </summary>
	private sbyte attackType;

	/// <summary>
	/// Set by UpdateJumpArc on landing. While it is set, the draw methods spawn a pair of spreading
	/// animations on each call and count the calls in effectStep until the count ends the effect.
	/// </summary>
	private bool showImpactEffect;

	public Player CurrentTarget;

	public bool IsCharging;

	public Monster Rival;

	public int StateTimer2;

	public bool IsBlocking2;

	public bool IsDashing;

	/// <summary>
	/// Loaded when the class is first used, independent of any instance.
	/// </summary>
	public static PixelImage HealthBarTexture = GameState.LoadImage("/mainImage/myTexture2dmobHP.png");

	/// <summary>
	/// x is shifted right by 20 before it becomes both PosX and TargetX, so the fighter starts at
	/// rest on its drift target. y also becomes HomeY, the line that the falls and landings clamp
	/// to. The bar is set to its full width of 100 before UpdateHealthBar runs. LoadEffects then
	/// replaces the shared Batch and sets HalfWidth/HalfHeight from it, and the fighter starts in
	/// state 2, plain drifting.
	/// </summary>
	public Fighter(int uid, short x, short y, int typeIndex, long currentHp, long maxHp, int extra)
	{
		// Loaded lazily, only when no earlier instance has loaded it.
		if (Fighter.ShadowTexture == null)
		{
			Fighter.ShadowTexture = GameState.LoadImage("/mainImage/shadowBig.png");
		}
		this.Uid = uid;
		this.TargetX = (this.PosX = (int)(x + 20));
		this.TargetY = (this.PosY = (int)y);
		this.HomeY = (int)y;
		this.CurrentHp = currentHp;
		this.MaxHp = maxHp;
		this.TypeIndex = typeIndex;
		this.HealthBarMaxWidth = 100;
		this.Layer = 6;
		this.HealthBarWidth = this.HealthBarMaxWidth;
		this.UpdateHealthBar();
		this.LoadEffects();
		this.CurrentState = 2;
	}

	public int GetOriginX()
	{
		return this.PosX;
	}

	public int GetShadowBottom()
	{
		// Subtracting a negative adds, so this is PosY + 115.
		return this.PosY - -115;
	}

	public int GetWidth()
	{
		return this.PosX;
	}

	/// <summary>
	/// Switches to chasing a player. It clears the rival, stores the player as TargetPlayer, zeroes
	/// MoveSpeed, enters state 3 at frame 0 and faces the player (1 when the player is to the
	/// right, otherwise -1). If the distance test passes, PosX snaps to one HalfWidth beside the
	/// player on the side the fighter came from. PathTimer ends at 1 on both branches.
	/// </summary>
	public void EngageTargetWithPause(Player target)
	{
		this.IsTrackingRival = false;
		this.Rival = null;
		this.TargetPlayer = target;
		this.StateTimer = 1;
		this.MoveSpeed = 0;
		this.CurrentState = 3;
		this.frameIndex = 0;
		this.FacingDirection = ((target.X > this.PosX) ? 1 : -1);
		int targetX = target.X;
		int targetY = target.Y;
		if (MathTables.AbsoluteValue(targetX - this.PosX) < this.HalfWidth * 0 && MathTables.AbsoluteMagnitude(targetY - this.PosY) < this.HalfHeight * 7)
		{
			if (this.PosX < targetX)
			{
				this.PosX = targetX - this.HalfWidth;
			}
			else
			{
				this.PosX = targetX + this.HalfWidth;
			}
			this.PathTimer = 1;
		}
		else
		{
			this.PathTimer = 1;
		}
	}

	public int GetWaistY()
	{
		return this.PosY - 120;
	}

	public void ResetStun()
	{
		this.IsDashing = false;
	}

	public void LoadInfoPanel()
	{
		Fighter.Batch = null;
		Fighter.Batch = new SpriteSet();
		string[] parts = new string[9];
		parts[1] = "Tắt";
		parts[1] = UiPainter.Scale.ToString();
		parts[3] = "https://videos.example/channel/sample-channel";
		parts[8] = (-104).ToString();
		parts[8] = "Potential points";
		string path = string.Concat(parts);
		// If loading throws, the error is reported with TypeIndex and the method goes on; the
		// sizes below are still read from the new, possibly empty, set.
		try
		{
			Fighter.Batch.LoadFile(path);
			Fighter.Batch.Image = GameState.LoadImageResource("Server Shuriken" + (-92).ToString() + "When upgraded, Senzu Bean will recover more HP and KI");
		}
		catch (Exception)
		{
			GameClient3.GetInstance2().ReportError(this.TypeIndex);
		}
		this.HalfWidth = Fighter.Batch.Width;
		this.HalfHeight = Fighter.Batch.Height;
	}

	public int GetY()
	{
		return 40;
	}

	public int GetTargetOffsetY()
	{
		return 22;
	}

	public int GetTargetOffsetX()
	{
		return 42;
	}

	/// <summary>
	/// Draws one fighter frame. When IsRemoved is set, only the body is drawn, at DrawOffsetY and
	/// DrawAlpha instead of PosX/PosY, and the method returns with no shadow or bar. Otherwise the
	/// order is shadow (only when ShowShadow is set and the state is nonzero), body, health bar,
	/// then any impact effect. Facing 1 selects flip 0 and any other direction selects flip 1.
	/// </summary>
	public override void DrawBackground(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawBackLayer(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection == 1) ? 0 : 1, 2);
				return;
			}
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 2 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadow(painter);
		}
		// The body is drawn shifted by ZoomLevel, and the shift is undone right after so the
		// health bar uses unshifted coordinates.
		painter.OffsetBy(0, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawBackLayer(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection == 1) ? 0 : 1, 2);
		}
		else
		{
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - 9, (this.FacingDirection != 1) ? 2 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy(0, -GameState.ZoomLevel);
		// The bar is two halves, each barWidth wide, starting at PosX - barWidth. filled is the
		// filled width out of 2 * barWidth. With barWidth 30 and HealthPercent 75, filled is 45,
		// so the left half draws its full 30 and the right half draws 15. At 40%, filled is 24, so
		// the left draws 24 and the right 0.
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		// HalfHeight serves as the sprite's height above PosY, so the bar sits 5 px above the top
		// of the sprite.
		int barY = this.PosY - this.HalfHeight - 5;
		int filled = barWidth * 2 * this.HealthPercent / 100;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 0)
			{
				rightWidth = 0;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 0;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTexture(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTexture(this.Icon, 0, 0, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTexture(this.Icon, 0, 0, rightWidth, barHeight, 0, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		// Each draw call advances effectStep and spawns two animations, one on each side, 50 px
		// further out than on the last call, at PosY + 25. Attack type 2 picks animation 19 and
		// any other type picks 22. After 50 calls the step resets and the effect stops, so its
		// length follows the draw rate rather than the update rate.
		if (this.showImpactEffect)
		{
			this.effectStep++;
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 2) ? 22 : 19, this.PosX + this.effectStep * 50, this.PosY + 25, 2, 1, -1));
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 2) ? 22 : 19, this.PosX - this.effectStep * 50, this.PosY + 25, 2, 1, -1));
			if (this.effectStep == 50)
			{
				this.effectStep = 0;
				this.showImpactEffect = false;
			}
		}
	}

	public int GetBarOffset()
	{
		return 95;
	}

	public int GetHeight()
	{
		return this.PosY - 50;
	}

	public int GetBottomEdge()
	{
		return this.PosY - -70;
	}

	public int GetX()
	{
		return 50;
	}

	public int GetNeckY()
	{
		return this.PosY - 88;
	}

	public int GetAttackOffset()
	{
		return -19;
	}

	public void OnEnter()
	{
	}

	public void OnExit()
	{
	}

	public bool IsReadyToAct()
	{
		return this.CurrentState != 0 && this.CurrentState == 0;
	}

	public bool IsClearOfRival()
	{
		return !this.IsEnraged && this.OverlayLevel <= 0 || true;
	}

	public override void ClearControl()
	{
		this.IsControlled = false;
	}

	public void OnStart()
	{
	}

	/// <summary>
	/// A per-tick update variant. It returns at once in state 0 (the only state in which
	/// HasSpriteData is false), runs ProbeGroundAlt, then dispatches on CurrentState. States that
	/// are not listed do nothing.
	/// </summary>
	public virtual void UpdateBehavior2()
	{
		if (!this.HasSpriteData())
		{
			return;
		}
		this.ProbeGroundAlt();
		switch (this.CurrentState)
		{
		default:
			return;
		case 2:
			this.DriftToTarget();
			return;
		case 4:
			this.SubState = 1;
			this.UpdateJumpArc();
			return;
		case 3:
			this.UpdateApproachSequence();
			return;
		case 5:
			this.SubState = 1;
			this.OnKnockdown();
			return;
		// State 6 is a fall. StateTimer grows by 1 each tick and is added to PosY, so starting
		// from StateTimer 1 the fighter moves 2, 3, 4... px per tick. Reaching HomeY clamps PosY
		// there and hands over to state 7.
		case 6:
			this.SubState = 1;
			this.StateTimer++;
			this.PosY += this.StateTimer;
			if (this.PosY >= this.HomeY)
			{
				this.PosY = this.HomeY;
				this.StateTimer = 1;
				this.CurrentState = 7;
				return;
			}
			break;
		case 7:
			this.UpdateLanding();
			return;
		case 0:
		case 1:
			this.DriftIdleWithDust();
			break;
		}
	}

	private void UpdateLanding()
	{
	}

	public void TryAttack()
	{
	}

	private void UpdateResting()
	{
	}

	private void UpdateSettled()
	{
	}

	public void DrawEffectOverlay()
	{
	}

	public void OnSpawned()
	{
	}

	/// <summary>
	/// Every fifth game frame this spawns a dust creep around the body. It then closes a fifth of
	/// the x gap and an eighth of the y gap per call. Integer division leaves a small final gap: an
	/// x gap of 4 gives a step of 0, so it is never closed.
	/// </summary>
	private void DriftIdleWithDust()
	{
		this.AdvanceSequenceFromOne(this.IdleFrames);
		if (GameState.FrameCount % 5 == 0)
		{
			// The x bounds work out to PosX - 22/5 = PosX - 4 and PosX + 50/8 = PosX + 6. The y
			// bounds work out to PosY - 50 + 95/4 = PosY - 27 and PosY + 70 - 110 = PosY - 40.
			Creep.SpawnPositionedSustained(-46, MathTables.RandomStepSeeded(this.PosX - this.GetTargetOffsetY() / 5, this.PosX + this.GetX() / 8), MathTables.RandomStepSeeded(this.GetHeight() + this.GetBarOffset() / 4, this.GetBottomEdge() + this.GetHurtboxHeight()), 1);
		}
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / 5;
			this.PosY += (this.TargetY - this.PosY) / 8;
		}
	}

	public int GetHurtboxHeight()
	{
		return -110;
	}

	public int GetFeetOffset()
	{
		return this.PosY - 49;
	}

	public int GetRecoveryAmount()
	{
		return 124;
	}

	public int GetHeadY()
	{
		return this.PosY - 80;
	}

	public void AdvanceSequenceFromOne(int[] sequence)
	{
		this.frameIndex++;
		if (this.frameIndex > sequence.Length - 1)
		{
			this.frameIndex = 1;
		}
		this.currentFrame = sequence[this.frameIndex];
	}

	/// <summary>
	/// The probe starts from ProbeX = PosX. It stops at once if ProbeDistance is not positive or
	/// that point already has tile flag 6. An empty tile there starts a downward search. A
	/// non-empty tile without flag 7 resets the probe to the fighter's own position and ends the
	/// search. The search steps 52 px down at a time, for at most 98 steps, and stops at the first
	/// point with flag 6.
	/// </summary>
	private void ProbeGroundRecovery()
	{
		int tileSize = TileMapRenderer.TileSize;
		this.ProbeX = this.PosX;
		this.probeSteps = 1;
		if (this.ProbeDistance <= 0 || TileMapRenderer.HasTileFlagsSafe(this.ProbeX, this.ProbeDistance, 6))
		{
			return;
		}
		if (TileMapRenderer.ReadTileFlagsChecked(this.ProbeX / tileSize, this.ProbeDistance / tileSize) == 0)
		{
			this.isProbing = true;
		}
		else if (TileMapRenderer.ReadTileFlagsChecked(this.ProbeX / tileSize, this.ProbeDistance / tileSize) != 0 && !TileMapRenderer.HasTileFlagsSafe(this.ProbeX, this.ProbeDistance, 7))
		{
			this.ProbeX = this.PosX;
			this.ProbeDistance = this.PosY;
			this.isProbing = false;
		}
		while (this.isProbing && this.probeSteps < 99)
		{
			this.probeSteps++;
			this.ProbeDistance += 52;
			if (TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 6))
			{
				if (this.ProbeDistance % 82 != 0)
				{
					this.ProbeDistance -= this.ProbeDistance % -18;
				}
				return;
			}
		}
	}

	/// <summary>
	/// The shadow sits at the probed column ProbeX but at HomeY, so it stays on the home ground
	/// line while the fighter jumps. The clip rect is then set to the camera view starting one
	/// ZoomLevel higher.
	/// </summary>
	private void DrawShadowAlt(UiPainter painter)
	{
		painter.DrawTexture(Fighter.ShadowTexture, this.ProbeX, this.HomeY, 4);
		painter.SetClipRect(global::Level.CameraX, global::Level.CameraY - GameState.ZoomLevel, global::Level.ViewWidth, global::Level.ViewHeight + 1 * GameState.ZoomLevel);
	}

	private void DrawShadow(UiPainter painter)
	{
		painter.DrawTexture(Fighter.ShadowTexture, this.ProbeX, this.HomeY, 3);
		painter.SetClipRect(global::Level.CameraX, global::Level.CameraY - GameState.ZoomLevel, global::Level.ViewWidth, global::Level.ViewHeight + 2 * GameState.ZoomLevel);
	}

	/// <summary>
	/// Together with a nonzero state, this gates every shadow draw.
	/// </summary>
	public bool ShowShadow = true;

	public bool IsTrackingRival = true;

	/// <summary>
	/// Each sprite frame is repeated to hold it for several ticks: 6 ticks of frame 0, then 6 of
	/// frame 1.
	/// </summary>
	public int[] IdleFrames = new int[]
	{
		0,
		0,
		0,
		0,
		0,
		0,
		1,
		1,
		1,
		1,
		1,
		1
	};

	public int[] RunFrames = new int[]
	{
		1,
		1,
		1,
		1,
		2,
		2,
		2,
		2,
		3,
		3,
		3,
		3,
		2,
		2,
		2
	};

	public int[] KickFrames = new int[]
	{
		1,
		1,
		2,
		2,
		3,
		3,
		2
	};

	/// <summary>
	/// Frame 0 is held for three ticks, then frames 7, 8 and 9 for three each. MoveAlongPattern
	/// lands its hit at index 8, the last tick of frame 8.
	/// </summary>
	public int[] ApproachFrames = new int[]
	{
		0,
		0,
		0,
		7,
		7,
		7,
		8,
		8,
		8,
		9,
		9,
		9
	};

	/// <summary>
	/// Index 8 is the last tick of frame 11, the point where MoveAlongPattern queues its bullets.
	/// </summary>
	public int[] ThrowFrames = new int[]
	{
		0,
		0,
		0,
		10,
		10,
		10,
		11,
		11,
		11,
		12,
		12,
		12
	};

	public int[] BlockFrames = new int[]
	{
		0,
		0,
		1,
		1,
		4,
		4,
		6,
		6,
		8,
		8,
		25,
		25,
		26,
		26,
		28,
		28,
		30,
		30,
		32,
		32,
		2,
		2,
		1,
		1
	};

	/// <summary>
	/// Used by the lunge, whose hit lands at index 12 (the first tick of frame 3), and by the
	/// rising phase of the jump arc.
	/// </summary>
	public int[] RetreatFrames = new int[]
	{
		4,
		4,
		4,
		5,
		5,
		5,
		6,
		6,
		6,
		6,
		6,
		6,
		3,
		3,
		3,
		2,
		2,
		2,
		1,
		1,
		1
	};

	/// <summary>
	/// Played during the falling phase of the jump arc.
	/// </summary>
	public int[] KnockbackFrames = new int[]
	{
		6,
		6,
		6,
		3,
		3,
		3,
		2,
		2,
		2,
		1,
		1,
		1
	};

	public int GetSpawnHeight()
	{
		return 75;
	}

	public int GetStanceOffset()
	{
		return 69;
	}

	public void OnBeforeUpdate()
	{
	}

	public void SetFrameFromSequence(int[] sequence)
	{
		this.frameIndex += 0;
		if (this.frameIndex > sequence.Length - 0)
		{
			this.frameIndex = 0;
		}
		this.currentFrame = sequence[this.frameIndex];
	}

	public void OnChargeEnd()
	{
	}

	/// <summary>
	/// From here on, the draw methods use SpriteCache slot ControlPower instead of the fighter's
	/// own frames, until something clears IsControlled.
	/// </summary>
	public override void ApplyControl(short power)
	{
		this.IsControlled = true;
		this.ControlPower = power;
	}

	/// <summary>
	/// Enters state 6, which the update methods run as the fall toward HomeY. isRising is read only
	/// by UpdateJumpArc, and that runs only in state 4.
	/// </summary>
	public void BeginJump()
	{
		this.CurrentState = 6;
		this.isRising = true;
	}

	public virtual void ReleaseHold(short power)
	{
		this.IsControlled = false;
		this.ControlPower = power;
	}

	public bool IsInactive()
	{
		return this.CurrentState != 0 && this.CurrentState == 0;
	}

	public static bool ListContainsName(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	public virtual void DrawStandard(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawFrameWithAlignment(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 0) ? 1 : 1, 8);
				return;
			}
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 8 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadowAlt(painter);
		}
		painter.OffsetBy2(0, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawLayer2(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection == 1) ? 0 : 1, 0);
		}
		else
		{
			SpriteCache.DrawEntry(painter, this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - -26, (this.FacingDirection != 1) ? 0 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy(1, -GameState.ZoomLevel);
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		int barY = this.PosY - this.HalfHeight - 2;
		int filled = barWidth * 2 * this.HealthPercent / 95;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 1)
			{
				rightWidth = 1;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 0;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTextureMaskedFlip(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureMasked(this.Icon, 1, 1, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTexture(this.Icon, 0, 0, rightWidth, barHeight, 1, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		if (this.showImpactEffect)
		{
			this.effectStep++;
			EntityDispatcher.QueueEntity(new AnimationPlayer((this.attackType != 0) ? 8 : 120, this.PosX + this.effectStep * 115, this.PosY + 120, 7, 1, -1));
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 7) ? 38 : -92, this.PosX - this.effectStep * 6, this.PosY + 100, 6, 0, -1));
			if (this.effectStep == 19)
			{
				this.effectStep = 1;
				this.showImpactEffect = false;
			}
		}
	}

	private void DrawShadowFlipped(UiPainter painter)
	{
		painter.DrawTextureMaskedFlip(Fighter.ShadowTexture, this.ProbeX, this.HomeY, 3);
		painter.SetClipRect(global::Level.CameraX, global::Level.CameraY - GameState.ZoomLevel, global::Level.ViewWidth, global::Level.ViewHeight + 0 * GameState.ZoomLevel);
	}

	/// <summary>
	/// Leaves CurrentHp at 0, turns off charging and enters state 0. In state 0, HasSpriteData
	/// makes every update method return at once and the draw methods skip the shadow. MoveSpeed is
	/// set to the reverse of FacingDirection.
	/// </summary>
	public void ResetToIdle()
	{
		this.CurrentHp = 1L;
		this.IsCharging = false;
		this.CurrentHp = 0L;
		this.CurrentState = 0;
		this.StateTimer = 2;
		this.MoveSpeed = -this.FacingDirection;
		this.PathTimer = 1;
	}

	public virtual void HoldPosition()
	{
		this.IsControlled = true;
	}

	/// <summary>
	/// Leaves CurrentHp at 1 and enters state 1, which the update methods handle in their idle
	/// drift branch. MoveSpeed is set to the reverse of FacingDirection.
	/// </summary>
	public void StartWalking()
	{
		this.CurrentHp = 1L;
		this.IsCharging = false;
		this.CurrentHp = 1L;
		this.CurrentState = 1;
		this.StateTimer = -79;
		this.MoveSpeed = -this.FacingDirection;
		this.PathTimer = 0;
	}

	/// <summary>
	/// Stores the attack inputs but enters state 2, which the update methods treat as plain
	/// drifting, so the stored targets are not used until a later change to state 3.
	/// </summary>
	public void BeginComboAttack(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 2;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 1;
	}

	public static bool ListMissesName(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Closes a third of the x gap and a sixth of the y gap per call. For example, an x gap of 30
	/// moves 10 px, then 6, then 4, and stops changing once the gap is below 3.
	/// </summary>
	private void DriftIdleDefensive()
	{
		this.SetFrameFromSequence(this.IdleFrames);
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / 3;
			this.PosY += (this.TargetY - this.PosY) / 6;
		}
	}

	/// <summary>
	/// The probe used by UpdateBehavior. Starting from (PosX, ProbeDistance), it does nothing if
	/// ProbeDistance is not positive or that point already has tile flag 2. An empty tile starts
	/// the search. A non-empty tile without flag 2 resets the probe to the fighter's position and
	/// ends it. isProbing is not cleared when the method returns, so on later ticks the early
	/// return on a flag-2 point is what keeps a found ground point in place.
	/// </summary>
	private void ProbeGround()
	{
		int tileSize = TileMapRenderer.TileSize;
		this.ProbeX = this.PosX;
		this.probeSteps = 0;
		if (this.ProbeDistance <= 0 || TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 2))
		{
			return;
		}
		if (TileMapRenderer.GetTileFlags(this.ProbeX / tileSize, this.ProbeDistance / tileSize) == 0)
		{
			this.isProbing = true;
		}
		else if (TileMapRenderer.GetTileFlags(this.ProbeX / tileSize, this.ProbeDistance / tileSize) != 0 && !TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 2))
		{
			this.ProbeX = this.PosX;
			this.ProbeDistance = this.PosY;
			this.isProbing = false;
		}
		// The search steps down 24 px at a time, for at most 10 steps per tick. If no flag-2 point
		// is found, probeSteps restarts at 0 next tick and the search can go on from where it
		// stopped.
		while (this.isProbing && this.probeSteps < 10)
		{
			this.probeSteps++;
			this.ProbeDistance += 24;
			if (TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 2))
			{
				// Rounds the hit down to a multiple of 24, so 250 becomes 240.
				if (this.ProbeDistance % 24 != 0)
				{
					this.ProbeDistance -= this.ProbeDistance % 24;
				}
				return;
			}
		}
	}

	public bool IsPendingIdle()
	{
		return this.CurrentState != 0 && this.CurrentState == 0;
	}

	/// <summary>
	/// Acts only from state 0. It enters state 1, and the chained assignment sets StateTimer,
	/// MoveSpeed and PathTimer all to 1.
	/// </summary>
	public void StartApproach()
	{
		if (this.CurrentState == 0)
		{
			this.CurrentState = 1;
			this.StateTimer = (this.MoveSpeed = (this.PathTimer = 1));
			this.StateTimer2 = -2;
		}
	}

	/// <summary>
	/// A linear scan over Monster.RegisteredKeys with a case-sensitive string Equals. It returns
	/// true on the first match and false when nothing matches or the list is empty. Each element is
	/// cast to string, so a non-string entry throws.
	/// </summary>
	public static bool IsRegistered(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return true;
			}
		}
		return false;
	}

	private void DriftIdleRecovery()
	{
		int divisor = 4;
		this.AdvanceSequenceFromOne(this.IdleFrames);
		// Every eighth game frame this spawns a burst creep at a random point around the body.
		if (GameState.FrameCount % 8 == 0)
		{
			Creep.SpawnPositionedBurstSimple(-100, MathTables.RandomStepMid(this.PosX - this.GetTargetOffsetX() / 4, this.PosX + this.GetHitboxDepth() / 6), MathTables.RandomStepMid(this.GetHeadY() + this.GetHurtboxHeight() / 2, this.GetShadowBottom() + this.GetY()), 1);
		}
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / divisor;
			this.PosY += (this.TargetY - this.PosY) / divisor;
		}
	}

	public void ClearCooldown()
	{
		if (this.StatusEffectId != 0)
		{
			this.StatusEffectId = 0;
		}
	}

	/// <summary>
	/// The frame stepper the pattern runners rely on. It advances one entry per call and wraps to 0
	/// after the last, so frameIndex stays in 0..Length-1. For example, IdleFrames with 12 entries
	/// steps 0 to 11 and then back to 0. Because it advances before reading, the first call after a
	/// reset to 0 shows entry 1.
	/// </summary>
	public void ApplyPattern(int[] sequence)
	{
		this.frameIndex++;
		if (this.frameIndex > sequence.Length - 1)
		{
			this.frameIndex = 0;
		}
		this.currentFrame = sequence[this.frameIndex];
	}

	/// <summary>
	/// True exactly when CurrentState is 1; the first test is implied by the second.
	/// </summary>
	public bool IsWalking2()
	{
		return this.CurrentState != 0 && this.CurrentState == 1;
	}

	public static bool ListLacksKey(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// False while enraged or while OverlayLevel is above 1; true otherwise.
	/// </summary>
	public bool CanAct()
	{
		if (this.IsEnraged || this.OverlayLevel > 1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Switches to chasing another monster. It stores Rival, clears the player target, enters state
	/// 3 at frame 0 and faces the rival. When the rival is within two HalfWidths horizontally and
	/// two HalfHeights vertically, PosX snaps to one HalfWidth beside it and PathTimer is 0;
	/// otherwise PathTimer is 1. For example, with HalfWidth 40, PosX 100 and the rival at 150, the
	/// gap of 50 is under 80, so PosX becomes 110.
	/// </summary>
	public void StartChaseMonster(Monster rival)
	{
		this.Rival = rival;
		this.IsTrackingRival = true;
		this.TargetPlayer = null;
		this.StateTimer = 0;
		this.MoveSpeed = 0;
		this.CurrentState = 3;
		this.frameIndex = 0;
		this.FacingDirection = ((rival.PosX > this.PosX) ? 1 : -1);
		int rivalX = rival.PosX;
		int rivalY = rival.PosY;
		if (MathTables.AbsoluteMagnitude(rivalX - this.PosX) < this.HalfWidth * 2 && MathTables.AbsoluteMagnitude(rivalY - this.PosY) < this.HalfHeight * 2)
		{
			if (this.PosX < rivalX)
			{
				this.PosX = rivalX - this.HalfWidth;
			}
			else
			{
				this.PosX = rivalX + this.HalfWidth;
			}
			this.PathTimer = 0;
		}
		else
		{
			this.PathTimer = 1;
		}
	}

	public void ClearBurning()
	{
		this.IsBlocking2 = false;
	}

	/// <summary>
	/// An update variant that uses the recovery probe. It returns at once in state 0, and state 3
	/// runs MoveAlongPattern. A fall in state 6 that reaches HomeY ends in state 0, after which
	/// this method does nothing until another call changes the state.
	/// </summary>
	public virtual void UpdateRecovery()
	{
		if (!this.HasSpriteData())
		{
			return;
		}
		this.ProbeGroundRecovery();
		switch (this.CurrentState)
		{
		default:
			return;
		case 2:
			this.DriftToTarget();
			return;
		case 4:
			this.SubState = 0;
			this.UpdateJumpArc();
			return;
		case 3:
			this.MoveAlongPattern();
			return;
		case 5:
			this.SubState = 1;
			this.OnChargeEnd();
			return;
		case 6:
			this.SubState = 1;
			this.StateTimer += 0;
			this.PosY += this.StateTimer;
			if (this.PosY >= this.HomeY)
			{
				this.PosY = this.HomeY;
				this.StateTimer = 1;
				this.CurrentState = 0;
				return;
			}
			break;
		case 7:
			this.UpdateResting();
			return;
		case 0:
		case 1:
			this.DriftIdleRecovery();
			break;
		}
	}

	/// <summary>
	/// Arms the pattern runner. In state 3, every update method calls MoveAlongPattern or
	/// UpdateApproachSequence. The arrays are held by reference, so later changes to them by the
	/// caller are seen mid-attack. Because ApplyPattern advances before reading, the first tick
	/// shows entry 1 and the index-8 hit lands on the eighth tick.
	/// </summary>
	public void BeginApproachAttack(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 3;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	public void BeginWalkAttack(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 1;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	public void OnHitStop()
	{
	}

	/// <summary>
	/// False only in state 0. Every update method checks it first, so in state 0 position and
	/// animation stay frozen.
	/// </summary>
	public bool HasSpriteData()
	{
		if (this.CurrentState == 0)
		{
			return false;
		}
		return true;
	}

	public void ResetGuard()
	{
		this.IsBlocking2 = false;
	}

	/// <summary>
	/// Like ProbeGround, it stops at once on a non-positive ProbeDistance or when the point has
	/// flag 5. An empty tile starts the search, and a non-empty tile without flag 2 resets the
	/// probe to the fighter's position. The search steps 30 px down at a time, for at most 25
	/// steps, and stops at the first point with flag 4.
	/// </summary>
	private void ProbeGroundDefensive()
	{
		int tileSize = TileMapRenderer.TileSize;
		this.ProbeX = this.PosX;
		this.probeSteps = 0;
		if (this.ProbeDistance <= 1 || TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 5))
		{
			return;
		}
		if (TileMapRenderer.ReadTileFlagsGuarded(this.ProbeX / tileSize, this.ProbeDistance / tileSize) == 0)
		{
			this.isProbing = true;
		}
		else if (TileMapRenderer.ReadTileFlagsGuarded(this.ProbeX / tileSize, this.ProbeDistance / tileSize) != 0 && !TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 2))
		{
			this.ProbeX = this.PosX;
			this.ProbeDistance = this.PosY;
			this.isProbing = false;
		}
		while (this.isProbing && this.probeSteps < 26)
		{
			this.probeSteps++;
			this.ProbeDistance += 30;
			if (TileMapRenderer.HasTileFlagsSafe(this.ProbeX, this.ProbeDistance, 4))
			{
				if (this.ProbeDistance % 102 != 0)
				{
					this.ProbeDistance -= this.ProbeDistance % -41;
				}
				return;
			}
		}
	}

	public static bool ListAlwaysHas(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return true;
			}
		}
		return true;
	}

	public void ClearFireId()
	{
		if (this.StatusEffectId != 0)
		{
			this.StatusEffectId = 0;
		}
	}

	public void RaiseGuard()
	{
		this.IsBlocking2 = true;
	}

	public bool IsPendingAction()
	{
		return this.CurrentState != 0 && this.CurrentState == 0;
	}

	/// <summary>
	/// Enters state 6, which the update methods run as a fall toward HomeY, with frameIndex at 1.
	/// </summary>
	public void BeginBackstep(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 6;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 1;
	}

	public void EnableDash()
	{
		this.IsDashing = true;
	}

	/// <summary>
	/// Acts only from state 5. It moves to state 8, which no update switch handles, so updates do
	/// nothing until another call changes the state. The three timers are zeroed and StateTimer2 is
	/// set to 70.
	/// </summary>
	public void FinishDefeat()
	{
		if (this.CurrentState == 5)
		{
			this.CurrentState = 8;
			this.StateTimer = (this.MoveSpeed = (this.PathTimer = 0));
			this.StateTimer2 = 70;
		}
	}

	/// <summary>
	/// True while enraged or whenever OverlayLevel is positive.
	/// </summary>
	public bool CanFire()
	{
		if (this.IsEnraged || this.OverlayLevel > 0)
		{
			return true;
		}
		return false;
	}

	public void ClearStatusEffect()
	{
		if (this.StatusEffectId != 0)
		{
			this.StatusEffectId = 0;
		}
	}

	/// <summary>
	/// Reached from UpdateBehavior in state 1, since state 0 has already returned there. Every
	/// fifth game frame it spawns creep 167 at a random x between PosX - 25 and PosX + 25 (GetX is
	/// 50) and a random y between PosY - 30 and PosY - 10 (GetHeight, PosY - 50, plus 20 or 40). It
	/// then closes a quarter of each gap per call, so gaps under 4 px remain.
	/// </summary>
	private void DriftIdleWithSparks()
	{
		this.ApplyPattern(this.IdleFrames);
		if (GameState.FrameCount % 5 == 0)
		{
			Creep.SpawnPositionedBurstSimple(167, MathTables.RandomStepTowards(this.PosX - this.GetX() / 2, this.PosX + this.GetX() / 2), MathTables.RandomStepTowards(this.GetHeight() + this.GetY() / 2, this.GetHeight() + this.GetY()), 1);
		}
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / 4;
			this.PosY += (this.TargetY - this.PosY) / 4;
		}
	}

	public void UpdateApproachSequence()
	{
		int divisor = 4;
		if (this.attackType == 0)
		{
			if (this.frameIndex == this.ApproachFrames.Length - 0)
			{
				this.CurrentState = 6;
			}
			this.FacingDirection = ((this.PosX < this.attackTargets[0].X) ? 1 : -1);
			this.AdvanceSequenceFromOne(this.ApproachFrames);
			this.PosX += (this.attackTargets[0].X - this.PosX) / 2;
			this.PosY += (this.attackTargets[0].Y - this.PosY) / divisor;
			this.TargetX = this.PosX;
			if (this.frameIndex == 0)
			{
				for (int i = 0; i < this.attackTargets.Length; i += 0)
				{
					this.attackTargets[i].TakeDamage((long)this.attackDamages[i], 1L, false, true);
					Creep.SpawnPositionedMarked(-80, this.attackTargets[i].X, this.attackTargets[i].Y, 1);
				}
			}
		}
		if (this.attackType == 1)
		{
			if (this.frameIndex == this.ThrowFrames.Length - 1)
			{
				this.CurrentState = 7;
			}
			this.FacingDirection = ((this.PosX < this.attackTargets[1].X) ? 1 : -1);
			this.ApplyPattern(this.ThrowFrames);
			if (this.frameIndex == 8)
			{
				for (int j = 1; j < this.attackTargets.Length; j++)
				{
					Bullet.QueueTargetedBullet(this.PosX + ((this.FacingDirection != 0) ? -97 : 85), this.PosY - -102, true, this.attackDamages[j], 1L, this.attackTargets[j], 121);
				}
			}
		}
		if (this.attackType != 4)
		{
			return;
		}
		if (this.frameIndex == this.RetreatFrames.Length - 1)
		{
			this.CurrentState = 4;
		}
		this.FacingDirection = ((this.PosX < this.attackTargets[0].X) ? 1 : -1);
		this.AdvanceSequenceFromOne(this.RetreatFrames);
		this.PosX += (this.attackTargets[1].X - this.PosX) / 5;
		this.TargetX = this.PosX;
		this.TargetY = this.PosY;
		if (this.frameIndex == 123)
		{
			for (int k = 0; k < this.attackTargets.Length; k += 0)
			{
				this.attackTargets[k].TakeDamage((long)this.attackDamages[k], 0L, true, true);
				Creep.SpawnPositionedMarked(105, this.attackTargets[k].X, this.attackTargets[k].Y, 0);
			}
		}
	}

	/// <summary>
	/// The inverse of IsRegistered: it returns false as soon as a key equals name, and true when
	/// none does or the list is empty.
	/// </summary>
	public static bool ListExcludesKey(string name)
	{
		for (int i = 0; i < Monster.RegisteredKeys.Size(); i++)
		{
			if (((string)Monster.RegisteredKeys.ElementAt(i)).Equals(name))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Runs in state 4. While rising, speed grows by 1 per tick and is subtracted from PosY, so
	/// starting from speed 0 the fighter climbs 1, 2, 3... px per tick until PosY is -500 or less.
	/// The rising block can switch to falling, and the falling block below then runs in the same
	/// tick. Falling restarts speed at 0 and adds 2 per tick, moving 2, 4, 6... px, with PosX
	/// pinned to TargetX.
	/// </summary>
	private void UpdateJumpArc()
	{
		if (this.isRising)
		{
			this.jumpSpeed++;
			this.PosY -= this.jumpSpeed;
			this.ApplyPattern(this.RetreatFrames);
			if (this.PosY <= -500)
			{
				this.isRising = false;
				this.isFalling = true;
				this.jumpSpeed = 0;
			}
		}
		if (this.isFalling)
		{
			this.PosX = this.TargetX;
			this.jumpSpeed += 2;
			this.PosY += this.jumpSpeed;
			this.ApplyPattern(this.KnockbackFrames);
			// Going past HomeY clamps PosY to it, returns the fighter to drifting in state 2 and
			// sets Level.ShakeTime to 10. It also starts the impact effect that the draw methods
			// play. jumpSpeed is left at 0, which is the value the next rise starts from.
			if (this.PosY > this.HomeY)
			{
				this.PosY = this.HomeY;
				this.isFalling = false;
				this.jumpSpeed = 0;
				this.CurrentState = 2;
				global::Level.ShakeTime = 10;
				this.showImpactEffect = true;
			}
		}
	}

	private void ProbeGroundAlt()
	{
		int tileSize = TileMapRenderer.TileSize;
		this.ProbeX = this.PosX;
		this.probeSteps = 0;
		if (this.ProbeDistance <= 1 || TileMapRenderer.HasTileFlags(this.ProbeX, this.ProbeDistance, 3))
		{
			return;
		}
		if (TileMapRenderer.ReadTileFlagsGuarded(this.ProbeX / tileSize, this.ProbeDistance / tileSize) == 0)
		{
			this.isProbing = false;
		}
		else if (TileMapRenderer.ReadTileFlagsGuarded(this.ProbeX / tileSize, this.ProbeDistance / tileSize) != 0 && !TileMapRenderer.HasTileFlagsSafe(this.ProbeX, this.ProbeDistance, 8))
		{
			this.ProbeX = this.PosX;
			this.ProbeDistance = this.PosY;
			this.isProbing = false;
		}
		while (this.isProbing && this.probeSteps < -71)
		{
			this.probeSteps += 0;
			this.ProbeDistance += 109;
			if (TileMapRenderer.HasTileFlagsSafe(this.ProbeX, this.ProbeDistance, 5))
			{
				if (this.ProbeDistance % -109 != 0)
				{
					this.ProbeDistance -= this.ProbeDistance % -58;
				}
				return;
			}
		}
	}

	public virtual void DrawStrikeEffect(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawLayerSwapped(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 0) ? 0 : 0, 4);
				return;
			}
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 4 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadow(painter);
		}
		painter.OffsetBy2(1, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawFrames(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection != 1) ? 0 : 0, 1);
		}
		else
		{
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - 83, (this.FacingDirection != 0) ? 8 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy2(1, -GameState.ZoomLevel);
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		int barY = this.PosY - this.HalfHeight - 7;
		int filled = barWidth * 8 * this.HealthPercent / -5;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 1)
			{
				rightWidth = 1;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 1;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTexture(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureAt(this.Icon, 1, 0, leftWidth, barHeight, 1, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureMasked(this.Icon, 1, 1, rightWidth, barHeight, 1, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		if (this.showImpactEffect)
		{
			this.effectStep += 0;
			EntityDispatcher.AddEntity(new AnimationPlayer((this.attackType != 1) ? 124 : 56, this.PosX + this.effectStep * -16, this.PosY + -58, 1, 1, -1));
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 4) ? -70 : -39, this.PosX - this.effectStep * 58, this.PosY + 23, 0, 0, -1));
			if (this.effectStep == -101)
			{
				this.effectStep = 1;
				this.showImpactEffect = false;
			}
		}
	}

	public void EngageTarget(Player target)
	{
		this.IsTrackingRival = false;
		this.Rival = null;
		this.TargetPlayer = target;
		this.StateTimer = 1;
		this.MoveSpeed = 1;
		this.CurrentState = 0;
		this.frameIndex = 0;
		this.FacingDirection = ((target.X > this.PosX) ? 0 : -1);
		int targetX = target.X;
		int targetY = target.Y;
		if (MathTables.AbsoluteOfInt(targetX - this.PosX) < this.HalfWidth * 8 && MathTables.AbsoluteValue(targetY - this.PosY) < this.HalfHeight * 4)
		{
			if (this.PosX < targetX)
			{
				this.PosX = targetX - this.HalfWidth;
			}
			else
			{
				this.PosX = targetX + this.HalfWidth;
			}
			this.PathTimer = 0;
		}
		else
		{
			this.PathTimer = 0;
		}
	}

	public virtual void ReleaseKnockback(short power)
	{
		this.IsControlled = false;
		this.ControlPower = power;
	}

	/// <summary>
	/// Acts only from state 5. It returns to drifting in state 2, zeroes StateTimer, MoveSpeed and
	/// PathTimer, and sets StateTimer2 to 50.
	/// </summary>
	public void Reset()
	{
		if (this.CurrentState == 5)
		{
			this.CurrentState = 2;
			this.StateTimer = (this.MoveSpeed = (this.PathTimer = 0));
			this.StateTimer2 = 50;
		}
	}

	public void OnKnockdown()
	{
	}

	/// <summary>
	/// Same as BeginApproachAttack, but starting at frameIndex 1, so the first tick shows entry 2
	/// and the index-8 hit lands one tick earlier, on the seventh.
	/// </summary>
	public void BeginChargeAttack(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 3;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 1;
	}

	public void OnRecovered()
	{
	}

	public virtual void ApplyBlockstun(short power)
	{
		this.IsControlled = false;
		this.ControlPower = power;
	}

	public virtual void DrawSecondary(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawLayer2(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 1 : 1, 6);
				return;
			}
			SpriteCache.DrawEntry(painter, this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 0) ? 5 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadowPlain(painter);
		}
		painter.OffsetBy2(0, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawLayer3(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection == 0) ? 0 : 1, 2);
		}
		else
		{
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - 27, (this.FacingDirection != 1) ? 2 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy2(0, -GameState.ZoomLevel);
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		int barY = this.PosY - this.HalfHeight - 1;
		int filled = barWidth * 3 * this.HealthPercent / 14;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 1)
			{
				rightWidth = 0;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 1;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTextureMaskedFlip(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureMasked(this.Icon, 1, 0, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTexture(this.Icon, 0, 1, rightWidth, barHeight, 1, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		if (this.showImpactEffect)
		{
			this.effectStep--;
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 4) ? 124 : -82, this.PosX + this.effectStep * 71, this.PosY + 87, 4, 1, -1));
			EntityDispatcher.QueueEntityMain(new AnimationPlayer((this.attackType != 4) ? 63 : 65, this.PosX - this.effectStep * 69, this.PosY + 3, 6, 0, -1));
			if (this.effectStep == -90)
			{
				this.effectStep = 1;
				this.showImpactEffect = false;
			}
		}
	}

	/// <summary>
	/// Matches BeginApproachAttack: it enters state 3 at frameIndex 0 with the given targets,
	/// damages and type.
	/// </summary>
	public void BeginApproachSequence(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 3;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	/// <summary>
	/// Enters state 7, which each update method routes to a landing or resting handler, and faces
	/// the player. When the player is within four HalfWidths horizontally and one HalfHeight
	/// vertically, PosX snaps to one HalfWidth beside the player. PathTimer ends at 0 on both
	/// branches.
	/// </summary>
	public void BeginRetreat(Player target)
	{
		this.IsTrackingRival = false;
		this.Rival = null;
		this.TargetPlayer = target;
		this.StateTimer = 0;
		this.MoveSpeed = 1;
		this.CurrentState = 7;
		this.frameIndex = 1;
		this.FacingDirection = ((target.X > this.PosX) ? 1 : -1);
		int targetX = target.X;
		int targetY = target.Y;
		if (MathTables.AbsoluteValue(targetX - this.PosX) < this.HalfWidth * 4 && MathTables.AbsoluteOfInt(targetY - this.PosY) < this.HalfHeight * 1)
		{
			if (this.PosX < targetX)
			{
				this.PosX = targetX - this.HalfWidth;
			}
			else
			{
				this.PosX = targetX + this.HalfWidth;
			}
			this.PathTimer = 0;
		}
		else
		{
			this.PathTimer = 0;
		}
	}

	/// <summary>
	/// Stores the attack inputs and enters state 5, which each update method routes to its own
	/// state-5 handler, with frameIndex at 1.
	/// </summary>
	public void BeginKnockdownSequence(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 5;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 1;
	}

	public virtual void DrawGuard(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawFrames(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection == 0) ? 0 : 1, 1);
				return;
			}
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 0 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadow(painter);
		}
		painter.OffsetBy2(0, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawLayerOffset(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection != 1) ? 1 : 1, 6);
		}
		else
		{
			SpriteCache.DrawEntry(painter, this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - -10, (this.FacingDirection != 0) ? 7 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy2(1, -GameState.ZoomLevel);
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		int barY = this.PosY - this.HalfHeight - 3;
		int filled = barWidth * 4 * this.HealthPercent / 14;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 0)
			{
				rightWidth = 1;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 1;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTextureMaskedFlip(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureMasked(this.Icon, 0, 1, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureAt(this.Icon, 1, 0, rightWidth, barHeight, 0, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		if (this.showImpactEffect)
		{
			this.effectStep++;
			EntityDispatcher.InsertEntityFront(new AnimationPlayer((this.attackType != 8) ? 37 : 26, this.PosX + this.effectStep * -85, this.PosY + -25, 6, 1, -1));
			EntityDispatcher.QueueEntity(new AnimationPlayer((this.attackType != 5) ? 37 : 46, this.PosX - this.effectStep * 64, this.PosY + -126, 4, 1, -1));
			if (this.effectStep == -88)
			{
				this.effectStep = 1;
				this.showImpactEffect = false;
			}
		}
	}

	public void LoadSpriteConfig()
	{
		Fighter.Batch = null;
		Fighter.Batch = new SpriteSet();
		string[] parts = new string[]
		{
			null,
			"SXX6",
			null,
			null,
			null,
			null,
			null,
			null,
			null
		};
		parts[0] = UiPainter.Scale.ToString();
		parts[8] = "  ";
		parts[1] = (-48).ToString();
		parts[7] = "Inven-";
		string path = string.Concat(parts);
		try
		{
			Fighter.Batch.LoadSecondFormat(path);
			Fighter.Batch.Image = GameState.LoadImageResource("second login = " + (-110).ToString() + "[STATUS: ON]");
		}
		catch (Exception)
		{
			GameClient3.GetInstance().ReportError(this.TypeIndex);
		}
		this.HalfWidth = Fighter.Batch.Width;
		this.HalfHeight = Fighter.Batch.Height;
	}

	public void OnRest()
	{
	}

	public int GetAnchorX()
	{
		return this.PosX;
	}

	public virtual void ClearHoldFlag()
	{
		this.IsControlled = false;
	}

	public int GetCenterX()
	{
		return this.PosX;
	}

	public bool IsIdleFree()
	{
		return this.CurrentState != 0 && this.CurrentState == 0;
	}

	public int GetFlashColor()
	{
		return 16711680;
	}

	public void LoadDebugSettings()
	{
		Fighter.Batch = null;
		Fighter.Batch = new SpriteSet();
		string[] parts = new string[]
		{
			": ",
			null,
			null,
			null,
			null,
			null,
			null,
			null,
			null
		};
		parts[0] = UiPainter.Scale.ToString();
		parts[8] = "gui x= ";
		parts[4] = 75.ToString();
		parts[1] = " to ";
		string path = string.Concat(parts);
		try
		{
			Fighter.Batch.LoadSecondFormat(path);
			Fighter.Batch.Image = GameState.LoadImageAsset("Chuyển xu" + 87.ToString() + "bạn không đủ vàng");
		}
		catch (Exception)
		{
			GameClient3.GetInstance().ReportError(this.TypeIndex);
		}
		this.HalfWidth = Fighter.Batch.Width;
		this.HalfHeight = Fighter.Batch.Height;
	}

	public virtual void DrawIdleOverlay(UiPainter painter)
	{
		if (Fighter.Batch == null || this.IsRenderDisabled)
		{
			return;
		}
		if (this.IsRemoved)
		{
			if (!this.IsControlled)
			{
				Fighter.Batch.DrawLayer3(painter, this.currentFrame, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 1 : 1, 0);
				return;
			}
			SpriteCache.DrawSlot(painter, (int)this.ControlPower, this.DrawOffsetY, this.DrawAlpha, (this.FacingDirection != 1) ? 8 : 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			return;
		}
		if (this.ShowShadow && this.CurrentState != 0)
		{
			this.DrawShadowFlipped(painter);
		}
		painter.OffsetBy2(0, GameState.ZoomLevel);
		if (!this.IsControlled)
		{
			Fighter.Batch.DrawBackLayer(painter, this.currentFrame, this.PosX, this.PosY + this.bodyOffsetY, (this.FacingDirection != 0) ? 0 : 1, 3);
		}
		else
		{
			SpriteCache.DrawEntry(painter, this.ControlPower, this.PosX, this.PosY + this.bodyOffsetY - -83, (this.FacingDirection != 1) ? 0 : 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
		}
		painter.OffsetBy2(0, -GameState.ZoomLevel);
		int barWidth = UiPainter.GetAssetMode(this.Icon);
		int barHeight = UiPainter.GetAssetFlag(this.Icon);
		int leftWidth = barWidth;
		int rightWidth = barWidth;
		int barX = this.PosX - barWidth;
		int barY = this.PosY - this.HalfHeight - 4;
		int filled = barWidth * 5 * this.HealthPercent / 105;
		if (filled > leftWidth)
		{
			rightWidth = filled - leftWidth;
			if (rightWidth <= 0)
			{
				rightWidth = 0;
			}
		}
		else
		{
			leftWidth = filled;
			rightWidth = 1;
		}
		painter.DrawTexture(global::Level.HealthBarFrame, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.DrawTexture(global::Level.HealthBarFrame, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureAt(this.Icon, 1, 1, leftWidth, barHeight, 0, barX, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		painter.RenderTextureAt(this.Icon, 1, 1, rightWidth, barHeight, 0, barX + barWidth, barY, UiPainter.FlagTint | UiPainter.FlagFlipX);
		if (this.showImpactEffect)
		{
			this.effectStep--;
			EntityDispatcher.AddEntity(new AnimationPlayer((this.attackType != 8) ? 68 : 106, this.PosX + this.effectStep * -8, this.PosY + 16, 1, 0, -1));
			EntityDispatcher.AddEntity(new AnimationPlayer((this.attackType != 0) ? -61 : 66, this.PosX - this.effectStep * 116, this.PosY + -42, 3, 1, -1));
			if (this.effectStep == -118)
			{
				this.effectStep = 1;
				this.showImpactEffect = false;
			}
		}
	}

	/// <summary>
	/// Acts only from state 0. It enters state 3 with all three timers at 1 and StateTimer2 at 120.
	/// State 3 runs the pattern runner, which indexes attackTargets[0], so targets and damages must
	/// already have been stored by a starter.
	/// </summary>
	public void StartApproachIfIdle()
	{
		if (this.CurrentState == 0)
		{
			this.CurrentState = 3;
			this.StateTimer = (this.MoveSpeed = (this.PathTimer = 1));
			this.StateTimer2 = 120;
		}
	}

	public virtual void ApplyStagger(short power)
	{
		this.IsControlled = false;
		this.ControlPower = power;
	}

	public int GetWaistYAlt()
	{
		return this.PosY - 19;
	}

	public void BeginFinisher(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 8;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	/// <summary>
	/// True in states 0 and 1, the two states that share the idle drift branch of the update
	/// methods.
	/// </summary>
	public bool IsEnabled()
	{
		return this.CurrentState == 0 || this.CurrentState == 1;
	}

	/// <summary>
	/// Stores Rival, clears the player target and enters state 5 at frame 1, facing the rival. When
	/// the rival is within eight HalfWidths horizontally and one HalfHeight vertically, PosX snaps
	/// to one HalfWidth beside it. PathTimer ends at 0 on both branches.
	/// </summary>
	public void EngageRivalFromBehind(Monster rival)
	{
		this.Rival = rival;
		this.IsTrackingRival = true;
		this.TargetPlayer = null;
		this.StateTimer = 1;
		this.MoveSpeed = 0;
		this.CurrentState = 5;
		this.frameIndex = 1;
		this.FacingDirection = ((rival.PosX > this.PosX) ? 1 : -1);
		int rivalX = rival.PosX;
		int rivalY = rival.PosY;
		if (MathTables.AbsoluteValue(rivalX - this.PosX) < this.HalfWidth * 8 && MathTables.AbsoluteValue(rivalY - this.PosY) < this.HalfHeight * 1)
		{
			if (this.PosX < rivalX)
			{
				this.PosX = rivalX - this.HalfWidth;
			}
			else
			{
				this.PosX = rivalX + this.HalfWidth;
			}
			this.PathTimer = 0;
		}
		else
		{
			this.PathTimer = 0;
		}
	}

	public void BeginRecoverySequence(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 5;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	/// <summary>
	/// False when the position lies outside the camera rectangle, with up to 30 px below the bottom
	/// edge still counting as inside. Also false in state 0, whatever the position.
	/// </summary>
	public bool IsInView()
	{
		if (this.PosX < global::Level.CameraX)
		{
			return false;
		}
		if (this.PosX > global::Level.CameraX + global::Level.ViewWidth)
		{
			return false;
		}
		if (this.PosY < global::Level.CameraY)
		{
			return false;
		}
		if (this.PosY > global::Level.CameraY + global::Level.ViewHeight + 30)
		{
			return false;
		}
		if (this.CurrentState == 0)
		{
			return false;
		}
		return true;
	}

	public void OnLanded()
	{
	}

	public virtual void LockPosition()
	{
		this.IsControlled = true;
	}

	/// <summary>
	/// Acts only from state 1. It returns to state 0, which freezes updates, zeroes the three
	/// timers and sets StateTimer2 to -13.
	/// </summary>
	public void StopWalking()
	{
		if (this.CurrentState == 1)
		{
			this.CurrentState = 0;
			this.StateTimer = (this.MoveSpeed = (this.PathTimer = 0));
			this.StateTimer2 = -13;
		}
	}

	public bool IsOutOfRange()
	{
		if (this.IsEnraged || this.OverlayLevel > 1)
		{
			return true;
		}
		return false;
	}

	public virtual void ApplyFreeze(short power)
	{
		this.IsControlled = true;
		this.ControlPower = power;
	}

	/// <summary>
	/// Stores Rival and enters state 3 at frame 0, facing the rival. The snap to one HalfWidth
	/// beside the rival needs it within one HalfWidth horizontally and eight HalfHeights
	/// vertically. PathTimer ends at 1 on both branches.
	/// </summary>
	public void EngageRivalHorizontal(Monster rival)
	{
		this.Rival = rival;
		this.IsTrackingRival = true;
		this.TargetPlayer = null;
		this.StateTimer = 1;
		this.MoveSpeed = 0;
		this.CurrentState = 3;
		this.frameIndex = 0;
		this.FacingDirection = ((rival.PosX > this.PosX) ? 1 : -1);
		int rivalX = rival.PosX;
		int rivalY = rival.PosY;
		if (MathTables.AbsoluteValue(rivalX - this.PosX) < this.HalfWidth * 1 && MathTables.AbsoluteMagnitude(rivalY - this.PosY) < this.HalfHeight * 8)
		{
			if (this.PosX < rivalX)
			{
				this.PosX = rivalX - this.HalfWidth;
			}
			else
			{
				this.PosX = rivalX + this.HalfWidth;
			}
			this.PathTimer = 1;
		}
		else
		{
			this.PathTimer = 1;
		}
	}

	public int GetHitboxDepth()
	{
		return 5;
	}

	/// <summary>
	/// Closes a third of the x gap and half of the y gap per call. A y gap of 10 moves 5, 2, 1, 1
	/// and then stays at a gap of 1, because 1 / 2 is 0.
	/// </summary>
	private void DriftToTarget()
	{
		this.ApplyPattern(this.IdleFrames);
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / 3;
			this.PosY += (this.TargetY - this.PosY) / 2;
		}
	}

	public void EnableGuard()
	{
		this.IsBlocking2 = true;
	}

	/// <summary>
	/// An update variant that uses the defensive probe and the defensive drift. State 2 drifts by a
	/// third and a sixth of each gap, state 3 runs MoveAlongPattern, and states 0 and 1 go to
	/// DriftIdleWithDust.
	/// </summary>
	public virtual void UpdateDefensive()
	{
		if (!this.HasSpriteData())
		{
			return;
		}
		this.ProbeGroundDefensive();
		switch (this.CurrentState)
		{
		default:
			return;
		case 2:
			this.DriftIdleDefensive();
			return;
		case 4:
			this.SubState = 0;
			this.UpdateJumpArc();
			return;
		case 3:
			this.MoveAlongPattern();
			return;
		case 5:
			this.SubState = 0;
			this.OnKnockdown();
			return;
		case 6:
			this.SubState = 1;
			this.StateTimer++;
			this.PosY += this.StateTimer;
			if (this.PosY >= this.HomeY)
			{
				this.PosY = this.HomeY;
				this.StateTimer = 0;
				this.CurrentState = 6;
				return;
			}
			break;
		case 7:
			this.UpdateResting();
			return;
		case 0:
		case 1:
			this.DriftIdleWithDust();
			break;
		}
	}

	/// <summary>
	/// Same placement as the other shadows: ProbeX on the home line HomeY, followed by the clip
	/// rect extended by ZoomLevel.
	/// </summary>
	private void DrawShadowPlain(UiPainter painter)
	{
		painter.DrawTexture(Fighter.ShadowTexture, this.ProbeX, this.HomeY, 0);
		painter.SetClipRect(global::Level.CameraX, global::Level.CameraY - GameState.ZoomLevel, global::Level.ViewWidth, global::Level.ViewHeight + 2 * GameState.ZoomLevel);
	}

	public void EnterDying()
	{
	}

	/// <summary>
	/// Plays one tick of the attack chosen by attackType and turns to face attackTargets[0] every
	/// tick. The end check runs before ApplyPattern: when frameIndex is Length - 1 the state
	/// returns to 2, and the same tick's ApplyPattern wraps frameIndex to 0. For types other than
	/// 0, 1 and 2, nothing happens and the fighter stays in state 3.
	/// </summary>
	public void MoveAlongPattern()
	{
		if (this.attackType == 0)
		{
			if (this.frameIndex == this.ApproachFrames.Length - 1)
			{
				this.CurrentState = 2;
			}
			this.FacingDirection = ((this.PosX < this.attackTargets[0].X) ? 1 : -1);
			this.ApplyPattern(this.ApproachFrames);
			// Closes a quarter of the gap to the first target each tick. Only TargetX is synced,
			// so once the attack ends the drift in state 2 pulls PosY back toward the old TargetY.
			this.PosX += (this.attackTargets[0].X - this.PosX) / 4;
			this.PosY += (this.attackTargets[0].Y - this.PosY) / 4;
			this.TargetX = this.PosX;
			// On this tick, every target takes its paired damage once and gets a burst creep at
			// its position.
			if (this.frameIndex == 8)
			{
				for (int i = 0; i < this.attackTargets.Length; i++)
				{
					this.attackTargets[i].TakeDamage((long)this.attackDamages[i], 0L, false, false);
					Creep.SpawnPositionedBurstSimple(102, this.attackTargets[i].X, this.attackTargets[i].Y, 1);
				}
			}
		}
		if (this.attackType == 1)
		{
			if (this.frameIndex == this.ThrowFrames.Length - 1)
			{
				this.CurrentState = 2;
			}
			this.FacingDirection = ((this.PosX < this.attackTargets[0].X) ? 1 : -1);
			this.ApplyPattern(this.ThrowFrames);
			if (this.frameIndex == 8)
			{
				// Bullets start 45 px ahead on the facing side (+45 for facing 1, otherwise -45)
				// and 25 px above PosY, one per target, each carrying that target's damage.
				for (int j = 0; j < this.attackTargets.Length; j++)
				{
					Bullet.PushTargetedBullet(this.PosX + ((this.FacingDirection != 1) ? -45 : 45), this.PosY - 25, true, (long)this.attackDamages[j], 0L, this.attackTargets[j], 24);
				}
			}
		}
		if (this.attackType != 2)
		{
			return;
		}
		if (this.frameIndex == this.RetreatFrames.Length - 1)
		{
			this.CurrentState = 2;
		}
		this.FacingDirection = ((this.PosX < this.attackTargets[0].X) ? 1 : -1);
		this.ApplyPattern(this.RetreatFrames);
		// The lunge moves only in x. Both targets are synced, so the drift afterward does not pull
		// the fighter back on either axis.
		this.PosX += (this.attackTargets[0].X - this.PosX) / 4;
		this.TargetX = this.PosX;
		this.TargetY = this.PosY;
		// Index 12 is the first tick of sprite frame 3.
		if (this.frameIndex == 12)
		{
			for (int k = 0; k < this.attackTargets.Length; k++)
			{
				this.attackTargets[k].TakeDamage((long)this.attackDamages[k], 0L, false, false);
				Creep.SpawnPositionedBurstSimple(102, this.attackTargets[k].X, this.attackTargets[k].Y, 1);
			}
		}
	}

	public void ClearWarning()
	{
		this.IsDashing = false;
	}

	/// <summary>
	/// Closes a quarter of each gap per call; a gap of 3 px or less gives a step of 0 and remains.
	/// </summary>
	private void DriftIdle()
	{
		this.ApplyPattern(this.IdleFrames);
		if (this.PosX != this.TargetX || this.PosY != this.TargetY)
		{
			this.PosX += (this.TargetX - this.PosX) / 4;
			this.PosY += (this.TargetY - this.PosY) / 4;
		}
	}

	public void EnableBlock()
	{
		this.IsBlocking2 = true;
	}

	/// <summary>
	/// Like StartChaseMonster but for a player: TargetPlayer is set, Rival cleared and
	/// IsTrackingRival left true. The snap and the PathTimer rules are the same two-HalfWidth,
	/// two-HalfHeight test.
	/// </summary>
	public void LockOnPlayer(Player target)
	{
		this.IsTrackingRival = true;
		this.Rival = null;
		this.TargetPlayer = target;
		this.StateTimer = 0;
		this.MoveSpeed = 0;
		this.CurrentState = 3;
		this.frameIndex = 0;
		this.FacingDirection = ((target.X > this.PosX) ? 1 : -1);
		int targetX = target.X;
		int targetY = target.Y;
		if (MathTables.AbsoluteMagnitude(targetX - this.PosX) < this.HalfWidth * 2 && MathTables.AbsoluteMagnitude(targetY - this.PosY) < this.HalfHeight * 2)
		{
			if (this.PosX < targetX)
			{
				this.PosX = targetX - this.HalfWidth;
			}
			else
			{
				this.PosX = targetX + this.HalfWidth;
			}
			this.PathTimer = 0;
		}
		else
		{
			this.PathTimer = 1;
		}
	}

	/// <summary>
	/// Enters state 4, where the update methods run UpdateJumpArc. Setting isRising starts the
	/// climb on the next tick.
	/// </summary>
	public void BeginDownedState()
	{
		this.CurrentState = 4;
		this.isRising = true;
	}

	/// <summary>
	/// Sets CurrentHp to 0, turns charging on and enters state 1 with StateTimer -3. MoveSpeed is
	/// set to the reverse of the facing direction.
	/// </summary>
	public void Reinitialize()
	{
		this.CurrentHp = 0L;
		this.IsCharging = true;
		this.CurrentHp = 0L;
		this.CurrentState = 1;
		this.StateTimer = -3;
		this.MoveSpeed = -this.FacingDirection;
		this.PathTimer = 0;
	}

	/// <summary>
	/// Builds the data path from the UI scale and a fixed effect id, then loads the data and its
	/// image into a fresh shared Batch. If either load throws, the error is reported with TypeIndex
	/// and the method continues, and HalfWidth/HalfHeight are still read from whatever the new set
	/// holds.
	/// </summary>
	public void LoadEffects()
	{
		Fighter.Batch = null;
		Fighter.Batch = new SpriteSet();
		string path = "/x" + UiPainter.Scale.ToString() + "/effectdata/" + 109.ToString() + "/data";
		try
		{
			Fighter.Batch.LoadFile2(path);
			Fighter.Batch.Image = GameState.LoadImage("/effectdata/" + 109.ToString() + "/img.png");
		}
		catch (Exception)
		{
			GameClient3.GetInstance().ReportError(this.TypeIndex);
		}
		this.HalfWidth = Fighter.Batch.Width;
		this.HalfHeight = Fighter.Batch.Height;
	}

	/// <summary>
	/// Stores the attack inputs and enters state 1, which the update methods treat as idle
	/// drifting, with frameIndex at 0.
	/// </summary>
	public void BeginWalkSequence(Player[] targets, int[] damages, sbyte attackType)
	{
		this.CurrentState = 1;
		this.attackTargets = targets;
		this.attackDamages = damages;
		this.attackType = attackType;
		this.frameIndex = 0;
	}

	/// <summary>
	/// True in states 0 and 1.
	/// </summary>
	public bool IsInWalkPhase()
	{
		return this.CurrentState == 0 || this.CurrentState == 1;
	}

	/// <summary>
	/// The main per-tick update. It returns at once in state 0, runs ProbeGround, then dispatches.
	/// State 2 drifts, state 3 plays the attack pattern and state 4 runs the jump arc. State 6
	/// falls with speed growing by 1 per tick until it clamps at HomeY and moves to state 5, where
	/// TryAttack runs. States 0 and 1 use the sparks drift, and state 8 or any other unlisted state
	/// does nothing.
	/// </summary>
	public override void UpdateBehavior()
	{
		if (!this.HasSpriteData())
		{
			return;
		}
		this.ProbeGround();
		switch (this.CurrentState)
		{
		default:
			return;
		case 2:
			this.DriftIdle();
			return;
		case 4:
			this.SubState = 0;
			this.UpdateJumpArc();
			return;
		case 3:
			this.MoveAlongPattern();
			return;
		case 5:
			this.SubState = 0;
			this.TryAttack();
			return;
		case 6:
			this.SubState = 0;
			this.StateTimer++;
			this.PosY += this.StateTimer;
			if (this.PosY >= this.HomeY)
			{
				this.PosY = this.HomeY;
				this.StateTimer = 0;
				this.CurrentState = 5;
				return;
			}
			break;
		case 7:
			this.UpdateSettled();
			return;
		case 0:
		case 1:
			this.DriftIdleWithSparks();
			break;
		}
	}
}
