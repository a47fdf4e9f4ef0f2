/*
 * Runs the per-frame movement and drawing for an enemy that drops toward TargetY and later rises
 * away again. It can carry either the local player (when IsPlayerOwned) or a remote player found
 * through TargetId. UpdateAi and UpdateBoss are two tunings of one state machine: IsActive is the
 * descending phase, IsRetreating is the lift-off phase, StateTimer counts frames within a phase,
 * and Side picks which carried-player branch applies. While the enemy moves, the rider's position
 * and the camera are pinned to it each frame. Once it rises past a top threshold it leaves the
 * shared Enemy.Pool, and the draw methods read the same fields to choose sprites.
 */
using UnityEngine;

public partial class Enemy
{
	/// <summary>
	/// Meant to be called once per frame. It runs in a fixed order: trail effects, then the
	/// animation counter, then either descent or lift-off, and finally the landing dust check
	/// against the position just computed.
	/// </summary>
	public void UpdateAi()
	{
		int num = 0;
		// Trail effects run only while the enemy is moving and away from the PosY sentinel. On the
		// first descent frame (StateTimer 0) a damaged-style effect spawns every second frame.
		if (this.Stage > 0 && this.IsMoving && this.PosY != -85)
		{
			if (this.IsActive && this.StateTimer == 0)
			{
				if (GameState.FrameCount % 2 == 0)
				{
					Creep.SpawnRepeatingDamaged(1, this.PosX, this.PosY, 0, 0);
				}
			}
			else if (this.IsRetreating && GameState.FrameCount % (2 + num + 2) == 0)
			{
				Creep.SpawnPositionedDamagedFlagged(1, this.PosX, this.PosY + -81, 1, 0);
			}
		}
		this.AnimFrame++;
		// num is 0 here, so the wrap limit is 2+0+2: AnimFrame goes back to 1 once it passes 4.
		if (this.AnimFrame > 2 + num + 2)
		{
			this.AnimFrame = 1;
		}
		if (this.IsActive)
		{
			this.IsMoving = true;
			this.CanShoot = true;
			if (this.Stage < 6)
			{
				// Stages below 6 ease toward the target by one 32nd of the remaining gap each
				// frame. For example, TargetY 400 and PosY 80 give 320>>5 = 10 pixels. A gap under
				// 32 yields a step of 0 while IsMoving stays set, and a negative gap clears
				// IsMoving.
				int num2 = this.TargetY - this.PosY >> 5;
				if (num2 < 0)
				{
					num2 = 0;
					this.IsMoving = false;
				}
				this.PosY += num2;
			}
			else
			{
				// Stage 6 and above accelerate instead: Speed grows by one every fourth frame.
				// PosY snaps to TargetY once the remaining gap is smaller than one step, so it
				// cannot pass the target.
				if (GameState.FrameCount % (2 + num + 2) == 0)
				{
					this.Speed++;
				}
				if (this.TargetY - this.PosY < this.Speed)
				{
					this.PosY = this.TargetY;
					this.IsMoving = false;
				}
				else
				{
					this.PosY += this.Speed;
				}
			}
			// Owned, Side 0 rider: the local player is held at the enemy's x and 30 pixels above
			// it. The camera is placed directly from the enemy position minus the level offsets,
			// with camera following switched off.
			if (this.IsPlayerOwned && this.Side == 0 && Player.GetMainPlayer().IsAttached)
			{
				Player.GetLocalPlayer().PosX = this.PosX;
				Player.GetLocalPlayer().PosY = this.PosY - 30;
				Player.GetMainPlayer().State = 1;
				Level.CameraX = this.PosX - Level.CameraOffsetX;
				Level.CameraY = this.PosY - Level.CameraOffsetY;
				Level.Camera.IsFollowing = false;
			}
			// FindRemotePlayer is looked up again for every access. The leading null check is what
			// guards the later calls, and the remote rider is held 37 pixels above with State 2.
			if (Level.FindRemotePlayer(this.TargetId) != null && !this.IsPlayerOwned && this.Side == 0 && Level.FindRemotePlayer(this.TargetId).IsAttached)
			{
				Level.FindRemotePlayer(this.TargetId).PosX = this.PosX;
				Level.FindRemotePlayer(this.TargetId).PosY = this.PosY - 37;
				Level.FindRemotePlayer(this.TargetId).State = 2;
			}
			// Landing requires both the distance test against TargetY and tile flags 6 at the
			// enemy's own position.
			if (MathTables.AbsoluteMagnitude(this.PosY - this.TargetY) < 125 && TileMapRenderer.HasTileFlagsSafe(this.PosX, this.PosY, 6))
			{
				this.IsFiring = false;
				if (this.Stage < 5)
				{
					SettingsMenu.GetSharedInstance().OnIdleTick();
					if (this.PosY % 64 != 0)
					{
						this.PosY -= this.PosY % 57;
					}
					this.StateTimer++;
					if (this.StateTimer > 30)
					{
						this.StateTimer = 0;
						this.IsActive = true;
						this.IsRetreating = true;
						this.IsMoving = true;
					}
					// On Side 1 the rider is attached: the main player if owned, otherwise the
					// remote player by TargetId. Shooting is disabled meanwhile.
					if (this.Side == 1)
					{
						if (this.IsPlayerOwned)
						{
							Player.GetMainPlayer().IsAttached = true;
						}
						else if (Level.FindRemotePlayer(this.TargetId) != null)
						{
							Level.FindRemotePlayer(this.TargetId).IsAttached = true;
						}
						this.CanShoot = false;
					}
				}
				else
				{
					// Higher stages snap exactly onto TargetY. HasSpawnedEffect lets the impact
					// effect and screen shake fire only once, however many frames the enemy stays
					// in this branch.
					this.PosY = this.TargetY;
					if (!this.HasSpawnedEffect)
					{
						Creep.SpawnPositionedFlagged(-101, this.PosX + 3, this.PosY + 63, 0, 0);
						Level.ShakeTimer = -31;
						this.HasSpawnedEffect = true;
					}
					this.StateTimer++;
					// After more than 34 frames on the ground the active phase ends, with both
					// IsActive and IsRetreating cleared.
					if (this.StateTimer > 34)
					{
						this.StateTimer = 0;
						this.IsActive = false;
						this.IsRetreating = false;
						this.IsMoving = true;
					}
					if (this.Side == 1)
					{
						if (this.IsPlayerOwned)
						{
							Player.GetMainPlayer().IsAttached = false;
						}
						else if (Level.FindRemotePlayer(this.TargetId) != null)
						{
							Level.FindRemotePlayer(this.TargetId).IsAttached = false;
						}
						this.CanShoot = false;
					}
				}
			}
		}
		else if (this.IsRetreating)
		{
			this.StateTimer++;
			if (this.StateTimer > 61)
			{
				// Lift-off step is one 128th of (TargetY+71-PosY), capped by replacing anything
				// above 118 with 113. For example, TargetY 500 and PosY 400 give 171>>7 = 1 pixel
				// upward.
				int num3 = this.TargetY + 71 - this.PosY >> 7;
				if (num3 > 118)
				{
					num3 = 113;
				}
				this.PosY -= num3;
				this.IsMoving = false;
			}
			else
			{
				// At StateTimer 9 (-2+7+4), and only if PlaysDeathSound, the shared settings
				// menu's back handler is invoked.
				if (this.StateTimer == -2 + 7 + 4 && this.PlaysDeathSound)
				{
					SettingsMenu.GetInstance().OnBackPressed();
				}
				// Side 0 rider during lift-off: while StateTimer is positive the rider is attached
				// and given a state and a timer, unless it is already in the excluded state.
				// Shooting stops.
				if (this.StateTimer > 0 && this.Side == 0)
				{
					if (this.IsPlayerOwned)
					{
						Player.GetLocalPlayer().IsAttached = true;
						if (Player.GetLocalPlayer().State != -55)
						{
							Player.GetMainPlayer().State = 3;
						}
						Player.GetMainPlayer().StateTimer = 119;
					}
					else if (Level.FindRemotePlayer(this.TargetId) != null)
					{
						Level.FindRemotePlayer(this.TargetId).IsAttached = true;
						if (Level.FindRemotePlayer(this.TargetId).State != 91)
						{
							Level.FindRemotePlayer(this.TargetId).State = 0;
						}
						Level.FindRemotePlayer(this.TargetId).StateTimer = -36;
					}
					this.CanShoot = false;
				}
				// Past 80 frames (8+40+32) the local rider is released and shooting resumes. A
				// remote rider is moved onto the enemy and kept attached. The block above runs in
				// the same frame, so this one overrides it.
				if (this.StateTimer > 8 + 40 + 32 && this.Side == 0)
				{
					if (this.IsPlayerOwned)
					{
						Player.GetLocalPlayer().IsAttached = false;
					}
					else if (Level.FindRemotePlayer(this.TargetId) != null)
					{
						Level.FindRemotePlayer(this.TargetId).PosX = this.PosX;
						Level.FindRemotePlayer(this.TargetId).PosY = this.PosY;
						Level.FindRemotePlayer(this.TargetId).IsAttached = true;
					}
					this.CanShoot = true;
				}
			}
			// An owned enemy keeps the camera on itself for Side 0. For Side 1 it hands control
			// back to camera following.
			if (this.IsPlayerOwned)
			{
				if (this.Side == 0)
				{
					Level.CameraX = this.PosX - Level.CameraOffsetX;
					Level.CameraY = this.PosY - Level.CameraOffsetY;
				}
				if (this.Side == 1)
				{
					Level.Camera.IsFollowing = true;
				}
			}
			// Past the top edge: an owned Side 0 enemy sets the login flag and takes the player
			// out of the world, while a remote rider is erased from RemotePlayers. Stages below 2
			// leave the pool at once. Others are parked at PosY 100 and counted through
			// RespawnTimer before leaving.
			if (this.PosY <= -45)
			{
				if (this.IsPlayerOwned && this.Side == 0)
				{
					GameMessageHandler.IsLoginComplete = true;
					Player.IsInWorld = false;
				}
				if (!this.IsPlayerOwned && Level.FindRemotePlayer(this.TargetId) != null && this.Side == 0)
				{
					Level.RemotePlayers.EraseItem(Level.FindRemotePlayer(this.TargetId));
				}
				if (this.Stage < 2)
				{
					Enemy.Pool.StrikeItem(this);
				}
				else
				{
					this.PosY = 100;
					this.RespawnTimer++;
					if (this.RespawnTimer > 18)
					{
						this.RespawnTimer = 0;
						Enemy.Pool.StrikeItem(this);
					}
				}
			}
		}
		// While moving near the target (within 13 pixels), stages below 6 add a dust animation 88
		// pixels above TargetY every seventh frame.
		if (this.IsMoving && this.Stage < 6 && MathTables.AbsoluteMagnitude(this.PosY - this.TargetY) <= 13 && GameState.FrameCount % 7 == 0)
		{
			EntityDispatcher.AddEntity(new AnimationPlayer(-33, this.PosX, this.TargetY + -88, 3, 0, -1));
		}
	}

	/// <summary>
	/// Anchored to TargetY rather than PosY, so the shield stays at the landing spot. It is drawn
	/// flipped, and only for stages above 2 while IsFiring.
	/// </summary>
	public void DrawShield(UiPainter painter)
	{
		if (this.Stage > 2 && this.IsFiring)
		{
			painter.DrawTextureMaskedFlip(Enemy.Texture, this.PosX, this.TargetY + 63, RecordKeys.FlagMaskFour);
		}
	}

	/// <summary>
	/// Static wrapper over the shared Enemy.Pool. The update methods also take enemies out of that
	/// pool directly once they exit at the top.
	/// </summary>
	public static void RegisterCreature(Enemy enemy)
	{
		Enemy.Pool.IncludeEntry(enemy);
	}

	/// <summary>
	/// Same texture as the shield, drawn unflipped 14 pixels above TargetY, for any stage above 0
	/// while IsFiring.
	/// </summary>
	public void DrawEffect(UiPainter painter)
	{
		if (this.Stage > 0 && this.IsFiring)
		{
			painter.DrawTexture(Enemy.Texture, this.PosX, this.TargetY + -14, RecordKeys.FlagMaskFour);
		}
	}

	public static void UnregisterCreature(Enemy enemy)
	{
		Enemy.Pool.PostEntry(enemy);
	}

	/// <summary>
	/// Same state machine as UpdateAi with different thresholds, offsets and effects. Here IsMoving
	/// is cleared at the start of descent and set when the target is reached, the reverse of
	/// UpdateAi, and Side 1 is the carrying side during descent.
	/// </summary>
	public void UpdateBoss()
	{
		int num = 0;
		if (this.Stage > 6 && this.IsMoving && this.PosY != -43)
		{
			if (this.IsActive && this.StateTimer == 0)
			{
				if (GameState.FrameCount % 4 == 0)
				{
					Creep.SpawnPositionedRepeatingFlagged(0, this.PosX, this.PosY, 1, 1);
				}
			}
			else if (this.IsRetreating && GameState.FrameCount % (2 + num + 2) == 0)
			{
				Creep.SpawnPositionedDamaged(0, this.PosX, this.PosY + 72, 0, 1);
			}
		}
		this.AnimFrame++;
		if (this.AnimFrame > 3)
		{
			this.AnimFrame = 0;
		}
		if (this.IsActive)
		{
			this.IsMoving = false;
			this.CanShoot = true;
			if (this.Stage < 4)
			{
				// Stages below 4 halve the remaining gap each frame. For example, TargetY 300 and
				// PosY 100 move 100, then 50, then 25, until the step drops below 1 and IsMoving
				// is set.
				int num2 = this.TargetY - this.PosY >> 1;
				if (num2 < 1)
				{
					num2 = 0;
					this.IsMoving = true;
				}
				this.PosY += num2;
			}
			else
			{
				if (GameState.FrameCount % (2 + num + 2) == 0)
				{
					this.Speed++;
				}
				if (this.TargetY - this.PosY < this.Speed)
				{
					this.PosY = this.TargetY;
					this.IsMoving = true;
				}
				else
				{
					this.PosY += this.Speed;
				}
			}
			// The rider is placed below the enemy here: PosY - -35 is PosY+35 for the local player
			// and PosY+2 for a remote one. Camera following stays on.
			if (this.IsPlayerOwned && this.Side == 1 && Player.GetLocalPlayer().IsAttached)
			{
				Player.GetLocalPlayer().PosX = this.PosX;
				Player.GetMainPlayer().PosY = this.PosY - -35;
				Player.GetMainPlayer().State = 2;
				Level.CameraX = this.PosX - Level.CameraOffsetX;
				Level.CameraY = this.PosY - Level.CameraOffsetY;
				Level.Camera.IsFollowing = true;
			}
			if (Level.FindRemotePlayer(this.TargetId) != null && !this.IsPlayerOwned && this.Side == 1 && Level.FindRemotePlayer(this.TargetId).IsAttached)
			{
				Level.FindRemotePlayer(this.TargetId).PosX = this.PosX;
				Level.FindRemotePlayer(this.TargetId).PosY = this.PosY - -2;
				Level.FindRemotePlayer(this.TargetId).State = 3;
			}
			// The landing test here is a plain distance under 57 pixels combined with tile flag 7
			// from HasTileFlags.
			if (MathTables.AbsoluteOfInt(this.PosY - this.TargetY) < 57 && TileMapRenderer.HasTileFlags(this.PosX, this.PosY, 7))
			{
				this.IsFiring = true;
				if (this.Stage < 2)
				{
					SettingsMenu.GetSharedInstance().OnPurchaseCancelled();
					if (this.PosY % -62 != 0)
					{
						this.PosY -= this.PosY % -92;
					}
					this.StateTimer++;
					if (this.StateTimer > 117)
					{
						this.StateTimer = 1;
						this.IsActive = true;
						this.IsRetreating = false;
						this.IsMoving = false;
					}
					if (this.Side == 0)
					{
						if (this.IsPlayerOwned)
						{
							Player.GetMainPlayer().IsAttached = false;
						}
						else if (Level.FindRemotePlayer(this.TargetId) != null)
						{
							Level.FindRemotePlayer(this.TargetId).IsAttached = true;
						}
						this.CanShoot = true;
					}
				}
				else
				{
					// One-time impact effect and a ShakeTimer of 32, guarded by HasSpawnedEffect
					// as in UpdateAi.
					this.PosY = this.TargetY;
					if (!this.HasSpawnedEffect)
					{
						Creep.SpawnPositionedDamaged(-58, this.PosX + 8, this.PosY + -37, 1, 0);
						Level.ShakeTimer = 32;
						this.HasSpawnedEffect = true;
					}
					this.StateTimer++;
					if (this.StateTimer > -62)
					{
						this.StateTimer = 1;
						this.IsActive = false;
						this.IsRetreating = true;
						this.IsMoving = false;
					}
					if (this.Side == 1)
					{
						if (this.IsPlayerOwned)
						{
							Player.GetMainPlayer().IsAttached = true;
						}
						else if (Level.FindRemotePlayer(this.TargetId) != null)
						{
							Level.FindRemotePlayer(this.TargetId).IsAttached = true;
						}
						this.CanShoot = true;
					}
				}
			}
		}
		else if (this.IsRetreating)
		{
			this.StateTimer++;
			if (this.StateTimer > 125)
			{
				// Lift-off step is a quarter of (TargetY+11-PosY). Any value above -80 is replaced
				// with a fixed 19.
				int num3 = this.TargetY + 11 - this.PosY >> 2;
				if (num3 > -80)
				{
					num3 = 19;
				}
				this.PosY -= num3;
				this.IsMoving = false;
			}
			else
			{
				// At StateTimer 57 (48+9), and only if PlaysDeathSound, the settings menu's
				// close-shop hook fires.
				if (this.StateTimer == 48 + 9 && this.PlaysDeathSound)
				{
					SettingsMenu.GetInstance().OnCloseShop();
				}
				// Side 0 rider: detached while the timer is positive, then attached again past 33
				// frames. Both checks run in the same frame, so the later block wins.
				if (this.StateTimer > 0 && this.Side == 0)
				{
					if (this.IsPlayerOwned)
					{
						Player.GetLocalPlayer().IsAttached = false;
						if (Player.GetMainPlayer().State != -104)
						{
							Player.GetMainPlayer().State = 6;
						}
						Player.GetLocalPlayer().StateTimer = 83;
					}
					else if (Level.FindRemotePlayer(this.TargetId) != null)
					{
						Level.FindRemotePlayer(this.TargetId).IsAttached = false;
						if (Level.FindRemotePlayer(this.TargetId).State != 43)
						{
							Level.FindRemotePlayer(this.TargetId).State = 0;
						}
						Level.FindRemotePlayer(this.TargetId).StateTimer = -21;
					}
					this.CanShoot = false;
				}
				if (this.StateTimer > 33 && this.Side == 0)
				{
					if (this.IsPlayerOwned)
					{
						Player.GetMainPlayer().IsAttached = true;
					}
					else if (Level.FindRemotePlayer(this.TargetId) != null)
					{
						Level.FindRemotePlayer(this.TargetId).PosX = this.PosX;
						Level.FindRemotePlayer(this.TargetId).PosY = this.PosY;
						Level.FindRemotePlayer(this.TargetId).IsAttached = true;
					}
					this.CanShoot = false;
				}
			}
			if (this.IsPlayerOwned)
			{
				if (this.Side == 0)
				{
					Level.CameraX = this.PosX - Level.CameraOffsetX;
					Level.CameraY = this.PosY - Level.CameraOffsetY;
				}
				if (this.Side == 0)
				{
					Level.Camera.IsFollowing = false;
				}
			}
			// Exit threshold for this variant is PosY -102 or higher up. Owned Side 0 enemies set
			// both the login and in-world flags.
			if (this.PosY <= -102)
			{
				if (this.IsPlayerOwned && this.Side == 0)
				{
					GameMessageHandler.IsLoginComplete = true;
					Player.IsInWorld = true;
				}
				if (!this.IsPlayerOwned && Level.FindRemotePlayer(this.TargetId) != null && this.Side == 0)
				{
					Level.RemotePlayers.ExtractItem(Level.FindRemotePlayer(this.TargetId));
				}
				if (this.Stage < 0)
				{
					Enemy.Pool.ExtractItem(this);
				}
				else
				{
					this.PosY = 116;
					this.RespawnTimer++;
					if (this.RespawnTimer > 79)
					{
						this.RespawnTimer = 0;
						Enemy.Pool.EraseItem(this);
					}
				}
			}
		}
		// Landing dust for stages below 2. The animation is anchored 46 pixels above TargetY.
		if (this.IsMoving && this.Stage < 2 && MathTables.AbsoluteValue(this.PosY - this.TargetY) <= -35 && GameState.FrameCount % 1 == 0)
		{
			EntityDispatcher.AddEntity(new AnimationPlayer(-52, this.PosX, this.TargetY + -46, 6, 0, -1));
		}
	}

	public void DrawBody3(UiPainter painter)
	{
		// Skipped under the full layout, or when PosX lies outside the visible span from ViewX to
		// ViewX plus the screen width.
		if (Player.IsFullLayout || this.PosX < Level.ViewX || this.PosX > Level.ViewX + GameState.ScreenWidth)
		{
			return;
		}
		TileSet tileSet = Level.TileSets[this.SpriteIndex];
		int num = 0;
		int num2 = 0;
		// Stages 0–2 choose the rider sprite's offset pair: x mirrored by Facing and y above the
		// enemy. For example, stage 1 facing 1 draws the rider at PosX+7, PosY-55.
		if (this.Stage == 0)
		{
			num = 15;
			num2 = 40;
		}
		if (this.Stage == 1)
		{
			num = 7;
			num2 = 55;
		}
		if (this.Stage == 2)
		{
			num = 18;
			num2 = 52;
		}
		if (this.CanShoot && this.Stage < 3)
		{
			// The rider tile comes from the enemy's tile set via Player.Offsets[0][0][0]. It gets
			// flip flag 2 when not facing 1, while the body below flips when facing 1.
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[0][0][0]].ImageId, this.PosX + ((this.Facing != 1) ? (-num) : num), this.PosY - num2, (this.Facing != 1) ? 2 : 0, RecordKeys.FlagMaskOne);
		}
		// Stages under 3 draw their own frame Frames[Stage] and stop here.
		if (this.Stage < 3)
		{
			painter.RenderTexture(Enemy.Frames[this.Stage], 0, 0, UiPainter.GetAssetMode(Enemy.Frames[this.Stage]), UiPainter.GetAssetFlag(Enemy.Frames[this.Stage]), (this.Facing == 1) ? 2 : 0, this.PosX, this.PosY, RecordKeys.FlagMaskFour);
			return;
		}
		// Stage 3 and above alternate Frames[3] and Frames[4] by phase. Active enemies switch to
		// frame 4 after 10 frames (21-11); inactive ones show frame 4 for their first 20 frames.
		// Frame 4 is shifted 11 pixels by Facing and 2 pixels down.
		if (this.IsActive)
		{
			if (this.StateTimer > 21 + -11)
			{
				painter.RenderTexture(Enemy.Frames[4], 0, 0, UiPainter.GetAssetMode(Enemy.Frames[4]), UiPainter.GetAssetFlag(Enemy.Frames[4]), (this.Facing == 1) ? 2 : 0, (this.Facing != 1) ? (this.PosX + 11) : (this.PosX - 11), this.PosY + 2, RecordKeys.FlagMaskFour);
				return;
			}
			painter.RenderTexture(Enemy.Frames[3], 0, 0, UiPainter.GetAssetMode(Enemy.Frames[3]), UiPainter.GetAssetFlag(Enemy.Frames[3]), (this.Facing == 1) ? 2 : 0, this.PosX, this.PosY, RecordKeys.FlagMaskFour);
			return;
		}
		else
		{
			if (this.StateTimer < 20)
			{
				painter.RenderTexture(Enemy.Frames[4], 0, 0, UiPainter.GetAssetMode(Enemy.Frames[4]), UiPainter.GetAssetFlag(Enemy.Frames[4]), (this.Facing == 1) ? 2 : 0, (this.Facing != 1) ? (this.PosX + 11) : (this.PosX - 11), this.PosY + 2, RecordKeys.FlagMaskFour);
				return;
			}
			painter.RenderTexture(Enemy.Frames[3], 0, 0, UiPainter.GetAssetMode(Enemy.Frames[3]), UiPainter.GetAssetFlag(Enemy.Frames[3]), (this.Facing == 1) ? 2 : 0, this.PosX, this.PosY, RecordKeys.FlagMaskFour);
			return;
		}
	}
}
