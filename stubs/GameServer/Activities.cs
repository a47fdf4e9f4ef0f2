/*
 * Part of the stand-in for the game's server, written for this client: the activities of the
 * world. On entering the world a client gets the activities list (ReadRecordList: attendance and
 * the spending reward) and the week's attendance states (HandlePacket -72, read by
 * GameMessageHandler.ReadGroupStatus). Requests are answered with what the client's handler reads:
 * a claimed day turns to state 1 and its gold is given (the counters, HandlePacket 4), a claimed day
 * or spending tier is refused when claimed again; the task list (SendListRequest type 0) is sent as
 * PacketDispatcher.ReadEntitySnapshot reads it, and a used entry (SendListEntryAction) comes back owned
 * (status 1); a stats row bought (SendAmountRequest) spends its gold and raises its level (sent to
 * GameMessageHandler.ReadPlayerStats). Answers the client reads nowhere (a reward's contents, the
 * spending tiers' states) go on the info board (HandleServerMessage 35). The states are kept per
 * character while the server runs.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class Activities
{
	private class State
	{
		// One state per day of the week: 0 can be claimed, 1 is claimed.
		public readonly sbyte[] Days = new sbyte[7];
		// The spending reward's tiers claimed.
		public readonly bool[] Tiers = new bool[6];
		public readonly List<Task> Tasks = new List<Task>();
	}

	private class Task
	{
		public short Id;
		public string Caption;
		public string Description;
		public sbyte Category;
		public sbyte Level;
		public sbyte Status;
		public sbyte Stage;
		public sbyte Stages;
	}

	private static readonly ConditionalWeakTable<Character, State> States = new ConditionalWeakTable<Character, State>();

	private static State Of(Character c)
	{
		return States.GetValue(c, _ =>
		{
			State state = new State();
			// Seven tasks, so the client shows two pages of five; tasks 2 and 5 are owned and task 7
			// has level 0 (locked).
			for (int i = 1; i <= 7; i++)
			{
				state.Tasks.Add(new Task { Id = (short)i, Caption = "Task " + i, Description = "Step " + i + " of the collection.", Category = (sbyte)(i % 7), Level = (sbyte)(i == 7 ? 0 : 1), Status = (sbyte)(i == 2 || i == 5 ? 1 : 0), Stage = (sbyte)i, Stages = 7 });
			}
			return state;
		});
	}

	/// <summary>
	/// What the world's client is sent on entering: the activities list and the attendance states.
	/// </summary>
	public static void Enter(Session session, Character c)
	{
		PayloadWriter w = new PayloadWriter().SByte(2);
		w.Short(0).Utf("Điểm danh");
		w.Short(1).Utf("Tiêu phí");
		session.Send(Opcodes.ToClient.ReadRecordList, w.ToArray(), "activities=2 \"Điểm danh\" \"Tiêu phí\"");
		SendDays(session, Of(c));
		Stats.Send(session, c);
	}

	public static void Answer(Session session, Character c, string name, Dictionary<string, object> fields)
	{
		if (c == null)
		{
			return;
		}
		State state = Of(c);
		switch (name)
		{
			case "ViewAttendanceReward":
				Bag.Info(session, "Phần thưởng ngày " + (Number(fields, "day") + 1) + ": " + DayGold(Number(fields, "day")) + " vàng");
				break;
			case "ClaimAttendanceDay":
			{
				int day = Number(fields, "day");
				if (day >= 0 && day < 7 && state.Days[day] == 0)
				{
					state.Days[day] = 1;
					SendDays(session, state);
					Bag.Of(c).Gold += DayGold(day);
					Stats.SendCounters(session, c, "day " + (day + 1) + " claimed");
				}
				else if (day >= 0 && day < 7)
				{
					Bag.Info(session, "Đã nhận");
				}
				break;
			}
			case "ClaimSpendingReward":
			{
				int tier = Number(fields, "index");
				if (tier >= 0 && tier < state.Tiers.Length)
				{
					Bag.Info(session, state.Tiers[tier] ? "Đã nhận" : "Đã nhận mốc " + (tier + 1));
					state.Tiers[tier] = true;
				}
				break;
			}
			case "ViewSpendingReward":
				Bag.Info(session, "Mốc " + (Number(fields, "index") + 1) + ": " + (Number(fields, "index") + 1) + " thỏi vàng");
				break;
			case "SendListRequest":
				if (Number(fields, "type") == 0)
				{
					SendTasks(session, state);
				}
				break;
			case "SendListEntryAction":
			{
				Task task = state.Tasks.Find(t => t.Id == Number(fields, "id"));
				if (Number(fields, "type") == 1 && task != null)
				{
					task.Status = 1;
					session.Send(Opcodes.ToClient.ReadEntitySnapshot, new PayloadWriter().SByte(1).Short(task.Id).SByte(1).ToArray(), "sub=1 task " + task.Id + " status=1");
				}
				break;
			}
			case "SendAmountRequest":
				Stats.Buy(session, c, Number(fields, "index"), Number(fields, "amount"));
				break;
			case "DGMEMELJPPG":
				Bag.Info(session, "Mã " + Number(fields, "code").ToString("D6"));
				break;
		}
	}

	// The gold a day of the week gives when claimed.
	private static int DayGold(int day)
	{
		return (day + 1) * 100;
	}

	/// <summary>
	/// HandlePacket -72, read by ReadGroupStatus: type 1, the day count and one state a day.
	/// </summary>
	private static void SendDays(Session session, State state)
	{
		PayloadWriter w = new PayloadWriter().SByte(-72).SByte(1).SByte(state.Days.Length);
		foreach (sbyte day in state.Days)
		{
			w.SByte(day);
		}
		session.Send(Opcodes.ToClient.HandlePacket, w.ToArray(), "sub=-72 attendance days=" + string.Join(",", state.Days));
	}

	/// <summary>
	/// ReadEntitySnapshot sub-type 0: the count, then each task's id, icon, category, stage, stages,
	/// the monster it asks for (form 0, monster template 0), caption, description, level, status and
	/// no items.
	/// </summary>
	private static void SendTasks(Session session, State state)
	{
		PayloadWriter w = new PayloadWriter().SByte(0).Short(state.Tasks.Count);
		foreach (Task task in state.Tasks)
		{
			w.Short(task.Id).Short(0).SByte(task.Category).SByte(task.Stage).SByte(task.Stages);
			w.SByte(0).Short(0);
			w.Utf(task.Caption).Utf(task.Description);
			w.SByte(task.Level).SByte(task.Status).SByte(0);
		}
		session.Send(Opcodes.ToClient.ReadEntitySnapshot, w.ToArray(), "sub=0 tasks=" + state.Tasks.Count + " owned=" + state.Tasks.FindAll(t => t.Status == 1).Count);
	}

	private static int Number(Dictionary<string, object> fields, string name)
	{
		return fields.TryGetValue(name, out object value) ? System.Convert.ToInt32(value) : -1;
	}
}
