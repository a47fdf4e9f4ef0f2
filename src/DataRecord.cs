/// <summary>
/// Holds three public, mutable fields with no logic, visible only within its assembly.
/// </summary>
internal class DataRecord
{
    public short Level;

    public string Label;

    public bool IsEnabled;
}
