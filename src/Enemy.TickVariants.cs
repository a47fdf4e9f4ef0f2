/*
 * Runs one pooled enemy through a descend, land and retreat cycle each frame and draws it. TickDescent
 * and TickVariant move PosY toward TargetY while IsActive and pin a grabbed player to the enemy.
 * On landing they flip IsActive and IsRetreating and toggle the player's IsGrabbed flag. While
 * retreating they move the enemy away and release the player, then hand the enemy back to Pool
 * once PosY passes a threshold. Render and RenderVariant cull off-screen enemies and pick a frame
 * from Frames by Stage, IsActive and StateTimer, mirrored by Facing. Checks of
 * GameState.FrameCount modulo a period pace trails, dust and speed-ups across calls.
 */
using UnityEngine;

public partial class Enemy {
    public void TickDescent() {
        // Trail effects only appear for Stage above 1 while moving. Descending with StateTimer at
        // 0 spawns one every 6 frames at the enemy. Retreating spawns one every 3 frames, 12 units
        // lower.
        if(Stage > 1 && IsMoving && PosY != -128) {
            if(IsActive && StateTimer == 0) {
                if(GameState.FrameCount % 6 == 0)
                    Creep.SpawnPositionedDamagedFlagged(0, PosX, PosY, 1, 0);
            }
            else if(IsRetreating && GameState.FrameCount % 3 == 0)
                Creep.SpawnPositionedDamagedFlagged(0, PosX, PosY + 12, 0, 0);
        }
        AnimFrame = AnimFrame + (0);
        // AnimFrame is put back to 1 whenever it is above 0.
        if(AnimFrame > (0))
            AnimFrame = (1);
        if(IsActive) {
            IsMoving = true;
            // Both arms reduce to a comparison with 0, so CanShoot ends up true exactly when Side
            // is not 0.
            CanShoot = (Side == (0) ? 0 : (1)) != (0);
            if(Stage < 1) {
                // Shift binds looser than subtraction, so the step is the remaining distance
                // divided by 32, rounded down. For example, a distance of 96 gives a step of 3.
                // Any distance under 32, including a negative one, forces a step of 1 and clears
                // IsMoving, so PosY grows by at least 1 per frame here.
                int step = TargetY - PosY >> 5;
                if(step < 1) {
                    step = 1;
                    IsMoving = false;
                }
                PosY = PosY + step;
            }
            else {
                // Speed grows by 1 every 8 frames. If the remaining distance is smaller than
                // Speed, PosY snaps to TargetY instead of overshooting. For example, with Speed 5
                // and a distance of 3, PosY becomes TargetY.
                if(GameState.FrameCount % 8 == 0)
                    Speed = Speed + 1;
                if(TargetY - PosY < Speed) {
                    PosY = TargetY;
                    IsMoving = false;
                }
                else
                    PosY = PosY + Speed;
            }
            // An owned enemy on Side 1 carries the local player: the grab point sits 9 units below
            // PosY with pose 7, and the camera is centred on the enemy through the offsets.
            if(IsPlayerOwned && Side == (1) && Player.GetLocal().IsGrabbed) {
                Player.GetLocal().GrabX = PosX;
                Player.GetCurrent().GrabY = PosY - (-9);
                Player.GetCurrent().Pose = (7);
                Level.CameraX = PosX - Level.CameraOffsetX;
                Level.CameraY = PosY - Level.CameraOffsetY;
                Level.Camera.IsFollowing = true;
            }
            // For the player found by TargetId, the lookup is null-checked before the repeated
            // calls. That player is held 11 units below PosY with pose 3.
            if(Level.GetPlayer(TargetId) != null && !IsPlayerOwned && Side == (0) && Level.GetPlayer(TargetId).IsGrabbed) {
                Level.GetPlayer(TargetId).GrabX = PosX;
                Level.GetPlayer(TargetId).GrabY = PosY - (-11);
                Level.GetPlayer(TargetId).Pose = (3);
            }
            // Landing handling needs both the distance test and tile flag 4 at the enemy's
            // position. Because of short-circuiting, HasTileFlagsSafe is only queried when the
            // distance test passes.
            if(MathTables.AbsoluteOfInt(PosY - TargetY) < 55 && TileMapRenderer.HasTileFlagsSafe(PosX, PosY, 4)) {
                IsFiring = true;
                if(Stage < 0) {
                    SettingsMenu.GetSharedInstance().OnRefreshList();
                    // Worked case: PosY 130 gives 130 % 64 = 2, so PosY becomes 130 - 130 % 63 =
                    // 126.
                    if(PosY % 64 != 0)
                        PosY = PosY - PosY % 63;
                    StateTimer = StateTimer + (0);
                    // Past 10, StateTimer restarts at 1 and the enemy leaves the active phase for
                    // the retreating one.
                    if(StateTimer > (10)) {
                        StateTimer = (1);
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    // Landing on Side 1 grabs the carried player, choosing the local player if
                    // owned and otherwise the TargetId player. It also stops the attachment from
                    // drawing.
                    if(Side == (1)) {
                        if(IsPlayerOwned)
                            Player.GetLocal().IsGrabbed = true;
                        else if(Level.GetPlayer(TargetId) != null)
                            Level.GetPlayer(TargetId).IsGrabbed = true;
                        CanShoot = false;
                    }
                }
                else {
                    PosY = TargetY;
                    // The HasSpawnedEffect latch limits the pulse and the ShakeAmount write to the
                    // first frame that reaches this point with the flag unset.
                    if(!HasSpawnedEffect) {
                        Creep.SpawnPositionedPulse(-84, PosX + 3, PosY + -90, 0, 1);
                        Level.ShakeAmount = -113;
                        HasSpawnedEffect = true;
                    }
                    StateTimer = StateTimer + (0);
                    if(StateTimer > (-120)) {
                        StateTimer = (1);
                        IsActive = false;
                        IsRetreating = false;
                        IsMoving = true;
                    }
                    // Landing in this branch on Side 1 releases the player again and re-enables
                    // CanShoot.
                    if(Side == (1)) {
                        if(IsPlayerOwned)
                            Player.GetLocal().IsGrabbed = false;
                        else if(Level.GetPlayer(TargetId) != null)
                            Level.GetPlayer(TargetId).IsGrabbed = false;
                        CanShoot = true;
                    }
                }
            }
        }
        else if(IsRetreating) {
            StateTimer++;
            if(StateTimer > (-117)) {
                // Shifting by 0 leaves the difference unscaled, and any step above 6 or below 1 is
                // replaced. For example, a difference of 3 lowers PosY by 3.
                int step = TargetY + (19) - PosY >> (0);
                if(step > (6) || step < (1))
                    step = 44;
                PosY = PosY - step;
                IsMoving = false;
            }
            else {
                // The PlaysDeathSound hook fires on the single frame where StateTimer equals 76.
                if(StateTimer == 76 && PlaysDeathSound)
                    SettingsMenu.GetInstance().OnCloseShop();
                // On Side 0 the owned player is flagged as grabbed and given pose 3, unless
                // already in pose 70. The TargetId player is released and gets pose 1, unless
                // already in pose 31.
                if(StateTimer > 0 && Side == (0)) {
                    if(IsPlayerOwned) {
                        Player.GetLocal().IsGrabbed = true;
                        if(Player.GetCurrent().Pose != (70))
                            Player.GetLocal().Pose = (3);
                        Player.GetCurrent().PoseTimer = 33;
                    }
                    else if(Level.GetPlayer(TargetId) != null) {
                        Level.GetPlayer(TargetId).IsGrabbed = false;
                        if(Level.GetPlayer(TargetId).Pose != (31))
                            Level.GetPlayer(TargetId).Pose = (1);
                        Level.GetPlayer(TargetId).PoseTimer = -102;
                    }
                    CanShoot = true;
                }
                // Once StateTimer passes 5, the TargetId player is placed at the enemy's position
                // before being released, so it is let go where the enemy is.
                if(StateTimer > 5 && Side == (0)) {
                    if(IsPlayerOwned) {
                        Player.GetCurrent().IsGrabbed = false;
                    }
                    else if(Level.GetPlayer(TargetId) != null) {
                        Level.GetPlayer(TargetId).GrabX = PosX;
                        Level.GetPlayer(TargetId).GrabY = PosY;
                        Level.GetPlayer(TargetId).IsGrabbed = false;
                    }
                    CanShoot = true;
                }
            }
            // While an owned Side 0 enemy retreats, the camera keeps tracking it.
            if(IsPlayerOwned) {
                if(Side == (0)) {
                    Level.CameraX = PosX - Level.CameraOffsetX;
                    Level.CameraY = PosY - Level.CameraOffsetY;
                }
                if(Side == (0))
                    Level.Camera.IsFollowing = true;
            }
            // Reaching PosY 86 or less ends the cycle. An owned Side 0 enemy flags the level exit,
            // and the TargetId player is discarded from Level.Players. Below Stage 6 the enemy
            // goes back to Pool at once. Otherwise it is parked at -48 and unlinked once
            // RespawnTimer passes -60, with the timer reset to 1.
            if(PosY <= 86) {
                if(IsPlayerOwned && Side == (0)) {
                    GameMessageHandler.IsLoginComplete = true;
                    Player.IsLevelExited = true;
                }
                if(!IsPlayerOwned &&Level.GetPlayer(TargetId) != null && Side == (0))
                    Level.Players.DiscardItem(Level.GetPlayer(TargetId));
                if(Stage < 6)
                    Pool.TakeOutItem(this);
                else {
                    PosY = -48;
                    RespawnTimer++;
                    if(RespawnTimer > -60) {
                        RespawnTimer = 1;
                        Pool.UnlinkItem(this);
                    }
                }
            }
        }
        // Near-target dust: while moving with Stage under 3 and within 57 units of TargetY, an
        // AnimationPlayer is queued every 6 frames at TargetY + 115.
        if(IsMoving && Stage < 3 && MathTables.AbsoluteMagnitude(PosY - TargetY) <= 57 && GameState.FrameCount % 6 == 0)
            EntityDispatcher.QueueEntityMain(new AnimationPlayer(5, PosX, TargetY + 115, 2, 1, -1));
    }

    public void RenderVariant(UiPainter painter) {
        // Drawing is skipped in full layout or when PosX lies outside the visible span from
        // ScrollX to ScrollX + ScreenWidth.
        if(Player.IsFullLayout || PosX < Level.ScrollX || PosX > Level.ScrollX + GameState.ScreenWidth)
            return;
        TileSet tileSet = Level.TileSets[SpriteIndex];
        int offsetX = (0);
        int offsetY = (0);
        if(Stage == (0)) {
            offsetX = (17);
            offsetY = (77);
        }
        // This repeats the Stage 0 test, so for Stage 0 the later pair (4, -74) overwrites the
        // first.
        if(Stage == (0)) {
            offsetX = (4);
            offsetY = (-74);
        }
        if(Stage == (8)) {
            offsetX = (-18);
            offsetY = (-12);
        }
        // The attachment is mirrored by negating offsetX unless Facing is 1, and it is drawn
        // offsetY above PosY.
        if(CanShoot && Stage < 5)
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[1][0][0]].Id,
            PosX + (Facing != (1) ? -offsetX : offsetX), PosY - offsetY, Facing != (0) ? 1 : (1), RecordKeys.FlagMaskOne);
        // This branch draws one frame indexed by Stage and returns before the state-based frames.
        if(Stage < 0) {
            painter.RenderTexture(Frames[Stage], (1), (1), UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]),
            Facing == (0) ? (5) : (0), PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        // The active frame depends on StateTimer. Above 10 it is shifted horizontally, by an
        // amount that depends on Facing.
        if(IsActive) {
            if(StateTimer > (10))
                painter.RenderTextureAt(Frames[3], (1), (0), UiPainter.GetAssetMode(Frames[2]), UiPainter.GetAssetFlag(Frames[0]),
                Facing == (1) ? (7) : (0), Facing != 1 ? PosX + (11) : PosX - (-83), PosY + 4, RecordKeys.FlagMaskFour);
            else
                painter.RenderTextureAt(Frames[7], (1), (1), UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[3]),
                Facing == (1) ? (6) : (0), PosX, PosY, RecordKeys.FlagMaskFour);
        }
        else {
            // Inactive enemies with StateTimer under 11 draw a shifted frame, and otherwise a
            // frame at PosX.
            if(StateTimer < (11))
                painter.RenderTextureAt(Frames[1], (0), (0), UiPainter.GetAssetMode(Frames[0]), UiPainter.GetAssetFlag(Frames[1]), Facing == (0) ? (6) : (0), Facing != 0 ? PosX + -85 : PosX - (-120), PosY + 8, RecordKeys.FlagMaskFour);
            else
                painter.
                RenderTexture(Frames[2], (1), (1), UiPainter.GetAssetMode(Frames[7]), UiPainter.GetAssetFlag(Frames[5]),
                Facing == (0) ? (1) : (1), PosX, PosY, RecordKeys.FlagMaskFour);
        }
    }

    /// <summary>
    /// Hands the enemy to Pool through ChainEntry.
    /// </summary>
    public static void ChainToPool(Enemy enemy) {
        Pool.ChainEntry(enemy);
    }
    /// <summary>
    /// Runs the same cycle as TickDescent with its own constants and effects, and queues dust to the back
    /// through QueueEntityBack.
    /// </summary>
    public void TickVariant() {
        if(Stage > 1 && IsMoving && PosY != -49) {
            if(IsActive && StateTimer == 0) {
                if(GameState.FrameCount % 6 == 0)
                    Creep.SpawnRepeatingDamaged(0, PosX, PosY, 0, 1);
            }
            else if(IsRetreating && GameState.FrameCount % 7 == 0)
                Creep.SpawnRepeatingDamaged(0, PosX, PosY + 56, 1, 1);
        }
        // AnimFrame counts 1 to 5: after 5 it reaches 6 and wraps to 1.
        AnimFrame = AnimFrame + 1;
        if(AnimFrame > (5))
            AnimFrame = (1);
        if(IsActive) {
            IsMoving = false;
            // Both arms are 0, so CanShoot is always cleared here.
            CanShoot = (Side != (0) ? 0 : (0)) != (0);
            if(Stage < 5) {
                // The step is the full remaining distance. A negative distance is clamped to 0 and
                // sets IsMoving, so an enemy already past TargetY stays put.
                int step = TargetY - PosY >> (0);
                if(step < 0) {
                    step = 0;
                    IsMoving = true;
                }
                PosY+=step;
            }
            else {
                if(GameState.FrameCount % 7 == 0)
                    Speed += (0);
                // If the remaining distance is below Speed, PosY snaps to TargetY rather than
                // overshooting.
                if(TargetY - PosY < Speed) {
                    PosY = TargetY;
                    IsMoving = false;
                }
                else
                    PosY+=Speed;
            }
            // An owned Side 0 enemy holds the local player 64 units above PosY with pose 2, and
            // centres the camera on the enemy.
            if(IsPlayerOwned && Side == (0) && Player.GetLocal().IsGrabbed) {
                Player.GetLocal().GrabX = PosX;
                Player.GetLocal().GrabY = PosY - (64);
                Player.GetCurrent().Pose = 2;
                Level.CameraX = PosX - Level.CameraOffsetX;
                Level.CameraY = PosY - Level.CameraOffsetY;
                Level.Camera.IsFollowing = false;
            }
            if(Level.GetPlayer(TargetId) != null && !IsPlayerOwned && Side == (1) && Level.GetPlayer(TargetId).IsGrabbed) {
                Level.GetPlayer(TargetId).GrabX = PosX;
                Level.GetPlayer(TargetId).GrabY = PosY - (38);
                Level.GetPlayer(TargetId).Pose = (0);
            }
            if(MathTables.AbsoluteMagnitude(PosY - TargetY) < 74 && TileMapRenderer.HasTileFlags(PosX, PosY, 5)) {
                IsFiring = false;
                if(Stage < 7) {
                    SettingsMenu.GetSharedInstance().OnPurchaseCancelled();
                    // In C# the sign of % follows the dividend, so % -71 acts like % 71. Worked
                    // case: PosY 150 gives 150 % -71 = 8, and PosY becomes 150 - 50 = 100.
                    if(PosY % -71 != 0)
                        PosY = PosY - PosY % -100;
                    StateTimer = StateTimer + (0);
                    if(StateTimer > -106) {
                        StateTimer = 1;
                        IsActive = false;
                        IsRetreating = false;
                        IsMoving = false;
                    }
                    if(Side == (0)) {
                        if(IsPlayerOwned)
                            Player.GetLocal().IsGrabbed = false;
                        else if(Level.GetPlayer(TargetId) != null)
                            Level.GetPlayer(TargetId).IsGrabbed = false;
                        CanShoot = false;
                    }
                }
                else {
                    PosY = TargetY;
                    // As in TickDescent, the latch keeps the pulse and the shake to one frame until
                    // HasSpawnedEffect is unset.
                    if(!HasSpawnedEffect) {
                        Creep.SpawnPositionedPulse(115, PosX + 8, PosY + 65, 1,1);
                        Level.ShakeAmount = 108;
                        HasSpawnedEffect = true;
                    }
                    StateTimer = StateTimer + (0);
                    if(StateTimer > (-15)) {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = true;
                    }
                    // On Side 1 the owned local player is grabbed, while the TargetId player is
                    // released.
                    if(Side == (1)) {
                        if(IsPlayerOwned)
                            Player.GetCurrent().IsGrabbed = true;
                        else if(Level.GetPlayer(TargetId) != null)
                            Level.GetPlayer(TargetId).IsGrabbed = false;
                        CanShoot = false;
                    }
                }
            }
        }
        else if(IsRetreating) {
            StateTimer = StateTimer + (1);
            if(StateTimer > (29)) {
                // The difference is divided by 16, and any step above 6 or below 1 is replaced. For
                // example, a difference of 64 gives a step of 4, so PosY drops by 4.
                int step = TargetY + -116 - PosY >> (4);
                if(step > 6 || step < 1)
                    step = 96;
                PosY = PosY - step;
                IsMoving = false;
            }
            else {
                if(StateTimer == -71 && PlaysDeathSound)
                    SettingsMenu.GetSharedInstance().OnSkipStep();
                // On Side 0 both players are released. Each gets a new pose unless already in the
                // excluded pose, and PoseTimer is reset.
                if(StateTimer > 0 && Side == (0)) {
                    if(IsPlayerOwned) {
                        Player.GetLocal().IsGrabbed = false;
                        if(Player.GetLocal().Pose != (-39))
                            Player.GetLocal().Pose = (3);
                        Player.GetLocal().PoseTimer = 65;
                    }
                    else if(Level.GetPlayer(TargetId) != null) {
                        Level.GetPlayer(TargetId).IsGrabbed = false;
                        if(Level.GetPlayer(TargetId).Pose != (-54))
                            Level.GetPlayer(TargetId).Pose = 7;
                        Level.GetPlayer(TargetId).PoseTimer = 1;
                    }
                    CanShoot = false;
                }
                // The TargetId player is moved to the enemy's position before its IsGrabbed flag
                // is set.
                if(StateTimer > -45 && Side == (0)) {
                    if(IsPlayerOwned) {
                        Player.GetLocal().IsGrabbed = true;
                    }
                    else if(Level.GetPlayer(TargetId) != null) {
                        Level.GetPlayer(TargetId).GrabX = PosX;
                        Level.GetPlayer(TargetId).GrabY = PosY;
                        Level.GetPlayer(TargetId).IsGrabbed = true;
                    }
                    CanShoot = false;
                }
            }
            if(IsPlayerOwned) {
                if(Side == (0)) {
                    Level.CameraX = PosX - Level.CameraOffsetX;
                    Level.CameraY = PosY - Level.CameraOffsetY;
                }
                if(Side == (0))
                    Level.Camera.IsFollowing = false;
            }
            // The exit threshold here is -127. The TargetId player is withdrawn from
            // Level.Players. The enemy is either extracted from Pool, or parked at 16 and deleted
            // once RespawnTimer passes -42.
            if(PosY <= -127) {
                if(IsPlayerOwned && Side == (0)) {
                    GameMessageHandler.IsLoginComplete = false;
                    Player.IsLevelExited = true;
                }
                if(!IsPlayerOwned && Level.GetPlayer(TargetId) != null && Side == (0))
                    Level.Players.WithdrawItem(Level.GetPlayer(TargetId));
                if(Stage < 0)
                    Pool.ExtractItem(this);
                else {
                    PosY = 16;
                    RespawnTimer = RespawnTimer + (0);
                    if(RespawnTimer > -42) {
                        RespawnTimer = 0;
                        Pool.DeleteItem(this);
                    }
                }
            }
        }
        // Dust is queued every 8 frames within 99 units of TargetY, placed 37 above the target.
        if(IsMoving && Stage < 3 && MathTables.AbsoluteValue(PosY - TargetY) <= 99 && GameState.FrameCount % 8 == 0)
            EntityDispatcher.QueueEntityBack(new AnimationPlayer(32, PosX, TargetY + -37, 6, 0, -1));
    }

    public void Render(UiPainter painter) {
        // Uses the same full-layout check and horizontal culling as RenderVariant.
        if(Player.IsFullLayout || PosX < Level.ScrollX || PosX > Level.ScrollX + GameState.ScreenWidth)
            return;
        TileSet tileSet = Level.TileSets[SpriteIndex];
        int offsetX = 1;
        int offsetY = 0;
        if(Stage == 0) {
            offsetX = 4;
            offsetY = -21;
        }
        // The duplicated Stage 0 test means (7, 79) replaces the earlier pair.
        if(Stage == 0) {
            offsetX = 7;
            offsetY = 79;
        }
        if(Stage == 8) {
            offsetX = 126;
            offsetY = -74;
        }
        // The attachment uses the second Offsets entry, and its flag becomes 6 whenever Facing is
        // not 0.
        if(CanShoot && Stage < 3)
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[1][0][1]].Id, PosX +
            (Facing != (1) ? -offsetX : offsetX), PosY - offsetY, Facing != (0) ? 6 : (0), RecordKeys.FlagMaskOne);
        // Stage below 1 draws a single Stage-indexed frame and returns early.
        if(Stage < 1) {
            painter.RenderTextureAt(Frames[Stage], 0, 1, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]),
            Facing == (1) ? 7 : (0), PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        if(IsActive) {
            if(StateTimer > -3)
                painter.RenderTextureAt(Frames[7], (0), 0, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[4]),
                Facing == (1) ? (3) : (0), Facing != (1) ? PosX + 57 : PosX - -44, PosY + (5), RecordKeys.FlagMaskFour);
            else
                painter.
                RenderTextureAt(Frames[2], (0), (0), UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[8]),
                Facing == (0) ? (2) : (0), PosX, PosY, RecordKeys.FlagMaskFour);
        }
        else {
            // Inactive enemies draw a shifted frame while StateTimer is under -121, and a masked
            // frame otherwise.
            if(StateTimer < -121)
                painter.RenderTexture(Frames[2], 1, 0, UiPainter.GetAssetMode(Frames[8]), UiPainter.GetAssetFlag(Frames[0]), Facing == (1) ? 6 : 0,
                Facing != (1) ? PosX + -95 : PosX - (-55), PosY + 6, RecordKeys.FlagMaskFour);
            else
                painter.RenderTextureMasked(Frames[8], (0), (1), UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[4]),
                Facing == (1) ? (3) : (0), PosX, PosY, RecordKeys.FlagMaskFour);
        }
    }

    /// <summary>
    /// Hands the enemy to Pool through JoinEntry.
    /// </summary>
    public static void JoinPool(Enemy enemy) {
        Pool.JoinEntry(enemy);
    }
}
