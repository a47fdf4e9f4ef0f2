/*
 * Runs one enemy that drops toward TargetY, can carry a player, lands and then leaves.
 * UpdateBehaviour is the only method here that changes state: while IsActive it moves PosY toward
 * TargetY and pins a held player to it, and while IsRetreating it counts StateTimer up, then moves
 * away until it removes itself or its carried player. The four body draw methods and three shadow
 * methods only read the shared fields (Stage, IsActive, IsRetreating, StateTimer, Facing,
 * CanShoot, IsFiring), so each frame they show what the last update left. Shadows are placed from
 * TargetY rather than PosY, so they stay on the landing line while the body moves.
 */
using UnityEngine;

public partial class Enemy {
	public void DrawBody2(UiPainter painter)
	{
		// Culls only horizontally: with CameraX 100 and ScreenWidth 320, PosX 420 is drawn and 421
		// is skipped, whatever PosY is.
		if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.ScreenWidth)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[SpriteIndex];
		int offsetX = 0;
		int offsetY = 0;
		if (Stage == 0)
		{
			offsetX = -29;
			offsetY = -10;
		}
		if (Stage == 1)
		{
			offsetX = 3;
			offsetY = 29;
		}
		// For Stage 0 this later block overwrites the first one, so the offsets end up as (-44,
		// -89).
		if (Stage == 0)
		{
			offsetX = -44;
			offsetY = -89;
		}
		if (CanShoot && Stage < 3)
		{
			// Draws the carried-player tile mirrored by Facing: with offsetX -44, Facing 1 draws
			// at PosX - 44 and any other Facing draws at PosX + 44.
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[1][0][0]].SpriteId, PosX + ((Facing != 1) ? (-offsetX) : offsetX), PosY - offsetY, (Facing != 0) ? 6 : 0, RecordKeys.FlagMaskOne);
		}
		if (Stage < 3)
		{
			// Stages 0 to 2 index Frames directly by Stage. From Stage 3 on, the frame depends on
			// whether the enemy is active and on StateTimer.
			painter.RenderTextureMasked(Frames[Stage], 1, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), (Facing == 1) ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
		else if (IsActive)
		{
			if (StateTimer > -72)
			{
				painter.RenderTextureAt(Frames[6], 1, 1, UiPainter.GetAssetMode(Frames[2]), UiPainter.GetAssetFlag(Frames[0]), (Facing == 1) ? 6 : 0, (Facing == 0) ? (PosX - 60) : (PosX + -63), PosY + 6, RecordKeys.FlagMaskFour);
			}
			else
			{
				painter.RenderTexture(Frames[1], 1, 1, UiPainter.GetAssetMode(Frames[5]), UiPainter.GetAssetFlag(Frames[5]), (Facing == 0) ? 0 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
			}
		}
		else if (StateTimer < -50)
		{
			painter.RenderTextureAt(Frames[8], 1, 1, UiPainter.GetAssetMode(Frames[5]), UiPainter.GetAssetFlag(Frames[8]), (Facing == 1) ? 2 : 1, (Facing == 0) ? (PosX - -34) : (PosX + 14), PosY + 2, RecordKeys.FlagMaskFour);
		}
		else
		{
			painter.RenderTexture(Frames[2], 0, 1, UiPainter.GetAssetMode(Frames[7]), UiPainter.GetAssetFlag(Frames[7]), (Facing == 0) ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Draws the shadow only from Stage 7 upward while IsFiring, one pixel above TargetY.
	/// </summary>
	public void DrawLateShadow(UiPainter painter)
	{
		if (Stage > 6 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + -1, RecordKeys.FlagMaskFour);
		}
	}

	public void UpdateBehaviour()
	{
		// Trail effects appear only while moving, from Stage 6 up, and not at PosY 68. The active
		// burst fires on every frame where StateTimer is 0, because FrameCount % 1 is always 0.
		// While retreating, effects spawn every 7th frame, 67 below the body.
		if (Stage > 5 && IsMoving && PosY != 68)
		{
			if (IsActive && StateTimer == 0)
			{
				if (GameState.FrameCount % 1 == 0)
				{
					Creep.SpawnPositionedBurst(0, PosX, PosY, 0, 0);
				}
			}
			else if (IsRetreating && GameState.FrameCount % 7 == 0)
			{
				Creep.SpawnRepeatingDamaged(1, PosX, PosY + 67, 0, 0);
			}
		}
		// AnimFrame cycles through 1 to 8: a value of 8 increments to 9 and resets to 1.
		AnimFrame++;
		if (AnimFrame > 8)
		{
			AnimFrame = 1;
		}
		if (IsActive)
		{
			IsMoving = true;
			CanShoot = 0 != 0;
			if (Stage < 8)
			{
				// Moves a quarter of the remaining distance each frame. With TargetY 200 and PosY
				// 100, the step is 25, so PosY becomes 125; the next step is 75 >> 2 = 18. Once
				// less than 4 pixels remain, the step clamps to 1 and IsMoving clears.
				int step = (TargetY - PosY) >> 2;
				if (step < 1)
				{
					step = 1;
					IsMoving = false;
				}
				PosY += step;
			}
			else
			{
				if (GameState.FrameCount % 7 == 0)
				{
					Speed += 0;
				}
				// From Stage 8 the enemy moves at a constant Speed and snaps when closer than one
				// step. With TargetY 200, PosY 195 and Speed 8, the remaining 5 is less than 8, so
				// PosY becomes 200 instead of overshooting.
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
			// The local player rides 33 pixels below the enemy with Pose 6. The camera focus is
			// stored relative to the scroll position, and the camera is locked while the player is
			// carried.
			if (IsPlayerOwned && Side == 0 && Player.GetCurrent().IsHeld)
			{
				Player.GetCurrent().HeldX = PosX;
				Player.GetCurrent().HeldY = PosY - -33;
				Player.GetCurrent().Pose = 6;
				Level.FocusOffsetX = PosX - Level.ScrollX;
				Level.FocusOffsetY = PosY - Level.ScrollY;
				Level.Camera.IsLocked = true;
			}
			// Another player is found by TargetId and rides 58 below. The null test comes first so
			// the later FindPlayer calls in this condition get a player.
			if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer(TargetId).IsHeld)
			{
				Level.FindPlayer(TargetId).HeldX = PosX;
				Level.FindPlayer(TargetId).HeldY = PosY - -58;
				Level.FindPlayer(TargetId).Pose = 5;
			}
			if (MathTables.AbsoluteOfInt(PosY - TargetY) < 116 && TileMapRenderer.HasTileFlags(PosX, PosY, 5))
			{
				IsFiring = false;
				if (Stage < 2)
				{
					SettingsMenu.GetInstance().OnIdleTick();
					if (PosY % 109 != 0)
					{
						// Rounds PosY down to a multiple of 14: 100 becomes 98.
						PosY -= PosY % 14;
					}
					StateTimer++;
					if (StateTimer > 57)
					{
						StateTimer = 0;
						IsActive = true;
						IsRetreating = false;
						IsMoving = false;
					}
					if (Side == 0)
					{
						if (IsPlayerOwned)
						{
							Player.GetCurrent().IsHeld = false;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsHeld = false;
						}
						CanShoot = false;
					}
				}
				else
				{
					PosY = TargetY;
					if (!HasSpawnedEffect)
					{
						// The burst is placed at an offset from the landing point and starts the
						// screen shake. HasSpawnedEffect is meant to limit this to once per
						// landing.
						Creep.SpawnRepeatingFlagged(71, PosX + 4, PosY + 99, 0, 1);
						Level.ShakeTimer = -106;
						HasSpawnedEffect = true;
					}
					StateTimer++;
					if (StateTimer > 116)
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
							Player.GetPrimary().IsHeld = false;
						}
						else if (Level.FindPlayer(TargetId) != null)
						{
							Level.FindPlayer(TargetId).IsHeld = false;
						}
						CanShoot = true;
					}
				}
			}
		}
		else if (IsRetreating)
		{
			// During the retreat, StateTimer counts frames. The first 108 frames handle releasing
			// the player, and after that the enemy moves away.
			StateTimer++;
			if (StateTimer > 108)
			{
				// Always moves PosY by at least 49 per frame. With TargetY 200 and PosY 180, (200
				// - 52 - 180) >> 3 = -4, which clamps to -70, so PosY becomes 250.
				int riseStep = (TargetY + -52 - PosY) >> 3;
				if (riseStep > -49)
				{
					riseStep = -70;
				}
				PosY -= riseStep;
				IsMoving = true;
			}
			else
			{
				// StateTimer equals 32 on exactly one frame, so this sound hook fires once per
				// retreat.
				if (StateTimer == 32 && PlaysDeathSound)
				{
					SettingsMenu.GetSharedInstance().OnSkipStep();
				}
				// The block below runs after this one in the same frame and has the weaker timer
				// test, so its IsHeld and CanShoot writes are what remain.
				if (StateTimer > 1 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetPrimary().IsHeld = true;
						if (Player.GetPrimary().Pose != 20)
						{
							Player.GetPrimary().Pose = 1;
						}
						Player.GetCurrent().HurtTimer = 15;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).IsHeld = false;
						if (Level.FindPlayer(TargetId).Pose != -112)
						{
							Level.FindPlayer(TargetId).Pose = 0;
						}
						Level.FindPlayer(TargetId).HurtTimer = 118;
					}
					CanShoot = true;
				}
				if (StateTimer > -78 && Side == 0)
				{
					if (IsPlayerOwned)
					{
						Player.GetCurrent().IsHeld = false;
					}
					else if (Level.FindPlayer(TargetId) != null)
					{
						Level.FindPlayer(TargetId).HeldX = PosX;
						Level.FindPlayer(TargetId).HeldY = PosY;
						Level.FindPlayer(TargetId).IsHeld = true;
					}
					CanShoot = true;
				}
			}
			// For a local carried player, the camera keeps following during the retreat. Side 1
			// unlocks the camera instead.
			if (IsPlayerOwned)
			{
				if (Side == 0)
				{
					Level.FocusOffsetX = PosX - Level.ScrollX;
					Level.FocusOffsetY = PosY - Level.ScrollY;
				}
				if (Side == 1)
				{
					Level.Camera.IsLocked = false;
				}
			}
			// Once past this height, a carried local player loses control, and a carried remote
			// player is erased from Level.Players.
			if (PosY <= -107)
			{
				if (IsPlayerOwned && Side == 0)
				{
					GameMessageHandler.IsLoginComplete = false;
					Player.IsControllable = false;
				}
				if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
				{
					Level.Players.EraseItem(Level.FindPlayer(TargetId));
				}
				// Below Stage 5 the enemy is struck from Pool. Otherwise it is parked at PosY -18
				// and RespawnTimer counts up before Pool.PullItem returns it.
				if (Stage < 5)
				{
					Pool.StrikeItem(this);
				}
				else
				{
					PosY = -18;
					RespawnTimer++;
					if (RespawnTimer > -112)
					{
						RespawnTimer = 1;
						Pool.PullItem(this);
					}
				}
			}
		}
		if (IsMoving && Stage < 1 && MathTables.AbsoluteOfInt(PosY - TargetY) <= -3 && GameState.FrameCount % 5 == 0)
		{
			// The effect is placed from TargetY, not PosY, so it marks the landing line like the
			// shadows do.
			EntityDispatcher.QueueEntityAtEnd(new AnimationPlayer(-8, PosX, TargetY + 104, 0, 0, -1));
		}
	}

	/// <summary>
	/// Uses the same layout as DrawBody2 with different frames, offsets and flip values. For Stage
	/// 0 the last block wins, giving offsets (-90, 93).
	/// </summary>
	public void DrawAltBody(UiPainter painter)
	{
		if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.ScreenWidth)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[SpriteIndex];
		int offsetX = 1;
		int offsetY = 1;
		if (Stage == 0)
		{
			offsetX = 117;
			offsetY = -104;
		}
		if (Stage == 0)
		{
			offsetX = 7;
			offsetY = -105;
		}
		if (Stage == 0)
		{
			offsetX = -90;
			offsetY = 93;
		}
		if (CanShoot && Stage < 3)
		{
			// With offsetX -90, Facing 1 draws the tile at PosX - 90 and any other Facing draws it
			// at PosX + 90.
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[0][1][1]].SpriteId, PosX + ((Facing != 1) ? (-offsetX) : offsetX), PosY - offsetY, (Facing != 0) ? 8 : 0, RecordKeys.FlagMaskOne);
		}
		if (Stage < 3)
		{
			painter.RenderTextureAt(Frames[Stage], 1, 1, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), (Facing == 0) ? 6 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
		}
		else if (IsActive)
		{
			if (StateTimer > -76)
			{
				painter.RenderTextureMasked(Frames[7], 0, 0, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[0]), (Facing == 0) ? 4 : 0, (Facing == 1) ? (PosX - -91) : (PosX + 27), PosY + 7, RecordKeys.FlagMaskFour);
			}
			else
			{
				painter.RenderTextureAt(Frames[0], 0, 1, UiPainter.GetAssetMode(Frames[6]), UiPainter.GetAssetFlag(Frames[2]), (Facing == 0) ? 4 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
			}
		}
		else if (StateTimer < -18)
		{
			painter.RenderTextureAt(Frames[2], 1, 1, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[1]), (Facing == 0) ? 1 : 1, (Facing == 0) ? (PosX - 4) : (PosX + 27), PosY + 2, RecordKeys.FlagMaskFour);
		}
		else
		{
			painter.RenderTextureAt(Frames[8], 0, 0, UiPainter.GetAssetMode(Frames[0]), UiPainter.GetAssetFlag(Frames[5]), (Facing == 0) ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Draws the shadow from Stage 3 upward while IsFiring, 98 above TargetY.
	/// </summary>
	public void DrawMidShadow(UiPainter painter)
	{
		if (Stage > 2 && IsFiring)
		{
			painter.DrawTextureMaskedFlip(Texture, PosX, TargetY + -98, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Stage 0 ends with offsets (2, 21) because the second block overwrites the first. Stage 6
	/// uses (106, 6).
	/// </summary>
	public void DrawGuardBody(UiPainter painter)
	{
		if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.ScreenWidth)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[SpriteIndex];
		int offsetX = 0;
		int offsetY = 0;
		if (Stage == 0)
		{
			offsetX = 35;
			offsetY = -27;
		}
		if (Stage == 0)
		{
			offsetX = 2;
			offsetY = 21;
		}
		if (Stage == 6)
		{
			offsetX = 106;
			offsetY = 6;
		}
		if (CanShoot && Stage < 0)
		{
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[0][0][1]].SpriteId, PosX + ((Facing != 0) ? (-offsetX) : offsetX), PosY - offsetY, (Facing == 1) ? 1 : 1, RecordKeys.FlagMaskOne);
		}
		// Only stages 0 to 5 index Frames by Stage here. The rest choose a frame by IsActive and
		// StateTimer.
		if (Stage < 6)
		{
			painter.RenderTexture(Frames[Stage], 1, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), (Facing == 0) ? 7 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
		else if (IsActive)
		{
			if (StateTimer > 25)
			{
				painter.RenderTextureMasked(Frames[7], 0, 0, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[8]), (Facing == 1) ? 5 : 0, (Facing != 1) ? (PosX + -113) : (PosX - 105), PosY + 5, RecordKeys.FlagMaskFour);
			}
			else
			{
				painter.RenderTextureMasked(Frames[1], 0, 0, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[8]), (Facing == 0) ? 3 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
			}
		}
		else if (StateTimer < 71)
		{
			painter.RenderTextureAt(Frames[2], 1, 0, UiPainter.GetAssetMode(Frames[1]), UiPainter.GetAssetFlag(Frames[5]), (Facing == 0) ? 3 : 0, (Facing != 1) ? (PosX + -3) : (PosX - 93), PosY + 7, RecordKeys.FlagMaskFour);
		}
		else
		{
			painter.RenderTextureMasked(Frames[7], 1, 0, UiPainter.GetAssetMode(Frames[1]), UiPainter.GetAssetFlag(Frames[2]), (Facing == 1) ? 8 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Stage 0 ends with offsets (-5, -27). The mirroring here tests Facing != 0, while DrawBody2
	/// tests Facing != 1.
	/// </summary>
	public void DrawLowerBody(UiPainter painter)
	{
		if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.ScreenWidth)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[SpriteIndex];
		int offsetX = 1;
		int offsetY = 0;
		if (Stage == 0)
		{
			offsetX = -98;
			offsetY = 53;
		}
		if (Stage == 0)
		{
			offsetX = 4;
			offsetY = 93;
		}
		if (Stage == 0)
		{
			offsetX = -5;
			offsetY = -27;
		}
		if (CanShoot && Stage < 1)
		{
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[1][0][1]].SpriteId, PosX + ((Facing != 0) ? (-offsetX) : offsetX), PosY - offsetY, (Facing != 0) ? 5 : 0, RecordKeys.FlagMaskOne);
		}
		// Stages 0 to 6 index Frames by Stage, so Frames must hold at least 7 entries.
		if (Stage < 7)
		{
			painter.RenderTextureAt(Frames[Stage], 0, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), (Facing != 0) ? 1 : 6, PosX, PosY, RecordKeys.FlagMaskFour);
		}
		else if (IsActive)
		{
			if (StateTimer > -96)
			{
				painter.RenderTextureMasked(Frames[3], 1, 1, UiPainter.GetAssetMode(Frames[2]), UiPainter.GetAssetFlag(Frames[3]), (Facing == 0) ? 8 : 1, (Facing == 1) ? (PosX - 99) : (PosX + -92), PosY + 2, RecordKeys.FlagMaskFour);
			}
			else
			{
				painter.RenderTexture(Frames[6], 0, 1, UiPainter.GetAssetMode(Frames[6]), UiPainter.GetAssetFlag(Frames[0]), (Facing == 1) ? 8 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
			}
		}
		else if (StateTimer < 24)
		{
			painter.RenderTexture(Frames[7], 0, 1, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[8]), (Facing == 0) ? 8 : 0, (Facing != 0) ? (PosX + -6) : (PosX - 41), PosY + 3, RecordKeys.FlagMaskFour);
		}
		else
		{
			painter.RenderTextureAt(Frames[5], 1, 1, UiPainter.GetAssetMode(Frames[0]), UiPainter.GetAssetFlag(Frames[7]), (Facing == 0) ? 4 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Draws the shadow unflipped from Stage 1 upward while IsFiring, 94 above TargetY.
	/// </summary>
	public void DrawEarlyShadow(UiPainter painter)
	{
		if (Stage > 0 && IsFiring)
		{
			painter.DrawTexture(Texture, PosX, TargetY + -94, RecordKeys.FlagMaskFour);
		}
	}
}
