/// <summary>
/// Plain data holder pairing a version number and title with entries.
/// </summary>
public class PayloadBlock {
    public int Version;
    public string Title;
    public StateChecker[] Entries;
    public PayloadBlock() {
    }
}
