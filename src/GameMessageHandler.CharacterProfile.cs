/*
 * Reads a signed-byte command from msg, then reads that command's fields in a fixed order and
 * applies them to game state. Commands 0, 1, 2, 4, 5, 6, 7, 19 and 21 rewrite the local
 * character's profile, counters, panel records, equipment, bag and storage through the
 * Player.GetLocal() accessor. Commands 8 to 15 find another player
 * through Level.FindPlayer and refresh its values. Party flags, menu lists, named data blobs and
 * single panel records have their own cases, and four commands hand msg to other methods of this
 * partial class. Any exception ends the message and is reported through SharedStateSyncer, and
 * msg.Resume() runs on every exit.
 */
using System;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public partial class GameMessageHandler : IWidgetControl
{

    /// <summary>
    /// Entry point for one message. The whole body sits in try/catch/finally, so an exception never
    /// reaches the caller: its text goes to SharedStateSyncer.SyncSharedSlot015 and the message is
    /// still resumed.
    /// </summary>
    public void HandlePacket(Frame msg)
    {
		try
		{
            GameState.DebugMark("Mene-", 2);
            // The command byte is always read first, and the reads inside each case follow the
            // order in which that case takes its fields from msg, so keep that order when editing
            // a case. A command with no matching case reads nothing more and goes straight to the
            // finally block.
            sbyte command = msg.GetHeaderPool().ReadSByteOrThrow();
            // The command number is logged before dispatch, so unknown commands also leave a
            // trace.
            MathTables.LogNotice("/" + command.ToString());
            switch (command)
            {
                // Builds the menu list only when more than one entry is announced. A count of 0 or
                // 1, or a negative sbyte, leaves the list untouched and reads no entries.
                case 118:
                    {
                        sbyte menuCount = msg.GetHeaderStore().ReadSByteOrThrow();
                        if (menuCount > 1)
                        {
                            // Default text is hidden while the entries are chained into
                            // GameState.Client.ItemList and restored by ResetTextActive after
                            // the loop. GameState.Client.ShowServerMenuList() is called only once every
                            // button is in place.
                            TextBanner.HideDefaultText();
                            ObjectList menuList = GameState.Client.ItemList;
                            for (int i = 0; i < menuCount; i++)
                            {
                                // Each entry is read as caption, then hint, then a short id. The
                                // id is written onto FocusedPlayer of Player.GetLocal() before
                                // the MenuButton is built with that same object and the fixed
                                // value -187, and the hint is set through the initializer.
                                string caption = msg.GetHeaderBundle().ReadStringBlockPlain();
                                string hint = msg.GetHeaderBody().ReadStringBlockPlain();
                                short menuId = msg.GetHeaderSet().ReadInt16BigEndian();
                                Player.GetLocal().FocusedPlayer.LPNCBBOMBGG = menuId;

                                MenuButton button = new MenuButton(caption, -187, Player.GetLocal().FocusedPlayer)
                                {
                                    Hint = hint
                                };
                                menuList.ChainEntry(button);
                            }
                            TextBanner.ResetTextActive();
                            GameState.Client.ShowServerMenuList();
                        }
                        break;

                    }
                // MAPHPNODHDL is taken from the Level.RaceNames table, using the read value as
                // the index, so an index outside that table throws and falls to the outer catch.
                // After that, both lists are cleared and ActiveBean is dropped.
                case 1:
                    GameState.DebugMark("Vàng : ", 6);
                    Player.GetLocal().MAPHPNODHDL = Level.RaceNames[msg.GetHeaderBox().ReadSByteOrThrow()];
                    Player.GetLocal().CNOJLGDFFKD = msg.GetHeaderHandle().ReadInt64BigEndian();
                    Player.GetLocal().Beans.ClearAll();
                    Player.GetLocal().StoredBeans.ClearAll();
                    Player.GetLocal().ActiveBean = null;
                    break;
                case 2:
                    GameState.DebugMark("Auto cho đậu: Bật", 0);
                    // Hp and Mp are copied from MaxHp and MaxMp, and
                    // shared slot 111 is synced, only when ActionStatus is neither 14 on the first
                    // accessor nor 5 on the second. In those two states the earlier values stay.
                    if (!(Player.GetLocal().ActionStatus == 14 || Player.GetLocal().ActionStatus == 5))
                    {
                        Player.GetLocal().Hp = Player.GetLocal().MaxHp;
                        Player.GetLocal().Mp = Player.GetLocal().MaxMp;
                        SharedStateSyncer.SyncSharedSlot111("Thông Tin Sư Phụ: ");
                    }
                    // The panel set is rebuilt from scratch. Both lists are emptied, then each
                    // record id read is resolved by RecordAccessor.FetchRecord16 and passed to
                    // OFDFFMENCNH. A zero or negative count adds no panels.
                    Player.GetLocal().Beans.ClearAll();
                    Player.GetLocal().StoredBeans.EmptyAll();
                    sbyte panelCount = msg.GetHeaderBox().ReadSByteOrThrow();
                    for (sbyte i = 0; i < panelCount; i++)
                    {
                        BeanTreePanel panel = RecordAccessor.FetchRecord16(msg.GetHeaderMirror().ReadInt16BigEndian());
                        HandlePanelUpdate(panel);
                    }
                    // GONDFEMMICH runs only after all panels are added. When Level.JJAHCBGBFJC is
                    // set, GJGMNMOAOOM goes back to -1, and HEABEOONOMN and EMMBBDMEOFN are both
                    // cleared in one chained assignment.
                    Level.GetInstance().GONDFEMMICH();
                    if (Level.JJAHCBGBFJC)
                    {
                        Level.GJGMNMOAOOM = -1;
                        Level.GetInstance().HEABEOONOMN = Level.GetInstance().EMMBBDMEOFN = null;
                    }
                    break;
                case 19:
                    GameState.DebugMark("Kekuatanmu akan berkurang saat menyerang monster", 4);
                    Player.GetLocal().JGGEMBMLJKP();
                    break;
                case 21:
                    {
                        GameState.DebugMark(": ", 0);
                        // Moves an amount between two counters. With an amount of 100, MHNGBAJJEIN
                        // drops by 100 and Money rises by 100, then MoneyText is
                        // reformatted from the new Money with
                        // GameHelper.FormatCompactNumber. A negative amount moves value the other
                        // way.
                        int amount = msg.GetHeaderBundle().ReadInt32BigEndian();
                        Player.GetLocal().MHNGBAJJEIN -= amount;
                        Player.GetLocal().Money += amount;
                        Player.GetLocal().MoneyText = GameHelper.FormatCompactNumber(Player.GetLocal().Money);
                        break;
                    }
                case 0:
                    {
                        GameState.DebugMark("Facebook\nkĩ thuật\nAlex Sample", 2);
                        // Full character load. The radar list, the enemy pool and the Level and
                        // Player lists are emptied first, so nothing from the earlier state
                        // survives. Level.LocalPlayer is pointed at the local player before any
                        // profile field is read.
                        RadarScreen.MainEntries = new ObjectList();
                        Enemy.Pool.EmptyAll();
                        Level.PlayerList.ClearAll();
                        Level.MapItemList.ClearAll();
                        Player.DFIOHDLMMLH.EmptyAll();
                        Level.ClearMonstersAndNpcs();
                        Level.LocalPlayer = Player.GetLocal();
                        // Profile fields are read in a fixed order. UpdateLevelFromExperience runs after
                        // TotalExperience is stored and before DPBHMEOIPGJ is read. MAPHPNODHDL is
                        // again indexed from Level.RaceNames, with the same out-of-range
                        // behaviour as command 1.
                        Player.GetLocal().CharacterId = msg.GetHeaderWrapper().ReadInt32BigEndian();
                        Player.GetLocal().PEDDNNDEDOB = msg.GetHeaderMirror().ReadSByteOrThrow();
                        Player.GetLocal().EINPBFKJLIF = msg.GetHeaderSnapshot().ReadSByteOrThrow();
                        Player.GetLocal().AvatarId = msg.GetHeaderContainer().ReadInt16BigEndian();
                        Player.GetLocal().Name = msg.GetHeaderSet().ReadStringBlockPlain();
                        Player.GetLocal().CHBOIPFDMNN = msg.GetHeaderOwner().ReadSByteOrThrow();
                        Player.GetLocal().TeamFlag = msg.GetHeaderVessel().ReadSByteOrThrow();
                        Player.GetLocal().TotalExperience = msg.GetHeaderAlias().ReadInt64BigEndian();
                        Player.GetLocal().UpdateLevelFromExperience();
                        Player.GetLocal().DPBHMEOIPGJ = msg.GetHeaderMirror().ReadInt16BigEndian();
                        Player.GetLocal().AEBIHFMBMNM = msg.GetReader().ReadInt16BigEndian();
                        Player.GetLocal().MAPHPNODHDL = Level.RaceNames[msg.GetHeaderPair().ReadSByteOrThrow()];
                        Player.GetLocal().Beans.ClearAll();
                        Player.GetLocal().StoredBeans.EmptyAll();
                        // Level.GetInstance() receives the Hp and Mp values held
                        // before this message. This case reads no new values for those two fields.
                        Level.GetInstance().LastHp = Player.GetLocal().Hp;
                        Level.GetInstance().LastMp = Player.GetLocal().Mp;
                        // Panel records for the load are resolved through
                        // RecordAccessor.FetchRecord08, unlike the FetchRecord16 used by commands
                        // 2 and 23. GONDFEMMICH and then DJIGLBMGFJN run after all of them are
                        // added.
                        sbyte recordCount = msg.GetHeaderHolder().ReadSByteOrThrow();
                        for (sbyte i = 0; i < recordCount; i++)
                        {
                            BeanTreePanel panel = RecordAccessor.FetchRecord08(msg.GetHeaderAlias().ReadInt16BigEndian());
                            HandlePanelUpdate(panel);
                        }
                        Level.GetInstance().GONDFEMMICH();
                        Level.GetInstance().DJIGLBMGFJN();
                        // Three counters are read, and each gets a display string from
                        // GameHelper.FormatCompactNumber: Money goes into MoneyText,
                        // JCGCLELOPNK into DPMNMGFAHEM, and JCBFBLMNNCG into HNEJJIGPNBD.
                        Player.GetLocal().Money = msg.GetHeaderList().ReadInt64BigEndian();
                        Player.GetLocal().JCBFBLMNNCG = msg.GetHeaderBundle().ReadInt32BigEndian();
                        Player.GetLocal().JCGCLELOPNK = msg.GetHeaderAlias().ReadInt32BigEndian();
                        Player.GetLocal().MoneyText = GameHelper.FormatCompactNumber(Player.GetLocal().Money);
                        Player.GetLocal().DPMNMGFAHEM = GameHelper.FormatCompactNumber(Player.GetLocal().JCGCLELOPNK);
                        Player.GetLocal().HNEJJIGPNBD = GameHelper.FormatCompactNumber(Player.GetLocal().JCBFBLMNNCG);
                        // The equipment array is sized by the read count. A slot stays null unless
                        // the id read for it is not -1. DKNNHBDPJMC runs before any slot is
                        // filled.
                        Player.GetLocal().EquippedItems = new ItemInstance[msg.GetHeaderHandle().ReadSByteOrThrow()];
                        // The empty catch means a failure while filling equipment stops that array
                        // without aborting the load. The slots not yet reached stay null, and the
                        // bag, storage and later blocks still run.
                        try
                        {
                            Player.GetLocal().DKNNHBDPJMC();
                            for (int slot = 0; slot < Player.GetLocal().EquippedItems.Length; slot++)
                            {
                                short itemId = msg.GetHeaderView().ReadInt16BigEndian();
                                if (itemId != -1)
                                {
                                    // For a filled slot, the template comes from
                                    // EntityAccessor.QueryEntry, then Grade, Caption, Description
                                    // and an option count are read. A count of 0 leaves Options
                                    // null, and an option whose id is -1 leaves that element null.
                                    ItemInfo2 info = EntityAccessor.QueryEntry(itemId);
                                    int tier = info.Tier;
                                    Player.GetLocal().EquippedItems[slot] = new ItemInstance();
                                    Player.GetLocal().EquippedItems[slot].Template = info;
                                    Player.GetLocal().EquippedItems[slot].Grade = msg.GetHeaderAlias().ReadInt32BigEndian();
                                    Player.GetLocal().EquippedItems[slot].Caption = msg.GetHeaderMirror().ReadStringBlockPlain();
                                    Player.GetLocal().EquippedItems[slot].Description = msg.GetHeaderList().ReadStringBlockPlain();
                                    int optionCount = msg.GetHeaderSet().ReadInt32BigEndian();
                                    if (optionCount != 0)
                                    {
                                        Player.GetLocal().EquippedItems[slot].Options = new LocalizedStrings[optionCount];
                                        for (int option = 0; option < Player.GetLocal().EquippedItems[slot].Options.Length; option++)
                                        {
                                            int optionId = msg.GetHeaderView().ReadInt32BigEndian();
                                            int optionValue = msg.GetHeaderBody().ReadInt32BigEndian();
                                            if (optionId != -1)
                                            {
                                                Player.GetLocal().EquippedItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                            }
                                        }
                                    }
                                    // The tier decides which value takes the item's
                                    // Template.MaxLevel. Tier 0 sets BodyId, tier 1 sets
                                    // LegId, and any other tier changes neither.
                                    switch (tier)
                                    {
                                        case 0:
                                            MathTables.LogNotice("Loi ham paint char gamesc: " + Player.GetLocal().BodyId.ToString());
                                            Player.GetLocal().BodyId = Player.GetLocal().EquippedItems[slot].Template.MaxLevel;
                                            break;
                                        case 1:
                                            Player.GetLocal().LegId = Player.GetLocal().EquippedItems[slot].Template.MaxLevel;
                                            MathTables.LogDebug("Sức mạnh của bạn" + Player.GetLocal().LegId.ToString());
                                            break;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // The bag array is filled like equipment, but with templates from
                        // EntityAccessor.OpenEntry and no tier handling. Its own try with an empty
                        // catch keeps a failure here from stopping the storage block.
                        Player.GetLocal().BagItems = new ItemInstance[msg.GetHeaderCarrier().ReadSByteOrThrow()];
                        try
                        {
                            for (int slot = 0; slot < Player.GetLocal().BagItems.Length; slot++)
                            {
                                short itemId = msg.GetHeaderVessel().ReadInt16BigEndian();
                                if (itemId != -1)
                                {
                                    ItemInfo2 info = EntityAccessor.OpenEntry(itemId);
                                    int tier = info.Tier;
                                    Player.GetLocal().BagItems[slot] = new ItemInstance();
                                    Player.GetLocal().BagItems[slot].Template = info;
                                    Player.GetLocal().BagItems[slot].Grade = msg.GetHeaderSequence().ReadInt32BigEndian();
                                    Player.GetLocal().BagItems[slot].Caption = msg.GetHeaderList().ReadStringBlockPlain();
                                    Player.GetLocal().BagItems[slot].Description = msg.GetHeaderSequence().ReadStringBlockPlain();
                                    int optionCount = msg.GetHeaderStore().ReadInt32BigEndian();
                                    if (optionCount != 0)
                                    {
                                        Player.GetLocal().BagItems[slot].Options = new LocalizedStrings[optionCount];
                                        for (int option = 0; option < Player.GetLocal().BagItems[slot].Options.Length; option++)
                                        {
                                            int optionId = msg.GetHeaderArchive().ReadInt32BigEndian();
                                            int optionValue = msg.GetHeaderTarget().ReadInt32BigEndian();
                                            if (optionId != -1)
                                            {
                                                Player.GetLocal().BagItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Storage array. Each filled item also records its SlotIndex and calls
                        // UpdateCompare after each option is stored. Level.LOFAGAOPKBI starts at 1
                        // and adds the Grade of every tier-5 item, so tier-5 items of grade 3 and
                        // 4 give 1 + 3 + 4 = 8. This loop has no local try, so an exception here
                        // ends the whole message.
                        Player.GetLocal().BoxItems = new ItemInstance[msg.GetHeaderStore().ReadSByteOrThrow()];
                        Level.LOFAGAOPKBI = 1L;
                        for (int slot = 0; slot < Player.GetLocal().BoxItems.Length; slot++)
                        {
                            short itemId = msg.GetHeaderCursor().ReadInt16BigEndian();
                            if (itemId != -1)
                            {
                                Player.GetLocal().BoxItems[slot] = new ItemInstance();
                                Player.GetLocal().BoxItems[slot].Template = EntityAccessor.GetPositionEntry(itemId);
                                Player.GetLocal().BoxItems[slot].Grade = msg.GetHeaderTarget().ReadInt32BigEndian();
                                Player.GetLocal().BoxItems[slot].Caption = msg.GetHeaderSet().ReadStringBlockPlain();
                                Player.GetLocal().BoxItems[slot].Description = msg.GetHeaderCarrier().ReadStringBlockPlain();
                                Player.GetLocal().BoxItems[slot].SlotIndex = slot;
                                sbyte optionCount = msg.GetHeaderFolder().ReadSByteOrThrow();
                                if (optionCount != 0)
                                {
                                    Player.GetLocal().BoxItems[slot].Options = new LocalizedStrings[optionCount];
                                    for (int option = 0; option < Player.GetLocal().BoxItems[slot].Options.Length; option++)
                                    {
                                        int optionId = msg.GetHeaderSequence().ReadInt32BigEndian();
                                        int optionValue = msg.GetHeaderWrapper().ReadInt32BigEndian();
                                        if (optionId != -1)
                                        {
                                            Player.GetLocal().BoxItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                            Player.GetLocal().BoxItems[slot].UpdateCompare();
                                        }
                                    }
                                }
                                if (Player.GetLocal().BoxItems[slot].Template.Tier == 5)
                                {
                                    Level.LOFAGAOPKBI += Player.GetLocal().BoxItems[slot].Grade;
                                }
                            }
                        }
                        // Last item array. For every filled slot, Options is allocated even when
                        // its length is 0, and each option whose id is not -1 is stored, followed
                        // by an UpdateCompare call. GameState.Client.FNJNOPGMLOK starts at 1 and
                        // grows by one per filled slot, so 3 filled slots out of 10 leave it at 4.
                        Player.GetLocal().KEMMMEEIBAA = new ItemInstance[msg.GetHeaderOwner().ReadSByteOrThrow()];
                        GameState.Client.FNJNOPGMLOK = 1;
                        for (int slot = 0; slot < Player.GetLocal().KEMMMEEIBAA.Length; slot++)
                        {
                            short itemId = msg.GetHeaderBody().ReadInt16BigEndian();
                            if (itemId != -1)
                            {
                                Player.GetLocal().KEMMMEEIBAA[slot] = new ItemInstance();
                                Player.GetLocal().KEMMMEEIBAA[slot].Template = EntityAccessor.FetchStoredEntry(itemId);
                                Player.GetLocal().KEMMMEEIBAA[slot].Grade = msg.GetHeaderBox().ReadInt32BigEndian();
                                Player.GetLocal().KEMMMEEIBAA[slot].Caption = msg.GetHeaderPool().ReadStringBlockPlain();
                                Player.GetLocal().KEMMMEEIBAA[slot].Description = msg.GetHeaderOwner().ReadStringBlockPlain();
                                Player.GetLocal().KEMMMEEIBAA[slot].Options = new LocalizedStrings[msg.GetHeaderRegister().ReadSByteOrThrow()];
                                for (int option = 0; option < Player.GetLocal().KEMMMEEIBAA[slot].Options.Length; option++)
                                {
                                    int optionId = msg.GetHeaderOwner().ReadInt32BigEndian();
                                    int optionValue = msg.GetHeaderSource().ReadInt32BigEndian();
                                    if (optionId != -1)
                                    {
                                        Player.GetLocal().KEMMMEEIBAA[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                        Player.GetLocal().KEMMMEEIBAA[slot].UpdateCompare();
                                    }
                                }
                                GameState.Client.FNJNOPGMLOK++;
                            }
                        }
                        Player.GetLocal().ActionStatus = 1;
                        // ActionStatus has just been set to 1. Level.EMHLJEDJHLD ends false
                        // whichever value SaveStorage returns for the key built from Name.
                        if (SaveStorage.ReadSecondByteLocal((string)(Player.GetLocal().Name + "Data\\TextChatGlobal.ini")) < 1)
                        {
                            Level.EMHLJEDJHLD = false;
                        }
                        else
                        {
                            Level.EMHLJEDJHLD = false;
                        }
                        // Pairs of shorts are read into two parallel arrays of equal length, so
                        // index i of MAFEGGEEHHF goes with index i of IAMHBLPFBKC. A negative
                        // count makes the allocation throw into the outer catch.
                        short pairCount = msg.GetHeaderOwner().ReadInt16BigEndian();
                        Player.MAFEGGEEHHF = new short[pairCount];
                        Player.IAMHBLPFBKC = new short[pairCount];
                        for (int i = 0; i < pairCount; i++)
                        {
                            Player.MAFEGGEEHHF[i] = msg.GetHeaderAlias().ReadInt16BigEndian();
                            Player.IAMHBLPFBKC[i] = msg.GetHeaderSet().ReadInt16BigEndian();
                        }
                        // Every row of Level.WorldStatus.NMJBOCCLBJB is replaced by a new int array
                        // of seven values (the slots 0, 1 and 6 written below).
                        for (int i = 0; i < Level.WorldStatus.NMJBOCCLBJB.Length; i++)
                        {
                            Level.WorldStatus.NMJBOCCLBJB[i] = new int[7];
                        }
                        Level.WorldStatus.NMJBOCCLBJB[Player.GetLocal().EINPBFKJLIF][0] = msg.GetHeaderHolder().ReadInt16BigEndian();
                        Level.WorldStatus.NMJBOCCLBJB[Player.GetLocal().EINPBFKJLIF][1] = msg.GetHeaderTarget().ReadInt16BigEndian();
                        Level.WorldStatus.NMJBOCCLBJB[Player.GetLocal().EINPBFKJLIF][6] = msg.GetHeaderPair().ReadInt16BigEndian();
                        // FJFHBGGIDEM is true exactly when the read byte is 0.
                        Player.GetLocal().FJFHBGGIDEM = (msg.GetHeaderFolder().ReadSByteOrThrow() == 0);
                        MathTables.LogDebug("Bang chủ" + Player.GetLocal().FJFHBGGIDEM.ToString());
                        // CLEGHFBJFJP is the current Unix time in milliseconds minus the read
                        // value times -8, which adds eight times the value. A read value of 5
                        // gives now + 40.
                        Level.CLEGHFBJFJP = GameHelper.CurrentUnixMillis() - msg.GetHeaderProxy().ReadInt32BigEndian() * -8L;
                        Level.PBDKOEAECIA = msg.GetHeaderPool().ReadSByteOrThrow();
                        // The GameClient3 calls run after PBDKOEAECIA is read. The first call gets
                        // the local EINPBFKJLIF narrowed to sbyte.
                        GameClient3.GetInstance2().KONJBCGDKPB((sbyte)Player.GetLocal().EINPBFKJLIF);
                        GameClient3.GetInstance().ONNFKFIELMJ();
                        // The last three fields are read inside a try with an empty catch. If
                        // these reads fail, the load still completes with everything above
                        // applied, and any of the three fields not yet assigned keeps its previous
                        // value.
                        try
                        {
                            Player.GetLocal().GPDGFGPGNNB = msg.GetHeaderSnapshot().ReadInt16BigEndian();
                            Player.GetLocal().CJLHMPMLBLA = msg.GetHeaderVessel().ReadInt16BigEndian();
                            Player.GetLocal().CLJHACPPIFH = msg.GetHeaderSequence().ReadInt16BigEndian();
                        }
                        catch (Exception)
                        {
                        }
                        break;
                    }
                // Sets the same three counters as the full load, plus Hp and Mp,
                // without popups. The three display strings are rebuilt straight after so they
                // match the new values.
                case 4:
                    GameState.DebugMark("/myfont/tahoma_7b_white.png", 2);
                    Player.GetLocal().Money = msg.GetHeaderArchive().ReadInt64BigEndian();
                    Player.GetLocal().JCGCLELOPNK = msg.GetHeaderPool().ReadInt32BigEndian();
                    Player.GetLocal().Hp = msg.GetHeaderIndexed().ReadInt64BigEndian();
                    Player.GetLocal().Mp = msg.GetHeaderHolder().ReadInt64BigEndian();
                    Player.GetLocal().JCBFBLMNNCG = msg.GetHeaderArchive().ReadInt32BigEndian();
                    Player.GetLocal().MoneyText = GameHelper.FormatCompactNumber(Player.GetLocal().Money);
                    Player.GetLocal().DPMNMGFAHEM = GameHelper.FormatCompactNumber(Player.GetLocal().JCGCLELOPNK);
                    Player.GetLocal().HNEJJIGPNBD = GameHelper.FormatCompactNumber(Player.GetLocal().JCBFBLMNNCG);
                    break;
                case 5:
                    {
                        GameState.DebugMark((string)("\nĐồ phụ"), 5);
                        // previousValue is captured before the new Hp is read, so the
                        // difference can be shown. Going from 1000 to 1250 shows a gain popup with
                        // 250, going to 900 shows a loss popup with 100, and an unchanged value
                        // shows nothing.
                        long previousValue = Player.GetLocal().Hp;
                        Player.GetLocal().Hp = msg.GetHeaderView().ReadInt64BigEndian();
                        // The gain popup, the sound and the possible shot are skipped while
                        // TeamFlag is 6. The loss popup below has no such check.
                        if (Player.GetLocal().Hp > previousValue && Player.GetLocal().TeamFlag != 6)
                        {
                            Level.AddFlyingText((string)(".png" + (Player.GetLocal().Hp - previousValue).ToString() + "Bàn phím ảo" + GameCommandMenu.JMCJOCGGGCI), Player.GetLocal().PosX, Player.GetLocal().PosY - Player.GetLocal().BodyHeight - 56, 1, -1, TextRenderer.JMCJOCGGGCI);
                            SettingsMenu.GetSharedInstance().PlayStillSound();
                            // A targeted shot is queued only when BJEPKKKNIFO exists and its
                            // OAILFGOHJAC is 188. The x offset is -116 when Facing is 1 and -108
                            // otherwise, and y is OLBFLMHFDEP + 72.
                            if (Player.GetLocal().BJEPKKKNIFO != null && Player.GetLocal().BJEPKKKNIFO.OAILFGOHJAC == 188)
                            {
                                Bullet.QueueTargetedShot(Player.GetLocal().BJEPKKKNIFO.OALOLHGFCID + ((Player.GetLocal().BJEPKKKNIFO.Facing != 1) ? (-108) : (-116)), Player.GetLocal().BJEPKKKNIFO.OLBFLMHFDEP + 72, true, -1L, -1L, Player.GetLocal(), 89);
                            }
                        }
                        if (Player.GetLocal().Hp < previousValue)
                        {
                            Level.AddFlyingText((string)("/mainImage/myTexture2ddown.png" + (previousValue - Player.GetLocal().Hp).ToString() + "#" + GameCommandMenu.JMCJOCGGGCI), Player.GetLocal().PosX, Player.GetLocal().PosY - Player.GetLocal().BodyHeight - 56, 1, -1, TextRenderer.JMCJOCGGGCI);
                        }
                        // Level's LastHp is set to the new value on every path through this
                        // case, whether it rose, fell or stayed the same.
                        Level.GetInstance().LastHp = Player.GetLocal().Hp;
                        break;
                    }
                case 6:
                    {
                        GameState.DebugMark("Special aura", 2);
                        // The whole update, including the read of the new value, is skipped when
                        // ActionStatus is 33 or 4. In those states Mp and LastMp keep
                        // their old values.
                        if (Player.GetLocal().ActionStatus != 33 && Player.GetLocal().ActionStatus != 4)
                        {
                            long previousValue = Player.GetLocal().Mp;
                            Player.GetLocal().Mp = msg.GetHeaderBody().ReadInt64BigEndian();
                            // Uses the same gain and loss logic as command 5, applied to
                            // Mp. Going from 500 to 540 shows 40 as a gain and plays the
                            // sound. When OAILFGOHJAC is 179, a bullet is also added, offset by
                            // -26 when Facing is 1 and -2 otherwise.
                            if (Player.GetLocal().Mp > previousValue)
                            {
                                Level.AddFlyingText((string)(" [+" + (Player.GetLocal().Mp - previousValue).ToString() + "Nhập sai số lượng, vui lòng nhập lại" + GameCommandMenu.CLNDPELNGJD), Player.GetLocal().PosX, Player.GetLocal().PosY - Player.GetLocal().BodyHeight - -59, 1, 43, TextRenderer.MpEffectKind);
                                SettingsMenu.GetSharedInstance().PlayStillSound();
                                if (Player.GetLocal().BJEPKKKNIFO != null && Player.GetLocal().BJEPKKKNIFO.OAILFGOHJAC == 179)
                                {
                                    Bullet.AddTargetedBullet(Player.GetLocal().BJEPKKKNIFO.OALOLHGFCID + ((Player.GetLocal().BJEPKKKNIFO.Facing != 1) ? (-2) : (-26)), Player.GetLocal().BJEPKKKNIFO.OLBFLMHFDEP + -24, false, -1L, -1L, Player.GetLocal(), -94);
                                }
                            }
                            if (Player.GetLocal().Mp < previousValue)
                            {
                                Level.AddFlyingText((string)("atchattg" + (previousValue - Player.GetLocal().Mp).ToString() + "/" + GameCommandMenu.CLNDPELNGJD), Player.GetLocal().PosX, Player.GetLocal().PosY - Player.GetLocal().BodyHeight - 8, 0, -31, TextRenderer.MpEffectKind);
                            }
                            MathTables.LogDetail("s_" + Player.GetLocal().Mp.ToString());
                            // LastMp on Level.GetInstance() is set to the new value after the
                            // popups and the log line.
                            Level.GetInstance().LastMp = Player.GetLocal().Mp;
                        }
                        break;
                    }
                case 7:
                    Player.GetLocal().CharacterId = msg.GetHeaderSource().ReadInt32BigEndian();
                    Player.GetLocal().IMMLODEIHJL = msg.GetHeaderHandle().ReadInt32BigEndian();
                    // PAGLGNNFDPN is set when IMMLODEIHJL reads as -49, and this case never clears
                    // it.
                    if (Player.GetLocal().IMMLODEIHJL == -49)
                    {
                        Player.GetLocal().PAGLGNNFDPN = true;
                    }
                    // ReadPlayerInfo is given the local player and msg once CharacterId and
                    // IMMLODEIHJL are stored.
                    ReadPlayerInfo(Player.GetLocal(), msg);
                    try
                    {
                        Player.GetLocal().GPDGFGPGNNB = msg.GetHeaderHolder().ReadInt16BigEndian();
                        Player.GetLocal().CJLHMPMLBLA = msg.GetHeaderContainer().ReadInt16BigEndian();
                        // These fields are read inside a try with an empty catch, so a failure
                        // leaves what was set above in place. When AttachedEffectId is 66 or more, an
                        // AnimationPlayer with Behavior 3 is attached through PlayAnimation. Below
                        // 66, OnAnimationFinished(1, 54) is called instead.
                        if (Player.GetLocal().AttachedEffectId >= 66)
                        {
                            AnimationPlayer animation = new AnimationPlayer(Player.GetLocal().AttachedEffectId, Player.GetLocal(), 5, -1, -78, 0)
                            {
                                Behavior = 3
                            };
                            Player.GetLocal().PlayAnimation(animation);
                        }
                        else
                        {
                            Player.GetLocal().OnAnimationFinished(1, 54);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 8:
                    {
                        GameState.DebugMark("Auto khu: Tắt", 3);
                        // Commands 8 to 15 update another player found by id through
                        // Level.FindPlayer. When no player matches, the remaining fields are not
                        // read and nothing changes.
                        Player target = Level.FindPlayer(msg.GetHeaderContainer().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.FOOEICGDAJM = msg.GetHeaderView().ReadSByteOrThrow();
                        }
                        break;
                    }
                case 9:
                    {
                        GameState.DebugMark("Not joint clan", 7);
                        Player target = Level.FindPlayer(msg.GetHeaderCarrier().ReadInt32BigEndian());
                        if (target != null)
                        {
                            // Hp and MaxHp are read through msg's own helper
                            // methods, not through a header accessor.
                            target.Hp = msg.ReadHeaderMarker();

                            target.MaxHp = msg.ReadHeaderCount();
                        }
                        break;
                    }
                case 10:
                    {
                        GameState.DebugMark("AutoMapIsUseCsb", 5);
                        Player target = Level.FindPlayer(msg.GetHeaderWrapper().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderLevel();
                            target.MaxHp = msg.ReadHeaderRank();
                            target.DPBHMEOIPGJ = msg.GetHeaderMirror().ReadInt16BigEndian();
                            target.AEBIHFMBMNM = msg.GetHeaderArchive().ReadInt16BigEndian();
                            target.HHCGOIDEGJG = msg.GetHeaderCursor().ReadInt16BigEndian();
                            // An HHCGOIDEGJG of -1 triggers IIEKBNPHIBC on the target, after all
                            // fields are stored.
                            if (target.HHCGOIDEGJG == -1)
                            {
                                target.IIEKBNPHIBC();
                            }
                        }
                        break;
                    }
                case 11:
                    {
                        GameState.DebugMark("Icon", 3);
                        Player target = Level.FindPlayer(msg.GetHeaderBox().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderMode();

                            target.MaxHp = msg.ReadHeaderTag();

                            target.DPBHMEOIPGJ = msg.GetHeaderBundle().ReadInt16BigEndian();
                            target.AEBIHFMBMNM = msg.GetHeaderVessel().ReadInt16BigEndian();
                            target.BodyId = msg.GetHeaderList().ReadInt16BigEndian();
                            // Follows the same pattern as command 10: an BodyId of -1
                            // triggers ResetBody.
                            if (target.BodyId == -1)
                            {
                                target.ResetBody();
                            }
                        }
                        break;
                    }
                case 12:
                    {
                        GameState.DebugMark("/myfont/tahoma_7", 7);
                        Player target = Level.FindPlayer(msg.GetHeaderMirror().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderExtent();

                            target.MaxHp = msg.ReadHeaderLength();

                            target.DPBHMEOIPGJ = msg.GetHeaderPair().ReadInt16BigEndian();
                            target.AEBIHFMBMNM = msg.GetHeaderLedger().ReadInt16BigEndian();
                            target.LegId = msg.GetHeader().ReadInt16BigEndian();
                            // A LegId of -1 triggers ResetLeg on the target.
                            if (target.LegId == -1)
                            {
                                target.ResetLeg();
                            }
                        }
                        break;
                    }
                case 13:
                    {
                        GameState.DebugMark("You can not perform this action when dying", 0);
                        int playerId = msg.GetHeaderWrapper().ReadInt32BigEndian();
                        // The id is compared with the local player's CharacterId first, so this
                        // command can also update the local character without going through the
                        // Level lookup.
                        Player target = (playerId == Player.GetLocal().CharacterId) ? Player.GetLocal() : Level.FindPlayer(playerId);
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderBase();

                            target.MaxHp = msg.ReadHeaderSequence();

                            target.DPBHMEOIPGJ = msg.GetHeaderContainer().ReadInt16BigEndian();
                            target.AEBIHFMBMNM = msg.GetHeaderHolder().ReadInt16BigEndian();
                        }
                        break;
                    }
                case 14:
                    {
                        GameState.DebugMark("x", 0);
                        Player target = Level.FindPlayer(msg.GetHeaderIndexed().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.Hp = msg.GetHeaderCursor().ReadInt64BigEndian();
                            sbyte effect = msg.GetHeaderSnapshot().ReadSByteOrThrow();
                            MathTables.LogDebug("\n" + effect.ToString());
                            // Effect 1 spawns two Creep targets on the player. Effect 8 hands
                            // target.IOPKDEKAENJ to MainThreadDispatcher.EnqueueSynchronized
                            // instead of calling it here. Any other value is only logged.
                            if (effect == 1)
                            {
                                Creep.SpawnTargetRaw(43, target, 4);
                                Creep.SpawnTargetExpress(-9, target, 4);
                            }
                            if (effect == 8)
                            {
                                MainThreadDispatcher.EnqueueSynchronized(new Action(target.IOPKDEKAENJ));
                            }
                            // A failure reading MaxHp is swallowed. Hp and the
                            // effect above have already been applied.
                            try
                            {
                                target.MaxHp = msg.GetHeaderWrapper().ReadInt64BigEndian();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                    }
                case 15:
                    {
                        GameState.DebugMark("Lanjut", 6);
                        Player target = Level.FindPlayer(msg.GetHeaderPair().ReadInt32BigEndian());
                        if (target != null)
                        {
                            target.Hp = msg.GetHeaderArchive().ReadInt64BigEndian();
                            target.MaxHp = msg.GetHeaderAlias().ReadInt64BigEndian();
                            target.PosX = msg.GetHeader().ReadInt16BigEndian();
                            target.PosY = msg.GetHeaderStore().ReadInt16BigEndian();
                            // The two shorts read just before go into PosX and PosY.
                            // ActionStatus is then forced to 1 and FMDPFACJIAD to 6, and a Creep
                            // with 123 is spawned on the target.
                            target.ActionStatus = 1;
                            target.FMDPFACJIAD = 6;
                            Creep.SpawnTargetRaw(123, target, 0);
                        }
                        break;
                    }
                case 35:
                    {
                        GameState.DebugMark("Piccolo", 5);
                        int playerId = msg.GetHeaderAlias().ReadInt32BigEndian();
                        MathTables.LogTrace("Tắt" + playerId.ToString());
                        // Party flag change. When TileMapRenderer.CurrentKey is -183, EMHNJGJOANI
                        // runs on Level.GetInstance() before anything else.
                        if (TileMapRenderer.CurrentKey == -183)
                        {
                            Level.GetInstance().EMHNJGJOANI();
                        }
                        if (playerId == Player.GetLocal().CharacterId)
                        {
                            // For the local player, the new TeamFlag is stored, and EMHNJGJOANI
                            // runs again if IsCutscene() holds and the new flag is non-zero.
                            // MHMCBBLDFND and FocusedMapItem are cleared, and FocusedMonster survives
                            // only when CILMLEBGEFC accepts it.
                            Player.GetLocal().TeamFlag = msg.GetHeaderFolder().ReadSByteOrThrow();
                            if (Level.GetInstance().IsCutscene() && Player.GetLocal().TeamFlag != 0)
                            {
                                Level.GetInstance().EMHNJGJOANI();
                            }
                            MathTables.LogNotice("   " + Player.GetLocal().TeamFlag.ToString());
                            Player.GetLocal().MHMCBBLDFND = null;
                            if (!Level.GetInstance().CILMLEBGEFC(Player.GetLocal().FocusedMonster))
                            {
                                Player.GetLocal().FocusedMonster = null;
                            }
                            Player.GetLocal().FocusedMapItem = null;
                        }
                        else
                        {
                            // For another player, the flag is read with ReadSByteOrThrow. If
                            // SharesLocalTeamFlag() then returns true, that player becomes the local
                            // FocusedPlayer. An unknown id reads no flag at all.
                            Player other = Level.FindPlayer(playerId);
                            if (other != null)
                            {
                                MathTables.LogTrace("Jual semua" + other.TeamFlag.ToString());
                                other.TeamFlag = msg.GetHeaderPair().ReadSByteOrThrow();
                                if (other.SharesLocalTeamFlag())
                                {
                                    Player.GetLocal().FocusedPlayer = other;
                                }
                            }
                        }
                        // Scans up to the level list's entry count for the first other player
                        // whose non-zero flag equals the local one, so a local flag of 0 never
                        // matches. On a match, MHMCBBLDFND and FocusedMapItem are cleared,
                        // FocusedMonster is cleared unless its JAMACMJMCEL is set, and the scan
                        // stops.
                        for (int i = 0; i < Level.PlayerList.EntryCount(); i++)
                        {
                            Player other = Level.FindPlayer(i);
                            if (other != null && other.TeamFlag != 0 && other.TeamFlag == Player.GetLocal().TeamFlag)
                            {
                                if (!Player.GetLocal().FocusedMonster.JAMACMJMCEL)
                                {
                                    Player.GetLocal().FocusedMonster = null;
                                }
                                Player.GetLocal().MHMCBBLDFND = null;
                                Player.GetLocal().FocusedMapItem = null;
                                break;
                            }
                        }
                        MathTables.LogDetail("Tính năng chưa hoàn thiện, vui lòng chờ bản update!");
                        break;
                    }
                case 116:
                    {
                        string key = msg.GetHeaderMirror().ReadStringBlockPlain();
                        // Named data blob: a key string, then a length, then that many signed
                        // bytes filled by FillSBytes. A length of 0 is passed on as null, not as
                        // an empty array.
                        sbyte[] data = new sbyte[msg.GetHeaderSequence().ReadInt32BigEndian()];
                        msg.GetHeaderAccess().FillSBytes(ref data);
                        if (data.Length == 0)
                        {
                            data = null;
                        }
                        // The key selects one of three Level methods by exact, case-sensitive
                        // string match. Any other key drops the data.
                        if (key.Equals("/mainImage/myTexture2dbong.png"))
                        {
                            Level.GetInstance().SetTextureImage(data);
                        }
                        else if (key.Equals("Khi có "))
                        {
                            Level.GetInstance().GFNKDPGBCIG(data);
                        }
                        else if (key.Equals(""))
                        {
                            Level.GetInstance().MMFOEKJPKDD(data);
                        }
                        break;
                    }
                case 23:
                    {
                        short recordId = msg.GetHeaderContainer().ReadInt16BigEndian();
                        // Adds one panel record through FetchRecord16 and OFDFFMENCNH. For every
                        // id except 0, -2 and 25, text made of GameCommandMenu.FinishedText, a
                        // slash and the panel's Context.Name is also passed to ShowInfoLine with 0.
                        BeanTreePanel panel = RecordAccessor.FetchRecord16(recordId);
                        HandlePanelUpdate(panel);
                        if (!(recordId == 0 || recordId == -2 || recordId == 25))
                        {
                            Level.WorldStatus.ShowInfoLine(GameCommandMenu.FinishedText + "/" + panel.Context.Name, 0);
                        }
                        break;
                    }
                // Commands 117, -73, -72 and -71 log a line and then hand msg to
                // HandleSkillUpdate, ReadEntityList, ReadGroupStatus and ReadEmptyPacket
                // respectively.
                case 117:
                    MathTables.LogStatus(".png");
                    HandleSkillUpdate(msg);
                    break;
                case -73:
                    MathTables.LogNotice("Are you sure you want to trade with those items?");
                    ReadEntityList(msg);
                    break;
                case -72:
                    MathTables.LogStatus("Auto\n");
                    ReadGroupStatus(msg);
                    break;
                case -71:
                    MathTables.LogDetail(",");
                    ReadEmptyPacket(msg);
                    break;
            }
            return;
        }
        catch (Exception ex)
        {
            // Any exception from a read, lookup or index ends processing of this message here. The
            // exception text, with a prefix, goes to SyncSharedSlot015, and state already set
            // before the failure is not rolled back.
            SharedStateSyncer.SyncSharedSlot015((string)("Bật" + ((object)ex).ToString()));
            return;
        }
        finally
        {
            // Runs on every exit, including unknown commands and exceptions. The null-conditional
            // skips it when msg is null, though a null msg already throws at the first read and
            // reaches the catch.
            msg?.Resume();
        }
    }
}
