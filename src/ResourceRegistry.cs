/// <summary>
/// Static holder for a primary item entry, flat and grouped entry lists and localized records, plus
/// a per-instance object store and two mode constants.
/// </summary>
public class ResourceRegistry {
  public const sbyte ModeDefault = 0;
  public const sbyte ModeAlternate = 1;
  public static ItemInstance PrimaryEntry;
  public static System.Collections.Generic.List<ItemInstance> Entries;
  public static System.Collections.Generic.List<System.Collections.Generic.List<ItemInstance>> EntryGroups;
  public static LocalizedStrings[] Records;
  public ObjectList Store = new ObjectList(string.Empty);
}
