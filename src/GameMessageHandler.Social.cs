/*
 * The server's social messages (Opcodes.ToClient.ReadChatMessage, ReadPlayerList, ReadClan), read
 * in the order the server writes them; each hands what it read to the code that shows it.
 *  - a chat line: the sender's id and name, the text, and whether it was said to this player only;
 *    it goes to the speech bubble of the world's chat (CharacterController.QueueMessage), which
 *    also keeps it in the panel's chat log and, on touch screens, puts the "chat" button beside it;
 *  - a player list: its panel mode (11 players, 16 requests), and per row the player's id, name
 *    and the line shown under the name;
 *  - the player's clan: whether he has one; if so its id, name and notice, his rank (0 the
 *    leader) and the members (id, name, rank); if not, the clans to join (id, name, notice,
 *    member count).
 */
public partial class GameMessageHandler : IWidgetControl
{
	public void ReadChatMessage(Frame frame)
	{
		SignedByteReader reader = frame.GetHeader();
		int id = reader.ReadInt32BigEndian();
		string name = reader.ReadStringRaw();
		string text = reader.ReadStringRaw();
		bool isPrivate = reader.ReadSByteOrThrow() != 0;
		Player sender = Level.FindPlayer(id);
		if (sender == null)
		{
			sender = new Player();
			sender.CharacterId = id;
		}
		sender.Name = name;
		CharacterController.GetSharedInstance().QueueMessage(text, sender, isPrivate);
	}

	public void ReadPlayerList(Frame frame)
	{
		SignedByteReader reader = frame.GetHeader();
		int mode = reader.ReadSByteOrThrow();
		ObjectList rows = new ObjectList();
		for (int count = reader.ReadSByteOrThrow(); count > 0; count--)
		{
			Player player = new Player();
			player.CharacterId = reader.ReadInt32BigEndian();
			player.Name = reader.ReadStringRaw();
			TextElement row = new TextElement(reader.ReadStringRaw());
			row.Effect = player;
			rows.AddEntry(row);
		}
		TextBanner.ClearTextQuiet();
		GameState.Client.ShowPlayerList(mode, rows);
	}

	public void ReadClan(Frame frame)
	{
		SignedByteReader reader = frame.GetHeader();
		Player me = Player.GetLocal();
		if (reader.ReadSByteOrThrow() != 0)
		{
			ClientOptions clan = new ClientOptions();
			clan.PrimaryLimit = reader.ReadInt32BigEndian();
			clan.PrimaryName = reader.ReadStringRaw();
			clan.SecondaryName = reader.ReadStringRaw();
			me.Tier = reader.ReadSByteOrThrow();
			ObjectList members = new ObjectList();
			for (int count = reader.ReadSByteOrThrow(); count > 0; count--)
			{
				TextLookup member = new TextLookup();
				member.Index = reader.ReadInt32BigEndian();
				member.Title = reader.ReadStringRaw();
				member.Priority = reader.ReadSByteOrThrow();
				members.AddEntry(member);
				if (member.Priority == 0)
				{
					clan.PrimaryLabel = member.Title;
				}
			}
			clan.RetryCount = members.Size();
			me.ActiveScenario = clan;
			GameState.Client.BeanList = members;
		}
		else
		{
			me.ActiveScenario = null;
			ClientOptions[] clans = new ClientOptions[reader.ReadSByteOrThrow()];
			for (int i = 0; i < clans.Length; i++)
			{
				clans[i] = new ClientOptions();
				clans[i].PrimaryLimit = reader.ReadInt32BigEndian();
				clans[i].PrimaryName = reader.ReadStringRaw();
				clans[i].SecondaryName = reader.ReadStringRaw();
				clans[i].RetryCount = reader.ReadInt32BigEndian();
			}
			GameState.Client.Choices = clans;
		}
		GameState.Client.ShowClan();
	}
}
