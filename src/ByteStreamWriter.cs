/// <summary>
/// Serializes values into a growable sbyte buffer, with count marking the next write position and
/// the number of bytes written so far. Most writers reserve space through GrowBufferBlock first,
/// then store bytes with the unchecked appenders, which never grow the buffer themselves.
/// Multi-byte integers are written most significant byte first, and text is preceded by a 16-bit
/// length. ToSByteArrayTrimmed copies out only the written bytes.
/// </summary>
public class ByteStreamWriter {
    /// <summary>
    /// Index of the next free slot, which also equals the number of bytes written so far.
    /// </summary>
    private int count;
    public void WriteSByteArrayWrapper(sbyte[] value) {
        AppendSByteArraySafe(value);
    }
    public void AppendSByte(sbyte value) {
        // Does not grow the buffer, so the caller must already have reserved room, or an index out
        // of range is thrown.
        Buffer[count++] = value;
    }
    public void WriteStringChars(string value) {
        // Each char keeps only its low 8 bits, and the length prefix counts chars, so it equals
        // the number of bytes written.
        char[] chars = value.ToCharArray();
        WriteInt16LittleEndian((short)chars.Length);
        GrowBufferBlock(chars.Length);
        for (int i = 0; i < chars.Length; i++) {
            AppendSByteRaw((sbyte)chars[i]);
        }
    }
    public void WriteByteArrayLength(byte[] value) {
        GrowBufferBlock(value.Length);
        for (int i = 0; i < value.Length; i++) {
            AppendSByteRaw((sbyte)value[i]);
        }
    }
    public void WriteCharWide(char value) {
        // Writes a zero byte followed by the low byte of the char, always two bytes.
        AppendSByteSafe((sbyte)0);
        AppendSByteSafe((sbyte)value);
    }
    public void WriteBoolAsSByte(bool value) {
        AppendSByteSafe((sbyte)(value ? 1 : 0));
    }
    public void Reset() {
        Buffer = null;
    }
    public void WriteByteForward(byte value) {
        AppendSByteSafe((sbyte)value);
    }
    public void WriteIntAsSByte(int value) {
        AppendSByteSafe((sbyte)value);
    }
    public void AppendSByteSafe(sbyte value) {
        GrowBufferBlock(1);
        Buffer[count++] = value;
    }
    public void ResetBuffer() {
        Buffer = null;
    }
    public void AppendSByteRaw(sbyte value) {
        Buffer[count++] = value;
    }
    public void AppendSByteArray(sbyte[] value) {
        AppendSByteArraySafe(value);
    }
    public void WriteInt16LittleEndian(short value) {
        GrowBufferBlock(2);
        // Writes the high byte first: for 300 it writes 1, then 44.
        for (int i = 1; i >= 0; i--) {
            AppendSByteRaw((sbyte)(value >> i * 8));
        }
    }
    public void AppendRangeSafe(ref sbyte[] source, int offset, int length) {
        if (source == null) {
            return;
        }
        for (int i = 0; i < length; i++) {
            AppendSByteSafe(source[i + offset]);
            if (count > Buffer.Length) {
                break;
            }
        }
    }
    public void WriteInt32LittleEndian(int value) {
        GrowBufferBlock(4);
        for (int i = 3; i >= 0; i--) {
            AppendSByteRaw((sbyte)(value >> i * 8));
        }
    }
    public void WriteIntAsSByteChecked(int value) {
        AppendSByteChecked((sbyte)value);
    }
    public sbyte[] Buffer = new sbyte[2048];
    /// <summary>
    /// Must stay equal to Buffer.Length, because GrowBufferBlock compares against it instead of the
    /// array.
    /// </summary>
    private int capacity = 2048;
    public ByteStreamWriter() {
    }
    public void AppendSByteArraySafe(sbyte[] value) {
        GrowBufferBlock(value.Length);
        for (int i = 0; i < value.Length; i++) {
            AppendSByteRaw(value[i]);
        }
    }
    public void AppendSByteArrayForward(sbyte[] value) {
        AppendSByteArraySafe(value);
    }
    public void WriteUtf8String(string value) {
        System.Text.Encoding unicode = System.Text.Encoding.Unicode;
        System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding(65001);
        // The length prefix is the encoded byte count, not the character count, and it is
        // truncated to a short.
        byte[] unicodeBytes = unicode.GetBytes(value);
        byte[] utf8Bytes = System.Text.Encoding.Convert(unicode, utf8, unicodeBytes);
        WriteInt16LittleEndian((short)utf8Bytes.Length);
        GrowBufferBlock(utf8Bytes.Length);
        for (int i = 0; i < utf8Bytes.Length; i++) {
            sbyte signedByte = (sbyte)utf8Bytes[i];
            AppendSByteRaw(signedByte);
        }
    }
    public void ClearBuffer() {
        Buffer = null;
    }
    public void WriteInt16LittleEndian(int value) {
        GrowBufferBlock(2);
        short shortValue = (short)value;
        for (int i = 1; i >= 0; i--) {
            AppendSByteRaw((sbyte)(shortValue >> i * 8));
        }
    }
    public ByteStreamWriter(int initialCapacity) {
        Buffer = new sbyte[initialCapacity];
        capacity = initialCapacity;
    }
    public void AppendSByteChecked(sbyte value) {
        GrowBufferBlock(1);
        Buffer[count++] = value;
    }
    public void WriteUInt16LittleEndian(ushort value) {
        GrowBufferBlock(2);
        for (int i = 1; i >= 0; i--) {
            AppendSByteRaw((sbyte)(value >> i * 8));
        }
    }
    public void AppendSByteDirect(sbyte value) {
        Buffer[count++] = value;
    }
    public void WriteBoolAsSByteTagged(bool value) {
        AppendSByteSafe((sbyte)(value ? 1 : 0));
    }
    public void WriteCharWideChecked(char value) {
        AppendSByteSafe((sbyte)0);
        AppendSByteSafe((sbyte)value);
    }
    public void GrowBufferBlock(int size) {
        // Grows by the request plus 1024 spare bytes: with capacity 2048, count 2040 and size 16,
        // the new array holds 3088 and all 2048 old slots are copied.
        if (count + size > capacity) {
            sbyte[] grown = new sbyte[capacity + 1024 + size];
            for (int i = 0; i < capacity; i++) {
                grown[i] = Buffer[i];
            }
            Buffer = null;
            Buffer = grown;
            capacity += 1024 + size;
        }
    }
    public void WriteByteChecked(byte value) {
        AppendSByteSafe((sbyte)value);
    }
    public void WriteSByteValue(sbyte value) {
        AppendSByteSafe(value);
    }
    public void WriteByteValue(byte value) {
        AppendSByteSafe((sbyte)value);
    }
    public void WriteInt64LittleEndian(long value) {
        GrowBufferBlock(8);
        for (int i = 7; i >= 0; i--) {
            AppendSByteRaw((sbyte)(value >> i * 8));
        }
    }
    public void WriteBoolChecked(bool value) {
        AppendSByteChecked((sbyte)(value ? 1 : 0));
    }
    public sbyte[] ToSByteArrayTrimmed() {
        // An empty writer yields null rather than a zero-length array.
        if (count <= 0) {
            return null;
        }
        sbyte[] result = new sbyte[count];
        for (int i = 0; i < count; i++) {
            result[i] = Buffer[i];
        }
        return result;
    }
}
