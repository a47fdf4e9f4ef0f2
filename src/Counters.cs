/// <summary>
/// Holds seven public integers, unchecked, each defaulting to zero until assigned.
/// </summary>
public class Counters {
	public int Total;
	public int Offset;
	public int Width;
	public int Height;
	public int Depth;
	public int Index;
	public int Limit;
}
