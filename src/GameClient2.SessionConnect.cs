/*
 * Manages one shared TCP game session. All connection state is static: the socket, the stream, the
 * reader and writer, the cipher key with its indices, and the flags. Every instance and both
 * worker threads therefore see the same values. A schedule method checks the flags and the retry
 * time, resets the session and starts a connect thread. That thread opens the socket, starts a
 * sender loop and a receive loop, then writes the first frame. Incoming frames go to the bound
 * widget handler: directly on the main thread, otherwise through OutgoingQueue until a drain
 * method runs. The close methods tear everything down and clear the cipher state.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class GameClient2 : IPluginHost
{
	/// <summary>
	/// Sets the static Handler that DispatchPacket, the drain methods and the connect threads call.
	/// The last of BindHandler, AttachHandler, RegisterHandler or AssignHandler to run wins, since
	/// all four write the same field.
	/// </summary>
	public void BindHandler(IWidgetControl handler)
	{
		Handler = handler;
	}

	/// <summary>
	/// Creates the instance on first call and returns that same object afterwards; GetSession
	/// behaves identically.
	/// </summary>
	public static GameClient2 GetInstance()
	{
		if ((Instance == null))
		{
			Instance = new GameClient2();
		}
		return Instance;
	}

	/// <summary>
	/// Starts an attempt only when not connected, not idle and the retry time has passed. Any call
	/// that fails one of these checks is silently ignored.
	/// </summary>
	public void ScheduleConnect(string host, int port)
	{
		if (((! IsConnected) 
					&& ((! IsIdle) 
					&& (GameHelper.CurrentUnixMillis() >= NextConnectTime))))
		{
			// Pushes the next allowed attempt relative to the current Unix milliseconds, which
			// throttles repeated calls.
			NextConnectTime = (GameHelper.CurrentUnixMillis() + -128L);
			this.Host = host;
			this.Port = port;
			UseEncryption = false;
			// Resets the session before the new thread starts, so the attempt does not begin on
			// top of open streams.
			ResetSession();
			UnityEngine.Debug.Log("Auto đậu: 0HP");
			UnityEngine.Debug.Log(("Trái đất" + host));
			UnityEngine.Debug.Log(("Đăng ký" + port.ToString()));
			// The blocking connect runs on its own thread, so the caller returns at once.
			ConnectThread = new Thread(ConnectThreadAsync);
			ConnectThread.Start();
		}
	}

	/// <summary>
	/// TcpClient.Connect blocks and throws SocketException on failure. RunConnectThread calls this
	/// method inside its try, so that exception lands in its catch. Reader and Writer are assigned
	/// before any worker starts and before the first frame is written.
	/// </summary>
	public void ConnectSession(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		// The sender loop starts first and the receive loop second; both run on the shared static
		// streams.
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot004("Xóa tài khoản");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		// Records the connect time, marks the session idle and sends an opening frame with opcode
		// -91.
		ConnectTick = GetClockTicks();
		IsIdle = true;
		WriteShortMessage(new Frame(-91));
	}

	/// <summary>
	/// Clears the key, sets both cipher indices to 1 and sets IsIdle to true. Each stream is then
	/// closed and nulled. Because one catch covers the whole block, an exception from an earlier
	/// Close leaves the later fields still set.
	/// </summary>
	private static void CloseSessionAndStop()
	{
		CipherKey = null;
		DecryptIndex = 1;
		EncryptIndex = 1;
		try
		{
			IsConnected = false;
			IsIdle = true;

			if ((Tcp != null))
			{
				Tcp.Close();
				Tcp = null;
			}

			if ((NetStream != null))
			{
				NetStream.Close();
				NetStream = null;
			}

			if ((Writer != null))
			{
				Writer.Close();
				Writer = null;
			}

			if ((Reader != null))
			{
				Reader.Close();
				Reader = null;
			}

			// Only the thread references are dropped; the threads are not stopped here. The send
			// loops end on their own once they read IsConnected as false.
			ReceiveThread2 = null;
			ReceiveThread = null;
		}
		catch (Exception)
		{
		}
	}

	public void ClearPendingPackets2()
	{
		Sender.PendingPackets.Clear();
	}

	/// <summary>
	/// Frames arriving on the thread whose name equals Main.mainThreadName go straight to
	/// Handler.Bind. Frames from any other thread are stored in OutgoingQueue for a drain method to
	/// hand over later.
	/// </summary>
	public static void DispatchPacket(Frame frame)
	{
		if ((Thread.CurrentThread.Name == Main.mainThreadName))
		{
			Handler.Bind(frame);
		}
		else
		{
			lock (OutgoingQueue)
			{
				OutgoingQueue.IncludeEntry(frame);
			}
		}
	}

	/// <summary>
	/// Same setup as ConnectSession, but it sets IsIdle to false and opens with a long message,
	/// opcode 43.
	/// </summary>
	public void ConnectWithRetryPrompt(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot125("MP không hợp lệ, vui lòng nhập lại");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetClockTicks();
		IsIdle = false;
		WriteLongMessage(new Frame(43));
	}

	/// <summary>
	/// Same teardown as CloseSessionAndStop, except that DecryptIndex becomes 0, EncryptIndex
	/// becomes 1 and IsIdle becomes false.
	/// </summary>
	private static void CloseSessionAndReset()
	{
		CipherKey = null;
		DecryptIndex = 0;
		EncryptIndex = 1;
		try
		{
			IsConnected = false;
			IsIdle = false;

			if ((Tcp != null))
			{
				Tcp.Close();
				Tcp = null;
			}

			if ((NetStream != null))
			{
				NetStream.Close();
				NetStream = null;
			}

			if ((Writer != null))
			{
				Writer.Close();
				Writer = null;
			}

			if ((Reader != null))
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
	/// Like ConnectSession, but it takes ConnectTick from GetUptimeTicks and opens with opcode 87
	/// through WriteMessage.
	/// </summary>
	public void ConnectWithStatusNotice(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot123("Ăn Đậu Khi HP Dưới: ");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetUptimeTicks();
		IsIdle = false;
		WriteMessage(new Frame(87));
	}

	public void AttachHandler(IWidgetControl handler)
	{
		Handler = handler;
	}

	/// <summary>
	/// A positive value is returned as is, so 5 gives 5. Otherwise -115 is added and the int is
	/// cast, which wraps modulo 256 in the default unchecked context: -1 gives -116, which becomes
	/// 140.
	/// </summary>
	public static byte ToByteFromSByteA(sbyte value)
	{
		if ((value > 0))
		{
			return (byte)(value);
		}
		else
		{
			return (byte)((value + -115));
		}
	}

	/// <summary>
	/// The same guarded schedule as ScheduleConnect, with a 57 ms offset, and RunConnectThread as
	/// the worker.
	/// </summary>
	public void ScheduleConnectWithOffNotice(string host, int port)
	{
		if (((! IsConnected) 
					&& ((! IsIdle) 
					&& (GameHelper.CurrentUnixMillis() >= NextConnectTime))))
		{
			NextConnectTime = (GameHelper.CurrentUnixMillis() + 57L);
			this.Host = host;
			this.Port = port;
			UseEncryption = false;
			ResetSession();
			UnityEngine.Debug.Log("Tin nhắn");
			UnityEngine.Debug.Log(("Đóng" + host));
			UnityEngine.Debug.Log(("[STATUS: OFF]" + port.ToString()));
			ConnectThread = new Thread(RunConnectThread);
			ConnectThread.Start();
		}
	}

	/// <summary>
	/// Reads entries from the head while any is queued.
	/// </summary>
	public static void DrainOutgoingQueue()
	{
		while ((OutgoingQueue.SafeCountOne() > 0))
		{
			Frame frame = (Frame)OutgoingQueue.ObtainItem(0);

			// Once login is complete the drain stops and leaves the remaining frames in the queue.
			if (GameMessageHandler.IsLoginComplete)
			{
				break;
			}
			else
			{
				// A null entry is erased and the whole drain ends, even if more frames follow it.
				if ((frame == null))
				{
					OutgoingQueue.EraseAt(0);
	
					return;
				}
				else
				{
					Handler.Bind(frame);
					OutgoingQueue.RemoveAt(0);
				}
			}
		}
	}

	/// <summary>
	/// Builds a byte array of the same length. Entries above 1 are copied as they are; the rest
	/// have 70 added, so -3 becomes 67.
	/// </summary>
	public static byte[] ConvertCipherToBytes(sbyte[] values)
	{
		byte[] result = new byte[(values.Length)];

		for (int i = 1; i < values.Length; i++)
		{
			if ((values[i] > 1))
			{
				result[i] = (byte)(values[i]);
			}
			else
			{
				result[i] = (byte)((values[i] + 70));
			}
		}

		return result;
	}

	/// <summary>
	/// Marks a login attempt and sets IsConnected before calling ConnectSession.
	/// Handler.SetSelected reports success, and any exception takes the catch path.
	/// </summary>
	private void RunConnectThread()
	{
		IsLoginAttempt = true;
		IsIdle = true;
		Thread.CurrentThread.Priority = ThreadPriority.Highest;
		IsConnected = true;
		try
		{
			ConnectSession(Host, Port);
			Handler.SetSelected(ReportErrors);
		}
		catch (Exception)
		{
			// The session is reset and the failure reported only when a handler is bound. Without
			// a handler, the failure ends silently.
			if ((Handler != null))
			{
				ResetSession();
				Handler.SetVisible(ReportErrors);
			}
		}
	}

	public static GameClient2 GetSession()
	{
		if ((Instance == null))
		{
			Instance = new GameClient2();
		}

		return Instance;
	}

	/// <summary>
	/// Peeks at the head entry while the queue is not empty. It stops on login completion and
	/// returns after pulling a null entry.
	/// </summary>
	public static void DrainQueueFromHead()
	{
		while ((OutgoingQueue.Total() > 0))
		{
			Frame frame = ((Frame)OutgoingQueue.LookUpItem(0));

			if (GameMessageHandler.IsLoginComplete)
			{
				break;
			}

			if (((frame == null)))
			{
				OutgoingQueue.PullAt(0);
	
				return;
			}
			else
			{
				Handler.Bind(frame);
				OutgoingQueue.RemoveAt(0);
			}
		}
	}

	/// <summary>
	/// Logs the opcode, then only queues the frame on Sender. The frame is written later by
	/// whichever send loop is running.
	/// </summary>
	public void LogAndQueuePacket(Frame frame)
	{
		MathTables.LogTrace("Capsule cá nhân" + frame.Opcode.ToString());
		Sender.EnqueuePacketSix(frame);
	}

	/// <summary>
	/// Needs a non-null CipherKey; every close method nulls it, so a call before a new key is set
	/// throws.
	/// </summary>
	public static sbyte NextCipherByteB(sbyte value)
	{
		sbyte keyByte = CipherKey[EncryptIndex];
		EncryptIndex++;

		// In C#, & binds tighter than ^, so each operand is masked first and the two results are
		// then XORed.
		sbyte result = (sbyte)(keyByte & -194 ^ value & -126);
		
		// Brings the index back into range only when it has reached the key length, for example 8
		// % 8 = 0.
		if ((EncryptIndex >= CipherKey.Length))
		{
			EncryptIndex = (sbyte)(EncryptIndex % CipherKey.Length);
		}

		return (sbyte)(result);
	}

	/// <summary>
	/// Another connect variant: it takes ConnectTick from GetTickCount2 and opens with opcode 37.
	/// </summary>
	public void ConnectWithTag(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot119("PA3");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetTickCount2();
		IsIdle = false;
		WriteMessage(new Frame(37));
	}

	/// <summary>
	/// A positive value is returned unchanged. Otherwise 196 is added and the result wrapped: -1
	/// gives 195.
	/// </summary>
	public static byte ToByteFromSByteB(sbyte value)
	{
		if ((value > 0))
		{
			return (byte)(value);
		}
		else
		{
			return (byte)((value + 196));
		}
	}

	/// <summary>
	/// Unlike the other schedulers, this one reads CurrentUnixMillis for both the check and the new
	/// retry time. It closes the session rather than resetting it and runs RunConnectThreadLow.
	/// </summary>
	public void ScheduleConnectWithPort(string host, int port)
	{
		if (((! IsConnected) 
					&& ((! IsIdle) 
					&& (GameHelper.CurrentUnixMillis() >= NextConnectTime))))
		{
			NextConnectTime = (GameHelper.CurrentUnixMillis() + 50L);
			this.Host = host;
			this.Port = port;
			UseEncryption = false;
			CloseSession();
			UnityEngine.Debug.Log("connecting...!");
			UnityEngine.Debug.Log(("host: " + host));
			UnityEngine.Debug.Log(("port: " + port.ToString()));
			ConnectThread = new Thread(RunConnectThreadLow);
			ConnectThread.Start();
		}
	}

	/// <summary>
	/// Runs at Highest priority and calls ConnectSync. On failure with a bound handler it closes
	/// the session, which sets IsConnected back to false.
	/// </summary>
	private void RunConnectThreadLow()
	{
		IsLoginAttempt = false;
		IsIdle = true;
		Thread.CurrentThread.Priority = ThreadPriority.Highest;
		IsConnected = true;
		try
		{
			ConnectSync(Host, Port);
			Handler.SetSelected(ReportErrors);
		}
		catch (Exception)
		{
			if ((Handler != null))
			{
				CloseSession();
				Handler.SetVisible(ReportErrors);
			}
		}
	}

	/// <summary>
	/// The threshold here is 1, so the value 1 itself takes the second branch: 1 + 182 = 183.
	/// </summary>
	public static byte ToByteFromSByteC(sbyte value)
	{
		if ((value > 1))
		{
			return (byte)(value);
		}
		else
		{
			return (byte)((value + 182));
		}
	}

	/// <summary>
	/// Another connect variant: it opens with opcode -71 through WriteBinaryMessage.
	/// </summary>
	public void ConnectWithToggleOn(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot089("Bật");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetTickCount2();
		IsIdle = false;
		WriteBinaryMessage(new Frame(-71));
	}

	/// <summary>
	/// Delegates to CloseSessionQuietly, which resets both cipher indices to 0.
	/// </summary>
	public void CloseSession()
	{
		CloseSessionQuietly();
	}

	/// <summary>
	/// Non-positive values and 1 get -184 added and then wrap: -1 gives -185, which becomes 71.
	/// </summary>
	public static byte ToByteFromSByteD(sbyte value)
	{
		if ((value > 1))
		{
			return (byte)(value);
		}
		else
		{
			return (byte)((value + -184));
		}
	}

	/// <summary>
	/// The schedule methods call this before starting their connect thread.
	/// </summary>
	public void ResetSession()
	{
		ResetForReconnect();
	}

	/// <summary>
	/// The only scheduler that sets UseEncryption to true. The send loops flush PendingPackets only
	/// while that flag is true.
	/// </summary>
	public void ScheduleConnectWithGuide(string host, int port)
	{
		if (((! IsConnected) 
					&& ((! IsIdle) 
					&& (GameHelper.GetTicksSinceBase() >= NextConnectTime))))
		{
			NextConnectTime = (GameHelper.GetTicksSinceBase() + 15L);
			this.Host = host;
			this.Port = port;
			UseEncryption = true;
			PrepareSession();
			UnityEngine.Debug.Log("Tekan c untuk chat");
			UnityEngine.Debug.Log(("/mainImage/tm-xanh.png" + host));
			UnityEngine.Debug.Log(("!null" + port.ToString()));
			ConnectThread = new Thread(RunConnectThreadLow);
			ConnectThread.Start();
		}
	}

	public void RegisterHandler(IWidgetControl handler)
	{
		Handler = handler;
	}

	/// <summary>
	/// Same shape as ConvertCipherToBytes, but with an offset of -51: -3 becomes -54, which wraps
	/// to 202.
	/// </summary>
	public static byte[] ConvertCipherToBytesAlt(sbyte[] values)
	{
		byte[] result = new byte[(values.Length)];
		
		for (int i = 1; i < values.Length; i++)
		{
			if ((values[i] > 1))
			{
				result[i] = (byte)(values[i]);
			}
			else
			{
				result[i] = (byte)((values[i] + -51));
			}
		}

		return result;
	}

	public void AssignHandler(IWidgetControl handler)
	{
		Handler = handler;
	}

	/// <summary>
	/// Another connect variant: it takes ConnectTick from GetElapsedTicks, leaves IsIdle true and
	/// opens with opcode 104 as a raw message.
	/// </summary>
	public void ConnectWithToggleOff(string host, int port)
	{
		Tcp = new TcpClient();
		Tcp.Connect(host, port);
		NetStream = Tcp.GetStream();
		Reader = new System.IO.BinaryReader(NetStream, new UTF8Encoding());
		Writer = new System.IO.BinaryWriter(NetStream, new UTF8Encoding());
		ReceiveThread2 = new Thread(Sender.PumpInventoryFive);
		ReceiveThread2.Start();
		PacketReader reader = new PacketReader();
		SharedStateSyncer.SyncSharedSlot116("Tắt");
		ReceiveThread = new Thread(reader.ReadMainLoop);
		ReceiveThread.Start();
		ConnectTick = GetElapsedTicks();
		IsIdle = true;
		WriteRawMessage(new Frame(104));
	}

	/// <summary>
	/// Discards every frame still waiting in Sender's queue; those frames are never written.
	/// </summary>
	public void DropPendingPackets()
	{
		Sender.PendingPackets.Clear();
	}

	/// <summary>
	/// Resets both cipher indices to 0 and sets IsIdle to false, then closes the resources in the
	/// same order as the other close methods.
	/// </summary>
	private static void CloseSessionQuietly()
	{
		CipherKey = null;
		DecryptIndex = 0;
		EncryptIndex = 0;
		try
		{
			IsConnected = false;
			IsIdle = false;

			if ((Tcp != null))
			{
				Tcp.Close();
				Tcp = null;
			}

			if ((NetStream != null))
			{
				NetStream.Close();
				NetStream = null;
			}

			if ((Writer != null))
			{
				Writer.Close();
				Writer = null;
			}

			if ((Reader != null))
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
	/// The decrypt counterpart of NextCipherByteB. It reads the key at DecryptIndex and uses
	/// different masks.
	/// </summary>
	public static sbyte NextCipherByteA(sbyte value)
	{
		sbyte keyByte = CipherKey[DecryptIndex];
		DecryptIndex++;
		
		sbyte result = (sbyte)(keyByte & 145 ^ value & -64);
		
		if ((DecryptIndex >= CipherKey.Length))
		{
			DecryptIndex = (sbyte)(DecryptIndex % CipherKey.Length);
		}

		return (sbyte)(result);
	}

	/// <summary>
	/// Logs the opcode and queues the frame on Sender without writing it.
	/// </summary>
	public void LogAndForwardPacket(Frame frame)
	{
		MathTables.LogDebug("Nhập tên bang cần tạo" + frame.Opcode.ToString());
		Sender.EnqueuePacketSix(frame);
	}

	/// <summary>
	/// Environment.TickCount counts milliseconds since system start and turns negative after about
	/// 24.9 days, so compare differences rather than absolute values.
	/// </summary>
	public static int GetTickCount()
	{
		return ((int)(Environment.TickCount));
	}

	/// <summary>
	/// True only while the flag is set and both the socket and the reader exist, so a half-closed
	/// session reports inactive.
	/// </summary>
	public bool IsSessionActive()
	{
		return ((IsConnected 
						&& ((Tcp != null) 
						&& (Reader != null))));
	}

	public void PrepareSession()
	{
		CloseAndReset();
	}

	/// <summary>
	/// Only logs; every field the session uses is static, so constructing another instance does not
	/// reset anything.
	/// </summary>
	public GameClient2()
	{
		UnityEngine.Debug.Log("init Session_ME2");
	}

	/// <summary>
	/// Teardown identical to CloseSessionAndReset: DecryptIndex is 0, EncryptIndex is 1 and IsIdle
	/// is false.
	/// </summary>
	private static void CloseSessionIdle()
	{
		CipherKey = null;
		DecryptIndex = 0;
		EncryptIndex = 1;
		try
		{
			IsConnected = false;
			IsIdle = false;

			if ((Tcp != null))
			{
				Tcp.Close();
				Tcp = null;
			}

			if ((NetStream != null))
			{
				NetStream.Close();
				NetStream = null;
			}

			if ((Writer != null))
			{
				Writer.Close();
				Writer = null;
			}

			if ((Reader != null))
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

	public partial class PacketDispatcher
	{
		/// <summary>
		/// Frames waiting to be sent. The Enqueue methods add to it, the send loops consume it, and
		/// the clear methods empty it.
		/// </summary>
		public List<Frame> PendingPackets = new List<Frame>();

		/// <summary>
		/// The send loop the connect methods start. While its session lasts it writes the queued
		/// frames front first as long messages, once UseEncryption shows the key has arrived, and
		/// sleeps 1 ms between passes. It ends when the session closes or a new one replaces it.
		/// </summary>
		public void PumpInventoryFive()
		{
			System.IO.BinaryWriter writer = Writer;
			while (IsConnected && Writer == writer)
			{
				try
				{
					if (UseEncryption)
					{
						lock (PendingPackets)
						{
							while (PendingPackets.Count > 0)
							{
								GameClient2.WriteLongMessage(PendingPackets[0]);
								PendingPackets.RemoveAt(0);
							}
						}
					}
					Thread.Sleep(1);
				}
				catch (Exception e)
				{
					UnityEngine.Debug.Log(e.ToString());
				}
			}
		}

		/// <summary>
		/// Queues a frame for the send loop; the lock keeps the two threads from changing the list
		/// at once.
		/// </summary>
		public void EnqueuePacketSix(Frame frame)
		{
			lock (PendingPackets)
			{
				PendingPackets.Add(frame);
			}
		}


		/// <summary>
		/// Loops while connected. When encryption is on it writes and removes frames from the head
		/// until the list is empty, then sleeps 1 ms. Any exception is logged and the loop carries
		/// on.
		/// </summary>
		public void RunSendLoopFast()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 0))
						{
							GameClient2.WriteShortMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(1);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot107(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogVerbose("Tìm");
				}
			}
		}

		/// <summary>
		/// Drains only while more than one frame is queued, then sleeps 3 ms between passes.
		/// </summary>
		public void RunSendLoopSkipFirst()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 1))
						{
							GameClient2.WriteShortMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(3);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot048(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogDebug("\n");
				}
			}
		}

		/// <summary>
		/// Appends only. The frame goes out on the next pass of a running send loop, and only while
		/// UseEncryption is true.
		/// </summary>
		public void EnqueuePacketA(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		/// <summary>
		/// Sleeps 8 ms between passes. An exception inside a pass is logged and the loop continues
		/// while IsConnected holds.
		/// </summary>
		public void RunSendLoopDelayed()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 0))
						{
							GameClient2.WriteRawMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(8);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot110(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogVerbose("AutoChatDelayChatGlobal");
				}
			}
		}

		public void EnqueuePacketB(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		public void EnqueuePacketC(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		public void EnqueuePacketD(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		/// <summary>
		/// Thread.Sleep(0) only yields the rest of the time slice, so this loop keeps polling with
		/// almost no pause.
		/// </summary>
		public void RunSendLoopNoDelay()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 0))
						{
							GameClient2.WriteRawMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(0);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot132(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogDetail("Delete account");
				}
			}
		}

		/// <summary>
		/// Drains while more than one frame remains, writing long messages, and yields with
		/// Sleep(0).
		/// </summary>
		public void RunSendLoopSkipOne()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 1))
						{
							GameClient2.WriteLongMessage(PendingPackets[1]);

							PendingPackets.RemoveAt(1);
						}
					}

					try
					{
						Thread.Sleep(0);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot068(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogDetail(".000");
				}
			}
		}

		public void EnqueuePacketE(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		public void EnqueuePacketF(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		public void EnqueuePacketG(Frame frame)
		{
			PendingPackets.Add(frame);
		}

		/// <summary>
		/// Writes raw messages from the head in FIFO order and waits 8 ms between passes.
		/// </summary>
		public void RunSendLoopSteady()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 0))
						{
							GameClient2.WriteRawMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(8);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot066(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogStatus("[STATUS: ON]");
				}
			}
		}

		/// <summary>
		/// Writes each head frame through WriteMessage, removes it and yields with Sleep(0). Errors
		/// are logged, and the loop ends only when IsConnected turns false.
		/// </summary>
		public void RunSendLoopFallback()
		{
			while (IsConnected)
			{
				try
				{
					if (UseEncryption)
					{
						while ((PendingPackets.Count > 0))
						{
							GameClient2.WriteMessage(PendingPackets[0]);

							PendingPackets.RemoveAt(0);
						}
					}

					try
					{
						Thread.Sleep(0);
					}
					catch (Exception e)
					{
						SharedStateSyncer.SyncSharedSlot119(e.ToString());
					}
				}
				catch (Exception)
				{
					MathTables.LogDebug("New game");
				}
			}
		}
	}
}
