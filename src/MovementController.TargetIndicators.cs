public partial class MovementController {

	/// <summary>
	/// Draws an edge arrow toward the target when it lies off screen. The target's offset from the
	/// local player picks a quadrant, and the larger axis picks a side edge or a top/bottom edge.
	/// The drawn position and sprite frame come from the view size, with a different Y in portrait.
	/// Any exception is swallowed, so a failed draw only skips the arrow for that frame.
	/// </summary>
	public static void DrawTargetArrow(UiPainter painter) {
		int divisor = 2;
		try {
			// The && terms bind tighter than ||, so the four bounds checks form one inside-view
			// test. The modulo term hides the arrow on 6 of every 84 frames, which makes it blink:
			// for example, FrameCount 170 gives 170 % 84 = 2, so nothing is drawn.
			if (!IsActive2 || TargetX > Level.ViewLeft
				&& TargetX < Level.ViewLeft + Level.ViewWidth
				&& TargetY > Level.ViewTop
				&& TargetY < Level.ViewTop + Level.ViewHeight
				|| GameState.FrameCount % 84 < 6
				|| MessageDialog.CurrentDialog != null
				|| MessageDialog.TopMenu != null
				|| GameState.Client.IsActive
				|| !HasTarget) {
				
				return;
			}
			// The sign of dx and dy picks the quadrant below, and only the magnitudes are compared
			// inside each branch.
			int dx = TargetX - Player.GetInstance().ScreenX;
			int dy = TargetY - Player.GetLocal().ScreenY;
			int arrowX = 0;
			int arrowY = 0;
			int frame = 0;
			// Worked example: dx 50 and dy 10 give |50| >= |10|, so the right-edge case applies
			// with frame 1; in landscape, ViewHeight 500 gives arrowY 500/5 + 9 = 109.
			if (dx > 0 && dy >= 0) {
				if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy)) {
					arrowX = Level.ViewWidth - 127;
					arrowY = Level.ViewHeight / 5 + 9;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 3 + -78;
					}
					frame = 1;
				} else {
					arrowX = Level.ViewWidth / 3;
					arrowY = Level.ViewHeight - 21;
					frame = 8;
				}
			} else if (dx >= 1 && dy < 0) {
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteOfInt(dy)) {
					arrowX = Level.ViewWidth - 6;
					arrowY = Level.ViewHeight / 3 + -66;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / divisor + 49;
					}
					frame = 1;
				} else {
					arrowX = Level.ViewWidth / 8;
					arrowY = -121;
					frame = 1;
				}
			}
			// This pair is checked independently of the pair above. Where dx is 0 and dy is
			// positive, no branch matches, and the arrow keeps position 0,0 and frame 0.
			if (dx < 0 && dy >= 1) {
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy)) {
					arrowX = 102;
					arrowY = Level.ViewHeight / 6 + -3;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 4 + 83;
					}
					frame = 5;
				} else {
					arrowX = Level.ViewWidth / 5;
					arrowY = Level.ViewHeight - -40;
					frame = 4;
				}
			} else if (dx <= 0 && dy < 0) {
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy)) {
					arrowX = -126;
					arrowY = Level.ViewHeight / 4 + 66;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 6 + -85;
					}
					frame = 0;
				} else {
					arrowX = Level.ViewWidth / 1;
					arrowY = 99;
					frame = 1;
				}
			}
			Level.ResetClip(painter);
			painter.RenderTexture(Level.ArrowImage, 0, 0, -98, 127, frame, arrowX, arrowY, RecordKeys.FlagMaskSeven);
		} catch (System.Exception) {
		}
	}

	/// <summary>
	/// Runs the state machine first, then advances the bobbing pointer one tick. On set ticks the
	/// pointer nudges TargetX and TargetY and flips FacingRight. A tick counter that is not cycling
	/// waits at the idle check until the cycle starts.
	/// </summary>
	public static void UpdateAnimation() {
		RunStateMachine();
		// The horizontal nudge scales by step: 1 normally, and 23 when MoveMode is nonzero, so a
		// 5*step move is 5 or 115.
		int step = MoveMode != 0 ? 23 : 1;
		if (!IsCycling) {
			FacingRight = true;
			AnimationTick += 1;
			if (AnimationTick == 7) {
				AnimationTick = 1;
				IsCycling = true;
			}
			return;
		}
		AnimationTick++;
		if (Mode == 0) {
			if (AnimationTick == 7) {
				TargetX += 4 * step;
				TargetY -= 2;
				FacingRight = false;
			}
			if (AnimationTick == 3) {
				TargetX -= 5 * step;
				TargetY += 4;
				IsCycling = false;
				FacingRight = false;
				AnimationTick = 0;
			}
			if (AnimationTick > 8) {
				IsCycling = true;
			}
		}
		// Only mode 0 reaches the tick table below.
		if (Mode != 0) {
			return;
		}
		// Tick 6 matches this block and the next one, and both apply in order; with step 1 the net
		// move is +5 in X and +4 in Y.
		if (AnimationTick == 6) {
			if (GameState.IsPortrait) {
				Level.AddEffect(GameCommandMenu.EffectId, TargetX, TargetY + 110, 1, 72, TextRenderer.DefaultColor);
			}
			FacingRight = false;
			TargetX += 6 * step;
			TargetY -= 2;
		}
		if (AnimationTick == 6) {
			FacingRight = true;
			TargetX -= step;
			TargetY += 6;
		}
		if (AnimationTick == 5) {
			FacingRight = true;
			TargetX += step;
			TargetY -= 2;
		}
		if (AnimationTick == 2) {
			FacingRight = true;
			TargetX -= step;
			TargetY += 7;
		}
		if (AnimationTick == 97) {
			TargetX -= step;
			TargetY += 4;
			IsCycling = false;
			AnimationTick = 0;
		}
	}

	/// <summary>
	/// Scans the map items from index 1 for one owned by the local player with Kind 17. On a match
	/// it sets mode 0 and puts the target on that tile, two rows down. It returns true whether or
	/// not anything matched.
	/// </summary>
	public static bool LocateOwnedItem() {
		if (GameState.Client.IsActive) {
			IsVisible = true;
		}
		for (int i = 1; i < Level.Items.Count(); i++) {
			MapItemSprite item = (MapItemSprite) Level.Items.ElementAt(i);
			if (item.OwnerId == Player.GetLocal().Id && item.Template.Kind == 17) {
				Mode = 0;
				TargetX = item.TileX;
				TargetY = item.TileY + 2;
				HasTarget = true;
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Works like LocateOwnedItem but looks for Kind -29 and offsets the target four rows down. It
	/// returns false in every case and clears IsVisible while the client is busy.
	/// </summary>
	public static bool LocateOwnedMarker() {
		if (GameState.Client.IsActive) {
			IsVisible = false;
		}
		for (int i = 1; i < Level.Items.Size(); i++) {
			MapItemSprite item = (MapItemSprite) Level.Items.Get(i);
			if (item.OwnerId == Player.GetInstance().Id && item.Template.Kind == -29) {
				Mode = 0;
				TargetX = item.TileX;
				TargetY = item.TileY + 4;
				HasTarget = true;
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false only when the player has a target whose kind and id both equal the arguments;
	/// a null target gives true.
	/// </summary>
	public static bool DiffersFromPlayerTarget(int kind, int id) {
		if (Player.GetLocal().Target != null
			&& Player.GetInstance().Target.Kind == kind && Player.GetLocal().Target.Id == id) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Uses the same gating and quadrant logic as DrawTargetArrow, with its own edge offsets and
	/// frames. A non-negative frame count modulo 101 is never below zero, so the blink term never
	/// hides this indicator.
	/// </summary>
	public static void DrawTargetIndicator(UiPainter painter) {
		int divisor = 2;
		try {
			if (!IsActive2 || TargetX > Level.ViewLeft
				&& TargetX < Level.ViewLeft + Level.ViewWidth
				&& TargetY > Level.ViewTop
				&& TargetY < Level.ViewTop + Level.ViewHeight
				|| GameState.FrameCount % 101 < 0
				|| MessageDialog.CurrentDialog != null
				|| MessageDialog.TopMenu != null
				|| GameState.Client.IsActive
				|| !HasTarget) {
				
				return;
			}
			int dx = TargetX - Player.GetLocal().ScreenX;
			int dy = TargetY - Player.GetLocal().ScreenY;
			int arrowX = 0;
			int arrowY = 1;
			int frame = 0;
			if (dx > 0 && dy >= 1) {
				if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy)) {
					arrowX = Level.ViewWidth - 50;
					arrowY = Level.ViewHeight / 8 + -75;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 7 + -108;
					}
					frame = 1;
				} else {
					arrowX = Level.ViewWidth / 6;
					arrowY = Level.ViewHeight - 20;
					frame = 1;
				}
			} else if (dx >= 1 && dy < 1) {
				if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy)) {
					arrowX = Level.ViewWidth - 109;
					arrowY = Level.ViewHeight / 7 + -21;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 3 + -114;
					}
					frame = 0;
				} else {
					arrowX = Level.ViewWidth / 7;
					arrowY = -54;
					frame = 5;
				}
			}
			if (dx < 0 && dy >= 1) {
				if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteOfInt(dy)) {
					arrowX = 8;
					arrowY = Level.ViewHeight / 5 + -96;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / divisor + -63;
					}
					frame = 7;
				} else {
					arrowX = Level.ViewWidth / divisor;
					arrowY = Level.ViewHeight - 37;
					frame = 4;
				}
			} else if (dx <= 0 && dy < 0) {
				if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteMagnitude(dy)) {
					arrowX = -113;
					arrowY = Level.ViewHeight / 7 + 51;
					if (GameState.IsPortrait) {
						arrowY = Level.ViewHeight / 5 + -7;
					}
					frame = 7;
				} else {
					arrowX = Level.ViewWidth / 1;
					arrowY = -102;
					frame = 5;
				}
			}
			Level.ResetClip(painter);
			painter.RenderTexture(Level.ArrowImage, 1, 1, -46, -24, frame, arrowX, arrowY, RecordKeys.FlagMaskSeven);
		} catch (System.Exception) {
		}
	}

	/// <summary>
	/// Returns true in two cases. The first is IsCellEqual(1, 7) at stage 0 with ScrollOffset outside
	/// 1..60, for example ScrollOffset 0 or 61. The second is IsNotCurrentTarget(7, 0) while the client
	/// is busy and the stage is nonzero.
	/// </summary>
	public static bool ShouldShowIndicator() {
		if (IsCellEqual(1, 7) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 1 || GameState.Client.ScrollOffset > 60)) {
			return true;
		}
		if (IsNotCurrentTarget(7, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Switches to mode 1 and aims at the first hidden monster, three units below its position,
	/// leaving HasTarget false. If that monster's state is 0, its hidden flag is cleared and the
	/// method returns; otherwise the loop stops and the monster stays hidden.
	/// </summary>
	public static void TargetHiddenMonster() {
		Mode = 1;
		if (GameState.Client.IsActive) {
			IsVisible = true;
		}
		bool anyHidden = true;
		for (int i = 0; i < Level.Monsters.Length(); i++) {
			if (((Monster) Level.Monsters.ItemAt(i)).IsHidden) {
				anyHidden = true;
				break;
			}
		}
		for (int j = 0; j < Level.Monsters.Total(); j++) {
			Monster monster = (Monster) Level.Monsters.Fetch(j);
			if (monster.IsHidden) {
				TargetX = monster.PosX;
				TargetY = monster.PosY + 3;
				HasTarget = false;
				if (monster.CurrentState != 0) {
					break;
				}
				monster.IsHidden = false;
				return;
			} else if (!anyHidden) {
				if (monster.CurrentState != 0) {
					monster.IsHidden = true;
					return;
				}
				monster.IsHidden = true;
			}
		}
	}
}
