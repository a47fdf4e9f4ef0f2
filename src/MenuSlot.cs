/*
 * One step of a reward track as the player's panels draw it: title, description, the reward or
 * amount shown beside it, and whether it is reached, unlocked and claimed.
 */
public class MenuSlot
{
	public string Title;
	public string Description;
	public int Reward;
	public int Amount;
	public bool IsReached;
	public bool IsUnlocked;
	public bool IsClaimed;
}
