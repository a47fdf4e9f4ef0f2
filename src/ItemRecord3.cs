/// <summary>
/// Holds a record number, a map object kind and its scores; struct copies share the one scores
/// array.
/// </summary>
public struct ItemRecord3
{
	public int Id;

	public MapObjectKind Item;

	public int[] Scores;

	public ItemRecord3(int id, MapObjectKind item, int[] scores)
	{
		this.Id = id;
		this.Item = item;
		this.Scores = scores;
	}
}
