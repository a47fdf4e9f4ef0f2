/// <summary>
/// Holds one item's id, name, kind, rank, slot and amount, all set by the constructor, and builds
/// text of the name over the GameCommandMenu prefix and amount.
/// </summary>
public class ItemInfo
{
    public int Id = 0;
    public string Name;
    public short Kind = 0;
    public short Rank = 0;
    public short Slot = 0;
    public long Amount = 0;

    public string BuildTwoLineText() { return Name + "\n" + GameCommandMenu.Prefix + " " + Amount; }

    public ItemInfo(int id, string name, short kind, short rank, short slot, long amount)
    {
        this.Id = id;
        this.Name = name;
        this.Kind = kind;
        this.Rank = rank;
        this.Slot = slot;
        this.Amount = amount;
    }
}
