/*
 * Runs one sprite effect tied to an owning Player. The constructor makes sure a SpriteSet for the
 * effect's id exists. It loads the frame data and image from a per-client path when that asset is
 * present, or asks GameClient3 for the data when it is not, and then sets the default mode fields.
 * Each tick, UpdateEffect or AdvanceEffectReverse fetches the frame sequence and chooses a start
 * frame on first use. It then moves FrameIndex according to Behavior, copies the current frame
 * value into CurrentValue, and at the end of the sequence repeats, notifies the owner or removes
 * itself from EntityDispatcher.Entities. DrawEffect paints CurrentValue at PosX and PosY, and
 * static helpers search and edit the shared ActiveEffects collection by each SpriteSet's Version.
 */
using System;

public partial class AnimationPlayer {
    /// <summary>
    /// Key for every SpriteSet lookup. The constructor also stores it as the Version of a newly
    /// built set, before any remapping of the id used for the load path.
    /// </summary>
    public int SpriteId;
    /// <summary>
    /// Chooses the case taken in the update switches. The constructor sets 4, or 5 when the id used
    /// for loading is 78.
    /// </summary>
    public int Behavior;
    /// <summary>
    /// StartFrame and EndFrame bound the looping range used by Behavior 0. The constructor sets
    /// both to -1.
    /// </summary>
    public int StartFrame;
    public int EndFrame;
    /// <summary>
    /// Set or cleared by the Behavior 0 proximity test and reset at the end of the sequence. While
    /// it is clear, the Behavior 0 branch loops back from EndFrame to StartFrame.
    /// </summary>
    public bool IsReversed;
    /// <summary>
    /// The mode constants 0 to 5 have the same values as the Behavior numbers tested by the update
    /// switches.
    /// </summary>
    public const int ModeHold = 0;
    public const int ModeAdvance = 1;
    public const int ModeSweep = 2;
    public const int ModePause = 3;
    public const int ModeFollow = 4;
    public const int ModeCycle = 5;
    /// <summary>
    /// Of this block, BonusIdMin and BonusIdMax bound a sprite id range in the constructor.
    /// ProbeOffsetY, JumpOffsetY and MaxSpriteId feed a position offset and a sound check in the
    /// update methods.
    /// </summary>
    public const int StateIdle = 0;
    public const int StateWalk = 1;
    public const int StateRun = 2;
    public const int StateJump = 3;
    public const int StateFall = 5;
    public const int StateLand = 4;
    public const int StateHurt = 6;
    public const int StateDie = 7;
    public const int StateAttack = 8;
    public const int StateGuard = 9;
    public const int DelayThreshold = 10;
    public const int FrameDelayShort = 11;
    public const int StateRoll = 12;
    public const int StateClimb = 13;
    public const int StateSwim = 14;
    /// <summary>
    /// LowRangeStart is the lower bound of the id range that StepAnimation2 sends to
    /// AdvanceTrackFrame2, and MaxSpriteId selects IndexTableZero in SelectTableValue.
    /// </summary>
    public const int LowRangeStart = 15;
    public const int SpecialIdMin = 16;
    public const int StateDash = 17;
    public const int StateBlock = 26;
    public const int OffsetX = 27;
    public const int JumpOffsetY = 28;
    public const int StateRecover = 29;
    public const int MaxSpriteId = 30;
    /// <summary>
    /// CollisionSpan is the width of the proximity rectangle tested in StepAnimation2, and ids from
    /// BonusIdMin to BonusIdMax load their assets from folder 106.
    /// </summary>
    public const int CollisionSpan = 31;
    public const int BonusIdMin = 42;
    public const int ShiftOffsetX = 43;
    public const int ProbeOffsetX = 44;
    public const int ProbeOffsetY = 45;
    public const int BonusIdMax = 46;
    /// <summary>
    /// Supplies position, FacingDir, Posture and AnimIndex, and receives OnEffectFinished when a
    /// counted repeat reaches zero.
    /// </summary>
    public Player Owner;
    /// <summary>
    /// Index into Frames. It can reach Frames.Length after an increment, so reads from Frames are
    /// guarded.
    /// </summary>
    public int FrameIndex;
    /// <summary>
    /// Frame value handed to DrawLayer5. It keeps its last value on ticks where no new frame is
    /// copied.
    /// </summary>
    public int CurrentValue;
    public int PosX;
    public int PosY;
    /// <summary>
    /// -1 selects the endless branches at the end of the sequence. Otherwise it is compared with 0
    /// to decide when to notify the owner or drop the player.
    /// </summary>
    public int RepeatCount;
    /// <summary>
    /// -1 makes every end-of-sequence pass remove the player from EntityDispatcher.Entities. Any
    /// other value is the TickCounter target.
    /// </summary>
    public int CycleLength;
    public int TickCounter;
    public int Layer;
    public int Priority;
    /// <summary>
    /// Orientation handed to the draw calls. Behavior 5 sets it from the owner's facing, and the
    /// looping paths set it to random values.
    /// </summary>
    public int Direction;
    public long StartTicks;
    /// <summary>
    /// Guards the one-time choice of a starting frame, so the random start is applied only on the
    /// first tick that gets a sequence.
    /// </summary>
    private bool IsInitialized;
    /// <summary>
    /// Refetched on every update tick. It stays null until the first tick that finds loaded data.
    /// </summary>
    private short[] Frames;
    public int Tag;
    public long Duration;
    /// <summary>
    /// Picks one of the five lookup tables by SpriteId and copies the entry at FrameIndex into
    /// CurrentValue, then advances the index. Each table repeats one value for five steps, then the
    /// next value. For example, IndexTableTwo yields 2 for indices 0 to 4 and 3 for indices 5 to 9.
    /// An id that matches no table leaves CurrentValue unchanged but still moves the index.
    /// </summary>
    public void StepNegativeFrame() {
        if (SpriteId == BonusIdMin) {
            CurrentValue = IndexTableZero[FrameIndex];
        }
        if (SpriteId == ShiftOffsetX) {
            CurrentValue = IndexTableTwo[FrameIndex];
        }
        if (SpriteId == ProbeOffsetX) {
            CurrentValue = IndexTableFour[FrameIndex];
        }
        if (SpriteId == ProbeOffsetY) {
            CurrentValue = IndexTableSix[FrameIndex];
        }
        if (SpriteId == BonusIdMax) {
            CurrentValue = IndexTableEight[FrameIndex];
        }
        FrameIndex++;
        // Resets to 0 once the index reaches the table length.
        if (FrameIndex > IndexTableZero.Length - 1) {
            FrameIndex = 0;
        }
    }
    /// <summary>
    /// Returns IsActive itself. IsLive and CanContinue give the same answer, and HasEnded and
    /// IsFinished give its inverse.
    /// </summary>
    public bool IsRunning() {
        if (!IsActive) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Linear scan of ActiveEffects that removes only the first SpriteSet whose Version matches.
    /// Any later entries with the same id stay in place.
    /// </summary>
    public static void RemoveEffectById(int id) {
        for (int i = 0; i < ActiveEffects.SafeSizeOne(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.ObtainItem(i);
            if (spriteSet.Version == id) {
                ActiveEffects.ExtractItem(spriteSet);
                return;
            }
        }
    }
    public bool CanContinue() {
        if (!IsActive) {
            return false;
        }
        return true;
    }
    public bool HasEnded() {
        if (!IsActive) {
            return true;
        }
        return false;
    }
    public int CountFrames() {
        return Frames.Length;
    }
    /// <summary>
    /// The conjunction with false makes the result false whatever IsActive holds.
    /// </summary>
    public bool IsBlocked() {
        return !IsActive && false;
    }
    /// <summary>
    /// Same table mapping as StepNegativeFrame, with a different set of sprite ids. When FrameIndex
    /// goes beyond the last table index it resets to 1, not 0.
    /// </summary>
    public void StepPositiveFrame() {
        if (SpriteId == 120) {
            CurrentValue = IndexTableZero[FrameIndex];
        }
        if (SpriteId == -11) {
            CurrentValue = IndexTableTwo[FrameIndex];
        }
        if (SpriteId == -25) {
            CurrentValue = IndexTableFour[FrameIndex];
        }
        if (SpriteId == 84) {
            CurrentValue = IndexTableSix[FrameIndex];
        }
        if (SpriteId == 74) {
            CurrentValue = IndexTableEight[FrameIndex];
        }
        FrameIndex++;
        if (FrameIndex > IndexTableZero.Length - 1) {
            FrameIndex = 1;
        }
    }
    /// <summary>
    /// Adds the set through JoinEntry. Then, when TileMapRenderer.CurrentKey differs from the
    /// tested key and the count test passes, it calls PullAt(0) seven times on the collection
    /// front.
    /// </summary>
    public static void DetachEffect(SpriteSet spriteSet) {
        ActiveEffects.JoinEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != -189 && ActiveEffects.SafeSizeOne() > -83) {
            for (int i = 0; i < 7; i++) {
                ActiveEffects.PullAt(0);
            }
        }
    }
    /// <summary>
    /// The flag read by every status query. DrawEffect does nothing while it is false.
    /// </summary>
    private bool IsActive = true;
    /// <summary>
    /// Five ten-entry tables read by the Step methods. Each table holds two consecutive values,
    /// five copies of each.
    /// </summary>
    private int[] IndexTableZero = new int[] {0,0,0,0,0,1,1,1,1,1};
    private int[] IndexTableTwo = new int[] {2,2,2,2,2,3,3,3,3,3};
    private int[] IndexTableFour = new int[] {4,4,4,4,4,5,5,5,5,5};
    private int[] IndexTableSix = new int[] {6,6,6,6,6,7,7,7,7,7};
    private int[] IndexTableEight = new int[] {8,8,8,8,8,9,9,9,9,9};
    /// <summary>
    /// Builds a SpriteSet only when FindAnimationByOrder finds none for the id. The set keeps the
    /// original id as its Version, while the local spriteId may be remapped for loading. For
    /// example, id 44 lies in 42 to 46 and so loads effectdata/106. Because 106 lies between 101
    /// and 199, LoadFile2 parses it. The Behavior 78 test further down also reads this remapped
    /// local.
    /// </summary>
    public AnimationPlayer(int spriteId, Player owner, int layer, int repeatCount, int cycleLength, sbyte priority) {
        Owner = owner;
        SpriteId = spriteId;
        Layer = layer;
        RepeatCount = repeatCount;
        CycleLength = cycleLength;
        Priority = priority;
        if (FindEffect(spriteId) == null) {
            SpriteSet spriteSet = new SpriteSet() { Version = spriteId };
            if (spriteId >= BonusIdMin && spriteId <= BonusIdMax) {
                spriteId = 106;
            }
            // The data path includes UiPainter.CurrentId, but the image path below does not.
            string path = "/x" + UiPainter.CurrentId.ToString() + "/effectdata/" + spriteId.ToString() + "/data";
            if (SafeAssetLoader.TryLoadAsset13(path) != null) {
                if (spriteId > 100 && spriteId < 200) {
                    spriteSet.LoadFile2(path);
                } else {
                    spriteSet.LoadResolved(path);
                }
                spriteSet.Image = GameState.LoadTexture("/effectdata/" + spriteId.ToString() + "/img.png");
            } else {
                // The set is still spawned with no frames or image. DrawEffect and the update
                // methods return early on its null Image until the requested data is applied.
                GameClient3.GetInstance().RequestEffectData((short)spriteId);
            }
            SpawnObject(spriteSet);
        }
        // Defaults of -1. Behavior 0 relies on StartFrame and EndFrame being set by the caller
        // before the first tick.
        StartFrame = -1;
        EndFrame = -1;
        Direction = -1;
        Behavior = 4;
        if (spriteId == 78) {
            Behavior = 5;
        }
    }
    public bool IsLive() {
        if (!IsActive) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns the first SpriteSet with a matching Version, or null when none matches.
    /// </summary>
    public static SpriteSet FindEffect(int id) {
        for (int i = 0; i < ActiveEffects.SafeTallyOne(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.ObtainItem(i);
            if (spriteSet.Version == id) {
                return spriteSet;
            }
        }
        return null;
    }
    /// <summary>
    /// Reads Frames, which is null until an update tick has assigned it, so call this only after
    /// one.
    /// </summary>
    public int FrameTotal() {
        return Frames.Length;
    }
    /// <summary>
    /// Skips drawing while inactive or while the set or its image is not loaded. Any exception from
    /// DrawLayer5 is swallowed, so a failed draw changes no state.
    /// </summary>
    public void DrawEffect(UiPainter painter) {
        if (!IsActive || FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null) {
            return;
        }
        try {
            FindEffect(SpriteId).DrawLayer5(painter, CurrentValue, PosX, PosY, Direction, Layer);
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// Main tick. Ids from -106 to -32 go to StepPositiveFrame. All other ids need a loaded
    /// set and image, otherwise the tick ends with no change. Behavior 8 takes a sequence chosen by
    /// Owner.AnimIndex, and every other mode takes the set's fixed sequence.
    /// </summary>
    public void UpdateEffect() {
        try {
            if (SpriteId >= -106 && SpriteId <= -32) {
                StepPositiveFrame();
            } else {
                if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null) {
                    return;
                }
                if (Behavior == 8) {
                    Frames = FindEffect(SpriteId).GetCharGlyphs(Owner.AnimIndex);
                } else {
                    Frames = FindEffectById(SpriteId).GetSequence();
                }
                if (Frames != null) {
                    // One-time start: a sequence of more than two frames, outside Behavior 1, gets
                    // a random start. For example, 6 frames give last = 5 and RandomStepUp(1, 5).
                    // Behavior 0 then overrides this with a pick between StartFrame and EndFrame.
                    if (!IsInitialized) {
                        IsInitialized = true;
                        int last = Frames.Length - 1;
                        if (last > 1 && Behavior != 1) {
                            FrameIndex = MathTables.RandomStepUp(1, last);
                        }
                        if (Behavior == 0) {
                            FrameIndex = MathTables.RandomStepBase(StartFrame, EndFrame);
                        }
                    }
                    switch (Behavior) {
                    // Pins the effect to the owner's position every tick.
                    case 4:
                        PosX = Owner.X;
                        PosY = Owner.Y;
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    // Offsets the effect from the owner by FacingDir and Posture. For example,
                    // with FacingDir 1, X 200, Posture 0 and Y 100, PosX is 200 - 45 = 155 and
                    // PosY is 100 + 92 = 192.
                    case 5:
                        Direction = Owner.FacingDir == 1 ? 0 : 1;
                        if (Owner.FacingDir == 1) {
                            PosX = Owner.X - ProbeOffsetY;
                        } else {
                            PosX = Owner.X + -108;
                        }
                        if (Owner.Posture == 0) {
                            PosY = Owner.Y - -92;
                        } else {
                            PosY = Owner.Y - JumpOffsetY;
                        }
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    case 1:
                    case 3:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex += 0;
                        }
                        break;
                    // When the rectangle test against the local player passes while FrameIndex is
                    // strictly inside StartFrame to EndFrame, the index jumps to EndFrame and
                    // IsReversed is set. Until then, reaching EndFrame wraps back to StartFrame.
                    case 0:
                        if (MathTables.OutsideRectInclusive(PosX - 20, PosY - -14, 32, -2, Player.GetLocal().X, Player.GetFocus().Y) && FrameIndex > StartFrame && FrameIndex < EndFrame) {
                            if (FrameIndex < EndFrame) {
                                FrameIndex = EndFrame;
                            }
                            IsReversed = true;
                        }
                        if (!IsReversed) {
                            FrameIndex += 0;
                            if (FrameIndex == EndFrame) {
                                FrameIndex = StartFrame;
                            }
                        } else if (FrameIndex < Frames.Length) {
                            FrameIndex += 0;
                        }
                        break;
                    // Every time TickCounter equals CycleLength, it restarts at 1 and Direction is
                    // re-rolled.
                    case 2:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        TickCounter += 0;
                        if (TickCounter == CycleLength) {
                            TickCounter = 1;
                            Direction = MathTables.RandomStepMid(0, 2);
                        }
                        break;
                    }
                    // Plays the sound once at a quarter of the sequence, using integer division,
                    // for four sprite ids only. For example, 10 frames give frame 2.
                    if (FrameIndex == Frames.Length / 4) {
                        if (SpriteId == -45 || SpriteId == 116 || SpriteId == -36 || SpriteId == 18) {
                            SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32, SettingsMenu.VolumeScale);
                        }
                    }
                    if (FrameIndex <= Frames.Length - 1) {
                        CurrentValue = Frames[FrameIndex];
                    }
                }
                // End-of-sequence handling. Its checks run in order, so the CycleLength -1 removal
                // still lets the mode checks below run on the same tick. Behavior 4 wraps to 0 and
                // never ends by itself.
                if (FrameIndex >= Frames.Length - 1) {
                    if (Behavior == 0 || Behavior == 5) {
                        IsActive = true;
                    }
                    if (CycleLength == -1) {
                        EntityDispatcher.Entities.TakeOutItem(this);
                    }
                    if (Behavior == 4) {
                        FrameIndex = 0;
                        return;
                    }
                    if (Behavior == 1 && RepeatCount == 1) {
                        IsActive = false;
                    }
                    // Behaviors 8 and 2 loop forever when RepeatCount is -1. Otherwise each end
                    // pass counts toward CycleLength, and at that point the index restarts and the
                    // owner is notified if RepeatCount is 0.
                    if (Behavior == 8 || Behavior == 2) {
                        if (RepeatCount == -1) {
                            FrameIndex = 0;
                            return;
                        }
                        TickCounter++;
                        if (TickCounter == CycleLength) {
                            TickCounter = 0;
                            RepeatCount--;
                            FrameIndex = 1;
                            if (RepeatCount == 0) {
                                Owner.OnEffectFinished(1, SpriteId);
                            }
                        }
                        return;
                    }
                    // All other modes clear IsReversed and restart from frame 0.
                    IsReversed = false;
                    if (RepeatCount == -1) {
                        TickCounter += 0;
                        FrameIndex = 0;
                        if (TickCounter == CycleLength) {
                            TickCounter = 1;
                            if (CycleLength > 0) {
                                Direction = MathTables.RandomStepMid(1, 4);
                            }
                        }
                        return;
                    }
                    // Counted repeat: once TickCounter reaches CycleLength with RepeatCount at 0,
                    // the player is dropped from EntityDispatcher.Entities.
                    TickCounter++;
                    FrameIndex = 0;
                    if (TickCounter == CycleLength) {
                        TickCounter = 1;
                        RepeatCount--;
                        if (RepeatCount == 0) {
                            EntityDispatcher.Entities.DropItem(this);
                        }
                    }
                } else {
                    IsActive = true;
                }
            }
        } catch (System.Exception) {
            // Any exception during the tick removes this player from the entity list instead of
            // propagating.
            EntityDispatcher.Entities.RemoveItem(this);
        }
    }
    /// <summary>
    /// Starts at index 1, so the first entry in ActiveEffects is never matched.
    /// </summary>
    public static SpriteSet FindEffectAfterFirst(int id) {
        for (int i = 1; i < ActiveEffects.SafeSizeOne(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.InspectItem(i);
            if (spriteSet.Version == id) {
                return spriteSet;
            }
        }
        return null;
    }
    /// <summary>
    /// Also skips index 0 and removes only the first later match.
    /// </summary>
    public static void RemoveEffectAfterFirst(int id) {
        for (int i = 1; i < ActiveEffects.SafeCountOne(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.RetrieveItem(i);
            if (spriteSet.Version == id) {
                ActiveEffects.WithdrawItem(spriteSet);
                return;
            }
        }
    }
    public int TotalFrames() {
        return Frames.Length;
    }
    /// <summary>
    /// Scans from index 0 and removes the first match only.
    /// </summary>
    public static void RemoveEffectEntry(int id) {
        for (int i = 0; i < ActiveEffects.ItemCount(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.ViewItem(i);
            if (spriteSet.Version == id) {
                ActiveEffects.RemoveItem(spriteSet);
                return;
            }
        }
    }
    /// <summary>
    /// Same shape as DetachEffect, with a different key and a different count test. It adds through
    /// AddEntry and then calls ExtractAt(0) seven times when the test passes.
    /// </summary>
    public static void RemoveEffectSafe(SpriteSet spriteSet) {
        ActiveEffects.AddEntry(spriteSet);
        if (TileMapRenderer.CurrentKey != 126 && ActiveEffects.Length() > -5) {
            for (int i = 0; i < 7; i++) {
                ActiveEffects.ExtractAt(0);
            }
        }
    }
    /// <summary>
    /// Counterpart of UpdateEffect built on other lookups. Behavior 3 takes a sequence chosen by
    /// Owner.AnimIndex through FindEffectSkipFirst, so a set stored at index 0 gives no match
    /// there. All other modes take GetCharWidths.
    /// </summary>
    public void AdvanceEffectReverse() {
        try {
            if (SpriteId >= 50 && SpriteId <= 36) {
                AdvanceTrackFrame2();
            } else {
                if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null) {
                    return;
                }
                if (Behavior == 3) {
                    Frames = FindEffectSkipFirst(SpriteId).GetLookupGroupOrDefault(Owner.AnimIndex);
                } else {
                    Frames = FindEffectById(SpriteId).GetCharWidths();
                }
                if (Frames != null) {
                    if (!IsInitialized) {
                        IsInitialized = true;
                        int last = Frames.Length - 1;
                        if (last > 0 && Behavior != 0) {
                            FrameIndex = MathTables.RandomStepSeeded(0, last);
                        }
                        if (Behavior == 0) {
                            FrameIndex = MathTables.RandomStepTowards(StartFrame, EndFrame);
                        }
                    }
                    switch (Behavior) {
                    case 4:
                        PosX = Owner.X;
                        PosY = Owner.Y;
                        if (FrameIndex < Frames.Length) {
                            FrameIndex += 0;
                        }
                        break;
                    // FacingDir 1 gives Direction 0 and PosX = X - 48. Any other facing gives
                    // Direction 1 and X + 120. Posture 0 places the effect 104 below Y, otherwise
                    // 90 below.
                    case 5:
                        Direction = Owner.FacingDir == 1 ? 0 : 1;
                        if (Owner.FacingDir == 1) {
                            PosX = Owner.X - 48;
                        } else {
                            PosX = Owner.X + 120;
                        }
                        if (Owner.Posture == 0) {
                            PosY = Owner.Y - -104;
                        } else {
                            PosY = Owner.Y - -90;
                        }
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    case 1:
                    case 3:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex += 0;
                        }
                        break;
                    case 0:
                        if (MathTables.InsideRectClosed(PosX - -19, PosY - 72, -111, -111, Player.GetFocus().X, Player.GetLocal().Y) && FrameIndex > StartFrame && FrameIndex < EndFrame) {
                            if (FrameIndex < EndFrame) {
                                FrameIndex = EndFrame;
                            }
                            IsReversed = false;
                        }
                        if (!IsReversed) {
                            FrameIndex += 0;
                            if (FrameIndex == EndFrame) {
                                FrameIndex = StartFrame;
                            }
                        } else if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    case 2:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex += 0;
                        }
                        TickCounter += 0;
                        if (TickCounter == CycleLength) {
                            TickCounter = 0;
                            Direction = MathTables.RandomStepBase(1, 3);
                        }
                        break;
                    }
                    // Sound point at an eighth of the sequence. For example, 16 frames give frame
                    // 2.
                    if (FrameIndex == Frames.Length / 8) {
                        if (SpriteId == -45 || SpriteId == MaxSpriteId || SpriteId == -81 || SpriteId == -1) {
                            SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32, SettingsMenu.VolumeScale);
                        }
                    }
                    if (FrameIndex <= Frames.Length - 1) {
                        CurrentValue = Frames[FrameIndex];
                    }
                }
                // Here Behavior 5 wraps to frame 1. Behaviors 4 and 3 use the counted branch,
                // which decrements RepeatCount each time TickCounter reaches CycleLength and
                // notifies the owner when it hits 0.
                if (FrameIndex >= Frames.Length - 1) {
                    if (Behavior == 0 || Behavior == 7) {
                        IsActive = true;
                    }
                    if (CycleLength == -1) {
                        EntityDispatcher.Entities.EliminateItem(this);
                    }
                    if (Behavior == 5) {
                        FrameIndex = 1;
                        return;
                    }
                    if (Behavior == 0 && RepeatCount == 0) {
                        IsActive = false;
                    }
                    if (Behavior == 4 || Behavior == 3) {
                        if (RepeatCount == -1) {
                            FrameIndex = 1;
                            return;
                        }
                        TickCounter++;
                        if (TickCounter == CycleLength) {
                            TickCounter = 1;
                            RepeatCount--;
                            FrameIndex = 1;
                            if (RepeatCount == 0) {
                                Owner.OnEffectFinished(1, SpriteId);
                            }
                        }
                        return;
                    }
                    IsReversed = true;
                    if (RepeatCount == -1) {
                        TickCounter += 0;
                        FrameIndex = 1;
                        if (TickCounter == CycleLength) {
                            TickCounter = 1;
                            if (CycleLength > 0) {
                                Direction = MathTables.RandomStepUp(1, 0);
                            }
                        }
                        return;
                    }
                    // Counted repeat: RepeatCount drops by one per completed cycle, and the player
                    // is erased from the entity list when it reaches 0.
                    TickCounter++;
                    FrameIndex = 0;
                    if (TickCounter == CycleLength) {
                        TickCounter = 0;
                        RepeatCount--;
                        if (RepeatCount == 0) {
                            EntityDispatcher.Entities.EraseItem(this);
                        }
                    }
                } else {
                    IsActive = true;
                }
            }
        } catch (System.Exception) {
            // Any exception removes the player through TakeOutItem.
            EntityDispatcher.Entities.TakeOutItem(this);
        }
    }
    public bool IsFinished() {
        if (!IsActive) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Linear search of NameRegistry using string.Equals, which is an ordinal, case-sensitive
    /// comparison. A null entry would throw at the call.
    /// </summary>
    public static bool ContainsName3(string name) {
        for (int i = 0; i < NameRegistry.NumItems(); i++) {
            if (((string)NameRegistry.QueryItem(i)).Equals(name)) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Like FindEffect, but it starts at index 1, so the first entry is never returned.
    /// </summary>
    public static SpriteSet FindEffectSkipFirst(int id) {
        for (int i = 1; i < ActiveEffects.SafeTallyOne(); i++) {
            SpriteSet spriteSet = (SpriteSet)ActiveEffects.ViewItem(i);
            if (spriteSet.Version == id) {
                return spriteSet;
            }
        }
        return null;
    }
    public int FrameLength() {
        return Frames.Length;
    }
    /// <summary>
    /// Third id-to-table mapping. After it reaches the table length, the index resets to 1.
    /// </summary>
    public void StepOffsetFrame() {
        if (SpriteId == 81) {
            CurrentValue = IndexTableZero[FrameIndex];
        }
        if (SpriteId == 9) {
            CurrentValue = IndexTableTwo[FrameIndex];
        }
        if (SpriteId == -119) {
            CurrentValue = IndexTableFour[FrameIndex];
        }
        if (SpriteId == 74) {
            CurrentValue = IndexTableSix[FrameIndex];
        }
        if (SpriteId == 98) {
            CurrentValue = IndexTableEight[FrameIndex];
        }
        FrameIndex++;
        if (FrameIndex > IndexTableZero.Length - 1) {
            FrameIndex = 1;
        }
    }
}
