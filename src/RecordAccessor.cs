/// <summary>
/// Wraps one shared static CacheStore, Table, in static fetch and store methods for BeanTreePanel
/// objects keyed by rank. Every fetch boxes a short rank to object, passes it to one of Table's
/// lookup methods and casts the result back to BeanTreePanel. Every store boxes panel.Rank and
/// passes it, with the panel, to one of Table's two-argument methods. Several methods make the
/// identical Table call, so they are interchangeable. No method keeps state of its own; everything
/// lives in Table.
/// </summary>
public class RecordAccessor {
    /// <summary>
    /// The short is boxed before the call, so Table always receives an object key. A null result
    /// passes through the cast as null, while a non-null result of another type makes the cast
    /// throw InvalidCastException.
    /// </summary>
    public static BeanTreePanel FetchRecord01(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    /// <summary>
    /// FetchRecord02, FetchRecord03 and FetchRecord15 all pass the same boxed key to Get,
    /// so for the same rank and the same Table they make the identical call.
    /// </summary>
    public static BeanTreePanel FetchRecord02(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord03(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    /// <summary>
    /// Reads panel.Rank before calling Table, so a null panel throws NullReferenceException and
    /// Table is never reached. The rank is boxed as the key and the panel itself is the value.
    /// </summary>
    public static void StoreRecord01(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord04(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord05(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    /// <summary>
    /// StoreRecord02, StoreRecord05 and StoreRecord21 all pass the same key and panel to
    /// Put, so they are interchangeable.
    /// </summary>
    public static void StoreRecord02(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord06(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord07(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord03(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// Every member is static, so an instance created here holds nothing and all callers still
    /// share Table.
    /// </summary>
    public RecordAccessor() {
    }
    public static void StoreRecord04(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// FetchRecord08, FetchRecord09 and FetchRecord10 make the identical Get call.
    /// </summary>
    public static BeanTreePanel FetchRecord08(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord09(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord05(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord06(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// StoreRecord07, 08, 09, 15 and 16 all send the same argument pair to Put.
    /// </summary>
    public static void StoreRecord07(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord10(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord08(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord11(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord12(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord13(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord14(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord15(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord16(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord09(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// The single cache behind every method in this class, created once during static
    /// initialization. It is a public static field, so any code can reassign it. After that, every
    /// fetch and store here uses the new CacheStore, and whatever the old one held is no longer
    /// reached through these methods.
    /// </summary>
    public static CacheStore Table = new CacheStore();
    public static void StoreRecord10(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord11(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord12(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord13(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord14(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord17(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord15(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord18(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord16(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord19(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord20(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord21(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord22(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord17(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord18(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord23(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord24(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord25(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    /// <summary>
    /// StoreRecord19 is the only method that calls Put. Like every store, it keys by the
    /// panel's own Rank, so a caller cannot file a panel under a different rank.
    /// </summary>
    public static void StoreRecord19(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord26(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord27(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord28(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord29(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord30(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord31(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static BeanTreePanel FetchRecord32(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord20(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord21(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord33(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    /// <summary>
    /// StoreRecord10 and StoreRecord22 both call Put, and StoreRecord11 and StoreRecord23
    /// both call Put, with the same key and panel.
    /// </summary>
    public static void StoreRecord22(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static BeanTreePanel FetchRecord34(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
    public static void StoreRecord23(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// StoreRecord14, StoreRecord24 and StoreRecord25 all call Put with the same key and
    /// panel.
    /// </summary>
    public static void StoreRecord24(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    public static void StoreRecord25(BeanTreePanel panel) {
        Table.Put((object)panel.Rank, panel);
    }
    /// <summary>
    /// FetchRecord20 and FetchRecord35 both call Get. As with every fetch, any short rank,
    /// negatives included, is boxed and passed on without a range check.
    /// </summary>
    public static BeanTreePanel FetchRecord35(short rank) {
        return (BeanTreePanel)Table.Get((object)rank);
    }
}
