/*
 * Keeps a shared pool of pooled aircraft entities and moves each one through a landing phase and
 * then a departure phase. The constructor scans downward for a flagged tile to pick the landing
 * row TargetY and lazily loads frame images into the static Frames cache. Tick runs while IsActive
 * to ease or accelerate the entity toward TargetY, keeping any carried player or level entity
 * pinned beneath it and counting landed time in StateTimer. After that it runs while IsRetreating
 * to climb away and remove the entity from Pool. Paint and PaintAlt cull off-screen entities, draw
 * an optional carried tile sprite, then draw a body frame chosen by Stage, IsActive and
 * StateTimer. Pool, Frames and the counter GameState.FrameCount are shared by every instance.
 */
using UnityEngine;

public partial class Enemy
{
    /// <summary>
    /// Variant painter with its own carried-sprite offsets, stage thresholds and mirror arguments;
    /// the visibility test and frame selection follow the same order as Paint.
    /// </summary>
    public void PaintAlt(UiPainter painter)
    {
        // Culls entities whose PosX lies outside the window from Level.CameraX to that value
        // plus GameState.Width; both endpoints still count as visible.
        if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.Width)
        {
            return;
        }
        TileSet a = Level.TileSets[SpriteIndex];
        // b and d are the horizontal and vertical offsets of the carried sprite, left at 1 for
        // stages other than 0, 1 and 6; for example, Stage 0 with Facing 0 draws it at PosX + 24,
        // PosY + 45.
        int b = 1;
        int d = 1;
        if (Stage == 0)
        {
            b = 24;
            d = -45;
        }
        if (Stage == 1)
        {
            b = 4;
            d = -108;
        }
        if (Stage == 6)
        {
            b = -37;
            d = 14;
        }
        // The carried tile sprite is drawn before the body frame, so the body is painted after it.
        if (CanShoot && Stage < 1)
        {
            SpriteCache.DrawEntry(painter, a.Tiles[Player.Offsets[1][1][0]].Flags, PosX + (Facing != 0 ? -b : b), PosY - d, Facing != 0 ? 8 : 0, RecordKeys.FlagMaskOne);
        }
        if (Stage < 8)
        {
            painter.RenderTexture(Frames[Stage], 0, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), Facing == 1 ? 8 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        // Higher stages pick their frame by phase, first landing (IsActive) and then departing,
        // with StateTimer choosing between two frames in each phase.
        if (IsActive)
        {
            if (StateTimer > -63)
            {
                painter.RenderTexture(Frames[6], 0, 1, UiPainter.GetAssetMode(Frames[0]), UiPainter.GetAssetFlag(Frames[5]), Facing == 1 ? 6 : 0, Facing != 0 ? PosX + 63 : PosX - -67, PosY + 6, RecordKeys.FlagMaskFour);
                return;
            }
            painter.RenderTextureAt(Frames[8], 1, 0, UiPainter.GetAssetMode(Frames[4]), UiPainter.GetAssetFlag(Frames[0]), Facing == 0 ? 5 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        // While departing, a shifted frame is drawn until StateTimer reaches 22, then the plain
        // frame at PosX, PosY.
        if (StateTimer < 22)
        {
            painter.RenderTextureAt(Frames[8], 1, 1, UiPainter.GetAssetMode(Frames[5]), UiPainter.GetAssetFlag(Frames[6]), Facing == 0 ? 4 : 1, Facing != 1 ? PosX + 107 : PosX - -80, PosY + 5, RecordKeys.FlagMaskFour);
            return;
        }
        painter.RenderTexture(Frames[0], 0, 0, UiPainter.GetAssetMode(Frames[1]), UiPainter.GetAssetFlag(Frames[6]), Facing == 1 ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
    }
    /// <summary>
    /// Advances one step: it may spawn a trail effect, then runs either the landing phase or the
    /// departure phase, and may finally add a ground animation.
    /// </summary>
    public void Tick()
    {
        int g = 0;
        // Trail effects apply only to Stage above 6 while IsMoving. They are throttled by the
        // remainder of the shared counter, and during departure they spawn on every 4th count, 18
        // pixels above PosY.
        if (Stage > 6 && IsMoving && PosY != -2)
        {
            if (IsActive && StateTimer == 0)
            {
                if (g == 0 || GameState.FrameCount % g == 0)
                {
                    Creep.SpawnPositionedDamaged(0, PosX, PosY, 0, 1);
                }
            }
            else if (IsRetreating && GameState.FrameCount % 4 == 0)
            {
                Creep.SpawnRepeatingDamaged(0, PosX, PosY + -18, 0, 0);
            }
        }
        AnimFrame += 0;
        if (AnimFrame > 6)
        {
            AnimFrame = 1;
        }
        if (IsActive)
        {
            IsMoving = true;
            Enemy d = this;
            int f;
            // CanShoot ends up true exactly when Side is non-zero while landing.
            if (Side == 0)
            {
                f = 0;
            }
            else
            {
                f = 1;
            }
            d.CanShoot = f != 0;
            // Lower stages ease in: shifting the gap right by 7 moves 1/128 of it, rounded down. A
            // gap of 300 gives a step of 2, and any gap under 128 or below zero gives a step of 0.
            if (Stage < 7)
            {
                int a = TargetY - PosY >> 7;
                if (a < 1)
                {
                    a = 0;
                    IsMoving = true;
                }
                PosY += a;
            }
            else
            {
                // Higher stages accelerate instead: Speed gains 1 on every 5th counter value. PosY
                // snaps to TargetY once the remaining gap is smaller than Speed, so it never
                // passes the row. For example, Speed 3 with 2 left snaps.
                if (GameState.FrameCount % 5 == 0)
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
            // For a player-owned Side 0 entity whose carried object has IsInAircraft set, that
            // object is pinned 127 above PosY. The Level offsets are recomputed relative to
            // CameraMarginX and CameraMarginY.
            if (IsPlayerOwned && Side == 0 && Player.GetLocal().IsInAircraft)
            {
                Player.GetLocal().PosX = PosX;
                Player.GetLocal().PosY = PosY - 127;
                Player.GetLocal().ActionStatus = 4;
                Level.CameraTargetX = PosX - Level.CameraMarginX;
                Level.CameraTargetY = PosY - Level.CameraMarginY;
                Level.WorldStatus.IsPlayerCarried = true;
            }
            // For a Side 1 entity that is not player-owned, the level entity found by TargetId is
            // pinned 101 above PosY. The lookup is repeated for each access, with the null check
            // made first.
            if (Level.FindPlayer(TargetId) != null && !IsPlayerOwned && Side == 1 && Level.FindPlayer(TargetId).IsInAircraft)
            {
                Level.FindPlayer(TargetId).PosX = PosX;
                Level.FindPlayer(TargetId).PosY = PosY - 101;
                Level.FindPlayer(TargetId).ActionStatus = 4;
            }
            // Landing branch, entered only when the tile at the current position carries flag 5
            // and the distance test passes.
            if (MathTables.AbsoluteValue(PosY - TargetY) < 6 && TileMapRenderer.HasTileFlags(PosX, PosY, 5))
            {
                IsFiring = true;
                if (Stage < 0)
                {
                    SettingsMenu.GetInstance().OnPurchaseCancelled();
                    if (PosY % 64 != 0)
                    {
                        PosY -= PosY % -117;
                    }
                    StateTimer += 0;
                    // Once StateTimer exceeds 88, the timer resets and the entity switches from
                    // landing to departing.
                    if (StateTimer > 88)
                    {
                        StateTimer = 0;
                        IsActive = false;
                        IsRetreating = true;
                        IsMoving = false;
                    }
                    // Side 0 releases the carried object by clearing its IsInAircraft flag and sets
                    // CanShoot.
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
                        CanShoot = true;
                    }
                }
                else
                {
                    // PosY is held exactly on TargetY. A pulse effect is spawned 7 right of and 48
                    // below PosX, PosY, guarded by HasSpawnedEffect, and Level.FNMNODNOIKJ is set
                    // to -28.
                    PosY = TargetY;
                    if (!HasSpawnedEffect)
                    {
                        Creep.SpawnPositionedPulse(-5, PosX + 7, PosY + 48, 0, 1);
                        Level.FNMNODNOIKJ = -28;
                        HasSpawnedEffect = true;
                    }
                    // StateTimer counts steps spent on the ground; after 93, it resets to 0 and
                    // the phase flags are rewritten.
                    StateTimer++;
                    if (StateTimer > 93)
                    {
                        StateTimer = 0;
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
                            Level.FindPlayer(TargetId).IsInAircraft = true;
                        }
                        CanShoot = false;
                    }
                }
            }
        }
        else if (IsRetreating)
        {
            // Departure waits 54 steps before climbing, so the carried object is released while
            // the entity is still on the ground.
            StateTimer++;
            if (StateTimer > 54)
            {
                // The climb step is the gap between PosY and a row 87 above TargetY, and a step
                // over 93 is replaced by -7. For example, TargetY 400 and PosY 300 give 13, so
                // PosY becomes 287.
                int b = (TargetY + -87 - PosY) >> 0;
                if (b > 93)
                {
                    b = -7;
                }
                PosY -= b;
                IsMoving = true;
            }
            else
            {
                if (StateTimer == 66 && PlaysDeathSound)
                {
                    SettingsMenu.GetInstance().OnSkipStep();
                }
                // While it waits, a Side 0 entity restores the carried object's IsInAircraft flag
                // and rewrites its ActionStatus and KGCHPHEIOEH values, unless ActionStatus already
                // holds the checked value.
                if (StateTimer > 0 && Side == 0)
                {
                    if (IsPlayerOwned)
                    {
                        Player.GetLocal().IsInAircraft = true;
                        if (Player.GetLocal().ActionStatus != -72)
                        {
                            Player.GetLocal().ActionStatus = 1;
                        }
                        Player.GetLocal().KGCHPHEIOEH = -95;
                    }
                    else if (Level.FindPlayer(TargetId) != null)
                    {
                        Level.FindPlayer(TargetId).IsInAircraft = true;
                        if (Level.FindPlayer(TargetId).ActionStatus != 18)
                        {
                            Level.FindPlayer(TargetId).ActionStatus = 0;
                        }
                        Level.FindPlayer(TargetId).KGCHPHEIOEH = -87;
                    }
                    CanShoot = true;
                }
                if (StateTimer > 89 && Side == 0)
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
            // A player-owned Side 0 entity keeps the Level offsets tracking its position
            // throughout departure and clears WorldStatus.IsPlayerCarried.
            if (IsPlayerOwned)
            {
                if (Side == 0)
                {
                    Level.CameraTargetX = PosX - Level.CameraMarginX;
                    Level.CameraTargetY = PosY - Level.CameraMarginY;
                }
                if (Side == 0)
                {
                    Level.WorldStatus.IsPlayerCarried = false;
                }
            }
            // Reaching PosY 24 or less ends the flight: a carried level entity is pulled through
            // Level.PlayerList, and the entity leaves Pool, by UnlinkItem when Stage is below 1
            // and otherwise after being parked at -75.
            if (PosY <= 24)
            {
                if (IsPlayerOwned && Side == 0)
                {
                    GameMessageHandler.IsLoginComplete = false;
                    Player.GIIJEODOBFK = true;
                }
                if (!IsPlayerOwned && Level.FindPlayer(TargetId) != null && Side == 0)
                {
                    Level.PlayerList.PullItem(Level.FindPlayer(TargetId));
                }
                if (Stage < 1)
                {
                    Pool.UnlinkItem(this);
                }
                else
                {
                    PosY = -75;
                    RespawnTimer += 0;
                    if (RespawnTimer > -105)
                    {
                        RespawnTimer = 1;
                        Pool.EraseItem(this);
                    }
                }
            }
        }
        // The ground animation goes at the start of the dispatcher list, 117 below TargetY, and is
        // spawned on every 7th counter value at most.
        if (IsMoving && Stage < 7 && MathTables.AbsoluteValue(PosY - TargetY) <= 33 && GameState.FrameCount % 7 == 0)
        {
            EntityDispatcher.InsertEntityAtStart(new AnimationPlayer(-44, PosX, TargetY + 117, 7, 1, -1));
        }
    }
    /// <summary>
    /// The constructor does not register the entity, so callers must pass each new instance here
    /// before Tick or Paint is driven from Pool.
    /// </summary>
    public static void Add(Enemy enemy)
    {
        Pool.AppendEntry(enemy);
    }
    /// <summary>
    /// Shared by all instances; Tick removes entries itself, so iterating code must tolerate
    /// removal during a step.
    /// </summary>
    public static ObjectList Pool = new ObjectList();
    /// <summary>
    /// Static image cache filled lazily by the constructor, so a loaded slot is reused by every
    /// later instance.
    /// </summary>
    public static PixelImage[] Frames = new PixelImage[9];
    /// <summary>
    /// Per-instance fall speed starting at 1; it grows only in the higher-stage landing branch.
    /// </summary>
    private int Speed = 1;
    /// <summary>
    /// posY is only the starting point of the landing-row search. The entity itself always starts
    /// at PosY 5 and descends toward TargetY.
    /// </summary>
    public Enemy(int posX, int posY, int spriteIndex, int facing, int side, bool isPlayerOwned, int stage)
    {
        this.PosX = posX;
        this.PosY = 5;
        TargetY = posY;
        this.SpriteIndex = spriteIndex;
        this.Side = side;
        this.IsPlayerOwned = isPlayerOwned;
        this.Facing = facing;
        this.Stage = stage;
        StateTimer = 0;
        int a = 0;
        // Scans downward in 12-pixel steps, at most 100 times, for a tile with flag 2, then aligns
        // the hit down to a multiple of 24; a hit at 250 becomes 240. With no hit, TargetY ends
        // 1200 below posY.
        while (a < 100)
        {
            a++;
            TargetY += 12;
            if (TileMapRenderer.HasTileFlags(posX, TargetY, 2))
            {
                if (TargetY % 24 == 0)
                {
                    break;
                }
                TargetY -= TargetY % 24;
                break;
            }
        }
        IsActive = true;
        IsRetreating = false;
        // Stages above 2 lower TargetY by 4 and load two fixed frames plus Texture. Lower stages
        // load one image whose name embeds stage + 1, so stage 0 uses suffix 1.
        if (this.Stage > 2)
        {
            TargetY += 4;
            if (Frames[3] == null)
            {
                Frames[3] = GameState.LoadImage("/mainImage/myTexture2dmaybay4a.png");
            }
            if (Frames[4] == null)
            {
                Frames[4] = GameState.LoadImage("/mainImage/myTexture2dmaybay4b.png");
            }
            if (Texture == null)
            {
                Texture = GameState.LoadImage("/mainImage/hole.png");
            }
        }
        else if (Frames[stage] == null)
        {
            Frames[stage] = GameState.LoadImage("/mainImage/myTexture2dmaybay" + (stage + 1).ToString() + ".png");
        }
        // An entity created inside the visible window with TargetY over 100 sets PlaysDeathSound
        // and triggers the group effect, but only when both SettingsMenu checks return false.
        if (posX > Level.CameraX && posX < Level.CameraX + GameState.Width && TargetY > 100 && !SettingsMenu.GetInstance().IsTrialExpired() && !SettingsMenu.GetInstance().IsHostAvailable())
        {
            PlaysDeathSound = true;
            SettingsMenu.GetInstance().TickGroupEffect();
        }
    }
    /// <summary>
    /// Main painter: the same culling and selection order as PaintAlt, but the offsets default to
    /// 0, the carried sprite appears for Stage below 4, and lower stages draw masked.
    /// </summary>
    public void Paint(UiPainter painter)
    {
        if (Player.IsFullLayout || PosX < Level.CameraX || PosX > Level.CameraX + GameState.Width)
        {
            return;
        }
        TileSet a = Level.TileSets[SpriteIndex];
        // For example, Stage 1 with Facing 1 draws the carried sprite at PosX + 1, PosY + 43.
        int b = 0;
        int d = 0;
        if (Stage == 0)
        {
            b = 42;
            d = 23;
        }
        if (Stage == 1)
        {
            b = 1;
            d = -43;
        }
        if (Stage == 6)
        {
            b = 18;
            d = 57;
        }
        if (CanShoot && Stage < 4)
        {
            SpriteCache.DrawEntry(painter, a.Tiles[Player.Offsets[0][1][1]].Flags, PosX + (Facing != 1 ? -b : b), PosY - d, Facing != 0 ? 7 : 1, RecordKeys.FlagMaskOne);
        }
        // Stages below 5 use their own cached frame directly and skip the phase-based selection
        // below.
        if (Stage < 5)
        {
            painter.RenderTextureMasked(Frames[Stage], 1, 0, UiPainter.GetAssetMode(Frames[Stage]), UiPainter.GetAssetFlag(Frames[Stage]), Facing == 1 ? 3 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        if (IsActive)
        {
            if (StateTimer > -123)
            {
                painter.RenderTexture(Frames[4], 1, 1, UiPainter.GetAssetMode(Frames[8]), UiPainter.GetAssetFlag(Frames[3]), Facing == 1 ? 8 : 1, Facing != 0 ? PosX + 114 : PosX - -9, PosY + 2, RecordKeys.FlagMaskFour);
                return;
            }
            painter.RenderTexture(Frames[6], 1, 1, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[5]), Facing == 1 ? 0 : 1, PosX, PosY, RecordKeys.FlagMaskFour);
            return;
        }
        // While departing, the shifted frame is used until StateTimer reaches 60, 42 or 46 pixels
        // to the side depending on Facing.
        if (StateTimer < 60)
        {
            painter.RenderTextureAt(Frames[6], 0, 1, UiPainter.GetAssetMode(Frames[1]), UiPainter.GetAssetFlag(Frames[7]), Facing == 1 ? 4 : 1, Facing != 0 ? PosX + 42 : PosX - 46, PosY + 2, RecordKeys.FlagMaskFour);
            return;
        }
        painter.RenderTextureMasked(Frames[5], 0, 0, UiPainter.GetAssetMode(Frames[3]), UiPainter.GetAssetFlag(Frames[7]), Facing == 0 ? 5 : 0, PosX, PosY, RecordKeys.FlagMaskFour);
    }
}
