/*
 * A party or clan entry the server sends (an invitation, a member's progress, a message): who it
 * is about (Id, Rank, Name, Tier, Faction), its mode, counters and the text lines and buttons
 * shown for it. Players holds the current entries; the Reconcile methods put a received record in
 * place of the entry with the same Id and Mode, or add it.
 */
public class PlayerRecord
{
	public static ObjectList Players = new ObjectList();

	public int Id;

	public int Mode;

	public int Rank;

	public string Name;

	public int Tier;

	public sbyte Faction;

	public sbyte Current;

	public sbyte MaxCount;

	public int LastTick;

	public string[] Labels;

	public string[] Notes;

	public static void ReconcilePlayerPass10(PlayerRecord record, int source, bool detail)
	{
		Reconcile(record);
	}

	public static void ReconcilePlayerPass20(PlayerRecord record, int source, bool detail)
	{
		Reconcile(record);
	}

	public static void ReconcilePlayerPass21(PlayerRecord record, int source, bool detail)
	{
		Reconcile(record);
	}

	private static void Reconcile(PlayerRecord record)
	{
		for (int i = 0; i < Players.Size(); i++)
		{
			PlayerRecord entry = (PlayerRecord)Players.PeekItem(i);
			if (entry.Id == record.Id && entry.Mode == record.Mode)
			{
				Players.SetElementAt(i, record);
				return;
			}
		}
		Players.AddEntry(record);
	}

	/// <summary>
	/// Counts the entry's remaining time down by one tick.
	/// </summary>
	public void SyncCooldownPass16()
	{
		if (LastTick > 0)
		{
			LastTick--;
		}
	}

	/// <summary>
	/// Paints the entry's row: the name, then its text lines under it.
	/// </summary>
	public void SendStatusLine(UiPainter painter, int x, int y)
	{
		TextRenderer.PrimaryFont.DrawString(painter, Name, x + 4, y + 2, 0);
		if (Labels == null)
		{
			return;
		}
		for (int i = 0; i < Labels.Length; i++)
		{
			TextRenderer.PrimaryFont.DrawString(painter, Labels[i], x + 4, y + 16 + i * 12, 0);
		}
	}
}
