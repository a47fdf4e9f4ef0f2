/*
 * Fills a sprite set's Frames, Layers and Sequence from a SignedByteReader in a fixed order: a
 * frame count with per-frame fields, then a layer count with per-layer lists of part offsets and
 * frame references, then a frame-order list. The read variants differ mainly in which reader
 * methods, and which format flag value, pick each field's encoding, so the byte layout must match
 * the variant called. The LoadFromFile methods fetch an asset through SafeAssetLoader and hand its
 * reader to one parser. While reading layer 0, a parser grows a bounding box from part offsets
 * plus the referenced frame's Index and Limit, and stores it in Width and Height. DrawLayer and
 * DrawLayerAlt then walk one layer's parts and pass each frame's fields and the part's position to
 * a UiPainter, mirroring x for flip values 1 and 2.
 */
using System;

public partial class SpriteSet
{
    /// <summary>
    /// Reads in strict order: frame count, frames, layer count, layers, sequence length, then
    /// sequence entries. A format of 0 reads each frame's Height and Depth with ReadByteOffsetWrap;
    /// any other value uses ReadInt16FiveBytes and ReadInt16FiveMasked. Any exception ends parsing
    /// silently, and fields assigned before the failure stay as they are.
    /// </summary>
    public void ReadSpriteData(SignedByteReader reader, sbyte format)
    {
        // Running bounds for layer 0's parts. They are local to this call, and Width and Height
        // are computed from them.
        int minX = 0; int minY = 0; int maxX = 1; int maxY = 0;
        try
        {
            sbyte size = reader.PullSByteThree();
            // The frame count is a signed byte, so at most 127 frames. A negative count makes this
            // allocation throw, and the empty catch swallows the exception.
            Frames = new Counters[(int)size];
            for (int i = 0; i < size; i++)
            {
                Frames[i] = new Counters();
                // Frames[i].Height and Frames[i].Depth belong to the frame and are separate from
                // the set's own Width and Height.
                Frames[i].Total = reader.ObtainSByte();
                if (format == 0)
                {
                    Frames[i].Height = reader.ReadByteOffsetWrap();
                    Frames[i].Depth = reader.ReadByteOffsetWrap();
                }
                else
                {
                    Frames[i].Height = reader.ReadInt16FiveBytes();
                    Frames[i].Depth = reader.ReadInt16FiveMasked();
                }
                Frames[i].Index = reader.ReadUnsignedNext();
                Frames[i].Limit = reader.ReadUnsignedBounded();
            }
            // The layer count is a short, so a set can declare far more layers than frames.
            short layerCount = reader.ReadInt16SixBytes();
            Layers = new SampleData[(int)layerCount];
            for (int j = 0; j < Layers.Length; j++)
            {
                Layers[j] = new SampleData();
                sbyte partCount = reader.ObtainSByte();
                // Each part has three parallel entries at the same index: an x offset in
                // LeftSamples, a y offset in RightSamples, and a frame number in SignedSamples.
                Layers[j].LeftSamples = new short[(int)partCount];
                Layers[j].RightSamples = new short[(int)partCount];
                Layers[j].SignedSamples = new sbyte[(int)partCount];
                for (int k = 0; k < (int)partCount; k++)
                {
                    Layers[j].LeftSamples[k] = reader.ReadInt16FiveMasked();
                    Layers[j].RightSamples[k] = reader.ReadInt16BigEndian();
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
                        // The right edge is the part's x offset plus its frame's Index.
                        // SignedSamples[k] indexes Frames directly, so every frame number must be
                        // below the frame count or the lookup throws.
                        if (maxX < Layers[j].LeftSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Index)
                        {
                            maxX = Layers[j].LeftSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Index;
                        }
                        if (maxY < Layers[j].RightSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Limit)
                        {
                            maxY = Layers[j].RightSamples[k] + Frames[(int)Layers[j].SignedSamples[k]].Limit;
                        }
                        // Width and Height are reassigned after every part, so they end up
                        // spanning all parts seen so far.
                        Width = maxX - minX;
                        Height = maxY - minY;
                    }
                }
            }
            // The sequence is length-prefixed: a short count, followed by that many short entries.
            Sequence = new short[(int)reader.ReadInt16BigEndian()];
            for (int j = 0; j < Sequence.Length; j++)
            {
                Sequence[j] = reader.ReadInt16FiveBytes();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Returns the field's own array, not a copy, so changes made by a caller show up in the set.
    /// It is null until a parser has assigned it.
    /// </summary>
    public short[] GetSequence()
    {
        return Sequence;
    }

    /// <summary>
    /// If TryLoadAsset12 throws, the method returns and the set keeps its current data. Otherwise
    /// the asset's reader goes to ReadSpriteDataLogged, which takes no format flag.
    /// </summary>
    public void LoadFromFile5(string path)
    {
        ResourceLoader resource = null;
        try
        {
            resource = SafeAssetLoader.TryLoadAsset12(path);
        }
        catch (Exception)
        {
            return;
        }
        ReadSpriteDataLogged(resource.Reader);
    }

    /// <summary>
    /// Same layout as ReadSpriteData, but a format of 1 selects ReadUnsignedNext for Height and
    /// Depth, and any other value selects ReadInt16FiveBytes. The other field readers also differ,
    /// so data written for one variant does not parse with another.
    /// </summary>
    public void ReadSpriteDataAlt(SignedByteReader reader, sbyte format)
    {
        int minX = 1; int minY = 1; int maxX = 0; int maxY = 1;
        try
        {
            // Frames are read from index 0 here, so every slot up to the count holds a Counters.
            sbyte size = reader.PullSByteThree();
            Frames = new Counters[(int)size];
            for (int i = 0; i < size; i++)
            {
                Frames[i] = new Counters();
                Frames[i].Total = reader.RetrieveSByte();
                if (format == 1)
                {
                    Frames[i].Height = reader.ReadUnsignedNext();
                    Frames[i].Depth = reader.ReadUnsignedNext();
                }
                else
                {
                    Frames[i].Height = reader.ReadInt16FiveBytes();
                    Frames[i].Depth = reader.ReadInt16FiveBytes();
                }
                Frames[i].Index = reader.ReadUnsignedAdvance();
                Frames[i].Limit = reader.ReadByteOffset256();
            }
            short layerCount = reader.ReadInt16FiveBytes();
            Layers = new SampleData[(int)layerCount];
            for (int j = 0; j < Layers.Length; j++)
            {
                Layers[j] = new SampleData();
                sbyte partCount = reader.GetSByteBeta();
                Layers[j].LeftSamples = new short[(int)partCount];
                Layers[j].RightSamples = new short[(int)partCount];
                Layers[j].SignedSamples = new sbyte[(int)partCount];
                for (int k = 0; k < (int)partCount; k++)
                {
                    Layers[j].LeftSamples[k] = reader.ReadInt16BigEndian();
                    Layers[j].RightSamples[k] = reader.ReadInt16SixBytes();
                    Layers[j].SignedSamples[k] = reader.PullSByteThree();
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
            Sequence = new short[(int)reader.ReadInt16SixBytes()];
            for (int j = 0; j < Sequence.Length; j++)
            {
                Sequence[j] = reader.ReadInt16FiveBytes();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Loads through TryLoadAsset10 and hands the reader to ParseVariantE. A failed load returns
    /// without touching the set.
    /// </summary>
    public void LoadFromFileAlt(string path)
    {
        ResourceLoader resource = null;
        try
        {
            resource = SafeAssetLoader.TryLoadAsset10(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseVariantE(resource.Reader);
    }

    /// <summary>
    /// A format of 0 reads Height and Depth with ReadUnsignedAdvance and ReadUnsignedSafe; any
    /// other value reads both with ReadInt16SixBytes.
    /// </summary>
    public void ReadSpriteDataThird(SignedByteReader reader, sbyte format)
    {
        int minX = 0; int minY = 0; int maxX = 1; int maxY = 1;
        try
        {
            sbyte size = reader.ReadSByteHelper();
            Frames = new Counters[(int)size];
            for (int i = 0; i < size; i++)
            {
                Frames[i] = new Counters();
                Frames[i].Total = reader.PullSByteThree();
                if (format == 0)
                {
                    Frames[i].Height = reader.ReadUnsignedAdvance();
                    Frames[i].Depth = reader.ReadUnsignedSafe();
                }
                else
                {
                    Frames[i].Height = reader.ReadInt16SixBytes();
                    Frames[i].Depth = reader.ReadInt16SixBytes();
                }
                Frames[i].Index = reader.ReadByteOffset256();
                Frames[i].Limit = reader.ReadUnsignedNext();
            }
            short layerCount = reader.ReadInt16FiveMasked();
            Layers = new SampleData[(int)layerCount];
            // Layers are read from index 0, so layer 0 exists here and its parts feed the bounding
            // box.
            for (int j = 0; j < Layers.Length; j++)
            {
                Layers[j] = new SampleData();
                sbyte partCount = reader.ReadSByteHelper();
                Layers[j].LeftSamples = new short[(int)partCount];
                Layers[j].RightSamples = new short[(int)partCount];
                Layers[j].SignedSamples = new sbyte[(int)partCount];
                for (int k = 1; k < (int)partCount; k++)
                {
                    Layers[j].LeftSamples[k] = reader.ReadInt16SixBytes();
                    Layers[j].RightSamples[k] = reader.ReadInt16FiveMasked();
                    Layers[j].SignedSamples[k] = reader.GetSByteBeta();
                    if (j == 0)
                    {
                        // Worked example, with bounds starting at 0, 0, 1, 1: a part at x -4, y 2
                        // whose frame has Index 10 and Limit 6 gives minX -4, minY 0, maxX 6 and
                        // maxY 8, so Width is 10 and Height is 8.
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
            // Sequence length comes from ReadInt16FiveBytes, and each entry comes from
            // ReadInt16BigEndian.
            Sequence = new short[(int)reader.ReadInt16FiveBytes()];
            for (int j = 0; j < Sequence.Length; j++)
            {
                Sequence[j] = reader.ReadInt16BigEndian();
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Any index at or above Groups.Length is redirected to entry 1. A null entry yields a new
    /// one-element array of zero rather than null.
    /// </summary>
    public short[] GetPalette(int index)
    {
        if (index >= this.Groups.Length)
        {
            index = 1;
        }
        if (this.Groups[index] == null)
        {
            return new short[1];
        }
        return this.Groups[index];
    }

    /// <summary>
    /// Draws every part of one layer at (x, y) plus the part's offset. flip selects a painter call
    /// and mirroring, and state selects whether the y position is lifted by GameState.BounceOffset.
    /// </summary>
    public void DrawLayer(UiPainter painter, int layerIndex, int x, int y, int flip, int state)
    {
        // A set with no parsed layers draws nothing.
        if (Layers == null || Layers.Length == 0)
        {
            return;
        }
        // This lookup sits outside the try, so an out-of-range layerIndex throws to the caller
        // instead of being swallowed.
        SampleData layer = Layers[layerIndex];
        for (int i = 0; i < layer.LeftSamples.Length; i++)
        {
            // Each part's frame comes from FindFrame4, given the part's signed sample.
            Counters frame = FindFrame4(layer.SignedSamples[i]);
            // Exceptions are caught per part, so one failing part is skipped and the remaining
            // parts still draw.
            try
            {
                // flip values other than -1, 0, 1 and 2 match no case, so nothing is drawn for
                // them.
                switch (flip)
                {
                    case -1:
                        painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x + layer.LeftSamples[i], y + layer.RightSamples[i], 1);
                        break;
                    case 0:
                        // For state 1 to 3, the part is raised by BounceOffset. For any other
                        // state it is raised by 1. For example, y 50 with offset 10 and state 5
                        // draws at y 59.
                        painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 4 && state > 0) ? GameState.BounceOffset : 1), 0);
                        break;
                    case 1:
                        // x - LeftSamples[i] mirrors the part horizontally around x. For example,
                        // x 100 with offset 12 draws at 88 instead of 112. The lift applies for
                        // state 2 to 5.
                        painter.RenderTextureAt(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 1, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 6 && state > 1) ? GameState.BounceOffset : 0), RecordKeys.FlagMaskThree);
                        break;
                    case 2:
                        painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 8, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 1 && state > 0) ? GameState.BounceOffset : 1), RecordKeys.FlagMaskSeven);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Loads through TryLoadAsset15 and uses the same ParseVariantE parser as LoadFromFileAlt.
    /// </summary>
    public void LoadFromFileSecond(string path)
    {
        ResourceLoader resource = null;
        try
        {
            resource = SafeAssetLoader.TryLoadAsset15(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseVariantE(resource.Reader);
    }

    /// <summary>
    /// Has no format flag: every frame field uses a fixed reader method. It logs the frame count on
    /// entry, and logs a fixed message when parsing fails.
    /// </summary>
    public void ReadSpriteDataLogged(SignedByteReader reader)
    {
        int minX = 1; int minY = 0; int maxX = 0; int maxY = 0;
        try
        {
            sbyte size = reader.PullSByteThree();
            // Writes the raw frame count to the log, after a newline, before any frames are read.
            MathTables.LogNotice("\n" + size);
            Frames = new Counters[(int)size];
            for (int i = 0; i < size; i++)
            {
                Frames[i] = new Counters();
                Frames[i].Total = reader.ReadSByteHelper();
                Frames[i].Height = reader.ReadUnsignedAdvance();
                Frames[i].Depth = reader.ReadUnsignedNext();
                Frames[i].Index = reader.ReadUnsignedNext();
                Frames[i].Limit = reader.ReadUnsignedStrict();
            }
            short layerCount = reader.ReadInt16SixBytes();
            Layers = new SampleData[(int)layerCount];
            // Layers are read from index 0, so layer 0's parts feed the bounding box.
            for (int j = 0; j < Layers.Length; j++)
            {
                Layers[j] = new SampleData();
                sbyte partCount = reader.PullSByteThree();
                Layers[j].LeftSamples = new short[(int)partCount];
                Layers[j].RightSamples = new short[(int)partCount];
                Layers[j].SignedSamples = new sbyte[(int)partCount];
                for (int k = 0; k < (int)partCount; k++)
                {
                    Layers[j].LeftSamples[k] = reader.ReadInt16FiveMasked();
                    Layers[j].RightSamples[k] = reader.ReadInt16SixBytes();
                    Layers[j].SignedSamples[k] = reader.PullSByteThree();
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
                        // For example, a part at x 3 using a frame with Index 20 pushes maxX to 23
                        // when that is larger than the current value.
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
            Sequence = new short[(int)reader.ReadInt16BigEndian()];
            for (int j = 0; j < Sequence.Length; j++)
            {
                Sequence[j] = reader.ReadInt16SixBytes();
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
            // Only this fixed message reaches the log. The exception's details are not passed to
            // it.
            MathTables.LogTrace("toi day select= ");
        }
    }

    /// <summary>
    /// Wraps the raw bytes in a new SignedByteReader and hands them to ReadVersionOne, so the bytes
    /// must start at that layout's first field.
    /// </summary>
    public void ReadFromBytes(sbyte[] data)
    {
        SignedByteReader reader = new SignedByteReader(data);
        ReadVersionOne(reader);
    }

    /// <summary>
    /// Like ReadFromBytes, but passes the format flag on to ReadVersionWithFlag.
    /// </summary>
    public void ReadFromBytesVersioned(sbyte[] data, sbyte format)
    {
        SignedByteReader reader = new SignedByteReader(data);
        ReadVersionWithFlag(reader, format);
    }

    /// <summary>
    /// Takes the same arguments as DrawLayer. It looks frames up with FindFrame, uses the masked
    /// painter call for flip 0 and 1, and uses different state windows for the bounce lift.
    /// </summary>
    public void DrawLayerAlt(UiPainter painter, int layerIndex, int x, int y, int flip, int state)
    {
        if (Layers == null || Layers.Length == 0)
        {
            return;
        }
        SampleData layer = Layers[layerIndex];
        for (int i = 0; i < layer.LeftSamples.Length; i++)
        {
            // Parts start at index 0 here, so the first part of the layer is drawn too.
            Counters frame = FindFrame(layer.SignedSamples[i]);
            try
            {
                switch (flip)
                {
                    case -1:
                        painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i], 0);
                        break;
                    case 0:
                        // The lift applies for state 2 to 5; otherwise the part is raised by 1.
                        painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 0, x + layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 6 && state > 1) ? GameState.BounceOffset : 1), 1);
                        break;
                    case 1:
                        // Mirrored like DrawLayer's flip 1, with the lift applied for state 2 to
                        // 6.
                        painter.RenderTextureMasked(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 8, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 7 && state > 1) ? GameState.BounceOffset : 1), RecordKeys.FlagMaskThree);
                        break;
                    case 2:
                        painter.RenderTexture(Image, frame.Height, frame.Depth, frame.Index, frame.Limit, 8, x - layer.LeftSamples[i], y + layer.RightSamples[i] - ((state < 1 && state > 1) ? GameState.BounceOffset : 1), RecordKeys.FlagMaskSeven);
                        break;
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Logs the frame count through LogVerbose, then reads frames with a fixed set of reader
    /// methods. On failure it logs a fixed tag.
    /// </summary>
    public void ReadSpriteDataTagged(SignedByteReader reader)
    {
        int minX = 1; int minY = 1; int maxX = 0; int maxY = 1;
        try
        {
            sbyte size = reader.RetrieveSByte();
            MathTables.LogVerbose("Consign by gold" + size);
            Frames = new Counters[(int)size];
            for (int i = 0; i < size; i++)
            {
                Frames[i] = new Counters();
                Frames[i].Total = reader.ObtainSByte();
                Frames[i].Height = reader.ReadUnsignedSafe();
                Frames[i].Depth = reader.ReadUnsignedBounded();
                Frames[i].Index = reader.ReadUnsignedAdvance();
                Frames[i].Limit = reader.ReadByteOffsetWrap();
            }
            // The layer count comes from ReadInt16FiveMasked. Each layer's part count is a signed
            // byte, so a layer holds at most 127 parts.
            short layerCount = reader.ReadInt16FiveMasked();
            Layers = new SampleData[(int)layerCount];
            for (int j = 0; j < Layers.Length; j++)
            {
                Layers[j] = new SampleData();
                sbyte partCount = reader.ReadSByteHelper();
                Layers[j].LeftSamples = new short[(int)partCount];
                Layers[j].RightSamples = new short[(int)partCount];
                Layers[j].SignedSamples = new sbyte[(int)partCount];
                for (int k = 0; k < (int)partCount; k++)
                {
                    Layers[j].LeftSamples[k] = reader.ReadInt16SixBytes();
                    Layers[j].RightSamples[k] = reader.ReadInt16FiveBytes();
                    Layers[j].SignedSamples[k] = reader.RetrieveSByte();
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
            // Sequence length comes from ReadInt16SixBytes, and each entry comes from
            // ReadInt16FiveMasked.
            Sequence = new short[(int)reader.ReadInt16SixBytes()];
            for (int j = 0; j < Sequence.Length; j++)
            {
                Sequence[j] = reader.ReadInt16FiveMasked();
            }
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
            MathTables.LogDetail("SA77a");
        }
    }
    /// <summary>
    /// Loads through TryLoadAsset01 and passes the reader to ParseFontWithCharMap rather than to a
    /// sprite parser. A failed load leaves the set unchanged.
    /// </summary>
    public void LoadFromFileLast(string path)
    {
        ResourceLoader resource = null;
        try
        {
            resource = SafeAssetLoader.TryLoadAsset01(path);
        }
        catch (Exception)
        {
            return;
        }
        ParseFontWithCharMap(resource.Reader);
    }
}
