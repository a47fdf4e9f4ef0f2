/*
 * Part of the stand-in for the game's server, written for this client: the stats tree of the
 * panel's Stats tab. Its rows are priced as the tab and its buy menus show them
 * (src/BeanSession.StatUpgradeList.cs, src/BeanSession.ShopAndGarden.cs): rows 0 (HP) and 1 (MP) cost their level plus 1000
 * a unit and rise 20 a unit, row 2 (damage) costs its level times 100 and rises 1, row 3 (defense)
 * costs 100000 times its level plus 5 and rises 1, row 4 (the bonus) costs its threshold and is
 * bought one at a time. A buy spends the character's gold and is answered with the levels
 * (GameMessageHandler.ReadPlayerStats) and the counters (HandlePacket 4, the gold in the corner).
 */
using System;

public static class Stats
{
	private static readonly long[] BonusThresholds = { 50000000L, 250000000L, 1250000000L, 5000000000L, 15000000000L, 30000000000L, 45000000000L, 60000000000L, 75000000000L, 90000000000L, 110000000000L, 130000000000L, 150000000000L, 170000000000L };

	public static void Buy(Session session, Character c, int row, long units)
	{
		if (row < 0 || row > 4 || units < 1 || row == 4 && units > 1)
		{
			Bag.Info(session, "That cannot be bought.");
			return;
		}
		long level = c.Stats[row];
		long cost;
		long step = row < 2 ? 20 : 1;
		switch (row)
		{
			case 0:
			case 1:
				cost = units * (level + 1000) + step * units * (units - 1) / 2;
				break;
			case 2:
				cost = 100 * (units * level + units * (units - 1) / 2);
				break;
			case 3:
				cost = 100000 * (units * (level + 5) + units * (units - 1) / 2);
				break;
			default:
				cost = BonusThresholds[Math.Min(level, BonusThresholds.Length - 1)];
				break;
		}
		Bag.Belongings b = Bag.Of(c);
		if (b.Gold < cost)
		{
			Bag.Info(session, "Not enough gold: " + cost + " needed.");
			return;
		}
		b.Gold -= cost;
		c.Stats[row] += step * units;
		Send(session, c);
		SendCounters(session, c, "row " + row + " x" + units + " bought for " + cost + " gold");
	}

	/// <summary>
	/// ReadPlayerStats: the four stat levels (longs) and the bonus (an sbyte).
	/// </summary>
	public static void Send(Session session, Character c)
	{
		PayloadWriter w = new PayloadWriter().Long(c.Stats[0]).Long(c.Stats[1]).Long(c.Stats[2]).Long(c.Stats[3]).SByte((int)c.Stats[4]);
		session.Send(Opcodes.ToClient.ReadPlayerStats, w.ToArray(), "stats " + string.Join(",", c.Stats));
	}

	/// <summary>
	/// HandlePacket 4: the gold, the third currency, hit points, ki and the gems, as the
	/// character has them.
	/// </summary>
	public static void SendCounters(Session session, Character c, string why)
	{
		Bag.Belongings b = Bag.Of(c);
		PayloadWriter w = new PayloadWriter().SByte(4).Long(b.Gold).Int(b.Third).Long(c.Hp).Long(c.Mp).Int(b.Gems);
		session.Send(Opcodes.ToClient.HandlePacket, w.ToArray(), "sub=4 counters after " + why + ": gold=" + b.Gold + " gems=" + b.Gems + " hp=" + c.Hp + " mp=" + c.Mp);
	}
}
