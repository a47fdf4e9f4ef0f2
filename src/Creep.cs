/*
 * Plays a short sprite-frame animation at a fixed point, over a player, or over a monster, and
 * each static spawn method registers the new instance with Handlers.Add. Each OnReset call
 * advances one frame. A timed instance loops until expiresAt has passed, and a counted instance
 * removes itself after its repeats are used up. OnDraw reads the anchor's position again on every
 * draw, so the effect moves with its player or monster. A shared per-level counter limits how many
 * are drawn.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class Creep : SceneBase
{
	public LevelData Path;

	private int frameIndex;

	private int offsetX;

	private int offsetY;

	private int posX;

	private int posY;

	private Player target;

	private Monster followed;

	private short repeats;

	private long expiresAt;

	private int drawMode;

	public static void SpawnTargetedDelayed(int animationId, Player target, int seconds)
	{
		Creep creep = new Creep();
		// animationId is 1-based, so an id of 1 reads Level.Paths[0].
		creep.Path = Level.Paths[animationId - 1];
		creep.target = target;
		// The expiry is in milliseconds: seconds 3 gives now plus 3000. A nonzero expiresAt makes
		// OnReset use timed mode.
		creep.expiresAt = GameHelper.CurrentUnixMillis() + seconds * 1000;
		Handlers.Add(creep);
	}

	public static void SpawnPositionedDelayed(int animationId, int x, int y, int seconds)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.posX = x;
		creep.posY = y;
		creep.expiresAt = GameHelper.CurrentUnixMillis() + seconds * 1000;
		Handlers.Add(creep);
	}

	public override void OnReset()
	{
		// In timed mode repeats is ignored and the frames wrap freely. Removal happens once the
		// current time is past expiresAt by any amount.
		if (expiresAt != 0L)
		{
			frameIndex++;
			if (frameIndex >= Path.Tiles.Length)
			{
				frameIndex = 0;
			}
			if (GameHelper.CurrentUnixMillis() - expiresAt > 0L)
			{
				Handlers.Remove(this);
			}
		}
		else
		{
			frameIndex++;
			if (frameIndex >= Path.Tiles.Length)
			{
				// In counted mode, repeats 2 plays the frames twice and removes the effect when
				// the second pass ends. A starting value of 0 or less also ends the effect after
				// one pass.
				repeats--;
				if (repeats <= 0)
				{
					Handlers.Remove(this);
				}
				else
				{
					frameIndex = 0;
				}
			}
		}
		// Every 11th frame, whatever the mode, a target that is neither the local player nor in
		// Level.Players ends the effect.
		if (GameState.FrameCount % 11 == 0 && target != null && !ReferenceEquals(target, Player.GetLocal()) && !Level.Players.HasItem(target))
		{
			Handlers.Remove(this);
		}
	}

	public static void SpawnFollowing(int animationId, Monster followed, int repeats)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.followed = followed;
		creep.repeats = (short)repeats;
		Handlers.Add(creep);
	}

	public static void SpawnPositionedBurstSimple(int animationId, int x, int y, int repeats)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.posX = x;
		creep.posY = y;
		creep.repeats = (short)repeats;
		Handlers.Add(creep);
	}

	public static void SpawnOnTarget(int animationId, Player target, int repeats, int drawMode)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.target = target;
		creep.repeats = (short)repeats;
		creep.drawMode = drawMode;
		Handlers.Add(creep);
	}

	public static void SpawnOnTarget(int animationId, Player target, int repeats)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.target = target;
		creep.repeats = (short)repeats;
		Handlers.Add(creep);
	}

	public override void OnDraw(UiPainter painter)
	{
		// Only painter pass 1 increments the counter, and no drawing happens once it reaches 8.
		if (UiPainter.CurrentId == 1)
		{
			Level.CreepDrawCount++;
		}
		if (Level.CreepDrawCount < 8)
		{
			if (target != null)
			{
				posX = target.X;
				posY = target.Y + GameState.ScrollOffsetY;
			}
			// This check comes after the player branch, so a set monster overrides the player's
			// position.
			if (followed != null)
			{
				posX = followed.PosX;
				posY = followed.PosY + GameState.ScrollOffsetY;
			}
			// The final point is the anchor plus the offset plus the current tile's own offset:
			// posX 100 with tile OffsetX -8 gives 92 when offsetX is 0.
			int drawX = posX + offsetX + Path.Tiles[frameIndex].OffsetX;
			int drawY = posY + offsetY + Path.Tiles[frameIndex].OffsetY;
			if (GameState.IsInView(drawX, drawY))
			{
				SpriteCache.DrawSlot(painter, Path.Tiles[frameIndex].SpriteId, drawX, drawY, drawMode, UiPainter.AnchorTop | UiPainter.AnchorLeft);
			}
		}
	}

	public static void SpawnPositionedBurst(int animationId, int x, int y, int repeats, int drawMode)
	{
		Creep creep = new Creep();
		creep.Path = Level.Paths[animationId - 1];
		creep.posX = x;
		creep.posY = y;
		creep.repeats = (short)repeats;
		creep.drawMode = drawMode;
		Handlers.Add(creep);
	}

	// The callers' names for the spawns above: an effect at a point for a number of passes (with a
	// draw mode in the five-argument forms), over a player, or following a monster.
	public static void SpawnPositionedCharged(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedLinked(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedLoaded(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedMarked(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedPierce(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedRepeating(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedShielded(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedSustained(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedSwift(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnRepeating(int animationId, int x, int y, int repeats) { SpawnPositionedBurstSimple(animationId, x, y, repeats); }

	public static void SpawnPositionedDamaged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnPositionedDamagedFlagged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnPositionedFlagged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnPositionedPulse(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnPositionedRepeatingFlagged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnRepeatingDamaged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnRepeatingFlagged(int animationId, int x, int y, int repeats, int drawMode) { SpawnPositionedBurst(animationId, x, y, repeats, drawMode); }

	public static void SpawnPositionedBurst(int animationId, Player target, int repeats) { SpawnOnTarget(animationId, target, repeats); }

	public static void SpawnTargetRaw(int animationId, Player target, int repeats) { SpawnOnTarget(animationId, target, repeats); }

	public static void SpawnTargetExpress(int animationId, Player target, int repeats) { SpawnOnTarget(animationId, target, repeats); }

}
