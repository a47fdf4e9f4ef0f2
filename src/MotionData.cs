/// <summary>
/// Per-sprite State read by AnimatedSprite: kind, label name and three body-part tile-set indices.
/// </summary>
public class MotionData
{
    public int Kind;
    public string SpriteName;
    public int FirstPartIndex;
    public int ThirdPartIndex;
    public int SecondPartIndex;
    public string[][] LayoutTable;
    public int GroupId => Kind;
    public int OwnerId => Kind;
    public string Name => SpriteName;
}
