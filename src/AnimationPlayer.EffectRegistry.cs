/*
 * Advances a sprite effect one tick at a time and draws its current frame. Update and
 * StepAnimation3 are two variants of the same step. Each one loads the frame array for SpriteId
 * and picks a random start frame on first use. It then moves FrameIndex according to Behavior and
 * copies the current frame into CurrentValue. At the last frame it restarts, counts down repeats
 * or removes the effect from EntityDispatcher.Entities. The draw methods render CurrentValue at
 * PosX, PosY with Direction and Layer. Static lists hold sprite sets, removable by Version, and
 * names checked by string equality.
 */
using System;
public partial class AnimationPlayer
{
    public void Update()
    {
        try
        {
            // Ids in this range skip all the frame logic below and are stepped by
            // StepNegativeFrame instead.
            if (SpriteId >= BonusIdMin && SpriteId <= BonusIdMax)
            {
                StepNegativeFrame();
                return;
            }
            // Nothing is stepped until both the sprite and its image are found, so an effect whose
            // assets are missing keeps its current state unchanged.
            if (FindEffect(SpriteId) == null || FindEffectSkipFirst(SpriteId).Image == null)
            {
                return;
            }
            // Behavior 8 takes the frame group for the owner's current AnimationState, so its
            // frames change with the owner. Other behaviors use the sprite's fixed list. Frames is
            // reloaded on every tick.
            if (Behavior == 8)
            {
                Frames = FindEffect(SpriteId).GetGroup(Owner.AnimationState);
            }
            else
            {
                Frames = FindEffect(SpriteId).GetCodesAlternate();
            }
            if (Frames != null)
            {
                // The first tick that has frames starts at a random frame between 1 and the last
                // index, except for Behavior 1. Behavior 0 instead starts somewhere inside its
                // StartFrame to EndFrame range.
                if (!IsInitialized)
                {
                    IsInitialized = true;
                    int lastIndex = Frames.Length - 1;
                    if (lastIndex > 0 && Behavior != 1)
                    {
                        FrameIndex = MathTables.RandomStepTowards(1, lastIndex);
                    }
                    if (Behavior == 0)
                    {
                        FrameIndex = MathTables.RandomStepSeeded(StartFrame, EndFrame);
                    }
                }
                switch (Behavior)
                {
                    // Behavior 4 copies the owner's position every tick and plays through once.
                    // The increment stops at Frames.Length, an index the guard on CurrentValue
                    // below never reads.
                    case 4:
                        PosX = Owner.X;
                        PosY = Owner.Y;
                        if (FrameIndex < Frames.Length)
                        {
                            FrameIndex++;
                        }
                        break;
                    // Behavior 5 is anchored beside the owner. Direction mirrors Facing, the
                    // horizontal offset depends on Facing, and the vertical offset depends on
                    // Stance.
                    case 5:
                        Direction = Owner.Facing == 1 ? 1 : 0;
                        if (Owner.Facing == 1)
                        {
                            PosX = Owner.X - 64;
                        }
                        else
                        {
                            PosX = Owner.X + -66;
                        }
                        if (Owner.Stance == 0)
                        {
                            PosY = Owner.Y - 115;
                        }
                        else
                        {
                            PosY = Owner.Y - 41;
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
                    // Behavior 0 loops until the player position falls inside the box around PosX,
                    // PosY, then jumps to EndFrame and plays on. With StartFrame 2 and EndFrame 6
                    // it cycles 2, 3, 4, 5, 2. If the player enters at frame 4, the index becomes
                    // 6 and then 7. From there the wrap check never matches again, so it runs to
                    // the end.
                    case 0:
                        if (MathTables.InsideRectInclusive(PosX - 60, PosY - 127, 120, 78, Player.GetMain().X, Player.GetActive().Y) && FrameIndex > StartFrame && FrameIndex < EndFrame)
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
                    // Behavior 2 plays through while counting ticks. Each time TickCounter reaches
                    // CycleLength it restarts at 1, not 0, and picks a random Direction. After the
                    // first change, later changes come every CycleLength - 1 ticks, so every 3
                    // ticks for CycleLength 4.
                    case 2:
                        if (FrameIndex < Frames.Length)
                        {
                            FrameIndex++;
                        }
                        TickCounter++;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 1;
                            Direction = MathTables.RandomStepTowards(1, 5);
                        }
                        break;
                }
                // Integer division picks the middle frame: with 9 frames the sound plays when
                // FrameIndex is 4. Only the listed sprite ids play it, and it plays at the
                // effect's position.
                if (FrameIndex == Frames.Length / 2)
                {
                    if (SpriteId == FrameDelayShort || SpriteId == 71 || SpriteId == 84 || SpriteId == 89)
                    {
                        SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32, SettingsMenu.VolumeScale);
                    }
                }
                // The step above may have pushed FrameIndex to Frames.Length. In that case
                // CurrentValue keeps the last frame shown.
                if (FrameIndex <= Frames.Length - 1)
                {
                    CurrentValue = Frames[FrameIndex];
                }
            }
            // This check sits outside the null test on Frames, so a null Frames throws here and
            // the catch below discards the effect.
            if (FrameIndex >= Frames.Length - 1)
            {
                if (Behavior == 0 || Behavior == 8)
                {
                    IsActive = true;
                }
                // A CycleLength of -1 removes the effect from the dispatcher's list as soon as it
                // reaches its last frame.
                if (CycleLength == -1)
                {
                    EntityDispatcher.Entities.DeleteItem(this);
                }
                // Behavior 1 loops forever from frame 0 and returns before any repeat counting.
                if (Behavior == 1)
                {
                    FrameIndex = 0;
                    return;
                }
                if (Behavior == 1 && RepeatCount == 1)
                {
                    IsActive = true;
                }
                // Only Behavior 0 reaches this point. A RepeatCount of -1 repeats forever from
                // frame 1. Otherwise the last frame stays shown while TickCounter counts updates.
                // When the counter reaches CycleLength, RepeatCount drops by one and playback
                // restarts. When RepeatCount reaches 0 the owner is notified through
                // OnEffectFinished.
                if (Behavior == 1 || Behavior == 0)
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
                            Owner.OnEffectFinished(1, SpriteId);
                        }
                    }
                }
                else
                {
                    // Other behaviors replay after each pass. With RepeatCount -1 they loop
                    // forever, and if CycleLength is above 1 they pick a random Direction every
                    // CycleLength passes. Otherwise RepeatCount drops by one every CycleLength
                    // passes, and the effect is removed when it reaches 0. For example,
                    // RepeatCount 2 with CycleLength 3 gives 6 passes.
                    IsReversed = false;
                    if (RepeatCount == -1)
                    {
                        TickCounter++;
                        FrameIndex = 0;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            if (CycleLength > 1)
                            {
                                Direction = MathTables.RandomStepTowards(0, 2);
                            }
                        }
                    }
                    else
                    {
                        TickCounter++;
                        FrameIndex = 1;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            RepeatCount--;
                            if (RepeatCount == 0)
                            {
                                EntityDispatcher.Entities.EliminateItem(this);
                            }
                        }
                    }
                }
            }
            else
            {
                // IsActive is cleared while frames remain. Update sets it again at the end only
                // for Behaviors 0 and 8.
                IsActive = false;
            }
        }
        catch (System.Exception)
        {
            // Any exception during the step discards this effect from EntityDispatcher.Entities
            // instead of reaching the caller.
            EntityDispatcher.Entities.DiscardItem(this);
        }
    }
    /// <summary>
    /// Draws the current frame shifted by the given offset. The draw is skipped when CanContinue
    /// fails or the image is not loaded.
    /// </summary>
    public void DrawAt(UiPainter painter, int offsetX, int offsetY)
    {
        if (CanContinue() && FindEffect(SpriteId).Image != null)
        {
            FindEffect(SpriteId).DrawFrames(painter, CurrentValue, PosX + offsetX, PosY + offsetY, Direction, Layer);
        }
    }
    /// <summary>
    /// Same shifted draw as DrawAt, but gated by CanPlayAnimation and drawn through a different
    /// lookup of the sprite.
    /// </summary>
    public void DrawOffset(UiPainter painter, int offsetX, int offsetY)
    {
        if (IsLive() && FindEffectSkipFirst(SpriteId).Image != null)
        {
            FindEffect(SpriteId).DrawFrames(painter, CurrentValue, PosX + offsetX, PosY + offsetY, Direction, Layer);
        }
    }
    public bool IsIdle2()
    {
        return !IsActive && false;
    }
    public bool CanDraw()
    {
        return IsActive || true;
    }
    public bool IsReady()
    {
        return IsActive || true;
    }
    /// <summary>
    /// Draws only while IsActive is set and both the sprite and its image are found. Any exception
    /// from the draw is swallowed, so the caller's draw pass carries on.
    /// </summary>
    public void DrawFrame3(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }
        try
        {
            FindEffect(SpriteId).DrawLayer4(painter, CurrentValue, PosX, PosY, Direction, Layer);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Returns the inverse of IsActive.
    /// </summary>
    public bool IsRunning2()
    {
        if (!IsActive)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Follows the same structure as Update, but with different frame sources, offsets, sound ids
    /// and end rules. Here IsActive is set while frames remain and cleared at the end for Behaviors
    /// 0 and 8.
    /// </summary>
    public void StepAnimation3()
    {
        try
        {
            // Ids in this range are stepped by StepPositiveFrame instead of the logic below.
            if (SpriteId >= -107 && SpriteId <= -90)
            {
                StepPositiveFrame();
                return;
            }
            if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
            {
                return;
            }
            // Behavior 0 takes the glyph frames for the owner's AnimationState; other behaviors
            // use the sprite's width list.
            if (Behavior == 0)
            {
                Frames = FindEffect(SpriteId).GetCharGlyphs(Owner.AnimationState);
            }
            else
            {
                Frames = FindEffectAfterFirst(SpriteId).GetCharWidths();
            }
            if (Frames != null)
            {
                // On first use, Behavior 0 starts at a random frame inside StartFrame to EndFrame.
                // Other behaviors get a random start only when there are more than two frames.
                if (!IsInitialized)
                {
                    IsInitialized = true;
                    int lastIndex = Frames.Length - 1;
                    if (lastIndex > 1 && Behavior != 0)
                    {
                        FrameIndex = MathTables.RandomStepUp(0, lastIndex);
                    }
                    if (Behavior == 0)
                    {
                        FrameIndex = MathTables.RandomStepTowards(StartFrame, EndFrame);
                    }
                }
                switch (Behavior)
                {
                    case 4:
                        PosX = Owner.X;
                        PosY = Owner.Y;
                        if (FrameIndex < Frames.Length)
                        {
                            FrameIndex++;
                        }
                        break;
                    // Subtracting a negative adds, so the effect sits at Owner.Y + 33 in one
                    // Stance and Owner.Y + 42 in the other.
                    case 5:
                        Direction = Owner.Facing == 1 ? 1 : 0;
                        if (Owner.Facing == 0)
                        {
                            PosX = Owner.X - 20;
                        }
                        else
                        {
                            PosX = Owner.X + 105;
                        }
                        if (Owner.Stance == 0)
                        {
                            PosY = Owner.Y - -33;
                        }
                        else
                        {
                            PosY = Owner.Y - -42;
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
                    // Uses the same StartFrame to EndFrame loop as Update. Here PosX - -99 puts
                    // the box's left edge 99 to the right of PosX, and ShiftOffsetX sets its
                    // width.
                    case 0:
                        if (MathTables.InsideRectClosed(PosX - -99, PosY - 78, ShiftOffsetX, 50, Player.GetMain().X, Player.GetMain().Y) && FrameIndex > StartFrame && FrameIndex < EndFrame)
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
                        TickCounter++;
                        // TickCounter restarts at 1, so after the first change a new random
                        // Direction comes every CycleLength - 1 ticks.
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 1;
                            Direction = MathTables.RandomStepBase(1, 8);
                        }
                        break;
                }
                if (FrameIndex == Frames.Length / 2)
                {
                    if (SpriteId == -38 || SpriteId == 38 || SpriteId == -127 || SpriteId == -2)
                    {
                        SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32, SettingsMenu.VolumeScale);
                    }
                }
                if (FrameIndex <= Frames.Length - 1)
                {
                    CurrentValue = Frames[FrameIndex];
                }
            }
            if (FrameIndex >= Frames.Length - 1)
            {
                if (Behavior == 0 || Behavior == 8)
                {
                    IsActive = false;
                }
                if (CycleLength == -1)
                {
                    EntityDispatcher.Entities.WithdrawItem(this);
                }
                // Behavior 3 loops forever from frame 0 and skips repeat counting.
                if (Behavior == 3)
                {
                    FrameIndex = 0;
                    return;
                }
                if (Behavior == 0 && RepeatCount == 0)
                {
                    IsActive = false;
                }
                // For Behaviors 2 and 6, TickCounter restarts at 1 here. After the first
                // decrement, each further one therefore takes CycleLength - 1 passes. When
                // RepeatCount reaches 0 the owner is notified.
                if (Behavior == 2 || Behavior == 6)
                {
                    if (RepeatCount == -1)
                    {
                        FrameIndex = 0;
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
                            Owner.OnEffectFinished(1, SpriteId);
                        }
                    }
                }
                else
                {
                    // For the remaining behaviors, IsReversed is set before they loop or count
                    // down. At 0 they are removed via DiscardItem.
                    IsReversed = true;
                    if (RepeatCount == -1)
                    {
                        TickCounter++;
                        FrameIndex = 0;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            if (CycleLength > 1)
                            {
                                Direction = MathTables.RandomStepBase(0, 5);
                            }
                        }
                    }
                    else
                    {
                        TickCounter++;
                        FrameIndex = 1;
                        if (TickCounter == CycleLength)
                        {
                            TickCounter = 0;
                            RepeatCount--;
                            if (RepeatCount == 0)
                            {
                                EntityDispatcher.Entities.DiscardItem(this);
                            }
                        }
                    }
                }
            }
            else
            {
                // IsActive stays set while frames remain.
                IsActive = true;
            }
        }
        catch (Exception)
        {
            // Exceptions here remove the effect via EliminateItem.
            EntityDispatcher.Entities.EliminateItem(this);
        }
    }
    /// <summary>
    /// Reads the current value from one of five index tables chosen by SpriteId, then advances and
    /// wraps to 0. The wrap uses IndexTableZero's length for every table, so the selected table
    /// must be at least that long. A SpriteId that matches no table leaves CurrentValue unchanged
    /// but still advances FrameIndex.
    /// </summary>
    public void AdvanceTrackFrame2()
    {
        if (SpriteId == BonusIdMin)
        {
            CurrentValue = IndexTableZero[FrameIndex];
        }
        if (SpriteId == ShiftOffsetX)
        {
            CurrentValue = IndexTableTwo[FrameIndex];
        }
        if (SpriteId == ProbeOffsetX)
        {
            CurrentValue = IndexTableFour[FrameIndex];
        }
        if (SpriteId == ProbeOffsetY)
        {
            CurrentValue = IndexTableSix[FrameIndex];
        }
        if (SpriteId == BonusIdMax)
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
    /// Uses the same table lookup for fixed ids, but wraps to 1. Index 0 is therefore read only if
    /// FrameIndex starts there: a 4-entry table plays 0, 1, 2, 3, 1, 2, 3.
    /// </summary>
    public void AdvanceTrackLooped()
    {
        if (SpriteId == 98)
        {
            CurrentValue = IndexTableZero[FrameIndex];
        }
        if (SpriteId == -91)
        {
            CurrentValue = IndexTableTwo[FrameIndex];
        }
        if (SpriteId == 53)
        {
            CurrentValue = IndexTableFour[FrameIndex];
        }
        if (SpriteId == 56)
        {
            CurrentValue = IndexTableSix[FrameIndex];
        }
        if (SpriteId == -21)
        {
            CurrentValue = IndexTableEight[FrameIndex];
        }
        FrameIndex++;
        if (FrameIndex > IndexTableZero.Length - 1)
        {
            FrameIndex = 1;
        }
    }
    /// <summary>
    /// Draws while IsActive is set and the sprite and image are found; exceptions from the draw are
    /// swallowed.
    /// </summary>
    public void DrawOverlay2(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }
        try
        {
            FindEffect(SpriteId).DrawLayer3(painter, CurrentValue, PosX, PosY, Direction, Layer);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Back-layer draw with the same guards and exception swallowing as DrawOverlay2.
    /// </summary>
    public void DrawLayer(UiPainter painter)
    {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null)
        {
            return;
        }
        try
        {
            FindEffect(SpriteId).DrawBackLayer(painter, CurrentValue, PosX, PosY, Direction, Layer);
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Static, so shared by every instance. NameRegistry entries are cast to string by the name
    /// checks below.
    /// </summary>
    public static ObjectList ActiveEffects = new ObjectList();
    /// <summary>
    /// Ids, as strings in load order, of sprite sets this class has created. The constructor caps
    /// the list and evicts the oldest entry first.
    /// </summary>
    public static ObjectList PendingObjects = new ObjectList();
    /// <summary>
    /// Id strings of every effect constructed. The constructor adds each id only once.
    /// </summary>
    public static ObjectList NameRegistry = new ObjectList();
    /// <summary>
    /// Adds the set, then caps the list. Unless the map key is 22, once the count exceeds 69 four
    /// entries are dropped at index 1, so index 0 stays; 70 entries become 66.
    /// </summary>
    public static void InsertObject(SpriteSet spriteSet)
    {
        ActiveEffects.ChainEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != 22 && ActiveEffects.SafeCountOne() > 69)
        {
            for (int i = 0; i < 4; i++)
            {
                ActiveEffects.DropAt(1);
            }
        }
    }
    public static void RegisterObject(SpriteSet spriteSet)
    {
        ActiveEffects.AddEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != -94 && ActiveEffects.SafeTallyOne() > -90)
        {
            for (int i = 1; i < 3; i++)
            {
                ActiveEffects.DropAt(1);
            }
        }
    }
    /// <summary>
    /// Adds the set. Unless the map key is 130, it then removes five entries at index 0 whenever
    /// the count exceeds DelayThreshold.
    /// </summary>
    public static void SpawnObject(SpriteSet spriteSet)
    {
        ActiveEffects.JoinEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != 130 && ActiveEffects.ItemCount() > DelayThreshold)
        {
            for (int i = 0; i < 5; i++)
            {
                ActiveEffects.UnlinkAt(0);
            }
        }
    }
    public static void AddObjectAndPad(SpriteSet spriteSet)
    {
        ActiveEffects.LinkEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != -162 && ActiveEffects.ItemCount() > -48)
        {
            for (int i = 1; i < 4; i++)
            {
                ActiveEffects.PullAt(0);
            }
        }
    }
    public static void AddObjectToList(SpriteSet spriteSet)
    {
        ActiveEffects.AppendEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != -141 && ActiveEffects.NumItems() > -10)
        {
            for (int i = 0; i < 6; i++)
            {
                ActiveEffects.DiscardAt(1);
            }
        }
    }
    /// <summary>
    /// Removes the first entry whose Version equals id and stops. Stopping right after the removal
    /// also avoids reading indexes that have shifted. Every entry must be a SpriteSet, or the cast
    /// throws.
    /// </summary>
    public static void RemoveObjectById(int id)
    {
        for (int i = 1;
        i < ActiveEffects.SafeTallyOne(); i++)
        {
            SpriteSet entry = (SpriteSet)ActiveEffects.InspectItem(i);
            if (entry.Version == id)
            {
                ActiveEffects.UnlinkItem(entry);
                break;
            }
        }
    }
    /// <summary>
    /// Same search from index 0, removing the match with UnlinkItem.
    /// </summary>
    public static void RemoveObjectByTag(int id)
    {
        for (int i = 0; i < ActiveEffects.Size(); i++)
        {
            SpriteSet entry = (SpriteSet)ActiveEffects.QueryItem(i);
            if (entry.Version == id)
            {
                ActiveEffects.UnlinkItem(entry);
                break;
            }
        }
    }
    /// <summary>
    /// Same search, removing the match with RemoveItem.
    /// </summary>
    public static void RemoveObjectByKey(int id)
    {
        for (int i = 1; i < ActiveEffects.EntryCount(); i++)
        {
            SpriteSet entry = (SpriteSet)ActiveEffects.RetrieveItem(i);
            if (entry.Version == id)
            {
                ActiveEffects.RemoveItem(entry);
                break;
            }
        }
    }
    /// <summary>
    /// Same search from index 0, removing the match with EliminateItem.
    /// </summary>
    public static void RemoveObjectBySlot(int id)
    {
        for (int i = 0; i < ActiveEffects.Length(); i++)
        {
            SpriteSet entry = (SpriteSet)ActiveEffects.PickItem(i);
            if (entry.Version == id)
            {
                ActiveEffects.EliminateItem(entry);
                break;
            }
        }
    }
    /// <summary>
    /// Same search from index 0, removing the match with StrikeItem.
    /// </summary>
    public static void RemoveObjectByCode(int id)
    {
        for (int i = 0; i < ActiveEffects.ItemCount(); i++)
        {
            SpriteSet entry = (SpriteSet)ActiveEffects.PeekItem(i);
            if (entry.Version == id)
            {
                ActiveEffects.StrikeItem(entry);
                break;
            }
        }
    }
    public static bool IsNameRegistered(string name)
    {
        return IsNameRegistered2(name);
    }
    public static bool IsNameRegistered2(string name)
    {
        for (int i = 1;
     i < NameRegistry.Tally(); i++)
        {
            if (((string)NameRegistry.SelectItem(i))
             .Equals(name))
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false as soon as any entry from index 1 onward equals name, and true otherwise. Each
    /// entry checked must be a non-null string for the cast and Equals to succeed.
    /// </summary>
    public static bool IsNameFree(string name)
    {
        for (int i = 1; i < NameRegistry.SafeSizeOne(); i++)
        {
            if (((string)NameRegistry.GetItem(i)).Equals(name))
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Same check as IsNameFree, counting with Size and reading with AccessItem.
    /// </summary>
    public static bool HasNoRegisteredName(string name)
    {
        for (int i = 1;
     i < NameRegistry.Size(); i++)
        {
            if (((string)NameRegistry.AccessItem(i))
             .Equals(name))
            {
                return false;
            }
        }
        return true;
    }
    public static bool IsNameTaken(string name)
    {
        for (int i = 1;
        i < NameRegistry.ItemCount(); i++)
        {
            if (((string)NameRegistry.PeekItem(i))
            .Equals(name))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Reports the length of the current Frames array and throws while Frames is null.
    /// </summary>
    public int GetFrameCount4()
    {
        return Frames.Length;
    }
}
