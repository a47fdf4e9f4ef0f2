/*
 * Describes one spawned object: its tile set from the shared TileSets table, column, flags and
 * duration, cut to whole seconds (2500 ms becomes 2).
 */
using System;
public class ObjectSpawn
{
    public static RecordData[] TileSets;
    public static sbyte DefaultKind;
    public int Column;
    public int DurationSeconds;
    public short Flags;
    public RecordData TileSetRef;
    public static sbyte Revision = 1;
    public ObjectSpawn(sbyte tileSetIndex, int column, int durationMs,
short flags)
    {
        TileSetRef = TileSets[tileSetIndex];
        this.Column = column;
        this.DurationSeconds = durationMs / 1000;
        this.Flags = flags;
    }
}
