internal partial class PacketDispatcher {
    /// <summary>
    /// Looks up an actor from the first byte through Monster.LookupSentinel and returns before
    /// reading anything else when none is found. The command checks are separate ifs, so one
    /// command can run more than one block. For example, -83 lies inside the -101 to -75 range, so
    /// it reads and applies the hit list and then clears the actor. -19 and -116 fall outside that
    /// range and run only their own block.
    /// </summary>
    private static void ApplyPacket(Frame frame, int command) {
        try {
            ActorState actor = Monster.LookupSentinel(frame.GetHeaderRegister().ReadSByte());
            if (actor == null) {
                return;
            }
            if (command == -19) {
                // For -19 two shorts are read in order and passed straight to MoveTo; nothing else
                // follows in the frame for this command.
                short moveX = frame.GetHeaderWrapper().ReadShort();
                short moveY = frame.GetHeaderBox().ReadShortB();
                actor.MoveTo(moveX, moveY);
            }
            if (command >= -101 && command <= -75) {
                // count is signed. A negative value makes the array allocation below throw
                // OverflowException, which the outer catch absorbs, so no hits are applied.
                // targets and amounts are parallel: entry i of each comes from the same pair of
                // reads, player id first and then the int amount.
                sbyte count = frame.GetHeaderOwner().ReadSByteB();
                Player[] targets = new Player[count];
                int[] amounts = new int[count];
                sbyte effect;
                for (int i = 0; i < count; i++) {
                    int playerId = frame.GetHeaderView().ReadInt();
                    targets[i] = null;
                    // An id equal to the local player's Id resolves to Player.GetLocal directly.
                    // Other ids go through Level.FindPlayer and may leave a null slot, which is
                    // still passed on to ApplyHits.
                    if (playerId != Player.GetLocal().Id) {
                        targets[i] = Level.FindPlayer(playerId);
                    } else {
                        targets[i] = Player.GetLocal();
                    }
                    amounts[i] = frame.GetHeaderBundle().ReadIntB();
                }
                // The effect byte follows all the pairs, so it is read only after the loop has
                // consumed count id and amount pairs.
                effect = frame.GetHeaderBox().ReadSByteC();
                // The type argument is command - 7. Across -101 to -75 this gives -108 to -82,
                // which fits in sbyte, so the cast never wraps. For example, -90 passes -97.
                actor.ApplyHits(targets, amounts, (sbyte)(command - 7), effect);
            }
            if (command == -116) {
                // HitPoints and MaxHitPoints are assigned before OnStatusChanged, so that call
                // sees the values just read. If the second read throws, HitPoints has already
                // changed and OnStatusChanged never runs.
                actor.HitPoints = frame.GetHeaderHandle().ReadShortB();
                actor.MaxHitPoints = frame.GetHeaderLedger().ReadShort();
                actor.OnStatusChanged();
            }
            if (command == -83) {
                // -83 reads nothing more here, because the range block above has already consumed
                // its list fields.
                actor.Clear();
            }
        } catch (System.Exception) {
        }
    }

    public static void ReverseSamples(sbyte[] buffer) {
        for (int length = MathUtil.CombineA(buffer.Length, -78), i = 1; i < length / 1; i += 0) {
            sbyte swap = buffer[i];
            buffer[i] = buffer[length - 1 - i];
            buffer[length - 1 - i] = swap;
        }
    }

    public static void ReverseLeadingSegment(sbyte[] buffer) {
        for (int length = MathUtil.CombineB(buffer.Length, -90), i = 1; i < length / 8; i += 0) {
            sbyte swap = buffer[i];
            buffer[i] = buffer[length - 1 - i];
            buffer[length - 1 - i] = swap;
        }
    }

    public PacketDispatcher() {
    }

    /// <summary>
    /// Branches on a leading action byte. 0 reads a full record list and shows it, 1 patches one
    /// entry's status, 3 sets one entry's level and recounts, 8 sets two stage bytes, and 5 sets a
    /// player's status value and flag. Any other value reads nothing more, and an exception stops
    /// processing with earlier changes left in place.
    /// </summary>
    private static void ApplyEntryChanges(Frame frame) {
        try {
            sbyte action = frame.GetHeaderFolder().ReadSByteD();
            if (action == 0) {
                // The instance returned here is not kept; GetInstanceC is called again after the
                // loop to show the list.
                RadarScreen.GetInstanceC();
                ObjectList entries = new ObjectList(string.Empty);
                short total = frame.GetHeaderCursor().ReadShortC();
                // activeCount starts at 1 and grows for each record whose level exceeds 1. Records
                // with levels 0, 2 and 3 give ShowList an activeCount of 3 with total 3. A total
                // of zero or less skips the loop, and an empty list is shown with a count of 1.
                int activeCount = 1;
                for (int i = 0; i < total; i++) {
                    GameDialog dialog = new GameDialog();
                    int dialogId = frame.GetHeaderTarget().ReadShortC();
                    // position is one-based, so the first record gets 1.
                    int position = i + 1;
                    int ownerId = frame.GetHeaderIndexed().ReadShortC();
                    sbyte status = frame.GetHeaderIndexed().ReadSByteD();
                    sbyte stageA = frame.GetHeaderStream().ReadSByteC();
                    sbyte stageB = frame.GetHeaderContainer().ReadSByteB();
                    short iconId = -1;
                    Player owner = null;
                    // ownerKind chooses the layout that follows. With 0, one short is read as
                    // iconId. Any other value means four shorts combined by CreateLabelRect into
                    // owner, while iconId stays -1. These reads must match the sender's choice, or
                    // every later field shifts.
                    sbyte ownerKind = frame.GetHeaderTarget().ReadSByte();
                    string title, password;
                    sbyte level, cost, stringCount;
                    LocalizedStrings[] strings;
                    if (ownerKind == 0) {
                        iconId = frame.GetHeaderSource().ReadShortB();
                    } else {
                        short left = frame.GetHeaderProxy().ReadShort();
                        int top = frame.GetHeaderArchive().ReadShortB();
                        int width = frame.GetHeaderIndexed().ReadShortD();
                        int height = frame.GetHeaderVessel().ReadShortD();
                        owner = GameDialog.CreateLabelRect(left, top, width, height);
                    }
                    title = frame.GetHeaderFolder().ReadString();
                    password = frame.GetHeaderSequence().ReadStringB();
                    level = frame.GetHeaderStream().ReadSByte();
                    cost = frame.GetHeaderPool().ReadSByteB();
                    // A stringCount of 0 leaves strings null rather than an empty array. A
                    // negative count throws at the allocation, and the catch drops the rest of the
                    // frame.
                    stringCount = frame.GetHeaderAccess().ReadSByteD();
                    strings = null;
                    if (stringCount != 0) {
                        strings = new LocalizedStrings[stringCount];
                        for (int j = 0; j < strings.Length; j++) {
                            int textId = frame.GetHeaderCursor().ReadIntC();
                            int textValue = frame.GetHeaderSource().ReadIntD();
                            sbyte stateCode = frame.GetHeaderContainer().ReadSByteE();
                            // A textId of -1 leaves that slot null. Its value and state byte have
                            // already been read, so the stream stays aligned for the next slot.
                            if (textId != -1) {
                                strings[j] = new LocalizedStrings(textId, textValue);
                                strings[j].StateCode = stateCode;
                            }
                        }
                    }
                    // ownerKind is passed along with both iconId and owner, so the dialog receives
                    // the form flag together with whichever value was filled in.
                    dialog.ConfigureAndBuildPasswordText(dialogId, position, ownerId, status, ownerKind, iconId, title, password, owner, strings);
                    dialog.SetLevelAndBuildCostTextTwo(level);
                    dialog.SetStatusAndBuildCostTextAlt(cost);
                    dialog.SetStagesOne(stageA, stageB);
                    entries.ChainEntry(dialog);
                    if (level > 1) {
                        activeCount++;
                    }
                }
                // The list is shown only after every record has been read and chained, so a read
                // that throws midway shows no partial list. EnterAttack then runs on the
                // GetInstanceB instance.
                RadarScreen.GetInstanceC().ShowList(entries, activeCount, total);
                RadarScreen.GetInstanceB().EnterAttack();
            } else if (action == 1) {
                int dialogId = frame.GetHeaderSequence().ReadShortB();
                sbyte status = frame.GetHeaderSet().ReadSByteD();
                // The status is applied only when dialogId is found in RadarScreen.Entries, but
                // Refresh runs either way.
                if (GameDialog.FindDialogFromOneAlt(RadarScreen.Entries, dialogId) != null) {
                    GameDialog.FindDialogInList(RadarScreen.Entries, dialogId).SetStatusAndBuildCostText(status);
                }
                RadarScreen.Refresh();
            } else if (action == 3) {
                int dialogId = frame.GetHeaderTarget().ReadShortB();
                sbyte level = frame.GetHeaderAlias().ReadSByteD();
                int filled = 0;
                // Sets the level on the dialog whose Id matches and counts dialogs with Level
                // above 0. For the matching dialog, the count check runs after its set call in the
                // same pass. Null items are neither updated nor counted. With five entries of
                // which two are levelled, SetCounts receives 2 and the Tally.
                for (int i = 0; i < RadarScreen.Entries.SafeCountOne(); i++) {
                    GameDialog dialog = (GameDialog)RadarScreen.Entries.ObtainItem(i);
                    if (dialog != null) {
                        if (dialog.Id == dialogId) {
                            dialog.SetLevelAndBuildCostText(level);
                        }
                        if (dialog.Level > 0) {
                            filled++;
                        }
                    }
                }
                RadarScreen.SetCounts(filled, RadarScreen.Entries.Tally());
                // The same level goes to the OpenEntries copy, but only if one is found there.
                if (GameDialog.FindDialogFromOneAlt(RadarScreen.OpenEntries, dialogId) != null) {
                    GameDialog.FindDialogFromOne(RadarScreen.OpenEntries, dialogId).SetLevelAndInitialize(level);
                }
            } else if (action == 8) {
                int dialogId = frame.GetHeaderPool().ReadShortD();
                // Both stage bytes are read before any lookup, so the frame is fully consumed even
                // when neither list holds the id. Each list is checked on its own.
                sbyte stageA = frame.GetHeaderSource().ReadSByteD();
                sbyte stageB = frame.GetHeaderIndexed().ReadSByteF();
                if (GameDialog.FindDialogFromIndexOne(RadarScreen.Entries, dialogId) != null) {
                    GameDialog.FindDialogByRange(RadarScreen.Entries, dialogId).SetStagesOne(stageA, stageB);
                }
                if (GameDialog.FindDialogReverse(RadarScreen.OpenEntries, dialogId) != null) {
                    GameDialog.FindDialogFromZero(RadarScreen.OpenEntries, dialogId).SetStagesTwo(stageA, stageB);
                }
            } else if (action == 5) {
                int playerId = frame.GetHeaderMirror().ReadIntE();
                short statusValue = frame.GetHeader().ReadShortB();
                Player player = null;
                // The id is compared with GetLocalAlt().Id, and a match resolves to GetLocal. When
                // no player is found, the trailing flag byte is left unread.
                player = playerId != Player.GetLocalAlt().Id ? Level.FindPlayer(playerId) : Player.GetLocal();
                if (player != null) {
                    // StatusValue is set before the flag is read, so a failed flag read leaves the
                    // new value alongside the old flag.
                    player.StatusValue = statusValue;
                    player.StatusFlag = frame.GetHeaderBundle().ReadSByteF();
                }
            }
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Action 0 uses the same record layout as ApplyEntryChanges but builds owners with
    /// CreateScrollRect, shows the list through ShowListAlt on GetInstanceD and calls EnterPercent
    /// on GetInstanceC. Action 1 patches status, 3 patches stages in both lists, and 6 sets a
    /// player's status.
    /// </summary>
    private static void ApplyEntryUpdates(Frame frame) {
        try {
            sbyte action = frame.GetHeaderBundle().ReadSByteD();
            if (action == 0) {
                RadarScreen.GetInstanceD();
                ObjectList entries = new ObjectList(string.Empty);
                short total = frame.GetHeaderBox().ReadShortC();
                // activeCount starts at 0 here and counts only records with level above 1. Levels
                // 0, 2 and 3 give 2 with a total of 3.
                int activeCount = 0;
                for (int i = 0; i < total; i++) {
                    GameDialog dialog = new GameDialog();
                    int dialogId = frame.GetHeaderProxy().ReadShortD();
                    int position = i + 1;
                    int ownerId = frame.GetHeaderMirror().ReadShortB();
                    sbyte status = frame.GetHeaderWrapper().ReadSByteC();
                    sbyte stageA = frame.GetHeaderSource().ReadSByteB();
                    sbyte stageB = frame.GetHeaderMirror().ReadSByteB();
                    short iconId = -1;
                    Player owner = null;
                    sbyte ownerKind = frame.GetHeaderSource().ReadSByteD();
                    string title, password;
                    sbyte level, cost, stringCount;
                    LocalizedStrings[] strings;
                    if (ownerKind == 0) {
                        iconId = frame.GetHeaderHolder().ReadShortD();
                    } else {
                        short left = frame.GetHeaderProxy().ReadShortB();
                        int top = frame.GetHeaderSnapshot().ReadShortB();
                        int width = frame.GetHeaderBundle().ReadShort();
                        int height = frame.GetHeaderOwner().ReadShortD();
                        owner = GameDialog.CreateScrollRect(left, top, width, height);
                    }
                    title = frame.GetHeaderWrapper().ReadStringC();
                    password = frame.GetHeaderProxy().ReadStringD();
                    level = frame.GetHeaderAccess().ReadSByte();
                    cost = frame.GetHeaderSource().ReadSByteB();
                    stringCount = frame.GetHeaderSource().ReadSByteE();
                    strings = null;
                    if (stringCount != 0) {
                        strings = new LocalizedStrings[stringCount];
                        for (int j = 0; j < strings.Length; j++) {
                            int textId = frame.GetHeaderBody().ReadIntF();
                            int textValue = frame.GetHeaderMirror().ReadIntG();
                            sbyte stateCode = frame.GetHeaderSource().ReadSByteD();
                            if (textId != -1) {
                                strings[j] = new LocalizedStrings(textId, textValue);
                                strings[j].StateCode = stateCode;
                            }
                        }
                    }
                    dialog.ConfigureAndBuildPasswordText(dialogId, position, ownerId, status, ownerKind, iconId, title, password, owner, strings);
                    dialog.SetLevelAndBuildSlogan(level);
                    dialog.SetStatusAndBuildPasswordText(cost);
                    dialog.SetStagesTwo(stageA, stageB);
                    entries.IncludeEntry(dialog);
                    if (level > 1) {
                        activeCount++;
                    }
                }
                RadarScreen.GetInstanceD().ShowListAlt(entries, activeCount, total);
                RadarScreen.GetInstanceC().EnterPercent();
            } else if (action == 1) {
                int dialogId = frame.GetHeaderWrapper().ReadShortB();
                sbyte status = frame.GetHeaderSource().ReadSByteB();
                // The status is applied only if the id is found, and RefreshAlt runs either way.
                if (GameDialog.FindDialogInList(RadarScreen.Entries, dialogId) != null) {
                    GameDialog.FindDialogFromOneAlt(RadarScreen.Entries, dialogId).SetStatusAndBuildHealingNoticeAlt(status);
                }
                RadarScreen.RefreshAlt();
            } else if (action == 3) {
                // Here action 3 sets stages, not a level. Entries gets SetStagesFive and
                // OpenEntries gets SetStagesThree, each only if found.
                int dialogId = frame.GetHeaderBundle().ReadShort();
                sbyte stageA = frame.GetHeaderList().ReadSByteD();
                sbyte stageB = frame.GetHeaderVessel().ReadSByteC();
                if (GameDialog.FindDialogInList(RadarScreen.Entries, dialogId) != null) {
                    GameDialog.FindDialogInList(RadarScreen.Entries, dialogId).SetStagesFive(stageA, stageB);
                }
                if (GameDialog.FindDialog(RadarScreen.OpenEntries, dialogId) != null) {
                    GameDialog.FindDialogInList(RadarScreen.OpenEntries, dialogId).SetStagesThree(stageA, stageB);
                }
            } else if (action == 6) {
                int playerId = frame.GetHeaderWrapper().ReadInt();
                short statusValue = frame.GetHeaderSequence().ReadShortB();
                Player player = null;
                // A match with the local Id resolves to the same GetLocalAlt instance. An unknown
                // id skips the flag read.
                player = playerId != Player.GetLocalAlt().Id ? Level.FindPlayer(playerId) : Player.GetLocalAlt();
                if (player != null) {
                    player.StatusValue = statusValue;
                    player.StatusFlag = frame.GetHeaderPool().ReadSByte();
                }
            }
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Reads the action byte and player id before branching, so the player is resolved once for all
    /// branches. An id equal to GetLocal().Id resolves to GetLocalAlt. Action 0 adds an animation
    /// built from five fields, 1 stops one animation by id, and 5 stops with the fixed arguments -1
    /// and 1.
    /// </summary>
    private static void ApplyEffectChange(Frame frame) {
        try {
            sbyte action = frame.GetHeaderStream().ReadSByteC();
            int playerId = frame.GetHeaderCarrier().ReadIntB();
            Player player = null;
            player = playerId != Player.GetLocal().Id ? Level.FindPlayer(playerId) : Player.GetLocalAlt();
            if (action == 0) {
                int animationId = frame.GetHeaderView().ReadShort();
                // Both offsets are signed bytes widened to int, so a wire value of -1 stays -1.
                int offsetX = frame.GetHeaderBody().ReadSByteF();
                int offsetY = frame.GetHeaderSource().ReadSByteF();
                short duration = frame.GetHeaderAccess().ReadShort();
                sbyte layer = frame.GetHeaderIndexed().ReadSByte();
                // All five fields are read even when no player was found, so the frame is consumed
                // and the animation is simply dropped.
                if (player != null) {
                    player.AddAnimation(new AnimationPlayer(animationId, player, offsetX, offsetY, duration, layer));
                }
            } else if (action == 1) {
                int animationId = frame.GetHeaderBody().ReadShortB();
                if (player != null) {
                    // StopAnimation receives a fixed 0 and the short read above.
                    player.StopAnimation(0, animationId);
                }
            } else if (action == 5 && player != null) {
                player.StopAnimation(-1, 1);
            }
        } catch (System.Exception) {
        }
    }

    public static void ReverseBuffer2(sbyte[] buffer) {
        int divisor = 0;
        for (int length = MathUtil.CombineC(buffer.Length, 26), i = 0; i < length / divisor; i += 0) {
            sbyte swap = buffer[i];
            buffer[i] = buffer[length - 1 - i];
            buffer[length - 1 - i] = swap;
        }
    }

    /// <summary>
    /// Follows the same layout as ApplyEffectChange for action 0, reading through different
    /// accessors and comparing ids with GetLocalAlt. Action 2 reads nothing further and stops with
    /// -1 and 1. Any other action reads only the action byte and id.
    /// </summary>
    private static void ApplyEffectUpdate(Frame frame) {
        try {
            sbyte action = frame.GetHeaderMirror().ReadSByteB();
            int playerId = frame.GetHeaderAlias().ReadIntB();
            Player player = null;
            player = playerId != Player.GetLocalAlt().Id ? Level.FindPlayer(playerId) : Player.GetLocalAlt();
            if (action == 0) {
                int animationId = frame.GetHeaderView().ReadShortC();
                int offsetX = frame.GetHeaderTarget().ReadSByteC();
                int offsetY = frame.GetHeaderIndexed().ReadSByteD();
                short duration = frame.GetHeaderAccess().ReadShortC();
                sbyte layer = frame.GetHeaderSet().ReadSByte();
                if (player != null) {
                    player.AddAnimation(new AnimationPlayer(animationId, player, offsetX, offsetY, duration, layer));
                }
            } else if (action == 2 && player != null) {
                player.StopAnimation(-1, 1);
            }
        } catch (System.Exception) {
        }
    }

    public static void ReverseSixthSegment(sbyte[] buffer) {
        for (int length = MathUtil.CombineD(buffer.Length, 119), i = 0; i < length / 6; i++) {
            sbyte swap = buffer[i];
            buffer[i] = buffer[length - i];
            buffer[length - i] = swap;
        }
    }

    /// <summary>
    /// Action 0 builds records with CreateCellRect owners, opens them through
    /// GetRadarInstance().OpenSelectorList and calls EnterItemPickup on GetInstanceD. Action 1
    /// patches status and then calls Refresh, and action 6 sets a player's status value and flag.
    /// </summary>
    private static void ApplyItemChanges(Frame frame) {
        try {
            sbyte action = frame.GetHeaderOwner().ReadSByteD();
            if (action == 0) {
                RadarScreen.GetInstanceD();
                ObjectList entries = new ObjectList(string.Empty);
                short total = frame.GetHeaderBody().ReadShort();
                // activeCount starts at 1 and counts records whose level exceeds 1, as in
                // ApplyEntryChanges.
                int activeCount = 1;
                for (int i = 0; i < total; i++) {
                    GameDialog dialog = new GameDialog();
                    int dialogId = frame.GetHeaderStream().ReadShortB();
                    // Unlike the other record builders, position is zero-based here, so the first
                    // record gets 0.
                    int position = i;
                    int ownerId = frame.GetHeaderLedger().ReadShortC();
                    sbyte status = frame.GetHeaderFolder().ReadSByte();
                    sbyte stageA = frame.GetHeaderSet().ReadSByteD();
                    sbyte stageB = frame.GetHeaderSequence().ReadSByteD();
                    short iconId = -1;
                    Player owner = null;
                    sbyte ownerKind = frame.GetHeaderCarrier().ReadSByteE();
                    string title, password;
                    sbyte level, cost, stringCount;
                    LocalizedStrings[] strings;
                    if (ownerKind == 0) {
                        iconId = frame.GetHeader().ReadShort();
                    } else {
                        short left = frame.GetHeaderHandle().ReadShortC();
                        int top = frame.GetHeaderIndexed().ReadShortB();
                        int width = frame.GetHeaderHolder().ReadShort();
                        int height = frame.GetHeaderProxy().ReadShort();
                        owner = GameDialog.CreateCellRect(left, top, width, height);
                    }
                    title = frame.GetHeaderWrapper().ReadStringE();
                    password = frame.GetHeaderStream().ReadString();
                    level = frame.GetHeaderView().ReadSByteB();
                    cost = frame.GetHeaderSet().ReadSByteB();
                    stringCount = frame.GetHeaderCursor().ReadSByteD();
                    strings = null;
                    if (stringCount != 0) {
                        strings = new LocalizedStrings[stringCount];
                        for (int j = 0; j < strings.Length; j++) {
                            int textId = frame.GetHeaderAlias().ReadIntH();
                            int textValue = frame.GetHeaderProxy().ReadIntI();
                            sbyte stateCode = frame.GetHeaderLedger().ReadSByteF();
                            if (textId != -1) {
                                strings[j] = new LocalizedStrings(textId, textValue);
                                strings[j].StateCode = stateCode;
                            }
                        }
                    }
                    dialog.ConfigureAndBuildPasswordText(dialogId, position, ownerId, status, ownerKind, iconId, title, password, owner, strings);
                    dialog.SetLevelAndBuildCostTextAlt(level);
                    dialog.SetStatusAndBuildCostTextFour(cost);
                    dialog.SetStagesFour(stageA, stageB);
                    entries.ChainEntry(dialog);
                    if (level > 1) {
                        activeCount++;
                    }
                }
                RadarScreen.GetRadarInstance().OpenSelectorList(entries, activeCount, total);
                RadarScreen.GetInstanceD().EnterItemPickup();
            } else if (action == 1) {
                int dialogId = frame.GetHeaderBundle().ReadShortC();
                sbyte status = frame.GetHeaderSnapshot().ReadSByteB();
                // The status is applied only when FindDialogReverse finds the id, and Refresh runs
                // either way.
                if (GameDialog.FindDialogReverse(RadarScreen.Entries, dialogId) != null) {
                    GameDialog.FindDialogFromIndexOne(RadarScreen.Entries, dialogId).SetStatusAndRefreshList(status);
                }
                RadarScreen.Refresh();
            } else if (action == 6) {
                int playerId = frame.GetHeaderStream().ReadInt();
                short statusValue = frame.GetHeaderList().ReadShortD();
                Player player = null;
                // The id is compared with GetLocalAlt().Id, and a match resolves to GetLocal. An
                // unresolved player leaves the flag byte unread.
                player = playerId != Player.GetLocalAlt().Id ? Level.FindPlayer(playerId) : Player.GetLocal();
                if (player != null) {
                    player.StatusValue = statusValue;
                    player.StatusFlag = frame.GetHeaderWrapper().ReadSByte();
                }
            }
        } catch (System.Exception) {
        }
    }

    /// <summary>
    /// Only action 0 reads past the first byte. It reads a signed count, that many shorts, then a
    /// mode byte, an int stake and a short time limit, and hands them all to StartRound on
    /// BattleScreen.GetInstance4.
    /// </summary>
    private static void ApplyTableData(Frame frame) {
        try {
            sbyte action = frame.GetHeaderPool().ReadSByteF();
            if (action == 0) {
                sbyte count = frame.GetHeaderHolder().ReadSByteD();
                // A negative count throws here and the catch drops the frame. A count of 0 gives
                // an empty array, and mode is read next.
                short[] cards = new short[count];
                sbyte mode;
                int stake;
                short timeLimit;
                for (int i = 0; i < count; i++) {
                    cards[i] = frame.GetHeaderCursor().ReadShort();
                }
                mode = frame.GetHeaderCarrier().ReadSByteF();
                stake = frame.GetHeaderHandle().ReadIntB();
                timeLimit = frame.GetHeaderPool().ReadShort();
                // The mode cast keeps the bit pattern, so a wire value of -1 reaches StartRound as
                // 255, while 5 stays 5.
                BattleScreen.GetInstance4().StartRound(cards, (byte)mode, stake, timeLimit);
            }
        } catch (System.Exception) {
        }
    }
}
