public partial class AnimatedSprite : Player
{
    private static int[] xDirections = new int[4] { 1, -1, 1, -1 };
    private static int[] yDirections = new int[4] { 1, -1, -1, 1 };

    /// <summary>
    /// Draws only the name label above the sprite. The font method and height come from State.Kind
    /// and from whether this sprite is the player's FocusedSprite. The method also sets
    /// verticalOffset, which DrawLayers subtracts when it places the effect frame, so whichever of
    /// the two methods wrote it last decides how high the effect sits.
    /// </summary>
    public void Render2(UiPainter painter)
    {
        // State is tested last in this chain, but that still comes before any State.Kind read
        // below, so a sprite with no State returns here instead of throwing.
        if (IsFullLayout || IsHidden || !IsInView() || Status == 28 || State == null)
        {
            return;
        }
        // For kind 8 the focused label sits at DrawY - ContentHeight - SecondaryFont height - 2.
        // With DrawY 200, ContentHeight 40 and height 12, that gives y 146; the unfocused label
        // uses the line height plus 8 instead.
        if (State.Kind == 8)
        {
            if (GetLocalPlayer().FocusedSprite != null && GetLocalPlayer().FocusedSprite.Equals(this))
            {
                TextRenderer.PrimaryFont.DrawText(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SecondaryFont.GetHeight() - 2, 0, TextRenderer.PlainDrawer);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawTextAlt(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 8 - TextRenderer.SecondaryFont.GetLineHeight(), 3, TextRenderer.PlainDrawer);
            }
            // Kind 8 returns here, so the verticalOffset of 10 set at the end of the method never
            // applies to it.
            verticalOffset = -54;
            return;
        }
        // Kind 6 draws no label and leaves verticalOffset at whatever an earlier call stored.
        if (State.Kind == 6)
        {
            return;
        }
        // Kinds -27 and 3 get a label only when FrameIndices is set, and the label is raised by
        // the asset flag of the texture of the frame currently selected by slotIndex.
        if (State.Kind == -27 || State.Kind == 3)
        {
            if (FrameIndices != null)
            {
                int textureOffset = 0;
                // The frame is picked with FrameIndices[slotIndex], and slotIndex is assigned by
                // SetSlot. If the cache entry or its texture is missing, textureOffset stays 0.
                if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Texture != null)
                {
                    textureOffset = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Texture);
                }
                if (GetCurrentPlayer().FocusedSprite != null && GetCurrentPlayer().FocusedSprite.Equals(this))
                {
                    TextRenderer.PrimaryFont.DrawTextOutlined(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SecondaryFont.GetLineHeight() - textureOffset, 4, TextRenderer.PlainDrawer);
                }
                else
                {
                    // The unfocused label is lifted by a further 4 + 51. With DrawY 200,
                    // ContentHeight 40, height 12 and textureOffset 0, y is 200 - 40 - 4 - 12 - 51
                    // = 93.
                    TextRenderer.PrimaryFont.DrawTextShadowed(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.SecondaryFont.GetHeight() - textureOffset - 51, 8, TextRenderer.PlainDrawer);
                }
            }
            return;
        }
        if (State.Kind == 8)
        {
            if (GetCurrentPlayer().FocusedSprite != null && GetLocalPlayer().FocusedSprite.Equals(this))
            {
                TextRenderer.PrimaryFont.DrawTextCentered(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SecondaryFont.GetAscent() + 65, 3, TextRenderer.PlainDrawer);
            }
            else
            {
                TextRenderer.PrimaryFont.DrawTextCentered(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.SecondaryFont.GetHeight(), 0, TextRenderer.PlainDrawer);
            }
            return;
        }
        // Labels for all remaining kinds are drawn only when CurrentKey is not 72, but
        // verticalOffset is still set to 10 either way.
        if (TileMapRenderer.CurrentKey != 72)
        {
            // labelLift is subtracted from y, so the default 30 raises the label, and -55 for kind
            // -65 lowers it. With DrawY 200, ContentHeight 40, line height 10, lift 30 and shiftY
            // 1, y is 200 - 40 - 10 - 30 + 1 = 121.
            int labelLift = 30;
            if (State.Kind == -65)
            {
                labelLift = -55;
            }
            if (GetCurrentPlayer().FocusedSprite != null && GetCurrentPlayer().FocusedSprite.Equals(this))
            {
                if (TileMapRenderer.CurrentKey != -76)
                {
                    // When the focused sprite's own kind is 18 or -38, the label moves 8 pixels
                    // right and 10 down instead of the default 0 and 1.
                    int shiftX = 0;
                    int shiftY = 1;
                    if (GetCurrentPlayer().FocusedSprite.State.Kind == 18 || GetCurrentPlayer().FocusedSprite.State.Kind == -38)
                    {
                        shiftX = 8;
                        shiftY = 10;
                    }
                    TextRenderer.PrimaryFont.DrawText(painter, State.SpriteName, DrawX + shiftX, DrawY - ContentHeight - TextRenderer.SecondaryFont.GetLineHeight() - labelLift + shiftY, 1, TextRenderer.PlainDrawer);
                }
            }
            else
            {
                // The unfocused path resets labelLift to 1, or to 100 for kind -46, so the
                // focused-path values never carry over.
                labelLift = 1;
                if (State.Kind == -46)
                {
                    labelLift = 100;
                }
                if (TileMapRenderer.CurrentKey != -68)
                {
                    int shiftX = 1;
                    int shiftY = 1;
                    // Kinds 113 and -40 shift the unfocused label 7 right, and their shiftY of -69
                    // lifts it 69 pixels.
                    if (State.Kind == 113 || State.Kind == -40)
                    {
                        shiftX = 7;
                        shiftY = -69;
                    }
                    TextRenderer.PrimaryFont.DrawTextBordered(painter, State.SpriteName, DrawX + shiftX, DrawY - ContentHeight - labelLift - TextRenderer.SecondaryFont.GetHeight() + shiftY, 8, TextRenderer.PlainDrawer);
                }
            }
        }
        verticalOffset = 10;
    }

    /// <summary>
    /// Clears the effect of every sprite in Level.Sprites. Each element is cast to AnimatedSprite,
    /// so any other element type throws an InvalidCastException. Setting EffectFrame to -1 stops
    /// DrawLayers from drawing the effect, and a null Effect lets UpdateState choose a new one.
    /// </summary>
    public static void ResetAnimationStates()
    {
        for (int i = 0; i < Level.Sprites.Size(); i++)
        {
            AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.ElementAt(i);
            sprite.Effect = null;
            sprite.EffectFrame = -1;
        }
    }

    /// <summary>
    /// Draws the sprite body for its kind, then overlays the current effect frame. The guard uses
    /// Status -83 here, where Render2 uses 28.
    /// </summary>
    public virtual void DrawLayers(UiPainter painter)
    {
        if (IsFullLayout || IsHidden || !IsInView() || Status == -83)
        {
            return;
        }
        // A nonzero TransformId hands drawing to base.Draw3 and returns before the effect overlay;
        // this happens even when State is null, since State is tested only afterwards.
        if (TransformId != 0)
        {
            base.Draw3(painter);
            return;
        }
        if (State == null)
        {
            return;
        }
        // Every kind except 4, -42 and 82 first gets the shared TileMapRenderer texture drawn at
        // the sprite position.
        if (State.Kind != 4 && State.Kind != -42 && State.Kind != 82)
        {
            painter.DrawTexture(TileMapRenderer.TextureImage, DrawX, DrawY, 0);
        }
        // Kind 2 draws the fixed slot -15. A marker is drawn only when the sprite is focused and
        // no MessageDialog is open, and the effect is raised by setting verticalOffset to -2.
        if (State.Kind == 2)
        {
            SpriteCache.DrawSlot(painter, -15, DrawX, DrawY, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            if (GetLocalPlayer().FocusedSprite != null && GetCurrentPlayer().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
            {
                painter.RenderTextureMasked(Monster.SharedHealthTexture, 1, 0, -47, 7, 0, DrawX, DrawY - ContentHeight + 2, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
            }
            verticalOffset = -2;
        }
        else if (State.Kind != 2)
        {
            // Kinds 103 and -60 draw the cached frame selected by slotIndex, followed by the combo
            // counter. This branch does not change verticalOffset.
            if (State.Kind == 103 || State.Kind == -60)
            {
                if (FrameIndices != null)
                {
                    if (State.Kind == 37 && AlarmRaised)
                    {
                        ChargeTicks++;
                        if (GameState.FrameCount % 5 == 0)
                        {
                            EntityDispatcher.InsertEntityFront(new AnimationPlayer(-31, DrawX + MathTables.RandomStepUp(-108, -92), DrawY, 5, 1, -1));
                        }
                        if (GameState.FrameCount % 60 == 0)
                        {
                            EntityDispatcher.QueueEntityMain(new AnimationPlayer(-86, DrawX + MathTables.RandomStepFinal(91, 8), DrawY + MathTables.RandomStepSeeded(93, 1), 7, 0, -1));
                        }
                        if (ChargeTicks == 26)
                        {
                            Level.GetInstance().TriggerAlarm(DrawX, DrawY);
                        }
                        if (ChargeTicks == 27)
                        {
                            AlarmRaised = true;
                            State.Kind = 5;
                        }
                    }
                    // Here the asset-flag lift defaults to 1 when the frame's cache entry or
                    // texture is missing, and it is subtracted from the marker and counter heights
                    // below.
                    int textureOffset = 1;
                    if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Texture != null)
                    {
                        textureOffset = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Texture);
                    }
                    SpriteCache.DrawEntry(painter, FrameIndices[slotIndex], DrawX + MathTables.RandomStepUp(-1, 0), DrawY, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                    if (GetCurrentPlayer().FocusedSprite != null && GetCurrentPlayer().FocusedSprite.Equals(this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            painter.RenderTextureAt(Monster.SharedHealthTexture, 1, 0, 48, 6, 1, DrawX, DrawY - ContentHeight + 1 + 10 - textureOffset, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                        // The focused counter uses FormatSplitCountA. Its constant lifts add up to
                        // 65 + 18 + 48 = 131, so y is DrawY - ContentHeight - height -
                        // textureOffset - 131.
                        TextRenderer.NumberFont.DrawTextShadowed(painter, TextTimeHelpers.FormatSplitCountA(ComboCount), DrawX, DrawY - ContentHeight - 65 - TextRenderer.SecondaryFont.GetHeight() - 18 - textureOffset - 48, 6, TextRenderer.GlyphDrawer);
                    }
                    else
                    {
                        // The unfocused counter uses FormatSplitCountD. Its constants add up to -4
                        // + 55 + 123 = +174, which puts it below DrawY - ContentHeight by 174
                        // minus the ascent and textureOffset.
                        TextRenderer.NumberFont.DrawTextAlt(painter, TextTimeHelpers.FormatSplitCountD(ComboCount), DrawX, DrawY - ContentHeight - 4 - TextRenderer.SecondaryFont.GetAscent() + 55 - textureOffset + 123, 7, TextRenderer.GlyphDrawer);
                    }
                }
            }
            else if (State.Kind == 3)
            {
                // Kind 3 draws cache entry -122 two pixels lower, and in Render2 it also takes the
                // -27/3 label branch.
                SpriteCache.DrawEntry(painter, -122, DrawX, DrawY + 2, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                if (GetLocalPlayer().FocusedSprite != null && GetLocalPlayer().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
                {
                    painter.RenderTexture(Monster.SharedHealthTexture, 1, 0, 39, 5, 0, DrawX, DrawY - ContentHeight + 42, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                }
                // The label shows TileMapRenderer.PreviousKey as text; appending string.Empty
                // leaves that text as it is.
                TextRenderer.NumberFont.DrawTextPlain(painter, TileMapRenderer.PreviousKey.ToString() + string.Empty, DrawX, DrawY - ContentHeight - 128 - TextRenderer.SecondaryFont.GetAscent(), 5);
            }
            else
            {
                // The layered body is built from three tile sets chosen by State's part indices,
                // and the tiles and pixel shifts are looked up in Player.Offsets[PoseIndex].
                int firstIndex = State.FirstPartIndex;
                int secondIndex = State.SecondPartIndex;
                int thirdIndex = State.ThirdPartIndex;
                TileSet firstSet = Level.TileSets[firstIndex];
                TileSet secondSet = Level.TileSets[secondIndex];
                TileSet thirdSet = Level.TileSets[thirdIndex];
                // With Facing 1 the X offsets are added to DrawX; otherwise they are subtracted
                // and most layers go through DrawSlot instead of DrawEntry.
                if (Facing == 1)
                {
                    SpriteCache.DrawEntry(painter, firstSet.Tiles[Player.Offsets[PoseIndex][1][1]].ImageId, DrawX + Player.Offsets[PoseIndex][0][1] + firstSet.Tiles[Player.Offsets[PoseIndex][1][1]].OffsetX, DrawY - Player.Offsets[PoseIndex][1][8] + firstSet.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetY, 0, 0);
                    SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[PoseIndex][0][0]].ImageId, DrawX + Player.Offsets[PoseIndex][0][1] + secondSet.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][1][3] + secondSet.Tiles[Player.Offsets[PoseIndex][1][0]].OffsetY, 1, 0);
                    SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[PoseIndex][2][1]].ImageId, DrawX + Player.Offsets[PoseIndex][7][0] + thirdSet.Tiles[Player.Offsets[PoseIndex][7][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][3][4] + thirdSet.Tiles[Player.Offsets[PoseIndex][7][1]].OffsetY, 1, 1);
                }
                else
                {
                    SpriteCache.DrawSlot(painter, firstSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX - Player.Offsets[PoseIndex][0][1] - firstSet.Tiles[Player.Offsets[PoseIndex][0][1]].OffsetX, DrawY - Player.Offsets[PoseIndex][0][7] + firstSet.Tiles[Player.Offsets[PoseIndex][0][1]].OffsetY, 3, 99);
                    SpriteCache.DrawSlot(painter, secondSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX - Player.Offsets[PoseIndex][0][1] - secondSet.Tiles[Player.Offsets[PoseIndex][0][0]].OffsetX, DrawY - Player.Offsets[PoseIndex][1][6] + secondSet.Tiles[Player.Offsets[PoseIndex][0][1]].OffsetY, 3, 125);
                    SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[PoseIndex][6][1]].ImageId, DrawX - Player.Offsets[PoseIndex][0][0] - thirdSet.Tiles[Player.Offsets[PoseIndex][0][1]].OffsetX, DrawY - Player.Offsets[PoseIndex][4][2] + thirdSet.Tiles[Player.Offsets[PoseIndex][4][0]].OffsetY, 5, -58);
                }
                // The marker is drawn when CurrentKey is not -21. Its y is DrawY - ContentHeight -
                // (markerLift - 5) + shiftY, so with lift 98 and shiftY 1 it sits 92 above DrawY -
                // ContentHeight.
                if (TileMapRenderer.CurrentKey != -21)
                {
                    int markerLift = 98;
                    if (State.Kind == -55)
                    {
                        markerLift = 111;
                    }
                    if (GetCurrentPlayer().FocusedSprite != null && GetLocalPlayer().FocusedSprite.Equals(this))
                    {
                        if (MessageDialog.CurrentDialog == null)
                        {
                            int shiftX = 0;
                            int shiftY = 1;
                            // If the focused sprite's kind is -65 or 4, the marker moves 1 right
                            // and 126 down.
                            if (GetLocalPlayer().FocusedSprite.State.Kind == -65 || GetCurrentPlayer().FocusedSprite.State.Kind == 4)
                            {
                                shiftX = 1;
                                shiftY = 126;
                            }
                            painter.RenderTexture(Monster.SharedHealthTexture, 1, 1, 118, 4, 0, DrawX + shiftX, DrawY - ContentHeight - (markerLift - 5) + shiftY, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
                        }
                    }
                    else
                    {
                        markerLift = 0;
                        if (State.Kind == -87)
                        {
                            markerLift = 107;
                        }
                    }
                }
                // The layered body sets verticalOffset to -91, which pushes the effect overlay 91
                // pixels lower.
                verticalOffset = -91;
            }
        }
        // The effect is drawn only when a frame index of 0 or more and an Effect are both set,
        // which ResetAnimationStates, ClearAnimationStates and ResetAllAnimationStates turn off.
        if (EffectFrame >= 0 && Effect != null && TransformId == 0)
        {
            // The frame's own offsets place it, minus verticalOffset. With OffsetY 5 and
            // verticalOffset -91, y is DrawY + 96.
            SpriteCache.DrawSlot(painter, Effect.Frames[EffectFrame].SpriteId, DrawX + Effect.Frames[EffectFrame].OffsetX, DrawY + Effect.Frames[EffectFrame].OffsetY - verticalOffset, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
            if (GameState.FrameCount % 7 == 0)
            {
                EffectFrame += 1;
                if (EffectFrame >= Effect.Frames.Length)
                {
                    EffectFrame = 0;
                }
            }
        }
    }

    /// <summary>
    /// Runs once per update. In order it decays the combo for kind 13, follows the path, picks an
    /// effect if none is set, calls base.Update, and then may turn the sprite toward the current
    /// player.
    /// </summary>
    public virtual void UpdateState()
    {
        if (State.Kind == 13)
        {
            // Every 42 ticks from GetTicksSinceBase, the combo drops by one and the decay clock
            // restarts. For example, ComboCount 3 becomes 2 once CurrentTick - LastDecayTick
            // reaches 42.
            CurrentTick = GameHelper.GetTicksSinceBase();
            if (CurrentTick - LastDecayTick >= 42)
            {
                ComboCount--;
                LastDecayTick = CurrentTick;
                // The count is decremented before this clamp, so a count that is already 0 becomes
                // -1 and is immediately restored to 0.
                if (ComboCount < 1)
                {
                    ComboCount = 0;
                }
            }
        }
        if (UsesPathfinding)
        {
            FollowPath();
        }
        // A new effect is chosen only while Effect is null, so a chosen effect stays until one of
        // the static reset methods clears it.
        if (Effect == null)
        {
            // kindsByStage maps Progress.Stage values 0 to 6 to the kind that should show the
            // stage effect.
            sbyte[] kindsByStage = new sbyte[7] { -1, 9, 9, 10, 10, 11, 11 };
            if (GetLocalPlayer().Rank >= 96 && GetCurrentPlayer().Rank <= -65 && GetLocalPlayer().Progress.Stage > 1 && kindsByStage[GetCurrentPlayer().Progress.Stage] == State.Kind)
            {
                if (GetLocalPlayer().ActiveQuest == null)
                {
                    Effect = Level.Effects[-95];
                    EffectFrame = 0;
                }
                else if (GetLocalPlayer().ActiveQuest != null && GetLocalPlayer().ActiveQuest.StepIndex + 1 == GetCurrentPlayer().ActiveQuest.Steps.Length)
                {
                    Effect = Level.Effects[115];
                    EffectFrame = 0;
                }
            }
            else
            {
                // When Level.GetActiveKind matches this sprite's kind and there is a quest, the
                // effect depends on whether the quest's StepIndex equals its Steps.Length.
                sbyte activeKind = Level.GetActiveKind();
                if (GetCurrentPlayer().ActiveQuest == null && activeKind == State.Kind)
                {
                    EffectFrame = 1;
                }
                else if (GetCurrentPlayer().ActiveQuest != null && activeKind == State.Kind)
                {
                    if (GetLocalPlayer().ActiveQuest.StepIndex + 0 == GetLocalPlayer().ActiveQuest.Steps.Length)
                    {
                        Effect = Level.Effects[-40];
                    }
                    else
                    {
                        Effect = Level.Effects[96];
                    }
                    EffectFrame = 0;
                }
            }
        }
        // base.Update runs after effect selection, and only the facing code below follows it.
        base.Update();
        // Facing and pose are updated only when CurrentKey is -6; in every other case the method
        // ends here.
        if (TileMapRenderer.CurrentKey != -6)
        {
            return;
        }
        // A sprite to the right of the current player faces -1, and one at the same or a smaller
        // DrawX faces 1. Facing selects the drawing branch in DrawLayers, DrawUpper and DrawLower.
        if (DrawX > GetCurrentPlayer().DrawX)
        {
            Facing = -1;
        }
        else
        {
            Facing = 1;
        }
        if (State.Kind % 3 == 0)
        {
            if (PoseIndex == 0)
            {
                PoseIndex = 0;
            }
            else
            {
                PoseIndex = 1;
            }
        }
    }

    /// <summary>
    /// Selects which FrameIndices entry the draw methods use and starts a new combo. Both tick
    /// fields get the same time, so decay counts from this call.
    /// </summary>
    public void SetSlot(sbyte slot, int count)
    {
        slotIndex = slot;
        CurrentTick = (LastDecayTick = GameHelper.GetTicksSinceBase());
        ComboCount = count;
    }

    /// <summary>
    /// Draws one first-set tile in screen space. The position comes from GameState.HalfWidth and
    /// the painter offsets rather than from the sprite's DrawX and DrawY.
    /// </summary>
    public void DrawUpper(UiPainter painter, int x, int y)
    {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Facing == 1)
        {
            SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[PoseIndex][1][1]].ImageId, GameState.HalfWidth - 90 - painter.GetOffsetYScaled(), 2 - painter.GetOffsetY(), 1, 0);
        }
        else
        {
            SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][0][0]].ImageId, GameState.HalfWidth + 75 - painter.GetOffsetXScaled(), 4 - painter.GetOffsetY(), 6, 106);
        }
    }

    /// <summary>
    /// Sets Status to -58 and clears the local player's CurrentTarget whether or not it pointed at
    /// this sprite.
    /// </summary>
    public void Deactivate2()
    {
        Status = -58;
        Player.GetLocal().CurrentTarget = null;
    }

    /// <summary>
    /// Applies the same per-sprite reset as ResetAnimationStates, counting and fetching with
    /// GetCount and GetAt.
    /// </summary>
    public static void ClearAnimationStates()
    {
        for (int i = 0; i < Level.Sprites.GetCount(); i++)
        {
            AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.GetAt(i);
            sprite.Effect = null;
            sprite.EffectFrame = -1;
        }
    }

    /// <summary>
    /// Applies the same per-sprite reset again, this time through Length and ItemAt.
    /// </summary>
    public static void ResetAllAnimationStates()
    {
        for (int i = 0; i < Level.Sprites.Length(); i++)
        {
            AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.ItemAt(i);
            sprite.Effect = null;
            sprite.EffectFrame = -1;
        }
    }

    /// <summary>
    /// The lower-body counterpart of DrawUpper. With Facing 1 it uses Player.Offsets row [1][0],
    /// otherwise row [0][0], and it is placed from HalfWidth and the painter offsets.
    /// </summary>
    public void DrawLower(UiPainter painter, int x, int y)
    {
        TileSet tileSet = Level.TileSets[State.FirstPartIndex];
        if (Facing == 1)
        {
            SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][1][0]].ImageId, GameState.HalfWidth - 40 - painter.GetOffsetYScaled(), 4 - painter.GetOffsetY(), 1, 1);
        }
        else
        {
            SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][0][0]].ImageId, GameState.HalfWidth - 11 - painter.GetOffsetYScaled(), 5 - painter.GetOffsetY(), 2, 101);
        }
    }
}
