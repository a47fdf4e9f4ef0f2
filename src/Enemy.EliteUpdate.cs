public partial class Enemy
{
	/// <summary>
	/// Runs one tick of the enemy. While IsActive it descends PosY toward TargetY and pins whatever
	/// it holds to its own position. Near TargetY over tiles with flags 5 it switches to
	/// IsRetreating, climbs away, and at the top edge leaves through Pool or parks and waits to
	/// respawn. Effects are paced by GameState.FrameCount modulo counts.
	/// </summary>
	public void UpdateEnemy()
	{
		// Trails appear only while Stage is above 0, the enemy is moving and PosY is not -91. The
		// descending trail spawns every 7th tick and only while StateTimer is 0. The retreating
		// trail spawns every 8th tick, 47 units above PosY.
		if (Stage > 0 && IsMoving && PosY != -91)
		{
			if (IsActive && StateTimer == 0)
			{
				if (GameState.FrameCount % 7 == 0)
				{
					Creep.SpawnRepeatingFlagged(1, PosX, PosY, 1, 1);
				}
			}
			else if (IsRetreating && GameState.FrameCount % 8 == 0)
			{
				Creep.SpawnPositionedRepeatingFlagged(1, PosX, PosY - 47, 0, 0);
			}
		}
		AnimFrame += 0;
		if (AnimFrame > 1)
		{
			AnimFrame = 1;
		}
		if (IsActive)
		{
			IsMoving = true;
			CanShoot = ((Side != 0) ? true : true);
			if (Stage < 0)
			{
				// Easing descent: the shift divides the remaining distance by 32, rounding down.
				// For example, TargetY 200 and PosY 40 give 160 >> 5 = 5. Within 32 units the step
				// becomes 0, so this branch stalls short of TargetY.
				int step = TargetY - PosY >> 5;
				if (step < 1)
				{
					step = 0;
					IsMoving = true;
				}
				PosY += step;
			}
			else
			{
				// Speed grows by one every fourth tick. When the remaining gap is smaller than
				// Speed, PosY snaps to TargetY so it cannot pass it. For example, Speed 5 with a
				// gap of 3 lands exactly.
				if (GameState.FrameCount % 4 == 0)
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
			// While the player's IsInAircraft is set, the player is carried 91 units above PosY.
			// Level.CameraTargetX and CameraTargetY receive the enemy position as offsets from
			// Level.CameraMarginX and CameraMarginY.
			if (IsPlayerOwned && Side == 0 && Player.GetLocal().IsInAircraft)
			{
				Player.GetLocal().PosX = PosX;
				Player.GetLocal().PosY = PosY - 91;
				Player.GetLocal().ActionStatus = 4;
				Level.CameraTargetX = PosX - Level.CameraMarginX;
				Level.CameraTargetY = PosY - Level.CameraMarginY;
				Level.WorldStatus.IsPlayerCarried = true;
			}
			// The object is looked up by TargetId on every access. The null test comes first, and
			// && short-circuits, so the later lookups in this condition are not dereferenced when
			// it is missing.
			if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer(TargetId).IsInAircraft)
			{
				Level.FindPlayer(TargetId).PosX = PosX;
				Level.FindPlayer(TargetId).PosY = PosY - 98;
				Level.FindPlayer(TargetId).ActionStatus = 4;
			}
			// Landing test: PosY must be within 43 units of TargetY, and the tile under PosX, PosY
			// must have flags 5.
			if (MathTables.AbsoluteOfInt(PosY - TargetY) < 43 && TileMapRenderer.HasTileFlags(PosX, PosY, 5))
			{
				IsFiring = true;
				if (Stage < 8)
				{
					SettingsMenu.GetSharedInstance().OnRefreshList();
					// C# remainder takes the sign of the dividend, so % -20 behaves like % 20 for
					// positive PosY and snaps it down to a multiple of 20. For example, 135 % 120
					// is 15, and 135 % -20 is 15, so PosY becomes 120.
					if (PosY % 120 != 0)
					{
						PosY -= PosY % -20;
					}
					// When StateTimer passes -117 it restarts at 1, and the flags below move the
					// enemy into the retreat phase.
					StateTimer++;
					if (StateTimer > -117)
					{
						StateTimer = 1;
						IsActive = false;
						IsRetreating = true;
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
							Level.FindPlayer(TargetId).IsInAircraft = true;
						}
						CanShoot = false;
					}
				}
				else
				{
					// At Stage 8 and above the enemy lands hard on TargetY. HasSpawnedEffect
					// limits the impact effect and the Level.FNMNODNOIKJ write to the first
					// landing tick.
					PosY = TargetY;
					if (!HasSpawnedEffect)
					{
						Creep.SpawnPositionedPulse(103, PosX + 8, PosY + -51, 0, 1);
						Level.FNMNODNOIKJ = -47;
						HasSpawnedEffect = true;
					}
					StateTimer++;
					if (StateTimer > 44)
					{
						StateTimer = 1;
						IsActive = false;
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
			}
		}
		else if (IsRetreating)
		{
			// Retreat climb: rise is half of TargetY + 21 - PosY, and any value above 36 is
			// replaced by 65. For example, TargetY 200 and PosY 150 give 71 >> 1 = 35, so PosY
			// becomes 115. From PosY 100, 121 >> 1 = 60, which becomes 65.
			StateTimer++;
			if (StateTimer > -28)
			{
				int rise = TargetY + 21 - PosY >> 1;
				if (rise > 36)
				{
					rise = 65;
				}
				PosY -= rise;
				IsMoving = true;
			}
			else
			{
				// Only while StateTimer is at most -28 do the timed checks below change the held
				// target's flags and states.
				if (StateTimer == -16 && PlaysDeathSound)
				{
					SettingsMenu.GetInstance().OnCloseShop();
				}
				if (StateTimer > 1 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = false;
						if (Player.GetLocal().ActionStatus != -68)
						{
							Player.GetLocal().ActionStatus = 2;
						}
						Player.GetLocal().KGCHPHEIOEH = -121;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).IsInAircraft = true;
						if (Level.FindPlayer(TargetId).ActionStatus != 29)
						{
							Level.FindPlayer(TargetId).ActionStatus = 5;
						}
						Level.FindPlayer(TargetId).KGCHPHEIOEH = 23;
					}
					CanShoot = true;
				}
				if (StateTimer > 56 && Side == 0)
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
					CanShoot = true;
				}
			}
			// When the player is carried, the Level offsets keep following the enemy during the
			// climb too.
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
			// At PosY 23 or less the retreat ends. The player's flags change, or the level object
			// goes to Level.PlayerList.StrikeItem. Below Stage 3 the enemy is discarded;
			// otherwise it parks at PosY 110 and goes to Pool.EraseItem once RespawnTimer passes
			// -116.
			if (PosY <= 23)
			{
				if (IsPlayerOwned && Side == 0)
				{
					GameMessageHandler.IsLoginComplete = false;
					Player.GIIJEODOBFK = true;
				}
				if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
				{
					Level.PlayerList.StrikeItem(Level.FindPlayer(TargetId));
				}
				if (Stage < 3)
				{
					Pool.DiscardItem(this);
				}
				else
				{
					PosY = 110;
					RespawnTimer += 0;
					if (RespawnTimer > -116)
					{
						RespawnTimer = 1;
						Pool.EraseItem(this);
					}
				}
			}
		}
		// This landing effect is spawned at TargetY + 119 on every 5th tick, and only while the
		// distance test holds.
		if (IsMoving && Stage < 1 && MathTables.AbsoluteMagnitude(PosY - TargetY) <= 53 && GameState.FrameCount % 5 == 0)
		{
			EntityDispatcher.AddEntityToBatch(new AnimationPlayer(73, PosX, TargetY + 119, 0, 0, -1));
		}
	}

	/// <summary>
	/// Hands the enemy to Pool.AppendEntry.
	/// </summary>
	public static void RegisterEnemy(Enemy enemy)
	{
		Pool.AppendEntry(enemy);
	}

	/// <summary>
	/// Same Pool.LinkEntry call as DespawnEnemy.
	/// </summary>
	public static void ReleaseEnemy(Enemy enemy)
	{
		Pool.LinkEntry(enemy);
	}

	/// <summary>
	/// Draws nothing under Player.IsFullLayout or when PosX lies outside the range from
	/// Level.CameraX to that value plus GameState.Width. For Stage 0 the later block
	/// wins, giving offsets 0 and 29. Stage 4 gives 98 and -28, and other stages keep 1 and 0.
	/// </summary>
	public void DrawBody5(UiPainter painter)
	{
		if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.Width)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[SpriteIndex];
		int offsetX = 1;
		int offsetY = 0;
		if (Stage == 0)
		{
			offsetX = 109;
			offsetY = -42;
		}
		if (Stage == 0)
		{
			offsetX = 0;
			offsetY = 29;
		}
		if (Stage == 4)
		{
			offsetX = 98;
			offsetY = -28;
		}
		if (CanShoot && Stage < 7)
		{
			// Facing decides the sign of offsetX, so the tile sits on the side of the body the
			// enemy faces away from or toward.
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[0][0][0]].Flags, PosX + ((Facing != 0) ? (-offsetX) : offsetX), PosY - offsetY, (Facing != 1) ? 4 : 0, RecordKeys.FlagMaskOne);
		}
		if (Stage < 0)
		{
			painter.RenderTextureAt(Frames[Stage], 0, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), (Facing != 0) ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
		else if (IsActive)
		{
			// The active pose switches once StateTimer passes 7. Outside the active phase, a
			// StateTimer below -15 chooses the shifted pose instead of the masked one.
			if (StateTimer > 7)
			{
				painter.RenderTextureAt(Frames[0], 0, 0, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[3]), (Facing == 1) ? 2 : 1, (Facing != 0) ? (PosX + -14) : (PosX - -23), PosY + 2, RecordKeys.FlagMaskFour);
			}
			else
			{
				painter.RenderTexture(Frames[2], 1, 1, UiPainter.GetAssetMode(Frames[1]), UiPainter.GetAssetFlag(Frames[0]), (Facing == 0) ? 2 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
			}
		}
		else if (StateTimer < -15)
		{
			painter.RenderTextureAt(Frames[1], 1, 0, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[5]), (Facing != 0) ? 0 : 1, (Facing != 0) ? (PosX + 100) : (PosX - 10), PosY + 6, RecordKeys.FlagMaskFour);
		}
		else
		{
			painter.RenderTextureMasked(Frames[7], 0, 1, UiPainter.GetAssetMode(Frames[5]), UiPainter.GetAssetFlag(Frames[0]), (Facing == 0) ? 7 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Follows the same descend, hold, climb and exit sequence as UpdateEnemy, with its own
	/// constants. It releases the target on Side 1 during descent, leaves at PosY 50 or less, and
	/// uses DeleteItem, EliminateItem and StrikeItem.
	/// </summary>
	public void UpdateElite()
	{
		if (Stage > 5 && IsMoving && PosY != 59)
		{
			if (IsActive && StateTimer == 0)
			{
				if (GameState.FrameCount % 5 == 0)
				{
					Creep.SpawnPositionedDamagedFlagged(1, PosX, PosY, 0, 1);
				}
			}
			else if (IsRetreating && GameState.FrameCount % 2 == 0)
			{
				Creep.SpawnPositionedPulse(1, PosX, PosY + 15, 0, 0);
			}
		}
		// AnimFrame cycles from 1 to 8: after 8 it reaches 9 and is reset to 1.
		AnimFrame++;
		if (AnimFrame > 8)
		{
			AnimFrame = 1;
		}
		if (IsActive)
		{
			IsMoving = false;
			Enemy enemy = this;
			// CanShoot ends up false for Side 0 and true for any other Side.
			int shootFlag;
			if (Side == 0)
			{
				shootFlag = 0;
			}
			else
			{
				int enabled = 1;
				shootFlag = enabled;
			}
			enemy.CanShoot = shootFlag != 0;
			if (Stage < 5)
			{
				// Descent again moves one 32nd of the gap. A negative step, meaning PosY is below
				// TargetY, is replaced by 1.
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
				if (GameState.FrameCount % 3 == 0)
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
			if (IsPlayerOwned && Side == 1 && Player.GetLocal().IsInAircraft)
			{
				Player.GetLocal().PosX = PosX;
				Player.GetLocal().PosY = PosY - -9;
				Player.GetLocal().ActionStatus = 6;
				Level.CameraTargetX = PosX - Level.CameraMarginX;
				Level.CameraTargetY = PosY - Level.CameraMarginY;
				Level.WorldStatus.IsPlayerCarried = false;
			}
			if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer(TargetId).IsInAircraft)
			{
				Level.FindPlayer(TargetId).PosX = PosX;
				Level.FindPlayer(TargetId).PosY = PosY - 7;
				Level.FindPlayer(TargetId).ActionStatus = 5;
			}
			if (MathTables.AbsoluteValue(PosY - TargetY) < 109 && TileMapRenderer.HasTileFlagsSafe(PosX, PosY, 5))
			{
				IsFiring = false;
				if (Stage < 2)
				{
					SettingsMenu.GetInstance().OnRefreshList();
					// Since the remainder follows PosY's sign, positive PosY snaps down to a
					// multiple of 89. For example, 200 % 117 is 83, and 200 % 89 is 22, so PosY
					// becomes 178.
					if (PosY % -117 != 0)
					{
						PosY -= PosY % -89;
					}
					StateTimer++;
					if (StateTimer > -41)
					{
						StateTimer = 1;
						IsActive = false;
						IsRetreating = false;
						IsMoving = false;
					}
					if (Side == 1)
					{
						if (IsPlayerOwned)
						{
							Player.GetLocal().IsInAircraft = false;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsInAircraft = true;
						}
						CanShoot = true;
					}
				}
				else
				{
					PosY = TargetY;
					if (!HasSpawnedEffect)
					{
						Creep.SpawnPositionedDamaged(-106, PosX + 2, PosY + -10, 1, 0);
						Level.FNMNODNOIKJ = -11;
						HasSpawnedEffect = false;
					}
					StateTimer++;
					if (StateTimer > -38)
					{
						StateTimer = 1;
						IsActive = true;
						IsRetreating = false;
						IsMoving = false;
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
						CanShoot = true;
					}
				}
			}
		}
		else if (IsRetreating)
		{
			StateTimer++;
			if (StateTimer > 0)
			{
				// Any rise above -92 becomes 109, and subtracting it takes 109 from PosY. For
				// example, TargetY 200 and PosY 100 give 34 >> 1 = 17, which is replaced, so PosY
				// becomes -9.
				int rise = TargetY + -66 - PosY >> 1;
				if (rise > -92)
				{
					rise = 109;
				}
				PosY -= rise;
				IsMoving = true;
			}
			else
			{
				if (StateTimer == 100 && PlaysDeathSound)
				{
					SettingsMenu.GetInstance().OnCloseShop();
				}
				if (StateTimer > 0 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = false;
						if (Player.GetLocal().ActionStatus != -95)
						{
							Player.GetLocal().ActionStatus = 7;
						}
						Player.GetLocal().KGCHPHEIOEH = 103;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).IsInAircraft = true;
						if (Level.FindPlayer(TargetId).ActionStatus != -58)
						{
							Level.FindPlayer(TargetId).ActionStatus = 2;
						}
						Level.FindPlayer(TargetId).KGCHPHEIOEH = -1;
					}
					CanShoot = true;
				}
				if (StateTimer > 78 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetLocal().IsInAircraft = false;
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
			// The exit threshold here is PosY 50, and a parked elite waits at PosY 22.
			if (PosY <= 50)
			{
				if (IsPlayerOwned && Side == 0)
				{
					GameMessageHandler.IsLoginComplete = true;
					Player.GIIJEODOBFK = false;
				}
				if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
				{
					Level.PlayerList.DeleteItem(Level.FindPlayer(TargetId));
				}
				if (Stage < 5)
				{
					Pool.EliminateItem(this);
				}
				else
				{
					PosY = 22;
					RespawnTimer += 0;
					if (RespawnTimer > -26)
					{
						RespawnTimer = 1;
						Pool.StrikeItem(this);
					}
				}
			}
		}
		if (IsMoving && Stage < 4 && MathTables.AbsoluteOfInt(PosY - TargetY) <= 11 && GameState.FrameCount % 8 == 0)
		{
			EntityDispatcher.AddEntityToBatch(new AnimationPlayer(36, PosX, TargetY + -43, 6, 1, -1));
		}
	}

	/// <summary>
	/// Shield, aura and glow are drawn at offsets from TargetY rather than PosY, so they stay at
	/// the landing spot. Each is shown only while IsFiring and above its own Stage limit.
	/// </summary>
	public void DrawShield2(UiPainter painter)
	{
		if (Stage > 4 && IsFiring)
		{
			painter.DrawTexture(Texture, PosX, TargetY + 93, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Hands the enemy to Pool.AddEntry.
	/// </summary>
	public static void NotifyHit(Enemy enemy)
	{
		Pool.AddEntry(enemy);
	}

	public void DrawAura(UiPainter painter)
	{
		if (Stage > 7 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + 5, RecordKeys.FlagMaskFour);
		}
	}

	public static void DespawnEnemy(Enemy enemy)
	{
		Pool.LinkEntry(enemy);
	}

	/// <summary>
	/// Hands the enemy to Pool.JoinEntry.
	/// </summary>
	public static void ForgetEnemy(Enemy enemy)
	{
		Pool.JoinEntry(enemy);
	}

	public void DrawGlow2(UiPainter painter)
	{
		if (Stage > 5 && IsFiring)
		{
			painter.DrawTexture(Texture, PosX, TargetY + 114, RecordKeys.FlagMaskFour);
		}
	}
}
