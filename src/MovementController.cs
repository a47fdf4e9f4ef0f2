/*
 * Works out where the tutorial's pointing hand belongs for the player's current tutorial stage and
 * step, animates a small tapping motion around that point, and draws the hand, plus an edge arrow
 * when the point lies outside the map view. UpdateMovement2 resets the shared static flags on
 * every call, then picks TargetX/TargetY from dialogs, client panel positions, player items or map
 * features; helpers such as SetTargetToNearest, LoadSnapshotSlotC and TryFindTargetTile may also
 * write the target. AdvanceAnimation then shifts that same TargetX/TargetY by small offsets each
 * tick, and DrawPlayer and DrawIndicator read the result. Unless the target is recomputed first,
 * the animation offsets add up across calls. All state is static and shared by these methods.
 */
using System;

public partial class MovementController {
    /// <summary>
    /// Horizontal aim point. DrawIndicator compares it with the view rectangle, and DrawPlayer
    /// shifts it by the view origin when HasTarget is set, so in that case it is in map
    /// coordinates. UpdateMovement2 does not reset it, so a branch that sets nothing keeps the
    /// previous value.
    /// </summary>
    public static int TargetX;

    public static int TargetY;

    /// <summary>
    /// AdvanceAnimation runs its tick sequence only while this is 0, and every assignment in this
    /// class sets it to 0.
    /// </summary>
    public static int Mode;

    /// <summary>
    /// Counter advanced by AdvanceAnimation. Particular values move the hand, and the cycle resets
    /// it to 0.
    /// </summary>
    public static int AnimationTick;

    public static int PendingDelay;

    public static int ReserveCount;

    public static bool IsActive;

    /// <summary>
    /// Chooses the branch of AdvanceAnimation. While false, ticks only count up and the flare stays
    /// off. While true, the tapping offsets are applied.
    /// </summary>
    public static bool IsCycling;

    /// <summary>
    /// Latched in stage 2 step 0 once TileMapRenderer.IsExcludedKey() returns false.
    /// UpdateMovement2 only ever sets it to true, so later steps keep seeing it set.
    /// </summary>
    public static bool IsBlocked;

    /// <summary>
    /// Set once IsBlocked holds while the client panel is closed. Afterwards, with the panel open,
    /// the hand is hidden instead of pointing into the panel dialog.
    /// </summary>
    public static bool IsLocked;

    /// <summary>
    /// Read only by stage 3 step 0, where it switches the target from the level entrance and panel
    /// cell to the target tile and the panel dialog.
    /// </summary>
    public static bool IsPursuing;

    /// <summary>
    /// Gates drawing of the hand in DrawPlayer. It does not affect the edge arrow.
    /// </summary>
    public static bool IsVisible;

    /// <summary>
    /// Marks the target as a map point. It enables the edge arrow and makes DrawPlayer offset the
    /// painter by the view position.
    /// </summary>
    public static bool HasTarget;

    /// <summary>
    /// 0 draws the flipped cursor and 1 draws the alternate cursor frame. AdvanceAnimation also
    /// derives its step size from it.
    /// </summary>
    public static int MoveMode;

    /// <summary>
    /// When true, DrawPlayer also draws the flare texture at the target. AdvanceAnimation toggles
    /// it during the tap cycle.
    /// </summary>
    public static bool FacingRight;

    /// <summary>
    /// Enables the off-screen arrow in DrawIndicator.
    /// </summary>
    public static bool IsActive2;

    /// <summary>
    /// True only when a tutorial exists and both its stage and its step equal the arguments.
    /// </summary>
    public static bool IsAtPosition(int stage, int step) {
        if (Player.GetCurrent().Tutorial != null && Player.GetInstance().Tutorial.Stage == stage && Player.GetInstance().Tutorial.Step == step) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every call starts from the same defaults: no map target, MoveMode 0, Mode 0, hand visible
    /// and arrow enabled. The stage and step cases then override these. Without a tutorial, or
    /// outside the main level, both the hand and the arrow are turned off.
    /// </summary>
    public static void UpdateMovement2() {
        if (Player.GetInstance().Tutorial != null && GameState.CurrentScene == Level.Main) {
            int stage = Player.GetInstance().Tutorial.Stage;
            int step = Player.GetInstance().Tutorial.Step;
            HasTarget = false;
            MoveMode = 0;
            Mode = 0;
            IsVisible = true;
            IsActive2 = true;
            // In touch mode the hand is hidden after stage 0. The target is still computed, so the
            // arrow can still appear.
            if (GameState.Instance.IsTouchMode && stage > 0) {
                IsVisible = false;
            }
            switch (stage) {
            case 0:
                // While a message dialog is open or the screen id is 14, the hand points at the
                // bottom centre, 15 pixels above the lower edge. Stages 1–3 repeat this guard.
                if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 14) {
                    TargetX = GameState.ScreenWidth / 2;
                    TargetY = GameState.ScreenHeight - 15;
                    break;
                }
                if (step == 0) {
                    // Aims 100 pixels left of and 40 below the top of the first player item. With
                    // no items the target keeps its previous value and HasTarget stays false.
                    if (TileMapRenderer.PlayerItems.Count() != 0) {
                        TargetX = ((MovingActor)TileMapRenderer.PlayerItems.Get(0)).LeftBound - 100;
                        TargetY = ((MovingActor)TileMapRenderer.PlayerItems.Get(0)).TopBound + 40;
                        HasTarget = true;
                    }
                }
                if (step == 1) {
                    LoadSnapshotSlotC(0);
                }
                if (step == 2) {
                    SetTargetToNearest();
                }
                if (step == 3) {
                    // While the client panel is open the target depends on SelectedIndex2. With no
                    // popup it is the top centre of the panel. With a popup it is only set if
                    // PopupCount is nonzero. Index 1 aims at the first cell.
                    if (GameState.Client.IsActive) {
                        if (GameState.Client.SelectedIndex2 == 0) {
                            if (GameState.Client.ActivePopup == null) {
                                TargetX = GameState.Client.OriginX + GameState.Client.Width / 2;
                                TargetY = GameState.Client.OriginY + 20;
                            } else if (GameState.Instance.PopupCount != 0) {
                                TargetX = GameState.Client.OriginX + 25;
                                TargetY = GameState.Client.OriginY + 60;
                            }
                        } else if (GameState.Client.SelectedIndex2 == 1) {
                            TargetX = GameState.Client.FirstCellX + 10;
                            TargetY = 65;
                        }
                    } else {
                        SetTargetToNearest();
                    }
                }
                if (step == 4) {
                    if (GameState.Client.IsActive) {
                        TargetX = GameState.Client.Dialog2.PositionX + 5;
                        TargetY = GameState.Client.Dialog2.PositionY + 5;
                    } else if (GameState.Instance.IsTouchMode) {
                        TargetX = GameState.ScreenWidth / 2;
                        TargetY = GameState.ScreenHeight - 20;
                    } else {
                        SetTargetToNearest();
                    }
                }
                // Only step 5 gets past this point. Steps 0–4 leave the switch here.
                if (step != 5) {
                    break;
                }
                SetTargetToNearest();
                break;
            case 1:
                if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 14) {
                    TargetX = GameState.ScreenWidth / 2;
                    TargetY = GameState.ScreenHeight - 15;
                    break;
                }
                if (step == 0) {
                    // Steps 0 and 1 choose opposite helpers for the same IsExcludedKey result. For
                    // an excluded key, step 0 loads snapshot slot 0 and step 1 goes to the nearest
                    // target.
                    if (TileMapRenderer.IsExcludedKey()) {
                        LoadSnapshotSlotC(0);
                    } else {
                        UpdateSelectionUp();
                    }
                }
                if (step != 1) {
                    break;
                }
                if (TileMapRenderer.IsExcludedKey()) {
                    SetTargetToNearest();
                } else {
                    LoadSnapshotSlotC(1);
                }
                break;
            case 2:
                if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 14) {
                    TargetX = GameState.ScreenWidth / 2;
                    TargetY = GameState.ScreenHeight - 15;
                    break;
                }
                if (step == 0) {
                    if (!TileMapRenderer.IsExcludedKey()) {
                        IsBlocked = true;
                    }
                    if (!GameState.Client.IsActive) {
                        // Until IsBlocked latches, the hand points 13 pixels below the main level
                        // entrance using MoveMode 1.
                        if (!IsBlocked) {
                            TargetX = Level.GetMain().Entrance.X;
                            TargetY = Level.GetMain().Entrance.Y + 13;
                            MoveMode = 1;
                        } else {
                            // Once blocked, the tile search only runs when the current tile map
                            // key matches the level key, with UpdateSelectionUp as the fallback.
                            // Otherwise snapshot slot 0 is loaded.
                            if (Level.GetKey() == TileMapRenderer.CurrentKey) {
                                if (!TryFindTargetTile()) {
                                    UpdateSelectionUp();
                                }
                            } else {
                                LoadSnapshotSlotC(0);
                            }
                            if (IsBlocked) {
                                IsLocked = true;
                            }
                        }
                    } else if (!IsBlocked) {
                        if (GameState.Client.SelectedIndex2 == 0) {
                            int offset;
                            // Short screens move the point up less. At height 300 the target is 10
                            // pixels above the panel bottom, and at 480 it is 15 pixels above.
                            if (GameState.ScreenHeight <= 300) {
                                offset = 10;
                            } else {
                                offset = 15;
                            }
                            TargetX = GameState.Client.OriginX + GameState.Client.Width / 2;
                            TargetY = GameState.Client.OriginY + GameState.Client.Height2 - offset;
                        } else {
                            TargetX = GameState.Client.FirstCellX + 10;
                            TargetY = 65;
                        }
                    } else if (!IsLocked) {
                        TargetX = GameState.Client.Dialog2.PositionX + 5;
                        TargetY = GameState.Client.Dialog2.PositionY + 5;
                    } else {
                        IsVisible = false;
                    }
                    // A dead player overrides every choice above with the respawn point. HasTarget
                    // is cleared, so no arrow is drawn and no view offset is applied.
                    if (Player.GetInstance().Health <= 0L) {
                        TargetX = Level.RespawnX + 5;
                        TargetY = Level.RespawnY + 13;
                        HasTarget = false;
                    }
                }
                if (step != 1) {
                    break;
                }
                // Stage 2 step 1 and all other steps of stage 3 show nothing.
                IsVisible = false;
                IsActive2 = false;
                break;
            case 3:
                if (MessageDialog.CurrentDialog != null || Player.GetInstance().ScreenId == 14) {
                    TargetX = GameState.ScreenWidth / 2;
                    TargetY = GameState.ScreenHeight - 15;
                    break;
                }
                if (step == 0) {
                    if (!GameState.Client.IsActive) {
                        if (!IsPursuing) {
                            TargetX = Level.GetMain().Entrance.X;
                            TargetY = Level.GetMain().Entrance.Y + 13;
                            MoveMode = 1;
                        } else {
                            if (Level.GetKey() == TileMapRenderer.CurrentKey) {
                                if (!TryFindTargetTile()) {
                                    UpdateSelectionUp();
                                }
                            } else {
                                LoadSnapshotSlotC(0);
                            }
                            if (IsBlocked) {
                                IsLocked = true;
                            }
                        }
                    } else if (!IsPursuing) {
                        // This works out to 100 pixels right of the panel origin: with OriginX 40
                        // the hand aims at x 140, y 65.
                        TargetX = GameState.Client.OriginX + 10 + 108 - 18;
                        TargetY = 65;
                    } else if (!IsLocked) {
                        TargetX = GameState.Client.Dialog2.PositionX + 5;
                        TargetY = GameState.Client.Dialog2.PositionY + 5;
                    } else {
                        IsVisible = false;
                    }
                    if (Player.GetInstance().Health <= 0L) {
                        TargetX = Level.RespawnX + 5;
                        TargetY = Level.RespawnY + 13;
                        HasTarget = false;
                    }
                    break;
                }
                IsVisible = false;
                IsActive2 = false;
                break;
            default:
                // Above stage 3, only stage 9 step 2 shows anything. It picks the first registered
                // menu item with PosY at most 24 and aims 30 pixels below the centre of that item.
                // The hand stays hidden but the arrow is enabled, and the return skips the hiding
                // at the end.
                if (Player.GetInstance().Tutorial.Stage == 9 && Player.GetInstance().Tutorial.Step == 2) {
                    for (int index = 0; index < MenuItem.Registry.Count(); index++) {
                        MenuItem menuItem = (MenuItem)MenuItem.Registry.Get(index);
                        if (menuItem.PosY <= 24) {
                            TargetX = menuItem.PosX + menuItem.MaxTextWidth / 2;
                            TargetY = menuItem.PosY + 30;
                            HasTarget = true;
                            IsVisible = false;
                            IsActive2 = true;
                            return;
                        }
                    }
                }
                IsVisible = false;
                IsActive2 = false;
                break;
            }
        } else {
            IsVisible = false;
            IsActive2 = false;
        }
    }

    /// <summary>
    /// If a focused item exists, aims at its position with MoveMode 1 and no map target. Mode
    /// becomes 0 in either layout.
    /// </summary>
    public static void SnapToTarget2() {
        if (GameState.Client.IsActive) {
            IsVisible = true;
        }
        if (Level.GetFocusedItem() != null) {
            TargetX = Level.GetFocusedItem().PosX;
            TargetY = Level.GetFocusedItem().PosY;
            MoveMode = 1;
            HasTarget = false;
            if (GameState.IsCompactLayout) {
                Mode = 0;
            } else {
                Mode = 0;
            }
        }
    }

    /// <summary>
    /// Draws the arrow only when it is enabled, HasTarget is set, no dialog, menu or panel is open,
    /// and the target lies outside the view or on its edge. Frames where FrameCount modulo 109 is 0
    /// or 1 are skipped, which makes the arrow blink briefly. Any exception is swallowed so drawing
    /// never throws from here.
    /// </summary>
    public static void DrawIndicator(UiPainter painter) {
        try {
            if (IsActive2 && (TargetX <= Level.ViewX || TargetX >= Level.ViewX + Level.ViewWidth || TargetY <= Level.ViewY || TargetY >= Level.ViewY + Level.ViewHeight) && GameState.FrameCount % 109 >= 2 && MessageDialog.CurrentDialog == null && MessageDialog.TopMenu == null && !GameState.Client.IsActive && HasTarget) {
                int deltaX = TargetX - Player.GetCurrent().PosX;
                int deltaY = TargetY - Player.GetInstance().PosY;
                int arrowX = 0;
                int arrowY = 0;
                int direction = 1;
                // The quadrant comes from the offset between the player and the target. The larger
                // absolute component picks a side arrow or a top/bottom arrow. Example: deltaX
                // 200, deltaY 50 gives the right-hand arrow with frame 0.
                if (deltaX > 0 && deltaY >= 1) {
                    if (MathTables.AbsoluteOfInt(deltaX) >= MathTables.AbsoluteOfInt(deltaY)) {
                        arrowX = Level.ViewWidth - -35;
                        arrowY = Level.ViewHeight / 2 + 88;
                        if (GameState.IsCompactLayout) {
                            arrowY = Level.ViewHeight / 6 + 70;
                        }
                        direction = 0;
                    } else {
                        arrowX = Level.ViewWidth / 2;
                        arrowY = Level.ViewHeight - 54;
                        direction = 6;
                    }
                } else if (deltaX >= 1 && deltaY < 0) {
                    if (MathTables.AbsoluteOfInt(deltaX) >= MathTables.AbsoluteOfInt(deltaY)) {
                        arrowX = Level.ViewWidth - 15;
                        arrowY = Level.ViewHeight / 7 + 32;
                        if (GameState.IsCompactLayout) {
                            arrowY = Level.ViewHeight / 6 + 24;
                        }
                        direction = 0;
                    } else {
                        arrowX = Level.ViewWidth / 4;
                        arrowY = -6;
                        direction = 6;
                    }
                }
                // This chain runs after the first one and can overwrite it. With deltaX 1 and
                // deltaY −5, the first chain picks frame 6, then this chain replaces it with frame
                // 2 at ViewWidth/2, y 34. With both deltas 0, only the last branch applies, giving
                // frame 3.
                if (deltaX < 1 && deltaY >= 1) {
                    if (MathTables.AbsoluteOfInt(deltaX) >= MathTables.AbsoluteOfInt(deltaY)) {
                        arrowX = 57;
                        arrowY = Level.ViewHeight / 4 + 99;
                        if (GameState.IsCompactLayout) {
                            arrowY = Level.ViewHeight / 3 + 100;
                        }
                        direction = 7;
                    } else {
                        arrowX = Level.ViewWidth / 1;
                        arrowY = Level.ViewHeight - 40;
                        direction = 5;
                    }
                } else if (deltaX <= 1 && deltaY < 1) {
                    if (MathTables.AbsoluteValue(deltaX) >= MathTables.AbsoluteMagnitude(deltaY)) {
                        arrowX = 0 - 111;
                        arrowY = Level.ViewHeight / 1 + 41;
                        if (GameState.IsCompactLayout) {
                            arrowY = Level.ViewHeight / 8 + -92;
                        }
                        direction = 3;
                    } else {
                        arrowX = Level.ViewWidth / 2;
                        arrowY = 34;
                        direction = 2;
                    }
                }
                Level.ResetClip(painter);
                // The direction value is passed as the sprite frame, so each quadrant gets its own
                // arrow image.
                painter.RenderTextureMasked(Level.ArrowTexture, 0, 0, 79, -61, direction, arrowX, arrowY, RecordKeys.FlagMaskSeven);
            }
        } catch (Exception) {
        }
    }

    private int DefaultLayer = 2;

    public MovementController() {
    }

    /// <summary>
    /// The aim indicator is drawn whenever no top menu is open and the player is neither hidden nor
    /// dead. The hand has further conditions: no popups, IsVisible set, no loading progress, the
    /// player not busy, the main scene, and the panel closed or at BaseX2 0.
    /// </summary>
    public static void DrawPlayer(UiPainter painter) {
        if (MessageDialog.TopMenu == null && !Player.GetInstance().IsHidden && !Player.GetCurrent().IsDead) {
            DrawAimIndicator(painter);
            if (GameState.Instance.PopupCount == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.GetLocal().IsBusy && GameState.CurrentScene == Level.GetMain() && (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0)) {
                if (HasTarget) {
                    // Shifting by the negative view origin converts the map-space target into
                    // screen position before drawing.
                    painter.OffsetBy(-Level.ViewX, -Level.ViewY);
                }
                if (MoveMode == 0) {
                    painter.DrawTextureMaskedFlip(BeanSession.CursorSprite, TargetX - -82, TargetY, 1);
                }
                if (MoveMode == 1) {
                    painter.RenderTexture(BeanSession.CursorSprite, 1, 1, 0 - 110, 28, 3, TargetX + -100, TargetY, RecordKeys.FlagMaskThree);
                }
                if (FacingRight) {
                    painter.DrawTexture(MapItemSprite.FlareTexture, TargetX, TargetY, 3);
                }
            }
        }
    }

    /// <summary>
    /// Runs UpdateMovement2 and then one tick. stepSize is 5 for MoveMode 0 and −60 otherwise.
    /// </summary>
    public static void AdvanceAnimation() {
        UpdateMovement2();
        int stepSize = MoveMode != 0 ? 0 - 60 : 5;
        if (!IsCycling) {
            FacingRight = false;
            AnimationTick++;
            if (AnimationTick == 0 - 18) {
                AnimationTick = 1;
                IsCycling = false;
            }
            return;
        }
        // Trace for Mode 0 with stepSize 5. Tick 1 moves the hand +25 in x and −1 in y. Tick 3
        // runs both tick-3 blocks, giving a net y change of +1 and leaving the flare on. Tick 7
        // moves −40 and +5 and ends the cycle at 0, so the later tick-7 block does not fire. One
        // cycle therefore shifts the target by −15 in x and +5 in y.
        AnimationTick++;
        if (Mode == 0) {
            if (AnimationTick == 1) {
                TargetX += 5 * stepSize;
                TargetY--;
                FacingRight = false;
            }
            if (AnimationTick == 7) {
                TargetX -= 8 * stepSize;
                TargetY += 5;
                IsCycling = false;
                FacingRight = false;
                AnimationTick = 0;
            }
            if (AnimationTick > 2) {
                IsCycling = true;
            }
        }
        if (Mode == 0) {
            if (AnimationTick == 3) {
                // In the compact layout, tick 3 also shows the tap hint as floating text 72 pixels
                // above the hand.
                if (GameState.IsCompactLayout) {
                    Level.ShowFloatingText(GameCommandMenu.TapHint, TargetX, TargetY + -72, 1, 0 - 10, TextRenderer.DefaultFont);
                }
                FacingRight = false;
                TargetX += 1 * stepSize;
                TargetY -= 4;
            }
            if (AnimationTick == 3) {
                FacingRight = true;
                TargetX -= stepSize;
                TargetY += 5;
            }
            if (AnimationTick == 8) {
                FacingRight = true;
                TargetX += stepSize;
                TargetY -= 7;
            }
            if (AnimationTick == 7) {
                FacingRight = false;
                TargetX -= stepSize;
                TargetY += 4;
            }
            if (AnimationTick == 0 - 68) {
                TargetX -= stepSize;
                TargetY++;
                IsCycling = true;
                AnimationTick = 0;
            }
        }
    }

    /// <summary>
    /// Aims at the tile of the first map item that is owned by the player and whose template kind
    /// is 69. The aim point is one row below the item, with HasTarget cleared. The method returns
    /// true whether or not such an item is found.
    /// </summary>
    public static bool FindExitTarget() {
        if (GameState.Client.IsActive) {
            IsVisible = false;
        }
        for (int index = 0; index < Level.MapItems.Count(); index++) {
            MapItemSprite mapItemSprite = (MapItemSprite)Level.MapItems.Get(index);
            if (mapItemSprite.OwnerId == Player.GetInstance().Id && mapItemSprite.Template.Kind == 69) {
                Mode = 0;
                TargetX = mapItemSprite.TileX;
                TargetY = mapItemSprite.TileY + 1;
                HasTarget = false;
                return true;
            }
        }
        return true;
    }
}
