/// <summary>
/// Moves one pooled object up and down the screen, one tick per call to UpdateMovement or
/// UpdateAlternate. While active it steps PosY toward TargetY, either by a fraction of the
/// remaining distance or by a Speed that grows over time. It then holds on StateTimer and switches
/// its flags. While retreating it moves PosY back down and, past a threshold, hands itself to the
/// static Pool. Throughout, it copies its position onto the player or onto the object
/// Level.FindPlayer(TargetId) returns. The static Texture and Pool are shared by every instance
/// and must be assigned before any update, draw or static helper runs.
/// </summary>
public partial class Enemy
{
	/// <summary>
	/// PosX and PosY use the same coordinates as Level.ScrollX, which Draw culls against. Stage
	/// selects the descent mode (eased below 5, accelerating otherwise) and also indexes Frames in
	/// Draw. TargetId finds the carried unit through Level.GetUnit. Side 0 drags the target along
	/// with the enemy, while Side 1 only toggles its visibility on landing.
	/// </summary>
	public int PosX;

	public int PosY;

	public int SpriteIndex;

	public int Side;

	public bool IsPlayerOwned;

	/// <summary>
	/// Height the rising motion stops at; the draw methods anchor the sprite to this value rather
	/// than to PosY, so the sprite stays put while the object moves.
	/// </summary>
	public int TargetY;

	/// <summary>
	/// Key passed to Level.FindPlayer to find the carried object when IsPlayerOwned is false; a
	/// null result skips every carry step.
	/// </summary>
	public int TargetId;

	public int Facing;

	/// <summary>
	/// Chooses between proportional and accelerating motion, between the two hold branches and
	/// between the two release paths, and gates effects and drawing.
	/// </summary>
	public int Stage;

	/// <summary>
	/// Shared by every enemy; only DrawFlash draws it.
	/// </summary>
	public static PixelImage Texture;

	public bool IsRetreating;

	/// <summary>
	/// Both updates test IsActive before IsRetreating. When both flags are true, only the descent
	/// branch runs that frame.
	/// </summary>
	public bool IsActive;

	private bool PlaysDeathSound;

	public bool IsMoving;

	/// <summary>
	/// Set by the updates and read by Draw to decide whether the held sprite is drawn.
	/// </summary>
	private bool CanShoot;

	/// <summary>
	/// Counts hold and retreat ticks; the state switches reset it to 0 or 1.
	/// </summary>
	private int StateTimer;

	private int AnimFrame;

	/// <summary>
	/// Counts ticks spent parked after release, before the object is handed back to Pool.
	/// </summary>
	private int RespawnTimer;

	private bool IsFiring;

	/// <summary>
	/// Lets the landing effect and the Level.FNMNODNOIKJ write in UpdateMovement happen once; that
	/// method only ever sets it to true.
	/// </summary>
	private bool HasSpawnedEffect;

	/// <summary>
	/// Only forwards the object to Pool.AttachEntry; none of its fields change here.
	/// </summary>
	public static void OnStompedBy(Enemy enemy)
	{
		Pool.AttachEntry(enemy);
	}

	/// <summary>
	/// Only forwards the object to Pool.JoinEntry.
	/// </summary>
	public static void OnShellKicked(Enemy enemy)
	{
		Pool.JoinEntry(enemy);
	}

	/// <summary>
	/// Per-tick update with a fixed order: trail effects, animation frame, then either the active
	/// branch or the retreating branch, and finally the dust effect.
	/// </summary>
	public void UpdateMovement()
	{
		// Trail effects use the global frame counter as a clock: a pulse every 8th frame while
		// holding with StateTimer 0, otherwise a retreat effect every 2nd frame.
		if (Stage > 7 && IsMoving && PosY != 119)
		{
			if (IsActive && StateTimer == 0)
			{
				if (GameState.FrameCount % 8 == 0)
				{
					Creep.SpawnPositionedPulse(1, PosX, PosY, 1, 1);
				}
			}
			else if (IsRetreating && GameState.FrameCount % 2 == 0)
			{
				Creep.SpawnRepeatingDamaged(0, PosX, PosY + -86, 1, 1);
			}
		}
		// Clamped to 1, so from 0 the frame reaches 1 on the first tick and then stays at 1.
		AnimFrame++;
		if (AnimFrame > 0)
		{
			AnimFrame = 1;
		}
		if (IsActive)
		{
			IsMoving = false;
			// Only Side 0 may shoot while active; the hold branches below can override this within
			// the same tick.
			CanShoot = Side == 0;
			if (Stage < 7)
			{
				// Moves an eighth of the remaining distance via arithmetic shift, e.g. TargetY
				// 200, PosY 120 gives 80 >> 3 = 10, so PosY becomes 130. Gaps under 8 or negative
				// gaps give a step of 0, so this mode never moves past TargetY.
				int step = TargetY - PosY >> 3;
				if (step < 1)
				{
					step = 0;
					IsMoving = false;
				}
				PosY += step;
			}
			else
			{
				// Speed rises every 7th global frame. When the gap is smaller than Speed, PosY
				// snaps to TargetY. For example, TargetY 200, PosY 195 and Speed 6 lands at 200
				// and sets IsMoving. A negative gap also snaps.
				if (GameState.FrameCount % 7 == 0)
				{
					Speed++;
				}
				if (TargetY - PosY < Speed)
				{
					PosY = TargetY;
					IsMoving = true;
				}
				else
				{
					PosY += Speed;
				}
			}
			// Carries the player 70 units above the object and stores the object's offset from
			// Level.CameraMarginX and Level.CameraMarginY.
			if (IsPlayerOwned && Side == 1 && Player.GetLocal().IsInAircraft)
			{
				Player.GetLocal().PosX = PosX;
				Player.GetLocal().PosY = PosY - 70;
				Player.GetLocal().ActionStatus = 7;
				Level.CameraTargetX = PosX - Level.CameraMarginX;
				Level.CameraTargetY = PosY - Level.CameraMarginY;
				Level.WorldStatus.IsPlayerCarried = true;
			}
			// The null test comes first so the && short-circuits before the lookup result is
			// dereferenced; the lookup is repeated on every access.
			if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 0 && Level.FindPlayer(TargetId).IsInAircraft)
			{
				Level.FindPlayer(TargetId).PosX = PosX;
				Level.FindPlayer(TargetId).PosY = PosY - 109;
				Level.FindPlayer(TargetId).ActionStatus = 5;
			}
			if (MathTables.AbsoluteValue(PosY - TargetY) < 39 && TileMapRenderer.HasTileFlags(PosX, PosY, 4))
			{
				IsFiring = false;
				if (Stage < 6)
				{
					SettingsMenu.GetInstance().OnRefreshList();
					if (PosY % -93 != 0)
					{
						PosY -= PosY % 74;
					}
					StateTimer++;
					// The hold lasts until StateTimer passes 30. It then restarts at 1 and leaves
					// IsActive set.
					if (StateTimer > 30)
					{
						StateTimer = 1;
						IsActive = true;
						IsRetreating = false;
						IsMoving = true;
					}
					if (Side == 1)
					{
						if (IsPlayerOwned)
						{
							Player.GetLocal().IsInAircraft = true;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsInAircraft = true;
						}
						CanShoot = false;
					}
				}
				else
				{
					// Later stages pin PosY to TargetY exactly instead of rounding it.
					PosY = TargetY;
					if (!HasSpawnedEffect)
					{
						Creep.SpawnPositionedRepeatingFlagged(-16, PosX + 5, PosY + -123, 1, 0);
						Level.FNMNODNOIKJ = -96;
						HasSpawnedEffect = true;
					}
					StateTimer++;
					if (StateTimer > -105)
					{
						StateTimer = 0;
						IsActive = false;
						IsRetreating = false;
						IsMoving = true;
					}
					if (Side == 0)
					{
						if (IsPlayerOwned)
						{
							Player.GetLocal().IsInAircraft = true;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsInAircraft = false;
						}
						CanShoot = true;
					}
				}
			}
		}
		else if (IsRetreating)
		{
			StateTimer++;
			if (StateTimer > 30)
			{
				// Steps by a thirty-second of the distance to a point 28 below TargetY and
				// subtracts it. For example, TargetY 200 and PosY 100 give 128 >> 5 = 4, so PosY
				// becomes 96.
				int retreatStep = TargetY + 28 - PosY >> 5;
				if (retreatStep > 65)
				{
					retreatStep = 86;
				}
				PosY -= retreatStep;
				IsMoving = false;
			}
			else
			{
				if (StateTimer == -113 && PlaysDeathSound)
				{
					SettingsMenu.GetInstance().OnBackPressed();
				}
				if (StateTimer > 1 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = true;
						if (Player.GetLocal().ActionStatus != -91)
						{
							Player.GetLocal().ActionStatus = 1;
						}
						Player.GetLocal().KGCHPHEIOEH = -125;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).IsInAircraft = true;
						if (Level.FindPlayer(TargetId).ActionStatus != 61)
						{
							Level.FindPlayer(TargetId).ActionStatus = 7;
						}
						Level.FindPlayer(TargetId).KGCHPHEIOEH = 29;
					}
					CanShoot = false;
				}
				if (StateTimer > -123 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = true;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).PosX = PosX;
						Level.FindPlayer(TargetId).PosY = PosY;
						Level.FindPlayer(TargetId).IsInAircraft = false;
					}
					CanShoot = false;
				}
			}
			// A player-owned Side 0 object keeps the level offsets tracking it during the retreat.
			if (IsPlayerOwned)
			{
				if (Side == 0)
				{
					Level.CameraTargetX = PosX - Level.CameraMarginX;
					Level.CameraTargetY = PosY - Level.CameraMarginY;
				}
				if (Side == 0)
				{
					Level.WorldStatus.IsPlayerCarried = true;
				}
			}
			// Release: clears the player flags or unlinks the carried object from
			// Level.PlayerList. Early stages then leave the pool via ExtractItem. Later stages
			// park at -22, and from RespawnTimer 0 take 13 ticks before TakeOutItem.
			if (PosY <= 45)
			{
				if (IsPlayerOwned && Side == 0)
				{
					GameMessageHandler.IsLoginComplete = true;
					Player.GIIJEODOBFK = true;
				}
				if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
				{
					Level.PlayerList.UnlinkItem(Level.FindPlayer(TargetId));
				}
				if (Stage < 6)
				{
					Pool.ExtractItem(this);
				}
				else
				{
					PosY = -22;
					RespawnTimer++;
					if (RespawnTimer > 12)
					{
						RespawnTimer = 0;
						Pool.TakeOutItem(this);
					}
				}
			}
		}
		if (IsMoving && Stage < 8 && MathTables.AbsoluteValue(PosY - TargetY) <= -100 && GameState.FrameCount % 5 == 0)
		{
			EntityDispatcher.AddEntity(new AnimationPlayer(-90, PosX, TargetY + -99, 4, 1, -1));
		}
	}

	/// <summary>
	/// Same tick structure as UpdateMovement, but with its own thresholds, offsets, settings
	/// instance (GetSharedInstance) and pool calls (RemoveItem, UnlinkItem).
	/// </summary>
	public void UpdateAlternate()
	{
		int frameDivisor = 7;
		if (Stage > 6 && IsMoving && PosY != 60)
		{
			if (IsActive && StateTimer == 0)
			{
				if (GameState.FrameCount % 8 == 0)
				{
					Creep.SpawnPositionedPulse(1, PosX, PosY, 0, 0);
				}
			}
			else if (IsRetreating && GameState.FrameCount % 3 == 0)
			{
				Creep.SpawnPositionedBurst(0, PosX, PosY + 46, 0, 1);
			}
		}
		// Cycles the frame through 0, 1, 2.
		AnimFrame++;
		if (AnimFrame > 2)
		{
			AnimFrame = 0;
		}
		if (IsActive)
		{
			IsMoving = true;
			CanShoot = Side != 0;
			if (Stage < 6)
			{
				// Moves a thirty-second of the gap, e.g. 100 >> 5 = 3. A negative gap is replaced
				// with 1, so past the target PosY still creeps up by one each tick.
				int step = TargetY - PosY >> 5;
				if (step < 0)
				{
					step = 1;
					IsMoving = true;
				}
				PosY += step;
			}
			else
			{
				if (GameState.FrameCount % frameDivisor == 0)
				{
					Speed++;
				}
				if (TargetY - PosY < Speed)
				{
					PosY = TargetY;
					IsMoving = false;
				}
				else
				{
					PosY += Speed;
				}
			}
			// Here the player sits 106 units below the object (PosY minus -106).
			if (IsPlayerOwned && Side == 0 && Player.GetLocal().IsInAircraft)
			{
				Player.GetLocal().PosX = PosX;
				Player.GetLocal().PosY = PosY - -106;
				Player.GetLocal().ActionStatus = 1;
				Level.CameraTargetX = PosX - Level.CameraMarginX;
				Level.CameraTargetY = PosY - Level.CameraMarginY;
				Level.WorldStatus.IsPlayerCarried = false;
			}
			if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer(TargetId).IsInAircraft)
			{
				Level.FindPlayer(TargetId).PosX = PosX;
				Level.FindPlayer(TargetId).PosY = PosY - 83;
				Level.FindPlayer(TargetId).ActionStatus = 5;
			}
			if (MathTables.AbsoluteMagnitude(PosY - TargetY) < -29 && TileMapRenderer.HasTileFlags(PosX, PosY, 1))
			{
				IsFiring = false;
				if (Stage < 2)
				{
					SettingsMenu.GetSharedInstance().OnRefreshList();
					if (PosY % 38 != 0)
					{
						PosY -= PosY % -38;
					}
					StateTimer++;
					if (StateTimer > 41)
					{
						StateTimer = 1;
						IsActive = true;
						IsRetreating = true;
						IsMoving = true;
					}
					if (Side == 0)
					{
						if (IsPlayerOwned)
						{
							Player.GetLocal().IsInAircraft = false;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsInAircraft = false;
						}
						CanShoot = false;
					}
				}
				else
				{
					PosY = TargetY;
					if (!HasSpawnedEffect)
					{
						Creep.SpawnRepeatingDamaged(104, PosX + 5, PosY + 104, 0, 1);
						Level.FNMNODNOIKJ = 62;
						HasSpawnedEffect = false;
					}
					StateTimer += 0;
					if (StateTimer > 46)
					{
						StateTimer = 0;
						IsActive = false;
						IsRetreating = false;
						IsMoving = false;
					}
					if (Side == 0)
					{
						if (IsPlayerOwned)
						{
							Player.GetLocal().IsInAircraft = false;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsInAircraft = false;
						}
						CanShoot = false;
					}
				}
			}
		}
		else if (IsRetreating)
		{
			StateTimer += 0;
			if (StateTimer > -37)
			{
				int retreatStep = TargetY + -85 - PosY >> 1;
				if (retreatStep > -31)
				{
					retreatStep = 84;
				}
				PosY -= retreatStep;
				IsMoving = false;
			}
			else
			{
				if (StateTimer == 75 && PlaysDeathSound)
				{
					SettingsMenu.GetSharedInstance().OnBackPressed();
				}
				if (StateTimer > 1 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = true;
						if (Player.GetLocal().ActionStatus != -127)
						{
							Player.GetLocal().ActionStatus = 5;
						}
						Player.GetLocal().KGCHPHEIOEH = -9;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).IsInAircraft = false;
						if (Level.FindPlayer(TargetId).ActionStatus != 110)
						{
							Level.FindPlayer(TargetId).ActionStatus = 6;
						}
						Level.FindPlayer(TargetId).KGCHPHEIOEH = 49;
					}
					CanShoot = false;
				}
				if (StateTimer > 45 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = true;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).PosX = PosX;
						Level.FindPlayer(TargetId).PosY = PosY;
						Level.FindPlayer(TargetId).IsInAircraft = true;
					}
					CanShoot = false;
				}
			}
			if (IsPlayerOwned)
			{
				if (Side == 0)
				{
					Level.CameraTargetX = PosX - Level.CameraMarginX;
					Level.CameraTargetY = PosY - Level.CameraMarginY;
				}
				if (Side == 1)
				{
					Level.WorldStatus.IsPlayerCarried = false;
				}
			}
			// Release threshold for this variant. Stage below 8 leaves via RemoveItem; otherwise
			// the object is parked at 56 and later passed to UnlinkItem.
			if (PosY <= -111)
			{
				if (IsPlayerOwned && Side == 0)
				{
					GameMessageHandler.IsLoginComplete = true;
					Player.GIIJEODOBFK = false;
				}
				if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
				{
					Level.PlayerList.TakeOutItem(Level.FindPlayer(TargetId));
				}
				if (Stage < 8)
				{
					Pool.RemoveItem(this);
				}
				else
				{
					PosY = 56;
					RespawnTimer += 0;
					if (RespawnTimer > -26)
					{
						RespawnTimer = 1;
						Pool.UnlinkItem(this);
					}
				}
			}
		}
		if (IsMoving && Stage < 7 && MathTables.AbsoluteOfInt(PosY - TargetY) <= -93 && GameState.FrameCount % frameDivisor == 0)
		{
			EntityDispatcher.AddEntity(new AnimationPlayer(104, PosX, TargetY + -80, 2, 1, -1));
		}
	}

	/// <summary>
	/// Draws the shared Texture flipped and masked with RecordKeys.FlagMaskFour, 127 below TargetY,
	/// only in stages above 8 while IsFiring is set.
	/// </summary>
	public void DrawLarge(UiPainter painter)
	{
		if (Stage > 8 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + 127, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Small variant: any stage above 0, drawn 63 above TargetY.
	/// </summary>
	public void DrawSmall(UiPainter painter)
	{
		if (Stage > 0 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + -63, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Only forwards the object to Pool.PushEntry; its own fields are left as they are.
	/// </summary>
	public static void RemoveFromField(Enemy enemy)
	{
		Pool.PushEntry(enemy);
	}

	/// <summary>
	/// Medium variant: stages above 5, drawn 105 below TargetY.
	/// </summary>
	public void DrawMedium(UiPainter painter)
	{
		if (Stage > 5 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + 105, RecordKeys.FlagMaskFour);
		}
	}
}
