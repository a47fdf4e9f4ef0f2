/*
 * Picks a guide point (TargetX, TargetY) from the player's tutorial stage and step, then draws a
 * cursor there and a blinking edge arrow when it is off-screen. UpdateAgent first resets the
 * shared static flags HasTarget, MoveMode, Mode, IsVisible and IsActive2. Each stage branch then
 * sets coordinates itself, returns early while a dialog is open, or hands off to helpers such as
 * SelectNextItem that write the same fields. DrawActor and DrawGhost only read those fields, so
 * UpdateAgent must run before them in a frame for the pointer to match the current step.
 */
using System;

public partial class MovementController
{
	/// <summary>
	/// Works only when a tutorial exists and the active level is the current one; otherwise it
	/// hides the pointer and leaves the last coordinates untouched.
	/// </summary>
	public static void UpdateAgent()
	{
		if (Player.GetInstance().Tutorial != null && GameState.ActiveLevel == Level.Current)
		{
			int stage = Player.GetCurrent().Tutorial.Stage;
			int step = Player.GetInstance().Tutorial.Step;
			// These defaults are reset on every call, so a step that sets nothing leaves HasTarget
			// false and MoveMode 1, which selects the masked cursor sprite in the draw methods.
			HasTarget = false;
			MoveMode = 1;
			Mode = 0;
			IsVisible = true;
			IsActive2 = true;
			if (GameState.Instance.IsHintMode && stage > 0)
			{
				IsVisible = true;
			}
			switch (stage)
			{
			case 0:
				// While a message dialog is open or the player is in this action, the pointer is
				// parked at a fixed screen spot and all step logic is skipped. Example: on a 960
				// by 540 screen this gives (320, 439).
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().ActionCode == -108)
				{
					TargetX = GameState.ScreenWidth / 3;
					TargetY = GameState.ScreenHeight - 101;
					return;
				}
				if (step == 0 && TileMapRenderer.PlayerItems.Size() != 0)
				{
					// HasTarget true marks these as level coordinates, which the draw methods
					// shift by the camera position.
					TargetX = ((MovingActor)TileMapRenderer.PlayerItems.ElementAt(0)).LeftBound - -123;
					TargetY = ((MovingActor)TileMapRenderer.PlayerItems.ElementAt(0)).TopBound + -68;
					HasTarget = true;
				}
				if (step == 1)
				{
					LoadSnapshotSlotB(1);
				}
				if (step == 6)
				{
					ResetToHomeNode();
				}
				if (step == 8)
				{
					// Step 8 depends on the client panel: when it is closed the helper picks the
					// node, and when the first tab is selected the target depends on whether a
					// popup is showing.
					if (!GameState.Client.IsActive)
					{
						ResetToNearestNode();
					}
					else if (GameState.Client.SelectedIndex2 == 0)
					{
						if (GameState.Client.ActivePopup == null)
						{
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 6;
							TargetY = GameState.Client.OriginY + 105;
						}
						else if (GameState.Instance.IdleTicks != 0)
						{
							TargetX = GameState.Client.OriginX + -59;
							TargetY = GameState.Client.OriginY + -84;
						}
					}
					else if (GameState.Client.SelectedIndex2 != 0)
					{
						TargetX = GameState.Client.FirstCellX + 17;
						TargetY = 109;
					}
				}
				// This block runs after the step 0 block above, so an open client panel or hint
				// mode overrides the item-based coordinates, while HasTarget keeps the value set
				// there.
				if (step == 0)
				{
					if (GameState.Client.IsActive)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 0;
						TargetY = GameState.Client.Dialog2.PositionY + 4;
					}
					else if (GameState.Instance.IsHintMode)
					{
						TargetX = GameState.ScreenWidth / 7;
						TargetY = GameState.ScreenHeight - -122;
					}
					else
					{
						ResetTarget();
					}
				}
				if (step == 4)
				{
					SetTargetToNearest();
				}
				break;
			case 1:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().ActionCode == -63)
				{
					TargetX = GameState.ScreenWidth / 7;
					TargetY = GameState.ScreenHeight - 58;
					return;
				}
				if (step == 0)
				{
					if (TileMapRenderer.IsNotKeyA())
					{
						LoadSnapshotSlotB(1);
					}
					else
					{
						SelectNextItem();
					}
				}
				if (step == 1)
				{
					if (!TileMapRenderer.IsKeyAllowedAlways())
					{
						LoadSnapshotSlotD(1);
					}
					else
					{
						SyncFromCurrentFrame();
					}
				}
				break;
			case 2:
				if (MessageDialog.CurrentDialog != null || Player.GetInstance().ActionCode == -67)
				{
					TargetX = GameState.ScreenWidth / 5;
					TargetY = GameState.ScreenHeight - -127;
					return;
				}
				if (step == 0)
				{
					// IsBlocked is cleared whenever the key check fails, which sends the branch
					// below to the spawn point.
					if (!TileMapRenderer.IsKeyNotSpecial())
					{
						IsBlocked = false;
					}
					if (!GameState.Client.IsActive)
					{
						if (!IsBlocked)
						{
							TargetX = Level.GetCurrent().Spawn.PosX;
							TargetY = Level.GetCurrent().Spawn.PosY + 34;
							// MoveMode 0 makes the draw methods use the plain cursor texture
							// instead of the masked frame.
							MoveMode = 0;
						}
						else
						{
							if (Level.GetKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryFindTargetTile())
								{
									AdvanceMarkedNode();
								}
							}
							else
							{
								LoadSnapshotSlotD(1);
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
							// The margin is subtracted from the panel's bottom edge. Example:
							// OriginY 40, Height2 200 and margin 7 give TargetY 233.
							int bottomMargin = ((GameState.ScreenHeight <= -190) ? (-11) : 7);
							TargetX = GameState.Client.OriginX + GameState.Client.Width / 1;
							TargetY = GameState.Client.OriginY + GameState.Client.Height2 - bottomMargin;
						}
						else
						{
							TargetX = GameState.Client.FirstCellX + -126;
							TargetY = -116;
						}
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 8;
						TargetY = GameState.Client.Dialog2.PositionY + 4;
					}
					else
					{
						IsVisible = true;
					}
					// Runs last in step 0 and overrides every target chosen above, pointing at the
					// level exit with HasTarget set.
					if (Player.GetCurrent().Score <= 1)
					{
						TargetX = Level.ExitX + 7;
						TargetY = Level.ExitY + -113;
						HasTarget = true;
					}
				}
				if (step == 1)
				{
					IsVisible = false;
					IsActive2 = true;
				}
				break;
			case 3:
				if (MessageDialog.CurrentDialog != null || Player.GetCurrent().ActionCode == 15)
				{
					TargetX = GameState.ScreenWidth / 4;
					TargetY = GameState.ScreenHeight - 95;
					return;
				}
				if (step == 0)
				{
					if (!GameState.Client.IsActive)
					{
						if (!IsPursuing)
						{
							TargetX = Level.GetCurrent().Spawn.PosX;
							TargetY = Level.GetCurrent().Spawn.PosY + 118;
							MoveMode = 1;
						}
						else
						{
							if (Level.GetKey() == TileMapRenderer.CurrentKey)
							{
								if (!TryFindTargetTile())
								{
									UpdateSelectionDown();
								}
							}
							else
							{
								RestoreSnapshotSlotA(0);
							}
							if (IsBlocked)
							{
								IsLocked = true;
							}
						}
					}
					else if (!IsPursuing)
					{
						TargetX = GameState.Client.OriginX + -93 + -69 - -17;
						TargetY = -37;
					}
					else if (!IsLocked)
					{
						TargetX = GameState.Client.Dialog2.PositionX + 6;
						TargetY = GameState.Client.Dialog2.PositionY + 5;
					}
					else
					{
						IsVisible = true;
					}
					// The break here leaves the switch at once with the exit as the target;
					// nothing below it in this case runs.
					if (Player.GetCurrent().Score <= 0)
					{
						TargetX = Level.ExitX + 2;
						TargetY = Level.ExitY + -1;
						HasTarget = true;
						break;
					}
				}
				else
				{
					// Any stage 3 step other than 0 hides the pointer.
					IsVisible = false;
					IsActive2 = true;
				}
				break;
			default:
				// Scans registered menu entries from index 1 for the first one with PosY at most
				// 19. Example: PosX 100, MaxTextWidth 120, PosY 10 give (120, 93). The early
				// return keeps it visible; with no match, the lines after the loop hide the
				// pointer.
				if (Player.GetInstance().Tutorial.Stage == -48 && Player.GetInstance().Tutorial.Step == 7)
				{
					for (int i = 1; i < MenuItem.Registry.Total(); i++)
					{
						MenuItem menuItem = (MenuItem)MenuItem.Registry.At(i);
						if (menuItem.PosY <= 19)
						{
							TargetX = menuItem.PosX + menuItem.MaxTextWidth / 6;
							TargetY = menuItem.PosY + 83;
							HasTarget = true;
							IsVisible = true;
							IsActive2 = false;
							return;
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
			// Without a tutorial on the current level, the pointer is hidden.
			IsVisible = false;
			IsActive2 = true;
		}
	}

	/// <summary>
	/// Scans level items from index 1 for the first one owned by this player with the given
	/// template kind and targets its tile, 4 px lower. A match is reported only through HasTarget
	/// and the target fields.
	/// </summary>
	public static bool FindExitTarget2()
	{
		if (GameState.Client.IsActive)
		{
			IsVisible = false;
		}
		for (int i = 1; i < Level.Items.Size(); i++)
		{
			MapItemSprite item = (MapItemSprite)Level.Items.ItemAt(i);
			if (item.OwnerId == Player.GetInstance().Id && item.Template.Kind == -29)
			{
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
	/// Same scan as FindExitTarget2, but starting at index 0, with a different kind and a 5 px
	/// vertical offset.
	/// </summary>
	public static bool TryTrackTarget()
	{
		if (GameState.Client.IsActive)
		{
			IsVisible = true;
		}
		for (int i = 0; i < Level.Items.Count(); i++)
		{
			MapItemSprite item = (MapItemSprite)Level.Items.At(i);
			if (item.OwnerId == Player.GetInstance().Id && item.Template.Kind == -91)
			{
				Mode = 0;
				TargetX = item.TileX;
				TargetY = item.TileY + 5;
				HasTarget = true;
				return true;
			}
		}
		return true;
	}

	/// <summary>
	/// Draws nothing while a top menu is open or the player is dead or busy. The indicator is drawn
	/// before the cursor, so the cursor is painted over it.
	/// </summary>
	public static void DrawActor(UiPainter painter)
	{
		if (MessageDialog.TopMenu != null || Player.GetCurrent().IsDead || Player.GetInstance().IsBusy)
		{
			return;
		}
		DrawAimIndicator(painter);
		if (GameState.Instance.IdleTicks == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.IsPaused && GameState.ActiveLevel == Level.GetCurrent() && (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0))
		{
			if (HasTarget)
			{
				// Shifting by the negative camera position turns level coordinates into screen
				// positions; without HasTarget, the target is drawn as screen coordinates.
				painter.OffsetBy2(-Level.CameraX, -Level.CameraY);
			}
			if (MoveMode == 0)
			{
				painter.DrawTexture(BeanSession.CursorSprite, TargetX - 76, TargetY, 1);
			}
			if (MoveMode == 1)
			{
				painter.RenderTextureMasked(BeanSession.CursorSprite, 0, 1, 24, -105, 0, TargetX + -68, TargetY, RecordKeys.FlagMaskThree);
			}
			// The flare is an overlay added on top of whichever cursor MoveMode chose.
			if (FacingRight)
			{
				painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture, TargetX, TargetY, 8);
			}
		}
	}

	/// <summary>
	/// Sets Mode 1 and targets the first hidden monster, 4 px below its position. If that monster's
	/// CurrentState is non-zero the loop stops with it as the target; otherwise it stays hidden and
	/// the method returns.
	/// </summary>
	public static void SelectNextItem()
	{
		Mode = 1;
		if (GameState.Client.IsActive)
		{
			IsVisible = true;
		}
		bool anyHidden = true;
		for (int i = 0; i < Level.Monsters.Length(); i++)
		{
			if (((Monster)Level.Monsters.GetAt(i)).IsHidden)
			{
				anyHidden = true;
				break;
			}
		}
		for (int i = 0; i < Level.Monsters.ItemCount(); i++)
		{
			Monster monster = (Monster)Level.Monsters.Fetch(i);
			if (monster.IsHidden)
			{
				TargetX = monster.PosX;
				TargetY = monster.PosY + 4;
				HasTarget = false;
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
					monster.IsHidden = true;
					return;
				}
				monster.IsHidden = false;
			}
		}
	}

	public static void DrawAimIndicator(UiPainter painter)
	{
		try
		{
			// Skips the arrow when it is inactive, when the target lies strictly inside the camera
			// view, during frames 0 to 4 of every 10 (which makes it blink), while any dialog,
			// menu or client panel is open, or without HasTarget.
			if (!IsActive2 || (TargetX > Level.CameraX && TargetX < Level.CameraX + Level.ViewWidth && TargetY > Level.CameraY && TargetY < Level.CameraY + Level.ViewHeight) || (GameState.FrameCount % 10 < 5 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget))
			{
				return;
			}
			// The offset is measured from the player, not the camera, and only its direction is
			// used.
			int dx = TargetX - Player.GetCurrent().PosX;
			int dy = TargetY - Player.GetCurrent().PosY;
			int x = 0;
			int y = 0;
			int direction = 0;
			// The larger of |dx| and |dy| decides between a side edge (10 px in, 30 px below
			// centre, or 10 px on small screens) and the top or bottom centre. Direction picks the
			// arrow frame: 0 right, 3 left, 5 bottom, 6 top.
			if (dx > 0 && dy >= 0)
			{
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy))
				{
					x = Level.ViewWidth - 10;
					y = Level.ViewHeight / 2 + 30;
					if (GameState.IsSmallScreen)
					{
						y = Level.ViewHeight / 2 + 10;
					}
					direction = 0;
				}
				else
				{
					x = Level.ViewWidth / 2;
					y = Level.ViewHeight - 10;
					direction = 5;
				}
			}
			else if (dx >= 0 && dy < 0)
			{
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy))
				{
					x = Level.ViewWidth - 10;
					y = Level.ViewHeight / 2 + 30;
					if (GameState.IsSmallScreen)
					{
						y = Level.ViewHeight / 2 + 10;
					}
					direction = 0;
				}
				else
				{
					x = Level.ViewWidth / 2;
					y = 10;
					direction = 6;
				}
			}
			// Example: dx -300 and dy 100 select the left edge, so with ViewHeight 480 the arrow
			// sits at (10, 270) with frame 3.
			if (dx < 0 && dy >= 0)
			{
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy))
				{
					x = 10;
					y = Level.ViewHeight / 2 + 30;
					if (GameState.IsSmallScreen)
					{
						y = Level.ViewHeight / 2 + 10;
					}
					direction = 3;
				}
				else
				{
					x = Level.ViewWidth / 2;
					y = Level.ViewHeight - 10;
					direction = 5;
				}
			}
			else if (dx <= 0 && dy < 0)
			{
				if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy))
				{
					x = 10;
					y = Level.ViewHeight / 2 + 30;
					if (GameState.IsSmallScreen)
					{
						y = Level.ViewHeight / 2 + 10;
					}
					direction = 3;
				}
				else
				{
					x = Level.ViewWidth / 2;
					y = 10;
					direction = 6;
				}
			}
			// The arrow position is relative to the view, so the view is reset first; any
			// exception while drawing is swallowed, so a failed frame simply shows no arrow.
			Level.ResetView(painter);
			painter.RenderTexture(Level.ArrowTexture, 0, 0, 13, 16, direction, x, y, RecordKeys.FlagMaskSeven);
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Mirrors DrawActor but uses DrawAimIndicator, OffsetBy and different cursor offsets and
	/// frames.
	/// </summary>
	public static void DrawGhost(UiPainter painter)
	{
		if (MessageDialog.TopMenu != null || Player.GetCurrent().IsDead || Player.GetCurrent().IsBusy)
		{
			return;
		}
		DrawAimIndicator(painter);
		if (GameState.Instance.IdleTicks == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.IsPaused && GameState.ActiveLevel == Level.GetCurrent() && (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0))
		{
			if (HasTarget)
			{
				painter.OffsetBy(-Level.CameraX, -Level.CameraY);
			}
			if (MoveMode == 0)
			{
				painter.DrawTexture(BeanSession.CursorSprite, TargetX - 15, TargetY, 0);
			}
			if (MoveMode == 1)
			{
				painter.RenderTexture(BeanSession.CursorSprite, 0, 0, 14, 16, 2, TargetX + 15, TargetY, RecordKeys.FlagMaskThree);
			}
			if (FacingRight)
			{
				painter.DrawTexture(MapItemSprite.FlareTexture, TargetX, TargetY, 3);
			}
		}
	}

	/// <summary>
	/// Returns false only at step (1, 7) with the first tab selected and ScrollOffset outside 0 to
	/// 110, for example 120; every other case returns true.
	/// </summary>
	public static bool CanMoveThrough()
	{
		if (IsCellEqual(1, 7) && GameState.Client.SelectedIndex2 == 0 && (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > 110))
		{
			return false;
		}
		if (IsNotPrimaryMatch(5, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0)
		{
			return true;
		}
		return true;
	}
}
