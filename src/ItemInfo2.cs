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
