/// <summary>
/// Wraps one network message as a signed-byte operation code plus one of two modes: a reader over
/// received bytes, or a writer that builds an outgoing payload. The constructor chosen fixes the
/// mode, since each constructor sets only one of the two fields. Every accessor returns that same
/// reader or writer instance. The many ReadHeader methods fall into three groups, each sending one
/// call to the reader's masked, 162-masked or big-endian integer method. The lifecycle-named
/// methods have empty bodies and change no state.
/// </summary>
public class Frame{

/// <summary>
/// Public and mutable, so it can be changed after construction; a parameterless frame starts at 0.
/// </summary>
public sbyte Opcode;
/// <summary>
/// Set only by the constructor that takes received data; null on every frame built for sending.
/// </summary>
private SignedByteReader reader;
/// <summary>
/// Set by every constructor except the one that takes received data, so it is null on incoming
/// frames.
/// </summary>
private ByteStreamWriter writer;

/// <summary>
/// Throws NullReferenceException on a frame built for sending, because the reader is never assigned
/// there.
/// </summary>
public  int ReadHeaderLength(){return reader.ReadMaskedInt();}

/// <summary>
/// Returns the frame's own writer, not a copy, so anything written through it becomes part of this
/// frame's payload.
/// </summary>
public  ByteStreamWriter GetPayloadRef(){return writer;}

/// <summary>
/// Throws NullReferenceException on an incoming frame, because the writer is null there.
/// </summary>
public  sbyte[] GetPayloadBytes(){return writer.ToSByteArrayTrimmed();}

/// <summary>
/// Has an empty body, so the reader, writer and opcode stay as they were.
/// </summary>
public  void Flush(){
}

public  SignedByteReader GetHeader(){return reader;}

public  void Reset(){
}

public  SignedByteReader GetHeaderView(){return reader;}

public  int ReadHeaderExtent(){return reader.ReadMaskedInt();}

public  void Pause(){
}

public  ByteStreamWriter GetPayloadView(){return writer;}

public  SignedByteReader GetHeaderHandle(){return reader;}

public  sbyte[] GetPayloadChunk(){return writer.ToSByteArrayTrimmed();}

/// <summary>
/// Leaves Opcode at its default of 0 and prepares a writer for an outgoing payload.
/// </summary>
public Frame () {
writer = new ByteStreamWriter();}

public  void Resume(){
}

public  sbyte[] GetPayloadBlock(){return writer.ToSByteArrayTrimmed();}

public  ByteStreamWriter GetPayloadHandle(){return writer;}

public  void Close(){
}

public  SignedByteReader GetHeaderReader(){return reader;}

public  sbyte[] GetPayloadSegment(){return writer.ToSByteArrayTrimmed();}

public  ByteStreamWriter GetPayloadAccess(){return writer;}

/// <summary>
/// Every ReadHeader method that uses the big-endian read acts on the one shared reader, as do all
/// the other ReadHeader methods.
/// </summary>
public  int ReadHeaderOffset(){return reader.ReadInt32BigEndian();}

/// <summary>
/// Uses the writer's trimmed export, the one every payload export uses.
/// </summary>
public  sbyte[] GetPayloadNormal(){return writer.ToSByteArrayTrimmed();}

/// <summary>
/// This is one of the ReadHeader methods that calls ReadIntMasked162, with Count, Marker, Span,
/// Level and Sequence.
/// </summary>
public  int ReadHeaderCount(){return reader.ReadIntMasked162();}

public  void Release(){
}

public  SignedByteReader GetHeaderAccess(){return reader;}

public  SignedByteReader GetHeaderWrapper(){return reader;}

public  ByteStreamWriter GetPayloadWrapper(){return writer;}

public  SignedByteReader GetHeaderHolder(){return reader;}

public  void Commit(){
}

public  SignedByteReader GetHeaderStore(){return reader;}

public  ByteStreamWriter GetPayloadHolder(){return writer;}

public  SignedByteReader GetHeaderSource(){return reader;}

public  void Rewind(){
}

public  SignedByteReader GetHeaderTarget(){return reader;}

public  void Sync(){
}

public  ByteStreamWriter GetPayloadStore(){return writer;}

public  sbyte[] GetPayloadData(){return writer.ToSByteArrayTrimmed();}

public  int ReadHeaderDepth(){return reader.ReadInt32BigEndian();}

public  int ReadHeaderWidth(){return reader.ReadMaskedInt();}

public  ByteStreamWriter GetPayloadSource(){return writer;}

public  SignedByteReader GetHeaderOwner(){return reader;}

public  void Drain(){
}

public  SignedByteReader GetHeaderCursor(){return reader;}

public  SignedByteReader GetHeaderBody(){return reader;}

public  SignedByteReader GetHeaderCarrier(){return reader;}

public  SignedByteReader GetHeaderContainer(){return reader;}

public  ByteStreamWriter GetPayloadTarget(){return writer;}

public  ByteStreamWriter GetPayloadOwner(){return writer;}

public  int ReadHeaderMarker(){return reader.ReadIntMasked162();}

public  ByteStreamWriter GetPayloadCursor(){return writer;}

/// <summary>
/// The cast keeps only the low eight bits in the default unchecked context, so 200 is stored as -56
/// and 255 as -1.
/// </summary>
public Frame(int opcode) {
this.Opcode=(sbyte)opcode;
writer = new ByteStreamWriter();}

public  int ReadHeaderSpan(){return reader.ReadIntMasked162();}

public  void Rollback(){
}

/// <summary>
/// Builds an incoming frame: the opcode is stored as given and the data goes to a new reader. The
/// writer stays null, so payload accessors return null and payload exports throw.
/// </summary>
public Frame(sbyte opcode,sbyte[] data) {
this.Opcode=opcode;
reader = new SignedByteReader(data);}

public  void Lock(){
}

public  SignedByteReader GetHeaderBox(){return reader;}

/// <summary>
/// Uses the writer's trimmed export, like every payload export.
/// </summary>
public  sbyte[] GetPayloadImage(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderVessel(){return reader;}

/// <summary>
/// Uses the writer's trimmed export, like every payload export.
/// </summary>
public  sbyte[] GetPayloadPrefix(){return writer.ToSByteArrayTrimmed();}

public  void Unlock(){
}

public  SignedByteReader GetHeaderPool(){return reader;}

public  int ReadHeaderLevel(){return reader.ReadIntMasked162();}

public  SignedByteReader GetHeaderList(){return reader;}

/// <summary>
/// Keeps an sbyte opcode exactly as given, with no narrowing. It otherwise builds the same outgoing
/// frame as the int constructor.
/// </summary>
public Frame(sbyte opcode) {
this.Opcode=opcode;
writer = new ByteStreamWriter();}

public  ByteStreamWriter GetPayloadBody(){return writer;}

public  SignedByteReader GetHeaderSet(){return reader;}

public  ByteStreamWriter GetPayloadCarrier(){return writer;}

public  void Prepare(){
}

public  SignedByteReader GetHeaderBundle(){return reader;}

public  ByteStreamWriter GetPayloadContainer(){return writer;}

public  ByteStreamWriter GetPayloadBox(){return writer;}

public  ByteStreamWriter GetPayloadVessel(){return writer;}

public  int ReadHeaderTotal(){return reader.ReadInt32BigEndian();}

public  SignedByteReader GetHeaderSequence(){return reader;}

public  void Validate(){
}

public  int ReadHeaderBase(){return reader.ReadMaskedInt();}

public  sbyte[] GetPayloadRaw(){return writer.ToSByteArrayTrimmed();}

public  sbyte[] GetPayloadBuffer(){return writer.ToSByteArrayTrimmed();}

public  void Notify(){
}

public  void Trace(){
}

public  sbyte[] GetPayloadPadded(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderLedger(){return reader;}

public  int ReadHeaderSequence(){return reader.ReadIntMasked162();}

public  SignedByteReader GetHeaderRegister(){return reader;}

public  ByteStreamWriter GetPayloadSequence(){return writer;}

public  sbyte[] GetPayloadContent(){return writer.ToSByteArrayTrimmed();}

public  void Log(){
}

public  SignedByteReader GetHeaderArchive(){return reader;}

public  void Measure(){
}

public  SignedByteReader GetHeaderFolder(){return reader;}

public  ByteStreamWriter GetPayloadLedger(){return writer;}

public  sbyte[] GetPayloadTrailer(){return writer.ToSByteArrayTrimmed();}

public  int ReadHeaderSlot(){return reader.ReadMaskedInt();}

/// <summary>
/// Uses the writer's trimmed export, like every payload export.
/// </summary>
public  sbyte[] GetPayloadPacked(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderIndexed(){return reader;}

public  sbyte[] GetPayloadWrapped(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderPair(){return reader;}

public  int ReadHeaderIndex(){return reader.ReadInt32BigEndian();}

public  sbyte[] GetPayloadImageCopy(){return writer.ToSByteArrayTrimmed();}

public  int ReadHeaderRank(){return reader.ReadInt32BigEndian();}

public  ByteStreamWriter GetPayloadPool(){return writer;}

public  int ReadHeaderTag(){return reader.ReadInt32BigEndian();}

public  SignedByteReader GetHeaderMirror(){return reader;}

public  void Dispose(){
}

public  int ReadHeaderStride(){return reader.ReadInt32BigEndian();}

public  int ReadHeaderMode(){return reader.ReadInt32BigEndian();}

public  sbyte[] GetPayloadJoined(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderSnapshot(){return reader;}

public  ByteStreamWriter GetPayloadList(){return writer;}

public  ByteStreamWriter GetPayloadSet(){return writer;}

public  int ReadHeaderKind(){return reader.ReadMaskedInt();}

public  int ReadHeaderGroup(){return reader.ReadInt32BigEndian();}

public  void Refresh(){
}

public  sbyte[] GetPayloadSuffix(){return writer.ToSByteArrayTrimmed();}

public  SignedByteReader GetHeaderProxy(){return reader;}

public  ByteStreamWriter GetPayloadBundle(){return writer;}

public  int ReadHeaderCode(){return reader.ReadMaskedInt();}

public  void Seal(){
}

public  sbyte[] GetPayloadCompact(){return writer.ToSByteArrayTrimmed();}

public  sbyte[] GetPayloadFooter(){return writer.ToSByteArrayTrimmed();}

public  sbyte[] GetPayloadFiller(){return writer.ToSByteArrayTrimmed();}

public  int ReadHeaderChannel(){return reader.ReadInt32BigEndian();}

public  void Purge(){
}

public  ByteStreamWriter GetPayloadRegister(){return writer;}

public  void Verify(){
}

public  sbyte[] GetPayloadEncoded(){return writer.ToSByteArrayTrimmed();}

public  ByteStreamWriter GetPayloadArchive(){return writer;}

public  SignedByteReader GetHeaderAlias(){return reader;}

public  SignedByteReader GetHeaderStream(){return reader;}

public  SignedByteReader GetHeaderSlot(){return reader;}

public  SignedByteReader GetHeaderField(){return reader;}

public  SignedByteReader GetHeaderKind(){return reader;}

public  SignedByteReader GetReader(){return reader;}

/// <summary>
/// Like every payload accessor, this returns the shared writer. On an incoming frame that writer is
/// null.
/// </summary>
public  ByteStreamWriter GetPayloadFolder(){return writer;}

}
