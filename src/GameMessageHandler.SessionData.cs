/*
 * Reads two server messages into shared game state: session data fills Level's text records and
 * registers items through EntityAccessor, while panel updates change the current Player's active
 * panel and queues. Reads depend on order, so each reader call must match the message layout.
 */
using System;

public partial class GameMessageHandler : IWidgetControl
{
    private void HandleSessionData(SignedByteReader reader)
    {
        Level.SessionId = reader.PullSByte();
        // Existing entities are cleared before the new item list is registered.
        EntityAccessor.Current.ClearEntities();
        Level.GetInstance().TextRecords = new TextRecord[(int)reader.ReadByteOffsetWrap()];
        // The loop starts at 0, so a count of 5 yields records 0 through 4.
        for (int i = 0; i < Level.GetInstance().TextRecords.Length; i++)
        {

            Level.GetInstance().TextRecords[i] = new TextRecord();
            Level.GetInstance().TextRecords[i].Id = i;
            Level.GetInstance().TextRecords[i].Text = reader.ReadStringWideBlock();
            Level.GetInstance().TextRecords[i].Code = reader.RetrieveSByte();
        }

        int itemCount = reader.ReadInt16SixBytes();
        for (int j = 0; j < itemCount; j++)
        {
            // Each item takes its loop index as its short id.
            EntityAccessor.FlushEntity
            (
                new ItemInfo2
                (
                    (short)j,
                    reader.PullSByteThree(),
                    reader.PullSByte(),
                    reader.ReadPlainStringTwo(),
                    reader.ReadPlainStringTwo(),
                    reader.PullSByte(),
                    reader.ReadIntMasked162(),
                    reader.ReadInt16BigEndian(),
                    reader.ReadInt16BigEndian(),
                    reader.IsNextPositiveFagc()
                )
            );
        }
    }

    private void HandlePanelUpdate(BeanTreePanel panel)
    {
        // A panel becomes active only when none is set or its context matches; it is queued either
        // way.
        if (Player.GetCurrent().ActivePanel == null)
        {
            Player.GetCurrent().ActivePanel = panel;
        }
        else if (panel.Context.Equals(Player.GetCurrent().ActivePanel.Context))
        {
            Player.GetCurrent().ActivePanel = panel;
        }
        Player.GetCurrent().ReceivedPanels.AddElement(panel);
        if (panel.Context.CurrentLevel == 1 || panel.Context.CurrentLevel == 4 || panel.Context.CurrentLevel == 2 || panel.Context.CurrentLevel == 3)
        {
            // RequiredOffset 3 with Offset 0 fails here, so the panel is not qualified.
            if (panel.Context.RequiredOffset == 0 || (panel.Context.RequiredOffset > 0 && panel.Offset > 0))
            {
                if (panel.Context.Id == Player.GetCurrent().SelectedId)
                {
                    GameClient3.GetInstance().RefreshSelection(Player.GetCurrent().SelectedId);
                }
                Player.GetCurrent().QualifiedPanels.AddElement(panel);
            }
        }
    }
}
