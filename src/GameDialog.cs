/// <summary>
/// Builds and draws a dialog made of a message, a speaker portrait and a list of entries grouped by
/// their StateCode. Configuring it through ConfigureAndBuildSimpleList, or changing Status or
/// Level, rebuilds the markup text in BuildSimpleList. MeasureNoticeLayout then wraps that text
/// into a fresh MessageDialog held in Layout. Each frame, PlayAnimationFrame9 draws either the
/// monster in Slot (Mode 0) or Bounds with a two-frame cycle. UpdateEffects5 spawns and draws
/// sparkle effects only while StartStage equals EndStage.
/// </summary>
public class GameDialog
{
	/// <summary>
	/// Scans the list in order and returns the first GameDialog whose Id matches. It returns null
	/// when the list is null or nothing matches.
	/// </summary>
	public static GameDialog FindDialog(ObjectList dialogs, int id)
	{
		if (dialogs != null)
		{
			for (int i = 0; i < dialogs.ItemCount(); i++)
			{
				GameDialog dialog = (GameDialog)dialogs.PeekItem(i);
				if (dialog != null && dialog.Id == id)
				{
					return dialog;
				}
			}
		}
		return null;
	}

	// The packet handlers' names for FindDialog, for the setters below it, and for the
	// ConfigureAndBuildSimpleList and status and level setters further down.
	public static GameDialog FindDialogByRange(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogFromIndexOne(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogFromOne(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogFromOneAlt(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogFromZero(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogInList(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }

	public static GameDialog FindDialogReverse(ObjectList dialogs, int id) { return FindDialog(dialogs, id); }


	public const sbyte ModeOff = 0;

	public const sbyte ModeOn = 1;

	public sbyte Category;

	public sbyte StartStage;

	public sbyte EndStage;

	public sbyte Mode;

	public int Id;

	public int Left;

	public int Top;

	public string Caption;

	public string Message;

	public sbyte Level;

	public sbyte Status;

	public Player Bounds;

	public Monster Slot;

	public LocalizedStrings[] Entries;

	public ObjectList Effects = new ObjectList(string.Empty);

	/// <summary>
	/// Index into frameSequence. It is advanced before it is read, so the first drawn frame uses
	/// index 1.
	/// </summary>
	private int frameIndex;

	/// <summary>
	/// Ten ticks per cycle: five ticks of frame 0, then five of frame 1.
	/// </summary>
	private int[] frameSequence = new int[]
	{
		0,
		0,
		0,
		0,
		0,
		1,
		1,
		1,
		1,
		1
	};

	/// <summary>
	/// Earliest GameState.CurrentTime value at which another monster data load may be attempted.
	/// Starting at 0 lets the first attempt happen at once.
	/// </summary>
	private long nextMonsterLoadTime;

	public MessageDialog Layout;

	/// <summary>
	/// All the Create*Rect helpers are identical: each copies its four arguments, in order, into
	/// the four fields of a new Player.
	/// </summary>
	public static Player CreateBounds(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateCellRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreatePanelRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateRowRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateHitArea(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateClipRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateFrameRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateLabelRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateButtonRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateTitleRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateIconRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateFooterRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public static Player CreateScrollRect(int value1, int value2, int value3, int value4)
	{
		return new Player
		{
			AvatarId = value1,
			BodyId = value2,
			LegId = value3,
			AttachedEffectId = value4
		};
	}

	public void MeasureNoticeLayout(MessageDialog dialog, string text)
	{
		dialog.Width = RadarScreen.BarWidth;
		dialog.DrawX = RadarScreen.BarX;
		// Wraps to 8 less than the dialog width. Each resulting line counts as 12 pixels of
		// content height.
		dialog.TextLines = TextRenderer.WrapMeasureFont.SplitLines(text, dialog.Width - 8);
		dialog.ShowDelay = 10000000;
		dialog.TargetNpc = null;
		dialog.ContentHeight = dialog.TextLines.Length * 12;
		dialog.DrawY = RadarScreen.BarY;
		dialog.LayoutMode = 10;
		// Scroll range is the content overflow past RadarScreen.BarFill, clamped at 0. For
		// example, 20 lines give 240, so a value of 100 allows scrolling to 140, while 5 lines
		// (60) give 0.
		dialog.MaxScrollValue = dialog.ContentHeight - RadarScreen.BarFill;
		if (dialog.MaxScrollValue < 0)
		{
			dialog.MaxScrollValue = 0;
		}
	}

	public void ConfigureAndBuildSimpleList(int id, int left, int top, sbyte category, sbyte mode, short typeIndex, string caption, string message, Player bounds, LocalizedStrings[] entries)
	{
		Id = id;
		Left = left;
		Top = top;
		Category = category;
		Mode = mode;
		// With -1 no new Monster is made, so Slot keeps whatever it held before.
		if (typeIndex != -1)
		{
			Slot = new Monster();
			Slot.TypeIndex = typeIndex;
		}
		Caption = caption;
		Message = message;
		Bounds = bounds;
		Entries = entries;
		// Every setter that changes Status or Level rebuilds the whole list, because both values
		// decide entry colours.
		BuildSimpleList();
	}

	public void SetStatusAndBuildSimpleList(sbyte status)
	{
		Status = status;
		BuildSimpleList();
	}

	public void Configure(int id, int left, int top, sbyte category, sbyte mode, short typeIndex, string caption, string message, Player bounds, LocalizedStrings[] entries) { ConfigureAndBuildSimpleList(id, left, top, category, mode, typeIndex, caption, message, bounds, entries); }

	public void ConfigureAndBuildPasswordText(int id, int left, int top, sbyte category, sbyte mode, short typeIndex, string caption, string message, Player bounds, LocalizedStrings[] entries) { ConfigureAndBuildSimpleList(id, left, top, category, mode, typeIndex, caption, message, bounds, entries); }

	public void ConfigureAndBuildZoneText(int id, int left, int top, sbyte category, sbyte mode, short typeIndex, string caption, string message, Player bounds, LocalizedStrings[] entries) { ConfigureAndBuildSimpleList(id, left, top, category, mode, typeIndex, caption, message, bounds, entries); }

	public void SetStatusAndBuildCostText(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetStatusAndBuildHealingNotice(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetStatusAndBuildCostTextAlt(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetStatusAndBuildCostTextFour(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetStatusAndBuildHealingNoticeAlt(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetStatusAndBuildPasswordText(short status) { SetStatusAndBuildSimpleList((sbyte)status); }

	public void SetLevelAndBuildCost(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndBuildCostText(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndBuildCostTextAlt(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndBuildCostTextTwo(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndBuildSlogan(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndBuildZoneMenu(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetLevelAndInitialize(sbyte level) { SetLevelAndRebuildList(level); }

	public void SetStatusAndRefreshList(sbyte status)
	{
		Status = status;
		BuildSimpleList();
	}

	public void SetStatusAndRebuildList(sbyte status)
	{
		Status = status;
		BuildSimpleList();
	}

	public void SetStatusAndBuildSimpleListAlt(sbyte status)
	{
		Status = status;
		BuildSimpleList();
	}

	public void SetStatusAndBuildSimpleListTwo(sbyte status)
	{
		Status = status;
		BuildSimpleList();
	}

	public void SetLevelAndRebuildList(sbyte level)
	{
		Level = level;
		BuildSimpleList();
	}

	public void SetLevelAndRebuildListTwo(sbyte level)
	{
		Level = level;
		BuildSimpleList();
	}

	/// <summary>
	/// The stage setters only store values and rebuild nothing. SpawnEffectBatch8 is the code that
	/// reads them.
	/// </summary>
	public void SetStagesOne(sbyte startStage, sbyte endStage)
	{
		StartStage = startStage;
		EndStage = endStage;
	}

	public void SetStagesTwo(sbyte startStage, sbyte endStage)
	{
		StartStage = startStage;
		EndStage = endStage;
	}

	public void SetStagesThree(sbyte startStage, sbyte endStage)
	{
		StartStage = startStage;
		EndStage = endStage;
	}

	public void SetStagesFour(sbyte startStage, sbyte endStage)
	{
		StartStage = startStage;
		EndStage = endStage;
	}

	public void SetStagesFive(sbyte startStage, sbyte endStage)
	{
		StartStage = startStage;
		EndStage = endStage;
	}

	public void BuildSimpleList()
	{
		Layout = new MessageDialog();
		string text = string.Empty;
		string result = string.Empty;
		result = result + "\n|6|" + Message;
		result += "\n--";
		if (Entries != null)
		{
			int level = 0;
			bool searching = true;
			// Walks levels upward from 0 and stops at the first level with no non-empty entry.
			// With StateCodes 0, 1 and 3, only groups 0 and 1 are shown and the entry at 3 is
			// never listed.
			while (searching)
			{
				int found = 0;
				for (int i = 0; i < Entries.Length; i++)
				{
					text = Entries[i].HashText();
					if (!text.Equals(string.Empty) && level == Entries[i].StateCode)
					{
						found++;
						break;
					}
				}
				if (found == 0)
				{
					searching = false;
					break;
				}
				// Level 0 gets a plain group header; later groups get a header carrying " Lv." and
				// the level number.
				if (level == 0)
				{
					result = result + "\n|6|2|--" + GameCommandMenu.BasicGroupHeader + "--";
				}
				else
				{
					result = result + "\n|6|2|--" + GameCommandMenu.LevelGroupHeader + " Lv." + level.ToString() + "--";
				}
				for (int i = 0; i < Entries.Length; i++)
				{
					text = Entries[i].HashText();
					if (!text.Equals(string.Empty) && level == Entries[i].StateCode)
					{
						// Colour "1" is the default. "2" applies when Level is 0, or for a nonzero
						// StateCode when Status is 0 or Level is below it. For example, with Level
						// 2 and Status 1, an entry at code 3 gets "2" and one at code 2 gets "1".
						string color = "1";
						if (Level == 0)
						{
							color = "2";
						}
						else if (Entries[i].StateCode != 0)
						{
							if (Status == 0)
							{
								color = "2";
							}
							else if (Level < Entries[i].StateCode)
							{
								color = "2";
							}
						}
						result = result + "\n|" + color + "|1|" + text;
					}
				}
				if (found != 0)
				{
					level++;
				}
			}
		}
		MeasureNoticeLayout(Layout, result);
	}

	public void SpawnEffectBatch8()
	{
		// A batch is only spawned when the list is empty, so a new batch starts once every effect
		// of the previous one has been removed.
		if (StartStage == EndStage && Effects.ItemCount() == 0)
		{
			int count = MathTables.RandomStepTowards(1, 5);
			for (int i = 0; i < count; i++)
			{
				PathAgent effect = new PathAgent();
				effect.CurrentX = MathTables.RandomStepTowards(5, 25);
				effect.CurrentY = MathTables.RandomStepTowards(5, 25);
				// Weight is a per-effect delay in update calls. The first effect always gets 0 and
				// starts drawing immediately.
				effect.Weight = i * MathTables.RandomStepTowards(0, 8);
				effect.Score = 0;
				// -1 marks an effect that has not yet been given a frame.
				effect.Level = -1;
				Effects.JoinEntry(effect);
			}
		}
	}

	public void UpdateEffects5(UiPainter painter, int x, int y)
	{
		SpawnEffectBatch8();
		for (int i = 0; i < Effects.ItemCount(); i++)
		{
			PathAgent effect = (PathAgent)Effects.PeekItem(i);
			if (effect == null)
			{
				continue;
			}
			// Score counts update calls until it reaches Weight, staggering when each effect
			// appears.
			if (effect.Score < effect.Weight)
			{
				effect.Score++;
			}
			if (effect.Score >= effect.Weight)
			{
				// All effects share one frame, derived from the global counter divided by 3,
				// modulo the frame count plus one. With a count of 4, a counter of 15 gives frame
				// 0 and is drawn, while 12 gives 4 and removes the effect.
				effect.Level = GameState.FrameCount / 3 % (RadarScreen.DotMarker.TileCount + 1);
				if (effect.Level >= RadarScreen.DotMarker.TileCount)
				{
					Effects.UnlinkAt(i);
					// Steps back so that the item shifted into slot i is not skipped.
					i--;
				}
				else
				{
					RadarScreen.DotMarker.CopyTilesPrimaryTail(effect.Level, x + effect.CurrentX, y + effect.CurrentY, 0, 3, painter);
				}
			}
		}
	}

	public void PlayAnimationFrame9(UiPainter painter, int x, int y)
	{
		frameIndex++;
		if (frameIndex > frameSequence.Length - 1)
		{
			frameIndex = 0;
		}
		if (Mode == 0)
		{
			// Mode 0 draws the monster's sprite once it exists. Until then, a reload through
			// ApplyMonsterData is attempted at most once per 1500 units of GameState.CurrentTime,
			// and nothing is drawn meanwhile.
			if (Slot != null && Monster.MonsterTable[Slot.TypeIndex] != null)
			{
				if (Monster.MonsterTable[Slot.TypeIndex].Item != null)
				{
					Monster.MonsterTable[Slot.TypeIndex].Item.KBGKPILGMHH(painter, frameSequence[frameIndex], x, y, 0, 0);
					return;
				}
				if (nextMonsterLoadTime - GameState.CurrentTime < 0L)
				{
					nextMonsterLoadTime = GameState.CurrentTime + 1500L;
					Slot.ApplyMonsterData();
					return;
				}
			}
		}
		else if (Bounds != null)
		{
			// Any nonzero Mode draws Bounds instead, using the same two-frame cycle.
			Bounds.JJIAIHMJGGE(painter, x, y, 1, frameSequence[frameIndex], true);
		}
	}
}
