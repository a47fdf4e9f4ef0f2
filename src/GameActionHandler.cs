/*
 * The bulk-buy button of the shop panel notifies this handler with code 5 and two prompt texts.
 * It opens the shared input window for a number with the first text as title and the second as
 * hint; the number typed comes back through SetValue, which buys the panel's selected item that
 * many times through the panel's own buy command: 3005 for goods bought with charges, else 3000
 * (gold) when it has a gold price, else 3001 (gems). Text that is not a number shows the hint as a
 * message instead.
 */
public class GameActionHandler : IValueNotifier, IValueStore
{
	private static GameActionHandler instance = new GameActionHandler();

	private string hint;

	public static GameActionHandler GetInstance() { return instance; }

	public void Notify(int code, object payload)
	{
		if (code == 5)
		{
			string[] prompts = (string[])payload;
			hint = prompts[1];
			ChatWindow.GetInstance().ShowChatWithTitle(this, prompts[0], prompts[1]);
		}
	}

	public void SetValue(string text, string channel)
	{
		ChatWindow.GetInstance().IsActive = false;
		int count;
		if (!int.TryParse(text, out count))
		{
			GameState.ShowMessage(hint);
			return;
		}
		ItemInstance item = GameState.Client.SelectedItem;
		int command = item.IsEquipped ? 3005 : item.PrimaryBonus > 0 ? 3000 : 3001;
		for (int i = 0; i < count; i++)
		{
			GameState.Client.Notify(command, item);
		}
	}

	public void Flush()
	{
	}
}
