/// <summary>
/// Renders one level sprite in two passes: Draw3 paints the body, target marker, countdown label,
/// charge sequence and looping effect, and DrawOverlay2 paints the name label above it. Both passes
/// return early when Player.IsFullLayout is set, the sprite is hidden or out of view, State is
/// null, or ActionCode holds that pass's skip value. After that, State.Kind picks the branch. Both
/// passes write verticalOffset, and Draw3's effect step subtracts it from the effect's Y, so a
/// branch that leaves it unset reuses the value from the last pass. Initialize sets the slot and
/// label value that kinds 50/51 depend on. ResetAll3 clears every sprite's effect.
/// </summary>
public partial class AnimatedSprite: Player {
    public const sbyte StateIdle = 0;
    public const sbyte StateWalk = 1;
    public const sbyte StateJump = 2;
    public const sbyte StateFall = 3;
    public const sbyte StateRest = 4;
    public const sbyte StateAttack = 5;
    public const sbyte StateHurt = 6;
    /// <summary>
    /// Kind selects the drawing branch in both passes, and the three part indices name the tile
    /// sets for the default body; null suppresses all drawing.
    /// </summary>
    public MotionData State;
    public int Priority;
    public static MotionData[] ActionTable;
    public int Frame;
    public bool IsHidden;
    /// <summary>
    /// Picks which entry of FrameIndices is drawn and measured; set by Initialize and must stay
    /// within FrameIndices' bounds.
    /// </summary>
    int slotIndex;
    /// <summary>
    /// Lift subtracted from the effect's Y in Draw3; Draw3 sets 60 or 65, DrawOverlay2 sets -106 or
    /// -121.
    /// </summary>
    int verticalOffset;

    /// <summary>
    /// Charge state shared by all sprites: while AlarmRaised, each Draw3 call of a kind-50 sprite
    /// with frames adds one to ChargeTicks, so two such sprites advance it twice per frame.
    /// </summary>
    public static bool AlarmRaised;
    public static int ChargeTicks;
    public static int SpawnCounter;

    /// <summary>
    /// Sprite slot ids for kinds 50/51 and 45/-102; null skips those branches entirely.
    /// </summary>
    public int[] FrameIndices;
    /// <summary>
    /// Formatted by FormatClockTimeA into the countdown label under kinds 50/51.
    /// </summary>
    public int ComboCount;

    public long LastDecayTick, CurrentTick;
    public int HitPoints;

    /// <summary>
    /// Casts every Level.Sprites entry to AnimatedSprite, so each must be one or the cast throws;
    /// EffectFrame -1 makes Draw3's effect step skip until a new effect starts.
    /// </summary>
    public static void ResetAll3() {
        for (int i = 0; i < Level.Sprites.Size(); i++) {
            AnimatedSprite sprite = (AnimatedSprite) Level.Sprites.ElementAt(i);
            sprite.Effect = null;
            sprite.EffectFrame = -1;
        }
    }

    public override void Draw3(UiPainter painter) {
        if (Player.IsFullLayout || IsHidden || !IsInView() || ActionCode == 15) {
            return;
        }
        // A non-zero AppearanceMode hands drawing to the base class and skips the effect step too.
        if (AppearanceMode != 0) {
            base.Draw3(painter);
            return;
        }
        if (State == null) {
            return;
        }
        // The base texture goes under every kind except 4, 50 and 51; kind 4 matches no later
        // branch, so only the effect can show.
        if (State.Kind != 4 && State.Kind != 51 && State.Kind != 50) {
            painter.DrawTexture(TileMapRenderer.TextureImage, DrawX, DrawY, 3);
        }
        if (State.Kind == 3) {
            SpriteCache.DrawSlot(painter, 265, DrawX, DrawY, 0, (UiPainter.AnchorBottom | UiPainter.AnchorLeft));
            // The marker shows only when this sprite is the local player's target and no dialog is
            // open.
            if (GetLocalPlayer().Target != null && GetLocalPlayer().Target.Equals(this) && MessageDialog.CurrentDialog == null) {
                painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, DrawX, DrawY - ContentHeight + 4, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }
            verticalOffset = 60;
        } else if (State.Kind != 4) {
            if (State.Kind == 50 || State.Kind == 51) {
                if (FrameIndices != null) {
                    // Per call: ChargeTicks rises by one, every third FrameCount spawns an
                    // AnimationPlayer with a random horizontal offset, and every fifteenth spawns
                    // one with horizontal and vertical offsets. At tick 100 the level is triggered
                    // once at this position. At 110 the alarm clears and Kind becomes 4, so later
                    // frames leave this branch.
                    if (State.Kind == 50 && AlarmRaised) {

                        ChargeTicks++;
                        if (GameState.FrameCount % 3 == 0) {
                            EntityDispatcher.InsertEntityFront(new AnimationPlayer(19, DrawX + MathTables.RandomStepTowards(-50, 50), DrawY, 2, 1, -1));
                        }
                        if (GameState.FrameCount % 15 == 0) {
                            EntityDispatcher.InsertEntityFront(new AnimationPlayer(18, DrawX + MathTables.RandomStepTowards(-5, 5), DrawY + MathTables.RandomStepTowards(-90, 0), 2, 1, -1));
                        }
                        if (ChargeTicks == 100) {
                            Level.GetInstance().TriggerAt(DrawX, DrawY);
                        }
                        if (ChargeTicks == 110) {
                            AnimatedSprite.AlarmRaised = false;
                            State.Kind = 4;
                        }
                    }

                    // The asset flag of the current frame's image raises the marker and label; it
                    // stays 0 when the entry or image is missing.
                    int rot = 0;
                    if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null) {
                        rot = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                    }
                    // The X offset is drawn anew each frame, so the body jitters.
                    SpriteCache.DrawSlot(painter, FrameIndices[slotIndex], DrawX + MathTables.RandomStepTowards(-1, 1), DrawY, 0, (UiPainter.AnchorBottom | UiPainter.AnchorLeft));
                    if (GetLocalPlayer().Target != null && GetLocalPlayer().Target.Equals(this)) {
                        if (MessageDialog.CurrentDialog == null) {
                            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, DrawX, DrawY - ContentHeight - 9 + 16 - rot, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                        // With ContentHeight 40, a font height of 10 and rot 0, the targeted label
                        // sits at DrawY-70 and the untargeted one at DrawY-62, so it clears the
                        // marker by 8 px.
                        TextRenderer.SecondaryFont.DrawString(painter, TextTimeHelpers.FormatClockTimeA(ComboCount), DrawX, DrawY - ContentHeight - 16 - TextRenderer.MetricsFont.GetHeight() - 20 - rot + 16, 2, TextRenderer.GlyphDrawer);
                    } else {
                        TextRenderer.SecondaryFont.DrawString(painter, TextTimeHelpers.FormatClockTimeA(ComboCount), DrawX, DrawY - ContentHeight - 8 - TextRenderer.MetricsFont.GetHeight() - 20 - rot + 16, 2, TextRenderer.GlyphDrawer);
                    }
                }
            } else if (State.Kind == 6) {
                SpriteCache.DrawSlot(painter, 545, DrawX, DrawY + 5, 0, (UiPainter.AnchorBottom | UiPainter.AnchorLeft));
                if (GetLocalPlayer().Target != null && GetLocalPlayer().Target.Equals(this) && MessageDialog.CurrentDialog == null) {
                    painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, DrawX, DrawY - ContentHeight - 9, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                }
                // Kind 6 shows TileMapRenderer.PreviousKey as its label instead of a name.
                TextRenderer.SecondaryFont.DrawString(painter, TileMapRenderer.PreviousKey.ToString() + string.Empty, DrawX, DrawY - ContentHeight + 19 - TextRenderer.MetricsFont.GetHeight(), 2);
            } else {
                // Each of the three parts reads Player.Offsets[PoseIndex][part] as tile index, X
                // offset and Y offset, then adds the tile's own offsets.
                int w = State.FirstPartIndex;
                int x = State.SecondPartIndex;
                int z = State.ThirdPartIndex;
                TileSet typeW = Level.TileSets[w];
                TileSet typeX = Level.TileSets[x];
                TileSet typeZ = Level.TileSets[z];
                if (Facing == 1) {
                    SpriteCache.DrawSlot(painter, typeW.Tiles[Player.Offsets[PoseIndex][0][0]].SpriteId, DrawX + Player.Offsets[PoseIndex][0][1] + typeW.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][0][2] + typeW.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetY, 0, 0);
                    SpriteCache.DrawSlot(painter, typeX.Tiles[Player.Offsets[PoseIndex][1][0]].SpriteId, DrawX + Player.Offsets[PoseIndex][1][1] + typeX.Tiles[Player.Offsets[PoseIndex][1][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][1][2] + typeX.Tiles[Player.Offsets[PoseIndex][1][0]].OffsetY, 0, 0);
                    SpriteCache.DrawSlot(painter, typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].SpriteId, DrawX + Player.Offsets[PoseIndex][2][1] + typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][2][2] + typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].OffsetY, 0, 0);
                } else {
                    // Facing other than 1 subtracts both X offsets to mirror the layout and passes
                    // 2 and 24 as the last arguments, where the facing-1 calls pass 0 and 0.
                    SpriteCache.DrawSlot(painter, typeW.Tiles[Player.Offsets[PoseIndex][0][0]].SpriteId, DrawX - Player.Offsets[PoseIndex][0][1] - typeW.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][0][2] + typeW.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetY, 2, 24);
                    SpriteCache.DrawSlot(painter, typeX.Tiles[Player.Offsets[PoseIndex][1][0]].SpriteId, DrawX - Player.Offsets[PoseIndex][1][1] - typeX.Tiles[Player.Offsets[PoseIndex][1][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][1][2] + typeX.Tiles[Player.Offsets[PoseIndex][1][0]].OffsetY, 2, 24);
                    SpriteCache.DrawSlot(painter, typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].SpriteId, DrawX - Player.Offsets[PoseIndex][2][1] - typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][2][2] + typeZ.Tiles[Player.Offsets[PoseIndex][2][0]].OffsetY, 2, 24);
                }
                // Marker Y is DrawY - ContentHeight - (space - 8) + dy; for kind 47 with
                // ContentHeight 40 and dy 0 that gives DrawY-79. When the target's kind is 28 or
                // 41, dx=3 and dy=-12 shift it.
                if (TileMapRenderer.CurrentKey != 51) {
                    int space = 15;
                    if (State.Kind == 47) {
                        space = 47;
                    }
                    if (GetLocalPlayer().Target != null && GetLocalPlayer().Target.Equals(this)) {
                        if (MessageDialog.CurrentDialog == null) {
                            int dx = 0;
                            int dy = 0;
                            if (((AnimatedSprite)GetLocalPlayer().Target).State.Kind == 28 || ((AnimatedSprite)GetLocalPlayer().Target).State.Kind == 41) {
                                dx = 3;
                                dy = -12;
                            }
                            painter.RenderTexture(Monster.SharedHealthTexture, 0, 0, 9, 6, 0, DrawX + dx, DrawY - ContentHeight - (space - 8) + dy, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                    } else {
                        space = 8;
                        if (State.Kind == 47) {
                            space = 40;
                        }
                    }
                }
                verticalOffset = 65;
            }
        }

        // Frames advance on every second FrameCount and wrap to 0, so a 4-frame effect loops every
        // 8 frames.
        if (EffectFrame >= 0 && Effect != null && AppearanceMode == 0) {
            SpriteCache.DrawSlot(painter, Effect.Frames[EffectFrame].SpriteId, DrawX + Effect.Frames[EffectFrame].OffsetX, DrawY + Effect.Frames[EffectFrame].OffsetY - verticalOffset, 0, (UiPainter.AnchorTop | UiPainter.AnchorLeft));
            if (GameState.FrameCount % 2 == 0) {
                EffectFrame++;
                if (EffectFrame >= Effect.Frames.Length) {
                    EffectFrame = 0;
                }
            }
        }
    }

    public void DrawOverlay2(UiPainter painter) {
        // The skip value for ActionCode here is -94, while Draw3 skips on 15.
        if (Player.IsFullLayout || IsHidden || !IsInView() || ActionCode == -94 || State == null) {
            return;
        }
        // A highlighted name is used when this sprite is the main player's target and a plain one
        // otherwise. The -106 set next means Draw3's effect for kind 6, which leaves the offset
        // alone, is drawn 106 px lower than its frame offset.
        if (State.Kind == 6) {
            if (Player.GetMainPlayer().Target != null && Player.GetMainPlayer().Target.Equals((object) this)) {
                TextRenderer.PrimaryFont.DrawStringHighlighted(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetLineHeight() - 3, 7, TextRenderer.OutlineColor);
            } else {
                TextRenderer.PrimaryFont.DrawString(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 1 - TextRenderer.MetricsFont.GetAscent(), 8, TextRenderer.OutlineColor);
            }
            verticalOffset = -106;
            return;
        } else if (State.Kind == 7) {
            // Kind 7 draws no label and leaves verticalOffset as it was.
            return;
        } else if (State.Kind == 45 || State.Kind == (-102)) {
            // Kinds 45 and -102 use the same image-flag lift as Draw3's kinds 50/51.
            if (FrameIndices != null) {
                int rot = 0;
                if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null) {
                    rot = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                }
                if (Player.GetMainPlayer().Target != null && Player.GetLocalPlayer().Target.Equals(this)) {
                    TextRenderer.PrimaryFont.DrawStringSelected(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetHeight() - rot, 1, TextRenderer.OutlineColor);
                } else {
                    TextRenderer.PrimaryFont.DrawStringDimmed(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 8 - TextRenderer.MetricsFont.GetHeight() - rot + 119, 5, TextRenderer.OutlineColor);
                }
            }
            return;
        } else if (State.Kind == 5) {
            if (GetLocalPlayer().Target != null && Player.GetMainPlayer().Target.Equals(this)) {
                TextRenderer.PrimaryFont.DrawStringShadowed(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetHeight() - 19, 5, TextRenderer.OutlineColor);
            } else {
                TextRenderer.PrimaryFont.DrawStringOutlined(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.MetricsFont.GetLineHeight(), 8, TextRenderer.OutlineColor);
            }
            return;
        } else if (TileMapRenderer.CurrentKey != -3) {
            int space = 11;
            if (State.Kind == 31) {
                space = 46;
            }
            if (Player.GetLocalPlayer().Target != null && Player.GetLocalPlayer().Target.Equals(this)) {
                if (TileMapRenderer.CurrentKey != -91) {
                    int dx = 0;
                    int dy = 1;
                    if (((AnimatedSprite)Player.GetLocalPlayer().Target).State.Kind == (-88) || ((AnimatedSprite)Player.GetLocalPlayer().Target).State.Kind == 0) {
                        dx = 1;
                        dy = 10;
                    }
                    TextRenderer.PrimaryFont.DrawStringOutlined(painter, State.SpriteName, DrawX + dx, DrawY - ContentHeight - TextRenderer.MetricsFont.GetAscent() - space + dy, 1, TextRenderer.OutlineColor);
                }
            } else {
                space = 4;
                if (State.Kind == 82) {
                    space = 51;
                }
                if (TileMapRenderer.CurrentKey != 31) {
                    int dx = 1;
                    int dy = 1;
                    if (State.Kind == 106 || State.Kind == 27) {
                        dx = 0;
                        dy = 42;
                    }
                    TextRenderer.PrimaryFont.DrawStringShadowed(painter, State.SpriteName, DrawX + dx, DrawY - ContentHeight - space - TextRenderer.MetricsFont.GetAscent() + dy, 3, TextRenderer.OutlineColor);
                }
            }
        }
        // Reached only by the generic path, including when CurrentKey is -3 and no label is drawn.
        verticalOffset = -121;
    }

    /// <summary>
    /// Both release methods clear HeldObject and differ only in the ActionCode they leave.
    /// </summary>
    public void ReleaseHold() {
        ActionCode = -125;
        HeldObject = null;
    }

    public void CancelAttack() {
        ActionCode = -109;
        HeldObject = null;
    }

    /// <summary>
    /// Both tick fields get the same current Unix millis, so any elapsed time measured between them
    /// starts at zero.
    /// </summary>
    public void Initialize(sbyte slot, int comboCount) {
        slotIndex = slot;
        LastDecayTick = CurrentTick = GameHelper.CurrentUnixMillis();
        ComboCount = comboCount;
    }

    /// <summary>
    /// Reads State without a null check, so State must be set. Facing 0 draws part 0's tile through
    /// DrawSlot, and any other facing draws part 1's tile through DrawEntry, placed from HalfWidth
    /// and the painter's offsets.
    /// </summary>
    public void DrawShadow(UiPainter painter, int x, int y) {
        TileSet type = Level.TileSets[State.FirstPartIndex];
        if (Facing == 0) {
            SpriteCache.DrawSlot(painter, type.Tiles[Player.Offsets[PoseIndex][0][0]].SpriteId, GameState.HalfWidth + 1 - painter.GetOffsetYScaled(), -painter.GetOffsetY(), 0, 1);
            return;
        }
        SpriteCache.DrawEntry(painter, type.Tiles[Player.Offsets[PoseIndex][1][0]].SpriteId, GameState.HalfWidth - 2 - painter.GetOffsetYScaled(), 3 - painter.GetOffsetY(), 7, 3);
    }
}
