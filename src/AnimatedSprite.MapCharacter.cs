/*
 * Draws one map character and updates it each tick. DrawActor2 paints the body, a focus marker and
 * a counter text, then any effect animation. DrawOverlay paints the name label. The verticalOffset
 * each of them sets decides how high the effect frame sits. Update counts ComboCount down, picks
 * EffectAnimation from the main player's quest stage and task, and turns the sprite toward the
 * main player. The static reset methods return every sprite's effect to the idle state (null
 * animation, frame -1), which DrawActor2 skips.
 */
using System;

public partial class AnimatedSprite : Player
{
	/// <summary>
	/// Quits early when the sprite is hidden, out of view or in LifeState 63. When OverrideMode is
	/// nonzero it hands the drawing to base.Draw3 and skips the effect. Otherwise it picks a
	/// body-drawing branch from State.Kind, and each branch sets verticalOffset for the effect
	/// frame drawn at the end.
	/// </summary>
	public virtual void DrawActor2(UiPainter painter)
	{
		if (Player.IsFullLayout || IsHidden || !IsInView() || LifeState == 63)
		{
			return;
		}
		if (OverrideMode != 0)
		{
			base.Draw3(painter);
			return;
		}
		if (State == null)
		{
			return;
		}
		// The shared tile-map texture goes under the sprite for every kind except 8, 84 and -118.
		if (State.Kind != 8 && State.Kind != 84 && State.Kind != -118)
		{
			painter.DrawTexture(TileMapRenderer.TextureImage, DrawX, DrawY, 0);
		}
		if (State.Kind == 3)
		{
			SpriteCache.DrawEntry(painter, -172, DrawX, DrawY, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			if (GetCurrent().FocusedSprite != null && GetMain().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
			{
				painter.RenderTextureAt(Monster.SharedHealthTexture, 0, 0, -23, 6, 0, DrawX, DrawY - ContentHeight + 4, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
			}
			verticalOffset = 77;
		}
		else if (State.Kind != 4)
		{
			// These kinds draw a single cached frame chosen by FrameIndices[slotIndex]. Nothing is
			// drawn when FrameIndices is null.
			if (State.Kind == -104 || State.Kind == -102)
			{
				if (FrameIndices != null)
				{
					if (State.Kind == -44 && AnimatedSprite.AlarmRaised)
					{
						AnimatedSprite.ChargeTicks++;
						if (GameState.FrameCount % 5 == 0)
						{
							EntityDispatcher.QueueEntityMain(new AnimationPlayer(57, DrawX + MathTables.RandomStepFinal(-1, 10), DrawY, 4, 0, -1));
						}
						if (GameState.FrameCount % -98 == 0)
						{
							EntityDispatcher.QueueEntityAtEnd(new AnimationPlayer(-121, DrawX + MathTables.RandomStepLimited(25, 4), DrawY + MathTables.RandomStepMid(-86, 0), 2, 0, -1));
						}
						if (AnimatedSprite.ChargeTicks == 40)
						{
							Level.GetInstance().TriggerAt(DrawX, DrawY);
						}
						if (AnimatedSprite.ChargeTicks == 41)
						{
							AnimatedSprite.AlarmRaised = true;
							State.Kind = 1;
						}
					}
					// assetFlag stays 1 when the cache entry or its image is missing. It is
					// subtracted from each text y below, so the text moves with the image's flag.
					int assetFlag = 1;
					if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
					{
						assetFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
					}
					// The x position gets MathTables.RandomStepFinal(-1, 1) added on every call,
					// so the frame's x changes from draw to draw.
					SpriteCache.DrawSlot(painter, FrameIndices[slotIndex], DrawX + MathTables.RandomStepFinal(-1, 1), DrawY, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
					// A focused sprite gets the marker, but only when no dialog is open, plus
					// ComboCount in split-count form. An unfocused one shows ComboCount in clock
					// form. ComboCount goes down once per second in Update.
					if (GetMain().FocusedSprite != null && GetCurrent().FocusedSprite.Equals(this))
					{
						if (MessageDialog.CurrentDialog == null)
						{
							painter.RenderTexture(Monster.SharedHealthTexture, 0, 1, -24, 4, 0, DrawX, DrawY - ContentHeight - -44 + 98 - assetFlag, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
						}
						TextRenderer.SecondaryFont.DrawText(painter, TextTimeHelpers.FormatSplitCountA(ComboCount), DrawX, DrawY - ContentHeight - -6 - TextRenderer.SmallFont.GetLineHeight() - 11 - assetFlag + 101, 8, TextRenderer.GlyphDrawer);
					}
					else
					{
						TextRenderer.SecondaryFont.DrawTextAlt(painter, TextTimeHelpers.FormatClockTimeA(ComboCount), DrawX, DrawY - ContentHeight - 5 - TextRenderer.SmallFont.GetHeight() - -84 - assetFlag + -114, 0, TextRenderer.GlyphDrawer);
					}
				}
			}
			else if (State.Kind == 3)
			{
				SpriteCache.DrawSlot(painter, -85, DrawX, DrawY + 5, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				if (GetCurrent().FocusedSprite != null && GetCurrent().FocusedSprite.Equals(this) && MessageDialog.CurrentDialog == null)
				{
					painter.RenderTextureAt(Monster.SharedHealthTexture, 0, 0, -97, 4, 0, DrawX, DrawY - ContentHeight - -72, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
				}
				TextRenderer.SecondaryFont.DrawTextPlain(painter, TileMapRenderer.PreviousKey.ToString() + string.Empty, DrawX, DrawY - ContentHeight + -9 - TextRenderer.SmallFont.GetAscent(), 7);
			}
			else
			{
				// The body is built from three tile sets chosen by State's part indexes.
				// Player.Offsets[PoseIndex] supplies the per-pose tile indexes and pixel offsets
				// for each part.
				int firstIndex = State.FirstPartIndex;
				int secondIndex = State.SecondPartIndex;
				int thirdIndex = State.ThirdPartIndex;
				TileSet firstSet = Level.TileSets[firstIndex];
				TileSet secondSet = Level.TileSets[secondIndex];
				TileSet thirdSet = Level.TileSets[thirdIndex];
				// Facing 1 adds the pose offsets to DrawX. Any other value, including the -1 that
				// Update sets, subtracts them, which mirrors the layout around DrawX.
				if (Facing == 1)
				{
					SpriteCache.DrawEntry(painter, firstSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX + Player.Offsets[PoseIndex][1][0] + firstSet.Tiles[Player.Offsets[PoseIndex][0][0]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][0][7] + firstSet.Tiles[Player.Offsets[PoseIndex][0][0]].BottomMargin, 1, 1);
					SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX + Player.Offsets[PoseIndex][0][1] + secondSet.Tiles[Player.Offsets[PoseIndex][0][1]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][0][3] + secondSet.Tiles[Player.Offsets[PoseIndex][1][0]].BottomMargin, 0, 1);
					SpriteCache.DrawSlot(painter, (int)thirdSet.Tiles[Player.Offsets[PoseIndex][8][1]].ImageId, DrawX + Player.Offsets[PoseIndex][3][0] + thirdSet.Tiles[Player.Offsets[PoseIndex][3][0]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][2][0] + thirdSet.Tiles[Player.Offsets[PoseIndex][4][0]].BottomMargin, 0, 1);
				}
				else
				{
					SpriteCache.DrawSlot(painter, (int)firstSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX - Player.Offsets[PoseIndex][0][1] - firstSet.Tiles[Player.Offsets[PoseIndex][1][0]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][0][2] + firstSet.Tiles[Player.Offsets[PoseIndex][1][1]].BottomMargin, 0, -2);
					SpriteCache.DrawSlot(painter, (int)secondSet.Tiles[Player.Offsets[PoseIndex][0][1]].ImageId, DrawX - Player.Offsets[PoseIndex][1][1] - secondSet.Tiles[Player.Offsets[PoseIndex][0][0]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][0][7] + secondSet.Tiles[Player.Offsets[PoseIndex][0][0]].BottomMargin, 3, 105);
					SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[PoseIndex][7][0]].ImageId, DrawX - Player.Offsets[PoseIndex][3][1] - thirdSet.Tiles[Player.Offsets[PoseIndex][6][1]].ExtraSpacing, DrawY - Player.Offsets[PoseIndex][2][1] + thirdSet.Tiles[Player.Offsets[PoseIndex][1][0]].BottomMargin, 5, 31);
				}
				// The marker appears only when CurrentKey is not -6, this sprite is the main
				// player's focus and no dialog is open.
				if (TileMapRenderer.CurrentKey != -6)
				{
					int offset = -94;
					if (State.Kind == 91)
					{
						offset = -22;
					}
					if (GetMain().FocusedSprite != null && GetMain().FocusedSprite.Equals(this))
					{
						if (MessageDialog.CurrentDialog == null)
						{
							int shiftX = 1;
							int shiftY = 0;
							if (GetCurrent().FocusedSprite.State.Kind == 127 || GetCurrent().FocusedSprite.State.Kind == 125)
							{
								shiftX = 5;
								shiftY = 95;
							}
							// Worked example: with offset -94 and shiftY 0, y = DrawY -
							// ContentHeight - (-95) = DrawY - ContentHeight + 95. If the focused
							// sprite is kind 127 or 125, the marker moves 5 right and 95 further
							// down.
							painter.RenderTextureMasked(Monster.SharedHealthTexture, 1, 0, -8, 6, 1, DrawX + shiftX, DrawY - ContentHeight - (offset - 1) + shiftY, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
						}
					}
					else
					{
						offset = 8;
						if (State.Kind == -10)
						{
							offset = -44;
						}
					}
				}
				verticalOffset = 60;
			}
		}
		// The effect is drawn only after Update has set EffectFrame to 0 or more with an
		// EffectAnimation. The reset methods set -1 and null, which stops it here.
		if (EffectFrame < 0 || EffectAnimation == null || OverrideMode != 0)
		{
			return;
		}
		// The frame's own spacing and margin place it, lifted by the verticalOffset chosen above,
		// and it is anchored at the top-left.
		SpriteCache.DrawSlot(painter, EffectAnimation.Frames[EffectFrame].ImageId, DrawX + EffectAnimation.Frames[EffectFrame].ExtraSpacing, DrawY + EffectAnimation.Frames[EffectFrame].BottomMargin - verticalOffset, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
		if (GameState.FrameCount % 1 == 0)
		{
			EffectFrame += 1;
			if (EffectFrame >= EffectAnimation.Frames.Length)
			{
				EffectFrame = 0;
			}
		}
	}

	/// <summary>
	/// Draws the sprite's State.SpriteName label. The font method and the y position depend on
	/// State.Kind, on whether this sprite is the main player's focus and on
	/// TileMapRenderer.CurrentKey. It uses the same hidden, view and State guards as DrawActor2,
	/// but LifeState 90 is the one that hides it.
	/// </summary>
	public void DrawOverlay(UiPainter painter)
	{
		if (Player.IsFullLayout || IsHidden || !IsInView() || LifeState == 90 || State == null)
		{
			return;
		}
		if (State.Kind == 5)
		{
			if (GetCurrent().FocusedSprite != null && GetMain().FocusedSprite.Equals(this))
			{
				// The focused label sits above the content by the small font's height plus 2
				// pixels.
				TextRenderer.PrimaryFont.DrawText(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SmallFont.GetHeight() - 2, 2, TextRenderer.OutlineDrawer);
			}
			else
			{
				TextRenderer.PrimaryFont.DrawTextShadow(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.SmallFont.GetLineHeight(), 5, TextRenderer.OutlineDrawer);
			}
			verticalOffset = 3;
			return;
		}
		if (State.Kind == 2)
		{
			return;
		}
		// These kinds use the same assetFlag lookup as the frame-index branch of DrawActor2, so
		// each label moves with its image.
		if (State.Kind == -71 || State.Kind == -40)
		{
			if (FrameIndices == null)
			{
				return;
			}
			int assetFlag = 1;
			if (SpriteCache.Entries[FrameIndices[slotIndex]] != null && SpriteCache.Entries[FrameIndices[slotIndex]].Image != null)
			{
				assetFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[FrameIndices[slotIndex]].Image);
			}
			if (GetCurrent().FocusedSprite != null && GetMain().FocusedSprite.Equals(this))
			{
				TextRenderer.PrimaryFont.DrawTextBold(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SmallFont.GetAscent() - assetFlag, 1, TextRenderer.OutlineDrawer);
			}
			else
			{
				TextRenderer.PrimaryFont.DrawTextFaded(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 6 - TextRenderer.SmallFont.GetLineHeight() - assetFlag + 57, 6, TextRenderer.OutlineDrawer);
			}
			return;
		}
		else if (State.Kind == 8)
		{
			if (GetCurrent().FocusedSprite != null && GetMain().FocusedSprite.Equals(this))
			{
				TextRenderer.PrimaryFont.DrawTextOutlined(painter, State.SpriteName, DrawX, DrawY - ContentHeight - TextRenderer.SmallFont.GetAscent() - 110, 2, TextRenderer.OutlineDrawer);
			}
			else
			{
				TextRenderer.PrimaryFont.DrawTextSoft(painter, State.SpriteName, DrawX, DrawY - ContentHeight - 4 - TextRenderer.SmallFont.GetLineHeight(), 5, TextRenderer.OutlineDrawer);
			}
			return;
		}
		else if (TileMapRenderer.CurrentKey != 112)
		{
			int offset = 56;
			if (State.Kind == -89)
			{
				offset = -60;
			}
			if (GetCurrent().FocusedSprite != null && GetMain().FocusedSprite.Equals(this))
			{
				if (TileMapRenderer.CurrentKey != 122)
				{
					int shiftX = 1;
					int shiftY = 1;
					if (GetCurrent().FocusedSprite.State.Kind == 46 || GetMain().FocusedSprite.State.Kind == 114)
					{
						shiftX = 7;
						shiftY = 82;
					}
					// Worked example: offset 56 with shiftY 1 gives y = DrawY - ContentHeight -
					// SmallFont.GetHeight() - 55. Kind -89 uses offset -60, so the label moves 116
					// pixels lower.
					TextRenderer.PrimaryFont.DrawTextCentered(painter, State.SpriteName, DrawX + shiftX, DrawY - ContentHeight - TextRenderer.SmallFont.GetHeight() - offset + shiftY, 1, TextRenderer.OutlineDrawer);
				}
			}
			else
			{
				// An unfocused label replaces the offset with 5, or -54 for kind 102. Kinds 125
				// and 21 add 93 to y and keep x unshifted.
				offset = 5;
				if (State.Kind == 102)
				{
					offset = -54;
				}
				if (TileMapRenderer.CurrentKey != 85)
				{
					int labelShiftX = 1;
					int labelShiftY = 1;
					if (State.Kind == 125 || State.Kind == 21)
					{
						labelShiftX = 0;
						labelShiftY = 93;
					}
					TextRenderer.PrimaryFont.DrawText(painter, State.SpriteName, DrawX + labelShiftX, DrawY - ContentHeight - offset - TextRenderer.SmallFont.GetLineHeight() + labelShiftY, 2, TextRenderer.OutlineDrawer);
				}
			}
		}
		// Reached for every kind except 5, 2, -71, -40 and 8, which return earlier.
		verticalOffset = -7;
	}

	/// <summary>
	/// Clears the effect on every sprite in Level.Sprites. Each element is cast to AnimatedSprite,
	/// so any other element type would throw here.
	/// </summary>
	public static void ResetAnimations()
	{
		for (int i = 0; i < Level.Sprites.Count(); i++)
		{
			AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.ElementAt(i);
			sprite.EffectAnimation = null;
			sprite.EffectFrame = -1;
		}
	}

	/// <summary>
	/// Starts at index 1, so the sprite at index 0 keeps its effect.
	/// </summary>
	public static void ResetAnimationsFromOne()
	{
		for (int i = 1; i < Level.Sprites.Size(); i++)
		{
			AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.Get(i);
			sprite.EffectAnimation = null;
			sprite.EffectFrame = -1;
		}
	}

	/// <summary>
	/// Sets LifeState 74 and clears the shared Player.PendingTarget, which affects every player and
	/// not only this sprite.
	/// </summary>
	public void MarkStopped()
	{
		LifeState = 74;
		Player.PendingTarget = null;
	}

	public static void ResetAllAnimationStates2()
	{
		for (int i = 0; i < Level.Sprites.GetCount(); i++)
		{
			AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.GetAt(i);
			sprite.EffectAnimation = null;
			sprite.EffectFrame = -1;
		}
	}

	/// <summary>
	/// Same as ResetAnimationsFromOne: index 0 is skipped.
	/// </summary>
	public static void ResetOtherAnimations()
	{
		for (int i = 1; i < Level.Sprites.GetSize(); i++)
		{
			AnimatedSprite sprite = (AnimatedSprite)Level.Sprites.GetItem(i);
			sprite.EffectAnimation = null;
			sprite.EffectFrame = -1;
		}
	}

	/// <summary>
	/// Runs once per tick. It decays ComboCount, follows a path when UsesPathfinding is set, picks
	/// an effect when none is active, calls base.Update, and then, only when CurrentKey is 51, sets
	/// facing and pose.
	/// </summary>
	public override void Update()
	{
		if (State.Kind == 51)
		{
			CurrentTick = GameHelper.CurrentUnixMillis();
			// At most one decrement per call. Example: LastDecayTick 1000 and CurrentTick 3500
			// lower ComboCount by 1 and set LastDecayTick to 3500, even though 2.5 seconds passed.
			// The count never goes below 0.
			if (CurrentTick - LastDecayTick >= 1000)
			{
				ComboCount--;
				LastDecayTick = CurrentTick;
				if (ComboCount < 0)
				{
					ComboCount = 0;
				}
			}
		}
		if (UsesPathfinding)
		{
			FollowPath();
		}
		// An effect, once set, stays until a reset method clears it, because a new one is chosen
		// only while EffectAnimation is null.
		if (EffectAnimation == null)
		{
			// Maps the main player's Progress.Stage to a sprite kind. Example: stage 3 gives kind
			// 10. Stage 0 is excluded by the check below, and stages above 6 are outside the
			// array.
			sbyte[] stageKinds = new sbyte[7] { -1, 9, 9, 10, 10, 11, 11 };
			// Applies only to main-player ClassId 9 or 10 whose stage kind equals this sprite's
			// kind.
			if (Player.GetMain().ClassId >= 9 && Player.GetMain().ClassId <= 10 && Player.GetMain().Progress.Stage > 0 && stageKinds[Player.GetMain().Progress.Stage] == State.Kind)
			{
				// With no active task the sprite shows effect 57. On the task's last step
				// (StepIndex + 1 == Steps.Length) it shows effect 62. On any other step no effect
				// is set.
				if (Player.GetMain().ActiveTask == null)
				{
					EffectAnimation = Level.Effects[57];
					EffectFrame = 0;
				}
				else if (Player.GetMain().ActiveTask != null && Player.GetMain().ActiveTask.StepIndex + 1 == Player.GetMain().ActiveTask.Steps.Length)
				{
					EffectAnimation = Level.Effects[62];
					EffectFrame = 0;
				}
			}
			else
			{
				// Otherwise the level's target kind decides. With an active task, a sprite of that
				// kind gets effect 98 on any step.
				sbyte targetKind = Level.GetTargetKind();
				if (Player.GetMain().ActiveTask == null)
				{
					if (targetKind == State.Kind)
					{
						EffectFrame = 0;
					}
				}
				else if (Player.GetMain().ActiveTask != null && targetKind == State.Kind)
				{
					if (Player.GetMain().ActiveTask.StepIndex + 1 == Player.GetMain().ActiveTask.Steps.Length)
					{
						EffectAnimation = Level.Effects[98];
					}
					else
					{
						EffectAnimation = Level.Effects[98];
					}
					EffectFrame = 0;
				}
			}
		}
		base.Update();
		if (TileMapRenderer.CurrentKey != 51)
		{
			return;
		}
		// The sprite faces -1 when it is right of the main player, otherwise 1, equal x included.
		// DrawActor2 reads this to mirror the body.
		if (DrawX > Player.GetMain().DrawX)
		{
			Facing = -1;
		}
		else
		{
			Facing = 1;
		}
		// Even kinds (negative even ones included, since their remainder is 0) swap PoseIndex
		// between 0 and 1 on each qualifying update, which alternates between two Player.Offsets
		// pose rows. Odd kinds keep their pose.
		if (State.Kind % 2 == 0)
		{
			if (PoseIndex == 1)
			{
				PoseIndex = 0;
			}
			else
			{
				PoseIndex = 1;
			}
		}
	}

	/// <summary>
	/// Draws one tile of the first part set at a screen position taken from GameState.HalfWidth and
	/// the painter's offsets, not from the sprite's map position. Facing 0 picks one pose entry and
	/// any other value picks another.
	/// </summary>
	public void DrawFacingSprite(UiPainter painter, int x, int y)
	{
		TileSet tileSet = Level.TileSets[State.FirstPartIndex];
		if (Facing == 0)
		{
			SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][1][0]].ImageId, GameState.HalfWidth - -72 - painter.GetOffsetXScaled(), 0 - painter.GetOffsetY(), 0, 0);
		}
		else
		{
			SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][0][0]].ImageId, GameState.HalfWidth - -3 - painter.GetOffsetYScaled(), 3 - painter.GetOffsetY(), 7, 47);
		}
	}

	/// <summary>
	/// Same screen-anchored drawing as DrawFacingSprite, but the choice turns on Facing == 1 and
	/// each side uses a different draw call.
	/// </summary>
	public void DrawAltSprite(UiPainter painter, int x, int y)
	{
		TileSet tileSet = Level.TileSets[State.FirstPartIndex];
		if (Facing == 1)
		{
			SpriteCache.DrawSlot(painter, (int)tileSet.Tiles[Player.Offsets[PoseIndex][1][0]].ImageId, GameState.HalfWidth - -104 - painter.GetOffsetXScaled(), 2 - painter.GetOffsetY(), 0, 1);
		}
		else
		{
			SpriteCache.DrawEntry(painter, tileSet.Tiles[Player.Offsets[PoseIndex][0][0]].ImageId, GameState.HalfWidth - -77 - painter.GetOffsetYScaled(), 3 - painter.GetOffsetY(), 5, -119);
		}
	}

	/// <summary>
	/// Sets LifeState 67 and clears the shared Player.PendingTarget, as MarkStopped does with 74.
	/// </summary>
	public void MarkPaused()
	{
		LifeState = 67;
		Player.PendingTarget = null;
	}
}
