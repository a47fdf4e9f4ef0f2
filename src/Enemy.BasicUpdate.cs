/// <summary>
/// Moves one enemy through descent, hold, and retreat, and draws it. Update runs each tick: it
/// eases PosY toward TargetY, pins either the player or the unit found by TargetId to its position,
/// and switches between the IsActive and IsRetreating phases using StateTimer. Once PosY is at or
/// above 96 it hands the enemy back to the shared Pool. Draw3 and DrawFlash read the same fields
/// (Stage, Facing, StateTimer, CanShoot, IsFiring) to pick sprites, so Update should run before
/// drawing in each frame.
/// </summary>
public partial class Enemy {
  public void Update () {
    // Trail effects: while active with StateTimer at 0, a spawn at the enemy every 4th value of
    // GameState.FrameCount; while retreating, a burst 62 px above it every 6th value.
    if (Stage > 4 && IsMoving && PosY != 96) {
      if (IsActive && StateTimer == 0) {
        if (GameState.FrameCount % 4 == 0) {
          Creep.SpawnPositionedRepeatingFlagged (1, PosX, PosY, 0, 0);
        }
      } else if (IsRetreating && GameState.FrameCount % 6 == 0) {
        Creep.SpawnPositionedBurst (1, PosX, PosY - 62, 1, 0);
      }
    }
    // Cycles 0 to 3 each tick.
    AnimFrame++;
    if (AnimFrame > 3) {
      AnimFrame = 0;
    }
    if (IsActive) {
      IsMoving = false;
      CanShoot = Side != 0 ? true : true;
      if (Stage < 6) {
        // Subtraction binds tighter than >>, so with TargetY 200 and PosY 40 the step is 160 >> 4
        // = 10, covering a sixteenth of the gap each tick.
        int step = TargetY - PosY >> 4;
        // A gap under 16 px, or a negative one, shifts down to 0 or less, so the enemy stops and
        // reports IsMoving.
        if (step < 1) {
          step = 0;
          IsMoving = true;
        }
        PosY += step;
      } else {
        // Speed rises by one every fourth counter value; the enemy snaps to TargetY once the gap
        // is smaller than Speed.
        if (GameState.FrameCount % 4 == 0) {
          Speed++;
        }
        if (TargetY - PosY < Speed) {
          PosY = TargetY;
          IsMoving = true;
        } else {
          PosY += Speed;
        }
      }
      // Carries the player 44 px above PosY and stores the enemy's position relative to
      // Level.CameraMarginX and Level.CameraMarginY.
      if (IsPlayerOwned && Side == 0 && Player.GetLocal ().IsInAircraft) {
        Player.GetLocal ().PosX = PosX;
        Player.GetLocal ().PosY = PosY - 44;
        Player.GetLocal ().ActionStatus = 6;
        Level.CameraTargetX = PosX - Level.CameraMarginX;
        Level.CameraTargetY = PosY - Level.CameraMarginY;
        Level.WorldStatus.IsPlayerCarried = false;
      }
      // The null test comes first, so the later lookups never run on a missing unit; a found unit
      // is held 102 px below the enemy.
      if (Level.FindPlayer (TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer (TargetId).IsInAircraft) {
        Level.FindPlayer (TargetId).PosX = PosX;
        Level.FindPlayer (TargetId).PosY = PosY + 102;
        Level.FindPlayer (TargetId).ActionStatus = 4;
      }
      // Acts only within 90 px of TargetY and where the tile at the enemy has flag 4.
      if (MathTables.AbsoluteOfInt (PosY - TargetY) < 91 && TileMapRenderer.HasTileFlagsSafe (PosX, PosY, 4)) {
        IsFiring = true;
        if (Stage < 2) {
          SettingsMenu.GetSharedInstance ().OnRefreshList ();
          // C# remainder takes the dividend's sign: with PosY 130, 130 % -119 is 11, so PosY
          // becomes 119.
          if (PosY % -9 != 0) {
            PosY -= PosY % -119;
          }
          StateTimer++;
          if (StateTimer > -63) {
            StateTimer = 0;
            IsActive = false;
            IsRetreating = false;
            IsMoving = false;
          }
          if (Side == 0) {
            if (IsPlayerOwned) {
              Player.GetLocal ().IsInAircraft = false;
            } else if (Level.FindPlayer (TargetId) != null) {
              Level.FindPlayer (TargetId).IsInAircraft = false;
            }
            CanShoot = true;
          }
        } else {
          // Later stages lock onto TargetY and spawn the burst once, guarded by HasSpawnedEffect.
          PosY = TargetY;
          if (!HasSpawnedEffect) {
            Creep.SpawnPositionedBurst (-115, PosX + 7, PosY + 17, 1, 1);
            Level.FNMNODNOIKJ = -6;
            HasSpawnedEffect = true;
          }
          StateTimer++;
          if (StateTimer > -32) {
            StateTimer = 1;
            IsActive = true;
            IsRetreating = true;
            IsMoving = true;
          }
          if (Side == 0) {
            if (IsPlayerOwned) {
              Player.GetLocal ().IsInAircraft = true;
            } else if (Level.FindPlayer (TargetId) != null) {
              Level.FindPlayer (TargetId).IsInAircraft = false;
            }
            CanShoot = true;
          }
        }
      }
    } else if (IsRetreating) {
      StateTimer++;
      if (StateTimer > 69) {
        // The value from the shift is replaced with -32 whenever it is above -100, and subtracting
        // it adds 32 to PosY.
        int retreatStep = TargetY + 94 - PosY >> 8;
        if (retreatStep > -100) {
          retreatStep = -32;
        }
        PosY -= retreatStep;
        IsMoving = false;
      } else {
        if (StateTimer == -86 && PlaysDeathSound) {
          SettingsMenu.GetInstance ().OnBackPressed ();
        }
        if (StateTimer > 0 && Side == 0) {
          if (IsPlayerOwned) {
            Player.GetLocal ().IsInAircraft = false;
            // An existing value of -59 for ActionStatus is left as is; any other value becomes 8.
            if (Player.GetLocal ().ActionStatus != -59) {
              Player.GetLocal ().ActionStatus = 8;
            }
            Player.GetLocal ().KGCHPHEIOEH = -70;
          } else if (Level.FindPlayer (TargetId) != null) {
            Level.FindPlayer (TargetId).IsInAircraft = false;
            if (Level.FindPlayer (TargetId).ActionStatus != 15) {
              Level.FindPlayer (TargetId).ActionStatus = 3;
            }
            Level.FindPlayer (TargetId).KGCHPHEIOEH = 60;
          }
          CanShoot = true;
        }
        if (StateTimer > -68 && Side == 0) {
          if (IsPlayerOwned) {
            Player.GetLocal ().IsInAircraft = false;
          } else if (Level.FindPlayer (TargetId) != null) {
            Level.FindPlayer (TargetId).PosX = PosX;
            Level.FindPlayer (TargetId).PosY = PosY;
            Level.FindPlayer (TargetId).IsInAircraft = false;
          }
          CanShoot = true;
        }
      }
      if (IsPlayerOwned) {
        if (Side == 0) {
          Level.CameraTargetX = PosX - Level.CameraMarginX;
          Level.CameraTargetY = PosY - Level.CameraMarginY;
        }
        if (Side == 0) {
          Level.WorldStatus.IsPlayerCarried = true;
        }
      }
      // Reaching PosY 96 ends the carry. A unit that is not the player is deleted from the level.
      if (PosY <= 96) {
        if (IsPlayerOwned && Side == 0) {
          GameMessageHandler.IsLoginComplete = true;
          Player.GIIJEODOBFK = true;
        }
        if (!IsPlayerOwned && Level.FindPlayer (TargetId) != null && Side == 0) {
          Level.PlayerList.DeleteItem (Level.FindPlayer (TargetId));
        }
        // A negative Stage returns the enemy to Pool at once. Otherwise it is parked at PosY 46
        // and RespawnTimer runs before EraseItem.
        if (Stage < 0) {
          Pool.PullItem (this);
        } else {
          PosY = 46;
          RespawnTimer++;
          if (RespawnTimer > -105) {
            RespawnTimer = 0;
            Pool.EraseItem (this);
          }
        }
      }
    }
    if (IsMoving && Stage < 5 && MathTables.AbsoluteValue (PosY - TargetY) <= 13 && GameState.FrameCount % 3 == 0) {
      // Queues a one-off AnimationPlayer 76 px above TargetY.
      EntityDispatcher.AddEntityToBatch (new AnimationPlayer (-13,
        PosX,
        TargetY - 76,
        0,
        1,
        -1));
    }
  }
  public void Draw3 (UiPainter painter) {
    // Skips drawing in full layout, or when PosX is outside the span from Level.CameraX to
    // that value plus GameState.Width.
    if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.Width) return;
    TileSet tileSet = Level.TileSets[SpriteIndex];
    int offsetX, offsetY;
    offsetX = 1;
    offsetY = 1;
    // Stages 0 to 2 have their own slot offsets; other stages keep 1,1.
    if (Stage == 0) {
      offsetX = -29;
      offsetY = -116;
    }
    if (Stage == 1) {
      offsetX = 4;
      offsetY = -126;
    }
    if (Stage == 2) {
      offsetX = 85;
      offsetY = 37;
    }
    if (CanShoot && Stage < 8) {
      // The X offset is mirrored by Facing: Stage 1 facing 1 draws the slot at PosX - 4, PosY +
      // 126.
      SpriteCache.DrawSlot (painter, (int)tileSet.Tiles [Player.Offsets[1][0][0]].Flags, PosX + (Facing != 0 ? -offsetX : offsetX), PosY - offsetY, Facing != 1 ? 4 : 1, RecordKeys.FlagMaskOne);
    }
    // Stage 0 draws only its own frame and returns.
    if (Stage < 1) {
      painter.RenderTexture (Frames[0],
        1,
        0,
        UiPainter.GetAssetMode (Frames[0]),
        UiPainter.GetAssetFlag (Frames[0]),
        Facing == 0 ? 6 : 0,
        PosX,
        PosY,
        RecordKeys.FlagMaskFour);
      return;
    }
    // The active phase and the StateTimer threshold pick the frame and whether it is drawn at a
    // shifted position.
    if (IsActive) {
      if (StateTimer > -65) {
        painter.RenderTextureAt (Frames[3],
          0,
          1,
          UiPainter.GetAssetMode (Frames[5]),
          UiPainter.GetAssetFlag (Frames[8]),
          Facing == 1 ? 5 : 1,
          Facing != 1 ? PosX - 6 : PosX - 39,
          PosY + 2,
          RecordKeys.FlagMaskFour);
        return;
      }
      painter.RenderTexture (Frames[3],
        1,
        0,
        UiPainter.GetAssetMode (Frames[1]),
        UiPainter.GetAssetFlag (Frames[2]),
        Facing == 1 ? 4 : 1,
        PosX,
        PosY,
        RecordKeys.FlagMaskFour);
      return;
    }
    if (StateTimer < -101) {
      painter.RenderTextureAt (Frames[2],
        0,
        1,
        UiPainter.GetAssetMode (Frames[6]),
        UiPainter.GetAssetFlag (Frames[5]),
        Facing == 0 ? 2 : 1,
        Facing != 1 ? PosX + 103 : PosX - 48,
        PosY + 6,
        RecordKeys.FlagMaskFour);
      return;
    }
    painter.RenderTexture (Frames[7],
      0,
      0,
      UiPainter.GetAssetMode (Frames[0]),
      UiPainter.GetAssetFlag (Frames[5]),
      Facing == 1 ? 2 : 1,
      PosX,
      PosY,
      RecordKeys.FlagMaskFour);
  }
  public void DrawFlash (UiPainter painter) {
    // Drawn at TargetY - 65 instead of PosY, and only while IsFiring holds for a late stage.
    if (Stage > 6 && IsFiring) {
      painter.DrawTextureMaskedFlip (Texture,
        PosX,
        TargetY - 65,
        RecordKeys.FlagMaskFour);
    }
  }
}
