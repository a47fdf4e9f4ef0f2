/*
 * Turns server frames into client state: Bind routes each frame by opcode, and HandleServerMessage
 * acts on sub-commands keyed by the frame's leading sbyte. Those sub-commands cover login, the
 * version check of the cached data, map, skill and item tables, and loading the map template. At
 * login the four server versions are compared with the local ones. Each part that matches is
 * loaded from SaveStorage and each that differs is requested; the update handlers save the
 * received blob and its version, then repeat the all-match check that leads to ConfirmClientReady.
 * Bind holds the map-info frame in PendingPacket until the map-template sub-command reads it, so
 * that frame must arrive first.
 */
using System;
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    protected static GameMessageHandler Instance;

    protected static GameMessageHandler LastInstance;

    /// <summary>
    /// Set by Bind when the map-info frame arrives; sub-command 10 of HandleServerMessage reads it,
    /// releases it and sets this back to null.
    /// </summary>
    public Frame PendingPacket;

    public static bool IsConnected = false;

    public static bool IsMapLoaded = false;

    public static bool IsSkillUpdatePending = false;

    public static bool IsItemUpdatePending = false;

    public static bool IsLocalSession = false;

    private float timer = 0.0f;

    private int retryCount = 0;

    private int frameCounter;

    public static bool IsLoginComplete = false;

    /// <summary>
    /// StatusNone and StatusIdle share the value 0, so a status compared against either one matches
    /// the same state.
    /// </summary>
    public const sbyte StatusNone = (sbyte)0;

    public const sbyte StatusIdle = (sbyte)0;

    public const sbyte StatusActive = (sbyte)1;

    public const sbyte StatusWaiting = (sbyte)2;

    public const sbyte StatusFailed = (sbyte)4;

    public const sbyte StatusComplete = (sbyte)5;

    /// <summary>
    /// Reads one player's fields in the exact order the server writes them, so adding, dropping or
    /// reordering a read shifts every later field. Returns true only when the whole record was
    /// read. Any exception ends the read with false, and Bind then leaves the player out of
    /// Level.PlayerList.
    /// </summary>
    public bool ReadPlayerInfo(Player player, Frame frame)
    {
        try
        {
            player.Kind = frame.GetHeaderPair().ReadSByteField();
            // The flag starts from whether the header holds records, and the effect loop below
            // turns it on if any effect has mode 11 or 12.
            player.HasSpecialEffect = frame.GetHeaderPair().HasRecords();
            player.PkType = frame.GetHeaderPair().ReadSByteField();
            MathTables.LogStatus("ADD TYPE PK= " + player.PkType + " to player " + player.PlayerId + " @@ " + player.Name);
            // The sbyte indexes Level.RankNames; a negative or too large value throws, and the
            // method returns false.
            player.Title = Level.RankNames[(int)frame.GetHeaderPair().ReadSByteField()];
            player.ClassIndex = frame.GetHeaderPair().ReadSByteField();
            player.AvatarId = frame.GetHeaderPair().ReadShortFlag();
            player.Name = frame.GetHeaderPair().ReadStringRaw();
            player.Hp = frame.GetHeaderPair().ReadLongAlt();
            player.DisplayHp = player.Hp;
            // Zero Hp sets State to 14 at once; any other Hp leaves State as the Player already
            // held it.
            if (player.Hp == 0L)
            {
                player.State = 14;
            }
            player.MaxHp = frame.GetHeaderPair().ReadLongAlt();
            if (player.PositionY >= TileMapRenderer.PixelHeight - 100)
            {
                player.IsNearBottom = true;
            }
            player.BodyId = frame.GetHeaderPair().ReadShortFlag();
            player.LegId = frame.GetHeaderPair().ReadShortFlag();
            player.BagId = frame.GetHeaderPair().ReadByteValue();
            MathTables.LogStatus(" body= " + player.BodyId + " leg= " + player.LegId + " bag=" + player.BagId + "BAG ==" + player.BagId + "*********************************");
            player.IsInfoLoaded = true;
            // This byte is read only to keep the stream in step with the server's layout; its
            // value is discarded.
            frame.GetHeaderPair().ReadSByteField();
            // Each part id still -1 is handed to its Reset method. The head id is not read in this
            // method, so HeadId keeps whatever value the Player already had.
            if (player.HeadId == -1)
            {
                player.ResetHead();
            }
            if (player.BodyId == -1)
            {
                player.ResetBody();
            }
            if (player.LegId == -1)
            {
                player.ResetLeg();
            }
            player.PositionX = frame.GetHeaderPair().ReadShortFlag();
            player.PositionY = frame.GetHeaderPair().ReadShortFlag();
            // Target and position start equal, so the new player has no pending move.
            player.TargetX = player.PositionX;
            player.TargetY = player.PositionY;
            player.Defense = frame.GetHeaderPair().ReadShortFlag();
            player.CritChance = frame.GetHeaderPair().ReadShortFlag();
            // The count is a signed byte, so there are at most 127 effects, and a negative count
            // skips the loop. Each effect takes four reads in a fixed order: an sbyte, two
            // ReadLengthPrefix values and a short.
            int count = (int)frame.GetHeaderPair().ReadSByteField();
            for (int i = 0; i < count; i++)
            {
                ObjectSpawn effect = new ObjectSpawn(frame.GetHeaderPair().ReadSByteField(), frame.GetHeaderPair().ReadLengthPrefix(), frame.GetHeaderPair().ReadLengthPrefix(), frame.GetHeaderPair().ReadShortFlag());
                player.Effects.AddElement(effect);
                if (effect.TileSetRef.Mode == 12 || effect.TileSetRef.Mode == 11)
                {
                    player.HasSpecialEffect = true;
                }
            }

            return true;
        }
        catch (Exception ex)
        {
            ex.StackTrace.ToString();
        }
        return false;
    }

    /// <summary>
    /// Only a leading sbyte of 0 carries a new index; any other value is read and nothing else
    /// happens. The index goes onto the local player, and then the settings menu refreshes its
    /// option labels. A read error is swallowed, which leaves the old index in place.
    /// </summary>
    public void HandleSetCharacterIndex(Frame frame)
    {
        try
        {
            if (frame.GetHeaderPair().ReadSByteField() == 0)
            {
                short index = frame.GetHeaderPair().ReadShortFlag();
                Player.GetMyPlayer().CharacterIndex = index;
                SettingsMenu.GetInstance().RefreshOptionLabels();
            }
        }
        catch (Exception )
        {
        }
    }

    /// <summary>
    /// Reads a sub-command sbyte and acts on it. Sub-commands 9 and 12 only log a step, 5, 11, 13,
    /// 14, 15 and 19 do nothing, and unknown values fall through the switch. The finally block
    /// releases the frame. Sub-command 10 is the exception: it releases its frames itself and sets
    /// frame to null first. Any other exception is reported through SharedStateSyncer with the
    /// frame's opcode.
    /// </summary>
    public void HandleServerMessage(Frame frame)
    {
        GameState.LogStep("SA6", 2);
        try
        {
            sbyte command = frame.GetHeaderPair().ReadSByteField();
            MathTables.LogStatus("---messageNotMap : " + command);
            switch (command)
            {
                case 16:
                    MenuScreen2.GetInstanceJ().Enter();
                    break;
                case 17:
                    GameState.LogStep("SYB123", 2);
                    Player.GetMyPlayer().ResetState();
                    break;
                case 18:
                    {
                        GameState.IsLoadingMap = false;
                        GameState.EndDialog();
                        // The request id is passed, together with the code 88829, to the accept
                        // button, whose notifier is the GameState instance.
                        int requestId = frame.GetHeaderPair().ReadLengthPrefix();
                        GameState.Popup.Show(GameCommandMenu.TextNotice, new MenuButton(GameCommandMenu.TextAccept, (IValueNotifier)GameState.GetInstance(), 88829, (object)requestId), TextInputField.ModeText);
                        break;
                    }
                case 20:
                    Player.GetMyPlayer().Rank = frame.GetHeaderPair().ReadSByteField();
                    Level.InfoPanel.AddMessage(GameCommandMenu.TextRankLabel + " " + Player.GetMyPlayer().Rank.ToString(), 0);
                    break;
                case 35:
                    GameState.EndDialog();
                    Level.GetInstance().ResetScreen();
                    Level.InfoPanel.AddMessage(frame.GetHeaderPair().ReadStringRaw(), 0);
                    break;
                case 36:
                    Level.ActiveFlag = frame.GetHeaderPair().ReadSByteField();
                    MathTables.LogStatus("load Me Active: " + Level.ActiveFlag.ToString());
                    break;
                // Login accepted: reads the server's four content versions and checks each against
                // the local one. Five LoginScreen flags are set true here. The data, map, skill
                // and item branches clear IsPaused2, IsLoading, IsTrading and isWaiting
                // respectively once that part is ready. IsAutoFarming is not cleared in this
                // method.
                case 4:
                    {
                        GameState.LogStep("SA8", 2);
                        GameState.Login.Hide();
                        Level.IsDataReady = false;
                        Level.IsDataLoaded = false;
                        LoginScreen.IsAutoFarming = true;
                        LoginScreen.IsPaused2 = true;
                        LoginScreen.IsLoading = true;
                        LoginScreen.IsTrading = true;
                        LoginScreen.isWaiting = true;
                        Level.ServerDataVersion = frame.GetHeaderPair().ReadSByteField();
                        Level.ServerMapVersion = frame.GetHeaderPair().ReadSByteField();
                        Level.ServerSkillVersion = frame.GetHeaderPair().ReadSByteField();
                        Level.ServerItemVersion = frame.GetHeaderPair().ReadSByteField();
                        // A fifth byte follows the four versions and is discarded.
                        frame.GetHeaderPair().ReadSByteField();
                        // With auto mode on, the saved acc and pass entries are overwritten with
                        // empty text; otherwise the entry keyed by userAo plus the current item
                        // index is overwritten.
                        if (GameState.Login.AutoModeOn)
                        {
                            SaveStorage.SaveEncryptedTextTo("acc", string.Empty);
                            SaveStorage.SaveEncryptedTextTo("pass", string.Empty);
                        }
                        else
                        {
                            SaveStorage.SaveEncryptedTextTo("userAo" + GameMenuScreen.CurrentItemIndex.ToString(), string.Empty);
                        }
                        // Data tables: a differing version marks game data as not loaded and
                        // requests an update, whose reply Bind passes to ReadNetworkResources and
                        // then HandleDataUpdate. A match clears IsPaused2 directly.
                        if (Level.ServerDataVersion != Level.DataVersion)
                        {
                            Level.IsGameDataLoaded = false;
                            GameClient3.GetInstance().RequestDataUpdate();
                        }
                        else
                        {
                            try
                            {
                                LoginScreen.IsPaused2 = false;
                            }
                            catch (Exception)
                            {
                                Level.DataVersion = -1;
                                GameClient3.GetInstance().RequestDataUpdate();
                            }
                        }
                        // Map: on a match, the cached NRmap blob is parsed only if game data is
                        // not loaded yet. If reading the cache throws, MapVersion becomes -1 and
                        // an update is requested. With -1 the all-match check below fails for the
                        // map, unless the server also sent -1. The map update reply is read by
                        // sub-command 6.
                        if (Level.ServerMapVersion != Level.MapVersion)
                        {
                            Level.IsGameDataLoaded = false;
                            GameClient3.GetInstance().RequestMapUpdate();
                        }
                        else
                        {
                            try
                            {
                                if (!Level.IsGameDataLoaded)
                                {
                                    ResourceLoader mapLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRmap"));
                                    ReadGameData(mapLoader.Reader);
                                }
                                LoginScreen.IsLoading = false;
                            }
                            catch (Exception)
                            {
                                Level.MapVersion = -1;
                                GameClient3.GetInstance().RequestMapUpdate();
                            }
                        }
                        // Skill: same pattern as the map, with the NRskill cache, IsTrading as the
                        // pending flag and sub-command 7 reading the reply.
                        if (Level.ServerSkillVersion != Level.SkillVersion)
                        {
                            Level.IsGameDataLoaded = false;
                            GameClient3.GetInstance().RequestSkillUpdate();
                        }
                        else
                        {
                            try
                            {
                                if (!Level.IsGameDataLoaded)
                                {
                                    ResourceLoader skillLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRskill"));
                                    ReadSkillData(skillLoader.Reader);
                                }
                                LoginScreen.IsTrading = false;
                            }
                            catch (Exception)
                            {
                                Level.SkillVersion = -1;
                                GameClient3.GetInstance().RequestSkillUpdate();
                            }
                        }
                        // Items are checked against Level.SessionId, which every all-match check
                        // in this class also uses as the local item version. Unlike map and skill,
                        // the cached item blocks are read on a match whether or not game data is
                        // already loaded.
                        if (Level.ServerItemVersion != Level.SessionId)
                        {
                            Level.IsGameDataLoaded = false;
                            GameClient3.GetInstance().RequestItemUpdate();
                            UnityEngine.Debug.Log("request update itemmmmmmmmmmmmmmmmmmmmmmmmmmm");
                        }
                        else
                        {
                            try
                            {
                                // NRtotal holds the first and last index of the numbered blocks.
                                // Blocks 0 and 1 are read with their own index, each block from
                                // first to last with type 2, and then block 100. For example,
                                // first 3 and last 5 read NRitem3, NRitem4 and NRitem5, and a last
                                // below first reads none of the range.
                                ResourceLoader totalLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRtotal"));
                                sbyte firstIndex = totalLoader.ReadSByteField();
                                sbyte lastIndex = totalLoader.ReadSByteField();
                                ResourceLoader item0Loader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRitem0"));
                                ReadItemBlock(item0Loader.Reader, 0, false);
                                ResourceLoader item1Loader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRitem1"));
                                ReadItemBlock(item1Loader.Reader, 1, false);
                                for (int itemIndex = firstIndex; itemIndex <= lastIndex; itemIndex++)
                                {
                                    ResourceLoader itemLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRitem" + itemIndex.ToString()));
                                    ReadItemBlock(itemLoader.Reader, (sbyte)2, false);
                                }
                                ResourceLoader item100Loader = new ResourceLoader(SaveStorage.LoadBytesPlain("NRitem100"));
                                ReadItemBlock(item100Loader.Reader, 100, false);
                                LoginScreen.isWaiting = false;
                            }
                            catch (Exception)
                            {
                                UnityEngine.Debug.Log("request update itemmmmmmmmmmmmmmm 22222222222222");
                                // Any failing block sets SessionId to -1 and requests the whole
                                // item update again.
                                Level.SessionId = -1;
                                GameClient3.GetInstance().RequestItemUpdate();
                            }
                        }
                        // When all four versions already matched, the caches are loaded into Level
                        // (unless game data is loaded already) and the client confirms it is
                        // ready. With any mismatch nothing is confirmed here; the update handlers
                        // repeat this check after saving what they receive.
                        if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerItemVersion == Level.SessionId)
                        {
                            if (!Level.IsGameDataLoaded)
                            {
                                Level.GetInstance().LoadDataCache();
                                Level.GetInstance().LoadMapCache();
                                Level.GetInstance().LoadSkillCache();
                                Level.GetInstance().LoadItemCache();
                            }
                            GameClient3.GetInstance().ConfirmClientReady();
                        }
                        // Caption thresholds follow the version block: an sbyte count, then that
                        // many long values. A negative count makes the array allocation throw, and
                        // the outer catch reports it.
                        sbyte captionCount = frame.GetHeaderPair().ReadSByteField();
                        MathTables.LogStatus("CAPTION LENT= " + captionCount);
                        Level.CaptionThresholds = new long[(int)captionCount];
                        for (int i = 0; i < Level.CaptionThresholds.Length; i++)
                        {
                            Level.CaptionThresholds[i] = frame.GetHeaderPair().ReadLongAlt();
                        }
                        break;
                    }
                // Map update reply: the blob is parsed into game data, and then the same bytes are
                // read again as a raw array. They are saved under NRmap, with the current
                // MapVersion under NRmapVersion. On a later login with matching versions, the map
                // branch parses this saved copy.
                case 6:
                    {
                        MathTables.LogStatus("GET UPDATE_MAP " + frame.GetHeaderPair().ReadIntTail().ToString() + " bytes");
                        // Mark and Reset must bracket the parse; without Reset the raw copy would
                        // be read from wherever parsing stopped.
                        frame.GetHeaderPair().Mark(100000);
                        ReadGameData(frame.GetHeaderPair());
                        frame.GetHeaderPair().Reset();
                        sbyte[] mapBytes = new sbyte[frame.GetHeaderPair().ReadIntTail()];
                        frame.GetHeaderPair().ReadBytesChunk(ref mapBytes);
                        SaveStorage.WriteDataDirect("NRmap", mapBytes);
                        sbyte[] mapVersion = new sbyte[1] { Level.MapVersion };
                        SaveStorage.WriteDataDirect("NRmapVersion", mapVersion);
                        LoginScreen.IsLoading = false;
                        // Clears IsLoading, then confirms readiness only when all four versions
                        // now match. Here the caches load without checking IsGameDataLoaded.
                        if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerItemVersion == Level.SessionId)
                        {
                            Level.GetInstance().LoadDataCache();
                            Level.GetInstance().LoadMapCache();
                            Level.GetInstance().LoadSkillCache();
                            Level.GetInstance().LoadItemCache();
                            GameClient3.GetInstance().ConfirmClientReady();
                        }
                        break;
                    }
                // Skill update reply, handled like the map reply: parse, rewind to the mark, save
                // the raw bytes as NRskill and the version as NRskillVersion, clear IsTrading,
                // then run the all-match check.
                case 7:
                    {
                        MathTables.LogStatus("GET UPDATE_SKILL " + frame.GetHeaderPair().ReadIntTail().ToString() + " bytes");
                        frame.GetHeaderPair().Mark(100000);
                        ReadSkillData(frame.GetHeaderPair());
                        frame.GetHeaderPair().Reset();
                        sbyte[] skillBytes = new sbyte[frame.GetHeaderPair().ReadIntTail()];
                        frame.GetHeaderPair().ReadBytesChunk(ref skillBytes);
                        SaveStorage.WriteDataDirect("NRskill", skillBytes);
                        sbyte[] skillVersion = new sbyte[1] { Level.SkillVersion };
                        SaveStorage.WriteDataDirect("NRskillVersion", skillVersion);
                        LoginScreen.IsTrading = false;
                        if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerItemVersion == Level.SessionId)
                        {
                            Level.GetInstance().LoadDataCache();
                            Level.GetInstance().LoadMapCache();
                            Level.GetInstance().LoadSkillCache();
                            Level.GetInstance().LoadItemCache();
                            GameClient3.GetInstance().ConfirmClientReady();
                        }
                        break;
                    }
                // HandleItemUpdate reads and saves the item blob; no all-match check runs in this
                // branch.
                case 8:
                    MathTables.LogStatus("GET UPDATE_ITEM " + frame.GetHeaderPair().ReadIntTail().ToString() + " bytes");
                    HandleItemUpdate(frame.GetHeaderPair());
                    break;
                // Map template: the old tile arrays are dropped and memory released before the new
                // size is read. Width and height are single sbytes, and one tile byte is read per
                // cell, so a 20 by 15 map reads 300 tile bytes.
                case 10:
                    {
                        int tileIndex;
                        int tileValue;
                        try
                        {
                            Player.IsFullLayout = true;
                            MathTables.LogStatus("REQUEST MAP TEMPLATE");
                            GameState.IsLoadingMap = true;
                            TileMapRenderer.TileIds = null;
                            TileMapRenderer.TileFlags = null;
                            GameHelper.ReleaseMemory();
                            GameState.LogStep("SA99", 2);
                            TileMapRenderer.MapWidth = frame.GetHeaderPair().ReadSByteField();
                            TileMapRenderer.MapHeight = frame.GetHeaderPair().ReadSByteField();
                            TileMapRenderer.TileIds = new int[TileMapRenderer.MapWidth * TileMapRenderer.MapHeight];
                            MathTables.LogStatus("   M apsize= " + (TileMapRenderer.MapWidth * TileMapRenderer.MapHeight));
                            for (tileIndex = 0; tileIndex < TileMapRenderer.TileIds.Length; tileIndex++)
                            {
                                // Tile bytes arrive signed; adding 256 to negatives maps them to 0
                                // to 255, so -3 becomes 253 and 100 stays 100.
                                tileValue = frame.GetHeaderPair().ReadSByteField();
                                if (tileValue < 0)
                                {
                                    tileValue += 256;
                                }
                                TileMapRenderer.TileIds[tileIndex] = (ushort)tileValue;
                            }
                            // TileFlags is sized to match TileIds and left zeroed here.
                            TileMapRenderer.TileFlags = new int[TileMapRenderer.TileIds.Length];
                            // From here the method reads the map-info frame that Bind stored,
                            // which is why that frame must arrive before this sub-command.
                            frame = PendingPacket;
                            LoadMapInfo(frame);
                            // The trailing menu flag is optional: a missing byte throws inside
                            // this inner try and is ignored, leaving IsMenuOpen unchanged.
                            try
                            {
                                int menuFlag;
                                if (frame.GetHeaderPair().ReadSByteField() == 0)
                                {
                                    menuFlag = 0;
                                }
                                else
                                {
                                    menuFlag = 1;
                                }
                                TileMapRenderer.IsMenuOpen = menuFlag != 0;
                            }
                            catch (Exception)
                            {
                            }

                        }
                        catch (Exception ex)
                        {
                            Debug.LogError("LOI TAI CASE REQUEST_MAPTEMPLATE " + ex.ToString());
                        }
                        // Releases the local frame and the held one. The local frame is the
                        // map-info frame once it was switched to PendingPacket, otherwise the
                        // template frame. Both are then set to null, so the finally block releases
                        // nothing more.
                        frame.Release();
                        PendingPacket.Release();
                        GameMessageHandler self = this;
                        Frame cleared = null;
                        self.PendingPacket = null;
                        frame = cleared;
                        break;
                    }
                case 12:
                    GameState.LogStep("SA10", 2);
                    break;
                case 9:
                    GameState.LogStep("SA11", 2);
                    break;
                case 5:
                    break;
                case 11:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 19:
                    break;
            }
        }
        catch (Exception )
        {
            // Reports any error from a sub-command with the frame's opcode; the finally block
            // still releases the frame.
            SharedStateSyncer.SyncSharedSlot048("LOI TAI messageNotMap + " + frame.Opcode.ToString());
        }
        finally
        {
            frame?.Release();
        }
    }



    /// <summary>
    /// Hands each incoming frame to the reader its opcode names in Opcodes.ToClient; the readers
    /// that take a number get the frame's leading sbyte. The map-info frame is kept until the map
    /// template arrives (HandleServerMessage, sub-command 10). Other opcodes go to
    /// PacketDispatcher.
    /// </summary>
    public void Bind(Frame frame)
    {
        switch (frame.Opcode)
        {
            case Opcodes.ToClient.HandleServerMessage:
                HandleServerMessage(frame);
                break;
            case Opcodes.ToClient.HandlePacket:
                HandlePacket(frame);
                break;
            // The map-info header is read now, but the frame itself is kept unreleased for
            // sub-command 10 of HandleServerMessage.
            case Opcodes.ToClient.LoadMapInfo:
                Level.ReadMapHead(frame.GetHeader());
                PendingPacket = frame;
                break;
            case Opcodes.ToClient.HandleSetCharacterIndex:
                HandleSetCharacterIndex(frame);
                break;
            case Opcodes.ToClient.LoadPlayerItems:
                LoadPlayerItems(frame);
                break;
            case Opcodes.ToClient.HandlePacketTables:
                HandlePacket(frame.GetHeader());
                break;
            case Opcodes.ToClient.HandleSessionData:
                HandleSessionData(frame.GetHeader());
                break;
            case Opcodes.ToClient.ReadInventoryData:
                ReadInventoryData(frame.GetHeader());
                break;
            // After the data tables are read, HandleDataUpdate saves their version and runs the
            // same all-match check as the other update replies.
            case Opcodes.ToClient.ReadNetworkResources:
                ReadNetworkResources(frame.GetHeader(), true);
                HandleDataUpdate();
                break;
            case Opcodes.ToClient.SaveReceivedData:
                SaveReceivedData(frame);
                break;
            case Opcodes.ToClient.ReceiveSaveData:
                ReceiveSaveData(frame);
                break;
            case Opcodes.ToClient.ApplyTimedState:
                ApplyTimedState(frame);
                break;
            case Opcodes.ToClient.DispatchCommand:
                DispatchCommand(frame);
                break;
            case Opcodes.ToClient.ReplyWithRecord:
                ReplyWithRecord(frame, frame.GetHeader().ReadSByteOrThrow());
                break;
            case Opcodes.ToClient.ReadRecordList:
                ReadRecordList(frame);
                break;
            case Opcodes.ToClient.HandleOptionalRead:
                HandleOptionalRead(frame);
                break;
            case Opcodes.ToClient.HandleBattleResult:
                HandleBattleResult(frame, frame.GetHeader().ReadSByteOrThrow());
                break;
            case Opcodes.ToClient.HandleEmailConfirmation:
                HandleEmailConfirmation(frame);
                break;
            case Opcodes.ToClient.HandleBattleMessage:
                HandleBattleMessage(frame);
                break;
            case Opcodes.ToClient.ReceiveStatus:
                ReceiveStatus(frame);
                break;
            case Opcodes.ToClient.ReceiveIntMatrix:
                ReceiveIntMatrix(frame, frame.GetHeader().ReadSByteOrThrow());
                break;
            case Opcodes.ToClient.ProcessCommand:
                ProcessCommand(frame, frame.GetHeader().ReadSByteOrThrow());
                break;
            case Opcodes.ToClient.ReadPlayerClass:
                ReadPlayerClass(frame);
                break;
            case Opcodes.ToClient.HandleRemoteMessage:
                HandleRemoteMessage(frame, frame.GetHeader().ReadSByteOrThrow());
                break;
            case Opcodes.ToClient.ReadCharacterList:
                ReadCharacterList(frame);
                break;
            case Opcodes.ToClient.ReadChatMessage:
                ReadChatMessage(frame);
                break;
            case Opcodes.ToClient.ReadPlayerList:
                ReadPlayerList(frame);
                break;
            case Opcodes.ToClient.ReadClan:
                ReadClan(frame);
                break;
            case Opcodes.ToClient.ReadShop:
                ReadShop(frame);
                break;
            case Opcodes.ToClient.ReadTutorial:
                ReadTutorial(frame);
                break;
            case Opcodes.ToClient.ReadPlayerStats:
                ReadPlayerStats(frame);
                break;
            case Opcodes.ToClient.OpenTextDialog:
                MessageDialog.OpenTextDialog(frame.GetHeader().ReadStringRaw(), frame.GetHeader().ReadInt32BigEndian(), null);
                break;
            case Opcodes.ToClient.SetupAndActivate:
                MenuScreen.GetInstance().SetupAndActivate(frame.GetHeader().ReadSByteOrThrow(), frame.GetHeader().ReadStringRaw());
                break;
            case Opcodes.ToClient.ReadPlayerInfo:
                // The character id is read first. If a player with that id is already in Level,
                // the rest of the frame is not read. A new player is added only if ReadPlayerInfo
                // completes.
                Player player = new Player();
                player.CharacterId = frame.GetHeader().ReadInt32BigEndian();
                if (Level.FindPlayer(player.CharacterId) == null && ReadPlayerInfo(player, frame))
                {
                    Level.PlayerList.AddEntry(player);
                }
                break;
            case Opcodes.ToClient.HandleNotice:
                CharacterController.GetSharedInstance().HandleNotice(frame.GetHeader().ReadStringRaw(), frame.GetHeader().ReadSByteOrThrow());
                break;
            default:
                PacketDispatcher.Dispatch(frame);
                break;
        }
    }

    /// <summary>
    /// Reads a skill-data blob: the leading skill version, which the login check compares with the
    /// server's, then the bean tree's nodes with the fields the Stats tab's rows, their menu and
    /// detail read: id, title, stage count, state, icon, the percent flag, description, names and
    /// the stages. Each stage is a panel (rank, stage reached, cost, time, value, spacing, label)
    /// kept in RecordAccessor's table by its rank, whence the character load and HandleSkillUpdate
    /// fetch the player's panels.
    /// </summary>
    public void ReadSkillData(SignedByteReader reader)
    {
        // The version is read first and stored straight into Level, so parsing the cached NRskill
        // blob sets the local skill version to the saved one.
        Level.SkillVersion = reader.ReadSByteOrThrow();
        // Every count here is an sbyte, and a negative count makes the array allocation throw. The
        // local player's Nodes stays unchanged then, since it is assigned only at the end.
        StateChecker[] nodes = new StateChecker[reader.ReadSByteOrThrow()];
        for (int i = 0; i < nodes.Length; i++)
        {
            StateChecker node = nodes[i] = new StateChecker();
            node.Flag = reader.ReadSByteOrThrow();
            node.Title = reader.ReadStringRaw();
            node.Width = reader.ReadSByteOrThrow();
            node.State = reader.ReadSByteOrThrow();
            node.Depth = reader.ReadInt16BigEndian();
            node.Height = reader.ReadSByteOrThrow();
            node.Description = reader.ReadStringRaw();
            node.Names = new string[reader.ReadSByteOrThrow()];
            for (int j = 0; j < node.Names.Length; j++)
            {
                node.Names[j] = reader.ReadStringRaw();
            }
            node.Records = new BeanTreePanel[reader.ReadSByteOrThrow()];
            for (int j = 0; j < node.Records.Length; j++)
            {
                BeanTreePanel panel = node.Records[j] = new BeanTreePanel();
                // Each panel keeps a link back to its node before RecordAccessor stores it.
                panel.Context = node;
                panel.Rank = reader.ReadInt16BigEndian();
                panel.Offset = reader.ReadSByteOrThrow();
                panel.Anchor = reader.ReadInt64BigEndian();
                panel.Duration = reader.ReadInt32BigEndian();
                panel.Cooldown = reader.ReadInt16BigEndian();
                panel.Spacing = reader.ReadInt16BigEndian();
                panel.Label = reader.ReadStringRaw();
                RecordAccessor.StoreRecord01(panel);
            }
        }
        // The new array replaces the local player's whole tree only after every node and panel was
        // read.
        Player.GetLocal().BeanTree.Nodes = nodes;
    }

    /// <summary>
    /// Once the data tables are saved, their version is saved beside them as the map, skill and
    /// item versions are, and the login goes on as after those when all four now match.
    /// </summary>
    private void HandleDataUpdate()
    {
        SaveStorage.WriteDataDirect("NRdataVersion", new sbyte[] { Level.DataVersion });
        // Clearing IsPaused2 marks the data part done, as the login path does on a data version
        // match.
        LoginScreen.IsPaused2 = false;
        // Unlike the login path, the caches load here without checking IsGameDataLoaded.
        if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerItemVersion == Level.SessionId)
        {
            Level.GetInstance().LoadDataCache();
            Level.GetInstance().LoadMapCache();
            Level.GetInstance().LoadSkillCache();
            Level.GetInstance().LoadItemCache();
            GameClient3.GetInstance().ConfirmClientReady();
        }
    }

    /// <summary>
    /// An item blob from the server is one item block, read and saved like the cached ones.
    /// </summary>
    private void HandleItemUpdate(SignedByteReader reader)
    {
        // The arguments -1 and true set a server blob apart from the cached blocks read at login,
        // which pass their own index and false.
        ReadItemBlock(reader, -1, true);
    }

    private PixelImage CreateImageFromBytes(sbyte[] data)
    {
        // The signed bytes pass through GameClient2.ToBytesWrap256 to get the byte form PixelImage
        // takes.
        return PixelImage.CreateImageFromBytes(GameClient2.ToBytesWrap256(data));
    }

    /// <summary>
    /// Registers one of the map's names, so the pending-object check in LoadMapInfo keeps it.
    /// </summary>
    private void RegisterMapName(string name, string value)
    {
        // The check first keeps a name from being joined to NameRegistry twice.
        if (!AnimationPlayer.IsNameRegistered(name))
        {
            AnimationPlayer.NameRegistry.JoinEntry(name);
        }
    }
}
