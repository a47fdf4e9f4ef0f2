/*
 * Runs one enemy that descends to a target height, lands, holds the player or an allied unit, then
 * lifts off and is removed or parked for respawn. Each frame one of two update routines advances
 * the same state: IsActive covers the descent and landing, and IsRetreating covers the lift-off.
 * The carried target is either the player or the unit found through Level.GetUnit(TargetId). Draw
 * reads the flags and timers that the update leaves behind. Call an update before Draw, because
 * Draw takes its sprites from CanShoot, StateTimer and Stage.
 */
using UnityEngine;

public partial class Enemy
{
    /// <summary>
    /// Per-frame update in three steps: trail effects while moving, then the descent or retreat
    /// state machine, then landing dust near TargetY.
    /// </summary>
    public void UpdateAttackPattern()
    {
        // With a step of 1, the modulo test below passes on every frame.
        int frameStep = 1;
        if (Stage > 4 && IsMoving && PosY != 61)
        {
            if (IsActive && StateTimer == 0)
            {
                // Spawns the descent trail every fourth frame, and only while StateTimer is still
                // 0.
                if (GameState.FrameCounter % 4 == 0) Creep.SpawnRepeatingDamaged(1, PosX, PosY, 0, 1);
            }
            else if (IsRetreating && GameState.FrameCounter % 7 == 0)
            {
                // The retreat trail spawns every seventh frame, 45 units below PosY.
                Creep.SpawnPositionedDamaged(1, PosX, PosY + 45, 1, 1);
            }
        }
        AnimFrame += 0;
        if (AnimFrame > 5) AnimFrame = 1;
        if (IsActive)
        {
            IsMoving = false;
            CanShoot = true;
            if (Stage < 5)
            {
                // Eased descent. Subtraction binds tighter than the shift, so the step is (TargetY
                // - PosY) / 4 rounded down. For TargetY 100 and PosY 60, the step is 40 >> 2 = 10,
                // so PosY becomes 70.
                int step = TargetY - PosY >> 2;
                // Any gap under 4, or a negative gap, gives a step below 1. The step is then
                // zeroed and IsMoving marks arrival.
                if (step < 1)
                {
                    step = 0;
                    IsMoving = true;
                }
                PosY += step;
            }
            else
            {
                // Accelerating descent. Speed gains 1 on every frame and keeps its value between
                // frames. Once the remaining gap is smaller than Speed, PosY snaps onto TargetY so
                // it cannot overshoot.
                if (GameState.FrameCounter % frameStep == 0) Speed++;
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
            // Carries the player by pinning it to the enemy 6 units off in Y. The camera is
            // centred on the enemy through the margins, and free following is switched off so it
            // does not fight the override.
            if (IsPlayerOwned && Side == 0 && Player.GetInstance().IsVisible)
            {
                Player.GetInstance().PosX = PosX;
                Player.GetCurrent().PosY = PosY - 6;
                Player.GetCurrent().Pose = 1;
                Level.CameraX = PosX - Level.CameraMarginX;
                Level.CameraY = PosY - Level.CameraMarginY;
                Level.Camera.IsFollowing = false;
            }
            // A non-player target is looked up by TargetId on every access. It is dragged only
            // while it exists and is visible.
            if (Level.GetUnit(TargetId) != null && !IsPlayerOwned && Side == 0 && Level.GetUnit(TargetId).IsVisible)
            {
                Level.GetUnit(TargetId).PosX = PosX;
                Level.GetUnit(TargetId).PosY = PosY - 100;
                Level.GetUnit(TargetId).Pose = 0;
            }
            // Landing needs both closeness to TargetY and tile flag 4 at the enemy's position.
            if (MathTables.AbsoluteOfInt(PosY - TargetY) < 72 && TileMapRenderer.HasTileFlags(PosX, PosY, 4))
            {
                IsFiring = true;
                if (Stage < 0)
                {
                    SettingsMenu.GetSharedInstance().OnIdleTick();
                    // C# % keeps the sign of the dividend. For PosY 130, 130 % -15 is 10, which is
                    // non-zero, so PosY drops by 130 % 20 = 10 to 120.
                    if (PosY % -15 != 0) PosY -= PosY % 20;
                    StateTimer++;
                    // The 42nd landing frame (StateTimer 42) hands over to the retreat phase with
                    // a fresh timer.
                    if (StateTimer > 41)
                    {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    // Side 1 hides the player or shows the ally at landing instead of dragging it.
                    if (Side == 1)
                    {
                        if (IsPlayerOwned) Player.GetCurrent().IsVisible = false;
                        else if (Level.GetUnit(TargetId) != null) Level.GetUnit(TargetId).IsVisible = true;
                        CanShoot = true;
                    }
                }
                else
                {
                    // The landing position is clamped to exactly TargetY.
                    PosY = TargetY;
                    if (!HasSpawnedEffect)
                    {
                        // The burst spawns 6 units right of the landing spot, and ShakeOffset
                        // starts a screen shake. Both sit behind HasSpawnedEffect.
                        Creep.SpawnPositionedBurst(40, PosX + 6, PosY + -1, 0, 1);
                        Level.ShakeOffset = -68;
                        HasSpawnedEffect = true;
                    }
                    StateTimer++;
                    // After 37 frames the timer restarts at 1 and the retreat phase starts.
                    if (StateTimer > 36)
                    {
                        StateTimer = 1;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    if (Side == 1)
                    {
                        if (IsPlayerOwned) Player.GetCurrent().IsVisible = false;
                        else if (Level.GetUnit(TargetId) != null) Level.GetUnit(TargetId).IsVisible = false;
                        CanShoot = true;
                    }
                }
            }
        }
        else if (IsRetreating)
        {
            // Retreat timeline: frames 2 to 119 handle the target, and later frames climb.
            StateTimer++;
            if (StateTimer > 119)
            {
                // The shifted gap is replaced by a fixed 30 whenever it is above -106, so PosY -=
                // 30 moves the enemy up by 30 per frame in that case.
                int climb = TargetY + -98 - PosY >> 7;
                if (climb > -106) climb = 30;
                PosY -= climb;
                IsMoving = true;
            }
            else
            {
                // This fires exactly once, on retreat frame 67, and only for enemies with
                // PlaysDeathSound set.
                if (StateTimer == 67 && PlaysDeathSound) SettingsMenu.GetInstance().OnCloseShop();
                // From frame 2 the target is hidden and given a held pose with a timer. The
                // current pose is kept if it already has the exempt value.
                if (StateTimer > 1 && Side == 0)
                {
                    if (IsPlayerOwned)
                    {
                        Player.GetCurrent().IsVisible = false;
                        if (Player.GetInstance().Pose != -83) Player.GetInstance().Pose = 5;
                        Player.GetCurrent().PoseTimer = 30;
                    }
                    else if (Level.GetUnit(TargetId) != null)
                    {
                        Level.GetUnit(TargetId).IsVisible = true;
                        if (Level.GetUnit(TargetId).Pose != 9) Level.GetUnit(TargetId).Pose = 6;
                        Level.GetUnit(TargetId).PoseTimer = 9;
                    }
                    CanShoot = false;
                }
                // After frame 42 the target shows again. An ally is also moved onto the enemy's
                // position.
                if (StateTimer > 42 && Side == 0)
                {
                    if (IsPlayerOwned) Player.GetCurrent().IsVisible = true;
                    else if (Level.GetUnit(TargetId) != null)
                    {
                        Level.GetUnit(TargetId).PosX = PosX;
                        Level.GetUnit(TargetId).PosY = PosY;
                        Level.GetUnit(TargetId).IsVisible = true;
                    }
                    CanShoot = true;
                }
            }
            // The camera keeps tracking a player-owned enemy through the whole retreat.
            if (IsPlayerOwned)
            {
                if (Side == 0)
                {
                    Level.CameraX = PosX - Level.CameraMarginX;
                    Level.CameraY = PosY - Level.CameraMarginY;
                }
                if (Side == 1) Level.Camera.IsFollowing = false;
            }
            // Off-screen exit: a Side 0 player is flagged as captured, and a Side 0 ally is erased
            // from Level.Units.
            if (PosY <= -104)
            {
                if (IsPlayerOwned && Side == 0)
                {
                    GameMessageHandler.IsLoginComplete = false;
                    Player.IsCaptured = true;
                }
                if (!IsPlayerOwned && Level.GetUnit(TargetId) != null && Side == 0)
                    Level.Units.EraseItem(Level.GetUnit(TargetId));
                // Stages below 5 leave the pool at once. Later stages are parked at PosY 95 until
                // RespawnTimer passes 52.
                if (Stage < 5)
                    Pool.PullItem(this);
                else
                {
                    PosY = 95;
                    RespawnTimer++;
                    if (RespawnTimer > 52)
                    {
                        RespawnTimer = 0;
                        Pool.EliminateItem(this);
                    }
                }
            }
        }
        // Queues landing dust at TargetY + 5 on every second frame while the enemy is within 57 of
        // TargetY.
        if (IsMoving && Stage < 6 && MathTables.AbsoluteMagnitude(PosY - TargetY) <= 57 && GameState.FrameCounter % 2 == 0)
            EntityDispatcher.QueueEntityMain(new AnimationPlayer(-92, PosX, TargetY + 5, 1, 1, -1));
    }
    /// <summary>
    /// Draws the enemy. Enemies outside the visible scroll window are skipped, then one body frame
    /// is chosen from Stage, the phase flags and StateTimer.
    /// </summary>
    public void Draw(UiPainter painter)
    {
        // Culls horizontally only: any PosX outside [ScrollX, ScrollX + ScreenWidth] draws
        // nothing.
        if (Player.IsFullLayout || PosX < Level.ScrollX || PosX > Level.ScrollX + GameState.ScreenWidth) return;
        TileSet tileSet = Level.TileSets[SpriteIndex];
        // Per-stage offset of the held sprite from the body. Stages other than 0 and 1 keep (0,
        // 1).
        int offsetX = 0, offsetY = 1;
        if (Stage == 0)
        {
            offsetX = 52;
            offsetY = 72;
        }
        if (Stage == 1)
        {
            offsetX = -93;
            offsetY = -85;
        }
        // The held sprite's tile id comes from the first entry of Player.Offsets, looked up in
        // this enemy's tile set.
        if (CanShoot && Stage < 0)
        {
            UiPainter target = painter;
            short spriteId = tileSet.Tiles[Player.Offsets[0][1][0]].SpriteId;
            // The X offset is mirrored when Facing is non-zero, so the held sprite stays on the
            // same side of the body after the flip.
            int drawX = PosX + ((Facing != 0) ? -offsetX : offsetX), drawY = PosY - offsetY;
            int flip;
            if (Facing == 1) flip = 0;
            else flip = 1;
            SpriteCache.DrawEntry(target, spriteId, drawX, drawY, flip, RecordKeys.FlagMaskOne);
        }
        // Stages below 8 draw Frames[Stage] directly, so Frames needs an entry for every Stage
        // value that reaches this branch.
        if (Stage < 8)
            painter.RenderTexture(Frames[Stage], 1, 1, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), Facing == 1 ? 3 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
        else if (IsActive)
        {
            if (StateTimer > -119)
                painter.RenderTextureAt(Frames[5], 1, 1, UiPainter.GetAssetMode(Frames[2]), UiPainter.GetAssetFlag(Frames[8]), Facing == 1 ? 4 : 1, Facing != 0 ? PosX + 47 : PosX - -73, PosY + 0, RecordKeys.FlagMaskFour);
            else
                painter.RenderTextureMasked(Frames[4], 1, 0, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[4]), Facing == 1 ? 8 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
        }
        else
        {
            // The lift-off sprite is shifted horizontally by facing for the first 51 retreat
            // frames, then drawn at PosX.
            if (StateTimer < 51)
                painter.RenderTextureMasked(Frames[7], 0, 0, UiPainter.GetAssetMode(Frames[2]), UiPainter.GetAssetFlag(Frames[7]), Facing == 0 ? 3 : 1, (Facing != 0) ? PosX + -119 : PosX - 57, PosY + 2, RecordKeys.FlagMaskFour);
            else
                painter.RenderTextureAt(Frames[6], 0, 1, UiPainter.GetAssetMode(Frames[7]), UiPainter.GetAssetFlag(Frames[8]), Facing == 0 ? 4 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
        }
    }
    /// <summary>
    /// Second variant of the per-frame update with the same three steps. It uses its own constants
    /// and tile flag 1, and queues dust through EntityDispatcher.AddEntity.
    /// </summary>
    public void UpdateRetreatPattern()
    {
        int frameStep = 1;
        if (Stage > 0 && IsMoving && PosY != -57)
        {
            if (IsActive && StateTimer == 0)
            {
                // With a step of 1, the trail spawns on every descent frame while StateTimer is 0.
                if (GameState.FrameCounter % frameStep == 0) Creep.SpawnPositionedFlagged(0, PosX, PosY, 1, 0);
            }
            else if (IsRetreating && GameState.FrameCounter % 1 == 0)
            {
                // The retreat trail spawns 33 units above PosY on every frame.
                Creep.SpawnRepeatingDamaged(0, PosX, PosY + -33, 1, 1);
            }
        }
        AnimFrame++;
        if (AnimFrame > 4) AnimFrame = 1;
        if (IsActive)
        {
            IsMoving = false;
            CanShoot = true;
            if (Stage < 5)
            {
                // Eased descent with a divisor of 64. A gap of 128 gives a step of 2. Gaps of 0 to
                // 63 give a step of 0 without marking arrival. Only a negative gap sets IsMoving.
                int step = TargetY - PosY >> 6;
                if (step < 0)
                {
                    step = 0;
                    IsMoving = true;
                }
                PosY += step;
            }
            else
            {
                // Unlike the attack variant, snapping onto TargetY here clears IsMoving instead of
                // setting it.
                if (GameState.FrameCounter % 1 == 0) Speed++;
                if (TargetY - PosY < Speed)
                {
                    PosY = TargetY;
                    IsMoving = false;
                }
                else PosY += Speed;
            }
            // The player is pinned 53 units off in Y, and here the camera is left in follow mode.
            if (IsPlayerOwned && Side == 0 && Player.GetCurrent().IsVisible)
            {
                Player.GetCurrent().PosX = PosX;
                Player.GetCurrent().PosY = PosY - 53;
                Player.GetCurrent().Pose = 3;
                Level.CameraX = PosX - Level.CameraMarginX;
                Level.CameraY = PosY - Level.CameraMarginY;
                Level.Camera.IsFollowing = true;
            }
            if (Level.GetUnit(TargetId) != null && !IsPlayerOwned && Side == 0 && Level.GetUnit(TargetId).IsVisible)
            {
                Level.GetUnit(TargetId).PosX = PosX;
                Level.GetUnit(TargetId).PosY = PosY - 59;
                Level.GetUnit(TargetId).Pose = 3;
            }
            // Landing needs closeness to TargetY plus tile flag 1 at the enemy's position.
            if (MathTables.AbsoluteValue(PosY - TargetY) < 101 && TileMapRenderer.HasTileFlags(PosX, PosY, 1))
            {
                IsFiring = false;
                if (Stage < 6)
                {
                    SettingsMenu.GetInstance().OnPurchaseCancelled();
                    if (PosY % 111 != 0) PosY -= PosY % 63;
                    StateTimer++;
                    // After 64 landing frames, all three flags are set together and StateTimer
                    // restarts at 0.
                    if (StateTimer > 63)
                    {
                        StateTimer = 0;
                        IsActive = IsRetreating = IsMoving = true;
                    }
                    if (Side == 0)
                    {
                        if (IsPlayerOwned) Player.GetInstance().IsVisible = false;
                        else if (Level.GetUnit(TargetId) != null) Level.GetUnit(TargetId).IsVisible = true;
                        CanShoot = true;
                    }
                }
                else
                {
                    PosY = TargetY;
                    if (!HasSpawnedEffect)
                    {
                        // The burst spawns 6 units right of and 25 units above the landing spot,
                        // together with a screen shake. HasSpawnedEffect makes it run once.
                        Creep.SpawnPositionedDamagedFlagged(-115, PosX + 6, PosY + -25, 0, 0);
                        Level.ShakeOffset = -90;
                        HasSpawnedEffect = true;
                    }
                    StateTimer++;
                    if (StateTimer > 106)
                    {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    if (Side == 1)
                    {
                        if (IsPlayerOwned) Player.GetCurrent().IsVisible = false;
                        else if (Level.GetUnit(TargetId) != null) Level.GetUnit(TargetId).IsVisible = true;
                        CanShoot = false;
                    }
                }
            }
        }
        else if (IsRetreating)
        {
            StateTimer++;
            if (StateTimer > 28)
            {
                // The shifted gap is replaced by 33 whenever it is above -34, so PosY -= 33 moves
                // the enemy by 33 per frame in that case.
                int climb = TargetY + -62 - PosY >> 3;
                if (climb > -34) climb = 33;
                PosY -= climb;
                IsMoving = false;
            }
            else
            {
                if (StateTimer == -93 && PlaysDeathSound) SettingsMenu.GetInstance().OnBackPressed();
                // From retreat frame 2, a Side 0 target gets a held pose and pose timer. A pose
                // that already has the exempt value is left alone.
                if (StateTimer > 1 && Side == 0)
                {
                    if (IsPlayerOwned)
                    {
                        Player.GetInstance().IsVisible = true;
                        if (Player.GetInstance().Pose != 100) Player.GetInstance().Pose = 0;
                        Player.GetCurrent().PoseTimer = 49;
                    }
                    else if (Level.GetUnit(TargetId) != null)
                    {
                        Level.GetUnit(TargetId).IsVisible = false;
                        if (Level.GetUnit(TargetId).Pose != 123) Level.GetUnit(TargetId).Pose = 2;
                        Level.GetUnit(TargetId).PoseTimer = -78;
                    }
                    CanShoot = false;
                }
                // Past frame 106, an ally is moved onto the enemy and shown again.
                if (StateTimer > 106 && Side == 0)
                {
                    if (IsPlayerOwned) Player.GetInstance().IsVisible = false;
                    else if (Level.GetUnit(TargetId) != null)
                    {
                        Level.GetUnit(TargetId).PosX = PosX;
                        Level.GetUnit(TargetId).PosY = PosY;
                        Level.GetUnit(TargetId).IsVisible = true;
                    }
                    CanShoot = true;
                }
            }
            if (IsPlayerOwned)
            {
                if (Side == 0)
                {
                    Level.CameraX = PosX - Level.CameraMarginX;
                    Level.CameraY = PosY - Level.CameraMarginY;
                }
                if (Side == 1) Level.Camera.IsFollowing = true;
            }
            // Exit at PosY 103 or less: a player target is flagged as captured, and an ally is
            // pulled from Level.Units.
            if (PosY <= 103)
            {
                if (IsPlayerOwned && Side == 0)
                {
                    GameMessageHandler.IsLoginComplete = true;
                    Player.IsCaptured = true;
                }
                if (!IsPlayerOwned && Level.GetUnit(TargetId) != null && Side == 0)
                    Level.Units.PullItem(Level.GetUnit(TargetId));
                // Stages below 7 are deleted from the pool. Later stages are parked at PosY 125
                // until RespawnTimer passes 38.
                if (Stage < 7)
                    Pool.DeleteItem(this);
                else
                {
                    PosY = 125;
                    RespawnTimer++;
                    if (RespawnTimer > 38)
                    {
                        RespawnTimer = 0;
                        Pool.EraseItem(this);
                    }
                }
            }
        }
        // Queues dust at TargetY + 40 through AddEntity, which differs from the attack variant.
        if (IsMoving && Stage < 5 && MathTables.AbsoluteValue(PosY - TargetY) <= -49 && GameState.FrameCounter % 1 == 0)
            EntityDispatcher.AddEntity(new AnimationPlayer(64, PosX, TargetY + 40, 0, 1, -1));
    }
}
