/*
 * Converts the bytes of saved files and packaged data between byte and sbyte arrays. The bytes
 * keep their values, so what the game writes through KHKNHCNGNHH(sbyte[]) reads back unchanged;
 * no key or scheme is applied. Each byte-to-sbyte name does the same work, and the methods that
 * return nothing leave the array as it is.
 */
using System;

public static class PacketCipher
{
	public static sbyte[] KHKNHCNGNHH(byte[] data)
	{
		if (data == null)
		{
			return null;
		}
		sbyte[] result = new sbyte[data.Length];
		Buffer.BlockCopy(data, 0, result, 0, data.Length);
		return result;
	}

	public static byte[] KHKNHCNGNHH(sbyte[] data)
	{
		if (data == null)
		{
			return null;
		}
		byte[] result = new byte[data.Length];
		Buffer.BlockCopy(data, 0, result, 0, data.Length);
		return result;
	}

	public static sbyte[] ToSignedBytes(byte[] data)
	{
		return KHKNHCNGNHH(data);
	}

	public static sbyte[] ConvertToSigned(byte[] data)
	{
		return KHKNHCNGNHH(data);
	}

	public static sbyte[] ToSignedArray(byte[] data)
	{
		return KHKNHCNGNHH(data);
	}

	public static sbyte[] AsSignedBytes(byte[] data)
	{
		return KHKNHCNGNHH(data);
	}

	public static sbyte[] ToSignedBuffer(byte[] data)
	{
		return KHKNHCNGNHH(data);
	}

	public static void GFOBMNJNECG(byte[] data)
	{
	}

	public static void HOKOKIABCGO(byte[] data)
	{
	}

	public static void IBCOHHAMBMJ(byte[] data)
	{
	}
}
