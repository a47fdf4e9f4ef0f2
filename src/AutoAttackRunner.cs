/*
 * Settings of the automatic play the panels read: the rule lists whose matching items get a
 * highlighted row (none until rules are added), the chosen level row, two flags set after a map
 * load, the price text shown beside an item and the map index of a place name.
 */
using System.Collections.Generic;

public class AutoAttackRunner
{
	/// <summary>
	/// An item matches when its caption and its template's values equal all of these.
	/// </summary>
	public class AuraRule
	{
		public string Caption;
		public int Id;
		public string Name;
		public string Title;
		public int Type;
		public int Level;
		public int CurrentLevel;
		public int Stars;
		public int Quality;
		public int Tier;
	}

	/// <summary>
	/// Matched as an AuraRule is.
	/// </summary>
	public class BuffRule : AuraRule
	{
	}

	/// <summary>
	/// An item matches when its template id and icon id equal these.
	/// </summary>
	public class ColorRule
	{
		public int Id;
		public short IconId;
	}

	public static List<AuraRule> AuraRules = new List<AuraRule>();
	public static List<BuffRule> BuffRules = new List<BuffRule>();
	public static List<ColorRule> ColorRules = new List<ColorRule>();

	public static sbyte LevelChoice;
	public static bool GLNAEGFJOMO;
	public static bool NHAAKOFPPKG;

	public static string GetPriceText(ItemInstance item) { return MathTables.FormatCountOneDecimal(item.Template.Price); }
	public static string GetItemLabel(ItemInstance item) { return GetPriceText(item); }
	public static string FormatPrice(ItemInstance item) { return GetPriceText(item); }

	/// <summary>
	/// Index of the place name in TileMapRenderer.MenuItems, or -1; the same search BossSpawnAlert
	/// runs for its notices.
	/// </summary>
	public static int GetMapId(string location) { return new BossSpawnAlert().FindMapIndex(location); }
}
