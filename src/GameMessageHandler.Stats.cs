/*
 * The stats tree's levels (Opcodes.ToClient.ReadPlayerStats), which the server sends on entering
 * the world and after each buy from the panel's Stats tab (BeanSession 9000, 9006, 9007). The tab's
 * rows draw them and its buy menus price from them; the answer ends the wait the buy began.
 */
using System;

public partial class GameMessageHandler : IWidgetControl
{
    public void ReadPlayerStats(Frame frame)
    {
        try
        {
            SignedByteReader reader = frame.GetHeader();
            Player player = Player.GetLocal();
            player.FirstStatLevel = reader.ReadInt64BigEndian();
            player.SecondStatLevel = reader.ReadInt64BigEndian();
            player.ThirdStatLevel = reader.ReadInt64BigEndian();
            player.FourthStatLevel = reader.ReadInt64BigEndian();
            player.BonusPercent = reader.ReadSByteOrThrow();
            TextBanner.ClearTextQuiet();
        }
        catch (Exception)
        {
        }
    }
}
