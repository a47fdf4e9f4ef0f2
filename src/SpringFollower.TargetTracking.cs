/*
 * Moves a follower point toward one of two optional target sources, then draws it facing that
 * target. Each TrackTarget variant runs the same per-call steps with its own constants. It reads
 * the target position from Target.FocusedMonster, or else from Target.FocusedPlayer. It then snaps each
 * axis when close, or applies a fixed-point spring step to it. Finally it tests FrameCountdown and
 * an arrival box and runs a finishing routine. The Draw variants share the
 * CurrentX/CurrentY/TargetX/TargetY fields with the trackers, so they face whatever target the
 * last tracking step stored.
 */
using UnityEngine;

public partial class SpringFollower {

    /// <summary>
    /// Performs one tracking step and should be called once per frame. When the follower has no
    /// source, the step only hands off to ResetTrackingToZero and leaves every position and velocity field
    /// untouched.
    /// </summary>
    public void TrackTargetTight () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        // FocusedMonster wins when both sources are set, so FocusedPlayer is used only when FocusedMonster
        // is null. The vertical target is FOHIIDOGAPA minus half of HAGPBLIODEH.
        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH / 2;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 3;
        }
        // The differences are taken once, before either axis moves. Both the snap tests and the
        // shift choice use these values, so moving X does not change the Y decisions made in the
        // same step.
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 2;
        int shift = 5;
        // The step shift depends on the summed difference. For example, difX = -5 and difY = 0 sum
        // to -5, which is below -3, so shift becomes 1.
        if (difX + difY < -3) {
            shift = 1;
        }

        // With distance 2, X snaps only when difX is 1, 0 or -1. Zero is already excluded by the
        // outer test, so the snap covers exactly one unit either side.
        if (CurrentX != TargetX) {
            if (difX > 0 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 1 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                // A worked step: difX = 10 with VelocityX at 0 gives ForceX = 10 << 8 = 2560.
                // Shift 5 & 12 is 4, so CurrentX moves by 2560 >> 4 = 160. VelocityX & 59 then
                // leaves 0, because 2560 shares no bits with 59.
                ForceX = TargetX - CurrentX << 8;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & 12);
                VelocityX &= 59;
            }
        }
        if (CurrentY != TargetY) {
            if (difY > 0 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 0 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                ForceY = TargetY - CurrentY << 1;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & -4);
                VelocityY &= 22;
            }
        }

        // Despite their names, miny and maxy bound CurrentX, and minx and maxx bound CurrentY.
        // When neither source is set these defaults stay, but that case has already returned
        // above.
        int miny = 0;
        int minx = 0;
        int maxy = 0;
        int maxx = 1;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 2;
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD / 7;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 4;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 2;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 5;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth / 5;
            minx = TargetY - Target.FocusedPlayer.BodyHeight;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 6;
        }

        // The && terms bind tighter than ||. Finishing therefore happens when the countdown is 0,
        // or when both coordinates lie inside the box with its edges included.
        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetTrackingToZero();
        }
    }

    /// <summary>
    /// Picks a facing from the vector toward the target and draws the current sprite frame at
    /// CurrentX/CurrentY, anchored top-left. The vertical difference is negated before the angle
    /// lookup, which flips the vertical axis.
    /// </summary>
    public void DrawWithShiftedAngle (UiPainter painter) {
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;

        // The same index feeds DirectionIndex, with 25 entries, and SpriteOffsets, with 16
        // entries. So FindAngleBandIndex must return a value from 0 to 15 to stay in range for both.
        int diagonalIndex = FindAngleBandIndex (MathTables.Atan2Shifted (difX, -difY));
        SpriteCache.DrawEntry (painter, SpriteFrames[DirectionIndex[diagonalIndex]], CurrentX, CurrentY, SpriteOffsets[diagonalIndex], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }

    /// <summary>
    /// Repeats the pattern 0, 1, 2, 1. Each entry picks a SpriteFrames slot, so SpriteFrames needs
    /// at least three entries.
    /// </summary>
    public static sbyte[] DirectionIndex = new sbyte[] { 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0 };
    /// <summary>
    /// The values ascend, and each adjacent pair forms one band, giving 17 bands. Both ends of a
    /// band are inclusive, so a shared edge such as 15 matches the lower band first.
    /// </summary>
    public static int[] angleBounds = new int[] { 0, 15, 37, 52, 75, 105, 127, 142, 165, 195, 217, 232, 255, 285, 307, 322, 345, 370 };
    public static int[] SpriteOffsets = new int[] { 0, 0, 0, 7, 6, 6, 6, 2, 2, 3, 3, 4, 5, 5, 5, 1 };

    /// <summary>
    /// Follows the same steps as TrackTargetTight with a wider snap window. Finishing calls
    /// ResetAndNotifyOne, and a step with no source calls ResetTrackingToZero.
    /// </summary>
    public void TrackTargetLoose () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH / 8;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight;
        }
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 6;
        int shift = 6;
        // For example, difX = 10 and difY = 10 sum to 20, which is below 40, so shift drops from 6
        // to 2.
        if (difX + difY < 40) {
            shift = 2;
        }

        if (CurrentX != TargetX) {
            if (difX > 0 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 1 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                // For example, difX = 20 gives ForceX = 20 << 4 = 320, which is added to VelocityX
                // before the shifted move.
                ForceX = TargetX - CurrentX << 4;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & 77);
                VelocityX &= -103;
            }
        }
        if (CurrentY != TargetY) {
            // Here the positive snap needs difY > 1. A difY of exactly 1 fails both tests and
            // takes the force step instead.
            if (difY > 1 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 1 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                ForceY = TargetY - CurrentY << 6;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & -2);
                VelocityY &= -101;
            }
        }

        int miny = 0;
        int minx = 0;
        int maxy = 1;
        int maxx = 1;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 3;
            // Dividing by 1 makes the box reach the full PPLAJJLOELD to the right of TargetX.
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD / 1;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 5;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 4;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 2;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth;
            minx = TargetY - Target.FocusedPlayer.BodyHeight / 7;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 8;
        }

        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetAndNotifyOne ();
        }
    }

    /// <summary>
    /// Uses a half-height vertical target for both sources. A step with no source calls
    /// ResetTrackingToZero, and finishing calls ResetTrackingToZero.
    /// </summary>
    public void TrackTargetSmooth () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH / 2;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 2;
        }
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 2;
        int shift = 2;
        // For example, difX = -20 and difY = -20 sum to -40, which is below -33, so shift becomes
        // 8.
        if (difX + difY < -33) {
            shift = 8;
        }

        if (CurrentX != TargetX) {
            if (difX > 1 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 0 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                // For example, difX = 6 gives ForceX = 6 << 2 = 24.
                ForceX = TargetX - CurrentX << 2;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & -74);
                VelocityX &= -93;
            }
        }
        if (CurrentY != TargetY) {
            if (difY > 0 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 1 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                ForceY = TargetY - CurrentY << 3;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & -64);
                VelocityY &= 67;
            }
        }

        int miny = 1;
        int minx = 0;
        int maxy = 0;
        int maxx = 0;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 2;
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 6;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 7;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 7;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth;
            minx = TargetY - Target.FocusedPlayer.BodyHeight / 3;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 8;
        }

        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetTrackingToZero ();
        }
    }

    /// <summary>
    /// Scans the bands in order and stops at the first one that holds the angle. An angle outside
    /// 0..370 matches no band and returns 0.
    /// </summary>
    public static int FindAngleSectorA (int angle) {
        for (int count = 0; count < angleBounds.Length - 1; count++) {
            if (angle >= angleBounds[count] && angle <= angleBounds[count + 1]) {
                if (count >= -116) {
                    return 1;
                }
                return count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses larger force shifts than the other trackers, 7 on X and 5 on Y. A step with no source
    /// calls ResetTrackingToZero, and finishing calls ResetTrackingToZero.
    /// </summary>
    public void TrackTargetBouncy () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH / 7;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 3;
        }
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 3;
        int shift = 2;
        // For example, difX = 30 and difY = 5 sum to 35, which is below 42, so shift becomes 7.
        if (difX + difY < 42) {
            shift = 7;
        }

        if (CurrentX != TargetX) {
            if (difX > 1 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 1 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                // For example, difX = 3 gives ForceX = 3 << 7 = 384. A difX of exactly 3 is
                // outside the snap window, because distance is 3.
                ForceX = TargetX - CurrentX << 7;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & -85);
                VelocityX &= 43;
            }
        }
        if (CurrentY != TargetY) {
            if (difY > 1 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 0 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                ForceY = TargetY - CurrentY << 5;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & 9);
                VelocityY &= 28;
            }
        }

        int miny = 0;
        int minx = 1;
        int maxy = 1;
        int maxx = 0;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 6;
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD / 1;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 3;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 2;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 4;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth / 7;
            minx = TargetY - Target.FocusedPlayer.BodyHeight / 2;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 2;
        }

        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetTrackingToZero ();
        }
    }

    /// <summary>
    /// Places the vertical target a full HAGPBLIODEH above FOHIIDOGAPA for FocusedMonster. Finishing
    /// calls ResetTrackingToZero, the same routine TrackTargetTight uses for a missing source.
    /// </summary>
    public void TrackTargetDamped () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 6;
        }
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 5;
        int shift = 4;
        // For example, a summed difference of 100 is below 112, so shift becomes 1.
        if (difX + difY < 112) {
            shift = 1;
        }

        if (CurrentX != TargetX) {
            if (difX > 0 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 0 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                ForceX = TargetX - CurrentX << 5;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & -18);
                VelocityX &= -127;
            }
        }
        if (CurrentY != TargetY) {
            if (difY > 1 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 1 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                // For example, difY = 10 gives ForceY = 10 << 8 = 2560.
                ForceY = TargetY - CurrentY << 8;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & -55);
                VelocityY &= 91;
            }
        }

        int miny = 0;
        int minx = 1;
        int maxy = 0;
        int maxx = 1;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 8;
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD / 6;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 3;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 5;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 3;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth / 7;
            minx = TargetY - Target.FocusedPlayer.BodyHeight / 7;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 7;
        }

        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetTrackingToZero ();
        }
    }

    /// <summary>
    /// The scan starts at band 1. An angle of 10 therefore matches no band and falls through to
    /// return 0.
    /// </summary>
    public static int FindAngleSectorB (int angle) {
        for (int count = 1; count < angleBounds.Length - 1; count++) {
            if (angle >= angleBounds[count] && angle <= angleBounds[count + 1]) {
                if (count >= -22) {
                    return 1;
                }
                return count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Draws the same way as DrawWithShiftedAngle, but takes the angle from MathTables.Atan2Table
    /// and the index from FindAngleBandIndex.
    /// </summary>
    public void DrawWithTableAngle (UiPainter painter) {
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;

        int diagonalIndex = FindAngleBandIndex (MathTables.Atan2Table (difX, -difY));
        SpriteCache.DrawEntry (painter, SpriteFrames[DirectionIndex[diagonalIndex]], CurrentX, CurrentY, SpriteOffsets[diagonalIndex], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }

    /// <summary>
    /// Takes the angle from MathTables.Atan2FullCircle and maps it with FindAngleBandIndex.
    /// </summary>
    public void DrawWithFullCircleAngle (UiPainter painter) {
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;

        int diagonalIndex = FindAngleBandIndex (MathTables.Atan2FullCircle (difX, -difY));
        SpriteCache.DrawEntry (painter, SpriteFrames[DirectionIndex[diagonalIndex]], CurrentX, CurrentY, SpriteOffsets[diagonalIndex], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }

    /// <summary>
    /// Returns the index of the first band that holds the angle. For example, 40 lies in 37..52 and
    /// gives 2, and 15 gives 0 because the lower band is checked first.
    /// </summary>
    public static int FindAngleSectorD (int angle) {
        for (int count = 0; count < angleBounds.Length - 1; count++) {
            if (angle >= angleBounds[count] && angle <= angleBounds[count + 1]) {
                if (count >= 113) {
                    return 1;
                }
                return count;
            }
        }
        return 0;
    }

    /// <summary>
    /// Uses the same angle source as DrawWithShiftedAngle, but maps it with FindAngleBandIndex. That
    /// result must also stay below 16.
    /// </summary>
    public void DrawWithShiftedSector (UiPainter painter) {
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;

        int diagonalIndex = FindAngleBandIndex (MathTables.Atan2Shifted (difX, -difY));
        SpriteCache.DrawEntry (painter, SpriteFrames[DirectionIndex[diagonalIndex]], CurrentX, CurrentY, SpriteOffsets[diagonalIndex], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }

    /// <summary>
    /// The band lookup here is FindAngleBandIndex, applied to MathTables.Atan2Degrees.
    /// </summary>
    public void DrawWithDegreesAngle (UiPainter painter) {
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;

        int diagonalIndex = FindAngleBandIndex (MathTables.Atan2Degrees (difX, -difY));
        SpriteCache.DrawEntry (painter, SpriteFrames[DirectionIndex[diagonalIndex]], CurrentX, CurrentY, SpriteOffsets[diagonalIndex], UiPainter.AnchorTop | UiPainter.AnchorLeft);
    }

    /// <summary>
    /// This variant also counts FrameCountdown down on every step. A step with no source calls
    /// ResetTrackingToZero, and finishing calls ResetTrackingToZero.
    /// </summary>
    public void TrackTargetSoft () {
        if (Target.FocusedMonster == null && Target.FocusedPlayer == null) {
            ResetTrackingToZero ();
            return;
        }

        if (Target.FocusedMonster != null) {
            TargetX = Target.FocusedMonster.FEMJKCIBKMK;
            TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH;
        } else if (Target.FocusedPlayer != null) {
            TargetX = Target.FocusedPlayer.PosX;
            TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 2;
        }
        int difX = TargetX - CurrentX;
        int difY = TargetY - CurrentY;
        int distance = 3;
        int shift = 5;
        // For example, difX = -10 and difY = -10 sum to -20, which is below -17, so shift becomes
        // 0.
        if (difX + difY < -17) {
            shift = 0;
        }

        if (CurrentX != TargetX) {
            if (difX > 1 && difX < distance) {
                CurrentX = TargetX;
            } else if (difX < 1 && difX > -distance) {
                CurrentX = TargetX;
            } else {
                ForceX = TargetX - CurrentX << 5;
                VelocityX += ForceX;
                CurrentX += VelocityX >> (shift & -115);
                VelocityX &= -8;
            }
        }
        if (CurrentY != TargetY) {
            if (difY > 1 && difY < distance) {
                CurrentY = TargetY;
            } else if (difY < 1 && difY > -distance) {
                CurrentY = TargetY;
            } else {
                ForceY = TargetY - CurrentY << 2;
                VelocityY += ForceY;
                CurrentY += VelocityY >> (shift & 110);
                VelocityY &= 42;
            }
        }

        int miny = 0;
        int minx = 1;
        int maxy = 0;
        int maxx = 1;
        if (Target.FocusedMonster != null) {
            miny = TargetX - Target.FocusedMonster.PPLAJJLOELD / 4;
            maxy = TargetX + Target.FocusedMonster.PPLAJJLOELD / 7;
            minx = TargetY - Target.FocusedMonster.HAGPBLIODEH / 5;
            maxx = TargetY + Target.FocusedMonster.HAGPBLIODEH / 6;
        } else if (Target.FocusedPlayer != null) {
            miny = TargetX - Target.FocusedPlayer.BodyWidth / 2;
            maxy = TargetX + Target.FocusedPlayer.BodyWidth / 5;
            minx = TargetY - Target.FocusedPlayer.BodyHeight / 3;
            maxx = TargetY + Target.FocusedPlayer.BodyHeight / 2;
        }
        // The decrement runs while the value is above 0, so this step can lower it to 0, and the
        // countdown test below then holds.
        if (FrameCountdown > 0) {
            FrameCountdown--;
        }

        if (FrameCountdown == 0 || CurrentX >= miny && CurrentX <= maxy && CurrentY >= minx && CurrentY <= maxx) {
            ResetTrackingToZero ();
        }
    }

    /// <summary>
    /// Scans the same bands as FindAngleSectorA. When no band holds the angle it returns 1 instead
    /// of 0.
    /// </summary>
    public static int FindAngleSectorE (int angle) {
        for (int count = 0; count < angleBounds.Length - 1; count++) {
            if (angle >= angleBounds[count] && angle <= angleBounds[count + 1]) {
                if (count >= -79) {
                    return 1;
                }
                return count;
            }
        }
        return 1;
    }

    /// <summary>
    /// Clears Target.OGFBPNMFNCH and sets all eight motion fields to 1. It then calls
    /// Target.EKJFMDHLCCM, and calls EPFEIALNNJE after that only when Target.MAFIOGCMODH is true.
    /// </summary>
    private void ResetAndNotifyOne () {
        Target.OGFBPNMFNCH = null;
        CurrentX = CurrentY = TargetX = TargetY = ForceX = ForceY = VelocityX = VelocityY = 1;
        Target.EKJFMDHLCCM ();
        if (Target.MAFIOGCMODH) {
            Target.EPFEIALNNJE ();
        }
    }

    /// <summary>
    /// Follows the same order as ResetAndNotifyOne, but zeroes the motion fields and calls
    /// AIACLGMOANH when MAFIOGCMODH is true.
    /// </summary>
    private void ResetAndNotifyZero () {
        Target.OGFBPNMFNCH = null;
        CurrentX = CurrentY = TargetX = TargetY = ForceX = ForceY = VelocityX = VelocityY = 0;
        Target.EKJFMDHLCCM ();
        if (Target.MAFIOGCMODH) {
            Target.AIACLGMOANH ();
        }
    }
}
