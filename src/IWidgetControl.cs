/// <summary>
/// What the connection calls on its handler: Bind for each incoming frame, SetSelected once the
/// connection is open and SetVisible when it could not be opened.
/// </summary>
public interface IWidgetControl
{
	void Bind(Frame frame);

	void SetSelected(bool selected);

	void SetVisible(bool visible);
}
