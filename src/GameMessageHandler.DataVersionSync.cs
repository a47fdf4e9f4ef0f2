/*
 * Runs the login-time sync of four cached data sets and handles several other server commands.
 * DispatchCommand(Frame) compares the server's data, map, skill and item versions with Level's. It
 * requests any set whose version differs and reloads the others from SaveStorage. Cases 8 and 9
 * store a freshly received map or skill set, and ReadItemBlock stores item blocks. Whichever step
 * finds all four versions equal loads Level's tables and reports ready, with Level's version
 * fields, Level.SkipCachedLoad and LoginScreen's flags shared across these steps. The other
 * methods apply a timed state to a player, build a player record for display and fill a record
 * list.
 */
using System;
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    /// <summary>
    /// Looks for the target first as the local player and then among Level's players; when neither
    /// matches, the rest of the message is left unread.
    /// </summary>
    private void ApplyTimedState(Frame frame)
    {
        try
        {
            int playerId = frame.GetHeaderPair().ReadInt32BigEndian();
            Player player = null;
            bool isMyPlayer = false;
            if (Player.GetMyPlayer().PlayerId == playerId)
            {
                player = Player.GetMyPlayer();
                isMyPlayer = true;
            }
            if (player == null)
            {
                player = Level.FindPlayer(playerId);
            }
            if (player != null)
            {
                // A state byte of 1 turns the timer on; any other value turns it off, and no
                // duration is read.
                player.IsTimedStateOn = frame.GetHeaderPair().GetSByteBeta() == 1;
                if (player.IsTimedStateOn)
                {
                    player.TimedStateElapsed = 0;
                    // The duration arrives in milliseconds and is kept in seconds: 2500 becomes
                    // 2.5.
                    player.TimedStateDuration = (frame.GetHeaderPair().ReadInt32BigEndian() / 1000f);
                    // Only the local player's timer sets the client's closing flag.
                    if (isMyPlayer)
                    {
                        GameState.Client.IsClosing = true;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Reads one command byte and switches on it; an exception is logged with the frame's opcode,
    /// and the finally block rewinds the frame unless case 12 has set it to null.
    /// </summary>
    public void DispatchCommand(Frame frame)
    {
        GameState.SetStatus("", 4);
        try
        {
            sbyte command = frame.GetHeaderAccess().ReadSByteHelper();
            MathTables.LogDetail("Find" + command.ToString());
            switch (command)
            {
                case 18:
                    MenuScreen2.GetInstanceD().Enter();
                    break;
                case 19:
                    GameState.SetStatus("", 1);
                    Player.GetMyPlayer().Reset();
                    break;
                case 20:
                    GameState.IsPendingLogin = true;
                    GameState.ResetScreen();
                    int argument = frame.GetHeaderBox().ReadInt32BigEndian();
                    // The confirm button is built with GameState's instance, 127 and the integer
                    // just read.
                    GameState.Dialog.Show(GameCommandMenu.ConfirmText, new MenuButton(GameCommandMenu.ConfirmLabel, (IValueNotifier)GameState.GetInstance(), 127, argument), TextInputField.ModeText);
                    break;
                case 22:
                    Player.GetAccount().KeyCount = frame.GetHeaderFolder().ObtainSByte();
                    Level.Notices.AddNotice(GameCommandMenu.NoticePrefix + "Add\nkey 11" + Player.GetAccount().KeyCount.ToString(), 1);
                    break;
                case 6:
                    GameState.SetStatus("", 7);
                    GameState.Login.ToggleAccountProtection();
                    // These flags mark loading in progress; the map and skill branches below clear
                    // their own flag once that set is taken from the cache.
                    Level.IsDataLoading = true;
                    Level.IsDataPending = true;
                    LoginScreen.IsAutoFarming = true;
                    LoginScreen.IsPaused2 = false;
                    LoginScreen.IsLoading = true;
                    LoginScreen.IsTrading = true;
                    LoginScreen.isWaiting = false;
                    Level.ServerDataVersion = frame.GetHeaderSequence().GetSByteBeta();
                    Level.ServerMapVersion = frame.GetHeader().PullSByte();
                    Level.ServerSkillVersion = frame.GetHeaderPool().ObtainSByte();
                    Level.ServerSessionId = frame.GetHeaderSnapshot().PullSByte();
                    // This byte is read only to advance the frame past it.
                    frame.GetHeaderFolder().GetSByteBeta();
                    if (GameState.Login.AutoModeOn)
                    {
                        SaveStorage.SaveEncryptedValue(")", string.Empty);
                        SaveStorage.SaveEncryptedTextTo("/", string.Empty);
                    }
                    else
                    {
                        SaveStorage.SaveEncryptedText("read xong data" + GameMenuScreen.CurrentItemIndex.ToString(), string.Empty);
                    }
                    // For the data set, a differing server version requests fresh data, and a
                    // matching version keeps the cached set.
                    if (Level.ServerDataVersion != Level.DataVersion)
                    {
                        Level.SkipCachedLoad = false;
                        GameClient3.GetInstance2().RequestData();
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
                            GameClient3.GetInstance().RequestDataRetry();
                        }
                    }
                    // On a map match, the cached bytes are parsed unless SkipCachedLoad is set; a
                    // failed read sets MapVersion to -1 so it differs from the server version
                    // again, and a retry is requested.
                    if (Level.ServerMapVersion != Level.MapVersion)
                    {
                        Level.SkipCachedLoad = false;
                        GameClient3.GetInstance2().RequestMap();
                    }
                    else
                    {
                        try
                        {
                            if (!Level.SkipCachedLoad)
                            {
                                ResourceLoader mapLoader = new ResourceLoader(SaveStorage.LoadBytesChecked("Password harus sepanjang 6 karakter (huruf)"));
                                this.ReadGameData(mapLoader.Reader);
                            }
                            LoginScreen.IsLoading = false;
                        }
                        catch (Exception)
                        {
                            Level.MapVersion = -1;
                            GameClient3.GetInstance2().RequestMapRetry();
                        }
                    }
                    // Unlike the other branches, a skill mismatch sets SkipCachedLoad to true.
                    if (Level.ServerSkillVersion != Level.SkillVersion)
                    {
                        Level.SkipCachedLoad = true;
                        GameClient3.GetInstance().RequestSkill();
                    }
                    else
                    {
                        try
                        {
                            if (!Level.SkipCachedLoad)
                            {
                                ResourceLoader skillLoader = new ResourceLoader(SaveStorage.LoadBytesChecked("$"));
                                this.ReadSkillData(skillLoader.Reader);
                            }
                            LoginScreen.IsTrading = false;
                        }
                        catch (Exception)
                        {
                            Level.SkillVersion = -1;
                            GameClient3.GetInstance2().RequestSkillRetry();
                        }
                    }
                    // On an item match, the cached blocks are replayed; on failure SessionId
                    // becomes -1 and a retry is requested.
                    if (Level.ServerSessionId != Level.SessionId)
                    {
                        Level.SkipCachedLoad = false;
                        GameClient3.GetInstance2().RequestItems();
                        Debug.Log("Masukkan nomor untuk password pribadi saja");
                    }
                    else
                    {
                        try
                        {
                            // The first cached blob gives the first and last file numbers of the
                            // item blocks.
                            ResourceLoader rangeLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("Xóa map: "));
                            sbyte firstFile = rangeLoader.ReadSByteAlt();
                            sbyte lastFile = rangeLoader.ReadSByteTrail();
                            ResourceLoader commandLoader = new ResourceLoader(SaveStorage.LoadBytesChecked("Không thể tìm thấy đường đi"));
                            // Two cached table blobs go back through the byte-level parser; the
                            // second call passes true, so its bytes are written to storage again
                            // after parsing.
                            this.DispatchCommand(commandLoader.Reader, 0, false);
                            ResourceLoader statusLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("[STATUS: OFF]"));
                            this.DispatchCommand(statusLoader.Reader, 0, true);
                            // The range is inclusive: first 1 and last 3 replay three blocks, and
                            // first greater than last replays none.
                            for (int fileIndex = firstFile; fileIndex <= lastFile; fileIndex++)
                            {
                                ResourceLoader itemLoader = new ResourceLoader(SaveStorage.LoadBytesPlain("error send message! " + fileIndex.ToString()));
                                this.ReadItemBlock(itemLoader.Reader, 2, false);
                            }
                            ResourceLoader totalLoader = new ResourceLoader(SaveStorage.LoadBytesSafely(" "));
                            // The type passed here is replaced inside ReadItemBlock by the byte it
                            // reads.
                            this.ReadItemBlock(totalLoader.Reader, -43, false);
                            LoginScreen.isWaiting = true;
                        }
                        catch (Exception)
                        {
                            Debug.Log("Đã Tắt Auto Train!");
                            Level.SessionId = -1;
                            GameClient3.GetInstance2().RequestItemsRetry();
                        }
                    }
                    // Only when all four versions match in this pass are the tables loaded, unless
                    // SkipCachedLoad is set, and the server told the client is ready; otherwise
                    // that happens when the requested set arrives in case 8, case 9 or
                    // ReadItemBlock.
                    if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion
                        && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerSessionId == Level.SessionId)
                    {
                        if (!Level.SkipCachedLoad)
                        {
                            Level.GetInstance().LoadData();
                            Level.GetInstance().LoadMap();
                            Level.GetInstance().LoadSkills();
                            Level.GetInstance().LoadItems();
                        }
                        GameClient3.GetInstance2().SendClientReady();
                    }
                    // The exp table follows the sync bytes, so it is read whatever the versions
                    // are; a negative count makes the allocation throw into the outer catch.
                    sbyte expCount = frame.GetHeaderSequence().GetSByteBeta();
                    MathTables.LogTrace("[ " + expCount.ToString());
                    Level.ExpTable = new long[expCount];
                    for (int expIndex = 0; expIndex < Level.ExpTable.Length; expIndex++)
                    {
                        Level.ExpTable[expIndex] = frame.GetHeaderAccess().ReadMaskedLongEight();
                    }
                    break;
                // Parses the received map data, resets the reader, and stores the raw bytes
                // together with MapVersion as it stands after parsing; it then runs the same
                // four-way check as the end of case 6.
                case 8:
                    {
                        MathTables.LogDetail("Server Shuriken" + frame.GetHeaderTarget().RemainingCount().ToString() + ".png");
                        frame.GetHeaderFolder().TagMark(72);
                        this.ReadGameData(frame.GetHeader());
                        frame.GetHeaderPair().ResetPosition();
                        sbyte[] mapData = new sbyte[frame.GetHeaderContainer().RemainingBytes()];
                        frame.GetHeaderPair().FillSBytesBounded(ref mapData);
                        SaveStorage.WriteDataDirect("Auto cờ né súc vật: ", mapData);
                        SaveStorage.WriteDataWithRetry("h", new sbyte[] { Level.MapVersion });
                        LoginScreen.IsLoading = true;
                        if (Level.ServerDataVersion != Level.DataVersion || Level.ServerMapVersion != Level.MapVersion
                            || Level.ServerSkillVersion != Level.SkillVersion || Level.ServerSessionId != Level.SessionId)
                        {
                            break;
                        }
                        Level.GetInstance().LoadData();
                        Level.GetInstance().LoadMap();
                        Level.GetInstance().ReloadSkills();
                        Level.GetInstance().LoadItems();
                        GameClient3.GetInstance2().SendClientReady();
                    }
                    break;
                // Does the same for skill data, storing SkillVersion after parsing and clearing
                // the trading flag.
                case 9:
                    {
                        MathTables.LogTrace("vci" + frame.GetHeaderSet().RemainingOffset().ToString() + "Ẩn tất cả\nngười chơi\ntrong Map: ");
                        frame.GetHeaderSnapshot().MarkAt(107);
                        this.ReadSkillData(frame.GetHeaderPool());
                        frame.GetHeader().ReturnToMark();
                        sbyte[] skillData = new sbyte[frame.GetHeaderPool().RemainingCount()];
                        frame.GetHeaderHolder().FillSBytesChecked(ref skillData);
                        SaveStorage.WriteDataOnThread("Senzu Bean habis. Datang kembali untuk mengambil lagi", skillData);
                        SaveStorage.WriteDataWithRetry("SA75x1", new sbyte[] { Level.SkillVersion });
                        LoginScreen.IsTrading = false;
                        if (Level.ServerDataVersion != Level.DataVersion || Level.ServerMapVersion != Level.MapVersion
                            || Level.ServerSkillVersion != Level.SkillVersion || Level.ServerSessionId != Level.SessionId)
                        {
                            break;
                        }
                        Level.GetInstance().LoadData();
                        Level.GetInstance().LoadMap();
                        Level.GetInstance().ReloadSkills();
                        Level.GetInstance().LoadItems();
                        GameClient3.GetInstance().SendClientReady();
                    }
                    break;
                case 10:
                    MathTables.LogVerbose("AutoPeanPercentHP" + frame.GetHeaderPair().UnreadCount() + "]");
                    HandleItemUpdate(frame.GetHeaderProxy());
                    break;
                // The old tile arrays are dropped and memory is released before the new map is
                // allocated.
                case 12:
                    {
                        try
                        {
                            Player.IsFullLayout = false;
                            MathTables.LogNotice(": ");
                            GameState.IsPendingLogin = false;
                            TileMapRenderer.TileIds = null;
                            TileMapRenderer.TileFlags = null;
                            GameHelper.ReleaseMemory();
                            GameState.SetStatus("", 8);
                            TileMapRenderer.MapWidth = frame.GetHeaderAlias().PullSByte();
                            TileMapRenderer.MapHeight = frame.GetHeaderLedger().PullSByteThree();
                            // The tile count is width times height: 20 by 15 gives 300 ids, each
                            // read as one byte.
                            TileMapRenderer.TileIds = new int[TileMapRenderer.MapWidth * TileMapRenderer.MapHeight];
                            MathTables.LogNotice("You don't have enough gem to chat on world channel"
                                + (TileMapRenderer.MapWidth * TileMapRenderer.MapHeight).ToString());
                            for (int tileIndex = 0; tileIndex < TileMapRenderer.TileIds.Length; tileIndex++)
                            {
                                int tileId = frame.GetHeaderHandle().ObtainSByte();
                                // Each byte is widened to 0–255: -3 becomes 253.
                                if (tileId < 0)
                                {
                                    tileId += 256;
                                }
                                TileMapRenderer.TileIds[tileIndex] = (ushort)tileId;
                            }
                            TileMapRenderer.TileFlags = new int[TileMapRenderer.TileIds.Length];
                            // The rest of the map info is read from PendingPacket, not from the
                            // frame that carried the tiles.
                            frame = PendingPacket;
                            LoadMapInfo(frame);
                            // The trailing menu byte is optional; when it can't be read,
                            // IsMenuOpen keeps its previous value.
                            try
                            {
                                TileMapRenderer.IsMenuOpen = (frame.GetHeaderSnapshot().PullSByte() != 0 ? 1 : 0) != 0;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception ex)
                        {
                            Debug.LogError("SEND MSG: " + ex.ToString());
                        }
                        // frame points at PendingPacket here; setting it to null afterwards keeps
                        // the finally block from rewinding the released packet.
                        frame.Prepare();
                        PendingPacket.Release();
                        PendingPacket = null;
                        frame = null;
                    }
                    break;
                case 14:
                    GameState.ShowMessage("ID=  ", 2);
                    break;
                case 11:
                    GameState.ShowAlert("Exhausted", 0);
                    break;
                case -45:
                    Level.ServerFlag = frame.GetHeaderContainer().ReadSByteHelper();
                    MathTables.LogTrace("Auto thu đậu: Tắt" + Level.ServerFlag.ToString());
                    break;
                // Dialogs and Level state are cleared before the server's notice is shown.
                case -106:
                    GameState.CloseDialogs();
                    Level.GetInstance().ClearState();
                    Level.Notices.ShowNotice(frame.GetHeaderHandle().ReadStringDirectLatin(), 1);
                    break;
            }
        }
        catch (Exception)
        {
            SharedStateSyncer.SyncSharedSlot066("Sử dụng\nđể\ngiao dịch" + frame.Opcode.ToString());
        }
        finally
        {
            frame?.Rewind();
        }
    }

    /// <summary>
    /// Parses one item-table block: a session byte, then a type byte that replaces the type
    /// argument, so the data picks the case. With save set, each case writes its bytes back under a
    /// key built from its type.
    /// </summary>
    public void ReadItemBlock(SignedByteReader reader, sbyte type, bool save)
    {
        try
        {
            // Sets the mark that each save branch rolls back to before copying.
            reader.SetMark(100000);
            Level.SessionId = reader.GetSByteBeta();
            type = reader.GetSByteBeta();
            switch (type)
            {
                case 0:
                    {
                        // Option templates take their array index as id.
                        Level.GetInstance().OptionTemplates = new TextRecord[reader.ReadByteOffsetWrap()];
                        for (int i = 0; i < Level.GetInstance().OptionTemplates.Length; i++)
                        {
                            Level.GetInstance().OptionTemplates[i] = new TextRecord();
                            Level.GetInstance().OptionTemplates[i].Id = i;
                            Level.GetInstance().OptionTemplates[i].Text = reader.ReadPlainString();
                            Level.GetInstance().OptionTemplates[i].Code = reader.GetSByteBeta();
                        }
                        if (save)
                        {
                            reader.RollBackToMark();
                            sbyte[] data = new sbyte[reader.RemainingTotal()];
                            reader.FillSBytesFromZero(ref data);
                            SaveStorage.WriteDataDirect("NRitem0", data);
                        }
                        break;
                    }
                case 1:
                    {
                        EntityAccessor.Current.Clear();
                        // Ids are positions 0 to count-1, and entries go through UpdateEntity
                        // after the set is cleared.
                        for (int count = reader.ReadInt16BigEndian(), i = 0; i < count; i++)
                        {
                            EntityAccessor.UpdateEntity(new ItemInfo2((short)i, reader.GetSByteBeta(), reader.GetSByteBeta(), reader.ReadPlainString(), reader.ReadPlainString(), reader.GetSByteBeta(),
                                reader.ReadInt32BigEndian(), reader.ReadInt16BigEndian(), reader.ReadInt16BigEndian(), reader.IsNextPositive()));
                        }
                        if (save)
                        {
                            reader.RollBackToMark();
                            sbyte[] data = new sbyte[reader.RemainingTotal()];
                            reader.FillSBytesFromZero(ref data);
                            SaveStorage.WriteDataDirect("NRitem1", data);
                        }
                        break;
                    }
                case 2:
                    {
                        sbyte fileIndex = 0;
                        short start = reader.ReadInt16BigEndian();
                        // Fills ids from start up to end, with end excluded; a failed entry is
                        // skipped without stopping the range.
                        for (int end = reader.ReadInt16BigEndian(), id = start; id < end; id++)
                        {
                            sbyte kindValue = reader.GetSByteBeta();
                            sbyte genderValue = reader.GetSByteBeta();
                            string itemName = reader.ReadPlainString();
                            string itemDescription = reader.ReadPlainString();
                            sbyte levelValue = reader.GetSByteBeta();
                            int amountValue = reader.ReadInt32BigEndian();
                            short iconValue = reader.ReadInt16BigEndian();
                            short partValue = reader.ReadInt16BigEndian();
                            bool flagValue = reader.IsNextPositive();
                            try
                            {
                                EntityAccessor.UpdateEntity(new ItemInfo2((short)id, kindValue, genderValue, itemName, itemDescription, levelValue, amountValue, iconValue, partValue, flagValue));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The trailing byte names the file the block is stored under, so each
                        // block is saved as its own numbered entry.
                        fileIndex = reader.GetSByteBeta();
                        if (save)
                        {
                            reader.RollBackToMark();
                            sbyte[] data = new sbyte[reader.RemainingTotal()];
                            reader.FillSBytesFromZero(ref data);
                            SaveStorage.WriteDataDirect("NRitem" + fileIndex.ToString(), data);
                            // Saving a block also records the session byte as the item version and
                            // clears LoginScreen.isWaiting.
                            sbyte[] versionData = new sbyte[] { Level.SessionId };
                            Debug.Log("save item version " + Level.SessionId.ToString());
                            SaveStorage.WriteDataDirect("NRitemVersion", versionData);
                            LoginScreen.isWaiting = false;
                            // When this block completes the four-way match, the tables load and
                            // the item load is confirmed; cached replays pass save as false and
                            // never reach this.
                            if (Level.ServerDataVersion == Level.DataVersion && Level.ServerMapVersion == Level.MapVersion
                                && Level.ServerSkillVersion == Level.SkillVersion && Level.ServerSessionId == Level.SessionId)
                            {
                                Level.GetInstance().LoadData();
                                Level.GetInstance().LoadMap();
                                Level.GetInstance().LoadSkills();
                                Level.GetInstance().LoadItems();
                                GameClient3.GetInstance().ConfirmItemsLoaded();
                            }
                        }
                        break;
                    }
                case 99:
                    // Stores two bytes read here as the item total.
                    SaveStorage.WriteDataDirect("NRtotal", new sbyte[] { reader.GetSByteBeta(), reader.GetSByteBeta() });
                    break;
                case 100:
                    Player.ItemTable = ReadJaggedIntArray(reader);
                    if (save)
                    {
                        reader.RollBackToMark();
                        sbyte[] data = new sbyte[reader.RemainingTotal()];
                        reader.FillSBytesFromZero(ref data);
                        SaveStorage.WriteDataDirect("NRitem100", data);
                    }
                    break;
            }
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Builds a PlayerRecord from the frame and passes it with the index to
    /// PlayerRecord.ReconcilePlayerPass20; Level.ShowRecordInfo is set along the way, and the
    /// screen check at the end settles it.
    /// </summary>
    public void ReplyWithRecord(Frame frame, int index)
    {
        try
        {
            PlayerRecord record = new PlayerRecord();
            sbyte kind = (sbyte)(record.Mode = frame.GetHeaderKind().PullSByte());
            record.Id = frame.GetHeaderBundle().ReadIntMasked162();
            record.Rank = frame.GetHeaderRegister().ReadMaskedInt();
            record.Name = frame.GetHeaderCarrier().ReadStringWideBlock();
            record.Tier = frame.GetHeaderCursor().ObtainSByte();
            // The stored value is 171 less than the one read: 1000 becomes 829.
            record.LastTick = frame.GetHeaderTarget().ReadMaskedInt() + -171;
            bool isOpen = true;
            Level.ShowRecordInfo = true;
            switch (kind)
            {
                case 0:
                    string text = frame.GetHeaderHandle().ReadStringDirectLatin();
                    Level.ShowRecordInfo = true;
                    // Text wider than DefaultWidth + 23 is split into lines of DefaultWidth - 40;
                    // with a width of 200, text over 223 wide is split at 177.
                    if (TextRenderer.Default.MeasureWidth(text) > BeanSession.DefaultWidth + 23)
                    {
                        record.Labels = TextRenderer.Default.SplitLines(text, BeanSession.DefaultWidth - 40);
                    }
                    else
                    {
                        record.Labels = new string[1] { text };
                    }
                    record.Faction = frame.GetHeaderWrapper().GetSByteBeta();
                    break;
                case 1:
                    record.Current = frame.GetHeaderOwner().RetrieveSByte();
                    record.MaxCount = frame.GetHeaderSnapshot().ObtainSByte();
                    // A zero byte marks the record open and hides the info panel.
                    isOpen = frame.GetHeaderSource().GetSByteBeta() == 0;
                    if (isOpen)
                    {
                        Level.ShowRecordInfo = false;
                    }
                    // For a record whose Rank is not the local player's id, an invite note appears
                    // only while Current is below MaxCount, and a full record gets no notes.
                    if (record.Rank != Player.GetMyPlayer().PlayerId)
                    {
                        if (record.Current < record.MaxCount)
                        {
                            record.Notes = new string[1] { GameCommandMenu.InviteLabel };
                        }
                        else
                        {
                            record.Notes = null;
                        }
                    }
                    if (GameState.Client.ActivePopup != null)
                    {
                        GameState.Client.ReplaceLastLog(record.Current, record.MaxCount);
                    }
                    break;
                case 2:
                    // Accept and decline notes are offered only when the local player's tier is 0.
                    if (Player.GetMyPlayer().Tier == 0)
                    {
                        Level.ShowRecordInfo = true;
                        record.Notes = new string[] { GameCommandMenu.AcceptLabel, GameCommandMenu.DeclineLabel };
                    }
                    break;
            }
            // This check overrides every earlier setting: away from the level screen the info is
            // hidden, and on it the client's active state, mode 0 and selection 2 force it shown.
            if ((object)GameState.CurrentScreen != (object)Level.Instance)
            {
                Level.ShowRecordInfo = false;
            }
            else if (GameState.Client.IsActive && GameState.Client.Mode == 0 && GameState.Client.SelectedIndex2 == 2)
            {
                Level.ShowRecordInfo = true;
            }
            PlayerRecord.ReconcilePlayerPass20(record, index, isOpen);
        }
        catch (Exception)
        {
            SharedStateSyncer.SyncSharedSlot102("Kill boss" + frame.Opcode.ToString());
        }
    }

    /// <summary>
    /// The list is cleared first, so a count of 0 or below leaves it empty; there is no catch, so a
    /// failed read leaves it partly filled and the exception reaches the caller.
    /// </summary>
    public void ReadRecordList(Frame frame)
    {
        sbyte count = frame.GetHeaderPair().GetSByteBeta();
        BeanSession.BlankLabel.RemoveAllElements();
        for (int i = 0; i < count; i++)
        {
            DataRecord record = new DataRecord();
            record.Level = frame.GetHeaderPair().ReadInt16BigEndian();
            record.Label = frame.GetHeaderPair().ReadPlainString();
            BeanSession.BlankLabel.AddElement(record);
        }
    }

    /// <summary>
    /// Only command 0 is forwarded to HandleBattleAction, with that byte; any other byte is
    /// consumed and ignored.
    /// </summary>
    public void HandleOptionalRead(Frame frame)
    {
        try
        {
            sbyte command = frame.GetHeaderPair().GetSByteBeta();
            if (command == 0)
            {
                this.HandleBattleAction(frame, command);
            }
        }
        catch (Exception)
        {
        }
    }
}
