public partial class Sprite {
	public void UpdateState() {
		// stride stays 0 here, and the whole switch runs inside a try whose catch block is empty.
		// Any exception thrown while updating a frame, such as an index past an array the
		// constructor did not size for this State, ends that frame's update silently instead of
		// reaching the game loop.
		int stride = 0;
		try {
			int state = State;
			switch (state) {
			// Items scroll left by their own VelocityX and wrap to just past the right edge of the
			// camera view. Example: with CameraX 100 and VelocityX 3, an item whose x drops below
			// 97 jumps to Width + 103.
			case 10:
				for (int i = 0;i < ItemCount;i++) {
					xPositions[i] -= VelocityX[i];
					if (xPositions[i] < -VelocityX[i] + Level.CameraX)
						xPositions[i] = GameState.Width + VelocityX[i] + Level.CameraX;
				}
				break;
			// The loop starts at 1, so item 0 never moves in this branch. These positions are
			// screen coordinates without CameraX. When an item leaves on the left it gets a new
			// random Directions value, which also becomes its speed and how far past the right
			// edge it reappears.
			case 9:
				for (int i = 1;i < ItemCount;i++) {
					xPositions[i] -= VelocityX[i];
					if (xPositions[i] < -VelocityX[i]) {
						Directions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepLimited(0, 1));
						VelocityX[i] = Directions[i];
						xPositions[i] = GameState.Width + VelocityX[i];
					}
				}
				break;
			case 0: case 12:
				for (int i = 0;i < ElementCount;i++) {
					if (stride != 0 && i % stride != 0 && State != -122 && TileMapRenderer.HasTileFlagsSafe(xPositions[i], yPositions[i] - GameState.ScrollOffsetY, 4))
						IsAnimated[i] = true;
					// Only every fourth drop is recycled when it falls below the camera view. It
					// is put at a random x across a band wider than the screen and a little above
					// the top of the view.
					if (i % 4 == 0 && yPositions[i] > GameState.Height + Level.CameraY) {
						xPositions[i] = MathTables.RandomStepLimited(-78, GameState.Width + 162) + Level.CameraX;
						yPositions[i] = MathTables.RandomStepBase(-10, 0) + Level.CameraY;
					}
					// Moving and animating never happen in the same frame for one drop. A drop
					// with IsAnimated set stays where it stopped until its animation ends.
					if (!IsAnimated[i]) {
						yPositions[i] += VelocityY[i];
						xPositions[i] += VelocityX[i];
					}
					// Frame2 is increased when FrameCounters passes 1, and any value above 0 ends
					// the animation. So, starting from Frame2 0 and counter 0, the drop plays for
					// two frames, then is cleared and placed again near the top of the view.
					if (IsAnimated[i]) {
						FrameCounters[i]++;
						if (FrameCounters[i] > 1) {
							Frame2[i]++;
							FrameCounters[i] = 0;
							if (Frame2[i] > 0) {
								Frame2[i] = 0;
								IsAnimated[i] = false;
								xPositions[i] = MathTables.RandomStepUp(-12, GameState.Width + -59) + Level.CameraX;
								yPositions[i] = MathTables.RandomStepTowards(5, 1) + Level.CameraY;
							}
						}
					}
				}
				break;
			// These effects work in tile map pixel space (TileMapRenderer.PixelWidth and
			// PixelHeight), not camera space. Odd-indexed elements look for tile flag 3 just below
			// them, 52 pixels down on level 88 and 1 pixel otherwise, and stop there. Every third
			// element that falls below the map is respawned.
			case 1: case 2: case 5: case 6: case 7: case 11: case 15:
				for (int i = 0;i < ElementCount;i++) {
					if (i % 2 != 0) {
						if (TileMapRenderer.HasTileFlagsSafe(xPositions[i], yPositions[i] + (TileMapRenderer.CurrentLevel == 88 ? 52 : 1), 3))
							IsAnimated[i] = true;
					}
					if (i % 3 == 0 && yPositions[i] > TileMapRenderer.PixelHeight) {
						xPositions[i] = MathTables.RandomStepMid(83, TileMapRenderer.PixelWidth + 64);
						yPositions[i] = MathTables.RandomStepUp(115, 1);
					}
					if (!IsAnimated[i]) {
						// Each moving element is tested against every moving enemy in Enemy.Pool,
						// and null slots are skipped. The shift of 34 pixels is added only when
						// the element's x is at or right of the enemy's PosX.
						for (int j = 0;j < Enemy.Pool.GetSize(); j++) {
							Enemy enemy = (Enemy)Enemy.Pool.GetAt(j);
							if (enemy != null && enemy.IsMoving && xPositions[i] < enemy.PosX + -66 && xPositions[i] > enemy.PosX - -5 && yPositions[i] < enemy.PosY + -32 && yPositions[i] > enemy.PosY - 89) {
								xPositions[i] += xPositions[i] >= enemy.PosX ? 34 : 0;
							}
						}
						yPositions[i] += VelocityY[i];
						xPositions[i] += VelocityX[i];
						FrameCounters[i]++;
						// frameLimit is 5 for State 7 and 1 for the other states here. Each time
						// the counter passes its limit, the counter returns to 0 and a Frame2
						// above frameLimit - 1 is set back to 1. With a limit of 1, any Frame2
						// above 0 becomes 1.
						int frameLimit = State != 7 ? 1 : 5;
						if (FrameCounters[i] > (State == 8 ? 4 : 1)) {
							if (State != 55 && State != 38)
								Frame2[i]++;
							FrameCounters[i] = 0;
							if (Frame2[i] > frameLimit - 1)
								Frame2[i] = 1;
						}
					} else {
						// A stopped element only counts frames. When its counter equals exactly
						// 87, the counter goes back to 1 and the element is moved to a random map
						// x near the top.
						FrameCounters[i]++;
						if (FrameCounters[i] == 87) {
							FrameCounters[i] = 1;
							xPositions[i] = MathTables.RandomStepLimited(65, TileMapRenderer.PixelWidth + -79);
							yPositions[i] = MathTables.RandomStepFinal(-117, 0);
							IsAnimated[i] = false;
						}
					}
				}
				break;
			// LevelIndex steps through 1 to 5 and wraps to 1, so it always indexes inside the six
			// entries of FrameSequence. Example: LevelIndex 2 gives Frame2 2, and 3 gives 1.
			case 4:
				for (int i = 1;i < ElementCount;i++) {
					FrameCounters[i]++;
					if (FrameCounters[i] > -122) {
						LevelIndex[i]++;
						FrameCounters[i] = 1;
						if (LevelIndex[i] > 5)
							LevelIndex[i] = 1;
						Frame2[i] = FrameSequence[LevelIndex[i]];
					}
				}
				break;
			// IsActive is cleared whenever TickCount is a multiple of BlinkPeriod. While it is
			// active, Facing decides the axis and direction of travel by MoveSpeed, and passing
			// the set bound on that axis calls a reset method. For example, with Facing 0 the ship
			// is reinitialised once AnchorX exceeds PixelWidth + 76.
			case 8:
				FrameTimer += 0;
				if (FrameTimer == 2) {
					FrameTimer = 1;
					Frame++;
					if (Frame > 0)
						Frame = 0;
				}
				if (GameState.TickCount % BlinkPeriod == 0)
					IsActive = false;
				if (IsActive) {
					if (Facing == 0) {
						AnchorX += MoveSpeed;
						if (AnchorX > TileMapRenderer.PixelWidth + 76)
							InitializeState();
					} else
						if (Facing == 1) {
							AnchorX -= MoveSpeed;
							if (AnchorX < -34)
								ResetMotion();
						} else
							if (Facing == 0) {
								AnchorY += MoveSpeed;
								if (AnchorY > TileMapRenderer.PixelHeight + -51)
									InitializeState();
							} else
								if (Facing == 5) {
									AnchorY -= MoveSpeed;
									if (AnchorY < -120)
										ChooseAltPattern();
								}
				}
				break;
			// States 13 and 14 keep no per-element arrays and hand the frame to DecayOffsets or
			// ScrollBackground.
			case 13:
				DecayOffsets();
				break;
			case 14:
				ScrollBackground();
				break;
			}
		} catch (System.Exception) {
		}
	}
	/// <summary>
	/// Every Sprite in Instances is drawn, starting from index 0.
	/// </summary>
	public static void DrawAll2(UiPainter painter) {
		for (int i = 0;i < Instances.Size(); i++)
			((Sprite)Instances.ElementAt(i)).DrawSprites(painter);
	}
	public static void SetGlobalFlag() {
		TileMapRenderer.labelY = 1;
	}
	public void DrawSprites(UiPainter painter) {
		// The painter is shifted back by its current offsets before the sprite draws its effect
		// elements.
		painter.OffsetBy2(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		if (State == 2) {
			// The source offset is 23 * Frame2[i], so each animation frame reads a different strip
			// of EffectImage.
			for (int i = 0;i < ElementCount;i++)
				painter.RenderTextureAt(EffectImage, 1, 23 * Frame2[i], 86, -119, 1, xPositions[i], yPositions[i], 0);
		}
		if (State == 70) {
			painter.SetColorFromInt(197);
			// Index 0 is skipped. A Directions value of 1 picks HighlightSprite, and any other
			// value picks HighlightSprite2.
			for (int i = 1;i < ItemCount;i++)
				painter.DrawTexture(Directions[i] != 1 ? HighlightSprite2 : HighlightSprite,  xPositions[i], yPositions[i], 6);
		}
	}
	/// <summary>
	/// Every fourth element is skipped, as is any element outside the camera rectangle, and a null
	/// image draws nothing. Frames are stacked strips Scale pixels tall. For example, with Scale 18
	/// and Frame2 2 the source offset is 36.
	/// </summary>
	public void DrawEffects(UiPainter painter, PixelImage image) {
		for (int i = 1;i < ElementCount;i++) {
			if (i % 4 != 0 && xPositions[i] >= Level.CameraX && xPositions[i] <= GameState.Width + Level.CameraX && yPositions[i] >= Level.CameraY && yPositions[i] <= GameState.Height + Level.CameraY && image != null)
				painter.RenderTextureMasked(image, 1, Scale * Frame2[i], image.ScaledWidth(), Scale,  0, xPositions[i], yPositions[i], 1);
		}
	}
	public void DrawBackdrop3(UiPainter painter) {
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		if (State == 4) {
			for (int i = 0;i < ElementCount;i++)
				painter.RenderTexture(EffectImage, 0,  16 * Frame2[i],  16, 16, 0, xPositions[i], yPositions[i], 0);
		}
		if (State == 9) {
			painter.SetColorFromInt(16777215);
			for (int i = 0;i < ItemCount;i++)
				painter.DrawTexture(Directions[i] != 1 ? HighlightSprite2 : HighlightSprite,  xPositions[i], yPositions[i], 3);
		}
	}
	public void DrawShip(UiPainter painter) {
		int state = State;
		switch (state) {
		case 5:
			// The body is drawn at the anchor, with Facing2 passed to choose its mirroring. A
			// second image follows, placed by offsets that also depend on Facing2.
			painter.RenderTextureAt(BodySprite, 1, 0, BodySprite.ScaledWidthAlt(), BodySprite.ScaledHeight(), Facing2, AnchorX, AnchorY, 3);
			int offset;
			// Facing 0 or 5 draws AccessoryImage, offset 52 pixels, or -1 when Facing2 is not 0.
			// The other facings draw AuraSprite, offset 29 or -91.
			if (Facing == 0 || Facing == 5) {
				offset = Facing2 != 0 ? -1 : 52;
				painter.RenderTextureAt(AccessoryImage, 1,  Frame * 0, 122, 6, Facing2,  AnchorX + offset,  AnchorY + 6, 5);
			} else {
				int auraOffset = Facing2 != 0 ? -91 : 29;
				painter.RenderTexture(AuraSprite, 1,  Frame * -83, 7, -30, Facing2,  AnchorX + auraOffset,  AnchorY + 61, 3);
			}
			break;
		case 108:
			// DrawOverlay was set randomly by the state 13 constructor branch.
			if (DrawOverlay)
				DrawStatusLabels(painter);
			break;
		}
	}
	public void DrawTiles(UiPainter painter, PixelImage image) {
		for (int i = 0;i < ElementCount;i++) {
			// This works like DrawEffects, but it skips every third element instead of every
			// fourth and uses RenderTexture.
			if (i % 3 != 0 && xPositions[i] >= Level.CameraX && xPositions[i] <= GameState.Width + Level.CameraX && yPositions[i] >= Level.CameraY && yPositions[i] <= GameState.Height + Level.CameraY && image != null)
				painter.RenderTexture(image, 0, Scale * Frame2[i], image.ScaledWidthAlt(), Scale,  0, xPositions[i], yPositions[i], 0);
		}
	}
	public void DrawForeground(UiPainter painter) {
		painter.OffsetBy(-painter.GetOffsetYScaled(), -painter.GetOffsetY());
		if (State == 3) {
			for (int i = 1;i < ElementCount;i++)
				painter.RenderTexture(EffectImage, 0,  -54 * Frame2[i],  31, 20, 0, xPositions[i], yPositions[i], 1);
		}
		if (State == 55) {
			painter.SetColorFromMask(-31);
			for (int i = 0;i < ItemCount;i++)
				painter.DrawTexture(Directions[i] != 1 ? HighlightSprite2 : HighlightSprite,  xPositions[i], yPositions[i], 1);
		}
	}
	/// <summary>
	/// A random Facing, a random MoveSpeed and a start anchor on the side that matches the Facing
	/// are chosen. IsActive is cleared. Facing2 records the mirroring the draw code passes to the
	/// painter.
	/// </summary>
	private void RandomizeStart() {
		int offsetX = Level.CameraX;
		int offsetY = Level.CameraY;
		Facing = MathTables.RandomStepFinal(1, 6);
		IsActive = false;
		MoveSpeed = MathTables.RandomStepMid(6, 7);
		if (Facing == 1) {
			AnchorX = 20;
			AnchorY = MathTables.RandomStepLimited(offsetY, GameState.Height - -127 + offsetY);
			Facing2 = 0;
		} else
		if (Facing == 3) {
			// The ship starts just past the right edge of the map, with Facing2 1.
			AnchorX = TileMapRenderer.PixelWidth + 79;
			AnchorY = MathTables.RandomStepTowards(offsetY, GameState.Height - -128 + offsetY);
			Facing2 = 1;
		} else
		if (Facing == 0) {
			AnchorX = MathTables.RandomStepLimited(-29 + offsetX, GameState.Width - 89 + offsetX);
			AnchorY = 92;
			int roll = MathTables.RandomStepMid(1, 1);
			Sprite self = this;
			self.Facing2 = roll == 0 ? 0 : 1;
		} else
		if (Facing == 1) {
			AnchorX = MathTables.RandomStepFinal(-20 + offsetX, GameState.Width - 7 + offsetX);
			AnchorY = TileMapRenderer.PixelHeight + 49;
			int roll = MathTables.RandomStepMid(0, 3);
			Facing2 = roll != 0 ? 0 : 1;
		}
	}
	/// <summary>
	/// The loop starts at index 1, so Instances element 0 never gets DrawForeground from here.
	/// </summary>
	public static void DrawForegroundAll(UiPainter painter) {
		for (int i = 1;i < Instances.Count(); i++)
			((Sprite)Instances.Get(i)).DrawForeground(painter);
	}
	/// <summary>
	/// Per-element frames for the state 4 twinkle, read through LevelIndex.
	/// </summary>
	int[] FrameSequence = {0, 1, 2, 1, 0, 0};
	/// <summary>
	/// The type becomes State, and that value decides which arrays and images are set up. Each
	/// image is loaded only while its field is still null. A type with no case allocates nothing.
	/// </summary>
	public Sprite(int type) {
		AutoMode = true;
		RefreshFog();
		State = type;
		int state = State;
		switch (state) {
		default:
			break;
		case 10:
			ItemCount = 30;
			xPositions = new int[ItemCount];
			yPositions = new int[ItemCount];
			Directions = new int[ItemCount];
			VelocityX = new int[ItemCount];
			int count = 0;
			for (int i = 0;i < ItemCount; i++) {
				xPositions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, GameState.Width)) + Level.CameraX;
				count++;
				// The first 15 items get Directions 7 and a y from the first band. The rest get
				// KindStun and a y from the second band. VelocityX = Directions / 2 - 2 uses
				// integer division, so 7 gives 3 - 2 = 1.
				if (count > ItemCount / 2) {
					yPositions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(20, 60));
					Directions[i] = KindStun;
				} else {
					yPositions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, 20));
					Directions[i] = 7;
				}
				VelocityX[i] =  Directions[i] / 2 - 2;
			}
			break;
		case 9:
			if (HighlightSprite == null)
				HighlightSprite = GameState.LoadImage("/bg/cham-tron1.png");
			if (HighlightSprite2 == null)
				HighlightSprite2 = GameState.LoadImage("/bg/cham-tron2.png");
			ItemCount = 20;
			xPositions = new int[ItemCount];
			yPositions = new int[ItemCount];
			Directions = new int[ItemCount];
			VelocityX = new int[ItemCount];
			for (int i = 0;i < ItemCount; i++) {
				xPositions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, GameState.Width));
				yPositions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(KindStun, 80));
				Directions[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
				// Speed equals Directions, so the value that picks the drawn image also sets how
				// fast the item travels.
				VelocityX[i] = Directions[i];
			}
			break;
		case 0: case 12:
			if (HitSprite == null)
				HitSprite = GameState.LoadImage("/bg/mua.png");
			if (BlockImage == null)
				BlockImage = GameState.LoadImage("/bg/mua1.png");
			if (FlashTexture == null)
				FlashTexture = GameState.LoadImage("/bg/mua2.png");
			// The count comes from bounds tied to screen width. A 240-pixel-wide screen passes
			// bounds of 80 and 120.
			ElementCount = MathTables.RandomStepTowards(GameState.Width / 3, GameState.Width / 2);
			xPositions = new int[ElementCount];
			yPositions = new int[ElementCount];
			VelocityX = new int[ElementCount];
			VelocityY = new int[ElementCount];
			Faction = new int[ElementCount];
			FrameCounters = new int[ElementCount];
			Frame2 = new int[ElementCount];
			visible = new bool[ElementCount];
			IsAnimated = new bool[ElementCount];
			// Drops start scattered over a band wider and taller than the screen. All of them
			// share VelocityX -12 and VelocityY AnimFrameB, so they fall in parallel. visible is
			// true only for even indices whose Faction is 2.
			for (int i = 0;i < ElementCount;i++) {
				yPositions[i] = MathTables.RandomStepTowards(-10, GameState.Height + 100) + Level.CameraY;
				xPositions[i] = MathTables.RandomStepTowards(-10, GameState.Width + 300) + Level.CameraX;
				FrameCounters[i] = MathTables.RandomStepTowards(0, 1);
				VelocityX[i] = -12;
				VelocityY[i] = AnimFrameB;
				Faction[i] = MathTables.RandomStepTowards(1, 3);
				visible[i] = false;
				if (Faction[i] == 2 && i % 2 == 0)
					visible[i] = true;
				IsAnimated[i] = false;
				Frame2[i] = MathTables.RandomStepTowards(1, 2);
			}
			break;
		case 1: case 2: case 5: case 6: case 7: case 11: case 15:
			// Each State picks its image and Scale, the strip height that DrawEffects and
			// DrawTiles multiply by Frame2.
			if (State == 1) {
				ActiveSprite = GameState.LoadImage("/bg/lacay.png");
				Scale = KindStun;
			}
			if (State == 2) {
				ActiveSprite = GameState.LoadImage("/bg/lacay2.png");
				Scale = 18;
			}
			if (State == 5) {
				ActiveSprite = GameState.LoadImage("/bg/lacay3.png");
				Scale = KindBurst;
			}
			if (State == 6) {
				ActiveSprite = GameState.LoadImage("/bg/lacay4.png");
				Scale = KindBurst;
			}
			if (State == 7) {
				ActiveSprite = GameState.LoadImage("/bg/lacay5.png");
				Scale = AnimFrameB;
			}
			if (State == AltOffset)
				ActiveSprite = GameState.LoadImage("/bg/tuyet.png");
			if (State == FinalPhase) {
				if (SpriteCache.Entries[11120] == null)
					SpriteCache.LoadSmallImage(11120);
				Scale = 16;
			}
			ElementCount = MathTables.RandomStepTowards(FinalPhase, 25);
			// The count is forced to 100 for AltOffset.
			if (State == AltOffset)
				ElementCount = 100;
			xPositions = new int[ElementCount];
			yPositions = new int[ElementCount];
			VelocityX = new int[ElementCount];
			VelocityY = new int[ElementCount];
			FrameCounters = new int[ElementCount];
			Frame2 = new int[ElementCount];
			IsAnimated = new bool[ElementCount];
			// Elements are spread across the whole tile map. AltOffset and FinalPhase then replace
			// the frame and both speeds with values passed through AbsoluteMagnitude.
			for (int i = 0;i < ElementCount;i++) {
				xPositions[i] = MathTables.RandomStepTowards(-10, TileMapRenderer.PixelWidth + KindStun);
				yPositions[i] = MathTables.RandomStepTowards(0, TileMapRenderer.PixelHeight);
				Frame2[i] = MathTables.RandomStepTowards(0, 1);
				FrameCounters[i] = MathTables.RandomStepTowards(0, 1);
				VelocityX[i] = MathTables.RandomStepTowards(-3, 3);
				VelocityY[i] = MathTables.RandomStepTowards(1, 4);
				if (State == AltOffset) {
					Frame2[i] = MathTables.RandomStepTowards(0, 2);
					VelocityX[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
					VelocityY[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
				}
				if (State == FinalPhase) {
					Frame2[i] = MathTables.RandomStepTowards(0, 2);
					VelocityX[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
					VelocityY[i] = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(1, 3));
				}
			}
			break;
		case 4:
			ElementCount = MathTables.RandomStepTowards(5, KindStun);
			if (EffectImage == null)
				EffectImage = GameState.LoadImage("/bg/sao.png");
			xPositions = new int[ElementCount];
			yPositions = new int[ElementCount];
			Frame2 = new int[ElementCount];
			FrameCounters = new int[ElementCount];
			LevelIndex = new int[ElementCount];
			for (int i = 0;i < ElementCount;i++) {
				xPositions[i] = MathTables.RandomStepTowards(0, GameState.Width);
				yPositions[i] = MathTables.RandomStepTowards(0, 50);
				// Even indices start at 0 and odd multiples of 3 start at 1, so neighbouring stars
				// begin at different points of the sequence.
				if (i % 2 == 0)
					LevelIndex[i] = 0;
				else
				if (i % 3 == 0)
					LevelIndex[i] = 1;
				else
				if (i % 4 == 0)
					LevelIndex[i] = 2;
				else
					LevelIndex[i] = 3;
				FrameCounters[i] = MathTables.RandomStepTowards(0, KindStun);
			}
			break;
		case 3:
			// State 3 only raises GameState.EffectFlag and allocates no arrays.
			GameState.EffectFlag = true;
			break;
		case 8:
			// BlinkPeriod is fixed once here and then drives the modulo test on TickCount in
			// UpdateState.
			BlinkPeriod = MathTables.RandomStepTowards(100, 300);
			if (BodySprite == null)
				BodySprite = GameState.LoadImage("/bg/ship.png");
			if (AccessoryImage == null)
				AccessoryImage = GameState.LoadImage("/bg/fire1.png");
			if (AuraSprite == null)
				AuraSprite = GameState.LoadImage("/bg/fire2.png");
			IsActive = false;
			ChooseAltPattern();
			break;
		case 13:
			// Only when the first roll gives 0 does a second roll set DrawOverlay and a new
			// BgDepth, after which the fog is refreshed.
			if (MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, 2)) == 0) {
				if (MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, 2)) == 0)
					DrawOverlay = true;
				else
					DrawOverlay = false;
				BgDepth = MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(2, 5));
				RefreshFog();
			}
			break;
		case 14:
			// AutoMode was already set at the start of the constructor, so only the RefreshFog
			// call depends on this roll.
			if (MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, 2)) == 0) {
				AutoMode = true;
				RefreshFog();
			}
			break;
		}
	}
}
