/*
 * Holds the per-tick animation step for sprite effects, plus static lookups in the name registry
 * and the active-effects list. StepAnimationGrounded chooses the frame array, seeds a starting
 * frame on the first call, moves the effect according to Behavior, and stores the current frame in
 * CurrentValue. At the end of a pass it rewinds, counts repeats, deactivates the effect or strikes
 * it from EntityDispatcher.Entities. The name checks skip registry index 0. RemoveEntityById
 * searches ActiveEffects by Version instead.
 */
using System;
using UnityEngine;

public partial class AnimationPlayer {
    /// <summary>
    /// Returns true when no registry entry from index 1 upward equals name. Entry 0 is never
    /// compared, so a name stored only there still counts as unused.
    /// </summary>
    public static bool IsNameUnused(string name) {
        for (int a = 1; a < NameRegistry.NumItems(); a++) {
            if (((string)NameRegistry.ReadItem(a)).Equals(name)) {
                return false;
            }
        }
        return true;
    }
    public int GetFrameCount3() {
        return Frames.Length;
    }
    /// <summary>
    /// Removes only the first SpriteSet whose Version equals id and stops there. Later matches
    /// stay, and nothing happens when there is no match.
    /// </summary>
    public static void RemoveEntityById(int id) {
        for (int a = 0; a < ActiveEffects.SafeTallyOne(); a++) {
            SpriteSet b = (SpriteSet)ActiveEffects.PickItem(a);
            if (b.Version == id) {
                ActiveEffects.DiscardItem(b);
                return;
            }
        }
    }
    public bool IsInactive() {
        if (!IsActive) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Mirrors IsNameUnused with the opposite result, using Total and AccessItem. It also starts at
    /// index 1.
    /// </summary>
    public static bool ContainsName2(string name) {
        for (int a = 1; a < NameRegistry.Total(); a++) {
            if (((string)NameRegistry.AccessItem(a)).Equals(name)) {
                return true;
            }
        }
        return false;
    }
    public void StepAnimationGrounded() {
        try {
            // Sprite ids in the bonus range are handed to AdvanceTrackFrame2 and skip all of the
            // logic below.
            if (SpriteId >= BonusIdMin && SpriteId <= BonusIdMax) {
                AdvanceTrackFrame2();
            } else {
                // Without an animation or an image, the call returns and leaves every field
                // unchanged for this tick.
                if (FindEffect(SpriteId) == null || FindEffect(SpriteId).Image == null) {
                    return;
                }
                // Behavior 5 plays only the frame group selected by the owner's AnimationGroup,
                // while the other behaviors play the full sequence.
                if (Behavior == 5) {
                    Frames = FindEffect(SpriteId).GetGroup(Owner.AnimationGroup);
                } else {
                    Frames = FindEffect(SpriteId).GetSequence();
                }
                if (Frames != null) {
                    // Seeding runs once, so effects that start together do not play in step.
                    // Behavior 0 overrides the first pick with a frame between StartFrame and
                    // EndFrame.
                    if (!IsInitialized) {
                        IsInitialized = true;
                        int a = Frames.Length - 1;
                        if (a > 0 && Behavior != 1) {
                            FrameIndex = MathTables.RandomStepTowards(0, a);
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
                            FrameIndex++;
                        }
                        break;
                    // Direction is the opposite of the owner's Facing (Facing 1 gives 0). The
                    // sprite sits LowRangeStart away on one side or the other, and 25 or 35 units
                    // above the owner depending on Stance.
                    case 5:
                        AnimationPlayer self = this;
                        int facing;
                        if (Owner.Facing == 1) {
                            facing = 0;
                        } else {
                            facing = 1;
                        }
                        self.Direction = facing;
                        if (Owner.Facing == 1) {
                            PosX = Owner.X - LowRangeStart;
                        } else {
                            PosX = Owner.X + LowRangeStart;
                        }
                        if (Owner.Stance == 0) {
                            PosY = Owner.Y - 25;
                        } else {
                            PosY = Owner.Y - 35;
                        }
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    case 1:
                    case 3:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    // Playback loops StartFrame..EndFrame-1 until the player is inside the 100x100
                    // box centred on the effect. With Start 2, End 6 and the player near at frame
                    // 4, the index jumps to 6 and IsReversed lets it run on to the end.
                    case 0:
                        if (MathTables.InsideRectInclusive(PosX - 50, PosY - 50, 100, 100, Player.GetInstance().X, Player.GetInstance().Y) && FrameIndex > StartFrame && FrameIndex < EndFrame) {
                            if (FrameIndex < EndFrame) {
                                FrameIndex = EndFrame;
                            }
                            IsReversed = true;
                        }
                        if (!IsReversed) {
                            FrameIndex++;
                            if (FrameIndex == EndFrame) {
                                FrameIndex = StartFrame;
                            }
                        } else if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        break;
                    case 2:
                        if (FrameIndex < Frames.Length) {
                            FrameIndex++;
                        }
                        // Every CycleLength ticks, Direction is picked again through
                        // RandomStepTowards(0, 2).
                        TickCounter++;
                        if (TickCounter == CycleLength) {
                            TickCounter = 0;
                            Direction = MathTables.RandomStepTowards(0, 2);
                        }
                        break;
                    }
                    // Integer division places the sound on the middle frame: 9 frames give index
                    // 4. Only sprite ids 62 to 65 play it.
                    if (FrameIndex == Frames.Length / 2) {
                        if (SpriteId == 62 || SpriteId == 63 || SpriteId == 64 || SpriteId == 65) {
                            SettingsMenu.PlayMappedSound(PosX, PosY, SettingsMenu.SoundSlot32, SettingsMenu.VolumeScale);
                        }
                    }
                    // FrameIndex can reach Frames.Length, so the guard keeps the last valid frame
                    // in CurrentValue.
                    if (FrameIndex <= Frames.Length - 1) {
                        CurrentValue = Frames[FrameIndex];
                    }
                }
                if (FrameIndex >= Frames.Length - 1) {
                    // An effect can be struck from the list here when CycleLength is -1, and the
                    // checks below still run for it.
                    if (Behavior == 0 || Behavior == 3) {
                        IsActive = false;
                    }
                    if (CycleLength == -1) {
                        EntityDispatcher.Entities.StrikeItem(this);
                    }
                    if (Behavior == 2) {
                        FrameIndex = 0;
                        return;
                    }
                    if (Behavior == 1 && RepeatCount == 1) {
                        IsActive = false;
                    }
                    // RepeatCount -1 loops forever. Otherwise every CycleLength passes reduce
                    // RepeatCount, and at 0 the owner is notified, but the effect is not removed
                    // here.
                    if (Behavior == 4 || Behavior == 5) {
                        if (RepeatCount == -1) {
                            FrameIndex = 0;
                            return;
                        }
                        TickCounter++;
                        if (TickCounter == CycleLength) {
                            TickCounter = 0;
                            RepeatCount--;
                            FrameIndex = 0;
                            if (RepeatCount == 0) {
                                Owner.OnAnimationFinished(0, SpriteId);
                            }
                        }
                        return;
                    }
                    // For the remaining behaviors, RepeatCount -1 means an endless loop. A finite
                    // count is struck when it reaches 0: RepeatCount 2 with CycleLength 3 ends
                    // after 6 passes.
                    IsReversed = false;
                    if (RepeatCount == -1) {
                        TickCounter++;
                        FrameIndex = 0;
                        if (TickCounter == CycleLength) {
                            TickCounter = 0;
                            if (CycleLength > 1) {
                                Direction = MathTables.RandomStepTowards(0, 2);
                            }
                        }
                        return;
                    }
                    TickCounter++;
                    FrameIndex = 0;
                    if (TickCounter == CycleLength) {
                        TickCounter = 0;
                        RepeatCount--;
                        if (RepeatCount == 0) {
                            EntityDispatcher.Entities.StrikeItem(this);
                        }
                    }
                } else {
                    // Any tick that ends before the last frame marks the effect active again,
                    // including one that was rewound after being deactivated.
                    IsActive = true;
                }
            }
        } catch (System.Exception) {
            // Any exception during the step removes this effect from the entity list instead of
            // propagating.
            EntityDispatcher.Entities.StrikeItem(this);
        }
    }
}
