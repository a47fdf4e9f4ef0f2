/*
 * The panel's player lists and clan tab as the server sends them, and the "view"/"info" button.
 * ShowPlayerList puts the rows (TextElements whose Effect is the player) in ActionList and opens
 * the list of that mode: 11 the players, whose row menu chats (8001), adds a friend (8002) or
 * invites (8004); 16 the requests, accepted (10000) or declined (10001). ShowClan lays the clan tab
 * (mode 0, tab 4) out again once the player's clan, its members or the clans to join have come.
 * ShowRowDetails answers 8000, which the lists and the item views offer beside a row: it shows the
 * row's details as the details shown when the row was picked.
 */
public partial class BeanSession : IValueNotifier, IValueStore
{
	public void ShowPlayerList(int mode, ObjectList rows)
	{
		ActionList = rows;
		Mode = mode;
		SetupLayout(0);
		RowHeight = 24;
		SelectedIndex = GameState.IsTouchMode ? -1 : 0;
		ResetScrollForPane();
		if (!IsActive)
		{
			Open();
		}
	}

	/// <summary>
	/// A player without a clan already on the list of clans only gets the new list; otherwise the
	/// tab is entered again (which asks for the clans when he has just left his).
	/// </summary>
	public void ShowClan()
	{
		TextBanner.ClearTextQuiet();
		if (Mode == 0 && SelectedIndex2 == 4 && ItemGroups.Length != 5)
		{
			if (Player.GetCurrent().Clan == null && IsFirstMode)
			{
				RefreshLayout4();
			}
			else
			{
				Enter();
			}
		}
	}

	private void ShowRowDetails(object data)
	{
		if (data is ItemInstance item)
		{
			ProcessServerMessage(item);
		}
		else if (data is ClientOptions options)
		{
			ShowItemInfo(options);
		}
		else if (data is PlayerRecord record)
		{
			ShowTooltip(record);
		}
		else if (data is TextLookup || data == null && GetItemAtCursor() != null)
		{
			ShowRecordDetails((TextLookup)data ?? GetItemAtCursor());
		}
	}
}
