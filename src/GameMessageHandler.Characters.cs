/*
 * The account's characters (Opcodes.ToClient.ReadCharacterList), which the server sends once the
 * client has its data and again after a new character is made. An account with none gets the
 * create screen (AuraSelectionMenu); otherwise the choose screen (AutoChatScreen) lists them.
 */
using System;
using UnityEngine;

public partial class GameMessageHandler : IWidgetControl
{
    /// <summary>
    /// sbyte count, then per character: int id, text name, short kind, short rank, short slot (the
    /// three parts its row draws) and long amount (the line under its name).
    /// </summary>
    public void ReadCharacterList(Frame frame)
    {
        try
        {
            SignedByteReader reader = frame.GetHeaderPair();
            ItemInfo[] characters = new ItemInfo[reader.ReadSByteField()];
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i] = new ItemInfo(reader.ReadLengthPrefix(), reader.ReadStringRaw(), reader.ReadShortFlag(), reader.ReadShortFlag(), reader.ReadShortFlag(), reader.ReadLongAlt());
            }
            GameState.CloseDialog();
            if (characters.Length == 0)
            {
                // The entries' preview maps are packaged files (LoadLevelData) that this build
                // lacks: an entry without one shows an empty map with no creatures.
                for (int i = 0; i < LookupTables.Rows.Length; i++)
                {
                    if (LookupTables.Rows[i] == null)
                    {
                        LookupTables.Rows[i] = new int[0];
                        LookupTables.Columns[i] = new int[0];
                    }
                    if (LookupTables.Handlers[i] == null)
                    {
                        LookupTables.Handlers[i] = new ObjectList();
                    }
                }
                AuraSelectionMenu.GetInstance().Enter2();
                return;
            }
            AutoChatScreen.Slots = characters;
            AutoChatScreen screen = new AutoChatScreen();
            // The panel: left, top, width and height, centred on the screen.
            screen.layoutOffsets[0] = GameState.Width / 2 - 150;
            screen.layoutOffsets[1] = 20;
            screen.layoutOffsets[2] = 300;
            screen.layoutOffsets[3] = GameState.Height - 40;
            screen.BuildMainMenu((byte)characters.Length);
            screen.Enter();
        }
        catch (Exception ex)
        {
            Debug.LogError("ReadCharacterList: " + ex);
        }
    }
}
