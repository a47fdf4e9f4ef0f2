/*
 * Receives a command number and its payload, e.g. from a MenuButton when it is pressed.
 */
public interface IValueNotifier
{
	void Notify(int code, object payload);
}
