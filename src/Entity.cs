/// <summary>
/// Holds one game record (an int Id, a Label, short Values, Level, Score and LocalizedStrings
/// Children) and keeps every record in the static ObjectList Entries, which all callers share. Each
/// insert helper follows one pattern: it passes the entry's Id, narrowed to sbyte, to NotifyId on a
/// GameClient3 instance, then hands the entry to one of the list's add methods. Because of that
/// order, the client hears of an id before the list changes. Each lookup helper walks Entries by
/// index, casts every item to Entity and compares its Id with the one sought. Finds return the
/// first matching entry or null, and the Has checks return a bool.
/// </summary>
public class Entity {
	/// <summary>
	/// Every lookup compares this against the requested id. The insert helpers send it to the
	/// client narrowed to sbyte, so only values from -128 to 127 arrive unchanged.
	/// </summary>
	public int Id;
	public string Label;
	public short[] Values;
	public int Level;
	public int Score;
	public LocalizedStrings[] Children;
	/// <summary>
	/// Static and created once when the type is initialised, so every insert and lookup acts on
	/// this same list. Items are cast to Entity when read, so any other kind of item stored here
	/// makes that cast throw InvalidCastException.
	/// </summary>
	public static ObjectList Entries = new ObjectList();
	public static Entity GetById(short id) => FindEntityByIdScanFromZero(id);
	public static Entity Find(short id) => FindEntityByIdScanFromZero(id);
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void QueueEntityForSend(Entity data) {
		// GetInstance2 is called first and data.Id is read after it. If data is null, reading
		// data.Id throws NullReferenceException, so neither the notification nor the insert
		// happens. In the default unchecked context the cast keeps only the low 8 bits: Id 200 is
		// sent as -56 and Id 256 as 0.
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		// Runs only if NotifyId returns normally. When the notification throws, the entry is never
		// added, so an id is always reported before the list holds it.
		Entries.AddEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void StackEntityForReceive(Entity data) {
		// Notifies through GetInstance rather than the GetInstance2 used by the send helpers,
		// narrowing the id to sbyte the same way.
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.IncludeEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForSend(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CacheEntityForReceive(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.PostEntry(data);
	}
	/// <summary>
	/// Checks that the id is absent.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdNotFound(int id) {
		// The count is read once before the loop, so the range of indices is fixed for the whole
		// scan.
		var count=Entries.Tally();
		for (int i = 0; i < count; ++i) {
			// Indices from 0 upward are compared, and the first equal Id ends the search. A null
			// item makes the .Id read throw NullReferenceException.
			if (((Entity)Entries.ViewItem( i)).Id == id) {
				return false;
			}
		}
		// Reached when nothing matches, which includes an empty list, so an empty Entries reports
		// every id as absent.
		return true;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForReceive(Entity data) {
		// Same body as BufferEntityForReceiveAgain: GetInstance is notified, then LinkEntry
		// receives the entry.
		GameClient3.GetInstance ().NotifyId ((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdSkipFirst(short id) {
		// The scan starts at index 1, so the item at index 0 is never compared. The bound is
		// re-read on every pass.
		for (int i = 1; i < Entries.SafeTallyOne(); i++) {
			var data = (Entity)Entries.SelectItem (i);
			// The short id widens to int for this comparison, so an entry whose Id is above 32767
			// or below -32768 can never be found here.
			if (data.Id == id) {
				return data;
			}
		}
		// Null means no item at index 1 or above matched, which is always the result for a list of
		// zero or one items.
		return null;
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdFoundFromOne(int id) {
		var count=Entries.SafeTallyOne();
		// Starts at 1 with a count taken once, so a match held only at index 0 gives false. For
		// example, with Ids [5, 7] a search for 5 returns false and a search for 7 returns true.
		for (int i = 1; i < count; ++i) {
			if (((Entity)Entries.ViewItem(i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdScanFromZero(short id) {
		// The scan begins at index 0, so, unlike FindEntityByIdSkipFirst, the first item is
		// compared too.
		var count=Entries.SafeCountOne();
		for (int i = 0; i < count; i++) {
			var data = (Entity)Entries.ObtainItem( i);
			// With duplicate Ids the lowest index wins: for Ids [3, 9, 3] a search for 3 returns
			// the item at index 0.
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void PoolEntityForReceive(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.AttachEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void QueueEntityForSendAgain(Entity data) {
		// Same body as QueueEntityForSend: GetInstance2 is notified, then AddEntry receives the
		// entry.
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.AddEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void StackEntityForSend(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.IncludeEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdReverseOne(short id) {
		// Indices rise from 1 up to the Tally count, so index 0 is skipped. The bound is
		// re-evaluated on each pass.
		for (int i = 1; i < Entries.Tally(); i++) {
			var data = (Entity)Entries.QueryItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdReverseZero(short id) {
		// Scans forward from index 0, and NumItems is evaluated again on every iteration.
		for (int i = 0; i < Entries.NumItems(); i++) {
			Entity data = (Entity)Entries.InspectItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Checks that the id is absent.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdMissingFromOne(int id) {
		// Starts at 1, so an id held only at index 0 is still reported absent (true).
		for (int i = 1; i < Entries.EntryCount(); i++) {
			if (((Entity)Entries.AccessItem( i)).Id == id) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForDelete(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdTail(short id) {
		// Walks from index 0 up to Size through QueryItem, and the first equal Id ends the scan.
		for (int i = 0; i < Entries.Size(); i++) {
			var data = (Entity)Entries.QueryItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdFromZero(int id) {
		// The count is taken once and the scan includes index 0, so an empty list yields false.
		var count=Entries.SafeCountOne();
		for (int i = 0; i < count; ++i) {
			if (((Entity)Entries.ReadItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void RegisterEntityForRemove(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.JoinEntry (data);
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentFromOne(int id) {
		// Total is read once and the scan begins at 1. If the only item in the list has the id,
		// false is returned.
		var count=Entries.Total();
		for (int i = 1; i < count; ++i) {
			if (((Entity)Entries.ObtainItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void ArchiveEntityForSend(Entity data) {
		// The id goes through GetInstance2 before ChainEntry receives the entry.
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.ChainEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdHead(short id) {
		for (int i = 0; i < Entries.Size(); i++) {
			var data = (Entity)Entries.SelectItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentHead(int id) {
		// Size is read once and every index from 0 is checked. The result is true on the first
		// equal Id and false for an empty list.
		var count=Entries.Size();
		for (int i = 0; i < count; ++i) {
			if (((Entity)Entries.SelectItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdHeadSkip(short id) {
		// Index 0 is included, and SafeSizeOne is re-read on each pass.
		for (int i = 0; i < Entries.SafeSizeOne(); i++) {
			var data = (Entity)Entries.SelectItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForRelease(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void ArchiveEntityForReceiveAgain(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.ChainEntry (data);
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentScan(int id) {
		// Counts with Tally like HasIdNotFound but begins at index 1, so the two are not exact
		// opposites. With Ids [4], HasIdNotFound(4) is false and this method also returns false.
		var count=Entries.Tally();
		for (int i = 1; i < count; ++i) {
			if (((Entity)Entries.QueryItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForSendAgain(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdWindow(short id) {
		// Scans from index 0 through FetchItem, with Tally evaluated in every loop test.
		for (int i = 0; i < Entries.Tally(); i++) {
			var data = (Entity)Entries.FetchItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void QueueEntityForReceive(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.AddEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdRange(short id) {
		// Length bounds a scan that starts at 0, so every item is compared.
		for (int i = 0; i < Entries.Length(); i++) {
			var data = (Entity)Entries.QueryItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdRangeSkip(short id) {
		// Begins at 1, and ItemCount is re-evaluated on every iteration.
		for (int i = 1; i < Entries.ItemCount(); i++) {
			var data = (Entity)Entries.AccessItem(i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdBlock(short id) {
		// SafeTallyOne is read once and index 0 is skipped, so at most count minus one items are
		// compared.
		var count=Entries.SafeTallyOne();
		for (int i = 1; i < count; ++i) {
			var data = (Entity)Entries.GetItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Checks that the id is absent.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdAbsentIndexed(int id) {
		// Compares from index 0 with Length as the bound, returning false as soon as one item's Id
		// equals id.
		for (int i = 0; i < Entries.Length(); i++) {
			if (((Entity)Entries.PeekItem( i)).Id == id) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdBlockSkip(short id) {
		for (int i = 0; i < Entries.ItemCount(); i++) {
			var data = (Entity)Entries.QueryItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdCursorSkip(short id) {
		// Skips index 0 and re-reads SafeCountOne on each pass.
		for (int i = 1; i < Entries.SafeCountOne(); i++) {
			var data = (Entity)Entries.GetItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForReceiveAgain(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdSnapshot(short id) {
		// Total is captured before the loop, which fixes the range at that value; index 0 is
		// included.
		var count=Entries.Total();
		for (int i = 0; i < count; ++i) {
			var data = (Entity)Entries.ObtainItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void TrackEntityForReceive(Entity data) {
		// Notifies through GetInstance, then hands the entry to PushEntry.
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.PushEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdIndexedSkip(short id) {
		// Starts at index 1 and reads through RetrieveItem until ItemCount.
		for (int i = 1; i < Entries.ItemCount(); i++) {
			var data = (Entity)Entries.RetrieveItem(i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CacheEntityForSend(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.PostEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdOffset(short id) {
		for (int i = 0; i < Entries.Size(); i++) {
			var data = (Entity)Entries.LookUpItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void ReserveEntityForReceive(Entity data) {
		// AppendEntry receives the entry only after the GetInstance notification returns.
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.AppendEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdLinkedSkip(short id) {
		var count=Entries.SafeCountOne();
		for (int i = 1; i < count; ++i) {
			var data = (Entity)Entries.AccessItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Checks that the id is absent.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdAbsentTail(int id) {
		// Returns true when no item from index 1 onward matches, so an id present only at index 0
		// still yields true.
		var count=Entries.SafeTallyOne();
		for (int i = 1; i < count; ++i) {
			if (((Entity)Entries.GetItem( i)).Id == id) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentTail(int id) {
		var count=Entries.SafeTallyOne();
		for (int i = 1; i < count; ++i) {
			if (((Entity)Entries.ObtainItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void ReserveEntityForDelete(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.AppendEntry (data);
	}
	/// <summary>
	/// Created once at type initialisation and, like Entries, shared by every caller.
	/// </summary>
	public static CacheStore Lookup = new CacheStore();
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void StackEntityForDelete(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.IncludeEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void PoolEntityForDelete(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.AttachEntry (data);
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentCached(int id) {
		// ItemCount is read once, and the scan covers index 0 upward through PeekItem.
		var count=Entries.ItemCount();
		for (int i = 0; i < count; ++i) {
			if (((Entity)Entries.PeekItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void PoolEntityForRelease(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.AttachEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdTracked(short id) {
		var count=Entries.Total();
		// Begins at 1 with Total read once, so a list of one item always gives null.
		for (int i = 1; i < count; ++i) {
			var data = (Entity)Entries.QueryItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void ReserveEntityForRelease(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.AppendEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdStored(short id) {
		// Full forward scan from 0, bounded by Size and read through PeekItem.
		for (int i = 0; i < Entries.Size(); i++) {
			var data = (Entity)Entries.PeekItem(i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdStoredSkip(short id) {
		// Starts at 1, and Total is re-evaluated on every pass.
		for (int i = 1; i < Entries.Total(); i++) {
			var data = (Entity)Entries.ReadItem(i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void PoolEntityForRemove(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.AttachEntry(data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CacheEntityForRelease(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.PostEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdCachedSkip(short id) {
		// The count is fixed before the loop and index 0 is not compared.
		var count=Entries.ItemCount();
		for (int i = 1; i < count; ++i) {
			var data = (Entity)Entries.GetItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void StackEntityForRemove(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.IncludeEntry (data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void RegisterEntityForSend(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.JoinEntry (data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void ReserveEntityForSend(Entity data) {
		GameClient3.GetInstance2 ().NotifyId((sbyte)data.Id);
		Entries.AppendEntry(data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdCached(short id) {
		// Index 0 is skipped, and ItemCount is read once before the loop.
		var count=Entries.ItemCount();
		for (int i = 1; i < count; ++i) {
			var data = (Entity)Entries.LookUpItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Contains the id.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static bool HasIdPresentTracked(int id) {
		// Index 0 is included, and SafeCountOne is re-evaluated on every pass.
		for (int i = 0; i < Entries.SafeCountOne(); i++) {
			if (((Entity)Entries.ViewItem( i)).Id == id) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void ArchiveEntityForReceive(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.ChainEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdPeek(short id) {
		// Reads every index from 0 through PeekItem until ItemCount.
		for (int i = 0; i < Entries.ItemCount(); i++) {
			var data = (Entity)Entries.PeekItem(i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void BufferEntityForRemove(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.LinkEntry (data);
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data.</param>
	public static void CacheEntityForRemove(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.PostEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdArchivedSkip(short id) {
		// Length is read once and the scan starts at 0, so every item is compared.
		var count=Entries.Length();
		for (int i = 0; i < count; ++i) {
			var data = (Entity)Entries.LookUpItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
	/// <summary>
	/// Inserts the data.
	/// </summary>
	/// <param name="data">Data</param>
	public static void RegisterEntityForReceive(Entity data) {
		GameClient3.GetInstance ().NotifyId((sbyte)data.Id);
		Entries.JoinEntry (data);
	}
	/// <summary>
	/// Gets the data.
	/// </summary>
	/// <returns>The data.</returns>
	/// <param name="id">Identifier.</param>
	public static Entity FindEntityByIdLast(short id) {
		// Runs forward from index 1 and returns the earliest match, not the final one, when Ids
		// repeat. For Ids [2, 6, 6], a search for 6 returns the item at index 1.
		for (int i = 1; i < Entries.Tally(); i++) {
			var data = (Entity)Entries.SelectItem( i);
			if (data.Id == id) {
				return data;
			}
		}
		return null;
	}
}
