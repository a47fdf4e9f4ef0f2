/*
 * Plain settings holder with public fields and no logic; names start empty rather than null, and
 * unset numbers start at zero.
 */
using Newtonsoft.Json;

public class ClientOptions
{
    public int PrimaryLimit;
    public int SecondaryLimit;
    public int TertiaryLimit;
    public string PrimaryLabel;
    public int RetryCount;
    public int BatchSize;
    public string SecondaryLabel;

    public string PrimaryName = string.Empty;
    public string Title => PrimaryName;
    public string SecondaryName = string.Empty;

    public int MaxItems;
    public int DefaultCapacity = 50;

    /// <summary>
    /// Nothing here keeps MinItems at or below MaxItems.
    /// </summary>
    public int MinItems;

}
