/*
 * The one table of message codes, shared by the game and any server that speaks to it (a server
 * may link this file). ToServer holds the code of each request GameClient3 builds; ToClient holds
 * the code of each message GameMessageHandler.Bind and PacketDispatcher.Dispatch hand to a reader.
 *
 * Wire format, both directions: opcode byte, payload length as two bytes (high byte first), then
 * the payload. The client opens with an empty frame of opcode -27 (GameClient2.ConnectSync), sent
 * plain. The server answers first with a SessionKey frame, also plain, whose payload is the key
 * (1 to 127 bytes). From then on every byte each side sends, opcode and length included, is XORed
 * with key[i], where i starts at 0 in each direction and wraps at the key's length.
 *
 * Payload values are big-endian; a string is a two-byte UTF-8 byte count and the bytes. A request
 * carries its method's arguments in order (int 4 bytes, short 2, sbyte/byte/bool 1, long 8; a null
 * text is an empty string; lists are a one-byte count and the elements). The ToClient readers
 * marked "+sbyte" get one leading sbyte read by the dispatcher as their number argument.
 */
public static class Opcodes
{
	public static class ToServer
	{
		public const sbyte RequestMonsterSprite = 1;
		public const sbyte RequestMapObjectImage = 2;
		public const sbyte SubmitAccountLogin = 3;
		public const sbyte AcceptRequest = 4;
		public const sbyte BDDAMMHEHJN = 5;
		public const sbyte SendPrivateChat = 6;
		public const sbyte CGNJENMKHDJ = 7;
		public const sbyte CLGBOIPLFAN = 8;
		public const sbyte ConfirmClientReady = 9;
		public const sbyte ConfirmItemsLoaded = 10;
		public const sbyte ContinueLogin = 11;
		public const sbyte DGMEMELJPPG = 12;
		public const sbyte PutItemOnSale = 13;
		public const sbyte DeclineRequest = 14;
		public const sbyte CreateClan = 15;
		public const sbyte SendWorldChat = 16;
		public const sbyte SendTradeOffer = 17;
		public const sbyte ViewSpendingReward = 18;
		public const sbyte SendClanMessage = 19;
		public const sbyte RequestImageByName = 20;
		public const sbyte GAIPPJAHAFM = 21;
		public const sbyte SendListEntryAction = 22;
		public const sbyte SendClanNotice = 23;
		public const sbyte HandleChoice = 24;
		public const sbyte ClaimAttendanceDay = 25;
		public const sbyte RequestNewGuestAccount = 26;
		public const sbyte ViewAttendanceReward = 27;
		public const sbyte KONJBCGDKPB = 28;
		public const sbyte Login = 29;
		public const sbyte NGAONFPOLKC = 30;
		public const sbyte RequestPlacedEffectData = 31;
		public const sbyte ClaimSpendingReward = 32;
		public const sbyte NotifyId = 33;
		public const sbyte SendSavedGuestLogin = 34;
		public const sbyte SubmitTwoFieldForm = 35;
		public const sbyte ONNFKFIELMJ = 36;
		public const sbyte OnMenuAction = 37;
		public const sbyte OpenScreen = 38;
		public const sbyte PHMLEANBALC = 39;
		public const sbyte PostEvent = 40;
		public const sbyte Reconnect = 41;
		public const sbyte RefreshSelection = 42;
		public const sbyte RegisterGuest = 43;
		public const sbyte RegisterNew = 44;
		public const sbyte RegisterQuick = 45;
		public const sbyte ReportError = 46;
		public const sbyte RequestAction = 47;
		public const sbyte RequestData = 48;
		public const sbyte RequestDataRetry = 49;
		public const sbyte RequestDataUpdate = 50;
		public const sbyte RequestDialogs = 51;
		public const sbyte RequestEffectData = 52;
		public const sbyte RequestEffectTemplate = 53;
		public const sbyte RequestExtraItem = 54;
		public const sbyte RequestGuestLogin = 55;
		public const sbyte RequestImage = 56;
		public const sbyte RequestItemInfo = 57;
		public const sbyte RequestItemUpdate = 58;
		public const sbyte RequestItems = 59;
		public const sbyte RequestItemsRetry = 60;
		public const sbyte RequestJoin = 61;
		public const sbyte RequestList = 62;
		public const sbyte RequestMap = 63;
		public const sbyte RequestMapChange = 64;
		public const sbyte RequestMapRetry = 65;
		public const sbyte RequestMapUpdate = 66;
		public const sbyte RequestPanel = 67;
		public const sbyte RequestQuery = 68;
		public const sbyte RequestRefresh = 69;
		public const sbyte RequestSave = 70;
		public const sbyte RequestSearch = 71;
		public const sbyte RequestSkill = 72;
		public const sbyte RequestSkillRetry = 73;
		public const sbyte RequestSkillUpdate = 74;
		public const sbyte RequestTabPage = 75;
		public const sbyte ResetSession = 76;
		public const sbyte ResumeSession = 77;
		public const sbyte RetryConnect = 78;
		public const sbyte SendAccountLogin = 79;
		public const sbyte SendAction = 80;
		public const sbyte SendAmountRequest = 81;
		public const sbyte SendAnswer = 82;
		public const sbyte SendAutoLogin = 83;
		public const sbyte SendCancel = 84;
		public const sbyte SendCharacterMove = 85;
		public const sbyte SendClientInfo = 86;
		public const sbyte SendClientReady = 87;
		public const sbyte SendClose = 88;
		public const sbyte SendCommand = 89;
		public const sbyte SendConfirm = 90;
		public const sbyte SendFocusedItem = 91;
		public const sbyte SendFocusedTarget = 92;
		public const sbyte SendInputFields = 93;
		public const sbyte SendItemAction = 94;
		public const sbyte SendItemUpgrade = 95;
		public const sbyte SendLevelChoice = 96;
		public const sbyte SendListRequest = 97;
		public const sbyte SendLogin = 98;
		public const sbyte SendLoginAlt = 99;
		public const sbyte SendMessage = 100;
		public const sbyte SendOptionJoin = 101;
		public const sbyte SendOptionRequest = 102;
		public const sbyte SendPageRequest = 103;
		public const sbyte SendPlayerAction = 104;
		public const sbyte SendPlayerCommand = 105;
		public const sbyte SendPlayerRecordRequest = 106;
		public const sbyte SendPlayerRequest = 107;
		public const sbyte SendQuery = 108;
		public const sbyte SendRefresh = 109;
		public const sbyte SendRegister = 110;
		public const sbyte SendRequest = 111;
		public const sbyte SendResult = 112;
		public const sbyte SendRewardRequest = 113;
		public const sbyte SendSaleAction = 114;
		public const sbyte SendSelect = 115;
		public const sbyte SendSelectCommand = 116;
		public const sbyte SendSelectItem = 117;
		public const sbyte SendShopAction = 118;
		public const sbyte SendSlotAction = 119;
		public const sbyte SendText = 120;
		public const sbyte SendTextChoice = 121;
		public const sbyte SendTradeAction = 122;
		public const sbyte SendTransportNow = 123;
		public const sbyte SendUseItem = 124;
		public const sbyte SetStatusText = 125;
		public const sbyte ShowStore = 126;
		public const sbyte TravelToTarget = 127;
		/// <summary>
		/// AuraSelectionMenu's new character: its name, main choice and sub-choice.
		/// </summary>
		public const sbyte CreateCharacter = -1;
		/// <summary>
		/// The one-field popup's Accept (HandleServerMessage 18, DispatchCommand 20): the id it came
		/// with and the typed text.
		/// </summary>
		public const sbyte SendPopupAnswer = -2;
	}

	public static class ToClient
	{
		/// <summary>
		/// The server's first frame, sent plain: its payload is the key (see above).
		/// </summary>
		public const sbyte SessionKey = -27;

		// GameMessageHandler.Bind
		public const sbyte HandleServerMessage = 1;
		public const sbyte HandlePacket = 2;
		/// <summary>
		/// Kept as GameMessageHandler.PendingPacket and read by LoadMapInfo when HandleServerMessage
		/// gets its map template (sub-command 10), so the server sends it first.
		/// </summary>
		public const sbyte LoadMapInfo = 3;
		public const sbyte HandleSetCharacterIndex = 4;
		public const sbyte LoadPlayerItems = 5;
		/// <summary>
		/// GameMessageHandler.HandlePacket(SignedByteReader), the data-table reader.
		/// </summary>
		public const sbyte HandlePacketTables = 6;
		public const sbyte HandleSessionData = 7;
		public const sbyte ReadInventoryData = 8;
		public const sbyte ReadNetworkResources = 9;
		public const sbyte SaveReceivedData = 10;
		public const sbyte ReceiveSaveData = 11;
		public const sbyte ApplyTimedState = 12;
		public const sbyte DispatchCommand = 13;
		public const sbyte ReplyWithRecord = 14; // +sbyte
		public const sbyte ReadRecordList = 15;
		public const sbyte HandleOptionalRead = 16;
		public const sbyte HandleBattleResult = 17; // +sbyte
		public const sbyte HandleEmailConfirmation = 18;
		public const sbyte HandleBattleMessage = 19;
		public const sbyte ReceiveStatus = 20;
		public const sbyte ReceiveIntMatrix = 21; // +sbyte
		public const sbyte ProcessCommand = 22; // +sbyte
		public const sbyte ReadPlayerClass = 23;
		public const sbyte HandleRemoteMessage = 24; // +sbyte
		/// <summary>
		/// The account's characters, the answer once the client has its data and to a creation.
		/// </summary>
		public const sbyte ReadCharacterList = 25;
		/// <summary>
		/// MessageDialog.OpenTextDialog: a text, one page per line ('\n'), and an int, the ticks it
		/// stays on the world.
		/// </summary>
		public const sbyte OpenTextDialog = 26;
		/// <summary>
		/// MenuScreen.SetupAndActivate: the form of N fields, an sbyte count and the title.
		/// </summary>
		public const sbyte SetupAndActivate = 27;
		/// <summary>
		/// CharacterController.HandleNotice: a notice in the speech bubble of the world's guide, its
		/// text and an sbyte style.
		/// </summary>
		public const sbyte HandleNotice = 28;
		/// <summary>
		/// GameMessageHandler.ReadPlayerInfo: another player of the map, its int id and then the
		/// fields ReadPlayerInfo reads; it joins Level.PlayerList.
		/// </summary>
		public const sbyte ReadPlayerInfo = 29;

		// PacketDispatcher.Dispatch
		public const sbyte ReadPlayerAction = 30;
		public const sbyte HandleMonsterUpdate = 31; // +sbyte
		public const sbyte HandleEntityPacket = 32;
		public const sbyte HandleArrayPacket = 33;
		public const sbyte HandleSessionPacket = 34;
		public const sbyte ReadEntityRecords = 35;
		public const sbyte ReadShortTable = 36;
		public const sbyte ReadActorUpdate = 37; // +sbyte
		public const sbyte ReadEntityDeltas = 38;
		public const sbyte ReadLookupTable = 39;
		public const sbyte ReadIndexTable = 40;
		public const sbyte ReadEntitySnapshot = 41;
		public const sbyte ReadTimedEvent = 42;
		public const sbyte ApplyPacket = 43; // +sbyte
		public const sbyte ApplyEntryChanges = 44;
		public const sbyte ApplyEntryUpdates = 45;
		public const sbyte ApplyEffectChange = 46;
		public const sbyte ApplyEffectUpdate = 47;
		public const sbyte ApplyItemChanges = 48;
		public const sbyte ApplyTableData = 49;
		public const sbyte ApplyShortTable = 50;
		public const sbyte ApplyUnitEvent = 51;
		public const sbyte ApplyTypedUnitEvent = 52;
		public const sbyte ApplyUnitSpawn = 53;
		public const sbyte ApplyShortTableUpdate = 54;
		public const sbyte ApplyUnitSpawnEvent = 55;
		public const sbyte ApplyWorldSnapshot = 56;
		public const sbyte ApplyUnitEventCompact = 57;

		// GameMessageHandler.Bind: the social messages (GameMessageHandler.Social.cs)
		public const sbyte ReadChatMessage = 60;
		public const sbyte ReadPlayerList = 61;
		public const sbyte ReadClan = 62;

		/// <summary>
		/// GameMessageHandler.ReadShop (GameMessageHandler.Shop.cs): the goods of a shop, which
		/// open the panel's shop page.
		/// </summary>
		public const sbyte ReadShop = 65;

		/// <summary>
		/// GameMessageHandler.ReadTutorial: the player's tutorial stage and step, two sbytes.
		/// </summary>
		public const sbyte ReadTutorial = 70;

		/// <summary>
		/// GameMessageHandler.ReadPlayerStats: the stats tree's four levels (longs) and the bonus (an
		/// sbyte), which the panel's Stats tab draws and prices.
		/// </summary>
		public const sbyte ReadPlayerStats = 71;
	}
}
