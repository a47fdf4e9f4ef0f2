/// <summary>
/// Moves a homing shot toward either a fixed point or a live Player, and draws it with a fading
/// trail. Static helpers build it, aiming it straight at the goal, and hand it to one of the
/// SceneBase.Handlers entry methods. Each OnReset runs several movement sub-steps: it records trail
/// points, steers up to 15 degrees toward the goal, and speeds up. On arrival or timeout it applies
/// damage or a burst and passes itself to StrikeItem. OnDraw picks a sprite phase and size from the
/// heading and layers trail and body sprites; both methods use the trail ages that OnReset
/// advances.
/// </summary>
public class Bullet : SceneBase
{
	/// <summary>
	/// Speed scale, seeded from the type's Timestamp; velocity is Power times a trig value shifted
	/// right by 10.
	/// </summary>
	public int Power;

	private TileMapData bulletData;
	public int Angle;
	public int VelocityX;
	public int VelocityY;
	public int PositionX;
	public int PositionY;
	public int Priority;
	public int TargetX;
	public int TargetY;
	/// <summary>
	/// Counts movement sub-steps across all OnReset calls, for the timeout.
	/// </summary>
	private int ticks;
	/// <summary>
	/// When true, Power stops growing and the shot keeps its speed.
	/// </summary>
	public bool IsLocked;
	public long FirstKey;
	public long SecondKey;
	/// <summary>
	/// Holds GridPosition points whose Count is their age in sub-steps, which indexes the type's
	/// trail sprite arrays.
	/// </summary>
	public ObjectList Trail = new ObjectList();
	/// <summary>
	/// Null for fixed-point shots; then TargetX and TargetY are the goal.
	/// </summary>
	public Player Target;
	public bool IsMirrored;
	/// <summary>
	/// Each sub-step sets these to the offset from the goal, then reuses them as fixed-point
	/// movement accumulators.
	/// </summary>
	private int deltaX;
	private int deltaY;

	/// <summary>
	/// Aims at a fixed point and plays the type's sound only when the start X is within the
	/// camera's horizontal view.
	/// </summary>
	public Bullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, int targetX, int targetY, int typeIndex)
	{
		bulletData = Level.BulletTypes[typeIndex];
		this.PositionX = positionX;
		this.PositionY = positionY;
		this.IsMirrored = isMirrored;
		this.FirstKey = firstKey;
		this.SecondKey = secondKey;
		this.TargetX = targetX;
		this.TargetY = targetY;
		// Must be set before SetAngleSmooth, which scales velocity by Power.
		Power = bulletData.Timestamp;
		SetAngleSmooth(MathTables.Atan2FullCircle(targetX - positionX, targetY - positionY));
		if (positionX >= Level.CameraX && positionX <= Level.CameraX + GameState.ScreenWidth)
		{
			SettingsMenu.GetInstance().PlayCodedEffect(typeIndex);
		}
		Target = null;
	}

	/// <summary>
	/// Aims at the player's centre when fired; OnReset keeps re-aiming at that centre as the player
	/// moves.
	/// </summary>
	public Bullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		bulletData = Level.BulletTypes[typeIndex];
		this.PositionX = positionX;
		this.PositionY = positionY;
		this.IsMirrored = isMirrored;
		this.FirstKey = firstKey;
		this.SecondKey = secondKey;
		this.Target = target;
		Power = bulletData.Timestamp;
		SetAngleSmooth(MathTables.Atan2FullCircle(target.CenterX - positionX, target.CenterY - positionY));
		if (positionX >= Level.CameraX && positionX <= Level.CameraX + GameState.ScreenWidth)
		{
			SettingsMenu.GetInstance().PlayCodedEffect(typeIndex);
		}
	}

	/// <summary>
	/// The spawn helpers differ only in which Handlers entry method receives the new bullet and in
	/// how the goal is given.
	/// </summary>
	public static void PushBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, int targetX, int targetY, int typeIndex)
	{
		SceneBase.Handlers.JoinEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, targetX, targetY, typeIndex));
	}

	public static void AddBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, int targetX, int targetY, int typeIndex)
	{
		SceneBase.Handlers.PostEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, targetX, targetY, typeIndex));
	}

	public static void PushTargetedBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		SceneBase.Handlers.JoinEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, target, typeIndex));
	}

	/// <summary>
	/// Inclusive degree ranges for FindTableIndexC; 18 bounds give 17 buckets, and the last one
	/// folds back to bucket 0.
	/// </summary>
	public static int[] AngleBounds = new int[]{0, 15, 37, 52, 75, 105, 127, 142, 165, 195, 217, 232, 255, 285, 307, 322, 345, 370};
	/// <summary>
	/// Sprite size per heading bucket; FindTableIndexC never returns more than 15, so the index
	/// stays in range.
	/// </summary>
	public static int[] Sizes = new int[]{0, 0, 0, 7, 6, 6, 6, 2, 2, 3, 3, 4, 5, 5, 5, 1};
	/// <summary>
	/// Sprite phase per heading bucket, repeating 0, 1, 2, 1.
	/// </summary>
	public static sbyte[] PhaseSequence = new sbyte[]{0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0, 1, 2, 1, 0};
	public static RandomSource RandomSource = new RandomSource();
	public static void PushTargetedShot(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		SceneBase.Handlers.PushEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, target, typeIndex));
	}

	/// <summary>
	/// Copies the monster's PosX and PosY once, so the shot flies to that spot and does not follow
	/// the monster.
	/// </summary>
	public static void SpawnBulletAndAdd(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		AddBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	public static void QueueBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, int targetX, int targetY, int typeIndex)
	{
		SceneBase.Handlers.LinkEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, targetX, targetY, typeIndex));
	}

	public static void SpawnBulletFromData(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		QueueBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	public static void PushDataBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		PushBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	/// <summary>
	/// Finds the first range that holds the angle; bounds are shared, so 15 falls in bucket 0, not
	/// 1. Example: 270 lies in 255–285 and gives bucket 12. Angles below 0 or above 370 give 0.
	/// </summary>
	public static int FindTableIndexC(int angle)
	{
		for (int i = 0; i < AngleBounds.Length - 1; i++)
		{
			if (angle >= AngleBounds[i] && angle <= AngleBounds[i + 1])
			{
				// Bucket 16 (345–370) sits next to 0 degrees, so it maps to bucket 0.
				if (i >= 16)
				{
					return 0;
				}
				return i;
			}
		}
		return 0;
	}

	public override void OnReset()
	{
		// Runs bulletData.Height sub-steps per call, so that field sets how far the shot moves
		// each update.
		for (int step = 0; step < bulletData.Height; step++)
		{
			// A type with no Samples draws no trail, so it records no points.
			if (bulletData.Samples.Length != 0)
			{
				Trail.JoinEntry(new GridPosition(PositionX, PositionY));
			}
			deltaX = (Target == null ? TargetX : Target.CenterX) - PositionX;
			// The goal is taken 10 units above its Y before the hit test and steering.
			deltaY = (Target == null ? TargetY : Target.CenterY) - 10 - PositionY;
			// The timeout is 60 sub-steps, or 600 when TileMapRenderer.CurrentKey is 0.
			int maxTicks = 60;
			if (TileMapRenderer.CurrentKey == 0)
			{
				maxTicks = 600;
			}
			ticks++;
			// With no player, or a player in state 5 or 14, the shot also halves its distance to
			// the goal each sub-step.
			if (Target != null && (Target.State == 5 || Target.State == 14) || Target == null)
			{
				PositionX += ((Target == null ? TargetX : Target.CenterX) - PositionX) / 2;
				PositionY += ((Target == null ? TargetY : Target.CenterY) - PositionY) / 2;
			}
			// Counts as a hit when both offsets are under 16, or once ticks passes the limit.
			if (MathTables.AbsoluteMagnitude(deltaX) < 16 && MathTables.AbsoluteMagnitude(deltaY) < 16 || ticks > maxTicks)
			{
				// SecondKey -1 skips the player effect and -100 swaps damage for burst 80; other
				// values pass both keys to TakeDamage.
				if (Target != null && Target.Health >= 0 && SecondKey != -1L)
				{
					if (SecondKey != -100L)
					{
						Target.TakeDamage(FirstKey, SecondKey, false, true);
					}
					else
					{
						Creep.SpawnPositionedBurst(80, Target, 1);
					}
				}
				// The sub-step loop stops after this branch; the remaining sub-steps do not run.
				SceneBase.Handlers.StrikeItem(this);
				if (SecondKey != -100L)
				{
					Creep.SpawnPositionedBurst(81, Target, 1);
					if (PositionX >= Level.CameraX && PositionX <= Level.CameraX + GameState.ScreenWidth)
					{
						SettingsMenu.GetInstance().PlayLoudSound();
					}
				}
				break;
			}
			// Turns by 15 degrees only when the goal is within 90 degrees of the heading or
			// farther than 64 units (64 squared is 4096). Within 15 degrees it snaps. The third
			// test picks the shorter way: heading 350 and goal 10 give -340, which is below -180,
			// so it turns +15 to 365, normalised to 5.
			int desiredAngle = MathTables.Atan2FullCircle(deltaX, deltaY);
			if (MathUtil.AbsoluteMagnitude(desiredAngle - Angle) < 90 || deltaX * deltaX + deltaY * deltaY > 4096)
			{
				if (MathUtil.AbsoluteMagnitude(desiredAngle - Angle) < 15)
				{
					Angle = desiredAngle;
				}
				else if (desiredAngle - Angle >= 0 && desiredAngle - Angle < 180 || desiredAngle - Angle < -180)
				{
					Angle = MathTables.NormalizeDegrees360(Angle + 15);
				}
				else
				{
					Angle = MathTables.NormalizeDegrees360(Angle - 15);
				}
			}
			// Grows by 1024 per sub-step until Power reaches at least 8192. Starting at 6000 it
			// goes 7024, 8048, 9072 and then stops.
			if (!IsLocked && Power < 8192)
			{
				Power += 1024;
			}
			VelocityX = Power * MathTables.CotDegrees(Angle) >> 10;
			VelocityY = Power * MathTables.SinDegrees(Angle) >> 10;
			// Adds the velocity to the accumulator, moves the position by the whole units above
			// the low 10 bits, and keeps only the low bits. For example, 2500 moves 2 and leaves
			// 452.
			deltaX += VelocityX;
			int moveX = deltaX >> 10;
			PositionX += moveX;
			deltaX &= 1023;
			deltaY += VelocityY;
			int moveY = deltaY >> 10;
			PositionY += moveY;
			deltaY &= 1023;
		}
		// Ages every trail point once per call. A point is unlinked when its age reaches
		// Samples.Length, so Samples[Count] stays within bounds when drawn.
		for (int i = 0; i < Trail.ItemCount(); i++)
		{
			GridPosition point = (GridPosition)Trail.PeekItem(i);
			point.Count = point.Count + 1;
			if (point.Count >= bulletData.Samples.Length)
			{
				Trail.UnlinkAt(i);
			}
		}
	}

	public static void QueueTargetedShot(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		SceneBase.Handlers.PushEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, target, typeIndex));
	}

	public static void PushSpawnedBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		PushBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	public static void AddShotBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		AddBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	/// <summary>
	/// Draws in layers: the newer half of the trail with Weights, the body's GridColumns frame, the
	/// whole trail with Samples, the GridRows overlay, then random flashes.
	/// </summary>
	public override void OnDraw(UiPainter painter)
	{
		// Converts the heading with 360 - Angle before bucketing. Angle 90 gives 270, which is
		// bucket 12, so phase 0 and size 5.
		int bucket = FindTableIndexC(360 - Angle);
		int phase = PhaseSequence[bucket];
		int size = Sizes[bucket];
		for (int i = Trail.ItemCount() / 2; i < Trail.ItemCount(); i++)
		{
			GridPosition point = (GridPosition)Trail.PeekItem(i);
			SpriteCache.DrawSlot(painter, (int)bulletData.Weights[point.Count], point.Row, point.Column, 0, 3);
		}
		// Animates by global frame count; the same frame and phase index GridColumns and GridRows.
		int frame = GameState.FrameCount % bulletData.GridColumns.Length;
		SpriteCache.DrawSlot(painter, (int)bulletData.GridColumns[frame][phase], PositionX, PositionY, size, 3);
		for (int i = 0; i < Trail.ItemCount(); i++)
		{
			GridPosition point = (GridPosition)Trail.PeekItem(i);
			SpriteCache.DrawSlot(painter, (int)bulletData.Samples[point.Count], point.Row, point.Column, 0, 3);
		}
		SpriteCache.DrawSlot(painter, (int)bulletData.GridRows[frame][phase], PositionX, PositionY, size, 3);
		for (int i = 0; i < Trail.ItemCount(); i++)
		{
			GridPosition point = (GridPosition)Trail.PeekItem(i);
			// Each point flashes when the random draw is below Width, alternating Bounds and
			// Offsets sprites on odd and even frames.
			if (MathTables.AbsoluteMagnitude(RandomSource.Next(100)) < bulletData.Width)
			{
				SpriteCache.DrawSlot(painter, (int)(GameState.FrameCount % 2 != 0 ? bulletData.Bounds[point.Count] : bulletData.Offsets[point.Count]), point.Row, point.Column, 0, 3);
			}
		}
	}

	public static void QueueTargetedBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		SceneBase.Handlers.ChainEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, target, typeIndex));
	}

	public static void QueueDataBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		QueueBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	public static void QueueShotBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		QueueBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}

	/// <summary>
	/// Sets the heading and recomputes velocity from the current Power, in the same way as each
	/// sub-step.
	/// </summary>
	public void SetAngleSmooth(int angle)
	{
		this.Angle = angle;
		VelocityX = Power * MathTables.CotDegrees(angle) >> 10;
		VelocityY = Power * MathTables.SinDegrees(angle) >> 10;
	}

	public static void AddTargetedBullet(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, Player target, int typeIndex)
	{
		SceneBase.Handlers.PostEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, target, typeIndex));
	}

	public static void PushBulletEntry(int positionX, int positionY, bool isMirrored, long firstKey, long secondKey, int targetX, int targetY, int typeIndex)
	{
		SceneBase.Handlers.JoinEntry(new Bullet(positionX, positionY, isMirrored, firstKey, secondKey, targetX, targetY, typeIndex));
	}

	public static void AddDataBullet(int positionX, int positionY, bool isMirrored, int firstKey, int secondKey, Monster targetMonster, sbyte typeIndex)
	{
		AddBullet(positionX, positionY, isMirrored, firstKey, secondKey, targetMonster.PosX, targetMonster.PosY, typeIndex);
	}
}
