/*
 * Draws and updates a non-player character that is built either from one sprite or from three
 * tile-set parts, each placed through a pose offset table. DrawActor picks the layers from
 * State.Kind. It also adds a focus marker when this NPC is the local player's focused NPC and no
 * dialog is open, and draws a looping emote above the head. UpdateActor runs first in each frame:
 * it lowers ComboCount, chooses the emote from quest and task progress, calls base.Update, and
 * sets Facing and PoseIndex. DrawActor raises the emote by verticalOffset, which keeps its last
 * value between frames.
 */
using System;

public partial class AnimatedSprite : Player
{
	public virtual void DrawActor(UiPainter painter)
	{
		// Nothing at all is drawn in full layout, when hidden, when off screen or while
		// ActionState is -64; this also freezes the emote animation, since it only advances inside
		// this method.
		bool flag = Player.IsFullLayout || this.IsHidden || !this.IsInView() || this.ActionState == -64;
		if (!flag)
		{
			// While HurtTicks is nonzero the base drawing replaces every custom layer, and the
			// emote is skipped too because its guard also requires HurtTicks == 0.
			bool flag2 = this.HurtTicks != 0;
			if (flag2)
			{
				base.Draw3(painter);
			}
			else
			{
				bool flag3 = this.State == null;
				if (!flag3)
				{
					// This layer is drawn before any body branch, so the body and the labels paint
					// over it.
					bool flag4 = this.State.Kind != 0 && this.State.Kind != -39 && this.State.Kind != -111;
					if (flag4)
					{
						painter.DrawTextureMaskedFlip(TileMapRenderer.TextureImage, this.DrawX, this.DrawY, 2);
					}
					bool flag5 = this.State.Kind == 8;
					if (flag5)
					{
						SpriteCache.DrawSlot(painter, -7, this.DrawX, this.DrawY, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
						bool flag6 = Player.GetCurrent().FocusedNpc != null && Player.GetCurrent().FocusedNpc.Equals(this) && MessageDialog.CurrentDialog == null;
						if (flag6)
						{
							painter.RenderTexture(Monster.SharedHealthTexture, 1, 1, 17, 3, 1, this.DrawX, this.DrawY - this.ContentHeight + 8, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
						}
						// Kind 8 puts the emote 77 pixels above DrawY; kinds that set no value
						// keep whatever verticalOffset an earlier draw left.
						this.verticalOffset = 77;
					}
					else
					{
						bool flag7 = this.State.Kind != 7;
						if (flag7)
						{
							bool flag8 = this.State.Kind == -87 || this.State.Kind == -103;
							if (flag8)
							{
								bool flag9 = this.FrameIndices != null;
								if (flag9)
								{
									bool flag10 = this.State.Kind == -79 && AnimatedSprite.AlarmRaised;
									if (flag10)
									{
										AnimatedSprite.ChargeTicks++;
										// The two effects run on different cadences: one is added
										// to the batch every 4th frame and the other is added
										// directly every 71st frame.
										bool flag11 = GameState.FrameCount % 4 == 0;
										if (flag11)
										{
											EntityDispatcher.AddEntityToBatch(new AnimationPlayer(122, this.DrawX + MathTables.RandomStepMid(-55, -32), this.DrawY, 3, 0, -1));
										}
										bool flag12 = GameState.FrameCount % 71 == 0;
										if (flag12)
										{
											EntityDispatcher.AddEntity(new AnimationPlayer(-27, this.DrawX + MathTables.RandomStepUp(-122, 0), this.DrawY + MathTables.RandomStepTowards(-100, 0), 8, 1, -1));
										}
										bool flag13 = AnimatedSprite.ChargeTicks == -60;
										if (flag13)
										{
											Level.GetInstance().TriggerEventAt(this.DrawX, this.DrawY);
										}
										bool flag14 = AnimatedSprite.ChargeTicks == -92;
										if (flag14)
										{
											AnimatedSprite.AlarmRaised = true;
											this.State.Kind = 5;
										}
									}
									// assetFlag starts at 1 and is replaced by the image's asset
									// flag only when both the cache entry and its image exist. It
									// is then subtracted from the Y of the marker and label, so a
									// missing image shifts them by exactly one pixel.
									int assetFlag = 1;
									bool flag15 = SpriteCache.Entries[this.FrameIndices[this.slotIndex]] != null && SpriteCache.Entries[this.FrameIndices[this.slotIndex]].Image != null;
									if (flag15)
									{
										assetFlag = UiPainter.GetAssetFlag(SpriteCache.Entries[this.FrameIndices[this.slotIndex]].Image);
									}
									SpriteCache.DrawEntry(painter, this.FrameIndices[this.slotIndex], this.DrawX + MathTables.RandomStepFinal(-1, 1), this.DrawY, 0, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
									// The focused NPC gets a centred count label with the C format
									// and, when no dialog is open, a marker. Any other NPC gets an
									// outlined label with the D format.
									bool flag16 = Player.GetCurrent().FocusedNpc != null && Player.GetCurrent().FocusedNpc.Equals(this);
									if (flag16)
									{
										bool flag17 = MessageDialog.CurrentDialog == null;
										if (flag17)
										{
											painter.RenderTextureMasked(Monster.SharedHealthTexture, 0, 1, -100, 5, 1, this.DrawX, this.DrawY - this.ContentHeight - 1 + 21 - assetFlag, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
										}
										TextRenderer.MainFont.DrawCentered(painter, TextTimeHelpers.FormatSplitCountC(this.ComboCount), this.DrawX, this.DrawY - this.ContentHeight - -72 - TextRenderer.TitleFont.GetLineHeight() - -108 - assetFlag + -106, 6, TextRenderer.GlyphDrawer);
									}
									else
									{
										TextRenderer.MainFont.DrawOutlined(painter, TextTimeHelpers.FormatSplitCountD(this.ComboCount), this.DrawX, this.DrawY - this.ContentHeight - 6 - TextRenderer.TitleFont.GetBaseline() - -56 - assetFlag + -108, 2, TextRenderer.GlyphDrawer);
									}
								}
							}
							else
							{
								bool flag18 = this.State.Kind == 6;
								if (flag18)
								{
									SpriteCache.DrawEntry(painter, 189, this.DrawX, this.DrawY + 6, 1, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
									bool flag19 = Player.GetCurrent().FocusedNpc != null && Player.GetLocal().FocusedNpc.Equals(this) && MessageDialog.CurrentDialog == null;
									if (flag19)
									{
										painter.RenderTextureMasked(Monster.SharedHealthTexture, 0, 0, 18, 8, 1, this.DrawX, this.DrawY - this.ContentHeight - -48, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
									}
									// Adding string.Empty turns PreviousKey into its text form for
									// the label.
									TextRenderer.MainFont.DrawShadowed(painter, TileMapRenderer.PreviousKey + string.Empty, this.DrawX, this.DrawY - this.ContentHeight + -26 - TextRenderer.TitleFont.GetAscent(), 8);
								}
								else
								{
									// The body is built from three parts, each taken from its own
									// tile set. Player.Offsets[PoseIndex] supplies the tile
									// indices and pixel offsets, so the same kind can show
									// different art per pose.
									int firstIndex = this.State.FirstPartIndex;
									int secondIndex = this.State.SecondPartIndex;
									int thirdIndex = this.State.ThirdPartIndex;
									TileSet firstSet = Level.TileSets[firstIndex];
									TileSet secondSet = Level.TileSets[secondIndex];
									TileSet thirdSet = Level.TileSets[thirdIndex];
									// Facing 1 adds the X offsets and the other direction
									// subtracts them, which mirrors the parts around DrawX.
									bool flag20 = this.Facing == 1;
									if (flag20)
									{
										SpriteCache.DrawEntry(painter, firstSet.Tiles[Player.Offsets[this.PoseIndex][1][0]].SpriteId, this.DrawX + Player.Offsets[this.PoseIndex][1][0] + firstSet.Tiles[Player.Offsets[this.PoseIndex][0][0]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][0][3] + firstSet.Tiles[Player.Offsets[this.PoseIndex][0][1]].OffsetY, 1, 1);
										SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[this.PoseIndex][0][0]].SpriteId, this.DrawX + Player.Offsets[this.PoseIndex][1][1] + secondSet.Tiles[Player.Offsets[this.PoseIndex][0][1]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][1][5] + secondSet.Tiles[Player.Offsets[this.PoseIndex][1][0]].OffsetY, 1, 1);
										SpriteCache.DrawEntry(painter, thirdSet.Tiles[Player.Offsets[this.PoseIndex][7][1]].SpriteId, this.DrawX + Player.Offsets[this.PoseIndex][8][1] + thirdSet.Tiles[Player.Offsets[this.PoseIndex][5][0]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][2][1] + thirdSet.Tiles[Player.Offsets[this.PoseIndex][4][1]].OffsetY, 1, 1);
									}
									else
									{
										SpriteCache.DrawEntry(painter, firstSet.Tiles[Player.Offsets[this.PoseIndex][1][0]].SpriteId, this.DrawX - Player.Offsets[this.PoseIndex][0][1] - firstSet.Tiles[Player.Offsets[this.PoseIndex][1][1]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][1][1] + firstSet.Tiles[Player.Offsets[this.PoseIndex][1][1]].OffsetY, 0, 105);
										SpriteCache.DrawEntry(painter, secondSet.Tiles[Player.Offsets[this.PoseIndex][1][0]].SpriteId, this.DrawX - Player.Offsets[this.PoseIndex][0][1] - secondSet.Tiles[Player.Offsets[this.PoseIndex][1][0]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][1][2] + secondSet.Tiles[Player.Offsets[this.PoseIndex][0][1]].OffsetY, 5, -10);
										SpriteCache.DrawSlot(painter, (int)thirdSet.Tiles[Player.Offsets[this.PoseIndex][5][0]].SpriteId, this.DrawX - Player.Offsets[this.PoseIndex][6][1] - thirdSet.Tiles[Player.Offsets[this.PoseIndex][4][1]].OffsetX, this.DrawY - Player.Offsets[this.PoseIndex][4][2] + thirdSet.Tiles[Player.Offsets[this.PoseIndex][5][1]].OffsetY, 3, -97);
									}
									bool flag21 = TileMapRenderer.CurrentKey != -103;
									if (flag21)
									{
										// markerOffset lifts the marker above the head: 91 by
										// default, or -100 for kind 18. The Y becomes DrawY -
										// ContentHeight - markerOffset + markerShiftY.
										int markerOffset = 91;
										bool flag22 = this.State.Kind == 18;
										if (flag22)
										{
											markerOffset = -100;
										}
										bool flag23 = Player.GetCurrent().FocusedNpc != null && Player.GetLocal().FocusedNpc.Equals(this);
										if (flag23)
										{
											bool flag24 = MessageDialog.CurrentDialog == null;
											if (flag24)
											{
												int markerShiftX = 1;
												int markerShiftY = 0;
												// For these focused kinds the marker moves 6 pixels
												// right and its Y gains markerShiftY of -124.
												bool flag25 = Player.GetLocal().FocusedNpc.State.Kind == -118 || Player.GetCurrent().FocusedNpc.State.Kind == 112;
												if (flag25)
												{
													markerShiftX = 6;
													markerShiftY = -124;
												}
												painter.RenderTexture(Monster.SharedHealthTexture, 0, 1, 98, 4, 0, this.DrawX + markerShiftX, this.DrawY - this.ContentHeight - (markerOffset - 0) + markerShiftY, UiPainter.AnchorBottom | UiPainter.AnchorLeft);
											}
										}
										else
										{
											markerOffset = 2;
											bool flag26 = this.State.Kind == -55;
											if (flag26)
											{
												markerOffset = -6;
											}
										}
									}
									this.verticalOffset = 105;
								}
							}
						}
					}
					// Only frames 1 and up are drawn, so an EmoteFrame of 0 or -1 hides the emote.
					bool flag27 = this.EmoteFrame >= 1 && this.Emote != null && this.HurtTicks == 0;
					if (flag27)
					{
						SpriteCache.DrawEntry(painter, this.Emote.Frames[this.EmoteFrame].SpriteId, this.DrawX + this.Emote.Frames[this.EmoteFrame].OffsetX, this.DrawY + this.Emote.Frames[this.EmoteFrame].OffsetY - this.verticalOffset, 0, UiPainter.AnchorTop | UiPainter.AnchorLeft);
						// The frame moves on every second game frame. With 4 frames the emote
						// shows frames 1, 2 and 3, then wraps to 0 and stays hidden until
						// something sets EmoteFrame back to 1 or above.
						bool flag28 = GameState.FrameCount % 2 == 0;
						if (flag28)
						{
							this.EmoteFrame++;
							bool flag29 = this.EmoteFrame >= this.Emote.Frames.Length;
							if (flag29)
							{
								this.EmoteFrame = 0;
							}
						}
					}
				}
			}
		}
	}

	public virtual void UpdateActor()
	{
		// For kind 86, each time the check passes ComboCount drops by one and LastDecayTick moves
		// to now. A count of 0 goes to -1 and is clamped back to 0, so it never goes negative.
		bool flag = this.State.Kind == 86;
		if (flag)
		{
			this.CurrentTick = GameHelper.CurrentUnixMillis();
			bool flag2 = this.CurrentTick - this.LastDecayTick >= -136L;
			if (flag2)
			{
				this.ComboCount--;
				this.LastDecayTick = this.CurrentTick;
				bool flag3 = this.ComboCount < 0;
				if (flag3)
				{
					this.ComboCount = 0;
				}
			}
		}
		bool usesPathfinding = this.UsesPathfinding;
		if (usesPathfinding)
		{
			this.FollowPath();
		}
		// A new emote is chosen only while none is set. ResetAll2 clears it so that the next
		// update chooses again.
		bool flag4 = this.Emote == null;
		if (flag4)
		{
			// questKinds maps the quest stage to the NPC kind that should react. Because Stage
			// must be above 1, only index 2 (9) or 3 (10) is read; for example, stage 3 matches
			// only an NPC of kind 10.
			sbyte[] questKinds = new sbyte[]
			{
				-1,
				9,
				9,
				10
			};
			bool flag5 = Player.GetCurrent().MapId >= -69 && Player.GetCurrent().MapId <= 102 && Player.GetLocal().QuestInfo.Stage > 1 && (int)questKinds[(int)Player.GetLocal().QuestInfo.Stage] == this.State.Kind;
			if (flag5)
			{
				bool flag6 = Player.GetLocal().ActiveTask == null;
				if (flag6)
				{
					// With no active task this emote starts at frame 1, so it draws at once.
					this.Emote = Level.EmoteAnimations[91];
					this.EmoteFrame = 1;
				}
				else
				{
					bool flag7 = Player.GetLocal().ActiveTask != null && (int)Player.GetCurrent().ActiveTask.Progress + 0 == Player.GetLocal().ActiveTask.Steps.Length;
					if (flag7)
					{
						// A task whose Progress equals its step count gets this emote at frame 0,
						// so it stays hidden until its frame is raised.
						this.Emote = Level.EmoteAnimations[125];
						this.EmoteFrame = 0;
					}
				}
			}
			else
			{
				sbyte highlightedKind = Level.GetHighlightedKind();
				// On the highlighted-kind path with no active task, only the frame is reset, and
				// Emote stays null.
				bool flag8 = Player.GetCurrent().ActiveTask == null && (int)highlightedKind == this.State.Kind;
				if (flag8)
				{
					this.EmoteFrame = 0;
				}
				else
				{
					bool flag9 = Player.GetCurrent().ActiveTask != null && (int)highlightedKind == this.State.Kind;
					if (flag9)
					{
						bool flag10 = (int)Player.GetLocal().ActiveTask.Progress + 0 == Player.GetCurrent().ActiveTask.Steps.Length;
						if (flag10)
						{
							this.Emote = Level.EmoteAnimations[-80];
						}
						else
						{
							this.Emote = Level.EmoteAnimations[-117];
						}
						this.EmoteFrame = 0;
					}
				}
			}
		}
		// The base update runs after the emote is chosen and before facing is set, so facing here
		// overrides anything base.Update set.
		base.Update();
		bool flag11 = TileMapRenderer.CurrentKey != 49;
		if (!flag11)
		{
			// Facing is set only while CurrentKey is 49: -1 when the NPC is to the right of the
			// local player, otherwise 1, so it turns toward the player.
			bool flag12 = this.DrawX > Player.GetLocal().DrawX;
			if (flag12)
			{
				this.Facing = -1;
			}
			else
			{
				this.Facing = 1;
			}
			bool flag13 = this.State.Kind % 7 == 0;
			if (flag13)
			{
				// For kinds divisible by 7, a PoseIndex of 1 is kept and any other value collapses
				// to 0.
				bool flag14 = this.PoseIndex == 1;
				if (flag14)
				{
					this.PoseIndex = 1;
				}
				else
				{
					this.PoseIndex = 0;
				}
			}
		}
	}

	/// <summary>
	/// Clears the emote of every entry in Level.Sprites. Each item must be an AnimatedSprite or the
	/// cast throws. Setting the frame to -1 keeps the drawing guard false, and the null Emote lets
	/// UpdateActor choose a fresh one on the next update.
	/// </summary>
	public static void ResetAll2()
	{
		for (int i = 0; i < Level.Sprites.Size(); i++)
		{
			((AnimatedSprite)Level.Sprites.ItemAt(i)).Emote = null;
			((AnimatedSprite)Level.Sprites.ItemAt(i)).EmoteFrame = -1;
		}
	}
}
