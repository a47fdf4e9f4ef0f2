/*
 * Parses a boss-spawn announcement into name, location and map id, then draws it as a timed line
 * whose font depends on whether the location matches the current map and whether a character with
 * that name is present.
 */
using System;
using System.Linq;
using UnityEngine;

public class SpawnAlert
{
    public string MonsterName;
    public string Location;
    public int ZoneId;
    public DateTime CreatedAt;

    public SpawnAlert(string message)
    {
        // Each occurrence of the message's first five characters and of the two fixed phrases
        // becomes a separator, so the name lands in parts[1] and the location in parts[2]; without
        // both phrases indexing throws.
        message = message.Replace(message.Substring(0, 5), "|");
        message = message.Replace(" vừa xuất hiện tại", "|");
        message = message.Replace(" khu vực", "|");
        string[] parts = message.Split('|');
        MonsterName = parts[1].Trim();
        Location = parts[2].Trim();
        ZoneId = AutoAttackRunner.GetMapId(Location);
        CreatedAt = DateTime.Now;
    }

    public void SendChatLine(UiPainter painter, int x, int y, int align)
    {
        TimeSpan elapsed = DateTime.Now.Subtract(CreatedAt);
        int seconds = (int)elapsed.TotalSeconds;
        TextRenderer renderer = TextRenderer.DefaultFont;
        // Comparison ignores case and surrounding spaces; the found-font check runs only inside a
        // match.
        if (TileMapRenderer.StatusText.Trim().ToLower() == Location.Trim().ToLower())
        {
            renderer = TextRenderer.CurrentMapFont;
            for (int i = 0; i < Level.Characters.Size(); i++)
            {
                if (((Player)Level.Characters.Get(i)).Name == MonsterName)
                {
                    renderer = TextRenderer.FoundFont;
                    break;
                }
            }
        }
        // Under 60 seconds shows seconds, otherwise whole minutes, e.g. 125 seconds gives "2p".
        renderer.DrawString(painter, string.Concat(new string[]
		{
            MonsterName,
            " - ",
            Location,
            " - ",
            seconds < 60 ? seconds.ToString() + "s" : (int)elapsed.TotalMinutes + "p",
            " trước <<<"
		}), x, y, align);
    }
}
