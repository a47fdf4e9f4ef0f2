/*
 * Parses a boss-spawn notice into a name, a map and a map index with a local timestamp, and draws
 * it in a style set by whether the current map matches and the boss is found there.
 */
using System;
using UnityEngine;

public class BossSpawnAlert
{
	/// <summary>
	/// Linear search that returns the index of the first exact match, or -1.
	/// </summary>
	public int FindMapIndex(string mapName)
	{
		for (int i = 0; i < TileMapRenderer.MenuItems.Length; i++)
		{
			if (TileMapRenderer.MenuItems[i].Equals(mapName))
			{
				return i;
			}
		}
		return -1;
	}

	public string BossName;

	public string MapName;

	public int MapIndex;

	public DateTime CreatedAt;

	public int FindMapIndexLoop(string mapName)
	{
		for (int i = 0; i < TileMapRenderer.MenuItems.Length; i++)
		{
			if (TileMapRenderer.MenuItems[i].Equals(mapName))
			{
				return i;
			}
		}
		return -1;
	}

	public BossSpawnAlert(string message)
	{
		// Both phrasings become '|', so either one splits the same way; if a notice has neither,
		// reading array[1] throws.
		message = message.Replace("BOSS ", "").Replace(" vừa xuất hiện tại ", "|").Replace(" appear at ", "|");
		string[] array = message.Split(new char[]
		{
			'|'
		});
		this.BossName = array[0].Trim();
		this.MapName = array[1].Trim();
		this.MapIndex = this.FindMapIndexLoop(this.MapName);
		this.CreatedAt = DateTime.Now;
	}

	public BossSpawnAlert()
	{
	}

	public void SendFormattedTimeAlert(UiPainter painter, int x, int y, int anchor)
	{
		TimeSpan timeSpan = DateTime.Now.Subtract(this.CreatedAt);
		int num = (int)timeSpan.TotalSeconds;
		TextRenderer renderer = TextRenderer.OtherMapFont;
		// Players are searched only on the matching map, and a name match overrides the on-map
		// style.
		if (TileMapRenderer.CurrentKey == this.MapIndex)
		{
			renderer = TextRenderer.SameMapFont;
			for (int i = 0; i < Level.PlayerList.ItemCount(); i++)
			{
				if (((Player)Level.PlayerList.GetItem(i)).Name.Equals(this.BossName))
				{
					renderer = TextRenderer.MatchedFont;
					break;
				}
			}
		}
		// Under a minute shows truncated seconds, otherwise whole minutes, so 75 s gives 1ph.
		renderer.DrawCaption(painter, string.Concat(new string[]
		{
			this.BossName,
			" - ",
			this.MapName,
			" - ",
			(num < 60) ? (num.ToString() + "s") : (((int)timeSpan.TotalMinutes).ToString() + "ph"),
			" trước"
		}), x, y, anchor);
	}
}
