/// <summary>
/// Holds a position into a level's tile collection along with a linked monster, player and flag,
/// and offers many getters that all return the Value of the tile at that position. Each getter
/// reads Records.Tiles[CurrentIndex].Value afresh on every call with no caching. Callers can use
/// any of them interchangeably, and they see a change to CurrentIndex or to the tile at once.
/// </summary>
public class SlotValueReader
{
	/// <summary>
	/// Position used by every getter, so it must be a valid index into Records.Tiles whenever one
	/// runs; with 3, each getter returns Records.Tiles[3].Value.
	/// </summary>
	public int CurrentIndex;

	public Monster Context;

	public Player Options;

	/// <summary>
	/// Must be assigned before any getter is called, since every getter goes through it to reach
	/// Tiles.
	/// </summary>
	public LevelData Records;

	/// <summary>
	/// No getter checks this flag, so a read reaches the tile whether it is true or false.
	/// </summary>
	public bool IsEnabled;

	/// <summary>
	/// The result depends only on Records and CurrentIndex; Context and Options take no part in it.
	/// </summary>
	public int ReadCurrentValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchCurrentValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekCurrentValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetActiveValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadActiveValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchActiveValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekActiveValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetSelectedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadSelectedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchSelectedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekSelectedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetRecordValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadRecordValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchRecordValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekRecordValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetEntryValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadEntryValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchEntryValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekEntryValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetStoredValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadStoredValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchStoredValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekStoredValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetIndexedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadIndexedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchIndexedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekIndexedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetTrackedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadTrackedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchTrackedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekTrackedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetBufferedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int ReadBufferedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int FetchBufferedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int PeekBufferedValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	public int GetPendingValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}

	/// <summary>
	/// Returns exactly what ReadCurrentValue does, as does every getter declared between them.
	/// </summary>
	public int ReadPendingValue()
	{
		return Records.Tiles[CurrentIndex].Value;
	}
}
