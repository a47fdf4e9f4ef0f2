/*
 * Each ResourceLoader wraps one SignedByteReader, built either from a TextAsset fetched through
 * Unity's Resources.Load and passed through PacketCipher.KHKNHCNGNHH, or from an sbyte array the
 * caller supplies. Every static Open* method goes through one of five private factories that build
 * the loader inside a try/catch and return null on any exception, so callers must check for null.
 * The instance methods are one-line passthroughs to Reader, and several names map to the same
 * reader call, so all of them move through one shared reader in the order they are called. The
 * static ProcessPending* methods compare the shared m_loadingState against a code, load
 * inputloadString when it matches, and publish the result in LoadedInstance.
 */
using System;
using UnityEngine;

public class ResourceLoader {
    /// <summary>
    /// Set by both constructors and read by every instance method, so replacing it changes the
    /// source of all later reads and nulling it makes them throw.
    /// </summary>
    public SignedByteReader Reader;
    /// <summary>
    /// Written only by the ProcessPending* methods; a failed load stores null here, which replaces
    /// any earlier instance.
    /// </summary>
    public static ResourceLoader LoadedInstance;
    /// <summary>
    /// The ProcessPending* methods fire on the codes 1, 2, 3, 6, 7 or 8, but this class only ever
    /// assigns 0 or 1 to it, so a state of 1 left by one method can set off ProcessPendingTwo on
    /// its next call.
    /// </summary>
    static int m_loadingState;
    /// <summary>
    /// Path used by every ProcessPending* method; no member of this class assigns it, so it must be
    /// set before a pending load can find a resource.
    /// </summary>
    static string inputloadString;
    /// <summary>
    /// Yields null instead of throwing when the resource is missing, because the constructor's
    /// exception is caught in loadLocal.
    /// </summary>
    public static ResourceLoader OpenResource(string path)
    {
        return loadLocal(path);
    }
    public static ResourceLoader OpenResourceChecked(string path)
    {
        return createLocal(path);
    }
    /// <summary>
    /// loadLocal, createLocal, loadGuarded, createLazy and loadShared have identical bodies, so
    /// every Open* variant behaves the same. Each catches every Exception, including any from
    /// PacketCipher.KHKNHCNGNHH or the SignedByteReader constructor, so the caller cannot tell why
    /// a load failed.
    /// </summary>
    static ResourceLoader loadLocal(string path)
    {
        try
        {
            return new ResourceLoader(path);
        }
        catch (Exception)
        {
            return null;
        }
    }
    public static ResourceLoader OpenResourceSafe(string path)
    {
        return createLocal(path);
    }
    /// <summary>
    /// ReadFlag, IsAtEnd, HasPendingData, IsReaderDone and IsFinished all make the same reader
    /// call, so they are interchangeable and any change to that reader method affects all five.
    /// </summary>
    public bool ReadFlag()
    {
        return Reader.IsNextPositiveFour();
    }
    /// <summary>
    /// ReadPosition, ReadRecordIndex, ReadLengthPrefix and ReadIntIndex share one reader call; the
    /// differing names do not change what is read.
    /// </summary>
    public int ReadPosition()
    {
        return Reader.ReadInt32BigEndian();
    }
    public short ReadShortHeader()
    {
        return Reader.ReadInt16BigEndian();
    }
    public static ResourceLoader OpenResourceAsync(string path)
    {
        return loadShared(path);
    }
    public void SeekStart()
    {
        Reader.ClearReserve();
    }
    /// <summary>
    /// ReadText, ReadTextAlt and ReadStringRaw all use ReadPlainString, while the other string
    /// readers use different reader methods, so they are not interchangeable with these.
    /// </summary>
    public string ReadText()
    {
        return Reader.ReadPlainString();
    }
    public int ReadRecordCount()
    {
        return Reader.ReadUnsignedAdvance();
    }
    public int ReadRecordIndex()
    {
        return Reader.ReadInt32BigEndian();
    }
    public short ReadShortValue()
    {
        return Reader.ReadInt16FiveBytes();
    }
    public void SkipBlock()
    {
        Reader.EraseData();
    }
    public short ReadShortPair()
    {
        return Reader.ReadInt16FiveMasked();
    }
    public short ReadShortSecond()
    {
        return Reader.ReadInt16FiveMasked();
    }
    public int ReadIntTrailer()
    {
        return Reader.ReadMaskedInt();
    }
    /// <summary>
    /// The path is looked up by Resources.Load. When no TextAsset exists there, file is null and
    /// file.bytes throws; only the static factories turn that into null, so calling this
    /// constructor directly lets the exception through.
    /// </summary>
    public ResourceLoader(string patch)
    {
        var file = (TextAsset)Resources.Load(patch, typeof(TextAsset));
        // The reader only ever sees the output of PacketCipher.KHKNHCNGNHH, never the raw asset
        // bytes, so offsets in later reads refer to that output.
        Reader = new SignedByteReader(PacketCipher.KHKNHCNGNHH(file.bytes));
    }
    public int ReadLengthPrefix()
    {
        return Reader.ReadInt32BigEndian();
    }
    public int ReadIntBlock()
    {
        return Reader.ReadUShortBigEndian();
    }
    public int ReadIntCounter()
    {
        return Reader.ReadUShortMasked90();
    }
    public bool HasMoreRecords()
    {
        return Reader.IsNextPositive();
    }
    public bool IsEndOfStream()
    {
        return Reader.PeekAboveOne();
    }
    public int ReadIntSlot()
    {
        return Reader.ReadUnsignedBounded();
    }
    /// <summary>
    /// Fires only at state 6 and resets it to 0 before and after the load, so repeated calls do
    /// nothing until the state is set to 6 again; ProcessPendingOpen and ProcessPendingSix also
    /// react to 6, and whichever runs first consumes it.
    /// </summary>
    public static void ProcessPendingRead()
    {
        if (m_loadingState == 6)
        {
            m_loadingState = 0;
            LoadedInstance = createLocal(inputloadString);
            m_loadingState = 0;
        }
    }
    public short ReadShortMarker()
    {
        return Reader.ReadInt16SixBytes();
    }
    public int ReadIntMarker()
    {
        return Reader.ReadByteOffset256();
    }
    public sbyte ReadSByteValue()
    {
        return Reader.RetrieveSByte();
    }
    public long ReadLongValue()
    {
        return Reader.ReadInt64BigEndian();
    }
    public void ResetReader()
    {
        Reader.ClearBufferRef();
    }
    public int ReadIntAux()
    {
        return Reader.ReadUShortShift8();
    }
    public short ReadShortAux()
    {
        return Reader.ReadInt16SixBytes();
    }
    /// <summary>
    /// Same trigger and reset as ProcessPendingRead, but it loads through loadShared instead of
    /// createLocal; the two factories have identical results.
    /// </summary>
    public static void ProcessPendingOpen()
    {
        if (m_loadingState == 6)
        {
            m_loadingState = 0;
            LoadedInstance = loadShared(inputloadString);
            m_loadingState = 0;
        }
    }
    public void SkipRecord()
    {
        Reader.ClearCache();
    }
    public int ReadIntPosition()
    {
        return Reader.ReadUShortBigEndian();
    }
    public int ReadIntPadding()
    {
        return Reader.UnreadCount();
    }
    public int ReadByteValue()
    {
        // Casting the signed reader result to byte maps negative values into the upper range, so
        // -1 becomes 255 and the result is always between 0 and 255.
        return (byte)Reader.GetSByteBeta();
    }
    public sbyte ReadSByteAlt()
    {
        return Reader.ObtainSByte();
    }
    public int ReadIntLength()
    {
        return Reader.ReadMaskedInt();
    }
    /// <summary>
    /// Fires at state 2 and leaves the state at 1, which ProcessPendingTwo then treats as its own
    /// trigger and loads inputloadString a second time.
    /// </summary>
    public static void ProcessPendingFromTwo()
    {
        if (m_loadingState == 2)
        {
            m_loadingState = 1;
            LoadedInstance = loadLocal(inputloadString);
            m_loadingState = 1;
        }
    }
    public int ReadIntTotal()
    {
        return Reader.ReadUnsignedSafe();
    }
    public int ReadIntChecksum()
    {
        return Reader.UnreadCount();
    }
    public long ReadLongSize() => Reader.ReadMaskedLongSix();
    /// <summary>
    /// The array is passed by ref, so the reader may fill it or assign a different array, and the
    /// caller's variable sees whatever the reader leaves in it.
    /// </summary>
    public void ReadBytesInto(ref sbyte[] data) => Reader.FillSBytes(ref data);
    public int ReadIntHeader() => Reader.RemainingOffset();
    public int ReadIntFooter() => Reader.ReadUShortMasked78();
    public int ReadIntOffset() => Reader.ReadUnsignedStrict();
    /// <summary>
    /// Same 0 to 255 cast as ReadByteValue, applied to ObtainSByte; ReadSByteAlt returns that same
    /// reader value without the cast, so values above 127 come back negative there.
    /// </summary>
    public int ReadByteAlt()
    {
        return (byte)Reader.ObtainSByte();
    }
    public sbyte ReadSByteTrail() => Reader.PullSByte();
    public long ReadLongOffset() => Reader.ReadMaskedLongThree();
    public bool ReadBoolFlag() => Reader.IsNextPlcAboveOne();
    public void ResetStream() => Reader.ReleaseHandle();
    public int ReadByteHeader() => (byte)Reader.PullSByteThree();
    public string ReadTextAlt() => Reader.ReadPlainString();
    public void ReadBytesAlt(ref sbyte[] data)
    {
        Reader.FillSBytesOffsetOne(ref data);
    }
    public int ReadIntFooterAlt() => Reader.ReadUShortMasked78();
    public int ReadIntCountAlt() => Reader.ReadUnsignedBounded();

    public static ResourceLoader OpenResourceQuick(string path)
    {
        return createLocal(path);
    }

    public sbyte ReadSByteSize() => Reader.GetSByteBeta();

    public static ResourceLoader OpenResourceRaw(string path)
    {
        return loadShared(path);
    }

    public void ReadBytesFrom(ref sbyte[] data)
    {
        Reader.FillSBytesLeft(ref data);
    }
    public int ReadByteCount()
    {
        return (byte)Reader.GetSByteBeta();
    }
    public int ReadByteOffset()
    {
        return (byte)Reader.RetrieveSByte();
    }
    public void ReadBytesSegment(ref sbyte[] data)
    {
        Reader.FillSBytesOffsetOne(ref data);
    }
    public void ReadBytesChunk(ref sbyte[] data)
    {
        Reader.FillSBytesCount(ref data);
    }
    public void ReadBytesBlock(ref sbyte[] data)
    {
        Reader.CountFillFromOne(ref data);
    }

    public static ResourceLoader OpenResourceLazy(string path)
    {
        return createLazy(path);
    }
    public int ReadByteIndex() => Reader.ReadByteOffsetWrap();
    public long ReadLongTotal() => Reader.ReadMaskedLongSix();
    public void ReadBytesSpan(ref sbyte[] data)
    {
        Reader.FillSBytesOffsetOne(ref data);
    }
    public int ReadIntPadded() => Reader.RemainingLeft();
    public sbyte ReadSByteMarker() => Reader.RetrieveSByte();

    /// <summary>
    /// Fires at state 1 and ends at 0, so it consumes the 1 that other ProcessPending* methods
    /// leave behind.
    /// </summary>
    public static void ProcessPendingTwo()
    {
        if (m_loadingState == 1)
        {
            m_loadingState = 1;
            LoadedInstance = loadShared(inputloadString);
            m_loadingState = 0;
        }
    }
    public short ReadShortFlag() => Reader.ReadInt16BigEndian();

    public void SkipSection()
    {
        Reader.EraseData();
    }

    /// <summary>
    /// Used by OpenResourceChecked, OpenResourceSafe, OpenResourceQuick, OpenResourceSimple,
    /// ProcessPendingRead and ProcessPendingSix.
    /// </summary>
    static ResourceLoader createLocal(string path)
    {
        try
        {
            return new ResourceLoader(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public int ReadIntSequence() => Reader.RemainingLeft();

    public sbyte ReadSByteCount() => Reader.PullSByte();

    public short ReadShortAlt() => Reader.ReadInt16FiveBytes();

    /// <summary>
    /// Skips Resources and PacketCipher.KHKNHCNGNHH entirely and hands the array straight to the
    /// reader; no factory wraps this constructor, so any exception from SignedByteReader reaches
    /// the caller.
    /// </summary>
    public ResourceLoader(sbyte[] data)
    {
        Reader = new SignedByteReader(data);
    }

    public int ReadIntBase() => Reader.RemainingCount();

    public static ResourceLoader OpenResourceBasic(string path)
    {
        return createLazy(path);
    }

    public short ReadShortCode() => Reader.ReadInt16FiveBytes();

    public short ReadShortBody() => Reader.ReadInt16SixBytes();

    public long ReadLongAlt() => Reader.ReadInt64BigEndian();

    public void ReadBytesCopy(ref sbyte[] bytes) => Reader.CountFillFromOne(ref bytes);

    public long ReadLongMarker() => Reader.ReadMaskedLong();

    public void ReadBytesHead(ref sbyte[] bytes) => Reader.FillSBytesPeek(ref bytes);
    public sbyte ReadSByteSpan() => Reader.PullSByteThree();
    public bool IsAtEnd() => Reader.IsNextPositiveFour();
    public void ReadBytesRun(ref sbyte[] bytes) => Reader.CountFillFromOne(ref bytes);

    /// <summary>
    /// Fires only at state 3 and leaves it at 1, which makes ProcessPendingTwo load again on its
    /// next call.
    /// </summary>
    public static void ProcessPendingPrefix()
    {
        if (m_loadingState == 3)
        {
            m_loadingState = 1;
            LoadedInstance = loadShared(inputloadString);
            m_loadingState = 1;
        }
    }

    public bool HasPendingData() => Reader.IsNextPositiveFour();

    public void SkipMarker() => Reader.ReleaseBuffer();

    /// <summary>
    /// ReadStringValue and ReadStringTrail share ReadStringWideBlock, ReadStringEnd and
    /// ReadStringSuffix share ReadStringDirectLatin, and ReadStringAlt, ReadStringBody and
    /// ReadStringPrefix each use a reader method of their own.
    /// </summary>
    public string ReadStringValue() => Reader.ReadStringWideBlock();
    public sbyte ReadSByteField() => Reader.GetSByteBeta();

    public void SkipRecordBody()
    {
        Reader.ClearCache();
    }

    public string ReadStringAlt()
    {
        return Reader.ReadStringDelegate();
    }

    public void ReadBytesTail(ref sbyte[] buffer)
    {
        Reader.CountFillFromOne(ref buffer);
    }

    public string ReadStringTrail()
    {
        return Reader.ReadStringWideBlock();
    }

    public string ReadStringEnd()
    {
        return Reader.ReadStringDirectLatin();
    }

    public bool IsReaderDone() => Reader.IsNextPositiveFour();

    public int ReadIntMeta() => Reader.ReadUShortFourBytes();
    public int ReadIntVersion() => Reader.ReadUShortBigEndian();
    public void SkipBytesHead(ref sbyte[] buffer) => Reader.FillSBytesCount(ref buffer);
    public int ReadIntTail() => Reader.RemainingTotal();

    /// <summary>
    /// Shares trigger 2 with ProcessPendingFromTwo but ends at 0, so whichever runs first decides
    /// whether ProcessPendingTwo fires afterwards.
    /// </summary>
    public static void ProcessPendingFour()
    {
        if (m_loadingState == 2)
        {
            m_loadingState = 1;
            LoadedInstance = loadShared(inputloadString);
            m_loadingState = 0;
        }
    }
    public int ReadIntRecord() => Reader.ReadUShortBigEndian();
    public sbyte ReadSByteCode() => Reader.RetrieveSByte();
    public int SkipBytes() => Reader.ReadByteOffsetWrap();

    public int ReadIntIndex() => Reader.ReadInt32BigEndian();
    public void SkipChunk() => Reader.EraseData();

    static ResourceLoader loadGuarded(string path)
    {
        try
        {
            return new ResourceLoader(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Third handler for state 6; it sets 1 before loading and 0 afterwards, so the value seen
    /// after it returns is 0.
    /// </summary>
    public static void ProcessPendingSix()
    {
        if (m_loadingState == 6)
        {
            m_loadingState = 1;
            LoadedInstance = createLocal(inputloadString);
            m_loadingState = 0;
        }
    }

    public string ReadStringBody() => Reader.ReadLengthStringA();

    public void SkipBytes(ref sbyte[] data)
    {
        Reader.FillSBytesCount(ref data);
    }

    public void ReadBytesAt(ref sbyte[] buffer) => Reader.FillSBytes(ref buffer);

    public string ReadStringRaw() => Reader.ReadPlainString();

    public static ResourceLoader OpenResourceFast(string path)
    {
        return loadShared(path);
    }

    public void SkipBytesTail(ref sbyte[] data)
    {
        Reader.FillSBytesCount(ref data);
    }

    public static ResourceLoader OpenResourceSimple(string path)
    {
        return createLocal(path);
    }

    public long ReadLongCount() => Reader.ReadMaskedLongThree();

    public void ReadBytesMore(ref sbyte[] data)
    {
        Reader.FillSBytesOffsetOne(ref data);
    }

    public bool HasRecords() => Reader.IsNextPositive();

    public bool IsFinished() => Reader.IsNextPositiveFour();

    public short ReadShortRecord() => Reader.ReadInt16FiveBytes();

    public sbyte ReadSByteOffset() => Reader.ReadSByteHelper();

    public int ReadByteFlag() => (byte)Reader.PullSByteThree();

    public int ReadIntDepth() => Reader.BytesRemaining();

    public int ReadIntLimit() => Reader.ReadUShortMasked50();

    /// <summary>
    /// Used by OpenResourceLazy and OpenResourceBasic.
    /// </summary>
    static ResourceLoader createLazy(string path)
    {
        try
        {
            return new ResourceLoader(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Used by OpenResourceAsync, OpenResourceRaw and OpenResourceFast and by four ProcessPending*
    /// methods; despite the name, it loads synchronously on the calling thread.
    /// </summary>
    static ResourceLoader loadShared(string path)
    {
        try
        {
            return new ResourceLoader(path);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public void ReadBytesAtEnd(ref sbyte[] data)
    {
        Reader.FillSBytesOffsetOne(ref data);
    }

    /// <summary>
    /// Fires only at state 7 and leaves 1, again leaving a value that ProcessPendingTwo reacts to.
    /// </summary>
    public static void ProcessPendingSeven()
    {
        if (m_loadingState == 7)
        {
            m_loadingState = 0;
            LoadedInstance = loadLocal(inputloadString);
            m_loadingState = 1;
        }
    }

    public void SkipMarkerBlock()
    {
        Reader.ReleaseBuffer();
    }

    public static ResourceLoader OpenResourceGuarded(string path)
    {
        return loadGuarded(path);
    }

    public short ReadShortTail() => Reader.ReadInt16BigEndian();

    public sbyte ReadSByteLength() => Reader.PullSByteThree();

    public int ReadIntBuffered() => Reader.ReadUnsignedBounded();

    public string ReadStringSuffix() => Reader.ReadStringDirectLatin();

    public int ReadIntElapsed() => Reader.RemainingBytes();

    public sbyte ReadSByteBlock() => Reader.PullSByteThree();

    public void RewindStream() => Reader.ReleaseHandle();

    public void SkipRecordHeader()
    {
        Reader.ClearCache();
    }

    public static ResourceLoader OpenResourceStrict(string path)
    {
        return loadGuarded(path);
    }

    public short ReadShortSize() => Reader.ReadInt16SixBytes();

    /// <summary>
    /// Fires only at state 8 and leaves 1; it is the only pending method that goes through
    /// loadGuarded.
    /// </summary>
    public static void ProcessPendingEight()
    {
        if (m_loadingState == 8)
        {
            m_loadingState = 1;
            LoadedInstance = loadGuarded(inputloadString);
            m_loadingState = 1;
        }
    }

    public string ReadStringPrefix() => Reader.ReadPlainStringTwo();

    /// <summary>
    /// ReadIntSpan and ReadIntLimit both call ReadUShortMasked50, so either name returns the same
    /// value and advances the reader in the same way.
    /// </summary>
    public int ReadIntSpan() => Reader.ReadUShortMasked50();
}
