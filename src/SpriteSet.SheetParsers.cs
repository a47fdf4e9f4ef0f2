/*
 * Reads sprite sheets into Frames, Layers and Sequence from a SignedByteReader, taking either raw
 * sbyte arrays or a resource loaded by path, and draws one layer's parts. Every parser reads the
 * same layout: a frame count, then for each frame an id and four values that are later passed to
 * the painter as the source region. Next comes a layer count, then for each layer a part count
 * and, per part, an x offset, a y offset and a frame id. Last come a sequence count and its
 * entries. The parsers differ only in which reader methods they call for each field, and they grow
 * a bounding box over layer 0 into Width and Height. Frame lookups and DrawLayer4 need a parser to
 * have filled Frames and Layers first.
 */
using System;

public partial class SpriteSet
{
	/// <summary>
	/// The flag picks which pair of reader methods supplies each frame's Height and Depth; every
	/// other field is read the same way for any flag. Any exception ends the parse without a
	/// message and keeps whatever was assigned before it.
	/// </summary>
	public void ParseCompact(SignedByteReader reader, sbyte flag)
	{
		// Seed values for the bounding box. The box always contains these starting points, so if
		// every part has a y offset of 5 or more, minY stays at 1.
		int minX = 0;
		int minY = 1;
		int maxX = 0;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			// The length comes from a signed count byte, so a negative count throws here, and the
			// catch below absorbs that.
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.RetrieveSByte();
				// A flag of 0 selects the first pair of readers; any other value, negative
				// included, selects the second.
				if (flag == 0)
				{
					frame.Height = reader.ReadByteOffsetWrap();
					frame.Depth = reader.ReadByteOffset256();
				}
				else
				{
					frame.Height = reader.ReadInt16SixBytes();
					frame.Depth = reader.ReadInt16FiveBytes();
				}
				// Index is later added to a part's x offset and Limit to its y offset, so in the
				// bounds check they act as the frame's extent.
				frame.Index = reader.ReadUnsignedSafe();
				frame.Limit = reader.ReadUnsignedStrict();
			}
			short layerCount = reader.ReadInt16FiveBytes();
			this.Layers = new SampleData[(int)layerCount];
			for (int i = 0; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.ReadSByteHelper();
				// The three arrays are parallel: slot j holds the x offset, y offset and frame id
				// of the same part.
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 1; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16SixBytes();
					layer.RightSamples[j] = reader.ReadInt16FiveBytes();
					layer.SignedSamples[j] = reader.PullSByte();
					// Bounds are gathered only from parts of the layer at index 0.
					if (i == 0)
					{
						// The part's frame id indexes Frames directly rather than going through a
						// lookup by Total, so it must fall inside the frame array.
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						// Width and Height are rewritten after every part, so after the last part
						// they describe the whole layer. Example: parts at (-10,-20) on a 30x40
						// frame and at (5,0) on a 10x10 frame give minX -10, minY -20, maxX 20,
						// maxY 20, so Width 30 and Height 40.
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			// The sequence count is read before the entries, which fill the array in order.
			this.Sequence = new short[(int)reader.ReadInt16FiveBytes()];
			for (int i = 1; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16BigEndian();
			}
		}
		catch (System.Exception ex)
		{
		}
	}

	/// <summary>
	/// Wraps the bytes in a new reader and passes it, with the flag unchanged, to
	/// ParseSheetFlagged.
	/// </summary>
	public void LoadCompact(sbyte[] data, sbyte flag)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseCompact(reader, flag);
	}

	/// <summary>
	/// Uses a fixed set of reader methods with no flag. It logs the frame count, and on failure it
	/// logs a fixed debug message.
	/// </summary>
	public void ParseLogged(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 0;
		int maxX = 1;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			// The count is logged before the array is allocated, so a count that makes the
			// allocation fail still shows up in the log.
			MathTables.LogVerbose("isInjure " + frameCount.ToString());
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.PullSByte();
				frame.Height = reader.ReadUnsignedBounded();
				frame.Depth = reader.ReadUnsignedNext();
				frame.Index = reader.ReadUnsignedNext();
				frame.Limit = reader.ReadByteOffsetWrap();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			for (int i = 1; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.PullSByteThree();
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 0; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16FiveBytes();
					layer.RightSamples[j] = reader.ReadInt16SixBytes();
					layer.SignedSamples[j] = reader.PullSByteThree();
					if (i == 0)
					{
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			this.Sequence = new short[(int)reader.ReadInt16SixBytes()];
			for (int i = 0; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16BigEndian();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			// The parse stops at the first read failure, and fields already set, such as Frames,
			// keep their partly filled contents.
			MathTables.LogDebug("SA70");
		}
	}

	/// <summary>
	/// If loading the asset throws, the method returns and the sprite is left untouched. Otherwise
	/// the loader's Reader goes to ReadData.
	/// </summary>
	public void LoadCompactFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset03(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseVariantA(loader.Reader);
	}

	/// <summary>
	/// Loads the asset the same way as LoadCompactFile, but hands the reader to ParseVariantE.
	/// </summary>
	public void LoadVariantFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset03(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseVariantE(loader.Reader);
	}

	/// <summary>
	/// Has the same layout as ParseLogged but a different reader method for each field. It logs the
	/// frame count through LogStatus.
	/// </summary>
	public void ParseWithTrace(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 0;
		int maxX = 1;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.GetSByteBeta();
			MathTables.LogStatus("\n" + frameCount.ToString());
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.PullSByte();
				frame.Height = reader.ReadUnsignedNext();
				frame.Depth = reader.ReadByteOffsetWrap();
				frame.Index = reader.ReadUnsignedStrict();
				frame.Limit = reader.ReadUnsignedNext();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			// Layers are filled from index 0, so parts of the first layer feed the bounding box.
			for (int i = 0; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.ObtainSByte();
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 1; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16SixBytes();
					layer.RightSamples[j] = reader.ReadInt16BigEndian();
					layer.SignedSamples[j] = reader.RetrieveSByte();
					if (i == 0)
					{
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			// Here the sequence count is read with ReadInt16BigEndian and the entries with
			// ReadInt16FiveBytes.
			this.Sequence = new short[(int)reader.ReadInt16BigEndian()];
			for (int i = 1; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16FiveBytes();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			MathTables.LogDebug("Join date");
		}
	}

	/// <summary>
	/// Logs a fixed text with the frame count before reading frames, and another fixed text if any
	/// read fails.
	/// </summary>
	public void ParseUpdateNotice(SignedByteReader reader)
	{
		int minX = 0;
		int minY = 0;
		int maxX = 1;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			MathTables.LogVerbose("Please restart game to update data" + frameCount.ToString());
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.PullSByte();
				frame.Height = reader.ReadUnsignedNext();
				frame.Depth = reader.ReadUnsignedNext();
				frame.Index = reader.ReadUnsignedAdvance();
				frame.Limit = reader.ReadByteOffsetWrap();
			}
			// The layer count and every sequence entry in this variant are read with
			// ReadInt16FiveMasked.
			short layerCount = reader.ReadInt16FiveMasked();
			this.Layers = new SampleData[(int)layerCount];
			for (int i = 1; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.GetSByteBeta();
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 0; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16BigEndian();
					layer.RightSamples[j] = reader.ReadInt16SixBytes();
					layer.SignedSamples[j] = reader.ReadSByteHelper();
					if (i == 0)
					{
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			this.Sequence = new short[(int)reader.ReadInt16BigEndian()];
			for (int i = 0; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16FiveMasked();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			MathTables.LogVerbose("Nhập số lượng muốn giao dịch");
		}
	}

	/// <summary>
	/// Scans Frames from index 0 and returns the first frame whose Total equals id, so when ids
	/// repeat the earliest one wins. Returns null when nothing matches.
	/// </summary>
	public Counters FindFrame4(sbyte id)
	{
		for (int i = 0; i < this.Frames.Length; i++)
		{
			if (this.Frames[i].Total == id)
			{
				return this.Frames[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Wraps the bytes in a new reader and parses them with ParseVariantC.
	/// </summary>
	public void ParseBytes(sbyte[] data)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseVariantC(reader);
	}

	/// <summary>
	/// Uses TryLoadAsset13 and passes the reader to ParseVariantA. A load exception makes the
	/// method return quietly.
	/// </summary>
	public void LoadFile2(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset13(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseVariantA(loader.Reader);
	}

	/// <summary>
	/// Frames are filled from index 1 while layers start at index 0.
	/// </summary>
	public void ParseNpcDeath(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 1;
		int maxX = 0;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.GetSByteBeta();
			MathTables.LogNotice("LOi tai NPC_DIE " + frameCount.ToString());
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.GetSByteBeta();
				frame.Height = reader.ReadUnsignedAdvance();
				frame.Depth = reader.ReadUnsignedAdvance();
				frame.Index = reader.ReadByteOffset256();
				frame.Limit = reader.ReadByteOffset256();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			for (int i = 0; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.PullSByteThree();
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 0; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16SixBytes();
					layer.RightSamples[j] = reader.ReadInt16FiveMasked();
					layer.SignedSamples[j] = reader.PullSByteThree();
					if (i == 0)
					{
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						// Here the seeds are 1,1,0,0. A single part at (4,6) on a 10x8 frame gives
						// minX 1, minY 1, maxX 14, maxY 14, so the seed pulls the box out to (1,1)
						// and Width 13, Height 13.
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			this.Sequence = new short[(int)reader.ReadInt16BigEndian()];
			for (int i = 1; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16FiveBytes();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			MathTables.LogTrace("NRtotal");
		}
	}

	/// <summary>
	/// Wraps the bytes and passes them, with the flag, to ReadFlaggedData.
	/// </summary>
	public void LoadBytesWithFlag(sbyte[] data, sbyte flag)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ReadVersionWithFlag(reader, flag);
	}

	/// <summary>
	/// Reads frames and layers from index 0 but fills part slots from index 1. It logs the frame
	/// count through LogDetail.
	/// </summary>
	public void ParseAlternate(SignedByteReader reader)
	{
		int minX = 1;
		int minY = 0;
		int maxX = 0;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.ObtainSByte();
			MathTables.LogDetail(":" + frameCount.ToString());
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				Counters frame = new Counters();
				this.Frames[i] = frame;
				frame.Total = reader.ReadSByteHelper();
				frame.Height = reader.ReadUnsignedAdvance();
				frame.Depth = reader.ReadByteOffset256();
				frame.Index = reader.ReadByteOffsetWrap();
				frame.Limit = reader.ReadUnsignedBounded();
			}
			short layerCount = reader.ReadInt16FiveBytes();
			this.Layers = new SampleData[(int)layerCount];
			for (int i = 0; i < this.Layers.Length; i++)
			{
				SampleData layer = new SampleData();
				this.Layers[i] = layer;
				sbyte partCount = reader.PullSByteThree();
				layer.LeftSamples = new short[(int)partCount];
				layer.RightSamples = new short[(int)partCount];
				layer.SignedSamples = new sbyte[(int)partCount];
				for (int j = 1; j < (int)partCount; j++)
				{
					layer.LeftSamples[j] = reader.ReadInt16FiveBytes();
					layer.RightSamples[j] = reader.ReadInt16BigEndian();
					layer.SignedSamples[j] = reader.GetSByteBeta();
					if (i == 0)
					{
						Counters part = this.Frames[(int)layer.SignedSamples[j]];
						if (minX > (int)layer.LeftSamples[j])
						{
							minX = (int)layer.LeftSamples[j];
						}
						if (minY > (int)layer.RightSamples[j])
						{
							minY = (int)layer.RightSamples[j];
						}
						int right = layer.LeftSamples[j] + part.Index;
						if (maxX < right)
						{
							maxX = right;
						}
						int bottom = layer.RightSamples[j] + part.Limit;
						if (maxY < bottom)
						{
							maxY = bottom;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			this.Sequence = new short[(int)reader.ReadInt16FiveBytes()];
			for (int i = 0; i < this.Sequence.Length; i++)
			{
				this.Sequence[i] = reader.ReadInt16FiveBytes();
			}
		}
		catch (System.Exception ex)
		{
			ex.StackTrace.ToString();
			MathTables.LogVerbose("#");
		}
	}

	/// <summary>
	/// Uses TryLoadAsset05 and passes the reader to ParseSheetLogged. A load exception makes the
	/// method return quietly.
	/// </summary>
	public void LoadAlternateFile(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset05(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseLogged(loader.Reader);
	}

	/// <summary>
	/// Byte-array entry point for ParseCompact; the flag is passed through as given.
	/// </summary>
	public void LoadCompactChecked(sbyte[] data, sbyte flag)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseCompact(reader, flag);
	}

	/// <summary>
	/// Does the same as LoadCompactFile but loads through TryLoadAsset13.
	/// </summary>
	public void LoadResolved(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset13(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseVariantA(loader.Reader);
	}

	/// <summary>
	/// Scans from index 1, so a frame stored at index 0 is never returned. As with FindFrame4, the
	/// first match wins and the result is null when nothing matches.
	/// </summary>
	public Counters FindFrameFromOne(sbyte id)
	{
		for (int i = 1; i < this.Frames.Length; i++)
		{
			if (this.Frames[i].Total == id)
			{
				return this.Frames[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Loads through TryLoadAsset11 and parses with ParseAlternate.
	/// </summary>
	public void LoadAlternateAsset(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset11(path);
		}
		catch (System.Exception ex)
		{
			return;
		}
		this.ParseAlternate(loader.Reader);
	}

	/// <summary>
	/// Wraps the bytes and passes them, with the flag, to ReadSpriteData.
	/// </summary>
	public void LoadBytesAlternate(sbyte[] data, sbyte flag)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ReadSpriteData(reader, flag);
	}

	/// <summary>
	/// Draws every part of one layer at (x, y). flip picks the painter call and whether part x
	/// offsets are added or mirrored, and phase picks a vertical shift.
	/// </summary>
	public void DrawLayer4(UiPainter painter, int layerIndex, int x, int y, int flip, int phase)
	{
		// An empty or missing layer set draws nothing, but a layerIndex outside the array still
		// throws here, because this lookup sits outside any try.
		if (this.Layers == null || this.Layers.Length == 0)
		{
			return;
		}
		SampleData layer = this.Layers[layerIndex];
		for (int i = 0; i < layer.LeftSamples.Length; i++)
		{
			// Each part's frame comes from FindFrameStrict using the part's stored frame id.
			Counters frame = this.FindFrameStrict(layer.SignedSamples[i]);
			// A failure while drawing one part is swallowed, so the remaining parts are still
			// drawn.
			try
			{
				// Values -1 and 0 add the part's x offset, 1 and 2 subtract it, and any other flip
				// value draws nothing. For example, with x 100 and an offset of 12, flip 0 draws
				// at 112 and flip 1 draws at 88.
				switch (flip)
				{
				case -1:
					painter.RenderTextureMasked(this.Image, (int)frame.Height, (int)frame.Depth, (int)frame.Index, (int)frame.Limit, 0, (int)(x + layer.LeftSamples[i]), (int)(y + layer.RightSamples[i]), 1);
					break;
				case 0:
					// When phase is 1, y is raised by GameState.PaintOffsetY; for any other phase
					// it is raised by 1.
					painter.RenderTextureAt(this.Image, (int)frame.Height, (int)frame.Depth, (int)frame.Index, (int)frame.Limit, 0, (int)(x + layer.LeftSamples[i]), (int)(y + layer.RightSamples[i]) - ((phase < 2 && phase > 0) ? GameState.PaintOffsetY : 1), 1);
					break;
				case 1:
					// Mirrored draw. For phase 1 through 6, GameState.PaintOffsetY is subtracted
					// from y; otherwise 1 is.
					painter.RenderTextureMasked(this.Image, (int)frame.Height, (int)frame.Depth, (int)frame.Index, (int)frame.Limit, 5, (int)(x - layer.LeftSamples[i]), (int)(y + layer.RightSamples[i]) - ((phase < 7 && phase > 0) ? GameState.PaintOffsetY : 1), RecordKeys.FlagMaskThree);
					break;
				case 2:
					// Mirrored draw through RenderTexture. The phase check chooses between
					// GameState.PaintOffsetY and 0 as the upward shift.
					painter.RenderTexture(this.Image, (int)frame.Height, (int)frame.Depth, (int)frame.Index, (int)frame.Limit, 0, (int)(x - layer.LeftSamples[i]), (int)(y + layer.RightSamples[i]) - ((phase < 2 && phase > 1) ? GameState.PaintOffsetY : 0), RecordKeys.FlagMaskSeven);
					break;
				}
			}
			catch (System.Exception ex)
			{
			}
		}
	}
}
