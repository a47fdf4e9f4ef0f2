internal partial class PacketDispatcher
{
	/// <summary>
	/// Handles a two-mode battle message. A mode byte of 0 carries a table of shorts and three
	/// trailing fields that start the battle screen. A mode byte of 1 carries a list of icon ids
	/// for an icon sequence. Any other mode reads nothing more. A negative count makes the array
	/// allocation throw, and the catch below discards that.
	/// </summary>
	private static void ApplyShortTable(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderProxy().ReadSByte2();
			if (mode == 0)
			{
				// The sbyte count caps the table at 127 entries. The values must be read before
				// kind, target and extra, because the frame is read in order.
				sbyte count = frame.GetHeaderAlias().ReadSByte5();
				short[] values = new short[count];
				for (int i = 0; i < count; i++)
				{
					values[i] = frame.GetHeaderSet().ReadShort4();
				}
				sbyte kind = frame.GetHeaderOwner().ReadSByte();
				int target = frame.GetHeaderCursor().ReadInt();
				short extra = frame.GetHeaderCarrier().ReadShort3();
				// The kind byte is cast to byte, so a negative sbyte such as -1 arrives as 255.
				BattleScreen.GetInstance4().Start2(values, (byte)kind, target, extra);
			}
			else if (mode == 1)
			{
				sbyte count = frame.GetHeaderPool().ReadSByte2();
				short[] icons = new short[count];
				for (int i = 0; i < count; i++)
				{
					icons[i] = frame.GetHeaderIndexed().ReadShort2();
				}
				// The icon ids are passed in the order they were read.
				BattleScreen.GetInstance3().BeginIconSequence(icons);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Handles an animation event for one player. The id is compared with the local player first,
	/// so the local player is used without a level lookup. Every other id goes through
	/// Level.FindPlayer and may come back null.
	/// </summary>
	private static void ApplyUnitEvent(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderPair().ReadSByte();
			int num = frame.GetHeaderPair().ReadInt3();
			Player player = null;
			player = ((num != Player.GetLocalPlayer2().Id) ? Level.FindPlayer(num) : Player.GetLocalPlayer2());
			// In mode 0, all five animation fields are read before the null check, so an unknown
			// player still has its whole payload consumed.
			if (mode == 0)
			{
				int itemId = frame.GetHeaderPair().ReadShort2();
				int handlerId = frame.GetHeaderPair().ReadSByte();
				int extraData = frame.GetHeaderPair().ReadSByte();
				short cost = frame.GetHeaderPair().ReadShort2();
				sbyte freeCnt = frame.GetHeaderPair().ReadSByte();
				if (player != null)
				{
					// A new AnimationPlayer is built per event from the item, handler, extra data,
					// cost and free count just read.
					player.PlayAnimation(new AnimationPlayer(itemId, player, handlerId, extraData, cost, freeCnt));
				}
			}
			else if (mode == 1)
			{
				// Mode 1 reads a short count and passes it with 0 as the first StopAnimation
				// argument. Mode 2 reads no more fields.
				int count = frame.GetHeaderPair().ReadShort2();
				if (player != null)
				{
					player.StopAnimation(0, count);
				}
			}
			else if (mode == 2 && player != null)
			{
				player.StopAnimation(-1, 0);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Follows the same player lookup and play path as ApplyUnitEvent, with two differences. Its
	/// stop-with-count branch passes 1 instead of 0 as the first argument. Its stop-all branch
	/// answers mode 6 instead of mode 2.
	/// </summary>
	private static void ApplyTypedUnitEvent(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderOwner().ReadSByte3();
			int num = frame.GetHeaderHolder().ReadInt();
			Player player = null;
			player = ((num != Player.GetLocalPlayer().Id) ? Level.FindPlayer(num) : Player.GetLocalPlayer());
			if (mode == 0)
			{
				int itemId = frame.GetHeaderOwner().ReadShort();
				int handlerId = frame.GetHeaderWrapper().ReadSByte6();
				int extraData = frame.GetHeaderView().ReadSByte2();
				short cost = frame.GetHeaderProxy().ReadShort2();
				sbyte freeCnt = frame.GetHeaderSlot().ReadSByte4();
				if (player != null)
				{
					player.PlayAnimation(new AnimationPlayer(itemId, player, handlerId, extraData, cost, freeCnt));
				}
			}
			else if (mode == 1)
			{
				int count = frame.GetHeaderList().ReadShort3();
				if (player != null)
				{
					player.StopAnimation(1, count);
				}
			}
			else if (mode == 6 && player != null)
			{
				player.StopAnimation(-1, 0);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Only play (mode 0) and a stop with arguments -1 and 1 (mode 1) are handled. Any other mode
	/// is read and ignored.
	/// </summary>
	private static void ApplyUnitSpawn(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderCursor().ReadSByte2();
			int num = frame.GetHeaderView().ReadInt2();
			Player player = null;
			player = ((num != Player.GetLocalPlayer().Id) ? Level.FindPlayer(num) : Player.GetLocalPlayer2());
			if (mode == 0)
			{
				int itemId = frame.GetHeaderSet().ReadShort2();
				int handlerId = frame.GetHeaderAccess().ReadSByte4();
				int extraData = frame.GetHeader().ReadSByte3();
				short cost = frame.GetHeaderBox().ReadShort2();
				sbyte freeCnt = frame.GetHeaderSnapshot().ReadSByte4();
				if (player != null)
				{
					player.PlayAnimation(new AnimationPlayer(itemId, player, handlerId, extraData, cost, freeCnt));
				}
			}
			else if (mode == 1 && player != null)
			{
				player.StopAnimation(-1, 1);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Reads the same layout as mode 0 of ApplyShortTable and starts the battle screen the same
	/// way. Any mode other than 0 is ignored.
	/// </summary>
	private static void ApplyShortTableUpdate(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderTarget().ReadSByte2();
			if (mode == 0)
			{
				sbyte count = frame.GetHeaderSource().ReadSByte3();
				short[] values = new short[count];
				for (int i = 0; i < count; i++)
				{
					values[i] = frame.GetHeaderFolder().ReadShort();
				}
				sbyte kind = frame.GetHeaderSource().ReadSByte2();
				int target = frame.GetHeaderSnapshot().ReadInt2();
				short extra = frame.GetHeaderSet().ReadShort();
				BattleScreen.GetInstance2().Start2(values, (byte)kind, target, extra);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Plays on mode 0 and stops with arguments -1 and 1 on mode 6. No other mode triggers an
	/// action.
	/// </summary>
	private static void ApplyUnitSpawnEvent(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderBody().ReadSByte();
			int num = frame.GetHeaderBody().ReadInt();
			Player player = null;
			player = ((num != Player.GetLocalPlayer().Id) ? Level.FindPlayer(num) : Player.GetLocalPlayer2());
			if (mode == 0)
			{
				int itemId = frame.GetHeaderSet().ReadShort();
				int handlerId = frame.GetHeaderList().ReadSByte5();
				int extraData = frame.GetHeaderRegister().ReadSByte3();
				short cost = frame.GetHeaderArchive().ReadShort4();
				sbyte freeCnt = frame.GetHeaderIndexed().ReadSByte4();
				if (player != null)
				{
					player.PlayAnimation(new AnimationPlayer(itemId, player, handlerId, extraData, cost, freeCnt));
				}
			}
			else if (mode == 6 && player != null)
			{
				player.StopAnimation(-1, 1);
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Maintains the task list on the radar screen. Mode 0 rebuilds the whole list from the frame.
	/// Mode 1 changes one entry's level and recounts the active entries. Mode 3 changes one entry's
	/// two stages.
	/// </summary>
	private static void ApplyWorldSnapshot(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderAlias().ReadSByte3();
			if (mode == 0)
			{
				RadarScreen.GetInstanceC();
				ObjectList dialogs = new ObjectList(string.Empty);
				// Total is the number of entries. Active counts the entries whose level is above
				// zero. For example, levels 0, 2 and 1 give active 2 and total 3.
				short total = frame.GetHeaderView().ReadShort();
				int active = 0;
				for (int i = 0; i < total; i++)
				{
					GameDialog dialog = new GameDialog();
					int id = frame.GetHeaderMirror().ReadShort4();
					// The entry's position in the frame becomes its index, whatever its id is.
					int index = i;
					int owner = frame.GetHeaderAccess().ReadShort4();
					sbyte type = frame.GetHeaderSequence().ReadSByte4();
					sbyte stageA = frame.GetHeaderSet().ReadSByte3();
					sbyte stageB = frame.GetHeaderArchive().ReadSByte();
					short iconId = -1;
					Player boundPlayer = null;
					sbyte source = frame.GetHeaderStore().ReadSByte3();
					// The source byte picks the layout that follows. A value of 0 means one icon
					// id. Any other value means four shorts for a rectangle, which CreateRowRect
					// turns into the bound player. The fields left unused keep -1 or null.
					if (source == 0)
					{
						iconId = frame.GetHeaderTarget().ReadShort();
					}
					else
					{
						short left = frame.GetHeaderVessel().ReadShort2();
						int top = frame.GetHeaderVessel().ReadShort2();
						int width = frame.GetHeaderAccess().ReadShort4();
						int height = frame.GetHeaderLedger().ReadShort();
						boundPlayer = GameDialog.CreateRowRect(left, top, width, height);
					}
					string title = frame.GetHeaderBody().ReadString();
					string text = frame.GetHeaderPool().ReadString2();
					sbyte level = frame.GetHeaderHolder().ReadSByte();
					sbyte status = frame.GetHeaderArchive().ReadSByte5();
					sbyte rewardCount = frame.GetHeaderCarrier().ReadSByte();
					LocalizedStrings[] rewards = null;
					// A reward count of 0 leaves rewards null rather than empty. A negative count
					// makes the allocation throw and aborts the whole rebuild.
					if (rewardCount != 0)
					{
						rewards = new LocalizedStrings[rewardCount];
						for (int j = 0; j < rewards.Length; j++)
						{
							int rewardId = frame.GetHeaderStore().ReadInt4();
							int amount = frame.GetHeaderView().ReadInt5();
							sbyte state = frame.GetHeaderAlias().ReadSByte6();
							// The id, amount and state of each reward are always read. A reward id
							// of -1 leaves that slot null, so the array can hold gaps.
							if (rewardId != -1)
							{
								rewards[j] = new LocalizedStrings(rewardId, amount);
								rewards[j].StateCode = state;
							}
						}
					}
					// Configure runs first and the level, status and stage setters run after it,
					// in that order. The entry is added to the list only once all of them are
					// applied.
					dialog.Configure(id, index, owner, type, source, iconId, title, text, boundPlayer, rewards);
					dialog.SetLevelAndInitialize(level);
					dialog.SetStatusAndBuildCostTextFour(status);
					dialog.SetStagesTwo(stageA, stageB);
					dialogs.PushEntry(dialog);
					if (level > 0)
					{
						active++;
					}
				}
				// The finished list replaces the screen's entries together with the two counts,
				// and then item pickup is entered.
				RadarScreen.GetRadarInstance().SetEntries(dialogs, active, total);
				RadarScreen.GetInstanceAlt().EnterItemPickup();
			}
			else if (mode == 1)
			{
				// Mode 1 changes one entry's level and recounts every entry the loop reaches. As
				// an example, raising an entry from level 0 to level 3 adds one to the active
				// count sent to UpdateCounts.
				int dialogId = frame.GetHeaderSet().ReadShort3();
				sbyte level = frame.GetHeaderHandle().ReadSByte6();
				int active = 0;
				for (int i = 0; i < RadarScreen.Entries.SafeSizeOne(); i++)
				{
					GameDialog dialog = (GameDialog)RadarScreen.Entries.FetchItem(i);
					if (dialog != null)
					{
						if (dialog.Id == dialogId)
						{
							dialog.SetLevelAndBuildSlogan(level);
						}
						// The check runs after the possible update, so the changed entry is
						// counted with its new level.
						if (dialog.Level > 0)
						{
							active++;
						}
					}
				}
				RadarScreen.UpdateCounts(active, RadarScreen.Entries.Size());
				// The filtered list is updated separately, and only when the id is found there.
				// The lookup runs once as a check and again to fetch the entry.
				if (GameDialog.FindDialogFromIndexOne(RadarScreen.FilteredEntries, dialogId) != null)
				{
					GameDialog.FindDialogFromZero(RadarScreen.FilteredEntries, dialogId).SetLevelAndBuildCostTextAlt(level);
				}
			}
			else if (mode == 3)
			{
				// Mode 3 applies the same two stages to the full list and to the filtered list.
				// Each list is updated only if it holds the id.
				int dialogId = frame.GetHeaderFolder().ReadShort4();
				sbyte stageA = frame.GetHeader().ReadSByte2();
				sbyte stageB = frame.GetHeaderList().ReadSByte3();
				if (GameDialog.FindDialogFromOne(RadarScreen.Entries, dialogId) != null)
				{
					GameDialog.FindDialog(RadarScreen.Entries, dialogId).SetStagesFive(stageA, stageB);
				}
				if (GameDialog.FindDialogInList(RadarScreen.FilteredEntries, dialogId) != null)
				{
					GameDialog.FindDialogByRange(RadarScreen.FilteredEntries, dialogId).SetStagesTwo(stageA, stageB);
				}
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Plays on mode 0 and stops with arguments -1 and 1 on mode 2. A missing player skips the
	/// action but not the reads.
	/// </summary>
	private static void ApplyUnitEventCompact(Frame frame)
	{
		try
		{
			sbyte mode = frame.GetHeaderContainer().ReadSByte();
			int num = frame.GetHeaderAccess().ReadInt2();
			Player player = null;
			player = ((num != Player.GetLocalPlayer().Id) ? Level.FindPlayer(num) : Player.GetLocalPlayer());
			if (mode == 0)
			{
				int itemId = frame.GetHeaderSlot().ReadShort();
				int handlerId = frame.GetHeaderTarget().ReadSByte5();
				int extraData = frame.GetHeaderStore().ReadSByte3();
				short cost = frame.GetHeaderList().ReadShort();
				sbyte freeCnt = frame.GetHeaderAlias().ReadSByte2();
				if (player != null)
				{
					player.PlayAnimation(new AnimationPlayer(itemId, player, handlerId, extraData, cost, freeCnt));
				}
			}
			else if (mode == 2 && player != null)
			{
				player.StopAnimation(-1, 1);
			}
		}
		catch (System.Exception)
		{
		}
	}
}
