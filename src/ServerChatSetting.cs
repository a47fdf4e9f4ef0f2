/*
 * Holds one flag, set by LoadingScreen from the saved "serverchat" byte: true when that byte is 0.
 */
public class ServerChatSetting
{
	public static bool ServerChatHidden;
}
