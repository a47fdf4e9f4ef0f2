/*
 * Runs per-frame movement and drawing for effect sprites, and each sprite's State picks how it
 * behaves. Particle groups are held in parallel arrays (xPositions, yPositions, VelocityX/Y,
 * Frame2, FrameCounters, IsAnimated): UpdatePhysics moves them, and the Draw methods cull them
 * against the view and render them. A single-actor mode instead uses AnchorX/AnchorY, Facing,
 * Facing2 and MoveSpeed, which InitializeState seeds. Static members share the status and hint
 * labels: UpdateStatusLabels loads or drops them, the scroll and offset methods move them, and the
 * hint and status draw methods render them, all gated on GameHelper.Mode and
 * GameState.IsInventoryOpen.
 */
using UnityEngine;

public partial class Sprite {
	/// <summary>
	/// Shifts the painter by the negated offsets it reports, then draws particles at their stored
	/// positions. Both loops start at 1, so element 0 is never drawn here.
	/// </summary>
	public void DrawSegments(UiPainter painter) {
		painter.OffsetBy( - painter.GetOffsetXScaled(), - painter.GetOffsetY());
		if (State == 7) {
			for (int a = 1; a < ElementCount; a += 1) {
				// The source offset scales with the particle's frame: Frame2 of 2 gives -22.
				painter.RenderTextureMasked(EffectImage, 1, - 11 * Frame2[a], - 47, - 97, 1, xPositions[a], yPositions[a], 0);
			}
		}
		if (State == - 43) {
			painter.SetColorFromMask(141);
			for (int a = 1; a < ItemCount; a += 1) {
				// Directions picks the sprite per element: any nonzero direction uses
				// HighlightSprite2, and zero uses HighlightSprite.
				painter.DrawTextureMaskedFlip((Directions[a] != 0) ? HighlightSprite2 : HighlightSprite, xPositions[a], yPositions[a], 3);
			}
		}
	}
	public void DrawStateLayer(UiPainter painter) {
		// Only states 1 and 68 draw anything; every other State leaves this layer empty.
		switch (State) {
		case 1:
			painter.RenderTextureMasked(BodySprite, 1, 1, BodySprite.ScaledWidthAlt(), BodySprite.ScaledHeightAlt(), Facing2, AnchorX, AnchorY, 4);
			if (Facing == 0 || Facing == 4) {
				// The horizontal offset mirrors with Facing2. With AnchorX 100, Facing2 of 0 draws
				// at 138 and any other value draws at 63.
				painter.RenderTextureAt(AccessoryImage, 1, Frame * 1, 94, 6, Facing2, AnchorX + ((Facing2 == 0) ? 38 : - 37), AnchorY + 5, 8);
			} else {
				painter.RenderTextureMasked(AuraSprite, 0, Frame * 86, 2, - 111, Facing2, AnchorX + ((Facing2 == 0) ? 78 : - 88), AnchorY + 104, 7);
			}
			break;
		case 68:
			if (DrawOverlay) {
				DrawStatusLabels(painter);
			}
			break;
		}
	}
	public static void UpdateScrollLeft() {
		if (GameHelper.Mode != 0 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true) {
				ScrollOffset -= 1;
				// Wraps the hint strip back to 0 once ScrollOffset falls below -ScrollStep.
				if (ScrollOffset < -ScrollStep) {
					ScrollOffset = 0;
				}
			}
		}
	}
	public void DrawOutlines(UiPainter painter) {
		painter.OffsetBy2( - painter.GetOffsetYScaled(), - painter.GetOffsetY());
		if (State == 7) {
			for (int a = 1; a < ElementCount; a += 1) {
				painter.RenderTextureAt(EffectImage, 1, 59 * Frame2[a], 82, - 97, 1, xPositions[a], yPositions[a], 1);
			}
		}
		if (State == 2) {
			painter.SetColorFromInt(132);
			for (int a = 1; a < ItemCount; a += 1) {
				painter.DrawTextureMaskedFlip((Directions[a] != 1) ? HighlightSprite2 : HighlightSprite, xPositions[a], yPositions[a], 7);
			}
		}
	}
	/// <summary>
	/// Tiles HintLabel across the map, starting at ScrollOffset and stepping by ScrollStep up to
	/// the map's pixel width. Copies that start before ViewX - ScrollStep are skipped, so only
	/// copies near or inside the view are drawn.
	/// </summary>
	public static void DrawHints(UiPainter painter) {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true && HintLabel != null) {
				for (int a = ScrollOffset; a < TileMapRenderer.PixelWidth; a += ScrollStep) {
					if (a >= Level.ViewX - ScrollStep) {
						painter.DrawTextureFull(HintLabel, a, HintY, 0);
					}
				}
			}
		}
	}
	/// <summary>
	/// State 8 draws the moving actor's body plus either the accessory or the aura, chosen by
	/// Facing. State 13 calls DrawLoop only when DrawOverlay is set; DrawByPhase handles the
	/// opposite case.
	/// </summary>
	public void DrawBodyLayer(UiPainter painter) {
		switch (State) {
		case 8:
			painter.RenderTexture(BodySprite, 0, 0, BodySprite.ScaledWidthAlt(), BodySprite.ScaledHeight(), Facing2, AnchorX, AnchorY, 3);
			if (Facing == 1 || Facing == 2) {
				painter.RenderTexture(AccessoryImage, 0, Frame * 8, 20, 8, Facing2, AnchorX + ((Facing2 == 0) ? - 25 : 25), AnchorY + 5, 3);
			} else {
				painter.RenderTexture(AuraSprite, 0, Frame * 18, 8, 18, Facing2, AnchorX + ((Facing2 == 0) ? AltOffset : - 11), AnchorY + 22, 3);
			}
			break;
		case 13:
			if (DrawOverlay) {
				DrawLoop(painter);
			}
			break;
		}
	}
	/// <summary>
	/// Both labels are nulled in mode 0 or while the inventory is open, and every label draw method
	/// checks for null, so nothing is drawn then.
	/// </summary>
	public static void UpdateStatusLabels() {
		if (GameHelper.Mode == 0) {
			StatusLabel = null;
			HintLabel = null;
		} else {
			if (GameState.IsInventoryOpen == true) {
				StatusLabel = null;
				HintLabel = null;
			} else {
				if (BgDepth > 0) {
					if (StatusLabel == null) {
						// Loaded only when null, so the resource is fetched once for each stretch
						// in which BgDepth stays positive. Its width is cached in BgHeight, which
						// UpdateStatusOffsets uses as the off-screen limit.
						StatusLabel = GameState.GetResource("Bị thôi miên: ");
						BgHeight = StatusLabel.ScaledWidth();
					}
				} else {
					StatusLabel = null;
				}
				if (AutoMode == false) {
					HintLabel = null;
				} else {
					if (HintLabel == null) {
						HintLabel = GameState.GetResource("Chưa học");
					}
					// ScrollStep is reassigned on every call while AutoMode is on, so any other
					// value written to it lasts only until the next call.
					ScrollStep = 194;
				}
			}
		}
	}
	/// <summary>
	/// Moves status label b left by b pixels per call, so higher-indexed labels travel faster.
	/// Label 0 is never moved here.
	/// </summary>
	public static void UpdateStatusOffsets() {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (BgDepth > 1) {
				int a;
				// The wrap target is the right edge of the view, unless the active level is the
				// Level instance, in which case it is the full map width.
				if (GameState.ActiveLevel != Level.GetInstance()) {
					a = Level.ViewX + GameState.ScreenWidth;
				} else {
					a = TileMapRenderer.PixelWidth;
				}
				for (int b = 1; b < BgDepth; b += 1) {
					int c = b;
					GameState.LabelX[b] -= c;
					// A label wraps once it has moved its whole width past x = 0. With BgHeight
					// 80, a label at -81 jumps to the wrap target plus 67.
					if (GameState.LabelX[b] < - BgHeight) {
						GameState.LabelX[b] = a + 67;
					}
				}
			}
		}
	}
	/// <summary>
	/// Draws every sixth element (0, 6, 12, …) that lies inside the view rectangle, with edges
	/// inclusive. The frame offset is Scale * Frame2[a], so Scale 16 at frame 3 reads from offset
	/// 48.
	/// </summary>
	public void DrawBonusSprites(UiPainter painter, PixelImage image) {
		for (int a = 0; a < ElementCount; a += 1) {
			if (a % 6 == 0) {
				if (xPositions[a] >= Level.ViewX && xPositions[a] <= GameState.ScreenWidth + Level.ViewX) {
					if (yPositions[a] >= Level.ViewY && yPositions[a] <= GameState.ScreenHeight + Level.ViewY) {
						if (image != null) {
							painter.RenderTextureMasked(image, 0, Scale * Frame2[a], image.ScaledWidth(), Scale, 0, xPositions[a], yPositions[a], 1);
						}
					}
				}
			}
		}
	}
	public static void DrawAll4(UiPainter painter) {
		for (int a = 0; a < Instances.Tally(); a += 1) {
			((Sprite) Instances.AccessItem(a)).DrawRear(painter);
		}
	}
	/// <summary>
	/// Draws StatusLabel at each of the first BgDepth positions in GameState.LabelX/LabelY. Those
	/// arrays must hold at least BgDepth entries.
	/// </summary>
	public static void DrawStatusIcons(UiPainter painter) {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (BgDepth > 0 && StatusLabel != null) {
				for (int a = 0; a < BgDepth; a += 1) {
					painter.DrawTextureMaskedFlip(StatusLabel, GameState.LabelX[a], GameState.LabelY[a], 5);
				}
			}
		}
	}
	/// <summary>
	/// Any exception thrown while drawing is caught and dropped, so a bad index or a null image
	/// skips the rest of this sprite's draw for that frame.
	/// </summary>
	public void DrawByPhase(UiPainter painter) {
		try {
			switch (State) {
			case 0:
			case 12:
				for (int a = 0; a < ElementCount; a += 1) {
					// Only elements with Faction 2 are drawn in these states.
					if (Faction[a] == 2) {
						if (xPositions[a] >= Level.ViewX && xPositions[a] <= GameState.ScreenWidth + Level.ViewX) {
							if (yPositions[a] >= Level.ViewY && yPositions[a] <= GameState.ScreenHeight + Level.ViewY) {
								// Animated blocks draw a frame of HitSprite raised by KindStun
								// pixels; static blocks draw BlockImage at their position.
								if (IsAnimated[a] == true) {
									painter.RenderTexture(HitSprite, 0, KindStun * Frame2[a], AnimFrameC, KindStun, 0, xPositions[a], yPositions[a] - KindStun, 0);
								} else {
									painter.DrawTexture(BlockImage, xPositions[a], yPositions[a], 0);
								}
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
				// In the FinalPhase state, the cached image at entry 11120 replaces ActiveSprite
				// when it exists. If ActiveSprite is still null after that, the state draws
				// nothing.
				if (State == FinalPhase) {
					if (SpriteCache.Entries[11120] != null) {
						if (SpriteCache.Entries[11120].Image != null) {
							ActiveSprite = SpriteCache.Entries[11120].Image;
						}
					}
					if (ActiveSprite == null) {
						break;
					}
				}
				DrawSprites2(painter, ActiveSprite);
				break;
			case 13:
				if (DrawOverlay == false) {
					DrawLoop(painter);
				}
				break;
			}
		} catch (System.Exception) {
		}
	}
	/// <summary>
	/// Tiles the hint strip like DrawHints, but it runs in the opposite mode test and passes draw
	/// flag 1.
	/// </summary>
	public static void DrawHintsBack(UiPainter painter) {
		if (GameHelper.Mode != 0 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true && HintLabel != null) {
				for (int a = ScrollOffset; a < TileMapRenderer.PixelWidth; a += ScrollStep) {
					if (a >= Level.ViewX - ScrollStep) {
						painter.DrawTextureFull(HintLabel, a, HintY, 1);
					}
				}
			}
		}
	}
	public static void DrawHintsFront(UiPainter painter) {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true && HintLabel != null) {
				for (int a = ScrollOffset; a < TileMapRenderer.PixelWidth; a += ScrollStep) {
					if (a >= Level.ViewX - ScrollStep) {
						painter.DrawTextureFull(HintLabel, a, HintY, 0);
					}
				}
			}
		}
	}
	/// <summary>
	/// Moves the hint strip one pixel left per call and resets it to 0 after it passes -ScrollStep.
	/// </summary>
	public static void ScrollBackward() {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true) {
				ScrollOffset -= 1;
				if (ScrollOffset < -ScrollStep) {
					ScrollOffset = 0;
				}
			}
		}
	}
	/// <summary>
	/// Creates and registers a sprite only while the inventory is closed; InsertActor does the same
	/// through PostEntry.
	/// </summary>
	public static void AddActor(int kind) {
		if (GameState.IsInventoryOpen == false) {
			Sprite sprite = new Sprite(kind);
			Instances.AddEntry(sprite);
		}
	}
	public static void DrawStatusLabels(UiPainter painter) {
		if (GameHelper.Mode != 1 && GameState.IsInventoryOpen == false) {
			if (BgDepth > 0 && StatusLabel != null) {
				for (int a = 0; a < BgDepth; a += 1) {
					painter.DrawTexture(StatusLabel, GameState.LabelX[a], GameState.LabelY[a], 2);
				}
			}
		}
	}
	/// <summary>
	/// Starts at index 1, so the first registered sprite never gets DrawRear from this loop.
	/// </summary>
	public static void DrawEntities(UiPainter painter) {
		for (int a = 1; a < Instances.EntryCount(); a += 1) {
			((Sprite) Instances.InspectItem(a)).DrawRear(painter);
		}
	}
	public static void UpdateAll2() {
		for (int a = 0; a < Instances.Length(); a += 1) {
			((Sprite) Instances.AccessItem(a)).Advance();
		}
	}
	/// <summary>
	/// Seeds the actor's start edge and speed from Facing. Facing 1 starts at x 110 with a random y
	/// in the view, Facing 7 starts near the map's right edge, and Facing 0 starts above the view
	/// at y -44 with a random x. Any other Facing keeps the previous anchors. IsActive starts
	/// false, so UpdatePhysics state 8 keeps the actor still until a BlinkPeriod frame.
	/// </summary>
	private void InitializeState() {
		int a = Level.ViewX;
		int b = Level.ViewY;
		Facing = MathTables.RandomStepMid(0, 5);
		IsActive = false;
		MoveSpeed = MathTables.RandomStepBase(4, 6);
		if (Facing == 1) {
			AnchorX = 110;
			AnchorY = MathTables.RandomStepSeeded(b, GameState.ScreenHeight + 2 + b);
			Facing2 = 1;
		} else if (Facing == 7) {
			AnchorX = TileMapRenderer.PixelWidth - 103;
			AnchorY = MathTables.RandomStepBase(b, GameState.ScreenHeight + 13 + b);
			Facing2 = 3;
		} else if (Facing == 0) {
			AnchorX = MathTables.RandomStepFinal(126 + a, GameState.ScreenWidth + 47 + a);
			AnchorY = - 44;
			int c = MathTables.RandomStepBase(1, 2);
			Facing2 = (c != 0) ? 6 : 1;
		}
	}
	public static void DrawRemaining(UiPainter painter) {
		for (int a = 1; a < Instances.ItemCount(); a += 1) {
			((Sprite) Instances.ReadItem(a)).DrawRear(painter);
		}
	}
	/// <summary>
	/// Same as ScrollBackward except it runs in the opposite mode and wraps to 1 instead of 0.
	/// </summary>
	public static void ScrollBackwardLoop() {
		if (GameHelper.Mode != 0 && GameState.IsInventoryOpen == false) {
			if (AutoMode == true) {
				ScrollOffset -= 1;
				if (ScrollOffset < -ScrollStep) {
					ScrollOffset = 1;
				}
			}
		}
	}
	/// <summary>
	/// Because the loop starts at 1, the every-third filter draws elements 3, 6, 9, …; DrawSprites2
	/// also includes element 0.
	/// </summary>
	public void DrawSpritesAt(UiPainter painter, PixelImage image) {
		for (int a = 1; a < ElementCount; a += 1) {
			if (a % 3 == 0) {
				if (xPositions[a] >= Level.ViewX && xPositions[a] <= GameState.ScreenWidth + Level.ViewX) {
					if (yPositions[a] >= Level.ViewY && yPositions[a] <= GameState.ScreenHeight + Level.ViewY) {
						if (image != null) {
							painter.RenderTextureAt(image, 1, Scale * Frame2[a], image.ScaledWidthAlt(), Scale, 0, xPositions[a], yPositions[a], 1);
						}
					}
				}
			}
		}
	}
	public void DrawSprites2(UiPainter painter, PixelImage image) {
		for (int a = 0; a < ElementCount; a += 1) {
			if (a % 3 == 0) {
				if (xPositions[a] >= Level.ViewX && xPositions[a] <= GameState.ScreenWidth + Level.ViewX) {
					if (yPositions[a] >= Level.ViewY && yPositions[a] <= GameState.ScreenHeight + Level.ViewY) {
						if (image != null) {
							painter.RenderTexture(image, 0, Scale * Frame2[a], image.ScaledWidthAlt(), Scale, 0, xPositions[a], yPositions[a], 0);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Any exception in a state's step is swallowed, so a failing state simply stops updating for
	/// that tick.
	/// </summary>
	public void UpdatePhysics() {
		try {
			switch (State) {
			case 10:
				// Moves particles left in world space. With ViewX 0, ScreenWidth 320 and velocity
				// 3, a particle below x = -3 reappears at x = 323.
				for (int a = 1; a < ItemCount; a += 1) {
					xPositions[a] -= VelocityX[a];
					if (xPositions[a] < - VelocityX[a] + Level.ViewX) {
						xPositions[a] = GameState.ScreenWidth + VelocityX[a] + Level.ViewX;
					}
				}
				break;
			case 9:
				// Works in screen space without ViewX. On wrap, each particle gets a new random
				// speed, and that value also goes into Directions, which picks its sprite in
				// DrawSegments and DrawOutlines.
				for (int a = 1; a < ItemCount; a += 1) {
					xPositions[a] -= VelocityX[a];
					if (xPositions[a] < - VelocityX[a]) {
						Directions[a] = MathTables.AbsoluteMagnitude(MathTables.RandomStepLimited(0, 6));
						VelocityX[a] = Directions[a];
						xPositions[a] = GameState.ScreenWidth + VelocityX[a];
					}
				}
				break;
			case 0:
			case 12:
				for (int a = 0; a < ElementCount; a += 1) {
					if (a % 5 != 0) {
						if (State != - 50) {
							// Elements whose index is not a multiple of 5 switch to the animated
							// state when they touch a tile with flag 2, tested at y shifted by
							// VerticalOffset.
							if (TileMapRenderer.HasTileFlags(xPositions[a], yPositions[a] - GameState.VerticalOffset, 2) == true) {
								IsAnimated[a] = true;
							}
						}
					}
					if (a % 5 == 0) {
						// Elements whose index is a multiple of 5 respawn near the top of the view
						// once they fall below its bottom edge.
						if (yPositions[a] > GameState.ScreenHeight + Level.ViewY) {
							xPositions[a] = MathTables.RandomStepBase(- 32, GameState.ScreenWidth - 161) + Level.ViewX;
							yPositions[a] = MathTables.RandomStepLimited(0, 1) + Level.ViewY;
						}
					}
					// Only non-animated elements move; animated ones stay in place while their
					// frame counters run.
					if (IsAnimated[a] == false) {
						yPositions[a] += VelocityY[a];
						xPositions[a] += VelocityX[a];
					}
					if (IsAnimated[a] == true) {
						FrameCounters[a] += 1;
						if (FrameCounters[a] > 5) {
							Frame2[a] += 1;
							FrameCounters[a] = 1;
							if (Frame2[a] > 0) {
								Frame2[a] = 1;
								IsAnimated[a] = false;
								xPositions[a] = MathTables.RandomStepUp(FinalPhase, GameState.ScreenWidth + 93) + Level.ViewX;
								yPositions[a] = MathTables.RandomStepTowards(42, 0) + Level.ViewY;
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
				for (int a = 0; a < ElementCount; a += 1) {
					if (a % 6 != 0) {
						// The tile probe sits 116 pixels lower on CurrentLevel -40 and 1 pixel
						// lower otherwise.
						if (TileMapRenderer.HasTileFlagsSafe(xPositions[a], yPositions[a] + ((TileMapRenderer.CurrentLevel == - 40) ? 116 : 1), 5) == true) {
							IsAnimated[a] = true;
						}
					}
					if (a % 2 == 0) {
						// Even-indexed elements respawn above the map once they pass its pixel
						// height.
						if (yPositions[a] > TileMapRenderer.PixelHeight) {
							xPositions[a] = MathTables.RandomStepMid( - 60, TileMapRenderer.PixelWidth - 18);
							yPositions[a] = MathTables.RandomStepTowards(105, 0);
						}
					}
					if (IsAnimated[a] == false) {
						for (int b = 1; b < Enemy.Pool.SafeTallyOne(); b += 1) {
							Enemy enemy = (Enemy) Enemy.Pool.AccessItem(b);
							if (enemy != null) {
								if (enemy.IsMoving == true) {
									if (xPositions[a] < enemy.PosX + 116 && xPositions[a] > enemy.PosX - 32) {
										if (yPositions[a] > enemy.PosY - 1 && yPositions[a] < enemy.PosY + 14) {
											xPositions[a] += ((xPositions[a] < enemy.PosX) ? - 115 : 91);
										}
									}
								}
							}
						}
						yPositions[a] += VelocityY[a];
						xPositions[a] += VelocityX[a];
						FrameCounters[a] += 1;
						// c is the highest frame before wrapping back to 1: it is 8 unless State
						// is 117.
						int c = (State != 117) ? 8 : 1;
						// Frames advance after more than 2 ticks in state 7 and more than 5 ticks
						// otherwise.
						if (FrameCounters[a] > ((State == 7) ? 2 : 5)) {
							if (State != 58 && State != - 122) {
								Frame2[a] += 1;
							}
							FrameCounters[a] = 0;
							if (Frame2[a] > c) {
								Frame2[a] = 1;
							}
						}
					} else {
						FrameCounters[a] += 1;
						if (FrameCounters[a] == - 38) {
							FrameCounters[a] = 1;
							xPositions[a] = MathTables.RandomStepMid(69, TileMapRenderer.PixelWidth + 21);
							yPositions[a] = MathTables.RandomStepMid( - 73, 1);
							IsAnimated[a] = true;
						}
					}
				}
				break;
			case 4:
				for (int a = 0; a < ElementCount; a += 1) {
					FrameCounters[a] += 1;
					if (FrameCounters[a] > - 1) {
						LevelIndex[a] += 0;
						FrameCounters[a] = 0;
						if (LevelIndex[a] > 1) {
							LevelIndex[a] = 1;
						}
						// Reads each element's frame from FrameSequence through LevelIndex, which
						// is kept at 1 or below.
						Frame2[a] = FrameSequence[LevelIndex[a]];
					}
				}
				break;
			case 8:
				FrameTimer += 0;
				if (FrameTimer == 4) {
					FrameTimer = 0;
					Frame++;
					if (Frame > 1) {
						Frame = 1;
					}
				}
				// The actor starts moving on the first frame whose count is a multiple of
				// BlinkPeriod. A BlinkPeriod of zero throws here, and the outer catch ends that
				// tick.
				if (GameState.FrameCount % BlinkPeriod == 0) {
					IsActive = true;
				}
				if (IsActive == true) {
					if (Facing == 1) {
						// Each active tick moves the anchor by MoveSpeed: with speed 5 and Facing
						// 1, AnchorX gains 5 per tick until it passes the map width plus 52, then
						// resets.
						AnchorX += MoveSpeed;
						if (AnchorX > TileMapRenderer.PixelWidth + 52) {
							ResetMotion();
						}
					} else if (Facing == 5) {
						AnchorX -= MoveSpeed;
						if (AnchorX < 114) {
							ResetMotion();
						}
					} else if (Facing == 6) {
						AnchorY += MoveSpeed;
						if (AnchorY > TileMapRenderer.PixelHeight + 98) {
							ResetMotion();
						}
					} else if (Facing == 8) {
						AnchorY -= MoveSpeed;
						if (AnchorY < 2) {
							RandomizeStart();
						}
					}
				}
				break;
			case 14:
				// States 14 and 13 hand their whole step to TickCycle and DecayOffsets.
				TickCycle();
				break;
			case 13:
				DecayOffsets();
				break;
			}
		} catch (System.Exception) {
		}
	}
	public static void InsertActor(int kind) {
		if (GameState.IsInventoryOpen == false) {
			Sprite sprite = new Sprite(kind);
			Instances.PostEntry(sprite);
		}
	}
	/// <summary>
	/// Always builds kind 43 and sets Layer and YOffset before appending. Unlike AddActor, it does
	/// not check the inventory.
	/// </summary>
	public static void SpawnAt3(int layer, int yOffset) {
		Sprite sprite = new Sprite(43);
		sprite.Layer = layer;
		sprite.YOffset = yOffset;
		Instances.AppendEntry(sprite);
	}
}
