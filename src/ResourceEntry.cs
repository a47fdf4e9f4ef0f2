/// <summary>
/// Holds one resource's fields as given; the sbyte and short arguments widen into int or short
/// fields, so every input value fits without loss.
/// </summary>
public class ResourceEntry {

	public const sbyte Off = 0;
	public const sbyte On = 1;

	public int Kind;
	public int Index;
	public short Attributes;
	public string Name;
	public string Path;
	public int Level;
	public int Priority;

	public ResourceEntry(sbyte kind, short index, short attributes, string name, string path, sbyte level, sbyte priority) {
		this.Index = index;
		this.Attributes = attributes;
		this.Kind = kind;
		this.Name = name;
		this.Path = path;
		this.Level = level;
		this.Priority = priority;
	}
}
