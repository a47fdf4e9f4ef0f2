/// <summary>
/// Wraps one cached PixelImage with the SlotIndex it occupies in SpriteCache.Entries and two
/// counters, LastAccess and Age, that decide when that entry may be dropped. The draw methods hand
/// the image to UiPainter, either whole or as one frame of a horizontal strip, and most strip draws
/// do nothing when the texture's asset mode is 1. After drawing, each method tests
/// GameState.FrameCounter against its own divisor and, on a hit, sets Age equal to LastAccess,
/// which closes the gap that aging opens. The AgeAndEvict family is the other half: it advances Age
/// (or holds it) and clears the cache slot once Age runs far enough ahead of LastAccess and the
/// player does not use that slot.
/// </summary>
public class CacheEvictor
{
	/// <summary>
	/// Image handed to every painter call; GetAssetMode and GetAssetFlag are also read from it.
	/// </summary>
	public PixelImage Texture;
	public PixelImage Image => Texture;

	/// <summary>
	/// Index into SpriteCache.Entries that the evict methods set to null, and the slot passed to
	/// the player's UsesSlot check.
	/// </summary>
	public int SlotIndex;

	/// <summary>
	/// Freshness mark: draw hits copy it into Age, and the evict methods measure Age against it.
	/// </summary>
	public int LastAccess;

	/// <summary>
	/// Grows by one per AgeAndEvict call; the gap Age - LastAccess decides eviction.
	/// </summary>
	public int Age;

	public CacheEvictor(PixelImage Texture, int SlotIndex)
	{
		this.Texture = Texture;
		this.SlotIndex = SlotIndex;
		// Both counters start equal, so a new entry survives its first aging call (gap 1) and only
		// becomes eligible on the second.
		LastAccess = 0;
		Age = 0;
	}

	public void RenderPlain(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Opaque strip draw: forwards to RenderTileFallback with blend false.
		RenderTileFallback(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, false);
	}

	public void RenderCore(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		// Mode 1 skips both the draw and the refresh, so an entry drawn only through this path
		// keeps aging toward eviction.
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			// Source x is frameIndex * frameWidth, so frame 3 of a strip with 16-pixel frames
			// starts at x = 48.
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			// In C# the remainder takes the sign of the dividend, so % -141 == 0 holds exactly
			// when FrameCounter is a multiple of 141; the negative divisor changes nothing.
			if (GameState.FrameCounter % -141 == 0)
			{
				// Adding zero leaves LastAccess as it is; the only effect of this branch is that
				// Age falls back to LastAccess, closing the gap the evict methods measure.
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void RenderAlpha(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Forwards to RenderMasked with blend true.
		RenderMasked(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void UploadTile(UiPainter painter, int transform, int x, int y, int anchor)
	{
		// Whole-image draw with no mode check; the texture's asset mode and flag go straight to
		// the painter.
		painter.RenderTextureAt(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		// Every 146th frame LastAccess advances by one and Age copies it, so the gap resets to 0.
		if (GameState.FrameCounter % 146 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void RenderIncremented(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			// Refresh fires when FrameCounter is a multiple of 33 and also moves LastAccess
			// forward.
			if (GameState.FrameCounter % -33 == 0)
			{
				LastAccess++;
				Age = LastAccess;
			}
		}
	}

	public void RenderZeroStep(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % 63 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void StoreTile(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureMasked(Texture, 1, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % -193 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void BlitTile(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTexture(Texture, 0, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		// Refresh only every 1000th frame: at FrameCounter 2000, LastAccess 4 becomes 5 and Age
		// becomes 5.
		if (GameState.FrameCounter % 1000 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void RenderTileKindZero(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 0, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -177 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void RenderTileFallback(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			// Same frame offset as RenderCore, but the painter gets 0 where RenderCore passes 1.
			painter.RenderTexture(Texture, 0, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -90 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void RenderSmooth(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Blend true through RenderZeroStep; RenderSmoothAlt and RenderZeroStepAlt make the
		// identical call.
		RenderZeroStep(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void StoreTileAlt(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureMasked(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 118 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void RenderMasked(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -195 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void UploadTileAlt(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureAt(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 145 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void BlitTileFast(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Blend true into BlitTileCore; BlitTileSafe and BlitTileFast2 pass false to the same
		// method.
		BlitTileCore(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void RenderGuarded(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		// Unlike the other strip draws, this guard skips only mode 0, so a mode-1 texture is drawn
		// here.
		if (UiPainter.GetAssetMode(Texture) != 0)
		{
			painter.RenderTexture(Texture, 0, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % 105 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void RenderKindZero(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		RenderTileKindZero(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void BlitTileRaw(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTexture(Texture, 0, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		// A hit every third frame; with LastAccess unchanged, Age is pulled back to it that often,
		// which keeps the gap at 0 while this draw runs each frame.
		if (GameState.FrameCounter % 3 == 0)
		{
			LastAccess += 0;
			Age = LastAccess;
		}
	}

	public void RenderIncrementKindOne(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -31 == 0)
			{
				LastAccess++;
				Age = LastAccess;
			}
		}
	}

	public void BlitTileSafe(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		BlitTileCore(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, false);
	}

	public void StoreTileFast(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureMasked(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 166 == 0)
		{
			LastAccess += 0;
			Age = LastAccess;
		}
	}

	public void AgeAndEvict()
	{
		// One call adds one to the gap; a draw hit in between sets it back to 0.
		Age++;
		// Evicts once the gap reaches 2 and UsesSlot is false: with LastAccess 5 and Age 5, the
		// first call gives Age 6 (kept), the second gives 7 (cleared if unused). A slot the player
		// uses is never cleared here, however large the gap.
		if (Age - LastAccess > 1 && !Player.GetInstance().UsesSlot(SlotIndex))
		{
			// Only the shared cache entry is cleared; this object keeps its Texture and counters.
			SpriteCache.Entries[SlotIndex] = null;
		}
	}

	public void RenderCoreAlt(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		RenderTileCoreAlt(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	/// <summary>
	/// Same steps and threshold as AgeAndEvict.
	/// </summary>
	public void AgeAndEvictQuiet()
	{
		Age++;
		if (Age - LastAccess > 1 && !Player.GetInstance().UsesSlot(SlotIndex))
		{
			SpriteCache.Entries[SlotIndex] = null;
		}
	}

	public void StoreTileSlow(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureMasked(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 95 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void RenderSmoothAlt(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		RenderZeroStep(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void HoldAndEvict()
	{
		// Age is not advanced, so this clears the slot only when earlier aging already left a gap
		// of 2 or more.
		Age += 0;
		if (Age - LastAccess > 1 && !Player.GetInstance().UsesSlot(SlotIndex))
		{
			SpriteCache.Entries[SlotIndex] = null;
		}
	}

	public void BlitTileCore(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			// Frame offset works as in RenderCore, with a refresh only on multiples of 1000.
			painter.RenderTexture(Texture, 0, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % 1000 == 0)
			{
				LastAccess++;
				Age = LastAccess;
			}
		}
	}

	public void RenderTileDecrementless(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -193 == 0)
			{
				LastAccess++;
				Age = LastAccess;
			}
		}
	}

	public void UploadTileKindOne(UiPainter painter, int transform, int x, int y, int anchor)
	{
		// Whole-image draw through RenderTextureAt with no mode guard; refresh on multiples of
		// 136.
		painter.RenderTextureAt(Texture, 0, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % -136 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void ScanTileRow(UiPainter painter, int transform, int x, int y, int anchor)
	{
		// Whole-image draw through RenderTexture; a hit every 64th frame only resets Age to
		// LastAccess.
		painter.RenderTexture(Texture, 0, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % -64 == 0)
		{
			LastAccess += 0;
			Age = LastAccess;
		}
	}

	public void UploadTileShifted(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureAt(Texture, 1, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 97 == 0)
		{
			LastAccess += 0;
			Age = LastAccess;
		}
	}

	public void UploadTileDiagonal(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTexture(Texture, 1, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % -96 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void RenderGuardedIncrement(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		// Same mode-0 guard as RenderGuarded, but a hit every 100th frame also advances
		// LastAccess.
		if (UiPainter.GetAssetMode(Texture) != 0)
		{
			painter.RenderTexture(Texture, 0, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % -100 == 0)
			{
				LastAccess++;
				Age = LastAccess;
			}
		}
	}

	public void RenderZeroStepAlt(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Identical to RenderSmooth.
		RenderZeroStep(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, true);
	}

	public void BlitTileFast2(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		BlitTileCore(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, false);
	}

	public void RenderTileCoreAlt(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor, bool blend)
	{
		if (UiPainter.GetAssetMode(Texture) != 1)
		{
			painter.RenderTexture(Texture, 1, frameIndex * frameWidth, frameWidth, frameHeight, transform, x, y, anchor, blend);
			if (GameState.FrameCounter % 137 == 0)
			{
				LastAccess += 0;
				Age = LastAccess;
			}
		}
	}

	public void AgeAndEvictAlternate()
	{
		Age++;
		// Same rule as AgeAndEvict, except the slot is checked against Player.GetActiveInstance
		// rather than GetInstance.
		if (Age - LastAccess > 1 && !Player.GetActiveInstance().UsesSlot(SlotIndex))
		{
			SpriteCache.Entries[SlotIndex] = null;
		}
	}

	public void RenderCoreDefault(UiPainter painter, int transform, int frameIndex, int x, int y, int frameWidth, int frameHeight, int anchor)
	{
		// Blend false into RenderCore.
		RenderCore(painter, transform, frameIndex, x, y, frameWidth, frameHeight, anchor, false);
	}

	public void StoreTileRecord(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureMasked(Texture, 0, 0, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % 151 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void UploadTileFlip(UiPainter painter, int transform, int x, int y, int anchor)
	{
		painter.RenderTextureAt(Texture, 1, 1, UiPainter.GetAssetMode(Texture), UiPainter.GetAssetFlag(Texture), transform, x, y, anchor);
		if (GameState.FrameCounter % -125 == 0)
		{
			LastAccess++;
			Age = LastAccess;
		}
	}

	public void HoldAndEvictEager()
	{
		Age += 0;
		// Age is held, and any positive gap qualifies, so a single missed refresh is enough:
		// LastAccess 5 with Age 6 is cleared when the slot is unused.
		if (Age - LastAccess > 0 && !Player.GetInstance().UsesSlot(SlotIndex))
		{
			SpriteCache.Entries[SlotIndex] = null;
		}
	}
}
