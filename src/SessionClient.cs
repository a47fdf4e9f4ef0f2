/*
 * The game's main connection, the one it logs in through. It is GameClient2 under the name the
 * screens use: the socket, the key, the send queue and the inbox are GameClient2's static state,
 * so both names reach the one connection and its wire format. A connect goes through the inherited
 * ScheduleConnectWithPort(host, port); requests arrive from GameClient3 through SendPacket.
 */
public class SessionClient : GameClient2
{
	private static SessionClient Session = new SessionClient();

	/// <summary>
	/// Every accessor returns the same object.
	/// </summary>
	public static SessionClient GetInstanceG()
	{
		return Session;
	}

	public static new SessionClient GetInstance()
	{
		return Session;
	}

	public static SessionClient GetInstanceB()
	{
		return Session;
	}

	public static SessionClient GetInstanceC()
	{
		return Session;
	}

	public static SessionClient GetInstanceD()
	{
		return Session;
	}

	public static SessionClient GetInstanceE()
	{
		return Session;
	}

	public static SessionClient GetInstanceF()
	{
		return Session;
	}

	public static SessionClient GetInstanceH()
	{
		return Session;
	}

	public static SessionClient GetSharedInstance()
	{
		return Session;
	}

	public static SessionClient GetCurrent()
	{
		return Session;
	}

	/// <summary>
	/// Each setter binds the handler that receives the incoming frames and the connect results.
	/// </summary>
	public void SetHandler(IWidgetControl handler)
	{
		Handler = handler;
	}

	public void SetHandlerB(IWidgetControl handler)
	{
		Handler = handler;
	}

	public void SetHandlerC(IWidgetControl handler)
	{
		Handler = handler;
	}

	public void SetHandlerE(IWidgetControl handler)
	{
		Handler = handler;
	}

	public void SetHandler2(IWidgetControl handler)
	{
		Handler = handler;
	}

	/// <summary>
	/// True while connected with the socket and its reader open.
	/// </summary>
	public bool IsActive()
	{
		return IsSessionActive();
	}

	public bool IsSocketOpen()
	{
		return IsSessionActive();
	}

	public bool IsWriterReady()
	{
		return IsSessionActive();
	}

	/// <summary>
	/// Each of these closes the connection through CloseSession.
	/// </summary>
	public void Detach()
	{
		CloseSession();
	}

	public void CloseSessionC()
	{
		CloseSession();
	}

	public void CloseSessionE()
	{
		CloseSession();
	}

	public void CloseSessionF()
	{
		CloseSession();
	}

	/// <summary>
	/// Stores the host and port the connection targets.
	/// </summary>
	public void SetOption(string host, int port)
	{
		Host = host;
		Port = port;
	}

	/// <summary>
	/// Hands the frames the receive thread queued to the handler, on the main thread.
	/// </summary>
	public static void ProcessInbox()
	{
		FlushPendingPackets();
	}
}
