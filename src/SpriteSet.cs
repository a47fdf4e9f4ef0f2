/*
 * Wraps raw signed-byte buffers in a SignedByteReader and hands them to per-format parsers, or
 * loads a packaged asset and parses its reader. Lookups search Frames by id, and drawing renders
 * each piece of one entry in Layers from Image, offset from the given point.
 */
using System;

public partial class SpriteSet
{
	public Counters[] Frames;
	public SampleData[] Layers;
	public short[] Sequence;
	public PixelImage Image;
	public int Width;
	public int Height;
	public int Version;
	public int Reserved;

	public void DrawLayer3(UiPainter painter, int layerIndex, int x, int y, int flip, int state) => DrawLayer(painter, layerIndex, x, y, flip, state);
	public void DrawLayerSwapped(UiPainter painter, int layerIndex, int x, int y, int flip, int state) => DrawLayer(painter, layerIndex, x, y, flip, state);
	public void KBGKPILGMHH(UiPainter painter, int layerIndex, int x, int y, int flip, int state) => DrawBackLayer(painter, layerIndex, x, y, flip, state);
	public void LoadCompactFile2(string path) => LoadCompactFile(path);
	public void LoadFile(string path) => LoadFromFile(path);

	public void LoadFromBytes3(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		ReadMapStream(reader, mode);
	}

	/// <summary>
	/// Linear scan that returns the first frame whose Total equals id, or null when none matches.
	/// </summary>
	public Counters FindFrame(sbyte id)
	{
		for (int i = 0; i < Frames.Length; i++)
		{
			if (Frames[i].Total == id)
			{
				return Frames[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the stored array reference, not a copy.
	/// </summary>
	public short[] GetCodes()
	{
		return Sequence;
	}

	public void DrawLayer2(UiPainter painter, int layerIndex, int x, int y, int transform, int anchor)
	{
		// With no layers nothing is drawn, but layerIndex itself is not range-checked.
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		SampleData sampleData = Layers[layerIndex];
		// Starts at 1, so entry 0 is never drawn; RightSamples and SignedSamples must be at least
		// as long as LeftSamples.
		for (int i = 1; i < sampleData.LeftSamples.Length; i++)
		{
			Counters frame = FindFrameStrict(sampleData.SignedSamples[i]);
			// An unknown id leaves frame null, the member access throws, and the catch skips only
			// that piece.
			try
			{
				// Cases 1 and 2 subtract the left sample, mirroring pieces about x; a transform
				// outside -1 to 2 draws nothing.
				switch (transform)
				{
				case -1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + sampleData.LeftSamples[i], y + sampleData.RightSamples[i], 0);
					break;
				case 0:
					// GameState.LayerOffsetY is subtracted only when anchor is 2, 3 or 4;
					// otherwise there is no vertical shift.
					painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x + sampleData.LeftSamples[i], y + sampleData.RightSamples[i] - ((anchor >= 5 || anchor <= 1) ? 0 : GameState.LayerOffsetY), 1);
					break;
				case 1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 2, x - sampleData.LeftSamples[i], y + sampleData.RightSamples[i] - ((anchor >= 2 || anchor <= 1) ? 1 : GameState.LayerOffsetY), RecordKeys.FlagMaskThree);
					break;
				case 2:
					// Anchors 1 to 6 subtract GameState.LayerOffsetY; any other anchor shifts the
					// piece up by 1.
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x - sampleData.LeftSamples[i], y + sampleData.RightSamples[i] - ((anchor >= 7 || anchor <= 0) ? 1 : GameState.LayerOffsetY), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (Exception)
			{
			}
		}
	}

	public void LoadFromBytesFlagged(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		ReadVersionWithFlag(reader, mode);
	}

	public Counters FindFrameStrict(sbyte id)
	{
		for (int i = 0; i < Frames.Length; i++)
		{
			if (Frames[i].Total == id)
			{
				return Frames[i];
			}
		}
		return null;
	}

	public short[] GetCodesAlternate()
	{
		return Sequence;
	}

	public void LoadFromFile2(string path)
	{
		ResourceLoader resourceLoader = null;
		try
		{
			// If loading throws, the method returns without parsing, and the earlier sheet data
			// stays as it was.
			resourceLoader = SafeAssetLoader.TryLoadAsset14(path);
		}
		catch (Exception)
		{
			return;
		}
		ParseVariantA(resourceLoader.Reader);
	}

	public void LoadFromBytesAlternate(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		ReadVersionWithFlag(reader, mode);
	}
}
