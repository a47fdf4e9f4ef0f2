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
    public object CBGEDAJNMJG(object key) { return table[key]; }
    public object CJAMIAOPNCP(object key) { return table[key]; }
    public object LNPLOFLNFHB(object key) { return table[key]; }
    public object EJEBINPEOLH(object key) { return table[key]; }
    public object KNIJFCNDOOI(object key) { return table[key]; }
    public object HEMLFHMCADM(object key) { return table[key]; }
    public object OABKKAAOGDE(object key) { return table[key]; }
    public object BHCCODANPPK(object key) { return table[key]; }
    public object FNHKLHHPKAN(object key) { return table[key]; }
    public object OLKGOCPGNFE(object key) { return table[key]; }
    public void Put(object key, object value) { table[key] = value; }
    public void Add(object key, object value) { table[key] = value; }
    public void Store(object key, object value) { table[key] = value; }
    public void Insert(object key, object value) { table[key] = value; }
    public void Set(object key, object value) { table[key] = value; }
    public void LLDCGJPFIHO(object key, object value) { table[key] = value; }
    public void DACHGPDDJMD(object key, object value) { table[key] = value; }
    public void CNIDBIGFPIP(object key, object value) { table[key] = value; }
    public void GNFJLCNOCKI(object key, object value) { table[key] = value; }
    public void IENBALGAIBA(object key, object value) { table[key] = value; }
    public void DMNDKILJLEF(object key, object value) { table[key] = value; }
    public void HCCDDDLGKFF(object key, object value) { table[key] = value; }
    public void KBMMCAPENKE(object key, object value) { table[key] = value; }
    public void IGACJKNLGAN(object key, object value) { table[key] = value; }
    public void LEPAGOIBPCD(object key, object value) { table[key] = value; }
    public void BGCGALJDOIH(object key, object value) { table[key] = value; }
    public void EAECAAGOMMB(object key, object value) { table[key] = value; }
    public void MCPINIAGGIC(object key, object value) { table[key] = value; }
    public bool ContainsKey(object key) { return table.ContainsKey(key); }
    public bool HasKey(object key) { return table.ContainsKey(key); }
    public bool FBDACBCJHFN(object key) { return table.ContainsKey(key); }
    public void LCHFPEPILIB(object key) { table.Remove(key); }
    public void ABMCPBELONC() { table.Clear(); }
    public void Clear() { table.Clear(); }
    public void ClearEntities() { table.Clear(); }
    public IDictionaryEnumerator HGBPNOLNMLN() { return table.GetEnumerator(); }
}
