/*
 * Part of the stand-in for the game's server, written for this client: the fields of each request
 * as src/GameClient3.cs writes them (its arguments in order), so the log can show them and the
 * session can answer from them. Types: s text, b sbyte, B byte, z bool, h short, i int, l long;
 * a trailing * repeats the last field to the end. A call that passes fewer arguments simply ends
 * early; requests with free argument lists (RequestAction, SendCommand ...) are shown as bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

public static class RequestLayouts
{
	private static readonly Dictionary<string, string> Layouts = new Dictionary<string, string>
	{
		["RequestMonsterSprite"] = "typeIndex:i",
		["RequestMapObjectImage"] = "objectId:h",
		["SubmitAccountLogin"] = "account:s password:s version:s type:b",
		["AcceptRequest"] = "id:i value:i",
		["BDDAMMHEHJN"] = "type:i text:s",
		["SendPrivateChat"] = "text:s charId:i",
		["CGNJENMKHDJ"] = "text:s",
		["CLGBOIPLFAN"] = "value:i",
		["CreateCharacter"] = "name:s race:b hair:b",
		["SendPopupAnswer"] = "id:i text:s",
		["DGMEMELJPPG"] = "code:i",
		["PutItemOnSale"] = "type:i durability:i index:i amount:i days:i",
		["DeclineRequest"] = "id:i value:i",
		["CreateClan"] = "type:i text:s value:i",
		["SendWorldChat"] = "text:s",
		["SendTradeOffer"] = "type:i id:i slot:b value:i",
		["ViewSpendingReward"] = "index:i",
		["SendClanMessage"] = "text:s",
		["RequestImageByName"] = "name:s",
		["GAIPPJAHAFM"] = "type:i text:s",
		["SendListEntryAction"] = "type:i id:i",
		["SendClanNotice"] = "type:i index:b text:s",
		["HandleChoice"] = "choice:i",
		["ClaimAttendanceDay"] = "day:i",
		["RequestNewGuestAccount"] = "text:s",
		["ViewAttendanceReward"] = "day:i",
		["KONJBCGDKPB"] = "value:b",
		["Login"] = "account:s password:s version:s type:b",
		["RequestPlacedEffectData"] = "id:h",
		["ClaimSpendingReward"] = "index:i",
		["NotifyId"] = "id:b",
		["SendSavedGuestLogin"] = "account:s password:s version:s type:b",
		["SubmitTwoFieldForm"] = "first:s second:s",
		["OnMenuAction"] = "action:i",
		["OpenScreen"] = "screen:i",
		["PHMLEANBALC"] = "value:i",
		["PostEvent"] = "eventId:i",
		["RefreshSelection"] = "id:i",
		["RegisterGuest"] = "text:s",
		["RegisterNew"] = "text:s",
		["RegisterQuick"] = "text:s",
		["ReportError"] = "typeIndex:i",
		["RequestDialogs"] = "type:i count:b slot:b*",
		["RequestEffectData"] = "id:h",
		["RequestEffectTemplate"] = "typeIndex:i",
		["RequestGuestLogin"] = "text:s",
		["RequestImage"] = "id:i",
		["RequestItemInfo"] = "mode:b index:b isBonus:z",
		["RequestList"] = "type:i id:i",
		["RequestPanel"] = "type:i first:i second:i third:i",
		["RequestQuery"] = "type:i text:s value:i",
		["RequestSearch"] = "text:s",
		["RequestTabPage"] = "type:i id:i tab:b page:i value:i",
		["SendAccountLogin"] = "account:s password:s version:s type:b",
		["SendAction"] = "channel:B count:B",
		["SendAmountRequest"] = "index:i amount:l",
		["SendAnswer"] = "id:i answer:i",
		["SendCharacterMove"] = "x:h y:h",
		["SendClose"] = "value:i",
		["SendConfirm"] = "type:i id:i",
		["SendInputFields"] = "count:b text:s*",
		["SendItemAction"] = "name:s index:b",
		["SendItemUpgrade"] = "type:i durability:i index:i value:i days:i",
		["SendLevelChoice"] = "index:b",
		["SendListRequest"] = "type:i id:i",
		["SendLogin"] = "account:s password:s guestUser:s guestPass:s version:s",
		["SendLoginAlt"] = "account:s password:s",
		["SendMessage"] = "text:s",
		["SendOptionJoin"] = "limit:i",
		["SendOptionRequest"] = "type:i text:s limit:i",
		["SendPageRequest"] = "type:i id:i tab:b page:i value:i",
		["SendPlayerAction"] = "action:i charId:i",
		["SendPlayerCommand"] = "action:i charId:i",
		["SendPlayerRecordRequest"] = "id:i",
		["SendPlayerRequest"] = "charId:i",
		["SendQuery"] = "type:i text:s value:i",
		["SendRegister"] = "text:s",
		["SendRequest"] = "index:i",
		["SendResult"] = "channel:B count:B",
		["SendRewardRequest"] = "channel:B count:B",
		["SendSaleAction"] = "type:i kind:b id:h",
		["SendSelect"] = "id:i",
		["SendSelectCommand"] = "type:i index:b",
		["SendSelectItem"] = "index:i value:i",
		["SendShopAction"] = "type:i id:i value:i",
		["SendSlotAction"] = "type:i id:i slot:b value:i",
		["SendText"] = "text:s",
		["SendTextChoice"] = "index:i choice:i",
		["SendTradeAction"] = "type:i first:i second:i third:i",
		["SendUseItem"] = "type:b category:b index:b value:i flag:z",
		["SetStatusText"] = "text:s",
		["TravelToTarget"] = "index:i",
	};

	/// <summary>
	/// Reads the request's fields into fields and returns them as one readable text. Passwords are
	/// shown as ***.
	/// </summary>
	public static string Decode(string name, byte[] payload, Dictionary<string, object> fields)
	{
		StringBuilder text = new StringBuilder();
		PayloadReader reader = new PayloadReader(payload);
		Layouts.TryGetValue(name, out string layout);
		string[] parts = layout == null ? new string[0] : layout.Split(' ');
		try
		{
			for (int i = 0; i < parts.Length && reader.Remaining > 0; i++)
			{
				string field = parts[i].Substring(0, parts[i].IndexOf(':'));
				string type = parts[i].Substring(parts[i].IndexOf(':') + 1);
				object value = Read(reader, type[0]);
				bool secret = field.IndexOf("pass", StringComparison.OrdinalIgnoreCase) >= 0;
				text.Append(' ').Append(field).Append('=').Append(secret ? "***" : value is string ? "\"" + value + "\"" : value);
				if (type.EndsWith("*"))
				{
					if (!fields.ContainsKey(field))
					{
						fields[field] = new List<object>();
					}
					((List<object>)fields[field]).Add(value);
					i--;
				}
				else
				{
					fields[field] = value;
				}
			}
			if (reader.Remaining > 0)
			{
				text.Append(" bytes=").Append(reader.Rest());
			}
		}
		catch (EndOfStreamException)
		{
			text.Append(" (cut short)");
		}
		return text.ToString();
	}

	private static object Read(PayloadReader reader, char type)
	{
		switch (type)
		{
			case 's':
				return reader.Utf();
			case 'b':
				return (sbyte)reader.Number(1);
			case 'B':
				return (byte)reader.Byte();
			case 'z':
				return reader.Byte() != 0;
			case 'h':
				return (short)reader.Number(2);
			case 'i':
				return (int)reader.Number(4);
			default:
				return reader.Number(8);
		}
	}
}
