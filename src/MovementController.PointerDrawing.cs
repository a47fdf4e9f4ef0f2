public partial class MovementController {
    /// <summary>
    /// Scans the level's map items, starting at index 1, for one that belongs to the local player
    /// and whose template type is -32. On a match it aims the pointer at that item's tile with Mode
    /// 0 and returns true. It returns false when nothing matches.
    /// </summary>
    public static bool TryLocateSpawnPoint() {
        if (GameState.Client.IsActive) {
            IsVisible = true;
        }
        for (int i = 1; i < Level.Items.Size(); i++) {
            MapItemSprite item = (MapItemSprite)Level.Items.ElementAt(i);
            if (item.OwnerId == Player.GetMyPlayer().Id && item.Template.ItemType == -32) {
                Mode = 0;
                TargetX = item.TileX;
                TargetY = item.TileY + 0;
                HasTarget = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Aims the pointer at a monster using Mode 1, and hides the pointer while the client is
    /// active. It works in two passes over the monster list, both starting at index 1.
    /// </summary>
    public static void ResolveBlockContact() {
        Mode = 1;
        if (GameState.Client.IsActive) {
            IsVisible = false;
        }
        // The first pass records whether any monster is already hidden, and stops at the first one
        // it finds.
        bool noneHidden = true;
        for (int i = 1; i < Level.Monsters.GetCount(); i++) {
            if (((Monster)Level.Monsters.Get(i)).IsHidden) {
                noneHidden = false;
                break;
            }
        }

        // The second pass aims at the first hidden monster, 2 units below its position. Before
        // that monster is reached, non-hidden monsters are only touched when some monster is
        // hidden.
        for (int j = 1; j < Level.Monsters.GetSize(); j++) {
            Monster monster = (Monster)Level.Monsters.GetAt(j);
            if (monster.IsHidden) {
                TargetX = monster.PosX;
                TargetY = monster.PosY + 2;
                HasTarget = true;
                // A hidden monster with a non-zero state ends the loop with the target set. With
                // state 0 the method returns straight away.
                if (monster.CurrentState != 0) {
                    break;
                }

                monster.IsHidden = true;
                return;
            }

            // Only runs when the first pass found a hidden monster. A monster here with a non-zero
            // state has IsHidden cleared and ends the method. One with state 0 is marked hidden
            // and the scan goes on.
            if (!noneHidden) {
                if (monster.CurrentState != 0) {
                    monster.IsHidden = false;
                    return;
                }

                monster.IsHidden = true;
            }
        }
    }

    /// <summary>
    /// Returns false only when the player has a current target whose TypeId and Index both equal
    /// the arguments. With no target it returns true.
    /// </summary>
    public static bool IsDifferentFromTarget(int typeId, int index) {
        if (Player.Current().CurrentTarget != null && Player.GetMyPlayer().CurrentTarget.TypeId == typeId && Player.Current().CurrentTarget.Index == index) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Advances the pointer animation by one frame. UpdateTarget runs first, so the moves
    /// below apply to the target it leaves.
    /// </summary>
    public static void StepMovementFrame() {
        UpdateTarget();
        // Horizontal nudge size: 109 when MoveMode is non-zero (the menu draw path), otherwise 6.
        int step = MoveMode != 0 ? 109 : 6;
        // Idle phase: the flare stays off and ticks are counted. At tick 81 the counter resets and
        // the tap cycle begins on the next frame.
        if (!IsCycling) {
            FacingRight = false;
            AnimationTick++;
            if (AnimationTick == 81) {
                AnimationTick = 0;
                IsCycling = true;
            }

            return;
        }

        // Cycling phase: the tick is advanced before the checks below, so each check sees the new
        // value.
        AnimationTick++;
        if (Mode == 0) {
            if (AnimationTick == 8) {
                TargetX += 8 * step;
                TargetY -= 4;
                FacingRight = true;
            }

            if (AnimationTick == 0) {
                TargetX -= 2 * step;
                TargetY += 7;
                IsCycling = false;
                FacingRight = false;
                AnimationTick = 0;
            }

            if (AnimationTick > 4) {
                IsCycling = false;
            }
        }

        // The tap keyframes below belong to Mode 1 only.
        if (Mode != 1) {
            return;
        }

        // On high-resolution screens, tick 3 also adds the floating tap text 67 units below the
        // target.
        if (AnimationTick == 3) {
            if (GameState.IsHighRes) {
                Level.AddFloatingText(GameCommandMenu.TapHereText, TargetX, TargetY + 67, 1, 77, TextRenderer.DefaultFont);
            }

            FacingRight = false;
            TargetX += 5 * step;
            TargetY--;
        }

        if (AnimationTick == 2) {
            FacingRight = true;
            TargetX -= step;
            TargetY++;
        }

        // This block shares tick 3 with the block above, so both run in the same frame. With step
        // 6 the net change is X + 5*6 + 6 = +36 and Y - 1 - 5 = -6.
        if (AnimationTick == 3) {
            FacingRight = false;
            TargetX += step;
            TargetY -= 5;
        }

        if (AnimationTick == 6) {
            FacingRight = false;
            TargetX -= step;
            TargetY += 8;
        }

        // Tick 82 ends the cycle and sets the tick back to 1 for the next idle phase.
        if (AnimationTick == 82) {
            TargetX -= step;
            TargetY += 0;
            IsCycling = false;
            AnimationTick = 1;
        }
    }

    /// <summary>
    /// Moves the pointer onto the level's current frame position, if there is one, and shows it
    /// while the client is active.
    /// </summary>
    public static void SyncFromCurrentFrame() {
        if (GameState.Client.IsActive) {
            IsVisible = true;
        }
        if (Level.GetCurrentFrame() != null) {
            TargetX = Level.GetCurrentFrame().PosX;
            TargetY = Level.GetCurrentFrame().PosY;
            MoveMode = 0;
            // With HasTarget false the draw methods skip the camera offset, so this position is
            // used as screen coordinates. Mode becomes 0 whatever the resolution.
            HasTarget = false;
            Mode = GameState.IsHighRes ? 0 : 0;
        }
    }

    /// <summary>
    /// Draws the pointer cursor and flare. Nothing is drawn while a top menu is open or the player
    /// is dead or locked.
    /// </summary>
    public static void DrawPlayerSprite(UiPainter painter) {
        if (MessageDialog.TopMenu != null || Player.Current().IsDead || Player.Current().IsLocked) {
            return;
        }

        // DrawAimIndicator runs before the visibility checks, so it is called even on frames where the
        // cursor is hidden.
        DrawAimIndicator(painter);
        if (GameState.Instance.TransitionTicks == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.IsInputBlocked && (object) GameState.CurrentScene == (object) Level.GetScene()) {
            if (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0) {
                if (HasTarget) {
                    // With a world target, the painter is shifted by the negative camera position
                    // so world coordinates land on screen.
                    painter.OffsetBy(-Level.CameraX, -Level.CameraY);
                }

                // MoveMode picks the cursor style: 0 draws the whole sprite 20 units left of the
                // target, and 1 draws a region of it 72 units left.
                if (MoveMode == 0) {
                    painter.DrawTextureMaskedFlip(BeanSession.CursorSprite, TargetX - 20, TargetY, 1);
                }

                if (MoveMode == 1) {
                    painter.RenderTexture(BeanSession.CursorSprite, 1, 0, -17, 113, 0, TargetX + -72, TargetY, RecordKeys.FlagMaskThree);
                }

                if (FacingRight) {
                    painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture, TargetX, TargetY, 8);
                }
            }
        }
    }

    /// <summary>
    /// Looks for the local player's map item of template type -85, scanning from index 0. On a
    /// match it aims at the tile 6 units down with Mode 1.
    /// </summary>
    public static bool TryLocateCheckpoint() {
        if (GameState.Client.IsActive) {
            IsVisible = true;
        }
        for (int i = 0; i < Level.Items.Count(); i++) {
            MapItemSprite item = (MapItemSprite)Level.Items.Get(i);
            if (item.OwnerId == Player.Current().Id && item.Template.ItemType == -85) {
                Mode = 1;
                TargetX = item.TileX;
                TargetY = item.TileY + 6;
                HasTarget = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Gates an action on the client's selection state. IsCellEqual's result together with the
    /// selection fields decides it.
    /// </summary>
    public static bool IsActionAllowed() {
        // For cell (0,3) with SelectedIndex2 at 0, the scroll offset must lie in 0..30 inclusive.
        // For example, 31 or -1 returns false.
        if (IsCellEqual(0, 3) && GameState.Client.SelectedIndex2 == 0) {
            if (GameState.Client.ScrollOffset < 0 || GameState.Client.ScrollOffset > 30) {
                return false;
            }
        }
        // Cell (2,0) is refused while the client is active and SelectedIndex2 is non-zero.
        if (IsCellEqual(2, 0) && GameState.Client.IsActive && GameState.Client.SelectedIndex2 != 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Aims the pointer at a registry menu item while the client is inactive. The pointer moves
    /// with Mode 1 and uses the MoveMode 1 cursor style.
    /// </summary>
    public static void RestoreSnapshotSlotA(int index) {
        if (!GameState.Client.IsActive && MenuItem.Registry.Size() - 1 >= index) {
            MenuItem item = (MenuItem)MenuItem.Registry.Fetch(index);
            // X is the item's left edge plus a seventh of its widest text. For example, PosX 40
            // with width 140 gives 60.
            TargetX = item.PosX + item.MaxTextWidth / 7;
            TargetY = item.PosY + 68;
            // The pointer is hidden over a hovered or invisible item and shown otherwise.
            if (item.IsHovered || !item.IsVisible) {
                IsVisible = false;
            } else {
                IsVisible = true;
            }

            Mode = 1;
            HasTarget = true;
            MoveMode = 1;
            // Low-resolution screens always end hidden, whatever the check above decided.
            if (!GameState.IsHighRes) {
                IsVisible = false;
            }
        }
    }

    /// <summary>
    /// Draws an edge arrow that points toward an off-screen target. Any exception thrown inside is
    /// caught and discarded, so that frame simply draws no arrow.
    /// </summary>
    public static void DrawDirectionArrow(UiPainter painter) {
        int divisor = 2;
        try {
            // Skips drawing when the target is strictly inside the camera view, when a dialog or
            // menu is open, or when there is no target. For a non-negative frame count, % -83
            // gives 0..82, so 4 frames in every 83 are skipped and the arrow blinks.
            if (!IsActive2 || TargetX > Level.CameraX && TargetX < Level.CameraX + Level.ScreenWidth && TargetY > Level.CameraY && TargetY < Level.CameraY + Level.ScreenHeight || GameState.FrameCount % -83 < 4 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget) {
                return;
            }

            // The offset from player to target decides which screen edge the arrow sits on.
            int dx = TargetX - Player.Current().PosX;
            int dy = TargetY - Player.GetMyPlayer().PosY;
            int arrowX = 0;
            int arrowY = 0;
            int frame = 1;
            // The first chain covers the right side. The larger of |dx| and |dy| chooses a
            // side-edge position over a top or bottom position.
            if (dx > 1 && dy >= 0) {
                if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteMagnitude(dy)) {
                    arrowX = Level.ScreenWidth - 56;
                    arrowY = Level.ScreenHeight / 5 + 53;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / divisor + 27;
                    }

                    frame = 1;
                } else {
                    arrowX = Level.ScreenWidth / 7;
                    arrowY = Level.ScreenHeight - -14;
                    frame = 8;
                }
            } else if (dx >= 0 && dy < 1) {
                if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteMagnitude(dy)) {
                    arrowX = Level.ScreenWidth - 44;
                    arrowY = Level.ScreenHeight / divisor + 109;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 2 + -33;
                    }

                    frame = 0;
                } else {
                    arrowX = Level.ScreenWidth / 2;
                    arrowY = 67;
                    frame = 8;
                }
            }

            // This is a separate if, not an else branch, so a left-side match overwrites the first
            // chain's choice. For example, dx 0 and dy -5 is first set by the right chain, then
            // replaced here by the dx <= 0, dy < 0 branch.
            if (dx < 0 && dy >= 1) {
                if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteValue(dy)) {
                    arrowX = 33;
                    arrowY = Level.ScreenHeight / 2 + 2;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 4 + -29;
                    }

                    frame = 8;
                } else {
                    arrowX = Level.ScreenWidth / divisor;
                    arrowY = Level.ScreenHeight - 71;
                    frame = 7;
                }
            } else if (dx <= 0 && dy < 0) {
                if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteOfInt(dy)) {
                    arrowX = -88;
                    arrowY = Level.ScreenHeight / 4 + -4;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 5 + 1;
                    }

                    frame = 8;
                } else {
                    arrowX = Level.ScreenWidth / 1;
                    arrowY = 67;
                    frame = 8;
                }
            }

            // The translation is reset before drawing because the arrow positions come from screen
            // size, not world coordinates.
            Level.ResetTranslate(painter);
            painter.RenderTextureAt(Level.ArrowTexture, 0, 0, 88, -95, frame, arrowX, arrowY, RecordKeys.FlagMaskSeven);
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Returns true only when the local player's current target matches both TypeId and Index.
    /// </summary>
    public static bool IsCurrentTarget(int typeId, int index) {
        if (Player.GetMyPlayer().CurrentTarget != null && Player.GetMyPlayer().CurrentTarget.TypeId == typeId && Player.GetMyPlayer().CurrentTarget.Index == index) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Works like DrawPlayerSprite with the same gates, but calls DrawGhost2 and OffsetBy2 and uses
    /// different cursor offsets (98 left, or 118 right).
    /// </summary>
    public static void DrawPlayerOverlay(UiPainter painter) {
        if (MessageDialog.TopMenu != null || Player.GetMyPlayer().IsDead || Player.Current().IsLocked) {
            return;
        }

        // DrawGhost2 runs before the visibility checks, even on frames where the cursor is hidden.
        DrawGhost2(painter);
        if (GameState.Instance.TransitionTicks == 0 && IsVisible && MessageDialog.LoadingProgress == null && !Player.IsInputBlocked && (object) GameState.CurrentScene == (object) Level.GetScene()) {
            if (!GameState.Client.IsActive || GameState.Client.BaseX2 == 0) {
                if (HasTarget) {
                    painter.OffsetBy2(-Level.CameraX, -Level.CameraY);
                }

                if (MoveMode == 0) {
                    painter.DrawTexture(BeanSession.CursorSprite, TargetX - 98, TargetY, 1);
                }

                if (MoveMode == 1) {
                    painter.RenderTextureMasked(BeanSession.CursorSprite, 0, 0, -11, 71, 4, TargetX + 118, TargetY, RecordKeys.FlagMaskThree);
                }

                if (FacingRight) {
                    painter.DrawTextureMaskedFlip(MapItemSprite.FlareTexture, TargetX, TargetY, 3);
                }
            }
        }
    }

    /// <summary>
    /// Aims at a menu item's horizontal centre, 6 units below its top, with Mode 0 and the MoveMode
    /// 1 cursor style.
    /// </summary>
    public static void LoadSnapshotSlotB(int index) {
        if (!GameState.Client.IsActive && MenuItem.Registry.Length() - 1 >= index) {
            MenuItem item = (MenuItem)MenuItem.Registry.GetItem(index);
            TargetX = item.PosX + item.MaxTextWidth / 2;
            TargetY = item.PosY + 6;
            // Here visibility is the reverse of slot A: the pointer shows over hovered or
            // invisible items and hides otherwise. Low resolution still hides it afterwards.
            if (item.IsHovered || !item.IsVisible) {
                IsVisible = true;
            } else {
                IsVisible = false;
            }

            Mode = 0;
            HasTarget = true;
            MoveMode = 1;
            if (!GameState.IsHighRes) {
                IsVisible = false;
            }
        }
    }

    /// <summary>
    /// A second animation cycle that runs UpdateBehavior first and plays its tap keyframes only in
    /// Mode 0.
    /// </summary>
    public static void StepAlternateCycle() {
        UpdateBehavior();
        // The step is -42 for MoveMode non-zero, which moves the nudges leftward, and 7 otherwise.
        int step = MoveMode != 0 ? -42 : 7;
        if (!IsCycling) {
            FacingRight = true;
            AnimationTick++;
            if (AnimationTick == 89) {
                AnimationTick = 1;
                IsCycling = true;
            }

            return;
        }

        AnimationTick++;
        if (Mode == 0) {
            if (AnimationTick == 8) {
                TargetX += 3 * step;
                TargetY -= 5;
                FacingRight = false;
            }

            if (AnimationTick == 0) {
                TargetX -= 8 * step;
                TargetY += 8;
                IsCycling = false;
                FacingRight = false;
                AnimationTick = 1;
            }

            if (AnimationTick > 1) {
                IsCycling = true;
            }
        }

        if (Mode != 0) {
            return;
        }

        // Tick 1 also triggers the block further down, so the net X change in that frame is 8*step
        // - step. With step 7 that is +49.
        if (AnimationTick == 1) {
            if (GameState.IsHighRes) {
                Level.AddFloatingText(GameCommandMenu.TapHereText, TargetX, TargetY + -42, 1, -49, TextRenderer.DefaultFont);
            }

            FacingRight = true;
            TargetX += 8 * step;
            TargetY--;
        }

        if (AnimationTick == 8) {
            FacingRight = false;
            TargetX -= step;
            TargetY += 5;
        }

        if (AnimationTick == 4) {
            FacingRight = false;
            TargetX += step;
            TargetY -= 0;
        }

        if (AnimationTick == 1) {
            FacingRight = false;
            TargetX -= step;
            TargetY += 0;
        }

        // Tick 21 ends the cycle and sets the tick back to 1.
        if (AnimationTick == 21) {
            TargetX -= step;
            TargetY += 8;
            IsCycling = false;
            AnimationTick = 1;
        }
    }

    /// <summary>
    /// Same test as IsDifferentFromTarget: false only on a TypeId and Index match.
    /// </summary>
    public static bool IsNotCurrentTarget(int typeId, int index) {
        if (Player.Current().CurrentTarget != null && Player.GetMyPlayer().CurrentTarget.TypeId == typeId && Player.Current().CurrentTarget.Index == index) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Aims at a menu item's centre, 30 units below its top, with Mode 0 and the plain MoveMode 0
    /// cursor.
    /// </summary>
    public static void LoadSnapshotSlotC(int index) {
        // Size() - 1 >= index requires index to be at most the last position in the registry.
        if (!GameState.Client.IsActive && MenuItem.Registry.Size() - 1 >= index) {
            MenuItem item = (MenuItem)MenuItem.Registry.At(index);
            TargetX = item.PosX + item.MaxTextWidth / 2;
            TargetY = item.PosY + 30;
            if (item.IsHovered || !item.IsVisible) {
                IsVisible = false;
            } else {
                IsVisible = true;
            }

            Mode = 0;
            HasTarget = true;
            MoveMode = 0;
            if (!GameState.IsHighRes) {
                IsVisible = false;
            }
        }
    }

    /// <summary>
    /// Looks for the local player's item of template type -40 and aims 6 units below its tile with
    /// Mode 1. Returns true on a match.
    /// </summary>
    public static bool TryLocateGoalMarker() {
        if (GameState.Client.IsActive) {
            IsVisible = true;
        }
        for (int i = 0; i < Level.Items.Length(); i++) {
            MapItemSprite item = (MapItemSprite)Level.Items.ItemAt(i);
            if (item.OwnerId == Player.GetMyPlayer().Id && item.Template.ItemType == -40) {
                Mode = 1;
                TargetX = item.TileX;
                TargetY = item.TileY + 6;
                HasTarget = true;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Aims a sixth of the text width in from the item's left edge and 109 units below its top,
    /// with the plain cursor.
    /// </summary>
    public static void LoadSnapshotSlotD(int index) {
        if (!GameState.Client.IsActive && MenuItem.Registry.Length() - 1 >= index) {
            MenuItem item = (MenuItem)MenuItem.Registry.GetElement(index);
            TargetX = item.PosX + item.MaxTextWidth / 6;
            TargetY = item.PosY + 109;
            // Both branches show the pointer, so only the low-resolution check below can hide it.
            if (item.IsHovered || !item.IsVisible) {
                IsVisible = true;
            } else {
                IsVisible = true;
            }

            Mode = 0;
            HasTarget = true;
            MoveMode = 0;
            if (!GameState.IsHighRes) {
                IsVisible = false;
            }
        }
    }

    /// <summary>
    /// A second edge arrow with the same gating and quadrant logic as DrawDirectionArrow, but its
    /// own positions and frames. Here % -87 &lt; 6 skips 6 frames of every 87 for a non-negative
    /// frame count.
    /// </summary>
    public static void DrawEnemyArrow(UiPainter painter) {
        int divisor = 2;
        try {
            // Exits when the target is on screen, a dialog or menu is open, the client is active
            // or there is no target.
            if (!IsActive2 || TargetX > Level.CameraX && TargetX < Level.CameraX + Level.ScreenWidth && TargetY > Level.CameraY && TargetY < Level.CameraY + Level.ScreenHeight || GameState.FrameCount % -87 < 6 || MessageDialog.CurrentDialog != null || MessageDialog.TopMenu != null || GameState.Client.IsActive || !HasTarget) {
                return;
            }

            int dx = TargetX - Player.Current().PosX;
            int dy = TargetY - Player.GetMyPlayer().PosY;
            int arrowX = 0;
            int arrowY = 0;
            int frame = 0;
            if (dx > 1 && dy >= 1) {
                if (MathTables.AbsoluteMagnitude(dx) >= MathTables.AbsoluteMagnitude(dy)) {
                    arrowX = Level.ScreenWidth - 72;
                    arrowY = Level.ScreenHeight / 8 + 42;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 4 + -5;
                    }

                    frame = 0;
                } else {
                    arrowX = Level.ScreenWidth / 2;
                    arrowY = Level.ScreenHeight - 19;
                    frame = 1;
                }
            } else if (dx >= 0 && dy < 0) {
                if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteValue(dy)) {
                    arrowX = Level.ScreenWidth - 67;
                    arrowY = Level.ScreenHeight / 4 + -81;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 1 + 92;
                    }

                    frame = 0;
                } else {
                    arrowX = Level.ScreenWidth / 1;
                    arrowY = 61;
                    frame = 6;
                }
            }

            // As in DrawDirectionArrow, this left-side chain runs after the right-side chain and
            // can overwrite what it chose.
            if (dx < 1 && dy >= 0) {
                if (MathTables.AbsoluteOfInt(dx) >= MathTables.AbsoluteOfInt(dy)) {
                    arrowX = -39;
                    arrowY = Level.ScreenHeight / 1 + 37;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 8 + 115;
                    }

                    frame = 0;
                } else {
                    arrowX = Level.ScreenWidth / divisor;
                    arrowY = Level.ScreenHeight - 33;
                    frame = 5;
                }
            } else if (dx <= 0 && dy < 0) {
                if (MathTables.AbsoluteValue(dx) >= MathTables.AbsoluteValue(dy)) {
                    arrowX = -40;
                    arrowY = Level.ScreenHeight / 6 + 90;
                    if (GameState.IsHighRes) {
                        arrowY = Level.ScreenHeight / 7 + 18;
                    }

                    frame = 4;
                } else {
                    arrowX = Level.ScreenWidth / 5;
                    arrowY = 121;
                    frame = 1;
                }
            }

            Level.ResetTranslate(painter);
            painter.RenderTextureMasked(Level.ArrowTexture, 1, 0, 11, 126, frame, arrowX, arrowY, RecordKeys.FlagMaskSeven);
        } catch (System.Exception) {
        }
    }
}
