/*
 * Part of the stand-in for the game's server, written for this client: the activities of the
 * world. On entering the world a client gets the activities list (ReadRecordList: attendance and
 * the spending reward) and the week's attendance states (HandlePacket -72, read by
 * GameMessageHandler.ReadGroupStatus). Requests are answered with what the client's handler reads,
 * built from the request: a claimed day turns to state 1; the task list (SendListRequest type 0) is
 * sent as PacketDispatcher.ReadEntitySnapshot reads it, and a used entry (HEJJDNBGPPD) comes back
 * owned (status 1). Requests whose answer the client reads nowhere get a line on the info board
 * (HandleServerMessage 35) saying what was received. The states are kept per connection.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class Activities
{
	private class State
	{
		// One state per day of the week: 0 can be claimed, 1 is claimed.
		public readonly sbyte[] Days = new sbyte[7];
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

	private static readonly ConditionalWeakTable<Session, State> States = new ConditionalWeakTable<Session, State>();

	private static State Of(Session session)
	{
		return States.GetValue(session, s =>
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
	public static void Enter(Session session)
	{
		PayloadWriter w = new PayloadWriter().SByte(2);
		w.Short(0).Utf("Điểm danh");
		w.Short(1).Utf("Tiêu phí");
		session.Send(Opcodes.ToClient.ReadRecordList, w.ToArray(), "activities=2 \"Điểm danh\" \"Tiêu phí\"");
		SendDays(session, Of(session));
	}

	public static void Answer(Session session, string name, Dictionary<string, object> fields)
	{
		State state = Of(session);
		switch (name)
		{
			case "KJBMLAPIHCN":
				Info(session, "Phần thưởng ngày " + (Number(fields, "day") + 1));
				break;
			case "IJBOAEJCDBP":
			{
				int day = Number(fields, "day");
				if (day >= 0 && day < 7 && state.Days[day] == 0)
				{
					state.Days[day] = 1;
					SendDays(session, state);
				}
				break;
			}
			case "NPLNBEMJDMF":
				Info(session, "Đã nhận mốc " + (Number(fields, "index") + 1));
				break;
			case "FLHGKNFHHPL":
				Info(session, "Thỏi vàng " + (Number(fields, "index") + 1));
				break;
			case "SendListRequest":
				if (Number(fields, "type") == 0)
				{
					SendTasks(session, state);
				}
				break;
			case "HEJJDNBGPPD":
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
				Info(session, "Nâng dòng " + Number(fields, "index") + " x" + Number(fields, "amount"));
				break;
			case "DGMEMELJPPG":
				Info(session, "Mã " + Number(fields, "code").ToString("D6"));
				break;
		}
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

	private static void Info(Session session, string text)
	{
		session.Send(Opcodes.ToClient.HandleServerMessage, new PayloadWriter().SByte(35).Utf(text).ToArray(), "sub=35 info \"" + text + "\"");
	}

	private static int Number(Dictionary<string, object> fields, string name)
	{
		return fields.TryGetValue(name, out object value) ? System.Convert.ToInt32(value) : -1;
	}
}
