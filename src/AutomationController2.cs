/*
 * Listener of the "Mở max" entry of the session's option menu (code 4 with the chosen item). The
 * code shows no more of what the entry does, so Notify takes the press and does nothing with it.
 */
public class AutomationController2 : IValueNotifier
{
	private static AutomationController2 instance = new AutomationController2();

	public static AutomationController2 GetPeanController() { return instance; }

	public void Notify(int code, object payload)
	{
	}
}
