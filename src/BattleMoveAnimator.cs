/// <summary>
/// Moves one attack projectile toward its target in fixed-point steps and draws it with a trail of
/// aging particles. The constructor aims at FocusTarget, or Target when there is none. Each tick
/// StepSmoothTrajectory turns the heading at most 15 degrees per substep, speeds up, records trail
/// points and ages them. DrawFrameFlash paints the trail, the animated projectile frames and random
/// sparks. Once the projectile is within 20 units of the aim point, or no target is left, EndMove
/// lands the hit and clears the battler's move fields.
/// </summary>
public class BattleMoveAnimator
{
    public Player Battler;
    public TileMapData Move;
    public int Heading;
    public int DeltaX;
    public int DeltaY;
    public int Speed;
    public int PosX;
    public int PosY;
    public ObjectList ActiveParticles = new ObjectList();
    public int Phase;
    private int stepCount;
    private int offsetX;
    private int offsetY;
    public bool SpeedLocked;
    public bool IsActive = true;
    public PlayerProfile Context;

    /// <summary>
    /// Clears every move reference on Battler last, so it runs after FinishMove, ResumeIdle and any
    /// impact spawn.
    /// </summary>
    private void EndMove()
    {
        // The click sound plays only when no impact is pending and PosX lies between CameraX and
        // CameraX plus the screen width.
        if (!Battler.PendingImpact && PosX >= Level.CameraX && PosX <= Level.CameraX + GameState.ScreenWidth)
        {
            SettingsMenu.GetInstance().PlayClickEffect();
        }
        Battler.FinishMove();
        if (Battler.IsAlive)
        {
            Battler.ResumeIdle();
        }
        if (Battler.PendingImpact)
        {
            Battler.PendingImpact = false;
            // The charged flag survives the impact for element types 14 and 5, and for a dead
            // battler.
            if (Battler.IsCharged && Battler.IsAlive && Battler.ElementType != 14 && Battler.ElementType != 5)
            {
                Battler.IsCharged = false;
            }
            Level.GetInstance().SpawnImpact(PosX, PosY);
        }
        Battler.CurrentMove = null;
        Battler.IsCasting = false;
        Battler.Context = null;
        Battler.ActiveAnimator = null;
    }

    public BattleMoveAnimator(Player battler, int moveIndex, PlayerProfile context, int posX, int posY)
    {
        Context = context;
        this.Battler = battler;
        Move = Level.Moves[moveIndex];
        Speed = Move.Timestamp;
        this.PosX = posX;
        this.PosY = posY;
        // A non-null FocusTarget takes priority over Target, here and in every step.
        IScreenRegion target = ((battler.FocusTarget == null) ? battler.Target : battler.FocusTarget);
        SetVelocityTurn(MathTables.Atan2FullCircle(target.GetWidth() - posX, target.GetHeight() - posY));
    }

    public void DrawFrameFlash(UiPainter painter)
    {
        if (IsActive)
        {
            // The heading is mirrored as 360 - Heading before lookup, and the same table index
            // gives both the phase and the sprite size.
            int tableIndex = Bullet.FindTableIndexC(360 - Heading);
            int phase = Bullet.PhaseSequence[tableIndex];
            int size = Bullet.Sizes[tableIndex];
            // Only the newer half of the trail, from ItemCount / 2 on, gets the Weights sprite
            // under the projectile.
            for (int index = ActiveParticles.ItemCount() / 2; index < ActiveParticles.ItemCount(); index++)
            {
                GridPosition particle = (GridPosition)ActiveParticles.PeekItem(index);
                SpriteCache.DrawSlot(painter, Move.Weights[particle.Count], particle.Row, particle.Column, 0, 3);
            }
            // Both the column and row frame sets cycle with the global frame count, so both must
            // have the same length as GridColumns.
            int frame = GameState.FrameCount % Move.GridColumns.Length;
            SpriteCache.DrawSlot(painter, Move.GridColumns[frame][phase], PosX, PosY, size, 3);
            for (int index = 0; index < ActiveParticles.ItemCount(); index++)
            {
                GridPosition particle = (GridPosition)ActiveParticles.PeekItem(index);
                SpriteCache.DrawSlot(painter, Move.Samples[particle.Count], particle.Row, particle.Column, 0, 3);
            }
            SpriteCache.DrawSlot(painter, Move.GridRows[frame][phase], PosX, PosY, size, 3);
            for (int index = 0; index < ActiveParticles.ItemCount(); index++)
            {
                GridPosition particle = (GridPosition)ActiveParticles.PeekItem(index);
                // A particle gets a spark only when the random draw is under Move.Width,
                // alternating Bounds and Offsets sprites on odd and even frames.
                if (MathTables.AbsoluteMagnitude(Bullet.RandomSource.NextInt(100)) < Move.Width)
                {
                    SpriteCache.DrawSlot(painter, (GameState.FrameCount % 2 != 0) ? Move.Bounds[particle.Count] : Move.Offsets[particle.Count], particle.Row, particle.Column, 0, 3);
                }
            }
            painter.SetColorFromInt(16711680);
        }
    }

    public void StepSmoothTrajectory()
    {
        if (!IsActive)
        {
            return;
        }
        if (Battler.FocusTarget == null && Battler.Target == null)
        {
            EndMove();
            return;
        }
        IScreenRegion target = ((Battler.FocusTarget == null) ? Battler.Target : Battler.FocusTarget);
        // Move.Height sets how many substeps run per tick, and each substep adds one trail point
        // when the move has Samples sprites.
        for (int i = 0; i < Move.Height; i++)
        {
            if (Move.Samples.Length != 0)
            {
                ActiveParticles.JoinEntry(new GridPosition(PosX, PosY));
            }
            // The aim point sits 10 units to the battler's side of the target's GetWidth value.
            int side = ((Battler.GetWidth() > target.GetWidth()) ? 10 : (-10));
            offsetX = target.GetWidth() + side - PosX;
            offsetY = target.GetHeight() - target.GetY() / 2 - PosY;
            stepCount++;
            // Arrival needs both axes within 20, and the hit is applied only to a living Target.
            if (MathTables.AbsoluteMagnitude(offsetX) < 20 && MathTables.AbsoluteMagnitude(offsetY) < 20)
            {
                if (Battler.Target != null && Battler.Target.IsAlive)
                {
                    Battler.Target.ApplyHit(Battler.Target.HitSource, 0L, Battler.Target.HitSkill, Battler.Target.HitFlags);
                }
                EndMove();
                return;
            }
            int newHeading = MathTables.Atan2FullCircle(offsetX, offsetY);
            // Turning happens when the new heading is within 90 degrees or the squared distance
            // exceeds 4096, meaning more than 64 units away. For example, a far target with
            // Heading 350 and new heading 10 gives a difference of -340, below -180, so Heading
            // becomes 365, normalized to 5.
            if (MathUtil.AbsoluteMagnitude(newHeading - Heading) < 90 || offsetX * offsetX + offsetY * offsetY > 4096)
            {
                if (MathUtil.AbsoluteMagnitude(newHeading - Heading) < 15)
                {
                    Heading = newHeading;
                }
                else if (newHeading - Heading >= 0 && newHeading - Heading < 180 || newHeading - Heading < -180)
                {
                    Heading = MathTables.NormalizeDegrees360(Heading + 15);
                }
                else
                {
                    Heading = MathTables.NormalizeDegrees360(Heading - 15);
                }
            }
            // Unless SpeedLocked, speed grows by 1024 per substep until it reaches at least 8192.
            if (!SpeedLocked && Speed < 8192)
            {
                Speed += 1024;
            }
            // Speed and the trig table values are in units of 1024, so shifting right by 10 leaves
            // the per-substep delta.
            DeltaX = Speed * MathTables.CotDegrees(Heading) >> 10;
            DeltaY = Speed * MathTables.SinDegrees(Heading) >> 10;
            offsetX += DeltaX;
            int stepX = offsetX >> 10;
            PosX += stepX;
            // Masking with 1023 keeps the low ten bits in the offset after the whole units move
            // into the position.
            offsetX &= 1023;
            offsetY += DeltaY;
            int stepY = offsetY >> 10;
            PosY += stepY;
            offsetY &= 1023;
        }
        // Each tick every particle's Count goes up by one, and a particle is unlinked once Count
        // reaches the number of Samples sprites.
        for (int j = 0; j < ActiveParticles.ItemCount(); j++)
        {
            GridPosition particle = (GridPosition)ActiveParticles.PeekItem(j);
            particle.Count = particle.Count + 1;
            if (particle.Count >= Move.Samples.Length)
            {
                ActiveParticles.UnlinkAt(j);
            }
        }
    }

    /// <summary>
    /// Sets the heading and recomputes the deltas at the current Speed, so it must run after Speed
    /// is set.
    /// </summary>
    public void SetVelocityTurn(int heading)
    {
        this.Heading = heading;
        DeltaX = Speed * MathTables.CotDegrees(heading) >> 10;
        DeltaY = Speed * MathTables.SinDegrees(heading) >> 10;
    }
}
