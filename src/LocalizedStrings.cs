/// <summary>
/// Wraps one text record picked by index, plus an integer amount. Its many small methods each hand
/// the record's text, a fixed search string, and either the amount as text or an empty string to
/// one of the TextTimeHelpers.ReplaceText variants A to G. The indexed constructor must run first,
/// because it resolves the record from the table reached through Level.GetInstance() and fixes
/// Amount. Every method then only reads those two fields. The methods share no other state, so they
/// can be called in any order and any number of times.
/// </summary>
public class LocalizedStrings
{
	/// <summary>
	/// Number inserted as decimal text by the methods that pass Amount. The indexed constructor may
	/// already have multiplied it by 1000, so those methods see the scaled number.
	/// </summary>
	public int Amount;
	public sbyte ModeCode;
	public sbyte StateCode;
	/// <summary>
	/// Source text for every method. It stays null after the parameterless constructor, and any
	/// text method called before it is assigned throws a NullReferenceException when reading
	/// Record.Text.
	/// </summary>
	public TextRecord Record;
	public TextRecord Definition => Record;
	public TextRecord Template => Record;
	public TextRecord Info => Record;
	public TextRecord OptionTemplate => Record;
	public int Value => Amount;
	public int Param => Amount;
	// The option's text: the record's "#" replaced by Amount; records named with "$" drop the "$".
	public string Describe() => HashText();
	public string GetDescription() => HashText();
	public string GetText() => HashText();
	public string FormatText() => HashText();
	public string FormatSpecial() => DollarText();
	/// <summary>
	/// Reads Amount at call time, so reassigning the public field after construction changes what
	/// this and every other amount-passing method produces.
	/// </summary>
	public string WhoToChooseText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Who to Choose", Amount.ToString() + string.Empty);
	}

	/// <summary>
	/// Makes the same request as InjureFlagText, but through ReplaceTextC instead of ReplaceTextG,
	/// so each result depends on which helper runs.
	/// </summary>
	public string IsInjureText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "isInjure ", string.Empty);
	}

	public string InvalidQuantityText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Số Lượng Không Hợp Lệ, Vui Lòng Nhập Lại!", string.Empty);
	}

	public string SlashText()
	{
		// ForwardSlashText passes the same search string to ReplaceTextC, so the two share their
		// inputs but not their helper.
		return TextTimeHelpers.ReplaceTextB(Record.Text, "/", string.Empty);
	}

	public string DefaultServerConnectText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Default server connect", string.Empty);
	}

	/// <summary>
	/// IsPlaySoundFlagText passes this same search string to ReplaceTextC; here the helper is
	/// ReplaceTextE.
	/// </summary>
	public string IsPlaySoundText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "isPlaySound", string.Empty);
	}

	public string ChooseServerText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "Chọn máy chủ", Amount.ToString() + string.Empty);
	}

	public string EmptyAmountText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "", Amount.ToString() + string.Empty);
	}

	public string ZeroSeparatorText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "|0|", Amount.ToString() + string.Empty);
	}

	public string AutoReviveGemText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Auto hồi sinh bằng ngọc: ", string.Empty);
	}

	public string NewLineText()
	{
		// The search string is a single newline character, and an empty string goes in its place.
		return TextTimeHelpers.ReplaceTextA(Record.Text, "\n", string.Empty);
	}

	public string MessageSendFailedText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Message sending failed.", string.Empty);
	}

	public string ReadMessageErrorText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "error read message!", Amount.ToString() + string.Empty);
	}

	public string PeriodAmountText()
	{
		// DotAmountText passes the same period and Amount to ReplaceTextB, so only the helper
		// differs between the two.
		return TextTimeHelpers.ReplaceTextG(Record.Text, ".", Amount.ToString() + string.Empty);
	}

	public string PerformText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "perform ", string.Empty);
	}

	public string MaxSkillTrainingText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Saat mencapai kemahiran maksimum, pergi ke Whis (Beerus Planet) untuk meningkatkan keterampilan Anda", Amount.ToString() + string.Empty);
	}

	public string DotAmountText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, ".", Amount.ToString() + string.Empty);
	}

	public string CharacterNameLengthText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "Character name can not longer than 15 characters", string.Empty);
	}

	public string MinutesText()
	{
		// For an object built with index 22 or 23, the inserted number is already scaled; an
		// amount of 2 arrives here as "2000".
		return TextTimeHelpers.ReplaceTextD(Record.Text, "m", Amount.ToString() + string.Empty);
	}

	public string InfoTitleText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Thông tin", string.Empty);
	}

	public string ShowCharText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "showchar", Amount.ToString() + string.Empty);
	}

	public string PlusText()
	{
		// PlusAmountText searches for the same plus sign but inserts Amount through ReplaceTextB;
		// this one inserts nothing, through ReplaceTextD.
		return TextTimeHelpers.ReplaceTextD(Record.Text, "+", string.Empty);
	}

	public string PermanentFusionText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Hợp thể vĩnh viễn", string.Empty);
	}

	public string ConsignWarningText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "Khi bán thành công sẽ nhận lại Hồng Ngọc không phải Ngọc, bạn có muốn tiếp tục kí gửi?", string.Empty);
	}

	public string CommaText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, ",", string.Empty);
	}

	public string OffAmountText()
	{
		// Uses ReplaceTextC, while OffLabelText and OffStatusText send the same search string and
		// Amount to ReplaceTextA.
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Tắt", Amount.ToString() + string.Empty);
	}

	public string EmailOrPhoneRequiredText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Bạn chưa nhập email hoặc số di động.", string.Empty);
	}

	/// <summary>
	/// Makes exactly the same call as OffStatusText further down, so both return what ReplaceTextA
	/// gives for that input.
	/// </summary>
	public string OffLabelText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Tắt", Amount.ToString() + string.Empty);
	}

	public string HpText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "HP", string.Empty);
	}

	public string DebugSeparatorText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "toi day =======================================", Amount.ToString() + string.Empty);
	}

	public string AccessoryText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "Phụ kiện", Amount.ToString() + string.Empty);
	}

	public string SecurityCodeText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "Mã bảo vệ", string.Empty);
	}

	public string HashText()
	{
		// PlusHashText searches for "+#" with an empty replacement, whereas this one inserts
		// Amount in place of "#".
		return TextTimeHelpers.ReplaceTextF(Record.Text, "#", Amount.ToString() + string.Empty);
	}

	public string ReceivedText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Đã nhận", string.Empty);
	}

	public string PetAttackHintText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Đánh Khi Đệ Cần\n", string.Empty);
	}

	public string Ip2Text()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, "IP2= ", string.Empty);
	}

	public string ChatText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "chat", string.Empty);
	}

	public string InvalidDelayText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Delay không hợp lệ!", Amount.ToString() + string.Empty);
	}

	public string StoryText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "tory", Amount.ToString() + string.Empty);
	}

	public string NetworkErrorText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Không thể kết nối, xin kiểm tra lại GPRS/3G/Wifi.", string.Empty);
	}

	public string DollarText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "$", string.Empty);
	}

	public string ServerChatText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "serverchat", Amount.ToString() + string.Empty);
	}

	public string DoneText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Xong!", string.Empty);
	}

	public string PlusAmountText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "+", Amount.ToString() + string.Empty);
	}

	public string FontPathText()
	{
		// The file path is passed only as a search string, with an empty replacement. Nothing here
		// opens or loads it.
		return TextTimeHelpers.ReplaceTextG(Record.Text, "/myfont/tahoma_7b_red.png", string.Empty);
	}

	public string RecipeHintText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Disamping itu kamu bisa membeli resep di Uron untuk belajar dengan cepat", Amount.ToString() + string.Empty);
	}

	public string SizeTabText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "sizeTab = ", string.Empty);
	}

	public string KiloText()
	{
		// The search string keeps its trailing space, so the helper receives "k " rather than "k".
		return TextTimeHelpers.ReplaceTextD(Record.Text, "k ", Amount.ToString() + string.Empty);
	}

	/// <summary>
	/// Resolves the record and the amount together. The index is remapped before the lookup, so
	/// asking for 22 or 23 yields the record at 6 or 7.
	/// </summary>
	public LocalizedStrings(int index, int amount)
	{
		// Example: index 22 with amount 5 becomes index 6 with Amount 5000. Because 22 maps to 6,
		// the following check for 23 cannot also fire.
		if (index == 22)
		{
			index = 6;
			// Multiplication is unchecked in a default C# build. An amount above 2147483 therefore
			// wraps past int.MaxValue instead of throwing.
			amount *= 1000;
		}
		if (index == 23)
		{
			index = 7;
			amount *= 1000;
		}
		// Stored after the remapping, so Amount holds the scaled value for indices 22 and 23 and
		// the raw value for all others.
		this.Amount = amount;
		// Any other index, including 6 and 7 themselves, is used as given. Index 6 with amount 5
		// keeps Amount 5, unlike index 22 with the same amount.
		Record = Level.GetInstance().OptionTemplates[index];
	}

	public string BuyWithGoldText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "Beri dengan gold", Amount.ToString() + string.Empty);
	}

	public string PlusHashText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "+#", string.Empty);
	}

	public string RemoveFromSetText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, " khỏi set 1", string.Empty);
	}

	public string SelectServerText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Select server", string.Empty);
	}

	public string RequestItemErrorText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Loi tairequestItemPlayer 2", Amount.ToString() + string.Empty);
	}

	public string SendMessageFailedText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "Không thể gửi tin nhắn", Amount.ToString() + string.Empty);
	}

	public string Sa75Text()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "SA75", string.Empty);
	}

	public string FocusSizeText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "focus size= ", Amount.ToString() + string.Empty);
	}

	public string StatusOffAmountText()
	{
		// StatusOffText sends the same search string and Amount to ReplaceTextC; this call uses
		// ReplaceTextB.
		return TextTimeHelpers.ReplaceTextB(Record.Text, "[STATUS: OFF]", Amount.ToString() + string.Empty);
	}

	/// <summary>
	/// Same search string, trailing space included, as IsInjureText; only the helper differs.
	/// </summary>
	public string InjureFlagText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "isInjure ", string.Empty);
	}

	public string ForwardSlashText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "/", string.Empty);
	}

	public string ClanText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "Gia tộc", Amount.ToString() + string.Empty);
	}

	public string QuestReceiveHintText()
	{
		return TextTimeHelpers.ReplaceTextE(Record.Text, " để nhận nhiệm vụ.", string.Empty);
	}

	/// <summary>
	/// Leaves Amount at 0 and Record null. Record must be set before any text method runs.
	/// </summary>
	public LocalizedStrings()
	{
	}

	public string SerialPromptText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Vui lòng nhập số serial", string.Empty);
	}

	public string GoldBarLabelText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, " Thỏi Vàng : ", string.Empty);
	}

	public string ConsignByGemText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Consign by\ngem", string.Empty);
	}

	public string IsPlaySoundFlagText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "isPlaySound", string.Empty);
	}

	public string MapTableLabelText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "mapTable : ", string.Empty);
	}

	public string PlayerAddCommandText()
	{
		// The search string is passed verbatim, including pipes and trailing spaces, so editing it
		// changes exactly what the helper receives.
		return TextTimeHelpers.ReplaceTextF(Record.Text, "Cmd: -5 PLAYER_ADD: cID| cName| cFlag| cBag|    ", Amount.ToString() + string.Empty);
	}

	public string SendSmsText()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "SEND SMS", string.Empty);
	}

	public string StatusOffText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "[STATUS: OFF]", Amount.ToString() + string.Empty);
	}

	public string MonsterAttackWarningText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "Kekuatanmu akan berkurang saat menyerang monster", string.Empty);
	}

	public string OffStatusText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Tắt", Amount.ToString() + string.Empty);
	}

	public string DyingActionText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "You can not perform this action when dying", string.Empty);
	}

	public string CreateNewText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Tạo mới", Amount.ToString() + string.Empty);
	}

	public string LineColorImagePath()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "/mainImage/myTexture2dlineColor21.png", string.Empty);
	}

	public string LowGraphicText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "lowGraphic", Amount.ToString() + string.Empty);
	}

	public string PipeText()
	{
		// Amount replaces the search string, so with index 23 and amount 3 the inserted text is
		// "3000".
		return TextTimeHelpers.ReplaceTextB(Record.Text, "|", Amount.ToString() + string.Empty);
	}

	public string StatusOnText()
	{
		// Unlike StatusOffAmountText, this inserts an empty string and never reads Amount.
		return TextTimeHelpers.ReplaceTextB(Record.Text, "[STATUS: ON]", string.Empty);
	}

	public string ColonText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, ": ", string.Empty);
	}

	public string AnalogImagePath()
	{
		return TextTimeHelpers.ReplaceTextF(Record.Text, "/mainImage/myTexture2danalog1.png", string.Empty);
	}

	public string PlaceText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "tempat", Amount.ToString() + string.Empty);
	}

	public string SpecialAuraText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "Aura khusus", Amount.ToString() + string.Empty);
	}

	public string Pa1Text()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "PA1", string.Empty);
	}

	public string IntoPlaceText()
	{
		return TextTimeHelpers.ReplaceTextD(Record.Text, "Into\nplace ", Amount.ToString() + string.Empty);
	}

	public string AutoStatText()
	{
		// The embedded newlines are part of the search string, so the helper receives a three-line
		// string.
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Auto\nCộng\nChỉ số", Amount.ToString() + string.Empty);
	}

	public string ChatLabelText()
	{
		return TextTimeHelpers.ReplaceTextB(Record.Text, "Chat", string.Empty);
	}

	public string ReceiveText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "Receive", string.Empty);
	}

	public string IncompleteInfoText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Please enter complete information", Amount.ToString() + string.Empty);
	}

	public string EmptyStringAmountText()
	{
		return TextTimeHelpers.ReplaceTextG(Record.Text, "", Amount.ToString() + string.Empty);
	}

	public string ThrowText()
	{
		return TextTimeHelpers.ReplaceTextA(Record.Text, "Throw", string.Empty);
	}

	public string E2Text()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "E2", string.Empty);
	}

	public string AdminLinkText()
	{
		return TextTimeHelpers.ReplaceTextC(Record.Text, "AdminLink", Amount.ToString() + string.Empty);
	}

	public string Sp2i1Text()
	{
		// Like every method above, this reads Record.Text and therefore needs the indexed
		// constructor or an assigned Record.
		return TextTimeHelpers.ReplaceTextE(Record.Text, "SP2i1", string.Empty);
	}
}
