/*
 * Reads a monster update frame: a leading byte picks the actor, then the subcommand decides which
 * fields follow and which actor call applies them. Any exception from reading or applying is
 * caught and ignored, so a bad frame is dropped without effect.
 */
using System;
using Newtonsoft.Json;

/// <summary>
///  class is a client packet handler
/// </summary>
internal partial class PacketDispatcher
{
	/// <summary>
	///       Handles the monster update packet
	/// </summary>
	/// <param name="frame"></param>
	/// <param name="subCommand"></param>
	private static void HandleMonsterUpdate(Frame frame, int subCommand)
	{
		try
		{
			// The first byte selects the actor; if no actor matches, nothing further is read.
			ActorState actorState = Monster.LookupSentinel(frame.GetHeaderPair().ReadByte());
			if (actorState == null)
			{
				return;
			}
			if (subCommand == 10)
			{
				short id = frame.GetHeaderPair().ReadShort();
				short tg = frame.GetHeaderPair().ReadShort();
				actorState.MoveTo(id, tg);
			}
			// Subcommands 11 to 20 carry a count, then a player id and damage value per entry,
			// then one trailing byte; the attack kind passed on is subCommand minus 10, so 13
			// gives 3.
			if (subCommand >= 11 && subCommand <= 20)
			{
				sbyte b = frame.GetHeaderPair().ReadByte();
				Player[] array = new Player[(int)b];
				int[] array2 = new int[(int)b];
				for (int i = 0; i < b; i++)
				{
					int c = frame.GetHeaderPair().ReadInt();
					array[i] = null;
					// An id equal to the local character's id resolves to the local player; any
					// other id is looked up on the level.
					if (c != Player.GetMyPlayer().CharId)
					{
						array[i] = Level.FindPlayer(c);
					}
					else
					{
						array[i] = Player.GetMyPlayer();
					}
					array2[i] = frame.GetHeaderPair().ReadInt();
				}
				sbyte val = frame.GetHeaderPair().ReadByte();
				actorState.AttackPlayers(array, array2, (sbyte)(subCommand - 10), val);
			}
			if (subCommand == 21)
			{
				// Both coordinates are stored before ApplyPosition uses them.
				actorState.PositionX = frame.GetHeaderPair().ReadShort();
				actorState.PositionY = frame.GetHeaderPair().ReadShort();
				actorState.ApplyPosition();
			}
			if (subCommand == 23)
			{
				actorState.Die();
			}
		}
		catch (Exception)
		{
		}
	}
}
