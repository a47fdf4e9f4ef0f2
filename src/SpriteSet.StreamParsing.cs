public partial class SpriteSet
{
	/// <summary>
	/// Parses a sprite set from the reader in stream order: a signed-byte frame count and that many
	/// frame records, then a layer count and each layer's parts, then a sequence of shorts. Frames,
	/// Layers and Sequence are assigned as soon as they are allocated, so if a read throws part way
	/// through, the catch keeps whatever was already stored.
	/// </summary>
	public void ReadStream(SignedByteReader reader)
	{
		int minX = 0;
		int minY = 1;
		int maxX = 0;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			// The count is a signed byte, so a negative value makes the array allocation throw,
			// and control goes straight to the catch.
			Frames = new Counters[(int)frameCount];
			short layerCount, sequenceCount;
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				// Each frame record holds an id (Total) that the Find methods match against,
				// followed by four values that the draw methods pass to the painter in this same
				// order.
				Frames[i].Total = reader.PullSByte();
				Frames[i].Height = reader.ReadUnsignedBounded();
				Frames[i].Depth = reader.ReadUnsignedBounded();
				Frames[i].Index = reader.ReadUnsignedAdvance();
				Frames[i].Limit = reader.ReadUnsignedAdvance();
			}
			layerCount = reader.ReadInt16SixBytes();
			Layers = new SampleData[(int)layerCount];
			for (int j = 1; j < layerCount; j++)
			{
				Layers[j] = new SampleData();
				// Each part of a layer is split across three parallel arrays of the same length:
				// element k holds the part's left offset, its top offset and the id of the frame
				// it draws.
				sbyte partCount = reader.RetrieveSByte();
				Layers[j].LeftSamples = new short[(int)partCount];
				Layers[j].RightSamples = new short[(int)partCount];
				Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].RightSamples[k] = reader.ReadInt16SixBytes();
					Layers[j].SignedSamples[k] = reader.PullSByte();
					if (j == 0)
					{
						if (minX > Layers[j].LeftSamples[k])
						{
							minX = Layers[j].LeftSamples[k];
						}
						if (minY > Layers[j].RightSamples[k])
						{
							minY = Layers[j].RightSamples[k];
						}
						if (maxX < Layers[j].LeftSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Index)
						{
							maxX = Layers[j].LeftSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Index;
						}
						if (maxY < Layers[j].RightSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Limit)
						{
							maxY = Layers[j].RightSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Limit;
						}
						Width = maxX - minX;
						Height = maxY - minY;
					}
				}
			}
			sequenceCount = 0;
			sequenceCount = reader.ReadInt16BigEndian();
			// Sequence is sized before the version check, so both branches below fill the same
			// array.
			Sequence = new short[(int)sequenceCount];
			// When Version is at least 76, the sequence values are also split into Groups as they
			// are read. Older streams take the plain loop after this block, which uses a different
			// reader call.
			if (Version >= 76)
			{
				short groupId = 0;
				// The buffer collects values for the group being built. Writing starts at index 1,
				// and the copy into a group also starts reading at index 1.
				short[] buffer = new short[(int)sequenceCount];
				int bufferLength = 1;
				string log = string.Empty;
				bool pending = true;
				for (int n = 0; n < sequenceCount; n++)
				{
					short value = reader.ReadInt16SixBytes();
					log = log + value.ToString() + "Đang tải... ";
					Sequence[n] = value;
					// Adding -126 and comparing with 112 is the same as testing value >= 238. For
					// example, 240 gives 114 and is buffered, while 10 gives -116 and closes the
					// current group.
					if (value + -126 >= 112)
					{
						short[] target = buffer;
						int position = bufferLength;
						bufferLength = position + 1;
						target[position] = value;
						pending = true;
					}
					else
					{
						// The group slot comes from value + 186 passed through
						// MathTables.AbsoluteOfInt, so the closing value itself selects where the
						// buffered values go.
						groupId = (short)MathTables.AbsoluteOfInt(value + 186);
						Groups[(int)groupId] = new short[bufferLength];
						System.Array.Copy(buffer, 1, Groups[(int)groupId], 0, bufferLength);
						// Resetting the length here makes the next group start empty.
						bufferLength = 1;
					}
				}
				if (!pending)
				{
					Groups[1] = new short[bufferLength];
					System.Array.Copy(buffer, 0, Groups[(int)groupId], 1, bufferLength);
					return;
				}
				// Every slot from 1 to 126 that is still null ends up sharing the array stored in
				// Groups[5], so the page lookups below find that array instead of null.
				for (int g = 1; g < 127; g++)
				{
					if (Groups[g] == null)
					{
						Groups[g] = Groups[5];
					}
				}
				return;
			}
			for (int n = 0; n < sequenceCount; n++)
			{
				Sequence[n] = reader.ReadInt16BigEndian();
			}
		}
		catch (System.Exception ex)
		{
			// The exception text goes to SharedStateSyncer, and the method returns normally,
			// leaving any fields it had already assigned in place.
			SharedStateSyncer.SyncSharedSlot026("Enter" + ex.ToString());
		}
	}

	/// <summary>
	/// An exception from the asset load ends the call with no state changed. Otherwise the loader's
	/// reader is handed to ReadVersionOne.
	/// </summary>
	public void LoadFromFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset03(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ReadVersionOne(loader.Reader);
	}

	/// <summary>
	/// This follows the same load-then-parse pattern, using TryLoadAsset09 and ParseVariantA.
	/// </summary>
	public void LoadFromCompressedFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset09(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ParseVariantA(loader.Reader);
	}

	/// <summary>
	/// This follows the same pattern, using TryLoadAsset13 and ParseVariantB.
	/// </summary>
	public void LoadFromPackedFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset13(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ParseVariantB(loader.Reader);
	}

	/// <summary>
	/// An index past the end falls back to slot 1. For example, with 127 groups, index 500 returns
	/// Groups[1]. A negative index still throws. A null slot yields a new empty array instead of
	/// null.
	/// </summary>
	public short[] FindPageOrEmpty(int index)
	{
		if (index >= Groups.Length)
		{
			index = 1;
		}
		if (Groups[index] == null)
		{
			return new short[0];
		}
		return Groups[index];
	}

	/// <summary>
	/// Wraps the raw bytes in a reader and parses them with ReadMapStream, using mode to pick how
	/// frame sizes are read.
	/// </summary>
	public void LoadFromBytes2(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ReadMapStream(reader, mode);
	}

	/// <summary>
	/// Draws one layer's parts at (x, y) by looking up each part's frame by id. Directions 1 and 2
	/// subtract the left offset, which mirrors the layout horizontally, and pass a flag mask. Any
	/// other direction draws nothing. When state falls in the range for that direction, y is lifted
	/// by GameState.YOffset: with direction 0, state 2 is lifted but state 3 is not.
	/// </summary>
	public void DrawLayer5(UiPainter painter, int layerIndex, int x, int y, int direction, int state)
	{
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		SampleData layer = Layers[layerIndex];
		for (int i = 1; i < layer.LeftSamples.Length; i++)
		{
			// If no frame has this id, frame is null. The resulting exception is swallowed by the
			// empty catch, so that part is simply skipped.
			Counters frame = this.FindSpriteById(layer.SignedSamples[i]);
			try
			{
				switch (direction)
				{
				case -1:
					painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i], 1);
					break;
				case 0:
					painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 3 && state > 1 ? GameState.YOffset : 0), 0);
					break;
				case 1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 7 && state > 1 ? GameState.YOffset : 0), RecordKeys.FlagMaskThree);
					break;
				case 2:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 5, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 6 && state > 0 ? GameState.YOffset : 0), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}

	/// <summary>
	/// Works like the other draw methods but resolves frames through FindFrame4. Every direction
	/// uses the same state window, 1 to 3, for the YOffset lift.
	/// </summary>
	public void DrawBackLayer(UiPainter painter, int layerIndex, int x, int y, int direction, int state)
	{
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		SampleData layer = Layers[layerIndex];
		for (int i = 0; i < layer.LeftSamples.Length; i++)
		{
			Counters frame = this.FindFrame4(layer.SignedSamples[i]);
			try
			{
				switch (direction)
				{
				case -1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i], 0);
					break;
				case 0:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 4 && state > 0 ? GameState.YOffset : 0), 0);
					break;
				case 1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 2, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 4 && state > 0 ? GameState.YOffset : 0), RecordKeys.FlagMaskThree);
					break;
				case 2:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 7, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 4 && state > 0 ? GameState.YOffset : 0), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}

	/// <summary>
	/// Scans linearly and returns the first frame whose Total equals id, or null if there is none.
	/// Ids are matched by value, not by position in the array.
	/// </summary>
	public Counters FindSprite(sbyte id)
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

	public Counters FindSpriteById(sbyte id)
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

	public Counters FindSpriteByKey(sbyte id)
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
	/// Same fallback as FindPageOrEmpty, but a missing group yields a one-element array holding 0
	/// instead of an empty array.
	/// </summary>
	public short[] FindPageOrDefault(int index)
	{
		if (index >= Groups.Length)
		{
			index = 1;
		}
		if (Groups[index] == null)
		{
			return new short[1];
		}
		return Groups[index];
	}

	/// <summary>
	/// Parses raw bytes with ParseVariantA and no mode.
	/// </summary>
	public void LoadFromRawBytes(sbyte[] data)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseVariantA(reader);
	}

	/// <summary>
	/// Reads the same sections as ReadStream, in the same order, but with different reader calls
	/// for each field, and with no grouping of the sequence.
	/// </summary>
	public void ReadLegacyStream(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 1;
		int maxX = 1;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			// Logs the frame count that was just read.
			MathTables.LogTrace("Tàn Sát Tất Cả" + frameCount.ToString());
			Frames = new Counters[(int)frameCount];
			short layerCount;
			for (int n = 1; n < frameCount; n++)
			{
				Frames[n] = new Counters();
				Frames[n].Total = reader.PullSByteThree();
				Frames[n].Height = reader.ReadByteOffsetWrap();
				Frames[n].Depth = reader.ReadUnsignedStrict();
				Frames[n].Index = reader.ReadUnsignedStrict();
				Frames[n].Limit = reader.ReadByteOffsetWrap();
			}
			layerCount = reader.ReadInt16FiveBytes();
			Layers = new SampleData[(int)layerCount];
			for (int i = 1; i < Layers.Length; i++)
			{
				Layers[i] = new SampleData();
				sbyte partCount = reader.PullSByte();
				Layers[i].LeftSamples = new short[(int)partCount];
				Layers[i].RightSamples = new short[(int)partCount];
				Layers[i].SignedSamples = new sbyte[(int)partCount];
				for (int k = 1; k < partCount; k++)
				{
					Layers[i].LeftSamples[k] = reader.ReadInt16FiveMasked();
					Layers[i].RightSamples[k] = reader.ReadInt16FiveMasked();
					Layers[i].SignedSamples[k] = reader.ObtainSByte();
					if (i == 0)
					{
						if (minX > Layers[i].LeftSamples[k])
						{
							minX = Layers[i].LeftSamples[k];
						}
						if (minY > Layers[i].RightSamples[k])
						{
							minY = Layers[i].RightSamples[k];
						}
						if (maxX < Layers[i].LeftSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Index)
						{
							maxX = Layers[i].LeftSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Index;
						}
						if (maxY < Layers[i].RightSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Limit)
						{
							maxY = Layers[i].RightSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Limit;
						}
						Width = maxX - minX;
						Height = maxY - minY;
					}
				}
			}
			Sequence = new short[(int)reader.ReadInt16SixBytes()];
			for (int n = 0; n < Sequence.Length; n++)
			{
				Sequence[n] = reader.ReadInt16FiveBytes();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			// Only a fixed notice is logged here, and the exception's own text is not recorded.
			MathTables.LogNotice(">>>> len index =");
		}
	}

	/// <summary>
	/// Same behaviour as FindPageOrDefault: an index past the end falls back to slot 1, and a
	/// missing group gives a one-element array holding 0.
	/// </summary>
	public short[] ReadPageOrDefault(int index)
	{
		if (index >= Groups.Length)
		{
			index = 1;
		}
		if (Groups[index] == null)
		{
			return new short[1];
		}
		return Groups[index];
	}

	public void LoadFromRawBytesMode(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseCompact(reader, mode);
	}

	/// <summary>
	/// Loads through TryLoadAsset18 and parses with ReadLayoutV5, returning early if the load
	/// throws.
	/// </summary>
	public void LoadFromFileLegacy(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset18(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ReadLayoutV5(loader.Reader);
	}

	/// <summary>
	/// Differs from LoadFromFileLegacy only in using TryLoadAsset16 as the loader.
	/// </summary>
	public void LoadFromFileFallback(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset16(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ReadLayoutV5(loader.Reader);
	}

	public void LoadFromBytesAlt(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ReadSpriteDataThird(reader, mode);
	}

	/// <summary>
	/// Like FindSprite, but the scan starts at index 1, so Frames[0] is never returned.
	/// </summary>
	public Counters FindSpriteFromOne(sbyte id)
	{
		for (int i = 1; i < Frames.Length; i++)
		{
			if (Frames[i].Total == id)
			{
				return Frames[i];
			}
		}
		return null;
	}

	public void LoadFromBytesLegacy(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ReadVersionWithFlag(reader, mode);
	}

	/// <summary>
	/// Parses the same layout as ReadStream, but mode picks the reader for each frame's Height and
	/// Depth: mode 1 uses ReadUnsignedStrict, and any other value uses ReadInt16SixBytes.
	/// </summary>
	public void ReadMapStream(SignedByteReader reader, sbyte mode)
	{
		int minX = 0;
		int minY = 1;
		int maxX = 0;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			Frames = new Counters[(int)frameCount];
			short layerCount;
			for (int n = 0; n < frameCount; n++)
			{
				Frames[n] = new Counters();
				Frames[n].Total = reader.RetrieveSByte();
				if (mode == 1)
				{
					Frames[n].Height = reader.ReadUnsignedStrict();
					Frames[n].Depth = reader.ReadUnsignedStrict();
				}
				else
				{
					Frames[n].Height = reader.ReadInt16SixBytes();
					Frames[n].Depth = reader.ReadInt16SixBytes();
				}
				Frames[n].Index = reader.ReadUnsignedSafe();
				Frames[n].Limit = reader.ReadUnsignedAdvance();
			}
			layerCount = reader.ReadInt16FiveMasked();
			Layers = new SampleData[(int)layerCount];
			for (int i = 0; i < Layers.Length; i++)
			{
				Layers[i] = new SampleData();
				sbyte partCount = reader.PullSByte();
				Layers[i].LeftSamples = new short[(int)partCount];
				Layers[i].RightSamples = new short[(int)partCount];
				Layers[i].SignedSamples = new sbyte[(int)partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[i].LeftSamples[k] = reader.ReadInt16SixBytes();
					Layers[i].RightSamples[k] = reader.ReadInt16BigEndian();
					Layers[i].SignedSamples[k] = reader.ObtainSByte();
					if (i == 0)
					{
						// The parts of layer 0 set the overall bounds. Each part's frame is found
						// by using its id as a position in Frames, not by matching Total, so an id
						// that is out of range throws and ends parsing. For example, offsets (-4,
						// -2) with frame Index 16 and Limit 10 give minX -4, minY -2, maxX 12 and
						// maxY 8, so Width is 16 and Height is 10.
						if (minX > Layers[i].LeftSamples[k])
						{
							minX = Layers[i].LeftSamples[k];
						}
						if (minY > Layers[i].RightSamples[k])
						{
							minY = Layers[i].RightSamples[k];
						}
						if (maxX < Layers[i].LeftSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Index)
						{
							maxX = Layers[i].LeftSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Index;
						}
						if (maxY < Layers[i].RightSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Limit)
						{
							maxY = Layers[i].RightSamples[k] + Frames[(int)Layers[i].SignedSamples[k]].Limit;
						}
						// Width and Height are recomputed after every part, so the values left
						// after the last part of layer 0 cover all of its parts.
						Width = maxX - minX;
						Height = maxY - minY;
					}
				}
			}
			// Any exception raised from here on is swallowed by the empty catch below, which
			// leaves Frames and Layers as already read.
			Sequence = new short[(int)reader.ReadInt16FiveBytes()];
			for (int n = 0; n < Sequence.Length; n++)
			{
				Sequence[n] = reader.ReadInt16FiveBytes();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void LoadFromBytesVariant(sbyte[] data, sbyte mode)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseCompact(reader, mode);
	}

	/// <summary>
	/// Returns the same group as FindPageOrEmpty for any index, including the fallback to slot 1
	/// and the new empty array when the slot is null.
	/// </summary>
	public short[] ReadPageOrEmpty(int index)
	{
		if (index >= Groups.Length)
		{
			index = 1;
		}
		if (Groups[index] == null)
		{
			return new short[0];
		}
		return Groups[index];
	}

	/// <summary>
	/// Loads through TryLoadAsset06 and parses with ParseVariantC, returning early if the load
	/// throws.
	/// </summary>
	public void LoadFromFileAlt2(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset06(path);
		}
		catch (System.Exception)
		{
			return;
		}
		this.ParseVariantC(loader.Reader);
	}

	/// <summary>
	/// Draws a layer's parts with frames resolved through FindPartById. As in the other draw
	/// methods, directions 1 and 2 subtract the left offset, and a missing frame or a painter
	/// exception only skips that part.
	/// </summary>
	public void DrawLayerOffset(UiPainter painter, int layerIndex, int x, int y, int direction, int state)
	{
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		SampleData layer = Layers[layerIndex];
		for (int i = 0; i < layer.LeftSamples.Length; i++)
		{
			Counters frame = this.FindPartById(layer.SignedSamples[i]);
			try
			{
				switch (direction)
				{
				case -1:
					painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x + layer.LeftSamples[i], y + layer.RightSamples[i], 1);
					break;
				case 0:
					painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x + layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 0 && state > 1 ? GameState.YOffset : 1), 0);
					break;
				case 1:
					painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 2, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 2 && state > 1 ? GameState.YOffset : 1), RecordKeys.FlagMaskThree);
					break;
				case 2:
					painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 5, x - layer.LeftSamples[i], y + layer.RightSamples[i] - (state < 1 && state > 1 ? GameState.YOffset : 0), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}
}
