/*
 * Reads a signed-byte command from msg, then reads that command's fields in a fixed order and
 * applies them to game state. Commands 0, 1, 2, 4, 5, 6, 7, 19 and 21 rewrite the local
 * character's profile, counters, panel records, equipment, bag and storage through the
 * Player.NIOBPHKPLKK() and Player.EAELHHGIIDO() accessors. Commands 8 to 15 find another player
 * through Level.KGFMHGHJCBM and refresh its values. Party flags, menu lists, named data blobs and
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
            GameState.LAIKKCNJGFN("Mene-", 2);
            // The command byte is always read first, and the reads inside each case follow the
            // order in which that case takes its fields from msg, so keep that order when editing
            // a case. A command with no matching case reads nothing more and goes straight to the
            // finally block.
            sbyte command = msg.GetHeaderPool().KPIJLODJPBL();
            // The command number is logged before dispatch, so unknown commands also leave a
            // trace.
            MathTables.LogNotice("/" + command.ToString());
            switch (command)
            {
                // Builds the menu list only when more than one entry is announced. A count of 0 or
                // 1, or a negative sbyte, leaves the list untouched and reads no entries.
                case 118:
                    {
                        sbyte menuCount = msg.GetHeaderStore().KPIJLODJPBL();
                        if (menuCount > 1)
                        {
                            // Default text is hidden while the entries are chained into
                            // GameState.Client.IIDGFBCENAA and restored by ResetTextActive after
                            // the loop. GameState.Client.BELJJAOMIBN() is called only once every
                            // button is in place.
                            TextBanner.HideDefaultText();
                            ObjectList menuList = GameState.Client.IIDGFBCENAA;
                            for (int i = 0; i < menuCount; i++)
                            {
                                // Each entry is read as caption, then hint, then a short id. The
                                // id is written onto DHELDCLJGJF of Player.EAELHHGIIDO() before
                                // the MenuButton is built with that same object and the fixed
                                // value -187, and the hint is set through the initializer.
                                string caption = msg.GetHeaderBundle().PBPJNNCNMBO();
                                string hint = msg.GetHeaderBody().BGJAIAJPOBC();
                                short menuId = msg.GetHeaderSet().CGHKPOKPDGG();
                                Player.EAELHHGIIDO().DHELDCLJGJF.LPNCBBOMBGG = menuId;

                                MenuButton button = new MenuButton(caption, -187, Player.EAELHHGIIDO().DHELDCLJGJF)
                                {
                                    Hint = hint
                                };
                                menuList.ChainEntry(button);
                            }
                            TextBanner.ResetTextActive();
                            GameState.Client.BELJJAOMIBN();
                        }
                        break;

                    }
                // MAPHPNODHDL is taken from the Level.BJCMHKFGNFB table, using the read value as
                // the index, so an index outside that table throws and falls to the outer catch.
                // After that, both lists are cleared and ActiveBean is dropped.
                case 1:
                    GameState.ECLOEMMGIEC("Vàng : ", 6);
                    Player.NIOBPHKPLKK().MAPHPNODHDL = Level.BJCMHKFGNFB[msg.GetHeaderBox().DOEBAGOHPAB()];
                    Player.EAELHHGIIDO().CNOJLGDFFKD = msg.GetHeaderHandle().BNNGPICFNKC();
                    Player.NIOBPHKPLKK().Beans.ClearAll();
                    Player.NIOBPHKPLKK().StoredBeans.ClearAll();
                    Player.NIOBPHKPLKK().ActiveBean = null;
                    break;
                case 2:
                    GameState.GBPBMFDFPDL("Auto cho đậu: Bật", 0);
                    // Hp and Mp are copied from MaxHp and MaxMp, and
                    // shared slot 111 is synced, only when EGDBACJIHBK is neither 14 on the first
                    // accessor nor 5 on the second. In those two states the earlier values stay.
                    if (!(Player.NIOBPHKPLKK().EGDBACJIHBK == 14 || Player.EAELHHGIIDO().EGDBACJIHBK == 5))
                    {
                        Player.NIOBPHKPLKK().Hp = Player.EAELHHGIIDO().MaxHp;
                        Player.NIOBPHKPLKK().Mp = Player.EAELHHGIIDO().MaxMp;
                        SharedStateSyncer.SyncSharedSlot111("Thông Tin Sư Phụ: ");
                    }
                    // The panel set is rebuilt from scratch. Both lists are emptied, then each
                    // record id read is resolved by RecordAccessor.FetchRecord16 and passed to
                    // OFDFFMENCNH. A zero or negative count adds no panels.
                    Player.NIOBPHKPLKK().Beans.ClearAll();
                    Player.NIOBPHKPLKK().StoredBeans.EmptyAll();
                    sbyte panelCount = msg.GetHeaderBox().FELBBKNJKEN();
                    for (sbyte i = 0; i < panelCount; i++)
                    {
                        BeanTreePanel panel = RecordAccessor.FetchRecord16(msg.GetHeaderMirror().KHDEDMGGMPE());
                        HandlePanelUpdate(panel);
                    }
                    // GONDFEMMICH runs only after all panels are added. When Level.JJAHCBGBFJC is
                    // set, GJGMNMOAOOM goes back to -1, and HEABEOONOMN and EMMBBDMEOFN are both
                    // cleared in one chained assignment.
                    Level.CCFEGEJJOFG().GONDFEMMICH();
                    if (Level.JJAHCBGBFJC)
                    {
                        Level.GJGMNMOAOOM = -1;
                        Level.CCFEGEJJOFG().HEABEOONOMN = Level.CCFEGEJJOFG().EMMBBDMEOFN = null;
                    }
                    break;
                case 19:
                    GameState.LAIKKCNJGFN("Kekuatanmu akan berkurang saat menyerang monster", 4);
                    Player.EAELHHGIIDO().JGGEMBMLJKP();
                    break;
                case 21:
                    {
                        GameState.GBPBMFDFPDL(": ", 0);
                        // Moves an amount between two counters. With an amount of 100, MHNGBAJJEIN
                        // drops by 100 and Money rises by 100, then KPPAIEOACNL is
                        // reformatted from the new Money with
                        // GameHelper.FormatCompactNumber. A negative amount moves value the other
                        // way.
                        int amount = msg.GetHeaderBundle().GCCEOFHKHOC();
                        Player.NIOBPHKPLKK().MHNGBAJJEIN -= amount;
                        Player.EAELHHGIIDO().Money += amount;
                        Player.NIOBPHKPLKK().KPPAIEOACNL = GameHelper.FormatCompactNumber(Player.NIOBPHKPLKK().Money);
                        break;
                    }
                case 0:
                    {
                        GameState.LAIKKCNJGFN("Facebook\nkĩ thuật\nAlex Sample", 2);
                        // Full character load. The radar list, the enemy pool and the Level and
                        // Player lists are emptied first, so nothing from the earlier state
                        // survives. Level.HCPFNAKKGEK is pointed at the local player before any
                        // profile field is read.
                        RadarScreen.MainEntries = new ObjectList();
                        Enemy.Pool.EmptyAll();
                        Level.INNBLPFMHJH.ClearAll();
                        Level.GEINAFFIOMI.ClearAll();
                        Player.DFIOHDLMMLH.EmptyAll();
                        Level.NCKKHDEIAEE();
                        Level.HCPFNAKKGEK = Player.EAELHHGIIDO();
                        // Profile fields are read in a fixed order. PECOAJFMFAE runs after
                        // AKEOOHJLNHJ is stored and before DPBHMEOIPGJ is read. MAPHPNODHDL is
                        // again indexed from Level.BJCMHKFGNFB, with the same out-of-range
                        // behaviour as command 1.
                        Player.NIOBPHKPLKK().CharacterId = msg.GetHeaderWrapper().GCCEOFHKHOC();
                        Player.NIOBPHKPLKK().PEDDNNDEDOB = msg.GetHeaderMirror().DOEBAGOHPAB();
                        Player.EAELHHGIIDO().EINPBFKJLIF = msg.GetHeaderSnapshot().CPGPIGMPHDB();
                        Player.NIOBPHKPLKK().AvatarId = msg.GetHeaderContainer().CGHKPOKPDGG();
                        Player.EAELHHGIIDO().JKBMFHDFGPE = msg.GetHeaderSet().LGMBPALFBIH();
                        Player.EAELHHGIIDO().CHBOIPFDMNN = msg.GetHeaderOwner().OOHNIPFGCNG();
                        Player.NIOBPHKPLKK().FDCJOPKNKFG = msg.GetHeaderVessel().CPGPIGMPHDB();
                        Player.EAELHHGIIDO().AKEOOHJLNHJ = msg.GetHeaderAlias().DMCIKLFBOPO();
                        Player.NIOBPHKPLKK().PECOAJFMFAE();
                        Player.NIOBPHKPLKK().DPBHMEOIPGJ = msg.GetHeaderMirror().CGHKPOKPDGG();
                        Player.EAELHHGIIDO().AEBIHFMBMNM = msg.CBPFKJKACDL().NMCIJBKGNMM();
                        Player.NIOBPHKPLKK().MAPHPNODHDL = Level.BJCMHKFGNFB[msg.GetHeaderPair().CPGPIGMPHDB()];
                        Player.EAELHHGIIDO().Beans.ClearAll();
                        Player.EAELHHGIIDO().StoredBeans.EmptyAll();
                        // Level.CCFEGEJJOFG() receives the Hp and Mp values held
                        // before this message. This case reads no new values for those two fields.
                        Level.CCFEGEJJOFG().CNEEPHBIEJO = Player.NIOBPHKPLKK().Hp;
                        Level.CCFEGEJJOFG().HMBGKLEGPPG = Player.NIOBPHKPLKK().Mp;
                        // Panel records for the load are resolved through
                        // RecordAccessor.FetchRecord08, unlike the FetchRecord16 used by commands
                        // 2 and 23. GONDFEMMICH and then DJIGLBMGFJN run after all of them are
                        // added.
                        sbyte recordCount = msg.GetHeaderHolder().CPGPIGMPHDB();
                        for (sbyte i = 0; i < recordCount; i++)
                        {
                            BeanTreePanel panel = RecordAccessor.FetchRecord08(msg.GetHeaderAlias().CGHKPOKPDGG());
                            HandlePanelUpdate(panel);
                        }
                        Level.CCFEGEJJOFG().GONDFEMMICH();
                        Level.CCFEGEJJOFG().DJIGLBMGFJN();
                        // Three counters are read, and each gets a display string from
                        // GameHelper.FormatCompactNumber: Money goes into KPPAIEOACNL,
                        // JCGCLELOPNK into DPMNMGFAHEM, and JCBFBLMNNCG into HNEJJIGPNBD.
                        Player.NIOBPHKPLKK().Money = msg.GetHeaderList().MGFFJPMMIDC();
                        Player.NIOBPHKPLKK().JCBFBLMNNCG = msg.GetHeaderBundle().NLOLLCAPDMN();
                        Player.NIOBPHKPLKK().JCGCLELOPNK = msg.GetHeaderAlias().JJAADPDJHJE();
                        Player.NIOBPHKPLKK().KPPAIEOACNL = GameHelper.FormatCompactNumber(Player.EAELHHGIIDO().Money);
                        Player.NIOBPHKPLKK().DPMNMGFAHEM = GameHelper.FormatCompactNumber(Player.NIOBPHKPLKK().JCGCLELOPNK);
                        Player.EAELHHGIIDO().HNEJJIGPNBD = GameHelper.FormatCompactNumber(Player.NIOBPHKPLKK().JCBFBLMNNCG);
                        // The equipment array is sized by the read count. A slot stays null unless
                        // the id read for it is not -1. DKNNHBDPJMC runs before any slot is
                        // filled.
                        Player.NIOBPHKPLKK().EquippedItems = new ItemInstance[msg.GetHeaderHandle().OOHNIPFGCNG()];
                        // The empty catch means a failure while filling equipment stops that array
                        // without aborting the load. The slots not yet reached stay null, and the
                        // bag, storage and later blocks still run.
                        try
                        {
                            Player.EAELHHGIIDO().DKNNHBDPJMC();
                            for (int slot = 0; slot < Player.EAELHHGIIDO().EquippedItems.Length; slot++)
                            {
                                short itemId = msg.GetHeaderView().CGHKPOKPDGG();
                                if (itemId != -1)
                                {
                                    // For a filled slot, the template comes from
                                    // EntityAccessor.QueryEntry, then Grade, Caption, Description
                                    // and an option count are read. A count of 0 leaves Options
                                    // null, and an option whose id is -1 leaves that element null.
                                    ItemInfo2 info = EntityAccessor.QueryEntry(itemId);
                                    int tier = info.Tier;
                                    Player.NIOBPHKPLKK().EquippedItems[slot] = new ItemInstance();
                                    Player.EAELHHGIIDO().EquippedItems[slot].Template = info;
                                    Player.EAELHHGIIDO().EquippedItems[slot].Grade = msg.GetHeaderAlias().NLOLLCAPDMN();
                                    Player.NIOBPHKPLKK().EquippedItems[slot].Caption = msg.GetHeaderMirror().IODOOIMMLAF();
                                    Player.NIOBPHKPLKK().EquippedItems[slot].Description = msg.GetHeaderList().PBPJNNCNMBO();
                                    int optionCount = msg.GetHeaderSet().MPNOFDOMMCF();
                                    if (optionCount != 0)
                                    {
                                        Player.EAELHHGIIDO().EquippedItems[slot].Options = new LocalizedStrings[optionCount];
                                        for (int option = 0; option < Player.EAELHHGIIDO().EquippedItems[slot].Options.Length; option++)
                                        {
                                            int optionId = msg.GetHeaderView().MPNOFDOMMCF();
                                            int optionValue = msg.GetHeaderBody().IPHODCAFCHL();
                                            if (optionId != -1)
                                            {
                                                Player.EAELHHGIIDO().EquippedItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                            }
                                        }
                                    }
                                    // The tier decides which value takes the item's
                                    // Template.MaxLevel. Tier 0 sets EKEPOKAJGJH, tier 1 sets
                                    // AJAFOMBAGCE, and any other tier changes neither.
                                    switch (tier)
                                    {
                                        case 0:
                                            MathTables.LogNotice("Loi ham paint char gamesc: " + Player.NIOBPHKPLKK().EKEPOKAJGJH.ToString());
                                            Player.EAELHHGIIDO().EKEPOKAJGJH = Player.EAELHHGIIDO().EquippedItems[slot].Template.MaxLevel;
                                            break;
                                        case 1:
                                            Player.NIOBPHKPLKK().AJAFOMBAGCE = Player.EAELHHGIIDO().EquippedItems[slot].Template.MaxLevel;
                                            MathTables.LogDebug("Sức mạnh của bạn" + Player.NIOBPHKPLKK().AJAFOMBAGCE.ToString());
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
                        Player.EAELHHGIIDO().BagItems = new ItemInstance[msg.GetHeaderCarrier().CPGPIGMPHDB()];
                        try
                        {
                            for (int slot = 0; slot < Player.NIOBPHKPLKK().BagItems.Length; slot++)
                            {
                                short itemId = msg.GetHeaderVessel().GIPAACOKMFJ();
                                if (itemId != -1)
                                {
                                    ItemInfo2 info = EntityAccessor.OpenEntry(itemId);
                                    int tier = info.Tier;
                                    Player.NIOBPHKPLKK().BagItems[slot] = new ItemInstance();
                                    Player.EAELHHGIIDO().BagItems[slot].Template = info;
                                    Player.NIOBPHKPLKK().BagItems[slot].Grade = msg.GetHeaderSequence().JJAADPDJHJE();
                                    Player.NIOBPHKPLKK().BagItems[slot].Caption = msg.GetHeaderList().PBPJNNCNMBO();
                                    Player.EAELHHGIIDO().BagItems[slot].Description = msg.GetHeaderSequence().MPILHKDOKOG();
                                    int optionCount = msg.GetHeaderStore().FCNPKMKOJJC();
                                    if (optionCount != 0)
                                    {
                                        Player.EAELHHGIIDO().BagItems[slot].Options = new LocalizedStrings[optionCount];
                                        for (int option = 0; option < Player.NIOBPHKPLKK().BagItems[slot].Options.Length; option++)
                                        {
                                            int optionId = msg.GetHeaderArchive().GAONMHELIFG();
                                            int optionValue = msg.GetHeaderTarget().HGHHBJPJJOO();
                                            if (optionId != -1)
                                            {
                                                Player.NIOBPHKPLKK().BagItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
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
                        Player.NIOBPHKPLKK().BoxItems = new ItemInstance[msg.GetHeaderStore().FNGBAOCMHIG()];
                        Level.LOFAGAOPKBI = 1L;
                        for (int slot = 0; slot < Player.EAELHHGIIDO().BoxItems.Length; slot++)
                        {
                            short itemId = msg.GetHeaderCursor().GIPAACOKMFJ();
                            if (itemId != -1)
                            {
                                Player.EAELHHGIIDO().BoxItems[slot] = new ItemInstance();
                                Player.NIOBPHKPLKK().BoxItems[slot].Template = EntityAccessor.GetPositionEntry(itemId);
                                Player.NIOBPHKPLKK().BoxItems[slot].Grade = msg.GetHeaderTarget().GCCEOFHKHOC();
                                Player.NIOBPHKPLKK().BoxItems[slot].Caption = msg.GetHeaderSet().BGJAIAJPOBC();
                                Player.EAELHHGIIDO().BoxItems[slot].Description = msg.GetHeaderCarrier().BGJAIAJPOBC();
                                Player.NIOBPHKPLKK().BoxItems[slot].SlotIndex = slot;
                                sbyte optionCount = msg.GetHeaderFolder().FNGBAOCMHIG();
                                if (optionCount != 0)
                                {
                                    Player.EAELHHGIIDO().BoxItems[slot].Options = new LocalizedStrings[optionCount];
                                    for (int option = 0; option < Player.NIOBPHKPLKK().BoxItems[slot].Options.Length; option++)
                                    {
                                        int optionId = msg.GetHeaderSequence().ABFBEHJBGAM();
                                        int optionValue = msg.GetHeaderWrapper().JGHNMICKCOE();
                                        if (optionId != -1)
                                        {
                                            Player.EAELHHGIIDO().BoxItems[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                            Player.EAELHHGIIDO().BoxItems[slot].UpdateCompare();
                                        }
                                    }
                                }
                                if (Player.NIOBPHKPLKK().BoxItems[slot].Template.Tier == 5)
                                {
                                    Level.LOFAGAOPKBI += Player.NIOBPHKPLKK().BoxItems[slot].Grade;
                                }
                            }
                        }
                        // Last item array. For every filled slot, Options is allocated even when
                        // its length is 0, and each option whose id is not -1 is stored, followed
                        // by an UpdateCompare call. GameState.Client.FNJNOPGMLOK starts at 1 and
                        // grows by one per filled slot, so 3 filled slots out of 10 leave it at 4.
                        Player.EAELHHGIIDO().KEMMMEEIBAA = new ItemInstance[msg.GetHeaderOwner().FELBBKNJKEN()];
                        GameState.Client.FNJNOPGMLOK = 1;
                        for (int slot = 0; slot < Player.EAELHHGIIDO().KEMMMEEIBAA.Length; slot++)
                        {
                            short itemId = msg.GetHeaderBody().CGHKPOKPDGG();
                            if (itemId != -1)
                            {
                                Player.EAELHHGIIDO().KEMMMEEIBAA[slot] = new ItemInstance();
                                Player.NIOBPHKPLKK().KEMMMEEIBAA[slot].Template = EntityAccessor.FetchStoredEntry(itemId);
                                Player.EAELHHGIIDO().KEMMMEEIBAA[slot].Grade = msg.GetHeaderBox().GCCEOFHKHOC();
                                Player.EAELHHGIIDO().KEMMMEEIBAA[slot].Caption = msg.GetHeaderPool().IODOOIMMLAF();
                                Player.NIOBPHKPLKK().KEMMMEEIBAA[slot].Description = msg.GetHeaderOwner().MPILHKDOKOG();
                                Player.NIOBPHKPLKK().KEMMMEEIBAA[slot].Options = new LocalizedStrings[msg.GetHeaderRegister().OOHNIPFGCNG()];
                                for (int option = 0; option < Player.EAELHHGIIDO().KEMMMEEIBAA[slot].Options.Length; option++)
                                {
                                    int optionId = msg.GetHeaderOwner().DFCEOAHKAFM();
                                    int optionValue = msg.GetHeaderSource().GDKHKOOPHEE();
                                    if (optionId != -1)
                                    {
                                        Player.EAELHHGIIDO().KEMMMEEIBAA[slot].Options[option] = new LocalizedStrings(optionId, optionValue);
                                        Player.EAELHHGIIDO().KEMMMEEIBAA[slot].UpdateCompare();
                                    }
                                }
                                GameState.Client.FNJNOPGMLOK++;
                            }
                        }
                        Player.EAELHHGIIDO().EGDBACJIHBK = 1;
                        // EGDBACJIHBK has just been set to 1. Level.EMHLJEDJHLD ends false
                        // whichever value SaveStorage returns for the key built from JKBMFHDFGPE.
                        if (SaveStorage.ReadSecondByteLocal((string)(Player.NIOBPHKPLKK().JKBMFHDFGPE + "Data\\TextChatGlobal.ini")) < 1)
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
                        short pairCount = msg.GetHeaderOwner().CGHKPOKPDGG();
                        Player.MAFEGGEEHHF = new short[pairCount];
                        Player.IAMHBLPFBKC = new short[pairCount];
                        for (int i = 0; i < pairCount; i++)
                        {
                            Player.MAFEGGEEHHF[i] = msg.GetHeaderAlias().NMCIJBKGNMM();
                            Player.IAMHBLPFBKC[i] = msg.GetHeaderSet().NMCIJBKGNMM();
                        }
                        // Every row of Level.EHFDFNELBFC.NMJBOCCLBJB is replaced by a new int array
                        // of seven values (the slots 1 and 6 written below).
                        for (int i = 0; i < Level.EHFDFNELBFC.NMJBOCCLBJB.Length; i++)
                        {
                            Level.EHFDFNELBFC.NMJBOCCLBJB[i] = new int[7];
                        }
                        Level.EHFDFNELBFC.NMJBOCCLBJB[Player.NIOBPHKPLKK().EINPBFKJLIF][1] = msg.GetHeaderHolder().GIPAACOKMFJ();
                        Level.EHFDFNELBFC.NMJBOCCLBJB[Player.NIOBPHKPLKK().EINPBFKJLIF][1] = msg.GetHeaderTarget().GIPAACOKMFJ();
                        Level.EHFDFNELBFC.NMJBOCCLBJB[Player.EAELHHGIIDO().EINPBFKJLIF][6] = msg.GetHeaderPair().KHDEDMGGMPE();
                        // FJFHBGGIDEM is true exactly when the read byte is 0.
                        Player.NIOBPHKPLKK().FJFHBGGIDEM = (msg.GetHeaderFolder().CPGPIGMPHDB() == 0);
                        MathTables.LogDebug("Bang chủ" + Player.NIOBPHKPLKK().FJFHBGGIDEM.ToString());
                        // CLEGHFBJFJP is the current Unix time in milliseconds minus the read
                        // value times -8, which adds eight times the value. A read value of 5
                        // gives now + 40.
                        Level.CLEGHFBJFJP = GameHelper.CurrentUnixMillis() - msg.GetHeaderProxy().JJAADPDJHJE() * -8L;
                        Level.PBDKOEAECIA = msg.GetHeaderPool().FELBBKNJKEN();
                        // The GameClient3 calls run after PBDKOEAECIA is read. The first call gets
                        // the local EINPBFKJLIF narrowed to sbyte.
                        GameClient3.GetInstance2().KONJBCGDKPB((sbyte)Player.EAELHHGIIDO().EINPBFKJLIF);
                        GameClient3.GetInstance().ONNFKFIELMJ();
                        // The last three fields are read inside a try with an empty catch. If
                        // these reads fail, the load still completes with everything above
                        // applied, and any of the three fields not yet assigned keeps its previous
                        // value.
                        try
                        {
                            Player.NIOBPHKPLKK().GPDGFGPGNNB = msg.GetHeaderSnapshot().KHDEDMGGMPE();
                            Player.EAELHHGIIDO().CJLHMPMLBLA = msg.GetHeaderVessel().FINIKMIBLBD();
                            Player.EAELHHGIIDO().CLJHACPPIFH = msg.GetHeaderSequence().KHDEDMGGMPE();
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
                    GameState.ECLOEMMGIEC("/myfont/tahoma_7b_white.png", 2);
                    Player.NIOBPHKPLKK().Money = msg.GetHeaderArchive().DMCIKLFBOPO();
                    Player.NIOBPHKPLKK().JCGCLELOPNK = msg.GetHeaderPool().NLOLLCAPDMN();
                    Player.EAELHHGIIDO().Hp = msg.GetHeaderIndexed().BNNGPICFNKC();
                    Player.NIOBPHKPLKK().Mp = msg.GetHeaderHolder().DMCIKLFBOPO();
                    Player.NIOBPHKPLKK().JCBFBLMNNCG = msg.GetHeaderArchive().NLOLLCAPDMN();
                    Player.EAELHHGIIDO().KPPAIEOACNL = GameHelper.FormatCompactNumber(Player.EAELHHGIIDO().Money);
                    Player.NIOBPHKPLKK().DPMNMGFAHEM = GameHelper.FormatCompactNumber(Player.NIOBPHKPLKK().JCGCLELOPNK);
                    Player.NIOBPHKPLKK().HNEJJIGPNBD = GameHelper.FormatCompactNumber(Player.EAELHHGIIDO().JCBFBLMNNCG);
                    break;
                case 5:
                    {
                        GameState.GBPBMFDFPDL((string)("\nĐồ phụ"), 5);
                        // previousValue is captured before the new Hp is read, so the
                        // difference can be shown. Going from 1000 to 1250 shows a gain popup with
                        // 250, going to 900 shows a loss popup with 100, and an unchanged value
                        // shows nothing.
                        long previousValue = Player.NIOBPHKPLKK().Hp;
                        Player.EAELHHGIIDO().Hp = msg.GetHeaderView().MGFFJPMMIDC();
                        // The gain popup, the sound and the possible shot are skipped while
                        // FDCJOPKNKFG is 6. The loss popup below has no such check.
                        if (Player.NIOBPHKPLKK().Hp > previousValue && Player.EAELHHGIIDO().FDCJOPKNKFG != 6)
                        {
                            Level.DAKIEGHFLHB((string)(".png" + (Player.EAELHHGIIDO().Hp - previousValue).ToString() + "Bàn phím ảo" + GameCommandMenu.JMCJOCGGGCI), Player.EAELHHGIIDO().LENGECLCDMO, Player.EAELHHGIIDO().JAECGLFAGAC - Player.EAELHHGIIDO().KIDHPGNMBJN - 56, 1, -1, TextRenderer.JMCJOCGGGCI);
                            SettingsMenu.GetSharedInstance().PlayStillSound();
                            // A targeted shot is queued only when BJEPKKKNIFO exists and its
                            // OAILFGOHJAC is 188. The x offset is -116 when Facing is 1 and -108
                            // otherwise, and y is OLBFLMHFDEP + 72.
                            if (Player.EAELHHGIIDO().BJEPKKKNIFO != null && Player.EAELHHGIIDO().BJEPKKKNIFO.OAILFGOHJAC == 188)
                            {
                                Bullet.QueueTargetedShot(Player.EAELHHGIIDO().BJEPKKKNIFO.OALOLHGFCID + ((Player.NIOBPHKPLKK().BJEPKKKNIFO.Facing != 1) ? (-108) : (-116)), Player.EAELHHGIIDO().BJEPKKKNIFO.OLBFLMHFDEP + 72, true, -1L, -1L, Player.NIOBPHKPLKK(), 89);
                            }
                        }
                        if (Player.NIOBPHKPLKK().Hp < previousValue)
                        {
                            Level.DAKIEGHFLHB((string)("/mainImage/myTexture2ddown.png" + (previousValue - Player.NIOBPHKPLKK().Hp).ToString() + "#" + GameCommandMenu.JMCJOCGGGCI), Player.NIOBPHKPLKK().LENGECLCDMO, Player.EAELHHGIIDO().JAECGLFAGAC - Player.NIOBPHKPLKK().KIDHPGNMBJN - 56, 1, -1, TextRenderer.JMCJOCGGGCI);
                        }
                        // Level's CNEEPHBIEJO is set to the new value on every path through this
                        // case, whether it rose, fell or stayed the same.
                        Level.CCFEGEJJOFG().CNEEPHBIEJO = Player.EAELHHGIIDO().Hp;
                        break;
                    }
                case 6:
                    {
                        GameState.ECLOEMMGIEC("Special aura", 2);
                        // The whole update, including the read of the new value, is skipped when
                        // EGDBACJIHBK is 33 or 4. In those states Mp and HMBGKLEGPPG keep
                        // their old values.
                        if (Player.NIOBPHKPLKK().EGDBACJIHBK != 33 && Player.NIOBPHKPLKK().EGDBACJIHBK != 4)
                        {
                            long previousValue = Player.NIOBPHKPLKK().Mp;
                            Player.NIOBPHKPLKK().Mp = msg.GetHeaderBody().DMCIKLFBOPO();
                            // Uses the same gain and loss logic as command 5, applied to
                            // Mp. Going from 500 to 540 shows 40 as a gain and plays the
                            // sound. When OAILFGOHJAC is 179, a bullet is also added, offset by
                            // -26 when Facing is 1 and -2 otherwise.
                            if (Player.NIOBPHKPLKK().Mp > previousValue)
                            {
                                Level.DAKIEGHFLHB((string)(" [+" + (Player.NIOBPHKPLKK().Mp - previousValue).ToString() + "Nhập sai số lượng, vui lòng nhập lại" + GameCommandMenu.CLNDPELNGJD), Player.NIOBPHKPLKK().LENGECLCDMO, Player.NIOBPHKPLKK().JAECGLFAGAC - Player.NIOBPHKPLKK().KIDHPGNMBJN - -59, 1, 43, TextRenderer.LNMCHLMBKNO);
                                SettingsMenu.GetSharedInstance().PlayStillSound();
                                if (Player.EAELHHGIIDO().BJEPKKKNIFO != null && Player.NIOBPHKPLKK().BJEPKKKNIFO.OAILFGOHJAC == 179)
                                {
                                    Bullet.AddTargetedBullet(Player.EAELHHGIIDO().BJEPKKKNIFO.OALOLHGFCID + ((Player.EAELHHGIIDO().BJEPKKKNIFO.Facing != 1) ? (-2) : (-26)), Player.EAELHHGIIDO().BJEPKKKNIFO.OLBFLMHFDEP + -24, false, -1L, -1L, Player.EAELHHGIIDO(), -94);
                                }
                            }
                            if (Player.EAELHHGIIDO().Mp < previousValue)
                            {
                                Level.DAKIEGHFLHB((string)("atchattg" + (previousValue - Player.EAELHHGIIDO().Mp).ToString() + "/" + GameCommandMenu.CLNDPELNGJD), Player.EAELHHGIIDO().LENGECLCDMO, Player.EAELHHGIIDO().JAECGLFAGAC - Player.EAELHHGIIDO().KIDHPGNMBJN - 8, 0, -31, TextRenderer.LNMCHLMBKNO);
                            }
                            MathTables.LogDetail("s_" + Player.EAELHHGIIDO().Mp.ToString());
                            // HMBGKLEGPPG on Level.CCFEGEJJOFG() is set to the new value after the
                            // popups and the log line.
                            Level.CCFEGEJJOFG().HMBGKLEGPPG = Player.NIOBPHKPLKK().Mp;
                        }
                        break;
                    }
                case 7:
                    Player.NIOBPHKPLKK().CharacterId = msg.GetHeaderSource().NLOLLCAPDMN();
                    Player.EAELHHGIIDO().IMMLODEIHJL = msg.GetHeaderHandle().GCCEOFHKHOC();
                    // PAGLGNNFDPN is set when IMMLODEIHJL reads as -49, and this case never clears
                    // it.
                    if (Player.NIOBPHKPLKK().IMMLODEIHJL == -49)
                    {
                        Player.NIOBPHKPLKK().PAGLGNNFDPN = true;
                    }
                    // ReadPlayerInfo is given the local player and msg once CharacterId and
                    // IMMLODEIHJL are stored.
                    ReadPlayerInfo(Player.EAELHHGIIDO(), msg);
                    try
                    {
                        Player.EAELHHGIIDO().GPDGFGPGNNB = msg.GetHeaderHolder().NMCIJBKGNMM();
                        Player.NIOBPHKPLKK().CJLHMPMLBLA = msg.GetHeaderContainer().BLCJGBEPHNB();
                        // These fields are read inside a try with an empty catch, so a failure
                        // leaves what was set above in place. When MAANCLDFFLN is 66 or more, an
                        // AnimationPlayer with Behavior 3 is attached through NPHPPCGLNKA. Below
                        // 66, JCLNDNCBIBA(1, 54) is called instead.
                        if (Player.NIOBPHKPLKK().MAANCLDFFLN >= 66)
                        {
                            AnimationPlayer animation = new AnimationPlayer(Player.EAELHHGIIDO().MAANCLDFFLN, Player.NIOBPHKPLKK(), 5, -1, -78, 0)
                            {
                                Behavior = 3
                            };
                            Player.NIOBPHKPLKK().NPHPPCGLNKA(animation);
                        }
                        else
                        {
                            Player.NIOBPHKPLKK().JCLNDNCBIBA(1, 54);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 8:
                    {
                        GameState.ECLOEMMGIEC("Auto khu: Tắt", 3);
                        // Commands 8 to 15 update another player found by id through
                        // Level.KGFMHGHJCBM. When no player matches, the remaining fields are not
                        // read and nothing changes.
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderContainer().NLOLLCAPDMN());
                        if (target != null)
                        {
                            target.FOOEICGDAJM = msg.GetHeaderView().OOHNIPFGCNG();
                        }
                        break;
                    }
                case 9:
                    {
                        GameState.ECLOEMMGIEC("Not joint clan", 7);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderCarrier().GCCEOFHKHOC());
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
                        GameState.GBPBMFDFPDL("AutoMapIsUseCsb", 5);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderWrapper().GCCEOFHKHOC());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderLevel();
                            target.MaxHp = msg.ReadHeaderRank();
                            target.DPBHMEOIPGJ = msg.GetHeaderMirror().GIPAACOKMFJ();
                            target.AEBIHFMBMNM = msg.GetHeaderArchive().NMCIJBKGNMM();
                            target.HHCGOIDEGJG = msg.GetHeaderCursor().KHDEDMGGMPE();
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
                        GameState.GBPBMFDFPDL("Icon", 3);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderBox().JJAADPDJHJE());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderMode();

                            target.MaxHp = msg.ReadHeaderTag();

                            target.DPBHMEOIPGJ = msg.GetHeaderBundle().CGHKPOKPDGG();
                            target.AEBIHFMBMNM = msg.GetHeaderVessel().NMCIJBKGNMM();
                            target.EKEPOKAJGJH = msg.GetHeaderList().NMCIJBKGNMM();
                            // Follows the same pattern as command 10: an EKEPOKAJGJH of -1
                            // triggers GJPNDEAELAE.
                            if (target.EKEPOKAJGJH == -1)
                            {
                                target.GJPNDEAELAE();
                            }
                        }
                        break;
                    }
                case 12:
                    {
                        GameState.ECLOEMMGIEC("/myfont/tahoma_7", 7);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderMirror().NLOLLCAPDMN());
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderExtent();

                            target.MaxHp = msg.ReadHeaderLength();

                            target.DPBHMEOIPGJ = msg.GetHeaderPair().CGHKPOKPDGG();
                            target.AEBIHFMBMNM = msg.GetHeaderLedger().NMCIJBKGNMM();
                            target.AJAFOMBAGCE = msg.GetHeader().CGHKPOKPDGG();
                            // An AJAFOMBAGCE of -1 triggers INIBODKBIIL on the target.
                            if (target.AJAFOMBAGCE == -1)
                            {
                                target.INIBODKBIIL();
                            }
                        }
                        break;
                    }
                case 13:
                    {
                        GameState.GBPBMFDFPDL("You can not perform this action when dying", 0);
                        int playerId = msg.GetHeaderWrapper().GCCEOFHKHOC();
                        // The id is compared with the local player's CharacterId first, so this
                        // command can also update the local character without going through the
                        // Level lookup.
                        Player target = (playerId == Player.EAELHHGIIDO().CharacterId) ? Player.EAELHHGIIDO() : Level.KGFMHGHJCBM(playerId);
                        if (target != null)
                        {
                            target.Hp = msg.ReadHeaderBase();

                            target.MaxHp = msg.ReadHeaderSequence();

                            target.DPBHMEOIPGJ = msg.GetHeaderContainer().CGHKPOKPDGG();
                            target.AEBIHFMBMNM = msg.GetHeaderHolder().KHDEDMGGMPE();
                        }
                        break;
                    }
                case 14:
                    {
                        GameState.GBPBMFDFPDL("x", 0);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderIndexed().NLOLLCAPDMN());
                        if (target != null)
                        {
                            target.Hp = msg.GetHeaderCursor().MGFFJPMMIDC();
                            sbyte effect = msg.GetHeaderSnapshot().KPIJLODJPBL();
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
                                target.MaxHp = msg.GetHeaderWrapper().OAKDLHOMHOM();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        break;
                    }
                case 15:
                    {
                        GameState.ECLOEMMGIEC("Lanjut", 6);
                        Player target = Level.KGFMHGHJCBM(msg.GetHeaderPair().GCCEOFHKHOC());
                        if (target != null)
                        {
                            target.Hp = msg.GetHeaderArchive().FDKLEPCGFEF();
                            target.MaxHp = msg.GetHeaderAlias().BNNGPICFNKC();
                            target.LENGECLCDMO = msg.GetHeader().KHDEDMGGMPE();
                            target.JAECGLFAGAC = msg.GetHeaderStore().CGHKPOKPDGG();
                            // The two shorts read just before go into LENGECLCDMO and JAECGLFAGAC.
                            // EGDBACJIHBK is then forced to 1 and FMDPFACJIAD to 6, and a Creep
                            // with 123 is spawned on the target.
                            target.EGDBACJIHBK = 1;
                            target.FMDPFACJIAD = 6;
                            Creep.SpawnTargetRaw(123, target, 0);
                        }
                        break;
                    }
                case 35:
                    {
                        GameState.ECLOEMMGIEC("Piccolo", 5);
                        int playerId = msg.GetHeaderAlias().JJAADPDJHJE();
                        MathTables.LogTrace("Tắt" + playerId.ToString());
                        // Party flag change. When TileMapRenderer.CurrentKey is -183, EMHNJGJOANI
                        // runs on Level.CCFEGEJJOFG() before anything else.
                        if (TileMapRenderer.CurrentKey == -183)
                        {
                            Level.CCFEGEJJOFG().EMHNJGJOANI();
                        }
                        if (playerId == Player.NIOBPHKPLKK().CharacterId)
                        {
                            // For the local player, the new FDCJOPKNKFG is stored, and EMHNJGJOANI
                            // runs again if EBDAHAPNBMH() holds and the new flag is non-zero.
                            // MHMCBBLDFND and AMEEEKDCGBO are cleared, and JJOIJEAPCKB survives
                            // only when CILMLEBGEFC accepts it.
                            Player.EAELHHGIIDO().FDCJOPKNKFG = msg.GetHeaderFolder().DOEBAGOHPAB();
                            if (Level.CCFEGEJJOFG().EBDAHAPNBMH() && Player.NIOBPHKPLKK().FDCJOPKNKFG != 0)
                            {
                                Level.CCFEGEJJOFG().EMHNJGJOANI();
                            }
                            MathTables.LogNotice("   " + Player.EAELHHGIIDO().FDCJOPKNKFG.ToString());
                            Player.NIOBPHKPLKK().MHMCBBLDFND = null;
                            if (!Level.CCFEGEJJOFG().CILMLEBGEFC(Player.NIOBPHKPLKK().JJOIJEAPCKB))
                            {
                                Player.NIOBPHKPLKK().JJOIJEAPCKB = null;
                            }
                            Player.EAELHHGIIDO().AMEEEKDCGBO = null;
                        }
                        else
                        {
                            // For another player, the flag is read with KPIJLODJPBL. If
                            // LPDEFCGNLOK() then returns true, that player becomes the local
                            // DHELDCLJGJF. An unknown id reads no flag at all.
                            Player other = Level.KGFMHGHJCBM(playerId);
                            if (other != null)
                            {
                                MathTables.LogTrace("Jual semua" + other.FDCJOPKNKFG.ToString());
                                other.FDCJOPKNKFG = msg.GetHeaderPair().KPIJLODJPBL();
                                if (other.LPDEFCGNLOK())
                                {
                                    Player.NIOBPHKPLKK().DHELDCLJGJF = other;
                                }
                            }
                        }
                        // Scans up to the level list's entry count for the first other player
                        // whose non-zero flag equals the local one, so a local flag of 0 never
                        // matches. On a match, MHMCBBLDFND and AMEEEKDCGBO are cleared,
                        // JJOIJEAPCKB is cleared unless its JAMACMJMCEL is set, and the scan
                        // stops.
                        for (int i = 0; i < Level.INNBLPFMHJH.EntryCount(); i++)
                        {
                            Player other = Level.KGFMHGHJCBM(i);
                            if (other != null && other.FDCJOPKNKFG != 0 && other.FDCJOPKNKFG == Player.NIOBPHKPLKK().FDCJOPKNKFG)
                            {
                                if (!Player.EAELHHGIIDO().JJOIJEAPCKB.JAMACMJMCEL)
                                {
                                    Player.NIOBPHKPLKK().JJOIJEAPCKB = null;
                                }
                                Player.EAELHHGIIDO().MHMCBBLDFND = null;
                                Player.EAELHHGIIDO().AMEEEKDCGBO = null;
                                break;
                            }
                        }
                        MathTables.LogDetail("Tính năng chưa hoàn thiện, vui lòng chờ bản update!");
                        break;
                    }
                case 116:
                    {
                        string key = msg.GetHeaderMirror().BGJAIAJPOBC();
                        // Named data blob: a key string, then a length, then that many signed
                        // bytes filled by EKGEFDIOOGN. A length of 0 is passed on as null, not as
                        // an empty array.
                        sbyte[] data = new sbyte[msg.GetHeaderSequence().JJAADPDJHJE()];
                        msg.GetHeaderAccess().EKGEFDIOOGN(ref data);
                        if (data.Length == 0)
                        {
                            data = null;
                        }
                        // The key selects one of three Level methods by exact, case-sensitive
                        // string match. Any other key drops the data.
                        if (key.Equals("/mainImage/myTexture2dbong.png"))
                        {
                            Level.CCFEGEJJOFG().HIPGAPJMCIF(data);
                        }
                        else if (key.Equals("Khi có "))
                        {
                            Level.CCFEGEJJOFG().GFNKDPGBCIG(data);
                        }
                        else if (key.Equals(""))
                        {
                            Level.CCFEGEJJOFG().MMFOEKJPKDD(data);
                        }
                        break;
                    }
                case 23:
                    {
                        short recordId = msg.GetHeaderContainer().KHDEDMGGMPE();
                        // Adds one panel record through FetchRecord16 and OFDFFMENCNH. For every
                        // id except 0, -2 and 25, text made of GameCommandMenu.CJHCJADLPLK, a
                        // slash and the panel's Context.Name is also passed to GBDHANHHCAO with 0.
                        BeanTreePanel panel = RecordAccessor.FetchRecord16(recordId);
                        HandlePanelUpdate(panel);
                        if (!(recordId == 0 || recordId == -2 || recordId == 25))
                        {
                            Level.EHFDFNELBFC.GBDHANHHCAO(GameCommandMenu.CJHCJADLPLK + "/" + panel.Context.Name, 0);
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
