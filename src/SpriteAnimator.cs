/// <summary>
/// Eases a sprite's position toward a target with integer spring steps, walks a looping list of
/// frames, and draws it or spawns effects at its position. Each TickFrame method first calls one
/// SpringTick method, which moves PosX/PosY toward TargetX/TargetY through VelocityX/VelocityY. It
/// then copies frameSequence[frameCursor] into Frame on calls where GameState.FrameCount is a
/// multiple of its period, and wraps frameCursor. The sequence methods replace frameSequence,
/// Steps, SweepStart and SweepEnd together. Render methods use SweepStart/SweepEnd while Steps is
/// above their threshold, and built-in values plus a counter-driven bob otherwise.
/// </summary>
public class SpriteAnimator {
    public short Variant;
    public int Mode;
    public int Frame;
    public int Tint;
    /// <summary>
    /// Goal for PosY; a SpringTick method changes PosY and VelocityY only while the two differ, so
    /// velocity left over at arrival stays stored but unused until the target moves.
    /// </summary>
    public int TargetY;
    public int PosY;
    /// <summary>
    /// Velocity kept at a scale above position: each SpringTick shifts it right to get the step and
    /// then ANDs it with a mask, so only the bits that mask allows carry into the next call.
    /// </summary>
    public int VelocityY;
    /// <summary>
    /// Overwritten by every SpringTick with the distance to TargetY shifted left; it holds only the
    /// last pull and feeds nothing but VelocityY in the same call.
    /// </summary>
    public int ForceY;
    public int Offset;
    /// <summary>
    /// The X fields mirror the Y group above, but each SpringTick method uses its own shift and
    /// mask constants per axis, so X and Y can ease at different rates.
    /// </summary>
    public int TargetX;
    public int PosX;
    public int VelocityX;
    public int ForceX;
    public int Spread;
    /// <summary>
    /// Replaces each render method's built-in start value once Steps passes that method's
    /// threshold; it is only ever written together with frameSequence, Steps and SweepEnd.
    /// </summary>
    public int SweepStart;
    public int SweepEnd;
    /// <summary>
    /// Index of the next frameSequence entry to copy into Frame. It starts at 0 and no sequence
    /// method resets it, so a TickFrame read needs it to already be inside the current array.
    /// </summary>
    private int frameCursor;
    public ChatBubblePanel Config = new ChatBubblePanel();
    /// <summary>
    /// Starts at -1 so every render method draws with its built-in sweep values until a sequence
    /// method stores a count; renders test Steps &gt; 0 or Steps &gt; 1, so a count of 1 switches
    /// only the first group.
    /// </summary>
    public int Steps = -1;

    /// <summary>
    /// Default loop, read with a wrap to 0, plays 0,1,2,1,0,1,2,1, so the sprite swings out and
    /// back without showing 0 or 2 twice in a row.
    /// </summary>
    private int[] frameSequence = new int[] {
        0,
        1,
        2,
        1
    };

    /// <summary>
    /// Only Frame is randomised, through MathTables.RandomStepTowards with 0 and 3; frameCursor
    /// still starts at 0, so the first frame a TickFrame copies in is frameSequence[0], whatever
    /// Frame began as.
    /// </summary>
    public SpriteAnimator() {
        Frame = MathTables.RandomStepTowards(0, 3);
    }

    /// <summary>
    /// C# takes the sign of a remainder from the left operand, so % -100 gives the same values as %
    /// 100 for a non-negative counter. The y offset is 5 on phases 9 to 99 and 4 on phases 0 to 8,
    /// which is 91 of each 100 values.
    /// </summary>
    public void DrawShadow() {
        Creep.SpawnPositionedSustained(91, PosX, PosY + 4 + (GameState.FrameCount % -100 > 8 ? 1 : 0), 1);
    }

    public void TickFrameSettled() {
        // The spring step runs before the frame check, so position eases on every call even when
        // Frame stays put.
        SpringTickMedium();
        if (GameState.FrameCount % 5 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    /// <summary>
    /// Offset is 6 on phases 0 to 3 of each 81 and 5 otherwise, the reverse of DrawShadow, which
    /// raises its offset on most phases.
    /// </summary>
    public void DrawDustPuff() {
        Creep.SpawnPositionedBurstSimple(-121, PosX, PosY + 5 + (GameState.FrameCount % 81 > 3 ? 0 : 1), 0);
    }

    /// <summary>
    /// A count below 1 leaves all four fields untouched, so the call applies fully or not at all.
    /// Arrays are reference types: frames is kept, not copied, and later edits by the caller show
    /// up in Frame. Since frameCursor is kept, frames must be non-null and longer than the current
    /// cursor before the next TickFrame call.
    /// </summary>
    public void SetSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Same guard and stores as SetSequence; frameCursor and Frame are left as they are.
    /// </summary>
    public void ResetSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// With Steps at 0 or below it draws with 68 and -9 and a bob of 1 on counter phases 8 to 75 of
    /// each 76 (68 of 76 values). With a positive Steps it uses SweepStart/SweepEnd and a bob of 0.
    /// </summary>
    public void RenderBackdrop(UiPainter painter) {
        int startValue = 68;
        int endValue = -9;
        int bob = GameState.FrameCount % -76 > 7 ? 1 : 0;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        UiPainter target = painter;
        short variant = Variant;
        int frame = Frame;
        int x = PosX;
        int y = PosY + 3 + bob;
        int drawStart = startValue;
        int drawEnd = endValue;
        int flip;
        // Only Mode 0 gives flip 0; every other Mode, negative ones included, gives 1.
        if (Mode == 0) {
            flip = 0;
        } else {
            flip = 1;
        }
        // Variant is cast to int for DrawSlotScaled; the DrawEntryScaled calls further on pass the
        // short directly.
        SpriteCache.DrawSlotScaled(target, (int) variant, frame, x, y, drawStart, drawEnd, flip, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// The effect drops one unit on phases 2 to 8 of each 9, seven of nine values.
    /// </summary>
    public void DrawGlow() {
        Creep.SpawnPositionedSwift(-34, PosX, PosY + 2 + (GameState.FrameCount % 9 > 1 ? 1 : 0), 0);
    }

    public void TickFrameFull() {
        SpringTickHeavy();
        if (GameState.FrameCount % 1 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    /// <summary>
    /// With the default loop and period 3, Frame is 0 at counter 0, 1 at 3, 2 at 6 and 1 at 9. The
    /// cursor, now 4, wraps in the same call, so counter 12 shows 0 again; Frame holds between
    /// those values.
    /// </summary>
    public void TickFrameThird() {
        SpringTickFirm();
        if (GameState.FrameCount % 3 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        // The wrap runs on every call and after the read, so the next read's index is back inside
        // the current array as long as it was inside when the call began.
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    /// <summary>
    /// One frame per 8 counter values, so the default four-entry loop repeats every 32 values.
    /// </summary>
    public void TickFrameEighth() {
        SpringTickLoose();
        if (GameState.FrameCount % 8 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    /// <summary>
    /// Subtraction binds tighter than &lt;&lt; in C#, so ForceY is (TargetY - PosY) * 32 while that
    /// fits an int. From PosY 0 to TargetY 4 at rest: ForceY 128, VelocityY 128, PosY += 128
    /// &gt;&gt; 5 = 4, so it lands in one call.
    /// </summary>
    public void SpringTickBasic() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 5;
            VelocityY += ForceY;
            PosY += VelocityY >> 5;
            // -19 is the complement of 18, so this clears bits 1 and 4 and keeps the rest; in the
            // example above, 128 & -19 stays 128.
            VelocityY &= -19;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 6;
            VelocityX += ForceX;
            PosX += VelocityX >> 1;
            VelocityX &= -68;
        }
    }

    /// <summary>
    /// % 61 &gt; 0 fails only on multiples of 61, so the offset is 8 except once every 61 values,
    /// when it is 7.
    /// </summary>
    public void DrawSmoke() {
        Creep.SpawnPositionedMarked(9, PosX, PosY + 7 + (GameState.FrameCount % 61 > 0 ? 1 : 0), 0);
    }

    /// <summary>
    /// Offset is 4 on phases 6 to 9 and 3 on 0 to 5, the same % 10 &gt; 5 test RenderForeground
    /// uses for its bob.
    /// </summary>
    public void DrawSparks() {
        Creep.SpawnPositionedBurstSimple(60, PosX, PosY + 3 + (GameState.FrameCount % 10 > 5 ? 1 : 0), 1);
    }

    /// <summary>
    /// With Steps at 0 or below, start and end are both 32. The flip argument is 0 for Mode 1 and 2
    /// for every other Mode.
    /// </summary>
    public void RenderForeground(UiPainter painter) {
        int startValue = 32;
        int endValue = 32;
        int bob = GameState.FrameCount % 10 > 5 ? 1 : 0;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        SpriteCache.DrawSlotScaled(painter, (int) Variant, Frame, PosX, PosY + 3 + bob, startValue, endValue, Mode != 1 ? 2 : 0, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// Wrapping to 1 plays entry 0 once as an intro: with the default loop and period 3, frames run
    /// 0,1,2,1, then 1,2,1, 1,2,1 and so on. A one-entry array would wrap the cursor to 1, past its
    /// end, so this loop needs at least two entries.
    /// </summary>
    public void TickFrameWrapOne() {
        SpringTickSteady();
        if (GameState.FrameCount % 3 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    /// <summary>
    /// Same all-or-nothing store as SetSequence, accepting counts of 1 and up.
    /// </summary>
    public void LoadSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void ReplaceSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Stores the same four fields as SetSequence under the same steps &gt;= 1 guard.
    /// </summary>
    public void ApplySequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// The threshold here is Steps &gt; 1, so a sequence stored with a count of 1 still draws with
    /// -48 and -88. Once it switches, the bob is fixed at 1. The flip argument is 1 for Mode 1 and
    /// 0 otherwise.
    /// </summary>
    public void RenderOverlay(UiPainter painter) {
        int startValue = -48;
        int endValue = -88;
        int bob = GameState.FrameCount % 45 > 6 ? 0 : 0;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 0 + bob, startValue, endValue, Mode != 1 ? 0 : 1, RecordKeys.FlagMaskSeven);
    }

    public void TickFrameHalf() {
        SpringTickLight();
        if (GameState.FrameCount % 1 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void ConfigureSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void DrawHaze() {
        Creep.SpawnPositionedSustained(110, PosX, PosY + 7 + (GameState.FrameCount % 53 > 4 ? 1 : 1), 1);
    }

    public void TickFrameQuarter() {
        // Period 3 with SpringTickTight and a wrap to 0; it follows the same frame schedule as
        // TickFrameThird, but with a different spring.
        SpringTickTight();
        if (GameState.FrameCount % 3 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void TickFrameFifth() {
        SpringTickTight();
        if (GameState.FrameCount % 5 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    /// <summary>
    /// Accepts a count of 0, unlike SetSequence. With Steps 0, the frames and sweep values are
    /// stored, but every render method keeps its built-in sweep values, since they all test Steps
    /// &gt; 0 or &gt; 1.
    /// </summary>
    public void AssignSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// The Y mask 12 keeps only bits 2 and 3, so VelocityY ends every call as 0, 4, 8 or 12,
    /// whatever its sign was before. On X, the pull is distance * 128 and the step velocity
    /// &gt;&gt; 6.
    /// </summary>
    public void SpringTickSoft() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 5;
            VelocityY += ForceY;
            PosY += VelocityY >> 3;
            VelocityY &= 12;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 7;
            VelocityX += ForceX;
            PosX += VelocityX >> 6;
            VelocityX &= -67;
        }
    }

    public void TickFrameSixth() {
        // SpringTickQuick plus period 8 and a wrap to 1, so after the first pass, entry 0 is
        // skipped and each later pass takes 24 counter values with four entries.
        SpringTickQuick();
        if (GameState.FrameCount % 8 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    /// <summary>
    /// Period 2: with the default loop, Frame changes every other value and the whole loop repeats
    /// every 8.
    /// </summary>
    public void TickFrameSecond() {
        SpringTickTight();
        if (GameState.FrameCount % 2 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void TickFrameLoose() {
        SpringTickSteady();
        if (GameState.FrameCount % 8 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void DrawRing() {
        Creep.SpawnPositionedLoaded(-93, PosX, PosY + 4 + (GameState.FrameCount % 40 > 7 ? 0 : 0), 0);
    }

    /// <summary>
    /// Counts of 0 and up are stored; see AssignSequence for what Steps 0 means to the render
    /// methods.
    /// </summary>
    public void UpdateSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void DrawBurst() {
        Creep.SpawnPositionedSustained(-55, PosX, PosY + 5 + (GameState.FrameCount % 91 > 6 ? 1 : 1), 0);
    }

    /// <summary>
    /// The Y pull is distance * 2 and the step is velocity &gt;&gt; 5. From rest, any distance
    /// under 16 moves nothing on the first call (15 * 2 = 30, 30 &gt;&gt; 5 = 0), so velocity must
    /// build first. -115 clears bits 1, 4, 5 and 6; X mask 30 keeps VelocityX even, from 0 to 30.
    /// </summary>
    public void SpringTickDamped() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 1;
            VelocityY += ForceY;
            PosY += VelocityY >> 5;
            VelocityY &= -115;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 6;
            VelocityX += ForceX;
            PosX += VelocityX >> 6;
            VelocityX &= 30;
        }
    }

    public void DrawTrail() {
        Creep.SpawnPositionedLinked(-12, PosX, PosY + 2 + (GameState.FrameCount % -10 > 7 ? 1 : 1), 0);
    }

    /// <summary>
    /// Mask 73 keeps bits 0, 3 and 6 of VelocityY. -92 clears bits 0, 1, 3, 4 and 6 of VelocityX,
    /// keeping its sign bit.
    /// </summary>
    public void SpringTickStiff() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 3;
            VelocityY += ForceY;
            PosY += VelocityY >> 2;
            VelocityY &= 73;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 8;
            VelocityX += ForceX;
            PosX += VelocityX >> 5;
            VelocityX &= -92;
        }
    }

    /// <summary>
    /// Install, Swap, Queue, Bind, Attach, SetFramePlan and SetFrameCycle all share SetSequence's
    /// steps &gt;= 1 guard.
    /// </summary>
    public void InstallSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Store, Change, Prepare and the SetFrameTiming/Loop/Range/Order/Group methods share the steps
    /// &gt;= 0 guard of AssignSequence.
    /// </summary>
    public void StoreSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void TickFrameQuad() {
        SpringTickTight();
        if (GameState.FrameCount % 4 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void ChangeSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void SwapSequence(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Y pull is distance * 256, stepped by velocity &gt;&gt; 5; X pull is distance * 16, stepped
    /// by velocity &gt;&gt; 3. Mask 72 leaves VelocityY as 0, 8, 64 or 72; -52 clears bits 0, 4 and
    /// 5 of VelocityX.
    /// </summary>
    public void SpringTickHeavy() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 8;
            VelocityY += ForceY;
            PosY += VelocityY >> 5;
            VelocityY &= 72;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 4;
            VelocityX += ForceX;
            PosX += VelocityX >> 3;
            VelocityX &= -52;
        }
    }

    /// <summary>
    /// Uses 62 and -18 until Steps is positive. The default bob puts the sprite one unit lower on
    /// phases 0 to 2 of each 77; a stored sequence fixes it at 1. The flip argument is 2 for any
    /// Mode but 1, and 1 for Mode 1.
    /// </summary>
    public void RenderCanopy(UiPainter painter) {
        int startValue = 62;
        int endValue = -18;
        int bob = GameState.FrameCount % 77 > 2 ? 0 : 1;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawSlotScaled(painter, (int) Variant, Frame, PosX, PosY + 0 + bob, startValue, endValue, Mode != 1 ? 2 : 1, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// The flip argument is 3 for any non-zero Mode and 1 for Mode 0. The default bob is 1 on
    /// phases 0 to 4 of each 126; a positive Steps sets it to 0 and switches to the stored sweep.
    /// </summary>
    public void RenderShimmer(UiPainter painter) {
        int startValue = -34;
        int endValue = 34;
        int bob = GameState.FrameCount % 126 > 4 ? 0 : 1;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 0 + bob, startValue, endValue, Mode != 0 ? 3 : 1, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// Needs Steps &gt; 1 to leave -69 and 18. The default bob is 1 on phases 0 to 7 of each 70,
    /// and the base y offset is 8, the largest of the render methods. The flip argument is 8 unless
    /// Mode is 1.
    /// </summary>
    public void RenderVeil(UiPainter painter) {
        int startValue = -69;
        int endValue = 18;
        int bob = GameState.FrameCount % -70 > 7 ? 0 : 1;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        SpriteCache.DrawSlotScaled(painter, (int) Variant, Frame, PosX, PosY + 8 + bob, startValue, endValue, Mode != 1 ? 8 : 0, RecordKeys.FlagMaskSeven);
    }

    public void QueueFrames(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Needs Steps &gt; 1 to replace 120 and 19, and then the bob drops to 0. The flip argument is
    /// 0 for non-zero Mode and 1 for Mode 0.
    /// </summary>
    public void RenderSilhouette(UiPainter painter) {
        int startValue = 120;
        int endValue = 19;
        int bob = GameState.FrameCount % 72 > 3 ? 1 : 1;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 3 + bob, startValue, endValue, Mode != 0 ? 0 : 1, RecordKeys.FlagMaskSeven);
    }

    public void DrawFlare() {
        // The SpawnPositionedMarked call gets an offset of 4 on y and a last argument of 1.
        Creep.SpawnPositionedMarked(73, PosX, PosY + 3 + (GameState.FrameCount % 70 > 0 ? 1 : 1), 1);
    }

    public void DrawMist() {
        Creep.SpawnPositionedRepeating(106, PosX, PosY + 5 + (GameState.FrameCount % 16 > 4 ? 0 : 0), 0);
    }

    /// <summary>
    /// The default bob is 1 on phases 6 to 25 of each 26. A positive Steps keeps the bob at 1 and
    /// swaps in the stored sweep. The flip argument is 6 unless Mode is 1.
    /// </summary>
    public void RenderHighlight(UiPainter painter) {
        int startValue = -4;
        int endValue = -116;
        int bob = GameState.FrameCount % 26 > 5 ? 1 : 0;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 2 + bob, startValue, endValue, Mode != 1 ? 6 : 0, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// Needs Steps &gt; 1; the base y offset is 7, and a stored sequence adds a fixed bob of 1. The
    /// flip argument is 7 for non-zero Mode and 1 for Mode 0.
    /// </summary>
    public void RenderShade(UiPainter painter) {
        int startValue = 78;
        int endValue = -79;
        int bob = GameState.FrameCount % 89 > 8 ? 0 : 0;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 7 + bob, startValue, endValue, Mode != 0 ? 7 : 1, RecordKeys.FlagMaskSeven);
    }

    public void TickFrameSpring() {
        SpringTickBasic();
        if (GameState.FrameCount % 6 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void DrawPulse() {
        Creep.SpawnPositionedBurstSimple(115, PosX, PosY + 4 + (GameState.FrameCount % -23 > 0 ? 1 : 1), 0);
    }

    /// <summary>
    /// The Y pull is distance * 128 and the step velocity &gt;&gt; 6; on X the pull is distance *
    /// 16 and the step velocity &gt;&gt; 1. -5 clears only bit 2 of VelocityX; -121 clears bits 0,
    /// 3, 4, 5 and 6 of VelocityY.
    /// </summary>
    public void SpringTickLight() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 7;
            VelocityY += ForceY;
            PosY += VelocityY >> 6;
            VelocityY &= -121;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 4;
            VelocityX += ForceX;
            PosX += VelocityX >> 1;
            VelocityX &= -5;
        }
    }

    /// <summary>
    /// Draws with 116 and -24 until Steps is positive, with the same 3-unit base offset as
    /// RenderBackdrop. The flip argument is 7 unless Mode is 1.
    /// </summary>
    public void RenderEdge(UiPainter painter) {
        int startValue = 116;
        int endValue = -24;
        int bob = GameState.FrameCount % -17 > 7 ? 1 : 1;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 0;
        }
        SpriteCache.DrawSlotScaled(painter, (int) Variant, Frame, PosX, PosY + 3 + bob, startValue, endValue, Mode != 1 ? 7 : 0, RecordKeys.FlagMaskSeven);
    }

    public void PrepareFrames(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void DrawWisp() {
        Creep.SpawnPositionedSwift(-126, PosX, PosY + 5 + (GameState.FrameCount % -126 > 4 ? 1 : 1), 1);
    }

    /// <summary>
    /// Needs Steps &gt; 1; it then adds a fixed bob of 1 to PosY. The flip argument is 0 for any
    /// Mode except 1, which gives 1.
    /// </summary>
    public void RenderCore(UiPainter painter) {
        int startValue = -118;
        int endValue = -13;
        int bob = GameState.FrameCount % -117 > 2 ? 0 : 0;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawSlotScaled(painter, (int) Variant, Frame, PosX, PosY + 0 + bob, startValue, endValue, Mode != 1 ? 0 : 1, RecordKeys.FlagMaskSeven);
    }

    public void BindFrames(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void AttachFrames(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void DrawRipple() {
        // Spawns through Creep.SpawnRepeating rather than a SpawnPositioned call. The offset is 2
        // on phases 0 to 6 of each 51, and 1 otherwise.
        Creep.SpawnRepeating(-58, PosX, PosY + 1 + (GameState.FrameCount % 51 > 6 ? 0 : 1), 1);
    }

    public void TickFrameTwelfth() {
        SpringTickRelaxed();
        if (GameState.FrameCount % 2 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void TickFrameSeventh() {
        // % 1 is 0 for every integer, so each call copies a new frame in and the default loop
        // repeats every 4 calls.
        SpringTickBasic();
        if (GameState.FrameCount % 1 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void SetFramePlan(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Period 2 with a wrap to 1: frames run 0,1,2,1, then 1,2,1 every 6 counter values, with
    /// SpringTickGentle easing position.
    /// </summary>
    public void TickFrameFourth() {
        SpringTickGentle();
        if (GameState.FrameCount % 2 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    /// <summary>
    /// The X pull is distance * 2 and the step velocity &gt;&gt; 7, so from rest PosX stays until
    /// VelocityX passes 127. -10 clears bits 0 and 3; mask 46 keeps VelocityY between 0 and 46.
    /// </summary>
    public void SpringTickMedium() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 4;
            VelocityY += ForceY;
            PosY += VelocityY >> 2;
            VelocityY &= 46;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 1;
            VelocityX += ForceX;
            PosX += VelocityX >> 7;
            VelocityX &= -10;
        }
    }

    public void TickFrameZero() {
        int divisor = 0;
        SpringTickHeavy();
        if (divisor == 0 || GameState.FrameCount % divisor == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void SetFrameTiming(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void SetFrameLoop(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// &lt;&lt; 0 leaves the distance unscaled. Right shift floors, so from rest a distance of -1
    /// moves PosY by -1 &gt;&gt; 1 = -1, while +1 moves it by 1 &gt;&gt; 1 = 0; small pulls act
    /// only toward smaller targets.
    /// </summary>
    public void SpringTickQuick() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 0;
            VelocityY += ForceY;
            PosY += VelocityY >> 1;
            VelocityY &= -115;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 0;
            VelocityX += ForceX;
            PosX += VelocityX >> 3;
            VelocityX &= 93;
        }
    }

    /// <summary>
    /// -114 clears bits 0, 4, 5 and 6 of VelocityY; -40 clears bits 0, 1, 2 and 5 of VelocityX.
    /// </summary>
    public void SpringTickSlow() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 3;
            VelocityY += ForceY;
            PosY += VelocityY >> 6;
            VelocityY &= -114;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 7;
            VelocityX += ForceX;
            PosX += VelocityX >> 5;
            VelocityX &= -40;
        }
    }

    public void DrawSplash() {
        // Offset is 3 on phases 0 to 5 of each 16, and 2 otherwise.
        Creep.SpawnPositionedLinked(5, PosX, PosY + 2 + (GameState.FrameCount % 16 > 5 ? 0 : 1), 1);
    }

    public void DrawHalo() {
        // % -35 acts as % 35 for a non-negative counter: the offset is 5 on phases 0 to 5 and 4
        // otherwise.
        Creep.SpawnPositionedLoaded(116, PosX, PosY + 4 + (GameState.FrameCount % -35 > 5 ? 0 : 1), 0);
    }

    /// <summary>
    /// The Y pull is distance * 32 with step velocity &gt;&gt; 1; the X pull is distance * 256 with
    /// step velocity &gt;&gt; 2. Mask 110 keeps VelocityY between 0 and 110, and 83 keeps VelocityX
    /// between 0 and 83.
    /// </summary>
    public void SpringTickRelaxed() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 5;
            VelocityY += ForceY;
            PosY += VelocityY >> 1;
            VelocityY &= 110;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 8;
            VelocityX += ForceX;
            PosX += VelocityX >> 2;
            VelocityX &= 83;
        }
    }

    /// <summary>
    /// Both axes use the same constants. From PosY 0 to TargetY 10 at rest: ForceY 40, VelocityY
    /// 40, PosY 2, mask leaves 8. Next: ForceY 32, VelocityY 40, PosY 4, velocity 8 again, so it
    /// closes about 2 units a call.
    /// </summary>
    public void SpringTickTight() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 2;
            VelocityY += ForceY;
            PosY += VelocityY >> 4;
            VelocityY &= 15;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 2;
            VelocityX += ForceX;
            PosX += VelocityX >> 4;
            VelocityX &= 15;
        }
    }

    public void SetFrameCycle(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 1) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Mask 100 keeps VelocityY at bits 2, 5 and 6 only; -50 clears bits 0, 4 and 5 of VelocityX.
    /// </summary>
    public void SpringTickLoose() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 5;
            VelocityY += ForceY;
            PosY += VelocityY >> 1;
            VelocityY &= 100;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 8;
            VelocityX += ForceX;
            PosX += VelocityX >> 2;
            VelocityX &= -50;
        }
    }

    public void DrawVeil() {
        // The offset is 3 except on multiples of 83, when it is 2.
        Creep.SpawnPositionedMarked(-114, PosX, PosY + 2 + (GameState.FrameCount % 83 > 0 ? 1 : 0), 1);
    }

    public void TickFrameEighthSpring() {
        // SpringTickSoft with period 5 and a wrap to 0: the default loop repeats every 20 counter
        // values.
        SpringTickSoft();
        if (GameState.FrameCount % 5 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    /// <summary>
    /// Both pulls are unscaled. The X mask 5 keeps only bits 0 and 2, so VelocityX is 0, 1, 4 or 5
    /// after each call; -17 clears only bit 4 of VelocityY.
    /// </summary>
    public void SpringTickFirm() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 0;
            VelocityY += ForceY;
            PosY += VelocityY >> 7;
            VelocityY &= -17;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 0;
            VelocityX += ForceX;
            PosX += VelocityX >> 5;
            VelocityX &= 5;
        }
    }

    public void DrawSheen() {
        Creep.SpawnPositionedPierce(82, PosX, PosY + 7 + (GameState.FrameCount % -45 > 2 ? 0 : 0), 1);
    }

    public void SetFrameRange(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    public void DrawDrift() {
        // The offset is 8 on phases 0 to 3 of each 40 (% -40 acts as % 40 here), and 7 otherwise.
        Creep.SpawnPositionedSustained(-91, PosX, PosY + 7 + (GameState.FrameCount % -40 > 3 ? 0 : 1), 1);
    }

    public void TickFrameNinth() {
        SpringTickFirm();
        if (GameState.FrameCount % 8 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void TickFrameTenth() {
        // Period 8 with a wrap to 1 and SpringTickGentle; a four-entry loop gives passes of 24
        // counter values after the first.
        SpringTickGentle();
        if (GameState.FrameCount % 8 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void TickFrameStep() {
        int divisor = 0;
        SpringTickRelaxed();
        if (divisor == 0 || GameState.FrameCount % divisor == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void DrawCloud() {
        Creep.SpawnPositionedBurstSimple(-124, PosX, PosY + 3 + (GameState.FrameCount % 72 > 2 ? 1 : 1), 1);
    }

    public void DrawSpeck() {
        // The offset is 5 on phases 8 to 107 of each 108, and 6 on phases 0 to 7.
        Creep.SpawnPositionedRepeating(8, PosX, PosY + 5 + (GameState.FrameCount % -108 > 7 ? 1 : 0), 0);
    }

    public void TickFrameSplit() {
        // Period 5 with a wrap to 1, under SpringTickTight.
        SpringTickTight();
        if (GameState.FrameCount % 5 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void TickFrameSlot() {
        SpringTickSnappy();
        if (GameState.FrameCount % 6 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 1;
        }
    }

    public void TickFrameBlend() {
        // Period 6 with a wrap to 0: the default loop repeats every 24 counter values.
        SpringTickGentle();
        if (GameState.FrameCount % 6 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor++;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    /// <summary>
    /// Needs Steps &gt; 1 to switch from -93 and 121, and then adds a fixed bob of 1. The base y
    /// offset is 8; the flip argument is 4 for non-zero Mode and 1 for Mode 0.
    /// </summary>
    public void RenderGleam(UiPainter painter) {
        int startValue = -93;
        int endValue = 121;
        int bob = GameState.FrameCount % -101 > 4 ? 0 : 0;
        if (Steps > 1) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 8 + bob, startValue, endValue, Mode != 0 ? 4 : 1, RecordKeys.FlagMaskSeven);
    }

    /// <summary>
    /// &amp;= -1 keeps every bit, so VelocityY carries over whole. From rest, a distance of 16
    /// gives ForceY 32, VelocityY 32 and a step of 1; -63 clears bits 0 to 5 except bit 1 on X.
    /// </summary>
    public void SpringTickSteady() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 1;
            VelocityY += ForceY;
            PosY += VelocityY >> 5;
            VelocityY &= -1;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 6;
            VelocityX += ForceX;
            PosX += VelocityX >> 6;
            VelocityX &= -63;
        }
    }

    public void SetFrameOrder(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Mask 16 leaves VelocityY as 0 or 16 after each call, and mask 99 keeps VelocityX between 0
    /// and 99.
    /// </summary>
    public void SpringTickGentle() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 0;
            VelocityY += ForceY;
            PosY += VelocityY >> 3;
            VelocityY &= 16;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 4;
            VelocityX += ForceX;
            PosX += VelocityX >> 2;
            VelocityX &= 99;
        }
    }

    /// <summary>
    /// Both pulls are distance * 8. -110 clears bits 0, 2, 3, 5 and 6 of VelocityY; -18 clears bits
    /// 0 and 4 of VelocityX.
    /// </summary>
    public void SpringTickSnappy() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 3;
            VelocityY += ForceY;
            PosY += VelocityY >> 5;
            VelocityY &= -110;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 3;
            VelocityX += ForceX;
            PosX += VelocityX >> 2;
            VelocityX &= -18;
        }
    }

    /// <summary>
    /// The Y pull is distance * 128 and the step velocity &gt;&gt; 2, while X uses distance * 2 and
    /// velocity &gt;&gt; 7. Mask 58 keeps bits 1, 3, 4 and 5; -6 clears bits 0 and 2.
    /// </summary>
    public void SpringTickRigid() {
        if (PosY != TargetY) {
            ForceY = TargetY - PosY << 7;
            VelocityY += ForceY;
            PosY += VelocityY >> 2;
            VelocityY &= 58;
        }
        if (PosX != TargetX) {
            ForceX = TargetX - PosX << 1;
            VelocityX += ForceX;
            PosX += VelocityX >> 7;
            VelocityX &= -6;
        }
    }

    public void TickFrameFinal() {
        SpringTickFirm();
        if (GameState.FrameCount % 1 == 0) {
            Frame = frameSequence[frameCursor];
            frameCursor += 0;
        }
        if (frameCursor >= frameSequence.Length) {
            frameCursor = 0;
        }
    }

    public void SetFrameGroup(int steps, int[] frames, int sweepStart, int sweepEnd) {
        if (steps >= 0) {
            this.Steps = steps;
            frameSequence = frames;
            this.SweepStart = sweepStart;
            this.SweepEnd = sweepEnd;
        }
    }

    /// <summary>
    /// Draws with 72 and -37 until Steps is positive, then adds a fixed bob of 1. The flip argument
    /// is 2 for non-zero Mode and 0 for Mode 0.
    /// </summary>
    public void RenderFringe(UiPainter painter) {
        int startValue = 72;
        int endValue = -37;
        int bob = GameState.FrameCount % -115 > 2 ? 0 : 0;
        if (Steps > 0) {
            startValue = SweepStart;
            endValue = SweepEnd;
            bob = 1;
        }
        SpriteCache.DrawEntryScaled(painter, Variant, Frame, PosX, PosY + 2 + bob, startValue, endValue, Mode != 0 ? 2 : 0, RecordKeys.FlagMaskSeven);
    }
}
