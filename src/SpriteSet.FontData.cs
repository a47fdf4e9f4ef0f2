/*
 * Reads a sprite layout from a SignedByteReader and draws it. The parse methods fill Frames with
 * per-frame records, Layers with per-part offsets and the frame each part uses, and Sequence, and
 * they set Width and Height from the bounding box of layer 0. ParseFontWithCharMap can also split
 * Sequence into Groups, which GetCharGlyphs then serves. The draw methods walk one layer's parts,
 * look up each part's frame through FindFrame and pass it to the UiPainter at the part's offset.
 * They read Layers and Image as they stand, so a parse has to finish first.
 */
using System;

#nullable disable
public partial class SpriteSet
{
  /// <summary>
  /// All sixteen slots start null. ParseFontWithCharMap fills some of them, and GetCharGlyphs
  /// treats a null slot as a one-element array.
  /// </summary>
  public short[][] Groups = new short[16 /*0x10*/][];

  /// <summary>
  /// Reads in a fixed order: frame records, then layers with their parts, then Sequence.
  /// </summary>
  public void ParseFontData(SignedByteReader reader)
  {
    // The bounds start at 0, so the box always includes the origin: the minimums never rise above
    // 0 and the maximums never fall below it.
    int minX = 0;
    int minY = 0;
    int maxX = 0;
    int maxY = 0;
    try
    {
      sbyte frameCount = reader.PullSByteThree();
      MathTables.LogDetail("Nhập Chỉ Số Nội Tại" + frameCount.ToString());
      // The count is a signed byte, so a negative value makes this allocation throw, and the catch
      // below ends the parse.
      this.Frames = new Counters[(int) frameCount];
      for (int frame = 0; frame < (int) frameCount; ++frame)
      {
        this.Frames[frame] = new Counters();
        this.Frames[frame].Total = reader.RetrieveSByte();
        this.Frames[frame].Height = reader.ReadByteOffsetWrap();
        this.Frames[frame].Depth = reader.ReadByteOffset256();
        this.Frames[frame].Index = reader.ReadUnsignedStrict();
        this.Frames[frame].Limit = reader.ReadByteOffset256();
      }
      short layerCount = reader.ReadInt16SixBytes();
      this.Layers = new SampleData[(int) layerCount];
      for (int layer = 0; layer < this.Layers.Length; ++layer)
      {
        this.Layers[layer] = new SampleData();
        sbyte partCount = reader.RetrieveSByte();
        this.Layers[layer].LeftSamples = new short[(int) partCount];
        this.Layers[layer].RightSamples = new short[(int) partCount];
        this.Layers[layer].SignedSamples = new sbyte[(int) partCount];
        for (int part = 0; part < (int) partCount; ++part)
        {
          this.Layers[layer].LeftSamples[part] = reader.ReadInt16FiveBytes();
          this.Layers[layer].RightSamples[part] = reader.ReadInt16FiveMasked();
          this.Layers[layer].SignedSamples[part] = reader.GetSByteBeta();
          // Only layer 0 sets Width and Height. A part reaches right by its frame's Index and down
          // by its Limit. For parts at (-3, 2) with Index 10 and Limit 8, and at (4, -1) with
          // Index 6 and Limit 5, the bounds are minX -3, maxX 10, minY -1 and maxY 10, so Width is
          // 13 and Height is 11.
          if (layer == 0)
          {
            if (minX > (int) this.Layers[layer].LeftSamples[part])
              minX = (int) this.Layers[layer].LeftSamples[part];
            if (minY > (int) this.Layers[layer].RightSamples[part])
              minY = (int) this.Layers[layer].RightSamples[part];
            // SignedSamples indexes Frames, so each value must lie in 0 to frameCount - 1. Any
            // other value throws.
            if (maxX < (int) this.Layers[layer].LeftSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Index)
              maxX = (int) this.Layers[layer].LeftSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Index;
            if (maxY < (int) this.Layers[layer].RightSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Limit)
              maxY = (int) this.Layers[layer].RightSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Limit;
            this.Width = maxX - minX;
            this.Height = maxY - minY;
          }
        }
      }
      this.Sequence = new short[(int) reader.ReadInt16FiveMasked()];
      for (int item = 0; item < this.Sequence.Length; ++item)
        this.Sequence[item] = reader.ReadInt16SixBytes();
    }
    catch (Exception ex)
    {
      string trace = ex.StackTrace.ToString();
      // Fields assigned before the failure keep their new values and the rest keep their old ones.
      // Only a status message is logged.
      MathTables.LogStatus("Kéo lên để cập nhật thêm");
    }
  }

  public void LoadFontFile(string path)
  {
    ResourceLoader loader = (ResourceLoader) null;
    try
    {
      // If the load throws, the method returns without parsing. Otherwise the loader's reader goes
      // to ParseVariantB.
      loader = SafeAssetLoader.TryLoadAsset05(path);
    }
    catch (Exception ex)
    {
      return;
    }
    this.ParseVariantB(loader.Reader);
  }

  /// <summary>
  /// Draws every part of one layer. The orientation decides whether the x offsets are added or
  /// subtracted, and the anchor decides the vertical shift.
  /// </summary>
  public void DrawFrameWithOrientation(
    UiPainter painter,
    int layerIndex,
    int x,
    int y,
    int orientation,
    int anchor)
  {
    // An empty or missing Layers draws nothing. layerIndex is used outside the try, so it must be
    // a valid index into Layers.
    if (this.Layers == null || this.Layers.Length == 0)
      return;
    SampleData layer = this.Layers[layerIndex];
    for (int index = 0; index < layer.LeftSamples.Length; ++index)
    {
      // The frame's Height, Depth, Index and Limit go to the painter in that order.
      Counters frame = this.FindFrame(layer.SignedSamples[index]);
      try
      {
        // Orientations -1 and 0 add each part's x offset, while 1 and 2 subtract it, which mirrors
        // the layer around x. Any other value draws nothing. A part whose draw throws is skipped
        // and the loop goes on to the next part.
        switch (orientation)
        {
          case -1:
            painter.RenderTextureAt(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 0, x + (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index], 0);
            continue;
          case 0:
            painter.RenderTextureAt(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 0, x + (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 0 && anchor > 1 ? GameState.PaintOffsetY : 0), 1);
            continue;
          case 1:
            // An anchor of 2 or 3 raises the part by GameState.PaintOffsetY, and any other anchor
            // raises it by 1.
            painter.RenderTexture(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 8, x - (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 4 && anchor > 1 ? GameState.PaintOffsetY : 1), RecordKeys.FlagMaskThree);
            continue;
          case 2:
            // Anchors 2 through 5 raise the part by PaintOffsetY, and any other anchor leaves y
            // unchanged.
            painter.RenderTextureMasked(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 7, x - (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 6 && anchor > 1 ? GameState.PaintOffsetY : 0), RecordKeys.FlagMaskSeven);
            continue;
          default:
            continue;
        }
      }
      catch (Exception ex)
      {
      }
    }
  }

  public void ParseFontWithCharMap(SignedByteReader reader)
  {
    int minX = 0;
    int minY = 0;
    int maxX = 0;
    int maxY = 0;
    try
    {
      // Same layout as ParseFontData, read with different reader calls.
      sbyte frameCount = reader.PullSByte();
      this.Frames = new Counters[(int) frameCount];
      for (int frame = 0; frame < (int) frameCount; ++frame)
      {
        this.Frames[frame] = new Counters();
        this.Frames[frame].Total = reader.GetSByteBeta();
        this.Frames[frame].Height = reader.ReadByteOffsetWrap();
        this.Frames[frame].Depth = reader.ReadUnsignedStrict();
        this.Frames[frame].Index = reader.ReadUnsignedAdvance();
        this.Frames[frame].Limit = reader.ReadUnsignedNext();
      }
      short layerCount = reader.ReadInt16BigEndian();
      this.Layers = new SampleData[(int) layerCount];
      for (int layer = 0; layer < (int) layerCount; ++layer)
      {
        this.Layers[layer] = new SampleData();
        sbyte partCount = reader.ObtainSByte();
        this.Layers[layer].LeftSamples = new short[(int) partCount];
        this.Layers[layer].RightSamples = new short[(int) partCount];
        this.Layers[layer].SignedSamples = new sbyte[(int) partCount];
        for (int part = 0; part < (int) partCount; ++part)
        {
          this.Layers[layer].LeftSamples[part] = reader.ReadInt16SixBytes();
          this.Layers[layer].RightSamples[part] = reader.ReadInt16FiveBytes();
          this.Layers[layer].SignedSamples[part] = reader.PullSByte();
          if (layer == 0)
          {
            if (minX > (int) this.Layers[layer].LeftSamples[part])
              minX = (int) this.Layers[layer].LeftSamples[part];
            if (minY > (int) this.Layers[layer].RightSamples[part])
              minY = (int) this.Layers[layer].RightSamples[part];
            if (maxX < (int) this.Layers[layer].LeftSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Index)
              maxX = (int) this.Layers[layer].LeftSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Index;
            if (maxY < (int) this.Layers[layer].RightSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Limit)
              maxY = (int) this.Layers[layer].RightSamples[part] + (int) this.Frames[(int) this.Layers[layer].SignedSamples[part]].Limit;
            this.Width = maxX - minX;
            this.Height = maxY - minY;
          }
        }
      }
      short sequenceLength = reader.ReadInt16FiveBytes();
      this.Sequence = new short[(int) sequenceLength];
      // At Version -173 or above, Sequence is also split into Groups. Otherwise it is read whole,
      // starting at index 0.
      if (this.Version >= -173)
      {
        short group = 1;
        short[] buffer = new short[(int) sequenceLength];
        int count = 0;
        // Starting at 1 leaves Sequence[0] at 0 and reads one value fewer than sequenceLength.
        for (int item = 1; item < (int) sequenceLength; ++item)
        {
          short value = reader.ReadInt16SixBytes();
          this.Sequence[item] = value;
          // Values of 100 or more (100 - 133 = -33) collect in buffer. A smaller value ends the
          // run and stores it in the Groups slot |value - 182|, which must be below 16 or the
          // store throws.
          if ((int) value - 133 >= -33)
          {
            buffer[count++] = value;
          }
          else
          {
            group = (short) MathTables.AbsoluteOfInt((int) value - 182);
            this.Groups[(int) group] = new short[count];
            Array.Copy((Array) buffer, 0, (Array) this.Groups[(int) group], 0, count);
            count = 0;
          }
        }
        // Whatever is buffered after the last marker goes to Groups[1] and replaces any run stored
        // there earlier.
        this.Groups[1] = new short[count];
        Array.Copy((Array) buffer, 0, (Array) this.Groups[1], 0, count);
      }
      else
      {
        for (int item = 0; item < (int) sequenceLength; ++item)
          this.Sequence[item] = reader.ReadInt16SixBytes();
      }
    }
    catch (Exception ex)
    {
      // The exception text is appended to a fixed string and passed to
      // SharedStateSyncer.SyncSharedSlot052. Fields assigned before the failure stay as they are.
      SharedStateSyncer.SyncSharedSlot052("/myfont/tahoma_7" + ((object) ex).ToString());
    }
  }

  /// <summary>
  /// Returns the Sequence array itself, so a caller's changes to it show up here.
  /// </summary>
  public short[] GetCharWidths() => this.Sequence;

  /// <summary>
  /// Wraps the bytes in a new reader and passes it, with flag, to ReadVersionWithFlag.
  /// </summary>
  public void LoadFromBytes4(sbyte[] data, sbyte flag)
  {
    this.ReadVersionWithFlag(new SignedByteReader(data), flag);
  }

  public short[] GetCharGlyphs(int charCode)
  {
    // Codes of 16 or more fall back to slot 0, so code 20 reads Groups[0]. A null slot yields a
    // new array that holds a single 0.
    if (charCode >= this.Groups.Length)
      charCode = 0;
    return this.Groups[charCode] == null ? new short[1] : this.Groups[charCode];
  }

  /// <summary>
  /// Walks a layer like DrawFrameWithOrientation, but with wider anchor ranges and different
  /// painter flags.
  /// </summary>
  public void DrawFrameWithAlignment(
    UiPainter painter,
    int layerIndex,
    int x,
    int y,
    int orientation,
    int anchor)
  {
    if (this.Layers == null || this.Layers.Length == 0)
      return;
    SampleData layer = this.Layers[layerIndex];
    for (int index = 0; index < layer.LeftSamples.Length; ++index)
    {
      Counters frame = this.FindFrame(layer.SignedSamples[index]);
      try
      {
        switch (orientation)
        {
          case -1:
            painter.RenderTexture(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 1, x + (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index], 0);
            continue;
          case 0:
            // Anchors 1 through 5 raise the part by PaintOffsetY.
            painter.RenderTextureAt(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 1, x + (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 6 && anchor > 0 ? GameState.PaintOffsetY : 0), 0);
            continue;
          case 1:
            // Anchors 2 through 6 raise the part by PaintOffsetY, and any other anchor raises it
            // by 1.
            painter.RenderTexture(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 0, x - (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 7 && anchor > 1 ? GameState.PaintOffsetY : 1), RecordKeys.FlagMaskThree);
            continue;
          case 2:
            // Anchors 2 through 7 raise the part by PaintOffsetY, and any other anchor leaves y
            // unchanged.
            painter.RenderTextureMasked(this.Image, frame.Height, frame.Depth, (int) frame.Index, (int) frame.Limit, 1, x - (int) layer.LeftSamples[index], y + (int) layer.RightSamples[index] - (anchor < 8 && anchor > 1 ? GameState.PaintOffsetY : 0), RecordKeys.FlagMaskSeven);
            continue;
          default:
            continue;
        }
      }
      catch (Exception ex)
      {
      }
    }
  }
}
