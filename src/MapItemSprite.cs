/*
 * Holds one map item's position, motion state and aura animation, all advanced once per frame by
 * TickFollow and read by the two draw methods. State selects the behaviour. State 2 slides the
 * item toward its target in quarter-distance steps and then releases it on arrival. State 0 or
 * below runs a short drop that ends in State 1. Items whose template tier is 22 also keep a ring
 * of 120 points around their spawn spot, a frame index and a frame timer, which DrawDriftRing and
 * DrawStandingSprite use to pick textures.
 */
using UnityEngine;
using System;
public class MapItemSprite : IScreenRegion
{
	public int TileX;

	public int TileY;

	public int TargetX;

	public int TargetY;

	public int Elapsed;

	public int StepX;

	public int StepY;

	public int OwnerId;

	public int Phase;

	public int ItemId;

	public int Lifetime;

	public ItemInfo2 Template;

	public sbyte State;

	public bool IsActive;

	public int Amplitude;

	public int CenterX;

	public int CenterY;

	public int Angle;

	public int AngleStep;

	public int PointCount;

	public int[] OffsetX;

	public int[] OffsetY;

	public int[] PointX;

	public int[] PointY;

	public int FrameIndex;

	public int FrameTimer;

	public MapItemSprite(int ownerId, short itemId, short templateId, int tileX, int tileY, short amplitude)
	{
		MathTables.LogStatus("item map item= " + itemId.ToString() + " template= " + templateId.ToString() + " x= " + tileX.ToString() + " y= " + tileY.ToString());
		this.ItemId = itemId;
		Template = EntityAccessor.GetSlotEntry(templateId);
		MathTables.LogStatus("playerid=  " + ownerId.ToString() + " myid= " + Player.GetLocal().CharacterId.ToString());
		// Tile and target start equal, so the item rests in place until SetSlideTarget gives it a
		// new target.
		this.TileX = (TargetX = tileX);
		this.TileY = (TargetY = tileY);
		State = 1;
		this.OwnerId = ownerId;
		// Amplitude is stored only for aura items; for other items it stays 0 and the ring arrays
		// are never created.
		if (IsAuraItem())
		{
			Amplitude = amplitude;
			InitAura();
		}
	}

	public int GetX()
	{
		return 20;
	}

	public void Reset()
	{
	}

	private bool IsAuraItem()
	{
		if (Template.Tier == 22)
		{
			return true;
		}
		return false;
	}

	public MapItemSprite(short itemId, int templateId, int tileX, int tileY, int targetX, int targetY)
	{
		this.ItemId = itemId;
		Template = EntityAccessor.GetSlotEntry(templateId);
		this.TileX = tileX;
		this.TileY = tileY;
		this.TargetX = targetX;
		this.TargetY = targetY;
		// With State left at 0, the first four ticks of TickFollow run the drop branch before any
		// sliding happens.
		StepX = targetX - tileX >> 2;
		StepY = 5;
		MathTables.LogStatus("playerid=  " + OwnerId.ToString() + " myid= " + Player.GetLocal().CharacterId.ToString());
	}

	public void TickFollow()
	{
		// Arrival only counts in State 2, so a resting item whose tile equals its target is never
		// released.
		if (State == 2 && TileX == TargetX && TileY == TargetY)
		{
			Level.MapItemList.Remove(this);
			if (Player.GetLocal().FocusedMapItem != null && Player.GetLocal().FocusedMapItem.Equals(this))
			{
				Player.GetLocal().FocusedMapItem = null;
			}
			return;
		}
		if (State > 0)
		{
			// A zero step means the distance was under 4 (for example 60 to 63 gives 3 >> 2 = 0),
			// so the item snaps straight to the target.
			if (StepX == 0)
			{
				TileX = TargetX;
			}
			if (StepY == 0)
			{
				TileY = TargetY;
			}
			if (TileX != TargetX)
			{
				TileX += StepX;
				// Arithmetic shift rounds the step down, so the final step can pass the target and
				// is clamped. For example, 60 to 71 gives a step of 2: the item moves 60, 62, …,
				// 70, then 72 is clamped to 71.
				if (StepX > 0 && TileX > TargetX || StepX < 0 && TileX < TargetX)
				{
					TileX = TargetX;
				}
			}
			if (TileY != TargetY)
			{
				TileY += StepY;
				if (StepY > 0 && TileY > TargetY || StepY < 0 && TileY < TargetY)
				{
					TileY = TargetY;
				}
			}
		}
		else
		{
			// The drop takes four ticks: State goes 0, -4, -8, -12, then -16 is below -12, so the
			// item moves up 12 and State becomes 1.
			State -= 4;
			if (State < -12)
			{
				TileY -= 12;
				State = 1;
			}
		}
		if (IsAuraItem())
		{
			TickAura();
		}
	}

	private void ComputeAuraPoints()
	{
		if (GameState.IsLowGraphics)
		{
			return;
		}
		// The angle advances 3 degrees per point (360 / 120), covering 0 to 357 in one pass. The
		// quadrant branches supply the sign, so the offsets are used only as magnitudes, with
		// screen y growing downward.
		for (int i = 0; i < OffsetY.Length; i++)
		{
			OffsetY[i] = MathTables.AbsoluteMagnitude(Amplitude * MathTables.SinDegrees(Angle) / 1024);
			OffsetX[i] = MathTables.AbsoluteMagnitude(Amplitude * MathTables.CotDegrees(Angle) / 1024);
			if (Angle < 90)
			{
				PointX[i] = CenterX + OffsetX[i];
				PointY[i] = CenterY - OffsetY[i];
			}
			else if (Angle >= 90 && Angle < 180)
			{
				PointX[i] = CenterX - OffsetX[i];
				PointY[i] = CenterY - OffsetY[i];
			}
			else if (Angle >= 180 && Angle < 270)
			{
				PointX[i] = CenterX - OffsetX[i];
				PointY[i] = CenterY + OffsetY[i];
			}
			else
			{
				PointX[i] = CenterX + OffsetX[i];
				PointY[i] = CenterY + OffsetY[i];
			}
			Angle += AngleStep;
		}
	}

	private void InitAura()
	{
		CenterX = TileX;
		CenterY = TileY;
		PointCount = 120;
		Angle = 0;
		// When GameState.IsLowGraphics is set, the arrays stay null. DrawDriftRing and
		// ComputeAuraPoints check the same flag before touching them.
		if (!GameState.IsLowGraphics)
		{
			AngleStep = 360 / PointCount;
			OffsetX = new int[PointCount];
			OffsetY = new int[PointCount];
			PointX = new int[PointCount];
			PointY = new int[PointCount];
			ComputeAuraPoints();
		}
	}

	public void SetSlideTarget(int targetX, int targetY)
	{
		this.TargetX = targetX;
		this.TargetY = targetY;
		// Both axes use a quarter of the distance, so a long slide finishes in about four to five
		// ticks.
		StepX = targetX - TileX >> 2;
		StepY = targetY - TileY >> 2;
		State = 2;
	}

	public void DrawStandingSprite(UiPainter painter)
	{
		if (IsAuraItem())
		{
			painter.DrawTexture(TileMapRenderer.TextureImage, TileX + 3, TileY, UiPainter.AnchorTop | UiPainter.AnchorLeft);
			// While State is 0 or below, drawing at TileY + State lifts the sprite by up to 12
			// pixels during the drop.
			if (State <= 0)
			{
				if (FrameTimer < 10)
				{
					painter.DrawTexture(AuraTexture1, TileX, TileY + State + 3, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				}
				else
				{
					painter.DrawTexture(AuraTexture2, TileX, TileY + State + 3, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				}
			}
			else if (FrameTimer < 10)
			{
				painter.DrawTexture(AuraTexture1, TileX, TileY + 3, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
			else
			{
				painter.DrawTexture(AuraTexture2, TileX, TileY + 3, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
		}
		else if (!IsAuraItem())
		{
			// The flare appears only on frames where GameState.FrameCount is a multiple of 4.
			if (GameState.FrameCount % 4 == 0)
			{
				painter.DrawTexture(FlareTexture, TileX, TileY + State + 13, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
			if (State <= 0)
			{
				SpriteCache.DrawSlot(painter, (int)Template.MinLevel, TileX, TileY + State + 3, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
			else
			{
				SpriteCache.DrawSlot(painter, (int)Template.MinLevel, TileX, TileY + 3, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
			// The marker is hidden while the item is sliding (State 2).
			if (Player.GetLocal().FocusedMapItem != null && Player.GetLocal().FocusedMapItem.Equals(this) && State != 2)
			{
				painter.RenderTexture(Monster.SharedHealthTexture, 0, 24, 9, 6, 0, TileX, TileY - 17, 3);
			}
		}
	}

	public void DrawDriftRing(UiPainter painter)
	{
		if (GameState.IsLowGraphics || !IsAuraItem())
		{
			return;
		}
		// Only the point at FrameIndex is drawn, so a single glint travels around the ring.
		for (int i = 0; i < OffsetY.Length; i++)
		{
			if (FrameIndex == i)
			{
				// The glint texture shows for timer values 0–20, and the item icon for 21–39.
				if (FrameTimer <= 20)
				{
					painter.DrawTexture(AuraTexture3, PointX[i], PointY[i] + 3, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				}
				else
				{
					SpriteCache.DrawSlot(painter, (int)Template.MinLevel, PointX[i], PointY[i] + 3, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				}
			}
		}
	}

	public bool IsEnabled()
	{
		return false;
	}

	public static PixelImage FlareTexture = GameState.LoadImage("/mainImage/myTexture2dflare.png");

	public static PixelImage AuraTexture1 = GameState.LoadImage("/mainImage/myTexture2ditemaura1.png");

	public static PixelImage AuraTexture2 = GameState.LoadImage("/mainImage/myTexture2ditemaura2.png");

	public static PixelImage AuraTexture3 = GameState.LoadImage("/mainImage/myTexture2ditemaura3.png");

	public int GetY()
	{
		return 20;
	}

	public int GetHeight()
	{
		return TileY;
	}

	private void TickAura()
	{
		// FrameIndex cycles 0–119 and FrameTimer cycles 0–39. Texture 1 shows while FrameTimer is
		// below 10.
		FrameIndex++;
		FrameTimer++;
		if (FrameTimer >= 40)
		{
			FrameTimer = 0;
		}
		if (FrameIndex >= PointCount)
		{
			FrameIndex = 0;
		}
		// A spark burst fires on every tenth index, which is 12 times per ring cycle.
		if (FrameIndex % 10 == 0 && !GameState.IsLowGraphics)
		{
			Creep.SpawnPositionedBurstSimple(114, TileX - 5, TileY - 30, 1);
		}
	}

	public int GetWidth()
	{
		return TileX;
	}
}
