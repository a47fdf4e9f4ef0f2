/*
 * Reads server frames in three ways: a status byte that is read and discarded, a jagged byte table
 * stored under a key, and command frames that become a PlayerRecord. For commands, the mode byte
 * picks which extra fields follow. The shared Level.ShowNotice flag is cleared, set by the mode,
 * then may be forced off before the record goes to ReconcilePlayerPass10. Each method catches its
 * own exceptions.
 */
using System;
using Newtonsoft.Json.Linq;

public partial class GameMessageHandler : IWidgetControl
{
    public void ReceiveStatus(Frame frame)
    {
        try
        {
            // The value is read and thrown away, so this only moves the reader forward; a failed
            // read is logged.
            frame.GetHeaderIndexed().ReadSByte();
        }
        catch (Exception exp)
        {
            UnityEngine.Debug.LogError(exp.ToString());
        }
    }
    private void ReceiveIntMatrix(Frame frame, int key)
    {
        try
        {
            // The layout is a row count, then for each row a length followed by that many bytes.
            // For example, bytes 2,1,7,2,3,4 give {{7},{3,4}}.
            int num = frame.GetHeaderPair().ReadByte();
            int[][] data = new int[num][];
            for (int i = 0; i < num; i++)
            {
                int num2 = frame.GetHeaderPair().ReadByte();
                data[i] = new int[num2];
                for (int j = 0; j < num2; j++)
                {
                    data[i][j] = frame.GetHeaderPair().ReadByte();
                }
            }
            // The key is turned into a string by concatenation, so 5 becomes "5". A failed read
            // reaches the empty catch before this line, so nothing is stored.
            DataSender.Store(key + string.Empty, data);
        }
        catch (Exception)
        {
        }
    }
    public void ProcessCommand(Frame frame, int commandId)
    {
        try
        {
            PlayerRecord record = new PlayerRecord();
            // The mode is stored and also kept locally to choose which fields follow; reads must
            // stay in the sender's order.
            int mode = (record.Mode = frame.GetHeaderPair().ReadByte());
            record.Id = frame.GetHeaderPair().ReadInt();
            record.Rank = frame.GetHeaderPair().ReadInt();
            record.Name = frame.GetHeaderPair().ReadString();
            record.Tier = frame.GetHeaderPair().ReadByte();
            // An offset is added to the read value, so 5 is stored as 1000000005.
            record.LastTick = frame.GetHeaderPair().ReadInt() + 1000000000;
            bool isComplete = false;
            // The flag is cleared first so it reflects only this command.
            Level.ShowNotice = false;
            switch (mode)
            {
                case 0:
                    {
                        string text = frame.GetHeaderPair().ReadString();
                        Level.ShowNotice = true;
                        // Text wider than the default width minus 60 is wrapped at the width minus
                        // 10; otherwise it becomes one line.
                        if (TextRenderer.Default.MeasureWidth(text) > BeanSession.DefaultWidth - 60)
                        {
                            record.Labels = TextRenderer.Default.WrapText(text, BeanSession.DefaultWidth - 10);
                        }
                        else
                        {
                            record.Labels = new string[1] { text };
                        }
                        record.Faction = frame.GetHeaderPair().ReadByte();
                        break;
                    }
                case 1:
                    record.Current = frame.GetHeaderPair().ReadByte();
                    record.MaxCount = frame.GetHeaderPair().ReadByte();
                    isComplete = frame.GetHeaderPair().ReadByte() == 1;
                    if (isComplete)
                    {
                        Level.ShowNotice = true;
                    }
                    // The join option appears only for another player's record with free slots,
                    // such as Current 3 of MaxCount 4; a full record sets Notes to null.
                    if (record.Rank != Player.GetMe().CharId)
                    {
                        if (record.Current < record.MaxCount)
                        {
                            record.Notes = new string[1] { GameCommandMenu.JoinText };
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
                    // The accept and decline choices are added only when the local player's Tier
                    // is 0.
                    if (Player.GetMe().Tier == 0)
                    {
                        Level.ShowNotice = true;
                        record.Notes = new string[2] { GameCommandMenu.AcceptText, GameCommandMenu.DeclineText };
                    }
                    break;
            }
            // These checks override the mode's choice: no notice away from the play level or on
            // client screen mode 0 with SelectedIndex2 3.
            if (GameState.CurrentLevel != Level.PlayLevel)
            {
                Level.ShowNotice = false;
            }
            else if (GameState.Client.IsActive && GameState.Client.Mode == 0 && GameState.Client.SelectedIndex2 == 3)
            {
                Level.ShowNotice = false;
            }
            PlayerRecord.ReconcilePlayerPass10(record, commandId, isComplete);
        }
        catch (Exception)
        {
            // On any failure the frame opcode is reported instead, and the record is not
            // reconciled.
            SharedStateSyncer.SyncSharedSlot008("LOI TAI CMD -= " + frame.Opcode);
        }
    }
}
