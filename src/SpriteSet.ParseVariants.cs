/*
 * Fills this SpriteSet from a SignedByteReader. It reads a frame table into Frames, then Layers
 * whose parts point into those frames by position, then a 16-bit-prefixed Sequence. Some variants
 * also track a layer-0 bounding box in Width and Height, or split the sequence into Groups
 * depending on Version. The ParseVariant methods keep the same section order but differ in which
 * reader call decodes each field. Frames has to be read before the layers because the bounding-box
 * code indexes Frames by each part's sample. Any exception is caught and reported, so the fields
 * assigned before the failure keep their new values.
 */
using System;
using UnityEngine;

public partial class SpriteSet
{
	/// <summary>
	/// Reads frames, layers and the sequence, and derives Width and Height from layer 0. Example: a
	/// single part at (-5, 2) that uses a frame with Index 10 and Limit 8 gives minX -5, maxX 5,
	/// minY 0 and maxY 10, so Width is 10 and Height is 10.
	/// </summary>
	public void ParseVariantA(SignedByteReader reader)
	{
		// The extents start at zero, not at the first part's values, so the box always contains
		// the origin.
		int minX = 0;
		int minY = 0;
		int maxX = 0;
		int maxY = 0;
		try
		{
			sbyte frameCount = reader.GetSByteBeta();
			MathTables.LogStatus("size IMG==========" + frameCount);
			// The count is signed, so a negative value makes the allocation throw and control goes
			// to the catch block.
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.GetSByteBeta();
				this.Frames[i].Height = reader.ReadByteOffsetWrap();
				this.Frames[i].Depth = reader.ReadByteOffsetWrap();
				this.Frames[i].Index = reader.ReadByteOffsetWrap();
				this.Frames[i].Limit = reader.ReadByteOffsetWrap();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 0; j < this.Layers.Length; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.GetSByteBeta();
				// The three arrays are parallel: index k across all three describes one part.
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 0; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					this.Layers[j].RightSamples[k] = reader.ReadInt16BigEndian();
					this.Layers[j].SignedSamples[k] = reader.GetSByteBeta();
					// Only parts of the first layer affect Width and Height; other layers are
					// stored without contributing to the box.
					if (j == 0)
					{
						if (minX > this.Layers[j].LeftSamples[k])
						{
							minX = this.Layers[j].LeftSamples[k];
						}
						if (minY > this.Layers[j].RightSamples[k])
						{
							minY = this.Layers[j].RightSamples[k];
						}
						// SignedSamples[k] is used as a position in Frames, so it must fall inside
						// the frame table read above; an out-of-range value throws and ends
						// parsing early.
						if (maxX < this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index)
						{
							maxX = this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index;
						}
						if (maxY < this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit)
						{
							maxY = this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit;
						}
						// Width and Height are reassigned for every part, so after the last part
						// of layer 0 they hold the final box.
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			this.Sequence = new short[(int)reader.ReadInt16BigEndian()];
			for (int l = 0; l < this.Sequence.Length; l++)
			{
				this.Sequence[l] = reader.ReadInt16BigEndian();
			}
		}
		catch (Exception)
		{
			// The exception is only logged; Frames and Layers may already be replaced while
			// Sequence still holds its old value.
			MathTables.LogStatus("1");
		}
	}

	/// <summary>
	/// Reads the same three sections without a bounding box. For Version -121 and up, it also
	/// breaks the sequence into Groups at marker values.
	/// </summary>
	public void ParseVariantB(SignedByteReader reader)
	{
		try
		{
			sbyte frameCount = reader.ReadSByteHelper();
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.GetSByteBeta();
				this.Frames[i].Height = reader.ReadUnsignedAdvance();
				this.Frames[i].Depth = reader.ReadUnsignedStrict();
				this.Frames[i].Index = reader.ReadByteOffsetWrap();
				this.Frames[i].Limit = reader.ReadByteOffset256();
			}
			short layerCount = reader.ReadInt16FiveMasked();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 0; j < (int)layerCount; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.GetSByteBeta();
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 0; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16SixBytes();
					this.Layers[j].RightSamples[k] = reader.ReadInt16FiveBytes();
					this.Layers[j].SignedSamples[k] = reader.GetSByteBeta();
				}
			}
			short sequenceLength = reader.ReadInt16BigEndian();
			this.Sequence = new short[(int)sequenceLength];
			// Versions below -121 store the sequence as a plain list and return before Groups is
			// touched.
			if (this.Version < -121)
			{
				for (int l = 0; l < (int)sequenceLength; l++)
				{
					this.Sequence[l] = reader.ReadInt16SixBytes();
				}
				return;
			}
			// The array buffers data values until a marker arrives. The buffered run is then
			// copied into the Groups slot chosen by that marker, and the buffer count resets.
			short[] array = new short[(int)sequenceLength];
			int count = 0;
			for (int m = 1; m < (int)sequenceLength; m++)
			{
				short value = reader.ReadInt16FiveBytes();
				this.Sequence[m] = value;
				// Data values are those where value - 149 >= 15, that is 164 or more. For example,
				// 170 gives 21 and is buffered, while 150 gives 1 and closes a group.
				if (value - 149 >= 15)
				{
					array[count++] = value;
				}
				else
				{
					// The slot comes from MathTables.AbsoluteMagnitude of value + 155, so the
					// marker value alone picks the destination; a repeated marker overwrites the
					// earlier group.
					short groupIndex = (short)MathTables.AbsoluteMagnitude(value + 155);
					this.Groups[(int)groupIndex] = new short[count];
					Array.Copy(array, 1, this.Groups[(int)groupIndex], 0, count);
					count = 0;
				}
			}
			// Slots 1 through 25 that no marker filled all receive the same array object held in
			// slot 3, not a copy. Groups must already exist with at least 26 entries.
			for (int n = 1; n < 26; n++)
			{
				if (this.Groups[n] == null)
				{
					this.Groups[n] = this.Groups[3];
				}
			}
		}
		catch (Exception ex)
		{
			// The exception text is appended to the fixed message and passed to SharedStateSyncer.
			SharedStateSyncer.SyncSharedSlot082(string.Concat(new object[]
			{
				"Pay Vina ,Mobi, Viettel, VTC",
				ex
			}));
		}
	}

	/// <summary>
	/// Same layout as ParseVariantB with different decoders and marker rules. LoadFromBytes routes
	/// raw arrays here.
	/// </summary>
	public void ParseVariantC(SignedByteReader reader)
	{
		try
		{
			sbyte frameCount = reader.PullSByte();
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.RetrieveSByte();
				this.Frames[i].Height = reader.ReadUnsignedSafe();
				this.Frames[i].Depth = reader.ReadUnsignedSafe();
				this.Frames[i].Index = reader.ReadUnsignedNext();
				this.Frames[i].Limit = reader.ReadUnsignedBounded();
			}
			short layerCount = reader.ReadInt16SixBytes();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 0; j < (int)layerCount; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.PullSByte();
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 1; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16FiveMasked();
					this.Layers[j].RightSamples[k] = reader.ReadInt16FiveMasked();
					this.Layers[j].SignedSamples[k] = reader.ReadSByteHelper();
				}
			}
			short sequenceLength = reader.ReadInt16BigEndian();
			this.Sequence = new short[(int)sequenceLength];
			// Versions below -183 take the plain-list path and return without grouping.
			if (this.Version < -183)
			{
				for (int l = 1; l < (int)sequenceLength; l++)
				{
					this.Sequence[l] = reader.ReadInt16FiveMasked();
				}
				return;
			}
			short[] array = new short[(int)sequenceLength];
			int count = 0;
			for (int m = 1; m < (int)sequenceLength; m++)
			{
				short value = reader.ReadInt16FiveBytes();
				this.Sequence[m] = value;
				// Values of 103 or more (value + 88 >= 191) are data; 102 or less closes a group
				// whose slot derives from value - 191.
				if (value + 88 >= 191)
				{
					array[count++] = value;
				}
				else
				{
					short groupIndex = (short)MathTables.AbsoluteMagnitude(value - 191);
					this.Groups[(int)groupIndex] = new short[count];
					Array.Copy(array, 0, this.Groups[(int)groupIndex], 0, count);
					count = 0;
				}
			}
			// Slots 1 through 92 still empty fall back to the array in slot 4, so Groups must hold
			// at least 93 entries.
			for (int n = 1; n < 93; n++)
			{
				if (this.Groups[n] == null)
				{
					this.Groups[n] = this.Groups[4];
				}
			}
		}
		catch (Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot048(string.Concat(new object[]
			{
				"Jumlah salah, harap ulang kembali",
				ex
			}));
		}
	}

	/// <summary>
	/// Reads frames, layers and a plain sequence, with no bounding box and no grouping. The frame
	/// count is logged before allocation.
	/// </summary>
	public void ParseVariantD(SignedByteReader reader)
	{
		try
		{
			sbyte frameCount = reader.PullSByteThree();
			MathTables.LogDebug("Minta dari teman clanmu" + frameCount);
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.RetrieveSByte();
				this.Frames[i].Height = reader.ReadByteOffsetWrap();
				this.Frames[i].Depth = reader.ReadByteOffsetWrap();
				this.Frames[i].Index = reader.ReadUnsignedSafe();
				this.Frames[i].Limit = reader.ReadUnsignedBounded();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 1; j < this.Layers.Length; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.PullSByteThree();
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 0; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16FiveBytes();
					this.Layers[j].RightSamples[k] = reader.ReadInt16FiveMasked();
					this.Layers[j].SignedSamples[k] = reader.PullSByte();
				}
			}
			// Both the sequence length and its entries are decoded with ReadInt16SixBytes.
			this.Sequence = new short[(int)reader.ReadInt16SixBytes()];
			for (int l = 0; l < this.Sequence.Length; l++)
			{
				this.Sequence[l] = reader.ReadInt16SixBytes();
			}
		}
		catch (Exception)
		{
			MathTables.LogNotice("/");
		}
	}

	/// <summary>
	/// Computes the layer-0 box like ParseVariantA, but maxY starts at 1. For example, parts whose
	/// RightSamples plus Limit never exceed 1 leave maxY at 1, so Height is 1 - minY.
	/// </summary>
	public void ParseVariantE(SignedByteReader reader)
	{
		int minX = 0;
		int minY = 0;
		int maxX = 0;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.ReadSByteHelper();
			this.Frames = new Counters[(int)frameCount];
			for (int i = 1; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.PullSByteThree();
				this.Frames[i].Height = reader.ReadByteOffset256();
				this.Frames[i].Depth = reader.ReadByteOffsetWrap();
				this.Frames[i].Index = reader.ReadUnsignedAdvance();
				this.Frames[i].Limit = reader.ReadUnsignedSafe();
			}
			short layerCount = reader.ReadInt16BigEndian();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 0; j < (int)layerCount; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.GetSByteBeta();
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 1; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					this.Layers[j].RightSamples[k] = reader.ReadInt16SixBytes();
					this.Layers[j].SignedSamples[k] = reader.ObtainSByte();
					if (j == 0)
					{
						if (minX > this.Layers[j].LeftSamples[k])
						{
							minX = this.Layers[j].LeftSamples[k];
						}
						if (minY > this.Layers[j].RightSamples[k])
						{
							minY = this.Layers[j].RightSamples[k];
						}
						if (maxX < this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index)
						{
							maxX = this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index;
						}
						if (maxY < this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit)
						{
							maxY = this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			short sequenceLength = reader.ReadInt16BigEndian();
			this.Sequence = new short[(int)sequenceLength];
			// Versions below 37 read the sequence as a plain list and return.
			if (this.Version < 37)
			{
				for (int l = 1; l < (int)sequenceLength; l++)
				{
					this.Sequence[l] = reader.ReadInt16FiveBytes();
				}
				return;
			}
			short groupIndex = 1;
			short[] array = new short[(int)sequenceLength];
			int count = 0;
			// The flag starts true and drops to false once any data value is seen; it decides
			// whether the trailing run is saved after the loop.
			bool flag = true;
			for (int m = 1; m < (int)sequenceLength; m++)
			{
				short value = reader.ReadInt16FiveBytes();
				this.Sequence[m] = value;
				// Values of -28 or more are data; -29 or lower are markers whose slot is
				// AbsoluteValue(value + 34). For example, -30 selects slot 4.
				if (value - 11 >= -39)
				{
					array[count++] = value;
					flag = false;
				}
				else
				{
					groupIndex = (short)MathTables.AbsoluteValue(value + 34);
					this.Groups[(int)groupIndex] = new short[count];
					Array.Copy(array, 0, this.Groups[(int)groupIndex], 0, count);
					count = 0;
				}
			}
			// Values after the last marker are written to Groups[1], replacing whatever a marker
			// had put there. This can be an empty array if the sequence ended on a marker.
			if (!flag)
			{
				this.Groups[1] = new short[count];
				Array.Copy(array, 0, this.Groups[1], 0, count);
				return;
			}
		}
		catch (Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot091(string.Concat(new object[]
			{
				"CID = ",
				ex
			}));
		}
	}

	/// <summary>
	/// Follows ParseVariantE's plan with different decoders and starting extents. minY, maxX and
	/// maxY begin at 1 and minX at 0, so the box always contains (0, 1).
	/// </summary>
	public void ParseVariantF(SignedByteReader reader)
	{
		int minX = 0;
		int minY = 1;
		int maxX = 1;
		int maxY = 1;
		try
		{
			sbyte frameCount = reader.ObtainSByte();
			this.Frames = new Counters[(int)frameCount];
			for (int i = 0; i < (int)frameCount; i++)
			{
				this.Frames[i] = new Counters();
				this.Frames[i].Total = reader.ReadSByteHelper();
				this.Frames[i].Height = reader.ReadUnsignedAdvance();
				this.Frames[i].Depth = reader.ReadUnsignedAdvance();
				this.Frames[i].Index = reader.ReadUnsignedNext();
				this.Frames[i].Limit = reader.ReadUnsignedAdvance();
			}
			short layerCount = reader.ReadInt16FiveMasked();
			this.Layers = new SampleData[(int)layerCount];
			for (int j = 0; j < (int)layerCount; j++)
			{
				this.Layers[j] = new SampleData();
				sbyte partCount = reader.RetrieveSByte();
				this.Layers[j].LeftSamples = new short[(int)partCount];
				this.Layers[j].RightSamples = new short[(int)partCount];
				this.Layers[j].SignedSamples = new sbyte[(int)partCount];
				for (int k = 1; k < (int)partCount; k++)
				{
					this.Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
					this.Layers[j].RightSamples[k] = reader.ReadInt16FiveBytes();
					this.Layers[j].SignedSamples[k] = reader.GetSByteBeta();
					if (j == 0)
					{
						if (minX > this.Layers[j].LeftSamples[k])
						{
							minX = this.Layers[j].LeftSamples[k];
						}
						if (minY > this.Layers[j].RightSamples[k])
						{
							minY = this.Layers[j].RightSamples[k];
						}
						if (maxX < this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index)
						{
							maxX = this.Layers[j].LeftSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Index;
						}
						if (maxY < this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit)
						{
							maxY = this.Layers[j].RightSamples[k] + this.Frames[(int)this.Layers[j].SignedSamples[k]].Limit;
						}
						this.Width = maxX - minX;
						this.Height = maxY - minY;
					}
				}
			}
			short sequenceLength = reader.ReadInt16FiveMasked();
			this.Sequence = new short[(int)sequenceLength];
			// Versions below -111 store a plain list and return.
			if (this.Version < -111)
			{
				for (int l = 1; l < (int)sequenceLength; l++)
				{
					this.Sequence[l] = reader.ReadInt16BigEndian();
				}
				return;
			}
			short groupIndex = 1;
			short[] array = new short[(int)sequenceLength];
			int count = 1;
			// Here the flag starts false and is set by any data value, the reverse of
			// ParseVariantE.
			bool flag = false;
			for (int m = 1; m < (int)sequenceLength; m++)
			{
				short value = reader.ReadInt16FiveBytes();
				this.Sequence[m] = value;
				// Values of -180 or more (value + 100 >= -80) count as data; lower values are
				// markers whose slot is AbsoluteMagnitude(value - 88).
				if (value + 100 >= -80)
				{
					array[count] = value;
					flag = true;
				}
				else
				{
					groupIndex = (short)MathTables.AbsoluteMagnitude(value - 88);
					this.Groups[(int)groupIndex] = new short[count];
					Array.Copy(array, 1, this.Groups[(int)groupIndex], 0, count);
					count = 0;
				}
			}
			if (!flag)
			{
				this.Groups[1] = new short[count];
				Array.Copy(array, 1, this.Groups[(int)groupIndex], 0, count);
				return;
			}
		}
		catch (Exception ex)
		{
			SharedStateSyncer.SyncSharedSlot066(string.Concat(new object[]
			{
				"Đang Mặc Đồ!",
				ex
			}));
		}
	}

	/// <summary>
	/// Wraps the raw array in a fresh reader positioned at its start and decodes it with
	/// ParseVariantC only.
	/// </summary>
	public void LoadFromBytes(sbyte[] data)
	{
		SignedByteReader reader = new SignedByteReader(data);
		this.ParseVariantC(reader);
	}

	/// <summary>
	/// If SafeAssetLoader throws, the method returns and leaves the set untouched. Otherwise the
	/// loader's reader is handed to ParseAlternate.
	/// </summary>
	public void LoadFromFile4(string path)
	{
		ResourceLoader loader = null;
		try
		{
			loader = SafeAssetLoader.TryLoadAsset06(path);
		}
		catch (Exception)
		{
			return;
		}
		this.ParseAlternate(loader.Reader);
	}

	/// <summary>
	/// Returns the stored array itself, so changes made by a caller show up in this set.
	/// </summary>
	public short[] GetIndices()
	{
		return this.Sequence;
	}

	/// <summary>
	/// Matches on each frame's Total field rather than its position in Frames, scanning in order.
	/// The first match wins, and null is returned when nothing matches.
	/// </summary>
	public Counters FindFrame2(sbyte frameId)
	{
		for (int i = 0; i < this.Frames.Length; i++)
		{
			if (this.Frames[i].Total == frameId)
			{
				return this.Frames[i];
			}
		}
		return null;
	}
}
