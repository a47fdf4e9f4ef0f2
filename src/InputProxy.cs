/// <summary>
/// Forwards each setter, send and load call to one of the write methods on a single
/// ByteStreamWriter, so values land in its buffer in the order the calls are made. The Read methods
/// return that buffer through one of the writer's array methods. Flush, Commit, Discard and Finish
/// each only call ResetBuffer on the same writer.
/// </summary>
public class InputProxy
{
	public void SetMode(int value)
	{
		writer.WriteInt32LittleEndian(value);
	}
	public void SetName(string text)
	{
		writer.WriteUtf8String(text);
	}
	/// <summary>
	/// Set here so the parameterless constructor has a writer; the sized constructor replaces this
	/// instance.
	/// </summary>
	private ByteStreamWriter writer = new ByteStreamWriter();
	public InputProxy(int initialSize)
	{
		// Drops the writer from the field initializer and starts a new one created with
		// initialSize.
		writer = new ByteStreamWriter(initialSize);
	}
	public InputProxy()
	{
	}
	public void SendPacket(sbyte[] data)
	{
		writer.AppendSByteArraySafe(data);
	}
	public void SetEnabled(bool flag)
	{
		writer.WriteBoolAsSByte(flag);
	}
	public void SendBuffer(sbyte[] data)
	{
		writer.AppendSByteArraySafe(data);
	}
	public void SendText(string text)
	{
		writer.WriteUtf8String(text);
	}
	public void SetCode(short value)
	{
		writer.WriteInt16LittleEndian(value);
	}
	public void SetActive(bool flag)
	{
		writer.WriteBoolAsSByteTagged(flag);
	}
	public void ReceivePacket(sbyte[] data)
	{
		writer.AppendSByteArraySafe(data);
	}
	/// <summary>
	/// SetName, SetLabel and SetPath all call WriteUtf8String, so they write the same bytes for the
	/// same text.
	/// </summary>
	public void SetLabel(string text)
	{
		writer.WriteUtf8String(text);
	}
	public void ReceiveBuffer(sbyte[] data)
	{
		writer.AppendSByteArraySafe(data);
	}
	/// <summary>
	/// ReadPacket calls ToSByteArrayCopy, ReadBuffer and ReadRaw call ToSByteArrayTrimmed, and
	/// ReadMask calls ToSByteArray.
	/// </summary>
	public sbyte[] ReadPacket()
	{
		return writer.ToSByteArrayTrimmed();
	}
	public void Flush()
	{
		writer.ResetBuffer();
	}
	public void SetOffset(short value)
	{
		writer.WriteInt16LittleEndian(value);
	}
	public void Commit()
	{
		writer.ResetBuffer();
	}
	public void LoadBuffer(sbyte[] data)
	{
		writer.AppendSByteArraySafe(data);
	}
	public sbyte[] ReadBuffer()
	{
		return writer.ToSByteArrayTrimmed();
	}
	public void Discard()
	{
		writer.ResetBuffer();
	}
	public void SetByte(sbyte flag)
	{
		writer.WriteSByteValue(flag);
	}
	public sbyte[] ReadRaw()
	{
		return writer.ToSByteArrayTrimmed();
	}
	public void SetPath(string text)
	{
		writer.WriteUtf8String(text);
	}
	public void Finish()
	{
		writer.ResetBuffer();
	}
	public void SetIndex(short value)
	{
		writer.WriteInt16LittleEndian(value);
	}
	public void SetValue(sbyte flag)
	{
		writer.WriteSByteValue(flag);
	}
	public void SetTarget(short value)
	{
		writer.WriteInt16LittleEndian(value);
	}
	public void ApplyText(string text)
	{
		writer.WriteUtf8String(text);
	}
	public void PushByte(sbyte flag)
	{
		writer.WriteSByteValue(flag);
	}
	public void SetScale(short value)
	{
		writer.WriteInt16LittleEndian(value);
	}
	public sbyte[] ReadMask()
	{
		return writer.ToSByteArrayTrimmed();
	}
	/// <summary>
	/// SetMode writes its int through WriteInt32Tagged, while this call uses
	/// WriteInt32LittleEndian.
	/// </summary>
	public void SetTimeout(int value)
	{
		writer.WriteInt32LittleEndian(value);
	}
}
