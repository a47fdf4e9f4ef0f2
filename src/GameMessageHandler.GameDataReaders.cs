/*
 * Reads server-sent tables and frames into static game state, and handles skill, battle, trade,
 * save-image, confirmation and scene-load messages. Each reader consumes its stream in a fixed
 * field order, so every read depends on the ones before it having taken the right number of bytes.
 * The frame handlers mostly catch and drop their own exceptions, so a short or malformed frame
 * stops processing partway and leaves whatever was already assigned in place. State is shared
 * through static holders such as Level, Player, TileMapRenderer and AssetRegistry. The three
 * widget setters each write IsLocalSession and then call one GameHelper flag method.
 */
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    /// <summary>
    /// Reads a big-endian short row count, then for each row a signed-byte length followed by that
    /// many big-endian shorts. For example, count 2, then row lengths 1 (value 7) and 0, yields
    /// {{7},{}}. A negative count or length makes the allocation throw, and the catch returns what
    /// exists at that point.
    /// </summary>
    private int[][] ReadJaggedIntArray(SignedByteReader reader)
    {
        int[][] array = new int[1][] { new int[] { 542, 543 } };
        try
        {
            array = new int[reader.ReadInt16BigEndian()][];
            for (int i = 0; i < array.Length; i++)
            {
                int length = reader.GetSByteBeta();
                array[i] = new int[length];
                for (int j = 0; j < length; j++)
                {
                    array[i][j] = reader.ReadInt16BigEndian();
                }
            }

            return array;
        }
        catch (System.Exception)
        {
            return array;
        }
    }

    /// <summary>
    /// Stores the flag in IsLocalSession and calls GameHelper.EnableSeventhFlag. SetSelected and
    /// SetEnabled differ only in which GameHelper method they call.
    /// </summary>
    public void SetVisible(bool visible)
    {

        IsLocalSession = visible;

        GameHelper.EnableSeventhFlag();
    }

    /// <summary>
    /// Replaces whole static tables in a fixed stream order: data version, menu strings, the motion
    /// table, then the monster table. There is no catch here, so a read failure goes to the caller
    /// and leaves earlier tables already replaced.
    /// </summary>
    public void ReadGameData(SignedByteReader reader)
    {
        Level.GameDataVersion = reader.GetSByteBeta();
        // This count comes from ReadByteOffsetWrap, while the later counts use GetSByteBeta. A
        // negative count from either one makes the array allocation throw.
        TileMapRenderer.MenuItems = new string[reader.ReadByteOffsetWrap()];
        for (int i = 0; i < TileMapRenderer.MenuItems.Length; i++)
        {
            TileMapRenderer.MenuItems[i] = reader.ReadPlainString();
        }

        AnimatedSprite.ActionTable = new MotionData[reader.GetSByteBeta()];
        for (sbyte j = 0; j < AnimatedSprite.ActionTable.Length; j++)
        {
            AnimatedSprite.ActionTable[j] = new MotionData();
            // Kind stores the entry's position in the table, not a value read from the stream.
            AnimatedSprite.ActionTable[j].Kind = j;
            AnimatedSprite.ActionTable[j].SpriteName = reader.ReadPlainString();
            // The stream order is first, third, then second part index, so these three reads must
            // stay in this order.
            AnimatedSprite.ActionTable[j].FirstPartIndex = reader.ReadInt16BigEndian();
            AnimatedSprite.ActionTable[j].ThirdPartIndex = reader.ReadInt16BigEndian();
            AnimatedSprite.ActionTable[j].SecondPartIndex = reader.ReadInt16BigEndian();
            // LayoutTable is jagged. Each row has its own signed-byte count followed by that many
            // strings.
            AnimatedSprite.ActionTable[j].LayoutTable = new string[reader.GetSByteBeta()][];
            for (int k = 0; k < AnimatedSprite.ActionTable[j].LayoutTable.Length; k++)
            {
                AnimatedSprite.ActionTable[j].LayoutTable[k] = new string[reader.GetSByteBeta()];
                for (int l = 0; l < AnimatedSprite.ActionTable[j].LayoutTable[k].Length; l++)
                {
                    AnimatedSprite.ActionTable[j].LayoutTable[k][l] = reader.ReadPlainString();
                }
            }
        }

        Monster.MonsterTable = new ItemRecord[reader.GetSByteBeta()];
        for (sbyte m = 0; m < Monster.MonsterTable.Length; m++)
        {
            Monster.MonsterTable[m] = new ItemRecord();
            // Tier is set to the entry's position in the table. Flags through Category follow in
            // stream order.
            Monster.MonsterTable[m].Tier = m;
            Monster.MonsterTable[m].Flags = reader.GetSByteBeta();
            Monster.MonsterTable[m].Label = reader.ReadPlainString();
            // Price is the only 32-bit field in each monster entry. The other numeric fields take
            // one signed byte each.
            Monster.MonsterTable[m].Price = reader.ReadInt32BigEndian();
            Monster.MonsterTable[m].Slot = reader.GetSByteBeta();
            Monster.MonsterTable[m].Stack = reader.GetSByteBeta();
            Monster.MonsterTable[m].Category = reader.GetSByteBeta();
        }
    }

    /// <summary>
    /// Reads a path string and an index byte, then the payload bytes. It passes the bytes through
    /// ReverseSbyteRange, decodes them into an image, and stores both the image and the bytes under
    /// the same path and index. Any exception is swallowed, so storage stops at the failing step.
    /// </summary>
    private void ReceiveSaveData(Frame frame)
    {
        try
        {
            string path = frame.GetHeaderBox().ReadLengthStringA();
            sbyte index = frame.GetHeaderStore().RetrieveSByte();
            sbyte[] rawData = null;
            rawData = TextTimeHelpers.ReadPacketBytesF(frame);
            // This must run before CreateImageFromBytes, because the image is decoded from the
            // buffer this call has processed.
            PacketDispatcher.ReverseSbyteRange(rawData);
            PixelImage texture = CreateImageFromBytes(rawData);
            AssetRegistry.StoreImage(path, texture, index);
            if (rawData != null)
            {
                // The raw bytes are kept alongside the decoded image under the same path and index
                // key.
                AssetRegistry.StoreImageData(path, index, rawData);
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Always consumes the version byte. The six resource blocks are read and written only when
    /// saveToStorage is true; otherwise they stay unread in the stream.
    /// </summary>
    private void ReadNetworkResources(SignedByteReader reader, bool saveToStorage)
    {
        Level.ResourceVersion = reader.GetSByteBeta();
        if (saveToStorage)
        {
            // The six blocks come in a fixed order (dart, arrow, effect, image, part, skill), and
            // each block goes to the key at its position.
            SaveStorage.WriteDataDirect("NR_dart", TextTimeHelpers.ReadBytesOrLogF(reader));
            SaveStorage.WriteDataDirect("NR_arrow", TextTimeHelpers.ReadBytesOrLogF(reader));
            SaveStorage.WriteDataDirect("NR_effect", TextTimeHelpers.ReadBytesOrLogF(reader));
            SaveStorage.WriteDataDirect("NR_image", TextTimeHelpers.ReadBytesOrLogF(reader));
            SaveStorage.WriteDataDirect("NR_part", TextTimeHelpers.ReadBytesOrLogF(reader));
            SaveStorage.WriteDataDirect("NR_skill", TextTimeHelpers.ReadBytesOrLogF(reader));
            // NRdata is deleted only after all six writes have run.
            SaveStorage.DeleteFileByName("NRdata");
        }
    }

    /// <summary>
    /// A single static instance shared by every handler of this class.
    /// </summary>
    public static CacheStore DataSender = new CacheStore();

    /// <summary>
    /// Reads a rank short, then an optional type byte. The type picks one of three updates to beans
    /// matching that rank or id. Unknown types do nothing, and any outer failure is swallowed.
    /// </summary>
    public void HandleSkillUpdate(Frame frame)
    {
        try
        {
            short rank = frame.GetHeaderPair().ReadInt16BigEndian();
            // If the frame has no type byte, the inner catch leaves -1, which selects the
            // full-record replacement branch below.
            sbyte type = -1;
            try
            {
                type = frame.GetHeaderPair().ReadSByteOrThrow();
            }
            catch (System.Exception)
            {
            }

            switch (type)
            {
                case 0:
                    {
                        short percent = frame.GetHeaderPair().ReadInt16BigEndian();
                        // Only the first bean with the matching Rank gets the new percent.
                        for (int k = 0; k < Player.GetLocalPlayer().Beans.Size(); k++)
                        {
                            BeanTreePanel panel = (BeanTreePanel)Player.GetLocalPlayer().Beans.ElementAt(k);
                            if (panel.Rank == rank)
                            {
                                panel.Percent = percent;
                                break;
                            }
                        }
                        break;
                    }
                case 1:
                    {
                        sbyte skillLevel = frame.GetHeaderPair().GetSByteBeta();
                        for (int l = 0; l < Player.GetLocalPlayer().Beans.Size(); l++)
                        {
                            BeanTreePanel panel = (BeanTreePanel)Player.GetLocalPlayer().Beans.ElementAt(l);
                            if (panel.Rank == rank)
                            {
                                // Clears 20 asset keys for this bean and level. For example, id 5
                                // and level 3 clear Skills_5_3_0 through Skills_5_3_19.
                                for (int slot = 0; slot < 20; slot++)
                                {
                                    AssetRegistry.SetAsset("Skills_" + panel.Context.Id + "_" + skillLevel + "_" + slot, AssetRegistry.EmptyAsset);
                                }
                                break;
                            }
                        }
                        break;
                    }
                case -1:
                    {
                        // Fetches the updated record by rank and swaps it into every holder whose
                        // bean has the same Context.Id: Beans, StoredBeans, EquippedBeans,
                        // SelectedBeans and ActiveBean. Each collection replaces only its first
                        // match.
                        BeanTreePanel updated = RecordAccessor.FetchRecord33(rank);
                        for (int m = 0; m < Player.GetLocalPlayer().Beans.Size(); m++)
                        {
                            if (((BeanTreePanel)Player.GetLocalPlayer().Beans.ElementAt(m)).Context.Id == updated.Context.Id)
                            {
                                Player.GetLocalPlayer().Beans.SetElementAt(m, updated);
                                break;
                            }
                        }

                        for (int n = 0; n < Player.GetLocalPlayer().StoredBeans.Size(); n++)
                        {
                            if (((BeanTreePanel)Player.GetLocalPlayer().StoredBeans.ElementAt(n)).Context.Id == updated.Context.Id)
                            {
                                Player.GetLocalPlayer().StoredBeans.SetElementAt(n, updated);
                                break;
                            }
                        }

                        for (int equipIndex = 0; equipIndex < Level.EquippedBeans.Length; equipIndex++)
                        {
                            // Empty equip slots are skipped so the Id comparison never touches a
                            // null entry.
                            if (Level.EquippedBeans[equipIndex] != null && Level.EquippedBeans[equipIndex].Context.Id == updated.Context.Id)
                            {
                                Level.EquippedBeans[equipIndex] = updated;
                                break;
                            }
                        }

                        for (int selectIndex = 0; selectIndex < Level.SelectedBeans.Length; selectIndex++)
                        {
                            if (Level.SelectedBeans[selectIndex] != null && Level.SelectedBeans[selectIndex].Context.Id == updated.Context.Id)
                            {
                                Level.SelectedBeans[selectIndex] = updated;
                                break;
                            }
                        }

                        if (Player.GetLocalPlayer().ActiveBean.Context.Id == updated.Context.Id)
                        {
                            Player.GetLocalPlayer().ActiveBean = updated;
                        }

                        // The message is the upgraded text, then the bean name, then the level
                        // text, then the record's Offset.
                        Level.InfoBox.ShowMessage(GameCommandMenu.BeanUpgradedText + updated.Context.Name + GameCommandMenu.BeanLevelText + updated.Offset, 0);
                        break;
                    }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Same as SetVisible, but it calls EnableFifthFlag.
    /// </summary>
    public void SetSelected(bool selected)
    {

        IsLocalSession = selected;

        GameHelper.EnableFifthFlag();
    }

    /// <summary>
    /// Builds a PlayerRecord from header fields read in a fixed order, then fills mode-specific
    /// fields. It decides ShowChatAlert and passes the record, source and detail flag to
    /// ReconcilePlayerPass21. On failure it logs a newline and the frame opcode.
    /// </summary>
    public void HandleBattleResult(Frame frame, int source)
    {
        try
        {
            PlayerRecord record = new PlayerRecord();
            // The mode is stored in the record and also cast to sbyte to drive the switch.
            sbyte type = (sbyte)(record.Mode = frame.GetHeaderBody().PullSByteThree());
            record.Id = frame.GetHeaderAccess().ReadMaskedInt();
            record.Rank = frame.GetHeaderPair().ReadMaskedInt();
            record.Name = frame.GetHeaderFolder().ReadPlainString();
            record.Tier = frame.GetHeaderLedger().RetrieveSByte();
            // A constant 76 is added to the value read for LastTick.
            record.LastTick = frame.GetHeaderSnapshot().ReadInt32BigEndian() + 76;
            bool detail = false;
            // The alert starts as true here. The screen checks after the switch can still clear
            // it.
            Level.ShowChatAlert = true;
            switch (type)
            {
                case 0:
                    {
                        string text = frame.GetHeaderOwner().ReadLengthStringA();
                        Level.ShowChatAlert = true;
                        if (TextRenderer.Default.MeasureWidth(text) > BeanSession.DefaultWidth - 28)
                        {
                            record.Labels = TextRenderer.Default.SplitLines(text, BeanSession.DefaultWidth - 64);
                        }
                        else
                        {
                            record.Labels = new string[1] { text };
                        }

                        record.Faction = frame.GetHeaderHolder().PullSByteThree();
                        break;
                    }
                case 1:
                    record.Current = frame.GetHeaderSnapshot().GetSByteBeta();
                    record.MaxCount = frame.GetHeader().PullSByteThree();
                    // detail is true only when this byte is 0. It is passed on to
                    // ReconcilePlayerPass21.
                    detail = frame.GetHeaderSource().PullSByte() == 0;
                    if (detail)
                    {
                        Level.ShowChatAlert = true;
                    }

                    // Notes are set only for records that are not the main player's own character.
                    // For example, Current 2 of MaxCount 4 gives the waiting text, and 4 of 4
                    // clears the notes.
                    if (record.Rank != Player.GetMainPlayer().CharacterId)
                    {
                        if (record.Current < record.MaxCount)
                        {
                            record.Notes = new string[1] { GameCommandMenu.WaitingText };
                        }
                        else
                        {
                            record.Notes = null;
                        }
                    }

                    // The popup's last log line is refreshed only while a popup is open.
                    if (GameState.Client.ActivePopup != null)
                    {
                        GameState.Client.ReplaceLastLog(record.Current, record.MaxCount);
                    }

                    break;
                case 2:
                    if (Player.GetMainPlayer().Tier == 0)
                    {
                        Level.ShowChatAlert = true;
                        // The three-entry notes array leaves its first slot null, followed by the
                        // join and decline texts. It is set only when the main player's Tier is 0.
                        record.Notes = new string[3] { null, GameCommandMenu.JoinText, GameCommandMenu.DeclineText };
                    }

                    break;
            }

            // The alert is suppressed when the level is not the current screen, or when the client
            // is active in mode 0 with SelectedIndex2 equal to 7.
            if (GameState.CurrentScreen != Level.Instance)
            {
                Level.ShowChatAlert = false;
            }
            else if (GameState.Client.IsActive && GameState.Client.Mode == 0 && GameState.Client.SelectedIndex2 == 7)
            {
                Level.ShowChatAlert = false;
            }

            PlayerRecord.ReconcilePlayerPass21(record, source, detail);
        }
        catch (System.Exception)
        {
            // Only the opcode is logged. The partly filled record is discarded.
            SharedStateSyncer.SyncSharedSlot015("\n" + frame.Opcode);
        }
    }

    /// <summary>
    /// All fields come from GetHeaderPair. Subtype 0 creates CurrentTrade, subtypes 1, 4 and 5
    /// update it only when it exists, and subtype 2 clears it and shows a result. Any other subtype
    /// is ignored.
    /// </summary>
    private void HandleBattleAction(Frame frame, int identifier)
    {
        try
        {
            sbyte type = frame.GetHeaderPair().GetSByteBeta();
            switch (type)
            {
                case 0:
                    {
                        short itemId = frame.GetHeaderPair().ReadInt16BigEndian();
                        string itemName = frame.GetHeaderPair().ReadPlainString();
                        string description = frame.GetHeaderPair().ReadPlainString();
                        int price = frame.GetHeaderPair().ReadInt32BigEndian();
                        short quantity = frame.GetHeaderPair().ReadInt16BigEndian();
                        int version = frame.GetHeaderPair().GetSByteBeta();
                        Level.CurrentTrade = new ItemRecord2(identifier, itemId, itemName, description, price, quantity);
                        // The version is read as a signed byte but stored as an int.
                        Level.CurrentTrade.Version = version;
                        // A new trade starts with level and rank 0 for this identifier.
                        Level.CurrentTrade.SetIdentityLevelRank74(identifier, 0, 0);
                        break;
                    }
                case 1:
                    {
                        int offset = frame.GetHeaderPair().ReadInt32BigEndian();
                        int gap = frame.GetHeaderPair().ReadInt32BigEndian();
                        if (Level.CurrentTrade != null)
                        {
                            Level.CurrentTrade.SetIdentityOffsetGap07(identifier, offset, gap);
                        }
                        break;
                    }
                case 2:
                    {
                        sbyte result = frame.GetHeaderPair().GetSByteBeta();
                        short resultType = 0;
                        short resultIcon = -1;
                        // Result 1 maps to type 1, result 2 maps to type 2, and any other value
                        // leaves type 0.
                        switch (result)
                        {
                            case 1:
                                resultType = 1;
                                resultIcon = 3;
                                break;
                            case 2:
                                resultType = 2;
                                break;
                        }

                        resultIcon = -1;
                        // The trade is cleared before the result is shown, so later subtype 1, 4
                        // or 5 frames are ignored until a new subtype 0 arrives.
                        Level.CurrentTrade = null;
                        Level.ShowResult(resultType, resultIcon, 0, GameState.CenterX, GameState.CenterY, 0, 0, -1, null);
                        break;
                    }
                case 5:
                    {
                        short weight = frame.GetHeaderPair().ReadInt16BigEndian();
                        if (Level.CurrentTrade != null)
                        {
                            Level.CurrentTrade.SetIdentityWeight112(identifier, weight);
                        }
                        break;
                    }
                case 4:
                    {
                        int level = frame.GetHeaderPair().GetSByteBeta();
                        int rank = frame.GetHeaderPair().GetSByteBeta();
                        if (Level.CurrentTrade != null)
                        {
                            Level.CurrentTrade.SetIdentityLevelRank74(identifier, level, rank);
                        }
                        break;
                    }
            }
        }
        catch (System.Exception)
        {
        }
    }

    /// <summary>
    /// Sets the session id, clears the current entity store, and rebuilds the text table. It then
    /// reads a big-endian short count of entity entries and registers each one with EntityAccessor.
    /// </summary>
    private void ReadInventoryData(SignedByteReader reader)
    {
        Level.SessionId = reader.GetSByteBeta();
        EntityAccessor.Current.Clear();
        Level.GetInstance().TextTable = new TextRecord[reader.ReadByteOffsetWrap()];
        for (int i = 0; i < Level.GetInstance().TextTable.Length; i++)
        {
            Level.GetInstance().TextTable[i] = new TextRecord();
            // Id is the entry's table position. Text and Code follow in stream order.
            Level.GetInstance().TextTable[i].Id = i;
            Level.GetInstance().TextTable[i].Text = reader.ReadPlainString();
            Level.GetInstance().TextTable[i].Code = reader.GetSByteBeta();
        }

        int count = reader.ReadInt16BigEndian();
        for (int j = 0; j < count; j++)
        {
            // C# evaluates arguments left to right, so the reads follow the parameter order: two
            // signed bytes, two strings, a signed byte, an int32, two shorts, then the final
            // check. The loop index, cast to short, becomes the entity's index.
            EntityAccessor.UpdateEntity(new ItemInfo2((short)j, reader.GetSByteBeta(), reader.GetSByteBeta(), reader.ReadPlainString(), reader.ReadPlainString(), reader.GetSByteBeta(), reader.ReadInt32BigEndian(), reader.ReadInt16BigEndian(), reader.ReadInt16BigEndian(), reader.IsNextPositiveFagc()));
        }
    }

    /// <summary>
    /// Resets level, UI and player state and reloads tile layers and map objects. It then applies
    /// entry behaviour based on loadType: 1 keeps the player's X position and facing, and 2
    /// respawns the player. Layers are loaded before LoadMapObjects and the camera centring that
    /// depend on them.
    /// </summary>
    public void LoadGameScene(sbyte loadType)
    {
        MathTables.LogStatus("is loading map = " + Player.IsFullLayout);
        Level.GetInstance().LoadingStep = 0;
        Level.IsMapReady = false;
        AuraSelectionMenu.Instance = null;
        Level.InfoBox.IsShowing = false;
        Level.NoticeBox.IsShowing = false;
        Level.ScrollOffset = 0;
        GameState.Client.IsActive = false;
        SettingsMenu.GetInstance().ResetSession();
        if (!Level.IsTutorial && !AuraSelectionMenu.IsLoaded)
        {
            Level.GetInstance().CloseDialogs();
        }

        // Only loadType 1 passes the player's current X; other types pass -1. The last argument is
        // -1 for loadType 0 and 0 otherwise.
        Level.ResetView(false, (loadType == 1) ? Player.GetLocalPlayer().PositionX : (-1), (loadType == 0) ? (-1) : 0);
        TileMapRenderer.RefreshLayerIfChanged();
        TileMapRenderer.LoadLayerData(TileMapRenderer.Phase);
        MathTables.LogStatus("LOAD GAMESCR 2");
        Player.GetLocalPlayer().FrameIndex = 0;
        Player.GetLocalPlayer().State = 4;
        Player.GetLocalPlayer().AttackTarget = null;
        Player.GetLocalPlayer().NpcTarget = null;
        Player.GetLocalPlayer().ItemTarget = null;
        Player.GetLocalPlayer().MobTarget = null;
        Player.GetLocalPlayer().FocusTarget = null;
        Player.GetLocalPlayer().SkillTarget = null;
        Player.GetLocalPlayer().SetAutoMode(false);
        Player.GetLocalPlayer().PendingPath = null;
        GameState.ClearEffects();
        // A player within 100 pixels of the map's bottom edge is shifted right by the absolute
        // value of RandomStepTowards(0, 80). The new position is sent to the server.
        if (Player.GetLocalPlayer().PositionY >= TileMapRenderer.PixelHeight - 100)
        {
            Player.GetLocalPlayer().IsRepositioned = true;
            Player.GetLocalPlayer().PositionX += MathTables.AbsoluteMagnitude(MathTables.RandomStepTowards(0, 80));
            GameClient3.GetInstance().SendCharacterMove();
        }

        Level.GetInstance().LoadMapObjects();
        GameState.CenterCamera(TileMapRenderer.PlayerX);
        Player.HasSpecialSpawn = false;
        MathTables.LogStatus(string.Concat("cy= ", Player.GetLocalPlayer().PositionY, "---------------------------------------------"));
        // HasSpecialSpawn becomes true if any spawn's TileSetRef.Mode is 10. The search stops at
        // the first match.
        for (int i = 0; i < Player.GetLocalPlayer().Spawns.Size(); i++)
        {
            if (((ObjectSpawn)Player.GetLocalPlayer().Spawns.ElementAt(i)).TileSetRef.Mode == 10)
            {
                Player.HasSpecialSpawn = true;
                break;
            }
        }

        GameState.RefreshEntities();
        GameState.RefreshMap();
        Level.GetInstance().SavedX = Player.GetLocalPlayer().SpawnX;
        Level.GetInstance().SavedY = Player.GetLocalPlayer().SpawnY;
        Player.IsWaiting = false;
        // The choose screen hid the message box (LoginScreen.IsPaused); the world shows it again.
        LoginScreen.IsPaused = false;
        Level.GetInstance().Enter();
        // The entry effect is added only when the player is at Y 10 or less and loadType is
        // neither 0 nor 2. Its facing argument is the player's Facing for type 1, and loadType
        // itself otherwise.
        if (Player.GetLocalPlayer().PositionY <= 10 && loadType != 0 && loadType != 2)
        {
            Enemy.Add(new Enemy(Player.GetLocalPlayer().PositionX, Player.GetLocalPlayer().PositionY, Player.GetLocalPlayer().Width, Player.GetLocalPlayer().Height, 1, true, (loadType == 1) ? Player.GetLocalPlayer().Facing : loadType));
            Player.GetLocalPlayer().HasEntryEffect = true;
        }

        if (loadType == 2)
        {
            Player.GetLocalPlayer().Respawn();
        }

        if (Level.GetInstance().HasReturnPoint)
        {
            // The player is moved to the stored return point only when both the current and
            // previous keys match the saved map and zone keys.
            if (TileMapRenderer.CurrentKey == Level.GetInstance().ReturnMapKey && TileMapRenderer.PreviousKey == Level.GetInstance().ReturnZoneKey)
            {
                Level.GetInstance().MoveTo(Level.GetInstance().ReturnX, Level.GetInstance().ReturnY);
            }

            // The zoom is restored whenever a return point exists and UiPainter.CurrentId is above
            // 1, whether or not the move happened.
            if (UiPainter.CurrentId > 1)
            {
                Level.GetInstance().RestoreZoom();
            }
        }

        TextBanner.ClearTextQuiet();
        // The banner is cleared without notice first, then shows the zone text followed by the
        // previous key for a duration of 30.
        TextBanner.ShowText(TileMapRenderer.StatusText, GameCommandMenu.ZoneText + " " + TileMapRenderer.PreviousKey, 30);
        GameState.ResetInput();
        GameState.IsTransitioning = false;
        MovementController.UpdateSelectionUp();
        MovementController.SetTargetToNearest();
        GameState.TriggerEvent("SA75x9", 2);
    }

    /// <summary>
    /// Acts only on type 2. It reads the menu text and, unless the stored byte for the message key
    /// is 1, sets and parses it as the active label. It then reads a mute flag and an index for
    /// storage. The finally block validates the frame on every path.
    /// </summary>
    public void HandleEmailConfirmation(Frame frame)
    {
        try
        {
            sbyte type = frame.GetHeaderSet().ObtainSByte();
            MathTables.LogDebug("confirme menu" + type);
            if (type != 2)
            {
                // This early return still runs the finally block, so the frame is validated even
                // for ignored types.
                return;
            }

            string menuText = frame.GetHeaderContainer().ReadPlainString();
            Debug.Log(menuText);
            if (SaveStorage.ReadSecondByteLocal("Email tidak berlaku. Harap masukkan seperti format berikut: yournamehere@yahoo.com atau yournamehere@gmail.com") != 1)
            {
                if (GameHelper.Mode == 1)
                {
                    GameMenuScreen.ActiveLabel = menuText;
                }
                else
                {
                    GameMenuScreen.ActiveLabel = menuText;
                }

                GameMenuScreen.ParseItemList(GameMenuScreen.ActiveLabel);
                // The inner catch keeps a missing mute or index byte from undoing the label that
                // has already been parsed.
                try
                {
                    BeanSession.IsMuted = frame.GetHeaderHolder().PullSByte() == 1;
                    sbyte index = frame.GetHeaderStore().ObtainSByte();
                    SaveStorage.WriteByteSafely("", index);
                }
                catch (System.Exception)
                {
                }
            }
        }
        catch (System.Exception)
        {
        }
        finally
        {
            // The null-conditional skips validation when no frame was passed.
            frame?.Validate();
        }
    }

    /// <summary>
    /// Same as SetVisible, but it calls EnableFourthFlag.
    /// </summary>
    public void SetEnabled(bool enabled)
    {
        IsLocalSession = enabled;
        GameHelper.EnableFourthFlag();
    }

    /// <summary>
    /// Only type 0 is forwarded. The type value itself, which is always 0 here, becomes the
    /// identifier passed to HandleBattleAction.
    /// </summary>
    public void HandleBattleMessage(Frame frame)
    {
        try
        {
            sbyte type = frame.GetHeaderProxy().RetrieveSByte();
            if (type == 0)
            {
                HandleBattleAction(frame, type);
            }
        }
        catch (System.Exception)
        {
        }
    }
}
