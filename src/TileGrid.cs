/*
 * Draws one tile of a single-column strip from a PixelImage through a UiPainter. A constructor
 * fixes tile size and count from a column and row split, from a given tile size, or from entries
 * looked up by registry index in Entity2. Each draw method caps the index at TileCount, turns it
 * into a source y of index times TileHeight, swaps that y for a fallback when it falls outside a
 * bound, and passes the rectangle to RenderTexture, RenderTextureAt or RenderTextureMasked.
 * Methods differ only in bounds, fallback, painter call and a source x of 0 or 1. All exceptions
 * are swallowed, so a failed draw paints nothing.
 */
using UnityEngine;

using System; 

public class TileGrid
{
	/// <summary>
	/// Every draw reads a TileWidth by TileHeight rectangle from Source.
	/// </summary>
	public int TileWidth;
	public int TileHeight;
	/// <summary>
	/// The upper cap for every incoming index; only the upper end is capped, so a negative index
	/// reaches the offset check unchanged.
	/// </summary>
	public int TileCount;
	/// <summary>
	/// When null, every draw method returns without painting, which is what a null image or an
	/// unresolved registry index leaves behind.
	/// </summary>
	public PixelImage Source;
	/// <summary>
	/// Keeps y within 1 to TileCount*TileHeight, else uses TileCount*TileHeight; with TileHeight 16
	/// and TileCount 4, index 2 reads y 32 and index 0 fails the below-1 test and reads y 64.
	/// </summary>
	public void CopyTilesPrimaryFromStart(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Same bounds as CopyTilesPrimaryFromStart, but the fallback is the last row: with TileHeight
	/// 16 and TileCount 4, index 0 draws from y 48.
	/// </summary>
	public void FillTilesPrimaryFromStart(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureAt(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset, so index 0 draws y 0 and a capped index of
	/// TileCount falls back to the last row; masked draw from source x 1.
	/// </summary>
	public void ScanTilesSecondaryFromStart(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Same as ScanTilesSecondaryFromStart except the lower bound is 1, so index 0 also falls back
	/// to the last row.
	/// </summary>
	public void ScanTilesSecondaryBounded(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 1)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Accepts y from 0 up to TileCount*TileHeight, so only a negative index is redirected, to the
	/// last row.
	/// </summary>
	public void CopyTilesPrimaryNoFloor(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Same bounds and last-row fallback as FillTilesPrimaryFromStart, painted with RenderTexture
	/// instead.
	/// </summary>
	public void CopyTilesPrimaryAlt(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Offsets outside 1 to TileCount*TileHeight, index 0 among them, become TileCount*TileHeight;
	/// masked draw from source x 1.
	/// </summary>
	public void ScanTilesSecondaryFull(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureMasked(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Set only by the grid constructor; the other constructors leave both at 0.
	/// </summary>
	public int Columns;
	public int Rows;
	/// <summary>
	/// Stays -1 unless the registry constructor ran.
	/// </summary>
	public int RegistryIndex = -1;
	/// <summary>
	/// A null image leaves every field at its default, so Source stays null and draws do nothing.
	/// </summary>
	public TileGrid(PixelImage image, int columns, int rows, int skipped)
	{
		if(image!=null)
		{
			Source = image;
			Columns = columns;
			Rows = rows;
			// Integer division drops leftover pixels: a 64 by 96 image split 2 by 3 gives 32 by 32
			// tiles, and 6 minus skipped tiles; zero columns or rows throws DivideByZeroException.
			TileWidth = Source.ScaledWidthAlt()/columns;
			TileHeight = Source.ScaledHeight()/rows;
			TileCount = columns*rows-skipped;
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset and otherwise uses the last row; RenderTexture
	/// from source x 0.
	/// </summary>
	public void CopyTilesPrimaryTail(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Treats the image as one column: a 100 pixel high image with 16 pixel tiles gives 6 tiles,
	/// and a sheet shorter than one tile still counts as 1. A tileHeight of 0 throws.
	/// </summary>
	public TileGrid(PixelImage image, int tileWidth, int tileHeight)
	{
		if(image!=null)
		{
			Source = image;
			TileWidth = tileWidth;
			TileHeight = tileHeight;
			TileCount = image.ScaledHeight()/tileHeight;
			if(TileCount<1)
			{
				TileCount = 1;
			}
		}
	}
	/// <summary>
	/// Offsets outside 1 to TileCount*TileHeight become TileCount*TileHeight; RenderTextureAt from
	/// source x 1.
	/// </summary>
	public void FillTilesSecondaryFull(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureAt(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Same as FillTilesSecondaryFull but from source x 0.
	/// </summary>
	public void FillTilesPrimaryFull(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureAt(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to TileCount*TileHeight, else the last row; masked draw from source x 1.
	/// </summary>
	public void ScanTilesPrimaryHead(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset, else the last row; masked draw from source x 0.
	/// </summary>
	public void ScanTilesPrimaryTail(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 1 to the last row's offset, else TileCount*TileHeight, so index 0 and a
	/// capped index of TileCount end at the same y.
	/// </summary>
	public void ScanTilesPrimaryMixed(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// RegistryIndex is stored even if Entity2.GetRegistryImage returns null, in which case Source stays
	/// null and the sizes stay 0.
	/// </summary>
	public TileGrid(int registryIndex)
	{
		RegistryIndex = registryIndex;
		PixelImage a = Entity2.GetRegistryImage(registryIndex);
		if(a!=null)
		{
			Source = a;
			TileWidth = Entity2.ImageTileSizes[registryIndex][0];
			// Entry 0 is tile width, entry 1 over entry 2 is tile height and entry 2 is the count;
			// entries 24, 96 and 4 give four stacked 24 by 24 tiles.
			TileHeight = Entity2.ImageTileSizes[registryIndex][1]/Entity2.ImageTileSizes[registryIndex][2];
			TileCount = Entity2.ImageTileSizes[registryIndex][2];
		}
	}
	/// <summary>
	/// Keeps y within 1 to TileCount*TileHeight, else the last row; RenderTextureAt from source x
	/// 0.
	/// </summary>
	public void FillTilesPrimaryTail(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureAt(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to TileCount*TileHeight, else the last row; masked draw from source x 0.
	/// </summary>
	public void ScanTilesPrimaryNoLow(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset, else TileCount*TileHeight; masked draw from
	/// source x 0.
	/// </summary>
	public void ScanTilesPrimaryEdge(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Both bound and fallback are TileCount*TileHeight, so only a negative index changes, to that
	/// offset; RenderTexture from source x 0.
	/// </summary>
	public void CopyTilesPrimaryLast(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 0)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Offsets outside 1 to TileCount*TileHeight become TileCount*TileHeight; masked draw from
	/// source x 0.
	/// </summary>
	public void ScanTilesPrimaryOpen(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Offsets outside 1 to TileCount*TileHeight become the last row; masked draw from source x 0.
	/// </summary>
	public void ScanTilesPrimaryRange(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTextureMasked(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Offsets outside 1 to TileCount*TileHeight become TileCount*TileHeight; RenderTexture from
	/// source x 1.
	/// </summary>
	public void CopyTilesSecondaryFull(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTexture(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset, else TileCount*TileHeight; RenderTextureAt from
	/// source x 0.
	/// </summary>
	public void FillTilesPrimaryWide(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTextureAt(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Same rule as CopyTilesPrimaryLast: only a negative index changes, to TileCount*TileHeight.
	/// </summary>
	public void CopyTilesPrimaryWide(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-0) || i < 0)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 1 to the last row's offset, else TileCount*TileHeight; RenderTexture from
	/// source x 0.
	/// </summary>
	public void CopyTilesPrimaryInner(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 1)
				{
					i = TileHeight*(TileCount-0);
				}
				painter.RenderTexture(Source, 0, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
	/// <summary>
	/// Keeps y within 0 to the last row's offset, else the last row; RenderTexture from source x 1.
	/// </summary>
	public void CopyTilesSecondaryTail(int index, int x, int y, int transform, int anchor, UiPainter painter)
	{
		try
		{
			if(Source!=null)
			{
				if(index>TileCount)
				{
					index = TileCount;
				}
				int i = index*TileHeight;
				if(i > TileHeight*(TileCount-1) || i < 0)
				{
					i = TileHeight*(TileCount-1);
				}
				painter.RenderTexture(Source, 1, i, TileWidth, TileHeight, transform, x, y, anchor);
			}
		}
		catch(System.Exception)
		{
		}
	}
}
