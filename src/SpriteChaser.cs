/// <summary>
/// Moves a point toward whichever of the pawn's FocusedMonster or FocusedPlayer is set, and picks a
/// directional sprite frame for it. Each AdvanceChaseTight call refreshes the target, eases
/// CurrentX and CurrentY toward it with fixed-point momentum, and calls ReleaseTarget once the
/// point is inside the target's box or RemainingFrames runs out. The draw methods turn the
/// remaining offset into an angle and pass it through ShallowSegmentIndex; the resulting segment
/// picks both the frame and the slot offset. ReleaseTarget zeroes all motion state, so the next
/// chase starts from 0,0 unless the caller sets CurrentX and CurrentY.
/// </summary>
public class SpriteChaser
{
    /// <summary>
    /// Decremented once per AdvanceChaseTight; if it is already zero on a call, the chase releases
    /// on that same call.
    /// </summary>
    public int RemainingFrames;
    public int CurrentX, CurrentY;
    public int TargetX, TargetY;
    /// <summary>
    /// MomentumX and MomentumY hold sixteenths of a position unit carried between steps.
    /// </summary>
    public int VelocityX, MomentumX, VelocityY;
    public int MomentumY;
    /// <summary>
    /// Frame index per segment, cycling 0, 1, 2, 1 around the circle.
    /// </summary>
    public static sbyte[] FrameIndexes = new sbyte[] {
        0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0
    };
    /// <summary>
    /// Band i runs from entry i to entry i+1, inclusive at both ends.
    /// </summary>
    public static int[] SegmentThresholds = new int[] {
        0, 15, 37, 52, 75, 105, 127, 142, 165, 195, 217, 232, 255, 285, 307, 322, 345, 370
    };
    /// <summary>
    /// One value per segment 0 to 15, passed to DrawSlot with the frame.
    /// </summary>
    public static int[] SegmentOffsets = new int[] {
        0, 0, 0, 7, 6, 6, 6, 2, 2, 3, 3, 4, 5, 5, 5, 1
    };
    public Player Pawn;
    public SpringFollower Sheet;
    public SpriteChaser(Player Pawn, SpringFollower Sheet)
    {
        this.Pawn = Pawn;
        this.Sheet = Sheet;
    }
    public void AdvanceChaseTight()
    {
        if (Pawn.FocusedMonster == null && Pawn.FocusedPlayer == null)
        {
            ReleaseTarget();
            return;
        }
        if (Pawn.FocusedMonster != null)
        {
            TargetX = Pawn.FocusedMonster.FEMJKCIBKMK;
            // Aims a quarter of HAGPBLIODEH toward smaller Y than FOHIIDOGAPA.
            TargetY = Pawn.FocusedMonster.FOHIIDOGAPA - Pawn.FocusedMonster.HAGPBLIODEH / 4;
        }
        else if (Pawn.FocusedPlayer != null)
        {
            TargetX = Pawn.FocusedPlayer.PosX;
            TargetY = Pawn.FocusedPlayer.PosY - Pawn.FocusedPlayer.BodyHeight / 4;
        }
        var dx = TargetX - CurrentX;
        var dy = TargetY - CurrentY;
        var snapDistance = 5;
        var shift = 4;
        // A smaller shift covers a larger share of the gap per step.
        if (System.Math.Abs(dx) + System.Math.Abs(dy) < 30)
        {
            shift = 2;
        }
        else if (System.Math.Abs(dx) + System.Math.Abs(dy) < 60)
        {
            shift = 3;
        }
        if (CurrentX != TargetX)
        {
            // Gaps under snapDistance in either direction jump straight to the target.
            if (dx > 0 && dx < snapDistance)
            {
                CurrentX = TargetX;
            }
            else if (dx < 0 && dx > -snapDistance)
            {
                CurrentX = TargetX;
            }
            else
            {
                // Example with shift 4: a gap of 100 gives 400, a move of 25 and a leftover of 0;
                // with shift 3 a gap of 40 gives 160, a move of 20.
                VelocityX = (TargetX - CurrentX) << 2;
                MomentumX += VelocityX;
                CurrentX += MomentumX >> shift;
                // Keeping the low four bits carries the remainder into the next step, so small
                // gaps still advance.
                MomentumX &= 15;
            }
        }
        if (CurrentY != TargetY)
        {
            if (dy > 0 && dy < snapDistance)
            {
                CurrentY = TargetY;
            }
            else if (dy < 0 && dy > -snapDistance)
            {
                CurrentY = TargetY;
            }
            else
            {
                VelocityY = (TargetY - CurrentY) << 2;
                MomentumY += VelocityY;
                CurrentY += MomentumY >> shift;
                MomentumY &= 15;
            }
        }
        var left = 0;
        var top = 0;
        var right = 0;
        var bottom = 0;
        if (Pawn.FocusedMonster != null)
        {
            // The arrival box is the target point widened by a quarter of PPLAJJLOELD each side
            // and a quarter of HAGPBLIODEH above and below.
            left = TargetX - Pawn.FocusedMonster.PPLAJJLOELD / 4;
            right = TargetX + Pawn.FocusedMonster.PPLAJJLOELD / 4;
            top = TargetY - Pawn.FocusedMonster.HAGPBLIODEH / 4;
            bottom = TargetY + Pawn.FocusedMonster.HAGPBLIODEH / 4;
        }
        else if (Pawn.FocusedPlayer != null)
        {
            left = TargetX - Pawn.FocusedPlayer.BodyWidth / 4;
            right = TargetX + Pawn.FocusedPlayer.BodyWidth / 4;
            top = TargetY - Pawn.FocusedPlayer.BodyHeight / 4;
            bottom = TargetY + Pawn.FocusedPlayer.BodyHeight / 4;
        }
        if (RemainingFrames > 0)
        {
            RemainingFrames--;
        }
        if (RemainingFrames == 0 || ((CurrentX >= left && CurrentX <= right) && (CurrentY >= top && CurrentY <= bottom)))
        {
            ReleaseTarget();
        }
    }
    public void DrawAlongRoute(UiPainter painter)
    {
        var dx = TargetX - CurrentX;
        var dy = TargetY - CurrentY;
        // dy is negated before the angle lookup, flipping the vertical axis.
        var segment = ShallowSegmentIndex(MathTables.Atan2FullCircle(dx, -dy));
        SpriteCache.DrawSlot(painter, Sheet.SpriteFrames[(int)FrameIndexes[segment]], CurrentX, CurrentY, SegmentOffsets[segment], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }
    public void DrawAlongArcWide(UiPainter painter)
    {
        var dx = TargetX - CurrentX;
        var dy = TargetY - CurrentY;
        var segment = ShallowSegmentIndex(MathTables.Atan2Shifted(dx, -dy));
        SpriteCache.DrawSlot(painter, Sheet.SpriteFrames[(int)FrameIndexes[segment]], CurrentX, CurrentY, SegmentOffsets[segment], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }
    public static int ShallowSegmentIndex(int angle)
    {
        for (var i = 0; i < SegmentThresholds.Length - 1; i++)
        {
            // A boundary angle such as 15 falls in the lower band. Angle 100 lies in 75 to 105,
            // giving segment 4, frame 0, offset 6.
            if (angle >= SegmentThresholds[i] && angle <= SegmentThresholds[i + 1])
            {
                // Band 16, from 345 to 370, wraps to segment 0.
                if (i >= 16)
                {
                    return 0;
                }
                return i;
            }
        }
        // Angles outside 0 to 370 also give segment 0.
        return 0;
    }
    void ReleaseTarget()
    {
        Pawn.OGFBPNMFNCH = null;
        CurrentX = CurrentY = TargetX = TargetY = VelocityX = VelocityY = MomentumX = MomentumY = 0;
        Pawn.EKJFMDHLCCM();
        if (Pawn.MAFIOGCMODH)
        {
            Pawn.EPFEIALNNJE();
        }
    }
}
