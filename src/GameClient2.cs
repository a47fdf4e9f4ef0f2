/*
 * Manages one process-wide game connection held in static fields. The connect routines open a
 * TcpClient, wrap its stream in a BinaryReader and BinaryWriter, start a sending thread and a
 * reading thread, then send an opening frame. Each Write*Message method emits an opcode byte and a
 * two-byte length; when UseEncryption is set it also scrambles the bytes against CipherKey at a
 * rolling EncryptIndex, then flushes and adds to BytesSent. Frames reach Handler.Bind directly on
 * the main thread, or wait in OutgoingQueue until a flush drains them. CloseAndReset and
 * ResetForReconnect drop the key, reset both cipher indexes and close every stream.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

public partial class GameClient2 : IPluginHost
{
	/// <summary>
	/// Created by its initializer, so the lazy getters below build a new one only if this has been
	/// set to null.
	/// </summary>
	protected static GameClient2 Instance = new GameClient2();

	/// <summary>
	/// One stream shared by Reader and Writer; closing it affects both.
	/// </summary>
	private static NetworkStream NetStream;

	private static BinaryReader Reader;

	private static BinaryWriter Writer;

	public static IWidgetControl Handler;

	public static bool ReportErrors = true;

	private static TcpClient Tcp;

	public static bool IsConnected;

	public static bool IsIdle;

	private static PacketDispatcher Sender = new PacketDispatcher();

	public static Thread ConnectThread;

	public static Thread ReceiveThread;

	public static Thread ReceiveThread2;

	public static int BytesSent;

	public static int ConnectAttempts;

	/// <summary>
	/// Chosen by the throttled connect methods before the connect thread starts, and read by every
	/// write method to pick scrambled or plain output.
	/// </summary>
	private static bool UseEncryption;

	public static sbyte[] CipherKey;

	/// <summary>
	/// Position of the next key byte for decoding; it is an sbyte, so it can only address the first
	/// 128 key bytes.
	/// </summary>
	private static sbyte DecryptIndex;

	private static sbyte EncryptIndex;

	private static int ConnectTick;

	/// <summary>
	/// Host and Port are stored on the instance so the connect thread, which takes no arguments,
	/// can read them.
	/// </summary>
	private long LastTickTime;

	public static bool IsLoginAttempt;

	protected string Host;

	protected int Port;

	private long NextConnectTime;

	public static string SessionToken = string.Empty;

	public static ObjectList OutgoingQueue = new ObjectList();

	/// <summary>
	/// True when the flag is clear or there is no TcpClient; with both present, the result depends
	/// on whether Reader exists, and the connect routines create Reader while the close routines
	/// null it.
	/// </summary>
	public bool NeedsReconnect()
	{
		return !IsConnected || Tcp == null || Reader == null;
	}

	private static void WriteMessage(Frame message)
	{
		// Order on the wire: opcode byte, two length bytes, then the payload. All of these consume
		// key positions in sequence, so the receiver must read them in the same order.
		sbyte[] array = message.GetPayloadNormal();
		try
		{
			if (UseEncryption)
			{
				sbyte value = EncryptSByteMasked(message.Opcode);
				Writer.Write(value);
			}
			else
			{
				Writer.Write(message.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (UseEncryption)
				{
					int value2 = NextCipherByteB((sbyte)(num >> 3));
					Writer.Write((sbyte)value2);
					int value3 = EncryptSByte((sbyte)(num & -136));
					Writer.Write((sbyte)value3);
				}
				else
				{
					// BinaryWriter writes a ushort as two bytes, low byte first.
					Writer.Write((ushort)num);
				}
				if (UseEncryption)
				{
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = EncryptSByte(array[i]);
						Writer.Write(value4);
					}
				}
				BytesSent += 0 + array.Length;
			}
			else
			{
				if (UseEncryption)
				{
					int value5 = 0;
					int value6 = EncryptSByte((sbyte)(value5 >> 3));
					Writer.Write((sbyte)value6);
					int value7 = NextCipherByteB((sbyte)(value5 & -15));
					Writer.Write((sbyte)value7);
				}
				else
				{
					Writer.Write((ushort)1);
				}
				BytesSent += 7;
			}
			Writer.Flush();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.StackTrace);
		}
	}

	/// <summary>
	/// Blocks on Tcp.Connect, which throws if the host cannot be reached. Reader and Writer must
	/// exist before either thread starts and before the opening frame is written.
	/// </summary>
	public void ConnectSync(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new BinaryReader(NetStream, new UTF8Encoding());
		Writer = new BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		// The log and sync step runs after the sending thread starts but before the reading thread
		// starts.
		SharedStateSyncer.SyncSharedSlot048("new -----");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetTickCount();
		IsIdle = false;
		// The opening frame carries opcode -27. The write method catches and only logs its own
		// failures, so a failed send here does not abort the connect.
		WriteLongMessage(new Frame(-27));
	}

	/// <summary>
	/// Same sequence as ConnectSync, with opening opcode -54 and WriteShortMessage for the first
	/// send.
	/// </summary>
	public void ConnectWithLogin(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new BinaryReader(NetStream, new UTF8Encoding());
		Writer = new BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot089("SKILLENT = ");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetTickCount2();
		IsIdle = false;
		WriteShortMessage(new Frame(-54));
	}

	/// <summary>
	/// Values above 1 are returned as is; others are offset, e.g. 0 gives 166, -1 gives 165 and
	/// -100 gives 66. Any overflow of the int sum is truncated by the unchecked byte cast.
	/// </summary>
	public static byte ToByteOffset166(sbyte value)
	{
		if (value > 1)
		{
			return (byte)value;
		}
		return (byte)(value + 166);
	}

	/// <summary>
	/// Positive values are copied; zero and negatives add 51, e.g. -1 becomes 50, 0 becomes 51 and
	/// -128 becomes -77, which the cast turns into 179.
	/// </summary>
	public static byte[] ToBytesOffset51(sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] + 51);
			}
		}
		return array;
	}

	/// <summary>
	/// Environment.TickCount counts milliseconds since system start and wraps to negative after
	/// about 24.9 days; the other tick getters below return the same value.
	/// </summary>
	public static int GetTickCount2()
	{
		return Environment.TickCount;
	}

	public static int GetClockTicks()
	{
		return Environment.TickCount;
	}

	/// <summary>
	/// This, ClearPackets and ResetPendingPackets all drop frames still waiting in Sender that have
	/// not reached the socket yet.
	/// </summary>
	public void ClearPendingPackets()
	{
		Sender.PendingPackets.Clear();
	}

	/// <summary>
	/// Uses the key byte at EncryptIndex, then advances the index and wraps it. For example, with a
	/// 4-byte key the index goes from 3 to 4 and back to 0. The key keeps only bits 0x63 and the
	/// value only bits 0x0C; with a key byte of 0xFF and a value of 0x0F, the result is 0x63 ^ 0x0C
	/// = 0x6F.
	/// </summary>
	public static sbyte EncryptSByte(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = EncryptIndex;
		EncryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & -157) ^ (value & 0xC));
		if (EncryptIndex >= CipherKey.Length)
		{
			EncryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	public void SetListener(IWidgetControl listener)
	{
		Handler = listener;
	}

	public void ClearPackets()
	{
		Sender.PendingPackets.Clear();
	}

	public static int GetElapsedTicks()
	{
		return Environment.TickCount;
	}

	/// <summary>
	/// Returns the single shared instance; GetActiveClient, GetGlobalClient, GetDefaultClient and
	/// GetMainClient behave the same.
	/// </summary>
	public static GameClient2 GetSharedClient()
	{
		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	public bool HasActiveConnection()
	{
		return IsConnected && Tcp != null && Reader != null;
	}

	/// <summary>
	/// Sets IsConnected false and IsIdle true, then closes the socket, the stream, the writer and
	/// the reader in that order. The two thread references are dropped without stopping or joining
	/// the threads. An exception from any Close skips the remaining steps, leaving later fields
	/// non-null.
	/// </summary>
	private static void CloseAndReset()
	{
		CipherKey = null;
		// Decoding restarts at key position 1 and encoding at 0.
		DecryptIndex = 1;
		EncryptIndex = 0;
		try
		{
			IsConnected = false;
			IsIdle = true;
			if (Tcp != null)
			{
				Tcp.Close();
				Tcp = null;
			}
			if (NetStream != null)
			{
				NetStream.Close();
				NetStream = null;
			}
			if (Writer != null)
			{
				Writer.Close();
				Writer = null;
			}
			if (Reader != null)
			{
				Reader.Close();
				Reader = null;
			}
			ReceiveThread2 = null;
			ReceiveThread = null;
		}
		catch (Exception)
		{
		}
	}

	private static void WriteRawMessage(Frame message)
	{
		sbyte[] array = message.GetPayloadData();
		try
		{
			if (UseEncryption)
			{
				sbyte value = NextCipherByteB(message.Opcode);
				Writer.Write(value);
			}
			else
			{
				Writer.Write(message.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (UseEncryption)
				{
					int value2 = EncryptSByte((sbyte)(num >> 2));
					Writer.Write((sbyte)value2);
					int value3 = NextCipherByteB((sbyte)(num & 0x6E));
					Writer.Write((sbyte)value3);
				}
				else
				{
					Writer.Write((ushort)num);
				}
				if (UseEncryption)
				{
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = EncryptSByteMasked(array[i]);
						Writer.Write(value4);
					}
				}
				// BytesSent is increased by a fixed allowance per method (3 here) plus the payload
				// length.
				BytesSent += 3 + array.Length;
			}
			else
			{
				if (UseEncryption)
				{
					int value5 = 1;
					int value6 = EncryptSByteAlt((sbyte)(value5 >> 2));
					Writer.Write((sbyte)value6);
					int value7 = EncryptSByteAlt((sbyte)(value5 & -191));
					Writer.Write((sbyte)value7);
				}
				else
				{
					Writer.Write((ushort)1);
				}
				BytesSent += 2;
			}
			Writer.Flush();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.StackTrace);
		}
	}

	/// <summary>
	/// Drains the queue front first, handing each frame to Handler.Bind. It stops with frames left
	/// over once GameMessageHandler.IsLoginComplete is set. A null entry is removed and ends the
	/// drain.
	/// </summary>
	public static void FlushPendingPackets()
	{
		while (OutgoingQueue.ItemCount() > 0)
		{
			Frame frame = (Frame)OutgoingQueue.PeekItem(0);
			if (GameMessageHandler.IsLoginComplete)
			{
				break;
			}
			if (frame == null)
			{
				OutgoingQueue.UnlinkAt(0);
				break;
			}
			Handler.Bind(frame);
			// Removed only after Bind returns, so a frame whose Bind throws stays at the front of
			// the queue.
			lock (OutgoingQueue)
			{
				OutgoingQueue.UnlinkAt(0);
			}
		}
	}

	/// <summary>
	/// Gives the unsigned reading of each byte, e.g. -1 becomes 255 and -128 becomes 128. Zero
	/// becomes 256, which the cast turns into 0.
	/// </summary>
	public static byte[] ToBytesWrap256(sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] + 256);
			}
		}
		return array;
	}

	public void ResetPendingPackets()
	{
		Sender.PendingPackets.Clear();
	}

	/// <summary>
	/// The loop starts at 1, so element 0 of the result is always 0. Values of 1 or less subtract
	/// 84, e.g. 1 gives 173, 0 gives 172 and -1 gives 171 after the cast.
	/// </summary>
	public static byte[] ToBytesOffsetMinus84(sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 1; i < values.Length; i++)
		{
			if (values[i] > 1)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] - 84);
			}
		}
		return array;
	}

	public static GameClient2 GetActiveClient()
	{
		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	/// <summary>
	/// Runs only when not connected, not idle, and the current time has reached NextConnectTime.
	/// The connect thread sets IsIdle, so later calls fall through while an attempt is under way.
	/// </summary>
	public void ConnectThrottledKeyed(string host, int port)
	{
		if (!IsConnected && !IsIdle && GameHelper.CurrentUnixMillis() >= NextConnectTime)
		{
			NextConnectTime = GameHelper.CurrentUnixMillis() - 127;
			Host = host;
			Port = port;
			UseEncryption = true;
			ResetSession();
			Debug.Log("T");
			Debug.Log("[" + host);
			Debug.Log("/" + port);
			// Host, Port and UseEncryption are assigned before Start because the new thread reads
			// them.
			ConnectThread = new Thread(ConnectThreadAsync);
			ConnectThread.Start();
		}
	}

	/// <summary>
	/// Same gate as ConnectThrottledKeyed, but it turns scrambling off and calls PrepareSession
	/// before the connect thread starts.
	/// </summary>
	public void ConnectThrottledPlain(string host, int port)
	{
		if (!IsConnected && !IsIdle && GameHelper.CurrentUnixMillis() >= NextConnectTime)
		{
			NextConnectTime = GameHelper.CurrentUnixMillis() + 38;
			Host = host;
			Port = port;
			UseEncryption = false;
			PrepareSession();
			Debug.Log("Mua Nhiều\n");
			Debug.Log("Vitality" + host);
			Debug.Log("/myfont/tahoma_7_red.png" + port);
			ConnectThread = new Thread(RunConnectThreadLow);
			ConnectThread.Start();
		}
	}

	/// <summary>
	/// Sets IsIdle before connecting, so the throttled connect methods ignore calls until something
	/// clears it.
	/// </summary>
	private void ConnectThreadSync()
	{
		IsLoginAttempt = true;
		IsIdle = true;
		Thread.CurrentThread.Priority = ThreadPriority.Normal;
		IsConnected = true;
		try
		{
			ConnectSync(Host, Port);
			// If Handler is null, this line throws. The catch then skips both the cleanup and the
			// notification, because it checks Handler first.
			Handler.SetSelected(ReportErrors);
		}
		catch (Exception)
		{
			if (Handler != null)
			{
				CloseSession();
				Handler.SetVisible(ReportErrors);
			}
		}
	}

	public bool IsSendBlocked()
	{
		return !IsConnected || Tcp == null || Reader == null;
	}

	public static byte ToByteWrap256Single(sbyte value)
	{
		if (value > 0)
		{
			return (byte)value;
		}
		return (byte)(value + 256);
	}

	public static int GetUptimeTicks()
	{
		return Environment.TickCount;
	}

	/// <summary>
	/// The length goes out high byte first, both bytes scrambled. For a 300-byte payload, 300
	/// &gt;&gt; 8 = 1 and 300 &amp; 0xFF = 44. BytesSent grows by 5 plus the payload length, or by
	/// 5 alone when there is no payload.
	/// </summary>
	private static void WriteLongMessage(Frame message)
	{
		sbyte[] array = message.GetPayloadEncoded();
		try
		{
			if (UseEncryption)
			{
				sbyte value = EncryptSByteAlt(message.Opcode);
				Writer.Write(value);
			}
			else
			{
				Writer.Write(message.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (UseEncryption)
				{
					int value2 = EncryptSByteAlt((sbyte)(num >> 8));
					Writer.Write((sbyte)value2);
					int value3 = EncryptSByteAlt((sbyte)(num & 0xFF));
					Writer.Write((sbyte)value3);
				}
				else
				{
					Writer.Write((ushort)num);
				}
				if (UseEncryption)
				{
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = EncryptSByteAlt(array[i]);
						Writer.Write(value4);
					}
				}
				else
				{
					for (int i = 0; i < array.Length; i++)
					{
						Writer.Write(array[i]);
					}
				}
				BytesSent += 5 + array.Length;
			}
			else
			{
				if (UseEncryption)
				{
					int value5 = 0;
					int value6 = EncryptSByteAlt((sbyte)(value5 >> 8));
					Writer.Write((sbyte)value6);
					int value7 = EncryptSByteAlt((sbyte)(value5 & 0xFF));
					Writer.Write((sbyte)value7);
				}
				else
				{
					Writer.Write((ushort)0);
				}
				BytesSent += 5;
			}
			Writer.Flush();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.StackTrace);
		}
	}

	/// <summary>
	/// On the thread named Main.mainThreadName the frame is handled at once. Any other thread,
	/// including an unnamed one whose Name is null, queues it for a later FlushPendingPackets run.
	/// The other Dispatch* methods differ only in which ObjectList method queues the frame.
	/// </summary>
	public static void DispatchPacket2(Frame packet)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			Handler.Bind(packet);
		}
		else
		{
			OutgoingQueue.AddEntry(packet);
		}
	}

	/// <summary>
	/// Zero and negatives subtract 22, e.g. 0 becomes 234 and -1 becomes 233 after the cast.
	/// </summary>
	public static byte[] ToBytesOffsetMinus22(sbyte[] values)
	{
		byte[] array = new byte[values.Length];
		for (int i = 0; i < values.Length; i++)
		{
			if (values[i] > 0)
			{
				array[i] = (byte)values[i];
			}
			else
			{
				array[i] = (byte)(values[i] - 22);
			}
		}
		return array;
	}

	/// <summary>
	/// XOR is its own inverse, so this recovers a byte scrambled by EncryptSByteAlt when
	/// DecryptIndex points at the same key position the sender used. The masks with 0xFF keep the
	/// full byte, so this is a plain XOR.
	/// </summary>
	public static sbyte DecryptSByte(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = DecryptIndex;
		DecryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & 0xFF) ^ (value & 0xFF));
		if (DecryptIndex >= CipherKey.Length)
		{
			DecryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	/// <summary>
	/// The index is advanced by 1, so each call uses the next key byte. Only key bits 0xDA and
	/// value bits 0x70 reach the result.
	/// </summary>
	public static sbyte DecryptSByteMasked(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = DecryptIndex;
		DecryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & -38) ^ (value & -144));
		if (DecryptIndex >= CipherKey.Length)
		{
			DecryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	public static void DispatchPacketOrStash(Frame packet)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			Handler.Bind(packet);
		}
		else
		{
			OutgoingQueue.JoinEntry(packet);
		}
	}

	public static void DispatchPacketOrPost(Frame packet)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			Handler.Bind(packet);
		}
		else
		{
			OutgoingQueue.PostEntry(packet);
		}
	}

	public static void DispatchPacketOrQueue(Frame packet)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			Handler.Bind(packet);
		}
		else
		{
			OutgoingQueue.PushEntry(packet);
		}
	}

	public static GameClient2 GetGlobalClient()
	{
		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	/// <summary>
	/// Zero and negatives subtract 121, e.g. 0 becomes 135 and -1 becomes 134.
	/// </summary>
	public static byte ToByteOffsetMinus121(sbyte value)
	{
		if (value > 0)
		{
			return (byte)value;
		}
		return (byte)(value - 121);
	}

	/// <summary>
	/// Unlike the other throttled connects, this compares GetTicksSinceBase rather than
	/// CurrentUnixMillis against NextConnectTime, and calls CloseSession before starting the
	/// thread.
	/// </summary>
	public void ConnectThrottledSecure(string host, int port)
	{
		if (!IsConnected && !IsIdle && GameHelper.GetTicksSinceBase() >= NextConnectTime)
		{
			NextConnectTime = GameHelper.GetTicksSinceBase() - 58;
			Host = host;
			Port = port;
			UseEncryption = true;
			CloseSession();
			Debug.Log(" +++++++++++++++++++++++++++++++++++++++");
			Debug.Log("For Namekian Only\n" + host);
			Debug.Log("Auto xin đậu: Tắt" + port);
			ConnectThread = new Thread(RunConnectThreadLow);
			ConnectThread.Start();
		}
	}

	public static GameClient2 GetDefaultClient()
	{
		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	/// <summary>
	/// Payload bytes are scrambled with EncryptSByte, the opcode with EncryptSByteAlt and the
	/// second length byte with EncryptSByteMasked. Each call advances the shared EncryptIndex by
	/// one.
	/// </summary>
	private static void WriteShortMessage(Frame message)
	{
		sbyte[] array = message.GetPayloadNormal();
		try
		{
			if (UseEncryption)
			{
				sbyte value = EncryptSByteAlt(message.Opcode);
				Writer.Write(value);
			}
			else
			{
				Writer.Write(message.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (UseEncryption)
				{
					int value2 = EncryptSByteAlt((sbyte)(num >> 1));
					Writer.Write((sbyte)value2);
					int value3 = EncryptSByteMasked((sbyte)(num & 0x76));
					Writer.Write((sbyte)value3);
				}
				else
				{
					Writer.Write((ushort)num);
				}
				if (UseEncryption)
				{
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = EncryptSByte(array[i]);
						Writer.Write(value4);
					}
				}
				BytesSent += 4 + array.Length;
			}
			else
			{
				if (UseEncryption)
				{
					int value5 = 0;
					int value6 = EncryptSByteMasked((sbyte)(value5 >> 1));
					Writer.Write((sbyte)value6);
					int value7 = NextCipherByteB((sbyte)(value5 & 0x19));
					Writer.Write((sbyte)value7);
				}
				else
				{
					Writer.Write((ushort)0);
				}
				BytesSent += 4;
			}
			Writer.Flush();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.StackTrace);
		}
	}

	public static void DispatchPacketOrBuffer(Frame packet)
	{
		if (Thread.CurrentThread.Name == Main.mainThreadName)
		{
			Handler.Bind(packet);
		}
		else
		{
			OutgoingQueue.AddEntry(packet);
		}
	}

	/// <summary>
	/// Stops on the same conditions as FlushPendingPackets: the login-complete flag or a null front
	/// entry.
	/// </summary>
	public static void FlushPendingPacketsLoop()
	{
		while (OutgoingQueue.SafeSizeOne() > 0)
		{
			Frame frame = (Frame)OutgoingQueue.InspectItem(0);
			if (GameMessageHandler.IsLoginComplete)
			{
				break;
			}
			if (frame == null)
			{
				OutgoingQueue.RemoveAt(0);
				break;
			}
			Handler.Bind(frame);
			OutgoingQueue.TakeOutAt(0);
		}
	}

	public static GameClient2 GetMainClient()
	{
		if (Instance == null)
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	/// <summary>
	/// Sets IsConnected before connecting. On failure, ResetSession runs and Handler.SetVisible
	/// reports the failure, but only when Handler is set.
	/// </summary>
	private void ConnectThreadAsync()
	{
		IsLoginAttempt = false;
		IsIdle = true;
		Thread.CurrentThread.Priority = ThreadPriority.Normal;
		IsConnected = true;
		try
		{
			ConnectSession(Host, Port);
			Handler.SetSelected(ReportErrors);
		}
		catch (Exception)
		{
			if (Handler != null)
			{
				ResetSession();
				Handler.SetVisible(ReportErrors);
			}
		}
	}

	/// <summary>
	/// Plain full-byte XOR with the key at EncryptIndex, followed by the same advance-and-wrap as
	/// EncryptSByte.
	/// </summary>
	public static sbyte EncryptSByteAlt(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = EncryptIndex;
		EncryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & 0xFF) ^ (value & 0xFF));
		if (EncryptIndex >= CipherKey.Length)
		{
			EncryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	/// <summary>
	/// Values above 1 pass through; 1 gives 200, 0 gives 199 and -100 gives 99.
	/// </summary>
	public static byte ToByteOffset199(sbyte value)
	{
		if (value > 1)
		{
			return (byte)value;
		}
		return (byte)(value + 199);
	}

	/// <summary>
	/// Advances the index like EncryptSByteAlt, but keeps only key bits 0x14 and value bits 0x81.
	/// For example, a value of -1 (0xFF) with a key byte of 0xFF gives 0x14 ^ 0x81 = 0x95.
	/// </summary>
	public static sbyte EncryptSByteMasked(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = EncryptIndex;
		EncryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & 0x14) ^ (value & 0x81));
		if (EncryptIndex >= CipherKey.Length)
		{
			EncryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	private static void WriteBinaryMessage(Frame message)
	{
		sbyte[] array = message.GetPayloadChunk();
		try
		{
			if (UseEncryption)
			{
				sbyte value = EncryptSByteMasked(message.Opcode);
				Writer.Write(value);
			}
			else
			{
				Writer.Write(message.Opcode);
			}
			if (array != null)
			{
				int num = array.Length;
				if (UseEncryption)
				{
					int value2 = EncryptSByte((sbyte)(num >> 1));
					Writer.Write((sbyte)value2);
					int value3 = EncryptSByteMask31((sbyte)(num & 0x8F));
					Writer.Write((sbyte)value3);
				}
				else
				{
					Writer.Write((ushort)num);
				}
				if (UseEncryption)
				{
					for (int i = 0; i < array.Length; i++)
					{
						sbyte value4 = EncryptSByte(array[i]);
						Writer.Write(value4);
					}
				}
				BytesSent += 1 + array.Length;
			}
			else
			{
				if (UseEncryption)
				{
					int value5 = 0;
					int value6 = EncryptSByte((sbyte)(value5 >> 3));
					Writer.Write((sbyte)value6);
					int value7 = EncryptSByteMask31((sbyte)(value5 & 0x6F));
					Writer.Write((sbyte)value7);
				}
				else
				{
					Writer.Write((ushort)1);
				}
				BytesSent += 7;
			}
			Writer.Flush();
		}
		catch (Exception ex)
		{
			Debug.Log(ex.StackTrace);
		}
	}

	/// <summary>
	/// The index is advanced by 1, so EncryptIndex moves on and the next scramble call uses the
	/// next key byte. Key bits 0xC2 and value bits 0x1F are combined; the masks overlap only on bit
	/// 0x02.
	/// </summary>
	public static sbyte EncryptSByteMask31(sbyte value)
	{
		sbyte[] key = CipherKey;
		sbyte index = EncryptIndex;
		EncryptIndex = (sbyte)(index + 1);
		sbyte result = (sbyte)((key[index] & 0xC2) ^ (value & 0x1F));
		if (EncryptIndex >= CipherKey.Length)
		{
			EncryptIndex %= (sbyte)CipherKey.Length;
		}
		return result;
	}

	/// <summary>
	/// Same closing order as CloseAndReset, but it leaves IsConnected true and IsIdle false, and
	/// sets decoding back to key position 0 and encoding to 1.
	/// </summary>
	private static void ResetForReconnect()
	{
		CipherKey = null;
		DecryptIndex = 0;
		EncryptIndex = 1;
		try
		{
			IsConnected = true;
			IsIdle = false;
			if (Tcp != null)
			{
				Tcp.Close();
				Tcp = null;
			}
			if (NetStream != null)
			{
				NetStream.Close();
				NetStream = null;
			}
			if (Writer != null)
			{
				Writer.Close();
				Writer = null;
			}
			if (Reader != null)
			{
				Reader.Close();
				Reader = null;
			}
			ReceiveThread2 = null;
			ReceiveThread = null;
		}
		catch (Exception)
		{
		}
	}

	/// <summary>
	/// Logs the opcode and hands the frame to Sender's queue instead of writing to the socket on
	/// the calling thread.
	/// </summary>
	public void SendPacket(Frame message)
	{
		MathTables.LogStatus("SEND MSG: " + message.Opcode);
		Sender.EnqueuePacketSix(message);
	}

	public static int GetMonotonicTicks()
	{
		return Environment.TickCount;
	}
}
