/// <summary>
/// Sizes a tile array by kind: kinds 0 to 3 get 3, 17, 14 or 2 empty slots, and any other kind
/// leaves Tiles null. Each tile holds flags and offsets.
/// </summary>
public class TileSet
{
	public int Kind;

	public TileData[] Tiles;

	public TileSet(int kind)
	{
		this.Kind = kind;
		if (kind == 0)
		{
			Tiles = new TileData[3];
		}
		if (kind == 1)
		{
			Tiles = new TileData[17];
		}
		if (kind == 2)
		{
			Tiles = new TileData[14];
		}
		if (kind == 3)
		{
			Tiles = new TileData[2];
		}
	}
}
public class TileData
{
	public short Flags;

	public sbyte OffsetX;

	public sbyte OffsetY;

	// Further names callers use: the image id is Flags, the offsets OffsetX and OffsetY.
	public short Id { get => Flags; set => Flags = value; }
	public short ImageId { get => Flags; set => Flags = value; }
	public short SpriteId { get => Flags; set => Flags = value; }
	public short ExtraCounter { get => Flags; set => Flags = value; }
	public sbyte ExtraSpacing { get => OffsetX; set => OffsetX = value; }
	public sbyte BottomMargin { get => OffsetY; set => OffsetY = value; }
}
public class SpriteInfo
{
	public sbyte Kind;

	public int Timer;
}
