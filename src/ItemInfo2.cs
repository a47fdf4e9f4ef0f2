/*
 * Stores one item's identity, levels, trade flag and texts. The constructor passes the name and
 * description through MathTables.EchoBack as it stores them.
 */
using UnityEngine;

public class ItemInfo2
{
	public int Id;
	public sbyte Tier;
	public sbyte Rank;
	public string Name;
	public string[] Tags;
	public string Description;
	public sbyte Quality;
	public short MinLevel;
	public short MaxLevel;
	public bool IsTradable;
	public int Cooldown;
	public int Duration;
	public int Value;
	// Further names callers use: the item type is Tier, the race Rank, the icon MinLevel.
	public sbyte Kind => Tier;
	public sbyte Type => Tier;
	public sbyte ItemType => Tier;
	public sbyte TypeId => Tier;
	public sbyte Category => Tier;
	public sbyte Mode => Tier;
	public sbyte CurrentLevel => Tier;
	public sbyte RaceRequirement => Rank;
	public short IconId => MinLevel;
	public int RequiredLevel => Value;
	public int Price => Value;
	public string Title => Name;

	public ItemInfo2(short id, sbyte tier, sbyte rank, string name, string description, sbyte quality, int value, short minLevel, short maxLevel, bool isTradable)
	{
		Id = id;
		this.Tier = tier;
		this.Rank = rank;
		this.Name = name;
		// Overwrites the raw argument, so after construction the field holds only the EchoBack
		// result.
		this.Name = MathTables.EchoBack(this.Name);
		this.Description = description;
		this.Description = MathTables.EchoBack(this.Description);
		this.Quality = quality;
		this.Value = value;
		this.MinLevel = minLevel;
		this.MaxLevel = maxLevel;
		// Tags, Cooldown and Duration are never assigned here, so they stay null or 0.
		this.IsTradable = isTradable;
	}
}
