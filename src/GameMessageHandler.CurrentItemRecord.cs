/*
 * Reads a one-byte message type and dispatches on it to create, update or clear the current item
 * held on Level. Update types 1, 4 and 5 are ignored while no item exists, so a type 0 message
 * must come first.
 */
using System;

public partial class GameMessageHandler : IWidgetControl {

	private void HandleRemoteMessage(Frame frame, int identifier) {
		try {
			sbyte messageType = frame.GetHeaderList().ReadSByte();
			switch (messageType) {
				case 0: {
					short category = frame.GetHeaderContainer().ReadShort();
					string folder = frame.GetHeaderFolder().ReadString();
					string body = frame.GetHeaderBody().ReadText();
					int field = frame.GetHeaderField().ReadInt();
					short alias = frame.GetHeaderAlias().ReadShort();
					int version = frame.GetHeaderCarrier().ReadInt32();
					// Replaces any earlier item outright; the passed identifier becomes its
					// identity, and level and rank start at zero.
					Level.CurrentItem = new ItemRecord2(identifier, category, folder, body, field, alias);
					Level.CurrentItem.Version = version;
					Level.CurrentItem.SetIdentityLevelRank41(identifier, 0, 0);
					break;
				}
				case 1: {
					int x = frame.GetHeader().ReadIntValue();
					int y = frame.GetHeaderSequence().ReadNumber();
						if (Level.CurrentItem != null) {
							Level.CurrentItem.SetIdentityOffsetGap45(identifier, x, y);
						}
					break;
				}
				case 2: {
					sbyte action = frame.GetHeaderSequence().ReadSignedByte();
					short mode = 0;
					short result = -1;
					// Maps the action byte to a screen mode: 0 gives 1, 5 gives 3, and any other
					// value keeps the default 0.
					switch (action) {
						case 0: {
							mode = 1;
							break;
						}
						
						case 5: {
							mode = 3;
							break;
						}
					}
					result = -1;
					// The item is cleared before the screen opens, so later update messages do
					// nothing until a new type 0 arrives.
					Level.CurrentItem = null;
					Level.OpenScreen(mode, result, 1, GameState.DefaultMode, GameState.DefaultTarget, 0, 0, -1, null);    
					break;
				}
				
				case 5: {
					short weight = frame.GetHeaderLedger().ReadInt16();
					if (Level.CurrentItem != null) {
						Level.CurrentItem.SetIdentityWeight106(identifier, weight);                        
					}
					break;
				}
				
				case 4: {
					int level = frame.GetHeaderAccess().ReadSByte();
					int rank = frame.GetHeaderList().ReadCount();
					if (Level.CurrentItem != null) {
						Level.CurrentItem.SetIdentityLevelRank72(identifier, level, rank);
					}
					break;
				}
			}
		} catch (System.Exception) {
		}
	}

}
