/*
 * Wraps one ArrayList and exposes many methods that read, replace, insert, remove, search and
 * count its elements, with many of them doing the same work under different names. Index reads and
 * writes first check the index against the current count: an out-of-range read returns null, and
 * an out-of-range write or removal does nothing. Insertion, the first, second and last readers,
 * and all search and removal-by-value methods pass straight to ArrayList and keep its behavior,
 * including its exceptions. Only the count methods test the list for null; every other method
 * needs a non-null list.
 */
using System;
using System.Collections;

public class ObjectList
{
	/// <summary>
	/// Set by the constructors. The ArrayList overload stores the caller's reference, so this field
	/// can be null and can be shared with the caller.
	/// </summary>
	private ArrayList items;

	/// <summary>
	/// Accepts indices 0 to Count - 1. With three elements, index 2 is written, while index 3 or -1
	/// is ignored and the list stays unchanged. Takes (index, value), while ModifyAt and similar
	/// methods take (value, index).
	/// </summary>
	public void SetItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	/// <summary>
	/// Returns the zero-based position of the first element equal to item by Equals, or -1 when
	/// none matches. For [a, b, a] searched for a, it returns 0.
	/// </summary>
	public int FindIndex(object item)
	{
		return items.IndexOf(item);
	}

	/// <summary>
	/// A null list counts as 0 here, unlike SafeCountOne, SafeSizeOne and SafeTallyOne, which
	/// report 1 for it.
	/// </summary>
	public int ItemCount()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public void RemoveAt(int index)
	{
		// The guard makes an out-of-range removal a no-op, whereas ArrayList.RemoveAt on its own
		// would throw ArgumentOutOfRangeException.
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	/// <summary>
	/// Removes only the first equal element and does nothing if none matches: [a, b, a] with a
	/// becomes [b, a].
	/// </summary>
	public void RemoveItem(object item)
	{
		items.Remove(item);
	}

	public bool HasItem(object item)
	{
		if (items.Contains(item))
		{
			return true;
		}
		return false;
	}

	public void DeleteItem(object item)
	{
		items.Remove(item);
	}

	public int EntryCount()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public void DropItem(object item)
	{
		items.Remove(item);
	}

	/// <summary>
	/// Returns true for any item, whether it is present or not.
	/// </summary>
	public bool AcceptsAnything(object item)
	{
		items.Contains(item);
		return true;
	}

	/// <summary>
	/// Returns null both for an out-of-range index and for a stored null element, so a null result
	/// does not by itself show that the index was invalid.
	/// </summary>
	public object GetItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	/// <summary>
	/// Removal shifts later elements down by one: deleting index 1 of [a, b, c] leaves [a, c], with
	/// c now at index 1.
	/// </summary>
	public void DeleteAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public object FetchItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public void EraseItem(object item)
	{
		items.Remove(item);
	}

	public object ReadItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public bool AlwaysAccepts(object item)
	{
		items.Contains(item);
		return true;
	}

	public object ObtainItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public bool IsPresent(object item)
	{
		if (items.Contains(item))
		{
			return true;
		}
		return false;
	}

	public int LocateIndex(object item)
	{
		return items.IndexOf(item);
	}

	/// <summary>
	/// Empties the list in place. When the list came from the ArrayList constructor, the caller's
	/// reference sees it emptied too.
	/// </summary>
	public void ClearAll()
	{
		items.Clear();
	}

	/// <summary>
	/// The negation of HasItem: true only when no element equals item.
	/// </summary>
	public bool IsAbsent(object item)
	{
		if (items.Contains(item))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Not range-checked: on an empty list, ArrayList throws ArgumentOutOfRangeException instead of
	/// returning null as GetItem would.
	/// </summary>
	public object GetFirst()
	{
		return items[0];
	}

	public bool AcceptsAny(object item)
	{
		items.Contains(item);
		return true;
	}

	public int SearchIndex(object item)
	{
		return items.IndexOf(item);
	}

	public object RetrieveItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	/// <summary>
	/// Appends at the end and grows the list by one; duplicates and null are accepted.
	/// </summary>
	public void AddEntry(object item)
	{
		items.Add(item);
	}

	/// <summary>
	/// Needs at least two elements; otherwise the ArrayList indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public object GetSecond()
	{
		return items[1];
	}

	public void DropAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public void ReplaceItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void ModifyAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	/// <summary>
	/// Not range-checked, unlike the setters. ArrayList.Insert accepts 0 to Count inclusive, so
	/// with three elements index 3 appends and index 4 throws ArgumentOutOfRangeException. Later
	/// elements shift up by one.
	/// </summary>
	public void InsertAt(object item, int index)
	{
		items.Insert(index, item);
	}

	public object AccessItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public void AppendEntry(object item)
	{
		items.Add(item);
	}

	public void PushEntry(object item)
	{
		items.Add(item);
	}

	public object PickItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public object ViewItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public void EmptyAll()
	{
		items.Clear();
	}

	/// <summary>
	/// With Count 4 this reads index 3. On an empty list the index is -1, and ArrayList throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public object GetLast()
	{
		return items[items.Count - 1];
	}

	public int Size()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public int PositionOf(object item)
	{
		return items.IndexOf(item);
	}

	public void TakeOutItem(object item)
	{
		items.Remove(item);
	}

	public object SelectItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	/// <summary>
	/// Returns 1 rather than 0 when the list is null, so a result of 1 may mean either a null list
	/// or a list holding one element.
	/// </summary>
	public int SafeCountOne()
	{
		if (items == null)
		{
			return 1;
		}
		return items.Count;
	}

	public int Length()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public void IncludeEntry(object item)
	{
		items.Add(item);
	}

	public object GetFirstAlt()
	{
		return items[0];
	}

	public object LookUpItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public void AttachEntry(object item)
	{
		items.Add(item);
	}

	public void EraseAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public void OverwriteItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void PostEntry(object item)
	{
		items.Add(item);
	}

	public object QueryItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public object ReadFirst()
	{
		return items[0];
	}

	public void JoinEntry(object item)
	{
		items.Add(item);
	}

	/// <summary>
	/// Keeps the given ArrayList itself rather than a copy, so changes made through this object and
	/// through the caller's reference affect the same list. If null is passed, every method except
	/// the count methods throws on use.
	/// </summary>
	public ObjectList(ArrayList items)
	{
		this.items = items;
	}

	public int IndexFor(object item)
	{
		return items.IndexOf(item);
	}

	public int SafeSizeOne()
	{
		if (items == null)
		{
			return 1;
		}
		return items.Count;
	}

	public void UpdateItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void UnlinkItem(object item)
	{
		items.Remove(item);
	}

	public void AssignItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public int Total()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public void ChangeItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void ResetAll()
	{
		items.Clear();
	}

	public void PutItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void PlaceAt(object item, int index)
	{
		items.Insert(index, item);
	}

	public void PullItem(object item)
	{
		items.Remove(item);
	}

	public void DiscardItem(object item)
	{
		items.Remove(item);
	}

	public void StoreItemAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public int NumIndexOf(object item)
	{
		return items.IndexOf(item);
	}

	public void ExtractItem(object item)
	{
		items.Remove(item);
	}

	public void EditAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void RewriteAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public object PeekItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public int Tally()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public int IndexOfItem(object item)
	{
		return items.IndexOf(item);
	}

	public void TakeOutAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public object InspectItem(int index)
	{
		if (index > -1 && index < items.Count)
		{
			return items[index];
		}
		return null;
	}

	public void UnlinkAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public void PullAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public void ReviseAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void InjectAt(object item, int index)
	{
		items.Insert(index, item);
	}

	public int LookupIndex(object item)
	{
		return items.IndexOf(item);
	}

	public void SetSlot(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public int NumItems()
	{
		if (items == null)
		{
			return 0;
		}
		return items.Count;
	}

	public void WithdrawItem(object item)
	{
		items.Remove(item);
	}

	public bool IsMissing(object item)
	{
		if (items.Contains(item))
		{
			return false;
		}
		return true;
	}

	public void DiscardAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	public void LinkEntry(object item)
	{
		items.Add(item);
	}

	public void ChainEntry(object item)
	{
		items.Add(item);
	}

	public void SetEntry(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void FillAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void EmbedAt(object item, int index)
	{
		items.Insert(index, item);
	}

	public void EliminateItem(object item)
	{
		items.Remove(item);
	}

	public void AmendAt(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public bool NotPresent(object item)
	{
		if (items.Contains(item))
		{
			return false;
		}
		return true;
	}

	public void WipeAll()
	{
		items.Clear();
	}

	/// <summary>
	/// Starts with a new empty list, so items is non-null after this constructor.
	/// </summary>
	public ObjectList(string name)
	{
		items = new ArrayList();
	}

	public int SafeTallyOne()
	{
		if (items == null)
		{
			return 1;
		}
		return items.Count;
	}

	public object PeekSecond()
	{
		return items[1];
	}

	/// <summary>
	/// Follows the same insertion rule as InsertAt: indices 0 to Count are valid, and Count
	/// appends.
	/// </summary>
	public void SpliceAt(object item, int index)
	{
		items.Insert(index, item);
	}

	/// <summary>
	/// Reads the last element, as GetLast does, and throws the same way on an empty list.
	/// </summary>
	public object GetAtCountIndex()
	{
		return items[items.Count - 1];
	}

	public void SetCell(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void SetElementAt(int index, object value)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	/// <summary>
	/// Starts with a fresh empty list, as the string constructor does.
	/// </summary>
	public ObjectList()
	{
		items = new ArrayList();
	}

	public int SearchIndexAlt(object item)
	{
		return items.IndexOf(item);
	}

	public bool IsStored(object item)
	{
		if (items.Contains(item))
		{
			return true;
		}
		return false;
	}

	public void SetPosition(object value, int index)
	{
		if (index > -1 && index < items.Count)
		{
			items[index] = value;
		}
	}

	public void WedgeAt(object item, int index)
	{
		items.Insert(index, item);
	}

	public object GetFirstItem()
	{
		return items[0];
	}

	public object ReadSecond()
	{
		return items[1];
	}

	public void StrikeItem(object item)
	{
		items.Remove(item);
	}

	/// <summary>
	/// Performs the same guarded removal as DeleteAt; out-of-range indices are ignored.
	/// </summary>
	public void ExtractAt(int index)
	{
		if (index > -1 && index < items.Count)
		{
			items.RemoveAt(index);
		}
	}

	// Further names callers use for the element count above.
	public int Count() => ItemCount();
	public int ElementCount() => ItemCount();
	public int GetCount() => ItemCount();
	public int GetSize() => ItemCount();
	// Further names callers use for the range-checked read above.
	public object At(int index) => GetItem(index);
	public object Element(int index) => GetItem(index);
	public object ElementAt(int index) => GetItem(index);
	public object Entry(int index) => GetItem(index);
	public object Fetch(int index) => GetItem(index);
	public object Get(int index) => GetItem(index);
	public object GetAt(int index) => GetItem(index);
	public object GetElement(int index) => GetItem(index);
	public object GetElementAt(int index) => GetItem(index);
	public object ItemAt(int index) => GetItem(index);
	// Further names callers use for the first element above.
	// Further names callers use for the last element above.
	// Further names callers use for the append above.
	public void Add(object item) => AddEntry(item);
	public void AddElement(object item) => AddEntry(item);
	// Further names callers use for the removal by value above.
	public void Remove(object item) => RemoveItem(item);
	public void RemoveElement(object item) => RemoveItem(item);
	// Further names callers use for the guarded removal by index above.
	// Further names callers use for the emptying above.
	public void Clear() => ClearAll();
	public void RemoveAllElements() => ClearAll();
}
