/*
 * One moving icon of BattleScreen (its actors array): where it is (LineNumber across,
 * ColumnNumber down), where it heads (UnsetLine, UnsetColumn), its speeds (NestingDepth,
 * SpanLength), its place in the screen's tables (ByteOffset), the icon code it carries
 * (MaxRecords) and its flags. BattleScreen moves and draws it; the tracker only holds the values.
 */
public class SegmentTracker
{
	public int ByteOffset;

	public int LineNumber;

	public int ColumnNumber;

	public int UnsetLine;

	public int UnsetColumn;

	public int NestingDepth;

	public int SpanLength;

	public int RecordCount;

	public short MaxRecords;

	public bool IsDirty;

	public bool IsEnabled;

	public bool IsClosed;

	public void BeginSegmentGapOffset()
	{
	}

	public void BeginSegmentDeepOffset()
	{
	}
}
