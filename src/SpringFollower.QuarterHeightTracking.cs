/*
 * Moves a point toward a target each frame in integer spring steps, aiming a quarter of the
 * target's height above its reference point, and calls ResetTrackingToZero when the countdown runs out or
 * the point enters the target's box. DrawSpriteAtHeadingB reads the same CurrentX/CurrentY and
 * TargetX/TargetY fields, so it shows the heading left by the last update.
 */
using UnityEngine;
public partial class SpringFollower
{
	public void UpdateTrackingSoft()
	{
		if (Target.FocusedMonster == null && Target.FocusedPlayer == null)
		{
			ResetTrackingToZero();
			return;
		}
		// The first object wins when both are set, and the box below repeats the same choice.
		if (Target.FocusedMonster != null)
		{
			TargetX = Target.FocusedMonster.FEMJKCIBKMK;
			TargetY = Target.FocusedMonster.FOHIIDOGAPA - Target.FocusedMonster.HAGPBLIODEH / 4;
		}
		else if (Target.FocusedPlayer != null)
		{
			TargetX = Target.FocusedPlayer.PosX;
			TargetY = Target.FocusedPlayer.PosY - Target.FocusedPlayer.BodyHeight / 4;
		}
		int dx = TargetX - CurrentX;
		int dy = TargetY - CurrentY;
		// Offsets smaller than snap (5) jump straight to the target. Larger ones add force to
		// velocity, and shift 4 divides the velocity by 16, by 8 once |dx| plus |dy| is under 60,
		// or by 4 once it is under 30.
		int snap = 5;
		int shift = 4;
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
			if (dx > 0 && dx < snap)
			{
				CurrentX = TargetX;
			}
			else if (dx < 0 && dx > -snap)
			{
				CurrentX = TargetX;
			}
			else
			{
				// With dx 40 and velocity 0, the force is 160 and the point moves 160 >> 4 = 10.
				// Masking with 15 keeps only the low four bits of velocity for the next frame.
				ForceX = TargetX - CurrentX << 2;
				VelocityX += ForceX;
				CurrentX += VelocityX >> shift;
				VelocityX &= 15;
			}
		}
		if (CurrentY != TargetY)
		{
			if (dy > 0 && dy < snap)
			{
				CurrentY = TargetY;
			}
			else if (dy < 0 && dy > -snap)
			{
				CurrentY = TargetY;
			}
			else
			{
				ForceY = TargetY - CurrentY << 2;
				VelocityY += ForceY;
				CurrentY += VelocityY >> shift;
				VelocityY &= 15;
			}
		}
		int left = 0;
		int top = 0;
		int right = 0;
		int bottom = 0;
		if (Target.FocusedMonster != null)
		{
			left = TargetX - Target.FocusedMonster.PPLAJJLOELD / 4;
			right = TargetX + Target.FocusedMonster.PPLAJJLOELD / 4;
			top = TargetY - Target.FocusedMonster.HAGPBLIODEH / 4;
			bottom = TargetY + Target.FocusedMonster.HAGPBLIODEH / 4;
		}
		else if (Target.FocusedPlayer != null)
		{
			left = TargetX - Target.FocusedPlayer.BodyWidth / 4;
			right = TargetX + Target.FocusedPlayer.BodyWidth / 4;
			top = TargetY - Target.FocusedPlayer.BodyHeight / 4;
			bottom = TargetY + Target.FocusedPlayer.BodyHeight / 4;
		}
		if (FrameCountdown > 0)
		{
			FrameCountdown--;
		}
		// Entering the box ends tracking before the countdown does, and a countdown already at
		// zero triggers at once.
		if (FrameCountdown == 0 || (CurrentX >= left && CurrentX <= right && CurrentY >= top && CurrentY <= bottom))
		{
			ResetTrackingToZero();
		}
	}
	public void DrawSpriteAtHeadingB(UiPainter painter)
	{
		int dx = TargetX - CurrentX;
		int dy = TargetY - CurrentY;
		// dy is negated before the angle lookup. The band chooses both the frame, through
		// DirectionIndex, and the matching offset.
		int band = FindAngleBandIndex(MathTables.Atan2FullCircle(dx, -dy));
		SpriteCache.DrawSlot(painter, SpriteFrames[DirectionIndex[band]], CurrentX, CurrentY, SpriteOffsets[band], UiPainter.AnchorTop | UiPainter.AnchorLeft);
	}
	private void ResetTrackingToZero()
	{
		Target.OGFBPNMFNCH = null;
		CurrentX = CurrentY = TargetX = TargetY = ForceX = ForceY = VelocityX = VelocityY = 0;
		Target.EKJFMDHLCCM();
		if (Target.MAFIOGCMODH)
		{
			Target.AIACLGMOANH();
		}
	}
	/// <summary>
	/// Scans adjacent bound pairs and returns the first band holding the angle, with both ends
	/// inclusive, so an angle on a shared bound goes to the lower band. A match at band 16 or
	/// above, or no match at all, gives 0.
	/// </summary>
	public static int FindAngleBandIndex(int angle)
	{
		for (int band = 0; band < angleBounds.Length - 1; band++)
		{
			if (angle >= angleBounds[band] && angle <= angleBounds[band + 1])
			{
				if (band >= 16)
				{
					return 0;
				}
				return band;
			}
		}
		return 0;
	}
}
