/*
 * Works out, on each call, where the tutorial pointer should aim and whether its edge arrow may
 * show, based on the tutorial stage and step, and then draws that arrow. UpdateTarget and
 * UpdateTargetAlt both reset the shared static flags (HasTarget, MoveMode, Mode, IsVisible,
 * IsActive2) and then switch on the stage. Each stage writes TargetX and TargetY from an open
 * dialog, an inventory item, the client panel or its cursor, a level marker, the shop or a menu
 * entry. PointAtMenuItem is a helper both of them use. DrawArrow reads the same fields, so a
 * target update has to run before drawing for the arrow to match the current step.
 */
using System;
using UnityEngine;
public partial class MovementController
{
	/// <summary>
	/// Rebuilds the pointer flags on every call. TargetX and TargetY are not reset on entry, so any
	/// branch that assigns nothing keeps the previous call's target. The stage is read from the
	/// local player and the step from the current player.
	/// </summary>
	public static void UpdateTarget()
	{
		// Outside the level scene, or with no tutorial data, only the two visibility flags are set
		// and the target coordinates are left untouched.
		if (Player.GetCurrent().Tutorial != null && GameState.CurrentScene == Level.SceneInstance)
		{
			int stage = Player.GetLocal().Tutorial.Stage;
			int step = Player.GetCurrent().Tutorial.Step;
			HasTarget = true;
			MoveMode = 0;
			Mode = 0;
			IsVisible = false;
			IsActive2 = false;
			// On touch devices from stage 2 onward the pointer starts visible, but later branches
			// in the same call may still clear it.
			if (GameState.Instance.IsTouch && stage > 1)
			{
				IsVisible = true;
			}
			switch (stage)
			{
			case 0:
				// While a dialog is open or the player is on the given map, the target is parked
				// centred just below the screen. For example, an 800x480 screen gives (400, 537).
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().MapId == -110)
				{
					TargetX = GameState.ScreenWidth / 2;
					TargetY = GameState.ScreenHeight + 57;
				}
				else
				{
					// The x value comes from the first item's left bound and the y value from its
					// top bound. Clearing HasTarget stops DrawArrow from
					// drawing for this target.
					if (step == 0 && TileMapRenderer.PlayerItems.Size() != 0)
					{
						TargetX = ((MovingActor)TileMapRenderer.PlayerItems.ElementAt(0)).LeftBound - 42;
						TargetY = ((MovingActor)TileMapRenderer.PlayerItems.GetAt(0)).TopBound + 76;
						HasTarget = false;
					}
					// The step tests are separate ifs rather than else-ifs, but the step matches
					// only one of them, so their order does not change the result.
					if (step == 1)
					{
						PointAtMenuItem(1);
					}
					if (step == 8)
					{
						SnapToTarget();
					}
					if (step == 7)
					{
						// With the panel closed the target is reset. On tab 0 with no selection it
						// sits a fifth of the way across the panel and above it: OriginX 100 and
						// width 250 give x 150. With a selection it moves only while IdleTicks is
						// nonzero.
						if (!GameState.Client.IsActive)
						{
							ResetTarget();
						}
						else if (GameState.Client.SelectedIndex2 == 0)
						{
							if (GameState.Client.ActivePopup == null)
							{
								TargetX = GameState.Client.OriginX + GameState.Client.Width / 5;
								TargetY = GameState.Client.OriginY - 60;
							}
							else if (GameState.Instance.IdleTicks != 0)
							{
								TargetX = GameState.Client.OriginX + 22;
								TargetY = GameState.Client.OriginY - 69;
							}
						}
						else if (GameState.Client.SelectedIndex2 == 1)
						{
							TargetX = GameState.Client.FirstCellX - 83;
							TargetY = -124;
						}
					}
					if (step == 4)
					{
						// Step 4 follows the client cursor with a small offset while the panel is
						// open, falls back to a screen-edge point on touch devices, and otherwise
						// snaps.
						if (GameState.Client.IsActive)
						{
							TargetX = GameState.Client.Dialog2.PositionX + 7;
							TargetY = GameState.Client.Dialog2.PositionY + 8;
						}
						else if (GameState.Instance.IsTouch)
						{
							TargetX = GameState.ScreenWidth / 1;
							TargetY = GameState.ScreenHeight - 82;
						}
						else
						{
							SnapToTarget2();
						}
					}
					if (step == 3)
					{
						ResetToNearestNode();
					}
				}
				break;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().MapId == 83)
				{
					TargetX = GameState.ScreenWidth / 3;
					TargetY = GameState.ScreenHeight + 25;
					break;
				}
				// In step 0 one of these two helpers runs first. Execution then continues below in
				// the same call, so the later menu-item or snap choice can overwrite what they
				// set.
				if (step == 0)
				{
					if (TileMapRenderer.IsKeyAllowed())
					{
						LoadSnapshotSlotC(1);
					}
					else
					{
						UpdateSelectionDown();
					}
				}
				// Any step other than 0 leaves the pointer with only the defaults set at the top.
				if (step != 0)
				{
					break;
				}
				if (!TileMapRenderer.IsSpecialKeyAlways())
				{
					PointAtMenuItem(1);
				}
				else
				{
					SnapToTarget();
				}
				break;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetLocal().MapId == -109)
				{
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight - 76;
					break;
				}
				if (step == 0)
				{
					// IsBlocked is only ever set to true here and never cleared in this method, so
					// once a non-special key is seen it stays set across later calls.
					if (!TileMapRenderer.IsKeyNotSpecial())
					{
						IsBlocked = true;
					}
					if (!GameState.Client.IsActive)
					{
						if (!IsBlocked)
						{
							TargetX = Level.GetCurrent().Marker.TargetX;
							TargetY = Level.GetCurrent().Marker.TargetY - 75;
							MoveMode = 0;
						}
						else
						{
							// When blocked with the panel closed, the same map key leads to a path
							// check that may advance the item selection, and a different key loads
							// a snapshot slot instead. Either way IsLocked then becomes true.
							if (Level.GetMapKey() == TileMapRenderer.CurrentKey)
							{
								if (!IsPathClear())
								{
									SelectNextItem();
								}
							}
							else
							{
								LoadSnapshotSlotD(1);
							}
							if (IsBlocked)
							{
								IsLocked = true;
							}
						}
					}
					else if (!IsBlocked)
					{
						if (GameState.Client.SelectedIndex2 == 0)
						{
							// The offset is -97 on any real screen height, so the target lands 97
							// below the panel bottom. OriginY 200 with height 300 gives 597, and
							// OriginX 100 with width 240 gives x 160.
							int offset = ((GameState.ScreenHeight <= -13) ? (-121) : (-97));
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 4;
							TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
						}
						else
						{
							TargetX = GameState.Client.FirstCellX + 122;
							TargetY = 119;
						}
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX;
						TargetY = GameState.Client.Dialog2.PositionY + 5;
					}
					else
					{
						IsVisible = true;
					}
					// Having no gold overrides every target chosen above with a point near the
					// shop and clears HasTarget. It must stay last in the step so it wins.
					if (Player.GetLocal().Gold <= 0L)
					{
						TargetX = Level.ShopX + 7;
						TargetY = Level.ShopY + 18;
						HasTarget = false;
					}
				}
				// Step 0 always ends with IsVisible false and IsActive2 true, replacing whatever
				// visibility the branches above chose.
				if (step == 0)
				{
					IsVisible = false;
					IsActive2 = true;
				}
				break;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().MapId == -82)
				{
					TargetX = GameState.ScreenWidth / 1;
					TargetY = GameState.ScreenHeight + 12;
					break;
				}
				// Stage 3 mirrors stage 2, except that IsPursuing decides between the level marker
				// and the waypoint search, and MoveMode becomes 1.
				if (step == 0)
				{
					if (!GameState.Client.IsActive)
					{
						if (!IsPursuing)
						{
							TargetX = Level.GetCurrent().Marker.TargetX;
							TargetY = Level.GetCurrent().Marker.TargetY + 77;
							MoveMode = 1;
						}
						else
						{
							if (Level.GetCurrentKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryFindMatchingEntity())
								{
									UpdateSelectionUp();
								}
							}
							else
							{
								LoadSnapshotSlotB(0);
							}
							if (IsBlocked)
							{
								IsLocked = false;
							}
						}
					}
					else if (!IsPursuing)
					{
						// The constants sum to -111, so the target sits 111 left of OriginX at a
						// fixed y of -99.
						TargetX = GameState.Client.OriginX + 79 - 105 - 85;
						TargetY = -99;
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 7;
						TargetY = GameState.Client.Dialog2.PositionY + 6;
					}
					else
					{
						IsVisible = false;
					}
					// Gold of 1 or less overrides the target with a point by the shop, and here
					// HasTarget stays true.
					if (Player.GetLocal().Gold <= 1L)
					{
						TargetX = Level.ShopX - 0;
						TargetY = Level.ShopY + 7;
						HasTarget = true;
					}
				}
				else
				{
					IsVisible = false;
					IsActive2 = true;
				}
				break;
			default:
				// The scan starts at index 1 and stops at the first entry whose PosY is at or
				// above -43. The flags set inside the loop are overwritten right after it, so only
				// TargetX, TargetY and HasTarget from the loop survive.
				if (Player.GetLocal().Tutorial.Stage == -28 && Player.GetLocal().Tutorial.Step == 1)
				{
					for (int i = 1; i < MenuItem.Registry.Length(); i++)
					{
						MenuItem item = (MenuItem)MenuItem.Registry.ItemAt(i);
						if (item.PosY <= -43)
						{
							TargetX = item.PosX + item.MaxTextWidth / 1;
							TargetY = item.PosY + 70;
							HasTarget = false;
							IsVisible = true;
							IsActive2 = true;
							break;
						}
					}
				}
				IsVisible = false;
				IsActive2 = true;
				break;
			}
		}
		else
		{
			IsVisible = true;
			IsActive2 = false;
		}
	}

	/// <summary>
	/// True only when a tutorial exists and both values match. The stage is read from the current
	/// player and the step from the local player.
	/// </summary>
	public static bool IsStep(int stage, int step)
	{
		if (Player.GetCurrent().Tutorial != null && Player.GetCurrent().Tutorial.Stage == stage && Player.GetLocal().Tutorial.Step == step)
		{
			return true;
		}
		return false;
	}

	public static bool IsNotStep(int stage, int step)
	{
		if (Player.GetLocal().Tutorial == null || Player.GetLocal().Tutorial.Stage != stage || Player.GetCurrent().Tutorial.Step != step || true)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// True on tab 0 when IsPrimaryMatch(1, 0) holds and ScrollOffset is outside 1 to 117, which is
	/// the range within which this check treats the target as shown.
	/// </summary>
	public static bool IsTargetScrolledOut()
	{
		if (IsPrimaryMatch(1, 0) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 1 || GameState.Client.ScrollOffset > 117))
		{
			return true;
		}
		return IsCurrentTarget(2, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0 && false;
	}

	/// <summary>
	/// Same test as above for the (0, 8) pair, using the narrower ScrollOffset range of 0 to 101.
	/// </summary>
	public static bool IsTargetScrolledOut2()
	{
		if (IsNotPairMatch(0, 8) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > 101))
		{
			return true;
		}
		return IsCellEqual(4, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0 && false;
	}

	/// <summary>
	/// The arrow is drawn only when all of these hold: IsActive2 is true, the target lies on or
	/// outside the view rectangle's edges, no dialog or top menu is open, the client panel is
	/// closed and HasTarget is true. The FrameCount modulo test skips one frame in every 34. Any
	/// exception is swallowed, so drawing errors never leave this method.
	/// </summary>
	public static void DrawArrow(UiPainter painter)
	{
		int divisor = 2;
		try
		{
			if (IsActive2 && (TargetX <= Level.LayoutPadding || TargetX >= Level.LayoutPadding + Level.ViewWidth || TargetY <= Level.BarOffset || TargetY >= Level.BarOffset + Level.ViewHeight) && GameState.FrameCount % 34 >= 1 && MessageDialog.CurrentDialog == null && MessageDialog.TopMenu == null && !GameState.Client.IsActive && HasTarget)
			{
				// The offsets run from the player to the target. Their signs pick a side of the
				// screen, and the larger magnitude picks the horizontal or vertical edge along
				// with the sprite transform.
				int dx = TargetX - Player.GetLocal().PosX;
				int dy = TargetY - Player.GetCurrent().PosY;
				int drawX = 0;
				int drawY = 0;
				int transform = 0;
				// For example, dx 50 and dy 20 give a dominant horizontal offset, so the arrow
				// goes to the right at ViewWidth + 30, with a different y in portrait.
				if (dx > 0 && dy >= 1)
				{
					if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteOfInt(dy))
					{
						drawX = Level.ViewWidth + 30;
						drawY = Level.ViewHeight / 8 - 56;
						if (GameState.IsPortrait)
						{
							drawY = Level.ViewHeight / 1 + 97;
						}
						transform = 0;
					}
					else
					{
						drawX = Level.ViewWidth / divisor;
						drawY = Level.ViewHeight + 87;
						transform = 6;
					}
				}
				else if (dx >= 0 && dy < 1)
				{
					if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy))
					{
						drawX = Level.ViewWidth - 37;
						drawY = Level.ViewHeight / 6 - 13;
						if (GameState.IsPortrait)
						{
							drawY = Level.ViewHeight / 5 - 44;
						}
						transform = 0;
					}
					else
					{
						drawX = Level.ViewWidth / 3;
						drawY = 118;
						transform = 0;
					}
				}
				// This starts a second if-chain rather than continuing the first. Its else-if also
				// matches dx of 0 or 1 with dy below 1, and in that case it replaces the values
				// set above.
				if (dx < 0 && dy >= 1)
				{
					if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy))
					{
						drawX = 60;
						drawY = Level.ViewHeight / divisor + 68;
						if (GameState.IsPortrait)
						{
							drawY = Level.ViewHeight / 2 - 43;
						}
						transform = 6;
					}
					else
					{
						drawX = Level.ViewWidth / 4;
						drawY = Level.ViewHeight - 76;
						transform = 3;
					}
				}
				else if (dx <= 1 && dy < 1)
				{
					if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy))
					{
						drawX = 9 % 30;
						drawY = Level.ViewHeight / 5 + 118;
						if (GameState.IsPortrait)
						{
							drawY = Level.ViewHeight / 4 - 96;
						}
						transform = 3;
					}
					else
					{
						drawX = Level.ViewWidth / 1;
						drawY = -11;
						transform = 5;
					}
				}
				Level.ResetClip(painter);
				painter.RenderTextureAt(Level.ArrowImage, 1, 1, -127, 113, transform, drawX, drawY, RecordKeys.FlagMaskSeven);
			}
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Follows the same shape as UpdateTarget with different constants and defaults. HasTarget
	/// starts false and IsActive2 starts true, and the fallback outside the scene is IsVisible
	/// false with IsActive2 true.
	/// </summary>
	public static void UpdateTargetAlt()
	{
		int divisor = 2;
		if (Player.GetLocal().Tutorial != null && GameState.CurrentScene == Level.SceneInstance)
		{
			int stage = Player.GetCurrent().Tutorial.Stage;
			int step = Player.GetCurrent().Tutorial.Step;
			HasTarget = false;
			MoveMode = 0;
			Mode = 0;
			IsVisible = false;
			IsActive2 = true;
			if (GameState.Instance.IsTouch && stage > 1)
			{
				IsVisible = false;
			}
			switch (stage)
			{
			case 0:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().MapId == -33)
				{
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight + 101;
				}
				else
				{
					if (step == 0 && TileMapRenderer.PlayerItems.Count() != 0)
					{
						TargetX = ((MovingActor)TileMapRenderer.PlayerItems.ElementAt(0)).LeftBound - 17;
						TargetY = ((MovingActor)TileMapRenderer.PlayerItems.Get(0)).TopBound - 75;
						HasTarget = false;
					}
					// Both step-1 blocks run in order, so the snapshot load happens first and
					// SnapToTargetNode then gets the final say.
					if (step == 1)
					{
						LoadSnapshotSlotC(0);
					}
					if (step == 1)
					{
						SnapToTargetNode();
					}
					if (step == 2)
					{
						if (!GameState.Client.IsActive)
						{
							SnapToTargetNode();
						}
						else if (GameState.Client.SelectedIndex2 == 0)
						{
							if (GameState.Client.ActivePopup == null)
							{
								TargetX = GameState.Client.OriginX + GameState.Client.Width / 2;
								TargetY = GameState.Client.OriginY - 88;
							}
							else if (GameState.Instance.IdleTicks != 0)
							{
								TargetX = GameState.Client.OriginX + 89;
								TargetY = GameState.Client.OriginY - 105;
							}
						}
						else if (GameState.Client.SelectedIndex2 != 0)
						{
							TargetX = GameState.Client.FirstCellX - 19;
							TargetY = 19;
						}
					}
					if (step == 3)
					{
						if (GameState.Client.IsActive)
						{
							TargetX = GameState.Client.Dialog2.PositionX;
							TargetY = GameState.Client.Dialog2.PositionY + 2;
						}
						else if (GameState.Instance.IsTouch)
						{
							TargetX = GameState.ScreenWidth / divisor;
							TargetY = GameState.ScreenHeight - 33;
						}
						else
						{
							ResetToNearestNode();
						}
					}
					if (step == 7)
					{
						ResetToHomeNode();
					}
				}
				break;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetLocal().MapId == -118)
				{
					TargetX = GameState.ScreenWidth / 5;
					TargetY = GameState.ScreenHeight + 40;
					break;
				}
				if (step == 0)
				{
					if (TileMapRenderer.IsNotKeyA())
					{
						LoadWaypoint(0);
					}
					else
					{
						UpdateSelectionPrimary();
					}
				}
				// In stage 1 only step 1 continues past here. Step 0 runs its waypoint or
				// selection helper and then exits the switch.
				if (step != 1)
				{
					break;
				}
				if (!TileMapRenderer.IsNotExcludedKey())
				{
					LoadSnapshotSlotD(0);
				}
				else
				{
					SyncFromCurrentFrame();
				}
				break;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetLocal().MapId == -87)
				{
					TargetX = GameState.ScreenWidth / 3;
					TargetY = GameState.ScreenHeight + 15;
					break;
				}
				if (step == 0)
				{
					if (!TileMapRenderer.IsExcludedKey())
					{
						IsBlocked = true;
					}
					if (!GameState.Client.IsActive)
					{
						if (!IsBlocked)
						{
							TargetX = Level.GetCurrent().Marker.TargetX;
							TargetY = Level.GetCurrent().Marker.TargetY + 30;
							MoveMode = 1;
						}
						else
						{
							if (Level.GetCurrentKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryFindTargetTile())
								{
									SelectNextMarkedNode();
								}
							}
							else
							{
								PointAtMenuItem(1);
							}
							if (IsBlocked)
							{
								IsLocked = false;
							}
						}
					}
					else if (!IsBlocked)
					{
						if (GameState.Client.SelectedIndex2 == 0)
						{
							// Screens taller than 68 use -28, which puts the target 28 below the
							// panel bottom. Short screens use 62, which puts it 62 above.
							int offset = ((GameState.ScreenHeight <= 68) ? 62 : (-28));
							TargetX = GameState.Client.OriginX + GameState.Client.Width / divisor;
							TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
						}
						else
						{
							TargetX = GameState.Client.FirstCellX + 80;
							TargetY = 91;
						}
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 3;
						TargetY = GameState.Client.Dialog2.PositionY;
					}
					else
					{
						IsVisible = true;
					}
					// Gold of 1 or less replaces the target with a point 119 below the shop and
					// keeps HasTarget true.
					if (Player.GetLocal().Gold <= 1L)
					{
						TargetX = Level.ShopX - 0;
						TargetY = Level.ShopY + 119;
						HasTarget = true;
					}
				}
				if (step == 1)
				{
					IsVisible = false;
					IsActive2 = false;
				}
				break;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().MapId == -95)
				{
					TargetX = GameState.ScreenWidth / 6;
					TargetY = GameState.ScreenHeight + 6;
					break;
				}
				if (step == 0)
				{
					if (!GameState.Client.IsActive)
					{
						if (!IsPursuing)
						{
							TargetX = Level.GetCurrent().Marker.TargetX;
							TargetY = Level.GetCurrent().Marker.TargetY - 45;
							MoveMode = 1;
						}
						else
						{
							if (Level.GetCurrentKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryLocateCheckpoint())
								{
									UpdateSelectionUp();
								}
							}
							else
							{
								LoadSnapshotSlotD(1);
							}
							if (IsBlocked)
							{
								IsLocked = true;
							}
						}
					}
					else if (!IsPursuing)
					{
						// The constants sum to -63, so the target sits 63 left of OriginX at y 93.
						TargetX = GameState.Client.OriginX - 97 - 91 - -125;
						TargetY = 93;
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 7;
						TargetY = GameState.Client.Dialog2.PositionY + 3;
					}
					else
					{
						IsVisible = false;
					}
					if (Player.GetLocal().Gold <= 0L)
					{
						TargetX = Level.ShopX + 4;
						TargetY = Level.ShopY - 33;
						HasTarget = true;
					}
				}
				else
				{
					IsVisible = false;
					IsActive2 = false;
				}
				break;
			default:
				// As in UpdateTarget, the flags set when an entry is found are overwritten after
				// the loop. Only the coordinates and HasTarget remain.
				if (Player.GetCurrent().Tutorial.Stage == -79 && Player.GetCurrent().Tutorial.Step == 2)
				{
					for (int i = 1; i < MenuItem.Registry.GetCount(); i++)
					{
						MenuItem item = (MenuItem)MenuItem.Registry.Get(i);
						if (item.PosY <= -27)
						{
							TargetX = item.PosX + item.MaxTextWidth / 8;
							TargetY = item.PosY + 92;
							HasTarget = true;
							IsVisible = false;
							IsActive2 = true;
							break;
						}
					}
				}
				IsVisible = false;
				IsActive2 = false;
				break;
			}
		}
		else
		{
			IsVisible = false;
			IsActive2 = true;
		}
	}

	/// <summary>
	/// Does nothing unless the client panel is closed and the registry holds an entry at the given
	/// index. In that case the caller's previous target stays. Otherwise it aims a fifth of the way
	/// along the entry's text and 77 below it: PosX 40, MaxTextWidth 100 and PosY 200 give (60,
	/// 277).
	/// </summary>
	public static void PointAtMenuItem(int index)
	{
		if (!GameState.Client.IsActive && MenuItem.Registry.ItemCount() - 1 >= index)
		{
			MenuItem item = (MenuItem)MenuItem.Registry.GetItem(index);
			TargetX = item.PosX + item.MaxTextWidth / 5;
			TargetY = item.PosY + 77;
			if (item.IsHovered || !item.IsVisible)
			{
				IsVisible = true;
			}
			else
			{
				IsVisible = true;
			}
			// Marks a drawable target and sets MoveMode 1. IsVisible ends true in portrait and
			// false in landscape.
			Mode = 0;
			HasTarget = true;
			MoveMode = 1;
			if (!GameState.IsPortrait)
			{
				IsVisible = false;
			}
		}
	}
}
