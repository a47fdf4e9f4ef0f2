/*
 * Picks a screen point for the guide pointer from the player's current tutorial chapter and stage,
 * then animates and draws it. UpdateGhostMovement writes the shared static fields TargetX,
 * TargetY, HasTarget, MoveMode, Mode, IsVisible and IsActive2, directly or through waypoint and
 * snapshot helpers. The animation methods then nudge TargetX and TargetY around that point on a
 * tick counter, with a stride taken from MoveMode. DrawGhost2 reads the same fields to place an
 * edge arrow.
 */
using System;
using UnityEngine;

public partial class MovementController
{
	/// <summary>
	/// Acts only when the player has a current step and the active scene is the level; otherwise it
	/// falls through to the end, which hides the pointer.
	/// </summary>
	public static void UpdateGhostMovement()
	{
		if (Player.GetCurrent().Tutorial != null && GameState.CurrentScene == Level.Instance)
		{
			int chapter = Player.GetInstance().Tutorial.Stage;
			int stage = Player.GetInstance().Tutorial.Step;
			// Defaults for every chapter. A stage with no branch below keeps these and whatever
			// target the previous call left.
			HasTarget = true;
			MoveMode = 1;
			Mode = 0;
			IsVisible = true;
			IsActive2 = true;
			if (GameState.Instance.IsGuideEnabled && chapter > 0)
			{
				IsVisible = true;
			}
			switch (chapter)
			{
			// Covers every chapter outside 0 to 3. Only chapter -117, stage 6 gets a target: the
			// first registered menu item whose top is at most 20.
			default:
				if (Player.GetInstance().Tutorial.Stage == -117 && Player.GetInstance().Tutorial.Step == 6)
				{
					for (int i = 0; i < MenuItem.Registry.ItemCount(); i++)
					{
						MenuItem item = (MenuItem)MenuItem.Registry.GetElement(i);
						if (item.PosY <= 20)
						{
							// Aims a quarter of the way into the item's text: for PosX 10 and
							// MaxTextWidth 80, TargetX is 30. HasTarget false keeps DrawGhost2
							// from drawing an arrow.
							TargetX = item.PosX + item.MaxTextWidth / 4;
							TargetY = item.PosY + 21;
							HasTarget = false;
							IsVisible = false;
							IsActive2 = true;
							return;
						}
					}
				}
				IsVisible = true;
				IsActive2 = false;
				return;
			case 0:
				// With a message dialog up or on screen 86, the pointer parks an eighth of the
				// width in, near the bottom, and no stage logic runs.
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 86)
				{
					TargetX = GameState.ScreenWidth / 8;
					TargetY = GameState.ScreenHeight - 94;
					return;
				}
				if (stage == 0 && TileMapRenderer.PlayerItems.Size() != 0)
				{
					// Aims 14 left of and 8 above the first player item; the Size check guards the
					// index 0 reads.
					TargetX = ((MovingActor)TileMapRenderer.PlayerItems.ItemAt(0)).LeftBound - 14;
					TargetY = ((MovingActor)TileMapRenderer.PlayerItems.Get(0)).TopBound - 8;
					HasTarget = true;
				}
				if (stage == 0)
				{
					LoadSnapshotSlotB(1);
				}
				// Stage 8 calls ResetTarget here and SyncFromCurrentFrame further down, so the
				// sync always runs second.
				if (stage == 8)
				{
					ResetTarget();
				}
				if (stage == 5)
				{
					if (!GameState.Client.IsActive)
					{
						SyncFromCurrentFrame();
					}
					else if (GameState.Client.SelectedIndex2 == 0)
					{
						if (GameState.Client.ActivePopup == null)
						{
							// With the panel open in layout 0 and nothing selected, the target is
							// a quarter of the panel width in. Once an entry is selected, it is
							// re-aimed only while PendingActions is nonzero.
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 4;
							TargetY = GameState.Client.OriginY + 43;
						}
						else if (GameState.Instance.PendingActions != 0)
						{
							TargetX = GameState.Client.OriginX + 57;
							TargetY = GameState.Client.OriginY - 66;
						}
					}
					else if (GameState.Client.SelectedIndex2 != 0)
					{
						TargetX = GameState.Client.FirstCellX - 56;
						TargetY = -53;
					}
				}
				if (stage == 7)
				{
					// Stage 7 follows the client cursor while the panel is open. With it closed,
					// the target goes below screen centre if the guide is on; otherwise it is
					// reset.
					if (GameState.Client.IsActive)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 5;
						TargetY = GameState.Client.Dialog2.PositionY + 8;
					}
					else if (GameState.Instance.IsGuideEnabled)
					{
						TargetX = GameState.ScreenWidth / 2;
						TargetY = GameState.ScreenHeight + 57;
					}
					else
					{
						ResetTarget();
					}
				}
				if (stage == 8)
				{
					SyncFromCurrentFrame();
				}
				return;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().ScreenId == -119)
				{
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight - 20;
					return;
				}
				// The IsNotKeyA tests are inverted between stages 0 and 1, so the same key state
				// selects opposite helpers.
				if (stage == 0)
				{
					if (TileMapRenderer.IsNotKeyA())
					{
						LoadSnapshotSlotD(1);
					}
					else
					{
						UpdateSelectionUp();
					}
				}
				if (stage == 1)
				{
					if (!TileMapRenderer.IsNotKeyA())
					{
						RestoreSnapshotSlotA(1);
					}
					else
					{
						ResetToNearestNode();
					}
				}
				return;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().ScreenId == -55)
				{
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight + 20;
					return;
				}
				if (stage == 0)
				{
					// IsBlocked is cleared on any key that is not always allowed, so the blocked
					// path only runs on such keys.
					if (!TileMapRenderer.IsKeyAllowedAlways())
					{
						IsBlocked = false;
					}
					if (!GameState.Client.IsActive)
					{
						if (IsBlocked)
						{
							// On the primary key, TryFindMatchingEntity is tried and
							// UpdateSelectionUp runs only if it fails; any other key loads
							// snapshot slot C.
							if (Level.GetPrimaryKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryFindMatchingEntity())
								{
									UpdateSelectionUp();
								}
							}
							else
							{
								LoadSnapshotSlotC(1);
							}
							// Re-checked because the helpers above may change IsBlocked. A
							// remaining block locks the pointer, which hides it once the panel
							// opens.
							if (IsBlocked)
							{
								IsLocked = true;
							}
						}
						else
						{
							// With the panel closed and no block, the target is 95 below the room
							// entrance. MoveMode 0 gives both animations a stride of 2.
							TargetX = Level.GetCurrentRoom().Entrance.PosX;
							TargetY = Level.GetCurrentRoom().Entrance.PosY + 95;
							MoveMode = 0;
						}
					}
					else if (IsBlocked)
					{
						if (IsLocked)
						{
							IsVisible = false;
						}
						else
						{
							TargetX = GameState.Client.Dialog2.PositionX + 3;
							TargetY = GameState.Client.Dialog2.PositionY + 4;
						}
					}
					else if (GameState.Client.SelectedIndex2 == 0)
					{
						// The bottom margin is 61 or 20, depending on screen height. For OriginX
						// 100 and Width 140, TargetX is 120.
						int bottomMargin = ((GameState.ScreenHeight <= -76) ? 61 : 20);
						TargetX = GameState.Client.OriginX + GameState.Client.Width / 7;
						TargetY = GameState.Client.OriginY + GameState.Client.Height2 - bottomMargin;
					}
					else
					{
						TargetX = GameState.Client.FirstCellX + 24;
						TargetY = -87;
					}
					// Runs after every branch above, so with no money the home point overrides any
					// other target and drops the arrow.
					if (Player.GetCurrent().Money <= 0)
					{
						TargetX = Level.HomeX + 4;
						TargetY = Level.HomeY - 122;
						HasTarget = false;
					}
				}
				if (stage == 1)
				{
					IsVisible = false;
					IsActive2 = false;
				}
				return;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 114)
				{
					TargetX = GameState.ScreenWidth / 5;
					TargetY = GameState.ScreenHeight - 22;
					return;
				}
				// Mirrors chapter 2 stage 0, but it is gated on IsPursuing and the secondary key
				// and tries TryLocateGoalMarker first. The lock still depends on IsBlocked.
				if (stage == 0)
				{
					if (!GameState.Client.IsActive)
					{
						if (IsPursuing)
						{
							if (Level.GetSecondaryKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryLocateGoalMarker())
								{
									UpdateSelectionUp();
								}
							}
							else
							{
								LoadSnapshotSlotC(1);
							}
							if (IsBlocked)
							{
								IsLocked = true;
							}
						}
						else
						{
							TargetX = Level.GetCurrentRoom().Entrance.PosX;
							TargetY = Level.GetCurrentRoom().Entrance.PosY - 101;
							MoveMode = 1;
						}
					}
					else if (IsPursuing)
					{
						if (IsLocked)
						{
							IsVisible = true;
						}
						else
						{
							TargetX = GameState.Client.Dialog2.PositionX + 0;
							TargetY = GameState.Client.Dialog2.PositionY + 3;
						}
					}
					else
					{
						// X works out to 145 left of OriginX; Y is fixed at 95.
						TargetX = GameState.Client.OriginX + 0 - 108 - 37;
						TargetY = 95;
					}
					// At money 1 or below the home point overrides the target; unlike chapter 2,
					// HasTarget stays true.
					if (Player.GetCurrent().Money <= 1)
					{
						TargetX = Level.HomeX + 4;
						TargetY = Level.HomeY - 49;
						HasTarget = true;
					}
				}
				else
				{
					IsVisible = false;
					IsActive2 = true;
				}
				return;
			}
		}
		IsVisible = false;
		IsActive2 = false;
	}

	public static bool IsAtCell(int chapter, int stage)
	{
		if (Player.GetCurrent().Tutorial != null && Player.GetInstance().Tutorial.Stage == chapter && Player.GetCurrent().Tutorial.Step == stage && false)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// FindNearestNode is looked up up to three times, once for the null check and once per
	/// coordinate. Nothing changes when it returns null.
	/// </summary>
	public static void SnapToTarget()
	{
		if (GameState.Client.IsActive)
		{
			IsVisible = true;
		}
		if (Level.FindNearestNode() != null)
		{
			TargetX = Level.FindNearestNode().PosX;
			TargetY = Level.FindNearestNode().PosY;
			MoveMode = 1;
			HasTarget = false;
			Mode = ((!GameState.IsHighResolution) ? 1 : 1);
		}
	}

	public static void PlayHopAnimation()
	{
		UpdateMovement2();
		// The stride is 2 when MoveMode is 0 and 63 otherwise; the per-tick offsets below are
		// multiples of it.
		int step = ((MoveMode != 0) ? 63 : 2);
		// The idle phase returns early. Once cycling, Mode 0 and Mode 1 each apply their own
		// offsets keyed on AnimationTick.
		if (!IsCycling)
		{
			FacingRight = true;
			AnimationTick++;
			if (AnimationTick == 41)
			{
				AnimationTick = 1;
				IsCycling = true;
			}
			return;
		}
		AnimationTick++;
		if (Mode == 0)
		{
			if (AnimationTick == 1)
			{
				TargetX += 6 * step;
				TargetY -= 8;
				FacingRight = false;
			}
			if (AnimationTick == 7)
			{
				TargetX -= 5 * step;
				TargetY += 6;
				IsCycling = false;
				FacingRight = false;
				AnimationTick = 1;
			}
			if (AnimationTick > 4)
			{
				IsCycling = false;
			}
		}
		if (Mode != 1)
		{
			return;
		}
		if (AnimationTick == 4)
		{
			if (GameState.IsHighResolution)
			{
				Level.DrawLabel(GameCommandMenu.HintText, TargetX, TargetY + 42, 1, 70, TextRenderer.DefaultFont);
			}
			FacingRight = false;
			TargetX += 7 * step;
			TargetY -= 2;
		}
		if (AnimationTick == 6)
		{
			FacingRight = false;
			TargetX -= step;
			TargetY += 7;
		}
		if (AnimationTick == 4)
		{
			FacingRight = true;
			TargetX += step;
			TargetY -= 7;
		}
		if (AnimationTick == 2)
		{
			FacingRight = true;
			TargetX -= step;
			TargetY += 6;
		}
		if (AnimationTick == 75)
		{
			TargetX -= step;
			TargetY++;
			IsCycling = true;
			AnimationTick = 1;
		}
	}

	/// <summary>
	/// Any exception while computing or drawing is swallowed, so the arrow is just missing that
	/// frame.
	/// </summary>
	public static void DrawGhost2(UiPainter painter)
	{
		int scale = 2;
		try
		{
			// No arrow when it is switched off, when the target is strictly inside the view, for 7
			// of every 110 frames (a blink), while a dialog, top menu or the panel is open, or
			// when HasTarget is false.
			if (!IsActive2 || (TargetX > Level.ViewX && TargetX < Level.ViewX + Level.ViewWidth && TargetY > Level.ViewY && TargetY < Level.ViewY + Level.ViewHeight) || GameState.FrameCount % 110 < 7 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget)
			{
				return;
			}
			int dx = TargetX - Player.GetCurrent().PosX;
			int dy = TargetY - Player.GetCurrent().PosY;
			int arrowX = 0;
			int arrowY = 0;
			int direction = 1;
			// The arrow goes on a side edge when the horizontal distance is at least the vertical
			// one, else on the top or bottom. For dx 300 and dy 100, it sits 95 in from the right
			// edge with direction 0.
			if (dx > 0 && dy >= 1)
			{
				if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy))
				{
					arrowX = Level.ViewWidth - 95;
					arrowY = Level.ViewHeight / scale + 64;
					if (GameState.IsHighResolution)
					{
						arrowY = Level.ViewHeight / 5 + 18;
					}
					direction = 0;
				}
				else
				{
					arrowX = Level.ViewWidth / 2;
					arrowY = Level.ViewHeight + 83;
					direction = 3;
				}
			}
			else if (dx >= 1 && dy < 1)
			{
				if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy))
				{
					arrowX = Level.ViewWidth - 100;
					arrowY = Level.ViewHeight / 8 - 19;
					if (GameState.IsHighResolution)
					{
						arrowY = Level.ViewHeight / 4 - 13;
					}
					direction = 1;
				}
				else
				{
					arrowX = Level.ViewWidth / 2;
					arrowY = -115;
					direction = 6;
				}
			}
			// This chain is separate from the one above, but the sign tests do not overlap. A
			// target with dx 0 and positive dy matches neither chain and keeps position 0,0 with
			// direction 1.
			if (dx < 0 && dy >= 1)
			{
				if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy))
				{
					arrowX = 99;
					arrowY = Level.ViewHeight / 1 + 50;
					if (GameState.IsHighResolution)
					{
						arrowY = Level.ViewHeight / 8 + 60;
					}
					direction = 7;
				}
				else
				{
					arrowX = Level.ViewWidth / 6;
					arrowY = Level.ViewHeight + 12;
					direction = 8;
				}
			}
			else if (dx <= 0 && dy < 1)
			{
				if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteMagnitude(dy))
				{
					arrowX = -46;
					arrowY = Level.ViewHeight / 5 - 90;
					if (GameState.IsHighResolution)
					{
						arrowY = Level.ViewHeight / 8 + 56;
					}
					direction = 3;
				}
				else
				{
					arrowX = Level.ViewWidth / 4;
					arrowY = 3;
					direction = 7;
				}
			}
			Level.ResetClip(painter);
			painter.RenderTextureMasked(Level.ArrowTexture, 1, 1, 10, -94, direction, arrowX, arrowY, RecordKeys.FlagMaskSeven);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Walks the monster list from index 1, so index 0 is never targeted.
	/// </summary>
	public static void PickNextWaypoint()
	{
		Mode = 1;
		if (GameState.Client.IsActive)
		{
			IsVisible = false;
		}
		bool anyHidden = true;
		for (int i = 0; i < Level.Monsters.Size(); i++)
		{
			if (((Monster)Level.Monsters.ItemAt(i)).IsHidden)
			{
				anyHidden = true;
				break;
			}
		}
		for (int j = 1; j < Level.Monsters.Length(); j++)
		{
			// The first hidden monster becomes the target. With state 0, its flag is cleared so
			// the next call moves on; otherwise the loop stops with the flag still set.
			Monster monster = (Monster)Level.Monsters.ElementAt(j);
			if (monster.IsHidden)
			{
				TargetX = monster.PosX;
				TargetY = monster.PosY + 0;
				HasTarget = true;
				if (monster.CurrentState != 0)
				{
					break;
				}
				monster.IsHidden = false;
				return;
			}
			if (!anyHidden)
			{
				if (monster.CurrentState != 0)
				{
					monster.IsHidden = false;
					return;
				}
				monster.IsHidden = false;
			}
		}
	}

	public static void ResetToNearestNode()
	{
		if (GameState.Client.IsActive)
		{
			IsVisible = true;
		}
		if (Level.FindNearestNode() != null)
		{
			TargetX = Level.FindNearestNode().PosX;
			TargetY = Level.FindNearestNode().PosY;
			MoveMode = 1;
			HasTarget = false;
			Mode = ((!GameState.IsHighResolution) ? 1 : 1);
		}
	}

	/// <summary>
	/// The stride is 2 when MoveMode is 0 and -2 otherwise; after 50 idle ticks, cycling starts.
	/// </summary>
	public static void PlayShortAnimation()
	{
		UpdateMovement2();
		int step = ((MoveMode != 0) ? (-2) : 2);
		if (!IsCycling)
		{
			FacingRight = false;
			AnimationTick++;
			if (AnimationTick == 50)
			{
				AnimationTick = 0;
				IsCycling = true;
			}
			return;
		}
		AnimationTick++;
		// Mode 0 moves 2 strides right and 4 up at tick 2, then back at tick 4, which ends the
		// cycle, so the net offset is zero.
		if (Mode == 0)
		{
			if (AnimationTick == 2)
			{
				TargetX += 2 * step;
				TargetY -= 4;
				FacingRight = true;
			}
			if (AnimationTick == 4)
			{
				TargetX -= 2 * step;
				TargetY += 4;
				IsCycling = false;
				FacingRight = false;
				AnimationTick = 0;
			}
			if (AnimationTick > 4)
			{
				IsCycling = false;
			}
		}
		if (Mode != 1)
		{
			return;
		}
		// With stride 2, X runs 4, 2, 4, 2, 0 and Y runs -4, -2, -4, -2, 0 over ticks 2 to 10. The
		// target ends where it started.
		if (AnimationTick == 2)
		{
			if (GameState.IsHighResolution)
			{
				Level.DrawLabel(GameCommandMenu.HintText, TargetX, TargetY + 10, 0, 20, TextRenderer.DefaultFont);
			}
			FacingRight = true;
			TargetX += 2 * step;
			TargetY -= 4;
		}
		if (AnimationTick == 4)
		{
			FacingRight = false;
			TargetX -= step;
			TargetY += 2;
		}
		if (AnimationTick == 6)
		{
			FacingRight = true;
			TargetX += step;
			TargetY -= 2;
		}
		if (AnimationTick == 8)
		{
			FacingRight = false;
			TargetX -= step;
			TargetY += 2;
		}
		if (AnimationTick == 10)
		{
			TargetX -= step;
			TargetY += 2;
			IsCycling = false;
			AnimationTick = 0;
		}
	}

	/// <summary>
	/// Unlike PickNextWaypoint, it aims 2 lower and leaves the hidden flag set, so repeated calls
	/// pick the same monster.
	/// </summary>
	public static void PickWaypointFallback()
	{
		Mode = 1;
		if (GameState.Client.IsActive)
		{
			IsVisible = false;
		}
		bool anyHidden = true;
		for (int i = 0; i < Level.Monsters.Count(); i++)
		{
			if (((Monster)Level.Monsters.At(i)).IsHidden)
			{
				anyHidden = true;
				break;
			}
		}
		for (int j = 1; j < Level.Monsters.Total(); j++)
		{
			Monster monster = (Monster)Level.Monsters.ItemAt(j);
			if (monster.IsHidden)
			{
				TargetX = monster.PosX;
				TargetY = monster.PosY + 2;
				HasTarget = true;
				if (monster.CurrentState != 0)
				{
					break;
				}
				monster.IsHidden = true;
				return;
			}
			if (!anyHidden)
			{
				if (monster.CurrentState != 0)
				{
					monster.IsHidden = false;
					return;
				}
				monster.IsHidden = true;
			}
		}
	}

	/// <summary>
	/// Sets MoveMode and Mode to 0 and hides the pointer while the panel is open.
	/// </summary>
	public static void ResetToHomeNode()
	{
		if (GameState.Client.IsActive)
		{
			IsVisible = false;
		}
		if (Level.FindNearestNode() != null)
		{
			TargetX = Level.FindNearestNode().PosX;
			TargetY = Level.FindNearestNode().PosY;
			MoveMode = 0;
			HasTarget = false;
			Mode = ((!GameState.IsHighResolution) ? 0 : 0);
		}
	}

	/// <summary>
	/// A null current step gives false.
	/// </summary>
	public static bool IsCellEqual(int chapter, int stage)
	{
		if (Player.GetCurrent().Tutorial != null && Player.GetCurrent().Tutorial.Stage == chapter && Player.GetCurrent().Tutorial.Step == stage)
		{
			return true;
		}
		return false;
	}

	public static void LoadWaypoint(int index)
	{
		// Does nothing while the panel is open or when the index is past the last item.
		if (!GameState.Client.IsActive && MenuItem.Registry.ElementCount() - 1 >= index)
		{
			MenuItem item = (MenuItem)MenuItem.Registry.Fetch(index);
			// For PosX 40 and MaxTextWidth 90, TargetX is 70.
			TargetX = item.PosX + item.MaxTextWidth / 3;
			TargetY = item.PosY + 68;
			if (item.IsHovered || !item.IsVisible)
			{
				IsVisible = false;
			}
			else
			{
				IsVisible = false;
			}
			Mode = 1;
			HasTarget = false;
			MoveMode = 1;
			if (!GameState.IsHighResolution)
			{
				IsVisible = false;
			}
		}
	}
}
