/*
 * Keeps the items chosen for automatic use. The item menus show "Auto" for an item whose template
 * id is not queued and "stop Auto" for one that is; pressing them notifies the shared controller
 * with code 1 and a ScheduledAction, or with code 2 (6 in one menu) and the template id. All the
 * GetSharedController accessors return the same controller, so every menu sees one queue.
 */
using System.Collections.Generic;

public class GameActionScheduler : IValueNotifier
{
	/// <summary>
	/// One queued item: its template id, its name or icon id as the menu passed it, and its slot.
	/// </summary>
	public class ScheduledAction
	{
		public int Id;
		public object Tag;
		public short Slot;

		public ScheduledAction(int id, object tag, short slot)
		{
			Id = id;
			Tag = tag;
			Slot = slot;
		}
	}

	private static GameActionScheduler shared = new GameActionScheduler();

	private List<ScheduledAction> queue = new List<ScheduledAction>();

	public static GameActionScheduler GetSharedControllerThree() { return shared; }
	public static GameActionScheduler GetSharedControllerSix() { return shared; }
	public static GameActionScheduler GetSharedControllerEight() { return shared; }

	public static bool CheckQueuedIdPresent(int id) { return shared.queue.Exists(action => action.Id == id); }
	public static bool CheckQueuedIdNever(int id) { return CheckQueuedIdPresent(id); }

	public void Notify(int code, object payload)
	{
		if (code == 1)
		{
			queue.Add((ScheduledAction)payload);
		}
		else if (code == 2 || code == 6)
		{
			queue.RemoveAll(action => action.Id == (int)payload);
		}
	}
}
