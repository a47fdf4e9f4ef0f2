/*
 * What one step of ScrollController's scrolling reports: the chosen index, whether a selection
 * completed and whether a drag is still going on.
 */
public class SessionState
{
	public int CurrentIndex;

	public bool IsReady;

	public bool IsActive;
}
