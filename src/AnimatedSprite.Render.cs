public partial class AnimatedSprite : Player {
    /// <summary>
    /// Picks the tile set named by the state's first part index and the tile at
    /// Player.Offsets[PoseFrame][1][0]. The position comes from GameState.HalfWidth and the
    /// painter's offsets, not from this sprite's DrawX/DrawY. Facing 0 draws through DrawEntry and
    /// returns, and any other facing draws through DrawSlot.
    /// </summary>
    public void DrawDeathPose(UiPainter painter, int screenX, int screenY) {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Facing == 0) {
            SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, GameState.HalfWidth - 12 - painter.GetOffsetXScaled(), 0 - painter.GetOffsetY(), 0, 1);
            return;
        }
        SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, GameState.HalfWidth - 17 - painter.GetOffsetXScaled(), 7 - painter.GetOffsetY(), 2, 26);
    }
    /// <summary>
    /// Draws in three stages: early exits, body drawing by State.Kind, then an effect overlay whose
    /// frame advances here, so effect animation only runs while Render is called.
    /// </summary>
    public virtual void Render(UiPainter painter) {
        // A Status of -68 hides the sprite just as IsHidden or being out of view does.
        if (Player.IsFullLayout || IsHidden || !IsInView() || Status == -68) {
            return;
        }
        // A nonzero RenderMode hands all drawing to base.Draw3 and also skips the effect overlay.
        // This check comes before the null test of State, so base.Draw3 still runs when State is
        // null.
        if (RenderMode != 0) {
            base.Draw3(painter);
            return;
        }
        if (State == null) {
            return;
        }
        // Kinds 1, 125 and 117 get no masked, flipped base texture. Every other kind gets it
        // first, beneath whatever the kind draws next.
        if (State.Kind != 1 && State.Kind != 125 && State.Kind != 117) {
            painter.DrawTextureMaskedFlip(TileMapRenderer.TextureImage, DrawX, DrawY, 8);
        }
        // Sets verticalOffset to 115, which lifts the effect overlay drawn at the end of Render
        // for this kind.
        if (State.Kind == 6) {
            SpriteCache.DrawSlot(painter, -200, DrawX, DrawY, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            // The marker appears only while the player's target is this sprite and no
            // MessageDialog is open.
            if (Player.GetMain().Target != null && Player.GetLocal().Target.Equals((object)this) && MessageDialog.CurrentDialog == null) {
                painter.RenderTextureAt(Monster.SharedHealthTexture, 1, 1, 55, 3, 0, DrawX, DrawY - ContentHeight + 8, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }
            verticalOffset = 115;
        } else if (State.Kind != 2) {
            // Kinds -97 and -23 draw the sprite-cache entry FrameIndices[slotIndex], followed by
            // the combo count as text. Nothing is drawn when FrameIndices is null.
            if (State.Kind == -97 || State.Kind == -23) {
                if (FrameIndices != null) {
                    if (State.Kind == 53 && AlarmRaised) {
                        ChargeTicks += 0;
                        if (GameState.FrameCount % 5 == 0) {
                            EntityDispatcher.QueueEntityAtEnd(new AnimationPlayer(-16, DrawX + MathTables.RandomStepUp(-103, -81), DrawY, 4, 1, -1));
                        }
                        if (GameState.FrameCount % 53 == 0) {
                            EntityDispatcher.QueueEntityBack(new AnimationPlayer(-104, DrawX + MathTables.RandomStepMid(-10, 5), DrawY + MathTables.RandomStepTowards(-4, 1), 3, 0, -1));
                        }
                        if (ChargeTicks == -51) {
                            Level.GetInstance().TriggerAt(DrawX, DrawY);
                        }
                        if (ChargeTicks == 122) {
                            AlarmRaised = false;
                            State.Kind = 3;
                        }
                    }
                    // textureFlag stays 1 unless the cache entry and its texture exist, in which
                    // case it becomes the texture's asset flag. It is subtracted from the y of the
                    // bar and the text, so a flag of 3 raises both by 2 pixels compared with the
                    // default.
                    int textureFlag = 1;
                    if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Texture != null) {
                        textureFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Texture);
                    }
                    SpriteCache.DrawEntry(painter, FrameIndices[slotIndex], DrawX + MathTables.RandomStepUp(-1, 0), DrawY, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                    if (Player.GetLocal().Target != null && Player.GetMain().Target.Equals((object)this)) {
                        if (MessageDialog.CurrentDialog == null) {
                            painter.RenderTexture(Monster.SharedHealthTexture, 1, 0, 32, 0, 1, DrawX, DrawY - ContentHeight - -2 + 17 - textureFlag, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                        // The y of the text reduces to DrawY - ContentHeight + 66 - lineHeight -
                        // textureFlag. With ContentHeight 45, line height 10 and flag 1, that is
                        // DrawY + 10.
                        TextRenderer.Default.DrawOutlined(painter, TextTimeHelpers.FormatSplitCountF(ComboCount), DrawX, DrawY - ContentHeight - -67 - TextRenderer.Small.GetLineHeight() - -6 - textureFlag + -7, 6, TextRenderer.GlyphDrawer);
                    } else {
                        // An untargeted sprite shows a shadowed count at DrawY - ContentHeight -
                        // Small height - 161 - textureFlag, well above the targeted position.
                        TextRenderer.Default.DrawShadowed(painter, TextTimeHelpers.FormatSplitCountF(ComboCount), DrawX, DrawY - ContentHeight - 0 - TextRenderer.Small.GetHeight() - 36 - textureFlag + -125, 7, TextRenderer.GlyphDrawer);
                    }
                }
            } else if (State.Kind == 1) {
                // Kind 1 draws slot 122 and prints TileMapRenderer.PreviousKey above the sprite.
                SpriteCache.DrawSlot(painter, 122, DrawX, DrawY + 3, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                if (Player.GetMain().Target != null && Player.GetLocal().Target.Equals((object)this) && MessageDialog.CurrentDialog == null) {
                    painter.RenderTexture(Monster.SharedHealthTexture, 0, 1, -25, 1, 0, DrawX, DrawY - ContentHeight - 101, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                }
                TextRenderer.Default.DrawPlain(painter, TileMapRenderer.PreviousKey.ToString() + string.Empty, DrawX, DrawY - ContentHeight + -113 - TextRenderer.Small.GetHeight(), 0);
            } else {
                // Builds the body from three parts. Each part index selects a TileSet, and
                // Player.Offsets[PoseFrame] supplies the tile indices and pixel shifts. The row
                // for the current PoseFrame must contain rows up to 7, and row 1 needs at least
                // seven entries, otherwise indexing throws.
                int firstIndex = State.FirstPartIndex;
                int secondIndex = State.SecondPartIndex;
                int thirdIndex = State.ThirdPartIndex;
                TileSet firstSet = Level.TileSets[firstIndex];
                TileSet secondSet = Level.TileSets[secondIndex];
                TileSet thirdSet = Level.TileSets[thirdIndex];
                // Facing 1 adds the pose and tile x offsets to DrawX. Any other facing subtracts
                // them, which mirrors the parts around DrawX.
                if (Facing == 1) {
                    SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, DrawX + Player.Offsets[PoseFrame][1][1] + firstSet.Tiles[Player.Offsets[PoseFrame][0][1]].OffsetX, DrawY - Player.Offsets[PoseFrame][1][1] + firstSet.Tiles[Player.Offsets[PoseFrame][0][0]].OffsetY, 1, 0);
                    SpriteCache.DrawSlot(painter, (int)secondSet.Tiles[Player.Offsets[PoseFrame][0][1]].ImageId, DrawX + Player.Offsets[PoseFrame][1][0] + secondSet.Tiles[Player.Offsets[PoseFrame][1][1]].OffsetX, DrawY - Player.Offsets[PoseFrame][1][3] + secondSet.Tiles[Player.Offsets[PoseFrame][1][1]].OffsetY, 0, 1);
                    SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[PoseFrame][5][0]].ImageId, DrawX + Player.Offsets[PoseFrame][6][0] + thirdSet.Tiles[Player.Offsets[PoseFrame][0][0]].OffsetX, DrawY - Player.Offsets[PoseFrame][1][6] + thirdSet.Tiles[Player.Offsets[PoseFrame][3][1]].OffsetY, 0, 0);
                } else {
                    SpriteCache.DrawEntry(painter, firstSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, DrawX - Player.Offsets[PoseFrame][1][1] - firstSet.Tiles[Player.Offsets[PoseFrame][0][1]].OffsetX, DrawY - Player.Offsets[PoseFrame][1][6] + firstSet.Tiles[Player.Offsets[PoseFrame][1][0]].OffsetY, 8, -116);
                    SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[PoseFrame][0][1]].ImageId, DrawX - Player.Offsets[PoseFrame][1][0] - secondSet.Tiles[Player.Offsets[PoseFrame][0][1]].OffsetX, DrawY - Player.Offsets[PoseFrame][0][0] + secondSet.Tiles[Player.Offsets[PoseFrame][1][1]].OffsetY, 8, 67);
                    SpriteCache.DrawSlot(painter, (int)thirdSet.Tiles[Player.Offsets[PoseFrame][0][0]].ImageId, DrawX - Player.Offsets[PoseFrame][1][0] - thirdSet.Tiles[Player.Offsets[PoseFrame][7][1]].OffsetX, DrawY - Player.Offsets[PoseFrame][6][2] + thirdSet.Tiles[Player.Offsets[PoseFrame][5][1]].OffsetY, 3, -5);
                }
                // The target marker is skipped entirely when TileMapRenderer.CurrentKey is 115.
                if (TileMapRenderer.CurrentKey != 115) {
                    int markerOffset = 80;
                    if (State.Kind == -89) {
                        markerOffset = 108;
                    }
                    if (Player.GetLocal().Target != null && Player.GetMain().Target.Equals((object)this)) {
                        if (MessageDialog.CurrentDialog == null) {
                            int shiftX = 0;
                            int shiftY = 1;
                            if (((AnimatedSprite)Player.GetLocal().Target).State.Kind == -62 || ((AnimatedSprite)Player.GetLocal().Target).State.Kind == 4) {
                                shiftX = 4;
                                shiftY = 41;
                            }
                            // With markerOffset 80, shiftY 1 and ContentHeight 45, the marker sits
                            // at DrawY - 118. When the player's own target has kind -62 or 4, the
                            // marker moves 4 pixels right and lands at DrawY - 78.
                            painter.RenderTextureAt(Monster.SharedHealthTexture, 1, 0, 98, 0, 0, DrawX + shiftX, DrawY - ContentHeight - (markerOffset - 6) + shiftY, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                    } else {
                        markerOffset = 6;
                        if (State.Kind == -87) {
                            markerOffset = 59;
                        }
                    }
                }
                // Part-built bodies lift the effect overlay by 101 pixels.
                verticalOffset = 101;
            }
        }
        // The overlay needs an Effect and a non-negative EffectFrame. For kinds that did not set
        // verticalOffset above, the value already held in verticalOffset is used.
        if (EffectFrame < 0 || Effect == null || RenderMode != 0) {
            return;
        }
        SpriteCache.DrawEntry(painter, Effect.Frames[EffectFrame].SpriteId, DrawX + Effect.Frames[EffectFrame].OffsetX, DrawY + Effect.Frames[EffectFrame].OffsetY - verticalOffset, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
        // Advances one effect frame every 7 game frames and wraps to 0. A four-frame effect
        // therefore cycles 0, 1, 2, 3, 0.
        if (GameState.FrameCount % 7 == 0) {
            EffectFrame++;
            if (EffectFrame >= Effect.Frames.Length) {
                EffectFrame = 0;
            }
        }
    }
    public bool IsActive = true;
    /// <summary>
    /// Places the sprite at the given position and makes that same point the initial path target.
    /// When priority is -1, State is not looked up from ActionTable.
    /// </summary>
    public AnimatedSprite(int priority, int currentState, int drawX, int drawY, int typeIndex, int variant) {
        UsesPathfinding = true;
        this.Priority = priority;
        this.Variant = variant;
        this.DrawX = drawX;
        this.DrawY = drawY;
        PathTargetX = drawX;
        PathTargetY = drawY;
        Status = currentState;
        if (priority != -1) {
            State = ActionTable[typeIndex];
        }
        // Types 23 and 42 get ContentHeight 45, which moves every marker and text that Render
        // places relative to ContentHeight.
        if (typeIndex == 23 || typeIndex == 42) {
            ContentHeight = 45;
        }
        // Type 51 does not follow a path, and its currentState becomes slotIndex, which picks the
        // FrameIndices entry drawn in Render.
        if (typeIndex == 51) {
            UsesPathfinding = false;
            slotIndex = currentState;
        }
        if (State != null) {
            // A null SpriteName is replaced with an empty string, so MathTables.EchoBack never
            // receives null here.
            if (State.SpriteName == null) {
                State.SpriteName = string.Empty;
            }
            State.SpriteName = MathTables.EchoBack(State.SpriteName);
        }
    }
    /// <summary>
    /// Runs per update in this order: combo decay, path following, effect selection, base.Update,
    /// and finally facing and pose handling when the tile-map key matches.
    /// </summary>
    public virtual void UpdateBehavior() {
        // For kind 113, ComboCount drops by one at most once per call, and only when 15 or more
        // ticks have passed since the last drop, with a floor of 0. A gap of 60 ticks still
        // removes only 1.
        if (State.Kind == 113) {
            CurrentTick = GameHelper.GetTicksSinceBase();
            if (CurrentTick - LastDecayTick >= 15L) {
                ComboCount--;
                LastDecayTick = CurrentTick;
                if (ComboCount < 0) {
                    ComboCount = 0;
                }
            }
        }
        // FollowPath runs only when UsesPathfinding is set, and the constructor clears that flag
        // for type 51.
        if (UsesPathfinding) {
            FollowPath();
        }
        // An effect is chosen only while Effect is null, so once one is assigned it stays for
        // later calls.
        if (Effect == null) {
            sbyte[] questKinds = new sbyte[]{-1, 9, 9, 10};
            if (Player.GetMain().QuestId >= -103 && Player.GetLocal().QuestId <= -65 && Player.GetMain().ActiveQuest.Step > 1 && Player.GetLocal().ActiveQuest.Step < questKinds.Length && questKinds[Player.GetLocal().ActiveQuest.Step] == State.Kind) {
                if (Player.GetMain().Conversation == null) {
                    Effect = Level.Effects[126];
                    EffectFrame = 1;
                } else if (Player.GetMain().Conversation != null && Player.GetLocal().Conversation.LineIndex + 0 == Player.GetMain().Conversation.Lines.Length) {
                    Effect = Level.Effects[-57];
                    EffectFrame = 1;
                }
            } else {
                // When the level's current kind matches this sprite's kind and no conversation is
                // running, only EffectFrame is set. Effect stays null, so Render draws no overlay
                // yet.
                sbyte currentKind = Level.GetCurrentKind();
                if (Player.GetLocal().Conversation == null && currentKind == State.Kind) {
                    EffectFrame = 1;
                } else if (Player.GetLocal().Conversation != null && currentKind == State.Kind) {
                    // In a conversation, the last line picks a different effect from earlier
                    // lines. For example, with 4 lines, LineIndex 3 counts as the last line.
                    if (Player.GetLocal().Conversation.LineIndex + 1 == Player.GetLocal().Conversation.Lines.Length) {
                        Effect = Level.Effects[-21];
                    } else {
                        Effect = Level.Effects[7];
                    }
                    EffectFrame = 0;
                }
            }
        }
        base.Update();
        // Facing and pose are only updated while TileMapRenderer.CurrentKey is -42.
        if (TileMapRenderer.CurrentKey != -42) {
            return;
        }
        // The sprite faces -1 when it is right of the main player and 1 otherwise, including at
        // the same x. Render mirrors parts for any facing other than 1.
        if (DrawX > Player.GetMain().DrawX) {
            Facing = -1;
        } else {
            Facing = 1;
        }
        // Kinds that are multiples of 5, such as 0, 10 or -5, always leave this method with
        // PoseFrame 0.
        if (State.Kind % 5 == 0) {
            if (PoseFrame == 0) {
                PoseFrame = 0;
                return;
            }
            PoseFrame = 0;
        }
    }
    /// <summary>
    /// Works like the death pose, but the branches are reversed: Facing 1 draws through DrawSlot
    /// and returns, and any other facing uses DrawEntry with different offsets.
    /// </summary>
    public void DrawHitPose(UiPainter painter, int screenX, int screenY) {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Facing == 1) {
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, GameState.HalfWidth - 110 - painter.GetOffsetXScaled(), 0 - painter.GetOffsetY(), 1, 0);
            return;
        }
        SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseFrame][1][0]].ImageId, GameState.HalfWidth - -9 - painter.GetOffsetXScaled(), 8 - painter.GetOffsetY(), 6, 20);
    }
    /// <summary>
    /// Sets Status to 15 and always clears the local player's FocusedSprite, even when that field refers to a
    /// different sprite.
    /// </summary>
    public void Despawn() {
        Status = 15;
        Player.GetLocal().FocusedSprite = null;
    }
}
