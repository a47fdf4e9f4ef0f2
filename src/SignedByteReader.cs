public class SignedByteReader {
    public sbyte[] Data;
    private int position;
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
    public short ReadInt16BigEndian() {
        short value = 0;
        for (int i = 0; i < 2; i++) {
            value <<= 8;
            value |= (short)(255 & Data[position++]);
        }
        return value;
    }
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
    public int TryReadSByteSafe() {
        if (position < Data.Length) {
            return ReadSByteOrThrow();
        }
        return -1;
    }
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
    public SignedByteReader(string resourcePath) {
        UnityEngine.TextAsset asset = (UnityEngine.TextAsset)(object)UnityEngine.Resources.Load(resourcePath, typeof(UnityEngine.TextAsset));
        Data = GameHelper.BytesToSbytes(asset.bytes);
    }
    public void ClearHandle() {
        Data = null;
    }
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
    public static byte ToByteOffset256(sbyte value) {
        if (value > 0) {
            return (byte)value;
        }
        return (byte)(value + 256);
    }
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
}
