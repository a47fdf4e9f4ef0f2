/*
 * A keyed cache over one Hashtable. Keys are compared as the Hashtable compares them, so a boxed
 * short and a boxed int of the same number are different keys. Reading a missing key gives null.
 * Every store replaces what the key held, so the differently named getters and setters that the
 * callers use are interchangeable.
 */
using System.Collections;

public class CacheStore
{
    private Hashtable table = new Hashtable();

    public object Get(object key) { return table[key]; }
    public void Put(object key, object value) { table[key] = value; }
    public void Add(object key, object value) { table[key] = value; }
    public void Store(object key, object value) { table[key] = value; }
    public void Insert(object key, object value) { table[key] = value; }
    public void Set(object key, object value) { table[key] = value; }
    public bool ContainsKey(object key) { return table.ContainsKey(key); }
    public bool HasKey(object key) { return table.ContainsKey(key); }
    public void RemoveKey(object key) { table.Remove(key); }
    public void Clear() { table.Clear(); }
    public void ClearEntities() { table.Clear(); }
    public IDictionaryEnumerator GetEntryEnumerator() { return table.GetEnumerator(); }
}
