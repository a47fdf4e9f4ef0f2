/*
 * Receives text from an input window: SetValue with the text and the window's channel or title,
 * Flush when the window is closed empty.
 */
public interface IValueStore
{
	void SetValue(string key, string value);
	void Flush();
}
