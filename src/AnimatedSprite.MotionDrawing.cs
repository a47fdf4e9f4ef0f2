/*
 * Draws one character in two passes that share the verticalOffset field. DrawMotionLayer writes
 * the name label above the head. Its height depends on State.Kind and on whether this sprite is
 * the current player's FocusedSprite. DrawSprite draws a background texture, the body for the
 * current kind, an optional focus marker and counter text, and then a looping effect overlay. The
 * overlay is raised by verticalOffset, and kinds that don't set that field keep whatever value an
 * earlier pass left. The StartMotion methods choose the frame slot, stamp both tick fields and set
 * ComboCount, which DrawSprite shows as text.
 */
using System;

public partial class AnimatedSprite : Player
{
    /// <summary>
    /// Label Y is always DrawY minus ContentHeight minus a title-font height minus a gap that
    /// depends on the kind. Drawing stops at once for full layout, hidden, out-of-view, Status 15
    /// or a null State.
    /// </summary>
    public void DrawMotionLayer(UiPainter painter)
    {
        if (Player.IsFullLayout || IsHidden || !IsInView() || Status == 15 || State == null)
        {
            return;
        }

        // For kind 3 the focused gap is 5 and the unfocused gap is 3, so the focused label sits 2
        // px higher. This branch returns early, skipping every later case.
        if (State.Kind == 3)
        {
            var focused = Player.GetCurrent().FocusedSprite;
            if (focused != null && focused.Equals((object)this))
            {
                TextRenderer.PrimaryFont.DrawString(
                    painter,
                    State.SpriteName,
                    DrawX,
                    DrawY - ContentHeight - TextRenderer.TitleFont.GetHeight() - 5,
                    2,
                    TextRenderer.OutlineDrawer);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawString(
                    painter,
                    State.SpriteName,
                    DrawX,
                    DrawY - ContentHeight - 3 - TextRenderer.TitleFont.GetHeight(),
                    2,
                    TextRenderer.OutlineDrawer);
            }

            // DrawSprite's kind 3 branch overwrites this value with 120 before the effect overlay
            // reads it.
            verticalOffset = 60;
            return;
        }

        // Kind 4 draws no label and leaves verticalOffset unchanged.
        if (State.Kind == 4)
        {
            return;
        }

        // For kinds 50 and 51 nothing is drawn unless FrameIndices is set, and verticalOffset is
        // left as it was. The focused Y ends in -imageFlag, while the unfocused Y nets -8 + 16 =
        // +8, so the unfocused label sits 8 px lower.
        if (State.Kind == 50 || State.Kind == 51)
        {
            if (FrameIndices != null)
            {
                // imageFlag stays 0 when the cache entry or its Image is null, so the label then
                // ignores the asset flag. slotIndex comes from StartMotion and must index
                // FrameIndices, and the result must index SpriteCache.Entries.
                int imageFlag = 0;
                if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
                {
                    imageFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                }

                var focused = Player.GetCurrent().FocusedSprite;
                if (focused != null && focused.Equals((object)this))
                {
                    TextRenderer.PrimaryFont.DrawString(
                        painter,
                        State.SpriteName,
                        DrawX,
                        DrawY - ContentHeight - TextRenderer.TitleFont.GetHeight() - imageFlag,
                        2,
                        TextRenderer.OutlineDrawer);
                }
                else
                {
                    TextRenderer.PrimaryFont.DrawString(
                        painter,
                        State.SpriteName,
                        DrawX,
                        DrawY - ContentHeight - 8 - TextRenderer.TitleFont.GetHeight() - imageFlag + 16,
                        2,
                        TextRenderer.OutlineDrawer);
                }
            }
        }
        else if (State.Kind == 6)
        {
            // For kind 6 the focused gap is 16 and the unfocused gap is 8.
            var focused = Player.GetCurrent().FocusedSprite;
            if (focused != null && focused.Equals((object)this))
            {
                TextRenderer.PrimaryFont.DrawString(
                    painter,
                    State.SpriteName,
                    DrawX,
                    DrawY - ContentHeight - TextRenderer.TitleFont.GetHeight() - 16,
                    2,
                    TextRenderer.OutlineDrawer);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawString(
                    painter,
                    State.SpriteName,
                    DrawX,
                    DrawY - ContentHeight - 8 - TextRenderer.TitleFont.GetHeight(),
                    2,
                    TextRenderer.OutlineDrawer);
            }
        }
        else
        {
            // All other kinds draw no label while CurrentKey is 51 or 113, but verticalOffset
            // still becomes 65. Kind 47 raises the label by 32 px in both focus states: the gap
            // goes from 15 to 47 when focused and from 8 to 40 otherwise.
            if (TileMapRenderer.CurrentKey != 51)
            {
                int nameOffset = 15;
                if (State.Kind == 47)
                {
                    nameOffset = 47;
                }

                var focused = Player.GetCurrent().FocusedSprite;
                if (focused != null && focused.Equals((object)this))
                {
                    if (TileMapRenderer.CurrentKey != 113)
                    {
                        int shiftX = 0;
                        int shiftY = 0;
                        var current = Player.GetCurrent().FocusedSprite;
                        // These are the kinds of the focused sprite, which passed the Equals test
                        // above. Example: focused, kind 28, DrawY 200, ContentHeight 40, title
                        // height 10 gives X = DrawX + 3 and Y = 200 - 40 - 10 - 15 - 12 = 123.
                        if (current != null && current.State.Kind == 28 || current != null && current.State.Kind == 41)
                        {
                            shiftX = 3;
                            shiftY = -12;
                        }

                        TextRenderer.PrimaryFont.DrawString(
                            painter,
                            State.SpriteName,
                            DrawX + shiftX,
                            DrawY - ContentHeight - TextRenderer.TitleFont.GetHeight() - nameOffset + shiftY,
                            2,
                            TextRenderer.OutlineDrawer);
                    }
                }
                else
                {
                    nameOffset = 8;
                    if (State.Kind == 47)
                    {
                        nameOffset = 40;
                    }

                    if (TileMapRenderer.CurrentKey != 113)
                    {
                        int shiftX = 0;
                        int shiftY = 0;
                        // In the unfocused case the sprite's own kind picks the same 3 px right
                        // and 12 px up shift.
                        if (State.Kind == 28 || State.Kind == 41)
                        {
                            shiftX = 3;
                            shiftY = -12;
                        }

                        TextRenderer.PrimaryFont.DrawString(
                            painter,
                            State.SpriteName,
                            DrawX + shiftX,
                            DrawY - ContentHeight - nameOffset - TextRenderer.TitleFont.GetHeight() + shiftY,
                            2,
                            TextRenderer.OutlineDrawer);
                    }
                }
            }

            verticalOffset = 65;
        }
    }

    /// <summary>
    /// slotIndex selects the FrameIndices entry read by the kind 50/51 label and the kind 90/117
    /// body. Both tick fields get the same GetTicksSinceBase value, and ComboCount becomes the
    /// counter text.
    /// </summary>
    public void StartMotion(sbyte slot, int count)
    {
        slotIndex = slot;
        LastDecayTick = CurrentTick = GameHelper.GetTicksSinceBase();
        ComboCount = count;
    }

    /// <summary>
    /// Performs exactly the same three assignments as StartMotion.
    /// </summary>
    public void RestartMotion(sbyte slot, int count)
    {
        slotIndex = slot;
        LastDecayTick = CurrentTick = GameHelper.GetTicksSinceBase();
        ComboCount = count;
    }

    /// <summary>
    /// Returns early on full layout, hidden, out-of-view or Status 59. A nonzero MorphId hands
    /// drawing to base.Draw3 and skips everything else here, including the effect overlay.
    /// </summary>
    public virtual void DrawSprite(UiPainter painter)
    {
        if (Player.IsFullLayout || IsHidden || !IsInView() || Status == 59)
        {
            return;
        }

        if (MorphId != 0)
        {
            base.Draw3(painter);
            return;
        }

        // This null check comes after the morph test, so a morphed sprite is drawn even without a
        // State.
        if (State == null)
        {
            return;
        }

        // Every kind except 0, 24 and -51 gets this texture first, so the body drawn afterwards
        // paints over it.
        if (State.Kind != 0 && State.Kind != 24 &&
            State.Kind != -51)
        {
            painter.DrawTextureMaskedFlip(TileMapRenderer.TextureImage, DrawX, DrawY, 3);
        }

        if (State.Kind == 3)
        {
            // Kind 3 draws cache entry -48 as its body. The focus marker is shown only when this
            // sprite is focused and no MessageDialog is open.
            SpriteCache.DrawEntry(painter, -48, DrawX, DrawY, 1,
                                  UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            if (Player.GetActive().FocusedSprite != null && Player.GetCurrent().FocusedSprite.Equals((object)this) && MessageDialog.CurrentDialog == null)
            {
                painter.RenderTexture(
                    Monster.SharedHealthTexture,
                    1,
                    1,
                    57,
                    1,
                    1,
                    DrawX,
                    DrawY - ContentHeight + 1,
                    UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }

            // This lifts the effect overlay 120 px above DrawY.
            verticalOffset = 120;
        }
        else if (State.Kind != 0)
        {
            // Kinds 90 and 117 draw the FrameIndices[slotIndex] entry, with X moved by
            // MathTables.RandomStepUp(-1, 0). This branch leaves verticalOffset unchanged.
            if (State.Kind == 90 || State.Kind == 117)
            {
                if (FrameIndices != null)
                {
                    int imageFlag = 0;
                    if (SpriteCache.Entries[FrameIndices[slotIndex]] != null &&
                        SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
                    {
                        imageFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
                    }

                    SpriteCache.DrawEntry(painter, FrameIndices[slotIndex],
                                          DrawX + MathTables.RandomStepUp(-1, 0), DrawY, 0,
                                          UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                    if (Player.GetCurrent().FocusedSprite != null && Player.GetActive().FocusedSprite.Equals((object)this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            // The constants net to +90, so the marker Y is DrawY - ContentHeight +
                            // 90 - imageFlag.
                            painter.RenderTexture(Monster.SharedHealthTexture, 0, 1, 84, 3, 0, DrawX,
                                                  DrawY - ContentHeight - -24 + 66 - imageFlag,
                                                  UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }

                        // The constants net to +120 + 121 - 39 = +202, so the Y is DrawY -
                        // ContentHeight + 202 - line height - imageFlag. The focused counter uses
                        // FormatSplitCountA; the unfocused one uses FormatSplitCountG.
                        TextRenderer.NumberFont.DrawOutlined(
                            painter,
                            TextTimeHelpers.FormatSplitCountA(ComboCount),
                            DrawX,
                            DrawY - ContentHeight - -120 - TextRenderer.TitleFont.GetLineHeight() - -121 -
                            imageFlag + -39,
                            4,
                            TextRenderer.GlyphDrawer);
                    }
                    else
                    {
                        // The constants net to -2 + 4 + 69 = +71, so the Y is DrawY -
                        // ContentHeight + 71 - char height - imageFlag.
                        TextRenderer.NumberFont.DrawOutlined(
                            painter,
                            TextTimeHelpers.FormatSplitCountG(ComboCount),
                            DrawX,
                            DrawY - ContentHeight - 2 - TextRenderer.TitleFont.GetCharHeight() - -4 -
                            imageFlag + 69,
                            7,
                            TextRenderer.GlyphDrawer);
                    }
                }
            }
            else if (State.Kind == 2)
            {
                // Kind 2 draws slot -8 lowered by 5 px. Its marker sits at DrawY - ContentHeight +
                // 64, and its text is TileMapRenderer.PreviousKey, which appending string.Empty
                // leaves unchanged.
                SpriteCache.DrawSlot(painter, -8, DrawX, DrawY + 5, 1,
                                     UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                if (Player.GetActive().FocusedSprite != null && Player.GetActive().FocusedSprite.Equals((object)this) && MessageDialog.CurrentDialog == null)
                {
                    painter.RenderTexture(Monster.SharedHealthTexture, 1, 1, -90, 6, 0, DrawX,
                                          DrawY - ContentHeight - -64,
                                          UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                }

                TextRenderer.NumberFont.DrawPlain(
                    painter,
                    TileMapRenderer.PreviousKey.ToString() + string.Empty,
                    DrawX,
                    DrawY - ContentHeight + -22 - TextRenderer.TitleFont.GetHeight(),
                    0);
            }
            else
            {
                // The body is built from three tiles. Each part's tile set comes from a State
                // index, and each tile index and pixel shift is read from
                // Player.Offsets[PoseIndex]. All of these indices must be in range or the draw
                // throws.
                int firstIndex = State.FirstPartIndex;
                int secondIndex = State.SecondPartIndex;
                int thirdIndex = State.ThirdPartIndex;
                TileSet firstSet = Level.TileSets[firstIndex];
                TileSet secondSet = Level.TileSets[secondIndex];
                TileSet thirdSet = Level.TileSets[thirdIndex];
                // Facing 1 adds the pose offsets to DrawX. Any other facing subtracts them, which
                // mirrors the parts around DrawX. Parts are drawn first, second, third, so later
                // parts cover earlier ones.
                if (Facing == 1)
                {
                    SpriteCache.DrawEntry(painter,
                                          firstSet.Tiles[Player.Offsets[PoseIndex][1][0]]
                                              .ImageId,
                                          DrawX + Player.Offsets[PoseIndex][0][1] + firstSet.Tiles[
                                              Player.Offsets[PoseIndex][0][0]].OffsetX,
                                          DrawY - Player.Offsets[PoseIndex][1][8] + firstSet.Tiles[
                                              Player.Offsets[PoseIndex][1][1]].OffsetY,
                                          1, 0);
                    SpriteCache.DrawSlot(painter,
                                         (int)secondSet.Tiles[Player.Offsets[PoseIndex][1][1]].ImageId,
                                         DrawX + Player.Offsets[PoseIndex][1][1] + secondSet.Tiles[
                                             Player.Offsets[PoseIndex][0][0]].OffsetX,
                                         DrawY - Player.Offsets[PoseIndex][0][8] + secondSet.Tiles[
                                             Player.Offsets[PoseIndex][0][1]].OffsetY,
                                         0, 0);
                    SpriteCache.DrawSlot(painter,
                                         (int)thirdSet.Tiles[Player.Offsets[PoseIndex][7][0]].ImageId,
                                         DrawX + Player.Offsets[PoseIndex][5][1] + thirdSet.Tiles[
                                             Player.Offsets[PoseIndex][1][1]].OffsetX,
                                         DrawY - Player.Offsets[PoseIndex][1][5] + thirdSet.Tiles[
                                             Player.Offsets[PoseIndex][2][1]].OffsetY,
                                         0, 1);
                }
                else
                {
                    SpriteCache.DrawEntry(painter,
                                          firstSet.Tiles[Player.Offsets[PoseIndex][0][1]]
                                              .ImageId,
                                          DrawX - Player.Offsets[PoseIndex][0][0] - firstSet.Tiles[
                                              Player.Offsets[PoseIndex][1][1]].OffsetX,
                                          DrawY - Player.Offsets[PoseIndex][0][6] + firstSet.Tiles[
                                              Player.Offsets[PoseIndex][1][0]].OffsetY,
                                          7, 67);
                    SpriteCache.DrawSlot(painter,
                                         (int)secondSet.Tiles[Player.Offsets[PoseIndex][1][0]]
                                             .ImageId,
                                         DrawX - Player.Offsets[PoseIndex][0][0] - secondSet.Tiles[
                                             Player.Offsets[PoseIndex][0][0]].OffsetX,
                                         DrawY - Player.Offsets[PoseIndex][0][0] + secondSet.Tiles[
                                             Player.Offsets[PoseIndex][1][0]].OffsetY,
                                         7, 34);
                    SpriteCache.DrawEntry(painter,
                                          thirdSet.Tiles[Player.Offsets[PoseIndex][7][1]]
                                              .ImageId,
                                          DrawX - Player.Offsets[PoseIndex][6][0] - thirdSet.Tiles[
                                              Player.Offsets[PoseIndex][5][0]].OffsetX,
                                          DrawY - Player.Offsets[PoseIndex][0][8] + thirdSet.Tiles[
                                              Player.Offsets[PoseIndex][5][1]].OffsetY,
                                          5, -77);
                }

                // No marker is drawn while CurrentKey is 121. Y = DrawY - ContentHeight -
                // (markerOffset - 1) + markerShiftY. Example: the default -73 and shift 1 give
                // DrawY - ContentHeight + 75.
                if (TileMapRenderer.CurrentKey != 121)
                {
                    int markerOffset = -73;
                    if (State.Kind == -113)
                    {
                        markerOffset = 20;
                    }

                    if (Player.GetActive().FocusedSprite != null && Player.GetCurrent().FocusedSprite.Equals((object)this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            int markerShiftX = 0;
                            int markerShiftY = 1;
                            // When the focused sprite's kind is -109 or 26, the marker moves 5 px
                            // right and its Y grows by 85 instead of 1.
                            if (Player.GetActive().FocusedSprite.State.Kind == -109 || Player.GetCurrent().FocusedSprite.State.Kind == 26)
                            {
                                markerShiftX = 5;
                                markerShiftY = 85;
                            }

                            painter.RenderTextureAt(Monster.SharedHealthTexture, 0, 0, 32, 0, 1, DrawX + markerShiftX,
                                                    DrawY - ContentHeight - (markerOffset - 1) + markerShiftY,
                                                    UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                    }
                }

                // Only this branch and the kind 3 branch set verticalOffset in DrawSprite.
                verticalOffset = 105;
            }
        }

        // A negative EffectFrame hides the overlay. The overlay is drawn after the body so it
        // appears on top.
        if (EffectFrame >= 0 && Effect != null && MorphId == 0)
        {
            // The overlay is anchored at its top, and each frame's OffsetX and OffsetY move it
            // relative to DrawX and DrawY - verticalOffset.
            SpriteCache.DrawEntry(painter, Effect.Frames[EffectFrame].SpriteId,
                                  DrawX + Effect.Frames[EffectFrame].OffsetX,
                                  DrawY + Effect.Frames[EffectFrame].OffsetY - verticalOffset, 1,
                                  UiPainter.AnchorTop | UiPainter.AnchorLeft);

            // The frame advances only on even FrameCount values, so each frame shows for two game
            // frames. With 4 frames the loop repeats every 8 game frames and wraps back to 0.
            if (GameState.FrameCount % 2 == 0)
            {
                EffectFrame++;
                if (EffectFrame >= Effect.Frames.Length)
                {
                    EffectFrame = 0;
                }
            }
        }
    }

    /// <summary>
    /// Stamps both tick fields with CurrentUnixMillis instead of GetTicksSinceBase. Which starter
    /// ran therefore decides the time base stored in CurrentTick and LastDecayTick.
    /// </summary>
    public void StartMotionTimed(sbyte slot, int count)
    {
        slotIndex = slot;
        LastDecayTick = CurrentTick = GameHelper.CurrentUnixMillis();
        ComboCount = count;
    }
}
