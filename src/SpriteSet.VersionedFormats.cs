public partial class SpriteSet
{
	/// <summary>
	/// Reads a sprite record in a fixed order: a frame table, then layers of placed parts, then a
	/// sequence. While reading layer 0 it also tracks the bounding box of its parts and writes
	/// Width and Height from it. Any exception goes to SharedStateSyncer with the exception text
	/// appended, and fields assigned before the failure keep their new values.
	/// </summary>
	public void ReadVersionOne(SignedByteReader reader)
	{
		// Because of these starting values, the box always reaches at least from x 0 to x 1 and at
		// least from y 0 to y 0, so parts lying wholly at positive coordinates are still measured
		// from the origin.
		int minX = 0;
		int minY = 0;
		int maxX = 1;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.RetrieveSByte();
			Frames = new Counters[frameCount];
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				Frames[i].Total = reader.ObtainSByte();
				Frames[i].Height = reader.ReadByteOffsetWrap();
				Frames[i].Depth = reader.ReadUnsignedStrict();
				Frames[i].Index = reader.ReadUnsignedBounded();
				Frames[i].Limit = reader.ReadByteOffset256();
			}
			short layerCount = reader.ReadInt16SixBytes();
			Layers = new SampleData[layerCount];
			for (int j = 0; j < layerCount; j++)
			{
				Layers[j] = new SampleData();
				sbyte partCount = reader.ReadSByteHelper();
				// Three parallel arrays of length partCount hold, for each part, an x offset, a y
				// offset and the id of the frame it shows.
				Layers[j].LeftSamples = new short[partCount];
				Layers[j].RightSamples = new short[partCount];
				Layers[j].SignedSamples = new sbyte[partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16SixBytes();
					Layers[j].RightSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].SignedSamples[k] = reader.ObtainSByte();
					// Only layer 0 feeds the bounds. Other layers are read but never change Width
					// or Height.
					if (j != 0)
					{
						continue;
					}
					if (minX > Layers[j].LeftSamples[k])
					{
						minX = Layers[j].LeftSamples[k];
					}
					if (minY > Layers[j].RightSamples[k])
					{
						minY = Layers[j].RightSamples[k];
					}
					// The right edge of a part is its x offset plus the Index of the frame it
					// refers to. The part's signed frame id indexes Frames directly, so an id
					// outside 0..frameCount-1 throws and ends the read through the catch.
					if (maxX < Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index)
					{
						maxX = Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index;
					}
					if (maxY < Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit)
					{
						maxY = Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit;
					}
					// Width and Height are recomputed after each layer-0 part. Example: parts at
					// (-4,-2) with Index 10 and Limit 8, then (3,0) with Index 5 and Limit 4, give
					// minX -4 and maxX 8, so Width is 12; minY is -2 and maxY is 6, so Height is
					// 8.
					Width = maxX - minX;
					Height = maxY - minY;
				}
			}
			short sequenceLength = default(short);
			sequenceLength = reader.ReadInt16BigEndian();
			Sequence = new short[sequenceLength];
			// When Version is below -7, the sequence is read as plain values and the method
			// returns without touching Groups.
			if (Version < -7)
			{
				for (int l = 0; l < sequenceLength; l++)
				{
					Sequence[l] = reader.ReadInt16FiveMasked();
				}
				return;
			}
			// Otherwise the sequence is split into runs. Values that pass the test collect in
			// buffer, and a value that fails it closes the run and stores it in Groups under an
			// index derived from that value.
			short groupIndex = 0;
			short[] buffer = new short[sequenceLength];
			int bufferCount = 0;
			for (int m = 1; m < sequenceLength; m++)
			{
				short value = reader.ReadInt16BigEndian();
				Sequence[m] = value;
				// value + 132 >= 47 means value >= -85. For example, -85 is buffered, while -86
				// closes a run.
				if (value + 132 >= 47)
				{
					buffer[bufferCount++] = value;
					continue;
				}
				// A closing value of -86 gives |-86 + 197| = 111, so Groups[111] gets the buffered
				// run. Groups must already be allocated large enough for that index.
				groupIndex = (short)MathTables.AbsoluteValue(value + 197);
				Groups[groupIndex] = new short[bufferCount];
				System.Array.Copy(buffer, 0, Groups[groupIndex], 0, bufferCount);
				// Only the count is reset. Old buffer contents are overwritten by the next run
				// rather than cleared.
				bufferCount = 0;
			}
		}
		catch (System.Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot023("bil" + ex);
		}
	}

	/// <summary>
	/// Reads the same three tables as ReadVersionOne, using different reader calls per field. It
	/// does no bounds tracking, so Width and Height stay as they were.
	/// </summary>
	public void ReadVersionTwo(SignedByteReader reader)
	{
		try
		{
			sbyte frameCount = reader.GetSByteBeta();
			Frames = new Counters[frameCount];
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				Frames[i].Total = reader.ReadSByteHelper();
				Frames[i].Height = reader.ReadUnsignedBounded();
				Frames[i].Depth = reader.ReadUnsignedBounded();
				Frames[i].Index = reader.ReadUnsignedBounded();
				Frames[i].Limit = reader.ReadUnsignedStrict();
			}
			short layerCount = reader.ReadInt16SixBytes();
			Layers = new SampleData[layerCount];
			for (int j = 0; j < layerCount; j++)
			{
				Layers[j] = new SampleData();
				sbyte partCount = reader.ObtainSByte();
				Layers[j].LeftSamples = new short[partCount];
				Layers[j].RightSamples = new short[partCount];
				Layers[j].SignedSamples = new sbyte[partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].RightSamples[k] = reader.ReadInt16FiveMasked();
					Layers[j].SignedSamples[k] = reader.ReadSByteHelper();
				}
			}
			short sequenceLength = default(short);
			sequenceLength = reader.ReadInt16BigEndian();
			Sequence = new short[sequenceLength];
			// Versions below 20 read the sequence as plain values and return without grouping.
			if (Version < 20)
			{
				for (int l = 0; l < sequenceLength; l++)
				{
					Sequence[l] = reader.ReadInt16FiveBytes();
				}
				return;
			}
			short groupIndex = 1;
			short[] buffer = new short[sequenceLength];
			int bufferCount = 0;
			for (int m = 1; m < sequenceLength; m++)
			{
				short value = reader.ReadInt16FiveBytes();
				Sequence[m] = value;
				// value + 94 >= -126 means value >= -220. Only values of -221 or below close a
				// run.
				if (value + 94 >= -126)
				{
					buffer[bufferCount++] = value;
					continue;
				}
				// A closing value of -221 gives |-221 - 55| = 276 as the Groups index.
				groupIndex = (short)MathTables.AbsoluteValue(value + -55);
				Groups[groupIndex] = new short[bufferCount];
				System.Array.Copy(buffer, 0, Groups[groupIndex], 0, bufferCount);
				bufferCount = 0;
			}
			// After the loop, the values buffered since the last closing value are written under
			// the most recent group index, or under 1 if no closing value appeared. This replaces
			// whatever that slot held.
			Groups[groupIndex] = new short[bufferCount];
			System.Array.Copy(buffer, 0, Groups[groupIndex], 0, bufferCount);
		}
		catch (System.Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot089("Pilih akun" + ex);
		}
	}

	/// <summary>
	/// Loads the asset through TryLoadAsset17 and parses it with ReadStream. If loading throws, it
	/// returns quietly and the sprite is left unchanged.
	/// </summary>
	public void LoadFirstFormat(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset17(path);
		}
		catch (System.Exception)
		{
			return;
		}
		ReadStream(loader.Reader);
	}

	/// <summary>
	/// Reads the frame, layer and sequence tables with no bounds tracking and no grouping. It logs
	/// the frame count before allocating, and logs a fixed notice on any exception.
	/// </summary>
	public void ReadVersionThree(SignedByteReader reader)
	{
		try
		{
			sbyte frameCount = reader.ReadSByteHelper();
			MathTables.LogNotice("|" + frameCount);
			Frames = new Counters[frameCount];
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				Frames[i].Total = reader.ObtainSByte();
				Frames[i].Height = reader.ReadByteOffset256();
				Frames[i].Depth = reader.ReadUnsignedBounded();
				Frames[i].Index = reader.ReadUnsignedSafe();
				Frames[i].Limit = reader.ReadUnsignedStrict();
			}
			short layerCount = reader.ReadInt16SixBytes();
			Layers = new SampleData[layerCount];
			for (int j = 0; j < Layers.Length; j++)
			{
				Layers[j] = new SampleData();
				sbyte partCount = reader.RetrieveSByte();
				Layers[j].LeftSamples = new short[partCount];
				Layers[j].RightSamples = new short[partCount];
				Layers[j].SignedSamples = new sbyte[partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].RightSamples[k] = reader.ReadInt16SixBytes();
					Layers[j].SignedSamples[k] = reader.PullSByte();
				}
			}
			// The sequence length is read first, then each entry, all through ReadInt16SixBytes.
			Sequence = new short[reader.ReadInt16SixBytes()];
			for (int l = 0; l < Sequence.Length; l++)
			{
				Sequence[l] = reader.ReadInt16SixBytes();
			}
		}
		catch (System.Exception)
		{
			MathTables.LogNotice("Chọn");
		}
	}

	/// <summary>
	/// Loads through TryLoadAsset08 and parses with ReadLayoutV3. A failed load returns without
	/// change.
	/// </summary>
	public void LoadSecondFormat(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset08(path);
		}
		catch (System.Exception)
		{
			return;
		}
		ReadLayoutV3(loader.Reader);
	}

	/// <summary>
	/// The format flag picks how frame Height and Depth are read: ReadByteOffsetWrap when it is 1,
	/// ReadInt16BigEndian for any other value. All other fields are read the same way. Bounds of
	/// layer 0 are tracked as in ReadVersionOne, and exceptions are swallowed without logging.
	/// </summary>
	public void ReadVersionWithFlag(SignedByteReader reader, sbyte format)
	{
		int minX = 0;
		int minY = 0;
		// All four bounds start at 0, so the box always contains the origin.
		int maxX = 0;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.GetSByteBeta();
			Frames = new Counters[frameCount];
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				Frames[i].Total = reader.GetSByteBeta();
				if (format == 1)
				{
					Frames[i].Height = reader.ReadByteOffsetWrap();
					Frames[i].Depth = reader.ReadByteOffsetWrap();
				}
				else
				{
					Frames[i].Height = reader.ReadInt16BigEndian();
					Frames[i].Depth = reader.ReadInt16BigEndian();
				}
				Frames[i].Index = reader.ReadByteOffsetWrap();
				Frames[i].Limit = reader.ReadByteOffsetWrap();
			}
			short layerCount = reader.ReadInt16BigEndian();
			Layers = new SampleData[layerCount];
			for (int j = 0; j < Layers.Length; j++)
			{
				Layers[j] = new SampleData();
				sbyte partCount = reader.GetSByteBeta();
				Layers[j].LeftSamples = new short[partCount];
				Layers[j].RightSamples = new short[partCount];
				Layers[j].SignedSamples = new sbyte[partCount];
				for (int k = 0; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].RightSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].SignedSamples[k] = reader.GetSByteBeta();
					if (j != 0)
					{
						continue;
					}
					if (minX > Layers[j].LeftSamples[k])
					{
						minX = Layers[j].LeftSamples[k];
					}
					if (minY > Layers[j].RightSamples[k])
					{
						minY = Layers[j].RightSamples[k];
					}
					if (maxX < Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index)
					{
						maxX = Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index;
					}
					if (maxY < Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit)
					{
						maxY = Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit;
					}
					Width = maxX - minX;
					Height = maxY - minY;
				}
			}
			// The sequence is read plainly, with no grouping in this format.
			Sequence = new short[reader.ReadInt16BigEndian()];
			for (int l = 0; l < Sequence.Length; l++)
			{
				Sequence[l] = reader.ReadInt16BigEndian();
			}
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	/// Draws every part of one layer at (x, y) plus the part's offsets, using the frame returned by
	/// FindFrame. It returns early when there are no layers, but layerIndex itself is not
	/// range-checked.
	/// </summary>
	public void DrawLayer6(UiPainter painter, int layerIndex, int x, int y, int mode, int anchor)
	{
		if (Layers == null || Layers.Length == 0)
		{
			return;
		}
		SampleData layer = Layers[layerIndex];
		for (int i = 0; i < layer.LeftSamples.Length; i++)
		{
			Counters frame = FindFrame(layer.SignedSamples[i]);
			// Each part is drawn inside its own try, so a failing part is skipped and the rest of
			// the layer still draws.
			try
			{
				// Modes -1 and 0 add the x offset and use RenderTextureAt. Modes 1 and 2 subtract
				// it, which mirrors the layout horizontally, and use RenderTextureMasked with a
				// mask flag. Any other mode draws nothing.
				switch (mode)
				{
				case -1:
					painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i], 0);
					break;
				case 0:
					// In mode 0, anchors 1 and 2 lift the part by GameState.VerticalShift. In mode
					// 1 only anchor 2 does. In mode 2, anchors 1 to 4 lift it, and any other
					// anchor lifts it by 1.
					painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x + layer.LeftSamples[i], y + layer.RightSamples[i] - ((anchor < 3 && anchor > 0) ? GameState.VerticalShift : 0), 0);
					break;
				case 1:
					painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 6, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((anchor < 3 && anchor > 1) ? GameState.VerticalShift : 0), RecordKeys.FlagMaskThree);
					break;
				case 2:
					painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((anchor < 5 && anchor > 0) ? GameState.VerticalShift : 1), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (System.Exception)
			{
			}
		}
	}

	/// <summary>
	/// Wraps the byte array in a reader and hands it, with the format flag, to ReadSpriteData.
	/// </summary>
	public void ReadFromBytes(sbyte[] data, sbyte format)
	{
		SignedByteReader reader = new SignedByteReader(data);
		ReadSpriteData(reader, format);
	}

	/// <summary>
	/// Reads the same three tables with its own set of reader calls, tracking layer-0 bounds from
	/// starting values of 1, 1, 0 and 1. It logs the frame count, and on failure logs a fixed
	/// message.
	/// </summary>
	public void ReadVersionFour(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 1;
		int maxX = 0;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			MathTables.LogVerbose("[" + frameCount);
			Frames = new Counters[frameCount];
			for (int i = 0; i < frameCount; i++)
			{
				Frames[i] = new Counters();
				Frames[i].Total = reader.GetSByteBeta();
				Frames[i].Height = reader.ReadUnsignedBounded();
				Frames[i].Depth = reader.ReadUnsignedStrict();
				Frames[i].Index = reader.ReadUnsignedBounded();
				Frames[i].Limit = reader.ReadUnsignedBounded();
			}
			short layerCount = reader.ReadInt16SixBytes();
			Layers = new SampleData[layerCount];
			for (int j = 0; j < Layers.Length; j++)
			{
				Layers[j] = new SampleData();
				sbyte partCount = reader.RetrieveSByte();
				Layers[j].LeftSamples = new short[partCount];
				Layers[j].RightSamples = new short[partCount];
				Layers[j].SignedSamples = new sbyte[partCount];
				for (int k = 1; k < partCount; k++)
				{
					Layers[j].LeftSamples[k] = reader.ReadInt16SixBytes();
					Layers[j].RightSamples[k] = reader.ReadInt16BigEndian();
					Layers[j].SignedSamples[k] = reader.RetrieveSByte();
					if (j != 0)
					{
						continue;
					}
					if (minX > Layers[j].LeftSamples[k])
					{
						minX = Layers[j].LeftSamples[k];
					}
					if (minY > Layers[j].RightSamples[k])
					{
						minY = Layers[j].RightSamples[k];
					}
					if (maxX < Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index)
					{
						maxX = Layers[j].LeftSamples[k] + Frames[Layers[j].SignedSamples[k]].Index;
					}
					if (maxY < Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit)
					{
						maxY = Layers[j].RightSamples[k] + Frames[Layers[j].SignedSamples[k]].Limit;
					}
					Width = maxX - minX;
					Height = maxY - minY;
				}
			}
			// The sequence length comes from ReadInt16FiveBytes and each entry from
			// ReadInt16FiveMasked.
			Sequence = new short[reader.ReadInt16FiveBytes()];
			for (int l = 0; l < Sequence.Length; l++)
			{
				Sequence[l] = reader.ReadInt16FiveMasked();
			}
		}
		catch (System.Exception)
		{
			MathTables.LogVerbose("để tăng 20 MP gốc");
		}
	}

	/// <summary>
	/// Loads through TryLoadAsset08 and parses with ReadLayoutV1. A failed load returns without
	/// change.
	/// </summary>
	public void LoadThirdFormat(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset08(path);
		}
		catch (System.Exception)
		{
			return;
		}
		ReadLayoutV1(loader.Reader);
	}

	/// <summary>
	/// Loads through TryLoadAsset02 and parses with ReadLayoutV4. A failed load returns without
	/// change.
	/// </summary>
	public void LoadFourthFormat(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset02(path);
		}
		catch (System.Exception)
		{
			return;
		}
		ReadLayoutV4(loader.Reader);
	}

	/// <summary>
	/// Any index outside Groups falls back to slot 0; for example, GetGroup(-3) reads Groups[0]. An
	/// empty slot yields a new one-element array holding 0, so the result is never null as long as
	/// Groups exists.
	/// </summary>
	public short[] GetGroup(int index)
	{
		if (index >= Groups.Length || index < 0)
		{
			index = 0;
		}
		if (Groups[index] == null)
		{
			return new short[1];
		}
		return Groups[index];
	}
}
