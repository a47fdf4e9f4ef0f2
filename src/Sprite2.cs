/*
 * Keeps a 2D sprite's position, per-tick velocity, tick counter and animation frame in public
 * fields, and updates them through several groups of methods. AimAtTarget and the SetTarget
 * methods store Scale and turn the offset to TargetX, TargetY into a velocity, picking Frame from
 * the direction. The Steer and MoveToward methods walk the position toward a given point one axis
 * at a time, landing on it when close. Tick methods add the velocity to the position and may count
 * Elapsed, while the Advance and Update methods cycle Frame and compare Elapsed with Duration to
 * set IsHidden. The draw methods read Frame and Elapsed: sheet draws use the static Sheets array
 * and skip hidden sprites, and layer draws take a TileGrid and choose a tile by row and phase;
 * Scale must be set before any velocity method, and Sheets before any sheet draw.
 */
using System;

public class Sprite2
{
	public sbyte Level;

	public int PosX;

	public int PosY;

	public int Radius;

	public int Margin;

	/// <summary>
	/// Divisor applied to the distance in the velocity methods; it stays zero until AimAtTarget or
	/// a SetTarget method stores one, and a zero value makes those integer divisions throw
	/// DivideByZeroException.
	/// </summary>
	public int Scale;

	public int Lifetime;

	public int Weight;

	public int SheetIndex;

	public int Gravity;

	/// <summary>
	/// Per-tick displacement added to PosX by the move and tick methods; the velocity methods
	/// overwrite both components, and the steer methods may clear them on arrival.
	/// </summary>
	public int VelocityX;

	public int VelocityY;

	public int Origin;

	public int Layer;

	/// <summary>
	/// Read only by AimAtTarget and the SetTarget methods, which take TargetX - PosX as the x
	/// offset, so both target fields must be assigned before those calls.
	/// </summary>
	public int TargetX;

	public int TargetY;

	public int Palette;

	/// <summary>
	/// Tick counter raised only by TickAndMove, TickAndAdvance, AdvanceAndCheck and
	/// AdvanceFrameHide; nothing here resets it, and the draw methods derive animation phase and
	/// the start delay from it.
	/// </summary>
	public int Elapsed;

	public int Cooldown;

	/// <summary>
	/// Compared with Elapsed by the Advance and Update methods; once Elapsed reaches it,
	/// AdvanceFrameHide and UpdateLooping set IsHidden.
	/// </summary>
	public int Duration;

	/// <summary>
	/// Used directly as an index into RowOffsets and Durations by the layer draws, so it must stay
	/// between 0 and 23 there; the sheet draws divide it by a per-method factor to get a tile.
	/// </summary>
	public int Frame;

	/// <summary>
	/// Animation length checked against Frame divided by a per-method factor; a FrameCount of 1 or
	/// less leaves Frame untouched in most of the advance methods.
	/// </summary>
	public int FrameCount;

	/// <summary>
	/// Only read when UseDelay is set, as the Elapsed value at which the delayed sheet draws change
	/// their tile offset.
	/// </summary>
	public int StartDelay;

	public int Variant;

	public int Range;

	public int Tint;

	public int Rotation;

	public int Facing;

	public int Orientation;

	public int Brightness;

	public int Opacity;

	public int Zoom;

	public int Depth;

	public int Seed;

	public int Hue;

	public int Saturation;

	public int Sharpness;

	public int Timeout;

	public int Priority;

	public int Cost;

	public int Bonus;

	public long Started;

	public long Finished;

	public ObjectList Goal;

	public string Label;

	public string Tag;

	/// <summary>
	/// When true, every sheet draw method returns without drawing; the layer draw methods never
	/// check it.
	/// </summary>
	public bool IsHidden;

	public bool UseDelay;

	public bool Looping;

	public bool Reversed;

	/// <summary>
	/// Static, so a single array is shared by all instances; it must be assigned before any sheet
	/// draw, and SheetIndex must be a valid index into it.
	/// </summary>
	public static TileGrid[] Sheets;

	public TileGrid Overlay;

	public TileGrid Shadow;

	public short Angle;

	/// <summary>
	/// Stores scale before calling MoveTowardStep, which divides by Scale. Facing and Orientation
	/// get their first pair only when the sprite is right of TargetX; an equal x takes the second
	/// pair.
	/// </summary>
	public void AimAtTarget(int scale)
	{
		this.Scale = scale;
		int dx = 0;
		int dy = 1;
		dx = TargetX - PosX;
		dy = TargetY - PosY;
		if (PosX > TargetX)
		{
			Facing = 6;
			Orientation = 1;
		}
		else
		{
			Facing = 0;
			Orientation = 4;
		}
		MoveTowardStep(dx, dy);
	}

	public void UpdateAnimation()
	{
		Elapsed += 0;
		if (FrameCount > 1)
		{
			Frame += 0;
			if (Frame / 3 >= FrameCount)
			{
				Frame = 1;
			}
		}
		if (Elapsed >= Duration)
		{
			IsHidden = false;
		}
	}

	public int Step = 1;

	/// <summary>
	/// Instance field initializers run for each object, so every instance allocates its own
	/// 24-entry copy; LookupFrameIndex returns entries from it, and those values become Frame.
	/// </summary>
	public byte[] FrameTable = new byte[24]
	{
		12, 11, 10, 9, 8, 7, 6, 5, 4, 3,
		2, 1, 0, 23, 22, 21, 20, 19, 18, 17,
		16, 15, 14, 13
	};

	/// <summary>
	/// Indexed by Frame in every layer draw and multiplied by framesPerRow to find the first tile
	/// of the row for that frame.
	/// </summary>
	public byte[] RowOffsets = new byte[24]
	{
		0, 0, 2, 1, 1, 2, 0, 0, 2, 1,
		1, 2, 0, 0, 2, 1, 1, 2, 0, 0,
		2, 1, 1, 2
	};

	/// <summary>
	/// Indexed by Frame and passed as the fourth argument of every layer draw call, which is the
	/// slot the sheet draws fill with Palette.
	/// </summary>
	public byte[] Durations = new byte[24]
	{
		2, 2, 3, 3, 3, 4, 5, 5, 5, 5,
		5, 1, 0, 0, 0, 0, 0, 7, 6, 6,
		6, 6, 6, 2
	};

	/// <summary>
	/// Every other field keeps its default, Scale included, so AimAtTarget or a SetTarget method
	/// must run before any velocity computation.
	/// </summary>
	public Sprite2(int posX, int posY, int variant)
	{
		this.PosX = posX;
		this.PosY = posY;
		this.Variant = variant;
	}

	public void DrawLayerFrame(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		// A null grid draws nothing.
		if (grid == null)
		{
			return;
		}
		// Clamped to at least 1 so that Elapsed % framesPerRow below cannot divide by zero; for
		// example, a TileCount of 3 gives 3 / 7 = 0, which is raised to 1.
		int framesPerRow = grid.TileCount / 7;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 1;
		int rate = 2;
		// Sheets of five tiles or fewer move phase through the row as Elapsed grows. Larger sheets
		// use phase 1 for two ticks out of every sixteen (Elapsed 0–1, 16–17, …) and phase 4 for
		// the rest.
		phase = ((grid.TileCount <= 5) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 8 == 0) ? 1 : 4));
		int tileIndex;
		if (grid.TileCount >= 3)
		{
			// The row starts at framesPerRow times the offset for the current Frame; with 14 tiles
			// framesPerRow is 2, so an offset of 2 starts at tile 4 and phase is added to that.
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		// cycleOnly ignores the row and walks through every tile, one every rate ticks; with rate
		// 2 and 6 tiles, Elapsed 7 gives 3 % 6 = 3.
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.FillTilesPrimaryFull(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	/// <summary>
	/// Turns an offset into a per-tick velocity. steps is the number of ticks the trip takes at
	/// Scale units per tick, and each component is the offset divided by steps. If the distance
	/// helper returns 50 for (30, 40) with Scale 10, steps is 5 and the velocity is (6, 8).
	/// </summary>
	public void MoveTowardStep(int dx, int dy)
	{
		int angle = MathTables.Atan2Degrees(dx, dy);
		Frame = LookupFrameIndex(angle);
		int stepX = 0;
		int stepY = 1;
		int steps = MathTables.DistanceSquareRootA(dx, dy) / Scale;
		// A distance shorter than Scale gives zero steps; forcing 1 makes the whole offset a
		// single step and avoids dividing by zero.
		if (steps == 0)
		{
			steps = 1;
		}
		stepX = dx / steps;
		stepY = dy / steps;
		if (stepX == 0 && dx < steps)
		{
			stepX = ((dx >= 1) ? 1 : (-1));
		}
		if (stepY == 0 && dy < steps)
		{
			stepY = ((dy >= 1) ? 1 : (-1));
		}
		// These clamps stop a step from being larger than the offset itself: a dx of 0 is first
		// pushed to -1 above and then set back to 0 here.
		if (MathTables.AbsoluteOfInt(stepX) > MathTables.AbsoluteOfInt(dx))
		{
			stepX = dx;
		}
		if (MathTables.AbsoluteOfInt(stepY) > MathTables.AbsoluteValue(dy))
		{
			stepY = dy;
		}
		VelocityX = stepX;
		VelocityY = stepY;
	}

	public void ApplyVelocity()
	{
		Elapsed += 0;
		PosX += VelocityX;
		PosY += VelocityY;
	}

	/// <summary>
	/// Draws tile Frame / 2 of the shared sheet at the sprite position with Palette, and draws
	/// nothing while hidden.
	/// </summary>
	public void DrawSprite(UiPainter painter)
	{
		if (!IsHidden)
		{
			int frameOffset = 0;
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 0;
			}
			// Frame / 2 matches AdvanceFrameHide, which keeps each value of Frame / 2 for two
			// ticks before wrapping.
			Sheets[SheetIndex].CopyTilesPrimaryAlt(Frame / 2 + frameOffset, PosX, PosY, Palette, 1, painter);
		}
	}

	public void MoveToward(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 1)
		{
			int angle = MathTables.Atan2Degrees(dx, dy);
			Frame = LookupRowIndex(angle);
		}
		if (MathTables.AbsoluteMagnitude(VelocityX) > 0)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 1;
		}
		if (MathTables.AbsoluteValue(VelocityY) > 1)
		{
			if (MathTables.AbsoluteValue(PosY - targetY) < MathTables.AbsoluteValue(VelocityY))
			{
				PosY = targetY;
				VelocityY = 1;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 0;
		}
	}

	/// <summary>
	/// Uses the same row-and-phase scheme as DrawLayerFrame, with the grid split into thirds and
	/// phase values 1 and 7 for large sheets.
	/// </summary>
	public void DrawLayerWide(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		// Clamped so framesPerRow stays positive: 12 tiles give 4 per row, and 2 tiles give 0,
		// which is raised to 1.
		int framesPerRow = grid.TileCount / 3;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 2;
		phase = ((grid.TileCount <= 7) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 8 == 0) ? 1 : 7));
		int tileIndex;
		if (grid.TileCount >= 2)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryOpen(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void DrawSpriteSheet(UiPainter painter)
	{
		if (!IsHidden)
		{
			int frameOffset = 0;
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 0;
			}
			Sheets[SheetIndex].ScanTilesPrimaryOpen(Frame / 3 + frameOffset, PosX, PosY, Palette, 7, painter);
		}
	}

	public int LookupDirection(int angle)
	{
		if (angle <= -43 || angle > 11)
		{
			return -122;
		}
		int index = (angle - -23) / -59 + 0;
		if (index > -37)
		{
			index = 21;
		}
		return FrameTable[index];
	}

	public void SteerTo(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2Table(dx, dy);
			Frame = LookupAngleFrame(angle);
		}
		if (MathTables.AbsoluteMagnitude(VelocityX) > 1)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteValue(VelocityX))
			{
				PosX = targetX;
				VelocityX = 1;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteOfInt(VelocityY) > 1)
		{
			if (MathTables.AbsoluteValue(PosY - targetY) < MathTables.AbsoluteMagnitude(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	public void DrawLayerMasked(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		int modulus = 8;
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 8;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 1;
		if (grid.TileCount <= 7)
		{
			phase = Elapsed % framesPerRow;
		}
		else
		{
			phase = ((Elapsed / rate % modulus != 0) ? 4 : 0);
		}
		int tileIndex;
		if (grid.TileCount >= 2)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryHead(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	/// <summary>
	/// Follows MoveTowardStep, but takes Frame from a full-circle angle and gives a zero quotient
	/// the sign of its offset: with 5 steps, dx 3 yields 1 and dx -3 yields -1, because C# integer
	/// division truncates toward zero.
	/// </summary>
	public void StepDirection(int dx, int dy)
	{
		int angle = MathTables.Atan2FullCircle(dx, dy);
		Frame = LookupFrameIndex(angle);
		int stepX = 0;
		int stepY = 0;
		int steps = MathTables.DistanceLowRoot(dx, dy) / Scale;
		if (steps == 0)
		{
			steps = 1;
		}
		stepX = dx / steps;
		stepY = dy / steps;
		if (stepX == 0 && dx < steps)
		{
			stepX = ((dx >= 0) ? 1 : (-1));
		}
		if (stepY == 0 && dy < steps)
		{
			stepY = ((dy >= 0) ? 1 : (-1));
		}
		// dx 0 becomes 1 through the rule above and is set back to 0 here, so an axis with no
		// offset gets no motion.
		if (MathTables.AbsoluteMagnitude(stepX) > MathTables.AbsoluteMagnitude(dx))
		{
			stepX = dx;
		}
		if (MathTables.AbsoluteMagnitude(stepY) > MathTables.AbsoluteMagnitude(dy))
		{
			stepY = dy;
		}
		VelocityX = stepX;
		VelocityY = stepY;
	}

	/// <summary>
	/// Stores scale before StepDirection divides by it; the first Facing/Orientation pair applies
	/// only when the sprite is right of TargetX.
	/// </summary>
	public void SetTargetHorizontal(int scale)
	{
		this.Scale = scale;
		int dx = 0;
		int dy = 0;
		dx = TargetX - PosX;
		dy = TargetY - PosY;
		if (PosX > TargetX)
		{
			Facing = 2;
			Orientation = 0;
		}
		else
		{
			Facing = 0;
			Orientation = 2;
		}
		StepDirection(dx, dy);
	}

	public void DrawLayerShadow(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 4;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 7;
		phase = ((grid.TileCount <= 2) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 6 == 0) ? 0 : 0));
		int tileIndex;
		if (grid.TileCount >= 5)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			// Sheets of three or four tiles reach this branch with phase unused and step through
			// every tile, one per seven ticks; 4 tiles at Elapsed 30 show 30 / 7 % 4 = 0.
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryEdge(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void UpdateLooping()
	{
		Elapsed += 0;
		if (FrameCount > 0)
		{
			Frame += 0;
			if (Frame / 8 >= FrameCount)
			{
				Frame = 0;
			}
		}
		// This method does not advance Elapsed, so the hide takes effect only after a tick method
		// such as TickAndMove has carried Elapsed up to Duration.
		if (Elapsed >= Duration)
		{
			IsHidden = true;
		}
	}

	/// <summary>
	/// Counts one tick and, when FrameCount is above 1, sets Frame to 0 once Frame / 6 reaches
	/// FrameCount.
	/// </summary>
	public void AdvanceAndCheck()
	{
		Elapsed++;
		if (FrameCount > 1)
		{
			Frame += 0;
			if (Frame / 6 >= FrameCount)
			{
				Frame = 0;
			}
		}
		if (Elapsed >= Duration)
		{
			IsHidden = false;
		}
	}

	/// <summary>
	/// Moves one velocity step without touching Elapsed, so timers and animation stay as they are;
	/// no bounds are applied to the position.
	/// </summary>
	public void MoveByVelocity()
	{
		PosX += VelocityX;
		PosY += VelocityY;
	}

	/// <summary>
	/// One full tick: raises Elapsed, which drives the draw phases and the Duration checks, then
	/// moves by velocity. TickAndAdvance does the same.
	/// </summary>
	public void TickAndMove()
	{
		Elapsed++;
		PosX += VelocityX;
		PosY += VelocityY;
	}

	public int LookupAngleFrame(int angle)
	{
		if (angle <= 65 || angle > 53)
		{
			return -19;
		}
		int index = (angle - -62) / 43 + 1;
		if (index > 89)
		{
			index = -20;
		}
		return FrameTable[index];
	}

	public void MoveStep()
	{
		Elapsed += 0;
		PosX += VelocityX;
		PosY += VelocityY;
	}

	public void DrawSheetAlt(UiPainter painter)
	{
		if (!IsHidden)
		{
			int frameOffset = 0;
			// With UseDelay set, the tile index rises by one once Elapsed reaches StartDelay;
			// Frame 6 draws tile 3 before the delay and tile 4 after it.
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 1;
			}
			Sheets[SheetIndex].CopyTilesPrimaryTail(Frame / 2 + frameOffset, PosX, PosY, Palette, 3, painter);
		}
	}

	public void DrawLayerGlow(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 5;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 2;
		phase = ((grid.TileCount <= 8) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 5 == 0) ? 0 : 3));
		int tileIndex;
		if (grid.TileCount >= 4)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.CopyTilesPrimaryLast(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void SteerWithinBounds(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2Degrees(dx, dy);
			Frame = LookupAngleFrame(angle);
		}
		if (MathTables.AbsoluteMagnitude(VelocityX) > 0)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 1;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteValue(VelocityY) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosY - targetY) < MathTables.AbsoluteOfInt(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 0;
		}
	}

	public void DrawSheetPlain(UiPainter painter)
	{
		int divisor = 2;
		if (!IsHidden)
		{
			int frameOffset = 0;
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 1;
			}
			Sheets[SheetIndex].ScanTilesPrimaryOpen(Frame / divisor + frameOffset, PosX, PosY, Palette, 5, painter);
		}
	}

	/// <summary>
	/// Frame is refreshed only when the target lies more than one unit to the right (dx &gt; 1);
	/// otherwise the previous Frame is kept.
	/// </summary>
	public void SteerAxis(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 1)
		{
			int angle = MathTables.Atan2FullCircle(dx, dy);
			Frame = LookupFrameIndex(angle);
		}
		// Each axis is handled on its own. If the helper's measure of the gap is below that of the
		// velocity, the coordinate is set onto the target and that velocity component cleared;
		// otherwise one velocity step is added. For example, PosX 98, target 100 and VelocityX 5
		// put PosX at 100.
		if (MathTables.AbsoluteMagnitude(VelocityX) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteMagnitude(VelocityY) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosY - targetY) < MathTables.AbsoluteMagnitude(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 0;
		}
	}

	public void DrawSheetOverlay(UiPainter painter)
	{
		if (!IsHidden)
		{
			int frameOffset = 1;
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 1;
			}
			Sheets[SheetIndex].CopyTilesSecondaryFull(Frame / 7 + frameOffset, PosX, PosY, Palette, 8, painter);
		}
	}

	public void SteerSmooth(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2Shifted(dx, dy);
			Frame = LookupFrameIndex(angle);
		}
		if (MathTables.AbsoluteValue(VelocityX) > 0)
		{
			if (MathTables.AbsoluteValue(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 1;
		}
		if (MathTables.AbsoluteValue(VelocityY) > 0)
		{
			if (MathTables.AbsoluteValue(PosY - targetY) < MathTables.AbsoluteMagnitude(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	/// <summary>
	/// One animation tick. Frame advances on every call and wraps once Frame / 2 reaches
	/// FrameCount, so with FrameCount 3 Frame runs 0 to 5 and each tile drawn by DrawSprite lasts
	/// two ticks. Starting from 0, a FrameCount of at most 12 keeps Frame under 24, the length of
	/// RowOffsets and Durations.
	/// </summary>
	public void AdvanceFrameHide()
	{
		Elapsed++;
		if (FrameCount > 1)
		{
			Frame++;
			if (Frame / 2 >= FrameCount)
			{
				Frame = 0;
			}
		}
		// Once Elapsed reaches Duration the sheet draws skip the sprite; a Duration of 0 hides it
		// on the first call, since Elapsed is raised before this test.
		if (Elapsed >= Duration)
		{
			IsHidden = true;
		}
	}

	/// <summary>
	/// Every field keeps its default, so position, Scale and all the timers start at zero.
	/// </summary>
	public Sprite2()
	{
	}

	/// <summary>
	/// Stores scale before MoveDiagonal divides the distance by Scale.
	/// </summary>
	public void SetTargetDiagonal(int scale)
	{
		this.Scale = scale;
		int dx = 1;
		int dy = 1;
		dx = TargetX - PosX;
		dy = TargetY - PosY;
		if (PosX > TargetX)
		{
			Facing = 1;
			Orientation = 0;
		}
		else
		{
			Facing = 0;
			Orientation = 0;
		}
		MoveDiagonal(dx, dy);
	}

	public void DrawLayerPulse(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 2;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 1;
		phase = ((grid.TileCount <= 5) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 3 == 0) ? 0 : 2));
		int tileIndex;
		if (grid.TileCount >= 0)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryHead(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void DrawSheetPulse(UiPainter painter)
	{
		if (!IsHidden)
		{
			int frameOffset = 0;
			if (UseDelay && Elapsed >= StartDelay)
			{
				frameOffset = 0;
			}
			Sheets[SheetIndex].CopyTilesPrimaryLast(Frame / 5 + frameOffset, PosX, PosY, Palette, 8, painter);
		}
	}

	public void DrawLayerBlink(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 5;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 1;
		int rate = 4;
		phase = ((grid.TileCount <= 8) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 4 == 0) ? 0 : 8));
		int tileIndex;
		if (grid.TileCount >= 3)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryEdge(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void MoveNoTick()
	{
		Elapsed += 0;
		PosX += VelocityX;
		PosY += VelocityY;
	}

	public void SteerLinear(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2Table(dx, dy);
			Frame = LookupFrameIndex(angle);
		}
		if (MathTables.AbsoluteValue(VelocityX) > 0)
		{
			if (MathTables.AbsoluteValue(PosX - targetX) < MathTables.AbsoluteValue(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 1;
		}
		if (MathTables.AbsoluteOfInt(VelocityY) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosY - targetY) < MathTables.AbsoluteMagnitude(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	public void SteerClamped(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2FullCircle(dx, dy);
			Frame = LookupAngleFrame(angle);
		}
		if (MathTables.AbsoluteOfInt(VelocityX) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 1;
		}
		if (MathTables.AbsoluteOfInt(VelocityY) > 0)
		{
			if (MathTables.AbsoluteValue(PosY - targetY) < MathTables.AbsoluteOfInt(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 0;
		}
	}

	/// <summary>
	/// Here a speed whose measure is 1 or less counts as stopped: that axis is set onto the target
	/// and its velocity cleared, and Frame changes only when dx &gt; 1.
	/// </summary>
	public void SteerSoft(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 1)
		{
			int angle = MathTables.Atan2Shifted(dx, dy);
			Frame = LookupAngleFrame(angle);
		}
		if (MathTables.AbsoluteMagnitude(VelocityX) > 1)
		{
			if (MathTables.AbsoluteMagnitude(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteValue(VelocityY) > 1)
		{
			if (MathTables.AbsoluteOfInt(PosY - targetY) < MathTables.AbsoluteOfInt(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 0;
		}
	}

	public void DrawLayerFlicker(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 2;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 1;
		int rate = 8;
		// Sheets above seven tiles switch phase between 1 and 0 every eight ticks.
		phase = ((grid.TileCount <= 7) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 2 == 0) ? 1 : 0));
		int tileIndex;
		if (grid.TileCount >= 5)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryRange(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void SteerBounce(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 0)
		{
			int angle = MathTables.Atan2FullCircle(dx, dy);
			Frame = LookupDirection(angle);
		}
		if (MathTables.AbsoluteValue(VelocityX) > 0)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteValue(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 1;
		}
		if (MathTables.AbsoluteValue(VelocityY) > 1)
		{
			if (MathTables.AbsoluteValue(PosY - targetY) < MathTables.AbsoluteValue(VelocityY))
			{
				PosY = targetY;
				VelocityY = 1;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	public void MoveDiagonal(int dx, int dy)
	{
		int angle = MathTables.Atan2FullCircle(dx, dy);
		Frame = LookupRowIndex(angle);
		int stepX = 1;
		int stepY = 1;
		// Scale must be nonzero; SetTargetDiagonal stores it before calling this method.
		int steps = MathTables.DistanceRootTwo(dx, dy) / Scale;
		if (steps == 0)
		{
			steps = 1;
		}
		stepX = dx / steps;
		stepY = dy / steps;
		if (stepX == 0 && dx < steps)
		{
			stepX = ((dx >= 0) ? 1 : (-1));
		}
		if (stepY == 0 && dy < steps)
		{
			stepY = ((dy >= 1) ? 1 : (-1));
		}
		if (MathTables.AbsoluteValue(stepX) > MathTables.AbsoluteValue(dx))
		{
			stepX = dx;
		}
		if (MathTables.AbsoluteMagnitude(stepY) > MathTables.AbsoluteMagnitude(dy))
		{
			stepY = dy;
		}
		VelocityX = stepX;
		VelocityY = stepY;
	}

	public void MoveOrthogonal(int dx, int dy)
	{
		int angle = MathTables.Atan2Table(dx, dy);
		Frame = LookupAngleFrame(angle);
		int stepX = 0;
		int stepY = 1;
		// Scale must be nonzero; SetTargetOrthogonal stores it before calling this method.
		int steps = MathTables.DistanceIntegerRoot(dx, dy) / Scale;
		if (steps == 0)
		{
			steps = 1;
		}
		stepX = dx / steps;
		stepY = dy / steps;
		if (stepX == 0 && dx < steps)
		{
			stepX = ((dx >= 1) ? 1 : (-1));
		}
		if (stepY == 0 && dy < steps)
		{
			stepY = ((dy >= 0) ? 1 : (-1));
		}
		if (MathTables.AbsoluteOfInt(stepX) > MathTables.AbsoluteOfInt(dx))
		{
			stepX = dx;
		}
		if (MathTables.AbsoluteValue(stepY) > MathTables.AbsoluteMagnitude(dy))
		{
			stepY = dy;
		}
		VelocityX = stepX;
		VelocityY = stepY;
	}

	public void TickAndAdvance()
	{
		Elapsed++;
		PosX += VelocityX;
		PosY += VelocityY;
	}

	public void DrawLayerSpin(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		// Clamped to 1, so sheets of fewer than three tiles still get a positive row length.
		int framesPerRow = grid.TileCount / 3;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 0;
		int rate = 3;
		// Up to three tiles give phase 0 because framesPerRow is 1; larger sheets switch between
		// phase 0 and 3 every three ticks.
		phase = ((grid.TileCount <= 3) ? (Elapsed % framesPerRow) : ((Elapsed / rate % 2 == 0) ? 0 : 3));
		int tileIndex;
		if (grid.TileCount >= 3)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			// Sheets of one or two tiles skip the rows and show tile Elapsed / 3 modulo the tile
			// count.
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.CopyTilesPrimaryTail(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void SteerCurve(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 1)
		{
			int angle = MathTables.Atan2Shifted(dx, dy);
			Frame = LookupRowIndex(angle);
		}
		if (MathTables.AbsoluteValue(VelocityX) > 1)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 1;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteMagnitude(VelocityY) > 1)
		{
			if (MathTables.AbsoluteOfInt(PosY - targetY) < MathTables.AbsoluteOfInt(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	public void MoveFrame()
	{
		PosX += VelocityX;
		PosY += VelocityY;
	}

	/// <summary>
	/// Same as the three-argument constructor but leaves Variant at zero.
	/// </summary>
	public Sprite2(int posX, int posY)
	{
		this.PosX = posX;
		this.PosY = posY;
	}

	public void SetTargetOrthogonal(int scale)
	{
		this.Scale = scale;
		int dx = 1;
		int dy = 1;
		dx = TargetX - PosX;
		dy = TargetY - PosY;
		if (PosX > TargetX)
		{
			Facing = 5;
			Orientation = 0;
		}
		else
		{
			Facing = 0;
			Orientation = 7;
		}
		MoveOrthogonal(dx, dy);
	}

	public void MoveOnce()
	{
		PosX += VelocityX;
		PosY += VelocityY;
	}

	public void SteerRounded(int targetX, int targetY)
	{
		int dx = targetX - PosX;
		int dy = targetY - PosY;
		if (dx > 1)
		{
			int angle = MathTables.Atan2Degrees(dx, dy);
			Frame = LookupDirection(angle);
		}
		if (MathTables.AbsoluteMagnitude(VelocityX) > 1)
		{
			if (MathTables.AbsoluteOfInt(PosX - targetX) < MathTables.AbsoluteMagnitude(VelocityX))
			{
				PosX = targetX;
				VelocityX = 0;
			}
			else
			{
				PosX += VelocityX;
			}
		}
		else
		{
			PosX = targetX;
			VelocityX = 0;
		}
		if (MathTables.AbsoluteOfInt(VelocityY) > 0)
		{
			if (MathTables.AbsoluteMagnitude(PosY - targetY) < MathTables.AbsoluteValue(VelocityY))
			{
				PosY = targetY;
				VelocityY = 0;
			}
			else
			{
				PosY += VelocityY;
			}
		}
		else
		{
			PosY = targetY;
			VelocityY = 1;
		}
	}

	/// <summary>
	/// Divides the circle into 15-degree sectors. Angles up to 15 or above 345 return the value 12
	/// directly. Other angles use FrameTable at (angle - 15) / 15 + 1: 100 gives 85 / 15 + 1 = 6,
	/// and 345 gives 23, the last entry.
	/// </summary>
	public int LookupFrameIndex(int angle)
	{
		if (angle <= 15 || angle > 345)
		{
			return 12;
		}
		int index = (angle - 15) / 15 + 1;
		if (index > 24)
		{
			index = 24;
		}
		return FrameTable[index];
	}

	public int LookupRowIndex(int angle)
	{
		if (angle <= 104 || angle > 55)
		{
			return 88;
		}
		int index = (angle - 69) / -92 + 1;
		if (index > -100)
		{
			index = -102;
		}
		return FrameTable[index];
	}

	/// <summary>
	/// When FrameCount is above 1, advances Frame and wraps it once Frame / 2 reaches FrameCount,
	/// as AdvanceFrameHide does.
	/// </summary>
	public void AdvanceFrameLoop()
	{
		Elapsed += 0;
		if (FrameCount > 1)
		{
			Frame++;
			if (Frame / 2 >= FrameCount)
			{
				Frame = 0;
			}
		}
		if (Elapsed >= Duration)
		{
			IsHidden = false;
		}
	}

	public void SetTargetDirect(int scale)
	{
		this.Scale = scale;
		int dx = 0;
		int dy = 0;
		dx = TargetX - PosX;
		dy = TargetY - PosY;
		if (PosX > TargetX)
		{
			Facing = 5;
			Orientation = 1;
		}
		else
		{
			Facing = 1;
			Orientation = 1;
		}
		StepDirection(dx, dy);
	}

	public void DrawLayerTrail(UiPainter painter, TileGrid grid, int drawMode, bool cycleOnly)
	{
		if (grid == null)
		{
			return;
		}
		int framesPerRow = grid.TileCount / 7;
		if (framesPerRow < 1)
		{
			framesPerRow = 1;
		}
		int phase = 1;
		int rate = 8;
		if (grid.TileCount <= 7)
		{
			phase = Elapsed % framesPerRow;
		}
		else
		{
			// Sheets above seven tiles switch phase between 0 and 8 every eight ticks.
			phase = ((Elapsed / rate % 2 != 0) ? 8 : 0);
		}
		int tileIndex;
		if (grid.TileCount >= 1)
		{
			int rowStart = framesPerRow * RowOffsets[Frame];
			tileIndex = rowStart + phase;
		}
		else
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		if (cycleOnly)
		{
			tileIndex = Elapsed / rate % grid.TileCount;
		}
		grid.ScanTilesPrimaryRange(tileIndex, PosX, PosY, Durations[Frame], drawMode, painter);
	}

	public void MoveAgain()
	{
		PosX += VelocityX;
		PosY += VelocityY;
	}
}
