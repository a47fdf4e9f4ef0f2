/*
 * Part of the stand-in for the game's server, written for this client: the payload encoding the
 * client's ByteStreamWriter and SignedByteReader use (big-endian; text as a two-byte UTF-8 byte
 * count and the bytes), and the message names, read from src/Opcodes.cs by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

public class PayloadWriter
{
	private readonly MemoryStream bytes = new MemoryStream();

	public PayloadWriter SByte(int value)
	{
		bytes.WriteByte((byte)value);
		return this;
	}

	public PayloadWriter Bool(bool value)
	{
		return SByte(value ? 1 : 0);
	}

	public PayloadWriter Short(int value)
	{
		SByte(value >> 8);
		return SByte(value);
	}

	public PayloadWriter Int(int value)
	{
		Short(value >> 16);
		return Short(value);
	}

	public PayloadWriter Long(long value)
	{
		Int((int)(value >> 32));
		return Int((int)value);
	}

	public PayloadWriter Utf(string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);
		Short(data.Length);
		return Bytes(data);
	}

	public PayloadWriter Bytes(byte[] data)
	{
		bytes.Write(data, 0, data.Length);
		return this;
	}

	public byte[] ToArray()
	{
		return bytes.ToArray();
	}
}

public class PayloadReader
{
	private readonly byte[] data;
	private int position;

	public PayloadReader(byte[] data)
	{
		this.data = data;
	}

	public int Remaining => data.Length - position;

	public int Byte()
	{
		if (position >= data.Length)
		{
			throw new EndOfStreamException();
		}
		return data[position++];
	}

	public long Number(int width)
	{
		long value = 0;
		for (int i = 0; i < width; i++)
		{
			value = (value << 8) | (uint)Byte();
		}
		// Sign-extend from the field's width.
		int shift = 64 - 8 * width;
		return (value << shift) >> shift;
	}

	public string Utf()
	{
		int length = (int)Number(2) & 0xFFFF;
		if (length > Remaining)
		{
			throw new EndOfStreamException();
		}
		string text = Encoding.UTF8.GetString(data, position, length);
		position += length;
		return text;
	}

	public string Rest()
	{
		string hex = Convert.ToHexString(data, position, data.Length - position);
		position = data.Length;
		return hex;
	}
}

/// <summary>
/// The names of Opcodes.ToServer and Opcodes.ToClient, by value.
/// </summary>
public static class OpcodeNames
{
	private static readonly Dictionary<sbyte, string> ToServerNames = Read(typeof(Opcodes.ToServer));
	private static readonly Dictionary<sbyte, string> ToClientNames = Read(typeof(Opcodes.ToClient));

	private static Dictionary<sbyte, string> Read(Type table)
	{
		Dictionary<sbyte, string> names = new Dictionary<sbyte, string>();
		foreach (FieldInfo field in table.GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			if (field.IsLiteral)
			{
				names[(sbyte)field.GetRawConstantValue()] = field.Name;
			}
		}
		return names;
	}

	public static string ToServer(sbyte opcode)
	{
		return ToServerNames.TryGetValue(opcode, out string name) ? name : "unknown";
	}

	public static string ToClient(sbyte opcode)
	{
		return ToClientNames.TryGetValue(opcode, out string name) ? name : "unknown";
	}

	public static bool TryFindToClient(string name, out sbyte opcode)
	{
		foreach (KeyValuePair<sbyte, string> pair in ToClientNames)
		{
			if (pair.Value == name)
			{
				opcode = pair.Key;
				return true;
			}
		}
		opcode = 0;
		return false;
	}
}
