/// <summary>
/// Plain data holder with no constructor; fields start as 0 and null.
/// </summary>
public class Manifest {
	public short Count;
	public string Title;
	public string[] Tags;
}
