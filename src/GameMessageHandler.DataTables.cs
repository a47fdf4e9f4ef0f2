/*
 * Parses item, text-record and value tables from a live reader or from cached bytes, and loads one
 * player item's details. DispatchCommand reads a session byte and then a command byte, and fills a
 * table in Level, EntityAccessor or Player. When asked to save, it rewinds to its mark and writes
 * the raw bytes to SaveStorage, so DispatchCommand(Frame) can later replay the cached copy through
 * this same method. HandlePacket runs it without saving. SaveReceivedData turns received bytes
 * into a stored image, and two helpers widen signed bytes to 0–255.
 */
using System;
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    /// <summary>
    /// Reads a slot byte, then the tier, the maximum durability and an open-ended list of option
    /// pairs for that slot of the current player's items.
    /// </summary>
    public void LoadPlayerItems(Frame frame)
    {
        try
        {
            int slot = frame.GetHeaderPair().ReadByteOffsetWrap();
            ItemInstance item = Level.CurrentPlayer.Items[slot];
            item.Tier = frame.GetHeaderPair().ReadInt32BigEndian();
            item.MaxDurability = frame.GetHeaderPair().GetSByteBeta();
            // The option list is replaced outright, so options from an earlier message are dropped
            // even when the reads below fail.
            item.OptionEntries = new ObjectList();
            try
            {
                // The loop has no exit test; it ends only when a read throws, and the catch below
                // logs that while the item keeps every option added before it.
                while (true)
                {
                    item.OptionEntries.JoinEntry(new LocalizedStrings((int)frame.GetHeaderPair().ReadByteOffsetWrap(), (int)frame.GetHeaderPair().ReadUShortBigEndian()));
                }
            }
            catch (Exception ex)
            {
                SharedStateSyncer.SyncSharedSlot008("Loi tairequestItemPlayer 1" + ex.ToString());
            }
        }
        catch (Exception ex2)
        {
            SharedStateSyncer.SyncSharedSlot008("Loi tairequestItemPlayer 2" + ex2.ToString());
        }
    }

    /// <summary>
    /// Passes -1 and false, so nothing is written to storage; the command value is replaced anyway
    /// by the byte the parser reads.
    /// </summary>
    private void HandlePacket(SignedByteReader reader)
    {
        try
        {
            DispatchCommand(reader, -1, false);
            return;
        }
        catch (Exception ex)
        {
            Debug.Log(".png" + ex.StackTrace.ToString());
            return;
        }
    }

    /// <summary>
    /// The command argument is overwritten from the reader before the switch, so the data alone
    /// picks the case; saveToStorage decides whether the consumed bytes are written back to
    /// SaveStorage after parsing.
    /// </summary>
    private void DispatchCommand(SignedByteReader reader, sbyte command, bool saveToStorage)
    {

        try
        {
            // Sets the mark that the save branches rewind to before copying the remaining bytes.
            reader.SetMarkPos(-4);
            // Each call overwrites Level.SessionId with the first byte, and case 2 later compares
            // it with Level.ExpectedSessionId.
            Level.SessionId = reader.PullSByteThree();
            command = reader.GetSByteBeta();
            switch (command)
            {
                // Clears the current entity set, then reads count entries whose ids are their
                // positions 0 to count-1; a count of 0 leaves the set empty.
                case 1:
                    {
                        EntityAccessor.Current.Clear();
                        short count = reader.ReadInt16FiveMasked();
                        for (short id = 0; id < count; id += 1)
                        {
                            EntityAccessor.DeleteEntity(new ItemInfo2(id, reader.PullSByteThree(), reader.ReadSByteHelper(), reader.ReadPlainString(), reader.ReadPlainString(), reader.ReadSByteHelper(), reader.ReadInt32BigEndian(), reader.ReadInt16SixBytes(), reader.ReadInt16SixBytes(), reader.IsNextAboveOneFagc()));
                        }
                        if (!saveToStorage)
                        {
                            break;
                        }
                        reader.ReturnToMark();
                        sbyte[] array = new sbyte[reader.RemainingBytes()];
                        reader.FillSBytesChecked(ref array);
                        SaveStorage.WriteDataAsync("", array);
                        break;
                    }
                // Fills ids from first up to but not including last: first 100 and last 250 give
                // 150 entries, ids 100 to 249.
                case 2:
                    {
                        sbyte trailer = 0;
                        short first = reader.ReadInt16FiveBytes();
                        short last = reader.ReadInt16BigEndian();
                        for (short id = first; id < last; id += 1)
                        {
                            sbyte kind = reader.RetrieveSByte();
                            sbyte subKind = reader.PullSByteThree();
                            string name = reader.ReadStringDirectLatin();
                            string description = reader.ReadStringDelegate();
                            sbyte tier = reader.GetSByteBeta();
                            int value = reader.ReadMaskedInt();
                            short iconId = reader.ReadInt16SixBytes();
                            short partId = reader.ReadInt16BigEndian();
                            bool flag = reader.IsNextAboveOnePeek();
                            // An entry that fails to persist is skipped so the rest of the range
                            // still loads; its fields were already read, which keeps the reader
                            // aligned for the next entry.
                            try
                            {
                                EntityAccessor.PersistEntity(new ItemInfo2(id, kind, subKind, name, description, tier, value, iconId, partId, flag));
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The byte after the range becomes part of the storage key of the saved
                        // copy.
                        trailer = reader.PullSByte();
                        if (!saveToStorage)
                        {
                            break;
                        }
                        reader.RollBackToMark();
                        sbyte[] array2 = new sbyte[reader.RemainingCount()];
                        reader.FillSBytesChecked(ref array2);

                        SaveStorage.WriteDataSafely("\n-" + trailer.ToString(), array2);
                        Debug.Log("Peti" + Level.SessionId.ToString());
                        SaveStorage.WriteDataAsync("", new sbyte[1]
                        {
                            Level.SessionId
                        });
                        LoginScreen.isWaiting = false;
                        // Tables load and login continues only when all three received versions
                        // and the session id equal the expected ones; any mismatch stops after
                        // saving.
                        if (Level.ExpectedVersionA != Level.ReceivedVersionA || Level.ExpectedVersionB != Level.ReceivedVersionB || Level.ExpectedVersionC != Level.ReceivedVersionC || Level.ExpectedSessionId != Level.SessionId)
                        {
                            break;
                        }
                        Level.GetInstance().LoadDataTables();
                        Level.GetInstance().LoadMapTables();
                        Level.GetInstance().LoadSkillTables();
                        Level.GetInstance().LoadItemTables();
                        GameClient3.GetInstance2().ContinueLogin();
                        break;
                    }
                case 0:
                    // Each text record takes its array index as its id.
                    Level.GetInstance().TextRecords = new TextRecord[(int)reader.ReadUnsignedNext()];
                    for (int index = 0; index < Level.GetInstance().TextRecords.Length; index += 1)
                    {
                        Level.GetInstance().TextRecords[index] = new TextRecord();
                        Level.GetInstance().TextRecords[index].Id = index;
                        Level.GetInstance().TextRecords[index].Text = reader.ReadPlainString();
                        Level.GetInstance().TextRecords[index].Code = reader.ObtainSByte();
                    }
                    if (!saveToStorage)
                    {
                        break;
                    }
                    reader.RevertToMark();
                    sbyte[] array3 = new sbyte[reader.RemainingTotal()];
                    reader.FillSBytesFromOne(ref array3);
                    SaveStorage.WriteDataDirect("", array3);
                    break;
                // Stores four bytes: the two read here followed by two zeros.
                case -38:
                    SaveStorage.WriteDataOnThread("Tarik gold", new sbyte[4]
                    {
                        reader.PullSByteThree(),
                        reader.GetSByteBeta(),
                        0,
                        0
                    });
                    break;
                case -82:
                    Player.ValueTable = ReadJaggedIntArray(reader);
                    if (saveToStorage)
                    {
                        reader.GoBackToMark();
                        sbyte[] array4 = new sbyte[reader.RemainingTotal()];
                        reader.FillSBytesBounded(ref array4);
                        SaveStorage.WriteDataOnThread(",0", array4);
                    }
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex4)
        {
            ex4.ToString();
        }
    }

    /// <summary>
    /// Widens each signed byte to 0–255 by adding 256 to negatives: -1 becomes 255, -128 becomes
    /// 128 and 5 stays 5; an empty array gives an empty result.
    /// </summary>
    public int[] ToIntArrayWithOffset(sbyte[] data)
    {
        int[] array = new int[data.Length];
        for (int index = 0; index < data.Length; index += 1)
        {
            int value = data[index];
            if (value < 0)
            {
                value += 256;
            }
            array[index] = value;
        }
        return array;
    }
    /// <summary>
    /// Reads a name and a variant byte and then the payload; the image is registered under that
    /// name and variant, and the raw bytes are also stored only when the payload is not null. Any
    /// failure is ignored.
    /// </summary>
    private void SaveReceivedData(Frame frame)
    {
        try
        {
            string name = frame.GetHeaderPair().ReadPlainString();
            sbyte variant = frame.GetHeaderPair().GetSByteBeta();
            sbyte[] array = null;


            array = TextTimeHelpers.ReadPacketBytesC(frame);
            PacketDispatcher.Process(array);
            PixelImage image = CreateImageFromBytes(array);
            AssetRegistry.StoreImage(name, image, variant);
            if (array != null)
            {
                AssetRegistry.WriteDataDirect(name, variant, array);
            }
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// Uses the same widening: -56 becomes 200 and 0 stays 0.
    /// </summary>
    public int[] ToUnsignedIntArray(sbyte[] data)
    {
        int[] array = new int[data.Length];
        for (int index = 0; index < data.Length; index += 1)
        {
            int value = data[index];
            if (value < 0)
            {
                value += 256;
            }
            array[index] = value;
        }
        return array;
    }
}
