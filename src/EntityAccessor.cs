/// <summary>
/// Provides static store-and-fetch access to ItemInfo2 records held in one shared CacheStore. Each
/// write boxes item.Id as the key and passes it, together with the item, to one of several backend
/// methods. Each fetch boxes an int id, calls a backend method and casts the result to ItemInfo2.
/// The short-id Read helpers run one of those fetches and return only its MaxLevel or MinLevel.
/// Many differently named members call the same backend method, so they behave identically.
/// </summary>
public class EntityAccessor {
    /// <summary>
    /// The key is item.Id, boxed, so item must not be null. StoreEntity calls the same backend
    /// method and does the same thing.
    /// </summary>
    public static void SaveEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    /// <summary>
    /// If the backend returns an object that is not an ItemInfo2, the cast throws
    /// InvalidCastException. GetKeyedEntry, GetNullableEntry and GetStoredEntry make this same
    /// Get call.
    /// </summary>
    public static ItemInfo2 GetEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    /// <summary>
    /// The short id widens to int before the fetch boxes it, so the key is always a boxed int. For
    /// example, 7 is boxed as int 7, never as short 7. This result is the same as ReadRecordPrimary
    /// and ReadCachedPrimary, since all three read MaxLevel through GetRecordEntry.
    /// </summary>
    public static short ReadPrimaryValue(short id) {
        return GetRecordEntry(id).MaxLevel;
    }
    public static short ReadSecondaryValue(short id) {
        return GetRecordEntry(id).MinLevel;
    }
    public static short ReadLookupPrimary(short id) {
        return LookupEntry(id).MaxLevel;
    }
    /// <summary>
    /// FetchEntry, QueryEntry, LoadEntry and GetRecordEntry all call Get with the same
    /// boxed key, so for a given id they return the same thing.
    /// </summary>
    public static ItemInfo2 FetchEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadRecordPrimary(short id) {
        return GetRecordEntry(id).MaxLevel;
    }
    public static short ReadQueryPrimary(short id) {
        return QueryEntry(id).MaxLevel;
    }
    public static void UpdateEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    /// <summary>
    /// ReadSlotSecondary and ReadSlotValue both return GetSlotEntry(id).MinLevel. The only Slot
    /// helpers that read MaxLevel are ReadSlotPrimary and ReadSlotIndex.
    /// </summary>
    public static short ReadSlotSecondary(short id) {
        return GetSlotEntry(id).MinLevel;
    }
    public static short ReadFetchedSecondary(short id) {
        return FetchStoredEntry(id).MinLevel;
    }
    public static short ReadPositionPrimary(short id) {
        return GetPositionEntry(id).MaxLevel;
    }
    public static short ReadCachedPrimary(short id) {
        return GetRecordEntry(id).MaxLevel;
    }
    public static short ReadLoadedPrimary(short id) {
        return LoadEntry(id).MaxLevel;
    }
    /// <summary>
    /// ResolveEntry and GetPositionEntry both fetch through Get.
    /// </summary>
    public static ItemInfo2 ResolveEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static ItemInfo2 LookupEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadResolvedPrimary(short id) {
        return ResolveEntry(id).MaxLevel;
    }
    public static short ReadEntryPrimary(short id) {
        return GetEntry(id).MaxLevel;
    }
    /// <summary>
    /// RemoveEntity has the same shape as the writes: it passes both the boxed item.Id and the item
    /// itself to Put.
    /// </summary>
    public static void RemoveEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    /// <summary>
    /// OpenEntry and GetCachedEntry both fetch through Get.
    /// </summary>
    public static ItemInfo2 OpenEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    /// <summary>
    /// Every member except this constructor is static, so an instance holds no state of its own.
    /// All calls share the static backend.
    /// </summary>
    public EntityAccessor() {
    }
    public static short ReadOpenedSecondary(short id) {
        return OpenEntry(id).MinLevel;
    }
    public static short ReadStoredPrimary(short id) {
        return ReadEntry(id).MaxLevel;
    }
    public static ItemInfo2 QueryEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static ItemInfo2 FindEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadFoundSecondary(short id) {
        return FindEntry(id).MinLevel;
    }
    public static short ReadLoadedSecondary(short id) {
        return LoadEntry(id).MinLevel;
    }
    public static ItemInfo2 GetCachedEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadOpenedValue(short id) {
        return OpenEntry(id).MinLevel;
    }
    /// <summary>
    /// ReadEntry, FetchStoredEntry and GetSlotEntry all fetch through Get.
    /// </summary>
    public static ItemInfo2 ReadEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static ItemInfo2 LoadEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadStoredSecondary(short id) {
        return ReadEntry(id).MinLevel;
    }
    public static void DeleteEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static short ReadPositionSecondary(short id) {
        return GetPositionEntry(id).MinLevel;
    }
    public static short ReadFetchedValue(short id) {
        return FetchStoredEntry(id).MinLevel;
    }
    public static short ReadLoadedMain(short id) {
        return LoadEntry(id).MaxLevel;
    }
    public static short ReadNullablePrimary(short id) {
        return GetNullableEntry(id).MaxLevel;
    }
    public static short ReadSlotPrimary(short id) {
        return GetSlotEntry(id).MaxLevel;
    }
    public static short ReadSlotValue(short id) {
        return GetSlotEntry(id).MinLevel;
    }
    /// <summary>
    /// CommitEntity and PushEntity make the identical Put call.
    /// </summary>
    public static void CommitEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static ItemInfo2 FetchStoredEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static short ReadPositionValue(short id) {
        return GetPositionEntry(id).MinLevel;
    }
    public static short ReadLoadedValue(short id) {
        return LoadEntry(id).MinLevel;
    }
    public static void FlushEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static void ArchiveEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static void PersistEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static short ReadFetchedPrimary(short id) {
        return FetchStoredEntry(id).MaxLevel;
    }
    public static short ReadEntryValue(short id) {
        return GetEntry(id).MinLevel;
    }
    public static void ReleaseEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static short ReadCachedValue(short id) {
        return GetCachedEntry(id).MinLevel;
    }
    /// <summary>
    /// ReadPositionIndex returns MinLevel, the same value that ReadPositionSecondary and
    /// ReadPositionValue return.
    /// </summary>
    public static short ReadPositionIndex(short id) {
        return GetPositionEntry(id).MinLevel;
    }
    public static short ReadLoadedIndex(short id) {
        return LoadEntry(id).MinLevel;
    }
    public static short ReadFetchedIndex(short id) {
        return FetchEntry(id).MinLevel;
    }
    /// <summary>
    /// ReadResolvedIndex returns MaxLevel, the same value as ReadResolvedPrimary. It does not
    /// return MinLevel.
    /// </summary>
    public static short ReadResolvedIndex(short id) {
        return ResolveEntry(id).MaxLevel;
    }
    public static ItemInfo2 GetPositionEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    /// <summary>
    /// ReadStoredIndex returns MaxLevel through Get, the same value as ReadStoredPrimary.
    /// </summary>
    public static short ReadStoredIndex(short id) {
        return ReadEntry(id).MaxLevel;
    }
    public static ItemInfo2 GetKeyedEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static void StoreEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    public static void PushEntity(ItemInfo2 item) {
        backend.Put((object)item.Id, item);
    }
    /// <summary>
    /// ReadEntryIndex returns MaxLevel, the same value as ReadEntryPrimary.
    /// </summary>
    public static short ReadEntryIndex(short id) {
        return GetEntry(id).MaxLevel;
    }
    public static ItemInfo2 GetNullableEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static ItemInfo2 GetStoredEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    /// <summary>
    /// The shared store is created once when the type is initialized. Because the field is public
    /// and not readonly, any code can replace it, and every accessor then uses the new store.
    /// </summary>
    public static CacheStore backend = new CacheStore();
    public static CacheStore Current => backend;
    public static short ReadResolvedValue(short id) {
        return ResolveEntry(id).MinLevel;
    }
    public static ItemInfo2 GetSlotEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    public static ItemInfo2 GetRecordEntry(int id) {
        return (ItemInfo2)backend.Get((object)id);
    }
    /// <summary>
    /// ReadSlotIndex returns GetSlotEntry(id).MaxLevel, the same value as ReadSlotPrimary.
    /// </summary>
    public static short ReadSlotIndex(short id) {
        return GetSlotEntry(id).MaxLevel;
    }
}
