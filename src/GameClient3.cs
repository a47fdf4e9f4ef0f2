/*
 * Builds every request the game sends: each method writes its arguments in order into a Frame
 * with the method's own code from Opcodes.ToServer, and hands the frame to SessionClient, whose
 * send queue writes it once the session key has arrived. Values are written as ByteStreamWriter
 * writes them (big-endian; text as a UTF-8 byte count and the bytes). A null argument is written
 * as an empty text. Methods that the game calls with a varying number of arguments write exactly
 * the arguments of each call.
 */
public class GameClient3
{
	/// <summary>
	/// Created once when the class is first used; every request goes through this one object.
	/// </summary>
	private static GameClient3 Instance = new GameClient3();

	/// <summary>
	/// The one request builder; GetInstance2 returns the same object.
	/// </summary>
	public static GameClient3 GetInstance()
	{
		return Instance;
	}

	public static GameClient3 GetInstance2()
	{
		return Instance;
	}

	/// <summary>
	/// Gives each request its frame, with the opcode first and then the arguments in the order
	/// given. The server reads them by position, so reordering a method's parameters or the values
	/// it passes changes the message. When a method forwards an object[] it built or received, C#
	/// passes that array itself as args and does not wrap it in another array. So each element
	/// becomes its own field, and a call with no arguments sends only the opcode.
	/// </summary>
	private static void Send(sbyte opcode, params object[] args)
	{
		Frame frame = new Frame(opcode);
		for (int i = 0; i < args.Length; i++)
		{
			// Each argument is encoded by Write into the frame's payload, one after another,
			// before the frame leaves.
			Write(frame.GetPayloadRef(), args[i]);
		}
		SessionClient.GetInstanceG().SendPacket(frame);
	}

	/// <summary>
	/// Picks the encoding from the runtime type of the boxed value, not from the parameter's
	/// declared type. So a short becomes two bytes and a long eight, while a sbyte and a byte take
	/// one each. Anything not matched above falls to the int branch.
	/// </summary>
	private static void Write(ByteStreamWriter writer, object value)
	{
		switch (value)
		{
			// The null case comes before the string case because a null has no runtime type to
			// match.
			case null:
				writer.WriteUtf8String(string.Empty);
				break;
			case string text:
				writer.WriteUtf8String(text);
				break;
			// A bool is sent through the sbyte writer, so it takes one byte like a sbyte field.
			case bool flag:
				writer.WriteBoolAsSByte(flag);
				break;
			case sbyte small:
				writer.WriteSByteValue(small);
				break;
			case byte unsigned:
				writer.WriteByteValue(unsigned);
				break;
			case short half:
				writer.WriteInt16LittleEndian(half);
				break;
			case long wide:
				writer.WriteInt64LittleEndian(wide);
				break;
			// The unboxing cast to int only succeeds for a boxed int. Any other type reaching
			// here, such as a boxed float, ushort or char, throws InvalidCastException and the
			// frame is never sent. Callers must therefore pass only the types listed above or int.
			default:
				writer.WriteInt32LittleEndian((int)value);
				break;
		}
	}

	public void RequestMonsterSprite(int typeIndex)
	{
		Send(Opcodes.ToServer.RequestMonsterSprite, typeIndex);
	}

	public void RequestMapObjectImage(short objectId)
	{
		Send(Opcodes.ToServer.RequestMapObjectImage, objectId);
	}

	/// <summary>
	/// Takes the same four fields as Login, SendSavedGuestLogin and SendAccountLogin: account text,
	/// password text, version text and a one-byte type. Only the opcode tells them apart.
	/// </summary>
	public void SubmitAccountLogin(string account, string password, string version, sbyte type)
	{
		Send(Opcodes.ToServer.SubmitAccountLogin, account, password, version, type);
	}

	public void AcceptRequest(int id, int value)
	{
		Send(Opcodes.ToServer.AcceptRequest, id, value);
	}

	/// <summary>
	/// The object parameter decides the encoding at run time. A string goes as text, a boxed int as
	/// four bytes and null as an empty text, so the same call can produce payloads of different
	/// layouts.
	/// </summary>
	public void BDDAMMHEHJN(int type, object text)
	{
		Send(Opcodes.ToServer.BDDAMMHEHJN, type, text);
	}

	public void SendPrivateChat(string text, int value)
	{
		Send(Opcodes.ToServer.SendPrivateChat, text, value);
	}

	public void CGNJENMKHDJ(string text)
	{
		Send(Opcodes.ToServer.CGNJENMKHDJ, text);
	}

	public void CLGBOIPLFAN(int value)
	{
		Send(Opcodes.ToServer.CLGBOIPLFAN, value);
	}

	public void ConfirmClientReady()
	{
		Send(Opcodes.ToServer.ConfirmClientReady);
	}

	public void ConfirmItemsLoaded()
	{
		Send(Opcodes.ToServer.ConfirmItemsLoaded);
	}

	public void ContinueLogin()
	{
		Send(Opcodes.ToServer.ContinueLogin);
	}

	public void DGMEMELJPPG(int code)
	{
		Send(Opcodes.ToServer.DGMEMELJPPG, code);
	}

	public void PutItemOnSale(int type, int durability, int index, int amount, int days)
	{
		Send(Opcodes.ToServer.PutItemOnSale, type, durability, index, amount, days);
	}

	public void DeclineRequest(int id, int value)
	{
		Send(Opcodes.ToServer.DeclineRequest, id, value);
	}

	public void CreateClan(int type, string text, int value)
	{
		Send(Opcodes.ToServer.CreateClan, type, text, value);
	}

	public void SendWorldChat(string text)
	{
		Send(Opcodes.ToServer.SendWorldChat, text);
	}

	public void SendTradeOffer(int type, int id, sbyte slot, int value)
	{
		Send(Opcodes.ToServer.SendTradeOffer, type, id, slot, value);
	}

	public void ViewSpendingReward(int index)
	{
		Send(Opcodes.ToServer.ViewSpendingReward, index);
	}

	public void SendClanMessage(string text)
	{
		Send(Opcodes.ToServer.SendClanMessage, text);
	}

	public void RequestImageByName(string name)
	{
		Send(Opcodes.ToServer.RequestImageByName, name);
	}

	/// <summary>
	/// The same shape as BDDAMMHEHJN: an int, then a field whose encoding depends on what the
	/// caller passes.
	/// </summary>
	public void GAIPPJAHAFM(int type, object text)
	{
		Send(Opcodes.ToServer.GAIPPJAHAFM, type, text);
	}

	public void SendListEntryAction(int type, int id)
	{
		Send(Opcodes.ToServer.SendListEntryAction, type, id);
	}

	public void SendClanNotice(int type, sbyte index, string text)
	{
		Send(Opcodes.ToServer.SendClanNotice, type, index, text);
	}

	public void HandleChoice(int choice)
	{
		Send(Opcodes.ToServer.HandleChoice, choice);
	}

	public void ClaimAttendanceDay(int day)
	{
		Send(Opcodes.ToServer.ClaimAttendanceDay, day);
	}

	public void RequestNewGuestAccount(string text)
	{
		Send(Opcodes.ToServer.RequestNewGuestAccount, text);
	}

	public void ViewAttendanceReward(int day)
	{
		Send(Opcodes.ToServer.ViewAttendanceReward, day);
	}

	public void KONJBCGDKPB(sbyte value)
	{
		Send(Opcodes.ToServer.KONJBCGDKPB, value);
	}

	public void Login(string account, string password, string version, sbyte type)
	{
		Send(Opcodes.ToServer.Login, account, password, version, type);
	}

	public void NGAONFPOLKC()
	{
		Send(Opcodes.ToServer.NGAONFPOLKC);
	}

	public void RequestPlacedEffectData(short id)
	{
		Send(Opcodes.ToServer.RequestPlacedEffectData, id);
	}

	public void ClaimSpendingReward(int index)
	{
		Send(Opcodes.ToServer.ClaimSpendingReward, index);
	}

	public void NotifyId(sbyte id)
	{
		Send(Opcodes.ToServer.NotifyId, id);
	}

	public void SendSavedGuestLogin(string account, string password, string version, sbyte type)
	{
		Send(Opcodes.ToServer.SendSavedGuestLogin, account, password, version, type);
	}

	public void SubmitTwoFieldForm(string first, string second)
	{
		Send(Opcodes.ToServer.SubmitTwoFieldForm, first, second);
	}

	public void ONNFKFIELMJ()
	{
		Send(Opcodes.ToServer.ONNFKFIELMJ);
	}

	public void OnMenuAction(int action)
	{
		Send(Opcodes.ToServer.OnMenuAction, action);
	}

	public void OpenScreen(int screen)
	{
		Send(Opcodes.ToServer.OpenScreen, screen);
	}

	public void PHMLEANBALC(int value)
	{
		Send(Opcodes.ToServer.PHMLEANBALC, value);
	}

	public void PostEvent(int eventId)
	{
		Send(Opcodes.ToServer.PostEvent, eventId);
	}

	public void Reconnect()
	{
		Send(Opcodes.ToServer.Reconnect);
	}

	public void RefreshSelection(int id)
	{
		Send(Opcodes.ToServer.RefreshSelection, id);
	}

	public void RegisterGuest(string text)
	{
		Send(Opcodes.ToServer.RegisterGuest, text);
	}

	public void RegisterNew(string text)
	{
		Send(Opcodes.ToServer.RegisterNew, text);
	}

	public void RegisterQuick(string text)
	{
		Send(Opcodes.ToServer.RegisterQuick, text);
	}

	public void ReportError(int typeIndex)
	{
		Send(Opcodes.ToServer.ReportError, typeIndex);
	}

	/// <summary>
	/// Sends whatever the caller passes, in order and with each value's own encoding. RequestJoin,
	/// RequestList, SendCommand and SendRequest work the same way. A caller that passes a prepared
	/// object[] gets its elements written one by one.
	/// </summary>
	public void RequestAction(params object[] args)
	{
		Send(Opcodes.ToServer.RequestAction, args);
	}

	public void RequestData()
	{
		Send(Opcodes.ToServer.RequestData);
	}

	public void RequestDataRetry()
	{
		Send(Opcodes.ToServer.RequestDataRetry);
	}

	public void RequestDataUpdate()
	{
		Send(Opcodes.ToServer.RequestDataUpdate);
	}

	/// <summary>
	/// The layout is the int type, a one-byte count, then one byte per item holding its slot index.
	/// For example, three items with slots 2, 5 and 9 give args { type, 3, 2, 5, 9 }, which is five
	/// fields and seven payload bytes after the int.
	/// </summary>
	public void RequestDialogs(int type, ObjectList items)
	{
		object[] args = new object[items.ItemCount() + 2];
		args[0] = type;
		// Both the count and the slot indices are narrowed to sbyte with an unchecked cast. A
		// value above 127 wraps, so 130 is written as -126.
		args[1] = (sbyte)items.ItemCount();
		for (int i = 0; i < items.ItemCount(); i++)
		{
			// Each entry must be an ItemInstance. Any other object in the list makes the cast
			// throw before anything is sent.
			args[i + 2] = (sbyte)((ItemInstance)items.PeekItem(i)).SlotIndex;
		}
		Send(Opcodes.ToServer.RequestDialogs, args);
	}

	public void RequestEffectData(short id)
	{
		Send(Opcodes.ToServer.RequestEffectData, id);
	}

	public void RequestEffectTemplate(int typeIndex)
	{
		Send(Opcodes.ToServer.RequestEffectTemplate, typeIndex);
	}

	public void RequestExtraItem()
	{
		Send(Opcodes.ToServer.RequestExtraItem);
	}

	public void RequestGuestLogin(string text)
	{
		Send(Opcodes.ToServer.RequestGuestLogin, text);
	}

	public void RequestImage(int id)
	{
		Send(Opcodes.ToServer.RequestImage, id);
	}

	/// <summary>
	/// The three values are written as one byte each: mode, index, and the flag through the sbyte
	/// writer.
	/// </summary>
	public void RequestItemInfo(sbyte mode, sbyte index, bool isBonus)
	{
		Send(Opcodes.ToServer.RequestItemInfo, mode, index, isBonus);
	}

	public void RequestItemUpdate()
	{
		Send(Opcodes.ToServer.RequestItemUpdate);
	}

	public void RequestItems()
	{
		Send(Opcodes.ToServer.RequestItems);
	}

	public void RequestItemsRetry()
	{
		Send(Opcodes.ToServer.RequestItemsRetry);
	}

	public void RequestJoin(params object[] args)
	{
		Send(Opcodes.ToServer.RequestJoin, args);
	}

	public void RequestList(params object[] args)
	{
		Send(Opcodes.ToServer.RequestList, args);
	}

	public void RequestMap()
	{
		Send(Opcodes.ToServer.RequestMap);
	}

	public void RequestMapChange()
	{
		Send(Opcodes.ToServer.RequestMapChange);
	}

	public void RequestMapRetry()
	{
		Send(Opcodes.ToServer.RequestMapRetry);
	}

	public void RequestMapUpdate()
	{
		Send(Opcodes.ToServer.RequestMapUpdate);
	}

	public void RequestPanel(int type, int first, int second, int third)
	{
		Send(Opcodes.ToServer.RequestPanel, type, first, second, third);
	}

	public void RequestQuery(int type, object text, int value)
	{
		Send(Opcodes.ToServer.RequestQuery, type, text, value);
	}

	public void RequestRefresh()
	{
		Send(Opcodes.ToServer.RequestRefresh);
	}

	public void RequestSave()
	{
		Send(Opcodes.ToServer.RequestSave);
	}

	public void RequestSearch(string text)
	{
		Send(Opcodes.ToServer.RequestSearch, text);
	}

	public void RequestSkill()
	{
		Send(Opcodes.ToServer.RequestSkill);
	}

	public void RequestSkillRetry()
	{
		Send(Opcodes.ToServer.RequestSkillRetry);
	}

	public void RequestSkillUpdate()
	{
		Send(Opcodes.ToServer.RequestSkillUpdate);
	}

	public void RequestTabPage(int type, int id, sbyte tab, int page, int value)
	{
		Send(Opcodes.ToServer.RequestTabPage, type, id, tab, page, value);
	}

	public void ResetSession()
	{
		Send(Opcodes.ToServer.ResetSession);
	}

	public void ResumeSession()
	{
		Send(Opcodes.ToServer.ResumeSession);
	}

	public void RetryConnect()
	{
		Send(Opcodes.ToServer.RetryConnect);
	}

	public void SendAccountLogin(string account, string password, string version, sbyte type)
	{
		Send(Opcodes.ToServer.SendAccountLogin, account, password, version, type);
	}

	/// <summary>
	/// Both values are bytes, so they go through the unsigned one-byte writer and not the sbyte
	/// one. SendResult and SendRewardRequest have the same layout.
	/// </summary>
	public void SendAction(byte channel, byte count)
	{
		Send(Opcodes.ToServer.SendAction, channel, count);
	}

	/// <summary>
	/// The index is written as four bytes and the amount as eight, because the long case matches
	/// the boxed long.
	/// </summary>
	public void SendAmountRequest(int index, long amount)
	{
		Send(Opcodes.ToServer.SendAmountRequest, index, amount);
	}

	public void SendAnswer(int id, int answer)
	{
		Send(Opcodes.ToServer.SendAnswer, id, answer);
	}

	public void SendAutoLogin()
	{
		Send(Opcodes.ToServer.SendAutoLogin);
	}

	public void SendCancel()
	{
		Send(Opcodes.ToServer.SendCancel);
	}

	public void SendCharacterMove()
	{
		// Reads the local player's position at the moment of sending and narrows each coordinate
		// to short. A coordinate outside the short range wraps with the default unchecked cast, so
		// 40000 is written as -25536.
		Send(Opcodes.ToServer.SendCharacterMove, (short)Player.GetLocal().PosX, (short)Player.GetLocal().PosY);
	}

	public void SendClientInfo()
	{
		Send(Opcodes.ToServer.SendClientInfo);
	}

	public void SendClientReady()
	{
		Send(Opcodes.ToServer.SendClientReady);
	}

	public void SendClose(int value)
	{
		Send(Opcodes.ToServer.SendClose, value);
	}

	public void SendCommand(params object[] args)
	{
		Send(Opcodes.ToServer.SendCommand, args);
	}

	public void SendConfirm(int type, int id)
	{
		Send(Opcodes.ToServer.SendConfirm, type, id);
	}

	public void SendFocusedItem()
	{
		Send(Opcodes.ToServer.SendFocusedItem);
	}

	public void SendFocusedTarget()
	{
		Send(Opcodes.ToServer.SendFocusedTarget);
	}

	/// <summary>
	/// The layout is a one-byte field count and then each field's text in order. For example, two
	/// fields holding "a" and "b" give args { 2, "a", "b" }. A field whose GetText returns null is
	/// sent as an empty text, so the count still matches the number of texts.
	/// </summary>
	public void SendInputFields(TextInputField[] fields)
	{
		object[] args = new object[fields.Length + 1];
		args[0] = (sbyte)fields.Length;
		for (int i = 0; i < fields.Length; i++)
		{
			args[i + 1] = fields[i].GetText();
		}
		Send(Opcodes.ToServer.SendInputFields, args);
	}

	public void SendItemAction(string name, sbyte index)
	{
		Send(Opcodes.ToServer.SendItemAction, name, index);
	}

	public void SendItemUpgrade(int type, int durability, int index, int value, int days)
	{
		Send(Opcodes.ToServer.SendItemUpgrade, type, durability, index, value, days);
	}

	public void SendLevelChoice(sbyte index)
	{
		Send(Opcodes.ToServer.SendLevelChoice, index);
	}

	public void SendListRequest(int type, int id)
	{
		Send(Opcodes.ToServer.SendListRequest, type, id);
	}

	/// <summary>
	/// A string[] converts to the object[] that Send expects, so C# passes it without wrapping.
	/// Each string is written as its own text field, in order.
	/// </summary>
	public void SendLogin(params string[] args)
	{
		Send(Opcodes.ToServer.SendLogin, args);
	}

	public void SendLoginAlt(string account, string password)
	{
		Send(Opcodes.ToServer.SendLoginAlt, account, password);
	}

	public void SendMessage(string text)
	{
		Send(Opcodes.ToServer.SendMessage, text);
	}

	public void SendOptionJoin(int limit)
	{
		Send(Opcodes.ToServer.SendOptionJoin, limit);
	}

	public void SendOptionRequest(int type, object text, int limit)
	{
		Send(Opcodes.ToServer.SendOptionRequest, type, text, limit);
	}

	public void SendPageRequest(int type, int id, sbyte tab, int page, int value)
	{
		Send(Opcodes.ToServer.SendPageRequest, type, id, tab, page, value);
	}

	public void SendPlayerAction(int action, int charId)
	{
		Send(Opcodes.ToServer.SendPlayerAction, action, charId);
	}

	public void SendPlayerCommand(int action, int charId)
	{
		Send(Opcodes.ToServer.SendPlayerCommand, action, charId);
	}

	public void SendPlayerRecordRequest(int id)
	{
		Send(Opcodes.ToServer.SendPlayerRecordRequest, id);
	}

	public void SendPlayerRequest(int charId)
	{
		Send(Opcodes.ToServer.SendPlayerRequest, charId);
	}

	public void SendQuery(int type, object text, int value)
	{
		Send(Opcodes.ToServer.SendQuery, type, text, value);
	}

	public void SendRefresh()
	{
		Send(Opcodes.ToServer.SendRefresh);
	}

	public void SendRegister(string text)
	{
		Send(Opcodes.ToServer.SendRegister, text);
	}

	public void SendRequest(params object[] args)
	{
		Send(Opcodes.ToServer.SendRequest, args);
	}

	public void SendResult(byte channel, byte count)
	{
		Send(Opcodes.ToServer.SendResult, channel, count);
	}

	public void SendRewardRequest(byte channel, byte count)
	{
		Send(Opcodes.ToServer.SendRewardRequest, channel, count);
	}

	/// <summary>
	/// Mixed widths in one frame: four bytes for type, one for kind and two for id.
	/// </summary>
	public void SendSaleAction(int type, sbyte kind, short id)
	{
		Send(Opcodes.ToServer.SendSaleAction, type, kind, id);
	}

	public void SendSelect(int id)
	{
		Send(Opcodes.ToServer.SendSelect, id);
	}

	public void SendSelectCommand(int type, sbyte index)
	{
		Send(Opcodes.ToServer.SendSelectCommand, type, index);
	}

	public void SendSelectItem(int index, int value)
	{
		Send(Opcodes.ToServer.SendSelectItem, index, value);
	}

	public void SendShopAction(int type, int id, int value)
	{
		Send(Opcodes.ToServer.SendShopAction, type, id, value);
	}

	public void SendSlotAction(int type, int id, sbyte slot, int value)
	{
		Send(Opcodes.ToServer.SendSlotAction, type, id, slot, value);
	}

	public void SendText(string text)
	{
		Send(Opcodes.ToServer.SendText, text);
	}

	public void SendTextChoice(int index, int choice)
	{
		Send(Opcodes.ToServer.SendTextChoice, index, choice);
	}

	public void SendTradeAction(int type, int first, int second, int third)
	{
		Send(Opcodes.ToServer.SendTradeAction, type, first, second, third);
	}

	public void SendTransportNow()
	{
		Send(Opcodes.ToServer.SendTransportNow);
	}

	/// <summary>
	/// Five fields: three one-byte values, a four-byte value and the flag as one byte. The server
	/// reads them in exactly this order.
	/// </summary>
	public void SendUseItem(sbyte type, sbyte category, sbyte index, int value, bool flag)
	{
		Send(Opcodes.ToServer.SendUseItem, type, category, index, value, flag);
	}

	public void SetStatusText(string text)
	{
		Send(Opcodes.ToServer.SetStatusText, text);
	}

	public void ShowStore()
	{
		Send(Opcodes.ToServer.ShowStore);
	}

	public void TravelToTarget(int index)
	{
		Send(Opcodes.ToServer.TravelToTarget, index);
	}

	/// <summary>
	/// The name goes first as text, then race and hair as one byte each.
	/// </summary>
	public void CreateCharacter(string name, sbyte race, sbyte hair)
	{
		Send(Opcodes.ToServer.CreateCharacter, name, race, hair);
	}

	/// <summary>
	/// Unlike most requests here, the int id comes before the text.
	/// </summary>
	public void SendPopupAnswer(int requestId, string text)
	{
		Send(Opcodes.ToServer.SendPopupAnswer, requestId, text);
	}
}
