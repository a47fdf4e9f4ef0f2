/*
 * Moves one enemy each frame through a descent, a hold near its target height, and a climb that
 * ends by returning it to Pool. UpdateLogic reads and writes shared static state:
 * GameState.FrameCount for timing, the Level camera offsets and remote players, and the local
 * Player, so a captured player's position and CanMove follow this enemy. StateTimer is reused: it
 * counts landed updates until the hold ends, then is reset and counts retreat updates before
 * climbing starts. Stages below 3 use an eased descent and leave the pool at once, while later
 * stages accelerate, shake the screen once and wait on RespawnTimer.
 */
using UnityEngine;

public partial class Enemy
{
    public void UpdateLogic()
    {
        // Trail bursts appear only on later stages while moving, and -80 is the parked height, so
        // a parked enemy emits nothing.
        if (Stage > 2 && IsMoving && PosY != -80)
        {
            if (IsActive && StateTimer == 0)
            {
                if (GameState.FrameCount % 3 == 0)
                {
                    Creep.SpawnPositionedBurst(1, PosX, PosY, 1, 0);
                }
            }
            else if (IsRetreating && GameState.FrameCount % 3 == 0)
            {
                Creep.SpawnPositionedBurst(1, PosX, PosY + 16, 1, 1);
            }
        }
        AnimFrame++;
        // AnimFrame cycles through 0 to 3.
        if (AnimFrame > 3)
        {
            AnimFrame = 0;
        }
        if (IsActive)
        {
            IsMoving = true;
            CanShoot = (Side != 0 ? true : false);
            if (Stage < 3)
            {
                // Eased descent of one eighth of the remaining gap: with TargetY 200 and PosY 120
                // the step is 10. Once the gap is under 8, the step is clamped to 1 and IsMoving
                // clears.
                int descentStep = (TargetY - PosY >> 3);
                if (descentStep < 1)
                {
                    descentStep = 1;
                    IsMoving = false;
                }
                PosY += descentStep;
            }
            else
            {
                // Speed rises by one every second frame, so the fall accelerates. When the gap is
                // smaller than Speed, the enemy snaps to TargetY instead of overshooting.
                if (GameState.FrameCount % 2 == 0)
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
            // With Side 1, the local player is pinned 30 units above the enemy, and the camera
            // offset is rebased on the enemy with following turned off.
            if (IsPlayerOwned && Side == 1 && Player.GetLocal().CanMove)
            {
                Player.GetLocal().X = PosX;
                Player.GetLocal().Y = PosY - 30;
                Player.GetLocal().State = 4;
                Level.CameraOffsetX = PosX - Level.CameraBaseX;
                Level.CameraOffsetY = PosY - Level.CameraBaseY;
                Level.Camera.IsFollowing = false;
            }
            // Same pinning for the remote player chosen by TargetId, checked for null before any
            // access.
            if (Level.GetRemotePlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.GetRemotePlayer(TargetId).CanMove)
            {
                Level.GetRemotePlayer(TargetId).X = PosX;
                Level.GetRemotePlayer(TargetId).Y = PosY - 30;
                Level.GetRemotePlayer(TargetId).State = 4;
            }
            // Landing needs PosY within 50 of TargetY and tile flag 2 at the enemy. Nothing in
            // this method clears IsFiring, which DrawAura2 reads.
            if (MathTables.AbsoluteMagnitude(PosY - TargetY) < 50 && TileMapRenderer.HasTileFlags(PosX, PosY, 2))
            {
                IsFiring = true;
                if (Stage < 3)
                {
                    SettingsMenu.GetInstance().OnPurchaseCancelled();
                    // Snaps down to a multiple of 24: PosY 250 becomes 240.
                    if (PosY % 24 != 0)
                    {
                        PosY -= PosY % 24;
                    }
                    // StateTimer must exceed 10, so the hold lasts 11 landed updates before
                    // retreat begins with the timer reset.
                    StateTimer++;
                    if (StateTimer > 10)
                    {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    // While held, a Side 1 target is frozen every frame and CanShoot clears.
                    if (Side == 1)
                    {
                        if (IsPlayerOwned)
                        {
                            Player.GetLocal().CanMove = false;
                        }
                        else if (Level.GetRemotePlayer(TargetId) != null)
                        {
                            Level.GetRemotePlayer(TargetId).CanMove = false;
                        }
                        CanShoot = false;
                    }
                }
                else
                {
                    PosY = TargetY;
                    // HasSpawnedEffect makes the burst and the ScreenShake of 10 fire only once.
                    if (!HasSpawnedEffect)
                    {
                        Creep.SpawnPositionedBurst(92, PosX + 4, PosY + 14, 1, 0);
                        Level.ScreenShake = 10;
                        HasSpawnedEffect = true;
                    }
                    StateTimer++;
                    // Later stages hold for 31 landed updates.
                    if (StateTimer > 30)
                    {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    if (Side == 1)
                    {
                        if (IsPlayerOwned)
                        {
                            Player.GetLocal().CanMove = false;
                        }
                        else if (Level.GetRemotePlayer(TargetId) != null)
                        {
                            Level.GetRemotePlayer(TargetId).CanMove = false;
                        }
                        CanShoot = false;
                    }
                }
            }
        }
        else if (IsRetreating)
        {
            StateTimer++;
            if (StateTimer > 30)
            {
                // Climb step is one eighth of TargetY + 24 - PosY, capped at 30. At PosY equal to
                // TargetY the step is 3, and it grows as the enemy rises, so the ascent speeds up.
                int ascentStep = (TargetY + 24 - PosY >> 3);
                if (ascentStep > 30)
                {
                    ascentStep = 30;
                }
                PosY -= ascentStep;
                IsMoving = true;
            }
            else
            {
                // Runs only on the 14th retreat update, and only when PlaysDeathSound is set.
                if (StateTimer == 14 && PlaysDeathSound)
                {
                    SettingsMenu.GetInstance().OnBackPressed();
                }
                // StateTimer is always at least 1 here. From the 13th update on, this block still
                // clears CanMove before the next block sets it true again, and a released remote
                // player is first moved to the enemy's position.
                if (StateTimer > 0 && Side == 0)
                {
                    if (IsPlayerOwned)
                    {
                        Player.GetLocal().CanMove = false;
                        if (Player.GetLocal().State != 14)
                        {
                            Player.GetLocal().State = 3;
                        }
                        Player.GetLocal().VelocityY = -3;
                    }
                    else if (Level.GetRemotePlayer(TargetId) != null)
                    {
                        Level.GetRemotePlayer(TargetId).CanMove = false;
                        if (Level.GetRemotePlayer(TargetId).State != 14)
                        {
                            Level.GetRemotePlayer(TargetId).State = 3;
                        }
                        Level.GetRemotePlayer(TargetId).VelocityY = -3;
                    }
                    CanShoot = false;
                }
                if (StateTimer > 12 && Side == 0)
                {
                    if (IsPlayerOwned)
                    {
                        Player.GetLocal().CanMove = true;
                    }
                    else if (Level.GetRemotePlayer(TargetId) != null)
                    {
                        Level.GetRemotePlayer(TargetId).X = PosX;
                        Level.GetRemotePlayer(TargetId).Y = PosY;
                        Level.GetRemotePlayer(TargetId).CanMove = true;
                    }
                    CanShoot = true;
                }
            }
            // Side 0 keeps the camera on the climbing enemy, while Side 1 hands the camera back to
            // following.
            if (IsPlayerOwned)
            {
                if (Side == 0)
                {
                    Level.CameraOffsetX = PosX - Level.CameraBaseX;
                    Level.CameraOffsetY = PosY - Level.CameraBaseY;
                }
                if (Side == 1)
                {
                    Level.Camera.IsFollowing = true;
                }
            }
            // Once at or above -80, a Side 0 target is removed: the local player is marked
            // WasTakenAway, and a remote player is struck from RemotePlayers.
            if (PosY <= -80)
            {
                if (IsPlayerOwned && Side == 0)
                {
                    GameMessageHandler.IsLoginComplete = false;
                    Player.WasTakenAway = true;
                }
                if (!IsPlayerOwned && Level.GetRemotePlayer(TargetId) != null && Side == 0)
                {
                    Level.RemotePlayers.StrikeItem(Level.GetRemotePlayer(TargetId));
                }
                // Later stages park at -80, stay in retreat, and leave the pool only after
                // RespawnTimer exceeds 80.
                if (Stage < 3)
                {
                    Pool.StrikeItem(this);
                }
                else
                {
                    PosY = -80;
                    RespawnTimer++;
                    if (RespawnTimer > 80)
                    {
                        RespawnTimer = 0;
                        Pool.StrikeItem(this);
                    }
                }
            }
        }
        // On early stages, every fifth frame while moving within 50 of TargetY, an AnimationPlayer
        // is queued at TargetY + 20.
        if (IsMoving && Stage < 3 && MathTables.AbsoluteMagnitude(PosY - TargetY) <= 50 && GameState.FrameCount % 5 == 0)
        {
            EntityDispatcher.InsertEntityFront(new AnimationPlayer(19, PosX, TargetY + 20, 2, 1, -1));
        }
    }
    public static void Despawn(Enemy enemy)
    {
        Pool.PostEntry(enemy);
    }
    public void DrawAura2(UiPainter painter)
    {
        // Draws at TargetY + 20 only on later stages, after the landing check has set IsFiring.
        if (Stage > 2 && IsFiring)
        {
            painter.DrawTexture(Texture, PosX, TargetY + 20, RecordKeys.FlagMaskFour);
        }
    }
}
