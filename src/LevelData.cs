/// <summary>
/// Holds a level's layer count and tiles as integer triples.
/// </summary>
public class LevelData
{
    public int LayerCount;
    public IntegerTriple[] Tiles;
}
