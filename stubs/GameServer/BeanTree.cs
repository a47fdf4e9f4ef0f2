/*
 * Part of the stand-in for the game's server, written for this client: the bean tree of the panel's
 * Stats tab. Its nodes and their stages go with the skill data (HandleServerMessage sub-command 7,
 * read by GameMessageHandler.ReadSkillData), and every character is loaded with the first stage
 * of the first node planted (the panel ranks of the character load). The console's
 * `bean <rank> [percent]` (ServerMessages.cs) sends HandleSkillUpdate.
 */
public static class BeanTree
{
	/// <summary>
	/// The nodes: id, title, stage count, state (4 grows with a progress bar), icon, percent flag,
	/// description, names, then the stages: rank, stage reached, cost, time (ms), value, spacing and
	/// label.
	/// </summary>
	public static void Write(PayloadWriter w)
	{
		w.SByte(2);
		w.SByte(1).Utf("Bean tree").SByte(3).SByte(4).Short(0).SByte(1).Utf("Gives # beans a harvest.").SByte(1).Utf("A tree of magic beans.");
		w.SByte(3);
		w.Short(10).SByte(1).Long(1000).Int(3000).Short(5).Short(10).Utf("Sprout");
		w.Short(11).SByte(2).Long(5000).Int(2500).Short(10).Short(20).Utf("Sapling");
		w.Short(12).SByte(3).Long(20000).Int(2000).Short(20).Short(30).Utf("Old tree");
		w.SByte(2).Utf("Herb garden").SByte(2).SByte(1).Short(0).SByte(0).Utf("Gives # herbs a harvest.").SByte(1).Utf("A bed of herbs.");
		w.SByte(2);
		w.Short(20).SByte(1).Long(2000).Int(3000).Short(1).Short(1).Utf("Seedling");
		w.Short(21).SByte(2).Long(8000).Int(3000).Short(2).Short(2).Utf("Bush");
	}

	/// <summary>
	/// The character load's panels: their count and ranks.
	/// </summary>
	public static void WriteLoad(PayloadWriter w)
	{
		w.SByte(1).Short(10);
	}
}
