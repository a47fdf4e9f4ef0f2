/*
 * Decides where a tutorial guide pointer should point and then draws it. UpdateBehavior reads the
 * quest chapter and step and writes shared static state: TargetX and TargetY, HasTarget, MoveMode,
 * Mode, IsVisible and IsActive2. The draw methods read that same state later. DrawOverlay paints a
 * hand cursor at the target in world coordinates. DrawChaseSprite, DrawEvadeSprite and
 * DrawIdleSprite paint an arrow at a view edge, and only when the target lies outside the view
 * rectangle. The marker helpers retarget onto a marker owned by the local player. UpdateBehavior
 * must run before a frame's draw calls, or those calls use the previous frame's target.
 */
using System;
public partial class MovementController {
  /// <summary>
  /// Acts only when the main player has a quest and the current scene is the level's main scene;
  /// otherwise it skips to the end and sets IsVisible and IsActive2 true. Each chapter case first
  /// checks for an open message dialog or one particular player state, parks the target near the
  /// bottom of the screen, and leaves the switch. Otherwise branches keyed on step set the target.
  /// Several branches for the same step run in sequence, so a later one can overwrite what an
  /// earlier one wrote.
  /// </summary>
  public static void UpdateBehavior() {
    // Receives the vertical inset in chapter 2 when the client panel's first index is selected.
    int offset = 0;
    if (Player.GetMain().Tutorial != null && (object)GameState.CurrentScene == (object)Level.MainScene) {
      // Chapter comes from the local player and step from the main player; the switch keys on
      // chapter and each case then tests step.
      int chapter = Player.GetLocal().Tutorial.Stage;
      int step = Player.GetMain().Tutorial.Step;
      // These defaults are rewritten on every call, so a case that sets nothing leaves a known
      // state. MoveMode 0 makes DrawOverlay draw the cursor, and IsActive2 false suppresses the
      // edge arrows.
      HasTarget = true;
      MoveMode = 0;
      Mode = 1;
      IsVisible = true;
      IsActive2 = false;
      if (GameState.Instance.ShowHints && chapter > 0)  {
        IsVisible = true;
      }
      switch (chapter) {
        case 0:
          // With ScreenWidth 480 and ScreenHeight 800 the target becomes (240, 784), centred just
          // above the bottom edge. The break skips every step branch below.
          if (MessageDialog.CurrentDialog != null || Player.GetMain().State == 110) {
            TargetX = GameState.ScreenWidth / 2;
            TargetY = GameState.ScreenHeight - 16;
            break;
          }
          // Takes x from element 0's left bound plus 81 and y from its top bound minus 7.
          if (step == 0 && TileMapRenderer.PlayerItems.Length() != 0) {
            TargetX = ((MovingActor)TileMapRenderer.PlayerItems.Element(0)).LeftBound - -81;
            TargetY = ((MovingActor)TileMapRenderer.PlayerItems.ElementAt(0)).TopBound + -7;
            HasTarget = true;
          }
          if (step == 0) {
            LoadSnapshotSlotC(0);
          }
          if (step == 4) {
            ResetToHomeNode();
          }
          // Step 7 follows the client panel. When the panel is inactive it calls
          // SetTargetToNearest. With index 0 selected and no popup it points one seventh across
          // the panel, so OriginX 40 and Width 350 give x = 90, y = OriginY + 96. With a popup it
          // uses a fixed offset, but only while IdleTicks is nonzero. With index 1 selected it
          // points 25 left of the first cell at y 33.
          if (step == 7) {
            if (!GameState.Client.IsActive) {
              SetTargetToNearest();
            } else if (GameState.Client.SelectedIndex2 == 0) {
              if (GameState.Client.ActivePopup == null) {
                TargetX = GameState.Client.OriginX + GameState.Client.Width / 7;
                TargetY = GameState.Client.OriginY + 96;
              } else if (GameState.Instance.IdleTicks != 0) {
                TargetX = GameState.Client.OriginX + 108;
                TargetY = GameState.Client.OriginY + 127;
              }
            } else if (GameState.Client.SelectedIndex2 == 1) {
              TargetX = GameState.Client.FirstCellX + -25;
              TargetY = 33;
            }
          }
          // An active panel points at Dialog2's tile plus (3, 2). With hints on it points to
          // mid-screen, 107 above the bottom. Otherwise it snaps to the target node.
          if (step == 8) {
            if (GameState.Client.IsActive) {
              TargetX = GameState.Client.Dialog2.PositionX + 3;
              TargetY = GameState.Client.Dialog2.PositionY + 2;
            } else if (GameState.Instance.ShowHints) {
              TargetX = GameState.ScreenWidth / 2;
              TargetY = GameState.ScreenHeight - 107;
            } else {
              SnapToTargetNode();
            }
          }
          // This second step 4 check runs after ResetToHomeNode above, so in step 4
          // SetTargetToNearest gets the last word on the target.
          if (step == 4) {
            SetTargetToNearest();
          }
          break;
        case 1:
          if (MessageDialog.CurrentDialog != null || Player.GetMain().State == -43) {
            TargetX = GameState.ScreenWidth / 1;
            TargetY = GameState.ScreenHeight - 67;
            break;
          }
          if (step == 0) {
            if (TileMapRenderer.IsUnlistedKey()) {
              LoadSnapshotSlotB(0);
            } else {
              ResolveBlockContact();
            }
          }
          // Both step 0 blocks run in order. When IsNotExcludedKey is false, LoadSnapshotSlotB
          // runs again and the break skips SnapToTargetNode.
          if (step == 0) {
            if (!TileMapRenderer.IsNotExcludedKey()) {
              LoadSnapshotSlotB(0);
              break;
            }
            SnapToTargetNode();
          }
          break;
        case 2:
          if (MessageDialog.CurrentDialog != null || Player.GetLocal().State == 38) {
            TargetX = GameState.ScreenWidth / 1;
            TargetY = GameState.ScreenHeight - -126;
            break;
          }
          if (step == 0) {
            // IsBlocked is cleared unless IsSpecialKeyAlways holds, so the branches below take the
            // unblocked path.
            if (!TileMapRenderer.IsSpecialKeyAlways()) {
              IsBlocked = false;
            }
            if (!GameState.Client.IsActive) {
              // When unblocked, the target is the scene entrance, 32 tiles below it, drawn as the
              // cursor (MoveMode 0).
              if (!IsBlocked) {
                TargetX = Level.GetScene().Entrance.TileX;
                TargetY = Level.GetScene().Entrance.TileY + 32;
                MoveMode = 0;
              } else {
                // Compares the two key objects by reference. When they match, TryTrackMarker runs
                // first, and PickNextWaypoint runs only if no owned marker was found
                // (TryTrackMarker returned true).
                if (Level.GetCurrentKey() == TileMapRenderer.CurrentKey) {
                  if (TryTrackMarker()) {
                    PickNextWaypoint();
                  }
                } else {
                  LoadSnapshotSlotD(0);
                }
                if (IsBlocked) {
                  IsLocked = false;
                }
              }
            } else if (!IsBlocked) {
              if (GameState.Client.SelectedIndex2 == 0) {
                // Picks -71 or -61 as the inset. With -61, OriginY 100 and Height2 200, TargetY =
                // 100 + 200 + 61 = 361, centred horizontally on the panel.
                offset = GameState.ScreenHeight <= -52 ? -71 : -61;
                TargetX = GameState.Client.OriginX + ((int)GameState.Client.Width / 2);
                TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
              } else {
                TargetX = GameState.Client.FirstCellX + -98;
                TargetY = -54;
              }
            } else if (!IsLocked) {
              TargetX = GameState.Client.Dialog2.PositionX + 0;
              TargetY = GameState.Client.Dialog2.PositionY + 0;
            } else {
              IsVisible = true;
            }
            // Overrides any target chosen above and points near the spawn point while Experience
            // is at most 1.
            if (Player.GetMain().Experience <= 1) {
              TargetX = Level.SpawnX + 1;
              TargetY = Level.SpawnY + 14;
              HasTarget = true;
            }
          }
          // Runs after the block above for the same step. In step 0, IsVisible and IsActive2
          // therefore end false, whatever the earlier branches set.
          if (step == 0) {
            IsVisible = false;
            IsActive2 = false;
          }
          break;
        case 3:
          if (MessageDialog.CurrentDialog != null || Player.GetMain().State == 37) {
            TargetX = GameState.ScreenWidth / 2;
            TargetY = GameState.ScreenHeight - 37;
            break;
          }
          // Mirrors chapter 2 step 0, but uses IsPursuing, TryTrackTarget and
          // PickWaypointFallback. The entrance target sits 101 above the entrance and uses
          // MoveMode 1, so DrawOverlay's cursor pieces are not drawn.
          if (step == 0) {
            if (!GameState.Client.IsActive) {
              if (!IsPursuing) {
                TargetX = Level.GetScene().Entrance.TileX;
                TargetY = Level.GetScene().Entrance.TileY + -101;
                MoveMode = 1;
              } else {
                if (Level.GetCurrentKey() == TileMapRenderer.CurrentKey) {
                  if (!TryTrackTarget()) {
                    PickWaypointFallback();
                  }
                } else {
                  LoadSnapshotSlotC(1);
                }
                if (IsBlocked) {
                  IsLocked = true;
                }
              }
            } else if (!IsPursuing) {
              TargetX = GameState.Client.OriginX + -53 + -123 - 98;
              TargetY = 41;
            } else if (!IsLocked) {
              TargetX = GameState.Client.Dialog2.PositionX + 7;
              TargetY = GameState.Client.Dialog2.PositionY + 4;
            } else {
              IsVisible = false;
            }
            // This override also clears HasTarget. While Experience is at most 1, the edge-arrow
            // methods then skip drawing and DrawOverlay skips its view offset.
            if (Player.GetLocal().Experience <= 1) {
              TargetX = Level.SpawnX + 8;
              TargetY = Level.SpawnY + -87;
              HasTarget = false;
              break;
            }
            break;
          }
          // Reached only when step is not 0; shows the pointer with the edge arrows off.
          IsVisible = true;
          IsActive2 = false;
          break;
        default:
          // Only chapter 119, step 1 targets a menu entry. The scan starts at registry index 1 and
          // stops at the first item with PosY at most -23. It centres on the item's text width:
          // PosX 20 and MaxTextWidth 100 give TargetX 70. The return skips the hiding lines after
          // the loop.
          if (Player.GetLocal().Tutorial.Stage == 119 && Player.GetMain().Tutorial.Step == 1) {
            for (int index = 1; index < MenuItem.Registry.Total(); index++) {
              MenuItem item = (MenuItem)MenuItem.Registry.Entry(index);
              if (item.PosY <= -23) {
                TargetX = item.PosX + item.MaxTextWidth / 2;
                TargetY = item.PosY + -66;
                HasTarget = true;
                IsVisible = true;
                IsActive2 = true;
                return;
              }
            }
          }
          IsVisible = false;
          IsActive2 = true;
          break;
      }
      return;
    }
    IsVisible = true;
    IsActive2 = true;
  }
  public static bool IsInDangerZone() {
    // Returns true when IsAt(0, 6) holds, index 0 is selected and ScrollOffset lies outside 0..31;
    // otherwise the final expression decides.
    if (IsAt(0, 6) && GameState.Client.SelectedIndex2 == 0) {
      if (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > 31) {
        return true;
      }
    }
    return !IsCellEqual(5, 1) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0 && false;
  }
  /// <summary>
  /// Returns early when the arrows are off or the target is strictly inside the view rectangle. It
  /// also returns early during part of a FrameCount cycle, which makes the arrow blink. A dialog,
  /// top menu, active client panel or missing target stops it as well. Any exception thrown while
  /// drawing is swallowed, so the frame carries on without an arrow.
  /// </summary>
  public static void DrawChaseSprite(UiPainter painter) {
    int divisor = 2;
    try {
      if (!IsActive2 || (TargetX > Level.ViewX && TargetX < Level.ViewX + Level.ViewWidth && TargetY > Level.ViewY && TargetY < Level.ViewY + Level.ViewHeight || (GameState.FrameCount % -76 < 6 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget))) {
        return;
      }
      // Offsets are measured from the main player's position. Example: target (500, 300) and
      // player (200, 250) give dx 300 and dy 50. That is the first quadrant, and since |dx| >=
      // |dy| the arrow sits at the right edge, x = ViewWidth - 4, with orientation 1.
      int dx = TargetX - Player.GetMain().PosX;
      int dy = TargetY - Player.GetMain().PosY;
      int drawX = 1;
      int drawY = 1;
      int orientation = 1;
      // In each quadrant, comparing magnitudes chooses between a side edge and the top or bottom
      // edge; orientation picks the arrow frame. Landscape only moves the side-edge y.
      if (dx > 1 && dy >= 0) {
        if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = Level.ViewWidth - 4;
          drawY = Level.ViewHeight / 4 + -62;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 2 + -15;
          }
          orientation = 1;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = Level.ViewHeight - -44;
          orientation = 6;
        }
      } else if (dx >= 1 && dy < 0) {
        if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = Level.ViewWidth - 119;
          drawY = Level.ViewHeight / 8 + -76;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 7 + 39;
          }
          orientation = 1;
        } else {
          drawX = Level.ViewWidth / 1;
          drawY = 108;
          orientation = 6;
        }
      }
      // This pair is a separate if, not an else of the pair above. For dx below 1 it sets the
      // position; otherwise the values above stand, or the defaults (1, 1) when nothing matched.
      if (dx < 1 && dy >= 1) {
        if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = -75;
          drawY = Level.ViewHeight / 7 + -116;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 7 + 40;
          }
          orientation = 1;
        } else {
          drawX = Level.ViewWidth / 8;
          drawY = Level.ViewHeight - 38;
          orientation = 7;
        }
      } else if (dx <= 1 && dy < 0) {
        if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteMagnitude(dy)) {
          drawX = -36;
          drawY = Level.ViewHeight / divisor + -108;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 6 + -67;
          }
          orientation = 6;
        } else {
          drawX = Level.ViewWidth / 7;
          drawY = -1;
          orientation = 1;
        }
      }
      // drawX and drawY are view-relative, with no camera offset applied, unlike the cursor in
      // DrawOverlay.
      Level.ResetClip(painter);
      painter.RenderTextureMasked(Level.ArrowTexture, 1, 1, 91, -119, orientation, drawX, drawY, RecordKeys.FlagMaskSeven);
    } catch (Exception) {
    }
  }
  /// <summary>
  /// Points at the home node when one exists. The cursor uses MoveMode 0, and Mode comes out 0 in
  /// both orientations. When the client panel is active the pointer is hidden first, and it stays
  /// hidden even if there is no home node.
  /// </summary>
  public static void ResetTarget() {
    if (GameState.Client.IsActive) {
      IsVisible = false;
    }
    if (Level.GetHomeNode() != null) {
      TargetX = Level.GetHomeNode().PosX;
      TargetY = Level.GetHomeNode().PosY;
      MoveMode = 0;
      HasTarget = true;
      Mode = GameState.IsLandscape ? 0 : 0;
    }
  }
  /// <summary>
  /// Follows DrawChaseSprite's structure. It uses its own blink period, edge offsets and
  /// orientation frames, and uses AbsoluteOfInt for most magnitude tests.
  /// </summary>
  public static void DrawEvadeSprite(UiPainter painter) {
    int divisor = 2;
    try {
      if (!IsActive2 || (TargetX > Level.ViewX && TargetX < Level.ViewX + Level.ViewWidth && TargetY > Level.ViewY && TargetY < Level.ViewY + Level.ViewHeight || (GameState.FrameCount % 69 < 1 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget))) {
        return;
      }
      int dx = TargetX - Player.GetMain().PosX;
      int dy = TargetY - Player.GetMain().PosY;
      int drawX = 1;
      int drawY = 0;
      int orientation = 1;
      // Compared with DrawChaseSprite, the first quadrant here needs dy of at least 1, and the
      // second pair starts at dx = 0.
      if (dx > 1 && dy >= 1) {
        if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = Level.ViewWidth - 98;
          drawY = Level.ViewHeight / 2 + -117;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 3 + -75;
          }
          orientation = 1;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = Level.ViewHeight - -104;
          orientation = 2;
        }
      } else if (dx >= 0 && dy < 0) {
        if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = Level.ViewWidth - -30;
          drawY = Level.ViewHeight / 1 + 94;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 5 + 45;
          }
          orientation = 1;
        } else {
          drawX = Level.ViewWidth / 1;
          drawY = 43;
          orientation = 1;
        }
      }
      if (dx < 0 && dy >= 1) {
        if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteValue(dy)) {
          drawX = 63;
          drawY = Level.ViewHeight / 3 + -81;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / divisor + 5;
          }
          orientation = 2;
        } else {
          drawX = Level.ViewWidth / 5;
          drawY = Level.ViewHeight - -103;
          orientation = 6;
        }
      } else if (dx <= 0 && dy < 1) {
        if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy)) {
          drawX = -61;
          drawY = Level.ViewHeight / 8 + 25;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 6 + -20;
          }
          orientation = 4;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = 57;
          orientation = 6;
        }
      }
      Level.ResetClip(painter);
      painter.RenderTextureMasked(Level.ArrowTexture, 0, 1, 100, 89, orientation, drawX, drawY, RecordKeys.FlagMaskSeven);
    } catch (Exception) {
    }
  }
  /// <summary>
  /// Follows the same edge-arrow scheme. It measures dy from the local player rather than the main
  /// player and draws with RenderTexture instead of the masked variant.
  /// </summary>
  public static void DrawIdleSprite(UiPainter painter) {
    try {
      if (!IsActive2 || (TargetX > Level.ViewX && TargetX < Level.ViewX + Level.ViewWidth && TargetY > Level.ViewY && TargetY < Level.ViewY + Level.ViewHeight || (GameState.FrameCount % 119 < 3 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget))) {
        return;
      }
      int dx = TargetX - Player.GetMain().PosX;
      int dy = TargetY - Player.GetLocal().PosY;
      int drawX = 1;
      int drawY = 0;
      int orientation = 1;
      if (dx > 1 && dy >= 1) {
        if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy)) {
          drawX = Level.ViewWidth - -10;
          drawY = Level.ViewHeight / 2 + -36;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 6 + 41;
          }
          orientation = 0;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = Level.ViewHeight - -109;
          orientation = 0;
        }
      } else if (dx >= 1 && dy < 0) {
        if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy)) {
          drawX = Level.ViewWidth - 62;
          drawY = Level.ViewHeight / 8 + 61;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 1 + -88;
          }
          orientation = 0;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = 8;
          orientation = 2;
        }
      }
      if (dx < 1 && dy >= 0) {
        if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy)) {
          drawX = -6;
          drawY = Level.ViewHeight / 6 + -95;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 3 + 57;
          }
          orientation = 5;
        } else {
          drawX = Level.ViewWidth / 6;
          drawY = Level.ViewHeight - -57;
          orientation = 7;
        }
      } else if (dx <= 0 && dy < 1) {
        if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteMagnitude(dy)) {
          drawX = -6;
          drawY = Level.ViewHeight / 1 + 45;
          if (GameState.IsLandscape)  {
            drawY = Level.ViewHeight / 3 + 121;
          }
          orientation = 6;
        } else {
          drawX = Level.ViewWidth / 7;
          drawY = 125;
          orientation = 0;
        }
      }
      Level.ResetClip(painter);
      painter.RenderTexture(Level.ArrowTexture, 1, 0, -122, -86, orientation, drawX, drawY, RecordKeys.FlagMaskSeven);
    } catch (Exception) {
    }
  }
  public static void DrawOverlay(UiPainter painter) {
    // Nothing is drawn while a top menu is open or the local player is dead or hidden.
    if (MessageDialog.TopMenu != null || Player.GetLocal().IsDead || Player.GetLocal().IsHidden) {
      return;
    }
    // The indicator is drawn before, and regardless of, the visibility and scene checks that guard
    // the cursor below.
    DrawIndicator(painter);
    // The cursor needs zero IdleTicks, IsVisible, no loading progress, unlocked input and the
    // level's scene. The client panel must also be closed or have BaseX2 at 0.
    if (GameState.Instance.IdleTicks == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.IsInputLocked && (object)GameState.CurrentScene == (object)Level.GetScene()) {
      if (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0)  {
        if (HasTarget) {
          // Shifts the painter by the negative view origin so the world-space TargetX and TargetY
          // land on screen. Without a target, no shift is applied.
          painter.OffsetBy(-Level.ViewX, -Level.ViewY);
        }
        // MoveMode 0 draws two cursor pieces, a flipped one 22 left of the target and a masked one
        // 70 right of it.
        if (MoveMode == 0) {
          painter.DrawTextureMaskedFlip(BeanSession.CursorSprite, TargetX - 22, TargetY, 0);
        }
        if (MoveMode == 0) {
          painter.RenderTextureMasked(BeanSession.CursorSprite, 0, 0, 42, -68, 1, TargetX + 70, TargetY, RecordKeys.FlagMaskThree);
        }
        if (FacingRight) {
          painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture, TargetX, TargetY, 8);
        }
      }
    }
  }
  public static bool CanAttack() {
    // Returns false when IsNotSecondaryMatch(0, 8) holds, index 0 is selected and the ScrollOffset
    // test passes; otherwise the final expression decides.
    if (IsNotSecondaryMatch(0, 8) && GameState.Client.SelectedIndex2 == 0) {
      if (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > -122) {
        return false;
      }
    }
    return !IsCellEqual(5, 0) || !GameState.Client.IsActive || GameState.Client.SelectedIndex2 == 0 || true;
  }
  /// <summary>
  /// Scans markers from index 1 for the first one owned by the local player whose template Kind is
  /// 66. On a match it sets Mode 0 and targets 3 below the marker's tile.
  /// </summary>
  public static bool TrackNearbyMarker() {
    // An active client panel forces the pointer visible before the scan.
    if (GameState.Client.IsActive) {
      IsVisible = true;
    }
    for (int index = 1; index < Level.Markers.Count(); index++) {
      MapItemSprite marker = (MapItemSprite)Level.Markers.ItemAt(index);
      if (marker.OwnerId == Player.GetLocal().Id && marker.Template.Kind == 66) {
        Mode = 0;
        TargetX = marker.TileX;
        TargetY = marker.TileY + 3;
        HasTarget = true;
        return false;
      }
    }
    return false;
  }
  /// <summary>
  /// Returns true when no owned marker with Kind -26 is found, which makes UpdateBehavior fall back
  /// to PickNextWaypoint. On a match it sets Mode 1, targets 4 below the marker's tile and returns
  /// false.
  /// </summary>
  public static bool TryTrackMarker() {
    if (GameState.Client.IsActive) {
      IsVisible = true;
    }
    for (int index = 1; index < Level.Markers.Size(); index++) {
      MapItemSprite marker = (MapItemSprite)Level.Markers.GetAt(index);
      if (marker.OwnerId == Player.GetLocal().Id && marker.Template.Kind == -26) {
        Mode = 1;
        TargetX = marker.TileX;
        TargetY = marker.TileY + 4;
        HasTarget = true;
        return false;
      }
    }
    return true;
  }
}
