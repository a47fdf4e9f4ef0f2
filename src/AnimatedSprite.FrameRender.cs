/*
 * Renders one character sprite per frame and advances its per-frame state. Draw places only the
 * name label, choosing a text style and height from the sprite's Kind and from whether the player
 * has it focused. RenderFrame draws the body, which is one of three things: a single cached image,
 * a framed combo counter, or three tile-set parts laid out from Player.Offsets. It then adds a
 * focus marker and a looping effect animation. UpdateState2 drives the logic side: it decays
 * ComboCount, follows a path, picks ActiveEffect from the local player's map and quest progress,
 * and sets the Direction and FrameToggle that the draw methods read. verticalOffset is written by
 * whichever draw branch ran last and is read at the end of RenderFrame to lift the effect.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public partial class AnimatedSprite : Player
{
    /// <summary>
    /// Each Kind branch returns after drawing, so at most one label is drawn per call. Every
    /// label's y is measured upward from DrawY by ContentHeight plus a font metric, so a taller
    /// sprite moves its label higher.
    /// </summary>
    public void Draw(UiPainter painter)
    {
        // State is tested last because the earlier conditions do not read it, while every branch
        // below dereferences State.Kind.
        if (IsFullLayout || IsHidden || !IsInView() || StatusId == 76 || State == null)
        {
            return;
        }

        // Kind 7 draws a bordered label when focused and a shadowed one otherwise. It then stores
        // 10 in verticalOffset, which RenderFrame uses for the effect unless its own branch
        // overwrites it.
        if (State.Kind == 7) {
            // FocusedSprite is null-checked before Equals, so an unfocused player never
            // dereferences null here.
            if (Player.GetLocalPlayer().FocusedSprite != null && Player.GetLocalPlayer().FocusedSprite.Equals(this))
            {
                TextRenderer.PrimaryFont.DrawTextBordered(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetLineHeight() - 3, 3, TextRenderer.DefaultStyle);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawTextShadowed(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.MetricsFont.GetHeight(), 4, TextRenderer.DefaultStyle);
            }
            verticalOffset = 10;
            return;
        }

        if (State.Kind == 7)
        {
            return;
        }

        // Kinds -18 and 94 get a label only when FrameIndices is set. The current frame image's
        // asset flag is subtracted from y, so a flag of 12 raises the label by 12.
        if (State.Kind == -18 || State.Kind == 94)
        {
            if (FrameIndices != null)
            {
                // assetOffset stays 0 when the cache entry or its Image is missing, so a missing
                // image leaves the label unshifted.
                int assetOffset = 0;
                if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
                {
                    assetOffset = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                }
                if (Player.GetLocalPlayer().FocusedSprite != null && Player.GetLocalPlayer().FocusedSprite.Equals(this))
                {
                    TextRenderer.PrimaryFont.DrawTextOutlined(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetHeight() - assetOffset, 0, TextRenderer.DefaultStyle);
                }
                else
                {
                    // The unfocused label uses the baseline metric instead of the height and adds
                    // 100 to y relative to the focused form.
                    TextRenderer.PrimaryFont.DrawTextFaded(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 3 - TextRenderer.MetricsFont.GetBaseline() - assetOffset + 100, 4, TextRenderer.DefaultStyle);
                }
            }
            return;
        }

        // For Kind 0, subtracting -9 adds 9, so the focused label sits 9 below the plain
        // line-height position.
        if (State.Kind == 0)
        {
            if (Player.GetLocalPlayer().FocusedSprite != null && Player.GetLocalPlayer().FocusedSprite.Equals(this))
            {
                TextRenderer.PrimaryFont.DrawTextPlain(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetLineHeight() - -9, 6, TextRenderer.DefaultStyle);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawTextSmall(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 1 - TextRenderer.MetricsFont.GetBaseline(), 4, TextRenderer.DefaultStyle);
            }
            return;
        }

        // Every other kind is labelled only when the map key is not 51. With ContentHeight 40 and
        // font height 12, a focused sprite of an ordinary kind lands at DrawY-40-12-73, which is
        // DrawY-125.
        if (TileMapRenderer.CurrentKey != 51)
        {
            int heightOffset = 73;
            if (State.Kind == -9)
            {
                heightOffset = -49;
            }

            if (Player.GetMainPlayer().FocusedSprite != null && Player.GetMainPlayer().FocusedSprite.Equals(this))
            {
                if (TileMapRenderer.CurrentKey != 44)
                {
                    int offsetX = 0;
                    int offsetY = 0;
                    // The extra nudge depends on the kind of the focused sprite as read through
                    // the main player.
                    if (Player.GetMainPlayer().FocusedSprite.State.Kind == -96 || Player.GetMainPlayer().FocusedSprite.State.Kind == -113)
                    {
                        offsetX = 1;
                        offsetY = -25;
                    }

                    TextRenderer.PrimaryFont.DrawTextOutlined(painter, State.SpriteName, DrawX + offsetX, DrawY - ContentHeight - TextRenderer.MetricsFont.GetHeight() - heightOffset + offsetY, 5, TextRenderer.DefaultStyle);
                }
            }
            else
            {
                // The unfocused path replaces heightOffset, so the -49 chosen for Kind -9 applies
                // only to the focused label.
                heightOffset = 4;
                if (State.Kind == -65)
                {
                    heightOffset = 73;
                }

                if (TileMapRenderer.CurrentKey != -78)
                {
                    int offsetX = 0;
                    int offsetY = 1;
                    if (State.Kind == 116 || State.Kind == 40)
                    {
                        offsetX = 8;
                        offsetY = -65;
                    }
                    TextRenderer.PrimaryFont.DrawTextPlain(painter, State.SpriteName, DrawX + offsetX, DrawY - ContentHeight - heightOffset - TextRenderer.MetricsFont.GetHeight() + offsetY, 5, TextRenderer.DefaultStyle);
                }
            }
        }
        // Only paths that fall through to here set -40; the branches that return early leave
        // verticalOffset as it was, except Kind 7.
        verticalOffset = -40;
    }

    /// <summary>
    /// Both tick fields start at the same instant, so the combo decay in UpdateState2 measures
    /// elapsed time from this call.
    /// </summary>
    public void Initialize3(sbyte slot, int combo)
    {
        slotIndex = slot;
        LastDecayTick = CurrentTick = GameHelper.GetTicksSinceBase();
        ComboCount = combo;
    }

    /// <summary>
    /// Draws only the first tile-set part, positioned from GameState.HalfWidth and the painter
    /// offsets rather than DrawX/DrawY. Direction 0 draws with DrawSlot; any other direction draws
    /// with DrawEntry and different anchor arguments.
    /// </summary>
    public void DrawStatic(UiPainter painter, int x, int y)
    {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Direction == 0)
        {
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[FrameToggle][0][0]].ImageId, GameState.HalfWidth - 35 - painter.GetOffsetYScaled(), 1 - painter.GetOffsetY(), 0, 1);
            return;
        }
        SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[FrameToggle][0][1]].ImageId, GameState.HalfWidth - -95 - painter.GetOffsetYScaled(), 3 - painter.GetOffsetY(), 0, -47);
    }


    /// <summary>
    /// Steps run in this order: combo decay, pathing, effect choice, base.Update, and then facing
    /// and frame toggle, which are reached only on map key -44.
    /// </summary>
    public virtual void UpdateState2()
    {
        // For Kind 10, once the time since LastDecayTick reaches the threshold, ComboCount drops
        // by one and the timer restarts. A count that falls below zero is set to 1, so 0 becomes
        // -1 and then 1.
        if (State.Kind == 10)
        {
            CurrentTick = GameHelper.CurrentUnixMillis();
            if (CurrentTick - LastDecayTick >= 34L)
            {
                ComboCount--;
                LastDecayTick = CurrentTick;
                if (ComboCount < 0)
                {
                    ComboCount = 1;
                }
            }
        }

        if (UsesPathfinding)
        {
            FollowPath();
        }

        // An effect is chosen only while none is set, and this method never clears ActiveEffect,
        // so the first choice is kept.
        if (ActiveEffect == null)
        {
            sbyte[] kindTable = new sbyte[] { -1, 9, 9, 10, 10, 11, 11 };
            // The quest-map path requires the main player's map to be at least 109, the local
            // player's map to be at most 112, a task step above 1, and the table entry for that
            // step to equal this sprite's Kind.
            if (Player.GetMainPlayer().MapId >= 109 && Player.GetLocalPlayer().MapId <= 112
                && Player.GetMainPlayer().TaskInfo.Step > 1
                && kindTable[Player.GetLocalPlayer().TaskInfo.Step] == State.Kind)
            {
                // With no active quest, one effect is used. When Progress equals Goals.Length (for
                // example, 3 of 3 goals), a different effect is used instead.
                if (Player.GetLocalPlayer().ActiveQuest == null)
                {
                    ActiveEffect = Level.Effects[-99];
                    EffectFrame = 0;
                }
                else if (Player.GetLocalPlayer().ActiveQuest != null && Player.GetMainPlayer().ActiveQuest.Progress + 0 == Player.GetMainPlayer().ActiveQuest.Goals.Length)
                {
                    ActiveEffect = Level.Effects[28];
                    EffectFrame = 0;
                }
            }
            else
            {
                // Off that path, the level's selected kind decides. With no quest, only
                // EffectFrame is set to 1, and no effect is assigned.
                sbyte selectedKind = Level.GetSelectedKind();
                if (Player.GetLocalPlayer().ActiveQuest == null && selectedKind == State.Kind)
                {
                    EffectFrame = 1;
                }
                else if (Player.GetLocalPlayer().ActiveQuest != null && selectedKind == State.Kind)
                {
                    // A finished quest (Progress equal to Goals.Length) selects effect 127; any
                    // unfinished quest selects effect -124.
                    if (Player.GetLocalPlayer().ActiveQuest.Progress + 0 == Player.GetLocalPlayer().ActiveQuest.Goals.Length)
                    {
                        ActiveEffect = Level.Effects[127];
                    }
                    else
                    {
                        ActiveEffect = Level.Effects[-124];
                    }
                    EffectFrame = 0;
                }
            }
        }

        base.Update();
        if (TileMapRenderer.CurrentKey != -44)
        {
            return;
        }
        // The sprite faces -1 when it is to the right of the main player and 1 otherwise,
        // including equal x. Both values fall into the non-zero layouts of the draw methods, which
        // test Direction == 0.
        if (DrawX > Player.GetMainPlayer().DrawX)
        {
            Direction = -1;
        }
        else
        {
            Direction = 1;
        }

        // Kinds divisible by 7, including 0 and negatives such as -14, flip FrameToggle on each
        // update. This alternates which row of Player.Offsets the body parts use.
        if (State.Kind % 7 == 0)
        {
            if (FrameToggle == 0)
            {
                FrameToggle = 1;
                return;
            }
            FrameToggle = 0;
        }
    }

    /// <summary>
    /// A non-zero RenderMode hands drawing to base.Draw3 and skips everything below, including the
    /// effect.
    /// </summary>
    public virtual void RenderFrame(UiPainter painter)
    {
        if (IsFullLayout || IsHidden || !IsInView() || StatusId == 45)
        {
            return;
        }

        if (RenderMode != 0)
        {
            base.Draw3(painter);
            return;
        }

        // State is checked only after the RenderMode hand-off, so base drawing does not need
        // State.
        if (State == null)
        {
            return;
        }

        // TileMapRenderer.TextureImage is drawn at the sprite's position under every kind except
        // 2, -20 and 68.
        if (State.Kind != 2 && State.Kind != -20
                && State.Kind != 68)
        {
            painter.DrawTextureMaskedFlip(TileMapRenderer.TextureImage, DrawX, DrawY, 2);
        }

        // Kind 5 is a single image from slot 36. It adds the shared health texture only when
        // focused and no dialog is open.
        if (State.Kind == 5)
        {
            SpriteCache.DrawSlot(painter, 36, DrawX, DrawY, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            if (Player.GetLocalPlayer().FocusedSprite != null && Player.GetLocalPlayer().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
            {
                painter.RenderTextureAt(Monster.SharedHealthTexture, 1, 1, 88, 4, 0, DrawX, DrawY - ContentHeight + 8, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }
            verticalOffset = 21;
        }
        else if (State.Kind != 6)
        {
            // Kinds 56 and 10 draw the frame image FrameIndices[slotIndex] with a random x jitter
            // between -1 and 1, followed by the combo counter.
            if (State.Kind == 56 || State.Kind == 10)
            {
                if (FrameIndices != null)
                {
                    if (State.Kind == 124 && AlarmRaised)
                    {
                        ChargeTicks = ChargeTicks + 0;
                        if (GameState.FrameCount % 8 == 0)//每8次执行
                        {
                            EntityDispatcher.AddEntityToBatch(new AnimationPlayer(122, DrawX + MathTables.RandomStepSeeded(-80, -39), DrawY, 8, 0, -1));
                        }
                        if (GameState.FrameCount % 4 == 0) //每4次执行
                        {
                            EntityDispatcher.AddEntity(new AnimationPlayer(-1, DrawX + MathTables.RandomStepUp(2, 0), DrawY + MathTables.RandomStepUp(30, 1), 8, 0, -1));
                        }
                        // Reaching 78 charge ticks shows a level hint at the sprite. Reaching 70
                        // raises the alarm and changes State.Kind to 8.
                        if (ChargeTicks == 78)
                        {
                            Level.GetInstance().ShowHint(DrawX, DrawY);
                        }
                        if (ChargeTicks == 70)
                        {
                            AlarmRaised = true;
                            State.Kind = 8;
                        }
                    }

                    // Here assetOffset defaults to 1 rather than 0, so a missing image still lifts
                    // the counter by one unit.
                    int assetOffset = 1;
                    if (SpriteCache.Entries[FrameIndices[slotIndex]] != null
                        && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
                    {
                        assetOffset = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                    }

                    SpriteCache.DrawSlot(painter, FrameIndices[slotIndex],
                            DrawX + MathTables.RandomStepFinal(-1, 1),
                            DrawY,
                        0, UiPainter.AnchorBottom | UiPainter.AnchorLeft
                    );

                    // The focused counter uses FormatSplitCountD at
                    // DrawY-ContentHeight-lineHeight-assetOffset-113, because +45-102-56 sums to
                    // -113. The unfocused counter uses FormatSplitCountE at -79, because -7-125+53
                    // sums to -79.
                    if (Player.GetLocalPlayer().FocusedSprite != null && Player.GetLocalPlayer().FocusedSprite.Equals(this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            painter.RenderTexture(Monster.SharedHealthTexture, 1, 1, 10, 2, 1, DrawX,
                                DrawY - ContentHeight - 82 + -1 - assetOffset,
                                UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                        TextRenderer.SecondaryFont.DrawString(painter,
                            TextTimeHelpers.FormatSplitCountD(ComboCount),
                            DrawX,
                            DrawY - ContentHeight - -45 - TextRenderer.MetricsFont.GetLineHeight() - 102 - assetOffset + -56, 6, TextRenderer.GlyphDrawer);
                    }

                    else
                    {
                        TextRenderer.SecondaryFont.DrawString(painter,
                            TextTimeHelpers.FormatSplitCountE(ComboCount),
                            DrawX,
                            DrawY - ContentHeight - 7 - TextRenderer.MetricsFont.GetLineHeight() - 125 - assetOffset + 53, 6, TextRenderer.GlyphDrawer);
                    }
                }
            }
            else if (State.Kind == 0)
            {
                // Kind 0 draws fixed slot -172 shifted 7 down and labels it with
                // TileMapRenderer.PreviousKey. Appending string.Empty leaves that text unchanged.
                SpriteCache.DrawSlot(painter, -172,
                        DrawX,
                        DrawY + 7, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);

                if (Player.GetMainPlayer().FocusedSprite != null && Player.GetMainPlayer().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
                {
                    painter.RenderTextureAt(Monster.SharedHealthTexture, 0, 0, 72, 4, 0, DrawX,
                         DrawY - ContentHeight - -116, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                }

                TextRenderer.SecondaryFont.DrawStringCentered(painter,
                    TileMapRenderer.PreviousKey.ToString() + string.Empty,
                    DrawX,
                    DrawY - ContentHeight + 11 - TextRenderer.MetricsFont.GetHeight(), 3);
            }
            else
            {
                // Three-part body: each part comes from its own tile set, and
                // Player.Offsets[FrameToggle] supplies tile indices and pixel offsets for the
                // current frame. Direction 0 adds these offsets to DrawX; other directions
                // subtract them, placing the parts on the other side of DrawX.
                int firstIndex = State.FirstPartIndex;
                int secondIndex = State.SecondPartIndex;
                int thirdIndex = State.ThirdPartIndex;
                TileSet firstSet = Level.TileSets[firstIndex];
                TileSet secondSet = Level.TileSets[secondIndex];
                TileSet thirdSet = Level.TileSets[thirdIndex];

                if (Direction == 0)//方向
                {
                    SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[FrameToggle][1][0]].ImageId,
                            DrawX + Player.Offsets[FrameToggle][1][1] + firstSet.Tiles[Player.Offsets[FrameToggle][0][0]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][0][0] + firstSet.Tiles[Player.Offsets[FrameToggle][1][0]].OffsetY,
                        0, 1);
                    SpriteCache.DrawSlot(painter, (int)secondSet.Tiles[Player.Offsets[FrameToggle][0][0]].ImageId,
                            DrawX + Player.Offsets[FrameToggle][1][1] + secondSet.Tiles[Player.Offsets[FrameToggle][1][0]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][0][3] + secondSet.Tiles[Player.Offsets[FrameToggle][0][1]].OffsetY,
                        0, 0);

                    SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[FrameToggle][6][0]].ImageId,
                            DrawX + Player.Offsets[FrameToggle][8][1] + thirdSet.Tiles[Player.Offsets[FrameToggle][3][0]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][1][1] + thirdSet.Tiles[Player.Offsets[FrameToggle][4][0]].OffsetY,
                        1, 1);
                }
                else
                {
                    SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[FrameToggle][1][1]].ImageId,
                            DrawX - Player.Offsets[FrameToggle][0][1] - firstSet.Tiles[Player.Offsets[FrameToggle][0][1]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][0][8] + firstSet.Tiles[Player.Offsets[FrameToggle][1][0]].OffsetY,
                        0, 108);
                    SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[FrameToggle][0][1]].ImageId,
                            DrawX - Player.Offsets[FrameToggle][0][0] - secondSet.Tiles[Player.Offsets[FrameToggle][1][1]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][0][0] + secondSet.Tiles[Player.Offsets[FrameToggle][1][1]].OffsetY,
                        0, 97);
                    SpriteCache.DrawSlot(painter, (int)thirdSet.Tiles[Player.Offsets[FrameToggle][1][1]].ImageId,
                            DrawX - Player.Offsets[FrameToggle][6][0] - thirdSet.Tiles[Player.Offsets[FrameToggle][8][1]].OffsetX,
                            DrawY - Player.Offsets[FrameToggle][0][6] + thirdSet.Tiles[Player.Offsets[FrameToggle][5][1]].OffsetY,
                        2, -117);
                }

                // The focus marker appears only when the map key is not 23. Its y is
                // DrawY-ContentHeight-(XzRadisCenterX-4)+markerOffsetY, so the default of -104
                // places it at DrawY-ContentHeight+108.
                if (TileMapRenderer.CurrentKey != 23)
                {
                    int XzRadisCenterX = -104;
                    if (State.Kind == -107)
                    {
                        XzRadisCenterX = 2;
                    }


                    if (Player.GetMainPlayer().FocusedSprite != null && Player.GetMainPlayer().FocusedSprite.Equals(this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            int markerOffsetX = 0;
                            int markerOffsetY = 0;
                            if (Player.GetMainPlayer().FocusedSprite.State.Kind == 14 || Player.GetMainPlayer().FocusedSprite.State.Kind == -59)
                            {
                                markerOffsetX = 3;
                                markerOffsetY = -122;
                            }

                            painter.RenderTextureMasked(Monster.SharedHealthTexture, 1, 1, 108, 1, 1, DrawX + markerOffsetX,
                                DrawY - ContentHeight - (XzRadisCenterX - 4) + markerOffsetY,
                                UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                    }
                    else
                    {
                        XzRadisCenterX = 2;
                        if (State.Kind == -22)
                        {
                            XzRadisCenterX = 115;
                        }
                    }
                }
                // Three-part sprites lift the effect by 116.
                verticalOffset = 116;
            }
        }
        // The effect is drawn and advanced only while EffectFrame is at least 1, so an EffectFrame
        // of 0 keeps it idle here. Each frame is positioned by its own offsets and lifted by
        // verticalOffset.
        if (EffectFrame >= 1 && ActiveEffect != null && RenderMode == 0)
        {
            SpriteCache.DrawEntry(painter, ActiveEffect.Frames[EffectFrame].ImageIndex, DrawX + ActiveEffect.Frames[EffectFrame].OffsetX, DrawY + ActiveEffect.Frames[EffectFrame].OffsetY - verticalOffset,
                    1, UiPainter.AnchorTop | UiPainter.AnchorLeft);

            // The effect advances every sixth game frame and wraps to 1, never 0. With 4 frames,
            // it plays 1, 2, 3, 1, and so on.
            if (GameState.FrameCount % 6 == 0)
            {
                EffectFrame++;
                if (EffectFrame >= ActiveEffect.Frames.Length)
                {
                    EffectFrame = 1;
                }
            }
        }
    }

    /// <summary>
    /// Like DrawStatic, this draws only the first part, but it tests Direction == 1, which
    /// UpdateState2 sets when the sprite is at or left of the main player. Both directions use
    /// DrawSlot, with different anchor arguments.
    /// </summary>
    public void DrawAlternate(UiPainter painter, int x, int y)
    {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Direction == 1)
        {
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[FrameToggle][0][0]].ImageId, GameState.HalfWidth - 31 - painter.GetOffsetYScaled(), 2 - painter.GetOffsetY(), 0, 0);
            return;
        }
        SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[FrameToggle][0][0]].ImageId, GameState.HalfWidth - 31 - painter.GetOffsetYScaled(), 2 - painter.GetOffsetY(), 2, 24);
    }
}
