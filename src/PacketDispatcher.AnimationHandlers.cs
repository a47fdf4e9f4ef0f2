/// <summary>
/// Three static handlers each read an action code and then the remaining fields in a fixed order
/// from the frame's headers. The entity and session handlers resolve a player id, then play an
/// animation or stop one (or all) on that player. The array handler reads a count-prefixed
/// list of shorts and starts a round on the shared battle screen. Every handler swallows any
/// exception, so a failed read applies nothing.
/// </summary>
internal partial class PacketDispatcher {
    private static void HandleEntityPacket(Frame frame) {
        try {
            sbyte action = frame.GetHeaderVessel().ReadSByte();
            int playerId = frame.GetHeaderFolder().ReadInt32();
            Player player = null;
            // An id equal to the local player's id resolves to the current-player instance, and
            // any other id goes to the level lookup. The null checks below skip the update when no
            // player is found.
            player = playerId != Player.GetLocalPlayer().Id ? Level.FindPlayer(playerId) : Player.GetCurrentPlayer();
            if (action == 0) {
                int animationId = frame.GetHeaderBundle().ReadShort();
                int startFrame = frame.GetHeaderProxy().ReadInt();
                int endFrame = frame.GetHeaderView().ReadIntValue();
                short speed = frame.GetHeaderTarget().ReadShort();
                sbyte loopMode = frame.GetHeaderSnapshot().ReadSByte();
                if (player != null) {
                    // All five fields are read before this call, so a read that throws midway
                    // leaves the player unchanged.
                    player.PlayAnimation(new AnimationPlayer(animationId, player, startFrame, endFrame, (int) speed, loopMode));
                }
            } else if (action == 1) {
                int state = frame.GetHeaderVessel().ReadShort();
                if (player != null) {
                    player.SetAnimationState(1, state);
                }
            } else if (action == 5 && player != null) {
                player.SetAnimationState(-1, 1);
            }
        } catch (System.Exception) {
        }
    }

    private static void HandleArrayPacket(Frame frame) {
        try {
            sbyte action = frame.GetHeaderRegister().ReadSByte();
            if (action == 0) {
                sbyte count = frame.GetHeaderSnapshot().ReadSignedByte();
                // A negative count makes this allocation throw OverflowException, which the catch
                // absorbs. A count of 3 reads three shorts next.
                short[] values = new short[(int)count];
                for (int index = 0; index < count; index++) {
                    values[index] = frame.GetHeaderAlias().ReadShortValue();
                }
                sbyte mode = frame.GetHeaderMirror().ReadSByte();
                int roundId = frame.GetHeaderStore().ReadInteger();
                short duration = frame.GetHeaderIndexed().ReadShortValue();
                // The cast keeps the bit pattern, so a mode of -1 reaches StartRound as 255.
                BattleScreen.GetSharedInstance().StartRound(values, (byte)mode, roundId, duration);
            }
        } catch (System.Exception) {
        }
    }

    private static void HandleSessionPacket(Frame frame) {
        try {
            sbyte action = frame.GetHeaderHandle().ReadSignedByte();
            int playerId = frame.GetHeaderAlias().ReadInteger();
            Player player = null;
            // An id equal to the current player's id resolves to the local-player instance, and
            // other ids go through the level lookup.
            player = playerId != Player.GetCurrentPlayer().Id ? Level.FindPlayer(playerId) : Player.GetLocalPlayer();
            if (action == 0) {
                int animationId = frame.GetHeaderBundle().ReadInt16();
                int startFrame = frame.GetHeaderBody().ReadInt();
                int endFrame = frame.GetHeaderBody().ReadSByte();
                short speed = frame.GetHeaderBody().ReadInt16();
                sbyte loopMode = frame.GetHeaderHolder().ReadSignedByte();
                if (player != null) {
                    player.PlayAnimation(new AnimationPlayer(animationId, player, startFrame, endFrame, (int) speed, loopMode));
                }
            } else if (action == 1) {
                int state = frame.GetHeaderSequence().ReadInt16();
                if (player != null) {
                    player.SetAnimationState(0, state);
                }
            }
        } catch (System.Exception) {
        }
    }
}
