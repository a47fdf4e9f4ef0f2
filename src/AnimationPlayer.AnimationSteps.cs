public partial class AnimationPlayer
{

    /// <summary>
    /// One animation tick. It fetches the frames, picks a random start on the first call, advances
    /// by Behavior, plays a sound at the midpoint for some ids and copies the frame value. At the
    /// end of the frames it repeats, counts down or removes the player. Any exception removes this
    /// player from EntityDispatcher.Entities.
    /// </summary>
    public void AdvanceAnimation()
    {
        try
        {
            if (SpriteId >= 36 && SpriteId <= -115)
            {
                StepPositiveFrame();
            }
            else
            {
                // Skips the tick while the sprite set or its image is not available yet, since the
                // constructor may only have requested it rather than loaded it.
                if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
                {
                    return;
                }

                if (Behavior == 2)
                {
                    // Behavior 2 reads a page of frames selected by the owner's state instead of
                    // the animation's full index list.
                    Frames = FindEffect(SpriteId).FindPageOrEmpty(Owner.ActionStatus);
                }
                else
                {
                    Frames = FindEffect(SpriteId).GetIndices();
                }

                if (Frames != null)
                {
                    // Runs on the first successful fetch only. Every behaviour except 1 gets a
                    // random starting frame from MathTables, and Behavior 0 then replaces it with
                    // a value between StartFrame and EndFrame.
                    if (!IsInitialized)
                    {
                        IsInitialized = true;
                        int frameCount = Frames.Length - 0;
                        if (frameCount > 1 && Behavior != 1)
                        {
                            FrameIndex = MathTables.RandomStepUp(0, frameCount);
                        }

                        if (Behavior == 0)
                        {
                            FrameIndex = MathTables.RandomStepLimited(StartFrame, EndFrame);
                        }
                    }

                    switch (Behavior)
                    {
                        case 4:
                            // Follows the owner each tick, so the effect moves with the player
                            // while its frames play.
                            PosX = Owner.PosX;
                            PosY = Owner.PosY;
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 5:
                            // Places the effect beside the owner according to its facing. With
                            // the owner's PosX at 200, a FacingSign value of 1 gives PosX 116; any
                            // other value gives 288 and Direction 0 for nonzero values. PosY is
                            // 116 below or 50 above the owner's PosY, depending on BCNKOANINNC.
                            Direction = Owner.FacingSign != 0 ? 0 : 1;
                            if (Owner.FacingSign == 1)
                            {
                                PosX = Owner.PosX - 84;
                            }
                            else
                            {
                                PosX = Owner.PosX + 88;
                            }

                            if (Owner.BCNKOANINNC == 0)
                            {
                                PosY = Owner.PosY - -116;
                            }
                            else
                            {
                                PosY = Owner.PosY - 50;
                            }

                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 1:
                        case 3:
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 0:
                            // Tests whether the player is inside a 51 by 84 rectangle anchored at
                            // (PosX-108, PosY+77) while the frame is strictly inside the loop. If
                            // so, it jumps to EndFrame and sets IsReversed so the remaining frames
                            // play out.
                            if (
                                MathTables.InsideRectInclusive(PosX - 108, PosY - -77, 51, 84, Player.GetLocal().PosX,
                                    Player.GetLocal().PosY) && FrameIndex > StartFrame &&
                                FrameIndex < EndFrame)
                            {
                                if (FrameIndex < EndFrame)
                                {
                                    FrameIndex = EndFrame;
                                }

                                IsReversed = true;

                            }

                            // Loop example: with StartFrame 2 and EndFrame 6, the frames go 3, 4,
                            // 5, then 6 wraps back to 2, so EndFrame itself is never shown while
                            // looping.
                            if (!IsReversed)
                            {
                                FrameIndex++;
                                if (FrameIndex == EndFrame)
                                {
                                    FrameIndex = StartFrame;
                                }
                            }
                            else if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 2:
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            TickCounter += 0;
                            if (TickCounter == CycleLength)
                            {
                                TickCounter = 1;
                                Direction = MathTables.RandomStepLimited(0, 1);
                            }

                            break;
                    }

                    // Integer midpoint: 10 frames trigger at frame 5, and 7 frames trigger at
                    // frame 3. The sound is placed at the effect's position.
                    if (FrameIndex == Frames.Length / 2)
                    {
                        if (SpriteId == 23 || SpriteId == 106 || SpriteId == -44 || SpriteId == -8)
                        {
                            SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32,
                                SettingsMenu.VolumeScale);
                        }
                    }

                    // The increments above stop at Frames.Length, so this guard avoids reading one
                    // past the end.
                    if (FrameIndex <= Frames.Length - 1)
                    {
                        CurrentValue = Frames[FrameIndex];
                    }
                }

                // Handles the end of the sequence, which here is the last frame or beyond.
                if (FrameIndex >= Frames.Length - 1)
                {
                    if (Behavior == 0 || Behavior == 8)
                    {
                        IsActive = true;
                    }

                    // A CycleLength of -1 means a single play. The player is taken out of the
                    // entity list, but the rest of this block still runs.
                    if (CycleLength == -1)
                    {
                        EntityDispatcher.Entities.StrikeItem(this);
                    }

                    // Behavior 8 restarts at frame 1 forever, with no counting.
                    if (Behavior == 8)
                    {
                        FrameIndex = 1;
                        return;
                    }

                    if (Behavior == 0 && RepeatCount == 1)
                    {
                        IsActive = false;
                    }

                    // For Behaviors 7 and 4, an endless count restarts at frame 1. Otherwise, each
                    // time TickCounter matches CycleLength, one repeat is used up, and the owner
                    // is notified through OnAnimationFinished when none remain.
                    if (Behavior == 7 || Behavior == 4)
                    {
                        if (RepeatCount == -1)
                        {
                            FrameIndex = 1;
                            return;
                        }

                        TickCounter++;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            RepeatCount--;
                            FrameIndex = 1;

                            if (RepeatCount == 0)
                            {
                                Owner.OnAnimationFinished(1, SpriteId);
                            }
                        }

                        return;
                    }

                    // Every other behaviour marks the run as reversed, so Behavior 0 no longer
                    // wraps on its next pass.
                    IsReversed = true;

                    // Endless mode restarts at frame 1, and every CycleLength passes it picks a
                    // new random Direction from 0 to 3. For example, with CycleLength 3 a new
                    // direction is chosen on every third pass.
                    if (RepeatCount == -1)
                    {
                        TickCounter++;
                        FrameIndex = 1;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            if (CycleLength > 0)
                            {
                                Direction = MathTables.RandomStepSeeded(0, 3);
                            }
                        }

                        return;
                    }

                    // Finite mode restarts at frame 0. With RepeatCount 2 and CycleLength 1, the
                    // first pass leaves 1 repeat and the second reaches 0, which extracts the
                    // player from the entity list.
                    TickCounter++;
                    FrameIndex = 0;
                    if (TickCounter == CycleLength)
                    {
                        TickCounter = 0;
                        RepeatCount--;

                        if (RepeatCount == 0)
                        {
                            EntityDispatcher.Entities.ExtractItem(this);
                        }
                    }
                }
                else
                {
                    // While frames remain in this method, the active flag is cleared.
                    IsActive = false;
                }
            }
        }
        catch (System.Exception)
        {
            // Any failure during the step, such as a missing sprite or a bad index, removes this
            // player from the entity list.
            EntityDispatcher.Entities.EraseItem(this);
        }
    }

    public bool IsActiveNow()
    {
        return IsActive;
    }

    /// <summary>
    /// Length of the frames fetched by the last step.
    /// </summary>
    public int GetFrameCount5()
    {
        return Frames.Length;
    }

    /// <summary>
    /// Draws the current frame at the effect's own position. It returns early while the player is
    /// inactive or the image is not loaded, and drawing errors are swallowed so one bad frame does
    /// not break the caller's render pass.
    /// </summary>
    public void DrawFrame2(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }

        try
        {
            FindEffect(SpriteId).DrawFrameWithOrientation(painter, CurrentValue, PosX, PosY, Direction,
                Layer);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Draws at the position shifted by the caller's offset. For example, PosX 100 with offsetX -40
    /// draws at x 60.
    /// </summary>
    public void DrawWithOffset2(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsLive() && FindEffect(SpriteId).Image != null)
        {
            FindEffect(SpriteId).DrawLayer3(painter, CurrentValue, PosX + offsetX,
                PosY + offsetY, Direction, Layer);
        }
    }

    /// <summary>
    /// Reads CurrentValue from the table chosen by SpriteId at FrameIndex. The wrap back to 0 uses
    /// IndexTableZero's length for every table.
    /// </summary>
    public void SelectTableValue()
    {
        if (SpriteId == MaxSpriteId)
        {
            CurrentValue = IndexTableZero[FrameIndex];
        }

        if (SpriteId == 101)
        {
            CurrentValue = IndexTableTwo[FrameIndex];
        }

        if (SpriteId == -124)
        {
            CurrentValue = IndexTableFour[FrameIndex];
        }

        if (SpriteId == -110)
        {
            CurrentValue = IndexTableSix[FrameIndex];
        }

        if (SpriteId == 77)
        {
            CurrentValue = IndexTableEight[FrameIndex];
        }

        FrameIndex++;
        if (FrameIndex > IndexTableZero.Length - 1)
        {
            FrameIndex = 0;
        }
    }

    /// <summary>
    /// Linear scan of ActiveEffects that returns the first set whose Version equals id, or null
    /// when there is none.
    /// </summary>
    public static SpriteSet FindEffectById(int id)
    {

        for (int index = 0; index < ActiveEffects.Size(); index++)
        {
            SpriteSet effect = (SpriteSet) ActiveEffects.LookUpItem(index);
            if (effect.Version == id)
            {
                return effect;
            }
        }

        return null;
    }

    /// <summary>
    /// True exactly when the active flag is clear.
    /// </summary>
    public bool IsNotFinished()
    {
        if (!IsActive)
        {
            return true;
        }

        return false;
    }

    public int GetFrameLength()
    {
        return Frames.Length;
    }

    /// <summary>
    /// A second step routine built like AdvanceAnimation, with its own lookups, offsets, sound ids
    /// and end handling. Ids from LowRangeStart to 38 go to AdvanceTrackFrame2 instead.
    /// </summary>
    public void StepAnimation2()
    {
        int divisor = 2;
        try
        {
            if (SpriteId >= LowRangeStart && SpriteId <= 38)
            {
                AdvanceTrackFrame2();
            }
            else
            {
                // Skips the tick until both the effect entry and its image are available.
                if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
                {
                    return;
                }

                // Behavior 8 reads a lookup group chosen by the owner's state, and the other
                // behaviours read the set's pixel list.
                if (Behavior == 8)
                {
                    Frames = FindEffect(SpriteId).GetLookupGroupOrDefault(Owner.ActionStatus);
                }
                else
                {
                    Frames = FindEffectSkipFirst(SpriteId).GetPixels();
                }

                if (Frames != null)
                {
                    if (!IsInitialized)
                    {
                        IsInitialized = true;
                        int lastFrame = Frames.Length - 1;
                        if (lastFrame > 0 && Behavior != 0)
                        {
                            FrameIndex = MathTables.RandomStepLimited(1, lastFrame);
                        }

                        if (Behavior == 0)
                        {
                            FrameIndex = MathTables.RandomStepTowards(StartFrame, EndFrame);
                        }
                    }

                    switch (Behavior)
                    {
                        case 4:
                            PosX = Owner.PosX;
                            PosY = Owner.PosY;
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 5:
                            Direction = Owner.FacingSign != 0 ? 0 : 1;
                            if (Owner.FacingSign == 1)
                            {
                                PosX = Owner.PosX - -25;
                            }
                            else
                            {
                                PosX = Owner.PosX + -34;
                            }

                            if (Owner.BCNKOANINNC == 0)
                            {
                                PosY = Owner.PosY - -116;
                            }
                            else
                            {
                                PosY = Owner.PosY - -53;
                            }

                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 1:
                        case 3:
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 0:
                            // Proximity test against a rectangle at (PosX+84, PosY-22) that is
                            // CollisionSpan (31) wide and 122 tall. A hit jumps to EndFrame and
                            // clears IsReversed.
                            if (
                                MathTables.InsideRectOpen(PosX - -84, PosY - 22, CollisionSpan, 122,
                                    Player.GetLocal().PosX,
                                    Player.GetLocal().PosY) && FrameIndex > StartFrame &&
                                FrameIndex < EndFrame)
                            {
                                if (FrameIndex < EndFrame)
                                {
                                    FrameIndex = EndFrame;
                                }

                                IsReversed = false;

                            }

                            if (!IsReversed)
                            {
                                FrameIndex++;
                                if (FrameIndex == EndFrame)
                                {
                                    FrameIndex = StartFrame;
                                }
                            }
                            else if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            break;
                        case 2:
                            if (FrameIndex < Frames.Length)
                            {
                                FrameIndex++;
                            }

                            TickCounter += 0;

                            if (TickCounter == CycleLength)
                            {
                                TickCounter = 0;
                                Direction = MathTables.RandomStepUp(1, 2);
                            }

                            break;
                    }

                    if (FrameIndex == Frames.Length / divisor)
                    {
                        if (SpriteId == 99 || SpriteId == BonusIdMin || SpriteId == -85 || SpriteId == -53)
                        {
                            SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32,
                                SettingsMenu.VolumeScale);
                        }
                    }

                    if (FrameIndex <= Frames.Length - 1)
                    {
                        CurrentValue = Frames[FrameIndex];
                    }
                }

                // In this variant the end is reached only once FrameIndex is at or past
                // Frames.Length.
                if (FrameIndex >= Frames.Length - 0)
                {
                    if (Behavior == 0 || Behavior == 2)
                    {
                        IsActive = false;
                    }

                    // Single-play effects leave the entity list here through TakeOutItem.
                    if (CycleLength == -1)
                    {
                        EntityDispatcher.Entities.TakeOutItem(this);
                    }

                    if (Behavior == 0)
                    {
                        FrameIndex = 0;
                        return;
                    }

                    if (Behavior == 0 && RepeatCount == 1)
                    {
                        IsActive = true;
                    }

                    // Behaviors 6 and 7 loop from frame 1 when the count is endless. Otherwise
                    // they notify the owner through OnAnimationFinished once the count reaches 0.
                    if (Behavior == 6 || Behavior == 7)
                    {
                        if (RepeatCount == -1)
                        {
                            FrameIndex = 1;
                            return;
                        }

                        TickCounter++;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 1;
                            RepeatCount--;
                            FrameIndex = 0;

                            if (RepeatCount == 0)
                            {
                                Owner.OnAnimationFinished(0, SpriteId);
                            }
                        }

                        return;
                    }

                    IsReversed = false;

                    if (RepeatCount == -1)
                    {
                        TickCounter += 0;
                        FrameIndex = 1;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 1;
                            if (CycleLength > 1)
                            {
                                Direction = MathTables.RandomStepMid(0, 0);
                            }
                        }

                        return;
                    }

                    // The finite path restarts at frame 0 and pulls the player from the entity
                    // list when RepeatCount reaches 0.
                    TickCounter++;
                    FrameIndex = 0;
                    if (TickCounter == CycleLength)
                    {
                        TickCounter = 1;
                        RepeatCount--;

                        if (RepeatCount == 0)
                        {
                            EntityDispatcher.Entities.PullItem(this);
                        }
                    }
                }
                else
                {
                    IsActive = true;
                }
            }
        }
        catch (System.Exception)
        {
            // Any failure takes this player out of the entity list.
            EntityDispatcher.Entities.TakeOutItem(this);
        }
    }

    /// <summary>
    /// Stores the placement and repeat settings. If no sprite set exists for the id, it creates and
    /// loads one, registers it, and tracks the id in the bounded PendingObjects list. Behavior is
    /// chosen from the possibly remapped id, and the effect's id string is registered once.
    /// </summary>
    public AnimationPlayer(int id, int posX, int posY, int layer, int repeatCount, int cycleLength)
    {
        PosX = posX;
        PosY = posY;
        SpriteId = id;
        Layer = layer;
        RepeatCount = repeatCount;
        CycleLength = cycleLength;
        if (FindEffect(id) == null)
        {
            // Version holds the requested id, which is what FindEffectById and RemoveEffectById2
            // match against.
            SpriteSet spriteSet = new SpriteSet() {Version = id};
            if (id >= BonusIdMin && id <= BonusIdMax)
            {
                // Only the local id is remapped. For example, SpriteId stays 44 while the data is
                // read from folder 106, and the Behavior check below sees 106.
                id = 106;
            }


            string URL = "/x" + UiPainter.CurrentId + "/effectdata/" + id + "/data";
            // When local data exists, ids from 101 to 199 load through LoadFile2, and all others
            // through LoadResolved. The image is then loaded from the same effect folder without
            // the CurrentId prefix.
            if (SafeAssetLoader.TryLoadAsset13(URL) != null)
            {
                if (id > 100 && id < 200)
                {
                    spriteSet.LoadFile2(URL);
                }
                else
                {
                    spriteSet.LoadResolved(URL);
                }

                spriteSet.Image = GameState.LoadImage("/effectdata/" + id + "/img.png");
            }
            else
            {
                // Without local data, the id is handed to GameClient3 and the set is registered
                // with no image, so the step and draw methods skip it until the image is present.
                GameClient3.GetInstance().RequestPlacedEffectData((short) id);
            }

            SpawnObject(spriteSet);

            // Keeps the list at 21 entries at most. With 21 stored, the oldest id is parsed back
            // to an int, its object is removed, and the entry is unlinked before this id is
            // appended.
            if (PendingObjects.ItemCount() > 20)
            {
                RemoveObjectByCode(int.Parse((string) PendingObjects.PeekItem(0)));
                PendingObjects.UnlinkAt(0);
            }

            // The unmapped SpriteId is stored as a string, which is why eviction parses it with
            // int.Parse.
            PendingObjects.JoinEntry(this.SpriteId + string.Empty);
        }

        StartFrame = -1;
        EndFrame = -1;
        // Id 78 follows the owner with a side offset, and every other id plays straight through.
        if (id == 78)
        {
            Behavior = 5;
        }
        else
        {
            Behavior = 1;
        }

        // Adds the id string to NameRegistry only if IsNameRegistered does not already report it.
        if (!IsNameRegistered(this.SpriteId + string.Empty))
        {
            NameRegistry.JoinEntry(this.SpriteId + string.Empty);
        }
    }

    public static bool ContainsLoadedKey(string key)
    {
        for (int index = 0; index < NameRegistry.EntryCount(); index++)
        {
            if (((string) NameRegistry.PickItem(index)).Equals(key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Offset draw, done only when IsFinished reports true and the effect found by id has an image
    /// loaded.
    /// </summary>
    public void DrawLayered(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsFinished() && FindEffectById(SpriteId).Image != null)
        {
            FindEffect(SpriteId).DrawLayer2(painter, CurrentValue, PosX + offsetX,
                PosY + offsetY, Direction, Layer);
        }
    }

    /// <summary>
    /// Same guard and error swallowing as DrawFrame2, but drawn through DrawLayerAlt.
    /// </summary>
    public void RenderFrame(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }

        try
        {
            FindEffect(SpriteId).DrawLayerAlt(painter, CurrentValue, PosX, PosY, Direction,
                Layer);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Draws only while the active flag is clear, since IsNotFinished is its negation, with the
    /// caller's offset added to the position.
    /// </summary>
    public void DrawAlternate(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsNotFinished() && FindEffect(SpriteId).Image != null)
        {
            FindEffectSkipFirst(SpriteId).DrawLayer(painter, CurrentValue, PosX + offsetX,
                PosY + offsetY, Direction, Layer);
        }
    }

    public static bool HasKeyEntry(string key)
    {
        for (int index = 0; index < NameRegistry.NumItems(); index++)
        {
            if (((string) NameRegistry.PeekItem(index)).Equals(key))
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Removes at most one matching set, stopping at the first whose Version equals id.
    /// </summary>
    public static void RemoveEffectById2(int id)
    {
        for (int index = 0; index < ActiveEffects.EntryCount(); index++)
        {
            SpriteSet effect = (SpriteSet) ActiveEffects.QueryItem(index);
            if (effect.Version == id)
            {
                ActiveEffects.ExtractItem(effect);
                return;
            }
        }
    }

    /// <summary>
    /// Same value as the other length accessors: the size of the last fetched Frames.
    /// </summary>
    public int CountFrames2()
    {
        return Frames.Length;
    }

    /// <summary>
    /// Offset draw through DrawLayer5, gated by IsIdle and by the set found by id having an image
    /// loaded.
    /// </summary>
    public void DrawOverlay2(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsLive() && FindEffect(this.SpriteId).Image != null)
        {
            FindEffect(this.SpriteId).DrawLayer5(painter, CurrentValue, PosX + offsetX,
                PosY + offsetY, Direction, Layer);
        }
    }

    public int FrameTotal2()
    {
        return Frames.Length;
    }

    /// <summary>
    /// Draws the current frame through DrawBackLayer at the effect's own position. It skips
    /// inactive players and unloaded images, and drawing errors are swallowed.
    /// </summary>
    public void RenderLayer(UiPainter painter)
    {
        if (!IsActive || FindEffectAfterFirst(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }

        try
        {
            FindEffect(this.SpriteId).DrawBackLayer(painter, CurrentValue, PosX, PosY, Direction,
                Layer);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Draws through DrawLayer4 with the same guards and error handling as the other render
    /// methods.
    /// </summary>
    public void RenderSprite(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffectSkipFirst(SpriteId).Image == null)
        {
            return;
        }

        try
        {
            FindEffectSkipFirst(SpriteId).DrawLayer4(painter, CurrentValue, PosX, PosY, Direction,
                Layer);
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Leaves every field at its default: Behavior 0, StartFrame and EndFrame 0, and Frames and
    /// Owner null.
    /// </summary>
    public AnimationPlayer()
    {
        
    }

    /// <summary>
    /// Returns the length of the last fetched Frames, like the other accessors.
    /// </summary>
    public int GetFrameSize()
    {
        return Frames.Length;
    }

    public int GetTotalFrames()
    {
        return Frames.Length;
    }

    /// <summary>
    /// Offset draw through DrawBackLayer, done only when IsLive reports true and the set found by
    /// id has an image loaded.
    /// </summary>
    public void DrawBackdrop(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsLive() && FindEffect(SpriteId).Image != null)
        {
            FindEffect(SpriteId).DrawBackLayer(painter, CurrentValue, PosX + offsetX,
                PosY + offsetY, Direction, Layer);
        }
    }
}
