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
    public int MIMLNGCPNMB() { return NextInt(); }
    public int KLCKEDECGIM() { return NextInt(); }
    public int PBEIMFKONJL() { return NextInt(); }
    public int KKBJLLIIDPN() { return NextInt(); }
    public int HHMPDMJOADL(int limit) { return Next(limit); }
    public int EAFPGCAMCAD(int limit) { return Next(limit); }
    public int EPIKNCNCFDG(int limit) { return Next(limit); }
    public int EMCFHLCBNEJ(int limit) { return Next(limit); }
    public int MLCDDDAJPIJ(int limit) { return Next(limit); }
    public int DGNGIEHNGAG(int limit) { return Next(limit); }
    public int HLELDHABDFD(int limit) { return Next(limit); }
}
