/*
 * The receive side of GameClient2's wire format, run by the thread the connect methods start. It
 * reads frames as the writers write them: opcode byte, two length bytes (high byte first), then
 * the payload. Until the key is in place the bytes come plain, and the first frame with opcode
 * Opcodes.ToClient.SessionKey carries the key: it is installed, both cipher indexes restart at 0
 * and UseEncryption turns on, which lets the send loop write the queued requests. After that every
 * byte is unscrambled with DecryptSByte. Each other frame goes to DispatchPacket, which queues it
 * for the main thread. When the stream fails or ends, the session it belongs to is closed.
 */
using System;
using System.IO;
using UnityEngine;

public partial class GameClient2
{
	public class PacketReader
	{
		public void ReadMainLoop()
		{
			BinaryReader input = Reader;
			try
			{
				while (IsConnected)
				{
					sbyte opcode = ReadByte(input);
					int length = ((ReadByte(input) & 0xFF) << 8) | (ReadByte(input) & 0xFF);
					byte[] raw = input.ReadBytes(length);
					if (raw.Length < length)
					{
						throw new EndOfStreamException();
					}
					sbyte[] data = new sbyte[length];
					for (int i = 0; i < length; i++)
					{
						data[i] = CipherKey == null ? (sbyte)raw[i] : DecryptSByte((sbyte)raw[i]);
					}
					if (CipherKey == null && opcode == Opcodes.ToClient.SessionKey)
					{
						DecryptIndex = 0;
						EncryptIndex = 0;
						CipherKey = data;
						UseEncryption = true;
					}
					else
					{
						DispatchPacket(new Frame(opcode, data));
					}
				}
			}
			catch (Exception ex)
			{
				Debug.Log("read loop ended: " + ex.Message);
			}
			// Only the session this loop was reading is closed; a newer one keeps running.
			if (input != null && Reader == input)
			{
				CloseSessionQuietly();
			}
		}

		private static sbyte ReadByte(BinaryReader input)
		{
			sbyte value = input.ReadSByte();
			return CipherKey == null ? value : DecryptSByte(value);
		}
	}
}
