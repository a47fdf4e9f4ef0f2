/// <summary>
/// Pairs an id and a code with the Text that LocalizedStrings formats.
/// </summary>
public class TextRecord
{
	public int Id;
	public string Text;
	public int Code;
	public string Name => Text;
	public int TypeId => Id;
}
