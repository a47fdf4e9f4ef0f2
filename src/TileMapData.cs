/// <summary>
/// Holds tile map data as public fields: two jagged grids, four short arrays, size, timestamp and
/// rank.
/// </summary>
public class TileMapData {
    public short Level;
    public short[][] GridRows;
    public short[][] GridColumns;
    public short[] Samples;
    public short[] Weights;
    public short[] Offsets;
    public short[] Bounds;
    public short Width;
    public short Height;
    public int Timestamp;
    public short Rank;
    }
