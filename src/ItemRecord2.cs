/*
 * Keeps one record's values in public fields and changes them through numbered setters of three
 * kinds, which differ only in the pair of fields they write beside Identifier. The constructor
 * fills the core values and clamps the count to at least one. It also sets fixed defaults for the
 * offset, gap, mode and size fields, and takes the time stamp from GameState.CurrentTime. Every
 * setter overwrites Identifier first. The Weight setters also re-read GameState.CurrentTime into
 * Stamp, while the Level/Rank and Offset/Gap setters leave Stamp as it was. No setter checks its
 * input or depends on call order, so the last call to write a field decides its value.
 */
using System;
using UnityEngine;

/// <summary>
/// All fields are public, so outside code can write them directly and skip the setters; the rule
/// that Size is at least one holds only for the value the constructor stores.
/// </summary>
public class ItemRecord2
{
	/// <summary>
	/// Written by the constructor and by every setter without any check, so the most recent setter
	/// call decides the identifier, whatever the kind of setter.
	/// </summary>
	public int Identifier;

	/// <summary>
	/// The constructor keeps this at one or more, and no setter in the class writes it afterwards.
	/// </summary>
	public int Size;

	/// <summary>
	/// Starts at 0 and is changed only by the Offset/Gap setters, which store any int unchanged,
	/// negatives included.
	/// </summary>
	public int Offset;

	/// <summary>
	/// Starts at 0 and is always written in the same setter call as Offset, so the two change
	/// together.
	/// </summary>
	public int Gap;

	/// <summary>
	/// Set to 4 by the constructor; no method in the class writes it later.
	/// </summary>
	public int Width;

	/// <summary>
	/// Set to 6 by the constructor, so together with Width every new record starts at 4 by 6.
	/// </summary>
	public int Height;

	/// <summary>
	/// The constructor never assigns this, so it keeps the int default of 0 until a Level/Rank
	/// setter runs.
	/// </summary>
	public int Level;

	/// <summary>
	/// Like Level it starts at 0, and it is only ever written in the same call as Level.
	/// </summary>
	public int Rank;

	/// <summary>
	/// Stored exactly as passed to the constructor; a null label stays null because nothing here
	/// checks it.
	/// </summary>
	public string Label;

	/// <summary>
	/// Stored as passed, null included, and no setter changes it after construction.
	/// </summary>
	public string Description;

	/// <summary>
	/// Assigned only in the constructor; the setters never touch it.
	/// </summary>
	public short Category;

	/// <summary>
	/// A short, so it holds -32768 to 32767; every setter that writes it also refreshes Stamp in
	/// the same call.
	/// </summary>
	public short Weight;

	/// <summary>
	/// Never assigned in this class, so it keeps the short default of 0 unless outside code writes
	/// it.
	/// </summary>
	public short Tag;

	/// <summary>
	/// The constructor sets this to 0, the same value a byte field holds by default, and no setter
	/// changes it.
	/// </summary>
	public byte Mode;

	/// <summary>
	/// Copied from GameState.CurrentTime at construction and on every Weight setter call, so it
	/// reflects the last weight update and not the last change to Level, Rank, Offset or Gap.
	/// </summary>
	public long Stamp;

	/// <summary>
	/// Its initializer runs before the constructor body, so every record starts with 1 here.
	/// </summary>
	public int Version = 1;

	/// <summary>
	/// Starts at 1 through its initializer, like Version, and nothing in the class changes it.
	/// </summary>
	public short Revision = 1;

	/// <summary>
	/// A new ObjectList is created with this string for each record as part of field
	/// initialization, before the constructor body runs.
	/// </summary>
	public ObjectList Info = new ObjectList("vecInfo chientruong");

	/// <summary>
	/// Level, Rank and Tag are not parameters here, so a new record has 0 in all three, while
	/// Version and Revision already hold 1 from their initializers.
	/// </summary>
	public ItemRecord2(int identifier, short category, string label, string description, int size, short weight)
	{
		this.Identifier = identifier;
		this.Category = category;
		this.Label = label;
		this.Description = description;
		this.Weight = weight;
		// Reads the GameState value current at construction; the first later Weight setter call
		// replaces it with the value current at that call.
		this.Stamp = GameState.CurrentTime;
		this.Size = size;
		// Clamps the count from below only: a size of 0 or -5 becomes 1, while 3 stays 3. No upper
		// limit is applied.
		if (this.Size <= 0)
		{
			this.Size = 1;
		}
		// Offset, Gap and Mode are set to 0 here even though that matches their defaults, so a new
		// record always starts from these values.
		this.Offset = 0;
		this.Gap = 0;
		this.Mode = 0;
		// Fixed starting sizes that no parameter can change; a caller that needs other values has
		// to write the public fields afterwards.
		this.Width = 4;
		this.Height = 6;
	}

	/// <summary>
	/// Overwrites Identifier, Level and Rank and leaves Stamp alone; calling it with (7, 2, 5) on a
	/// new record gives Level 2 and Rank 5 while Stamp keeps its construction value.
	/// </summary>
	public void SetIdentityLevelRank01(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Has the same effect as SetIdentityLevelRank01, so calling either one with the same arguments
	/// leaves the record in the same state.
	/// </summary>
	public void SetIdentityLevelRank02(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Besides Identifier and Weight it re-reads GameState.CurrentTime, so two calls with equal
	/// arguments still leave different Stamp values if that GameState value changed between them.
	/// </summary>
	public void SetIdentityWeight03(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Accepts any int for Level and Rank; for example (1, -1, 0) stores Level -1, since nothing
	/// clamps it the way the constructor clamps Size.
	/// </summary>
	public void SetIdentityLevelRank04(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Weight is not clamped: 0 or a negative short is stored as given, unlike Size in the
	/// constructor.
	/// </summary>
	public void SetIdentityWeight05(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank06(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Writes Identifier, Offset and Gap only; for example (3, 10, 2) gives Offset 10 and Gap 2
	/// while Level, Rank, Weight and Stamp keep their values.
	/// </summary>
	public void SetIdentityOffsetGap07(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank08(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// The weight parameter is a short, so an int must be cast before the call; an unchecked cast
	/// of 40000 stores -25536.
	/// </summary>
	public void SetIdentityWeight09(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Level and Rank are independent of each other: Rank may be larger or smaller than Level
	/// without any check.
	/// </summary>
	public void SetIdentityLevelRank10(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank11(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Refreshes Stamp even when the new weight equals the old one, so a call that changes nothing
	/// else still moves the stamp.
	/// </summary>
	public void SetIdentityWeight12(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank13(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Offset and Gap are stored independently, so Gap may be larger than Offset or negative.
	/// </summary>
	public void SetIdentityOffsetGap14(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight15(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Leaves Weight and Stamp untouched, so a record changed only through Level/Rank setters still
	/// carries the stamp from construction or from its last Weight setter call.
	/// </summary>
	public void SetIdentityLevelRank16(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank17(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Has the same effect as SetIdentityOffsetGap07; the last Offset/Gap setter called decides
	/// both values.
	/// </summary>
	public void SetIdentityOffsetGap18(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap19(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap20(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	/// <summary>
	/// Changes Identifier along with Weight, so a caller that only wants a new weight must pass the
	/// current Identifier back in to keep it.
	/// </summary>
	public void SetIdentityWeight21(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight22(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Also replaces Identifier; with (0, 4, 1) the record's Identifier becomes 0 even if it was
	/// set to something else before.
	/// </summary>
	public void SetIdentityLevelRank23(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityOffsetGap24(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	/// <summary>
	/// Calling this after a Weight setter leaves Stamp at the value that Weight setter read.
	/// </summary>
	public void SetIdentityLevelRank25(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank26(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight27(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank28(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank29(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight30(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight31(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Offset values near int limits are stored as they are; nothing here adds Offset and Gap
	/// together, so no overflow can occur in this class.
	/// </summary>
	public void SetIdentityOffsetGap32(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight33(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight34(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap35(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	/// <summary>
	/// The same three assignments as the other Level/Rank setters, in the same order; none of them
	/// reads a field before writing it.
	/// </summary>
	public void SetIdentityLevelRank36(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight37(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight38(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank39(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Stamp is written after Weight in every Weight setter, but neither value depends on the
	/// other, so the order has no effect on the result.
	/// </summary>
	public void SetIdentityWeight40(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank41(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight42(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank43(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank44(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Does not write Width or Height, so the 4 by 6 defaults stay in place after Offset and Gap
	/// change.
	/// </summary>
	public void SetIdentityOffsetGap45(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight46(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap47(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight48(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight49(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap50(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight51(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight52(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Works the same on a record whose Level and Rank are still 0 from construction as on one set
	/// before: both are simply overwritten.
	/// </summary>
	public void SetIdentityLevelRank53(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight54(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight55(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight56(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight57(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight58(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Two Offset/Gap calls in a row, such as (5, 8, 1) and then (5, 9, 3), leave only the second
	/// pair, Offset 9 and Gap 3.
	/// </summary>
	public void SetIdentityOffsetGap59(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap60(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank61(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight62(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight63(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight64(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight65(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap66(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight67(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Mode is not changed here or in any other setter, so it stays 0 from the constructor.
	/// </summary>
	public void SetIdentityLevelRank68(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank69(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank70(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight71(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank72(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight73(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank74(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight75(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight76(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Changing Offset or Gap does not refresh Stamp, so Stamp cannot tell whether these fields
	/// changed since the last weight update.
	/// </summary>
	public void SetIdentityOffsetGap77(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap78(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight79(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap80(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank81(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityOffsetGap82(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight83(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap84(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	/// <summary>
	/// A weight of -1 is kept as -1, and Stamp is still refreshed from GameState.CurrentTime.
	/// </summary>
	public void SetIdentityWeight85(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight86(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight87(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight88(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight89(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight90(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight91(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight92(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Writes no string fields, so Label and Description keep their constructor values through any
	/// number of Level/Rank calls.
	/// </summary>
	public void SetIdentityLevelRank93(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank94(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight95(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank96(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityOffsetGap97(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank98(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityLevelRank99(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Each call reads GameState.CurrentTime afresh rather than keeping it, so Stamp follows that
	/// value as of the latest Weight setter call.
	/// </summary>
	public void SetIdentityWeight100(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap101(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap102(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank103(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight104(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank105(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight106(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Size is not a parameter of any setter, so the clamp to at least one cannot be undone through
	/// these methods.
	/// </summary>
	public void SetIdentityOffsetGap107(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap108(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank109(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight110(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank111(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight112(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight113(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityOffsetGap114(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight115(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight116(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight117(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Category is fixed at construction; only Level and Rank, plus Identifier, change here.
	/// </summary>
	public void SetIdentityLevelRank118(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight119(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank120(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityOffsetGap121(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap122(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap123(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityWeight124(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight125(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank126(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight127(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityLevelRank128(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	/// <summary>
	/// Offset 0 with Gap 0, the constructor's values, can be restored by calling this with (id, 0,
	/// 0).
	/// </summary>
	public void SetIdentityOffsetGap129(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityOffsetGap130(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	public void SetIdentityLevelRank131(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}

	public void SetIdentityWeight132(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight133(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	public void SetIdentityWeight134(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Behaves like every other numbered Weight setter: Identifier, then Weight, then a fresh
	/// Stamp.
	/// </summary>
	public void SetIdentityWeight135(int identifier, short weight)
	{
		this.Identifier = identifier;
		this.Weight = weight;
		this.Stamp = GameState.CurrentTime;
	}

	/// <summary>
	/// Like the other Offset/Gap setters it returns nothing and reports no change, so callers that
	/// need the old values must read Offset and Gap before calling it.
	/// </summary>
	public void SetIdentityOffsetGap136(int identifier, int offset, int gap)
	{
		this.Identifier = identifier;
		this.Offset = offset;
		this.Gap = gap;
	}

	/// <summary>
	/// Last of the Level/Rank setters; as with the rest, a call with (id, 0, 0) puts Level and Rank
	/// back to their starting values of 0.
	/// </summary>
	public void SetIdentityLevelRank137(int identifier, int level, int rank)
	{
		this.Identifier = identifier;
		this.Level = level;
		this.Rank = rank;
	}
}
