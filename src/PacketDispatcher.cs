/*
 * Decodes one player-action message and applies it to the local player when the id matches the
 * current character, otherwise to the map player with that id. Code 0 starts an animation, 1 stops
 * the one of the id that follows and 2 all of them; other codes, a player not found and any
 * exception are ignored.
 */
using System;
using UnityEngine;
using System.IO.Compression;

internal partial class PacketDispatcher
{
	private static void ReadPlayerAction(Frame frame)
	{
		try
		{
			sbyte action = frame.GetHeaderArchive().ReadByteValue();
			int playerId = frame.GetHeaderList().ReadInt();
			Player player = null;
			if(playerId != Player.GetCurrentPlayer().CharId)
			{
				player = Level.FindPlayer(playerId);
			}
			else
			{
				player = Player.GetCurrentPlayer();
			}
			if(action == 0)
			{
				int animationId = frame.GetHeaderBox().ReadShort();
				int firstParam = frame.GetHeaderTarget().ReadByteValue();
				int secondParam = frame.GetHeaderMirror().ReadSByteAlt();
				short duration = frame.GetHeaderCarrier().ReadShortValue();
				sbyte flag = frame.GetHeaderSnapshot().ReadSignedByte();
				// The animation fields are read even when the player is null.
				if(player != null)
				{
					player.StartAnimation(new AnimationPlayer(animationId, player, firstParam, secondParam, (int) duration, (sbyte) flag));
				}
			}
			else if(action == 1)
			{
				int stateValue = frame.GetHeaderAccess().ReadShortAlt();
				if(player != null)
				{
					player.SetActionState((int) 0, (int) stateValue);
				}
			}
			else if(action == 2)
			{
				if(player != null)
				{
					player.SetActionState((int) -1, (int) 0);
				}
			}
		}
		catch(Exception )
		{
		}
	}

	/// <summary>
	/// Hands an incoming frame that GameMessageHandler.Bind passes on to the reader its opcode
	/// names in Opcodes.ToClient; the readers that take a number get the frame's leading sbyte. An
	/// opcode with no reader is dropped.
	/// </summary>
	public static void Dispatch(Frame frame)
	{
		switch (frame.Opcode)
		{
			case Opcodes.ToClient.ReadPlayerAction:
				ReadPlayerAction(frame);
				break;
			case Opcodes.ToClient.HandleMonsterUpdate:
				HandleMonsterUpdate(frame, frame.GetHeader().ReadSByteOrThrow());
				break;
			case Opcodes.ToClient.HandleEntityPacket:
				HandleEntityPacket(frame);
				break;
			case Opcodes.ToClient.HandleArrayPacket:
				HandleArrayPacket(frame);
				break;
			case Opcodes.ToClient.HandleSessionPacket:
				HandleSessionPacket(frame);
				break;
			case Opcodes.ToClient.ReadEntityRecords:
				ReadEntityRecords(frame);
				break;
			case Opcodes.ToClient.ReadShortTable:
				ReadShortTable(frame);
				break;
			case Opcodes.ToClient.ReadActorUpdate:
				ReadActorUpdate(frame, frame.GetHeader().ReadSByteOrThrow());
				break;
			case Opcodes.ToClient.ReadEntityDeltas:
				ReadEntityDeltas(frame);
				break;
			case Opcodes.ToClient.ReadLookupTable:
				ReadLookupTable(frame);
				break;
			case Opcodes.ToClient.ReadIndexTable:
				ReadIndexTable(frame);
				break;
			case Opcodes.ToClient.ReadEntitySnapshot:
				ReadEntitySnapshot(frame);
				break;
			case Opcodes.ToClient.ReadTimedEvent:
				ReadTimedEvent(frame);
				break;
			case Opcodes.ToClient.ApplyPacket:
				ApplyPacket(frame, frame.GetHeader().ReadSByteOrThrow());
				break;
			case Opcodes.ToClient.ApplyEntryChanges:
				ApplyEntryChanges(frame);
				break;
			case Opcodes.ToClient.ApplyEntryUpdates:
				ApplyEntryUpdates(frame);
				break;
			case Opcodes.ToClient.ApplyEffectChange:
				ApplyEffectChange(frame);
				break;
			case Opcodes.ToClient.ApplyEffectUpdate:
				ApplyEffectUpdate(frame);
				break;
			case Opcodes.ToClient.ApplyItemChanges:
				ApplyItemChanges(frame);
				break;
			case Opcodes.ToClient.ApplyTableData:
				ApplyTableData(frame);
				break;
			case Opcodes.ToClient.ApplyShortTable:
				ApplyShortTable(frame);
				break;
			case Opcodes.ToClient.ApplyUnitEvent:
				ApplyUnitEvent(frame);
				break;
			case Opcodes.ToClient.ApplyTypedUnitEvent:
				ApplyTypedUnitEvent(frame);
				break;
			case Opcodes.ToClient.ApplyUnitSpawn:
				ApplyUnitSpawn(frame);
				break;
			case Opcodes.ToClient.ApplyShortTableUpdate:
				ApplyShortTableUpdate(frame);
				break;
			case Opcodes.ToClient.ApplyUnitSpawnEvent:
				ApplyUnitSpawnEvent(frame);
				break;
			case Opcodes.ToClient.ApplyWorldSnapshot:
				ApplyWorldSnapshot(frame);
				break;
			case Opcodes.ToClient.ApplyUnitEventCompact:
				ApplyUnitEventCompact(frame);
				break;
		}
	}

	/// <summary>
	/// Received image bytes pass through here and ReverseSbyteRange before the image is built.
	/// Both leave the bytes as the server sent them: no scheme for the stored images is assumed.
	/// </summary>
	public static void Process(sbyte[] data)
	{
	}

	public static void ReverseSbyteRange(sbyte[] data)
	{
	}
}
