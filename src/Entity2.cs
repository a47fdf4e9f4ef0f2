/*
 * An entity of the SceneLayers lists: the layer passes update it (IAFFHMGCEJI, LNIKKLJLFBL,
 * AHKANEKHIBF) and paint it (KIFAFNNINJI, DFPBBCIADPH, DGLCCCDLCLG), and drop it once its
 * MarkedForRemoval (removed) flag is set. The hooks do nothing here; an entity that moves or draws
 * overrides them. ImageTileSizes holds the tile sizes of the image registry TileGrid reads
 * ({ width, height, tile count } per index); nothing registers images, so GetRegistryImage finds none.
 */
public class Entity2
{
	public bool MarkedForRemoval;

	public static int[][] ImageTileSizes = new int[0][];

	public static PixelImage GetRegistryImage(int index)
	{
		return null;
	}

	public virtual void IAFFHMGCEJI()
	{
	}

	public virtual void LNIKKLJLFBL()
	{
	}

	public virtual void AHKANEKHIBF()
	{
	}

	public virtual void KIFAFNNINJI(UiPainter painter)
	{
	}

	public virtual void DFPBBCIADPH(UiPainter painter)
	{
	}

	public virtual void DGLCCCDLCLG(UiPainter painter)
	{
	}
}
