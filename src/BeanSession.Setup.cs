/*
 * The panel's starting state, which its other parts read before any of them writes it: the tabs
 * of mode 0 (ItemGroups: info, bag, skills, stats, clan and the menu rows, each a one- or two-line
 * label) and one unnamed tab for every other mode until its opener sets its own, the remembered
 * tab of each mode (DefaultSelections, -1 = none), the pending option and the corner button
 * (plain buttons until a page sets them), no mini-game running (Outcome -1, IsComplete,
 * IsFinished). The world opens it through OpenMenu.
 */
public partial class BeanSession : IValueNotifier, IValueStore
{
	public BeanSession()
	{
		ItemGroups = new string[][]
		{
			new string[] { GameCommandMenu.TextSlot08, string.Empty },
			new string[] { GameCommandMenu.TextSlot07, string.Empty },
			new string[] { GameCommandMenu.TextSlot06, string.Empty },
			new string[] { GameCommandMenu.TextSlot56, string.Empty },
			new string[] { GameCommandMenu.TextSlot15, string.Empty },
			new string[] { GameCommandMenu.MenuLabel, string.Empty }
		};
		// Every other mode starts with one unnamed tab, until its opener sets its own.
		for (int mode = 1; mode < AllItems.Length; mode++)
		{
			AllItems[mode] = new string[][] { new string[] { string.Empty, string.Empty } };
		}
		AllItems[0] = ItemGroups;
		InitializeLayout4();
		PendingOption = new MenuButton();
		Dialog2 = new MenuButton();
		Outcome = -1;
		IsComplete = true;
		IsFinished = true;
	}

	/// <summary>
	/// Opens the panel on its tabs (mode 0), on the tab it showed last.
	/// </summary>
	public void OpenMenu()
	{
		Initialize2();
		Open();
	}
}
