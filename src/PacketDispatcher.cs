/*
 * Decodes one player-action message and applies it to the local player when the id matches the
 * current character, otherwise to the map player with that id. Code 0 starts an animation, 1 sets
 * an action state and 2 resets it; other codes, a player not found and any exception are ignored.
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
					// -1 with 0 undoes what code 1 set.
					player.SetActionState((int) -1, (int) 0);
				}
			}
		}
		catch(Exception )
		{
		}
	}
}
