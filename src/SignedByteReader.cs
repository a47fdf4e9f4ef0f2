/// <summary>
/// Reads values from a signed byte array through a forward cursor (`position`): single bytes,
/// bools, big-endian 16-, 32- and 64-bit integers, and strings stored as a 2-byte big-endian length
/// followed by UTF-8 bytes. The byte, bool, fill and string readers fetch through ReadSByteOrThrow,
/// which advances the cursor and throws an exception at the end of the data. The integer readers
/// index `Data` directly, so at the end they throw IndexOutOfRangeException instead. One saved
/// cursor value (`markPosition`) can be recorded by the mark methods and restored by the rewind
/// methods. Most public members are alternate names that forward to these few readers.
/// </summary>
public class SignedByteReader {
    /// <summary>
    /// Public and reassignable; every read and the remaining-count methods dereference it, so after
    /// any of the clearing methods set it to null they throw NullReferenceException until a new
    /// array is assigned.
    /// </summary>
    public sbyte[] Data;
    private int position;
    /// <summary>
    /// Starts at 0, so rewinding before any mark is set moves the cursor back to the start of the
    /// data.
    /// </summary>
    private int markPosition;
    public void ClearData() {
        Data = null;
    }
    public sbyte PullSByte() {
        return ReadSByteOrThrow();
    }
    public void RewindToMark() {
        position = markPosition;
    }
    public void RestorePosition() {
        position = markPosition;
    }
    /// <summary>
    /// Records the current cursor so a later rewind can re-read from here; only one mark is kept,
    /// and each call replaces the previous one.
    /// </summary>
    public void SetMark(int readLimit) {
        markPosition = position;
    }
    public void ReleaseBuffer() {
        Data = null;
    }
    public void ResetToMark() {
        position = markPosition;
    }
    public void DropBuffer() {
        Data = null;
    }
    public SignedByteReader(sbyte[] data) {
        Data = data;
    }
    public void RevertToMark() {
        position = markPosition;
    }
    /// <summary>
    /// Shifts the value left one byte per step and ORs in the next byte masked to 0..255, so the
    /// first byte is the high byte: bytes 0x01, 0xFF give 511, and 0xFF, 0xFE give -2 once the
    /// result is truncated to short.
    /// </summary>
    public short ReadInt16BigEndian() {
        short value = 0;
        for (int i = 0; i < 2; i++) {
            value <<= 8;
            value |= (short)(255 & Data[position++]);
        }
        return value;
    }
    /// <summary>
    /// Same loop as the 16-bit reader over eight bytes; each masked byte is a non-negative int, so
    /// OR-ing it into the long never spreads a sign bit into the upper bits.
    /// </summary>
    public long ReadInt64BigEndian() {
        long value = 0L;
        for (int i = 0; i < 8; i++) {
            value <<= 8;
            value |= 255 & Data[position++];
        }
        return value;
    }
    public string ReadPrefixedStringThree() {
        short length = ReadInt16BigEndian();
        byte[] bytes = new byte[(int)length];
        for (int i = 0; i < length; i++) {
            bytes[i] = ToByteOffset256(ReadSByteOrThrow());
        }
        return ((System.Text.Encoding)new System.Text.UTF8Encoding()).GetString(bytes);
    }
    public void ReturnToMark() {
        position = markPosition;
    }
    public sbyte AcquireSByte() {
        return ReadSByteOrThrow();
    }
    public void UnloadData() {
        Data = null;
    }
    public void FreeData() {
        Data = null;
    }
    public void DiscardData() {
        Data = null;
    }
    /// <summary>
    /// Writes `count` bytes into `buffer` starting at index `offset`, leaving the rest of the
    /// buffer alone; a null buffer reads nothing. If the data runs out part way, ReadSByteOrThrow
    /// throws, and the bytes already copied stay in the buffer with the cursor at the end.
    /// </summary>
    public void FillRangeFromZero(ref sbyte[] buffer, int offset, int count) {
        if (buffer == null) {
            return;
        }
        for (int i = 0; i < count; i++) {
            buffer[i + offset] = ReadSByteOrThrow();
            if (position > Data.Length) {
                break;
            }
        }
    }
    public void StoreMark(int readLimit) {
        markPosition = position;
    }
    public void EraseData() {
        Data = null;
    }
    public int RemainingBytes() {
        return Data.Length - position;
    }
    public bool IsNextPositiveFagc() {
        return ReadSByteOrThrow() > 0;
    }
    public void ClearBufferRef() {
        Data = null;
    }
    public sbyte GetSByteAlt() {
        return ReadSByteOrThrow();
    }
    public void SaveMarkAt(int readLimit) {
        markPosition = position;
    }
    /// <summary>
    /// Array form of ToByteOffset256: -1 maps to 255 and -128 maps to 128, while 0..127 keep their
    /// value; a null input throws NullReferenceException.
    /// </summary>
    public static byte[] MapToBytesOffset256(sbyte[] values) {
        byte[] result = new byte[values.Length];
        for (int i = 0; i < values.Length; i++) {
            if (values[i] > 0) {
                result[i] = (byte)values[i];
            } else {
                result[i] = (byte)(values[i] + 256);
            }
        }
        return result;
    }
    /// <summary>
    /// On success returns the buffer length, and returns 0 for a null buffer. If the data ends
    /// first, ReadSByteOrThrow throws, leaving the buffer partly filled.
    /// </summary>
    public int FillSBytesCount(ref sbyte[] buffer) {
        if (buffer == null) {
            return 0;
        }
        int count = 0;
        for (int i = 0; i < buffer.Length; i++) {
            buffer[i] = ReadSByteOrThrow();
            if (position > Data.Length) {
                return -1;
            }
            count++;
        }
        return count;
    }
    public string ReadPlainString() {
        return ReadStringBlockPlain();
    }
    /// <summary>
    /// Returns -1 at the end instead of throwing. The value comes back signed, so a stored byte
    /// 0xFF also returns -1.
    /// </summary>
    public int TryReadSByteSafe() {
        if (position < Data.Length) {
            return ReadSByteOrThrow();
        }
        return -1;
    }
    /// <summary>
    /// Consumes one byte and is true only for stored values 1..127; 0 and bytes 0x80..0xFF read as
    /// negative and give false.
    /// </summary>
    public bool IsNextPositive() {
        return ReadSByteOrThrow() > 0;
    }
    public int UnreadCount() {
        return Data.Length - position;
    }
    public void ResetPosition() {
        position = markPosition;
    }
    public int TryReadSByteOne() {
        if (position < Data.Length) {
            return ReadSByteOrThrow();
        }
        return -1;
    }
    public void ClearStore() {
        Data = null;
    }
    public void MarkAt(int readLimit) {
        markPosition = position;
    }
    public sbyte GetSByteBeta() {
        return ReadSByteOrThrow();
    }
    public void SetMarkPos(int readLimit) {
        markPosition = position;
    }
    public string ReadPlainStringTwo() {
        return ReadStringBlockPlain();
    }
    public sbyte PullSByteTwo() {
        return ReadSByteOrThrow();
    }
    /// <summary>
    /// Four-byte big-endian read: bytes 0x00, 0x00, 0x01, 0x2C give 300, and a first byte of 0x80
    /// or higher makes the result negative.
    /// </summary>
    public int ReadInt32BigEndian() {
        int value = 0;
        for (int i = 0; i < 4; i++) {
            value <<= 8;
            value |= 255 & Data[position++];
        }
        return value;
    }
    public int RemainingCount() {
        return Data.Length - position;
    }
    public void ClearBackingArray() {
        Data = null;
    }
    /// <summary>
    /// Zero length gives an empty string; a length prefix of 0x8000 or more reads as a negative
    /// short, and allocating the byte array then throws OverflowException. Example: bytes 0x00,
    /// 0x02, 0x48, 0x69 consume four bytes and decode two UTF-8 bytes. Each byte passes through
    /// ToByteOffset256 because Encoding.GetString needs unsigned bytes.
    /// </summary>
    public string ReadStringBlockPlain() {
        short length = ReadInt16BigEndian();
        byte[] bytes = new byte[(int)length];
        for (int i = 0; i < length; i++) {
            bytes[i] = ToByteOffset256(ReadSByteOrThrow());
        }
        return ((System.Text.Encoding)new System.Text.UTF8Encoding()).GetString(bytes);
    }
    public void TagMark(int readLimit) {
        markPosition = position;
    }
    public bool IsNextPositiveFour() {
        return ReadSByteOrThrow() > 0;
    }
    public int BytesRemaining() {
        return Data.Length - position;
    }
    /// <summary>
    /// Loads a Unity TextAsset by resource path and converts its bytes. If no asset is found,
    /// Resources.Load returns null and reading `asset.bytes` throws NullReferenceException.
    /// </summary>
    public SignedByteReader(string resourcePath) {
        UnityEngine.TextAsset asset = (UnityEngine.TextAsset)(object)UnityEngine.Resources.Load(resourcePath, typeof(UnityEngine.TextAsset));
        Data = GameHelper.BytesToSbytes(asset.bytes);
    }
    public void ClearHandle() {
        Data = null;
    }
    /// <summary>
    /// Leaves `Data` null, so the caller must assign `Data` before any read.
    /// </summary>
    public SignedByteReader() {
    }
    public void ReleaseHandle() {
        Data = null;
    }
    public byte ReadByteOffsetWrap() {
        return ToByteOffset256(ReadSByteOrThrow());
    }
    public void ClearPayload() {
        Data = null;
    }
    /// <summary>
    /// Returns the byte at the cursor and advances. At or past the end, it first clamps the cursor
    /// to `Data.Length` so the remaining counts report 0, then throws.
    /// </summary>
    public sbyte ReadSByteOrThrow() {
        if (position < Data.Length) {
            return Data[position++];
        }
        position = Data.Length;
        throw new System.Exception(" loi doc sbyte eof ");
    }
    public int RemainingTotal() {
        return Data.Length - position;
    }
    /// <summary>
    /// Maps a signed byte to its unsigned bit pattern: -1 becomes 255 and -128 becomes 128. In the
    /// default unchecked context, 0 becomes 256 and truncates to 0.
    /// </summary>
    public static byte ToByteOffset256(sbyte value) {
        if (value > 0) {
            return (byte)value;
        }
        return (byte)(value + 256);
    }
    /// <summary>
    /// Bytes left between the cursor and the end; 0 once everything is read.
    /// </summary>
    public int RemainingLeft() {
        return Data.Length - position;
    }
    public void ClearReserve() {
        Data = null;
    }
    public int TryReadSByteRaw() {
        if (position < Data.Length) {
            return ReadSByteOrThrow();
        }
        return -1;
    }
    /// <summary>
    /// Reads only when the whole buffer fits in the remaining data. Otherwise it returns without
    /// reading, leaving both the buffer and the cursor unchanged, so callers cannot tell a short
    /// read from a skipped one.
    /// </summary>
    public void FillSBytesFromZero(ref sbyte[] buffer) {
        if (buffer != null && buffer.Length + position <= Data.Length) {
            for (int i = 0; i < buffer.Length; i++) {
                buffer[i] = ReadSByteOrThrow();
            }
        }
    }
    public void ClearCache() {
        Data = null;
    }
    /// <summary>
    /// Same as the 16-bit reader but unsigned, so bytes 0xFF, 0xFE give 65534 rather than -2.
    /// </summary>
    public ushort ReadUShortBigEndian() {
        ushort value = 0;
        for (int i = 0; i < 2; i++) {
            value <<= 8;
            value |= (ushort)(255 & Data[position++]);
        }
        return value;
    }
    public int RemainingSpace() {
        return Data.Length - position;
    }
    public void RollBackToMark() {
        position = markPosition;
    }
    public int RemainingOffset() {
        return Data.Length - position;
    }
    public void GoBackToMark() {
        position = markPosition;
    }
    // Further names of the readers above: one signed byte.
    public sbyte ReadSByte() => ReadSByteOrThrow();
    /// <summary>
    /// Returns a signed value -128..127 despite the name, because it forwards to the signed-byte
    /// reader.
    /// </summary>
    public sbyte ReadByte() => ReadSByteOrThrow();
    public sbyte PullSByteThree() => ReadSByteOrThrow();
    public sbyte RetrieveSByte() => ReadSByteOrThrow();
    public sbyte ObtainSByte() => ReadSByteOrThrow();
    public sbyte ReadSByteHelper() => ReadSByteOrThrow();
    public sbyte ReadSByteField() => ReadSByteOrThrow();
    public sbyte ReadSByteB() => ReadSByteOrThrow();
    public sbyte ReadSByteC() => ReadSByteOrThrow();
    public sbyte ReadSByteD() => ReadSByteOrThrow();
    public sbyte ReadSByteE() => ReadSByteOrThrow();
    public sbyte ReadSByteF() => ReadSByteOrThrow();
    public sbyte ReadSByte2() => ReadSByteOrThrow();
    public sbyte ReadSByte3() => ReadSByteOrThrow();
    public sbyte ReadSByte4() => ReadSByteOrThrow();
    public sbyte ReadSByte5() => ReadSByteOrThrow();
    public sbyte ReadSByte6() => ReadSByteOrThrow();
    public sbyte ReadSByteAlt() => ReadSByteOrThrow();
    public sbyte ReadByteValue() => ReadSByteOrThrow();
    public sbyte ReadSignedByte() => ReadSByteOrThrow();
    public sbyte ReadInt8() => ReadSByteOrThrow();
    public sbyte ReadSmallInt() => ReadSByteOrThrow();
    // Further names of the readers above: one unsigned byte (0..255).
    public int ReadUnsignedBounded() => ReadByteOffsetWrap();
    public int ReadUnsignedStrict() => ReadByteOffsetWrap();
    public int ReadUnsignedNext() => ReadByteOffsetWrap();
    public int ReadUnsignedAdvance() => ReadByteOffsetWrap();
    public int ReadUnsignedSafe() => ReadByteOffsetWrap();
    public int ReadByteOffset256() => ReadByteOffsetWrap();
    // Further names of the readers above: a bool written as one byte.
    public bool HasRecords() => IsNextPositive();
    public bool IsNextAboveOneFagc() => IsNextPositive();
    public bool IsNextAboveOnePeek() => IsNextPositive();
    public bool IsNextPlcAboveOne() => IsNextPositive();
    public bool PeekAboveOne() => IsNextPositive();
    // Further names of the readers above: 2-byte big-endian short.
    public short ReadShort() => ReadInt16BigEndian();
    public short ReadShortB() => ReadInt16BigEndian();
    public short ReadShortC() => ReadInt16BigEndian();
    public short ReadShortD() => ReadInt16BigEndian();
    public short ReadShort2() => ReadInt16BigEndian();
    public short ReadShort3() => ReadInt16BigEndian();
    public short ReadShort4() => ReadInt16BigEndian();
    public short ReadShortAlt() => ReadInt16BigEndian();
    public short ReadShortValue() => ReadInt16BigEndian();
    public short ReadShortFlag() => ReadInt16BigEndian();
    public short ReadShortNumber() => ReadInt16BigEndian();
    public short ReadInt16() => ReadInt16BigEndian();
    public short ReadInt16FiveBytes() => ReadInt16BigEndian();
    public short ReadInt16FiveMasked() => ReadInt16BigEndian();
    public short ReadInt16SixBytes() => ReadInt16BigEndian();
    // Further names of the readers above: 2-byte big-endian unsigned short.
    public int ReadUShortMasked50() => ReadUShortBigEndian();
    public int ReadUShortMasked78() => ReadUShortBigEndian();
    public int ReadUShortMasked90() => ReadUShortBigEndian();
    public int ReadUShortShift8() => ReadUShortBigEndian();
    public int ReadUShortFourBytes() => ReadUShortBigEndian();
    // Further names of the readers above: 4-byte big-endian int.
    public int ReadInt() => ReadInt32BigEndian();
    public int ReadInt2() => ReadInt32BigEndian();
    public int ReadInt3() => ReadInt32BigEndian();
    public int ReadInt4() => ReadInt32BigEndian();
    public int ReadInt5() => ReadInt32BigEndian();
    public int ReadIntB() => ReadInt32BigEndian();
    public int ReadIntC() => ReadInt32BigEndian();
    public int ReadIntD() => ReadInt32BigEndian();
    public int ReadIntE() => ReadInt32BigEndian();
    public int ReadIntF() => ReadInt32BigEndian();
    public int ReadIntG() => ReadInt32BigEndian();
    public int ReadIntH() => ReadInt32BigEndian();
    public int ReadIntI() => ReadInt32BigEndian();
    public int ReadInt32() => ReadInt32BigEndian();
    public int ReadInteger() => ReadInt32BigEndian();
    public int ReadIntValue() => ReadInt32BigEndian();
    public int ReadNumber() => ReadInt32BigEndian();
    public int ReadCount() => ReadInt32BigEndian();
    public int ReadIndex() => ReadInt32BigEndian();
    public int ReadItemIndex() => ReadInt32BigEndian();
    public int ReadMaskedInt() => ReadInt32BigEndian();
    public int ReadIntMasked162() => ReadInt32BigEndian();
    /// <summary>
    /// A length read here is a signed 4-byte value and can be negative when the first byte is 0x80
    /// or higher.
    /// </summary>
    public int ReadLengthPrefix() => ReadInt32BigEndian();
    // Further names of the readers above: 8-byte big-endian long.
    public long ReadLongAlt() => ReadInt64BigEndian();
    public long ReadMaskedLong() => ReadInt64BigEndian();
    public long ReadMaskedLongThree() => ReadInt64BigEndian();
    public long ReadMaskedLongSix() => ReadInt64BigEndian();
    public long ReadMaskedLongEight() => ReadInt64BigEndian();
    // Further names of the readers above: 2-byte length + UTF-8 bytes.
    public string ReadString() => ReadStringBlockPlain();
    public string ReadString2() => ReadStringBlockPlain();
    public string ReadStringB() => ReadStringBlockPlain();
    public string ReadStringC() => ReadStringBlockPlain();
    public string ReadStringD() => ReadStringBlockPlain();
    public string ReadStringE() => ReadStringBlockPlain();
    public string ReadStringRaw() => ReadStringBlockPlain();
    public string ReadStringValue() => ReadStringBlockPlain();
    public string ReadStringDelegate() => ReadStringBlockPlain();
    /// <summary>
    /// Decodes UTF-8 like every other string alias here.
    /// </summary>
    public string ReadStringDirectLatin() => ReadStringBlockPlain();
    public string ReadStringWideBlock() => ReadStringBlockPlain();
    public string ReadLengthStringA() => ReadStringBlockPlain();
    public string ReadText() => ReadStringBlockPlain();
    public string ReadUTF() => ReadStringBlockPlain();
    // Further names of the readers above: fills the whole array from the stream.
    public void FillSBytes(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesBounded(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesChecked(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesFromOne(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesLeft(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesOffsetOne(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void FillSBytesPeek(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void CountFillFromOne(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    public void ReadBytesChunk(ref sbyte[] buffer) => FillSBytesFromZero(ref buffer);
    /// <summary>
    /// Returns the count of unread bytes and consumes nothing, unlike the int readers above it.
    /// </summary>
    public int ReadIntTail() => RemainingTotal();
    /// <summary>
    /// Forwards the ignored limit to SetMark, which saves only the cursor.
    /// </summary>
    public void Mark(int readLimit) => SetMark(readLimit);
    /// <summary>
    /// Moves the cursor back to the last mark, or to 0 if no mark was set.
    /// </summary>
    public void Reset() => RewindToMark();
}
