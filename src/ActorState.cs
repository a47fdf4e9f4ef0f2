/*
 * A monster the server drives step by step (an enraged one): it takes the Monster fields and
 * applies what the actor messages carry - a walk target, a position, hits on players, hit points,
 * a status with its time, death and removal.
 */
public class ActorState : Monster
{
	public short PositionX;

	public short PositionY;

	public long HitPoints;

	public long MaxHitPoints;

	public short StatusValue;

	public short StatusTime;

	public ActorState(sbyte uid, short x, short y, int typeIndex, long hp, long maxHp, int level)
	{
		Uid = uid;
		HomeX = PosX = x;
		HomeY = PosY = y;
		TypeIndex = typeIndex;
		CurrentHp = hp;
		MaxHp = maxHp;
		Level = level;
		UpdateHealthBar();
	}

	/// <summary>
	/// Walks to the point.
	/// </summary>
	public void MoveTo(short x, short y)
	{
		HomeX = x;
		HomeY = y;
		CurrentState = StateWalk;
	}

	public void ApplyPosition()
	{
		PosX = HomeX = PositionX;
		PosY = HomeY = PositionY;
	}

	/// <summary>
	/// Strikes the listed players, each for its amount.
	/// </summary>
	public void AttackPlayers(Player[] players, int[] damages, sbyte type, sbyte effect)
	{
		CurrentState = StateAttack;
		for (int i = 0; i < players.Length; i++)
		{
			if (players[i] != null)
			{
				players[i].ApplyDamage(damages[i], 0L, false, true);
			}
		}
	}

	public void SetTargets(Player[] players, int[] damages, sbyte type, sbyte effect)
	{
		AttackPlayers(players, damages, type, effect);
	}

	public void ApplyHits(Player[] players, int[] damages, sbyte type, sbyte effect)
	{
		AttackPlayers(players, damages, type, effect);
	}

	public void OnStatusChanged()
	{
		CurrentHp = HitPoints;
		MaxHp = MaxHitPoints;
		UpdateHealthBar();
	}

	public void ApplyStatus()
	{
		StatusEffectId = StatusValue;
		StateTimer = StatusTime;
	}

	public void ClearStatus()
	{
		StatusEffectId = 0;
		StateTimer = 0;
	}

	public void Die()
	{
		CurrentHp = 0L;
		CurrentState = StateDie;
	}

	public void Clear()
	{
		IsRemoved = true;
	}

	public void PlayCutScene(short cutScene, short mapIndex)
	{
	}
}
