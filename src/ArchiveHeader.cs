/// <summary>
/// Holds header data; tags, sizes and labels keep the caller's array references, so later changes
/// made by the caller show through here.
/// </summary>
public class ArchiveHeader {
	public int Version;
	public int Revision;
	public short[] Sizes;
	public short Count;
	public string[] Names;
	public string[] Paths;
	public string[] Tags;
	public string[] Labels;
	public short Flags;


	public ArchiveHeader(short count, sbyte version, string name, string path, string[] tags, short[] sizes, short flags, string[] labels) {
		this.Count = count;
		this.Version = version;

		// Name and path go through different TextRenderer members, both limited to
		// BeanSession.DefaultWidth minus 20; for example, 300 gives 280.
		Names = TextRenderer.IPAMANGHCEM.SplitLines(name, BeanSession.DefaultWidth - 20);
		Paths = TextRenderer.WrapMeasureFont.SplitLines(path, BeanSession.DefaultWidth - 20);

		this.Tags = tags;
		this.Sizes = sizes;
		this.Flags = flags;
		this.Labels = labels;
	}
}
