/*
 * Runs the ambient scenery effects: a shared instance list holds every effect, and Advance moves
 * each one a step per tick according to its State. Falling particles move until they hit a tile
 * with flag 2, show a short splash or rest, then respawn above the view, and every third particle
 * never lands. A wandering figure walks off one map edge at a time, and a hint texture is tiled
 * across the level in one of two draw passes picked by GameHelper.Mode.
 */
using System;

public partial class Sprite
{
	/// <summary>
	/// Returns true as soon as any instance has State 0 or AnimFrameB, and false for an empty list.
	/// </summary>
	public static bool HasActiveSprite()
	{
		for (int i = 0; i < Instances.Count(); i++)
		{
			Sprite sprite = (Sprite)Instances.Get(i);
			if (sprite.State == 0 || sprite.State == AnimFrameB)
			{
				return true;
			}
		}
		return false;
	}

	public static void Spawn2(int targetId)
	{
		// While paused nothing is added, so a paused spawn request is dropped, not queued.
		if (!GameState.IsPaused)
		{
			Sprite value = new Sprite(targetId);
			Instances.Add(value);
		}
	}

	public static void DrawTiles(UiPainter painter)
	{
		if (GameHelper.Mode == 1 || GameState.IsPaused || !AutoMode || HintLabel == null)
		{
			return;
		}
		// Copies start at ScrollOffset, sit ScrollStep pixels apart and stop at the map's pixel
		// width. Those ending left of the camera are skipped, keeping one spare step at the left
		// edge.
		for (int i = ScrollOffset; i < TileMapRenderer.PixelWidth; i += ScrollStep)
		{
			if ((float)i >= Level.CameraX - (float)ScrollStep)
			{
				painter.DrawTextureFull(HintLabel, i, HintY, 0);
			}
		}
	}

	public static void DrawTilesBack(UiPainter painter)
	{
		// Mirrors DrawTiles, but draws when Mode is not 0 and passes 1 as the final argument, so
		// Mode 0 uses only DrawTiles, Mode 1 only this one, and other modes draw in both.
		if (GameHelper.Mode == 0 || GameState.IsPaused || !AutoMode || HintLabel == null)
		{
			return;
		}
		for (int i = ScrollOffset; i < TileMapRenderer.PixelWidth; i += ScrollStep)
		{
			if ((float)i >= Level.CameraX - (float)ScrollStep)
			{
				painter.DrawTextureFull(HintLabel, i, HintY, 1);
			}
		}
	}

	public void Advance()
	{
		try
		{
			int state = this.State;
			switch (state)
			{
			// Items scroll left in world coordinates. After passing the camera's left edge by one
			// step they reappear just past the right edge of the screen.
			case 10:
				for (int j = 0; j < ItemCount; j++)
				{
					this.xPositions[j] -= this.VelocityX[j];
					if ((float)this.xPositions[j] < -(float)this.VelocityX[j] + Level.CameraX)
					{
						this.xPositions[j] = GameState.ScreenWidth + this.VelocityX[j] + Level.CameraX;
					}
				}
				break;
			// Same scroll in screen coordinates, but each wrapped item gets a fresh speed and
			// direction.
			case 9:
				for (int k = 0; k < ItemCount; k++)
				{
					this.xPositions[k] -= this.VelocityX[k];
					if ((float)this.xPositions[k] < -(float)this.VelocityX[k])
					{
						Directions[k] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
						this.VelocityX[k] = Directions[k];
						this.xPositions[k] = GameState.ScreenWidth + this.VelocityX[k];
					}
				}
				break;
			case 0:
			case 12:
				for (int l = 0; l < ElementCount; l++)
				{
					// Tiles are tested at y minus VerticalOffset; when State equals AnimFrameB
					// particles never land.
					if (l % 3 != 0 && state != AnimFrameB && TileMapRenderer.HasTileFlags(this.xPositions[l], this.yPositions[l] - GameState.VerticalOffset, 2))
					{
						this.IsAnimated[l] = true;
					}
					if (l % 3 == 0 && this.yPositions[l] > GameState.ScreenHeight + Level.CameraY)
					{
						this.xPositions[l] = MathTables.RandomStepTowards(-10, GameState.ScreenWidth + 300) + Level.CameraX;
						this.yPositions[l] = MathTables.RandomStepTowards(-100, 0) + Level.CameraY;
					}
					if (!this.IsAnimated[l])
					{
						this.yPositions[l] += this.VelocityY[l];
						this.xPositions[l] += this.VelocityX[l];
					}
					if (this.IsAnimated[l])
					{
						// The splash lasts two frames of three ticks each: after the counter
						// passes 2 twice, Frame2 reaches 2 and the particle respawns.
						this.FrameCounters[l]++;
						if (this.FrameCounters[l] > 2)
						{
							this.Frame2[l]++;
							this.FrameCounters[l] = 0;
							if (this.Frame2[l] > 1)
							{
								this.Frame2[l] = 0;
								this.IsAnimated[l] = false;
								this.xPositions[l] = MathTables.RandomStepTowards(-10, GameState.ScreenWidth + 300) + Level.CameraX;
								this.yPositions[l] = MathTables.RandomStepTowards(-100, 0) + Level.CameraY;
							}
						}
					}
				}
				break;
			case 1:
			case 2:
			case 5:
			case 6:
			case 7:
			case 11:
			case 15:
				for (int m = 0; m < ElementCount; m++)
				{
					if (m % 3 != 0)
					{
						// On the FinalPhase level the landing test looks KindStun pixels lower.
						if (TileMapRenderer.HasTileFlags(this.xPositions[m], this.yPositions[m] + ((TileMapRenderer.CurrentLevel == FinalPhase) ? KindStun : 0), 2))
						{
							this.IsAnimated[m] = true;
						}
					}
					if (m % 3 == 0 && this.yPositions[m] > TileMapRenderer.PixelHeight)
					{
						this.xPositions[m] = MathTables.RandomStepTowards(-10, TileMapRenderer.PixelWidth + 50);
						this.yPositions[m] = MathTables.RandomStepTowards(-50, 0);
					}
					if (!this.IsAnimated[m])
					{
						for (int n = 0; n < Enemy.Pool.Count(); n++)
						{
							Enemy enemy = (Enemy)Enemy.Pool.Get(n);
							// A moving enemy within 80 pixels on both axes pushes the particle
							// sideways, by KindStun if it is at or right of the enemy and by 10
							// otherwise.
							if (enemy != null && enemy.IsMoving && ((float)this.xPositions[m] < (float)enemy.PosX + 80f) && ((float)this.xPositions[m] > (float)enemy.PosX - 80f) && ((float)this.yPositions[m] < (float)enemy.PosY + 80f) && ((float)this.yPositions[m] > (float)enemy.PosY - 80f))
							{
								this.xPositions[m] += ((this.xPositions[m] >= enemy.PosX) ? KindStun : -10);
							}
						}
						this.yPositions[m] += this.VelocityY[m];
						this.xPositions[m] += this.VelocityX[m];
						this.FrameCounters[m]++;
						int frameLimit = (state != AltOffset) ? 4 : 3;
						// This overwrites the line above, so frameLimit is 4 in every state and
						// Frame2 cycles 0 to 3.
						frameLimit = ((state != FinalPhase) ? 4 : 4);
						if (this.FrameCounters[m] > ((state == 2) ? 4 : 2))
						{
							if (state != AltOffset && state != FinalPhase)
							{
								this.Frame2[m]++;
							}
							this.FrameCounters[m] = 0;
							if (this.Frame2[m] > frameLimit - 1)
							{
								this.Frame2[m] = 0;
							}
						}
					}
					else
					{
						this.FrameCounters[m]++;
						// A landed particle rests for 100 ticks; the counter is at most 5 on
						// landing, so 100 is always reached.
						if (this.FrameCounters[m] == 100)
						{
							this.FrameCounters[m] = 0;
							this.xPositions[m] = MathTables.RandomStepTowards(-10, TileMapRenderer.PixelWidth + 50);
							this.yPositions[m] = MathTables.RandomStepTowards(-50, 0);
							this.IsAnimated[m] = false;
						}
					}
				}
				break;
			case 4:
				for (int index = 0; index < ElementCount; index++)
				{
					this.FrameCounters[index]++;
					// Every KindStun + 1 ticks the step moves through 0..5 and picks Frame2 from
					// FrameSequence, which needs six entries.
					if (this.FrameCounters[index] > KindStun)
					{
						this.LevelIndex[index]++;
						this.FrameCounters[index] = 0;
						if (this.LevelIndex[index] > 5)
						{
							this.LevelIndex[index] = 0;
						}
						this.Frame2[index] = this.FrameSequence[this.LevelIndex[index]];
					}
				}
				break;
			case 8:
				this.FrameTimer++;
				if (this.FrameTimer == 3)
				{
					this.FrameTimer = 0;
					this.Frame++;
					if (this.Frame > 1)
					{
						this.Frame = 0;
					}
				}
				// Movement only starts on a tick whose FrameCount is a multiple of BlinkPeriod.
				if (GameState.FrameCount % this.BlinkPeriod == 0)
				{
					this.IsActive = true;
				}
				if (this.IsActive)
				{
					if (this.Facing == 1)
					{
						this.AnchorX += this.MoveSpeed;
						// Leaving the map by 50 pixels in the current direction calls
						// ChooseAltPattern.
						if (this.AnchorX > TileMapRenderer.PixelWidth + 50)
						{
							this.ChooseAltPattern();
						}
					}
					else if (this.Facing == 2)
					{
						this.AnchorX -= this.MoveSpeed;
						if (this.AnchorX < -50)
						{
							this.ChooseAltPattern();
						}
					}
					else if (this.Facing == 3)
					{
						this.AnchorY += this.MoveSpeed;
						if (this.AnchorY > TileMapRenderer.PixelHeight + 50)
						{
							this.ChooseAltPattern();
						}
					}
					else if (this.Facing == 4)
					{
						this.AnchorY -= this.MoveSpeed;
						if (this.AnchorY < -50)
						{
							this.ChooseAltPattern();
						}
					}
				}
				break;
			case 13:
				DecayOffsets();
				break;
			case 14:
				TickCycle();
				break;
			}
		}
		catch (Exception)
		{
		}
	}
}
