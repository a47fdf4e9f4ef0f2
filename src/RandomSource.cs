/*
 * A System.Random that also answers the game's own calls. The members with a limit return a value
 * from 0 up to but not including the limit (0 for a limit of 0; a negative limit throws), and the
 * members without one return any int, negative ones included, which is why the callers that take a
 * remainder of it may get a negative result.
 */
using System;

public class RandomSource : Random
{
    public int NextInt() { return Next(int.MinValue, int.MaxValue); }
    public int NextInt(int limit) { return Next(limit); }
    public int DBDLELNJDDG() { return NextInt(); }
    public int DBDLELNJDDG(int limit) { return Next(limit); }
}
